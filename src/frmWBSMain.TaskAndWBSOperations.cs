using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Nodes;

namespace WorkBreakdown
{
    public partial class frmWBSMain : Form, Shared.IWBS
    {
        #region Selection

        /// <summary>The rows of the selected tasks of the active view (tree nodes or grid rows), in a table of their own.</summary>
        private DataTable SelectedTaskRows()
        {
            DataTable oDt = oDsTasks != null && oDsTasks.Tables.Contains("TASKS") ? oDsTasks.Tables["TASKS"].Clone() : new DataTable();
            if (oDt.Columns.Count == 0) return oDt;
            if (iActiveView == 0)
            {
                foreach (TreeListNode oNode in xtlTasks.Selection)
                {
                    DataRowView oView = xtlTasks.GetDataRecordByNode(oNode) as DataRowView;
                    if (oView != null) oDt.ImportRow(oView.Row);
                }
            }
            else if (grdTasks.FocusedView is GridView)
            {
                foreach (int iRow in ((GridView)grdTasks.FocusedView).GetSelectedRows())
                {
                    DataRow oRow = ((GridView)grdTasks.FocusedView).GetDataRow(iRow);
                    if (oRow != null) oDt.ImportRow(oRow);
                }
            }
            return oDt;
        }

        /// <summary>
        /// Fills objSelTask from the selection: the rows, their number, the status of the first one,
        /// whether it has sub-tasks, how many are approved (status 3 or more) and whether all are completed.
        /// </summary>
        private void GetSelectedRows(ref stSelTask objSelTask)
        {
            objSelTask = new stSelTask(SelectedTaskRows());
            DataTable oDt = objSelTask.oDtSelTasks;
            objSelTask.iSelTask = oDt.Rows.Count;
            if (oDt.Rows.Count == 0) { objSelTask.bAllComplete = false; return; }
            objSelTask.iStatus = oTools.ConvertToInt(oDt.Rows[0]["STATUS"].ToString());
            objSelTask.iHasChild = oTools.ConvertToInt(oDt.Rows[0]["IS_SUMMARY"].ToString()) == 1 ? 1 : 0;
            foreach (DataRow oRow in oDt.Rows)
            {
                int iStatus = oTools.ConvertToInt(oRow["STATUS"].ToString());
                if (iStatus >= (int)WBS_STATUS.ISSUED) objSelTask.iApproved++;
                if (iStatus == (int)WBS_STATUS.COMPLETED) objSelTask.iActualApproved++;
                else objSelTask.bAllComplete = false;
            }
        }

        /// <summary>
        /// True when a WBS is open, its issue status is known and not approved (2), and, with
        /// bNeedEdit, the user may edit it; otherwise shows why and returns false.
        /// </summary>
        private bool CanChangeWBS(bool bNeedEdit)
        {
            if (iWBS_ID <= 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (txtIssueStatus.Tag == null || txtIssueStatus.Tag.ToString().Length == 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1462"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (Convert.ToInt32(txtIssueStatus.Tag) == 2)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4183"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (bNeedEdit && !bEdit_Wbs_Permission) throw new Exception(sEditWBSPermissionMsg);
            return true;
        }

        /// <summary>The selected rows, or null (after a message) when nothing is selected.</summary>
        private DataSet SelectedTasksOrWarn()
        {
            DataTable oDt = SelectedTaskRows();
            if (oDt.Rows.Count == 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3327"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }
            DataSet oDs = new DataSet();
            oDs.Tables.Add(oDt);
            return oDs;
        }

        #endregion

        #region Checks run before an operation

        /// <summary>
        /// Saves the pending edit of the focused grid row (through the row validation) before an
        /// operation; tree edits are saved as the node is validated. False stops the operation.
        /// </summary>
        private bool ValidateAndSaveFocusedTask(object sender)
        {
            string sMessage = string.Empty;
            if (iWBS_ID <= 0) return true;
            if (iActiveView == 0) { xtlTasks.PostEditor(); return true; }
            if (gvTasks.FocusedRowHandle < 0) return true;
            if (SaveFocusedTask(sender, ref sMessage)) return true;
            if (sMessage.Length > 0) MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        /// <summary>
        /// Checks the relationships of the selected tasks (WBSPublicTools.ValidateTaskRelation) before
        /// they are started or completed. Returns 0 when a relationship forbids it, 1 otherwise.
        /// </summary>
        private int ValidateRelatedTask(Shared.NucleusEnumerators.Task.Start_Complete eStartComplete, ref string sErr)
        {
            DataSet oDs = new DataSet();
            DataTable oDt = oDs.Tables.Add();
            oDt.Columns.Add("OBJECT_ID", typeof(int));
            oDt.Columns.Add("OBJECT_TYPE", typeof(int));
            foreach (DataRow oRow in SelectedTaskRows().Rows)
                oDt.Rows.Add(oTools.ConvertToInt(oRow["TASK_ID"].ToString()), (int)Shared.Enumerators.Objects.Task);
            oDs.AcceptChanges();
            if (oDt.Rows.Count == 0) return 1;
            return oUtilWbsTools.ValidateTaskRelation(oDs, eStartComplete, ref sErr) == (int)Shared.Constants.BOOLEAN_FLAG_TRUE ? 1 : 0;
        }

        /// <summary>
        /// Tells (DocWfAssignedToTask) whether the task's workflow is the one of its document genealogy;
        /// returns 1, or -1 on failure.
        /// </summary>
        private int IsDocWfAssignedToTask(DataRow oRow, ref bool DocWfAssignedToTask)
        {
            DataSet oDs = null;
            try
            {
                int iTeam = oTools.ConvertToInt(oRow["WF_TEAM_ID"].ToString());
                int iDocGeno = oTools.ConvertToInt(oRow["DOC_GENO_KEY"].ToString());
                if (iTeam > 0 && iDocGeno > 0)
                {
                    new WBSTools(ref oTools).GetExistingTaskWfInfo(0, 0, iDocGeno, 0, iOrderId, ref oDs);
                    if (oDs != null && oDs.Tables.Count > 2 && oDs.Tables[2].Rows.Count > 0
                        && oTools.ConvertToInt(oDs.Tables[2].Rows[0]["WFT_ID"].ToString()) == iTeam)
                        DocWfAssignedToTask = true;
                }
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return -1;
            }
        }

        /// <summary>Tells whether the task's workflow is the one of its system or area (WBSFunctions.IsSysAreaWfAssignedToTask).</summary>
        private int IsSysAreaWfAssignedToTask(DataRow oRow, ref bool SysAreaWfAssignedToTask)
        {
            return oWFTools.IsSysAreaWfAssignedToTask(ref SysAreaWfAssignedToTask, oTools.ConvertToInt(oRow["WF_TEAM_ID"].ToString()),
                oTools.ConvertToInt(oRow["SYSTEM_ID"].ToString()), oTools.ConvertToInt(oRow["AREACODE_ID"].ToString()), iOrderId,
                oTools.ConvertToInt(oRow["GENO_KEY"].ToString()), oTools.ConvertToInt(oRow["DOC_GENO_KEY"].ToString()));
        }

        #endregion

        #region Task operations

        /// <summary>Cuts (0) or copies (1) the selected tasks to the WBS clipboard file.</summary>
        private void ValidateAndCutCopy(int viOperation)
        {
            if (iWBS_ID <= 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (iAdvancedView == 2 && iActiveView == 1)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2352"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (SelectedTaskRows().Rows.Count == 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3327"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (viOperation == 0 && !CanChangeWBS(true)) return;
            iTaskOperation = viOperation == 0 ? (int)TaskOperation.Cut : (int)TaskOperation.Copy;
            CopyTaskWithResources();
        }

        /// <summary>Deletes the selected tasks (WBSTools.DeleteTask asks first) and reloads the WBS.</summary>
        private void ValidateAndDelete()
        {
            if (!CanChangeWBS(true)) return;
            DataSet oDs = SelectedTasksOrWarn();
            if (oDs == null) return;
            bool bDeleted = false;
            new WBSTools(ref oTools).DeleteTask(oDs, ref bDeleted);
            if (bDeleted) RefreshWBS();
        }

        /// <summary>Revises the selected tasks (new task revision).</summary>
        private void ValidateAndReviseTask()
        {
            if (!CanChangeWBS(true)) return;
            if (SelectedTaskRows().Rows.Count == 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3327"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            ReviseTaskDirectly();
        }

        /// <summary>Completes the selected tasks that have no workflow (WBSTools.Complete) and reloads them.</summary>
        private void ValidateAndCompleteTask()
        {
            string sErr = string.Empty;
            if (!CanChangeWBS(true)) return;
            DataSet oDs = SelectedTasksOrWarn();
            if (oDs == null) return;
            if (ValidateRelatedTask(Shared.NucleusEnumerators.Task.Start_Complete.Complete, ref sErr) == 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_17005"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (!new WBSTools(ref oTools).Complete(oDs, ref sErr)) throw new Exception(sErr);
            RefreshWBS();
        }

        /// <summary>
        /// Under a WEI task sequence a task is completed by starting its workflow: the workflow is
        /// started here and iStartWF cleared so the completion itself is skipped.
        /// </summary>
        private void ValidateStartWF()
        {
            if (SelectedTaskRows().Rows.Count == 0) return;
            ValidateAndStartWF();
            iStartWF = 0;
        }

        /// <summary>Shows the workflow of the selected task (WBSFunctions.ShowWorkflow shows its own messages).</summary>
        private bool ShowWorkflow(ref string rsErr)
        {
            DataTable oDt = SelectedTaskRows();
            if (oDt.Rows.Count == 0) { rsErr = WMsg.MsgManager.GetMessage("M_3244"); return false; }
            oWFTools.ShowWorkflow(oTools.ConvertToInt(oDt.Rows[0]["TASK_ID"].ToString()), "TSK");
            return true;
        }

        /// <summary>Schedules the selected tasks (WBSTools.SheduleTask, schedule only) and reloads the WBS.</summary>
        private void ApproveSelectedTasks()
        {
            string sErr = string.Empty;
            DataSet oDs = SelectedTasksOrWarn();
            if (oDs == null) return;
            if (new WBSTools(ref oTools).SheduleTask(iScheduleOnly, oDs, ref sErr) < 1 && sErr.Length > 0) throw new Exception(sErr);
            RefreshWBS();
        }

        /// <summary>Schedules the selected tasks and starts their workflows in one step.</summary>
        private void ValidateAndScheduleStartWF(object sender)
        {
            string sErr = string.Empty;
            int iBypass = -1;
            if (!ValidateAndSaveFocusedTask(sender) || !CanChangeWBS(false)) return;
            if (iOrderId <= 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4071"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            DataSet oDs = SelectedTasksOrWarn();
            if (oDs == null) return;
            if (ValidateRelatedTask(Shared.NucleusEnumerators.Task.Start_Complete.START, ref sErr) == 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_17005"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            iSheduleStartWorkFlow = 1;
            try
            {
                if (new WBSTools(ref oTools).SheduleandStart(oDs, iOrderId, ref sErr, ref iBypass) == -1 && sErr.Length > 0) throw new Exception(sErr);
                RefreshWBS();
            }
            finally
            {
                iSheduleStartWorkFlow = 0;
            }
        }

        /// <summary>
        /// Moves the selected tasks in the structure: Indent (under the task above), Outdent (beside
        /// the parent), MoveUp / MoveDown (past the neighbour). Serial numbers and levels of the WBS
        /// are numbered again and the changed tasks written back.
        /// </summary>
        private void MoveTask(string sOperation)
        {
            string sErr = string.Empty;
            if (!CanChangeWBS(true)) return;
            DataTable oDt = oDsTasks.Tables["TASKS"];
            List<int> lSelected = SelectedTaskRows().Rows.Cast<DataRow>().Select(r => oTools.ConvertToInt(r["TASK_ID"].ToString())).ToList();
            if (lSelected.Count == 0) return;

            Dictionary<int, int> oParent = new Dictionary<int, int>();
            Dictionary<int, double> oOrder = new Dictionary<int, double>();
            HashSet<int> oChildrenChanged = new HashSet<int>();
            foreach (DataRow oRow in oDt.Rows)
            {
                int iId = oTools.ConvertToInt(oRow["TASK_ID"].ToString());
                oParent[iId] = oTools.ConvertToInt(oRow["PARENT_ID"].ToString());
                oOrder[iId] = oTools.ConvertToInt(oRow["SLNO"].ToString());
            }
            foreach (int iId in oParent.Keys.ToList()) if (!oParent.ContainsKey(oParent[iId])) oParent[iId] = 0;
            Func<int, List<int>> Children = p => oParent.Where(kv => kv.Value == p).OrderBy(kv => oOrder[kv.Key]).Select(kv => kv.Key).ToList();

            IEnumerable<int> lOrdered = lSelected.Where(oParent.ContainsKey).OrderBy(i => oOrder[i]);
            if (sOperation == "MoveDown") lOrdered = lOrdered.Reverse();
            foreach (int iId in lOrdered.ToList())
            {
                List<int> lSiblings = Children(oParent[iId]);
                int iPos = lSiblings.IndexOf(iId);
                if (sOperation == "Indent" && iPos > 0)
                {
                    int iNewParent = lSiblings[iPos - 1];
                    oChildrenChanged.UnionWith(new[] { oParent[iId], iNewParent });
                    oParent[iId] = iNewParent;
                    oOrder[iId] = Children(iNewParent).Where(c => c != iId).Select(c => oOrder[c]).DefaultIfEmpty(0).Max() + 1;
                }
                else if (sOperation == "Outdent" && oParent[iId] > 0)
                {
                    int iOldParent = oParent[iId];
                    oChildrenChanged.UnionWith(new[] { iOldParent, oParent[iOldParent] });
                    oParent[iId] = oParent[iOldParent];
                    oOrder[iId] = oOrder[iOldParent] + 0.5;
                }
                else if ((sOperation == "MoveUp" && iPos > 0) || (sOperation == "MoveDown" && iPos >= 0 && iPos < lSiblings.Count - 1))
                {
                    int iOther = lSiblings[sOperation == "MoveUp" ? iPos - 1 : iPos + 1];
                    double dSwap = oOrder[iOther];
                    oOrder[iOther] = oOrder[iId];
                    oOrder[iId] = dSwap;
                }
            }

            // Number the WBS again depth first and write the tasks whose place changed; only a task whose
            // children the move changed takes its summary flag from its child count.
            Dictionary<int, int[]> oNew = new Dictionary<int, int[]>();
            int iSlNo = 0;
            Action<int, int> Walk = null;
            Walk = (p, l) => { foreach (int c in Children(p)) { oNew[c] = new[] { ++iSlNo, l, Children(c).Count > 0 ? 1 : 0 }; Walk(c, l + 1); } };
            Walk(0, 0);
            List<string> lSql = new List<string>();
            string sNow = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            foreach (DataRow oRow in oDt.Rows)
            {
                int iId = oTools.ConvertToInt(oRow["TASK_ID"].ToString());
                int[] aNew;
                if (!oNew.TryGetValue(iId, out aNew)) continue;
                if (!oChildrenChanged.Contains(iId)) aNew[2] = oTools.ConvertToInt(oRow["IS_SUMMARY"].ToString());
                bool bParent = oParent[iId] != oTools.ConvertToInt(oRow["PARENT_ID"].ToString());
                if (!bParent && aNew[0] == oTools.ConvertToInt(oRow["SLNO"].ToString()) && aNew[1] == oTools.ConvertToInt(oRow["TASK_LEVEL"].ToString())
                    && aNew[2] == oTools.ConvertToInt(oRow["IS_SUMMARY"].ToString())) continue;
                lSql.Add(ModuleKit.Db.Sql(oTools, "UPDATE WBS_DETAILS SET PARENT_ID = {0}, SLNO = {1}, TASK_LEVEL = {2}, IS_SUMMARY = {3}, LAST_EDITED_BY = {4}, LAST_EDITED_ON = {5} WHERE TASK_ID = {6}",
                    oParent[iId] > 0 ? (object)oParent[iId] : null, aNew[0], aNew[1], aNew[2], oTools.LoginName, sNow, iId));
            }
            if (lSql.Count == 0) return;
            if (ModuleKit.Db.Exec(oTools, ref sErr, lSql.ToArray()) != 1) throw new Exception(sErr);
            RefreshWBS();
        }

        /// <summary>Adds a task before or after the selected one through the task details window.</summary>
        private void ShowInsertTask(frmTaskDetails.OperationMode eOperMode)
        {
            if (!CanChangeWBS(true) || xtlTasks.Selection.Count == 0) return;
            TreeListNode oNode = xtlTasks.Selection[0];
            int iParent = oNode.ParentNode != null ? oTools.ConvertToInt(oNode.ParentNode["TASK_ID"].ToString()) : 0;
            OpenNewTaskDialog(iParent, oTools.ConvertToInt(oNode["TASK_ID"].ToString()), 0, oNode.Level, eOperMode);
        }

        /// <summary>
        /// Adds a task (iStatus 0) or a WBS level, a summary task (iStatus 1): under the selected summary
        /// task, beside a selected task, or at the top of the WBS when nothing is selected.
        /// </summary>
        private void AddWBSLevelAndTask(int iStatus)
        {
            if (!CanChangeWBS(true)) return;
            int iParent = 0, iLevel = 0;
            DataTable oDt = SelectedTaskRows();
            if (oDt.Rows.Count > 0)
            {
                DataRow oRow = oDt.Rows[0];
                bool bSummary = oRow["IS_SUMMARY"].ToString() == "1";
                iParent = oTools.ConvertToInt(oRow[bSummary ? "TASK_ID" : "PARENT_ID"].ToString());
                if (iParent < 0) iParent = 0;
                iLevel = oTools.ConvertToInt(oRow["TASK_LEVEL"].ToString()) + (bSummary ? 1 : 0);
            }
            OpenNewTaskDialog(iParent, 0, iStatus, iLevel, frmTaskDetails.OperationMode.Add);
        }

        /// <summary>Opens the task details window for a new task under iParent (beside iAdjacent for an insert) and reloads the WBS after a save.</summary>
        private void OpenNewTaskDialog(int iParent, int iAdjacent, int iSummary, int iLevel, frmTaskDetails.OperationMode eOperMode)
        {
            int[] aTask = new int[] { iParent };
            frmTaskDetails frmTD = new frmTaskDetails(ref aTask, ref oTools);
            try
            {
                SaveTreeGridState();
                bEnableSelectionChange = false;
                EnableDisableWbsEvents(false, iParent);
                frmTD.ODsTasks = oDsTasks.Copy();
                frmTD.ODsTasksOriginal = oDsTasks.Copy();
                frmTD.IWBS_ID = iWBS_ID;
                int.TryParse(txtIssueLevel.Text, out frmTD.iWbsrevNo);
                frmTD.ITask_ID = 0;
                frmTD.IParent_ID = iParent;
                frmTD.IAdjacentTaskId = iAdjacent;
                frmTD.ISlNo = 0;
                frmTD.iOrder_ID = iOrderId;
                frmTD.iSummaryTask = iSummary;
                frmTD.iPackageBasedProgress = iPackageBasedProgress;
                frmTD.iTasklevel = iLevel;
                frmTD.iIsForDocument = 0;
                frmTD.eOperationMode = eOperMode;
                frmTD.bMultipleUpdate = false;
                frmTD.DisplayHeaderInfoEvent += new frmTaskDetails.DisplayHeaderInfoDelegate(DisplayHeader);
                frmTD.UpdateEvent += new frmTaskDetails.UpdateEventHandler(frmTaskDetails_UpdateEvent);
                frmTD.ShowDialog(this);
                oDgR_TaskDetails = frmTD.DialogResult;
                if (frmTD.BTaskOkApply || oDgR_TaskDetails == DialogResult.OK) RefreshWBS();
            }
            finally
            {
                bEnableSelectionChange = true;
                EnableDisableWbsEvents(true, iParent);
                frmTD.Dispose();
            }
        }

        /// <summary>Left arrow in the tree: collapses the selected task.</summary>
        private void HandleLeftArrow()
        {
            if (xtlTasks.Selection.Count > 0 && xtlTasks.Selection[0].HasChildren) xtlTasks.Selection[0].Expanded = false;
        }

        /// <summary>Right arrow in the tree: expands the selected task.</summary>
        private void HandleRightArrow()
        {
            if (xtlTasks.Selection.Count > 0 && xtlTasks.Selection[0].HasChildren) xtlTasks.Selection[0].Expanded = true;
        }

        /// <summary>Ctrl+Right in the tree: expands the selected task and everything below it.</summary>
        private void HandleCtlRightArrow()
        {
            if (xtlTasks.Selection.Count > 0 && xtlTasks.Selection[0].HasChildren) xtlTasks.Selection[0].ExpandAll();
        }

        /// <summary>Pastes files copied in Windows Explorer onto the focused task as related documents.</summary>
        private void PasteDocumentFromWindows()
        {
            System.Collections.Specialized.StringCollection oFiles = Clipboard.GetFileDropList();
            if (oFiles == null || oFiles.Count == 0) return;
            if (!CanChangeWBS(true)) return;
            sAddDocFilePath = oFiles[0];
            eAddFileType = System.IO.Directory.Exists(sAddDocFilePath) ? Shared.Enumerators.AddFileType.Folder : Shared.Enumerators.AddFileType.File;
            AddRelatedItemNew();
        }

        #endregion

        #region WBS operations

        /// <summary>Expands or collapses the whole tree, or shows the customer schedule (tasks flagged IS_CUST_SCH).</summary>
        private void ValidateAndExecuteWBSOptions(string sOption)
        {
            if (iWBS_ID <= 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            if (sOption == "EXPAND") { if (iActiveView == 0) xtlTasks.ExpandAll(); else gvTasks.ExpandAllGroups(); }
            else if (sOption == "COLLAPSE") { if (iActiveView == 0) xtlTasks.CollapseAll(); else gvTasks.CollapseAllGroups(); }
            else if (sOption == "FILTER_CUST")
            {
                DataSet oDs = oDsTasks.Clone();
                if (oDs.Tables["TASKS"].Columns.Contains("IS_CUST_SCH"))
                    foreach (DataRow oRow in oDsTasks.Tables["TASKS"].Select("IS_CUST_SCH = 1")) oDs.Tables["TASKS"].ImportRow(oRow);
                if (oDs.Tables["TASKS"].Rows.Count == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4029"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                new frmCustomerSch(ref oTools, iWBS_ID, oDs).ShowDialog(this);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>Reloads the WBS after saving the pending edit, keeping the selection and expansion.</summary>
        private void ValidateAndRefreshWBS(object sender)
        {
            if (iWBS_ID <= 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!ValidateAndSaveFocusedTask(sender)) return;
            sViewColumns = string.Empty;
            RefreshWBS();
            DisplayHeader();
            UpdateWBSPercentageAsyn();
        }

        /// <summary>Edits the WBS header (frmWBSDetails) and shows it again.</summary>
        private void ValidateEditDetails()
        {
            if (!CanChangeWBS(true)) return;
            frmWBSDetails oDetails = new frmWBSDetails(ref oTools);
            oDetails.WBSID = iWBS_ID;
            oDetails.Action = "E";
            oDetails.ShowDialog(this);
            oDetails.Dispose();
            DisplayHeader();
            this.Text = "WBS-" + txtWBSCode.Text;
            Shared.UIOperations.Rename(this.Text, this);
        }

        /// <summary>Brings the window of the WBS's project to the front, or tells that the WBS has none.</summary>
        private void ValidateAndShowProj()
        {
            if (iOrderId <= 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4071"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (ShowExistingProject(sOrderNo) != 1 && ShowExistingProject("Project-" + sOrderNo) != 1)
                MessageBox.Show(sOrderNo + " - " + txtOrderName.Text, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>Maintains the users of the WBS and their rights (frmWBSUsers over the WBS_USERS rows, ROW_STATUS 'O').</summary>
        private void ShowWBSUsersForm()
        {
            string sErr = string.Empty;
            DataTable oDt = ModuleKit.Db.Table(oTools, ref sErr, "SELECT WU.LOGIN_NAME, UM.USER_NAME, WU.WBS_PERMISSION, 'O' AS ROW_STATUS FROM WBS_USERS WU " +
                "LEFT JOIN USER_MSTR UM ON UPPER(UM.LOGIN_NAME) = UPPER(WU.LOGIN_NAME) WHERE WU.WBS_ID = {0} ORDER BY WU.LOGIN_NAME", iWBS_ID);
            if (oDt == null) throw new Exception(sErr);
            DataSet oDs = new DataSet();
            oDs.Tables.Add(oDt.Copy());
            frmWBSUsers oUsers = new frmWBSUsers(ref oTools, oDs, 0, iWBS_ID);
            oUsers.iISEditMode = bEdit_Wbs_Permission ? 1 : 0;
            oUsers.ShowDialog(this);
            if (oUsers.iIsUpdated == 1) bEdit_Wbs_Permission = new WSecurity.CSecurity(ref oTools).SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.WorkBreakDown, iWBS_ID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Modify, ref sEditWBSPermissionMsg);
            oUsers.Dispose();
        }

        /// <summary>Writes the given WBS_HEADER values of the open WBS and shows the header again.</summary>
        private void UpdateWBSHeader(string sSetClause, params object[] aValues)
        {
            string sErr = string.Empty;
            object[] aAll = aValues.Concat(new object[] { oTools.LoginName, DateTime.Now, iWBS_ID }).ToArray();
            int n = aValues.Length;
            if (ModuleKit.Db.Run(oTools, ref sErr, "UPDATE WBS_HEADER SET " + sSetClause + ", LAST_EDITED_BY = {" + n + "}, LAST_EDITED_ON = {" + (n + 1) + "} WHERE WBS_ID = {" + (n + 2) + "}", aAll) != 1)
                throw new Exception(sErr);
            DisplayHeader();
            eOperationMode = Convert.ToInt32(txtIssueStatus.Tag) == 2 || !bEdit_Wbs_Permission ? OperationMode.Locked : OperationMode.Edit;
        }

        /// <summary>Baselines the schedule: planned dates become the baseline dates, the WBS is marked baselined (1) and the step logged.</summary>
        private void ValidateAndSchBaseline()
        {
            string sErr = string.Empty;
            if (!CanChangeWBS(true)) return;
            if (MessageBox.Show("Baseline the schedule of this WBS?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            if (ModuleKit.Db.Run(oTools, ref sErr, "UPDATE WBS_DETAILS SET BASELINE_START_DATE = PLAN_START_DATE, BASELINE_FINISH_DATE = PLAN_FINISH_DATE WHERE WBS_ID = {0}", iWBS_ID) != 1)
                throw new Exception(sErr);
            UpdateWBSHeader("STATUS = {0}", 1);
            WriteOperationLog(string.Empty);
            RefreshWBS();
        }

        /// <summary>Completes (approves) the WBS when all its tasks are completed: status 2, no more edits.</summary>
        private void ValidateAndComplete()
        {
            int iCanClose = 0;
            string sErr = string.Empty;
            if (!CanChangeWBS(true)) return;
            if (oWFTools.Can_CloseWBS(iWBS_ID, ref iCanClose, ref sErr) != 1) throw new Exception(sErr);
            if (iCanClose != 1) throw new Exception("The WBS can be completed only when all its tasks are completed.");
            UpdateWBSHeader("STATUS = {0}, APPROVED_BY = {1}, APPROVED_ON = {2}", 2, oTools.LoginName, DateTime.Now);
        }

        /// <summary>Reopens a completed WBS (status back to 0).</summary>
        private void ValidateAndReopen()
        {
            if (iWBS_ID <= 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!bEdit_Wbs_Permission) throw new Exception(sEditWBSPermissionMsg);
            if (Convert.ToInt32(txtIssueStatus.Tag) == 0) return;
            UpdateWBSHeader("STATUS = {0}", 0);
        }

        /// <summary>
        /// Starts a new revision of the WBS: the header and tasks are kept in WBS_HEADER_REV /
        /// WBS_DETAILS_REV under the current revision number, which is then raised and the WBS reopened.
        /// </summary>
        private void ValidateAndReviseWBS()
        {
            string sErr = string.Empty;
            if (iWBS_ID <= 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!bEdit_Wbs_Permission) throw new Exception(sEditWBSPermissionMsg);
            if (MessageBox.Show("Start a new revision of this WBS?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            int iRev = oTools.ConvertToInt(txtIssueLevel.Text);
            List<string> lSql = new List<string>();
            foreach (string[] aTables in new[] { new[] { "WBS_HEADER", "WBS_HEADER_REV" }, new[] { "WBS_DETAILS", "WBS_DETAILS_REV" } })
            {
                DataTable oFrom = ModuleKit.Db.Table(oTools, ref sErr, "SELECT * FROM " + aTables[0] + " WHERE 1 = 0");
                DataTable oTo = ModuleKit.Db.Table(oTools, ref sErr, "SELECT * FROM " + aTables[1] + " WHERE 1 = 0");
                if (oFrom == null || oTo == null) throw new Exception(sErr);
                List<string> lCols = oFrom.Columns.Cast<DataColumn>().Select(c => c.ColumnName).Where(c => oTo.Columns.Contains(c) && !c.Equals("WBS_REVNO", StringComparison.OrdinalIgnoreCase)).ToList();
                lSql.Add(ModuleKit.Db.Sql(oTools, "INSERT INTO " + aTables[1] + " (" + string.Join(",", lCols) + ", WBS_REVNO) SELECT " + string.Join(",", lCols) + ", {0} FROM " + aTables[0] + " WHERE WBS_ID = {1}", iRev, iWBS_ID));
            }
            if (ModuleKit.Db.Exec(oTools, ref sErr, lSql.ToArray()) != 1) throw new Exception(sErr);
            UpdateWBSHeader("WBS_REVNO = {0}, STATUS = {1}, REVISED_ON = {2}", iRev + 1, 0, DateTime.Now);
            RefreshWBS();
        }

        /// <summary>Auto-initiation (auto scheduling) options of the whole WBS.</summary>
        private void ValidateAndAutoInitiateOpt()
        {
            if (!CanChangeWBS(true)) return;
            AutoInitiationOfTasks(false);
        }

        /// <summary>Creates (1), removes (2) or resolves (3) the schedule constraints of the whole WBS.</summary>
        private void ValidateConstraintOpt(int viOperation)
        {
            if (!CanChangeWBS(true)) return;
            if (viOperation == (int)Shared.NucleusEnumerators.WorkbreakdownStructure.ConstarintType.CREATE_CONSTRAINT) CreateConstraint(false);
            else RemoveResolveConstraint(false, viOperation == (int)Shared.NucleusEnumerators.WorkbreakdownStructure.ConstarintType.REMOVE_CONSTAINT ? 1 : 2);
        }

        /// <summary>Compares revisions of the WBS side by side (frmCompOldWBS).</summary>
        private void ValidateAndCompOldSchedule()
        {
            if (iWBS_ID <= 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            frmCompOldWBS oCompare = new frmCompOldWBS(ref oTools, iWBS_ID, oTools.ConvertToInt(txtIssueLevel.Text));
            oCompare.iOrder_ID = iOrderId;
            oCompare.ShowDialog(this);
        }

        /// <summary>Shows an earlier revision of the WBS (frmViewOldWBS).</summary>
        private void ValidateAndViewOldSchedule()
        {
            if (iWBS_ID <= 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            new frmViewOldWBS(ref oTools, iWBS_ID).ShowDialog(this);
        }

        /// <summary>Lists the deleted tasks of the WBS.</summary>
        private void ValidateAndViewDeletedTasks()
        {
            if (iWBS_ID <= 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ShowDeletedTasks();
        }

        /// <summary>Maintains the notification mail texts of the WBS (frmNotificationMailConfig).</summary>
        private void ValidateAndNotifyMailConfig()
        {
            if (!CanChangeWBS(true)) return;
            frmNotificationMailConfig oConfig = new frmNotificationMailConfig(ref oTools, Shared.NucleusEnumerators.Nucleus_Objects.WorkBreakDown);
            oConfig.ipWBS_ID = iWBS_ID;
            oConfig.ShowDialog(this);
        }

        #endregion
    }
}
