/*
 * Bypasses selected work-breakdown tasks by bulk-routing the routing steps addressed to the
 * logged-in user, and starts workflow on copied task rows, optionally bypassing those tasks
 * afterwards. BypassTasks turns task id strings into an id list. For more than one task it
 * requires a single shared WF_TEAM_ID. It may ask for confirmation, remembering the answer in a
 * cache entry. It then filters and de-duplicates routing rows before passing them to
 * CommonSearch.BulkRoute, and reports every outcome through message boxes. StartWF validates
 * security and document or related-object workflow rules, calls AssignWorkflow, and when the
 * bBypassOnStartWorkFlow field is set, hands the same task ids to BypassTasks with no confirmation
 * and iCalledFor 2.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using Shared;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using Nucleus_GateWay;
using Workflow;
using Utilities;
using WMsg;
using DateTime = System.DateTime;


namespace WorkBreakdown
{
    /// <summary>
    /// Function to hold miscelaneous funtions
    /// </summary>
    /// 
    public partial class WBSTools
    {
        #region BypassTasks

        /// <description>Mass Bypass tasks</description>
        public void BypassTasks(string[] TaskIdsToBypass, bool bAskConfirmation, int iCalledFor)
        {
            System.Data.DataSet oDsCache = null;
            String[] sCacheKeys = null;
            String sError = String.Empty;
            String sCacheValue = String.Empty;
            // Defaults to 1, so when bAskConfirmation is false the routing branch runs without any
            // cache lookup or dialog.
            Int32 iResult = 1;
            cUtilities oUtilities = new cUtilities(ref oTools);
            NucleusEnumerators.ReturnCode_Nucleus oResult = NucleusEnumerators.ReturnCode_Nucleus.FAIL;
            int iProcessid = -1;
            int iCacheType = -1;
            string sCacheItemId = string.Empty;
            try
            {
                string sQuery = string.Empty;
                bool bFound = false;
                string sTaskId = string.Empty;
                // Each entry becomes its integer text or the literal NULL, ready for a SQL IN
                // list; for example {"12","x","7"} gives "12,NULL,7".
                sTaskId = string.Join(",", TaskIdsToBypass.Select(t => { int iId; return int.TryParse(t, out iId) ? iId.ToString() : "NULL"; }));
                // The shared-team query runs only for several tasks; a single task leaves bFound
                // false but is admitted by the length test further down.
                if (TaskIdsToBypass.Length > 1)
                {
                    if (sTaskId.Trim().Length > 1)
                    {
                        string[] strSql = new string[1];
                        string sErr = string.Empty;
                        DataSet ds = new DataSet();
                        // Returns one row per distinct WF_TEAM_ID among the selected tasks, so the
                        // row count tells whether they all share one team.
                        strSql[0] = "*, select distinct WF_TEAM_ID from WBS_DETAILS where TASK_ID IN (" + sTaskId + ")";
                        // A negative result with error text jumps to the catch and is shown to the
                        // user; a negative result with empty text falls through to the dataset
                        // checks.
                        if (oTools.GetData(oTools.Native, strSql, ref ds, ref sErr) < 0 && sErr.Length > 0) throw new Exception(sErr);
                        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                        {
                            // Exactly one distinct team sets bFound; two or more, or no rows at
                            // all, leave it false.
                            if (ds.Tables[0].Rows.Count > 1)
                                bFound = false;
                            else if (ds.Tables[0].Rows.Count == 1)
                                bFound = true;
                        }
                    }
                }
                // Because & binds tighter than ||, this reads (several tasks and one team) or
                // exactly one task; an empty array goes to the else and shows a message.
                if (TaskIdsToBypass.Length > 1 & bFound || TaskIdsToBypass.Length == 1)
                {
                    DialogResult oRes = DialogResult.Yes;
                    // A stored preference under the cache item named below can answer the
                    // confirmation without showing the dialog.
                    if (bAskConfirmation)
                    {
                        sCacheKeys = new String[1];
                        iProcessid = 0;
                        iCacheType = 1;
                        sCacheItemId = "Bypass On Schedule and Start WF";
                        oResult = oUtilities.GetCacheDetails(ref oDsCache, iProcessid, iCacheType, sCacheItemId, ref sError);
                        if (oResult == NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            if (oDsCache != null && oDsCache.Tables.Count > 0 && oDsCache.Tables[0].Rows.Count > 0)
                            {
                                sCacheValue = oDsCache.Tables[0].Rows[0]["CACHE_VALUE"].ToString();
                                // The cached value is a MessageSetting member name and Enum.Parse
                                // yields its integer; a name that is not in the enum throws and
                                // ends in the catch message box.
                                iResult = (int)Enum.Parse(typeof(NucleusEnumerators.Utilities.MessageSetting), sCacheValue);
                            }
                            else
                            {
                                // No cached row means no stored answer, so 0 forces the dialog.
                                iResult = 0;
                            }

                        }
                        else
                        {
                            // A failed cache lookup is treated like a missing entry and also
                            // forces the dialog.
                            iResult = 0;
                        }
                        // The dialog's result replaces iResult, and only a result of 1 reaches the
                        // routing branch.
                        if (iResult == 0)
                        {
                            int iRes = -1;
                            frmMessageBox oBypass = new frmMessageBox(ref oTools, 0, "Do you want to bypass the task you have selected?",ref iRes);
                            oBypass.sFrom = "BypassOnScheduleStart";
                            oBypass.bIsFromNucleus = true;
                            oBypass.ShowDialog();
                            iResult = oBypass.iMessageBoxResult;
                            // When the user ticks the don't-show option, the answer is stored as
                            // its enum name so later calls read it back through the cache lookup
                            // above.
                            if (oBypass.iDontShow == 1)
                            {
                                sCacheValue = Enum.GetName(typeof(NucleusEnumerators.Utilities.MessageSetting), iResult);
                                DataSet oDsCache1 = null;
                                DataRow orow = null;
                                oResult = NucleusEnumerators.ReturnCode_Nucleus.FAIL;
                                oDsCache1 = new DataSet();
                                // If the cache schema can't be built, the user sees the error and
                                // the method returns without routing.
                                if (oUtilities.GetSchemaCreateCache(ref oDsCache1, ref sError) == (Shared.NucleusEnumerators.ReturnCode_Nucleus.FAIL))
                                {
                                    MessageBox.Show(sError, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                    return;
                                }
                                // A single INPUT_MAIN row carries the preference; AcceptChanges
                                // runs before CreateCache receives the dataset.
                                orow = oDsCache1.Tables["INPUT_MAIN"].NewRow();
                                orow["PROCESS_ID"] = 1;
                                orow["CACHE_TYPE"] = 0;
                                orow["CACHE_ITEM_TYPE"] = 1;
                                orow["CACHE_VALUE"] = sCacheValue;
                                orow["CACHE_ITEM_ID"] = "Bypass On Schedule and Start WF";
                                oDsCache1.Tables["INPUT_MAIN"].Rows.Add(orow);
                                oDsCache1.AcceptChanges();
                                oResult = oUtilities.CreateCache(ref oDsCache1, ref sError);
                                if (oResult == NucleusEnumerators.ReturnCode_Nucleus.FAIL)
                                {
                                    // A failed cache write aborts before routing, and the catch
                                    // shows sError.
                                    throw new Exception(sError);
                                }
                            }
                        }

                    }
                    // Any value other than 1, from the cache or the dialog, ends the method with
                    // no routing and no message.
                    if (iResult == 1)
                    {
                        DataSet oDsRoute = new DataSet();
                        DataSet oDsItems = new DataSet();
                        string[] sGetHistory = new string[1];
                        string sWhereFilter = " AND OBJECT_ID IN(" + sTaskId + ")";
                        Nucleus_GateWay.cWorkFlow oWF = new Nucleus_GateWay.cWorkFlow(ref oTools);
                        // Unlike the join above, int.Parse throws on a non-numeric id, so such
                        // input ends in the catch message box rather than becoming NULL.
                        int[] iTaskIds = Array.ConvertAll(TaskIdsToBypass, int.Parse);
                        // On failure the call leaves its error text in sQuery, which becomes the
                        // exception message.
                        if (oWF.GetObjectWiseRoutingDetails(Enumerators.Objects.WorkBreakdown, iTaskIds, "", ref oDsRoute, ref sQuery) != (NucleusEnumerators.ReturnCode_Nucleus.SUCCESS))
                        {
                            throw new Exception(sQuery);
                        }
                        if (oDsRoute != null && oDsRoute.Tables.Count > 0 && oDsRoute.Tables[0].Rows.Count > 0)
                        {
                            if (oDsRoute.Tables[0].Columns.Contains("SENT_TO"))
                            {
                                // Keeps only rows whose SENT_TO equals the current login; the
                                // login passes through CompileSQL before it is placed in the
                                // filter expression, and the mismatching rows are removed by
                                // reference.
                                DataRow[] dra = oDsRoute.Tables[0].Select("SENT_TO <>'" + oTools.CompileSQL(oTools.LoginName) + "'");
                                if (dra.Length > 0)
                                {
                                    for (int i = dra.Length - 1; i >= 0; i--)
                                    {
                                        oDsRoute.Tables[0].Rows.Remove(dra[i]);
                                    }
                                }
                            }
                            // When no routing step is addressed to the current user, a message is
                            // shown and nothing is routed.
                            if (oDsRoute == null || oDsRoute.Tables[0].Rows.Count == 0)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_17041"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                return;
                            }
                            // Dropping the sender, user, date and plan-date columns lets the
                            // distinct step below treat rows that differ only in those values as
                            // duplicates.
                            if (oDsRoute.Tables[0].Columns.Contains("SENT_TO"))
                            {
                                oDsRoute.Tables[0].Columns.Remove("SENT_TO");
                            }
                            if (oDsRoute.Tables[0].Columns.Contains("SENT_TO"))
                            {
                                oDsRoute.Tables[0].Columns.Remove("SENT_TO");
                            }
                            if (oDsRoute.Tables[0].Columns.Contains("USER_NAME"))
                            {
                                oDsRoute.Tables[0].Columns.Remove("USER_NAME");
                            }
                            if (oDsRoute.Tables[0].Columns.Contains("SENT_DATE"))
                            {
                                oDsRoute.Tables[0].Columns.Remove("SENT_DATE");
                            }
                            if (oDsRoute.Tables[0].Columns.Contains("SENT_DATE_STR"))
                            {
                                oDsRoute.Tables[0].Columns.Remove("SENT_DATE_STR");
                            }
                            if (oDsRoute.Tables[0].Columns.Contains("SEQUENCE"))
                            {
                                oDsRoute.Tables[0].Columns.Remove("SEQUENCE");
                            }
                            // SEQUENCE is re-added empty, so every row holds DBNull there and it
                            // never separates otherwise equal rows.
                            oDsRoute.Tables[0].Columns.Add("SEQUENCE", typeof(Int32));
                            if (oDsRoute.Tables[0].Columns.Contains("PLAN_DATE_WFRH"))
                            {
                                oDsRoute.Tables[0].Columns.Remove("PLAN_DATE_WFRH");
                            }
                            // CopyToDataTable throws InvalidOperationException when no row has
                            // ROUTE_SUB_TYPE 2, which surfaces through the catch message box.
                            DataTable Task = oDsRoute.Tables[0].Select("ROUTE_SUB_TYPE=2").CopyToDataTable();
                            // Distinct over all remaining columns; two rows for the same task and
                            // step that differed only in SENT_DATE now collapse to one.
                            Task = Task.DefaultView.ToTable(true);
                            // Clearing and merging keeps the original table's schema while
                            // replacing its rows with the filtered, distinct set.
                            oDsRoute.Tables[0].Clear();
                            oDsRoute.Tables[0].Merge(Task);

                            if (oDsItems != null && oDsItems.Tables.Count > 0 && oDsItems.Tables[0].Rows.Count > 0)
                            {
                                oDsItems.Tables[0].PrimaryKey = new DataColumn[] { oDsItems.Tables[0].Columns["RUN_ID"], oDsItems.Tables[0].Columns["ROUTING_ID"], oDsItems.Tables[0].Columns["ROUTING_SUB_ID"] };
                                oDsItems.AcceptChanges();
                            }
                            // The merged route rows become the BulkRoute input.
                            oDsItems.Merge(oDsRoute);
                        }
                        // Nothing left to route shows a message instead of calling BulkRoute.
                        if (oDsItems != null && oDsItems.Tables.Count > 0 && oDsItems.Tables[0].Rows.Count > 0)
                        {
                            String sErrString = String.Empty;
                            DataSet ds = new DataSet();
                            CommonSearch oCmn = new CommonSearch(ref oTools);
                            // The flag is set before BulkRoute so CommonSearch knows the call
                            // comes from this bypass path.
                            oCmn.bBulkRouteFromBypassOnStartWf = true;
                            // Results below 1 are failures; for -3, ds receives per-task rows with
                            // TASK_ID, TASK_NAME and ERROR_TEXT.
                            int iRes = oCmn.BulkRoute(ref oDsItems, "TSK", ref ds, ref sErrString);                          
                            // Only -3, -2 and -1 get a message; any other value below 1 ends
                            // silently.
                            if (iRes < 1)
                            {
                                DataSet diffDs = new DataSet();
                                DataTable exdt = new DataTable();
                                switch (iRes)
                                {
                                    case -3:
                                        // On OK, the failed tasks are copied into a three-column
                                        // table and shown in a grid keyed on TASK_ID.
                                        if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_7819"), 2400035, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.OK)
                                        {
                                            DataRow newRow = null;
                                            exdt.Columns.Add("TASK_ID", typeof(Int32));
                                            exdt.Columns.Add("TASK_NAME", typeof(string));
                                            exdt.Columns.Add("ERROR", typeof(string));
                                            ds.AcceptChanges();
                                            foreach (DataRow row in ds.Tables[0].Rows)
                                            {
                                                newRow = exdt.NewRow();
                                                
                                                // Conversion goes through the string, so a TASK_ID
                                                // that isn't an integer throws and the catch shows
                                                // its message.
                                                newRow["TASK_ID"] = Convert.ToInt32(row["TASK_ID"].ToString());
                                                newRow["TASK_NAME"] = row["TASK_NAME"].ToString();
                                                newRow["ERROR"] = row["ERROR_TEXT"].ToString();
                                                exdt.Rows.Add(newRow);
                                            }
                                            // Columns are renamed to display captions only after
                                            // filling, because the loop above writes by the
                                            // original names.
                                            exdt.Columns["TASK_NAME"].ColumnName = "Task  Description";
                                            exdt.Columns["ERROR"].ColumnName = "Error Description";
                                            exdt.AcceptChanges();
                                            diffDs.Merge(exdt);
                                            diffDs.AcceptChanges();

                                            var oFr = new frmHelpGrid("The following tasks could not be Sent", diffDs, "TASK_ID");
                                            oFr.ShowDialog();

                                        }

                                        break;
                                                                           
                                    case -2:
                                        MessageBox.Show(MsgManager.GetMessage("M_6610"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                        break;
                                    case -1:
                                        // For -1 the text returned by BulkRoute is shown as it
                                        // stands.
                                        MessageBox.Show(sErrString, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                        break;
                                }
                            }
                            else
                            {
                                // The success message depends on the caller: 1 shows one message,
                                // 2 and 3 share another, and 0 or any other value shows none.
                                // StartWF passes 2.
                                switch (iCalledFor)
                                {
                                    case 1:
                                        
                                        MessageBox.Show(MsgManager.GetMessage("M_3728"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

                                        break;
                                    case 2:
                                    case 3:
                                        
                                        MessageBox.Show(MsgManager.GetMessage("M_3731"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                        break;
                                    case 0:
                                        break;
                                }
                            }
                           
                        }
                        else
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_4286"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3737"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                
                
            }
            catch (Exception ex)
            {
                // Every failure ends here as a message box, and the method returns nothing, so
                // callers such as StartWF cannot tell whether routing succeeded.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

        }
        #endregion

        /// <summary>
        /// Returns 1 when validation finishes and -1 for an empty task list, security errors or any
        /// exception, with sErr set from the exception. bRouteSuccess is true only once
        /// AssignWorkflow has been called, and bEnableMenu becomes false when a multi-task document
        /// or related-object check fails.
        /// </summary>
        public int StartWF(DataSet oDsCopiedRows, int iOrderId, ref string sErr, ref bool bRouteSuccess, ref int iRet_Bypass, ref bool bEnableMenu)
        {
            try
            {
                Int32 iParentObjectId = 0;
                Int32 iTasksWithScheduleCompleteCount = 0;
                Int32 iTasksWithScheduleNotCompleteCount = 0;
                Int32 iTaskId = 0;
                Int32 iStatus = 0;
                bool bShowError = false;
                bool bError = false;
                string sWorkFlowStatusName = string.Empty;
                string sError = string.Empty;
                string sQuery = string.Empty;
                DataRow dRow;
                DataTable dtNotTranferredTask = new DataTable();
                DataTable dtNotStartedWfTask = new DataTable();
                DataTable dtRoutedTask = new DataTable();
                DataSet dsTaskList = new DataSet();
                DataSet dsWorkFlowStatus = new DataSet();
                DataSet oDsRoutedTask = new DataSet();
                DialogResult oResp;
                Nucleus_GateWay.cSecurity oSecurity = new Nucleus_GateWay.cSecurity(ref oTools);
                NucleusEnumerators.ReturnCode_Nucleus oResult = NucleusEnumerators.ReturnCode_Nucleus.FAIL;
                NucleusEnumerators.SecurityAccess oActorSecurity = NucleusEnumerators.SecurityAccess.Deny;
                Utilities.WBSPublicTools oWBSPTools = new Utilities.WBSPublicTools(ref oTools);
                Workflow.cWorkFlow oWorkflow = new Workflow.cWorkFlow(ref oTools);
                WBSFunctions oWBSFuncs = null;
                Utilities.WBSPublicTools oWBSPubTools = new Utilities.WBSPublicTools(ref oTools);
                // Outputs are reset first, so values from an earlier call never survive into this
                // one.
                bEnableMenu = true;
                bRouteSuccess = false;
                Enumerators.Workflow_operation eWF_op = Enumerators.Workflow_operation.Start;
                Enumerators.ObjectType oRouteObjType = Enumerators.ObjectType.WorkBreakdown;
                // Starts null and is passed by ref to DefineErrors; the column renames further
                // down expect it to hold TASK_NAME, STATUS and DESCRIPTION.
                dtNotTranferredTask = null;

                if (oWBSFuncs == null)
                    oWBSFuncs = new WBSFunctions(ref oTools);
                // GetTaskList fills dsTaskList from the copied rows; an empty result returns -1
                // without setting sErr.
                GetTaskList(ref dsTaskList, oDsCopiedRows);
                if (dsTaskList != null && dsTaskList.Tables.Count > 0 && dsTaskList.Tables[0].Rows.Count > 0)
                {
                    // A single copied row with ORDER_ID overrides the parameter; a value that
                    // doesn't parse sets iOrderId to 0, which later fails the single-task order
                    // check.
                    if (oDsCopiedRows.Tables[0].Rows.Count == 1)
                        if (oDsCopiedRows.Tables[0].Columns.Contains("ORDER_ID"))
                            Int32.TryParse(oDsCopiedRows.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);
                    // Only the first row's STATUS is kept, and only the single-task branch uses
                    // it.
                    Int32.TryParse(dsTaskList.Tables[0].Rows[0]["STATUS"].ToString(), out iStatus);
                    dtNotStartedWfTask = dsTaskList.Tables[0];
                    // For statuses 1, 2 and 0 the counters become 2 (status >= 1) and 1 (status ==
                    // 1); only the second one drives the branches below.
                    for (int i = 0; i < dtNotStartedWfTask.Rows.Count; i++)
                    {
                        if (Convert.ToInt32(dtNotStartedWfTask.Rows[i]["STATUS"]) >= 1)
                            iTasksWithScheduleNotCompleteCount++;

                        if (Convert.ToInt32(dtNotStartedWfTask.Rows[i]["STATUS"]) == 1)
                            iTasksWithScheduleCompleteCount++;

                    }
                }
                else
                    return -1;

                // Security errors are collected here only when CheckSecurity returns SUCCESS with
                // non-empty sError text.
                for (int i = 0; i < dtNotStartedWfTask.Rows.Count; i++)
                {
                    Int32.TryParse(dtNotStartedWfTask.Rows[i]["TASK_ID"].ToString(), out iTaskId);
                    oResult = oSecurity.CheckSecurity<NucleusEnumerators.Task.Security>(iTaskId, NucleusEnumerators.Nucleus_Objects.TASK, NucleusEnumerators.Task.Security.Sec_To_Work_With_Workflow, oTools.LoginName, ref oActorSecurity, ref sError);
                    if (oResult == NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        if (sError.Length > 0)
                        {
                            DefineErrors(ref dtNotTranferredTask, dtNotStartedWfTask.Rows[i], "Failure", sError);
                            bError = true;
                        }
                    }

                }

                // Any collected security error ends with -1 whatever the user answers; the grid is
                // shown only on Yes, and No is the default button.
                if (bError)
                {
                    oResp = MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1672"), 2100204, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (oResp == DialogResult.Yes)
                    {
                        dtNotTranferredTask.Columns["TASK_NAME"].ColumnName = "Task Name";
                        dtNotTranferredTask.Columns["STATUS"].ColumnName = "Status";
                        dtNotTranferredTask.Columns["DESCRIPTION"].ColumnName = "Description";
                        dtNotTranferredTask.AcceptChanges();
                        DataSet diffDs = new DataSet();
                        diffDs.Tables.Add(dtNotTranferredTask);
                        var oFr = new frmHelpGrid("Start Workflow operation failed for the following tasks", diffDs, "TASK_ID");
                        oFr.ShowDialog();

                    }
                    return -1;
                }

                // iTaskId is set to the first row's id when that id isn't empty.
                if (dtNotStartedWfTask != null && dtNotStartedWfTask.Rows.Count > 0 && dtNotStartedWfTask.Rows[0]["TASK_ID"].ToString() != string.Empty)
                    iTaskId = Convert.ToInt32(dtNotStartedWfTask.Rows[0]["TASK_ID"]);
                // There are three paths: a single task; several tasks that all have status 1; and
                // several tasks with mixed statuses.
                if (dtNotStartedWfTask.Rows.Count > 0)
                {
                    if (dtNotStartedWfTask.Rows.Count == 1)
                    {
                        // A single task must have an IS_SUMMARY column holding 0; a missing column
                        // or any other value throws.
                        if (dtNotStartedWfTask.Columns.Contains("IS_SUMMARY") && Convert.ToInt32(dtNotStartedWfTask.Rows[0]["IS_SUMMARY"]) == 0)
                        {
                            
                            // A single task needs a positive order id, otherwise it throws.
                            if (iOrderId > 0)
                            {
                                // Status 1 skips the AllowStartWFWithoutScheduling check that
                                // every other status goes through.
                                if (iStatus == 1)
                                {
                                    // Documents that already have workflow throw. A parent object
                                    // id above 1 with bShowError set, differing from this task,
                                    // throws too.
                                    if (oWBSFuncs.Task_Has_Objects(Convert.ToInt32(dtNotStartedWfTask.Rows[0]["TASK_ID"]), NucleusEnumerators.Nucleus_Objects.Documents) == 1)
                                    {
                                        if (oWBSFuncs.Documents_Has_WF(Convert.ToInt32(dtNotStartedWfTask.Rows[0]["TASK_ID"])) == 1)
                                        {
                                            sErr = MsgManager.GetMessage("M_4334");
                                            throw new Exception(sErr);
                                        }
                                        iParentObjectId = oWBSPTools.DocumentRelatedTaskHaveWF(NucleusEnumerators.Nucleus_Objects.WorkBreakdown, Convert.ToInt32(dtNotStartedWfTask.Rows[0]["TASK_ID"]), ref bShowError, ref sErr);
                                        if (iParentObjectId > 1 & bShowError)
                                            if (iParentObjectId != Convert.ToInt32(dtNotStartedWfTask.Rows[0]["TASK_ID"]))
                                            {
                                                sErr = MsgManager.GetMessage("M_7311");
                                                throw new Exception(sErr);
                                            }
                                    }

                                    // The related-object workflow check runs only when the
                                    // document check did not set bShowError.
                                    if (!bShowError && (oWBSFuncs.TaskRelatedObjHasWF(Convert.ToInt32(dtNotStartedWfTask.Rows[0]["TASK_ID"]), "TSK") == 1))
                                    {
                                        sErr = MsgManager.GetMessage("M_4335");
                                        throw new Exception(sErr);
                                    }
                                    // In the single-task path the bAssign field gates
                                    // AssignWorkflow; when it is false, bRouteSuccess stays false
                                    // and no bypass follows.
                                    if (bAssign)
                                    {
                                        AssignWorkflow(oDsCopiedRows, iOrderId);
                                        bRouteSuccess = true;
                                    }
                                }
                                else
                                {
                                    int iAllow = -1;
                                    iAllow = oWBSPubTools.AllowStartWFWithoutScheduling();
                                    // Without permission only statuses 0 and 2 pass; for example
                                    // iAllow 0 with status 3 throws.
                                    if (iAllow != 1 && iStatus != 0 && iStatus != 2)
                                    {
                                        sErr = MsgManager.GetMessage("M_4190");
                                        throw new Exception(sErr);
                                    }
                                    if (oWBSFuncs.Task_Has_Objects(Convert.ToInt32(dtNotStartedWfTask.Rows[0]["TASK_ID"]), NucleusEnumerators.Nucleus_Objects.Documents) == 1)
                                    {
                                        if (oWBSFuncs.Documents_Has_WF(Convert.ToInt32(dtNotStartedWfTask.Rows[0]["TASK_ID"])) == 1)
                                        {
                                            sErr = MsgManager.GetMessage("M_4334");
                                            throw new Exception(sErr);
                                        }
                                        iParentObjectId =oWBSPTools.DocumentRelatedTaskHaveWF(NucleusEnumerators.Nucleus_Objects.WorkBreakdown, Convert.ToInt32(dtNotStartedWfTask.Rows[0]["TASK_ID"]), ref bShowError, ref sErr);
                                        if (iParentObjectId>1 & bShowError)
                                            if (iParentObjectId != Convert.ToInt32(dtNotStartedWfTask.Rows[0]["TASK_ID"]))
                                            {
                                                sErr = MsgManager.GetMessage("M_7311");
                                                throw new Exception(sErr);
                                            }
                                    }
                                    if (!bShowError && (oWBSFuncs.TaskRelatedObjHasWF(Convert.ToInt32(dtNotStartedWfTask.Rows[0]["TASK_ID"]), "TSK") == 1))
                                    {
                                        sErr = MsgManager.GetMessage("M_4335");
                                        throw new Exception(sErr);
                                    }
                                    if (bAssign)
                                    {
                                        AssignWorkflow(oDsCopiedRows, iOrderId);
                                        bRouteSuccess = true;
                                    }
                                }
                            }
                            else
                            {
                                sErr = MsgManager.GetMessage("M_4071");
                                throw new Exception(sErr);
                            }

                        }
                        else
                        {
                            sErr = MsgManager.GetMessage("M_4185");
                            throw new Exception(sErr);
                        }
                    }
                    else if (dtNotStartedWfTask.Rows.Count == iTasksWithScheduleCompleteCount)
                    {

                        // The counter is reset and reused to count tasks that pass every check in
                        // the loop.
                        iTasksWithScheduleCompleteCount = 0;
                        foreach (DataRow dRow1 in dtNotStartedWfTask.Rows)
                        {
                            dRow = dRow1;
                            Int32.TryParse(dRow["TASK_ID"].ToString(), out iTaskId);
                            // Unlike the collection loop above, a security error here throws on
                            // the first failing task.
                            oResult = oSecurity.CheckSecurity<NucleusEnumerators.Task.Security>(iTaskId, NucleusEnumerators.Nucleus_Objects.TASK, NucleusEnumerators.Task.Security.Sec_To_Work_With_Workflow, oTools.LoginName, ref oActorSecurity, ref sError);
                            if (oResult == NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                            {
                                if (sError.Length > 0)
                                {
                                    throw new Exception(sError);
                                }
                            }
                            // Tasks with documents get the document workflow checks; tasks without
                            // documents are checked for related objects instead, and having any
                            // throws.
                            if (oWBSFuncs.Task_Has_Objects(Convert.ToInt32(dRow["TASK_ID"]), NucleusEnumerators.Nucleus_Objects.Documents) == 1)
                            {
                                if (oWBSFuncs.Documents_Has_WF(Convert.ToInt32(dRow["TASK_ID"])) == 1)
                                {
                                    bEnableMenu = false;
                                    sErr = MsgManager.GetMessage("M_4333");
                                    throw new Exception(sErr);
                                }
                                iParentObjectId = oWBSPTools.DocumentRelatedTaskHaveWF(NucleusEnumerators.Nucleus_Objects.WorkBreakdown, Convert.ToInt32(dRow["TASK_ID"]), ref bShowError, ref sErr);
                                if (iParentObjectId > 1 & bShowError)
                                    if (iParentObjectId != Convert.ToInt32(dRow["TASK_ID"]))
                                    {
                                        bEnableMenu = false;
                                        sErr = MsgManager.GetMessage("M_7310");
                                        throw new Exception(sErr);
                                    }
                            }
                            else if (oWBSFuncs.Task_Has_Objects(Convert.ToInt32(dRow["TASK_ID"]), Enumerators.WorkBreakdown.SelectedItem.RelatedObject) == 1)
                            {
                                bEnableMenu = false;
                                sErr = MsgManager.GetMessage("M_4335");
                                throw new Exception(sErr);
                            }
                            if (bEnableMenu == false)
                            {
                                break;
                            }
                            iTasksWithScheduleCompleteCount = iTasksWithScheduleCompleteCount + 1;
                        }
                        // AssignWorkflow runs once for all copied rows, and only after every task
                        // has passed.
                        if (bEnableMenu)
                        {
                            AssignWorkflow(oDsCopiedRows, iOrderId);
                            bRouteSuccess = true;
                        }
                    }
                    else if (dtNotStartedWfTask.Rows.Count != iTasksWithScheduleCompleteCount)
                    {
                        // Mixed statuses proceed only when starting workflow without scheduling is
                        // allowed (result 1).
                        Int32 iAllow = -1;
                        iAllow = oWBSPubTools.AllowStartWFWithoutScheduling();
                        if (iAllow != 1)
                        {
                            sErr = MsgManager.GetMessage("M_4189");
                            throw new Exception(sErr);
                        }
                        iTasksWithScheduleCompleteCount = 0;
                        foreach (DataRow dRow1 in dtNotStartedWfTask.Rows)
                        {
                            dRow = dRow1;
                            Int32.TryParse(dRow["TASK_ID"].ToString(), out iTaskId);
                            oResult = oSecurity.CheckSecurity<NucleusEnumerators.Task.Security>(iTaskId, NucleusEnumerators.Nucleus_Objects.TASK, NucleusEnumerators.Task.Security.Sec_To_Work_With_Workflow, oTools.LoginName, ref oActorSecurity, ref sError);
                            if (oResult == NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                            {
                                if (sError.Length > 0)
                                {
                                    throw new Exception(sError);
                                }
                            }
                            if (oWBSFuncs.Task_Has_Objects(Convert.ToInt32(dRow["TASK_ID"]), NucleusEnumerators.Nucleus_Objects.Documents) == 1)
                            {
                                if (oWBSFuncs.Documents_Has_WF(Convert.ToInt32(dRow["TASK_ID"])) == 1)
                                {
                                    bEnableMenu = false;
                                    sErr = MsgManager.GetMessage("M_4333");
                                    throw new Exception(sErr);
                                }
                                iParentObjectId = oWBSPTools.DocumentRelatedTaskHaveWF(NucleusEnumerators.Nucleus_Objects.WorkBreakdown, Convert.ToInt32(dRow["TASK_ID"]), ref bShowError, ref sErr);
                                if (iParentObjectId > 1 & bShowError)
                                    if (iParentObjectId != Convert.ToInt32(dRow["TASK_ID"]))
                                    {
                                        bEnableMenu = false;
                                        sErr = MsgManager.GetMessage("M_7310");
                                        throw new Exception(sErr);
                                    }
                            }
                            else if (oWBSFuncs.Task_Has_Objects(Convert.ToInt32(dRow["TASK_ID"]), Enumerators.WorkBreakdown.SelectedItem.RelatedObject) == 1)
                            {
                                bEnableMenu = false;
                                sErr = MsgManager.GetMessage("M_4335");
                                throw new Exception(sErr);
                            }
                            if (bEnableMenu == false)
                            {
                                break;
                            }
                            iTasksWithScheduleCompleteCount = iTasksWithScheduleCompleteCount + 1;
                        }
                        if (bEnableMenu)
                        {
                            AssignWorkflow(oDsCopiedRows, iOrderId);
                            bRouteSuccess = true;
                        }
                    }
                }
                else
                {
                    sErr = MsgManager.GetMessage("M_3299");
                    throw new Exception(sErr);
                }
                if (bRouteSuccess)
                {
                    string strTaskId = string.Empty;

                    // When the bBypassOnStartWorkFlow field is set, the same task ids go to
                    // BypassTasks without confirmation and with iCalledFor 2.
                    if (bBypassOnStartWorkFlow)
                    {

                        string[] TaskIdsToBypass = new string[dtNotStartedWfTask.Rows.Count];

                        int i = 0;

                        foreach (DataRow dRow1 in dtNotStartedWfTask.Rows)
                        {
                            if (strTaskId == "")
                            {
                                strTaskId = dRow1["TASK_ID"].ToString();
                            }
                            else
                            {
                                strTaskId = strTaskId + "," + dRow1["TASK_ID"].ToString();
                            }
                            TaskIdsToBypass[i] = dRow1["TASK_ID"].ToString();
                            i += 1;

                        }


                        // BypassTasks reports its own errors in message boxes, so StartWF still
                        // returns 1 even when the bypass routing fails.
                        BypassTasks(TaskIdsToBypass, false,2);


                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                // Any thrown message, including the MsgManager texts above, reaches the caller
                // through sErr.
                sErr = ex.Message.ToString();
                try
                {
                    // Logging sits in its own try so that a logging failure cannot replace the -1
                    // result.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "StartWF", "WBSTools", " WorkBreakdown");
                }
                catch
                { }
                return -1;
            }
        }
    }
}
