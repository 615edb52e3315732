/*
 * Handles part of a task-details form: loading the custom-property grid when several tasks share
 * one form, tracking which schedule dates the user has emptied, switching the editability of
 * PERCENT_COMPLETED, adding and removing predecessor links, and highlighting two tab headers while
 * something is dragged over the form. The property load takes a copy of oDsFields before reloading
 * it into the same field, and then uses the copy for two things: carrying old values into the new
 * data and choosing which rows to drop for the current task status. Predecessor links live in the
 * RELATIONSHIP_DETAILS table of oDsRelationship. Their pending state is kept in a STATUS column
 * ("A", "U", "D") and an IS_ORIGINAL flag, because AcceptChanges clears the DataRow states after
 * each edit. The five date handlers share oListClearDates, which holds integer codes for dates
 * that were emptied. The drag handlers only switch the header appearance flags on and off.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraTab.ViewInfo;
using System.IO;
using System.Collections.Generic;
using Shared;
using WMsg;
using Transmittal;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        #region --- Events  ---
        /// <summary>
        /// Loads the task-property grid for a multi-task edit and returns 1 when every step
        /// finishes or -1 on an exception, with the message in sErr. It snapshots oDsFields,
        /// reloads oDsFields through WBSTools, and restores earlier values from the snapshot. It
        /// then prunes the reloaded rows by iSelectedTaskStatus. A geno key of -1 may be resolved
        /// from oDtTaskForMU first.
        /// </summary>
        private int LoadTaskDetailsTab_Multiple(int iGenoKey, ref string sErr)
        {

            // Writes a start-time entry to TaskLoadTime.txt in the startup folder. The empty catch
            // means a failed write never interrupts the load.
            try { File.AppendAllText(Application.StartupPath + "\\\\" + "TaskLoadTime.txt", "\r\nFORM NAME : frmTaskDetails " + "\r\nEVENT : LoadTaskDetailsTab_Multiple " + "\r\nOBJECT NAME : " + this.Text + "  " + "\r\nStart Time : " + DateTime.Now + "\r\n"); } catch { }

            int iRetVal = -1;

            int iUserId = -1;
            try
            {
                // WBSTools is created on first use and reused on later calls.
                if (this.oWBSTools == null)
                    this.oWBSTools = new WBSTools(ref oTools);
                System.Data.DataSet oDsFields1 = new System.Data.DataSet();
                // The copy must be taken here, before GetUICustomizationDetails replaces
                // this.oDsFields by ref. It is the only record left of the previous fields and
                // values, and both LoadExistingValues and the pruning loop below read it.
                oDsFields1 = this.oDsFields != null ? this.oDsFields.Copy() : new System.Data.DataSet();
                //========GENO KEY
                if (iGenoKey == -1 && (oDsFields == null || oDsFields.Tables.Count == 0))
                {
                    if (this.oDtTaskForMU != null && this.oDtTaskForMU.Rows.Count > 0 && this.oDtTaskForMU.Columns.Contains("GENO_KEY"))
                    {
                        // If the value does not parse, TryParse sets iGenoKey to 0. That fails the
                        // > 0 test, so the key stays 0 rather than returning to -1.
                        int.TryParse(this.oDtTaskForMU.Rows[0]["GENO_KEY"].ToString(), out iGenoKey);
                        if (iGenoKey > 0)
                        {
                            // The key is kept only if every row carries it. For example, with rows
                            // holding 5, 5 and 7, the select returns 2 rows against a count of 3,
                            // so iGenoKey goes back to -1.
                            if (!this.oDtTaskForMU.Select("GENO_KEY" + "=" + iGenoKey).Length.Equals(this.oDtTaskForMU.Rows.Count))
                                iGenoKey = -1;
                        }
                    }
                }

                // Copying values needs at least three tables, with rows in both table 0 and table
                // 2.
                if (oDsFields1 != null && oDsFields1.Tables.Count > 2 && oDsFields1.Tables[0].Rows.Count > 0
                    && oDsFields1.Tables[2].Rows.Count > 0)
                {

                    DataRow[] drFields = null;

                    //filling the custom properties Dataset with current values
                    for (int iCount = 0; iCount < oDsFields1.Tables[0].Rows.Count; iCount++)
                    {
                        // Only non-empty values are copied. For each one, the first table-2 row
                        // with the same FIELD_NAME gets VALUE and KEY_FIELD from table 0, and
                        // unmatched names are skipped.
                        if (oDsFields1.Tables[0].Rows[iCount][UICustomizationDSColumns.VALUE.ToString()].ToString().Length > 0)
                        {
                            drFields = oDsFields1.Tables[2].Select(UICustomizationDSColumns.FIELD_NAME + "='" +
                                oDsFields1.Tables[0].Rows[iCount][UICustomizationDSColumns.FIELD_NAME.ToString()].ToString() + "'");
                            if (drFields.Length != 0)
                            {
                                drFields[0][UICustomizationDSColumns.VALUE.ToString()] =
                                    oDsFields1.Tables[0].Rows[iCount][UICustomizationDSColumns.VALUE.ToString()];
                                drFields[0][UICustomizationDSColumns.KEY_FIELD.ToString()] =
                                    oDsFields1.Tables[0].Rows[iCount][UICustomizationDSColumns.KEY_FIELD.ToString()];
                            }
                        }
                    }
                    // Commits the copied values so they become the current values of the
                    // snapshot's table 2.
                    oDsFields1.Tables[2].AcceptChanges();
                }
                
                // Replaces this.oDsFields by ref and may also update iGenoKey. The grid is rebound
                // only when the call returns a positive result.
                iRetVal = this.oWBSTools.GetUICustomizationDetails(4, ref iGenoKey,
                     -2, true, ref this.oDsFields, ref sErr);
                if (iRetVal > 0)
                {
                    // Fills the reloaded fields from oDsTaskDetails_Nucleus before binding, so the
                    // grid shows current task values. It then hides two navigation groups and
                    // narrows one column for this view.
                    this.oWBSTools.SetUIFieldValues(4, oDsTaskDetails_Nucleus, ref this.oDsFields, ref sErr);
                    this.grdTaskProperties.DataSource = this.oDsFields.Tables[0].DefaultView;
                    gvTaskDetails.ExpandAllGroups();
                    nbgAdvanced.Visible = false;
                    nbgViewOptions.Visible = false;
                    gridColumn9.Width = 10;
                }

                //--------------Load the Custom properties values--------------
                if (oDsFields1 != null && oDsFields1.Tables.Count > 0)
                {
                    // Hands the pre-reload snapshot to LoadExistingValues, so values present
                    // before the reload are applied to the new data.
                    LoadExistingValues(oDsFields1, ref sErr);
                }
                // Comma-joined list of the field names kept for the current status. Any snapshot
                // field not in this list is removed from the reloaded grid below.
                string sFields = string.Empty;

                // Each status branch keeps a different set of fields, and any status not named
                // falls to the final else.
                if (iSelectedTaskStatus == (int)NucleusEnumerators.Task.TaskStatus.SIGNAL)
                {
                    sFields = "ORIGIN_NAME" + "," + "DOC_ORG_DESC" + "," + "GROUP_CODE" + "," + "GROUP_DESC" + 
                        "," + "AREA_CODE" + "," + "AREA_DESCRIPTION" + "," + "TASK_NAME" ;                    
                }
                else if (iSelectedTaskStatus == (int)NucleusEnumerators.Task.TaskStatus.TRANSACTION_SHEET)
                {
                    sFields = "TASK_GENEALOGY_STRING" + ","  + "ORIGIN_NAME" + "," + "DOC_ORG_DESC" + "," + "GROUP_CODE" + "," + "GROUP_DESC" + 
                    "," + "AREA_CODE" + "," + "AREA_DESCRIPTION" + "," + "APR_REQ_DESC" + "," + "TASK_NAME";
                }
                else if (iSelectedTaskStatus == (int)NucleusEnumerators.Task.TaskStatus.IDENTIFIED
                    || iSelectedTaskStatus == (int)NucleusEnumerators.Task.TaskStatus.IN_DEFINITION)
                {
                    //DOC_GENEALOGY_STRING & TASK_GENEALOGY_STRING --
                    sFields = "TASK_NAME" + "," + "TASK_UOM" + "," + "AS_BUILT_QUANTITY" + "," + "BUDGETED_QUANTITY" + "," + "WEIGHTAGE" + "," +
                       "PERCENT_COMPLETED" + "," + "IS_CUST_SCH" + "," + "TASK_GENEALOGY_STRING" + "," + "TASK_CODE" + "," + "PRIORITY" + "," +
                        "CONTRIBUTION_TO_PROJECT" + "," + "CONTRIBUTION_TOWARDS" + "," + "PROGRESS_VALUE_TYPE" + "," + "CUST_WEIGHTAGE" + "," +
                        "IS_MILESTONE" + "," + "DOC_GENEALOGY_STRING" + "," + "IS_DOCUMENTTASK" + "," + "SHEET_NO" + "," + "APR_REQ_DESC" + "," +
                        "ORIGIN_NAME" + "," + "DOC_ORG_DESC" + "," + "GROUP_CODE" + "," + "GROUP_DESC" + "," + "AREA_CODE" + "," + "AREA_DESCRIPTION";
                }
                else
                {
                    //DOC_GENEALOGY_STRING & TASK_GENEALOGY_STRING --
                    sFields = "TASK_GENEALOGY_STRING" + "," + "DOC_GENEALOGY_STRING" + "," + "ORIGIN_NAME" + "," + "DOC_ORG_DESC" + "," + "GROUP_CODE" + "," + "GROUP_DESC" +
                    "," + "AREA_CODE" + "," + "AREA_DESCRIPTION" + "," + "APR_REQ_DESC" + "," + "TASK_NAME" ;
                }

                // Removal is driven by the snapshot's field names, but the rows are deleted from
                // the reloaded this.oDsFields table.
                DataRow[] drRows = null;
                if (oDsFields1 != null && oDsFields1.Tables.Count > 0 && oDsFields1.Tables[0].Rows.Count > 0)
                {
                    //Remove all loaded fields corresponding to this status
                    for (int iCount = 0; iCount < oDsFields1.Tables[0].Rows.Count; iCount++)
                    {
                        //parent one
                        if (oDsFields.Tables[0].Select(UICustomizationDSColumns.FIELD_NAME + " = '" + oDsFields1.Tables[0].Rows[iCount][UICustomizationDSColumns.FIELD_NAME.ToString()].ToString() +
                           "'").Length > 0)
                        {
                            drRows = null;
                            drRows = oDsFields.Tables[0].Select(UICustomizationDSColumns.FIELD_NAME + " = '" + oDsFields1.Tables[0].Rows[iCount][UICustomizationDSColumns.FIELD_NAME.ToString()].ToString() +
                             "' AND CHAR_ID=-1");

                            // Matching is a substring test on the joined string, not a per-name
                            // comparison. For example, a field named "AREA" would count as kept
                            // because "AREA_CODE" contains it.
                            if (!sFields.Contains(oDsFields1.Tables[0].Rows[iCount][UICustomizationDSColumns.FIELD_NAME.ToString()].ToString()))
                            {
                                //parent one
                                drRows = oDsFields.Tables[0].Select(UICustomizationDSColumns.FIELD_NAME + " = '" + oDsFields1.Tables[0].Rows[iCount][UICustomizationDSColumns.FIELD_NAME.ToString()].ToString() +
                                   "' AND CHAR_ID=-1");
                                if (drRows != null && drRows.Length != 0)
                                    oDsFields.Tables[0].Rows.Remove(drRows[0]);
                            }
                        }
                    }
                }

                // IDENTIFIED and IN_DEFINITION also drop the UOM row. Only the first match is
                // removed.
                if (iSelectedTaskStatus == (int)NucleusEnumerators.Task.TaskStatus.IDENTIFIED || iSelectedTaskStatus == (int)NucleusEnumerators.Task.TaskStatus.IN_DEFINITION)
                {
                    drRows = oDsFields.Tables[0].Select("FIELD_NAME='UOM'");
                    if (drRows != null && drRows.Length != 0)
                        oDsFields.Tables[0].Rows.Remove(drRows[0]);
                }
                // These statuses, plus SIGNAL, also drop DESCRIPTION and WBS_CODE. They are
                // removed outside the sFields pruning, so this happens even if no snapshot
                // existed.
                if (iSelectedTaskStatus == (int)NucleusEnumerators.Task.TaskStatus.IDENTIFIED || iSelectedTaskStatus == (int)NucleusEnumerators.Task.TaskStatus.IN_DEFINITION
                            || iSelectedTaskStatus == (int)NucleusEnumerators.Task.TaskStatus.SIGNAL)
                {
                    drRows = oDsFields.Tables[0].Select("FIELD_NAME='DESCRIPTION'");
                    if (drRows != null && drRows.Length != 0)
                        oDsFields.Tables[0].Rows.Remove(drRows[0]);
                    drRows = oDsFields.Tables[0].Select("FIELD_NAME='WBS_CODE'");
                    if (drRows != null && drRows.Length != 0)
                        oDsFields.Tables[0].Rows.Remove(drRows[0]);
                    //----when the status is identified and in definition---------
                }
                // The rows were removed from the bound table, so the grid is refreshed. The
                // properties are then shown for the key, which may have been resolved above.
                gvTaskDetails.RefreshData();
                ShowTaskCustomProperties(iGenoKey);
                // Success is reported here even when GetUICustomizationDetails returned zero or
                // less and the grid was not rebound.
                iRetVal = 1;
                // Both date-edit checkboxes start indeterminate, so across several tasks neither
                // option reads as on or off until the user picks one.
                this.chkEditSchedulesDates.ThreeState = true;
                this.chkEditSchedulesDates.CheckState = CheckState.Indeterminate;
                this.chkEditActualDates.ThreeState = true;
                this.chkEditActualDates.CheckState = CheckState.Indeterminate;

            }
            catch (Exception oEx)
            {
                // Any exception in the steps above ends the load with -1 and the exception
                // message.
                iRetVal = -1;
                sErr = oEx.Message;
            }
            return iRetVal;
        }
        /// <summary>
        /// Opens the navigation-bar configuration dialog for nbcTasks. It passes the form name,
        /// module name, the number 8, and sControlPath, which CustomizeNavBar sets only for admin
        /// users. Errors are logged, and a failing log call is ignored.
        /// </summary>
        private void nbiConfigure_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // Configuring NavBar

                Utilities.frmConfigureOperations frm = new Utilities.frmConfigureOperations(ref oTools, ref nbcTasks, this.Name, "WorkBreakdown", 8);
                frm.sControlPath = this.sControlPath;
                frm.ShowDialog();

            }
            catch (Exception oEx)
            {
                {
                    try
                    {
                        oTools.ErrorLog(oEx.ToString(), oEx.Message, "nbiConfigure_LinkClicked", this.Name, "WorkBreakDown");
                    }
                    catch
                    { }
                }   
            }
        }

        /// <summary>
        /// Applies the user's stored navigation-bar layout to nbcTasks and records start and end
        /// times in TaskLoadTime.txt. For admins, the layout built in the designer is first saved
        /// to TaskDetailsNavBarOriginal.xml. This save must run before LoadCustomisedNavBar, or the
        /// file would hold the customized layout instead.
        /// </summary>
        private void CustomizeNavBar()
        {
            try { File.AppendAllText(Application.StartupPath + "\\\\" + "TaskLoadTime.txt", "\r\nFORM NAME : frmTaskDetails " + "\r\nEVENT : CustomizeNavBar " + "\r\nOBJECT NAME : " + this.Text + "  " + "\r\nStart Time : " + DateTime.Now + "\r\n"); } catch { }

            try
            {
                string sErrMsg = string.Empty;

                WSecurity.Tools wsecTools = new WSecurity.Tools(ref oTools);

                // Only a result of exactly 1 is treated as admin access. Any other value skips
                // saving the original layout and leaves sControlPath unchanged.
                this.iAdminAccess = wsecTools.GetAdminAccess(oTools.CompileSQL(oTools.LoginName), ref sErrMsg);

                if (iAdminAccess.Equals(1))
                {
                    this.sControlPath = Path.Combine(oTools.ApplicationPath, @"TaskDetailsNavBarOriginal.xml");
                    nbcTasks.SaveToXml(sControlPath);
                }

                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);

                // Any result other than 1 shows the returned message. Exceptions in this block are
                // swallowed, and the end time is still logged.
                if (oDocTools.LoadCustomisedNavBar(ref nbcTasks, this.Name, "WorkBreakdown", 8, ref sErrMsg) != 1)
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch
            {
            }

            try { File.AppendAllText(Application.StartupPath + "\\\\" + "TaskLoadTime.txt", "End Time : " + DateTime.Now + "\r\n"); } catch { }
        }

        /// <summary>
        /// Blocks editing of a property row unless its ENABLED column reads "true", ignoring case
        /// and surrounding spaces. Only the first selected row is checked. With no selection,
        /// e.Cancel is left as it was and the editor opens.
        /// </summary>
        private void gvTaskDetails_ShowingEditor(object sender, CancelEventArgs e)
        {
            try
            {
                int[] iRows = new int[100];
                DataRow[] oDrCurrentRow;
                // The array allocated above is replaced by the selection the grid returns.
                iRows = (grdTaskProperties.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                if (iRows.Length != 0)
                {
                    oDrCurrentRow = new DataRow[iRows.Length];
                    oDrCurrentRow[0] = (grdTaskProperties.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(iRows[0]);


                    // Anything other than "true", including DBNull and "1", cancels the editor.
                    if (oDrCurrentRow[0]["ENABLED"].ToString().Trim().ToUpper().Equals("TRUE"))
                        e.Cancel = false;
                    else
                        e.Cancel = true;
                }

            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "gvTaskDetails_FocusedRowChanged", this.Name, "WorkBreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Tracks the date editor with code 2 in oListClearDates. An empty editor adds 2, and a
        /// non-empty one removes it. Add does not check for duplicates, so if the date is cleared
        /// twice, two later fills are needed before 2 leaves the list.
        /// </summary>
        private void ridtePlanStDate_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Posting first pushes the editor's value into the schedule grid row before the
                // list is updated.
                this.gvScheduleGen.PostEditor();
                DataTable oDtD = ((DataView)this.gcSchedule.DataSource).ToTable().Copy();

                if (((DateEdit)sender).Text.Length > 0)
                {
                    if (this.oListClearDates.Contains(2))
                    {
                        this.oListClearDates.Remove(2);
                    }
                }
                else
                {
                    this.oListClearDates.Add(2);
                }
        }
            catch { }
        }

        /// <summary>
        /// Same logic as the handler above, using code 0 for this date editor.
        /// </summary>
        private void ridteForecastStDt_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                this.gvScheduleGen.PostEditor();
              
                if (((DateEdit)sender).Text.Length > 0)
                    {
                    if (this.oListClearDates.Contains(0))
                    {
                        this.oListClearDates.Remove(0);
                    }
                }
                else
                {
                    this.oListClearDates.Add(0);
                }
            }
            catch { }
        }

        /// <summary>
        /// Same logic, using code 4 for this date editor.
        /// </summary>
        private void ridteActStDt_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                this.gvScheduleGen.PostEditor();
              
                if (((DateEdit)sender).Text.Length > 0)
                {
                    if (this.oListClearDates.Contains(4))
                    {
                        this.oListClearDates.Remove(4);
                    }
                }
                else
                {
                    this.oListClearDates.Add(4);
                }
            }
            catch { }
        }

        /// <summary>
        /// Same logic, using code 3 for this date editor.
        /// </summary>
        private void ridtePlanFinDt_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                this.gvScheduleGen.PostEditor();
              
                if (((DateEdit)sender).Text.Length > 0)
                {
                    if (this.oListClearDates.Contains(3))
                    {
                        this.oListClearDates.Remove(3);
                    }
                }
                else
                {
                    this.oListClearDates.Add(3);
                }
            }
            catch { }
        }

        /// <summary>
        /// Same logic, using code 1 for this date editor.
        /// </summary>
        private void ridteForCastFinDt_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                this.gvScheduleGen.PostEditor();
               
                if (((DateEdit)sender).Text.Length > 0)
                {
                    if (this.oListClearDates.Contains(1))
                    {
                        this.oListClearDates.Remove(1);
                    }
                }
                else
                {
                    this.oListClearDates.Add(1);
                }
        }
            catch { }
        }

        /// <summary>
        /// Text in txtWF locks the PERCENT_COMPLETED property. Emptying txtWF unlocks it only when
        /// no rule set is chosen (combo missing, no value, or value 0 or less) and HasLinkedObjects
        /// is false for the task. If the combo value is not numeric, int.Parse throws into the
        /// empty catch and the state is left as it was.
        /// </summary>
        private void txtWF_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (txtWF.Text.Length > 0)
                {
                    this.SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sErr);
                }
                else
                {
                    if ((this.cmbRuleSet == null || this.cmbRuleSet.SelectedValue == null || int.Parse(this.cmbRuleSet.SelectedValue.ToString()) <= 0)
                    && !HasLinkedObjects(this.iTask_ID))
                    {
                        this.SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), true, ref sErr);
                    }
                }
            }
            catch
            { }
        }
        #endregion


        /// <summary>
        /// Lets the user pick predecessor tasks in frmTaskFromWBS. When iTask_ID is positive, it
        /// validates the new links through the LINK_TASK schema. The picks are then merged into
        /// RELATIONSHIP_DETAILS, and the tree is rebound to show only rows whose STATUS is not "D".
        /// No links are saved here; the STATUS and IS_ORIGINAL columns record what changed.
        /// </summary>
        private void btnAddTask_Click(object sender, EventArgs e)
        {
            DataSet oDataSetSelected = new DataSet();
            string sDefaultValues = string.Empty;
            int iResult = -1;
            Nucleus_GateWay.cWorkBreakdownStructure oWBS = null;

            try
            {
                // Builds the exclusion list for the picker: the current task id, then each
                // relationship row's TASK_ID. For example, task 12 with rows holding 30 and 31
                // gives "12,30,31".
                sDefaultValues = iTask_ID.ToString();
                if (this.oDsRelationship != null && oDsRelationship.Tables.Count > 0)
                {
                    for (int i = 0; i < this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Rows.Count; i++)
                        sDefaultValues = sDefaultValues + "," + this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Rows[i]["TASK_ID"].ToString();
                }

                Timesheet.frmTaskFromWBS oTaskAddition = new Timesheet.frmTaskFromWBS(ref oTools, this.iOrder_ID, this.sOrderName, ref oDataSetSelected);

                oTaskAddition.TaskIdsNotIn = sDefaultValues.Trim();
                oTaskAddition.StartPosition = FormStartPosition.CenterScreen;
                oTaskAddition.ShowDialog();
                oDataSetSelected = oTaskAddition.oDsSelectedTask;

                // Nothing is changed when the dialog returns no data set or no selected rows.
                if (oDataSetSelected == null || oDataSetSelected.Tables.Count < 1 || oDataSetSelected.Tables[0].Rows.Count < 1)
                    return;

                //----ADD THE NEW TASKS TO RELATIONSHIP IN HEAR ITSELF
                string sErrMsg = string.Empty;

                DataSet ods = new DataSet();
                if (oWBS == null)
                    oWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                // Fetches an empty input schema for linking. A non-success code or an empty result
                // throws with the returned message, which the general catch shows and logs.
                if (oWBS.GetSchema_Task(NucleusEnumerators.Task.Operations.LINK_TASK, ref ods,
                    ref sErrMsg) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS ||
                    ods == null || ods.Tables.Count == 0)
                {
                    throw new Exception(sErrMsg);
                }

                DataRow drNew = null;
                // One INPUT_MAIN row names the current task. Each picked task becomes a link row
                // with type FS and lag 0, and all rows carry PROCESS_ID 1.
                drNew = ods.Tables["INPUT_MAIN"].NewRow();
                drNew["PROCESS_ID"] = 1;
                drNew["TASK_ID"] = iTask_ID;
                ods.Tables["INPUT_MAIN"].Rows.Add(drNew);

                DataRow drLink = null;
                for (int i = 0; i <= oDataSetSelected.Tables[0].Rows.Count - 1; i++)
                {
                    drLink = ods.Tables["INPUT_TASK_LINKED_WBS_CREATE"].NewRow();
                    drLink["PROCESS_ID"] = 1;
                    drLink["PRE_TASK_ID"] = oDataSetSelected.Tables[0].Rows[i]["TASK_ID"];
                    drLink["TYPE"] = "FS";
                    drLink["LAG"] = 0;
                    ods.Tables["INPUT_TASK_LINKED_WBS_CREATE"].Rows.Add(drLink);
                }
                ods.AcceptChanges();
                // Validation runs only when the task has a positive id. Its error text comes back
                // in the field sErr, not the local sErrMsg.
                if (iTask_ID > 0)
                {
                    if (oWBS.ValidateTaskLinking(ref ods, ref sErr) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        throw new Exception(sErr);
                }

                // Creates the table if it does not exist yet. The column checks that follow add
                // any missing column, so the row assignments and the STATUS filter below always
                // find their columns.
                if (this.oDsRelationship == null || this.oDsRelationship.Tables.Count < 1 || this.oDsRelationship.Tables[0] == null)
                {
                    this.oDsRelationship = new DataSet();
                    this.oDsRelationship.Tables.Add("RELATIONSHIP_DETAILS");
                }

                if (!this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Columns.Contains("PRE_TASK_ID"))
                    this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Columns.Add("PRE_TASK_ID", Type.GetType("System.Int32"));

                if (!this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Columns.Contains("TASK_ID"))
                    this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Columns.Add("TASK_ID", Type.GetType("System.Int32"));

                if (!this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Columns.Contains("TASK_NAME"))
                    this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Columns.Add("TASK_NAME", Type.GetType("System.String"));

                if (!this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Columns.Contains("TASK_CODE"))
                    this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Columns.Add("TASK_CODE", Type.GetType("System.String"));

                if (!this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Columns.Contains("TYPE"))
                    this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Columns.Add("TYPE", Type.GetType("System.String"));

                if (!this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Columns.Contains("LAG"))
                    this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Columns.Add("LAG", Type.GetType("System.Int32"));

                if (!this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Columns.Contains("REMARK"))
                    this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Columns.Add("REMARK", Type.GetType("System.String"));

                if (!this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Columns.Contains("STATUS"))
                    this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Columns.Add("STATUS", Type.GetType("System.String"));

                if (!this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Columns.Contains("IS_ORIGINAL"))
                    this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Columns.Add("IS_ORIGINAL", Type.GetType("System.Int32"));


                DataRow drPredecessors = null;
                for (int iRowsCount = 0; iRowsCount <= oDataSetSelected.Tables[0].Rows.Count - 1; iRowsCount++)
                {
                    // An existing link is not duplicated, only re-marked. An original row gets
                    // "U", and a row added earlier in the form keeps "A". Each Select repeats the
                    // same filter and takes the first match.
                    if (this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Select("PRE_TASK_ID = '" + oDataSetSelected.Tables[0].Rows[iRowsCount]["TASK_ID"].ToString().Trim() + "'").Length > 0)
                    {
                        if (this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Select("PRE_TASK_ID = '" + oDataSetSelected.Tables[0].Rows[iRowsCount]["TASK_ID"].ToString().Trim() + "'")[0]["IS_ORIGINAL"].ToString().Trim().Equals("1"))
                            this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Select("PRE_TASK_ID = '" + oDataSetSelected.Tables[0].Rows[iRowsCount]["TASK_ID"].ToString().Trim() + "'")[0]["STATUS"] = "U";
                        else
                            this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Select("PRE_TASK_ID = '" + oDataSetSelected.Tables[0].Rows[iRowsCount]["TASK_ID"].ToString().Trim() + "'")[0]["STATUS"] = "A";
                    }
                    else
                    {
                        // New links are marked "A" with IS_ORIGINAL 0. btnRemoveTask relies on
                        // that flag to drop them outright rather than mark them deleted.
                        drPredecessors = this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].NewRow();
                        drPredecessors["PRE_TASK_ID"] = oDataSetSelected.Tables[0].Rows[iRowsCount]["TASK_ID"];
                        drPredecessors["TASK_ID"] = iTask_ID;
                        drPredecessors["TASK_NAME"] = oDataSetSelected.Tables[0].Rows[iRowsCount]["TASK_NAME"];
                        drPredecessors["TASK_CODE"] = oDataSetSelected.Tables[0].Rows[iRowsCount]["TASK_CODE"];
                        drPredecessors["TYPE"] = "FS";
                        drPredecessors["LAG"] = DBNull.Value;
                        drPredecessors["REMARK"] = "";
                        drPredecessors["STATUS"] = "A";
                        drPredecessors["IS_ORIGINAL"] = 0;
                        this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].Rows.Add(drPredecessors);
                    }
                }
                // After AcceptChanges the row states no longer show these edits, so STATUS is the
                // only record of which links were added, updated or deleted.
                this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].AcceptChanges();

                // Keying nodes by PRE_TASK_ID matches the merge above, which keeps one row per
                // predecessor. The row filter hides links marked "D" without removing them.
                xtlPredecessors.BeginUpdate();
                xtlPredecessors.KeyFieldName = "PRE_TASK_ID";
                this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].DefaultView.RowFilter = "STATUS <> 'D'";
                xtlPredecessors.DataSource = this.oDsRelationship.Tables["RELATIONSHIP_DETAILS"].DefaultView;
                xtlPredecessors.EndUpdate();
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "btnAddTask_Click", this.Name, "WorkBreakDown");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Removes the selected predecessor links from RELATIONSHIP_DETAILS. Links flagged
        /// IS_ORIGINAL "1" are kept and marked "D", so the deletion stays recorded. Any other link
        /// is deleted from the table.
        /// </summary>
        private void btnRemoveTask_Click(object sender, EventArgs e)
        {
            DataTable oDtD = new DataTable();

            try 
	        {	        
		        // With no tree, no data or no selection, an ApplicationException is thrown. The
		        // handler below only logs it, so no message box appears.
		        if (xtlPredecessors == null || xtlPredecessors.DataSource == null ||
            xtlPredecessors.Selection.Count < 1)
                    throw new ApplicationException(MsgManager.GetMessage("M_10006"));

                if (this.oDsRelationship != null && oDsRelationship.Tables.Count > 0 && oDsRelationship.Tables[0].Rows.Count > 0)
                {
                    // STATUS is added if absent, so the "D" mark and the row filter both have a
                    // column to use.
                    if (!oDsRelationship.Tables[0].Columns.Contains("STATUS"))
                        oDsRelationship.Tables[0].Columns.Add("STATUS", Type.GetType("System.String"));

                    for (int iCount = 0; iCount < this.xtlPredecessors.Selection.Count; iCount++)
                    {
                         // Only the first row with the selected PRE_TASK_ID is affected, and a
                         // selection with no matching row is skipped.
                         if (oDsRelationship.Tables[0].Select("PRE_TASK_ID = '" + xtlPredecessors.Selection[iCount]["PRE_TASK_ID"].ToString() + "'").Length > 0)
                           if (this.oDsRelationship.Tables[0].Select("PRE_TASK_ID = '" + xtlPredecessors.Selection[iCount]["PRE_TASK_ID"].ToString() + "'")[0]["IS_ORIGINAL"].ToString().Trim().ToUpper().Equals("1"))
                                this.oDsRelationship.Tables[0].Select("PRE_TASK_ID = '" + xtlPredecessors.Selection[iCount]["PRE_TASK_ID"].ToString() + "'")[0]["STATUS"] = "D";
                            else
                                this.oDsRelationship.Tables[0].Rows.Remove(oDsRelationship.Tables[0].Select("PRE_TASK_ID = '" + xtlPredecessors.Selection[iCount]["PRE_TASK_ID"].ToString() + "'")[0]);
                    }

                    // Commits the edits, then reapplies the filter so rows marked "D" disappear
                    // from the tree while staying in the table.
                    oDsRelationship.Tables[0].AcceptChanges();
                    //-----Need to Apply RowFilter
                    this.oDsRelationship.Tables[0].DefaultView.RowFilter = "STATUS <> 'D'";
                    xtlPredecessors.DataSource = this.oDsRelationship.Tables[0].DefaultView;
                }
	        }
	        catch (Exception oEx)
	        {
                try
		        {
			        oTools.ErrorLog(oEx.ToString(), oEx.Message, "btnRemoveTask_Click", this.Name, "WorkBreakDown");
		        }
		        catch
		        {}
	        }
        }

        /// <summary>
        /// While something is dragged over the tab control, this allows a copy drop and styles the
        /// Related Item and Correspondence headers in bold italic royal blue. If the pointer is
        /// over one of those two headers, that page is selected. The reset handlers only switch off
        /// the Use flags, which returns the headers to their default look.
        /// </summary>
        private void xtcTaskProperties_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                e.Effect = DragDropEffects.Copy;
                // Drag coordinates are in screen space, so they are converted to client
                // coordinates before the header hit test.
                XtraTabHitInfo tabInfo = this.xtcTaskProperties.CalcHitInfo(xtcTaskProperties.PointToClient(new Point(e.X, e.Y)));
                this.xtpRelatedItem.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
                this.xtpRelatedItem.LookAndFeel.UseDefaultLookAndFeel = false;
                this.xtpRelatedItem.Appearance.Header.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.xtpRelatedItem.Appearance.Header.ForeColor = System.Drawing.Color.RoyalBlue;
                this.xtpRelatedItem.Appearance.Header.Options.UseForeColor = true;
                this.xtpRelatedItem.Appearance.Header.Options.UseFont = true;
                this.xtpCorrespondence.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
                this.xtpCorrespondence.LookAndFeel.UseDefaultLookAndFeel = false;
                this.xtpCorrespondence.Appearance.Header.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.xtpCorrespondence.Appearance.Header.ForeColor = System.Drawing.Color.RoyalBlue;
                this.xtpCorrespondence.Appearance.Header.Options.UseForeColor = true;
                this.xtpCorrespondence.Appearance.Header.Options.UseFont = true;
                // Page is null when the pointer is not over any tab header. In that case the
                // selected page does not change.
                if (tabInfo.Page != null)
                {
                    if ((tabInfo.Page.Name == "xtpRelatedItem") || (tabInfo.Page.Name == "xtpCorrespondence"))
                        this.xtcTaskProperties.SelectedTabPage = tabInfo.Page;
                }
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "xtcTaskProperties_DragOver", this.Name, "WorkBreakDown");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Turning off the Use flags makes both headers show their default font and color again.
        /// The styled font and color stay assigned for the next drag.
        /// </summary>
        private void xtcTaskProperties_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                this.xtpRelatedItem.Appearance.Header.Options.UseForeColor = false;
                this.xtpRelatedItem.Appearance.Header.Options.UseFont = false;
                this.xtpCorrespondence.Appearance.Header.Options.UseForeColor = false;
                this.xtpCorrespondence.Appearance.Header.Options.UseFont = false;
            }
            catch { }
        }

        /// <summary>
        /// Drop on the form resets both headers in the same way as a mouse-up.
        /// </summary>
        private void frmTaskDetails_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                this.xtpRelatedItem.Appearance.Header.Options.UseForeColor = false;
                this.xtpRelatedItem.Appearance.Header.Options.UseFont = false;
                this.xtpCorrespondence.Appearance.Header.Options.UseForeColor = false;
                this.xtpCorrespondence.Appearance.Header.Options.UseFont = false;
            }
            catch { }
        }

        /// <summary>
        /// Leaving the form mid-drag also resets both headers, so the highlight does not remain
        /// after a cancelled drag.
        /// </summary>
        private void frmTaskDetails_DragLeave(object sender, EventArgs e)
        {
            try
            {
                this.xtpRelatedItem.Appearance.Header.Options.UseForeColor = false;
                this.xtpRelatedItem.Appearance.Header.Options.UseFont = false;
                this.xtpCorrespondence.Appearance.Header.Options.UseForeColor = false;
                this.xtpCorrespondence.Appearance.Header.Options.UseFont = false;
            }
            catch { }
        }

        /// <summary>
        /// Applies the same header styling as the tab control's DragOver. It does not set a drop
        /// effect or switch pages.
        /// </summary>
        private void frmTaskDetails_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                this.xtpRelatedItem.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
                this.xtpRelatedItem.LookAndFeel.UseDefaultLookAndFeel = false;
                this.xtpRelatedItem.Appearance.Header.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.xtpRelatedItem.Appearance.Header.ForeColor = System.Drawing.Color.RoyalBlue;
                this.xtpRelatedItem.Appearance.Header.Options.UseForeColor = true;
                this.xtpRelatedItem.Appearance.Header.Options.UseFont = true;
                this.xtpCorrespondence.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
                this.xtpCorrespondence.LookAndFeel.UseDefaultLookAndFeel = false;
                this.xtpCorrespondence.Appearance.Header.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.xtpCorrespondence.Appearance.Header.ForeColor = System.Drawing.Color.RoyalBlue;
                this.xtpCorrespondence.Appearance.Header.Options.UseForeColor = true;
                this.xtpCorrespondence.Appearance.Header.Options.UseFont = true;
            }
            catch { }
        }

        /// <summary>
        /// Drop on the tab control clears the header highlight, matching the form-level drop
        /// handler.
        /// </summary>
        private void xtcTaskProperties_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                this.xtpRelatedItem.Appearance.Header.Options.UseForeColor = false;
                this.xtpRelatedItem.Appearance.Header.Options.UseFont = false;
                this.xtpCorrespondence.Appearance.Header.Options.UseForeColor = false;
                this.xtpCorrespondence.Appearance.Header.Options.UseFont = false;
            }
            catch { }
        }

        #region ENUMS

        #endregion
    }
}
