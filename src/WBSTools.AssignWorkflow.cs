/*
 * Assigns workflows to a batch of WBS tasks and runs the combined schedule-and-start action from
 * the desktop UI. SheduleandStart sorts the copied task rows and records the path to take in the
 * ScheduleAndStartCombined_CachedOperation field. It then either schedules the tasks, runs
 * security checks and calls AssignWorkflow, or schedules them and calls StartWF. AssignWorkflow
 * narrows the tasks by status and per-task checks, assigns workflows through frmAssignWF or
 * AssignStartWorkflow, and writes start data for the tasks that succeed. Every failure goes
 * through DefineErrors into a table that can be shown in a grid. Both methods read and set the
 * class fields bBypassOnStartWorkFlow and ScheduleAndStartCombined_CachedOperation, so a call's
 * result depends on what earlier calls left in them.
 */
using System;
using System.Data;
using Shared;
using System.Windows.Forms;
using System.Text;
using System.Data.SqlClient;
using Utilities;
using System.Collections.Generic;
using WSecurity;
namespace WorkBreakdown
{
    public partial class WBSTools
    {
        /// <summary>
        /// Assigns workflows to the tasks in oDsCopiedRows. It returns 1 once it reaches the end,
        /// and -1 when it stops early (no eligible task, the user declines or cancels) or throws.
        /// Per-task failures do not change the return value; they are collected in dtReason and
        /// offered to the user in a grid at the end. iOrderId feeds the resource-filter lookups and
        /// the form, and may be replaced by the single copied row's ORDER_ID. The path taken
        /// depends on bIsStartWF, bCalledFromCr and ScheduleAndStartCombined_CachedOperation, and
        /// the method may set that field and bBypassOnStartWorkFlow for its caller.
        /// </summary>
        public int AssignWorkflow(DataSet oDsCopiedRows, int iOrderId)
        {
            int iRet = -1;
            int iTask_id = 0;
            decimal iPercent = 0;
            int iCheckedOut = 0;
            int iIsError = 0;
            string sParam = "";
            string[] sParams = new string[1];
            string sGroupID = string.Empty;
            string sRet = string.Empty;
            DataSet dsTasks = new DataSet();
            DataSet dsRetXML = new DataSet();
            DataTable dtReason = null;
            DataSet dsUpdate = new DataSet();
            DataSet dsGroup = new DataSet();
            DataRow[] drTasks = null;
            int iChildRow = -1;
            DataSet ds_AssignRes = new DataSet();
            DataTable dtAllTasks = new DataTable();
            string[] sSQL = new string[2];
            Utilities.WBSPublicTools oPubTools = new Utilities.WBSPublicTools(ref oTools);
            WBSFunctions oWBSFuncs = new WBSFunctions(ref oTools);
            Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
            Workflow.CommonSearch oCommonSearch = new Workflow.CommonSearch(ref oTools);
            string sObjectType = string.Empty;
            CSecurity oSecurity = new CSecurity(ref oTools);
            bool bHasCheckoutDocs = false;
            DataSet dsRet = null;
            DataSet dsData = null;
            string sTaskIds = string.Empty;

            StringBuilder sbTaskIDs;
            bool bProceed = false;
            WBSFunctions oWBS = null;
            DataTable dtFilteredTasks = null;
            DataTable dtTasksToProceed = new DataTable();
            DataSet DsDbo = new DataSet();
            bool bCancel = false;
            bool bDBOError = false;
            int iResult = -1;
            DialogResult iAssgn = DialogResult.No;
            Shared.NucleusEnumerators.ReturnCode_Nucleus oRetunCode = (Shared.NucleusEnumerators.ReturnCode_Nucleus)iResult;
            Nucleus_GateWay.cWorkBreakdownStructure oWbsEnt = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
            try
            {
                if (oWBS == null)
                    oWBS = new WBSFunctions(ref oTools);

                DataTable dtFoundRows = null;

                DataSet dsAsignRes = new DataSet();
                // GetTaskList fills dsTasks from the copied rows and GetWbsTaskList fills
                // dtAllTasks. dsTasks is used below mainly for lookups by TASK_ID, while
                // dtAllTasks is the working list that gets filtered, sent for assignment and
                // updated with start data.
                GetTaskList(ref dsTasks, oDsCopiedRows);
                GetWbsTaskList(ref dsTasks, ref DsDbo, ref dtAllTasks, 1);
                if (dsTasks != null && dsTasks.Tables.Count > 0 && dsTasks.Tables[0].Rows.Count > 0)
                {
                    // With exactly one copied row that has an ORDER_ID column, that value replaces
                    // the iOrderId argument; if it does not parse, TryParse leaves iOrderId at 0.
                    if (oDsCopiedRows.Tables[0].Rows.Count == 1 && oDsCopiedRows.Tables[0].Columns.Contains("ORDER_ID"))
                        int.TryParse(oDsCopiedRows.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);
                }

                dsAsignRes = null;
                if (dtAllTasks == null)
                    return -1;
                if (dsTasks.Tables[0].Rows.Count > 1)
                {
                    iChildRow = 0;
                }
                else
                    iChildRow = -1;

                DataRow[] drSheduETask = null;
                string sAllowStartWFWoSchedule = string.Empty;
                string sRetVal = string.Empty;
                int iAllowStartWFWoSchedule = 0;

                // The CONFIG_WBS flag decides whether Created tasks are eligible as well as
                // Scheduled ones; any converted value other than 1 allows only Scheduled.
                sParam = "SELECT ALLOW_START_WF_WITHOUT_SCHEDULING FROM CONFIG_WBS";
                oTools.GetFieldValue(sParam, ref sAllowStartWFWoSchedule, ref sRetVal);
                iAllowStartWFWoSchedule = oTools.ConvertToInt(sAllowStartWFWoSchedule);

                // drSheduETask collects the ineligible rows, those whose STATUS is not one of the
                // allowed values for the current setting.
                if (iAllowStartWFWoSchedule == 1)
                {
                    drSheduETask = dtAllTasks.Select("STATUS<> " + (int)Shared.Enumerators.Task_Status.SCHEDULED + " AND STATUS<> " + (int)Shared.Enumerators.Task_Status.CREATED + "");
                }
                else
                {
                    drSheduETask = dtAllTasks.Select("STATUS<> " + (int)Shared.Enumerators.Task_Status.SCHEDULED + "");
                }
                // When every row is ineligible, the user is warned and nothing is assigned. This
                // also happens when dtAllTasks is empty, because a length of 0 equals a row count
                // of 0.
                if (drSheduETask != null && drSheduETask.Length == dtAllTasks.Rows.Count)
                {

                    if (iAllowStartWFWoSchedule == 1)
                    {
                        sRetVal = "Workflow can be assigned only for tasks in Created or Scheduled status.";
                    }
                    else
                    {
                        sRetVal = "Workflow can be assigned only for tasks in Scheduled status.";
                    }
                    MessageBox.Show(sRetVal, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return -1;
                }
                // With a mix, for example 5 tasks of which 2 are ineligible, the user can drop
                // those 2 from dtAllTasks and go on with 3, or stop with -1. The rows are removed
                // from the table itself, so every later step sees only eligible tasks.
                if (drSheduETask != null && drSheduETask.Length > 0)
                {
                    if (iAllowStartWFWoSchedule == 1)
                    {
                        sRetVal = "Some of the tasks are not in Created or Schedules status. Do you want to continue with other tasks";
                    }
                    else
                    {
                        sRetVal = "Some of the tasks are not in Schedules status. Do you want to continue with other tasks";
                    }
                    if (MessageBox.Show(sRetVal, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        for (int i = 0; i < drSheduETask.Length; i++)
                        {
                            dtAllTasks.Rows.Remove(drSheduETask[i]);
                        }
                    }
                    else
                        return -1;
                }

                Shared.Enumerators.ObjectType obj = Shared.Enumerators.ObjectType.TSK;
                Shared.Enumerators.Workflow_operation oAssign = Shared.Enumerators.Workflow_operation.Workflow_AssignWF;
                Workflow.cWorkFlow oWorkflow = new Workflow.cWorkFlow(ref oTools);

                // iTask_id is preset when there is one task, but the checks loop below overwrites
                // it for each task.
                if (dtAllTasks.Rows.Count == 1)
                {
                    int.TryParse(dtAllTasks.Rows[0]["TASK_ID"].ToString(), out iTask_id);
                }

                DataRow[] dr_TasksList = null;
                //System defaulting
                int iSysId = 0;
                int iAreaCodeID = 0;
                int iWF_Team_id = 1;
                int iIsDocTask = 0;

                // Form defaults come from the first task. Each is kept only if every other task
                // has the same value, otherwise it falls back to 0. For example, SYSTEM_ID values
                // 5, 5 and 7 let the Select below find the 7 and reset iSysId to 0. A value that
                // does not parse also becomes 0 through TryParse, replacing the initial
                // iWF_Team_id of 1.
                if (dtAllTasks != null && dtAllTasks.Rows.Count > 0)
                {
                    int.TryParse(dtAllTasks.Rows[0]["SYSTEM_ID"].ToString(), out iSysId);
                    int.TryParse(dtAllTasks.Rows[0]["AREACODE_ID"].ToString(), out iAreaCodeID);
                    int.TryParse(dtAllTasks.Rows[0]["WF_TEAM_ID"].ToString(), out iWF_Team_id);
                    int.TryParse(dtAllTasks.Rows[0]["IS_DOCUMENTTASK"].ToString(), out iIsDocTask);
                }
                if (iSysId != 0)
                {
                    // ISNULL turns a null column value into 0, so a task with no value counts as
                    // differing from a non-zero default.
                    dr_TasksList = dtAllTasks.Select("ISNULL(SYSTEM_ID,0) <>" + iSysId);
                    if (dr_TasksList.Length > 0)
                        iSysId = 0;
                }
                if (iAreaCodeID != 0)
                {
                    dr_TasksList = dtAllTasks.Select("ISNULL(AREACODE_ID,0) <>" + iAreaCodeID);
                    if (dr_TasksList.Length > 0)
                        iAreaCodeID = 0;
                }
                //Check system & area have filters for task resources or not
                string[] sTaskResSQL = new string[2];
                // The two queries come back as Tables[0] and Tables[1] of dsFilterTaskRes. Each
                // one uses its current id, even if that id has already been reset to 0.
                sTaskResSQL[0] = "*,SELECT FILTER_TASK_RES_SYSTEM FROM ORDER_SYSTEM WHERE ORDER_ID =" + iOrderId + " AND SYSTEM_ID =" + iSysId;
                sTaskResSQL[1] = "*,SELECT FILTER_TASK_RES_AREA FROM ORDER_AREA WHERE ORDER_ID =" + iOrderId + " AND ORD_AREA_ID =" + iAreaCodeID;
                DataSet dsFilterTaskRes = new DataSet();

                // The lookup runs only while a shared system or area remains. A flag of 0 on the
                // order's system or area row clears that default, so the form does not filter task
                // resources by it. A missing row leaves the default unchanged.
                if (iSysId != 0 || iAreaCodeID != 0)
                    if (oTools.GetData(oTools.Native, sTaskResSQL, ref dsFilterTaskRes, ref sParam) == 1)
                    {
                        if (dsFilterTaskRes != null && dsFilterTaskRes.Tables.Count > 0 && dsFilterTaskRes.Tables[0].Rows.Count > 0)
                        {
                            if (Convert.ToInt32(dsFilterTaskRes.Tables[0].Rows[0]["FILTER_TASK_RES_SYSTEM"].ToString()) == 0)
                                iSysId = 0;
                        }
                        if (dsFilterTaskRes != null && dsFilterTaskRes.Tables.Count > 1 && dsFilterTaskRes.Tables[1].Rows.Count > 0)
                        {
                            if (Convert.ToInt32(dsFilterTaskRes.Tables[1].Rows[0]["FILTER_TASK_RES_AREA"].ToString()) == 0)
                                iAreaCodeID = 0;
                        }
                    }

                // The team default follows the same rule: it is kept only when all tasks share it.
                if (iWF_Team_id != 0)
                {
                    dr_TasksList = dtAllTasks.Select("ISNULL(WF_TEAM_ID,0) <>" + iWF_Team_id);
                    if (dr_TasksList.Length > 0)
                        iWF_Team_id = 0;
                }

                // The IS_DOCUMENTTASK check always runs; when the default is already 0, a mismatch
                // simply leaves it at 0.
                dr_TasksList = dtAllTasks.Select("ISNULL(IS_DOCUMENTTASK,0) <>" + iIsDocTask);
                if (dr_TasksList.Length > 0)
                    iIsDocTask = 0;
                //System defaulting

                foreach (DataRow drTask in dtAllTasks.Rows)
                {
                    // iCheckedOut is reset for each task so every check starts from 0.
                    iCheckedOut = 0;
                    // Rows.Find needs a primary key on the TASKS table. Tasks in dtAllTasks that
                    // are not found there skip these checks entirely.
                    DataRow dr = dsTasks.Tables["TASKS"].Rows.Find(drTask["TASK_ID"]);
                    if (dr != null)
                    {
                        int.TryParse(drTask["TASK_ID"].ToString(), out iTask_id);

                        // A task fails if the checked-out query returns -1, if any of its
                        // documents is checked out, or if it has documents that already carry a
                        // workflow. Each failure goes to dtReason and sets iIsError, and the loop
                        // continues with the next task.
                        iRet = oPubTools.IS_CheckedOut(iTask_id, ref iCheckedOut, ref sRet);
                        if (iRet == -1)
                        {
                            iIsError = 1;
                            DefineErrors(ref dtReason, dr, "Failed to send the task through workflow.", sRet);
                        }
                        else if (iCheckedOut == 1)
                        {
                            iIsError = 1;
                            DefineErrors(ref dtReason, dr, "Failed to send the task through workflow.", "Some documents are checked out.");
                        }
                        else if (oWBSFuncs.Task_Has_Objects(iTask_id, Shared.NucleusEnumerators.Nucleus_Objects.Document) == 1)
                        {
                            if (oWBSFuncs.Documents_Has_WF(iTask_id) == 1)
                            {
                                iIsError = 1;
                                DefineErrors(ref dtReason, dr, "Failed to send the task through workflow.", WMsg.MsgManager.GetMessage("M_7739"));
                            }
                        }
                    }
                }

                DataRow[] FiltTasks = null;
                DataTable defaultsss;
                sbTaskIDs = new StringBuilder();

                // dtFilteredTasks is null here, so the tasks to proceed with are dtAllTasks minus
                // every task that has an entry in dtReason.
                if (dtFilteredTasks == null)
                {
                    // The failed ids are joined with commas, and the Replace over the last
                    // character removes the trailing comma. For example, failures for tasks 12 and
                    // 15 give the filter TASK_ID NOT IN(12,15). If every task failed, FiltTasks is
                    // empty and dtTasksToProceed stays an empty table, so no assignment runs.
                    if (dtReason != null && dtReason.Rows.Count > 0)
                    {
                        foreach (DataRow drRow in dtReason.Rows)
                        {
                            sbTaskIDs.Append(drRow["TASK_ID"].ToString() + ",");
                        }
                        sbTaskIDs.Replace(",", "", sbTaskIDs.Length - 1, 1);
                        if (sbTaskIDs.Length > 0)
                            FiltTasks = dtAllTasks.Select("TASK_ID NOT IN(" + sbTaskIDs.ToString() + ")");
                        if (FiltTasks != null && FiltTasks.Length > 0)
                        {
                            dtTasksToProceed = dtAllTasks.Clone();
                            foreach (DataRow dr in FiltTasks)
                                dtTasksToProceed.ImportRow(dr);
                        }
                    }
                    else
                    {
                        // Merging into the empty table copies both the schema and all the rows of
                        // dtAllTasks.
                        dtTasksToProceed.Merge(dtAllTasks);
                    }
                }
                else
                {
                    dtTasksToProceed = dtFilteredTasks.Clone();
                    dtTasksToProceed = dtFilteredTasks;
                }
                // defaultsss receives only the tasks for which HasWorkflow does not return 1.
                // Tasks that already have a workflow are left out without an entry in dtReason.
                defaultsss = dtTasksToProceed.Clone();
                if (dtTasksToProceed != null && dtTasksToProceed.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtTasksToProceed.Rows)
                    {
                        int.TryParse(dr["TASK_ID"].ToString(), out iTask_id);
                        if (oWBS.HasWorkflow(iTask_id, true) == 1)
                        {
                        }

                        else
                            defaultsss.ImportRow(dr);
                    }
                }
                if (defaultsss != null && defaultsss.Rows.Count > 0)
                {
                    // These two columns are read after frmAssignWF closes: rows with an ERROR_MSG
                    // are failures, and the rest are treated as assigned.
                    defaultsss.Columns.Add("ERROR_MSG", typeof(string));
                    defaultsss.Columns.Add("PROCESS_STATUS", typeof(int));
                    int istatus = -1;
                    // The first task's STATUS being 1, or bCalledFromCr being set, selects the
                    // form path and stores 1 in the shared operation field. Later calls read that
                    // field too.
                    int.TryParse(defaultsss.Rows[0]["STATUS"].ToString(), out istatus);
                    if (istatus == 1 || bCalledFromCr)
                    {
                        ScheduleAndStartCombined_CachedOperation = 1;
                        iAssgn = DialogResult.Yes;
                    }
                    // In start mode, a single task with no WF_TEAM_ID goes straight to the form;
                    // otherwise the user is asked. Outside start mode, the stored operation
                    // decides, and if it is neither 1 nor 2, iAssgn keeps its current value.
                    if (bIsStartWF)
                    {
                        if (defaultsss != null && defaultsss.Rows.Count == 1 && defaultsss.Rows[0]["WF_TEAM_ID"].ToString().Length < 1)
                        {
                            iAssgn = DialogResult.Yes;
                            ScheduleAndStartCombined_CachedOperation = 1;
                        }
                        else
                        {
                            iAssgn = MessageBox.Show(WMsg.MsgManager.GetMessage("M_16753"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        }
                    }
                    else
                    {
                        if (ScheduleAndStartCombined_CachedOperation == 2)
                            iAssgn = DialogResult.No;
                        if (ScheduleAndStartCombined_CachedOperation == 1)
                            iAssgn = DialogResult.Yes;
                    }
                    // An operation value of 2 takes this path even when the dialog answered Yes.
                    // The path sends only tasks with a WF_TEAM_ID greater than 0 to
                    // AssignStartWorkflow, without opening the assignment form.
                    if (iAssgn == DialogResult.No || ScheduleAndStartCombined_CachedOperation == 2)
                    {
                        DataSet dsRetBypass_workflow = null;
                        string sError_Bypass_workflow = string.Empty;
                        DataRow[] drRowArry = null;
                        drRowArry = defaultsss.Select("WF_TEAM_ID > 0");

                        // If no task has a team, the user is told and -1 is returned. If only some
                        // do, the user can continue with those or stop with -1.
                        if (drRowArry.Length == 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_17227"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return -1;
                        }
                        if (drRowArry.Length < defaultsss.Rows.Count)
                        {
                            DialogResult resultMsg = MessageBox.Show(WMsg.MsgManager.GetMessage("M_17228"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (resultMsg == DialogResult.Yes)
                            {
                                // Merging the row array into a new DataSet builds a table with the
                                // same schema that holds only those rows; its copy replaces
                                // defaultsss.
                                DataSet dsTempTasks = new DataSet(); dsTempTasks.Merge(drRowArry);
                                defaultsss = dsTempTasks.Tables[0].Copy();
                            }
                            else if (resultMsg == DialogResult.No)
                            {
                                return -1;
                            }
                        }

                        // AssignStartWorkflow reports per-task results in dsRetBypass_workflow and
                        // an overall message in sError_Bypass_workflow.
                        iRet = AssignStartWorkflow(defaultsss, ref dsRetBypass_workflow, ref sError_Bypass_workflow);
                        string sStatus_Bypass_workflow = string.Empty;
                        DataRow[] drFail_Bypass_workflow = null;
                        if (dsRetBypass_workflow != null && dsRetBypass_workflow.Tables.Count > 0 && dsRetBypass_workflow.Tables[0].Rows.Count > 0)
                        {
                            // The OBJECT_ID column of the result is renamed TASK_ID. The key on
                            // TASK_ID lets Merge match rows against defaultsss and add TASK_NAME,
                            // which DefineErrors reads for each failed row.
                            dsRetBypass_workflow.Tables[0].Columns["OBJECT_ID"].ColumnName = "TASK_ID";
                            dsRetBypass_workflow.Tables["INPUT_MAIN"].PrimaryKey = new DataColumn[] { dsRetBypass_workflow.Tables["INPUT_MAIN"].Columns["TASK_ID"] };
                            dsRetBypass_workflow.Tables["INPUT_MAIN"].Merge(new DataView(defaultsss).ToTable(true, new string[] { "TASK_ID", "TASK_NAME" }));

                            // Rows whose _PROCESS_STATUS_ is -1 are failures and are logged with
                            // their _NUCLEUS_ERROR_MESSAGE_ text.
                            drFail_Bypass_workflow = dsRetBypass_workflow.Tables[0].Select("_PROCESS_STATUS_ = '-1'");
                            if (drFail_Bypass_workflow.Length > 0)
                            {
                                iIsError = 1;
                                foreach (DataRow drRow in drFail_Bypass_workflow)
                                {
                                    int.TryParse(drRow["_PROCESS_STATUS_"].ToString(), out istatus);
                                    if (istatus == -1)
                                    {
                                        sStatus_Bypass_workflow = "Failed";
                                    }
                                    DefineErrors(ref dtReason, drRow, sStatus_Bypass_workflow, drRow["_NUCLEUS_ERROR_MESSAGE_"].ToString());
                                }
                            }
                        }
                        else
                        {
                            // If no result rows come back, every task that was sent is logged as
                            // failed with the overall error message.
                            iIsError = 1;
                            foreach (DataRow drRow in defaultsss.Rows)
                                DefineErrors(ref dtReason, drRow, "Failed", sError_Bypass_workflow);
                        }

                        // iRet is 1 only when result rows came back and none failed. An empty
                        // result leaves drFail_Bypass_workflow null and gives -1.
                        if (drFail_Bypass_workflow != null && drFail_Bypass_workflow.Length == 0)
                        {
                            iRet = 1;
                        }
                        else
                        {
                            iRet = -1;
                        }
                    }
                    else if (iAssgn == DialogResult.Yes || ScheduleAndStartCombined_CachedOperation == 1)
                    {
                        // The form receives defaultsss by reference along with the shared defaults
                        // computed above, where 0 for system, area or team means no common value
                        // or no filter. Workflows with external stages are listed only when the
                        // tasks share a non-zero IS_DOCUMENTTASK.
                        Document.frmAssignWF frmWflow = new Document.frmAssignWF(ref defaultsss, ref oTools);
                        frmWflow.iSystemId = iSysId;
                        frmWflow.iAreaCodeId = iAreaCodeID;
                        frmWflow.iOrderID = iOrderId;
                        frmWflow.iWorkFlowTeamID = iWF_Team_id;
                        frmWflow.sObjectType = "TSK";
                        frmWflow.bIsMultipleAssign = true;
                        if (iIsDocTask == 0)
                            frmWflow.ShowWorkflowsWithExternalStages = false;
                        else
                            frmWflow.ShowWorkflowsWithExternalStages = true;
                        bCancel = false;
                        frmWflow.ShowDialog();

                        // The team chosen in the form replaces the default and is used in the
                        // table updates below. The form's bypass choice goes into the shared field
                        // that SheduleandStart checks after this method returns.
                        iWF_Team_id = frmWflow.iWorkFlowTeamID;
                        bBypassOnStartWorkFlow = frmWflow.BypassOnStartWorkFlow;
                        // Cancel clears the bypass flag so the caller does not bypass any tasks,
                        // and the method ends with -1.
                        if (frmWflow.DialogResult == DialogResult.Cancel)
                        {
                            bBypassOnStartWorkFlow = false;
                            bCancel = true;
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_6607"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return -1;
                        }

                        // When the form reports failure, the rows it marked with ERROR_MSG go into
                        // dtReason, and rows whose PROCESS_STATUS is -1 are labelled Failed.
                        if (frmWflow.iAssignSuccess == -1)
                        {
                            string srStatus = string.Empty;
                            int jStatus = 0;
                            bBypassOnStartWorkFlow = false;
                            DataRow[] dr_fails = defaultsss.Select("ISNULL(ERROR_MSG,'')<>''");
                            if (dr_fails.Length > 0)
                            {
                                iIsError = 1;
                                foreach (DataRow dr_fail in dr_fails)
                                {
                                    int.TryParse(dr_fail["PROCESS_STATUS"].ToString(), out jStatus);
                                    if (jStatus == -1)
                                    {
                                        srStatus = "Failed";
                                    }
                                    DefineErrors(ref dtReason, dr_fail, srStatus, dr_fail["ERROR_MSG"].ToString());
                                }
                            }
                        }
                        drTasks = null;
                        // Rows without an ERROR_MSG count as assigned, whatever iAssignSuccess
                        // was. Their ids select the matching rows of dtAllTasks, and those rows'
                        // ids are joined again for the WBS_DETAILS query.
                        DataRow[] drSucc = defaultsss.Select("ISNULL(ERROR_MSG,'')=''");
                        sbTaskIDs = new StringBuilder();
                        if (defaultsss != null && drSucc.Length > 0)
                        {
                            foreach (DataRow dr in drSucc)
                            {
                                sbTaskIDs.Append(dr["TASK_ID"].ToString() + ",");
                            }
                            sbTaskIDs.Replace(",", "", sbTaskIDs.Length - 1, 1);
                        }
                        if (sbTaskIDs.Length > 0)
                            drTasks = dtAllTasks.Select("TASK_ID IN(" + sbTaskIDs.ToString() + ")");

                        if (drTasks != null && drTasks.Length > 0)
                        {
                            sTaskIds = string.Empty;
                            sbTaskIDs = new StringBuilder();
                            foreach (DataRow dr in drTasks)
                            {
                                sbTaskIDs.Append(dr["TASK_ID"].ToString() + ",");
                            }
                            sbTaskIDs.Replace(",", "", sbTaskIDs.Length - 1, 1);
                            if (sbTaskIDs.Length > 0)
                            {
                                sParams[0] = "*, SELECT PERCENT_COMPLETED,TASK_ID FROM WBS_DETAILS WHERE TASK_ID IN(" + sbTaskIDs.ToString() + ")";

                                // ds_AssignRes receives the stored PERCENT_COMPLETED for each
                                // task. The return code goes into iRet, which the updates below
                                // overwrite.
                                iRet = oTools.GetData(oTools.Native, sParams, ref ds_AssignRes, ref sParam);
                            }
                            int iIndex = 0;
                            string sParams1 = string.Empty;
                            string sParams2 = string.Empty;

                            int iRevNo = 0;
                            int iWBSTaskId = 0;
                            int iWBSID = 0;
                            int iWFTeamID = 0;
                            string sCurrentDate = string.Empty;

                            // All updated tasks share one current date from GetDate. If that call
                            // fails, the exception ends the method through the catch block with
                            // -1.
                            if (!(oWBS.GetDate(ref sCurrentDate, ref sRet) == 1)) throw new Exception(sRet);

                            foreach (DataRow dr in drTasks)
                            {
                                // iPercent is reset so a task with no WBS_DETAILS row, or a blank
                                // value, gets 0 instead of the previous task's percent.
                                iPercent = 0;

                                if (ds_AssignRes != null && ds_AssignRes.Tables.Count > 0 && ds_AssignRes.Tables[0].Rows.Count > 0)
                                {
                                    DataRow[] drRow = ds_AssignRes.Tables[0].Select("TASK_ID=" + dr["TASK_ID"].ToString() + "");
                                    if (drRow.Length > 0)
                                    {
                                        if (drRow[0]["PERCENT_COMPLETED"].ToString().Length > 0)
                                            iPercent = Convert.ToDecimal(drRow[0]["PERCENT_COMPLETED"].ToString());
                                    }
                                }
                                // These edits change the dtAllTasks rows in memory to STATUS 2 and
                                // set today as the actual start date. dtAllTasks.AcceptChanges
                                // below then marks them unchanged.
                                dr["PERCENT_COMPLETED"] = iPercent;
                                dr["STATUS"] = 2;
                                dr["ACT_START_DATE"] = sCurrentDate;
                                dr["ACT_START_DATE_MANUAL"] = sCurrentDate;
                                int.TryParse(dr["WF_TEAM_ID"].ToString(), out iWFTeamID);
                                int.TryParse(dr["TASK_ID"].ToString(), out iWBSTaskId);
                                int.TryParse(dr["TASK_REVNO"].ToString(), out iRevNo);
                                int.TryParse(dr["WBS_ID"].ToString(), out iWBSID);
                                sParams1 = string.Empty;
                                sParams2 = string.Empty;

                                if (iWF_Team_id > 1)
                                {
                                    sParams1 = "WF_TEAM_ID =" + iWF_Team_id;
                                    sParams2 = "STATUS_UPDATE_METHOD = 1";
                                }
                                else
                                {
                                    sParams1 = "WF_TEAM_ID =NULL";
                                    sParams2 = "STATUS_UPDATE_METHOD = 0";
                                }

                                // UPDATE_WBS_WF_TABLES receives both the task's own WF_TEAM_ID and
                                // the team chosen in the form. Its message comes back in sParam,
                                // and any result other than 1 is logged for that task without
                                // stopping the loop.
                                iRet = UPDATE_WBS_WF_TABLES(iWBSID, iWBSTaskId, iRevNo, iWFTeamID, iWF_Team_id, ref sParam);
                                if (iRet != 1)
                                {
                                    iIsError = 1;
                                    DefineErrors(ref dtReason, dr, "Failed", sParam);
                                }

                            }
                        }
                    }
                }
                dtAllTasks.AcceptChanges();

                // Any recorded failure triggers an offer to show the report, with No as the
                // default button. The columns are renamed for display only. Viewing the report
                // also clears bBypassOnStartWorkFlow, which stops the caller's bypass step.
                if (iIsError == 1)
                {
                    DialogResult dataSaveResult;
                    dataSaveResult = MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1628"), (int)Utilities.Message.ERROR_PATH_IN_SAVE_XML, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (dataSaveResult == DialogResult.Yes)
                    {
                        dtReason.Columns["TASK_NAME"].ColumnName = "Task Name";
                        dtReason.Columns["STATUS"].ColumnName = "Status";
                        dtReason.Columns["DESCRIPTION"].ColumnName = "Description";
                        dtReason.AcceptChanges();
                        DataSet dsGrid = new DataSet(); dsGrid.Tables.Add(dtReason);
                        Utilities.frmHelpGrid frmHelp = new Utilities.frmHelpGrid("Status of WBS Task  Sending ", dsGrid, "TASK_ID");
                        frmHelp.ShowDialog();


                        bBypassOnStartWorkFlow = false;
                    }
                }
                else
                {
                    // The success message is skipped when the form chose bypass, because
                    // SheduleandStart then follows with BypassTasks.
                    if (!bDBOError && !bBypassOnStartWorkFlow)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3731"), (int)Utilities.Message.AssignWf, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                // 1 is returned here even when some tasks failed; those failures reach the user
                // only through the report.
                return 1;
            }
            catch (Exception ex)
            {
                // Any exception, including a failed GetDate, is shown to the user and returns -1.
                // The finally block then drops the local references.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return -1;
            }
            finally
            {
                oPubTools = null;
                oWBSFuncs = null;
                oWF = null;
                oCommonSearch = null;
                oSecurity = null;
                ds_AssignRes = null;
                dtAllTasks = null;
                sSQL = null;
                dsTasks = null;
            }
        }
        /// <summary>
        /// Appends one report row to oDtReason. On first use it creates the table with TASK_ID,
        /// TASK_NAME, STATUS and DESCRIPTION columns, so callers can start from null. oDrSelRow
        /// must have TASK_ID and TASK_NAME columns. AcceptChanges after each add keeps every row in
        /// the Unchanged state.
        /// </summary>
        private void DefineErrors(ref DataTable oDtReason, DataRow oDrSelRow, string sStatus, string sErr)
        {
            if (oDtReason == null)
            {
                oDtReason = new DataTable();
                oDtReason.Columns.Add("TASK_ID");
                oDtReason.Columns.Add("TASK_NAME");
                oDtReason.Columns.Add("STATUS");
                oDtReason.Columns.Add("DESCRIPTION");
                oDtReason.AcceptChanges();
            }
            DataRow dr = oDtReason.NewRow();
            dr["TASK_ID"] = oDrSelRow["TASK_ID"];
            dr["TASK_NAME"] = oDrSelRow["TASK_NAME"];
            dr["STATUS"] = sStatus;
            dr["DESCRIPTION"] = sErr;
            oDtReason.Rows.Add(dr);
            oDtReason.AcceptChanges();
        }
        /// <summary>
        /// Schedules the copied tasks and then starts or assigns their workflows in one action. It
        /// returns 1 when it finishes or stops with a message, and -1 after a failed SheduleTask(1,
        /// ...), security denials or an exception. sErr carries error text from SheduleTask,
        /// StartWF or an exception, and iRet_Bypass is preset to -1 and passed on to StartWF. The
        /// path comes from ScheduleAndStartCombined_CachedOperation, which may be left from an
        /// earlier call, loaded from a stored preference, or set by a dialog.
        /// </summary>
        public int SheduleandStart(DataSet oDsCopiedRows, int iOrderId, ref string sErr, ref int iRet_Bypass)
        {
            int iRet = 0;
            int iSelectedTasks = 0;
            int iSheduledTasks = 0;
            int iTaskId = 0;

            bool start_workflow = false;
            bool bCompleteShedule = false;
            bool bcont = false;
            string sQuery = string.Empty;
            DataTable dtFailedResults = new DataTable();
            DataSet dsTasks = new DataSet();
            DataTable dtNotFilteredTasks = new DataTable();
            DialogResult dataSaveResult;
            Shared.NucleusEnumerators.SecurityAccess oSecField = 0;
            Nucleus_GateWay.cSecurity oSecurity = new Nucleus_GateWay.cSecurity(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus ret = (Shared.NucleusEnumerators.ReturnCode_Nucleus)iRet;
            Utilities.WBSPublicTools oPubTools = new Utilities.WBSPublicTools(ref oTools);
            Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
            WBSFunctions oWbsFunc = null;

            try
            {
                if (oWbsFunc == null)
                    oWbsFunc = new WBSFunctions(ref oTools);

                // Only dsTasks from GetTaskList is used here; its first table is the list that is
                // counted and checked below.
                GetTaskList(ref dsTasks, oDsCopiedRows);
                if (dsTasks != null && dsTasks.Tables.Count > 0 && dsTasks.Tables[0].Rows.Count > 0)
                {
                    dtNotFilteredTasks = dsTasks.Tables[0];
                    // iSelectedTasks counts tasks at or above Scheduled status. iSheduledTasks
                    // counts tasks exactly at Scheduled, plus any other task whose HAS_ACTIVE_WF
                    // is 0. For example, statuses Scheduled, Scheduled and a higher status with
                    // HAS_ACTIVE_WF 0 give 3 and 3, so all three count as ready.
                    for (int i = 0; i < dtNotFilteredTasks.Rows.Count; i++)
                    {
                        if (Convert.ToInt32(dtNotFilteredTasks.Rows[i]["STATUS"]) >= (int)Shared.Enumerators.Task_Status.SCHEDULED)
                            iSelectedTasks++;

                        if (Convert.ToInt32(dtNotFilteredTasks.Rows[i]["STATUS"]) == (int)Shared.Enumerators.Task_Status.SCHEDULED)
                            iSheduledTasks++;

                        else if (dtNotFilteredTasks.Rows[i]["HAS_ACTIVE_WF"] != System.DBNull.Value)
                        {
                            if (Convert.ToInt32(dtNotFilteredTasks.Rows[i]["HAS_ACTIVE_WF"]) == 0)
                                iSheduledTasks++;
                        }
                    }
                }
                // A mixed selection, where some tasks are at or above Scheduled but not every task
                // counts as ready, is rejected with a message and 1. When no task is at or above
                // Scheduled, this check is skipped so the tasks can be scheduled. An empty list
                // shows a message and returns 1.
                if (dtNotFilteredTasks.Rows.Count > 0)
                {
                    if (iSelectedTasks > 0)
                    {
                        if (iSheduledTasks == dtNotFilteredTasks.Rows.Count)
                        {
                        }
                        else
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_3937"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return 1;
                        }
                    }
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3299"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return 1;
                }
                // When every task counts as ready, operation 2 is forced over any stored
                // preference. This includes tasks all below Scheduled with HAS_ACTIVE_WF 0; the
                // path-2 branch then only schedules them with SheduleTask(0, ...).
                if (iSheduledTasks == dtNotFilteredTasks.Rows.Count)
                    ScheduleAndStartCombined_CachedOperation = 2;

                // Otherwise a value left from an earlier call is reused. If there is none, the
                // stored preference is read, and if that is also 0 the user is asked. Answers 1
                // and 2 map to the two paths, and with the don't-show option checked the answer is
                // saved as the preference.
                if (!(ScheduleAndStartCombined_CachedOperation > 0))
                {
                    oPubTools.GetCachedOperationForTaskScheduleStartCombined(ref ScheduleAndStartCombined_CachedOperation);
                    if (ScheduleAndStartCombined_CachedOperation == 0)
                    {
                        int iResult = -1;
                        frmMessageBox frm = new frmMessageBox(ref oTools, 0, "Do you want to assign resources now?", ref iResult);
                        frm.sFrom = "ScheduleAndStart";
                        frm.bIsFromNucleus = true;
                        frm.ShowDialog();
                        if (frm.iMessageBoxResult == 1)
                            ScheduleAndStartCombined_CachedOperation = 1;
                        else if (frm.iMessageBoxResult == 2)
                            ScheduleAndStartCombined_CachedOperation = 2;
                        if (frm.iDontShow == 1 && (ScheduleAndStartCombined_CachedOperation == 1 || ScheduleAndStartCombined_CachedOperation == 2))
                        {
                            oPubTools.SetCachedOperationForTaskScheduleStartCombined(ScheduleAndStartCombined_CachedOperation);
                        }
                    }
                }

                // Path 2: tasks with none at or above Scheduled are only scheduled, while tasks
                // that all count as ready go through a Start security check and then
                // AssignWorkflow.
                if (ScheduleAndStartCombined_CachedOperation == 2)
                {
                    if (dtNotFilteredTasks.Rows.Count > 0)
                    {
                        if (iSelectedTasks == 0)//if 0 that means palnned , so sechule
                        {
                            // A result below 1 throws only when sQuery carries text; that message
                            // then reaches sErr through the catch block.
                            iRet = SheduleTask(0, oDsCopiedRows, ref sQuery, false);
                            if (iRet < 1 && sQuery.Length > 0)
                                throw new Exception(sQuery);
                        }
                        else if (iSheduledTasks == dtNotFilteredTasks.Rows.Count)
                        {
                            dtFailedResults = null;

                            //Access checking for start of WBS          
                            for (int i = 0; i < dtNotFilteredTasks.Rows.Count; i++)
                            {
                                int.TryParse(dtNotFilteredTasks.Rows[i]["TASK_ID"].ToString(), out iTaskId);

                                // Only a Success return with text in sQuery is recorded as a
                                // failure for the task; other return codes are not logged here.
                                ret = oSecurity.CheckSecurity<Shared.NucleusEnumerators.Task.Security>(iTaskId, Shared.NucleusEnumerators.Nucleus_Objects.Task, Shared.NucleusEnumerators.Task.Security.Start, oTools.LoginName, ref oSecField, ref sQuery);
                                if (ret == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                                {
                                    if (sQuery.Length > 0)
                                    {
                                        DefineErrors(ref dtFailedResults, dtNotFilteredTasks.Rows[i], "Failure", sQuery);
                                        bcont = true;
                                    }
                                }
                            }
                            // When denials exist, the method returns -1 whether or not the user
                            // views them.
                            if (bcont)
                            {
                                dataSaveResult = MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1672"), (int)Utilities.Message.ERROR_PATH_IN_SAVE_XML, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                                if (dataSaveResult == DialogResult.Yes)
                                {
                                    dtFailedResults.Columns["TASK_NAME"].ColumnName = "Task Name";
                                    dtFailedResults.Columns["STATUS"].ColumnName = "Status";
                                    dtFailedResults.Columns["DESCRIPTION"].ColumnName = "Description";
                                    dtFailedResults.AcceptChanges();
                                    DataSet dsGrid = new DataSet(); dsGrid.Tables.Add(dtFailedResults);
                                    Utilities.frmHelpGrid frmHelp = new Utilities.frmHelpGrid("Shedule and Start Workflow operation failed for the following tasks", dsGrid, "TASK_ID");
                                    frmHelp.ShowDialog();
                                }
                                return -1;
                            }

                            // AssignWorkflow's return value is not checked; its outcome shows up
                            // here only through bBypassOnStartWorkFlow.
                            bBypassOnStartWorkFlow = false;
                            AssignWorkflow(oDsCopiedRows, iOrderId);

                            //Ext WF Bypass for Auto started external workflow stages
                            string sTaskIDs_BypassapplicableTasks = string.Empty;
                            // bBypassOnStartWorkFlow is set only from the form in AssignWorkflow.
                            // It is cleared before that call, so only this run's choice counts.
                            if (bBypassOnStartWorkFlow)
                            {
                                // Every task in dtNotFilteredTasks goes into the id array that
                                // BypassTasks receives with the StartWorkflow operation.
                                string[] sTaskIds_BypassTasks = new string[dtNotFilteredTasks.Rows.Count];
                                int ix_BypassTasks = 0;
                                foreach (DataRow drRow in dtNotFilteredTasks.Rows)
                                {
                                    if (sTaskIDs_BypassapplicableTasks == "")
                                    {
                                        sTaskIDs_BypassapplicableTasks = drRow["TASK_ID"].ToString();
                                    }
                                    else
                                    {
                                        sTaskIDs_BypassapplicableTasks = sTaskIDs_BypassapplicableTasks + "," + drRow["TASK_ID"].ToString();
                                    }
                                    sTaskIds_BypassTasks[ix_BypassTasks] = drRow["TASK_ID"].ToString();
                                    ix_BypassTasks++;
                                }
                                BypassTasks(sTaskIds_BypassTasks, false, (int)Shared.Enumerators.Workflow_operation.StartWorkflow);
                            }
                        }
                        else
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_3937"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3299"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (ScheduleAndStartCombined_CachedOperation == 1)
                {
                    // Path 1: schedule with SheduleTask(1, ...), then start the workflows through
                    // StartWF with dependency validation turned off. A StartWF failure only shows
                    // sErr, and the method still returns 1. Any other operation value does nothing
                    // and returns 1.
                    if (SheduleTask(1, oDsCopiedRows, ref sErr, true) < 0)
                        return -1;

                    // iRet_Bypass is preset to -1 before StartWF receives it by reference.
                    iRet_Bypass = -1;
                    bool bValidateDependency = false;
                    bValidateDependency = false;//dependencies are not validated here
                    if (StartWF(oDsCopiedRows, iOrderId, ref sErr, ref bValidateDependency, ref iRet_Bypass, ref start_workflow) < 0)
                    {
                        if (sErr.Length > 0)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                // sErr receives the exception text for the caller. A failure while logging is
                // swallowed, so -1 is still returned.
                sErr = ex.Message.ToString();
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "SheduleStartWorkflow_Click", "WBSTools", "FrameWork");
                }
                catch
                {
                }
                return -1;
            }
            finally
            {
                oPubTools = null;
                oWF = null;
                dtFailedResults = null;
            }
        }
    }
}
