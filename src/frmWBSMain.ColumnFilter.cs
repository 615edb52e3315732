/*
 * Handles bulk updates of an internal status code on the selected tasks, the toolbar combo box
 * that finds and focuses a column, a permission check on the selected tasks, and opening the
 * spectre view or workspace documents for one task. Throughout, iActiveView picks the source of
 * the selection: 0 reads nodes from the tree list xtlTasks, and 1 reads rows from the focused
 * GridView of grdTasks. The bulk update splits the selection into eligible tasks and rejected
 * ones. Rejected tasks go into the form-level table oDtHelps and are shown to the user before
 * ShowBulkUpdateReceiptDetails runs and an audit entry is written per task. The combo box handlers
 * all route the selected value to FocusTreeColumn or FocusGridColumn. CheckTaskGeno_Permission
 * falls back to CollectSelectedTaskDetails when the caller passes no usable TASKS table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using Utilities;
using DevExpress.XtraGrid.Columns;
using Shared;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using WSecurity;

namespace WorkBreakdown
{
    public partial class frmWBSMain : System.Windows.Forms.Form, Shared.IWBS
    {
        #region gcUpdateICode_Click
        /// <summary>
        /// Applies one internal status update to every selected task that is neither completed nor
        /// a summary task. In tree view (iActiveView 0), eligible IDs are packed at the front of
        /// the arrays by the counter iTEMP_ID. In grid view, they stay at their selection position.
        /// When some tasks are rejected, a dialog lists them and lets the user cancel. When none
        /// are eligible, the user may view the rejected list instead. The finally block runs on
        /// every exit, including the early returns.
        /// </summary>
        private void BulkUpdateInternalStatusDetails()
        {
            DataTable oDtTasks = new DataTable();
            int[] iSelectedRows = null;
            DataRow oDr = null;
            DataRow oDrFirst = null;
            int iSelTasks = 0;
            string sErrormsg = string.Empty;
            int iReturn = -1;
            int iTaskID=-1;
            int iStatus=-1;
            int iWf_Team_Id = -1;
            int iIs_Summary=-1;
            int iTEMP_ID = -1;
            int iGenoKey = 0;
            int iWfKey = -1;

            bool bHasWorkFlow = false;
            bool bCanDelete = false;
            bool bInvalidCodeMessging = false;
            int iWorkFlowType = -1;
            CSecurity oSecurity = new CSecurity(ref oTools);
            // oDtHelps is shared with the rest of the form and is reset here. If the permission
            // check below returns early, it stays null.
            oDtHelps = null;           
            string sInternalStatus = string.Empty;

            Workflow.cWorkFlow oWFTools = new Workflow.cWorkFlow(ref oTools);           

            try
            {
                // Without edit-WBS permission nothing is read or changed. The finally block still
                // sets bRefresh and clears sTaskIdsSelected.
                if (!bEdit_Wbs_Permission)
                {
                    MessageBox.Show(sEditWBSPermissionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);                   
                    return;
                }
               
                // Collects one row per rejected task, with a reason in Comments. This table feeds
                // both the continue/cancel dialog and the help grid.
                oDtHelps = new DataTable();
                oDtHelps.Columns.Add("TASK_ID", typeof(int));
                oDtHelps.Columns.Add("Comments");
                oDtHelps.Columns.Add("Serial Number");
                oDtHelps.Columns.Add("Task Name");
                oDtHelps.Columns.Add("Task Code");

                if (iActiveView == 0)
                {
                    // Clone copies only the schema of the tree's data, so oDtTasks starts with no
                    // rows.
                    oDtTasks = ((DataView)xtlTasks.DataSource).ToTable().Clone();

                    if (xtlTasks.Selection != null)
                    {
                        // Both arrays are sized to the whole selection, while only eligible tasks
                        // fill the front slots. Example: select 3 tasks where the middle one is a
                        // summary; the arrays end as [id1, id3, 0] and [g1, g3, 0].
                        int[] iArrVTaskid = new int[xtlTasks.Selection.Count];
                        int[] iArrSelectedTaskid = new int[xtlTasks.Selection.Count];                       

                        List<int> myList = new List<int>();
                        int iTASK_REVNO = -1;

                        iSelTasks = xtlTasks.Selection.Count;
                        if (iSelTasks == 0)
                        {
                            return;
                        }

                        // Reads the first selected node's row by its node Id from a fresh table
                        // built from the tree's DataView. oDr supplies the Task Code written for
                        // rejected tasks below.
                        oDr = ((DataView)xtlTasks.Selection[0].TreeList.DataSource).ToTable().Rows[xtlTasks.Selection[0].Id];

                        iTEMP_ID = 0;
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode xtn in xtlTasks.Selection)
                        {
                            // TryParse writes 0 when a value does not parse. A blank IS_SUMMARY
                            // therefore counts as a non-summary task, and a blank STATUS counts as
                            // status 0.
                            int.TryParse(xtn["TASK_ID"].ToString(), out iTaskID);
                            int.TryParse(xtn["STATUS"].ToString(), out iStatus);
                            int.TryParse(xtn["WF_TEAM_ID"].ToString(), out iWf_Team_Id);
                            int.TryParse(xtn["IS_SUMMARY"].ToString(), out iIs_Summary);
                            int.TryParse(xtn["GENO_KEY"].ToString(), out iGenoKey);
                            
                            iWorkFlowType = oWFTools.HasWorkFlow(iTaskID, "TSK", ref bHasWorkFlow, ref iWfKey, ref sErrormsg);

                            sInternalStatus = string.Empty;
                            bInvalidCodeMessging = false;

                            // A task is eligible only when its status differs from CMPD and
                            // IS_SUMMARY is 0. Both sides are turned into strings of the same int,
                            // so this works like an int comparison.
                            if (((iStatus.ToString() != ((int)Shared.NucleusEnumerators.TaskStatus.CMPD).ToString()) && (iIs_Summary == 0)))
                            {
                                // The task ID, GUIDED_UNGUIDED value and TASK_REVNO are stored
                                // together at position iTEMP_ID. Because of this, myList[i] and
                                // iArrSelectedTaskid[i] describe the same task when the log
                                // entries are written.
                                int.TryParse(xtn["TASK_ID"].ToString(), out iArrSelectedTaskid[iTEMP_ID]);
                                int.TryParse(xtn["GUIDED_UNGUIDED"].ToString(), out iArrVTaskid[iTEMP_ID]);
                                int.TryParse(xtn["TASK_REVNO"].ToString(), out iTASK_REVNO);
                                myList.Add(iTASK_REVNO);
                                iTEMP_ID += 1;
                            }
                            else
                            {
                                DataRow oDrtemp = oDtHelps.NewRow();
                                oDrtemp["TASK_ID"] = iTaskID.ToString();
                                oDrtemp["Serial Number"] = xtn["SLNO"].ToString();
                                oDrtemp["Task Name"] = xtn["TASK_NAME"].ToString();
                                if (oDr.Table.Columns.Contains("TASK_CODE") && oDr["TASK_CODE"].ToString().Length > 0)
                                    oDrtemp["Task Code"] = oDr["TASK_CODE"].ToString();
                                else
                                    oDrtemp["Task Code"] = "";
                                // The summary test runs first, so a completed parent task gets the
                                // parent-task message rather than the completed-task one.
                                if (iIs_Summary != 0)
                                    oDrtemp["Comments"] = "You can not update Internal Status Code for a Parent Task.";
                                else if (iStatus.ToString() == ((int)NucleusEnumerators.TaskStatus.CMPD).ToString())
                                    oDrtemp["Comments"] = "You can not update Internal Status Code for a Completed Task.";

                                oDtHelps.Rows.Add(oDrtemp);
                            }

                        }


                        // iTEMP_ID counts the eligible tasks. At least one is needed before the
                        // update is attempted.
                        if (iTEMP_ID > 0)
                        {
                            // When some tasks were rejected, the dialog lists them and asks
                            // whether to continue. An iCanDelete value of -1 stops the method
                            // before any update.
                            if (oDtHelps != null && oDtHelps.Rows.Count > 0)
                            {
                                frmTaskDeleteOption ofrmTaskDeleteOption = new frmTaskDeleteOption(ref oTools, oDtHelps, "", false, "", oDtHelps.Rows.Count);
                                ofrmTaskDeleteOption.sLabelMsg = "You can not update Internal Status Code for the following Task(s).\r\n Do you want to continue ?";
                                ofrmTaskDeleteOption.iCallForBulkUpdIntStat = 1;
                                ofrmTaskDeleteOption.StartPosition = FormStartPosition.CenterScreen;
                                ofrmTaskDeleteOption.ShowDialog();
                                if (ofrmTaskDeleteOption.iCanDelete == -1) return;
                            }

                            Document.DocumentTools oResponseTools = new Document.DocumentTools(ref oTools);
                            // Passes the "TKI" code with the two parallel arrays, including any
                            // trailing zero slots. Only a return value of 1 counts as success; any
                            // other value shows sErrormsg.
                            iReturn = oResponseTools.ShowBulkUpdateReceiptDetails("TKI", iArrSelectedTaskid, iArrVTaskid, ref sErrormsg);                       

                            if (iReturn != 1)
                            {
                                MessageBox.Show(sErrormsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                try
                                {
                                    // The inner try keeps a failure in ErrorLog from reaching the
                                    // outer catch, which would show a second, generic error box.
                                    oTools.ErrorLog(sErrormsg, sErrormsg, "", this.Name, "WorkBreakdown");
                                }
                                catch { }
                            }

                            // Writes one Update audit entry per eligible task, pairing each ID
                            // with its revision number by index. This runs whether or not the
                            // update call returned 1.
                            if (xtlTasks.Selection.Count > 0)
                            {
                                string strErrorCode = string.Empty;
                                for (int i = 0; i < myList.Count; i++)
                                {
                                    oTools.WriteLog(Shared.Enumerators.LogOperations.Update, Enumerators.Objects.TASK, iArrSelectedTaskid[i], myList[i], 0, "Internal Status Code Updated", ref strErrorCode);
                                }
                                myList = null;
                            }
                        }
                        else
                        {                            
                            // Runs only when no selected task was eligible. The question box
                            // defaults to No; answering Yes shows the rejected tasks in a help
                            // grid keyed on TASK_ID.
                            DialogResult eDialog = MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4368"), 2100155, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                            if (eDialog == DialogResult.Yes)
                            {
                                DataSet oDsResult = new DataSet();
                                // A DataTable can belong to only one DataSet. Adding a copy leaves
                                // the form-level oDtHelps free of oDsResult.
                                DataTable oDtResult = oDtHelps.Copy();
                                oDsResult.Tables.Add(oDtResult);
                                frmHelpGrid ofrmHelp = new frmHelpGrid("Update Internal Response.", oDsResult, "TASK_ID");
                                ofrmHelp.ShowDialog();
                                return;
                            }
                        }

                    }

                }
                else if (iActiveView == 1)
                {
                    // Grid view: same rules as the tree branch, but the selection comes from row
                    // handles of the focused GridView.
                    oDtTasks = ((DataView)grdTasks.DataSource).ToTable().Clone();
                    iSelectedRows = ((GridView)(grdTasks.FocusedView as GridView)).GetSelectedRows();
                    if (iSelectedRows == null)
                    {
                        return;
                    }
                    iSelTasks = iSelectedRows.Length;
                    // Unlike the tree branch, these arrays are indexed by selection position, so
                    // rejected rows leave zeros in place. Example: 3 selected rows where the
                    // middle one is completed gives [id1, 0, id3]. lstUpdatedTaskIds keeps the
                    // packed list of IDs needed for logging.
                    int[] iArrVTaskid = new int[iSelectedRows.Length];
                    int[] iArrSelectedTaskid = new int[iSelectedRows.Length];

                    List<int> myList = new List<int>();
                    List<int> lstUpdatedTaskIds = new List<int>();
                    int iTASK_REVNO = -1;

                    if (iSelTasks > 0)
                    {
                        int i;
                        // oDr is the row of the first selected handle. As in the tree branch, it
                        // supplies the Task Code for rejected rows.
                        oDr = ((GridView)(grdTasks.FocusedView as GridView)).GetDataRow(iSelectedRows[0]);
                        i = 0;
                        for (i = 0; i < iSelectedRows.Length; i++)
                        {
                            oDrFirst = ((GridView)(grdTasks.FocusedView as GridView)).GetDataRow(iSelectedRows[i]);
                            // Handles that have no DataRow are skipped and are neither updated nor
                            // listed as rejected.
                            if (oDrFirst != null)
                            {
                                int.TryParse(oDrFirst["TASK_ID"].ToString(), out iTaskID);
                                int.TryParse(oDrFirst["STATUS"].ToString(), out iStatus);
                                int.TryParse(oDrFirst["WF_TEAM_ID"].ToString(), out iWf_Team_Id);
                                int.TryParse(oDrFirst["IS_SUMMARY"].ToString(), out iIs_Summary);
                                int.TryParse(oDrFirst["GENO_KEY"].ToString(), out iGenoKey);

                                iWorkFlowType = oWFTools.HasWorkFlow(iTaskID, "TSK", ref bHasWorkFlow, ref iWfKey, ref sErrormsg);

                                sInternalStatus = string.Empty;
                                bInvalidCodeMessging = false;
                                if (((iStatus.ToString() != ((int)Shared.NucleusEnumerators.TaskStatus.CMPD).ToString()) && (iIs_Summary == 0)))
                                {
                                    int.TryParse(oDrFirst["TASK_ID"].ToString(), out iArrSelectedTaskid[i]);                        
                                    // Appended together with myList, so lstUpdatedTaskIds[k] and
                                    // myList[k] always refer to the same task.
                                    lstUpdatedTaskIds.Add(iArrSelectedTaskid[i]);
                                    int.TryParse(oDrFirst["TASK_REVNO"].ToString(), out iTASK_REVNO);
                                    myList.Add(iTASK_REVNO);

                                    // In grid view, each eligible slot of the second array is set
                                    // to 0 instead of being read from GUIDED_UNGUIDED.
                                    iArrVTaskid[i] = 0;
                                }
                                else
                                {
                                    DataRow oDrtemp = oDtHelps.NewRow();
                                    oDrtemp["TASK_ID"] = iTaskID.ToString();
                                    oDrtemp["Serial Number"] = oDrFirst["SLNO"].ToString();
                                    oDrtemp["Task Name"] = oDrFirst["TASK_NAME"].ToString();
                                    if (oDr.Table.Columns.Contains("TASK_CODE") && oDr["TASK_CODE"].ToString().Length > 0)
                                        oDrtemp["Task Code"] = oDr["TASK_CODE"].ToString();
                                    else
                                        oDrtemp["Task Code"] = "";
                                    // Same precedence as the tree branch: summary first, then
                                    // completed. Here the texts come from the message manager.
                                    if (iIs_Summary != 0)
                                        oDrtemp["Comments"] = WMsg.MsgManager.GetMessage("M_17032");
                                    else if (iStatus.ToString() == ((int)NucleusEnumerators.TaskStatus.CMPD).ToString())
                                        oDrtemp["Comments"] = WMsg.MsgManager.GetMessage("M_17033");

                                    oDtHelps.Rows.Add(oDrtemp);
                                }
                            }
                        }

                        // myList holds one entry per eligible row, so a count above zero plays the
                        // role iTEMP_ID plays in the tree branch.
                        if (myList.Count > 0)
                        {                            
                            if (oDtHelps != null && oDtHelps.Rows.Count > 0)
                            {
                                frmTaskDeleteOption ofrmTaskDeleteOption = new frmTaskDeleteOption(ref oTools, oDtHelps, "", false, "", oDtHelps.Rows.Count);
                                ofrmTaskDeleteOption.sLabelMsg = "You can not update Internal Status Code for the following Task(s).\r\n Do you want to continue ?";
                                ofrmTaskDeleteOption.iCallForBulkUpdIntStat = 1;
                                ofrmTaskDeleteOption.StartPosition = FormStartPosition.CenterScreen;
                                ofrmTaskDeleteOption.ShowDialog();
                                if (ofrmTaskDeleteOption.iCanDelete == -1) return;
                            }

                            Document.DocumentTools oResponseTools = new Document.DocumentTools(ref oTools);
                            iReturn = oResponseTools.ShowBulkUpdateReceiptDetails("TKI", iArrSelectedTaskid, iArrVTaskid, ref sErrormsg);

                            if (iReturn != 1)
                            {
                                MessageBox.Show(sErrormsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                try
                                {
                                    oTools.ErrorLog(sErrormsg, sErrormsg, "", this.Name, "WorkBreakdown");
                                }
                                catch { }
                            }

                            if (iSelectedRows.Length > 0)
                            {
                                string strErrorCode = string.Empty;
                                for (int k = 0; k < myList.Count; k++)
                                {
                                    // Uses the packed lstUpdatedTaskIds rather than
                                    // iArrSelectedTaskid, whose indexes include the rejected
                                    // slots.
                                    oTools.WriteLog(Shared.Enumerators.LogOperations.Update, Enumerators.Objects.TASK, lstUpdatedTaskIds[k], myList[k], 0, "Internal Status Code Updated", ref strErrorCode);
                                }
                                myList = null;
                            }
                        }
                        else
                        {
                            DialogResult eDialog = MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4368"), 2100155, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                            if (eDialog == DialogResult.Yes)
                            {
                                DataSet oDsResult = new DataSet();
                                DataTable oDtResult = oDtHelps.Copy();
                                oDsResult.Tables.Add(oDtResult);
                                frmHelpGrid ofrmHelp = new frmHelpGrid("Update Internal Response.", oDsResult, "TASK_ID");
                                ofrmHelp.ShowDialog();
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // Any unexpected exception shows a generic message to the user. The full exception
                // text goes only to the error log.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1169"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
               
            }
            finally
            {
                // On every exit the view is flagged for refresh and the stored selected-task IDs
                // are cleared.
                oDtTasks = null;
                oDr = null;
                sErrormsg = null;
                bRefresh = true;
                sTaskIdsSelected = string.Empty;
            }
        
        }
        #endregion gcUpdateICode_Click
       
        #region Column Filter
        #region tscmbColumnFilter_KeyDown
        /// <summary>
        /// Up and Down are left to the combo box for moving through the list. Any other key opens
        /// the list, and Return focuses the chosen column in the active view.
        /// </summary>
        private void tscmbColumnFilter_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
                {
                    return;
                }
                // Opening the list on each key lets the user see the matching column names while
                // typing.
                if (!tscmbColumnFilter.DroppedDown)
                {
                    tscmbColumnFilter.DroppedDown = true;
                }
                if (e.KeyCode == Keys.Return)
                {
                    try
                    {
                        if (iActiveView == 0)
                        {
                            if (tscmbColumnFilter.ComboBox.SelectedValue != null)
                            {
                                FocusTreeColumn(tscmbColumnFilter.ComboBox.SelectedValue.ToString());
                            }
                        }
                        else if (iActiveView == 1)
                        {
                            if (tscmbColumnFilter.ComboBox.SelectedValue != null)
                            {
                                FocusGridColumn(tscmbColumnFilter.ComboBox.SelectedValue.ToString());
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion tscmbColumnFilter_KeyDown
        #region tscmbColumnFilter_SelectedIndexChanged
        /// <summary>
        /// Focuses the selected column in the active view as soon as the user picks an entry.
        /// Nothing happens when there is no selected value.
        /// </summary>
        private void tscmbColumnFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (iActiveView == 0)
                {
                    if (tscmbColumnFilter.ComboBox.SelectedValue != null) FocusTreeColumn(tscmbColumnFilter.ComboBox.SelectedValue.ToString());
                }
                else if (iActiveView == 1)
                {
                    if (tscmbColumnFilter.ComboBox.SelectedValue != null) FocusGridColumn(tscmbColumnFilter.ComboBox.SelectedValue.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Restores the default cursor even when focusing the column fails.
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion tscmbColumnFilter_SelectedIndexChanged
        #region tscmbColumnFilter_TextUpdate
        /// <summary>
        /// Gives live feedback while typing. Empty text resets the tree headers and reopens the
        /// full list. Text that begins some entry (FindString does not return -1) stays black and
        /// keeps the list open. Text matching no entry turns red and closes the list.
        /// </summary>
        private void tscmbColumnFilter_TextUpdate(object sender, EventArgs e)
        {
            try
            {
                tscmbColumnFilter.AllowDrop = true;
                string sLastText;
                int iColumnsCount = 0;
                if (tscmbColumnFilter.Text == string.Empty)
                {
                    tscmbColumnFilter.ForeColor = System.Drawing.Color.Black;
                    // Closing and then reopening the list makes it redraw for the new text.
                    tscmbColumnFilter.DroppedDown = false;
                    tscmbColumnFilter.DroppedDown = true;
                    // Only the tree list headers are reset here, back to the default control
                    // colour, whichever view is active.
                    for (int i = 0; i < xtlTasks.Columns.Count; i++)
                    {
                        xtlTasks.Columns[i].AppearanceHeader.ForeColor = DevExpress.Utils.AppearanceDefault.Control.ForeColor;
                    }
                    return;
                }
                if (tscmbColumnFilter.FindString(tscmbColumnFilter.Text) != -1)
                {
                    tscmbColumnFilter.ForeColor = System.Drawing.Color.Black;
                    sLastText = tscmbColumnFilter.Text;
                    // The text is cleared while the list reopens and then put back. Example:
                    // typing "Sta" restores "Sta" with the caret at position 3, so the next key
                    // adds to the end.
                    tscmbColumnFilter.Text = "";
                    tscmbColumnFilter.DroppedDown = false;
                    tscmbColumnFilter.DroppedDown = true;
                    // Note that this is piggy-backing
                    // for the autocomplete function.
                    tscmbColumnFilter.ComboBox.Text = sLastText;
                    tscmbColumnFilter.SelectionStart = sLastText.Length;
                    tscmbColumnFilter.DroppedDown = true;
                }
                else
                {
                    tscmbColumnFilter.ForeColor = System.Drawing.Color.Red;
                    tscmbColumnFilter.DroppedDown = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion tscmbColumnFilter_TextUpdate
        #region tscmbColumnFilter_EnabledChanged
        private void tscmbColumnFilter_EnabledChanged(object sender, EventArgs e)
        {
        }
        #endregion tscmbColumnFilter_EnabledChanged
        #region ClearColumnSearch
        /// <summary>
        /// Empties the combo box and turns its text back to black. Any exception is swallowed, so
        /// callers never see a failure.
        /// </summary>
        private void clearColumnSearch()
        {
            try
            {
                tscmbColumnFilter.Text = string.Empty;
                tscmbColumnFilter.ForeColor = System.Drawing.Color.Black;
            }
            catch (Exception Ex)
            {
            }
        }
        #endregion
        #region FocusTreeColumn
        /// <summary>
        /// Looks up sColumnName in oDtTreeColumns. If found, it highlights that tree column in blue
        /// and makes it the focused column, showing a hidden column first when the column allows
        /// it. Empty input only clears the search box. A name not found shows a warning and leaves
        /// the headers unchanged.
        /// </summary>
        private void FocusTreeColumn(string sColumnName)
        {
            string sColmName = string.Empty;

            try
            {
                if (sColumnName.Length <= 0)
                {
                    clearColumnSearch();
                    return;
                }

                // Single quotes are doubled for the DataTable filter syntax. Example: Owner's
                // becomes COLM_NAME='Owner''s'.
                DataRow[] oDrColumns = oDtTreeColumns.Select("COLM_NAME='" + sColumnName.Replace("'", "''") + "'");
                if (oDrColumns.Length == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3248"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Clears earlier highlights first, so at most one header is blue after this call.
                ResetColHeaderColour();
                sColmName = oDrColumns[0]["COLM_NAME"].ToString();
                xtlTasks.FocusedColumn = null;
                if (sColmName != string.Empty && sColmName.Length > 0 && sColmName != null)
                {
                    // ColumnByName returns null for a name the tree does not have. The resulting
                    // exception is caught below and shown as a warning.
                    if (xtlTasks.Columns.ColumnByName(sColmName).Visible)
                    {
                        xtlTasks.FocusedColumn = xtlTasks.Columns.ColumnByName(sColmName);
                        xtlTasks.FocusedColumn.AppearanceHeader.ForeColor = System.Drawing.Color.Blue;
                    }
                    else
                    {
                        // A hidden column is shown only if it is listed in the customization form;
                        // otherwise no column ends up focused. Count + 1 places it after every
                        // visible column. Example: with 20 columns, VisibleIndex becomes 21.
                        if (xtlTasks.Columns.ColumnByName(sColmName).OptionsColumn.ShowInCustomizationForm)
                        {
                            xtlTasks.Columns.ColumnByName(sColmName).VisibleIndex = Convert.ToInt32(xtlTasks.Columns.Count) + 1;
                            xtlTasks.FocusedColumn = xtlTasks.Columns.ColumnByName(sColmName);
                            xtlTasks.FocusedColumn.AppearanceHeader.ForeColor = System.Drawing.Color.Blue;
                        }
                    }

                    // After a column is focused, multi-select is switched on and both text
                    // properties of the combo box are emptied, ready for the next search.
                    xtlTasks.OptionsSelection.MultiSelect = true;
                    tscmbColumnFilter.Text = string.Empty;
                    tscmbColumnFilter.ComboBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            
        }
        #endregion FocusTreeColumn
        #region tscmbColumnFilter_Validating
        /// <summary>
        /// Applies the selected column again when the combo box is validated on losing focus.
        /// Errors are shown, and e.Cancel is never set, so focus is not held back.
        /// </summary>
        private void tscmbColumnFilter_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (iActiveView == 0)
                {
                    if (tscmbColumnFilter.ComboBox.SelectedValue != null) FocusTreeColumn(tscmbColumnFilter.ComboBox.SelectedValue.ToString());
                }
                else if (iActiveView == 1)
                {
                    if (tscmbColumnFilter.ComboBox.SelectedValue != null) FocusGridColumn(tscmbColumnFilter.ComboBox.SelectedValue.ToString());
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion tscmbColumnFilter_Validating
        #region tscmbColumnFilter_DropDown
        private void tscmbColumnFilter_DropDown(object sender, EventArgs e)
        {
        }
        #endregion tscmbColumnFilter_DropDown
        #region tscmbColumnFilter_Validated
        /// <summary>
        /// Repeats the same focusing after validation completes, so one focus change can call the
        /// focus method twice.
        /// </summary>
        private void tscmbColumnFilter_Validated(object sender, EventArgs e)
        {
            try
            {
                if (iActiveView == 0)
                {
                    if (tscmbColumnFilter.ComboBox.SelectedValue != null) FocusTreeColumn(tscmbColumnFilter.ComboBox.SelectedValue.ToString());
                }
                else if (iActiveView == 1)
                {
                    if (tscmbColumnFilter.ComboBox.SelectedValue != null) FocusGridColumn(tscmbColumnFilter.ComboBox.SelectedValue.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion tscmbColumnFilter_Validated
        #region lblColumnFilter_Click
        private void lblColumnFilter_Click(object sender, EventArgs e)
        {
        }
        #endregion
        #endregion

        #region CheckTaskGeno_Permission
        /// <summary>
        /// Builds a DataSet holding one table of TASK_ID, TASK_NAME and WBS_ID for the current
        /// selection. The tree is used when it is visible and has a selection; otherwise the grid
        /// is used when it is visible. It returns true even when no rows were added. On an
        /// exception it logs the error, sets oDsTaskDet to null and returns false.
        /// </summary>
        private bool CollectSelectedTaskDetails(ref DataSet oDsTaskDet)
        {
            DataTable oDtTable = null;
            try
            {
                oDsTaskDet = new DataSet();
                oDtTable = new DataTable();
                oDtTable.Columns.Add("TASK_ID", typeof(int));
                oDtTable.Columns.Add("TASK_NAME", typeof(string));
                oDtTable.Columns.Add("WBS_ID", typeof(int));
                oDsTaskDet.Tables.Add(oDtTable);


                if (xtlTasks.Visible && xtlTasks.Selection.Count > 0)
                {
                    foreach (TreeListNode xtn in xtlTasks.Selection)
                    {
                        // Nodes with an empty TASK_ID or WBS_ID are left out of the table.
                        if (xtn.GetValue("TASK_ID").ToString() != string.Empty && xtn.GetValue("WBS_ID").ToString() != string.Empty)
                        {
                            DataRow oDRow = oDtTable.NewRow();
                            oDRow["TASK_ID"] = xtn.GetValue("TASK_ID").ToString();
                            oDRow["TASK_NAME"] = xtn.GetValue("TASK_NAME").ToString();
                            oDRow["WBS_ID"] = xtn.GetValue("WBS_ID").ToString();

                            oDtTable.Rows.Add(oDRow);

                        }
                    }

                    // AcceptChanges marks the added rows as unchanged, so the set reads as loaded
                    // data rather than pending inserts.
                    oDsTaskDet.AcceptChanges();

                }
                else if (grdTasks.Visible)
                {
                    // Unlike the tree branch, grid rows are added without checking for empty
                    // values.
                    int[] selectedRows = ((GridView)(grdTasks.FocusedView as GridView)).GetSelectedRows();
                    for (int i = 0; i < selectedRows.Length; i++)
                    {
                        DataRow oDRow = oDtTable.NewRow();
                        oDRow["TASK_ID"] = ((GridView)(grdTasks.FocusedView as GridView)).GetDataRow(selectedRows[i])["TASK_ID"].ToString();
                        oDRow["TASK_NAME"] = ((GridView)(grdTasks.FocusedView as GridView)).GetDataRow(selectedRows[i])["TASK_NAME"].ToString();
                        oDRow["WBS_ID"] = ((GridView)(grdTasks.FocusedView as GridView)).GetDataRow(selectedRows[i])["WBS_ID"].ToString();
                        oDtTable.Rows.Add(oDRow);
                    }
                    oDsTaskDet.AcceptChanges();
                }
                return true;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "FillSelectedTaskDetails", this.Name, "WorkBreakDown");
                oDsTaskDet = null;
                return false;
            }
            finally
            {
                // Clears only the local reference; the table stays inside oDsTaskDet for the
                // caller.
                oDtTable = null;
            }
        }


        /// <summary>
        /// Returns true only when SM_CheckSecurity grants SecurityToCheck on the tasks. The tasks
        /// are the caller's TASKS table if it has rows, otherwise the current selection. Tasks
        /// refused with OBJECT_PERMISSION 0 are listed for the user. It returns false when no task
        /// is found or an exception occurs.
        /// </summary>
        private bool CheckTaskGeno_Permission(DataSet oDsTasks_ToCheck, CSecurity.SecurityAccess SecurityToCheck)
        {
            DataSet oDsTasks_Temp = null;
            DataSet oDsTasks_Sec = null;
            DataSet oDsTasks_Failed = null;

            DataRow[] drRows = null;
            bool bReturn = false;

            CSecurity oSecurity = null;

            try
            {
                bool bDataCollectReturn = false;

                if (oDsTasks_ToCheck != null && oDsTasks_ToCheck.Tables.Count > 0 && oDsTasks_ToCheck.Tables.Contains("TASKS") && oDsTasks_ToCheck.Tables["TASKS"].Rows.Count > 0)
                    oDsTasks_Temp = oDsTasks_ToCheck;
                else
                {
                    oDsTasks_Temp = new DataSet();
                    bDataCollectReturn = CollectSelectedTaskDetails(ref oDsTasks_Temp);
                    if (!bDataCollectReturn)
                        return false;
                }

                // After either source, the first table of oDsTasks_Temp is the one checked.
                if (oDsTasks_Temp != null && oDsTasks_Temp.Tables.Count > 0 && oDsTasks_Temp.Tables[0].Rows.Count > 0)
                {
                    if (oSecurity == null)
                        oSecurity = new CSecurity(ref oTools);

                    oDsTasks_Sec = new DataSet();
                    // Works on a copy so the caller's table keeps its TASK_ID column name. The
                    // renamed OBJECT_ID column is the form passed to SM_CheckSecurity.
                    oDsTasks_Sec.Tables.Add(oDsTasks_Temp.Tables[0].Copy());
                    oDsTasks_Sec.Tables[0].Columns["TASK_ID"].ColumnName = "OBJECT_ID";

                    // The set is passed by ref, so the per-row OBJECT_PERMISSION results read
                    // below come back in oDsTasks_Sec.
                    bReturn=oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.TASK, ref oDsTasks_Sec, oTools.LoginName ,SecurityToCheck);
                    if (!bReturn)                    
                    {
                        if (oDsTasks_Sec != null && oDsTasks_Sec.Tables.Count > 0 && oDsTasks_Sec.Tables[0].Rows.Count > 0 && oDsTasks_Sec.Tables[0].Columns.Contains("OBJECT_PERMISSION"))
                        {
                            // Only rows marked 0 are reported. When the check fails and no such
                            // rows exist, false is returned with no message.
                            drRows = oDsTasks_Sec.Tables[0].Select("OBJECT_PERMISSION=0");
                            if (drRows.Length > 0)
                            {
                                oDsTasks_Failed = new DataSet();
                                oDsTasks_Failed.Merge(drRows);
                                // The access value is joined into the text by its enum name,
                                // giving the user a message that names the missing permission.
                                ShowErrorDetails(oDsTasks_Failed, ("You do not have " + SecurityToCheck + " permission on the selected task(s). Please contact your Administrator."));
                            }
                        }
                    }
                    else
                        bReturn = true;
                    
                }
                else
                    bReturn = false;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                // Any exception is shown as a warning and the check counts as denied.
                bReturn = false;
            }
            finally
            {
                oDsTasks_Temp = null;
                oDsTasks_Sec = null;
                oDsTasks_Failed = null;
                drRows = null;
                oSecurity = null;
            }
            return bReturn;

        }

        #endregion

        #region View Spectre

        /// <summary>
        /// Opens the spectre view for exactly one selected task of a loaded WBS (iWBS_ID above 0).
        /// A selection of zero tasks, more than one task, or a negative ViewSpectre result each
        /// raise an exception. The catch below shows its message as a warning.
        /// </summary>
        private void tsmViewSpectre_Click(object sender, EventArgs e)
        {
            DataTable oDataTable = new DataTable();
            string sErrormsg = string.Empty;
            stSelTask oData;
            oData = new stSelTask();
            Utilities.DocumentTools oSpectreTool = null;
            int iReturn = 0;

            try
            {
                
                if (iWBS_ID <= 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
             
                // GetSelectedRows fills oData with the selection count and a table of the selected
                // tasks' rows.
                GetSelectedRows(ref oData);
                if (oData.iSelTask == 1)
                {
                    // The first row of oDtSelTasks is the single selected task, since iSelTask is
                    // 1 here.
                    int TaskId  = Convert.ToInt32(oData.oDtSelTasks.Rows[0]["TASK_ID"].ToString());
                    oSpectreTool = new Utilities.DocumentTools(ref oTools);
                    iReturn = oSpectreTool.ViewSpectre(TaskId, ref sErrormsg);
                    if (iReturn < 0)
                        throw new Exception(sErrormsg);
                }
                else
                {
                    if (oData.iSelTask == 0)
                        throw new Exception("Please select atleast one task to view the specter files.");
                    else if(oData.iSelTask >1)
                        throw new Exception(WMsg.MsgManager.GetMessage("M_17124"));
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                oDataTable = null;                                              
            }
        }



        #endregion

        #region Link to Workspace

        /// <summary>
        /// Opens workspace documents with mode 0 for the single selected task. With more than one
        /// task selected it only warns. With nothing selected, indexing item 0 throws, and the
        /// catch only writes to the error log.
        /// </summary>
        private void tsmLink_Click(object sender, EventArgs e)
        {            
            DataRow dr;                   
            int iTaskId;
            WBSTools oWBSTools = new WBSTools(ref oTools);
                       
            try
            {                
                if (iActiveView == 0)
                {
                    if (xtlTasks.Selection.Count > 1){
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2875"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else{
                        // TryParse leaves iTaskId at 0 when TASK_ID does not parse, and that 0 is
                        // passed on to ViewDocuments.
                        int.TryParse(xtlTasks.Selection[0]["TASK_ID"].ToString(), out iTaskId);
                        oWBSTools.ViewDocuments(0, iTaskId);
                    }
                }
                else
                {
                    // The direct cast assumes the focused view is a GridView; any other view type
                    // throws and is logged.
                    GridView grd = (GridView)grdTasks.FocusedView;
                    if (grd.SelectedRowsCount > 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2875"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // Takes the first selected row handle. An empty selection makes this index
                        // throw, and the error is logged.
                        dr = grd.GetDataRow(grd.GetSelectedRows()[0]);
                        int.TryParse(dr["TASK_ID"].ToString(), out iTaskId);
                        oWBSTools.ViewDocuments(0, iTaskId);
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FillTaskWorkSpace ", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }      
        
        /// <summary>
        /// Same flow as tsmLink_Click, but calls ViewDocuments with mode 1 for the single selected
        /// task. The same single-selection rule and log-only error handling apply.
        /// </summary>
        private void tsmRefer_Click(object sender, EventArgs e)
        {
            DataRow dr;
            int iTaskId;
            WBSTools oWBSTools = new WBSTools(ref oTools);

            try
            {
                if (iActiveView == 0)
                {
                    if (xtlTasks.Selection.Count > 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2875"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        int.TryParse(xtlTasks.Selection[0]["TASK_ID"].ToString(), out iTaskId);                        
                        oWBSTools.ViewDocuments(1, iTaskId);
                    }
                }
                else
                {
                    GridView grd = (GridView)grdTasks.FocusedView;
                    if (grd.SelectedRowsCount > 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2875"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        dr = grd.GetDataRow(grd.GetSelectedRows()[0]);
                        int.TryParse(dr["TASK_ID"].ToString(), out iTaskId);
                        oWBSTools.ViewDocuments(1, iTaskId);
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FillTaskWorkSpace ", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        #endregion

    }
}
