/*
 * Saves the task being edited on this form through the task gateway in a single ManageTask call.
 * The method first copies every editable field from the form's customization values, grid and
 * check boxes into row 0 of a copy of the schedule grid's table. It then fetches the empty input
 * schema for task creation and maps that row column by column into INPUT_TASK_DETAILS. It adds
 * change rows for resources, access users, related items, rules, custom properties and predecessor
 * links, and submits only when one of the tracked input tables has rows. On Success, or on
 * Warning, an Apply request marks the form's own change-tracking rows as saved, reloads the rule
 * details and empties the pending clear-dates list. All failures end in one catch that shows a
 * message box, and the finally block restores the cursor and clears the status message.
 */
#region ".NET Namespaces"
using System;
using System.Windows.Forms;
using System.Data;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using System.Drawing.Printing;
using System.Web;
using System.Web.Services;

using System.Web.Services.Protocols;


#endregion

#region "Miscelleneous Namespaces"
using DevExpress.XtraEditors;
using System.Globalization;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using WBizLogics;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using Microsoft.Win32;
#endregion

namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        #region ============== Event Handlers ==============

        /// <summary>
        /// eOperationRequested only matters after the gateway returns Success or Warning. Apply
        /// resets the form's change-tracking tables and switches eOperationMode to Update, while
        /// other requests leave them as they are. The outcome is reported through the
        /// iUpdateSucceeded field rather than a return value. It is 0 at the start, -1 when
        /// ManageTask returns neither Success nor Warning, and 1 only when an Apply request reaches
        /// the end. An exception thrown anywhere else leaves it at 0.
        /// </summary>
        private void UpdateTask(frmTaskDetails.OperationRequested eOperationRequested)
        {
            // Return Values
            int iReturn = -1;
            int iRetValue = -1;
            string sErrdescription = string.Empty;
            string[] sArgs = new string[1];
            string[] sArgsResult = null;
            decimal dBudgetedCost = 0;
            decimal decContribution = 0;
            decimal decPercentageCompletion = 0;
            DataRow[] drResources = null;
            DataRow[] drRelatedItems = null;
            DataTable dtSchedule = null;
            DataTable dtTaskAccess = null;
            DataSet dsInput = new DataSet();
            DataTable dtResources = null;
            DataRow drNewRow = null;
            string sActualStartDate = "";
            try
            {
                // The status text set here stays on screen for the whole save. The finally block
                // clears it with the argument-less oTools.Msg(), so it is removed on every exit
                // path, including the early return.
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16944"));
                // The wait cursor is set before any gateway call and is put back to Default in the
                // finally block, so an exception cannot leave it showing.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                CustomProperties.Custom oCPDocs = new CustomProperties.Custom(ref oTools);
                // iUpdateSucceeded is reset before any work so that a caller reading it afterwards
                // never sees a value left over from an earlier call.
                iUpdateSucceeded = 0;
                // When iTask_ID is zero or negative nothing is built or sent. Control goes
                // straight to the finally block, iUpdateSucceeded stays 0 and BTaskOkApply is not
                // touched.
                if (iTask_ID > 0)
                {
                    // A document task must carry a document genealogy key. When IS_DOCUMENTTASK
                    // reads "1" and the DOC_GENEALOGY_STRING key is null or empty, the details tab
                    // is selected first so the user lands on the missing field. The method then
                    // throws, and the catch at the end shows the message text.
                    if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1" && (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) == null || GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() == ""))
                    {
                        xtcTaskProperties.SelectedTabPage = xtpTaskDetails;
                        throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16945"), 2100254, true));

                    }

                    #region "10 DEC 2008 Code To Remove Current Edit Cell In XtraGrids"

                    // PostEditor pushes the value of the schedule grid cell that is still being
                    // edited into its data source. Without it, the ToTable copy taken next would
                    // miss a value the user typed but had not yet left.
                    gvScheduleGen.PostEditor();

                    #endregion

                    // Only row 0 of this copied table is ever read or written below. The copy is
                    // the single carrier of the task's fields from the form to the mapping loop.
                    dtSchedule = ((DataView)gcSchedule.DataSource).ToTable().Copy();
                    dtTaskAccess = oDtNucleusTasks_OnLoad;
                    string sDateTime = string.Empty;
                    // If the task table loaded with the form is null or empty, the method returns
                    // without saving. The finally block still restores the cursor and the status
                    // text.
                    if (dtTaskAccess == null || dtTaskAccess.Rows.Count == 0) return;


                    // GetDate fills sDateTime with the date string later written to
                    // LAST_EDITED_ON. Any return other than 1 aborts the save, with
                    // sErrdescription as the message.
                    iReturn = oWBSFunctions.GetDate(ref sDateTime, ref sErrdescription);
                    if (iReturn != 1)
                        throw (new Exception(sErrdescription));


                    string sInputCreate = string.Empty;
                    DataSet dsOutput;
                    string sScheduleType = string.Empty;
                    // GetValue(name, column, ref error) reads either the VALUE column, which holds
                    // the text shown to the user, or the KEY_FIELD column, which holds the stored
                    // code, for a named customization field. Most fields below use VALUE and the
                    // lookups use KEY_FIELD. When the schedule copy is empty, this whole block is
                    // skipped and no details row is built later.
                    if (dtSchedule != null && dtSchedule.Rows.Count > 0)
                    {

                        dtSchedule.Rows[0]["TASK_NAME"] = GetValue("TASK_NAME", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim();
                        dtSchedule.Rows[0]["TASK_CODE"] = GetValue("TASK_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim();

                        // The parent id is overwritten only when bUpdateParentId has been set.
                        // Otherwise the PARENT_ID loaded into the grid is kept as it is.
                        if (bUpdateParentId)
                        {
                            dtSchedule.Rows[0]["PARENT_ID"] = iParent_ID;
                        }

                        // Summary tasks (iSummaryTask == 1) send DBNull for percent complete, and
                        // every other task parses the field's text. A plain "0" is swapped for
                        // "0.00" before parsing, and both give 0. Text that does not parse also
                        // leaves decPercentageCompletion at 0 because TryParse fails, so for
                        // example "45.5" is stored as 45.5 and "abc" as 0.
                        if (iSummaryTask != 1)
                        {
                            decimal.TryParse((GetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), ref sErrdescription) == "0" ? "0.00" : GetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), ref sErrdescription)), out decPercentageCompletion);

                            dtSchedule.Rows[0]["PERCENT_COMPLETED"] = decPercentageCompletion;
                        }
                        else
                        {
                            dtSchedule.Rows[0]["PERCENT_COMPLETED"] = DBNull.Value;
                        }

                        // GENO_KEY comes from the key side of the task genealogy field and must be
                        // an integer string. Empty or non-numeric text makes Convert.ToInt32
                        // throw, which ends the save in the catch block.
                        dtSchedule.Rows[0]["GENO_KEY"] = Convert.ToInt32(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString());
                        dtSchedule.Rows[0]["GENEALOGY_STRING"] = GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                        //Assigning value in the workflow worccordingly
                        if (sDocWF != "DOC" && txtWF.Tag != null && txtWF.Tag.ToString().Length > 0)
                        {
                            // This branch runs when sDocWF is not "DOC" and the workflow text
                            // box's Tag is non-empty. The Tag is stored as the team id and the
                            // box's text as the team name.
                            dtSchedule.Rows[0]["WF_TEAM_ID"] = txtWF.Tag;
                            dtSchedule.Rows[0]["WF_TEAM_NAME"] = txtWF.Text.ToString();
                        }
                        else
                            if (sDocWF == "DOC")
                            {
                                // For "DOC" both workflow columns are set to DBNull. The mapping
                                // loop later passes DBNull through unchanged, so no team is sent.
                                dtSchedule.Rows[0]["WF_TEAM_ID"] = DBNull.Value;
                                dtSchedule.Rows[0]["WF_TEAM_NAME"] = DBNull.Value;
                            }
                            else
                            {
                                // -1 marks "no workflow team". When the row is mapped into the
                                // details row, a WF_TEAM_ID of -1 is sent as an empty string.
                                dtSchedule.Rows[0]["WF_TEAM_ID"] = -1;
                                dtSchedule.Rows[0]["WF_TEAM_NAME"] = string.Empty;
                            }
                        // STATUS is stored from the key side of the status field and must be an
                        // integer string.
                        dtSchedule.Rows[0]["STATUS"] = Convert.ToInt32(GetValue("STATUS", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr));
                        string sValue = GetValue("PRIORITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        // The priority text is turned into a code: Low is 0, Medium is 1 and High
                        // is 2. Any other text leaves the PRIORITY value loaded in the grid
                        // untouched.
                        if (sValue == "Medium")
                            dtSchedule.Rows[0]["PRIORITY"] = 1;
                        else
                            if (sValue == "Low")
                                dtSchedule.Rows[0]["PRIORITY"] = 0;
                            else
                                if (sValue == "High")
                                    dtSchedule.Rows[0]["PRIORITY"] = 2;
                        // IS_MILESTONE and IS_CUST_SCH are written as the raw text of their
                        // fields. The column type of the schedule table decides how that text is
                        // converted.
                        dtSchedule.Rows[0]["IS_MILESTONE"] = GetValue("IS_MILESTONE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        dtSchedule.Rows[0]["IS_CUST_SCH"] = GetValue("IS_CUST_SCH", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        // Contribution is written only for non-summary tasks (iSummaryTask == 0),
                        // with empty or null text treated as 0. For example, "12.5" becomes 12.5.
                        // For summary tasks the value loaded into the grid is kept.
                        if (iSummaryTask == 0)
                            dtSchedule.Rows[0]["CONTRIBUTION_TO_PROJECT"] = (((GetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr)) != null) && (GetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) != "") ? Convert.ToDecimal(GetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr)) : 0);

                        // When iChkBudDurAsCustWeight is 1, the custom weightage simply mirrors
                        // CONTRIBUTION_TO_PROJECT, including a summary task's loaded value.
                        // Otherwise it is taken from its own field below.
                        if (iChkBudDurAsCustWeight == 1)
                            dtSchedule.Rows[0]["CUST_WEIGHTAGE"] = dtSchedule.Rows[0]["CONTRIBUTION_TO_PROJECT"];
                        else
                        {
                            // A non-empty weightage is parsed, formatted with "#,##0.000" and
                            // parsed again, which rounds it to three decimals. For example,
                            // "2.34567" becomes "2.346" and then 2.346. Both the formatting and
                            // the second parse use the current culture, so the group separator it
                            // adds is read back correctly.
                            if (GetValue("CUST_WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr)?.Length > 0)
                            {
                                dtSchedule.Rows[0]["CUST_WEIGHTAGE"] = Convert.ToDecimal(Convert.ToDecimal(GetValue("CUST_WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr)?.Trim()).ToString("#,##0.000"));
                            }
                            else
                            {
                                // This branch is reached only when the text is null or empty.
                                // TryParse then fails, amount stays 0, and "0.000" is stored.
                                double amount = 0; double.TryParse(GetValue("CUST_WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr), out amount);
                                dtSchedule.Rows[0]["CUST_WEIGHTAGE"] = amount.ToString("#,##0.000");
                            }
                        }
                        // The CONTRIBUTION_TOWARDS text is mapped to a code: "Planned and Actual"
                        // is 0, "Planned" is 1 and "Actual" is 2. Other text keeps the loaded
                        // value.
                        sValue = GetValue("CONTRIBUTION_TOWARDS", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        if (sValue == "Planned and Actual")
                            dtSchedule.Rows[0]["CONTRIBUTION_TOWARDS"] = 0;
                        else
                            if (sValue == "Planned")
                                dtSchedule.Rows[0]["CONTRIBUTION_TOWARDS"] = 1;
                            else
                                if (sValue == "Actual")
                                    dtSchedule.Rows[0]["CONTRIBUTION_TOWARDS"] = 2;
                        // Each numeric field from here to BUDGETED_DURATION follows one rule.
                        // Non-empty text is written as a string, which the column converts to its
                        // own type, and empty text becomes 0. Text the column cannot convert
                        // raises an exception that ends the save in the catch block.
                        if (GetValue("WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                            dtSchedule.Rows[0]["WEIGHTAGE"] = GetValue("WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        else
                            dtSchedule.Rows[0]["WEIGHTAGE"] = 0;
                        if (GetValue("BUDGETED_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                            dtSchedule.Rows[0]["BUDGETED_QUANTITY"] = GetValue("BUDGETED_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        else
                            dtSchedule.Rows[0]["BUDGETED_QUANTITY"] = 0;
                        if (GetValue("CONVERSION_FACTOR", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                            dtSchedule.Rows[0]["CONVERSION_FACTOR"] = GetValue("CONVERSION_FACTOR", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        else
                            dtSchedule.Rows[0]["CONVERSION_FACTOR"] = 0;
                        if (GetValue("AS_BUILT_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                            dtSchedule.Rows[0]["AS_BUILT_QUANTITY"] = GetValue("AS_BUILT_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        else
                            dtSchedule.Rows[0]["AS_BUILT_QUANTITY"] = 0;
                        // The UOM column receives the unit code from the key side, not the
                        // displayed name. If a name is shown but has no key, the column is set to
                        // DBNull. If no name is shown, it is set to an empty string.
                        if (GetValue("TASK_UOM", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                        {
                            string uomCode = GetValue("TASK_UOM", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr);
                            if (uomCode.Length > 0)
                                dtSchedule.Rows[0]["UOM"] = uomCode; /* Converting UOM Name into Code*/
                            else
                                dtSchedule.Rows[0]["UOM"] = DBNull.Value;
                        }
                        else
                            dtSchedule.Rows[0]["UOM"] = "";
                        // The progress type text is mapped to a code: Date is 0, Percentage is 1,
                        // Quantity is 2 and Hybrid is 3. Any other text keeps the loaded code.
                        sValue = GetValue("PROGRESS_VALUE_TYPE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        if (sValue == "Date")
                            dtSchedule.Rows[0]["PROGRESS_VALUE_TYPE"] = 0;
                        else
                            if (sValue == "Percentage")
                                dtSchedule.Rows[0]["PROGRESS_VALUE_TYPE"] = 1;
                            else
                                if (sValue == "Quantity")
                                    dtSchedule.Rows[0]["PROGRESS_VALUE_TYPE"] = 2;
                                else
                                    if (sValue == "Hybrid")
                                        dtSchedule.Rows[0]["PROGRESS_VALUE_TYPE"] = 3;
                        // Actual, forecast and budgeted cost, duration and quantity use the same
                        // rule as above: the text when present, otherwise 0.
                        if (GetValue("ACTUAL_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                            dtSchedule.Rows[0]["ACTUAL_COST"] = GetValue("ACTUAL_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        else
                            dtSchedule.Rows[0]["ACTUAL_COST"] = 0;
                        if (GetValue("ACTUAL_DURATION", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                            dtSchedule.Rows[0]["ACTUAL_DURATION"] = GetValue("ACTUAL_DURATION", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        else
                            dtSchedule.Rows[0]["ACTUAL_DURATION"] = 0;
                        if (GetValue("ACTUAL_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                            dtSchedule.Rows[0]["ACTUAL_QUANTITY"] = GetValue("ACTUAL_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        else
                            dtSchedule.Rows[0]["ACTUAL_QUANTITY"] = 0;
                        if (GetValue("FORECAST_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                            dtSchedule.Rows[0]["FORECAST_COST"] = GetValue("FORECAST_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        else
                            dtSchedule.Rows[0]["FORECAST_COST"] = 0;
                        if (GetValue("FORECAST_DURATION", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                            dtSchedule.Rows[0]["FORECAST_DURATION"] = GetValue("FORECAST_DURATION", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        else
                            dtSchedule.Rows[0]["FORECAST_DURATION"] = 0;
                        if (GetValue("FORECAST_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                            dtSchedule.Rows[0]["FORECAST_QUANTITY"] = GetValue("FORECAST_QUANTITY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        else
                            dtSchedule.Rows[0]["FORECAST_QUANTITY"] = 0;
                        if (GetValue("BUDGETED_DURATION", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0)
                            dtSchedule.Rows[0]["BUDGETED_DURATION"] = GetValue("BUDGETED_DURATION", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        else
                            dtSchedule.Rows[0]["BUDGETED_DURATION"] = 0;

                        // Budgeted cost is cleared rather than sent from the form. After a
                        // successful submit, the figure is read back from INPUT_MAIN and shown in
                        // the BUDGETED_COST field.
                        dtSchedule.Rows[0]["BUDGETED_COST"] = DBNull.Value;
                        dtSchedule.Rows[0]["REMARKS"] = txtRemarks.Text.Trim();
                        int iCode = -1;
                        // The document origin key is accepted only when it is 0, 1, 2 or 3. Any
                        // other integer, or an empty key, gives -1, and non-numeric text throws.
                        // DOC_ORGIN_CODE ends up holding iCode in both branches below, and a -1 is
                        // later sent as an empty string.
                        if (GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != "")
                            switch (Convert.ToInt32(GetValue("DOC_ORG_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()))
                            {
                                case 0: iCode = 0; break;
                                case 1: iCode = 1; break;
                                case 2: iCode = 2; break;
                                case 3: iCode = 3; break;
                                default: iCode = -1; break;
                            }
                        else
                            iCode = -1;
                        if (iCode != -1)
                            dtSchedule.Rows[0]["DOC_ORGIN_CODE"] = iCode;
                        else
                            dtSchedule.Rows[0]["DOC_ORGIN_CODE"] = -1;
                        // ORGIN_NAME_CODE holds the origin key, or an empty string when there is
                        // no key.
                        dtSchedule.Rows[0]["ORGIN_NAME_CODE"] = (GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != "") ? GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) : string.Empty;
                        // ORIGIN_NAME is built as code followed by the name in parentheses. For
                        // example, key "A1" with name "Site" gives "A1(Site)". If either the key
                        // or the displayed name is missing, the column is DBNull.
                        if ((GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("ORIGIN_NAME", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != "") && GetValue("ORIGIN_NAME", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) != string.Empty)
                            dtSchedule.Rows[0]["ORIGIN_NAME"] = dtSchedule.Rows[0]["ORGIN_NAME_CODE"].ToString() + "(" + GetValue("ORIGIN_NAME", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString() + ")";
                        else
                            dtSchedule.Rows[0]["ORIGIN_NAME"] = DBNull.Value;
                        dtSchedule.Rows[0]["DOC_ORG_DESC"] = GetValue("DOC_ORG_DESC", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        // APR_REQ_CODE is the key of the approval field, or DBNull when there is
                        // none. The check a few lines below then turns that DBNull into an empty
                        // string.
                        dtSchedule.Rows[0]["APR_REQ_CODE"] = (GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != "") ? (object)GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) : DBNull.Value;
                        dtSchedule.Rows[0]["APR_REQ_DESC"] = GetValue("APR_REQ_DESC", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        // DBNull.Value.ToString() is the empty string. A blank client or vendor
                        // document number is therefore stored as "" rather than as DBNull.
                        dtSchedule.Rows[0]["CLIENT_DOC_NO"] = GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString() != "" ? GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) : DBNull.Value.ToString();
                        dtSchedule.Rows[0]["VENDOR_DOC_NO"] = GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString() != "" ? GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) : DBNull.Value.ToString();

                        dtSchedule.Rows[0]["SHEET_NO"] = GetValue("SHEET_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                        // The approval columns are made non-null here so the mapping loop sends ""
                        // for them instead of DBNull.
                        if (dtSchedule.Rows[0]["APR_REQ_CODE"] == DBNull.Value)
                        {
                            dtSchedule.Rows[0]["APR_REQ_CODE"] = string.Empty;
                        }

                        if (dtSchedule.Rows[0]["APR_REQ_DESC"] == DBNull.Value)
                        {
                            dtSchedule.Rows[0]["APR_REQ_DESC"] = string.Empty;
                        }


                        // The document-task flag is stored as 1 or 0 from the field's trimmed
                        // text. DOC_NO is written the same way in both branches, with a blank
                        // number stored as "".
                        if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1")
                        {
                            dtSchedule.Rows[0]["IS_DOCUMENTTASK"] = 1;
                            dtSchedule.Rows[0]["DOC_NO"] = GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString() != "" ? GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) : DBNull.Value.ToString();
                        }
                        else
                        {
                            dtSchedule.Rows[0]["IS_DOCUMENTTASK"] = 0;
                            dtSchedule.Rows[0]["DOC_NO"] = GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString() != "" ? GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) : DBNull.Value.ToString();
                        }

                        // DOC_GENO_KEY holds the document genealogy key, or DBNull when there is
                        // none. During mapping, a value of 0 or -1 is sent as an empty string.
                        dtSchedule.Rows[0]["DOC_GENO_KEY"] = (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != "") ? (object)GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) : DBNull.Value;
                        dtSchedule.Rows[0]["DOC_GENEALOGY_STRING"] = GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString();

                        // The part genealogy is recorded only when its displayed text is non-blank
                        // after trimming. Otherwise both the key and the text are cleared to
                        // DBNull.
                        if (GetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                        {
                            dtSchedule.Rows[0]["PART_GENO_KEY"] = (GetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != "") ? (object)GetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) : DBNull.Value;
                            dtSchedule.Rows[0]["PART_GENEALOGY_STRING"] = GetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString();
                        }
                        else
                        {
                            dtSchedule.Rows[0]["PART_GENO_KEY"] = DBNull.Value;
                            dtSchedule.Rows[0]["PART_GENEALOGY_STRING"] = DBNull.Value;
                        }

                        // DOC_CREATED_ON is taken from the details loaded for the task, when that
                        // table has the column and a non-null value. Otherwise the grid's value
                        // stays in the row.
                        if (oDsScheduledDetails != null && oDsScheduledDetails.Tables.Count > 0 && oDsScheduledDetails.Tables[0].Rows.Count > 0)
                        {
                            if (oDsScheduledDetails.Tables[0].Columns.Contains("DOC_CREATED_ON") && oDsScheduledDetails.Tables[0].Rows[0]["DOC_CREATED_ON"] != DBNull.Value)
                            {
                                dtSchedule.Rows[0]["DOC_CREATED_ON"] = Convert.ToDateTime(oDsScheduledDetails.Tables[0].Rows[0]["DOC_CREATED_ON"]);
                            }
                        }

                        // CHECKLIST_ID and CHECK_LIST_DESC each become DBNull when their side of
                        // the checklist field is null or empty.
                        dtSchedule.Rows[0]["CHECKLIST_ID"] = (GetValue("CHECK_LIST_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("CHECK_LIST_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() != "") ? (object)GetValue("CHECK_LIST_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) : DBNull.Value;
                        dtSchedule.Rows[0]["CHECK_LIST_DESC"] = (GetValue("CHECK_LIST_DESC", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) != null && GetValue("CHECK_LIST_DESC", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) != "") ? (object)GetValue("CHECK_LIST_DESC", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) : DBNull.Value;


                        // CONSTRAINT_FINISH is restored from the loaded details under the same
                        // conditions as DOC_CREATED_ON above.
                        if (oDsScheduledDetails != null && oDsScheduledDetails.Tables.Count > 0 && oDsScheduledDetails.Tables[0].Rows.Count > 0)
                        {
                            if (oDsScheduledDetails.Tables[0].Columns.Contains("CONSTRAINT_FINISH") && oDsScheduledDetails.Tables[0].Rows[0]["CONSTRAINT_FINISH"] != DBNull.Value)
                                dtSchedule.Rows[0]["CONSTRAINT_FINISH"] = Convert.ToDateTime(oDsScheduledDetails.Tables[0].Rows[0]["CONSTRAINT_FINISH"]);

                        }

                        // The edit stamp uses the login name from oTools and the date string that
                        // GetDate returned at the start.
                        dtSchedule.Rows[0]["LAST_EDITED_BY"] = oTools.LoginName;
                        dtSchedule.Rows[0]["LAST_EDITED_ON"] = sDateTime;
                        // When a group key is set, the system, part, quantity and description
                        // columns are all filled. SYS_PART_GENEALOGY_STRING is taken from the part
                        // genealogy field. Without a key, only SYSTEM_ID is changed, to -1, which
                        // is later sent as an empty string, and the other system columns keep
                        // their loaded values.
                        if (GetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).Trim() != null && GetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).Trim().ToString().Length > 0)
                        {
                            dtSchedule.Rows[0]["SYSTEM_ID"] = GetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).Trim().ToString();
                            dtSchedule.Rows[0]["SYSTEM_CODE"] = GetValue("GROUP_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim();
                            dtSchedule.Rows[0]["PART_NO"] = ((GetValue("PART_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() != null && GetValue("PART_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() != "") ? (object)GetValue("PART_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() : DBNull.Value);
                            dtSchedule.Rows[0]["QTY"] = ((GetValue("QTY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() != null && GetValue("QTY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() != "") ? (object)GetValue("QTY", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() : DBNull.Value);
                            dtSchedule.Rows[0]["SI_NO"] = GetValue("SI_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                            dtSchedule.Rows[0]["PART_DESCR"] = GetValue("PART_DESCR", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                            dtSchedule.Rows[0]["GROUP_DESC"] = GetValue("GROUP_DESC", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                            dtSchedule.Rows[0]["SYS_PART_GENEALOGY_STRING"] = GetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                        }
                        else
                        {
                            dtSchedule.Rows[0]["SYSTEM_ID"] = -1;
                        }
                        // The area key, code and description are copied when the key is non-empty.
                        // Otherwise AREACODE_ID becomes -1, which is sent as an empty string.
                        if ((GetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0))
                        {
                            dtSchedule.Rows[0]["AREACODE_ID"] = GetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString();
                            dtSchedule.Rows[0]["AREA_CODE"] = GetValue("AREA_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString();
                            dtSchedule.Rows[0]["AREA_DESCRIPTION"] = GetValue("AREA_DESCRIPTION", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString();
                        }
                        else
                        {
                            dtSchedule.Rows[0]["AREACODE_ID"] = -1;
                        }

                        // Only the exact trimmed text "1" sets the flag. Anything else, including
                        // empty text, stores 0.
                        if (GetValue("IGNORE_CHILD_SUMMARY_WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1")
                        {
                            dtSchedule.Rows[0]["IGNORE_CHILD_SUMMARY_WEIGHTAGE"] = 1;
                        }
                        else
                        {
                            dtSchedule.Rows[0]["IGNORE_CHILD_SUMMARY_WEIGHTAGE"] = 0;
                        }

                        // The two check boxes are stored as 1 or 0 in PLANNING_MODE and
                        // EDIT_ACTUAL.
                        if (chkEditSchedulesDates.Checked)
                        {
                            dtSchedule.Rows[0]["PLANNING_MODE"] = 1;
                        }
                        else
                        {
                            dtSchedule.Rows[0]["PLANNING_MODE"] = 0;
                        }

                        if (chkEditActualDates.Checked)
                        {
                            dtSchedule.Rows[0]["EDIT_ACTUAL"] = 1;
                        }
                        else
                        {
                            dtSchedule.Rows[0]["EDIT_ACTUAL"] = 0;
                        }


                        dtSchedule.Rows[0]["WBS_CODE"] = GetValue("WBS_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);

                        // AcceptChanges marks the edited row Unchanged but keeps its values.
                        // Mapping below reads only the current values.
                        dtSchedule.AcceptChanges();
                    }

                    // GetSchema_Task fills dsOutput with the empty input tables for the create
                    // operation and puts error text into sInputCreate on failure. The same
                    // operation value is passed to ManageTask when the filled dataset is
                    // submitted.
                    sInputCreate = string.Empty;
                    dsOutput = new DataSet();
                    if (oNucleus_Task == null)
                        oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                    if (oNucleus_Task.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.ManageTask_Create, ref dsOutput, ref sInputCreate) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        throw new Exception(sInputCreate);
                    }
                    // Actual start and finish are added as DateTime columns when the schema lacks
                    // them. This lets the mapping loop copy actual dates, and lets clear-date code
                    // 4 target ACT_START_DATE.
                    if (!dsOutput.Tables["INPUT_TASK_DETAILS"].Columns.Contains("ACT_START_DATE"))
                        dsOutput.Tables["INPUT_TASK_DETAILS"].Columns.Add("ACT_START_DATE", typeof(DateTime));

                    if (!dsOutput.Tables["INPUT_TASK_DETAILS"].Columns.Contains("ACT_FINISH_DATE"))
                        dsOutput.Tables["INPUT_TASK_DETAILS"].Columns.Add("ACT_FINISH_DATE", typeof(DateTime));

                    dsOutput.AcceptChanges();
                    if (dtSchedule != null && dtSchedule.Rows.Count > 0)
                    {
                        // Every input row built in this method carries PROCESS_ID 1.
                        drNewRow = dsOutput.Tables["INPUT_TASK_DETAILS"].NewRow();
                        drNewRow["PROCESS_ID"] = 1;
                        string Key = string.Empty;
                        // The loop is driven by the schema's columns, so only columns the gateway
                        // expects are sent. Schedule columns the schema lacks are dropped, and
                        // schema columns the schedule lacks stay empty unless handled by the
                        // CUST_WEIGHTAGE, WBS_CODE and PARENT_WBS_CODE branches.
                        for (int iCols = 0; iCols < dsOutput.Tables["INPUT_TASK_DETAILS"].Columns.Count; iCols++)
                        {
                            Key = dsOutput.Tables["INPUT_TASK_DETAILS"].Columns[iCols].ColumnName.ToString();
                            if (Key.Length > 0)
                            {
                                if (dtSchedule.Columns.Contains(Key))
                                {
                                    // DateTime values are written as text in the fixed pattern
                                    // "yyyy/MM/dd HH:mm:ss" with en-US formatting. The text
                                    // therefore does not depend on the user's regional settings.
                                    if (dtSchedule.Columns[Key].DataType == Type.GetType("System.DateTime"))
                                    {
                                        if (dtSchedule.Rows[0][Key] != DBNull.Value)
                                        {
                                            drNewRow[Key == "CUST_WEIGHTAGE" ? "CUST_WEIGHTAGE" : Key] = Convert.ToDateTime(dtSchedule.Rows[0][Key]).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.CreateSpecificCulture("en-US"));
                                        }
                                        else
                                        {
                                            drNewRow[Key] = DBNull.Value;
                                        }
                                    }
                                    else
                                    {
                                        // INT_STATUS_CODE and REV_REQ_INTERNAL are skipped, so
                                        // they remain unset in the outgoing row.
                                        if (Key == "INT_STATUS_CODE" || Key == "REV_REQ_INTERNAL")
                                            continue;
                                        else
                                            if (dtSchedule.Rows[0][Key] == DBNull.Value)
                                            drNewRow[Key] = DBNull.Value;
                                        else
                                            if (Key == "WEIGHTAGE")
                                        {
                                            try
                                            {
                                                // A weightage of -1 is sent as an empty string and
                                                // any other value as its text. An exception in this
                                                // step is swallowed and leaves the column unset.
                                                if (dtSchedule.Rows[0]["WEIGHTAGE"].ToString() == "-1")
                                                    drNewRow[Key] = string.Empty;
                                                else
                                                    drNewRow[Key] = dtSchedule.Rows[0]["WEIGHTAGE"].ToString();
                                            }
                                            catch (Exception){}
                                        }
                                        else
                                            if (Key == "WF_TEAM_ID")
                                        {
                                            // For WF_TEAM_ID, SYSTEM_ID and AREACODE_ID, -1 means
                                            // "none" and is sent as an empty string. Text that is
                                            // not an integer makes Convert.ToInt32 throw, which
                                            // ends the save.
                                            if (Convert.ToInt32(dtSchedule.Rows[0][Key].ToString()) == -1)
                                            {
                                                drNewRow[Key] = string.Empty;
                                            }
                                            else
                                                drNewRow[Key] = dtSchedule.Rows[0][Key].ToString();
                                        }
                                        else
                                            if (Key == "SYSTEM_ID")
                                        {
                                            if (Convert.ToInt32(dtSchedule.Rows[0][Key].ToString()) == -1)
                                            {
                                                drNewRow[Key] = string.Empty;
                                            }
                                            else
                                                drNewRow[Key] = dtSchedule.Rows[0][Key].ToString();
                                        }
                                        else
                                            if (Key == "AREACODE_ID")
                                        {
                                            if (Convert.ToInt32(dtSchedule.Rows[0][Key].ToString()) == -1)
                                            {
                                                drNewRow[Key] = string.Empty;
                                            }
                                            else
                                                drNewRow[Key] = dtSchedule.Rows[0][Key].ToString();
                                        }
                                        else
                                            if (Key == "DOC_GENO_KEY")
                                        {
                                            // For the document genealogy key, both 0 and -1 are
                                            // sent as an empty string. For example, a key of 57 is
                                            // sent as "57".
                                            if (Convert.ToInt32(dtSchedule.Rows[0][Key].ToString()) == -1 || Convert.ToInt32(dtSchedule.Rows[0][Key].ToString()) == 0)
                                            {
                                                drNewRow[Key] = string.Empty;
                                            }
                                            else
                                            {
                                                drNewRow[Key] = dtSchedule.Rows[0][Key].ToString();
                                            }
                                        }
                                        else
                                                if (Key == "DOC_ORGIN_CODE")
                                        {
                                            // A document origin code of -1 is sent as an empty
                                            // string. The accepted codes 0 to 3 are sent as "0" to
                                            // "3".
                                            if (Convert.ToInt32(dtSchedule.Rows[0][Key].ToString()) == -1)
                                            {
                                                drNewRow[Key] = string.Empty;
                                            }
                                            else
                                            {
                                                drNewRow[Key] = dtSchedule.Rows[0][Key].ToString();
                                            }
                                        }
                                        else
                                            drNewRow[Key == "CUST_WEIGHTAGE" ? "CUST_WEIGHTAGE" : Key] = dtSchedule.Rows[0][Key].ToString();
                                    }
                                }
                                else
                                    if (Key == "CUST_WEIGHTAGE")
                                {
                                    if (dtSchedule.Rows[0]["CUST_WEIGHTAGE"] == DBNull.Value)
                                        drNewRow[Key] = DBNull.Value;
                                    else
                                        drNewRow[Key] = dtSchedule.Rows[0]["CUST_WEIGHTAGE"].ToString();
                                }
                                else
                                    if (Key == "WBS_CODE")
                                {
                                    if (dtSchedule.Rows[0]["WBS_CODE"] == DBNull.Value)
                                        drNewRow[Key] = DBNull.Value;
                                    else
                                        drNewRow[Key] = dtSchedule.Rows[0]["WBS_CODE"].ToString();
                                }
                                else
                                        if (Key == "PARENT_WBS_CODE")
                                {
                                    if (dtSchedule.Rows[0]["PARENT_WBS_CODE"] == DBNull.Value)
                                        drNewRow[Key] = DBNull.Value;
                                    else
                                        drNewRow[Key] = dtSchedule.Rows[0]["PARENT_WBS_CODE"].ToString();
                                }
                            }
                        }
                        dsOutput.Tables["INPUT_TASK_DETAILS"].Rows.Add(drNewRow);
                        dsOutput.AcceptChanges();

                        // oListClearDates holds codes for the dates the user cleared. Each code 0
                        // to 8 blanks one date column in the details row after the copy loop,
                        // overriding whatever the loop wrote. Unknown codes are ignored, so a list
                        // of {2, 3} blanks PLAN_START_DATE and PLAN_FINISH_DATE. The list is
                        // emptied only after an Apply that succeeds or warns.
                        for (int i = 0; i < oListClearDates.Count; i++)
                        {
                            switch (oListClearDates[i])
                            {
                                case 0:
                                    dsOutput.Tables["INPUT_TASK_DETAILS"].Rows[0]["FORECAST_START_DATE"] = string.Empty;
                                    break;
                                case 1:
                                    dsOutput.Tables["INPUT_TASK_DETAILS"].Rows[0]["FORECAST_FINISH_DATE"] = string.Empty;
                                    break;
                                case 2:
                                    dsOutput.Tables["INPUT_TASK_DETAILS"].Rows[0]["PLAN_START_DATE"] = string.Empty;
                                    break;
                                case 3:
                                    dsOutput.Tables["INPUT_TASK_DETAILS"].Rows[0]["PLAN_FINISH_DATE"] = string.Empty;
                                    break;
                                case 4:
                                    dsOutput.Tables["INPUT_TASK_DETAILS"].Rows[0]["ACT_START_DATE"] = string.Empty;
                                    break;
                                case 5:
                                    dsOutput.Tables["INPUT_TASK_DETAILS"].Rows[0]["EARLY_START_DATE"] = string.Empty;
                                    break;
                                case 6:
                                    dsOutput.Tables["INPUT_TASK_DETAILS"].Rows[0]["EARLY_FINISH_DATE"] = string.Empty;
                                    break;
                                case 7:
                                    dsOutput.Tables["INPUT_TASK_DETAILS"].Rows[0]["LATE_START_DATE"] = string.Empty;
                                    break;
                                case 8:
                                    dsOutput.Tables["INPUT_TASK_DETAILS"].Rows[0]["LATE_FINISH_DATE"] = string.Empty;
                                    break;
                            }
                        }
                    }

                    // Resource changes come from a copy of the resource tree's table. Rows marked
                    // 'O' are skipped. 'A' rows go to the create table with login and duration,
                    // 'U' rows go to the update table, and 'D' rows go to the remove table with
                    // the login only.
                    if (xtlTaskResources.DataSource != null)
                    {
                        dtResources = ((DataView)xtlTaskResources.DataSource).Table.Copy();
                        drResources = dtResources.Select("ROW_STATUS<>'O'");
                        for (int i = 0; i < drResources.Length; i++)
                        {
                            if (drResources[i]["ROW_STATUS"].ToString() == "A")
                            {
                                decimal decDuration = 0;
                                drNewRow = dsOutput.Tables["INPUT_TASK_RESOURCES_CREATE"].NewRow();
                                drNewRow["PROCESS_ID"] = 1;
                                drNewRow["LOGIN_NAME"] = drResources[i]["LOGIN_NAME"].ToString();
                                // A duration that does not parse is sent as 0.
                                decimal.TryParse(drResources[i]["DURATION"].ToString(), out decDuration);
                                drNewRow["DURATION"] = decDuration;
                                dsOutput.Tables["INPUT_TASK_RESOURCES_CREATE"].Rows.Add(drNewRow);
                            }
                            else if (drResources[i]["ROW_STATUS"].ToString() == "U")
                            {
                                decimal decDuration = 0;
                                drNewRow = dsOutput.Tables["INPUT_TASK_RESOURCES_UPDATE"].NewRow();
                                drNewRow["PROCESS_ID"] = 1;
                                drNewRow["LOGIN_NAME"] = drResources[i]["LOGIN_NAME"].ToString();
                                decimal.TryParse(drResources[i]["DURATION"].ToString(), out decDuration);
                                drNewRow["DURATION"] = decDuration;
                                dsOutput.Tables["INPUT_TASK_RESOURCES_UPDATE"].Rows.Add(drNewRow);
                            }
                            else
                                if (drResources[i]["ROW_STATUS"].ToString() == "D")
                            {
                                drNewRow = dsOutput.Tables["INPUT_TASK_RESOURCES_REMOVE"].NewRow();
                                drNewRow["PROCESS_ID"] = 1;
                                drNewRow["LOGIN_NAME"] = drResources[i]["LOGIN_NAME"].ToString();
                                dsOutput.Tables["INPUT_TASK_RESOURCES_REMOVE"].Rows.Add(drNewRow);
                            }
                        }
                        dsOutput.AcceptChanges();
                    }

                    // Access-user rows marked 'A' are added and rows marked 'D' are removed. Any
                    // other status produces no input row.
                    if (oDsTaskAccessUsers != null && oDsTaskAccessUsers.Tables.Count > 0 && oDsTaskAccessUsers.Tables.Contains("TASK_ACCESS_RESOURCE") && oDsTaskAccessUsers.Tables["TASK_ACCESS_RESOURCE"].Rows.Count > 0)
                    {
                        drResources = oDsTaskAccessUsers.Tables["TASK_ACCESS_RESOURCE"].Select("ROW_STATUS<>'O'");
                        for (int i = 0; i < drResources.Length; i++)
                        {
                            if (drResources[i]["ROW_STATUS"].ToString() == "A")
                            {
                                drNewRow = dsOutput.Tables["INPUT_TASK_ACCESS_RESOURCES_CREATE"].NewRow();
                                drNewRow["PROCESS_ID"] = 1;
                                drNewRow["LOGIN_NAME"] = drResources[i]["LOGIN_NAME"].ToString();
                                dsOutput.Tables["INPUT_TASK_ACCESS_RESOURCES_CREATE"].Rows.Add(drNewRow);
                            }
                            else if (drResources[i]["ROW_STATUS"].ToString() == "D")
                            {
                                drNewRow = dsOutput.Tables["INPUT_TASK_ACCESS_RESOURCES_REMOVE"].NewRow();
                                drNewRow["PROCESS_ID"] = 1;
                                drNewRow["LOGIN_NAME"] = drResources[i]["LOGIN_NAME"].ToString();
                                dsOutput.Tables["INPUT_TASK_ACCESS_RESOURCES_REMOVE"].Rows.Add(drNewRow);
                            }
                        }
                        dsOutput.AcceptChanges();
                    }

                    // Only related items marked 'U' are sent, carrying their object id, object
                    // type and weightage.
                    if (oDsObjects != null && oDsObjects.Tables.Count > 0 && oDsObjects.Tables.Contains("RELATED_ITEM_DETAILS") && oDsObjects.Tables["RELATED_ITEM_DETAILS"].Rows.Count > 0)
                    {
                        drRelatedItems = oDsObjects.Tables["RELATED_ITEM_DETAILS"].Select("ROW_STATUS = 'U'");
                        for (int i = 0; i < drRelatedItems.Length; i++)
                        {
                            drNewRow = dsOutput.Tables["INPUT_TASK_RELATED_ITEMS_UPDATE"].NewRow();
                            drNewRow["PROCESS_ID"] = 1;
                            drNewRow["OBJECT_ID"] = drRelatedItems[i]["OBJECT_ID"];
                            drNewRow["OBJECT_TYPE"] = drRelatedItems[i]["OBJECT_TYPE"];
                            drNewRow["WEIGHTAGE"] = drRelatedItems[i]["WEIGHTAGE"];
                            dsOutput.Tables["INPUT_TASK_RELATED_ITEMS_UPDATE"].Rows.Add(drNewRow);
                        }
                    }

                    // Rule changes are added to dsOutput by ManageTaskRules in Update mode. This
                    // method fills none of the INPUT_RULE tables itself, although the submit check
                    // below counts them.
                    ManageTaskRules(frmTaskDetails.OperationMode.Update, ref dsOutput);

                    // Each custom property produces input rows with OBJECT_TYPE 1 and the task id.
                    // A listbox property (LOV_TYPE "1") sends one empty value when its field in
                    // oDsFields has no value. Otherwise it sends one row per selected list entry
                    // matching its CHAR_ID and CLASS_ID, and it is skipped entirely when
                    // oDtSelectedLOVs is null. All other properties send a single row.
                    if (oDsCharacters != null && oDsCharacters.Tables.Count > 0 && oDsCharacters.Tables[0].Rows.Count > 0)
                    {
                        int iTask_Geno_Key = Convert.ToInt32(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString());
                        DataRow[] dr = null;
                        for (int i = 0; i < oDsCharacters.Tables[0].Rows.Count; i++)
                        {
                            sArgsResult = null;
                            #region Listbox Control
                            if (oDsCharacters.Tables[0].Rows[i]["LOV_TYPE"].ToString().Equals("1"))
                            {
                                if (oDtSelectedLOVs != null)
                                {
                                    dr = oDsFields.Tables[0].Select("FIELD_NAME='" + oDsCharacters.Tables[0].Rows[i]["FIELD_NAME"].ToString() + "'");
                                    // If no field definition matches the name, this falls through
                                    // to the selected-list-entry branch instead of sending an
                                    // empty value.
                                    if (dr.Length != 0 && dr[0]["VALUE"].ToString().Length == 0)
                                    {
                                        drNewRow = dsOutput.Tables["TASK_CUSTOM_PROPERTY"].NewRow();
                                        drNewRow["PROCESS_ID"] = 1;
                                        drNewRow["OBJECT_ID"] = iTask_ID;
                                        drNewRow["OBJECT_TYPE"] = 1;
                                        drNewRow["CHAR_FIELD"] = oDsCharacters.Tables[0].Rows[i]["FIELD_NAME"].ToString();
                                        drNewRow["CHAR_VALUE"] = string.Empty;
                                        dsOutput.Tables["TASK_CUSTOM_PROPERTY"].Rows.Add(drNewRow);
                                    }
                                    else
                                    {
                                        if (oDtSelectedLOVs.Rows.Count > 0)
                                        {
                                            dr = oDtSelectedLOVs.Select("CHAR_ID=" + oDsCharacters.Tables[0].Rows[i]["CHAR_ID"].ToString() + " AND CLASS_ID=" + oDsCharacters.Tables[0].Rows[i]["CLASS_ID"].ToString());
                                            if (dr.Length != 0)
                                            {
                                                for (int j = 0; j < dr.Length; j++)
                                                {
                                                    drNewRow = dsOutput.Tables["TASK_CUSTOM_PROPERTY"].NewRow();
                                                    drNewRow["PROCESS_ID"] = 1;
                                                    drNewRow["OBJECT_ID"] = iTask_ID;
                                                    drNewRow["OBJECT_TYPE"] = 1;
                                                    drNewRow["CHAR_FIELD"] = oDsCharacters.Tables[0].Rows[i]["FIELD_NAME"].ToString();
                                                    drNewRow["CHAR_VALUE"] = dr[j]["LOV_DISPLAY"];
                                                    drNewRow["LOV_ID"] = dr[j]["LOV_ID"];
                                                    dsOutput.Tables["TASK_CUSTOM_PROPERTY"].Rows.Add(drNewRow);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            #endregion
                            else
                            {
                                drNewRow = dsOutput.Tables["TASK_CUSTOM_PROPERTY"].NewRow();
                                drNewRow["PROCESS_ID"] = 1;
                                drNewRow["OBJECT_ID"] = iTask_ID;
                                drNewRow["OBJECT_TYPE"] = 1;
                                drNewRow["CHAR_FIELD"] = oDsCharacters.Tables[0].Rows[i]["FIELD_NAME"].ToString();
                                // Date properties (DATA_TYPE "3") with a value are sent as
                                // "yyyy/MM/dd HH:mm" in en-US form, to the minute without seconds,
                                // unlike the details row. Other values are sent as their raw text.
                                if (oDsCharacters.Tables[0].Rows[i]["DATA_TYPE"].ToString().Trim() == "3" && !oDsCharacters.Tables[0].Rows[i]["LOV_TYPE"].ToString().Trim().Equals("1") && oDsCharacters.Tables[0].Rows[i]["CHAR_VALUE"].ToString().Trim().Length > 0)
                                    drNewRow["CHAR_VALUE"] = Convert.ToDateTime(oDsCharacters.Tables[0].Rows[i]["CHAR_VALUE"].ToString()).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                else
                                    drNewRow["CHAR_VALUE"] = oDsCharacters.Tables[0].Rows[i]["CHAR_VALUE"].ToString();
                                dsOutput.Tables["TASK_CUSTOM_PROPERTY"].Rows.Add(drNewRow);
                            }

                        }
                    }
                    // The actual start date is read from the live grid source rather than the
                    // copy. Predecessor links are sent only while the task has no actual start.
                    sActualStartDate = string.Empty;
                    if (gcSchedule.DataSource != null && ((DataView)gcSchedule.DataSource).ToTable() != null && ((DataView)gcSchedule.DataSource).ToTable().Rows.Count > 0)
                        sActualStartDate = ((DataView)gcSchedule.DataSource).ToTable().Rows[0]["ACT_START_DATE"].ToString();

                    if (sActualStartDate.Trim().Length < 1)
                    {
                        // Linkage for summary tasks can be manipulated only if actual start date is Null
                        if (oDsRelationship != null && oDsRelationship.Tables.Count > 0 && oDsRelationship.Tables[0].Rows.Count > 0)
                        {
                            DataRow drRelationalTask = null;
                            for (int i = 0; i < oDsRelationship.Tables[0].Rows.Count; i++)
                            {
                                // Link statuses are compared after trimming and upper-casing. 'D'
                                // and 'U' rows produce a remove for PRE_TASK_ID, and 'A' and 'U'
                                // rows produce a create with type and lag, so an update is sent as
                                // a remove followed by a re-create.
                                if (oDsRelationship.Tables[0].Rows[i]["STATUS"].ToString().Trim().ToUpper().Equals("D") || oDsRelationship.Tables[0].Rows[i]["STATUS"].ToString().Trim().ToUpper().Equals("U"))
                                {
                                    drRelationalTask = dsOutput.Tables["INPUT_TASK_LINKED_WBS_REMOVE"].NewRow();
                                    drRelationalTask["PROCESS_ID"] = "1";
                                    drRelationalTask["PRE_TASK_ID"] = oDsRelationship.Tables[0].Rows[i]["PRE_TASK_ID"];
                                    dsOutput.Tables["INPUT_TASK_LINKED_WBS_REMOVE"].Rows.Add(drRelationalTask);
                                }

                                if (oDsRelationship.Tables[0].Rows[i]["STATUS"].ToString().Trim().ToUpper().Equals("A") || oDsRelationship.Tables[0].Rows[i]["STATUS"].ToString().Trim().ToUpper().Equals("U"))
                                {
                                    drRelationalTask = dsOutput.Tables["INPUT_TASK_LINKED_WBS_CREATE"].NewRow();
                                    drRelationalTask["PROCESS_ID"] = "1";
                                    drRelationalTask["PRE_TASK_ID"] = oDsRelationship.Tables[0].Rows[i]["PRE_TASK_ID"];
                                    drRelationalTask["TYPE"] = oDsRelationship.Tables[0].Rows[i]["TYPE"];
                                    drRelationalTask["LAG"] = oDsRelationship.Tables[0].Rows[i]["LAG"];
                                    dsOutput.Tables["INPUT_TASK_LINKED_WBS_CREATE"].Rows.Add(drRelationalTask);
                                }
                            }
                            dsOutput.AcceptChanges();
                        }
                    }

                    // The dataset is submitted only if one of these tables has rows. The details
                    // row is present whenever the schedule copy had a row. The access-user,
                    // related-item and link tables are not in this list, so changes limited to
                    // them are not submitted on their own.
                    if (dsOutput.Tables["INPUT_TASK_DETAILS"].Rows.Count > 0 || dsOutput.Tables["INPUT_RULE_CREATE"].Rows.Count > 0
                        || dsOutput.Tables["INPUT_RULE_REMOVE"].Rows.Count > 0
                        || dsOutput.Tables["INPUT_RULE_UPDATE"].Rows.Count > 0
                        || dsOutput.Tables["INPUT_RULE_SET_REMOVE"].Rows.Count > 0
                        || dsOutput.Tables["INPUT_TASK_RESOURCES_CREATE"].Rows.Count > 0
                        || dsOutput.Tables["INPUT_TASK_RESOURCES_UPDATE"].Rows.Count > 0
                        || dsOutput.Tables["TASK_CUSTOM_PROPERTY"].Rows.Count > 0
                        || dsOutput.Tables["INPUT_TASK_RESOURCES_REMOVE"].Rows.Count > 0)
                    {
                        // INPUT_MAIN names the task being saved. A row with TASK_ID is added when
                        // the schema left that table empty.
                        if (dsOutput.Tables["INPUT_MAIN"].Rows.Count == 0)
                        {
                            drNewRow = dsOutput.Tables["INPUT_MAIN"].NewRow();
                            drNewRow["PROCESS_ID"] = 1;
                            drNewRow["TASK_ID"] = iTask_ID;
                            dsOutput.Tables["INPUT_MAIN"].Rows.Add(drNewRow);
                            dsOutput.AcceptChanges();
                        }
                        // ManageTask is given dsOutput by reference and returns Success, Warning
                        // or another code. sInputCreate receives the warning or error text.
                        Shared.NucleusEnumerators.ReturnCode_Nucleus iReturnCode = oNucleus_Task.ManageTask(Shared.NucleusEnumerators.Task.Operations.ManageTask_Create, ref dsOutput, ref sInputCreate);

                        if (iReturnCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                        {
                            // The gateway's budgeted cost is read back from INPUT_MAIN row 0 and
                            // shown with two decimals. For example, 1234.5 is shown as "1234.50",
                            // and an empty or non-numeric value is shown as "0.00".
                            decimal.TryParse(dsOutput.Tables["INPUT_MAIN"].Rows[0]["BUDGETED_COST"].ToString(), out dBudgetedCost);
                            SetValue("BUDGETED_COST", UICustomizationDSColumns.VALUE.ToString(), dBudgetedCost.ToString("0.00"), ref sUICErr);
                            if (eOperationRequested == frmTaskDetails.OperationRequested.Apply)
                            {
                                // Remove the deleted rows /Changes are accepted here 
                                if (oDsResources != null && oDsResources.Tables.Count > 0 && oDsResources.Tables.Contains("TASK_RESOURCE") && oDsResources.Tables["TASK_RESOURCE"].Rows.Count > 0)
                                {
                                    // After a save, resource rows not marked 'D' become 'O' so
                                    // they are not sent again. Rows marked 'D' are then removed.
                                    for (int i = 0; i < oDsResources.Tables["TASK_RESOURCE"].Rows.Count; i++)
                                    {
                                        if (!oDsResources.Tables["TASK_RESOURCE"].Rows[i]["ROW_STATUS"].ToString().Equals("D"))
                                            oDsResources.Tables["TASK_RESOURCE"].Rows[i]["ROW_STATUS"] = 'O';
                                    }
                                    // Select returns a separate array, so removing these rows one
                                    // by one does not disturb the iteration.
                                    DataRow[] dr = oDsResources.Tables["TASK_RESOURCE"].Select("ROW_STATUS = 'D'");
                                    if (dr != null && dr.Length != 0)
                                    {
                                        for (int i = 0; i < dr.Length; i++)
                                        {
                                            oDsResources.Tables["TASK_RESOURCE"].Rows.Remove(dr[i]);
                                        }
                                    }
                                    oDsResources.AcceptChanges();
                                }

                                // Access-user rows receive the same treatment: rows not marked 'D'
                                // become 'O', and rows marked 'D' are removed.
                                if (oDsTaskAccessUsers != null && oDsTaskAccessUsers.Tables.Count > 0 && oDsTaskAccessUsers.Tables.Contains("TASK_ACCESS_RESOURCE") && oDsTaskAccessUsers.Tables["TASK_ACCESS_RESOURCE"].Rows.Count > 0)
                                {
                                    for (int i = 0; i < oDsTaskAccessUsers.Tables["TASK_ACCESS_RESOURCE"].Rows.Count; i++)
                                    {
                                        if (!oDsTaskAccessUsers.Tables["TASK_ACCESS_RESOURCE"].Rows[i]["ROW_STATUS"].ToString().Equals("D"))
                                            oDsTaskAccessUsers.Tables["TASK_ACCESS_RESOURCE"].Rows[i]["ROW_STATUS"] = 'O';
                                    }
                                    DataRow[] dr = oDsTaskAccessUsers.Tables["TASK_ACCESS_RESOURCE"].Select("ROW_STATUS = 'D'");
                                    if (dr != null && dr.Length != 0)
                                    {
                                        for (int i = 0; i < dr.Length; i++)
                                        {
                                            oDsTaskAccessUsers.Tables["TASK_ACCESS_RESOURCE"].Rows.Remove(dr[i]);
                                        }
                                    }
                                    oDsTaskAccessUsers.AcceptChanges();
                                }

                                // Update Rule Details
                                List<Shared.NucleusEnumerators.Task.TaskProperties> eTaskProperties = new List<Shared.NucleusEnumerators.Task.TaskProperties>();
                                if (oNucleus_Task == null)
                                    oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                                eTaskProperties.Add(Shared.NucleusEnumerators.Task.TaskProperties.RuleRelatedTask);
                                // The rules are reloaded into oDsRules and GetRuleDetails runs on
                                // the reloaded set. If this lookup fails, the exception comes
                                // after ManageTask has already returned Success. The message box
                                // then shows, iUpdateSucceeded stays 0 and the form mode is not
                                // switched.
                                if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo, eTaskProperties, ref oDsRules, ref sInputCreate) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                                {
                                    throw new Exception(sInputCreate);
                                }
                                GetRuleDetails();

                                // Related items not marked 'D' are set to 'O'. Unlike resources,
                                // rows marked 'D' are not removed here.
                                if (oDsObjects != null && oDsObjects.Tables.Count > 0 && oDsObjects.Tables.Contains("RELATED_ITEM_DETAILS") && oDsObjects.Tables["RELATED_ITEM_DETAILS"].Rows.Count > 0)
                                {
                                    for (int i = 0; i < oDsObjects.Tables["RELATED_ITEM_DETAILS"].Rows.Count; i++)
                                    {
                                        if (!oDsObjects.Tables["RELATED_ITEM_DETAILS"].Rows[i]["ROW_STATUS"].ToString().Equals("D"))
                                            oDsObjects.Tables["RELATED_ITEM_DETAILS"].Rows[i]["ROW_STATUS"] = 'O';
                                    }
                                }
                                // A fresh empty list ensures the next save does not blank the same
                                // dates again.
                                oListClearDates = null;
                                oListClearDates = new List<int>();
                            }
                        }
                        else if (iReturnCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Warning)
                        {
                            // The Warning path repeats the Apply bookkeeping of the Success path.
                            // The rule reload writes into its own sReturn, so the warning text in
                            // sInputCreate is still available for the message below. Unlike the
                            // Success path, the budgeted cost is not read back here.
                            if (eOperationRequested == frmTaskDetails.OperationRequested.Apply)
                            {
                                // Remove the deleted rows /Changes are accepted here 
                                if (oDsResources != null && oDsResources.Tables.Count > 0 && oDsResources.Tables.Contains("TASK_RESOURCE") && oDsResources.Tables["TASK_RESOURCE"].Rows.Count > 0)
                                {
                                    for (int i = 0; i < oDsResources.Tables["TASK_RESOURCE"].Rows.Count; i++)
                                    {
                                        if (!oDsResources.Tables["TASK_RESOURCE"].Rows[i]["ROW_STATUS"].ToString().Equals("D"))
                                            oDsResources.Tables["TASK_RESOURCE"].Rows[i]["ROW_STATUS"] = 'O';
                                    }
                                    DataRow[] dr = oDsResources.Tables["TASK_RESOURCE"].Select("ROW_STATUS = 'D'");
                                    if (dr != null && dr.Length != 0)
                                    {
                                        for (int i = 0; i < dr.Length; i++)
                                        {
                                            oDsResources.Tables["TASK_RESOURCE"].Rows.Remove(dr[i]);
                                        }
                                    }
                                    oDsResources.AcceptChanges();
                                }

                                if (oDsTaskAccessUsers != null && oDsTaskAccessUsers.Tables.Count > 0 && oDsTaskAccessUsers.Tables.Contains("TASK_ACCESS_RESOURCE") && oDsTaskAccessUsers.Tables["TASK_ACCESS_RESOURCE"].Rows.Count > 0)
                                {
                                    for (int i = 0; i < oDsTaskAccessUsers.Tables["TASK_ACCESS_RESOURCE"].Rows.Count; i++)
                                    {
                                        if (!oDsTaskAccessUsers.Tables["TASK_ACCESS_RESOURCE"].Rows[i]["ROW_STATUS"].ToString().Equals("D"))
                                            oDsTaskAccessUsers.Tables["TASK_ACCESS_RESOURCE"].Rows[i]["ROW_STATUS"] = 'O';
                                    }
                                    DataRow[] dr = oDsTaskAccessUsers.Tables["TASK_ACCESS_RESOURCE"].Select("ROW_STATUS = 'D'");
                                    if (dr != null && dr.Length != 0)
                                    {
                                        for (int i = 0; i < dr.Length; i++)
                                        {
                                            oDsTaskAccessUsers.Tables["TASK_ACCESS_RESOURCE"].Rows.Remove(dr[i]);
                                        }
                                    }
                                    oDsTaskAccessUsers.AcceptChanges();
                                }

                                // Update Rule Details
                                List<Shared.NucleusEnumerators.Task.TaskProperties> eTaskProperties = new List<Shared.NucleusEnumerators.Task.TaskProperties>();
                                if (oNucleus_Task == null)
                                    oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                                eTaskProperties.Add(Shared.NucleusEnumerators.Task.TaskProperties.RuleRelatedTask);
                                string sReturn = string.Empty;
                                if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo, eTaskProperties, ref oDsRules, ref sReturn) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                                {
                                    throw new Exception(sReturn);
                                }
                                GetRuleDetails();

                                if (oDsObjects != null && oDsObjects.Tables.Count > 0 && oDsObjects.Tables.Contains("RELATED_ITEM_DETAILS") && oDsObjects.Tables["RELATED_ITEM_DETAILS"].Rows.Count > 0)
                                {
                                    for (int i = 0; i < oDsObjects.Tables["RELATED_ITEM_DETAILS"].Rows.Count; i++)
                                    {
                                        if (!oDsObjects.Tables["RELATED_ITEM_DETAILS"].Rows[i]["ROW_STATUS"].ToString().Equals("D"))
                                            oDsObjects.Tables["RELATED_ITEM_DETAILS"].Rows[i]["ROW_STATUS"] = 'O';
                                    }
                                }
                                oListClearDates = null;
                                oListClearDates = new List<int>();
                            }

                            // The warning is only shown, and the save still completes.
                            if (sInputCreate.Length > 0)
                            {
                                MessageBox.Show(sInputCreate, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                        else
                        {
                            // Any other return code marks the update as failed and raises the
                            // gateway's text for the catch block.
                            iUpdateSucceeded = -1;
                            throw new Exception(sInputCreate);
                        }
                    }
                    try
                    {
                        if (iTask_ID > 0)
                        {
                            // setWbsChararValue runs on oDrTaskRow after the submit. Its
                            // exceptions are swallowed so they cannot turn a completed save into
                            // an error.
                            setWbsChararValue(ref oDrTaskRow);
                        }
                    }
                    catch
                    {
                    }
                    // The schedule copy's row is marked 'O' and accepted once the save path
                    // finishes.
                    dtSchedule.Rows[0]["ROW_STATUS"] = "O";
                    dtSchedule.AcceptChanges();
                    // BTaskOkApply is set on every path that reaches this point, even when no
                    // input table had rows and nothing was submitted.
                    BTaskOkApply = true;
                    // Only an Apply request switches the form to Update mode and reports success
                    // through iUpdateSucceeded = 1.
                    if (eOperationRequested == frmTaskDetails.OperationRequested.Apply)
                    {
                        eOperationMode = frmTaskDetails.OperationMode.Update;
                        iUpdateSucceeded = 1;
                    }
                }
            }
            catch (Exception exp)
            {
                // An error whose text contains message M_16946 gets a fixed explanation about the
                // contribution limit. Every other error shows its own message.
                if (exp.Message.Contains(WMsg.MsgManager.GetMessage("M_16946")))
                    MessageBox.Show("Contribution to Project exceeded the maximum limit. Cannot save the values. Please correct the duration and retry.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                else
                    MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
               
            }
            finally
            {
                // The finally block clears the status text and restores the default cursor,
                // whether the method returned early, threw or finished.
                sArgs = null;
                oTools.Msg();
                dsInput = null;
                dtSchedule = null;
                drNewRow = null;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        #endregion

    }
}
