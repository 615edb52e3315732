/*
 * Collects the values entered on the task-details form, checks them, and submits them as one
 * task-creation request. Field values are read with GetValue from the UI customization data and
 * written into a single INPUT_MAIN row of a schema DataSet that the Nucleus task component
 * supplies. Child rows are then added for resources, access users, custom properties and
 * predecessor links, all tied to the main row by PROCESS_ID 1, before ManageTask CREATE_Task is
 * called. After a new task is created, UpdateStatus runs inside a begin/commit transaction, the
 * rule set is stored, and the form closes, switches to update mode or resets according to the
 * requested operation. Any exception goes to one catch block, which rolls back a transaction that
 * has begun and shows a warning; the finally block always discards the schema DataSet and restores
 * the cursor.
 */
namespace WorkBreakdown
{
    using System;
    using System.Data;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using System.Globalization;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Columns;
    using Document;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Repository;
    using DevExpress.XtraNavBar;
    using Nucleus_GateWay;
    using Shared;
    using DevExpress.XtraEditors.Controls;
    using Filter;
    using WSecurity;
    using StatusReports;
    using WMsg;
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Repository;

    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// eOperationRequested only changes what happens after a successful save: Ok closes the
        /// form, Apply switches it to update mode, and Save clears iTask_ID so the next call
        /// creates another task. Every failure is reported by the catch block instead of being
        /// thrown to the caller.
        /// </summary>
        private void AddNewTask(frmTaskDetails.OperationRequested eOperationRequested)
        {
            // iCreated receives several return codes in turn (constraint flag, GetData, commit,
            // rollback); none of them controls the flow in this method.
            int iCreated = -1;
            string sReturnVal = string.Empty;
            // iAPP holds the result of the "B" transaction call; the catch block rolls back only
            // when it equals 1, so it must stay 0 until that call has run.
            int iAPP = 0;
            CustomProperties.Custom oCustProp;
            Document.DocumentTools oDocTools;
            string[] sWorkSearchArr = null;
            int iTaskWF = -1;
            int iChkListID = -1;
            int iGroupCode = -1;
            int iAreaCode = -1;
            // igenoKey is the task's genealogy key; it is later used as OBJ_TYPE_ID in the custom
            // property query and as OBJECT_ID on every custom property row.
            int igenoKey = -1;
            int igenoDocKey = -1;
            int igenoPartKey = -1;
            int iDoc_Org_code = -1;
            try
            {
                // Each helper is built around the shared oTools instance, passed by reference, so
                // all of them use the same connection and messaging context.
                oCustProp = new CustomProperties.Custom(ref oTools);
                oDocTools = new Document.DocumentTools(ref oTools);
                WSecurity.Tools oTool = new WSecurity.Tools(ref oTools);

                // Guard: the genealogy key must be present and non-empty, and the task name must
                // be non-empty after CompileSQL. Otherwise the details tab is brought forward and
                // the exception carries the message to the catch block. GetValue is called again
                // for every test, so each test reads the current field value.
                if (GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) == null || GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() == string.Empty || (oTools.CompileSQL(GetValue("TASK_NAME", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim())).Equals(string.Empty))
                {
                    xtcTaskProperties.SelectedTabPage = xtpTaskDetails;
                    throw (new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16947"), 2100253, true)));
                }

                // ValidateTaskProperties returning -1 ends the method without an exception, so the
                // catch block shows no message for this case.
                xtcTaskProperties.SelectedTabPage = xtpTaskDetails;
                if (ValidateTaskProperties() == -1)
                {
                    return;
                }
                    // When progress is not package based and the task is a top-level, non-summary
                    // task, the user must confirm before going on; answering No ends the method.
                    if (iPackageBasedProgress == 0)
                    {
                        if (iParent_ID == 0 && iSummaryTask == 0)
                        {
                            if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_9471"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                            {
                                return;
                            }
                        }
                    }

                // PostEditor commits any value still being edited in the schedule grid or the rule
                // tree, so that the reads below see it rather than the previous value.
                gvScheduleGen.PostEditor();
                xtlRuleSet.PostEditor();

                // A document task that has a client or vendor document number sets
                // bIsVendorDocApply; this method only ever sets the flag and never clears it.
                if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1")
                {
                    if (GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() != string.Empty ||
                        GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() != string.Empty)
                    {
                        if (!bIsVendorDocApply)
                        {
                            bIsVendorDocApply = true;
                        }

                    }
                }

                    if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1" && (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() == string.Empty || GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() == null))
                    {
                    }

                // A status message stays visible while the save runs; the finally block calls Msg
                // with no argument whatever the outcome.
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16948"));

                Cursor.Current = Cursors.WaitCursor;

                // The threshold duration check must return exactly 1; any other value ends the
                // method quietly.
                if (ValidateThresholdDuraion() != 1)
                {
                    return;
                }

                // Summary tasks get an extra check of their children's actual dates. A non-1
                // result ends the method; warnings gathered in dtErr are shown in a dialog, and
                // choosing Cancel there also ends it.
                if (iSummaryTask == 1)
                {

                    DataTable dtErr = new DataTable();
                    DataTable dtChildTasks = new DataTable();
                    DataSet dsErrors = new DataSet();
                    string sMsg = string.Empty;
                    if (gcSchedule.DataSource != null)
                    {
                        // ToTable().Copy() gives a detached table, so the validation cannot change
                        // the rows bound to the schedule grid.
                        dtChildTasks = ((DataView)gcSchedule.DataSource).ToTable().Copy();
                    }

                    // oWBSTools is created on first use and kept on the form; iParent_ID must be
                    // copied into it before ValidateScheduleActualDates runs.
                    if (oWBSTools == null)
                        oWBSTools = new WBSTools(ref oTools);

                    oWBSTools.iParent_ID = iParent_ID;
                    if (oWBSTools.ValidateScheduleActualDates(dtChildTasks, ref dtErr, true) != 1)
                    {
                        return;
                    }

                    if (dtErr != null && dtErr.Rows.Count > 0)
                    {
                        sMsg = oWBSTools.sCompleteMsg;
                        dsErrors = new DataSet();
                        dsErrors.Tables.Add(dtErr);

                        Utilities.frmMessageDetails frmMessage = new Utilities.frmMessageDetails(System.Windows.Forms.MessageBoxIcon.Question, ref oTools);
                        frmMessage.sShowMessage = "The following dates have warnings. Do you want to proceed?";
                        frmMessage.UIFrom = "Schedule Violated Errors";
                        frmMessage.oDsValues = dsErrors;
                        frmMessage.ShowDialog();
                        if (frmMessage.DialogResult == "Cancel")
                        {
                            return;
                        }
                    }
                }

                string sMessage = string.Empty;
                // The Nucleus task component is also created on first use and reused on later
                // calls.
                if (oNucleus_Task == null) oNucleus_Task = new cWorkBreakdownStructure(ref oTools);

                // The CREATE_Task schema fills oDsTaskSchema_Nucleus with the input tables used
                // below (INPUT_MAIN, the resource, access, custom property and link tables); if it
                // does not return Success, its message is thrown.
                if (oNucleus_Task.GetSchema_Task(NucleusEnumerators.Task.Operations.CREATE_Task, ref oDsTaskSchema_Nucleus, ref sMessage) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw (new Exception(sMessage));
                }
                // A new task always starts at revision 0; the single main row built here holds
                // every scalar field of the task.
                DataRow oDRow = oDsTaskSchema_Nucleus.Tables["INPUT_MAIN"].NewRow();
                // ADD MODE
                iTaskRevNo = 0;
                // Rows.Count + 1 yields 1 while INPUT_MAIN is still empty, which matches the
                // literal PROCESS_ID 1 that every child row below uses to point at this row.
                oDRow["PROCESS_ID"] = oDsTaskSchema_Nucleus.Tables["INPUT_MAIN"].Rows.Count + 1;
                oDRow["WBS_ID"] = iWBS_ID;
                oDRow["TASK_NAME"] = GetValue("TASK_NAME", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim();
                oDRow["TASK_REVNO"] = iTaskRevNo;
                // IS_SUMMARY is 1 only when iSummaryTask is exactly 1; any other value stores 0.
                if (iSummaryTask == 1)
                    oDRow["IS_SUMMARY"] = 1;
                else
                    oDRow["IS_SUMMARY"] = 0;
                // The guard above ensures the key is non-empty; a non-numeric key still makes
                // Convert.ToInt32 throw, and the catch block reports it. igenoKey is read back
                // from the row for later use.
                oDRow["GENO_KEY"] = Convert.ToInt32(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString());
                igenoKey = oTools.ConvertToInt(oDRow["GENO_KEY"].ToString());

                // PARENT_ID is written only for a positive parent; for a top-level task the column
                // keeps its default.
                if (iParent_ID > 0)
                    oDRow["PARENT_ID"] = iParent_ID;

                oDRow["TASK_CODE"] = GetValue("TASK_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                // Remarks are normalised to bare "\n" line breaks; on Windows each "\r\n" becomes
                // "\n". The text box is refilled with the normalised text, so the form shows
                // exactly what was saved.
                string sRemarks = string.Empty;
                string sserchstring = "\n";
                sRemarks = txtRemarks.Text.Replace(System.Environment.NewLine, sserchstring);
                txtRemarks.Text = string.Empty;
                txtRemarks.Text = sRemarks;
                oDRow["REMARKS"] = sRemarks;
                // The workflow team is taken from txtWF.Tag and written only when the tag parses
                // as an integer; otherwise the column is left unset.
                if (txtWF.Tag != null && int.TryParse(txtWF.Tag.ToString(), out iTaskWF))
                    oDRow["WF_TEAM_ID"] = iTaskWF;

                // Decimal fields like this one are written only when the text is non-empty; text
                // that is not a number makes Convert.ToDecimal throw into the catch block.
                if (GetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0) oDRow["CONTRIBUTION_TO_PROJECT"] = Convert.ToDecimal(GetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr));

                // Checklist, system (group code) and area code ids come from the key field of
                // their pickers and are written only when that key parses as an integer.
                if (GetValue("CHECK_LIST_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && int.TryParse(GetValue("CHECK_LIST_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString(), out iChkListID))
                    oDRow["CHECKLIST_ID"] = iChkListID;

                if (GetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).Trim() != null && int.TryParse(GetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).Trim().ToString(), out iGroupCode))
                {
                    oDRow["SYSTEM_ID"] = iGroupCode;
                }

                if (GetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && int.TryParse(GetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString(), out iAreaCode))
                    oDRow["AREACODE_ID"] = iAreaCode;

                // Priority text maps Low to 0, Medium to 1 and High to 2; any other text,
                // including empty, leaves PRIORITY unset.
                string sPriority = GetValue("PRIORITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                if (sPriority == "Medium")
                    oDRow["PRIORITY"] = 1;
                else if (sPriority == "Low")
                    oDRow["PRIORITY"] = 0;
                else if (sPriority == "High")
                    oDRow["PRIORITY"] = 2;

                // IS_MILESTONE and IS_CUST_SCH are written as the raw field text whenever it is
                // not blank.
                if (GetValue("IS_MILESTONE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                    oDRow["IS_MILESTONE"] = GetValue("IS_MILESTONE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                if (GetValue("IS_CUST_SCH", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0) oDRow["IS_CUST_SCH"] = GetValue("IS_CUST_SCH", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                // When budgeted duration is used as the customer weightage, CUST_WEIGHTAGE copies
                // whatever CONTRIBUTION_TO_PROJECT already holds, so that column must be set
                // first. Otherwise the entered value is formatted with "#,##0.000", so 1234.5
                // becomes "1,234.500" and a blank field gives "0.000".
                if (iChkBudDurAsCustWeight == 1)
                {
                    oDRow["CUST_WEIGHTAGE"] = oDRow["CONTRIBUTION_TO_PROJECT"];
                }
                else
                {
                    if (GetValue("CUST_WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0) oDRow["CUST_WEIGHTAGE"] = Convert.ToDecimal(GetValue("CUST_WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim()).ToString("#,##0.000"); else oDRow["CUST_WEIGHTAGE"] = Convert.ToDecimal("0").ToString("#,##0.000"); 
                }

                // Budgeted cost follows the same rule: written only when non-empty, parsed with
                // Convert.ToDecimal.
                if (GetValue("BUDGETED_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0) oDRow["BUDGETED_COST"] = Convert.ToDecimal(GetValue("BUDGETED_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr));

                // Schedule dates come only from the first row of the TASKS table in
                // oDsScheduledDetails; every date is copied only when its column exists and its
                // value is not DBNull.
                if (oDsScheduledDetails != null && oDsScheduledDetails.Tables.Count > 0 && oDsScheduledDetails.Tables["TASKS"].Rows.Count > 0)
                {
                    // Forecast start and finish are copied only as a pair; copying them marks the
                    // dates as modified through iDateModified.
                    if (oDsScheduledDetails.Tables["TASKS"].Columns.Contains("FORECAST_START_DATE") && oDsScheduledDetails.Tables["TASKS"].Rows[0]["FORECAST_START_DATE"] != DBNull.Value &&
                            oDsScheduledDetails.Tables["TASKS"].Columns.Contains("FORECAST_FINISH_DATE") &&
                            (oDsScheduledDetails.Tables["TASKS"].Rows[0]["FORECAST_FINISH_DATE"] != DBNull.Value))
                    {
                        iDateModified = 1;
                        oDRow["FORECAST_START_DATE"] = Convert.ToDateTime(oDsScheduledDetails.Tables["TASKS"].Rows[0]["FORECAST_START_DATE"]);
                        oDRow["FORECAST_FINISH_DATE"] = Convert.ToDateTime(oDsScheduledDetails.Tables["TASKS"].Rows[0]["FORECAST_FINISH_DATE"]);
                    }
                    // Intermediate, early and late dates are each copied on their own, with no
                    // pairing rule.
                    if (oDsScheduledDetails.Tables["TASKS"].Columns.Contains("INTR_START_DATE") && (oDsScheduledDetails.Tables["TASKS"].Rows[0]["INTR_START_DATE"] != DBNull.Value)) oDRow["INTR_START_DATE"] = Convert.ToDateTime(oDsScheduledDetails.Tables["TASKS"].Rows[0]["INTR_START_DATE"]);
                    if (oDsScheduledDetails.Tables["TASKS"].Columns.Contains("INTR_FINISH_DATE") && (oDsScheduledDetails.Tables["TASKS"].Rows[0]["INTR_FINISH_DATE"] != DBNull.Value)) oDRow["INTR_FINISH_DATE"] = Convert.ToDateTime(oDsScheduledDetails.Tables["TASKS"].Rows[0]["INTR_FINISH_DATE"]);
                    if (oDsScheduledDetails.Tables["TASKS"].Columns.Contains("EARLY_START_DATE") && (oDsScheduledDetails.Tables["TASKS"].Rows[0]["EARLY_START_DATE"] != DBNull.Value)) oDRow["EARLY_START_DATE"] = Convert.ToDateTime(oDsScheduledDetails.Tables["TASKS"].Rows[0]["EARLY_START_DATE"]);
                    if (oDsScheduledDetails.Tables["TASKS"].Columns.Contains("EARLY_FINISH_DATE") && (oDsScheduledDetails.Tables["TASKS"].Rows[0]["EARLY_FINISH_DATE"] != DBNull.Value)) oDRow["EARLY_FINISH_DATE"] = Convert.ToDateTime(oDsScheduledDetails.Tables["TASKS"].Rows[0]["EARLY_FINISH_DATE"]);
                    if (oDsScheduledDetails.Tables["TASKS"].Columns.Contains("LATE_START_DATE") && (oDsScheduledDetails.Tables["TASKS"].Rows[0]["LATE_START_DATE"] != DBNull.Value)) oDRow["LATE_START_DATE"] = Convert.ToDateTime(oDsScheduledDetails.Tables["TASKS"].Rows[0]["LATE_START_DATE"]);
                    if (oDsScheduledDetails.Tables["TASKS"].Columns.Contains("LATE_FINISH_DATE") && (oDsScheduledDetails.Tables["TASKS"].Rows[0]["LATE_FINISH_DATE"] != DBNull.Value)) oDRow["LATE_FINISH_DATE"] = Convert.ToDateTime(oDsScheduledDetails.Tables["TASKS"].Rows[0]["LATE_FINISH_DATE"]);

                    // Plan start and finish, like the forecast dates, are copied only when both
                    // are present.
                    if (oDsScheduledDetails.Tables["TASKS"].Columns.Contains("PLAN_START_DATE") && oDsScheduledDetails.Tables["TASKS"].Rows[0]["PLAN_START_DATE"] != DBNull.Value &&
                            oDsScheduledDetails.Tables["TASKS"].Columns.Contains("PLAN_FINISH_DATE") &&
                            (oDsScheduledDetails.Tables["TASKS"].Rows[0]["PLAN_FINISH_DATE"] != DBNull.Value))
                    {
                        oDRow["PLAN_START_DATE"] = Convert.ToDateTime(oDsScheduledDetails.Tables["TASKS"].Rows[0]["PLAN_START_DATE"]);
                        oDRow["PLAN_FINISH_DATE"] = Convert.ToDateTime(oDsScheduledDetails.Tables["TASKS"].Rows[0]["PLAN_FINISH_DATE"]);
                    }

                    // A constraint date also marks the dates as modified and sets iCreated to 1;
                    // iCreated is overwritten later by the GetData result.
                    if (oDsScheduledDetails.Tables["TASKS"].Columns.Contains("CONSTRAINT_START") && (oDsScheduledDetails.Tables["TASKS"].Rows[0]["CONSTRAINT_START"] != DBNull.Value))
                    {
                        iDateModified = 1;
                        iCreated = 1;
                        oDRow["CONSTRAINT_START"] = Convert.ToDateTime(oDsScheduledDetails.Tables["TASKS"].Rows[0]["CONSTRAINT_START"]);
                    }
                    if (oDsScheduledDetails.Tables["TASKS"].Columns.Contains("CONSTRAINT_FINISH") && (oDsScheduledDetails.Tables["TASKS"].Rows[0]["CONSTRAINT_FINISH"] != DBNull.Value))
                    {
                        iDateModified = 1;
                        iCreated = 1;
                        oDRow["CONSTRAINT_FINISH"] = Convert.ToDateTime(oDsScheduledDetails.Tables["TASKS"].Rows[0]["CONSTRAINT_FINISH"]);
                    }
                    if (oDsScheduledDetails.Tables["TASKS"].Columns.Contains("") && (oDsScheduledDetails.Tables["TASKS"].Rows[0]["DOC_CREATED_ON"] != DBNull.Value)) oDRow["DOC_CREATED_ON"] = Convert.ToDateTime(oDsScheduledDetails.Tables["TASKS"].Rows[0]["DOC_CREATED_ON"]);

                }

                // DOC_GENO_KEY is written only when the key parses and is positive, so 0 or a
                // negative key leaves the column empty.
                if (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && int.TryParse(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString(), out igenoDocKey))
                    if (igenoDocKey > 0) oDRow["DOC_GENO_KEY"] = igenoDocKey;

                //Document Origination Code
                iDoc_Org_code = -1;
                // The origination key passes through only when it is 0 to 3; for example "2"
                // stores 2, "7" stores DBNull, and a blank key also leads to DBNull. A non-numeric
                // key throws in Convert.ToInt32.
                if (GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != "")
                {
                    switch (Convert.ToInt32(GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()))
                    {
                        case 0:
                            iDoc_Org_code = 0;
                            break;
                        case 1:
                            iDoc_Org_code = 1;
                            break;
                        case 2:
                            iDoc_Org_code = 2;
                            break;
                        case 3:
                            iDoc_Org_code = 3;
                            break;
                        default:
                            iDoc_Org_code = -1;
                            break;
                    }
                }
                if (iDoc_Org_code != -1)
                    oDRow["DOC_ORGIN_CODE"] = iDoc_Org_code;
                else
                    oDRow["DOC_ORGIN_CODE"] = DBNull.Value;

                //Document Origination Name
                if (GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != "") oDRow["ORGIN_NAME_CODE"] = GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString();
                // Origin name and approval-required codes are copied as strings from their key
                // fields, and only when those keys are present and non-empty.
                if (GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != "") oDRow["APR_REQ_CODE"] = GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString();


                // The part genealogy key needs both visible text and a key that parses as an
                // integer; either one missing leaves PART_GENO_KEY unset.
                if (GetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0 && GetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && int.TryParse(GetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString(), out igenoPartKey))
                    oDRow["PART_GENO_KEY"] = igenoPartKey;

                // For positional inserts the row names the neighbouring task: 0 means insert after
                // iAdjacentTaskId and 1 means insert before it.
                if (eOperationMode == OperationMode.InsertAfter || eOperationMode == OperationMode.InsertBefore)
                {
                    if (eOperationMode == OperationMode.InsertAfter)
                        oDRow["AFTER_BEFORE_ADJACENT_TASK"] = 0;
                    else if (eOperationMode == OperationMode.InsertBefore)
                        oDRow["AFTER_BEFORE_ADJACENT_TASK"] = 1;
                    oDRow["ADJACENT_TASK_ID"] = iAdjacentTaskId;
                }

                // IS_DOCUMENTTASK is 1 only for the exact trimmed text "1"; any other value stores
                // 0.
                if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1")
                {
                    oDRow["IS_DOCUMENTTASK"] = 1;
                }
                else
                    oDRow["IS_DOCUMENTTASK"] = 0;

                oDRow["DOC_NO"] = GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) != "" ? GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) : DBNull.Value.ToString();

                oDRow["CLIENT_DOC_NO"] = GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) != "" ? GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) : DBNull.Value.ToString(); ;
                oDRow["VENDOR_DOC_NO"] = GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) != "" ? GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) : DBNull.Value.ToString(); 

                // SHEET_NO is stored only when a document number has been entered.
                if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0) oDRow["SHEET_NO"] = GetValue("SHEET_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                // Contribution text maps "Planned and Actual" to 0, "Planned" to 1 and "Actual" to
                // 2; other text leaves the column unset.
                string sContribution_tow = GetValue("CONTRIBUTION_TOWARDS", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                if (sContribution_tow == "Planned and Actual")
                    oDRow["CONTRIBUTION_TOWARDS"] = 0;
                else if (sContribution_tow == "Planned")
                    oDRow["CONTRIBUTION_TOWARDS"] = 1;
                else if (sContribution_tow == "Actual")
                    oDRow["CONTRIBUTION_TOWARDS"] = 2;

                // Quantity fields are passed as text. UOM is guarded by the visible unit text, but
                // the value stored is the unit's key field.
                if (GetValue("WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0) oDRow["WEIGHTAGE"] = GetValue("WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                if (GetValue("BUDGETED_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0) oDRow["BUDGETED_QUANTITY"] = GetValue("BUDGETED_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                if (GetValue("CONVERSION_FACTOR", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0) oDRow["CONVERSION_FACTOR"] = GetValue("CONVERSION_FACTOR", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                if (GetValue("AS_BUILT_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0) oDRow["AS_BUILT_QUANTITY"] = GetValue("AS_BUILT_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                if (GetValue("TASK_UOM", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0) oDRow["UOM"] = GetValue("TASK_UOM", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr);

                // Progress type text maps Date to 0, Percentage to 1, Quantity to 2 and Hybrid to
                // 3, with anything else falling back to 0. If the field is empty and iProgressType
                // is non-negative, that value wins; for example, empty text with iProgressType 2
                // stores 2.
                string sPrgsdName = GetValue("PROGRESS_VALUE_TYPE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                if (sPrgsdName == "Date")
                    oDRow["PROGRESS_VALUE_TYPE"] = 0;
                else if (sPrgsdName == "Percentage")
                    oDRow["PROGRESS_VALUE_TYPE"] = 1;
                else if (sPrgsdName == "Quantity")
                    oDRow["PROGRESS_VALUE_TYPE"] = 2;
                else if (sPrgsdName == "Hybrid")
                    oDRow["PROGRESS_VALUE_TYPE"] = 3;
                else
                    oDRow["PROGRESS_VALUE_TYPE"] = 0;
                if (sPrgsdName.Length == 0 && iProgressType >= 0)
                    oDRow["PROGRESS_VALUE_TYPE"] = iProgressType;

                // Duration, cost and quantity fields, both forecast and actual, are written only
                // when non-empty and are parsed as decimals.
                if (GetValue("BUDGETED_DURATION", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0) oDRow["BUDGETED_DURATION"] = Convert.ToDecimal(GetValue("BUDGETED_DURATION", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr));
                if (GetValue("FORECAST_DURATION", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0) oDRow["FORECAST_DURATION"] = Convert.ToDecimal(GetValue("FORECAST_DURATION", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr));
                if (GetValue("FORECAST_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0) oDRow["FORECAST_COST"] = Convert.ToDecimal(GetValue("FORECAST_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr));
                if (GetValue("FORECAST_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0) oDRow["FORECAST_QUANTITY"] = Convert.ToDecimal(GetValue("FORECAST_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr));

                if (GetValue("ACTUAL_DURATION", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0) oDRow["ACTUAL_DURATION"] = Convert.ToDecimal(GetValue("ACTUAL_DURATION", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr));
                if (GetValue("ACTUAL_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0) oDRow["ACTUAL_COST"] = Convert.ToDecimal(GetValue("ACTUAL_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr));
                if (GetValue("ACTUAL_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0) oDRow["ACTUAL_QUANTITY"] = Convert.ToDecimal(GetValue("ACTUAL_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr));

                if (GetValue("WBS_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0) oDRow["WBS_CODE"] = GetValue("WBS_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                // IGNORE_CHILD_SUMMARY_WEIGHTAGE is 1 only for the exact trimmed text "1".
                if (GetValue("IGNORE_CHILD_SUMMARY_WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1")
                {
                    oDRow["IGNORE_CHILD_SUMMARY_WEIGHTAGE"] = 1;
                }
                else
                    oDRow["IGNORE_CHILD_SUMMARY_WEIGHTAGE"] = 0;

                // The two check boxes set the planning mode and actual-edit flags as 1 or 0.
                if (chkEditSchedulesDates.Checked)
                {
                    oDRow["PLANNING_MODE"] = 1;
                }
                else
                    oDRow["PLANNING_MODE"] = 0;

                if (chkEditActualDates.Checked)
                {
                    oDRow["EDIT_ACTUAL"] = 1;
                }
                else
                    oDRow["EDIT_ACTUAL"] = 0;

                // AcceptChanges marks the new row Unchanged; each later batch of child rows is
                // accepted the same way after it is added.
                oDsTaskSchema_Nucleus.Tables["INPUT_MAIN"].Rows.Add(oDRow);
                oDsTaskSchema_Nucleus.AcceptChanges();

                // Rule rows are added to the schema DataSet only while the task has no id yet,
                // that is, only for a genuinely new task.
                if (iTask_ID == 0)
                    ManageTaskRules(OperationMode.Add, ref oDsTaskSchema_Nucleus);

                // Each resource row in the first table becomes one INPUT_TASK_RESOURCES_CREATE row
                // with its login and duration, tied to the main row by PROCESS_ID 1.
                if (oDsResources != null && oDsResources.Tables.Count > 0)
                {
                    for (int i = 0; i < oDsResources.Tables[0].Rows.Count; i++)
                    {
                        oDRow = oDsTaskSchema_Nucleus.Tables["INPUT_TASK_RESOURCES_CREATE"].NewRow();
                        oDRow["PROCESS_ID"] = 1;
                        oDRow["LOGIN_NAME"] = oDsResources.Tables[0].Rows[i]["LOGIN_NAME"];
                        oDRow["DURATION"] = oDsResources.Tables[0].Rows[i]["DURATION"];
                        oDsTaskSchema_Nucleus.Tables["INPUT_TASK_RESOURCES_CREATE"].Rows.Add(oDRow);
                    }
                    oDsTaskSchema_Nucleus.AcceptChanges();
                }

                // Access users are copied the same way, by login name only.
                if (oDsTaskAccessUsers != null && oDsTaskAccessUsers.Tables.Count > 0 && oDsTaskAccessUsers.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < oDsTaskAccessUsers.Tables[0].Rows.Count; i++)
                    {
                        oDRow = oDsTaskSchema_Nucleus.Tables["INPUT_TASK_ACCESS_RESOURCES_CREATE"].NewRow();
                        oDRow["PROCESS_ID"] = 1;
                        oDRow["LOGIN_NAME"] = oDsTaskAccessUsers.Tables[0].Rows[i]["LOGIN_NAME"];
                        oDsTaskSchema_Nucleus.Tables["INPUT_TASK_ACCESS_RESOURCES_CREATE"].Rows.Add(oDRow);
                    }
                    oDsTaskSchema_Nucleus.AcceptChanges();
                }

                // Two queries are sent in one GetData call. The first returns LOV master rows
                // joined to the project LOVs for iOrder_ID and to the folder LOVs for iFolderID;
                // the second returns the class and characteristic definitions linked to igenoKey
                // with OBJ_TYPE 1. The code below reads them as dsCPDetails tables 0 and 1.
                string[] sSearch = new string[2];
                DataRow[] drTemp = null;
                string sMessages = string.Empty;
                DataSet dsCPDetails = new DataSet();
                sSearch[0] = string.Format("*,SELECT  CLM.LOV_ID,CLM.LOV_VALUE,CLM.LOV_DISPLAY,CLM.CHAR_ID,CLM.CLASS_ID,CPL.ORDER_ID, CFL.FOLDER_ID  FROM CUSTOM_LOV_MSTR CLM\r\n                            LEFT JOIN CUSTOM_PROJECT_LOV CPL ON CPL.LOV_ID=CLM.LOV_ID AND CPL.ORDER_ID={0}\r\n                            LEFT JOIN PERSONAL_FOLDER_CUSTOM_CHAR_LOV CFL ON CFL.LOV_ID=CLM.LOV_ID AND CFL.FOLDER_ID={1} ",iOrder_ID, iFolderID);
                sSearch[1] = string.Format("*,SELECT  CCM.CLASS_ID,CM.CHAR_ID,CCM.IS_MANDATORY,CM.LOV_TYPE,CM.DATA_TYPE,CM.CHAR_NAME \r\n                            FROM CUSTOM_OBJ_TYPE_CLASS_LINK CCL\t\r\n                            INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM  ON CCM.CLASS_ID=CCL.CLASS_ID\r\n                            INNER JOIN CUSTOM_CHAR_MSTR CM ON  CCM.CHAR_ID=CM.CHAR_ID\r\n                            WHERE OBJ_TYPE_ID={0}  AND CCL.OBJ_TYPE=1  \r\n                            ORDER BY CCM.CLASS_ID,CM.CHAR_ID", igenoKey);

                // The returned tables are checked below only when the form has at least one custom
                // property field.
                iCreated = oTools.GetData(oTools.Native, sSearch, ref dsCPDetails, ref sReturnVal);

                // Custom property fields are the rows of oDsFields table 2 with a positive
                // CHAR_ID; when there are none, the whole custom property step is skipped.
                drTemp = oDsFields.Tables[2].Select("CHAR_ID>0");
                if (drTemp.Length > 0)
                {
                    // Both result tables are needed: table 1 gives the definitions and table 0
                    // gives the allowed LOV values.
                    if (dsCPDetails == null || dsCPDetails.Tables.Count < 2)
                    {
                        throw new Exception("Failed to retrieve custom property details. ");
                    }
                    if (oDsFields != null && oDsFields.Tables.Count > 2 && oDsFields.Tables[2].Rows.Count > 0)
                    {
                        string sCharName = string.Empty;
                        string value = string.Empty;
                        string sMissing = string.Empty;
                        string sField = string.Empty;
                        int iCharID = 0;
                        int iClassID = 0;
                        int iiMandatory = 0;
                        int iLOVType = 0;
                        int iDataType = 0;
                        DataRow[] drAssigned = null;
                        DataRow[] dvARR = null;
                        DataRow[] dvAllowedValues = null;
                        DataRow[] drArr = null;
                        DataRow drRowNew = null;
                        bool bExistsInDtbase = false;
                        bool bExistsInWFolder = false;

                        // All per-field state is reset at the top of each pass so that nothing
                        // from the previous field carries over.
                        for (int i = 0; i < drTemp.Length; i++)
                        {
                            value = string.Empty;
                            sMissing = string.Empty;
                            iCharID = 0;
                            iiMandatory = 0;
                            iClassID = 0;
                            iLOVType = 0;
                            iDataType = 0;
                            sCharName = string.Empty;
                            sWorkSearchArr = null;
                            drAssigned = null;
                            dvARR = null;
                            drArr = null;
                            dvAllowedValues = null;
                            drRowNew = null;
                            bExistsInDtbase = false;
                            bExistsInWFolder = false;

                            iCharID = oTools.ConvertToInt(drTemp[i]["CHAR_ID"].ToString());
                            // The definition is found by CHAR_ID in table 1; a field with no
                            // definition stops the save with an exception.
                            drAssigned = dsCPDetails.Tables[1].Select("CHAR_ID=" + iCharID);
                            sField = drTemp[i]["FIELD_NAME"].ToString();
                            value = drTemp[i]["VALUE"].ToString();

                            if (drAssigned.Length > 0)
                            {
                                iClassID = oTools.ConvertToInt(drAssigned[0]["CLASS_ID"].ToString());
                                iiMandatory = oTools.ConvertToInt(drAssigned[0]["IS_MANDATORY"].ToString());
                                iLOVType = oTools.ConvertToInt(drAssigned[0]["LOV_TYPE"].ToString());
                                iDataType = oTools.ConvertToInt(drAssigned[0]["DATA_TYPE"].ToString());
                                sCharName = drAssigned[0]["CHAR_NAME"].ToString();
                            }
                            else
                            {
                                sReturnVal = "Failed to retrieve custom property details";
                                throw (new Exception(sReturnVal));
                            }
                            if (iiMandatory == 1 && value.Trim().Length == 0)
                            {
                            }
                            else if (iLOVType == 1 && value.Trim().Length > 0)
                            {
                                // LOV-type values can hold several comma-separated choices, and
                                // empty entries are dropped, so "A,,B" yields "A" and "B".
                                sWorkSearchArr = value.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                if (sWorkSearchArr.Length > 0)
                                {
                                    //Validating for LOV                                 
                                    dvARR = dsCPDetails.Tables[0].Select("CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID + " AND ORDER_ID=" + iOrder_ID);
                                    // These flags record whether any LOV rows for this
                                    // characteristic are scoped to the current project order and
                                    // to the current folder; they decide how narrowly each value
                                    // is looked up below.
                                    if (dvARR.Length > 0)
                                    {
                                        bExistsInDtbase = true;
                                    }
                                    if (iFolderID > 0)
                                    {
                                        dvARR = dsCPDetails.Tables[0].Select("CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID + " AND FOLDER_ID=" + iFolderID);
                                        if (dvARR.Length > 0)
                                        {
                                            bExistsInWFolder = true;
                                        }
                                    }
                                    // Each choice is matched first against oDtSelectedLOVs. If
                                    // that gives nothing, the LOV table is searched: limited to
                                    // both project and folder when both have rows, to the one that
                                    // has rows, or to the characteristic and class alone when
                                    // neither does. The choice text is passed through CompileSQL
                                    // before it goes into the filter expression.
                                    for (int j = 0; j < sWorkSearchArr.Length; j++)
                                    {
                                        dvAllowedValues = null;
                                        if (oDtSelectedLOVs != null && oDtSelectedLOVs.Rows.Count > 0)
                                        {
                                            dvAllowedValues = oDtSelectedLOVs.Select("CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID + " AND LOV_DISPLAY='" + oTools.CompileSQL(sWorkSearchArr[j]) + "'");
                                        }

                                        if (dvAllowedValues == null || dvAllowedValues.Length == 0)
                                        {
                                            if (bExistsInDtbase && bExistsInWFolder)
                                            {
                                                dvAllowedValues = dsCPDetails.Tables[0].Select("CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID + " AND ORDER_ID=" + iOrder_ID + " AND FOLDER_ID=" + iFolderID + " AND LOV_DISPLAY='" + oTools.CompileSQL(sWorkSearchArr[j]) + "'");
                                            }
                                            else if (bExistsInDtbase)
                                            {
                                                dvAllowedValues = dsCPDetails.Tables[0].Select("CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID + " AND ORDER_ID=" + iOrder_ID + " AND LOV_DISPLAY='" + oTools.CompileSQL(sWorkSearchArr[j]) + "'");
                                            }
                                            else if (bExistsInWFolder)
                                            {
                                                dvAllowedValues = dsCPDetails.Tables[0].Select("CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID + " AND FOLDER_ID=" + iFolderID + " AND LOV_DISPLAY='" + oTools.CompileSQL(sWorkSearchArr[j]) + "'");
                                            }
                                            else
                                            {
                                                dvAllowedValues = dsCPDetails.Tables[0].Select("CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID + " AND LOV_DISPLAY='" + oTools.CompileSQL(sWorkSearchArr[j]) + "'");
                                            }
                                        }

                                        // A match adds one custom property row with OBJECT_TYPE 10
                                        // and the LOV_ID of the first matching row. A miss records
                                        // a message and skips the remaining choices of this field
                                        // only; later fields are still processed.
                                        if (dvAllowedValues.Length > 0)
                                        {
                                            drRowNew = oDsTaskSchema_Nucleus.Tables["TASK_CUSTOM_PROPERTY"].NewRow();
                                            drRowNew["PROCESS_ID"] = 1;
                                            drRowNew["OBJECT_ID"] = igenoKey;
                                            drRowNew["OBJECT_TYPE"] = 10;
                                            drRowNew["CHAR_FIELD"] = sField;
                                            drRowNew["CHAR_VALUE"] = sWorkSearchArr[j];
                                            drRowNew["LOV_ID"] = dvAllowedValues[0]["LOV_ID"];
                                            oDsTaskSchema_Nucleus.Tables["TASK_CUSTOM_PROPERTY"].Rows.Add(drRowNew);
                                        }
                                        else
                                        {
                                            sMessages = sMessages + "Invalid LOV given for " + sCharName + ". \r\n ";
                                            break;
                                        }

                                    }
                                }
                            }
                            else
                            {
                                // Non-LOV values are stored as trimmed text. Data type 3 is parsed
                                // as a date and rewritten in the fixed pattern "yyyy/MM/dd HH:mm"
                                // using en-US, so the stored text does not depend on the user's
                                // culture.
                                drRowNew = oDsTaskSchema_Nucleus.Tables["TASK_CUSTOM_PROPERTY"].NewRow();
                                drRowNew["PROCESS_ID"] = 1;
                                drRowNew["OBJECT_ID"] = igenoKey;
                                drRowNew["OBJECT_TYPE"] = 10;
                                drRowNew["CHAR_FIELD"] = sField;
                                if (iDataType == 3 && value.Trim().Length > 0)
                                    drRowNew["CHAR_VALUE"] = Convert.ToDateTime(value).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                else
                                    drRowNew["CHAR_VALUE"] = value.Trim();
                                oDsTaskSchema_Nucleus.Tables["TASK_CUSTOM_PROPERTY"].Rows.Add(drRowNew);
                            }
                        }
                    }
                    // All invalid-LOV messages gathered across the fields are reported together in
                    // one exception.
                    if (sMessages.Length > 0)
                    {
                        throw (new Exception(sMessages));
                    }
                }

                // Relationship rows are sorted by trimmed, case-insensitive STATUS: "D" adds a
                // remove row, "A" adds a create row carrying TYPE and LAG, and "U" adds both, so
                // the link is removed and then recreated with its new values.
                if (oDsRelationship != null && oDsRelationship.Tables.Count > 0 && oDsRelationship.Tables[0].Rows.Count > 0)
                {
                    DataRow oDr = null;
                    for (int i = 0; i < oDsRelationship.Tables[0].Rows.Count; i++)
                    {
                        if (oDsRelationship.Tables[0].Rows[i]["STATUS"].ToString().Trim().ToUpper().Equals("D") ||
                            oDsRelationship.Tables[0].Rows[i]["STATUS"].ToString().Trim().ToUpper().Equals("U"))
                        {
                            oDr = oDsTaskSchema_Nucleus.Tables["INPUT_TASK_LINKED_WBS_REMOVE"].NewRow();
                            oDr["PROCESS_ID"] = "1";
                            oDr["PRE_TASK_ID"] = oDsRelationship.Tables[0].Rows[i]["PRE_TASK_ID"];
                            oDsTaskSchema_Nucleus.Tables["INPUT_TASK_LINKED_WBS_REMOVE"].Rows.Add(oDr);
                        }

                        if (oDsRelationship.Tables[0].Rows[i]["STATUS"].ToString().Trim().ToUpper().Equals("A") ||
                            oDsRelationship.Tables[0].Rows[i]["STATUS"].ToString().Trim().ToUpper().Equals("U"))
                        {
                            oDr = oDsTaskSchema_Nucleus.Tables["INPUT_TASK_LINKED_WBS_CREATE"].NewRow();
                            oDr["PROCESS_ID"] = "1";
                            oDr["PRE_TASK_ID"] = oDsRelationship.Tables[0].Rows[i]["PRE_TASK_ID"];
                            oDr["TYPE"] = oDsRelationship.Tables[0].Rows[i]["TYPE"];
                            oDr["LAG"] = oDsRelationship.Tables[0].Rows[i]["LAG"];
                            oDsTaskSchema_Nucleus.Tables["INPUT_TASK_LINKED_WBS_CREATE"].Rows.Add(oDr);
                        }
                    }
                    oDsTaskSchema_Nucleus.AcceptChanges();
                }


                sMessage = string.Empty;
                // The create request is sent only while iTask_ID is 0. A Failed result brings the
                // details tab forward and throws. The new id is read back from INPUT_MAIN row 0
                // and, when positive, also becomes the task to focus.
                if (iTask_ID == 0)
                {
                    NucleusEnumerators.ReturnCode_Nucleus oRStat_Task = oNucleus_Task.ManageTask(NucleusEnumerators.Task.Operations.CREATE_Task, ref oDsTaskSchema_Nucleus, ref sMessage);
                    if (oRStat_Task == NucleusEnumerators.ReturnCode_Nucleus.Failed)
                    {
                        xtcTaskProperties.SelectedTabPage = xtpTaskDetails;
                        throw (new Exception(sMessage));
                    }
                    if (oDsTaskSchema_Nucleus.Tables["INPUT_MAIN"].Columns.Contains("TASK_ID") && oDsTaskSchema_Nucleus.Tables["INPUT_MAIN"].Rows.Count > 0)
                    {
                        if (int.TryParse(oDsTaskSchema_Nucleus.Tables["INPUT_MAIN"].Rows[0]["TASK_ID"].ToString(), out iTask_ID))
                        {
                            if (iTask_ID > 0)
                            {
                                iTaskidFocus = iTask_ID;
                            }
                        }
                    }
                    // Access user rows are marked "O" and accepted once the create call has
                    // returned.
                    if (oDsTaskAccessUsers != null && oDsTaskAccessUsers.Tables.Count > 0 && oDsTaskAccessUsers.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in oDsTaskAccessUsers.Tables[0].Rows)
                            dr["ROW_STATUS"] = "O";
                    }

                    oDsTaskAccessUsers.AcceptChanges();
                    // Any result other than Success or Failed is shown as a warning, but
                    // processing continues.
                    if (oRStat_Task != NucleusEnumerators.ReturnCode_Nucleus.Success)
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // UpdateStatus runs between the begin ("B") and commit ("C") calls; commit
                    // happens only if begin returned 1. If UpdateStatus throws, the catch block
                    // sees iAPP equal to 1 and issues the rollback.
                    if (iTask_ID > 0)
                    {
                        iAPP = oTools.DBTransaction("B", ref sReturnVal);

                        UpdateStatus();
                        if (iAPP == 1)
                        {
                            iCreated = oTools.DBTransaction("C", ref sReturnVal);
                        }
                    }
                }


                // The rule set is stored for iTask_ID even when the create step was skipped
                // because the task already had an id.
                if (oWBSTools == null)
                    oWBSTools = new WBSTools(ref oTools);
                oWBSTools.SetRuleset(iTask_ID, ref sReturnVal);

                // After saving, Ok closes the form with DialogResult.OK, Apply switches the form
                // to update mode so the next call edits this task, and Save clears iTask_ID so the
                // next call creates a new task.
                BTaskOkApply = true;
                if (eOperationRequested == OperationRequested.Ok)
                {
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    Close();
                }
                if (eOperationRequested == OperationRequested.Apply)
                {
                    eOperationMode = OperationMode.Update;
                }
                if (eOperationRequested == OperationRequested.Save)
                    iTask_ID = 0;
                return;
            }
            catch (Exception exc)
            {
                // A rollback ("R") is issued only when the transaction begin returned 1; failures
                // before that point have nothing to undo.
                if (iAPP == 1)
                {
                    iCreated = oTools.DBTransaction("R", ref sReturnVal);
                }
                // An error message that contains the text of message M_16946 is replaced by a
                // fixed contribution-limit warning; every other error is shown with its own text.
                if (exc.Message.Contains(WMsg.MsgManager.GetMessage("M_16946")))
                    MessageBox.Show("Contribution to Project exceeded the maximum limit. Cannot save the values. Please correct the duration and retry.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            finally
            {
                // Clearing oDsTaskSchema_Nucleus makes the next call start from a freshly fetched
                // schema; this block also runs on every early return, so the status message and
                // the cursor are always restored.
                oDsTaskSchema_Nucleus = null;
                oTools.Msg();
                oCustProp = null;
                sReturnVal = null;
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
