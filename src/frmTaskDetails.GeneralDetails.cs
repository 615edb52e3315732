/*
 * Loads one task's general details from a DataSet into the task details form.
 * DisplayGeneralDetails reads the first row of the TASK_DETAILS table and keeps it in oDrTaskRow.
 * It copies that row's columns into UI-customization fields through SetValue, and into form fields
 * such as the sOld... values. It also decides which schedule grid columns may be edited, based on
 * status, operation mode, the summary flag and linked objects. Near the end it calls
 * Get_OrginName, which replaces the origin name with one read from a master table chosen by the
 * origin type code. Both methods show a wait cursor and status message, restore them in finally,
 * and report exceptions in a message box instead of rethrowing.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace WorkBreakdown
{
    public partial class frmTaskDetails
        : Form
    {
        private void DisplayGeneralDetails(DataSet oDsTaskDetails)
        {
            // Appends a start-time entry to TaskLoadTime.txt under the application startup folder.
            // Any I/O error is swallowed, so timing never stops the details from loading.
            try { File.AppendAllText(System.Windows.Forms.Application.StartupPath + "\\\\TaskLoadTime.txt",
        "\r\nFORM NAME : frmTaskDetails " +
        "\r\nEVENT : DisplayGeneralDetails " +
        "\r\nOBJECT NAME : " + this.Text +
              "  \r\nStart Time : " + System.DateTime.Now +
                              "\r\n"
                             ); } catch { }

            // sRights is passed by ref to the genealogy and schedule loaders and comes back with
            // their error text. On a failed genealogy lookup that text becomes the message of the
            // thrown exception.
            string sRights = "";
            DataTable oDt = null;
            double dTimeSpentInSec = 0;
            string sTime = string.Empty;
            string sDigitFormat = "0.00";
            // A value of -1 means the percentage precision has not been loaded yet. It is fetched
            // once from the task's TASK_ID, and only when the TASK_DETAILS table exists and has at
            // least one row.
            if (iDecimalPercentageValue == -1 && oDsTaskDetails != null && oDsTaskDetails.Tables.Contains("TASK_DETAILS") && oDsTaskDetails.Tables["TASK_DETAILS"].Rows.Count > 0)
            {
                GetProjectDecimalDigitForPercentage(Convert.ToInt32(oDsTaskDetails.Tables["TASK_DETAILS"].Rows[0]["TASK_ID"].ToString()));
            }
            // Math.Max keeps the zero count at 0 or more, so new string never gets a negative
            // length while the precision is still -1.
            sDigitFormat = new string('0', Math.Max(iDecimalPercentageValue, 0));
            sDigitFormat = "0." + sDigitFormat;
            // Builds a composite format string. For example, 2 digits gives "00", then "0.00",
            // then "{0:0.00}", so 12.34 is shown as "12.34".
            sDigitFormat = "{0:" + sDigitFormat + "}";

            try
            {
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16939"));
                Cursor.Current = Cursors.WaitCursor;

                // An early return here still runs the finally block, which resets the message and
                // cursor. It skips the end-time log line at the bottom of the method.
                if (oDsTaskDetails == null || (oDsTaskDetails != null && !(oDsTaskDetails.Tables.Count > 0)))
                {
                    return;
                }

                // The level tools object is created only once and reused on later loads. It is
                // needed for the genealogy lookups further down.
                if (oLevelTools == null)
                    oLevelTools = new LevelManager.LevelTools(ref oTools);

                // Reading the header order number and the task name and revision is best-effort. A
                // missing HEADER row or a bad TASK_REVNO is swallowed, and the load carries on.
                try
                {
                    if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0)
                        if (oDsTaskDetails.Tables.Contains("HEADER"))
                            sOrderNo = oDsTaskDetails.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString();
                    if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0)
                        if (oDsTaskDetails.Tables.Contains("TASK_DETAILS"))
                        {
                            sTaskName = oDsTaskDetails.Tables["TASK_DETAILS"].Rows[0]["TASK_NAME"].ToString();
                            iTaskRevNo = Convert.ToInt32(oDsTaskDetails.Tables["TASK_DETAILS"].Rows[0]["TASK_REVNO"].ToString());
                        }
                }
                catch
                {
                }

                //Used in Workspace & Usage information.

                oDrTaskRow = oDsTaskDetails.Tables["TASK_DETAILS"].Rows[0];

                // The revision number is read again from the task row, but only when the column
                // holds non-blank text. A blank value keeps whatever iTaskRevNo already holds.
                if (oDrTaskRow["TASK_REVNO"].ToString().Trim().Length > 0)
                    iTaskRevNo = Convert.ToInt32(oDrTaskRow["TASK_REVNO"].ToString());

                // The WBS id, and the order id when that column exists, are taken from the row
                // only for the listed calling contexts. In other contexts the fields keep their
                // current values.
                if (iCalledFromWS == 1 || iCalledFromSenditems == 1 || iCalledFromOutBox == 1 || iCalledFromPersonalFolder == 1 || iCalledFromUsageInformation == 1 || iFromMail == 5)	//from workspace and KBE
                {
                    iWBS_ID = Convert.ToInt32(oDrTaskRow["WBS_ID"].ToString());
                    if (oDrTaskRow.Table.Columns.Contains("ORDER_ID"))
                        iOrder_ID = Convert.ToInt32(oDrTaskRow["ORDER_ID"].ToString());
                }
                // STATUS must be numeric. A DBNull or text value makes Convert.ToInt32 throw, and
                // the outer catch then shows the message and stops the rest of the load.
                iTaskStatus = Convert.ToInt32(oDrTaskRow["STATUS"]);
                SetValue("SLNO", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["SLNO"].ToString(), ref sUICErr);
                SetValue("STATUS", UICustomizationDSColumns.KEY_FIELD.ToString(), iTaskStatus, ref sUICErr);
                SetValue("PLAN_STATUS", UICustomizationDSColumns.KEY_FIELD.ToString(), oDrTaskRow["PLAN_STATUS"].ToString(), ref sUICErr);
                SetValue("TASK_REVNO", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["TASK_REVNO"].ToString(), ref sUICErr);
                SetValue("BUDGETED_COST", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["BUDGETED_COST"].ToString(), ref sUICErr);
                // The contribution percentages are rounded and formatted only when the precision
                // is known. Rounding is banker's rounding, so with 2 digits 12.345 becomes 12.34
                // and 12.355 becomes 12.36.
                if (iDecimalPercentageValue >= 0)
                {
                    decimal ResultGenDec = 0;
                    // TryParse leaves ResultGenDec at 0 when the column is empty or not a number,
                    // so a blank contribution shows as 0 in the chosen format.
                    decimal.TryParse(oDrTaskRow["CONTRIBUTION_TO_PROJECT"].ToString(), out ResultGenDec);
                    ResultGenDec = Math.Round(ResultGenDec, iDecimalPercentageValue, MidpointRounding.ToEven);
                    SetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.VALUE.ToString(), String.Format(sDigitFormat, ResultGenDec), ref sUICErr);

                    ResultGenDec = 0;
                    decimal.TryParse(oDrTaskRow["CONTRIBUTION_TO_PARENT"].ToString(), out ResultGenDec);
                    ResultGenDec = Math.Round(ResultGenDec, iDecimalPercentageValue, MidpointRounding.ToEven);
                    SetValue("CONTRIBUTION_TO_PARENT", UICustomizationDSColumns.VALUE.ToString(), String.Format(sDigitFormat, ResultGenDec), ref sUICErr);
                }
                // The key field always receives the raw, unrounded CONTRIBUTION_TO_PROJECT text,
                // even when the formatted value above was skipped.
                SetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.KEY_FIELD.ToString(), oDrTaskRow["CONTRIBUTION_TO_PROJECT"].ToString(), ref sUICErr);
                decimal dPercentage = 0;
                decimal.TryParse(oDrTaskRow["PERCENT_COMPLETED"].ToString(), out dPercentage);
                // Math.Round accepts only 0 to 28 decimal places. If the precision is still
                // negative here, it throws and the outer catch handles it.
                dPercentage = Math.Round(dPercentage, iDecimalPercentageValue, MidpointRounding.ToEven);
                SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), dPercentage, ref sUICErr);
                iTaskPercent = dPercentage;
                // When the stored percentage reads back as exactly "100" and STATUS is "4", the
                // value is set again as the integer 100.
                if (GetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), ref sRights) == "100" && oDrTaskRow["STATUS"].ToString() == "4")
                    SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), 100, ref sUICErr);
                //set ScheduleDate depedning upon CUST/CALC
                if ((oDrTaskRow["PLANNING_MODE"].ToString() == "1"))
                {
                    // Only a PLANNING_MODE of "1" ticks this box. Every other value, including
                    // empty, clears it.
                    chkEditSchedulesDates.Checked = true;
                }
                else
                {
                    chkEditSchedulesDates.Checked = false;
                }

                // Only an EDIT_ACTUAL of "1" ticks this box. Every other value clears it.
                if (oDrTaskRow["EDIT_ACTUAL"].ToString() == "1")
                {
                    chkEditActualDates.Checked = true;
                }
                else
                {
                    chkEditActualDates.Checked = false;
                }

                // Caps the custom weightage at 99999. For example, a stored 123456 is shown as
                // 99999. A non-numeric value makes Convert.ToDecimal throw.
                if (oDrTaskRow["CUST_WEIGHTAGE"] != null && oDrTaskRow["CUST_WEIGHTAGE"].ToString() != string.Empty && Convert.ToDecimal(oDrTaskRow["CUST_WEIGHTAGE"].ToString()) > 99999)
                {
                    SetValue("CUST_WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), 99999, ref sUICErr);
                }
                else
                {
                    decimal iWeightage = 0;
                    // An empty string gives 0, a value equal to zero gives 0, and anything else is
                    // used as parsed. For example, "25.5" gives 25.5.
                    iWeightage = oDrTaskRow["CUST_WEIGHTAGE"].ToString() == "" ? Convert.ToDecimal("0") : Convert.ToDecimal(oDrTaskRow["CUST_WEIGHTAGE"].ToString()) == 0 ? 0 : Convert.ToDecimal(oDrTaskRow["CUST_WEIGHTAGE"].ToString());
                    SetValue("CUST_WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), iWeightage, ref sUICErr);
                }

                // This only ever sets the flag to true. A task that is not a summary leaves
                // bIsParentTask at whatever it held before.
                if (oDrTaskRow["IS_SUMMARY"].ToString().Equals("1"))
                {
                    bIsParentTask = true;
                }

                SetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), oDrTaskRow["GENO_KEY"].ToString(), ref sUICErr);
                if (oDrTaskRow["GENO_KEY"].ToString().Length > 0)
                    iOldTaskGenokey = Convert.ToInt32(oDrTaskRow["GENO_KEY"].ToString());
                if (GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != string.Empty)
                {
                    // GetSelectedGenealogy must return 1 before the genealogy text is shown. Any
                    // other result throws with the text returned in sRights, and the remaining
                    // fields are not loaded.
                    if (oLevelTools.GetSelectedGenealogy(Shared.Enumerators.Objects.Task, Convert.ToInt32(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()), ref oDt, ref sRights) == 1)
                        SetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["GENEALOGY_STRING"].ToString(), ref sUICErr);
                    else
                        throw new Exception(sRights);
                }

                // The checklist is shown only when the row has both the id and the description
                // columns.
                if (oDsTaskDetails.Tables["TASK_DETAILS"].Columns.Contains("CHECKLIST_ID") && oDsTaskDetails.Tables["TASK_DETAILS"].Columns.Contains("CHECK_LIST_DESC"))
                {
                    SetValue("CHECK_LIST_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), oDrTaskRow["CHECKLIST_ID"].ToString(), ref sUICErr);
                    SetValue("CHECK_LIST_DESC", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["CHECK_LIST_DESC"].ToString(), ref sUICErr);
                }
                SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), oDrTaskRow["DOC_GENO_KEY"].ToString(), ref sUICErr);
                if (oDrTaskRow["DOC_GENO_KEY"].ToString().Length > 0)
                    iOldDocGenokey = Convert.ToInt32(oDrTaskRow["DOC_GENO_KEY"].ToString());

                if (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != string.Empty)
                {
                    // oDt is cleared before each GetSelectedGenealogy call because the call fills
                    // it by ref.
                    oDt = null;
                    if (oLevelTools.GetSelectedGenealogy(Shared.Enumerators.Objects.Document, Convert.ToInt32(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()), ref oDt, ref sRights) == 1)
                    {
                        // sGenealogyString is set only after the document genealogy lookup
                        // succeeds.
                        sGenealogyString = oDrTaskRow["DOC_GENEALOGY_STRING"].ToString();
                        SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["DOC_GENEALOGY_STRING"].ToString(), ref sUICErr);
                    }
                    else
                        throw new Exception(sRights);
                }
                // A part genealogy key of "" or "0" counts as none. In that case the row's
                // PART_GENO_KEY is written back as DBNull, which changes the DataSet itself.
                if (oDrTaskRow["PART_GENO_KEY"].ToString() != string.Empty && oDrTaskRow["PART_GENO_KEY"].ToString() != "0")
                {
                    SetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), oDrTaskRow["PART_GENO_KEY"].ToString(), ref sUICErr);
                    if (GetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != string.Empty)
                    {
                        oDt = null;
                        if (oLevelTools.GetSelectedGenealogy(Shared.Enumerators.Objects.Part, Convert.ToInt32(GetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()), ref oDt, ref sRights) == 1)
                        {
                            sPartGenealogyString = oDrTaskRow["PART_GENEALOGY_STRING"].ToString();
                            SetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["PART_GENEALOGY_STRING"].ToString(), ref sUICErr);
                            // The table returned by the successful part lookup is kept in
                            // oDtPartGenealogy.
                            oDtPartGenealogy = oDt;

                        }
                        else
                            throw new Exception(sRights);
                    }
                }
                else
                {
                    oDrTaskRow["PART_GENO_KEY"] = DBNull.Value;
                }

                SetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), oDrTaskRow["DOC_ORGIN_CODE"].ToString(), ref sUICErr);
                SetValue("DOC_ORG_DESC", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["DOC_ORG_DESC"].ToString(), ref sUICErr);
                SetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), oDrTaskRow["APR_REQ_CODE"].ToString(), ref sUICErr);
                SetValue("APR_REQ_DESC", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["APR_REQ_DESC"].ToString(), ref sUICErr);
                SetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), oDrTaskRow["ORGIN_NAME_CODE"].ToString(), ref sUICErr);
                SetValue("ORIGIN_NAME", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["ORIGIN_NAME"].ToString(), ref sUICErr);
                // The workflow team id and name go to SetClearWorkflow. A team id above 0 then
                // marks the workflow source as "TSK".
                SetClearWorkflow(oDrTaskRow["WF_TEAM_ID"].ToString(), oDrTaskRow["WF_TEAM_NAME"].ToString(), 1);
                if (oTools.ConvertToInt(oDrTaskRow["WF_TEAM_ID"].ToString()) > 0) sTskWF = "TSK";

                SetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), oDrTaskRow["SYSTEM_ID"].ToString(), ref sUICErr);
                SetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["DOC_NO"].ToString(), ref sUICErr);
                // sOldDocNumber keeps the document number as loaded. The client number, vendor
                // number and approval requirement are stored the same way further down.
                sOldDocNumber = oDrTaskRow["DOC_NO"].ToString();
                try
                {
                    // A sheet number is shown only when the document number has text and SHEET_NO
                    // is neither DBNull nor blank. Otherwise the sheet field is cleared. Errors in
                    // this block are swallowed.
                    if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0
                        && oDrTaskRow["SHEET_NO"] != DBNull.Value && oDrTaskRow["SHEET_NO"].ToString().Trim().Length > 0)
                    {
                        string sShtNo = "0";
                        sShtNo = oDrTaskRow["SHEET_NO"].ToString();
                        if (sShtNo.Length > 0)
                        {
                            SetValue("SHEET_NO", UICustomizationDSColumns.VALUE.ToString(), sShtNo, ref sUICErr);
                            SetValue("SHEET_NO", UICustomizationDSColumns.VALUE.ToString(), sShtNo, ref sUICErr);
                            sOldSheetNo = sShtNo;
                        }
                    }
                    else
                    {
                        SetValue("SHEET_NO", UICustomizationDSColumns.VALUE.ToString(), string.Empty, ref sUICErr);
                    }
                }
                catch
                {
                }
                SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["CLIENT_DOC_NO"].ToString(), ref sUICErr);
                sOldClientDocNumber = oDrTaskRow["CLIENT_DOC_NO"].ToString();

                SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["VENDOR_DOC_NO"].ToString(), ref sUICErr);
                sOldVendorDocNumber = oDrTaskRow["VENDOR_DOC_NO"].ToString();
                sOldAppReqDesc = oDrTaskRow["APR_REQ_DESC"].ToString();
                sOldAppReqCode = oDrTaskRow["APR_REQ_CODE"].ToString();

                // The task name goes both to the txtTaskName control and to the TASK_NAME field.
                txtTaskName.Text = oDrTaskRow["TASK_NAME"].ToString();
                SetValue("TASK_NAME", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["TASK_NAME"].ToString(), ref sUICErr);
                SetValue("TASK_CODE", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["TASK_CODE"].ToString(), ref sUICErr);
                // The remarks newlines are converted to CRLF so the multi-line TextBox shows the
                // line breaks.
                txtRemarks.Text = oDrTaskRow["REMARKS"].ToString().Replace("\n", "\r\n");

                // GROUP_CODE gets its key from SYSTEM_ID earlier and its displayed value from
                // SYSTEM_CODE here.
                SetValue("GROUP_CODE", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["SYSTEM_CODE"].ToString(), ref sUICErr);
                try
                {
                    // This overwrites the part genealogy value set after the lookup above with
                    // SYS_PART_GENEALOGY_STRING. A missing column is swallowed, so the earlier
                    // value survives.
                    SetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["SYS_PART_GENEALOGY_STRING"].ToString(), ref sUICErr);
                }
                catch
                {
                }
                // If IS_SUMMARY does not parse, iSummaryTask becomes 0. The actual-date locking
                // below relies on this value.
                Int32.TryParse(oDrTaskRow["IS_SUMMARY"].ToString(), out iSummaryTask);

                SetValue("PART_NO", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["PART_NO"].ToString(), ref sUICErr);
                SetValue("QTY", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["QTY"].ToString(), ref sUICErr);
                SetValue("UOM", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["UOM"].ToString(), ref sUICErr);
                SetValue("TASK_UOM", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["TASK_UOM"].ToString(), ref sUICErr);
                SetValue("TASK_UOM", UICustomizationDSColumns.KEY_FIELD.ToString(), oDrTaskRow["UOM_CODE"].ToString(), ref sUICErr);
                SetValue("SI_NO", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["SI_NO"].ToString(), ref sUICErr);
                SetValue("PART_DESCR", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["PART_DESCR"].ToString(), ref sUICErr);
                SetValue("GROUP_DESC", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["GROUP_DESC"].ToString(), ref sUICErr);

                // The constraint dates stay editable only when the status is 0 or less and the
                // constraint has no creator or was created by the current login name. Any other
                // case locks both columns.
                if (iTaskStatus > 0 || (oDrTaskRow["CONSTRAINT_CREATED_BY"] != DBNull.Value && oDrTaskRow["CONSTRAINT_CREATED_BY"].ToString().Trim() != oTools.LoginName))
                {
                    gvScheduleGen.Columns["CONSTRAINT_START"].OptionsColumn.AllowEdit = false;
                    gvScheduleGen.Columns["CONSTRAINT_FINISH"].OptionsColumn.AllowEdit = false;
                }
                else
                {
                    gvScheduleGen.Columns["CONSTRAINT_START"].OptionsColumn.AllowEdit = true;
                    gvScheduleGen.Columns["CONSTRAINT_FINISH"].OptionsColumn.AllowEdit = true;
                }


                SetValue("IS_MILESTONE", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["IS_MILESTONE"].ToString(), ref sUICErr);
                SetValue("IS_CUST_SCH", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["IS_CUST_SCH"].ToString(), ref sUICErr);

                // Both branches enable the document, client and vendor number fields. Only the
                // IS_DOCUMENTTASK value differs, 1 or 0.
                if (oDrTaskRow["IS_DOCUMENTTASK"].ToString().Trim().Length > 0 && oDrTaskRow["IS_DOCUMENTTASK"].ToString().Trim().Equals("1"))
                {
                    SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), 1, ref sUICErr);
                    SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                    SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                    SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                }
                else
                {
                    SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), 0, ref sUICErr);
                    SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                    SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                    SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                }
                // PRIORITY must be numeric. A blank value makes Convert.ToInt32 throw, and the
                // outer catch handles it.
                SetValue("PRIORITY", UICustomizationDSColumns.KEY_FIELD.ToString(), Convert.ToInt32(oDrTaskRow["PRIORITY"].ToString()), ref sUICErr);
                // Get_OrginName runs only when both the origin type code and the origin name code
                // are non-empty. It may replace the ORIGIN_NAME value set earlier from the row.
                if (GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != "" && GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != "")
                    Get_OrginName(
                                    GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString(),
                                        GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()
                                   );
                DisableButtons();

                CalculateBudgettedDuration();

                // Both modified-date flags are reset to 0 on every load.
                iModifiedFinishDate = 0;
                iModifiedStartDate = 0;

                // An actual date column is editable only when the row already has that date. The
                // View mode and summary checks below run afterwards and can lock it again. For
                // example, a summary task with an actual start date ends up read-only.
                if (oDrTaskRow["ACT_START_DATE"].ToString() != "")
                {
                    gvScheduleGen.Columns["ACT_START_DATE"].OptionsColumn.AllowEdit = true;
                }
                else
                {
                    gvScheduleGen.Columns["ACT_START_DATE"].OptionsColumn.AllowEdit = false;
                }
                if (oDrTaskRow["ACT_FINISH_DATE"].ToString() != "")
                {
                    gvScheduleGen.Columns["ACT_FINISH_DATE"].OptionsColumn.AllowEdit = true;
                }
                else
                {
                    gvScheduleGen.Columns["ACT_FINISH_DATE"].OptionsColumn.AllowEdit = false;
                }
                if (eOperationMode == OperationMode.View)
                {
                    gvScheduleGen.Columns["ACT_START_DATE"].OptionsColumn.AllowEdit = false;
                    gvScheduleGen.Columns["ACT_FINISH_DATE"].OptionsColumn.AllowEdit = false;
                }
                if (iSummaryTask == 1)
                {
                    gvScheduleGen.Columns["ACT_START_DATE"].OptionsColumn.AllowEdit = false;
                    gvScheduleGen.Columns["ACT_FINISH_DATE"].OptionsColumn.AllowEdit = false;
                }
                // Update mode unlocks the early and late dates. There is no else branch, so in
                // other modes these columns keep their current setting.
                if (eOperationMode == OperationMode.Update)
                {
                    gvScheduleGen.Columns["EARLY_START_DATE"].OptionsColumn.AllowEdit = true;
                    gvScheduleGen.Columns["EARLY_FINISH_DATE"].OptionsColumn.AllowEdit = true;
                    gvScheduleGen.Columns["LATE_START_DATE"].OptionsColumn.AllowEdit = true;
                    gvScheduleGen.Columns["LATE_FINISH_DATE"].OptionsColumn.AllowEdit = true;
                }
                try
                {
                    // The first table of oDsObjects lists linked objects. Any row with LINK_TYPE 0
                    // and OBJECT_TYPE 0 locks the document-task flag. Any row with OBJECT_TYPE 2
                    // or 3 locks the part genealogy. Errors here, such as a missing column, are
                    // swallowed.
                    if (oDsObjects != null && oDsObjects.Tables.Count > 0 && oDsObjects.Tables[0].Rows.Count > 0)
                    {
                        DataRow[] oDrs = null;
                        oDrs = oDsObjects.Tables[0].Select("LINK_TYPE=0 AND OBJECT_TYPE = 0");
                        if (oDrs != null && oDrs.Length > 0)
                        {
                            SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        }
                        oDrs = oDsObjects.Tables[0].Select("LINK_TYPE=0 AND (OBJECT_TYPE = 2 OR OBJECT_TYPE =3)");
                        if (oDrs != null && oDrs.Length > 0)
                        {
                            SetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        }
                    }

                }
                catch
                {
                }
                // A nonzero status also locks the document-task flag, whether or not objects are
                // linked.
                if (iTaskStatus != 0)
                {
                    SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                }

                SetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), oDrTaskRow["AREACODE_ID"].ToString(), ref sUICErr);

                SetValue("AREA_CODE", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["AREA_CODE"].ToString(), ref sUICErr);
                SetValue("AREA_DESCRIPTION", UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow["AREA_DESCRIPTION"].ToString(), ref sUICErr);

                // The schedule dates load only after all the general fields are set.
                // LoadScheduledDates reports errors through sRights.
                LoadScheduledDates(ref sRights);
                EnableColumns(LinkButton.ShowDetails, false);
                EnableColumns(LinkButton.RuleSet, false);
            }
            catch (Exception ex)
            {
                // Every failure reaching this catch is shown as a warning, including a failed
                // genealogy lookup with its sRights text. Fields set before the failure stay as
                // they are.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                sRights = null;
            }
            // The end-time log line is written after both a normal finish and a caught exception.
            // Write errors are ignored.
            try { File.AppendAllText(System.Windows.Forms.Application.StartupPath + "\\\\TaskLoadTime.txt",
     "End Time : " + System.DateTime.Now +
                           "\r\n"
                          ); } catch { }
        }

        /// <summary>
        /// Shows the display name for an origin name code. The column, table and key column are
        /// chosen from the origin type code, one row is read, and the ORIGIN_NAME field is updated
        /// only when that row is found.
        /// </summary>
        private void Get_OrginName(string sOrginTypeCode, string sOrginNameCode)
        {
            int iRetVal = -1;
            string sErrorDescription = "";
            string sKey = "";
            string sValue = "";
            string sTable = "";
            string[] arrSQLQuery = new string[1];
            DataSet oDS = null;

            try
            {
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16800"));
                Cursor.Current = Cursors.WaitCursor;
                // Each of the codes "C", "V", "O" and "I" picks a value column, a table and a key
                // column. Any other code leaves all three names empty.
                if (sOrginTypeCode == "C")
                {
                    sKey = "CUSTOMER_CODE";
                    sValue = "NAME";
                    sTable = "CUSTOMER_MSTR";
                }
                else if (sOrginTypeCode == "V")
                {
                    sKey = "VENDOR_CODE";
                    sValue = "VENDOR_NAME";
                    sTable = "VENDOR_HDR_MST";
                }
                else if (sOrginTypeCode == "O")
                {
                    sKey = "OTHER_UNIT_CODE";
                    sValue = "OTHER_UNIT_NAME";
                    sTable = "OTHUNIT_HDR_MSTR";
                }
                else if (sOrginTypeCode == "I")
                {
                    sKey = "DISPLN_CODE";
                    sValue = "DISPLN_NAME";
                    sTable = "DISCIPLINE_MSTR";
                }

                // The query is built by string concatenation, with the name code passed through
                // oTools.CompileSQL and set inside N'...'. For example, "V" gives SELECT
                // VENDOR_NAME FROM VENDOR_HDR_MST WHERE VENDOR_CODE = N'...'.
                arrSQLQuery[0] = "*, " + "SELECT " + sValue + " FROM " + sTable + " WHERE " + sKey + " =  N'" + oTools.CompileSQL(sOrginNameCode) + "'";

                iRetVal = oTools.GetData(oTools.Native, arrSQLQuery, ref oDS, ref sErrorDescription);

                // The name is applied only when GetData returns 1 and at least one row comes back.
                // Otherwise ORIGIN_NAME keeps the value it had before the call.
                if (iRetVal == 1 && oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                {
                    // The name is read from the first row, using the column named by sValue.
                    SetValue("ORIGIN_NAME", UICustomizationDSColumns.VALUE.ToString(), oDS.Tables[0].Rows[0][sValue].ToString(), ref sUICErr);
                }

            }
            catch (Exception ex)
            {
                // Query or lookup errors are shown as a warning and are not rethrown, so
                // DisplayGeneralDetails continues after this call returns.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // The finally block clears the status message and restores the default cursor
                // whether or not the lookup succeeded.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                sErrorDescription = null;
                oDS = null;
                sKey = null;
                sValue = null;
                sTable = null;
                arrSQLQuery = null;

            }
        }
    }
}
