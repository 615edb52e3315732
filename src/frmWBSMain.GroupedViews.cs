/*
 * Switches the task display between a flat grid (grdTasks/gvTasks) and a tree list (xtlTasks),
 * sends selected tasks into workflow, and records the selected grid row's document fields. Each
 * Display method follows the same sequence: it removes the previous custom characteristic columns,
 * may restore defaults and read characteristics, shows one control and hides the other, and adds
 * columns from the cached lists grdlstcl or lstcl. It then applies the saved layout and loads the
 * WBS data. The methods share form state: iActiveView (0 for the tree, 1 for the grid),
 * iAdvancedView, bFromView, and the sFieldName/sQuery pair filled by ReadCustumChar. Route reads
 * iActiveView to pick the control to collect selected rows from, then chooses between workflow
 * prompts, a single-task send dialog and bulk routing.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Linq;
using System.Windows.Forms;

using CustomProperties;

using Shared;

using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
#endregion

namespace WorkBreakdown  
{		                      
    /// <summary>
    /// Class for WBS Main
    /// </summary>	
    public partial class frmWBSMain : System.Windows.Forms.Form, Shared.IWBS
    {
        #region Functions For View
        #region ResourceGroupView

        /// <summary>
        /// Function for Setting Resource Grouped View
        /// </summary>
        private void ResourceGroupedView()
        {
            // Both task controls stay disabled while the grid is rebuilt, so the user cannot edit
            // or select rows mid-switch. They are re-enabled when every step succeeds; an
            // exception re-enables them and is shown to the user.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                xtlTasks.Enabled = false;
                grdTasks.Enabled = false;
                // iActiveView 1 marks the grid as the active control; Route and
                // gvTasks_SelectionChanged branch on this value.
                iActiveView = 1;
                iViewFileId = -1;
                // Because iAdvancedView 2 is greater than 0, DisplayResourceGroupedView calls
                // ReadCustumChar. Because it is not 1, gvTasks_SelectionChanged does not call
                // ShowCustomCharacteristics for this view.
                this.iAdvancedView = 2;
                this.iViewType = (int)ViewType.ResourceGrouped;//5
                // DisplayResourceGroupedView catches its own exceptions, so a failure inside it
                // never reaches the catch below; the controls are still re-enabled on the next
                // lines.
                DisplayResourceGroupedView();
                // Both the item count and the caption are checked before the fifth gallery item is
                // marked. With four or fewer items, or with a different caption at index 4, no
                // item is checked.
                if (this.gddView.Gallery.Groups[0].Items.Count > 4)
                    if (this.gddView.Gallery.Groups[0].Items[4].Caption == "Resource Grouped")
                        this.gddView.Gallery.Groups[0].Items[4].Checked = true;
                // This runs whatever bFromView holds. The tree-list columns are therefore disabled
                // even when DisplayResourceGroupedView skipped its own
                // RestoreDefaults/DisableTreelistcolumns step.
                if (this.oTools.IntegratePart == 0)
                {
                    this.DisableTreelistcolumns();
                }
                xtlTasks.Enabled = true;
                grdTasks.Enabled = true;
                // The current-stage-user column is hidden but stays listed in the column
                // customization form, so the user can show it again from there.
                this.gcCurrentStageUser.OptionsColumn.ShowInCustomizationForm = true;
                this.gcCurrentStageUser.Visible = false;
            }
            catch (Exception ex)
            {
                xtlTasks.Enabled = true;
                grdTasks.Enabled = true;
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #endregion

        #region DisplayAdvancedGroupedView
        /// <summary>
        /// Function for Displaying Advanced Grouped View
        /// </summary>
        private void DisplayAdvancedGroupedView()
        {
            // sViewPath is only filled when iAdvancedGroupedView is 1, where it names the cached
            // current-view file to delete.
            string sViewPath = string.Empty;
            // An exception from any step ends the sequence at that step and is not reported to the
            // caller or the user.
            try
            {

                // The previous view's custom characteristic columns are removed before any columns
                // are added back below. Repository items are assigned before the grid is shown,
                // unlike DisplayResourceGroupedView, which assigns them afterwards.
                this.RemoveCustumCharColumns();
                this.AssignRepositoryItems();
                //to restore defalut views
                if (this.bFromView == false)
                {
                    // When bFromView is false, the layout is reset with RestoreDefaults; when it
                    // is true, the current layout is kept and the tree-list columns are left as
                    // they are.
                    this.RestoreDefaults();
                    if (this.oTools.IntegratePart == 0)
                    {
                        this.DisableTreelistcolumns();
                    }
                }
                if (this.iAdvancedGroupedView == 1)
                {
                    // The file path is built under the user's local app data Cache folder, and the
                    // file is deleted only if it exists.
                    sViewPath = this.oTools.LocalUserAppDataPath + "\\Cache\\CurrentView.xml";
                    if (File.Exists(sViewPath))
                        File.Delete(sViewPath);
                }

                // ReadCustumChar fills the shared sFieldName and sQuery fields by reference. It
                // runs only when an advanced view is active (iAdvancedView > 0).
                if (this.iAdvancedView > 0)
                    this.ReadCustumChar(ref sFieldName, ref sQuery);
                grdTasks.Visible = true;
                xtlTasks.Visible = false;
                // The grid is docked to fill the form and brought to the front of the z-order, so
                // it covers the hidden tree list.
                grdTasks.Dock = DockStyle.Fill;
                grdTasks.BringToFront();
                // The cached grid column list is copied to an array for AddRange. gcIsDocTask and
                // gcComments are added on top of it, so they appear only in this grouped view and
                // not in the resource grouped view.
                DevExpress.XtraGrid.Columns.GridColumn[] gcs = grdlstcl.ToArray();
                gvTasks.Columns.AddRange(gcs);
                gvTasks.Columns.Add(this.gcIsDocTask);
                gvTasks.Columns.Add(this.gcComments);

                // RefreshData makes the view re-read its data once the new columns exist.
                gvTasks.RefreshData();
                gcs = null;

                // For view ids above 5, the genealogy and area level columns are removed and added
                // back to both the grid and the tree list before the layout is applied.
                if (this.iApplythisViewID > 5)
                {
                    this.RemoveGenealogyLvls();
                    this.AddGenealogyLevelColumnstoGridAndTreelist();
                    this.RemoveAreaLvls();
                    this.AddAreaLevelColumnstoGridAndTreelist();
                }
                
                // The layout is applied after all columns have been added and before
                // DisplayWBSDetails loads the data.
                this.SetCurrentViewLayout();
                this.DisplayWBSDetails();

                // The document-task column is moved to visible position 5 after
                // SetCurrentViewLayout, so the saved layout cannot place it elsewhere.
                if (this.iAdvancedGroupedView == 1)
                    this.gcIsDocTask.VisibleIndex = 5;
                this.gcCurrentStageUser.OptionsColumn.ShowInCustomizationForm = true;
                this.gcCurrentStageUser.Visible = false;
            }
            catch (Exception)
            {
            }
            finally
            {
            }
        }

        #endregion

        #region Set Custom Values

        /// <summary>
        /// Function to set the Custom values - Added for the DCV Tasks
        /// </summary>
        /// <param name="oRow"></param>
        private void setCustomValues(DataRow oRow)
        {
            DataRow[] arrRow = null;
            try
            {
                // Field definitions come from the second table of oDsCustum. With one table or
                // none, the row is left untouched.
                if (oDsCustum.Tables.Count > 1)
                {
                    foreach (DataColumn cl in oRow.Table.Columns)
                    {
                        // Each column of the row is looked up by the row's GENO_KEY, parsed as an
                        // int, and by the column's name. A GENO_KEY that is not an integer throws
                        // FormatException, which the catch below shows in a message box.
                        arrRow = oDsCustum.Tables[1].Select("OBJ_TYPE_ID=" + int.Parse(oRow["GENO_KEY"].ToString()) + "AND FIELD_NAME='" + cl.ColumnName + "'");
                        if (arrRow.Length == 0)
                        {
                            // A CHAR column other than TASK_CHAR_GROUP_ID with no definition
                            // triggers AcceptChanges. That call commits every pending change in
                            // the whole row, not only in this column, and it runs again for each
                            // such column.
                            if (cl.ColumnName.Contains("CHAR") && cl.ColumnName != "TASK_CHAR_GROUP_ID")
                            {
                                oRow.AcceptChanges();
                            }
                        }
                        else
                        {
                            // string.Empty.Equals(object) is true only for a string value equal to
                            // "". A DBNull or non-string value never counts as empty, so only
                            // blank strings receive a default.
                            if (string.Empty.Equals(oRow[cl.ColumnName]))
                            {
                                // Only the first matching definition row is used. Its
                                // DEFAULT_VALUE is copied when it is not null and not an empty
                                // string.
                                if (arrRow[0]["DEFAULT_VALUE"] != null && !string.Empty.Equals(arrRow[0]["DEFAULT_VALUE"]))
                                {
                                    oRow[cl.ColumnName] = arrRow[0]["DEFAULT_VALUE"];
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #endregion

        #region DisplayResourceGroupedView

        /// <summary>
        /// Function to Display WBS Resource Grouped View
        /// </summary>
        private void DisplayResourceGroupedView()
        {
            // Exceptions from any step are discarded here, so ResourceGroupedView's own catch
            // never sees them.
            try
            {
                // This follows the same order as DisplayAdvancedGroupedView, with three
                // differences. It does not delete the cached view file, add gcIsDocTask/gcComments
                // or rebuild genealogy/area levels. It also runs FillFilterColumns between the
                // layout and the data load.
                this.RemoveCustumCharColumns();
                if (this.bFromView == false)
                {
                    this.RestoreDefaults();
                    if (this.oTools.IntegratePart == 0)
                    {
                        this.DisableTreelistcolumns();
                    }
                }
                // sFieldName and sQuery are refreshed only for advanced views. For the resource
                // grouped view, ResourceGroupedView sets iAdvancedView to 2, so this always runs
                // from that path.
                if (this.iAdvancedView > 0)
                    ReadCustumChar(ref sFieldName, ref sQuery);
                grdTasks.Visible = true;
                xtlTasks.Visible = false;
                grdTasks.Dock = DockStyle.Fill;
                grdTasks.BringToFront();
                // Repository items are assigned after the grid has been made visible but before
                // its columns are added.
                AssignRepositoryItems();
                DevExpress.XtraGrid.Columns.GridColumn[] gcs = grdlstcl.ToArray();
                gvTasks.Columns.AddRange(gcs);
                gvTasks.RefreshData();
                gcs = null;
                this.SetCurrentViewLayout();
                this.FillFilterColumns();
                this.DisplayWBSDetails();
                this.gcCurrentStageUser.OptionsColumn.ShowInCustomizationForm = true;
                this.gcCurrentStageUser.Visible = false;
            }
            catch
            {
            }
            finally
            {
            }
        }

        #endregion

        #region AdvancedViewNormal

        /// <summary>
        /// Function to Display WBS Advanced Normal View
        /// </summary>
        private void DisplayAdvancedNormalView()
        {
            try
            {
                // This is the tree-list counterpart of the grid views. It shows xtlTasks, hides
                // the grid and adds the cached lstcl columns.
                this.RemoveCustumCharColumns();
                AssignRepositoryItems();
                xtlTasks.Visible = true;
                grdTasks.Visible = false;
                xtlTasks.Dock = DockStyle.Fill;
                // The @ prefix is only C# verbatim-identifier syntax; @c and c on the next line
                // are the same variable.
                DevExpress.XtraTreeList.Columns.TreeListColumn[] @c = lstcl.ToArray();
                this.xtlTasks.Columns.AddRange(c);
                xtlTasks.BringToFront();
                // RefreshDataSource reloads the tree once the columns are in place. Filter columns
                // are filled before the layout here, the reverse of the resource grouped order.
                xtlTasks.RefreshDataSource();
                this.FillFilterColumns();
                this.SetCurrentViewLayout();
                this.DisplayWBSDetails();
                this.gcCurrentStageUser.OptionsColumn.ShowInCustomizationForm = true;
                this.gcCurrentStageUser.Visible = false;
            }
            catch (Exception ex)
            {
                // The failure is only logged, not shown. The inner try keeps a failure of ErrorLog
                // itself from escaping the handler.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Wbs");
                }
                catch (Exception e)
                {
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Function to Route the Tasks
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiRoute_Click(object sender, EventArgs e)
        {
            String[] sMenuPath = new String[1];
            DataSet ods = new DataSet();
            Nucleus_GateWay.cSecurity oSecurity = new Nucleus_GateWay.cSecurity(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus iRetCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.InvalidReference;
            DataSet oDsErrors = new DataSet();
            string sMessage = string.Empty;
            Shared.NucleusEnumerators.SecurityAccess eAccessTokenFlag = Shared.NucleusEnumerators.SecurityAccess.Add;

            try
            {
                // If the focused task fails validation or cannot be saved, the handler stops
                // before anything is sent.
                if (!this.ValidateAndSaveFocusedTask(sender)) return;
                this.ValidateAndSend();
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Logging is wrapped separately, so a logging failure does not hide the message
                // already shown to the user.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkbreakDown");
                }
                catch
                {
                }
            }
            finally
            {
                sMenuPath = null;
                ods = null;
                sMessage = null;
            }


        }


        #region Route

        /// <summary>
        /// Function to Route the Tasks
        /// </summary>
        private void Route()
        {
            // lstsTaskIds is passed by reference to GetWorkFlowDetails, and the branches after
            // that call test its count again, so the call can change it. lstiTaskidsforwf keeps
            // the ids exactly as collected from the selection.
            List<string> lstsTaskIds = new List<string>();
            List<string> lstiTaskidsforwf = new List<string>();
            Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref this.oTools);
            WBSTools oWBSTools = new WBSTools(ref oTools);
            Utilities.WBSPublicTools oWBSPublicTools = new Utilities.WBSPublicTools(ref oTools);
            Workflow.CommonSearch oCommonSearch = new Workflow.CommonSearch(ref oTools);
            DataSet dsSelectedTasks = new DataSet();
            Shared.NucleusEnumerators.SecurityAccess eAccessTokenFlag = Shared.NucleusEnumerators.SecurityAccess.Add;
            DataSet dsTaskDetails = new DataSet();
            String sMessage = string.Empty;
            int iRetCode1 = -1;
            int iRequestId = -1;
            int iIndicator = 0;
            DataSet ods = new DataSet();
            DataSet oDs1 = new DataSet();
            DataSet oDsErrors = new DataSet();
            DataTable oDtErrorIDs = new DataTable();
            DataRow oDREerror = null;
            DataRow oDRow = null;
            bool bHaswf = false;
            int Itaskid = 0;
            bool bWork = false;
            int iNoOfTasksWithoutWF = 0;
            int iNoOfTasksSelected = 0;
            int iNoOfTasksRevApproved = 0;
            Utilities.DocumentTools oDocumentTool;
            int iShowWFGuided = 0;
            WBSTools oTool = new WBSTools(ref oTools);
            int iRestrictWFwith0Tasks = -1;
            try
            {
                // With iRestrictWFwith0Tasks equal to 1, Not Started tasks count as tasks without
                // workflow. With 0, they are counted in iNoOfTasksRevApproved and can stop routing
                // through the three checks below.
                iRestrictWFwith0Tasks = oWBSPublicTools.AllowStartWFWithoutScheduling();
                DataTable dtSelectedRowsData = null;
                if (iActiveView == 0)
                {
                    // In the tree list, each selected node's row is found by using the node Id as
                    // a row index into a fresh ToTable copy of the data view. Clone copies only
                    // the schema, so dtSelectedRowsData starts empty.
                    iNoOfTasksSelected = xtlTasks.Selection.Count;
                    dtSelectedRowsData = ((DataView)xtlTasks.DataSource).ToTable().Clone();
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode treenode in xtlTasks.Selection)
                    {
                        oDRow = ((DataView)treenode.TreeList.DataSource).ToTable().Rows[treenode.Id];
                        dtSelectedRowsData.ImportRow(oDRow);
                    }
                }
                else if (iActiveView == 1)
                {
                    dtSelectedRowsData = ((DataView)grdTasks.DataSource).ToTable().Clone();
                    // In the grid, GetSelectedRows returns row handles of the focused view, and
                    // each handle's DataRow is imported. If iActiveView is neither 0 nor 1,
                    // dtSelectedRowsData stays null and nothing happens.
                    int[] iRows = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetSelectedRows();
                    for (int i = 0; i < iRows.Length; i++)
                        dtSelectedRowsData.ImportRow((grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow(iRows[i]));
                    iNoOfTasksSelected = iRows.Length;
                }
                if (dtSelectedRowsData != null && dtSelectedRowsData.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtSelectedRowsData.Rows)
                    {
                        // The condition accepts a row whose status is Routed, Ended, Pending or
                        // Not Started. A row with any other status shows M_3736 and stops the
                        // whole route at the first such row.
                        if (!(Convert.ToInt32(dr["STATUS"]) != (int)NucleusEnumerators.TaskStatus.Routed && Convert.ToInt32(dr["STATUS"]) != (int)NucleusEnumerators.TaskStatus.Ended &&
                            Convert.ToInt32(dr["STATUS"]) != (int)NucleusEnumerators.TaskStatus.Pending) || Convert.ToInt32(dr["STATUS"]) == (int)NucleusEnumerators.TaskStatus.NotStarted)
                        {
                            // Pending tasks always count as without workflow, whatever the
                            // iRestrictWFwith0Tasks setting.
                            if (Convert.ToInt32(dr["STATUS"]) == (int)NucleusEnumerators.TaskStatus.Pending)
                                iNoOfTasksWithoutWF = iNoOfTasksWithoutWF + 1;

                            if (iRestrictWFwith0Tasks == 1)
                            {
                                if (Convert.ToInt32(dr["STATUS"]) == (int)NucleusEnumerators.TaskStatus.NotStarted)
                                    iNoOfTasksWithoutWF = iNoOfTasksWithoutWF + 1;
                            }
                            else
                            {
                                if (Convert.ToInt32(dr["STATUS"]) == (int)NucleusEnumerators.TaskStatus.NotStarted)
                                    iNoOfTasksRevApproved = iNoOfTasksRevApproved + 1;
                            }

                            // A row with an empty TASK_ID is not added to either list, but it
                            // still counts in dtSelectedRowsData.Rows.Count and in
                            // iNoOfTasksSelected.
                            if (dr["TASK_ID"].ToString().Length > 0)
                            {
                                lstsTaskIds.Add(dr["TASK_ID"].ToString());
                                lstiTaskidsforwf.Add(dr["TASK_ID"].ToString());
                            }

                        }
                        else
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_3736"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }

                    //All Not Started..
                    if (iRestrictWFwith0Tasks == 0 && dtSelectedRowsData.Rows.Count == 1 && dtSelectedRowsData.Rows.Count == iNoOfTasksRevApproved)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_17610"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    if (iRestrictWFwith0Tasks == 0 && dtSelectedRowsData.Rows.Count == iNoOfTasksRevApproved)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_17611"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    //Some are not-started.
                    if (iRestrictWFwith0Tasks == 0 && dtSelectedRowsData.Rows.Count != iNoOfTasksRevApproved && iNoOfTasksRevApproved > 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_17612"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }


                    if (lstsTaskIds.Count > 0)
                    {
                        // The CalledFromWBSMain flag is set before the lookup. GetWorkFlowDetails
                        // also sets bWork, which the partial-selection branch checks later.
                        oWorkFlow.CalledFromWBSMain = true;
                        iRetCode1 = oWorkFlow.GetWorkFlowDetails("TSK", ref lstsTaskIds, ref bWork, ref sMessage);
                        // -1 means the lookup failed, and its message is shown. None of the later
                        // branches run in that case.
                        if (iRetCode1 == -1)
                        {
                            MessageBox.Show(sMessage, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else if (lstsTaskIds.Count <= 0)
                        {
                            DialogResult output = DialogResult.None;
                            int iMessageOut;

                            // This prompt path applies only when every selected row was counted as
                            // without workflow. The cached Route preference decides what happens
                            // next.
                            if (iNoOfTasksWithoutWF == dtSelectedRowsData.Rows.Count)
                            {
                                oDocumentTool = new Utilities.DocumentTools(ref this.oTools);
                                oDocumentTool.GetCachedOperationOnSend(ref iShowWFGuided, (int)Utilities.DocumentTools.CachedKey.Route);
                                if (iShowWFGuided == (int)NucleusEnumerators.WFGuidedOption.Prompt)
                                {
                                    output = DialogResult.None;
                                    iMessageOut = -1;
                                    Utilities.frmMessageBox oFrmMessageBox = new Utilities.frmMessageBox(ref oTools, 0, "There is no active workflow assigned to this task(s). Do you want to start workflow now?.", ref iMessageOut);
                                    oFrmMessageBox.sFrom = "AssignWorkflow";
                                    oFrmMessageBox.ShowDialog();
                                    if (oFrmMessageBox.iMessageBoxResult == (int)Utilities.frmMessageBox.MessageBoxReturnType.EventMessageBox_YES)
                                        output = DialogResult.Yes;
                                    else
                                        output = DialogResult.No;
                                    if (output == DialogResult.Yes)
                                    {
                                        // Answering Yes with iDontShow 1 stores ShowDialog, so
                                        // later sends skip the prompt and go straight to
                                        // ValidateAndStartWF. Answering No with iDontShow 1 stores
                                        // StartWF, so later sends show M_7684 directly. With
                                        // iDontShow 0, Prompt is stored again.
                                        if (oFrmMessageBox.iDontShow == 1)
                                            iShowWFGuided = (int)NucleusEnumerators.WFGuidedOption.ShowDialog;
                                        else if (oFrmMessageBox.iDontShow == 0)
                                            iShowWFGuided = (int)NucleusEnumerators.WFGuidedOption.Prompt;
                                        oDocumentTool.SetCachedOperationOnSend(iShowWFGuided, (int)Utilities.DocumentTools.CachedKey.Route);
                                        ValidateAndStartWF();
                                        return;

                                    }
                                    else if (output == DialogResult.No)
                                    {
                                        if (oFrmMessageBox.iDontShow == 1)
                                            iShowWFGuided = (int)NucleusEnumerators.WFGuidedOption.StartWF;
                                        else if (oFrmMessageBox.iDontShow == 0)
                                            iShowWFGuided = (int)NucleusEnumerators.WFGuidedOption.Prompt;
                                        oDocumentTool.SetCachedOperationOnSend(iShowWFGuided, (int)Utilities.DocumentTools.CachedKey.Route);
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_7684"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return;
                                    }

                                }
                                else
                                {
                                    if (iShowWFGuided == (int)NucleusEnumerators.WFGuidedOption.ShowDialog)
                                    {
                                        ValidateAndStartWF();
                                        return;

                                    }
                                    if (iShowWFGuided == (int)NucleusEnumerators.WFGuidedOption.StartWF)
                                    {
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_7684"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return;
                                    }
                                }
                            }
                            // Only the first task is checked: its HasWorkFlow result picks M_3709
                            // or M_4498, and the loop breaks.
                            for (int i = 0; i < lstiTaskidsforwf.Count; i++)
                            {
                                int.TryParse(lstiTaskidsforwf[i].ToString(), out Itaskid);
                                iRetCode1 = oWorkFlow.HasWorkFlow(Itaskid, "TSK", ref bHaswf, ref iIndicator, ref sMessage);
                                if (bHaswf)
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3709"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    break;
                                }
                                else
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4498"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    break;
                                }
                            }

                        }
                        else if (lstsTaskIds.Count != dtSelectedRowsData.Rows.Count)
                        {
                            for (int i = 0; i < lstiTaskidsforwf.Count; i++)
                            {
                                int.TryParse(lstiTaskidsforwf[i].ToString(), out Itaskid);
                                iRetCode1 = oWorkFlow.HasWorkFlow(Itaskid, "TSK", ref bHaswf, ref iIndicator, ref sMessage);
                                if (bHaswf && bWork)
                                {
                                    // The details for all tasks are fetched again on each loop
                                    // pass. If the returned row count differs from the number of
                                    // task ids, the thrown M_6863 message is shown by the outer
                                    // catch.
                                    iRetCode1 = oWBSTools.GetWorkFolwDetails(lstiTaskidsforwf, ref ods, ref sMessage);
                                    if (iRetCode1 > 0)
                                    {
                                        if (ods != null && ods.Tables.Count > 0)
                                        {
                                            if (ods.Tables[0].Rows.Count != lstiTaskidsforwf.Count)
                                            {
                                                sMessage = WMsg.MsgManager.GetMessage("M_6863");
                                                throw new Exception(sMessage);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4499"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }

                            }
                        }
                        else
                        {
                            // The id list still matches the selection, so the workflow details for
                            // all of those tasks are fetched.
                            iRetCode1 = oWBSTools.GetWorkFolwDetails(lstsTaskIds, ref ods, ref sMessage);
                            if (iRetCode1 > 0)
                            {
                                if (ods != null && ods.Tables.Count > 0)
                                {
                                    if (ods.Tables[0].Rows.Count > 0)
                                    {
                                        DataTable oDTGuided = new DataTable();
                                        // If any rows have GUIDED_UNGUIDED = 1, ods is replaced by
                                        // a new set that holds only those rows. Otherwise the full
                                        // result is kept.
                                        DataRow[] arrRow = ods.Tables[0].Select("GUIDED_UNGUIDED=1");
                                        if (arrRow != null && arrRow.Length > 0)
                                        {
                                            oDTGuided = arrRow.CopyToDataTable();
                                            ods = new DataSet();
                                            ods.Tables.Add(oDTGuided);
                                        }

                                        // The branch depends on the number of selected rows, not
                                        // on the number of ids. A single selection opens the
                                        // workflow Send dialog, preselecting the first row's
                                        // SEQUENCE, or -1 when it is blank.
                                        if (iNoOfTasksSelected == 1)
                                        {
                                            if (ods.Tables[0].Rows[0]["SEQUENCE"].ToString() != string.Empty)
                                            {
                                                oCommonSearch.iSelectedSequence = Convert.ToInt32(ods.Tables[0].Rows[0]["SEQUENCE"].ToString());
                                            }
                                            else
                                            {
                                                oCommonSearch.iSelectedSequence = -1;
                                            }
                                            iRetCode1 = oCommonSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Send, ods, Workflow.cWorkFlow.SendUIOption.WithButton, ref iRequestId, ref sMessage);
                                            if (iRetCode1 == -1)
                                                throw new Exception(sMessage);
                                        }
                                        else if (iNoOfTasksSelected > 1)
                                        {
                                            // With more than one selected task, BulkRoute sends
                                            // them together. NoSelectedRows, and any return code
                                            // not handled in the switch, produce no message.
                                            iRetCode1 = oCommonSearch.BulkRoute(ref ods, "TSK", ref oDs1, ref sMessage);
                                            if (iRetCode1 != (int)NucleusEnumerators.BulkRouteRetCode.NoSelectedRows)
                                            {
                                                switch (iRetCode1)
                                                {

                                                    case (int)NucleusEnumerators.BulkRouteRetCode.ErrorsOccured:
                                                        if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7817"), (int)Message_Nucleus.Bulk_Route_Grid, true), oTools.ApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                                                        {
                                                            // The error rows are copied from oDs1's first table
                                                            // under short column names. The columns are renamed
                                                            // to display captions only after the copy, so the
                                                            // loop can use the short names. A TASK_ID that is
                                                            // not numeric throws from Convert.ToInt32 into the
                                                            // outer catch.
                                                            oDs1.AcceptChanges();

                                                            oDtErrorIDs.Columns.Add("TASK_ID", typeof(int));
                                                            oDtErrorIDs.Columns.Add("TASK_NAME", typeof(string));
                                                            oDtErrorIDs.Columns.Add("ERROR", typeof(string));
                                                            foreach (DataRow dr in oDs1.Tables[0].Rows)
                                                            {
                                                                oDREerror = oDtErrorIDs.NewRow();
                                                                oDREerror["TASK_ID"] = Convert.ToInt32(dr["TASK_ID"].ToString());
                                                                oDREerror["TASK_NAME"] = dr["TASK_NAME"].ToString();
                                                                oDREerror["ERROR"] = dr["ERROR_TEXT"].ToString();
                                                                oDtErrorIDs.Rows.Add(oDREerror);
                                                            }
                                                            oDtErrorIDs.Columns["TASK_NAME"].ColumnName = "Task  Description";
                                                            oDtErrorIDs.Columns["ERROR"].ColumnName = "Error Description";
                                                            oDtErrorIDs.AcceptChanges();
                                                            oDsErrors.Merge(oDtErrorIDs);
                                                            oDsErrors.AcceptChanges();

                                                            Utilities.frmHelpGrid oErrorsDisplayForm = new Utilities.frmHelpGrid("The following tasks could not be Sent...", oDsErrors, "TASK_ID");
                                                            oErrorsDisplayForm.ShowDialog();
                                                        }

                                                        break;
                                                    case (int)NucleusEnumerators.BulkRouteRetCode.Cancelled:
                                                        // A cancelled bulk route ends the method without any
                                                        // message.
                                                        return;
                                                    case (int)NucleusEnumerators.BulkRouteRetCode.Failed:
                                                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                        break;

                                                }
                                            }
                                        }
                                    }
                                    else
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4329"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                else
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4329"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                // GetWorkFolwDetails returned 0 or less, so M_4287 is shown
                                // followed by the returned detail text.
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4287") + sMessage, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }

                    }
                    else if (lstsTaskIds.Count <= 0)
                    {
                        // Every accepted row had an empty TASK_ID, so there is nothing to route.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4329"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {

                // This catch shows the M_6863 mismatch, ShowWorkFlow failures and any conversion
                // errors from the steps above.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                lstsTaskIds = null;
                lstiTaskidsforwf = null;
            }

        }
        #endregion
        private void gvTasks_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {

            DataRow oDR = null;
            try
            {
                int[] iRows = gvTasks.GetSelectedRows();

                // The previous document values are captured only when exactly one row is selected;
                // with several rows the sOld* fields keep their earlier values.
                if (iRows.Length == 1)
                {
                    if (grdTasks != null && grdTasks.DataSource != null && grdTasks.MainView.RowCount > 0 && gvTasks.SelectedRowsCount > 0)
                    {
                        // The row is read from the grid's focused view rather than directly from
                        // gvTasks.
                        int[] selectedRows = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetSelectedRows();
                        oDR = (grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow(selectedRows[0]);
                        if (oDR != null)
                        {
                            // Each column is read only if the current data table contains it, so
                            // views without some document columns leave the matching sOld* field
                            // unchanged.
                            if (oDR.Table.Columns.Contains("DOC_NO"))
                                sOldDocNumber = oDR["DOC_NO"].ToString();

                            if (oDR.Table.Columns.Contains("CLIENT_DOC_NO"))
                                sOldClientDocNumber = oDR["CLIENT_DOC_NO"].ToString();

                            if (oDR.Table.Columns.Contains("VENDOR_DOC_NO"))
                                sOldVendorDocNumber = oDR["VENDOR_DOC_NO"].ToString();

                            if (oDR.Table.Columns.Contains("APR_REQ_CODE"))
                                sOldAppReqCode = oDR["APR_REQ_CODE"].ToString();

                            if (oDR.Table.Columns.Contains("APR_REQ_DESC"))
                                sOldAppReqDesc = oDR["APR_REQ_DESC"].ToString();

                            if (oDR.Table.Columns.Contains("SHEET_NO"))
                                sOldSheetNo = oDR["SHEET_NO"].ToString();

                            if (oDR.Table.Columns.Contains("DOC_ORGIN_CODE"))
                                sOldOrginCode = oDR["DOC_ORGIN_CODE"].ToString();

                            if (oDR.Table.Columns.Contains("DOC_ORG_DESC"))
                                sOldOrginDesc = oDR["DOC_ORG_DESC"].ToString();
                        }
                    }
                }
                // Custom characteristics are shown for any selection count, but only when the grid
                // is active and iAdvancedView is exactly 1.
                if (this.iActiveView == 1 && this.iAdvancedView == 1)
                    this.ShowCustomCharacteristics();
            }
            catch (Exception ex)
            {
                // Selection errors are only logged; the user sees no message.
                oTools.ErrorLog(ex.ToString(), ex.Message, "gvTasks_SelectionChanged", this.Name, "WBS");
            }
        }
    }
}
