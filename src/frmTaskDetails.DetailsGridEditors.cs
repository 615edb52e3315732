/*
 * Chooses and configures the in-place editors for a property grid in which each row is one named
 * field and its VALUE column holds the value being edited. It also builds the list of selectable
 * views. SelectEditor points the VALUE column of gvTaskDetails at one of four shared repository
 * items (text, numeric, combo, button) and reconfigures that item for the focused row's field;
 * gvTaskDetails_FocusedRowChanged calls it on every focus change. CustomRowCellEdit separately
 * gives four flag fields their own per-row editors. SetValue and GetValue write and read the field
 * rows kept in tables 0 and 2 of oDsFields, keyed by FIELD_NAME, and AddGenealogyViews rebuilds
 * the view choices from table 1 of the same dataset.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Shared;
using DevExpress.XtraPivotGrid;
using DevExpress.Data.PivotGrid;
using DevExpress.XtraBars;
using DevExpress.XtraRichEdit;
using DevExpress.XtraCharts;
namespace WorkBreakdown
{
    partial class frmTaskDetails
    {
        /// <summary>
        /// Returns 1 once the VALUE column's editor suits the field in oSelectedRow, or -1 with the
        /// message in sErr. rpiText, rpiNumeric, rpiCombo and rpiButton are shared by every row, so
        /// each case overwrites properties set for the previously focused field. A property a case
        /// does not assign keeps its last value. For example, MinValue on rpiNumeric is only
        /// assigned in the CONVERSION_FACTOR group.
        /// </summary>
        public int SelectEditor(DataRow oSelectedRow, ref string sErr)
        {
            int iReturn = -1;
            string sField = string.Empty;
            bool bEnabled = true;
            int iCharId = -1;

            try
            {
                sField = oSelectedRow[UICustomizationDSColumns.FIELD_NAME.ToString()].ToString();
                // A blank ENABLED leaves the field editable. Any other text goes through
                // Convert.ToBoolean, which accepts only true or false text. A value such as "1"
                // throws, is caught below, and makes the method return -1.
                if (oSelectedRow[UICustomizationDSColumns.ENABLED.ToString()].ToString().Trim().Length > 0)
                    bEnabled = Convert.ToBoolean(oSelectedRow[UICustomizationDSColumns.ENABLED.ToString()].ToString());
                // A CHAR_ID that is not a number makes TryParse store 0, which the default case
                // treats the same as having no custom property.
                int.TryParse(oSelectedRow[UICustomizationDSColumns.CHAR_ID.ToString()].ToString(), out iCharId);
                // Matching uses the trimmed name, so padded FIELD_NAME values still reach their
                // case. A name with no case and no positive CHAR_ID leaves the VALUE column on
                // whatever editor the previous row set.
                switch (sField.Trim())
                {
                    case "APP_STATUS_CODE":
                    case "CLIENT_COD":
                    case "DESCRIPTION":
                    case "CLIENT_REF":
                    case "RECIVE_BACK_ON":
                    case "REV_REQ":
                    case "INT_STATUS_CODE":
                    case "REV_REQ_INTERNAL":
                    case "APP_STAT_CODE":
                    case "CLIENT_CODE":
                    case "DISCRIPTION":
                    case "EXT_AGENCY_TRN_NO":
                    case "EXT_AGENCY_TRN_RCPT_DATE":
                    case "INT_APPR_STATUS_CODE":
                    case "EXPECTED_RCPT_DATE":
                    case "SLNO":
                    case "TASK_REVNO":
                    case "STATUS":
                    case "BUDGETED_COST":
                    case "GROUP_DESC":
                    case "SI_NO":
                    case "QTY":
                    case "SYS_PART_GENEALOGY_STRING":
                    case "PART_NO":
                    case "PART_DESCR":
                    case "AREA_DESCRIPTION":
                    case "ORDER_NO":
                    case "EARNED_QUANTITY":
                    case "UOM":
                    case "ALPHA_VALUE":
                    case "BETA_VALUE":
                    case "BETA_INTERVAL":
                    case "BETA_DISTRIBUTION_TYPE":
                    case "REMAINING_QUANTITY":
                        // These plain text fields share a 100-character limit, and AllowFocused
                        // follows ENABLED, so a disabled field cannot take focus either.
                        gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiText;
                        rpiText.MaxLength = 100;
                        // REMAINING_QUANTITY is read-only even when its ENABLED flag is true,
                        // while its focus still follows the flag.
                        if (sField.Trim() == "REMAINING_QUANTITY")
                        {
                            rpiText.ReadOnly = true;
                        }
                        else
                        {
                            rpiText.ReadOnly = !bEnabled;
                        }

                        rpiText.AllowFocused = bEnabled;
                        break;
                    // TASK_NAME, TASK_CODE, SHEET_NO and WBS_CODE differ from the group above only
                    // in MaxLength (255, 100, 15 and 100), and none of them is forced read-only.
                    case "TASK_NAME":
                        gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiText;
                        rpiText.MaxLength = 255;
                        rpiText.ReadOnly = !bEnabled;
                        rpiText.AllowFocused = bEnabled;
                        break;
                    case "TASK_CODE":
                        gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiText;
                        rpiText.MaxLength = 100;
                        rpiText.ReadOnly = !bEnabled;
                        rpiText.AllowFocused = bEnabled;
                        break;
                    case "SHEET_NO":
                        gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiText;
                        rpiText.MaxLength = 15;
                        rpiText.ReadOnly = !bEnabled;
                        rpiText.AllowFocused = bEnabled;
                        break;
                    // Percentages are capped at 100 and allow decimals. No MinValue is set here,
                    // so the lower bound is whatever the last numeric case left, for example 0
                    // after a CONVERSION_FACTOR row.
                    case "PERCENT_COMPLETED":
                        gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiNumeric;
                        rpiNumeric.MaxValue = 100;
                        rpiNumeric.IsFloatValue = true;
                        rpiNumeric.ReadOnly = !bEnabled;
                        rpiNumeric.AllowFocused = bEnabled;
                        break;
                    case "WBS_CODE":
                        gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiText;
                        rpiText.MaxLength = 100;
                        rpiText.ReadOnly = !bEnabled;
                        rpiText.AllowFocused = bEnabled;
                        break;
                    case "CONTRIBUTION_TO_PROJECT":
                    case "BUDGETED_DURATION":
                    case "FORECAST_DURATION":
                    case "FORECAST_COST":
                    case "FORECAST_QUANTITY":
                    case "ACTUAL_DURATION":
                    case "ACTUAL_COST":
                    case "ACTUAL_QUANTITY":
                    case "CUST_WEIGHTAGE":
                        gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiNumeric;
                        // Only ACTUAL_DURATION hides the editor's first button, and the other
                        // fields in this group show it again. PERCENT_COMPLETED and the
                        // CONVERSION_FACTOR group do not touch it, so for them it stays as last
                        // set.
                        if (sField.Trim() == "ACTUAL_DURATION")
                            rpiNumeric.Buttons[0].Visible = false;
                        else
                            rpiNumeric.Buttons[0].Visible = true;
                        rpiNumeric.MaxValue = 10000;
                        rpiNumeric.IsFloatValue = true;
                        rpiNumeric.ReadOnly = !bEnabled;
                        rpiNumeric.AllowFocused = bEnabled;
                        break;
                    // Each combo case clears and refills the shared item list, so the choices
                    // offered belong to the focused field. DisableTextEditor limits input to
                    // picking one of them. Unlike the text and numeric cases, AllowFocused is not
                    // changed here.
                    case "PRIORITY":
                        rpiCombo.Items.Clear();
                        rpiCombo.Items.Add("Low");
                        rpiCombo.Items.Add("Medium");
                        rpiCombo.Items.Add("High");
                        rpiCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                        rpiCombo.MaxLength = 0;
                        gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiCombo;
                        rpiCombo.ReadOnly = !bEnabled;
                        break;
                    // These fields are picked through the button editor rather than typed: typing
                    // is disabled and MaxLength is raised to 32767. Only TASK_GENEALOGY_STRING
                    // hides the second button; the rest show it.
                    case "TASK_GENEALOGY_STRING":
                    case "CHECK_LIST_DESC":
                    case "DOC_GENEALOGY_STRING":
                    case "APR_REQ_DESC":
                    case "DOC_ORG_DESC":
                    case "ORIGIN_NAME":
                    case "WF_TEAM_NAME":
                    case "GROUP_CODE":
                    case "AREA_CODE":
                    case "PART_GENEALOGY_STRING":
                    case "TASK_UOM":
                    case "PARENT_WBS_CODE":
                        gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiButton;
                        rpiButton.MaxLength = 32767;
                        rpiButton.ReadOnly = !bEnabled;
                        rpiButton.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                        if (sField.Trim() == "TASK_GENEALOGY_STRING")
                        {
                            rpiButton.Buttons[1].Visible = false;
                        }
                        else
                        {
                            rpiButton.Buttons[1].Visible = true;
                        }
                        break;
                    // Document numbers use the same button editor but allow typing, capped at 100
                    // characters. The second button's visibility is not set here, so it keeps the
                    // state left by the last button-editor field.
                    case "DOC_NO":
                    case "CLIENT_DOC_NO":
                    case "VENDOR_DOC_NO":
                        gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiButton;
                        rpiButton.MaxLength = 100;
                        rpiButton.ReadOnly = !bEnabled;
                        rpiButton.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
                        break;
                    case "CONTRIBUTION_TOWARDS":
                        rpiCombo.Items.Clear();
                        rpiCombo.Items.Add("Planned");
                        rpiCombo.Items.Add("Actual");
                        rpiCombo.Items.Add("Planned and Actual");
                        rpiCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                        rpiCombo.MaxLength = 0;
                        gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiCombo;
                        rpiCombo.ReadOnly = !bEnabled;
                        break;
                    case "PLANNING_MODE":
                        rpiCombo.Items.Clear();
                        rpiCombo.Items.Add("Task");
                        rpiCombo.Items.Add("WBS Level");
                        rpiCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                        rpiCombo.MaxLength = 0;
                        gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiCombo;
                        rpiCombo.ReadOnly = !bEnabled;
                        break;
                    case "CONVERSION_FACTOR":
                    case "AS_BUILT_QUANTITY":
                    case "BUDGETED_QUANTITY":
                    case "WEIGHTAGE":
                        // Larger quantities and weightages range from 0 to 10,000,000 with
                        // decimals. This is the only case that sets MinValue, and the 0 it sets
                        // stays in effect for later numeric fields.
                        gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiNumeric;
                        rpiNumeric.MaxValue = Convert.ToDecimal(10000000);
                        rpiNumeric.MinValue = Convert.ToDecimal(0);
                        rpiNumeric.IsFloatValue = true;
                        rpiNumeric.ReadOnly = !bEnabled;
                        rpiNumeric.AllowFocused = bEnabled;
                        break;
                    case "PROGRESS_VALUE_TYPE":
                        rpiCombo.Items.Clear();
                        rpiCombo.Items.Add("Date");
                        rpiCombo.Items.Add("Percentage");
                        rpiCombo.Items.Add("Quantity");
                        rpiCombo.Items.Add("Hybrid");
                        rpiCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                        rpiCombo.MaxLength = 0;
                        gvTaskDetails.Columns["VALUE"].ColumnEdit = rpiCombo;
                        rpiCombo.ReadOnly = !bEnabled;
                        break;
                    default:
                        // Any other field is a custom characteristic when CHAR_ID is positive, and
                        // SelectCustomPropertyEditor chooses its editor. A result below 1 is
                        // rethrown so that its message reaches sErr through the catch.
                        if (iCharId > 0)
                        {
                            iReturn = SelectCustomPropertyEditor(iCharId, ref sErr);
                            if (iReturn < 1)
                                throw new Exception(sErr);
                        }
                        break;
                }
                // Reached only when no exception occurred, so a custom-editor result of 1 or more
                // is reported as 1.
                iReturn = 1;
            }
            catch (Exception objException)
            {
                // Every failure is reported as -1 with the exception message, including a bad
                // ENABLED value or a grid without a VALUE column (the null column throws on
                // ColumnEdit).
                iReturn = -1;
                sErr = objException.Message;
            }
            return iReturn;
        }
        /// <summary>
        /// Runs on each focus change in the task properties grid. It switches the VALUE editor to
        /// the newly focused row's field and, for document tasks, re-enables the document number
        /// fields. Errors are passed to oTools.ErrorLog and otherwise swallowed, and a failure
        /// while logging is ignored as well.
        /// </summary>
        private void gvTaskDetails_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            try
            {
                DataRow[] orow = null;
                int[] selectedrows = new int[100];
                // Only the first selected row drives the editor choice, even when several rows are
                // selected.
                selectedrows = ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdTaskProperties.FocusedView).GetSelectedRows();
                if (selectedrows.Length != 0)
                {
                    orow = new DataRow[selectedrows.Length];
                    orow[0] = ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdTaskProperties.FocusedView).GetDataRow(selectedrows[0]);
                    int iReturn = -1;
                    // A failure here jumps to the catch and skips the document-task step below.
                    iReturn = SelectEditor(orow[0], ref sErr);
                    if (iReturn < 1)
                        throw new Exception(sErr);
                }
                // When IS_DOCUMENTTASK holds "1", DOC_NO, CLIENT_DOC_NO and VENDOR_DOC_NO are
                // marked enabled in both field tables. Any other value, including blank, leaves
                // their flags unchanged. This runs after SelectEditor, so a newly enabled document
                // field gets an editable editor only on the next focus change.
                if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                {
                    if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Equals("1"))
                    {
                        SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                        SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                        SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                    }
                }
            }
            catch (Exception objException)
            {
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "gvTaskDetails_FocusedRowChanged", this.Name, "WorkBreakDown");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Overrides the editor per cell. For gridColumn10 cells on the four flag rows it returns a
        /// dedicated repository item, while every other cell keeps the column editor chosen by
        /// SelectEditor. Each flag has its own item, so the ReadOnly set here affects only that
        /// field's row.
        /// </summary>
        private void CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            string sField = string.Empty;
            bool bEnabled = true;
            try
            {
                if (e.Column != gridColumn10)
                    return;
                // For a handle with no data row, GetDataRow gives null and the indexer below
                // throws. The exception is logged, and the cell keeps its column editor.
                DataRow orow = gvTaskDetails.GetDataRow(e.RowHandle);
                sField = orow["FIELD_NAME"].ToString();
                // Unlike SelectEditor, ENABLED is converted only when it reads TRUE or FALSE,
                // ignoring case and spaces. A blank or any other value leaves the flag editable
                // instead of raising an error.
                if (orow["ENABLED"].ToString().Trim().ToUpper().Equals("TRUE") || orow["ENABLED"].ToString().Trim().ToUpper().Equals("FALSE"))
                    bEnabled = Convert.ToBoolean(orow["ENABLED"].ToString());

                switch (sField.Trim())
                {
                    case "IS_MILESTONE":
                        e.RepositoryItem = rpiIsMileStone;
                        rpiIsMileStone.ReadOnly = !bEnabled;
                        break;
                    case "IS_CUST_SCH":
                        e.RepositoryItem = rpiIsCustSchedule;
                        rpiIsCustSchedule.ReadOnly = !bEnabled;
                        break;
                    case "IS_DOCUMENTTASK":
                        e.RepositoryItem = rpiIsDocTask;
                        rpiIsDocTask.ReadOnly = !bEnabled;
                        break;
                    case "IGNORE_CHILD_SUMMARY_WEIGHTAGE":
                        e.RepositoryItem = rpiIgnoreSummaryWeightage;
                        rpiIgnoreSummaryWeightage.ReadOnly = !bEnabled;
                        break;
                }
            }
            catch (Exception objException)
            {
                try
                {
                    this.oTools.ErrorLog(objException.ToString(), objException.Message, "CustomRowCellEdit", this.Name, "WorkBreakDown");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Writes oValue into column sDatasetColumn of every row whose FIELD_NAME equals the
        /// trimmed sField, first in table 0 and then in table 2, so both copies of a field stay in
        /// step. Duplicates are all updated, and a table without the field is skipped. Nothing is
        /// returned. An exception, such as an unknown sDatasetColumn or a dataset with fewer than
        /// three tables, stops the update where it occurred and leaves only its message in sErr, so
        /// table 0 may already be changed.
        /// </summary>
        private void SetValue(string sField, string sDatasetColumn, object oValue, ref string sErr)
        {
            DataRow[] drs = null;
            try
            {
                if (oDsFields != null && oDsFields.Tables.Count > 0)
                {
                    if (oDsFields.Tables[0].Rows.Count > 0 && oDsFields.Tables[0].Columns.Contains(UICustomizationDSColumns.FIELD_NAME.ToString()))
                    {
                        drs = oDsFields.Tables[0].Select(UICustomizationDSColumns.FIELD_NAME.ToString() + "='" + sField.ToString().Trim() + "'");
                        if (drs != null && drs.Length != 0)
                        {
                            for (int i = 0; i < drs.Length; i++)
                            {
                                drs[i][sDatasetColumn] = oValue;
                            }
                        }
                    }
                    if (oDsFields.Tables[2].Rows.Count > 0 && oDsFields.Tables[2].Columns.Contains(UICustomizationDSColumns.FIELD_NAME.ToString()))
                    {
                        drs = null;
                        drs = oDsFields.Tables[2].Select(UICustomizationDSColumns.FIELD_NAME.ToString() + "='" + sField.ToString().Trim() + "'");
                        if (drs != null && drs.Length != 0)
                        {
                            for (int i = 0; i < drs.Length; i++)
                            {
                                drs[i][sDatasetColumn] = oValue;
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                sErr = Ex.Message;
            }
        }
        /// <summary>
        /// Returns the sDatasetColumn value of the first row whose FIELD_NAME matches the trimmed
        /// sField, as a string. It returns an empty string when nothing matches or an error occurs,
        /// and the error message goes to sErr. Which table is read depends on bMultiple_Update and
        /// eOperationMode.
        /// </summary>
        private string GetValue(string sField, string sDatasetColumn, ref string sErr)
        {
            DataRow[] drs = null;
            string sValue = string.Empty;
            try
            {
                if (oDsFields != null && oDsFields.Tables.Count > 0)
                {
                    // In multiple-update mode, table 0 is the source. IS_MILESTONE and IS_CUST_SCH
                    // are looked up in table 2 first, but a match in table 0 read afterwards
                    // overrides it, so table 2 counts only when table 0 lacks the field.
                    if (bMultiple_Update)
                    {
                        // These comparisons use sField untrimmed, unlike the filter, so a padded
                        // name skips the table 2 lookup.
                        if (sField == "IS_MILESTONE" || sField == "IS_CUST_SCH")
                        {
                            if (oDsFields.Tables[2].Rows.Count > 0 && oDsFields.Tables[2].Columns.Contains(UICustomizationDSColumns.FIELD_NAME.ToString()))
                            {
                                drs = oDsFields.Tables[2].Select(UICustomizationDSColumns.FIELD_NAME.ToString() + "='" + sField.ToString().Trim() + "'");
                                if (drs.Length != 0)
                                    sValue = drs[0][sDatasetColumn].ToString();
                            }
                        }
                        if (oDsFields.Tables[0].Rows.Count > 0 && oDsFields.Tables[0].Columns.Contains(UICustomizationDSColumns.FIELD_NAME.ToString()))
                        {
                            drs = oDsFields.Tables[0].Select(UICustomizationDSColumns.FIELD_NAME.ToString() + "='" + sField.ToString().Trim() + "'");
                            if (drs.Length != 0)
                                sValue = drs[0][sDatasetColumn].ToString();
                        }
                    }
                    else
                    {
                        // Outside multiple-update mode, only table 2 is read.
                        if (oDsFields.Tables[2].Rows.Count > 0 && oDsFields.Tables[2].Columns.Contains(UICustomizationDSColumns.FIELD_NAME.ToString()))
                        {
                            drs = oDsFields.Tables[2].Select(UICustomizationDSColumns.FIELD_NAME.ToString() + "='" + sField.ToString().Trim() + "'");
                            if (drs.Length != 0)
                                sValue = drs[0][sDatasetColumn].ToString();
                        }
                        // In Update mode, WEIGHTAGE gets a sentinel: when the matching row's VALUE
                        // is empty or DBNull, the result is "-1" whatever column was asked for.
                        // For example, GetValue("WEIGHTAGE", "ENABLED", ...) on a blank weightage
                        // yields "-1". Otherwise the result equals the lookup above.
                        if (eOperationMode == OperationMode.Update)
                        {
                            if (sField == "WEIGHTAGE")
                            {
                                if (oDsFields.Tables[2].Rows.Count > 0 && oDsFields.Tables[2].Columns.Contains(UICustomizationDSColumns.FIELD_NAME.ToString()))
                                {
                                    drs = oDsFields.Tables[2].Select(UICustomizationDSColumns.FIELD_NAME.ToString() + "='" + sField.ToString().Trim() + "'");
                                    if (drs.Length != 0)
                                        if (drs[0]["VALUE"].ToString() == "")
                                            sValue = "-1";
                                        else sValue = drs[0][sDatasetColumn].ToString();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                sErr = Ex.Message;
            }
            return sValue;
        }
        /// <summary>
        /// Rebuilds the radio-style list of views in nbgViewOptions. It adds a Task-Default entry
        /// when table 1 has none and bRestrict is off, then one CheckEdit per named view in table
        /// 1, checks the selected one and sizes the group to fit. Every entry shares the Click
        /// handler ViewOptions_CheckEdit_CheckedChanged. Returns 1, or -1 with the message in sErr,
        /// and updates iSelectedViewID and bIsPersonalizedView as it goes.
        /// </summary>
        private int AddGenealogyViews(ref string sErr)
        {
            int iReturn = -1;
            DevExpress.XtraEditors.CheckEdit chkView;
            int iY = -1;
            string sViewName = string.Empty;
            int iLongNo = 0;
            int iIsPersonalize = -1;
            try
            {
                // x and y are form fields reset on every rebuild, and y is the top of the next
                // entry, starting 3 pixels down.
                x = 3; y = 3;
                if (oDsFields != null && oDsFields.Tables.Count > 0 && oDsFields.Tables[0].Rows.Count > 0)
                {
                    // The current view and its personalization flag come from the first field row.
                    // A non-numeric VIEW_ID makes TryParse store 0, which checks Task-Default
                    // below; an unparsable IS_PERSONALIZE also becomes 0.
                    int.TryParse(oDsFields.Tables[0].Rows[0][UICustomizationDSColumns.VIEW_ID.ToString()].ToString(), out iSelectedViewID);
                    int.TryParse(oDsFields.Tables[0].Rows[0][UICustomizationDSColumns.IS_PERSONALIZE.ToString()].ToString(), out iIsPersonalize);
                }
                // A positive iGenDefaultViewId takes precedence over the view stored with the
                // fields.
                if (iGenDefaultViewId > 0)
                    iSelectedViewID = iGenDefaultViewId;
                // Removing the old entries and resetting the height keeps repeated calls from
                // stacking controls.
                nbgViewOptions.GroupClientHeight = 0;
                this.nbgViewOptions.ControlContainer.Controls.Clear();
                // Table 1 must exist here, or the exception ends the rebuild with -1. The
                // Task-Default entry is added only when table 1 has no view by that name and
                // bRestrict is false. It carries view id "0" and is checked when the selected view
                // id is 0.
                if (oDsFields.Tables[1].Select("VIEW_NAME = 'Task-Default'").Length < 1)
                { 
                    if (!bRestrict)
                    {
                        chkView = new DevExpress.XtraEditors.CheckEdit();
                        chkView.Location = new System.Drawing.Point(3, y);
                        chkView.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
                        chkView.Properties.Appearance.Options.UseBackColor = true;
                        chkView.Properties.Caption = "Task-Default";
                        chkView.Properties.Name = "0";
                        chkView.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
                        chkView.Properties.RadioGroupIndex = 0;
                        chkView.Size = new System.Drawing.Size(164, 19);
                        chkView.Click += new System.EventHandler(ViewOptions_CheckEdit_CheckedChanged);
                        if (iSelectedViewID == 0)
                        {
                            bIsPersonalizedView = false;
                            chkView.Checked = true;
                        }
                        this.nbgViewOptions.ControlContainer.Controls.Add(chkView);
                        x++;
                        y += 22;

                        // x is 4 after the increment, so 45 is added, but the height is then
                        // overwritten. With this as the only control, iY is its top of 3, giving a
                        // GroupClientHeight of 28.
                        if (x > 3)
                            nbgViewOptions.GroupClientHeight = nbgViewOptions.GroupClientHeight + 45;
                        iY = this.nbgViewOptions.ControlContainer.Controls[this.nbgViewOptions.ControlContainer.Controls.Count - 1].Location.Y;
                        if (iY < 50 && this.nbgViewOptions.ControlContainer.Controls.Count >= 2 && !(iPersonalizedViewID == 1))
                            iY = 60;
                        nbgViewOptions.GroupClientHeight = iY + 25;
                    }
                }
                if (oDsFields != null && oDsFields.Tables.Count > 1 && oDsFields.Tables[1].Rows.Count > 0)
                {
                    for (int i = 0; i < oDsFields.Tables[1].Rows.Count; i++)
                    {
                        // Rows with a null or empty VIEW_NAME get no entry.
                        if (oDsFields.Tables[1].Rows[i]["VIEW_NAME"] != DBNull.Value && oDsFields.Tables[1].Rows[i]["VIEW_NAME"].ToString().Length > 0)
                        {
                            chkView = new DevExpress.XtraEditors.CheckEdit();
                            chkView.Location = new System.Drawing.Point(3, y);
                            chkView.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
                            chkView.Properties.Appearance.Options.UseBackColor = true;
                            // Names over 24 characters wrap after 21 characters with a hyphen. If
                            // more than 24 characters remain, the second line takes length-24
                            // characters from position 21 and adds "...", dropping the last three.
                            // For example, a 50-character name shows characters 1-21, then 22-47
                            // and "...", while a 30-character name shows 1-21, then the remaining
                            // 9.
                            if (oDsFields.Tables[1].Rows[i]["VIEW_NAME"].ToString().Length > 24)
                            {
                                sViewName = oDsFields.Tables[1].Rows[i]["VIEW_NAME"].ToString().Substring(0, 21) + "-\r\n";
                                if ((oDsFields.Tables[1].Rows[i]["VIEW_NAME"].ToString().Length - 21 > 24))
                                    sViewName = sViewName + oDsFields.Tables[1].Rows[i]["VIEW_NAME"].ToString().Substring(21, oDsFields.Tables[1].Rows[i]["VIEW_NAME"].ToString().Length - 24) + "...";
                                else
                                    sViewName += oDsFields.Tables[1].Rows[i]["VIEW_NAME"].ToString().Substring(21, oDsFields.Tables[1].Rows[i]["VIEW_NAME"].ToString().Length - 21);
                                // Each wrapped caption adds 5 to the final group height.
                                iLongNo++;
                            }
                            else
                            {
                                sViewName = oDsFields.Tables[1].Rows[i]["VIEW_NAME"].ToString();
                            }
                            chkView.Properties.Caption = sViewName;
                            // Properties.Name holds the view id, with the Task-Default entry using
                            // "0". Name "P" marks a personalized view apart from a shared one with
                            // the same id.
                            chkView.Properties.Name = oDsFields.Tables[1].Rows[i]["VIEW_ID"].ToString();
                            if (oDsFields.Tables[1].Rows[i]["IS_PERSONALIZED"].ToString().Trim() == "1")
                            {
                                chkView.Name = "P";
                            }
                            // A view is checked only when its id matches iSelectedViewID and its
                            // IS_PERSONALIZED equals the IS_PERSONALIZE read from the field rows,
                            // which tells apart a personalized and a shared view with the same id.
                            // An IS_PERSONALIZE other than 0 or 1 checks neither.
                            if (oDsFields.Tables[1].Rows[i][UICustomizationDSColumns.VIEW_ID.ToString()].ToString().Trim() == iSelectedViewID.ToString())
                            {
                                if (iIsPersonalize == 1)
                                    if (oDsFields.Tables[1].Rows[i]["IS_PERSONALIZED"].ToString().Trim() == "1")
                                    {
                                        bIsPersonalizedView = true;
                                        chkView.Checked = true;
                                    }
                                if (iIsPersonalize == 0)
                                    if (oDsFields.Tables[1].Rows[i]["IS_PERSONALIZED"].ToString().Trim() == "0")
                                    {
                                        bIsPersonalizedView = false;
                                        chkView.Checked = true;
                                    }
                            }
                            else
                            {
                                chkView.Checked = false;
                            }
                            chkView.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
                            chkView.Properties.RadioGroupIndex = 0;
                            chkView.Size = new System.Drawing.Size(164, 19);
                            chkView.Click += new System.EventHandler(ViewOptions_CheckEdit_CheckedChanged);
                            this.nbgViewOptions.ControlContainer.Controls.Add(chkView);
                            // A wrapped caption is always longer than 24 characters (21, plus 3
                            // for the hyphen and line break, plus at least 4 more), so wrapped
                            // entries get 35 pixels of spacing and all others 25.
                            if (sViewName.Length > 24)
                                y += 35;
                            else
                                y += 25;
                            // x is 3 or 4 here, so 18 is added. Like the 45 above, this running
                            // total is replaced at the end of the iteration.
                            if (x >= 3)
                                nbgViewOptions.GroupClientHeight = nbgViewOptions.GroupClientHeight + 18;
                            // The entry for iViewID is also checked unless iViewType is 5. Since
                            // all entries share RadioGroupIndex 0, this can override the choice
                            // made above.
                            if (oDsFields.Tables[1].Rows[i]["VIEW_ID"].ToString().Equals(iViewID.ToString()))
                                if (iViewType != 5)
                                    chkView.Checked = true;
                            iY = this.nbgViewOptions.ControlContainer.Controls[this.nbgViewOptions.ControlContainer.Controls.Count - 1].Location.Y;
                            if (iY < 50 && this.nbgViewOptions.ControlContainer.Controls.Count > 2 && !(iPersonalizedViewID == 1))
                                iY = 60;
                            // The height follows the last entry: its top, plus 5 per wrapped name,
                            // plus 25. For example, Task-Default at 3 and two short views at 25
                            // and 50 give 50 + 0 + 25 = 75; without Task-Default, three short
                            // views at 3, 28 and 53 give 78.
                            nbgViewOptions.GroupClientHeight = iY + (iLongNo * 5) + 25;
                        }
                    }
                }
                iReturn = 1;
            }
            catch (Exception Ex)
            {
                // Entries added before the failure remain in the container.
                iReturn = -1;
                sErr = Ex.Message;
            }
            return iReturn;
        }
    }
}
