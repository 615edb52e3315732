using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using NE = Shared.NucleusEnumerators;

namespace WorkBreakdown
{
    public partial class WBSTools
    {
        #region Nested types

        /// <summary>Windows whose fields the user can customise (OBJECT_FIELDS CUSTOMIZE_OBJECT).</summary>
        public enum underCustomerCustomization
        {
            /// <summary>The details page of a task.</summary>
            UIDETAILS = 4
        }

        #endregion

        #region Task lists of a selection

        /// <summary>
        /// Reads the current details (every column) of the tasks in the first table of oDsCopiedRows into
        /// rdsTasks, table "TASKS" keyed on TASK_ID.
        /// </summary>
        public void GetTaskList(ref DataSet rdsTasks, DataSet oDsCopiedRows)
        {
            string sErr = string.Empty;
            rdsTasks = new DataSet();
            if (oDsCopiedRows == null || oDsCopiedRows.Tables.Count == 0 || oDsCopiedRows.Tables[0].Rows.Count == 0) return;
            DataTable oDtCopied = oDsCopiedRows.Tables[0];
            List<int> lIds = oDtCopied.Rows.Cast<DataRow>().Select(r => oTools.ConvertToInt(r["TASK_ID"].ToString())).Where(i => i > 0).Distinct().ToList();
            int iWbsId = oDtCopied.Columns.Contains("WBS_ID") ? oTools.ConvertToInt(oDtCopied.Rows[0]["WBS_ID"].ToString()) : 0;
            if (iWbsId <= 0 && lIds.Count > 0) iWbsId = ModuleKit.Db.Int(oTools, 0, "SELECT WBS_ID FROM WBS_DETAILS WHERE TASK_ID = {0}", lIds[0]);
            if (lIds.Count == 0 || iWbsId <= 0) return;
            if (oNucleus_Task == null) oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
            DataSet oDsFilter = new DataSet();
            if (oNucleus_Task.GetSchemaWBSFilter(ref oDsFilter, ref sErr) != NE.ReturnCode_Nucleus.Success) throw new Exception(sErr);
            DataRow oFilter = oDsFilter.Tables["INPUT_MAIN"].NewRow();
            oFilter["CONDITION"] = (int)EnumWBSFilter.TaskId;
            oFilter["VALUE"] = string.Join(",", lIds);
            oDsFilter.Tables["INPUT_MAIN"].Rows.Add(oFilter);
            oDsFilter.AcceptChanges();
            if (oNucleus_Task.GetTaskList(iWbsId, new string[0], false, ref rdsTasks, ref oDsFilter, ref sErr) < 1) throw new Exception(sErr);
            DataTable oDt = rdsTasks.Tables[0];
            oDt.TableName = "TASKS";
            oDt.PrimaryKey = new DataColumn[] { oDt.Columns["TASK_ID"] };
        }

        /// <summary>
        /// The leaf tasks the selection stands for (a leaf task itself, a summary task every leaf task
        /// below it) into rdtAllTasks, read from the task list of the WBS, which is left in roDsWbsTasks.
        /// With iLeafOnly 0 the summary tasks are kept as well.
        /// </summary>
        public void GetWbsTaskList(ref DataSet rdsTasks, ref DataSet roDsWbsTasks, ref DataTable rdtAllTasks, int iLeafOnly)
        {
            string sErr = string.Empty;
            rdtAllTasks = null;
            if (rdsTasks == null || rdsTasks.Tables.Count == 0 || rdsTasks.Tables[0].Rows.Count == 0) return;
            int iWbsId = oTools.ConvertToInt(rdsTasks.Tables[0].Rows[0]["WBS_ID"].ToString());
            if (oNucleus_Task == null) oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
            DataSet oDsFilter = new DataSet();
            if (oNucleus_Task.GetTaskList(iWbsId, new string[0], false, ref roDsWbsTasks, ref oDsFilter, ref sErr) < 1) throw new Exception(sErr);
            DataTable oDtWbs = roDsWbsTasks.Tables[0];
            ILookup<string, DataRow> oChildren = oDtWbs.Rows.Cast<DataRow>().ToLookup(r => r["PARENT_ID"].ToString());
            HashSet<string> oAdded = new HashSet<string>();
            rdtAllTasks = oDtWbs.Clone();
            HashSet<string> oSelected = new HashSet<string>(rdsTasks.Tables[0].Rows.Cast<DataRow>().Select(r => r["TASK_ID"].ToString()));
            Stack<DataRow> stRows = new Stack<DataRow>(oDtWbs.Rows.Cast<DataRow>().Where(r => oSelected.Contains(r["TASK_ID"].ToString())));
            while (stRows.Count > 0)
            {
                DataRow oRow = stRows.Pop();
                string sId = oRow["TASK_ID"].ToString();
                if (!oAdded.Add(sId)) continue;
                bool bLeaf = !oChildren[sId].Any();
                if (bLeaf || iLeafOnly == 0) rdtAllTasks.ImportRow(oRow);
                foreach (DataRow oChild in oChildren[sId]) stRows.Push(oChild);
            }
            rdtAllTasks.AcceptChanges();
        }

        /// <summary>Removes from the first table the tasks whose parent (or an ancestor) is in it too, so each branch is handled once.</summary>
        public void RemovechildIfExits(ref DataSet rdsTasks)
        {
            if (rdsTasks == null || rdsTasks.Tables.Count == 0) return;
            DataTable oDt = rdsTasks.Tables[0];
            HashSet<string> oIds = new HashSet<string>(oDt.Rows.Cast<DataRow>().Select(r => r["TASK_ID"].ToString()));
            Dictionary<string, string> oParents = new Dictionary<string, string>();
            foreach (DataRow oRow in ModuleKit.Db.Table(oTools, ref sLastError, "SELECT TASK_ID, PARENT_ID FROM WBS_DETAILS WHERE WBS_ID IN (SELECT WBS_ID FROM WBS_DETAILS WHERE TASK_ID IN ({0}))",
                oIds.Select(s => oTools.ConvertToInt(s)).ToList())?.Rows.Cast<DataRow>() ?? Enumerable.Empty<DataRow>())
                oParents[oRow["TASK_ID"].ToString()] = oRow["PARENT_ID"].ToString();
            foreach (DataRow oRow in oDt.Rows.Cast<DataRow>().ToList())
            {
                string sParent;
                string sId = oRow["TASK_ID"].ToString();
                HashSet<string> oSeen = new HashSet<string>();
                while (oParents.TryGetValue(sId, out sParent) && sParent.Length > 0 && oSeen.Add(sParent))
                {
                    if (oIds.Contains(sParent)) { oDt.Rows.Remove(oRow); break; }
                    sId = sParent;
                }
            }
            oDt.AcceptChanges();
        }

        /// <summary>Last error of the helpers above that keep no message of their own.</summary>
        private string sLastError = string.Empty;

        /// <summary>True when all the rows are on one level of the structure (see frmWBSMain.IsSelectionFromSameLevel).</summary>
        private static bool IsSelectionFromSameLevel(DataTable oDtSelRows)
        {
            return frmWBSMain.IsSelectionFromSameLevel(oDtSelRows);
        }

        #endregion

        #region Task operations

        /// <summary>
        /// Pastes the clipboard tasks under the selected row: InsideSelected as they are (see the PasteTask above),
        /// SubTask as paste special, where the user picks what the copies keep and how many (PasteSpecial, frmPasteOptions).
        /// </summary>
        public int PasteTask(NE.Task.PasteOption ePasteOption, string sClipBoardFileName, int iOperation, int iWBS_ID, DataRow oDrSelRow, ref string rsErr)
        {
            if (ePasteOption != NE.Task.PasteOption.SubTask) return PasteTask(sClipBoardFileName, iOperation, iWBS_ID, oDrSelRow, ref rsErr);
            DataSet oDsSelected = new DataSet();
            if (oDrSelRow != null)
            {
                oDsSelected.Tables.Add(oDrSelRow.Table.Clone());
                oDsSelected.Tables[0].ImportRow(oDrSelRow);
            }
            WBSID = iWBS_ID;
            rsErr = string.Empty;
            PasteSpecial(sClipBoardFileName, oDsSelected, ref rsErr);
            return rsErr.Length == 0 ? 1 : -1;
        }

        /// <summary>
        /// Starts a new revision of each task in the first table (with its sub-tasks) through the Nucleus
        /// ReviseTask. Returns 1 when all were revised, -1 otherwise with the message; rCode is the gateway result.
        /// </summary>
        public int ReviseTask(DataSet oDsTasks, ref string sErr, ref NE.ReturnCode_Nucleus rCode)
        {
            DataSet oDs = new DataSet();
            if (oDsTasks == null || oDsTasks.Tables.Count == 0 || oDsTasks.Tables[0].Rows.Count == 0) return -1;
            if (oNucleus_Task == null) oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
            if (oNucleus_Task.GetSchemaReviseTask(ref oDs, ref sErr) != NE.ReturnCode_Nucleus.Success) return -1;
            int iProcess = 0;
            foreach (DataRow oRow in oDsTasks.Tables[0].Rows)
            {
                DataRow oMain = oDs.Tables["INPUT_MAIN"].NewRow();
                oMain["PROCESS_ID"] = ++iProcess;
                oMain["TASK_ID"] = oTools.ConvertToInt(oRow["TASK_ID"].ToString());
                oMain["NEED_TO_REVISE_CHILD"] = 1;
                oDs.Tables["INPUT_MAIN"].Rows.Add(oMain);
            }
            oDs.AcceptChanges();
            rCode = oNucleus_Task.ReviseTask(ref oDs, ref sErr);
            return rCode == NE.ReturnCode_Nucleus.Success ? 1 : -1;
        }

        /// <summary>
        /// Completes the tasks of the first table that run without a workflow: status completed, 100 %
        /// progress and today as actual finish (and start, when none was recorded).
        /// </summary>
        public bool Complete(DataSet oDsTasks, ref string sErr)
        {
            if (oDsTasks == null || oDsTasks.Tables.Count == 0 || oDsTasks.Tables[0].Rows.Count == 0) return false;
            DateTime dtNow = ModuleKit.Db.Now(oTools);
            List<string> lSql = new List<string>();
            foreach (DataRow oRow in oDsTasks.Tables[0].Rows)
                lSql.Add(ModuleKit.Db.Sql(oTools, "UPDATE WBS_DETAILS SET STATUS = {0}, PERCENT_COMPLETED = {1}, ACT_START_DATE = COALESCE(ACT_START_DATE, {2}), ACT_FINISH_DATE = {2}, "
                    + "LAST_EDITED_BY = {3}, LAST_EDITED_ON = {2} WHERE TASK_ID = {4}", (int)WBS_STATUS.COMPLETED, 100, dtNow, oTools.LoginName, oTools.ConvertToInt(oRow["TASK_ID"].ToString())));
            if (ModuleKit.Db.Exec(oTools, ref sErr, lSql.ToArray()) != 1) return false;
            foreach (DataRow oRow in oDsTasks.Tables[0].Rows)
            {
                string sLog = string.Empty;
                oTools.WriteLog(Shared.Enumerators.LogOperations.Update, Shared.Enumerators.Objects.Task, oTools.ConvertToInt(oRow["TASK_ID"].ToString()), 0, 0, "Task completed", ref sLog);
            }
            return true;
        }

        /// <summary>
        /// Flushes (resets) the workflows of the tasks of the first table after the user agrees. iFlushed is 1
        /// when at least one was flushed; the messages of the ones that failed are in sOut.
        /// </summary>
        public void FlushWorkflow(DataSet oDsTasks, int iOrderId, ref string sOut, ref int iFlushed)
        {
            iFlushed = 0;
            if (oDsTasks == null || oDsTasks.Tables.Count == 0 || oDsTasks.Tables[0].Rows.Count == 0) return;
            if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16973"), 2100319, false), oTools.ApplicationName, MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) return;
            Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
            List<string> lErrors = new List<string>();
            foreach (DataRow oRow in oDsTasks.Tables[0].Rows)
            {
                string sErr = string.Empty;
                if (oWF.Flush(oTools.ConvertToInt(oRow["TASK_ID"].ToString()), "TSK", ref sErr, false) == 1) iFlushed = 1;
                else lErrors.Add(oRow["TASK_NAME"] + ": " + sErr);
            }
            sOut = string.Join(Environment.NewLine, lErrors);
            if (sOut.Length > 0) MessageBox.Show(sOut, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Opens the task details of the selected tasks: one task in its own window (objTaskDetails), several
        /// together for a multiple update (the ids updated come back in sTaskIdsSelected, their rows in dtReregenatedNodes).
        /// iTaskDetailForm 1 opens them read only.
        /// </summary>
        public void ShowDetails(DataSet oDsSelected, ref DataSet oDsBulkTaskUpdate, ref DataTable dtReregenatedNodes, ref string sTaskIdsSelected,
            ref frmTaskDetails objTaskDetails, int iAdvancedView, int iApplythisViewID, int iActiveView, int iLinkOrReferd, int icorres, int iTaskDetailForm)
        {
            if (oDsSelected == null || oDsSelected.Tables.Count == 0 || oDsSelected.Tables[0].Rows.Count == 0) return;
            DataTable oDt = oDsSelected.Tables[0];
            frmTaskDetails.OperationMode eMode = iTaskDetailForm == 1 ? frmTaskDetails.OperationMode.View : frmTaskDetails.OperationMode.Update;
            DataRow oFirst = oDt.Rows[0];
            int iWbsId = oTools.ConvertToInt(oFirst["WBS_ID"].ToString());
            if (oDt.Rows.Count == 1)
            {
                ShowTaskDetails_Properties(0, ref objTaskDetails, iWbsId, iLinkOrReferd, icorres, 0, oDsSelected, oTools.ConvertToInt(oFirst["TASK_ID"].ToString()),
                    oTools.ConvertToInt(oFirst["IS_SUMMARY"].ToString()), oTools.ConvertToInt(oFirst["ORDER_ID"].ToString()), oTools.ConvertToInt(oFirst["TASK_LEVEL"].ToString()), 0, eMode);
                return;
            }
            int[] aIds = oDt.Rows.Cast<DataRow>().Select(r => oTools.ConvertToInt(r["TASK_ID"].ToString())).ToArray();
            objTaskDetails = new frmTaskDetails(ref oTools, ref aIds);
            DataSet oDsTasks = oDsBulkTaskUpdate != null && oDsBulkTaskUpdate.Tables.Contains("TASKS") ? oDsBulkTaskUpdate : oDsSelected;
            objTaskDetails.ODsTasks = oDsTasks.Copy();
            objTaskDetails.ODsTasksOriginal = oDsTasks.Copy();
            objTaskDetails.oDtTaskForMU = oDt.Copy();
            objTaskDetails.IWBS_ID = iWbsId;
            objTaskDetails.iOrder_ID = oTools.ConvertToInt(oFirst["ORDER_ID"].ToString());
            objTaskDetails.IORDER_ID = objTaskDetails.iOrder_ID;
            objTaskDetails.iSelectedTaskStatus = oTools.ConvertToInt(oFirst["STATUS"].ToString());
            objTaskDetails.eOperationMode = eMode;
            objTaskDetails.bMultipleUpdate = true;
            objTaskDetails.ShowDialog();
            sTaskIdsSelected = objTaskDetails.sUpdatedTaskId ?? string.Empty;
            dtReregenatedNodes = objTaskDetails.oDtTaskForMU;
            oDsBulkTaskUpdate = null;
        }

        /// <summary>
        /// Shows the correspondence related to a task: the only one is opened at once; with several,
        /// iCorrespondences tells the caller to open the task details. Returns 1, or -1 with the message.
        /// </summary>
        public int ViewCorrespondences(int iTaskId, DataSet oDsTaskDetails, ref int iCorrespondences, int iLinkType, ref string sErr)
        {
            DataSet oDs = new DataSet();
            if (ModuleKit.Db.Fill(oTools, ref oDs, ref sErr, "SELECT WO.OBJECT_ID, DI.INT_REV_NO FROM WBS_OBJECTS WO INNER JOIN DOC_INFO DI ON DI.IDOC_ID = WO.OBJECT_ID "
                + "WHERE WO.TASK_ID = {0} AND WO.OBJECT_TYPE = {1}", iTaskId, (int)Shared.Enumerators.WorkBreakdown.ObjectType.Correspondence) != 1) return -1;
            iCorrespondences = oDs.Tables[0].Rows.Count;
            if (iCorrespondences == 0)
            {
                sErr = "No correspondence is related to this task.";
                return -1;
            }
            if (iCorrespondences == 1)
                ViewFile(oTools.ConvertToInt(oDs.Tables[0].Rows[0]["OBJECT_ID"].ToString()), oTools.ConvertToInt(oDs.Tables[0].Rows[0]["INT_REV_NO"].ToString()));
            return 1;
        }

        #endregion
    }
}

namespace WorkBreakdown
{
    /// <summary>The out-parameter forms of WBSTools calls (C# cannot overload on ref/out alone).</summary>
    public static class WBSToolsOutCalls
    {
        /// <summary>GetWorkFolwDetails with the workspace details and the message as out parameters.</summary>
        public static int GetWorkFolwDetails(this WBSTools oTool, System.Collections.Generic.List<string> sTaskID, out DataSet oDsWorkFolw, out string sErr)
        {
            oDsWorkFolw = new DataSet();
            sErr = string.Empty;
            return oTool.GetWorkFolwDetails(sTaskID, ref oDsWorkFolw, ref sErr);
        }
    }
}
