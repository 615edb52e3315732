/*
 * Pastes task rows that were copied to a clipboard XML file into the current work breakdown
 * structure, after the user's paste options and several confirmations allow it. PasteSpecial reads
 * the file, checks its operation marker and source WBS, loads options through GetWBSPasteOptions,
 * duplicates rows when more than one copy is asked for, and checks task names. It then picks the
 * parent task and asks about linked workflow tasks and queued transmittals, using
 * GetRelatedObjectDetails and GetTransmittalReleasedDet. Both helpers build their SQL IN lists
 * through GetNumericIdList. Finally it fills the INPUT_MAIN and INPUT_PASTE_OPTIONS tables for
 * ProcessPastTask and post-processes the new task ids, sharing the class fields oTools,
 * oNucleus_Task, WBSID, iWBSId and FolderID along the way.
 */
using System;
using System.IO;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using Shared;
using Shared.NucleusEnumerators;
using System.Text;
using System.Collections.Generic;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid;
using DevExpress.XtraPivotGrid;
using WBizLogics;
using WSecurity;
using Utilities;
using Lassalle.Flow;
using Nucleus_GateWay;
using WMsg;
using Workflow;
using cWorkFlow = Workflow.cWorkFlow;
using System.Linq;

namespace WorkBreakdown
{
    public partial class WBSTools
    {

        /// <summary>
        /// Errors are not thrown to the caller; they are shown in a message box and logged by the
        /// outer catch, and sErr only carries text set by the helpers it is passed to.
        /// oDsCopiedRows is handed to GetTaskList to find the proposed parent task.
        /// </summary>
        public void PasteSpecial(string sClipBoardFileName, DataSet oDsCopiedRows, ref string sErr)
        {

            // Defaults to 1 so that a clipboard file without a TASK_OPERATION column is still
            // accepted by the check further down.
            int iGetTaskOpearation = 1;
            int iRes = 0;
            // Set to 1 when the clipboard's WBS_ID matches WBSID, and passed to
            // GetWBSPasteOptions.
            int iBeingPasteToSameWBS = 0;
            // Stays 0 when the clipboard has no TASK_OPERATION column or its WBS_ID does not parse
            // as an integer.
            int iPasteToWBSId = 0;

            bool bStatus = false;
            bool bSchedules = false;
            bool bResources = false;
            bool bWorkFlow = false;
            bool bSystem = false;
            bool bArea = false;
            bool bNotes = false;
            bool bLinkItem = false;
            bool bReferenceItem = false;
            bool bCorrespondance = false;
            bool bCustomProp = false;

            string sTaskErr = string.Empty;
            string sAllTaskIdsStr = string.Empty;
            string sWBSColumnList = string.Empty;
            string sParentTaskIds = string.Empty;
            string sPreDecessors = string.Empty;
            string sPreTasks = string.Empty;
            string sPreWBSTasks = string.Empty;
            string[] g_SQL = new string[1];
            string g_sSql = string.Empty;

            // A value of 1 means the rows are pasted once and the duplication block is skipped.
            int iNoOfCopies = 1;
            StringBuilder strBuildForUniqueTasks;
            ArrayList arrUniqueTasks = new ArrayList(0);
            DataRow[] dr_Main = null;
            DataRow[] drInput_Main = null;
            DataRow drInputmain = null;
            DataTable dtClipboard = null;
            DataSet ds_ClipBoardData, dsTRTaskInfo;
            DataSet dsRelatedObjectDet = null;
            DataSet dsTransInfo = null;
            DataSet dsWFInfo = null;
            DataSet dsgetSchemaPastTask = new DataSet();
            DataSet dsGetPaste_Options = new DataSet();
            DataSet dsAllRecordsSpecial = new DataSet();
            DataSet dsGetTaskList = new DataSet();
            DataSet dsGetWBSdetails = new DataSet();
            DataSet dsPastedTask = new DataSet();
            CProject oProject = new CProject();
            CSecurity oSecurity = new CSecurity(ref oTools);
            OrderTools oOrderTools = new OrderTools(ref oTools);
            cWorkFlow oWorkFlow = new cWorkFlow(ref oTools);

            try
            {
                // A missing file ends the paste with no message, and sErr is left as it was; the
                // finally block still runs.
                if (!File.Exists(sClipBoardFileName)) return;

                ds_ClipBoardData = new DataSet();
                // XmlReadMode.ReadSchema loads any inline schema stored in the file along with the
                // rows.
                ds_ClipBoardData.ReadXml(sClipBoardFileName, XmlReadMode.ReadSchema);

                if (ds_ClipBoardData == null) return;

                // Only the first row's TASK_OPERATION and WBS_ID are read, so they stand for the
                // whole clipboard.
                if (ds_ClipBoardData != null && ds_ClipBoardData.Tables.Count > 0 && ds_ClipBoardData.Tables[0].Rows.Count > 0
                      && ds_ClipBoardData.Tables[0].Columns.Contains("TASK_OPERATION"))
                {
                    if (ds_ClipBoardData.Tables[0].Rows[0]["TASK_OPERATION"].ToString().Length > 0)
                    {
                        // A non-numeric value makes Convert.ToInt32 throw, which lands in the
                        // outer catch and is shown to the user.
                        iGetTaskOpearation = Convert.ToInt32(ds_ClipBoardData.Tables[0].Rows[0]["TASK_OPERATION"].ToString());
                    }
                    // The marker column is dropped before the table is used any further, so it is
                    // not part of the rows later copied into dtClipboard or passed to HasWorkFlow.
                    ds_ClipBoardData.Tables[0].Columns.Remove("TASK_OPERATION");
                    ds_ClipBoardData.AcceptChanges();
                    // If the table has no WBS_ID column this indexer throws and the outer catch
                    // reports it; an unparsable value leaves iPasteToWBSId at 0.
                    int.TryParse(ds_ClipBoardData.Tables[0].Rows[0]["WBS_ID"].ToString(), out iPasteToWBSId);
                }

                // Any operation value other than 1 stops the paste after an information message.
                if (iGetTaskOpearation != 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4925"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // if Same copyied task being Pasted To same WBS 
                if ((WBSID == iPasteToWBSId))
                {
                    iBeingPasteToSameWBS = 1;
                }

                // If no option row comes back, the whole paste body is skipped silently and only
                // the finally block runs.
                GetWBSPasteOptions(ref dsGetPaste_Options, iBeingPasteToSameWBS);

                if (dsGetPaste_Options != null && dsGetPaste_Options.Tables.Count > 0 && dsGetPaste_Options.Tables[0].Rows.Count > 0)
                {
                    g_SQL = new string[1];
                    strBuildForUniqueTasks = new StringBuilder();
                    g_sSql = string.Empty;
                    // The status text and wait cursor set here are cleared by oTools.Msg() and
                    // Cursors.Default in the finally block.
                    oTools.Msg("Initilizing paste...");
                    Cursor.Current = Cursors.WaitCursor;

                    // Each flag is true only when the column text is exactly "1"; DBNull, "0" or
                    // any other text gives false.
                    bStatus = (dsGetPaste_Options.Tables[0].Rows[0]["STATUS"].ToString() == "1") ? true : false;
                    bSchedules = (dsGetPaste_Options.Tables[0].Rows[0]["SCHEDULES"].ToString() == "1") ? true : false;
                    bResources = (dsGetPaste_Options.Tables[0].Rows[0]["RESOURCES"].ToString() == "1") ? true : false;
                    bWorkFlow = (dsGetPaste_Options.Tables[0].Rows[0]["WORKFLOW"].ToString() == "1") ? true : false;
                    bSystem = (dsGetPaste_Options.Tables[0].Rows[0]["SYSTEM"].ToString() == "1") ? true : false;
                    bArea = (dsGetPaste_Options.Tables[0].Rows[0]["AREA"].ToString() == "1") ? true : false;
                    bNotes = (dsGetPaste_Options.Tables[0].Rows[0]["NOTES"].ToString() == "1") ? true : false;
                    bLinkItem = (dsGetPaste_Options.Tables[0].Rows[0]["LINK_ITEM"].ToString() == "1") ? true : false;
                    bReferenceItem = (dsGetPaste_Options.Tables[0].Rows[0]["REFER_ITEM"].ToString() == "1") ? true : false;
                    bCorrespondance = (dsGetPaste_Options.Tables[0].Rows[0]["CORRESPONDANCE"].ToString() == "1") ? true : false;
                    bCustomProp = (dsGetPaste_Options.Tables[0].Rows[0]["CUSTOM_PROP"].ToString() == "1") ? true : false;
                    // A count of 1 or less leaves the clipboard rows as they are.
                    iNoOfCopies = oTools.ConvertToInt(dsGetPaste_Options.Tables[0].Rows[0]["NO_OF_COPIES"].ToString());
                    bool bRoC = (dsGetPaste_Options.Tables[0].Rows[0]["RULE_OF_CREDIT"].ToString() == "1") ? true : false;

                    // Logic for NO. OF COPIES
                    try
                    {
                        // Example: 3 rows and NO_OF_COPIES 4 give 3 extra imports of each row, 12
                        // rows in all. Any exception in this block is discarded and the paste goes
                        // on with whatever ds_ClipBoardData holds at that point.
                        if ((ds_ClipBoardData != null && ds_ClipBoardData.Tables.Count > 0 && ds_ClipBoardData.Tables[0].Rows.Count > 0) & (iNoOfCopies > 1))
                        {
                            // Reset primary key to duplicate the rows
                            ds_ClipBoardData.Tables[0].PrimaryKey = null;
                            // The count is taken before importing so that the loop visits only the
                            // original rows and not the copies appended to the same table.
                            int iRowCount = 0;
                            iRowCount = ds_ClipBoardData.Tables[0].Rows.Count;

                            for (int iLoopRow = 0; iLoopRow < iRowCount; iLoopRow++)
                            {
                                for (int iLoopCopies = 0; iLoopCopies < (iNoOfCopies - 1); iLoopCopies++)
                                {
                                    // ImportRow appends a copy of the row at the end of the table,
                                    // so the copies first sit after all the originals.
                                    ds_ClipBoardData.Tables[0].ImportRow(ds_ClipBoardData.Tables[0].Rows[iLoopRow]);
                                }
                            }
                            ds_ClipBoardData.Tables[0].AcceptChanges(); // Accept the changes
                            DataView dv = ds_ClipBoardData.Tables[0].DefaultView;
                            // Copies keep their original's SLNO, so sorting by SLNO brings each
                            // row and its copies together; for example SLNO 1,2 with 2 copies
                            // become 1,1,2,2.
                            dv.Sort = "SLNO";  // Sort the order based on SLNO

                            DataSet dsWithNoOfCopies = new DataSet();
                            dsWithNoOfCopies = ds_ClipBoardData.Copy(); // Copy the extra data (Other table info) to Another dataset
                            ds_ClipBoardData = new DataSet();
                            // The sorted table becomes Tables[0] of a fresh DataSet, keeping index
                            // 0 as the task-row table that the rest of the method reads.
                            ds_ClipBoardData.Tables.Add(dv.ToTable()); // Apply the sorte dtable to main dataset

                            // Any further tables of the clipboard are appended after the sorted
                            // table in their original order.
                            if (dsWithNoOfCopies.Tables.Count > 1)
                            {
                                for (int j = 1; j < dsWithNoOfCopies.Tables.Count; j++)
                                {
                                    ds_ClipBoardData.Tables.Add(dsWithNoOfCopies.Tables[j].Copy()); // Append other tables 
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }

                    // GetTaskList fills dsGetTaskList from oDsCopiedRows; its first row is used
                    // below as the proposed parent task.
                    GetTaskList(ref dsGetTaskList, oDsCopiedRows);

                    if (dsGetTaskList != null && dsGetTaskList.Tables.Count > 0 && dsGetTaskList.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row's name is passed through CompileSQL; an empty result
                        // aborts the paste with the message shown by the outer catch.
                        if (oTools.CompileSQL(dsGetTaskList.Tables[0].Rows[0]["TASK_NAME"].ToString()).Length <= 0) throw (new Exception("Please specify a valid name for the selected task"));

                        // CheckEmptyValuesinTable returns true when any row's TASK_NAME equals an
                        // empty string, which also aborts.
                        if (CheckEmptyValuesinTable(dsGetTaskList.Tables[0], "TASK_NAME", ref sErr)) throw (new Exception("Please specify a valid name for the selected task"));
                    }
                    else
                    {
                        // oNucleus_Task is a class field created on first use, here and again
                        // before GetSchemaPastTask.
                        if (oNucleus_Task == null) oNucleus_Task = new cWorkBreakdownStructure(ref oTools);

                        // The comma-separated list is split into a string array for GetWBSDetails.
                        sWBSColumnList = "IS_CHECKEDOUT,TASK_ID,WBS_ID,TASK_REVNO,SLNO,PARENT_ID,TASK_NAME,STATUS,TASK_LEVEL,FORECAST_START_DATE,FORECAST_FINISH_DATE,"
                                         + "ACT_START_DATE,CLIENT_REF,ACT_FINISH_DATE,INTR_START_DATE,INTR_FINISH_DATE,PLAN_START_DATE,PLAN_FINISH_DATE,"
                                         + "DOC_CREATED_ON,FORCAST_DATE,MEETING_DATE,PERCENT_COMPLETED,REMARKS,WF_TEAM_ID,PRIORITY,ACT_START_DATE_MANUAL,"
                                         + "ACT_FINISH_DATE_MANUAL,STATUS_UPDATE_METHOD,IS_MILESTONE,IS_CUST_SCH,IS_EXPORTABLE,IS_DOCUMENTTASK,IS_SUMMARY,"
                                         + "IS_CUST_FAIL,CUST_WEIGHTAGE,CONTRIBUTION_TO_PROJECT,BUDGETED_COST,KEY_TASK_ID,BASELINE_START_DATE,DOC_TASK,"
                                         + "BASELINE_FINISH_DATE,BASELINE_DURATION,CHECKLIST_ID,CHECK_LIST_DESC,DOC_ORGIN_CODE,ORGIN_NAME_CODE,ORIGIN_NAME,"
                                         + "APR_REQ_CODE,CONSTRAINT_START,CONSTRAINT_FINISH,CONSTRAINT_CREATED_BY,DOC_NO,SHEET_NO,CLIENT_DOC_NO,VENDOR_DOC_NO,"
                                         + "TASK_CHAR_GROUP_ID,SYSTEM_ID,APP_STATUS_CODE,EXTERNAL_APPLINK_ID,"
                                         + "LAST_EDITED_BY,LAST_EDITED_ON,RECIVE_BACK_ON,APPROVED_BY,APPROVEDBY,APPROVED_ON,"
                                         + "CLOSED_BY,CLOSED_ON,TASK_CODE,WORK_PERCENT,PLANNED_PERCENT,FORECAST_PERCENT,SI_NO,"
                                         + "GROUP_CODE,UOM,QTY,PART_NO,GROUP_DESC,PART_DESCR,SYS_PART_GENEALOGY_STRING,HAS_DOCUMENT,WF_TEAM_NAME,APR_REQ_DESC,DOC_ORG_DESC,"
                                         + "GENO_KEY,GENEALOGY_STRING,DOC_GENO_KEY,DOC_GENEALOGY_STRING,"
                                         + "PART_GENO_KEY,PART_GENEALOGY_STRING,AREACODE_ID,AREA_CODE,AREA_DESCRIPTION,NEXT_MAND_DATE,"
                                         + "ROW_STATUS,HAS_LINKED_TASK,PREDECESSORS,PRED_TASK_IDS,PRED_DETAILS,CAN_VIEW,CAN_EDIT,CANT_VIEW_ALL_CHILD";

                        // A result of 0 or less aborts with the error text from GetWBSDetails.
                        iRes = (int)oNucleus_Task.GetWBSDetails(WBSID, sWBSColumnList.Split(",".ToCharArray()), false, ref dsGetWBSdetails, ref sTaskErr, dsAllRecordsSpecial, null);
                        if (iRes <= 0) throw (new Exception(sTaskErr));

                        if (dsGetWBSdetails != null && dsGetWBSdetails.Tables.Count > 0 && dsGetWBSdetails.Tables[0].Rows.Count > 0)
                        {
                            if ((dsGetTaskList != null) && (dsGetTaskList.Tables.Count > 0) && (dsGetTaskList.Tables[0].Rows.Count > 0))
                                if (oTools.CompileSQL(dsGetTaskList.Tables[0].Rows[0]["TASK_NAME"].ToString()).Length <= 0) throw (new Exception("Please specify a valid name for the selected task"));

                            // The empty-name check here runs against table index 1 of the
                            // GetWBSDetails result.
                            if (CheckEmptyValuesinTable(dsGetWBSdetails.Tables[1], "TASK_NAME", ref sErr)) throw (new Exception("Please specify a valid name for the selected task"));
                        }
                    }

                    if ((ds_ClipBoardData != null) && (ds_ClipBoardData.Tables.Count > 0) && (ds_ClipBoardData.Tables[0].Rows.Count > 0))
                    {
                        // The clipboard rows are copied so that the selects and AcceptChanges
                        // below work on dtClipboard, while ds_ClipBoardData is passed unchanged to
                        // HasWorkFlow.
                        dtClipboard = ds_ClipBoardData.Tables[0].Copy();
                        // -1 means no parent and is written as PARENT_ID for every pasted task.
                        int iParentTaskId = -1;
                        int iParentTaskLevel = 0;

                        // Get Parent ID
                        if ((dsGetTaskList != null) && (dsGetTaskList.Tables.Count > 0) && (dsGetTaskList.Tables[0].Rows.Count > 0)
                            && (oTools.CompileSQL(dsGetTaskList.Tables[0].Rows[0]["TASK_ID"].ToString()) != string.Empty))
                        {
                            if (dtClipboard != null && dtClipboard.Rows.Count > 0)
                            {
                                // The level read here is the TASK_LEVEL of the first clipboard
                                // row, and a value of 0 leads to the confirmation below.
                                iParentTaskLevel = Convert.ToInt32(dtClipboard.Rows[0]["TASK_LEVEL"]);
                            }
                            iParentTaskId = Convert.ToInt32(dsGetTaskList.Tables[0].Rows[0]["TASK_ID"]);
                        }

                        if (!(iParentTaskId == -1))
                        {
                            // With level 0 the user is asked; No abandons the paste and Yes keeps
                            // going with no parent (-1).
                            if (iParentTaskLevel == 0)
                            {
                                if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_722"), 2100244, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                                    return;
                                else iParentTaskId = -1;
                            }
                            else
                            {
                                try
                                {
                                    // A parent with a workflow team raises an exception that is
                                    // caught at once, so its text is added to the same Yes/No
                                    // question; Yes again drops the parent.
                                    if (dsGetTaskList.Tables[0].Rows[0]["WF_TEAM_ID"].ToString().Trim() != "")
                                        throw (new Exception(oTools.GetMessage("Proposed parent task already has a workflow", 2100158, true)));
                                }
                                catch (Exception exp)
                                {
                                    if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_722"), 2100244, false) + "\n\n" + exp.Message, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                                        return;
                                    else iParentTaskId = -1;
                                }
                            }
                        }

                        dsRelatedObjectDet = new DataSet();
                        dsTransInfo = new DataSet();
                        dsWFInfo = new DataSet();
                        oWorkFlow = new cWorkFlow(ref oTools);
                        DataSet dsReplyTaskDet = new DataSet();
                        // Builds a comma list of all clipboard TASK_IDs, e.g. rows 10 and 11 give
                        // "10,11"; with copies the ids repeat, as in "10,10,11,11".
                        for (int j = 0; (j < dtClipboard.Rows.Count); j++)
                        {
                            if (sAllTaskIdsStr.Length > 0)
                            {
                                sAllTaskIdsStr += "," + dtClipboard.Rows[j]["TASK_ID"].ToString();
                            }
                            else sAllTaskIdsStr = dtClipboard.Rows[j]["TASK_ID"].ToString();
                        }
                        if (bLinkItem)
                        {
                            // GetRelatedObjectDetails assigns a new DataSet to dsRelatedObjectDet
                            // before querying, so the Clone calls below have an object to work on
                            // when the id list is empty.
                            GetRelatedObjectDetails(sAllTaskIdsStr, ref dsRelatedObjectDet);

                            dsTransInfo = dsRelatedObjectDet.Clone();
                            dsReplyTaskDet = dsRelatedObjectDet.Clone();


                            if (dsRelatedObjectDet != null && dsRelatedObjectDet.Tables.Count > 0
                                && dsRelatedObjectDet.Tables[0].Rows.Count > 0)
                            {
                                bool bWFTask = false;
                                DataRow[] drRelatedObj = null;
                                DataRow[] drWorkFlow = null;
                                for (int j = 0; (j < dtClipboard.Rows.Count); j++)
                                {

                                    if (bLinkItem)
                                    {
                                        drRelatedObj = null;
                                        drWorkFlow = null;
                                        // Finds this task's rows in WBS_OBJECTS that have
                                        // LINK_TYPE 0.
                                        drRelatedObj = dsRelatedObjectDet.Tables[0].Select("TASK_ID =" + dtClipboard.Rows[j]["TASK_ID"].ToString() + " AND LINK_TYPE=0");

                                        if (!(drRelatedObj == null) && drRelatedObj.Length != 0)
                                        {
                                            if (ds_ClipBoardData != null && ds_ClipBoardData.Tables.Count > 0 && ds_ClipBoardData.Tables[0].Rows.Count > 0)
                                            {
                                                // HasWorkFlow fills dsWFInfo for the TASK_ID column
                                                // of the clipboard rows with object type "TSK"; a
                                                // result below 1 aborts with sErr.
                                                iRes = oWorkFlow.HasWorkFlow(ds_ClipBoardData, "TASK_ID", "TSK", ref dsWFInfo, ref sErr);
                                                if (iRes < 1)
                                                    throw new Exception(sErr);
                                            }

                                            if (dsWFInfo != null && dsWFInfo.Tables.Count > 0 && dsWFInfo.Tables[0].Rows.Count > 0)
                                            {
                                                // The workflow rows are matched to the clipboard
                                                // task through OBJECT_ID.
                                                drWorkFlow = dsWFInfo.Tables[0].Select("OBJECT_ID = " + dtClipboard.Rows[j]["TASK_ID"]);
                                            }

                                            if (!(drWorkFlow == null) && drWorkFlow.Length != 0)
                                            {
                                                // A positive WF_TEAM_ID in the workflow info marks
                                                // the selection and moves on to the next clipboard
                                                // row.
                                                if (drWorkFlow[0]["WF_TEAM_ID"].ToString().Length > 0 && Convert.ToInt32(drWorkFlow[0]["WF_TEAM_ID"].ToString()) > 0)
                                                {
                                                    bWFTask = true;
                                                    continue;
                                                }
                                            }

                                            // Otherwise the clipboard row's own WF_TEAM_ID is
                                            // checked; Int32.Parse throws on non-numeric text,
                                            // which the outer catch reports.
                                            if ((dtClipboard.Rows[j]["WF_TEAM_ID"].ToString().Length > 0 && Int32.Parse(dtClipboard.Rows[j]["WF_TEAM_ID"].ToString()) > 0
                                            && dsRelatedObjectDet.Tables[0].Select("TASK_ID =" + dtClipboard.Rows[j]["TASK_ID"].ToString() + " AND LINK_TYPE=0").Length != 0))
                                            {
                                                bWFTask = true;
                                            }
                                        }
                                    }
                                } //for

                                // One question is asked after the loop however many tasks matched;
                                // No abandons the paste.
                                if (bWFTask)
                                {
                                    bWFTask = false;
                                    if (MessageBox.Show(MsgManager.GetMessage("M_3565"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                        return;
                                }

                            }
                        }

                        dsTRTaskInfo = new DataSet();
                        // Queued transmittal rows are read only when status is to be pasted;
                        // otherwise dsTRTaskInfo stays an empty DataSet.
                        if (bStatus)
                        {
                            GetTransmittalReleasedDet(sAllTaskIdsStr, ref dsTRTaskInfo);
                        }

                        dtClipboard.AcceptChanges();

                        bool bBLQueue = false;
                        // Any TRANS_QUEUE row for these tasks with a STATUS other than 0 asks the
                        // user first, and this also suppresses the STATUS=3 question below.
                        if ((bStatus) && dsTRTaskInfo != null && dsTRTaskInfo.Tables.Count > 0 && dsTRTaskInfo.Tables[0].Rows.Count > 0)
                        {
                            bBLQueue = true;
                            if (MessageBox.Show(MsgManager.GetMessage("M_3568"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                return;
                        }

                        // Rows with STATUS 3 raise their own question only when the transmittal
                        // question was not shown; No abandons the paste.
                        if ((dtClipboard.Select("STATUS=3").Length != 0) && !bBLQueue)  // message for Blocking Partnet Task.
                            if (MessageBox.Show(MsgManager.GetMessage("M_3567"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                                return;

                        sTaskErr = string.Empty;

                        if (oNucleus_Task == null) oNucleus_Task = new cWorkBreakdownStructure(ref oTools);

                        // GetSchemaPastTask fills dsgetSchemaPastTask with the INPUT_MAIN and
                        // INPUT_PASTE_OPTIONS tables used below; any code other than SUCCESS
                        // aborts.
                        if (oNucleus_Task.GetSchemaPastTask(ref dsgetSchemaPastTask, ref sTaskErr) != ReturnCode_Nucleus.SUCCESS) throw new Exception(sTaskErr);

                        Shared.NucleusEnumerators.Task.Cut_Copy cutCopy = Shared.NucleusEnumerators.Task.Cut_Copy.COPY;

                        // Only clipboard rows whose TASK_LEVEL equals the smallest level are
                        // submitted; for example levels 2,2,3 give two INPUT_MAIN rows.
                        dr_Main = dtClipboard.Select("TASK_LEVEL=MIN(TASK_LEVEL)");

                        for (int i = 0; (i < dr_Main.Length); i++)
                        {
                            drInputmain = dsgetSchemaPastTask.Tables["INPUT_MAIN"].NewRow();

                            // PROCESS_ID is 1-based and ties this INPUT_MAIN row to the option
                            // rows added after it with the same id.
                            drInputmain["PROCESS_ID"] = (i + 1);
                            drInputmain["TASK_ID"] = dr_Main[i]["TASK_ID"];
                            drInputmain["CUT_COPY"] = (int)cutCopy;
                            // The target WBS_ID comes from the iWBSId field.
                            drInputmain["WBS_ID"] = iWBSId;
                            // PARENT_ID is -1 when no parent was found or the user chose to paste
                            // without one.
                            drInputmain["PARENT_ID"] = iParentTaskId;

                            dsgetSchemaPastTask.Tables["INPUT_MAIN"].Rows.Add(drInputmain);

                            drInputmain = dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                            drInputmain["PROCESS_ID"] = (i + 1);
                            // Option codes 0 and 13 are added for every task; each enabled flag
                            // then adds one more row with its own code from 1 to 12, so bStatus
                            // and bNotes alone give codes 0, 13, 1 and 7.
                            drInputmain["OPTIONS"] = 0;

                            dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(drInputmain);

                            drInputmain = dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                            drInputmain["PROCESS_ID"] = (i + 1);
                            drInputmain["OPTIONS"] = 13;

                            dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(drInputmain);

                            if (bStatus)
                            {
                                drInputmain = dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                                drInputmain["PROCESS_ID"] = (i + 1);
                                drInputmain["OPTIONS"] = 1;
                                dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(drInputmain);
                            }

                            if (bSchedules)
                            {
                                drInputmain = dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                                drInputmain["PROCESS_ID"] = (i + 1);
                                drInputmain["OPTIONS"] = 2;

                                dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(drInputmain);
                            }

                            if (bResources)
                            {
                                drInputmain = dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                                drInputmain["PROCESS_ID"] = (i + 1);
                                drInputmain["OPTIONS"] = 3;

                                dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(drInputmain);
                            }

                            if (bWorkFlow)
                            {
                                drInputmain = dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                                drInputmain["PROCESS_ID"] = (i + 1);
                                drInputmain["OPTIONS"] = 4;
                                dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(drInputmain);
                            }

                            if (bSystem)
                            {
                                drInputmain = dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                                drInputmain["PROCESS_ID"] = (i + 1);
                                drInputmain["OPTIONS"] = 5;

                                dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(drInputmain);
                            }

                            if (bArea)
                            {
                                drInputmain = dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                                drInputmain["PROCESS_ID"] = (i + 1);
                                drInputmain["OPTIONS"] = 6;
                                dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(drInputmain);
                            }

                            if (bNotes)
                            {
                                drInputmain = dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                                drInputmain["PROCESS_ID"] = (i + 1);
                                drInputmain["OPTIONS"] = 7;
                                dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(drInputmain);
                            }

                            if (bLinkItem)
                            {
                                drInputmain = dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                                drInputmain["PROCESS_ID"] = (i + 1);
                                drInputmain["OPTIONS"] = 8;
                                dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(drInputmain);
                            }

                            if (bReferenceItem)
                            {
                                drInputmain = dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                                drInputmain["PROCESS_ID"] = (i + 1);
                                drInputmain["OPTIONS"] = 9;
                                dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(drInputmain);
                            }

                            if (bCorrespondance)
                            {
                                drInputmain = dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                                drInputmain["PROCESS_ID"] = (i + 1);
                                drInputmain["OPTIONS"] = 10;
                                dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(drInputmain);
                            }

                            if (bCustomProp)
                            {
                                drInputmain = dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                                drInputmain["PROCESS_ID"] = (i + 1);
                                drInputmain["OPTIONS"] = 11;
                                dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(drInputmain);
                            }
                            if (bRoC)
                            {
                                drInputmain = dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                                drInputmain["PROCESS_ID"] = (i + 1);
                                drInputmain["OPTIONS"] = 12;
                                dsgetSchemaPastTask.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(drInputmain);
                            }
                        }
                        dsgetSchemaPastTask.AcceptChanges();

                        ReturnCode_Nucleus iReturnCode;
                        // ProcessPastTask runs the paste from the filled dataset, which comes back
                        // through the same ref argument.
                        iReturnCode = oNucleus_Task.ProcessPastTask(ref dsgetSchemaPastTask, ref sTaskErr);
                        // Only FAILURE aborts here; any other return code goes on to the
                        // post-processing.
                        if (iReturnCode == ReturnCode_Nucleus.FAILURE) throw (new Exception(sTaskErr));

                        int iNewTaskID = -1;
                        sErr = string.Empty;

                        // NEW_TASK_ID is read from the first table of the returned dataset, when
                        // that column is present.
                        if (dsgetSchemaPastTask != null && dsgetSchemaPastTask.Tables.Count > 0 &&
                            dsgetSchemaPastTask.Tables[0].Rows.Count > 0 && dsgetSchemaPastTask.Tables[0].Columns.Contains("NEW_TASK_ID"))
                        {
                            for (int iRow = 0; iRow < dsgetSchemaPastTask.Tables[0].Rows.Count; iRow++)
                            {
                                // A value that does not parse leaves iNewTaskID at 0.
                                int.TryParse(dsgetSchemaPastTask.Tables[0].Rows[iRow]["NEW_TASK_ID"].ToString(), out iNewTaskID);
                                // With a folder set, each new task is added to that personal
                                // folder; a negative result aborts, and tasks already created by
                                // ProcessPastTask are not removed in this method.
                                if (FolderID > 0)
                                {
                                    DocumentTools oDocTools = new DocumentTools(ref oTools);
                                    if (oDocTools.UpdateInPersonalFolder(FolderID, iNewTaskID, ref sErr, -1, -1, false) < 0)
                                    {
                                        throw new Exception(sErr);
                                    }
                                }
                            }
                        }

                        if (bStatus)
                        {
                            // When status was pasted and ProcessPastTask returned a
                            // CHILD_TASK_LIST table, its rows go to WFReassignAndBypassTask; a
                            // negative result aborts with sErr.
                            if (dsgetSchemaPastTask != null && dsgetSchemaPastTask.Tables.Count > 0 && dsgetSchemaPastTask.Tables["INPUT_MAIN"].Rows.Count > 0
                                  && dsgetSchemaPastTask.Tables.Contains("CHILD_TASK_LIST"))
                            {
                                if (WFReassignAndBypassTask(dsgetSchemaPastTask.Tables["CHILD_TASK_LIST"], ref sErr) < 0)
                                    throw new Exception(sErr);
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // An empty exception message shows no box, but the error is still logged.
                if (exp.Message.ToString().Length > 0)
                    MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    // A failure while logging is swallowed so that it cannot escape the handler.
                    oTools.ErrorLog(exp.ToString(), exp.Message, "PasteSpecial", "frmWBSMain", "WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                // The finally block runs on every exit, including the early returns inside the
                // try, so the status text and the wait cursor are always reset.
                dsGetPaste_Options = null;
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                sAllTaskIdsStr = string.Empty;
                bStatus = false;
                bSchedules = false;
                bResources = false;
                bWorkFlow = false;
                bSystem = false;
                bArea = false;
                bNotes = false;
                bLinkItem = false;
                bReferenceItem = false;
                bCorrespondance = false;
                bCustomProp = false;
                oProject = null;
                oOrderTools = null;
                sParentTaskIds = string.Empty;
                sPreDecessors = string.Empty;
                arrUniqueTasks = null;
                sPreWBSTasks = null;
                sPreTasks = null;
                ds_ClipBoardData = null;
                g_SQL = null;
                strBuildForUniqueTasks = null;
                g_sSql = null;
                dtClipboard = null;
                dsTRTaskInfo = null;
            }
        }


        /// <summary>
        /// Method to check empty values on a single column
        /// </summary>
        private bool CheckEmptyValuesinTable(DataTable oDatatable, string sField, ref string sErr)
        {
            // Returns true only when the column exists and at least one row's value equals an
            // empty string.
            DataRow[] dr = null;
            try
            {
                if (sField != string.Empty && oDatatable != null && oDatatable.Rows.Count > 0 && oDatatable.Columns.Contains(sField))
                {
                    // The filter compares with an empty string literal; a column type that cannot
                    // be compared with it makes Select throw, which is handled below.
                    dr = oDatatable.Select(sField + " ='' ");
                    if (dr != null && dr.Length > 0) return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                // On an exception the method returns false, so callers treat the table as valid
                // and continue; the text is kept only in sErr.
                return false;
            }
        }

        /// <summary>
        /// Loads the WBS_OBJECTS rows for the given comma-separated task ids into
        /// roDsRelatedObjDet; errors are logged, not shown or returned.
        /// </summary>
        private void GetRelatedObjectDetails(string sTaskIds, ref DataSet roDsRelatedObjDet)
        {
            int iRes = -1;
            string sErr = string.Empty;
            string[] sQueryObj = new string[1];
            // Assigned before the try so that an empty id list leaves the caller with an empty
            // DataSet.
            roDsRelatedObjDet = new DataSet();

            try
            {
                if (sTaskIds.Length > 0)
                {
                    // The ids pass through GetNumericIdList before they are put into the IN list,
                    // so only entries that parse as numbers reach the SQL text; for example "10,
                    // x,11" becomes "10,11".
                    sQueryObj[0] = "*, SELECT TASK_ID, TASK_REV_NO, LINK_TYPE, OBJECT_ID, OBJECT_TYPE, WEIGHTAGE, PERCENTAGE_PROGRESS, LAST_EDITED_BY, LAST_EDITED_ON, WORK_PERCENT,'O' AS ROW_STATUS "
                                          + " FROM WBS_OBJECTS WHERE TASK_ID IN (" + GetNumericIdList(sTaskIds) + ")";
                    iRes = oTools.GetData(oTools.Native, sQueryObj, ref roDsRelatedObjDet, ref sErr);
                    // A result below 1 counts as a failure and is logged; the caller then goes on
                    // with whatever the dataset holds.
                    if (iRes < 1) throw new Exception(sErr);
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "GetRelatedObjectDetails", "frmWBSMain", "WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                sQueryObj = null;
            }
        }

        /// <summary>
        /// Loads the distinct TSK object ids in TRANS_QUEUE with a STATUS other than 0 for the
        /// given task ids into oDsTransInfo.
        /// </summary>
        private void GetTransmittalReleasedDet(string sTaskIds, ref DataSet oDsTransInfo)
        {
            int iRes = -1;
            string sErr = string.Empty;
            string[] sQueryObj = new string[1];
            // Assigned before the try, so an empty id list leaves the caller with an empty DataSet
            // and no confirmation is asked.
            oDsTransInfo = new DataSet();

            try
            {
                if (sTaskIds.Length > 0)
                {
                    sQueryObj[0] = "*,SELECT DISTINCT OBJECT_ID FROM TRANS_QUEUE  WHERE OBJECT_ID IN (" + GetNumericIdList(sTaskIds) + ") AND OBJECT_TYPE = 'TSK' AND STATUS <> 0";
                    iRes = oTools.GetData(oTools.Native, sQueryObj, ref oDsTransInfo, ref sErr);
                    // Only a negative result counts as a failure here, so a result of 0 is
                    // accepted.
                    if (iRes < 0) throw new Exception(sErr);
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "GetTransmittalReleasedDet", "frmWBSMain", "WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                sQueryObj = null;
            }
        }

        /// <summary>
        /// Splits on commas, keeps only entries that parse as long after trimming, and joins them
        /// again with commas; " 12,abc, 007,,5" gives "12,7,5", duplicates are kept, and input with
        /// no numbers gives an empty string.
        /// </summary>
        private static string GetNumericIdList(string sIds)
        {
            StringBuilder sbIds = new StringBuilder();
            foreach (string sId in sIds.Split(','))
            {
                long lId;
                // Entries that are empty, not numeric or outside the long range are dropped.
                if (!long.TryParse(sId.Trim(), out lId)) continue;
                if (sbIds.Length > 0) sbIds.Append(",");
                // The parsed value is appended, not the original text, so forms such as "007" or
                // "+5" come out as 7 and 5.
                sbIds.Append(lId);
            }
            return sbIds.ToString();
        }

    }
}
