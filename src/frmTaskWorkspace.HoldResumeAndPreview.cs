/*
 * Handles task actions on the task grid's focused view. One selected task can be held or resumed
 * through the workflow service, and the new IS_HELD value is written back into oDSTaskWorkspace.
 * The hold, resume and read-mark commands are shown or hidden to match the selection, and whole
 * menu and nav bar sets are enabled together. For one selected task a reused frmWorkspacePreview
 * is embedded in pWF, and its callbacks are sent to route, send, complete and close actions. Other
 * handlers open timesheet and user percentage windows, and switch the grid to a compact
 * saved-layout mode when the left splitter panel narrows.
 */
#region USING DIRECTIVES

using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using Workflow;
using WMsg;
using Utilities;
using Shared;
using Search;
using Transmittal;
using Document;
using DocumentTools = Utilities.DocumentTools;

#endregion

namespace WorkBreakdown
{
    /// <summary>
    /// Summary description for frmTaskWorkspace.
    /// </summary>
    public partial class frmTaskWorkspace : System.Windows.Forms.Form, ITaskworkspace
    {
        #region PRIVATE FUNCTIONS

        #region ChangeHoldStatus
        /// <summary>
        /// Holds or resumes exactly one selected task. iHold goes to cWorkFlow.WorkFlow_HoldResume,
        /// and when that returns 1 it is stored as IS_HELD on the matching row of oDSTaskWorkspace.
        /// Toggle_Task_Options later reads that value to choose between the hold and resume
        /// commands. Any exception is swallowed here with no message and no log entry.
        /// </summary>
        private void HoldResume(int iHold)
        {
            // The row handles are captured before the group check. The single-row rule below is
            // tested against this array, not against the expanded object set.
            int[] ia                                    = ((DevExpress.XtraGrid.Views.Base.ColumnView) grdTasks.FocusedView).GetSelectedRows();
            DataTable ws_dt                             = null;
            DevExpress.XtraGrid.Views.Grid.GridView gv  = (DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView;
            DataSet dsSelectedRows                      = new DataSet();
            String sErr                                 = string.Empty;
            int iValidate                               = -1;
            try
            {
                DataSet dsObject                        = new DataSet();
                DocumentTools otools                     = new DocumentTools(ref this.oTools);
                // Collects the selected objects keyed on OBJECT_ID, including the rows under a
                // selected group. This set is used only for the group-row check that follows.
                otools.GetGridsSelectedObjectsAndGroupedObjects(gv, "OBJECT_ID", ref dsObject, "");
                // A selection that starts on a group row and expands to more than one object is
                // refused with M_3858. This means hold and resume never act on a whole group.
                // UserPercent uses the same check.
                if ((dsObject != null) && (dsObject.Tables.Count > 0) && (dsObject.Tables[0].Rows.Count > 1) && (((DevExpress.XtraGrid.Views.Grid.GridView)gv).IsGroupRow(((DevExpress.XtraGrid.Views.Base.ColumnView)gv).GetSelectedRows()[0])))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3858"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Any other count, including zero selected rows, falls through to the M_6684
                // warning.
                if (ia.Length == 1)
                {
                    // ToTable copies the view's data into a new table. Clearing it keeps only the
                    // schema, so the one selected row can be imported into a table that matches
                    // the grid's columns.
                    ws_dt                               = ((DataView)grdTasks.FocusedView.DataSource).ToTable();
                    ws_dt.Rows.Clear();
                    for (int i = 0; i < ia.Length; i++)
                    {
                        try
                        {
                            // A failure to import or add is swallowed here. In that case
                            // dsSelectedRows can reach WorkFlow_HoldResume with no table in it.
                            ws_dt.ImportRow(((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView).GetDataRow(ia[i]));
                            dsSelectedRows.Tables.Add(ws_dt);
                            dsSelectedRows.AcceptChanges();
                        }
                        catch { }
                    }
                    ws_dt.AcceptChanges();
                    cWorkFlow ofWF                      = new cWorkFlow(ref this.oTools);
                    // The workflow call signals success only by returning 1. Any other result
                    // stops here, and sErr is shown only when the call filled it.
                    iValidate                           = ofWF.WorkFlow_HoldResume(iHold, dsSelectedRows, ref sErr);
                    if (iValidate != 1)
                    {
                        if (sErr != "")
                            MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    else if (iValidate == 1)
                    {
                        #region HOLD RESUME STATUS IN DATASET

                        foreach (DataRow dr in ws_dt.Rows)
                        {
                            // Rows are matched on the routing pair through a filter string such as
                            // "ROUTING_ID = 12 AND ROUTING_SUB_ID = 3". Only the first match is
                            // updated, and a task with no match keeps its old IS_HELD.
                            DataRow[] drWsDataRow       = oDSTaskWorkspace.Tables[0].Select("ROUTING_ID = " + dr["ROUTING_ID"] + " AND ROUTING_SUB_ID = " + dr["ROUTING_SUB_ID"]);
                            if (drWsDataRow.Length > 0)
                            {
                                drWsDataRow[0]["IS_HELD"] = iHold;
                            }
                        }
                        // Refreshing gridView1 shows the new held state without reloading the data
                        // set.
                        gridView1.RefreshData();
                        
                        #endregion
                    }
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_6684"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

            }
            catch (Exception) { }
        }

        #endregion

        #region TaskWorkspaceOptions

        private void workspaceViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void tsbHelp_Click(object sender, EventArgs e)
        {
            this.oTools.ShowHelp_Event();
        }
        
        #endregion

        #region ENABLE AND DISABLE TASK WORKSPACE BUTTONS

        /// <summary>
        /// Applies one flag to the Enabled state of each listed menu command. sErr is written only
        /// when an exception occurs, so a caller has to start it empty to detect a failure.
        /// </summary>
        private void Enable_Task_MenuOptions(bool IsEnableMenuItems, ref String sErr)
        {
            try
            {
                tsmShowWorkflow.Enabled                 = IsEnableMenuItems;
                checkOutToolStripMenuItem1.Enabled      = IsEnableMenuItems;
                checkInToolStripMenuItem1.Enabled       = IsEnableMenuItems;
                replaceToolStripMenuItem1.Enabled       = IsEnableMenuItems;
                exportToTemplateToolStripMenuItem.Enabled = IsEnableMenuItems;
                cmnuSpectorFile.Enabled                 = IsEnableMenuItems;
                tsmRoute.Enabled                        = IsEnableMenuItems;
                toolStripMenuItem2.Enabled              = IsEnableMenuItems;
                cmnuCommentFile.Enabled                 = IsEnableMenuItems;
                cmnuApproveStatusCode.Enabled           = IsEnableMenuItems;
                tsmTAcknowledge.Enabled                 = IsEnableMenuItems;
                tsmTRegret.Enabled                      = IsEnableMenuItems;
                attachDocumentsFromExcelTemplateToolStripMenuItem.Enabled = IsEnableMenuItems;
                tsmAddRelObject.Enabled                 = IsEnableMenuItems;
                tsmUpdateReceiptDetails.Enabled         = IsEnableMenuItems;
                addDocumentsToolStripMenuItem.Enabled   = IsEnableMenuItems;
                cMnuMarkAsRead.Enabled                  = IsEnableMenuItems;
                cMnuMarkAsUnread.Enabled                = IsEnableMenuItems;
                tsmSendACopy.Enabled                    = IsEnableMenuItems;
                tsmCreateTransmittal.Enabled            = IsEnableMenuItems;
                cmnuHold.Enabled                        = IsEnableMenuItems;
                cmnuResume.Enabled                      = IsEnableMenuItems;
                tsmSendToPFolder.Enabled                = IsEnableMenuItems;
            }
            catch (Exception e)
            {
                // Only the message goes back to the caller, while the full exception text goes to
                // the log. A failure while logging is ignored.
                sErr = e.Message;
                try
                {
                    this.oTools.ErrorLog(e.ToString(), e.Message, "Enable_Task_MenuOptions", this.Name, "TaskWorkspace");
                }
                catch { }
            }
        }

        /// <summary>
        /// Nav bar counterpart of Enable_Task_MenuOptions. It applies one flag to each listed link,
        /// with the same sErr and logging behaviour.
        /// </summary>
        private void Enable_Task_NavBarOptions(bool IsEnableNavBarItems, ref String sErr)
        {
            try
            {
                monbiRoute.Enabled                      = IsEnableNavBarItems;
                monbiAcknowledge.Enabled                = IsEnableNavBarItems;
                monbiRegret.Enabled                     = IsEnableNavBarItems;
                monbiShowDetails.Enabled                = IsEnableNavBarItems;
                monbiSpectorFile.Enabled                = IsEnableNavBarItems;
                monbiCommentFile.Enabled                = IsEnableNavBarItems;
                monbiUpdateAppCode.Enabled              = IsEnableNavBarItems;
                monbiCheckOut.Enabled                   = IsEnableNavBarItems;
                monbiCheckIn.Enabled                    = IsEnableNavBarItems;
                monbiReplace.Enabled                    = IsEnableNavBarItems;
                monbiExport.Enabled                     = IsEnableNavBarItems;
                monbiAttachDocumnet.Enabled             = IsEnableNavBarItems;
                monbiAddRelObject.Enabled               = IsEnableNavBarItems;
                monbiUpdateReceiptDetails.Enabled       = IsEnableNavBarItems;
                monbiLegends.Enabled                    = IsEnableNavBarItems;
                monbiShowWF.Enabled                     = IsEnableNavBarItems;
                monbiSendACopy.Enabled                  = IsEnableNavBarItems;
                monbiHoldTask.Enabled                   = IsEnableNavBarItems;
                monbiResumeTask.Enabled                 = IsEnableNavBarItems;
                monbiExplandAll.Enabled                 = IsEnableNavBarItems;
                monbiCollapseAll.Enabled                = IsEnableNavBarItems;
                monbiClose.Enabled                      = IsEnableNavBarItems;
                monbiPerentage.Enabled                  = IsEnableNavBarItems;
                monbiReAssign.Enabled                   = IsEnableNavBarItems;
                monbiComplete.Enabled                   = IsEnableNavBarItems;
                monbiUpdIntResponse.Enabled             = IsEnableNavBarItems;
                monbiAttachmentFile.Enabled             = IsEnableNavBarItems;
                monbiSquardCheckFile.Enabled            = IsEnableNavBarItems;
                monbiViewLink.Enabled                   = IsEnableNavBarItems;
                monbiViewRefer.Enabled                  = IsEnableNavBarItems;
                monbiTimesheet.Enabled                  = IsEnableNavBarItems;
                monbiSendToPFolder.Enabled              = IsEnableNavBarItems;
                monbiOpenCheckoutDoc.Enabled            = IsEnableNavBarItems;
                monbiCopySpector.Enabled                = IsEnableNavBarItems;
            }
            catch (Exception e)
            {
                sErr = e.Message;
                try
                {
                    this.oTools.ErrorLog(e.ToString(), e.Message, "Enable_Task_NavBarOptions", this.Name, "TaskWorkspace");
                }
                catch { }
            }
        }

        /// <summary>
        /// Sets the visibility, not the enabled state, of the hold, resume and read-mark commands
        /// from the current selection. IsMenuItem and IsNavBarItem choose which sets are updated,
        /// and the nav bar set covers only hold and resume.
        /// </summary>
        private void Toggle_Task_Options(bool IsMenuItem, bool IsNavBarItem, ref String sErr)
        {
            try
            {
                int iInProgressState                 = 0;
                bool bIsNewTaskSelected              = false;
                bool bIsResumeTaskSelected           = false;
                bool bIsMarkAsRead                   = false;
                bool bIsMarkAsUnread                 = false;

                DataSet tempds                       = null;
                int iSelectedCount                   = -1;
                int iSelecteCount                    = -1;
                // GetSelectedRows fills the selected rows and two counts. Only the rows and the
                // third value are used below, the third value choosing the read-mark items.
                GetSelectedRows(ref tempds, ref iSelectedCount, ref iSelecteCount);
                if ((tempds != null) && (tempds.Tables.Count > 0) && (tempds.Tables[0].Rows.Count > 0))
                {

                    DataRow drLeft = null;

                    for (int ia = 0; ia < tempds.Tables[0].Rows.Count; ia++)
                    {
                        drLeft = tempds.Tables[0].Rows[ia];
                        if (drLeft != null)
                        {
                            // TryParse sets 0 when IS_HELD is empty or not numeric. Such a row
                            // therefore counts as not held and makes the hold command visible.
                            int.TryParse(drLeft["IS_HELD"].ToString(), out iInProgressState);
                            // A mixed selection sets both flags, so hold and resume both show. For
                            // example, one row with IS_HELD 0 and one with 1 does this. Any other
                            // IS_HELD value sets neither flag.
                            if (iInProgressState == 0)
                            {
                                bIsNewTaskSelected  = true;
                            }
                            else if (iInProgressState == 1)
                            {
                                bIsResumeTaskSelected= true;
                            }
                        }
                    }
                    // A third value of 0 shows only mark-as-read, 1 shows only mark-as-unread, and
                    // 2 shows both. Any other value, such as the starting -1, hides both.
                    if (iSelecteCount == 0)
                    {
                        bIsMarkAsRead           = true;
                    }
                    else if (iSelecteCount == 1)
                    {
                        bIsMarkAsUnread         = true;
                    }
                    else if (iSelecteCount == 2)
                    {
                        bIsMarkAsRead           = true;
                        bIsMarkAsUnread         = true;
                    }

                }
                // With no selected rows every flag stays false, so each command in an updated set
                // is hidden.
                if (IsMenuItem)
                {
                    this.cmnuResume.Visible      = bIsResumeTaskSelected;
                    this.cmnuHold.Visible        = bIsNewTaskSelected;
                    this.cMnuMarkAsRead.Visible  = bIsMarkAsRead;
                    this.cMnuMarkAsUnread.Visible= bIsMarkAsUnread;
                    this.tsmMarkAsRead.Visible   = bIsMarkAsRead;
                    this.tsmMarkAsUnread.Visible = bIsMarkAsUnread;
                }
                if (IsNavBarItem)
                {
                    monbiResumeTask.Visible      = bIsResumeTaskSelected;
                    monbiHoldTask.Visible        = bIsNewTaskSelected;
                }
            }
            catch (Exception e)
            {
                sErr = e.Message;
                try
                {
                    this.oTools.ErrorLog(e.ToString(), e.Message, "Toogle_Task_Options", this.Name, "TaskWorkspace");
                }
                catch { }
            }
        }
        #endregion

        #region DISPLAYPREVIEW

        /// <summary>
        /// Applies the iWSPreview setting to the layout. A value of 1 shows pWF, expands splitter
        /// Panel2, sets iDisplayWorkflowPane to 1 and loads the preview, while 0 hides and
        /// collapses the pane. Any other value leaves the layout unchanged.
        /// </summary>
        private void DispalyPreview()
        {
            string[] strKey         = new string[1];
            string[] strCaptions    = null;
            int iLangId             = -1;
            string caption          = string.Empty;
            try
            {
                if (this.iWSPreview == 1)
                {
                    this.tsmPreviewOnOff.Text           = WMsg.MsgManager.GetCaptions("M_8463");
                    this.tsmPreviewOnOff.ToolTipText    = WMsg.MsgManager.GetCaptions("M_8464");
                    this.pWF.Visible                    = true;
                    this.iDisplayWorkflowPane = 1;
                    this.spltMain.Panel2Collapsed       = false;
                    // Called last, so the preview is docked into a panel that is already visible
                    // and expanded. ShowWorkflowPane itself does nothing unless iWSPreview is 1.
                    this.ShowWorkflowPane();
                }
                else if (this.iWSPreview == 0)
                {
                    this.tsmPreviewOnOff.Text           = WMsg.MsgManager.GetCaptions("M_8465");
                    this.tsmPreviewOnOff.ToolTipText    = WMsg.MsgManager.GetCaptions("M_8466");
                    this.pWF.Visible                    = false;
                    this.spltMain.Panel2Collapsed       = true;
                    this.iDisplayWorkflowPane = 0;
                }
            }
            catch (Exception e)
            {
                try
                {
                    this.oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " TaskWorkSpace");
                }
                catch { }
            }
        }

        #endregion

        #region OPEN WF
        /// <summary>
        /// Toggles the pWF panel. The splitter distance is saved when the panel is hidden and
        /// restored, capped at 320, when it is shown. For example, a saved 280 comes back as 280,
        /// while a saved 400 comes back as 320.
        /// </summary>
        private void tsbUpDown_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.pWF.Visible)
                {
                    this.pWF.Visible        = true;
                    // iSpltDistance is written only in the hide branch, so the first show uses
                    // whatever value the field already holds.
                    if (this.iSpltDistance < 320)
                    {
                        this.spltMain.SplitterDistance  = this.iSpltDistance;
                    }
                    else
                    {
                        this.spltMain.SplitterDistance  = 320;
                    }
                    // Unfixing the splitter lets the user resize again once the pane is visible.
                    this.spltMain.IsSplitterFixed       = false;
                }
                else
                {
                    this.pWF.Visible        = false;
                    // The current distance is saved before it is forced to 750, so the later show
                    // can restore it. The splitter is then fixed while the panel is hidden.
                    this.iSpltDistance      = this.spltMain.SplitterDistance;
                    this.spltMain.SplitterDistance=750;
                    this.spltMain.IsSplitterFixed   = true;
                }
            }
            catch (Exception ee)
            {
                try
                {
                    this.oTools.ErrorLog(ee.ToString(), ee.Message, " ", this.Name, " TaskWorkSpace");
                }
                catch { }
            }
        }
        #endregion

        #region SHOW_WF

        /// <summary>
        /// Loads the workflow preview for one selected task into pWF, or shows a message label in
        /// its place. iRoutingID remembers the routing on display, so selecting another row of the
        /// same routing does not rebuild the preview.
        /// </summary>
        private void ShowWorkflowPane()
        {
            int hasWF                                       = -1;
            string sRefNo                                   = string.Empty;
            string refDesc                                  = string.Empty;
            bool IsVoid                                     = false;
            int Status                                      = 0;
            int stateid                                     = 0;
            DevExpress.XtraGrid.Views.Grid.GridView gv      = null;
            DataRow dr                                      = null;
            int[] iSelectedRows                             = null;
            DataRow[] selectedRowsArray                     = null;
            DataSet DsWFWzDetails                           = new DataSet();
            int TaskId                                      = -1;
            int OjectID                                     = -1;
            int iWSRoutingID                                = -1;
            bool bEnableSendButton                          = false;
            bool bEnableCompleteButton                      = false;
            bool bEnableCloseButton                         = false;
            try
            {
                // While the preview is off nothing is loaded, and iRoutingID stays as it was
                // because iWSRoutingID keeps -1.
                if (this.iWSPreview == 1)
                {
                    iSelectedRows                           = ((DevExpress.XtraGrid.Views.Base.ColumnView) this.grdTasks.FocusedView).GetSelectedRows();

                    #region PROCESS/ATTACHMENT
                    // Zero selected rows change nothing in pWF.
                    if (iSelectedRows.Length == 1)
                    {
                        #region TO GET ONLY ONE ROW SELECTED

                        selectedRowsArray                   = new DataRow[iSelectedRows.Length];

                        gv                                  = (DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView;

                        dr                                  = ((DevExpress.XtraGrid.Views.Base.ColumnView)gv).GetDataRow(((DevExpress.XtraGrid.Views.Base.ColumnView)gv).GetSelectedRows()[0]);

                        selectedRowsArray[0]                = ((DevExpress.XtraGrid.Views.Base.ColumnView) this.grdTasks.FocusedView).GetDataRow(iSelectedRows[0]); ;

                        // The one selected row is merged into DsWFWzDetails, which is handed to
                        // the preview as its routing data.
                        DsWFWzDetails.Merge(selectedRowsArray);
                        if (dr != null)
                        {
                            // TASK_ID is the object id passed to HasWorkFlow and to the preview as
                            // iObjId.
                            int.TryParse(dr["TASK_ID"].ToString(), out TaskId);
                            // OBJECT_GUID_UNGUIDED is read into OjectID and used below as the
                            // guided flag. It is passed as isGuided and tested against 1.
                            int.TryParse(dr["OBJECT_GUID_UNGUIDED"].ToString(), out OjectID);
                            // Without a ROUTING_ID column, iWSRoutingID stays -1.
                            if (dr.Table.Columns.Contains("ROUTING_ID"))
                                int.TryParse(dr["ROUTING_ID"].ToString(), out iWSRoutingID);
                            // If the routing matches the one already shown, the method returns
                            // before any workflow lookup and before the iRoutingID update at the
                            // end.
                            if (this.iRoutingID == iWSRoutingID)
                                return;
                            refDesc                         = dr["TASK_NAME"].ToString();
                        #endregion

                        cWorkFlow ofWF                      = new cWorkFlow(ref this.oTools);
                        // Looks up the task's workflow by TaskId with object type "TSK". A result
                        // of 0 or less leaves pWF as it was.
                        hasWF = ofWF.HasWorkFlow(TaskId, "TSK", ref IsVoid, ref stateid, ref sRefNo);

                        if (hasWF > 0)
                        {
                            // The preview is built only when HasWorkFlow sets IsVoid. Otherwise
                            // the M_8495 caption is shown in pWF.
                            if (IsVoid)
                            {
                                string WFzType              = DsWFWzDetails.Tables[0].Rows[0]["GUIDED_UNGUIDED"].ToString();

                                // The preview form is created once and reused for later
                                // selections. Removing the handler before adding it keeps a single
                                // subscription of ShowWorkflowFromPreviewPane.
                                if (this.ofWFPreview == null)
                                {
                                    this.ofWFPreview        = new frmWorkspacePreview(ref oTools);
                                    ofWFPreview.evtShowWorkflow             -= new frmWorkspacePreview.ShowWorkflow(ShowWorkflowFromPreviewPane);
                                    ofWFPreview.evtShowWorkflow             += new frmWorkspacePreview.ShowWorkflow(ShowWorkflowFromPreviewPane);
                                }

                                #region ENABLING AND DISABLING BUTTONS IN WF PREVIEW

                                // For a guided flag of 1, EnableButtons sets the send, complete
                                // and close flags from the row. For any other value only send is
                                // enabled.
                                if (OjectID == 1)
                                {
                                    EnableButtons(dr, ref bEnableSendButton, ref bEnableCompleteButton, ref bEnableCloseButton);
                                }
                                else
                                {
                                    bEnableSendButton           = true;
                                    bEnableCloseButton          = false;
                                    bEnableCompleteButton       = false;
                                }
                                #endregion

                                ofWFPreview.oDsWFRouting        = DsWFWzDetails;
                                ofWFPreview.iObjId              = TaskId;
                                ofWFPreview.sRefNo              = refDesc;
                                ofWFPreview.sObjType            = "TSK";
                                ofWFPreview.isGuided            = OjectID;
                                ofWFPreview.bEnableSendButton   = bEnableSendButton;
                                ofWFPreview.bEnableCompleteButton= bEnableCompleteButton;
                                ofWFPreview.bEnableCloseButton  = bEnableCloseButton;
                                ofWFPreview.LoadWF();
                                // The form is embedded as a child of pWF. It loses its border and
                                // top-level status before Parent is set, because WinForms does not
                                // allow a top-level form to be added to a control.
                                ofWFPreview.FormBorderStyle     = FormBorderStyle.None;
                                ofWFPreview.TopLevel            = false;
                                // Clearing pWF removes the previous preview or message label
                                // before the form is parented.
                                this.pWF.Controls.Clear();
                                ofWFPreview.Parent              = this.pWF;
                                ofWFPreview.Dock                = DockStyle.Fill;
                                DocumentTools DMStools          = new DocumentTools(ref oTools);
                                
                                // Page selection, zoom and inner splitter distance are copied from
                                // this form's fields before Show. The zoom track bar is set from
                                // oTools.WFZoomLevel after the form is shown.
                                ofWFPreview.SelectedPreviewPageMain = this.sMainPage;
                                ofWFPreview.SelectedPreviewPageSub  = this.sSubPage;
                                ofWFPreview.WFZoom                  = this.iWFZoom;
                                ofWFPreview.SplitterDistance        = sInternalSpliterDistance;
                                ofWFPreview.bCalledFromTaskWorkspace = true;
                                ofWFPreview.Show();
                                ofWFPreview.SetZoomTrackBar(oTools.WFZoomLevel);

                            }
                            else if (!IsVoid)
                            {
                                this.pWF.Controls.Clear();
                                lblMessage.Parent = this.pWF;
                                lblMessage.Text = WMsg.MsgManager.GetCaptions("M_8495");
                                lblMessage.Visible = true;
                            }
                        }
                    }
                    }
                    else if (iSelectedRows.Length > 1)
                    {
                        // More than one selected row shows M_8496 and resets iRoutingID to -1. A
                        // later single selection then always reloads, even for the routing shown
                        // before.
                        this.pWF.Controls.Clear();
                        lblMessage.Parent = this.pWF;
                        lblMessage.Text = WMsg.MsgManager.GetCaptions("M_8496");
                        lblMessage.BringToFront();
                        this.iRoutingID = -1;
                        lblMessage.Visible = true;
                    }
                    #endregion
                }
                // Records the routing just loaded. A value of -1, from a missing column or an
                // empty selection, keeps the previous one.
                if (iWSRoutingID > 0)
                    this.iRoutingID                             = iWSRoutingID;
            }
            catch (Exception e)
            {
                try
                {
                    this.oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "WorkSpace");
                }
                catch { }
            }
        }

        #endregion

        #region WASHING MACHINE EVENTS

        /// <summary>
        /// Handles the preview's evtShowWorkflow callback. A value of 1 routes, 2 sends the
        /// selected tasks, 3 completes and 4 closes the route, while any other value does nothing.
        /// Exceptions from these actions are logged and swallowed.
        /// </summary>
        public void ShowWorkflowFromPreviewPane(int iOperation)
        {
            try
            {
                if (iOperation == 1)
                {
                    this.Route();
                }
                else if (iOperation == 2)
                {
                    DataSet DsSendTo                        = new DataSet();
                    
                    CheckAndUpdateReadStatus();

                    #region GET SELECTED ROWS
                    int[] IArrSelRows                       = ((DevExpress.XtraGrid.Views.Base.ColumnView)this.grdTasks.FocusedView).GetSelectedRows();
                    // Negative row handles are group rows in the grid view and are skipped in both
                    // loops, so only data rows are collected.
                    if (IArrSelRows.Length != 0)
                    {
                        #region GET NUMBER OF SELECTED ROWS
                        int intNoOfSelections               = 0;
                        for (int q = 0; q < IArrSelRows.Length; q++)
                        {
                            if (IArrSelRows[q] < 0)
                            {
                                continue;
                            }
                            else
                                intNoOfSelections++;
                        }
                        #endregion

                        #region GET SELECTED ROWS INTO DATASET

                        DataRow row;
                        int intNoOfSRows                    = 0;
                        for (int i = 0; i < IArrSelRows.Length; i++)
                        {
                            if (IArrSelRows[i] < 0)
                            {
                                continue;
                            }
                            else
                            {
                                row                         = ((DevExpress.XtraGrid.Views.Base.ColumnView)this.grdTasks.FocusedView).GetDataRow(IArrSelRows[i]);
                                #region CODE TO EXCLUDE COMPLETED TASKS ROWS
                                // A row with both PROGRESS_MODE and SENT_TO_WS equal to 0 is left
                                // out as completed. An empty value in either column makes
                                // Convert.ToInt32 throw, which ends the whole send and is logged.
                                if (Convert.ToInt32(row["PROGRESS_MODE"].ToString()) == 0 && Convert.ToInt32(row["SENT_TO_WS"].ToString()) == 0)
                                {
                                    continue;
                                }
                                #endregion
                                if (DsSendTo.Tables.Count == 0)
                                {
                                    // The set is cloned from oDSTaskWorkspace on the first kept
                                    // row, so imported rows share its schema. With no kept rows,
                                    // DsSendTo stays a set with no tables.
                                    DsSendTo                = this.oDSTaskWorkspace.Clone();
                                }
                                DsSendTo.Tables[0].ImportRow(row);
                                DsSendTo.AcceptChanges();
                                intNoOfSRows++;
                            }
                        }
                        #endregion
                    }
                    #endregion

                    #region TO VALIDATE WHETHER SEND TO OPERATION IS PERFORMED ON COMPLETED TASKS

                    // When no rows can be sent, including an empty selection, the user is asked
                    // with M_4619. A Yes closes the route instead.
                    if ((DsSendTo == null) || (DsSendTo.Tables.Count == 0) || (DsSendTo.Tables[0].Rows.Count == 0))
                    {
                        
                        if (MessageBox.Show(MsgManager.GetMessage("M_4619"), this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            CloseRoute();
                        }
                        return;
                    }
                    
                    #endregion

                    #region OPEN FRMSENDTO TO SEND GRUOP OF TASKS
                        
                    // Two or more rows go to frmSendTo as a group. Exactly one goes to
                    // frmSendObject with the TaskWS send option. Both dialogs are modal.
                    if (DsSendTo.Tables[0].Rows.Count > 1)
                    {
                        frmSendTo ofSendTo                  = new frmSendTo(ref oTools, ref DsSendTo, "TSK", false, Shared.NucleusEnumerators.Nucleus_Objects.TaskWorkspace);
                        ofSendTo.ShowDialog();
                    }
                    #endregion
                    #region OPEN FRMSENDOBJECT TO SEND ONE TASK
                    else if (DsSendTo.Tables[0].Rows.Count == 1)
                    {
                        frmSendObject ofSendObject          = new frmSendObject(ref this.oTools);
                        ofSendObject.WSDetails              = DsSendTo;
                        ofSendObject.SendOption             = cWorkFlow.SendOption.TaskWS;
                        ofSendObject.ShowDialog();
                    }
                    #endregion
                }
                else if (iOperation == 3)
                {
                    this.Complete();
                }
                else if (iOperation == 4)
                {
                    this.CloseRoute();
                }
            }
            catch (Exception e)
            {
                try
                {
                    this.oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, "TaskWorkspace");
                }
                catch { }
            }
        }

        #endregion

        #region panel1_Paint

        private void pWF_Paint(object sender, PaintEventArgs e)
        {
        }
        #endregion

        #region Navbaritems

        #region Add Selected Item to Timesheet
        /// <summary>
        /// To Add Selected WorkBreakdown and Tasks to TimeSheet
        /// Multiple Tasks To Add same Sheet
        /// </summary>

        private void monbiTimesheet_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // Exceptions reaching this point are swallowed without a message. AddToTimeSheet logs
            // its own.
            try
            {
                AddToTimeSheet();
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Opens the timesheet workspace for the selected tasks. The whole selected set, with
        /// grouped objects expanded, is passed to the form, but the routing check uses only the ids
        /// of the last row in that set.
        /// </summary>
        private void AddToTimeSheet()
        {
            #region Variable Declaration
            int intTask = -1;
            int intRunId = -1;
            int intRoutingId = -1;
            int intGuided = -1;
            int intRoutingSubId = -1;
            #endregion
            try
            {
                #region Add Workbreakdown and Task to TimeSheet
                DataSet dsTemp = new DataSet();
                int[] iarr = ((DevExpress.XtraGrid.Views.Base.ColumnView)this.grdTasks.FocusedView).GetSelectedRows();

                if (iarr.Length != 0)
                {
                    DocumentTools odoc = new DocumentTools(ref oTools);
                   
                    odoc.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)this.grdTasks.FocusedView, "OBJECT_ID", ref dsTemp, "");
                    //insert the last Selected TaskId in TimeSheet Workspace
                    int.TryParse(dsTemp.Tables[0].Rows[dsTemp.Tables[0].Rows.Count - 1]["TASK_ID"].ToString(), out intTask);
                    // A missing or non-numeric value parses to 0, which fails the non-zero check
                    // below and opens nothing. A selection that yields no rows makes the
                    // Rows.Count - 1 index throw, and that error is logged.
                    int.TryParse(dsTemp.Tables[0].Rows[dsTemp.Tables[0].Rows.Count - 1]["RUN_ID"].ToString(), out intRunId);
                    int.TryParse(dsTemp.Tables[0].Rows[dsTemp.Tables[0].Rows.Count - 1]["ROUTING_ID"].ToString(), out intRoutingId);
                    int.TryParse(dsTemp.Tables[0].Rows[dsTemp.Tables[0].Rows.Count - 1]["GUIDED_UNGUIDED"].ToString(), out intGuided);
                    int.TryParse(dsTemp.Tables[0].Rows[dsTemp.Tables[0].Rows.Count - 1]["ROUTING_SUB_ID"].ToString(), out intRoutingSubId);
                }

                // All three ids must be non-zero. For example, RUN_ID 5, ROUTING_ID 12 and
                // ROUTING_SUB_ID 0 stops here.
                if (intRunId != 0 && intRoutingId != 0 && intRoutingSubId != 0)
                {
                    #region If State Does B/D has to be moved To Hist t.sht
                    //If State Does B/D has to be moved To Hist t.sht
                    if (intGuided == 1)
                    {
                        // For guided tasks, CheckInsertTSS is given the routing, run and task ids.
                        // A negative result aborts before the form is created.
                        WorkFlowDataCommand WFData = new WorkFlowDataCommand(ref this.oTools);
                        int val = WFData.CheckInsertTSS(intRoutingId, intRunId, intTask);
                        if (val < 0)
                        {
                            return;
                        }
                    }
                        #region Open frmTimesheet with Parameters

                        bool bRetVal = true;
                        Timesheet.frmWorkspaceDetails ofTimesheet1 = new Timesheet.frmWorkspaceDetails(true, dsTemp, ref this.oTools);
                        ofTimesheet1.StartPosition = FormStartPosition.CenterScreen;
                        ofTimesheet1.MaximizeBox = true;
                        ofTimesheet1.MinimizeBox = true;
                        UIOperations uiOp = new UIOperations();
                        // ShowExistingForm is checked by window caption. Only when it returns a
                        // value below 1 is the new form registered through UIOperations.Load and
                        // shown as a child of the MDI parent of this form's parent.
                        if (uiOp.ShowExistingForm(ofTimesheet1.Text) < 1)
                        {
                            UIOperations.Load(ofTimesheet1.Text, ofTimesheet1, ref bRetVal);
                            ofTimesheet1.MdiParent = this.ParentForm.MdiParent;
                            ofTimesheet1.WindowState = FormWindowState.Normal;
                            ofTimesheet1.BringToFront();
                            ofTimesheet1.Show();
                        }
                        #endregion
                    #endregion
                }
                #endregion
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AddToTimeSheet", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }
        #endregion

        #endregion
        #region panel1_SizeChanged
        /// <summary>
        /// Switches gridView1 between a compact layout and the full one as splitter Panel1 crosses
        /// oTools.PanelWidth. bReduced makes each switch happen once per crossing, and a width
        /// exactly equal to PanelWidth changes nothing.
        /// </summary>
        private void spltMain_Panel1_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Any exception in the relayout is swallowed by this catch. A failure part way
                // through therefore leaves bReduced as already set.
                try
                {
                    // With no task rows there is nothing to relayout.
                    if (this.oDSTaskWorkspace == null || this.oDSTaskWorkspace.Tables.Count == 0 || this.oDSTaskWorkspace.Tables[0].Rows.Count == 0) return;
                    if (this.grdTasks != null && this.gridView1 != null && this.gridView1.RowCount > 0)
                    {
                        if (spltMain.Panel1.Width < this.oTools.PanelWidth && this.bReduced == false)
                        {
                            gridView1.OptionsMenu.EnableColumnMenu = false;
                            if (this.iAdvancedView == 1)
                                gridView1.OptionsView.ColumnAutoWidth = true;
                            // The full layout is saved to TaskPreviewCache.xml in the startup
                            // folder before columns are hidden, so the widening branch can restore
                            // it. The file is overwritten on each narrowing.
                            gridView1.SaveLayoutToXml(Application.StartupPath + @"\TaskPreviewCache.xml");
                            bReduced = true;
                            gridView1.RowHeight = 35;
                            gridView1.OptionsView.ShowAutoFilterRow = false;
                            // All columns are hidden first. Six are then shown in VisibleIndex
                            // order 0 to 5, with fixed widths on three of them.
                            for (int i = 0; i < gridView1.Columns.Count; i++)
                            {
                                gridView1.Columns[i].VisibleIndex = -1;
                            }
                            gridView1.Columns["IS_DELAYED_NEW"].VisibleIndex = 0;
                            gridView1.Columns["IS_DELAYED_NEW"].Width = 40;
                            gridView1.Columns["DOC_PIN"].VisibleIndex = 1;
                            gridView1.Columns["STATUS"].VisibleIndex = 2;
                            gridView1.Columns["PRIORITY"].VisibleIndex = 3;
                            gridView1.Columns["MERGE_MESSAGE"].VisibleIndex = 4;
                            gridView1.Columns["SENT_TO_WS"].VisibleIndex = 5;
                            gridView1.Columns["SENT_TO_WS"].Width = 20;
                            gridView1.Columns["MERGE_MESSAGE"].Width = 100;
                        }
                        else if (spltMain.Panel1.Width > this.oTools.PanelWidth && bReduced == true)
                        {
                            gridView1.OptionsMenu.EnableColumnMenu = true;
                            bReduced = false;
                            // Undoes the fixed 35 pixel row height set when narrowing.
                            gridView1.RowHeight = -1;
                            gridView1.OptionsView.ShowAutoFilterRow = true;
                            gridView1.OptionsView.ColumnAutoWidth = true;
                            // The saved layout is restored only if the file exists. After that,
                            // the advanced view has ColumnAutoWidth turned off again.
                            if (File.Exists(Application.StartupPath + @"\TaskPreviewCache.xml"))
                                gridView1.RestoreLayoutFromXml(Application.StartupPath + @"\TaskPreviewCache.xml");
                            if (this.iAdvancedView == 1)
                                gridView1.OptionsView.ColumnAutoWidth = false;
                        }
                    }
                }
                catch { }
            }
            finally
            {

            }
        }
        #endregion

        #region ExpandAndCollapse
        /// <summary>
        /// Expand and collapse act on gridView1 itself, not on the focused view that other methods
        /// read from.
        /// </summary>
        private void ExpandAllGroup()
        {
            this.gridView1.ExpandAllGroups();
        }
        private void CollapaseAllGroup()
        {
            this.gridView1.CollapseAllGroups();
        }
        #endregion

        #region ADDATION CODE FROM WBIZ

        #region USER_PERCENTAGE

        /// <summary>
        /// Opens the user percentage dialog for one selected task. A group selection spanning
        /// several objects is refused, a multi-row selection raises M_17122, and the dialog opens
        /// only when the row has positive run, routing and sub-routing ids.
        /// </summary>
        private void UserPercent()
        {
            string sIcon                            = string.Empty;
            string sIconType                        = string.Empty;
            Workflow.frmUserPercentage ofUserPercent= null;
            int intUserId                           = 1;
            int runNo                               = -1;
            int RoutingId                           = -1;
            int RoutingSubId                        = -1;
            int ObjectId                            = -1;

            try
            {

                #region REASSIGN VALIDATION
                DataSet dsWBTasks                       = new DataSet();
                CheckAndUpdateReadStatus();
                DevExpress.XtraGrid.Views.Grid.GridView gv = (DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView;
                DocumentTools otools                    = new DocumentTools(ref this.oTools);
                otools.GetGridsSelectedObjectsAndGroupedObjects(gv, "OBJECT_ID", ref dsWBTasks, "");
                if ((dsWBTasks != null) && (dsWBTasks.Tables.Count > 0) && (dsWBTasks.Tables[0].Rows.Count > 1) && (((DevExpress.XtraGrid.Views.Grid.GridView)gv).IsGroupRow(((DevExpress.XtraGrid.Views.Base.ColumnView)gv).GetSelectedRows()[0])))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3858"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                #endregion

                // The expanded set was needed only for the group check above. It is replaced so
                // the dialog data comes only from rows selected directly.
                dsWBTasks                               = new DataSet();
                int[] iarr                              = ((DevExpress.XtraGrid.Views.Base.ColumnView)grdTasks.FocusedView).GetSelectedRows();
                if (iarr.Length > 1)
                {
                    // This exception is caught by the method's own handler, which shows M_17122 in
                    // a warning box and logs it.
                    throw new ApplicationException(MsgManager.GetMessage("M_17122"));
                }
                else if (iarr.Length != 0)
                {
                    #region GET NUMBER OF SELECTED ROWS
                    int intNoOfSelections               = 0;
                    for (int q = 0; q < iarr.Length; q++)
                    {
                        if (iarr[q] < 0)
                        {
                            continue;
                        }
                        else
                            intNoOfSelections++;
                    }
                    #endregion

                    #region GET SELECTED ROWS INTO DATASET
                    DataRow row;
                    int intNoOfSRows                    = 0;
                    for (int i = 0; i < iarr.Length; i++)
                    {
                        // Negative handles are group rows and are skipped. When the only selected
                        // row is a group row, dsWBTasks stays empty and nothing opens.
                        if (iarr[i] < 0)
                        {
                            continue;
                        }
                        else
                        {
                            row                         = ((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView).GetDataRow(iarr[i]);
                            // The set is cloned from oDSTaskWorkspace on the first kept row, so
                            // ImportRow gets a matching schema.
                            if (dsWBTasks.Tables.Count == 0)
                                dsWBTasks               = oDSTaskWorkspace.Clone();
                            dsWBTasks.Tables[0].ImportRow(row);
                            dsWBTasks.AcceptChanges();
                            intNoOfSRows++;
                        }
                    }
                    #endregion
                }

                if ((dsWBTasks != null) && (dsWBTasks.Tables.Count > 0) && (dsWBTasks.Tables[0].Rows.Count > 0))
                {
                    // Values come from the first row. A non-numeric id parses to 0 and fails the
                    // positive check below.
                    int.TryParse(dsWBTasks.Tables[0].Rows[0]["RUN_ID"].ToString(), out runNo);
                    int.TryParse(dsWBTasks.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out RoutingId);
                    int.TryParse(dsWBTasks.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString(), out RoutingSubId);
                    int.TryParse(dsWBTasks.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out ObjectId);
                    sIconType                           = dsWBTasks.Tables[0].Rows[0]["OBJECT_TYPE"].ToString(); 

                    if ((runNo > 0) && (RoutingId > 0) && (RoutingSubId > 0))
                    {
                        #region INSTATIATE FRMUSER PERCENT AND SHOW IT

                        ofUserPercent                   = new Workflow.frmUserPercentage(runNo, RoutingId, RoutingSubId, ObjectId, sIconType, ref oTools);
                        ofUserPercent.ShowDialog();
                        // Close is called after the modal dialog returns, whether or not
                        // iEndPercent is -1.
                        if (ofUserPercent.iEndPercent == -1)
                        {
                            ofUserPercent.Close();
                            return;
                        }
                        ofUserPercent.Close();

                        #endregion
                    }
                }
            }
            catch (Exception ecp)
            {
                // Any failure, including the selection errors thrown above, is shown in a warning
                // box and then logged. A failure while logging is ignored.
                MessageBox.Show(ecp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    this.oTools.ErrorLog(ecp.ToString(), ecp.Message, "navBarItemReassignResource_LinkClicked", this.Name, " WBS");
                }
                catch { }
            }
        }
        #endregion

        #endregion

        #endregion
    }
}
