/*
 * Implements the task workspace actions that run from the navigation bar, the context menu and
 * form closing, all driven by the rows selected in the grdTasks focused view and the
 * oDSTaskWorkspace data set. Handlers check the selection first, then either open a dialog or call
 * workflow and document helpers. On closing, the form stops its timer and saves the search view.
 * It then detaches the navigation bar handlers, caches the preview layout, writes the user's
 * workflow-pane flag and raises a workspace refresh, in that order. Check-in/out notifications
 * arrive through an event, are moved onto the UI thread, turn document IDs into task IDs, reselect
 * those tasks and reload the grid. The flags bChkinoutstatus and bRouteorRevise are shared between
 * that path and ShowTaskDetails, which decides whether to reload.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using Shared;
using Workflow;
using WorkBreakdown;
using System.Threading.Tasks;
using System.Linq;
using System.ComponentModel;

namespace WorkBreakdown
{
    public partial class frmTaskWorkspace : Form, ITaskworkspace
    {
        /// <summary>
        /// Replaces the given document and reports any failure
        /// </summary>
        /// <param name="iDocID"></param>
        private void SingleReplaceTask(int iDocID)
        {
            // Every failure, including a Replace_Doc result below 1, is turned into an exception
            // so that one catch block both shows and logs it.
            try
            {
                DataSet odsDocumentDetails = new DataSet();
                string sErr = string.Empty;
                Document.DocumentTools objDocTool = new Document.DocumentTools(ref oTools);
                // Replace_Doc returns a count; 0 or a negative value is treated as failure, and
                // the text it wrote into sErr becomes the exception message.
                if (objDocTool.Replace_Doc(iDocID, ref odsDocumentDetails, ref sErr) < 1)
                    throw (new Exception(sErr));
            }
            catch (Exception ex)
            {
                // The warning appears only when the message is not blank, so a failure that
                // returns an empty sErr is logged but not shown to the user.
                if (!ex.Message.Trim().Equals(string.Empty))
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Logging has its own try so that a failing error log cannot raise a second
                // exception out of the handler.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                { }
            }
        }


        /// <summary>
        /// The handler body is empty, so clicking this link does nothing; CloseNavbarObjects still
        /// detaches it with the other handlers.
        /// </summary>
        private void monbiExport_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
        }
        /// <summary>
        /// Opens the add-document dialog for the selected task rows. Nothing happens without a grid
        /// view and a selection, and a single selected task whose status is Completed is refused
        /// with M_393.
        /// </summary>
        private void monbiAttachDocumnet_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sErr = string.Empty;
            try
            {

                // The as cast yields null when the focused view is not a GridView, and the next
                // check then leaves quietly.
                GridView gridView1 = grdTasks.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;

                if (gridView1 == null)
                    return;
                if (gridView1.SelectedRowsCount == 0)
                    return;

                // The read status is updated before the completed-task check, so even a refused
                // attempt goes through this call.
                CheckAndUpdateReadStatus();

                int[] rihRows = (grdTasks.FocusedView as ColumnView).GetSelectedRows();
                DataSet odsTempLinkedDocumentDetails;

                #region "To check if the it is frozen task"
                // The completed check applies only to a single selected row; with two or more rows
                // selected the dialog opens with no status check.
                if (rihRows.Length == 1)
                {
                    DataTable odtTask = new DataTable("TaskDetails");
                    // Clone copies only the schema of the view's table, and ImportRow then adds a
                    // copy of the one selected row. The status is read from that detached copy, so
                    // the grid row is not touched.
                    odtTask = ((DataView)grdTasks.FocusedView.DataSource).ToTable().Clone();
                    odtTask.Rows.Clear();
                    odtTask.ImportRow(((GridView)grdTasks.FocusedView).GetDataRow(rihRows[0]));
                    if (odtTask != null && odtTask.Rows.Count > 0)
                    {
                        // Convert.ToInt32 throws on a blank or non-numeric STATUS. The outer catch
                        // then shows that message instead of opening the dialog.
                        if (Convert.ToInt32(odtTask.Rows[0]["STATUS"].ToString()) == (int)Shared.NucleusEnumerators.TaskStatus.Completed)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_393"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                #endregion

                // The assignment copies the reference, so the dialog receives the form's own
                // workspace DataSet rather than a separate copy.
                odsTempLinkedDocumentDetails = oDSTaskWorkspace;

                frmTaskAddDocument xfrmAddDocument = new frmTaskAddDocument(ref oTools, odsTempLinkedDocumentDetails);
                // ShowDialog is modal, so the finally block below runs only after the dialog
                // closes.
                xfrmAddDocument.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // Finally also runs after the early returns above, so Msg and the cursor reset
                // happen on every path out of the handler.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Adds a related item to exactly one selected task. A group row that covers several
        /// objects is refused with M_3858, and a multi-row selection is refused with M_6684.
        /// </summary>
        private void monbiAddRelObject_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                DataRow odrXXX = null;
                int iStatus = -1;
                int iRouting_id = -1;

                GridView gridview = null;
                int iRoutingID = 0;
                string sWhereCondition = string.Empty;
                string[] sObjectSecurity = new string[1];
                DataSet oDSSignOff = new DataSet();

                CheckAndUpdateReadStatus();
                gridview = (GridView)grdTasks.FocusedView;
                DataSet odsTempTaskDetails = new DataSet();
                Utilities.DocumentTools objDocumentTools = new Utilities.DocumentTools(ref oTools);

                // Fills odsTempTaskDetails from the view's selection, keyed by OBJECT_ID; for a
                // selected group row it can hold several rows.
                objDocumentTools.GetGridsSelectedObjectsAndGroupedObjects(gridview, "OBJECT_ID", ref odsTempTaskDetails, "");

                // Both conditions must hold. For example, a selected group row covering three
                // tasks gives three rows and a group handle, so it is refused. A single data row
                // passes on to the next check.
                if (odsTempTaskDetails != null && odsTempTaskDetails.Tables.Count > 0 && odsTempTaskDetails.Tables[0].Rows.Count > 1 && (gridview.IsGroupRow(gridview.GetSelectedRows()[0])))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // This counts selected row handles rather than objects, so selecting two data rows
                // is refused here even though the group check above let them through.
                int[] rih = (grdTasks.FocusedView as ColumnView).GetSelectedRows();
                if (rih.Length > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_6684"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                gridview = (GridView)grdTasks.FocusedView;
                // GetSelectedRows()[0] throws when nothing is selected; the catch shows that
                // message and AddRelatedItem is not called.
                odrXXX = gridview.GetDataRow(gridview.GetSelectedRows()[0]);
                // TryParse never throws; it leaves 0 in the target when STATUS or ROUTING_ID is
                // blank or not numeric.
                Int32.TryParse(odrXXX["STATUS"].ToString(), out iStatus);
                Int32.TryParse(odrXXX["ROUTING_ID"].ToString(), out iRoutingID);

                AddRelatedItem();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Errors from the bulk receipt update are only logged; the user sees no message from this
        /// handler.
        /// </summary>
        private void monbiUpdateReceiptDetails_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                BulkUpdateReceiptDetails();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch
                {
                }
            }
        }

        #region Cache Methods
        /// <summary>
        /// Saves the workflow preview layout of the task workspace through CachePrviewPage with the
        /// Write operation. Errors are ignored, and the preview reference is cleared whatever the
        /// outcome.
        /// </summary>
        private void CachePreviewPages(ref string sErr)
        {

            try
            {
                if (ofWFPreview != null)
                {
                    // The cache is written only while a preview form exists. Once the finally
                    // block has cleared ofWFPreview, any later call skips this block.
                    Utilities.DocumentTools oUtilities = new Utilities.DocumentTools(ref oTools);
                    sMainPage = ofWFPreview.SelectedPreviewPageMain;
                    sSubPage = ofWFPreview.SelectedPreviewPageSub;
                    // Navigation pane state and splitter distance are stored as strings, while the
                    // zoom and inner splitter values are passed in their own types.
                    sNavBarStatus = nbcContainer.OptionsNavPane.NavPaneState.ToString();
                    sSpliterDis = spltMain.SplitterDistance.ToString();
                    iWFZoom = ofWFPreview.WFZoom;
                    sInternalSpliterDistance = ofWFPreview.SplitterDistance;
                    oUtilities.CachePrviewPage(ref sMainPage, ref sSubPage, ref sSpliterDis, ref sNavBarStatus, ref iWFZoom, Shared.Enumerators.ObjectType.TSK, Utilities.DocumentTools.PreviewCacheOperation.Write, ref sInternalSpliterDistance, ref sErr);
                }
            }
            catch
            {
            }
            finally
            {
                // Clearing the field means the layout is cached at most once for each preview
                // instance.
                if (ofWFPreview != null) ofWFPreview = null;
            }
        }
        #endregion

        /// <summary>
        /// The close sequence stops the timer and then, only for a logged-in session, saves the
        /// search view, closes the navbar objects, caches the preview and writes the pane flag. It
        /// finishes by raising the refresh event. The close is never cancelled, because e.Cancel is
        /// not set.
        /// </summary>
        private void frmTaskWorkspace_FormClosing(object sender, FormClosingEventArgs e)
        {
            string[] sSQLAry = new string[1];
            string[] sSQLAryConstraint = null;
            int iReturn = -1;
            string sErr = string.Empty;

            try
            {
                // The timer stop has its own try so that a failure here cannot stop the settings
                // from being saved.
                oTimer.Stop();
            }
            catch
            {
            }

            try
            {

                // Without a successful login nothing below runs, so no search, layout or pane
                // settings are stored.
                if (!oTools.LoginSuccessStatus)
                    return;

                Search.CommomSearch ComSrch = new Search.CommomSearch(ref oTools);
                // Stores the selected workspace view so the task search module can reuse it later.
                ComSrch.Save_SearchValueToCache(sWSViewSelcted, Search.CommomSearch.SearhModule.TASK_WORKBREAKDOWN);

                // The navbar handlers are detached and the group disposed before the preview cache
                // is written.
                CloseNavbarObjects();

                CachePreviewPages(ref sErr);

                // Only iWSPreview values 1 and 0 are written; any other value skips the database
                // write and goes straight to the refresh event.
                if (iWSPreview == 1)
                {
                    // A single SQL Server statement updates IS_WF_PANE when a TYPE 0 row exists
                    // for the login and otherwise inserts one with FILE_ID -1. The login name goes
                    // through CompileSQL before it is placed inside the N'' literals.
                    sSQLAry[0] = "IF EXISTS( SELECT FILE_ID,IS_WF_PANE  FROM WS_USER_DEFAULT_VIEWS " +
                                        "WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + 0 + ") " +
                                      "UPDATE WS_USER_DEFAULT_VIEWS SET IS_WF_PANE = 1 WHERE LOGIN_NAME =  N'" +
                                      oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + 0 + " ELSE " +
                                      "INSERT INTO WS_USER_DEFAULT_VIEWS (LOGIN_NAME,FILE_ID,IS_WF_PANE,TYPE ) " +
                                      " VALUES ( N'" + oTools.CompileSQL(oTools.LoginName) + "',-1,1," + 0 + ")";


                    iReturn = oTools.ExecuteSQL(oTools.Native, sSQLAry, ref sSQLAryConstraint, ref sErr);

                    // When ExecuteSQL returns -1 the exception skips the refresh event at the end,
                    // and the catch only logs it.
                    if (iReturn == -1)
                    {
                        throw new Exception(sErr);
                    }
                }
                else if (iWSPreview == 0)
                {
                    // Same upsert as the branch above, but it stores 0 so the workflow pane is
                    // recorded as hidden.
                    sSQLAry[0] = "IF EXISTS( SELECT FILE_ID,IS_WF_PANE  FROM WS_USER_DEFAULT_VIEWS " +
                                        "WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + 0 + ") " +
                                      "UPDATE WS_USER_DEFAULT_VIEWS SET IS_WF_PANE = 0 WHERE LOGIN_NAME =  N'" +
                                      oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + 0 + " ELSE " +
                                      "INSERT INTO WS_USER_DEFAULT_VIEWS (LOGIN_NAME,FILE_ID,IS_WF_PANE,TYPE ) " +
                                      " VALUES ( N'" + oTools.CompileSQL(oTools.LoginName) + "',-1,0," + 0 + ")";


                    iReturn = oTools.ExecuteSQL(oTools.Native, sSQLAry, ref sSQLAryConstraint, ref sErr);

                    if (iReturn == -1)
                    {
                        throw new Exception(sErr);
                    }
                }
                // The WORKBREAKDOWN refresh is raised only after the pane flag has been written
                // without error.
                oTools.RefreshWorkspace_Event((Shared.Tools.RefreshWS.WORKBREAKDOWN), 0, 0, 0,false);
            }
            catch (Exception ex)
            {
                try
                {
                    // Errors during closing are logged and not shown, so the form still closes.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmTaskWorkspace_FormClosing ", this.Name, "WorkBreakdown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Detaches every navigation bar link handler of the detail group, then disposes the group
        /// and clears the field. Exceptions are logged rather than shown.
        /// </summary>
        public void CloseNavbarObjects()
        {
            monbgDetail.Visible = false;
         
            try
            {
                if (monbgDetail != null)
                {
                    // Removing a new delegate built from the same method works because delegates
                    // compare equal on target and method, so the original subscription is removed.
                    this.monbiAcknowledge.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiAcknowledge_LinkClicked);
                    this.monbiAddRelObject.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiAddRelObject_LinkClicked);
                    this.monbiAttachDocumnet.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiAttachDocumnet_LinkClicked);
                    this.monbiCheckIn.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiCheckIn_LinkClicked);
                    this.monbiCheckOut.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiCheckOut_LinkClicked);
                    this.monbiCommentFile.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiCommentFile_LinkClicked);
                    this.monbiExport.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiExport_LinkClicked);  
                    this.monbiRegret.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiRegret_LinkClicked);
                    this.monbiReplace.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiReplace_LinkClicked);                   
                    this.monbiRoute.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiRoute_LinkClicked);
                    this.monbiRouteAll.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiRouteAll_LinkClicked);
                    this.monbiShowDetails.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiShowDetails_LinkClicked);
                    this.monbiSpectorFile.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiSpectorFile_LinkClicked);
                    this.monbiUpdateAppCode.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiUpdateAppCode_LinkClicked);
                    this.monbiUpdateReceiptDetails.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiUpdateReceiptDetails_LinkClicked);
                    this.monbiLegends.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiLegends_LinkClicked);
                    this.monbiShowWF.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiShowWF_LinkClicked);
                    this.monbiSendACopy.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiSendACopy_LinkClicked);
                    this.monbiHoldTask.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiHoldTask_LinkClicked);
                    this.monbiResumeTask.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiResumeTask_LinkClicked);
                    this.monbiExplandAll.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiExplandAll_LinkClicked);
                    this.monbiCollapseAll.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiCollapseAll_LinkClicked);
                    this.monbiClose.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiClose_LinkClicked);
                    this.monbiPerentage.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiPerentage_LinkClicked);
                    this.monbiReAssign.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiReAssign_LinkClicked);
                    this.monbiComplete.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiComplete_LinkClicked);
                    this.monbiUpdIntResponse.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiUpdIntResponse_LinkClicked);
                    this.monbiAttachmentFile.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiAttachmentFile_LinkClicked);
                    this.monbiSquardCheckFile.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiSquardCheckFile_LinkClicked);
                    this.monbiViewRefer.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiViewRefer_LinkClicked);
                    this.monbiViewLink.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiViewLink_LinkClicked);
                    this.monbiCopySpector.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiCopySpector_LinkClicked);
                    // After Dispose the field is set to null, which marks the group as released
                    // for any later check of monbgDetail.
                    monbgDetail.Dispose();
                    monbgDetail = null;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakDown");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The clear button handler has an empty body, so clicking it has no effect.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Close raises FormClosing, so the save sequence in frmTaskWorkspace_FormClosing
                // runs from here too.
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Sets the context menu state from the selection just before the menu opens. With no rows
        /// selected the menu and the navbar task options are disabled. Otherwise the menu options
        /// are enabled and toggled on.
        /// </summary>
        private void cmnuTask_Opening(object sender, CancelEventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                // If the focused view is not a ColumnView the cast yields null and the call
                // throws. The empty catch then lets the menu open in its previous state.
                int[] rih = (grdTasks.FocusedView as ColumnView).GetSelectedRows();
                if (rih == null || rih.Length == 0)
                {
                    cmnuTask.Enabled = false;
                    Enable_Task_NavBarOptions(false, ref sErr);
                }
                else
                {
                    cmnuTask.Enabled = true;
                    Enable_Task_MenuOptions(true, ref sErr);
                    Toggle_Task_Options(true, true, ref sErr);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the routing dialog for the workflow in oDsWorkflow and returns ShowWorkFlow's
        /// result. The dialog's cancel flag is copied out to riCancelClicked. When an exception
        /// occurs, an error including ERR_WORKFLOW_DEFAULT_ROUTING is shown and the result stays
        /// -1.
        /// </summary>
        private int RouteWorkflow(DataSet oDsWorkflow, ref int riCancelClicked, ref string rsErr)
        {
            int iReturn = -1;
            CommonSearch SrchWindow = null;
            cWorkFlow clsWorkfow = null;
            int iCancel = -1;

            try
            {
                SrchWindow = new CommonSearch(ref oTools);
                clsWorkfow = new cWorkFlow(ref oTools);

                //Select the previously selected workflow as default workflow and all the permissions, when revising or resubmitting
                if (oDsWorkflow.Tables[0].Rows[0]["SEQUENCE"].ToString() != string.Empty)
                {
                    // The first row's SEQUENCE preselects a workflow, for example "3" selects
                    // sequence 3; a blank value gives -1. The data set must have at least one
                    // table and one row, or the indexer throws into the catch.
                    SrchWindow.iSelectedSequence = Convert.ToInt32(oDsWorkflow.Tables[0].Rows[0]["SEQUENCE"].ToString());
                }
                else
                {
                    SrchWindow.iSelectedSequence = -1;
                }
                iReturn = SrchWindow.ShowWorkFlow(cWorkFlow.DefaultWorkflowTab.optRouteOption, oDsWorkflow, cWorkFlow.SendUIOption.DefaultRouteUI, ref iCancel,  ref rsErr);
                riCancelClicked = iCancel;
                // When the dialog reports 1 in its cancel flag, the workspace details are
                // displayed again.
                if (riCancelClicked == 1)
                {
                    DisplayTaskWorkspaceDetails();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16979"), (int)Nucleus.Nucleus_GateWay.Nucleus_Gateway.NucleusMessages.ERR_WORKFLOW_DEFAULT_ROUTING, true) + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Clearing the locals in finally drops the references whether routing succeeded or
                // failed.
                SrchWindow = null;
                clsWorkfow = null;               
            }
            return iReturn;
        }

        /// <summary>
        /// Acknowledges the selected task, or regrets it when bRegret is true, and returns 1 on
        /// success or -1 with the reason in sErr. A regret first requires the RegretTask permission
        /// on TASK_ITEM, otherwise it fails with M_17111.
        /// </summary>
        private int ExeAcknowledgeOrRegret(string sObjectType, bool bRegret, ref string sErr)
        {
            cWorkFlow objWorkflow;
            GridView Gridview = null;
            DataRow odrDatafromRegister = null;
            DataSet oDsData = new DataSet();
            int iReturn = -1;
            int RunId = 0;
            int iRouteId = 0;
            int iGuidedUnGuided = -1;
            int iTaskID = -1;
            int iTaskItemID = -1;
            int iROUTING_SUB_ID = -1;
            string[] sSQLAry = new string[1];
            bool bRecordSecure = false;

            try
            {
                if (bRegret)
                {
                    WSecurity.Tools objSecurityTool = new WSecurity.Tools(ref oTools);
                    WSecurity.CSecurity objSecurity = new WSecurity.CSecurity(ref oTools);

                    // The security check runs with -1 as the record ID and the current login name.
                    bRecordSecure = objSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.TASK_ITEM, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.RegretTask, ref sErr);
                    if (!bRecordSecure)
                    {
                        throw new Exception(WMsg.MsgManager.GetMessage("M_17111"));
                    }
                }
                // Only the TSK object type reads the focused grid row. For any other type the row
                // stays null, the first field read below throws, and the method returns -1 with
                // that exception's message.
                if (sObjectType == Enumerators.ObjectType.TSK.ToString())
                {
                    Gridview = (GridView)grdTasks.FocusedView;
                    odrDatafromRegister = Gridview.GetDataRow(Gridview.GetSelectedRows()[0]);
                }

                
                // Convert.ToInt32 throws on a blank RUN_ID, ROUTING_ID, ROUTING_SUB_ID or
                // GUIDED_UNGUIDED, and the catch turns that into a -1 result.
                RunId = Convert.ToInt32(odrDatafromRegister["RUN_ID"].ToString());
                iRouteId = Convert.ToInt32(odrDatafromRegister["ROUTING_ID"].ToString());
                iROUTING_SUB_ID = Convert.ToInt32(odrDatafromRegister["ROUTING_SUB_ID"].ToString());
                iGuidedUnGuided = Convert.ToInt32(odrDatafromRegister["GUIDED_UNGUIDED"].ToString());

                // The form-level sWhereCondition is overwritten with a WFRH filter. For example,
                // run 7, routing 40 and sub 2 give "AND WFRH.RUN_ID = 7 AND WFRH.ROUTING_ID = 40
                // AND WFRH.ROUTING_SUB_ID = 2 ".
                sWhereCondition = "AND WFRH.RUN_ID = " + odrDatafromRegister["RUN_ID"].ToString() + " AND WFRH.ROUTING_ID = " + odrDatafromRegister["ROUTING_ID"].ToString() + " AND WFRH.ROUTING_SUB_ID = " + odrDatafromRegister["ROUTING_SUB_ID"].ToString() + " ";

                objWorkflow = new cWorkFlow(ref oTools);
                // iTaskItemID still holds its initial -1 at this call. The routing ID, the regret
                // flag and the routing sub ID come from the selected row.
                iReturn = objWorkflow.AcknowledgeRegretObject(iRouteId, iTaskItemID, bRegret, ref sErr, iROUTING_SUB_ID);
                // Any result other than 1 counts as failure, and the sErr filled by the workflow
                // call becomes the returned message.
                if (iReturn != 1)
                    throw (new Exception(sErr));

                return 1;
            }
            catch (Exception ex)
            {
                // The error text is returned through sErr; this method shows nothing itself, so
                // the caller must report it.
                sErr = ex.Message;
                return -1;
            }
            finally
            { }
        }

        /// <summary>
        /// Loads the details of the one selected task in gridView1 through the ShowTaskDetails
        /// overload. It may reload the workspace after a route or revise, and it writes edited
        /// values back into the selected row. Start and end times are appended to TaskLoadTime.txt
        /// under the startup path.
        /// </summary>
        private void ShowTaskDetails()
        {
            try
            {
                // The timing log has its own try so that a file write failure cannot stop the task
                // details from loading.
                File.AppendAllText(System.Windows.Forms.Application.StartupPath + @"\\TaskLoadTime.txt", "\r\nFORM NAME : frmTaskWorkspace \r\nEVENT : ShowTaskDetails \r\nOBJECT NAME : " + this.Text + "  \r\nStart Time : " + DateTime.Now + "\r\n");
            }
            catch
            {
            }

            string Status = "";
            GridView Gridview = null;
            string sTaskName = string.Empty;
            DataRow odrXXX = null;
            int iTaskID = 0;
            int iRouting_id = 0;
            int iRouting_Sub_ID = 0;
            int iRevNo = -1;
            // Edit is filled by the overload. Row 0 holds three column names and [1,1] and [1,2]
            // hold two of the values written back below.
            string[,] Edit = new string[3, 3];
            int iOldRouteID = -1;
            int iOldTaskID = -1;
            int iOldRunID = -1;
            int iOldSubRouteID = -1;
            int iOldBatchNo = -1;
            int iOldOrderID = -1;
            int iOldOperNo = -1;
            int iOldCustVendID = -1;
            int iGENO_KEY = -1;

            int iOldSubVendID = -1;
            try
            {
                Gridview = (GridView)grdTasks.FocusedView;
                // Only the view named gridView1 can show task details; any other focused view gets
                // the M_3243 warning.
                if (Gridview.Name.ToString() == "gridView1")
                {

                    DataSet odsTempTaskDetails = new DataSet();
                    Utilities.DocumentTools objDocumentTools = new Utilities.DocumentTools(ref oTools);

                    objDocumentTools.GetGridsSelectedObjectsAndGroupedObjects(Gridview, "OBJECT_ID", ref odsTempTaskDetails, "");
                    if (!(odsTempTaskDetails != null || odsTempTaskDetails.Tables.Count != 0) || odsTempTaskDetails.Tables[0].Rows.Count == 0) return;


                    if (odsTempTaskDetails != null && odsTempTaskDetails.Tables.Count > 0 && odsTempTaskDetails.Tables[0].Rows.Count > 0)
                    {
                        // More than one selected object, for example a group row over two tasks,
                        // is refused with M_3858 because the details pane shows one task.
                        if (odsTempTaskDetails.Tables[0].Rows.Count > 1)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_3858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        odrXXX = odsTempTaskDetails.Tables[0].Rows[0];
                        iTaskID = Convert.ToInt32(odrXXX["TASK_ID"].ToString());
                        iRouting_id = Convert.ToInt32(odrXXX["ROUTING_ID"]);
                        iRouting_Sub_ID = Convert.ToInt32(odrXXX["ROUTING_SUB_ID"]);
                        iRevNo = Convert.ToInt32(odrXXX["TASK_REVNO"]);
                        sTaskName = odrXXX["TASK_NAME"].ToString();
                        iGENO_KEY = Convert.ToInt32(odrXXX["GENO_KEY"]);

                        // TryParse stores the order in the form-level iOrderID and leaves 0 when
                        // ORDER_ID is blank.
                        int.TryParse(odrXXX["ORDER_ID"].ToString(), out iOrderID);

                        WBSTools WBsTools = new WBSTools(ref oTools);
                        cWorkFlow WFTools = new cWorkFlow(ref oTools);
                        // The grid layout is saved and focus handling is switched on before the
                        // details are loaded.
                        SaveTemporaryLayout();

                        HandleGridFocusedRow(true);

                        try
                        {
                            File.AppendAllText(System.Windows.Forms.Application.StartupPath + @"\\TaskLoadTime.txt", "End Time : " + DateTime.Now + "\r\n");
                        }
                        catch
                        {
                        }
                        ShowTaskDetails(iTaskID, iRevNo,  iRouting_id, iRouting_Sub_ID, ref Edit);
                        // The task ID is kept in iThisTaskId so that it can be selected again
                        // after a possible reload below.
                        iThisTaskId = iTaskID;

                        CheckAndUpdateReadStatus();
                        bOnLoad = false;

                        // A route or revise that did not come from a check-in/out notification
                        // reloads the workspace. iOtherTask_Details is 1 only for that reload,
                        // after which focus handling is turned off and the same task is selected
                        // again.
                        if (!bChkinoutstatus && bRouteorRevise)
                        {
                            iOtherTask_Details = 1;
                            DisplayTaskWorkspaceDetails();
                            iOtherTask_Details = 0;
                            HandleGridFocusedRow(false);
                            SelectTasks(iThisTaskId.ToString());
                        }
                        // Both flags are cleared on every pass, so each one affects only the next
                        // ShowTaskDetails call.
                        bChkinoutstatus = false;
                        bRouteorRevise = false; 

                        // An empty Edit[0,0] means there is nothing to write back. Otherwise the
                        // task name and the two values go into the named columns, and
                        // AcceptChanges marks the row unchanged.
                        if (Edit[0, 0] != "")
                        {
                            odrXXX[Edit[0, 0]] = sTaskName;
                            odrXXX[Edit[0, 1]] = Edit[1, 1];
                            odrXXX[Edit[0, 2]] = Edit[1, 2];
                            odrXXX.AcceptChanges();
                        }
                    }
                }
                else
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3243"), (int)Nucleus.Nucleus_GateWay.Nucleus_Gateway.NucleusMessages.ERR_WORKFLOW_INVALID_EVENT, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }
            catch (Exception Ex)
            {
                // Exceptions are kept only in the local Status, so a failure here is neither shown
                // nor logged.
                Status = Ex.Message;
            }
        }

        private void HandleEvents()
        {
            try
            {
                // Each call adds one more subscription of ChangeCheckIn to the check-out refresh
                // event.
                oTools.oRefreshCheckOutStatus += new Shared.Tools.RefreshCheckOutStatus(ChangeCheckIn);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "HandleEvents", this.Name, "TaskWorkspace");
                }
                catch { }
            }
        }

        /// <summary>
        /// Receives the check-out status event. Setting bChkinoutstatus first makes the next
        /// ShowTaskDetails skip its route/revise reload.
        /// </summary>
        private void ChangeCheckIn(DataTable oDtDocuments)
        {
            try
            {
                bChkinoutstatus = true;

                ChangeCheckINIcon cc = new ChangeCheckINIcon(ChangeCheckINStatus);
                // Calling Invoke on the delegate runs ChangeCheckINStatus on the current thread;
                // that method moves the work to the UI thread itself.
                cc.Invoke(oDtDocuments);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ChangeCheckIn", this.Name, "TaskWorkspace");
                }
                catch { }
            }
        }

        // Handles the check out / im status changed in the callback instance (Invoke)
        private void ChangeCheckINStatus(DataTable oDtDocuments)
        {
            try
            {
                // When the event arrives on another thread, Control.Invoke runs this method again
                // on the UI thread and blocks until it returns. The return stops the body from
                // also running on the calling thread.
                if (this.InvokeRequired)
                {
                    ChangeCheckINIcon cc = new ChangeCheckINIcon(ChangeCheckINStatus);
                    this.Invoke(cc, new object[] { oDtDocuments });
                    return;
                }

                // GetTaskDetails replaces the table through ref with one holding TASK_ID values.
                // When its lookup fails or there is no IDOC_ID column, the table is left as it
                // came in.
                iReloadData = 1;
                GetTaskDetails(ref oDtDocuments);
                {

                    string sSearchString = string.Empty;
                    if (oDtDocuments != null && oDtDocuments.Rows.Count > 0)
                    {
                        // Builds a comma list for the IN filter. For example, task rows 12 and 15
                        // give "12,15".
                        for (int i = 0; i < oDtDocuments.Rows.Count; i++)
                        {
                            if (i == 0)
                            {
                                sSearchString = oDtDocuments.Rows[i]["TASK_ID"].ToString();
                            }
                            else
                            {
                                sSearchString = sSearchString + "," + oDtDocuments.Rows[i]["TASK_ID"].ToString();
                            }
                        }
                        SelectTasks(sSearchString);
                    }
                    // The workspace is displayed again even when no task IDs were found.
                    DisplayTaskWorkspaceDetails();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ChangeCheckINStatus", this.Name, "TaskWorkspace");
                }
                catch { }
            }
        }

        /// <summary>
        /// Turns a table of document IDs into the distinct TASK_ID values of the WBS_OBJECTS rows
        /// for those objects where LINK_TYPE and OBJECT_TYPE are both 0. The caller's table is
        /// replaced only when GetData returns 1.
        /// </summary>
        private void GetTaskDetails(ref DataTable oDtTask)
        {
            try
            {
                int iReturn = -1;
                string sErr = string.Empty;
                DataSet odsTaskDetails = new DataSet();
                string[] sSQLAry = new string[1];
                string sDocIDS = string.Empty;

                // A null or empty table, or one without an IDOC_ID column, returns at once and
                // leaves the caller's table unchanged.
                if (!(oDtTask != null && oDtTask.Rows.Count != 0) || !oDtTask.Columns.Contains("IDOC_ID")) return;

                for (int i = 0; i < oDtTask.Rows.Count; i++)
                {
                    // A comma goes in front of every ID after the first. For example, documents
                    // 101 and 102 give "101,102" inside the IN list.
                    if (sDocIDS.Length > 0) sDocIDS += ",";
                    sDocIDS += oDtTask.Rows[i]["IDOC_ID"].ToString();
                }

                sSQLAry[0] = "*,SELECT DISTINCT TASK_ID FROM WBS_OBJECTS " +
                                                 " WHERE OBJECT_ID in(" + sDocIDS + ") AND LINK_TYPE =0 AND OBJECT_TYPE =0";
                iReturn = oTools.GetData(oTools.Native, sSQLAry, ref odsTaskDetails, ref sErr);
                // Copy gives the caller a table that does not belong to odsTaskDetails; any other
                // GetData result returns with the table unchanged.
                if (iReturn == 1)
                    oDtTask = odsTaskDetails.Tables[0].Copy();
                else
                    return;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetTaskDetails", this.Name, "TaskWorkspace");
                }
                catch { }
            }
        }

        /// <summary>
        /// function which search the tasks while filtering and relate the data correctly
        /// </summary>
        /// <param name="sSrchStrng"></param>
        private void SelectTasks(string sSrchStrng)
        {
            // Selects the grid rows of the given task IDs. Each matching workspace row is located
            // in the focused view by its ROUTING_ID and ROUTING_SUB_ID pair. Every row found is
            // added to the selection, and the last one found keeps the focus.
            try
            {
                DataRow[] oTaskWorkspaceArray = null;
                // The string goes straight into a DataTable filter. For example, "12,15" gives
                // "TASK_ID IN (12,15)", while an empty string makes an invalid expression that the
                // catch reports.
                oTaskWorkspaceArray = oDSTaskWorkspace.Tables[0].Select("TASK_ID IN (" + sSrchStrng + ")");
                if (oTaskWorkspaceArray.Length != 0)
                {
                    GridView Gridview = (GridView)grdTasks.FocusedView;
                    ColumnView Gridviewcolumn = (ColumnView)grdTasks.FocusedView;
                    int iRoutingID = -1;
                    int iRoutingSubID = -1;

                    if (Gridview != null)
                    {
                        // The old selection is cleared only when matching rows exist, so an
                        // unmatched search leaves the grid selection as it was.
                        Gridview.ClearSelection();
                        // Grid rows are found by the routing pair rather than by TASK_ID, because
                        // the view is searched on these two columns.
                        GridColumn[] objgridcolumnbyDIS = new GridColumn[]{Gridview.Columns["ROUTING_ID"], Gridview.Columns["ROUTING_SUB_ID"]};
                        object[] objvalIPDIS = new object[2];

                        foreach (DataRow dr in oTaskWorkspaceArray)
                        {
                            iRoutingSubID = Convert.ToInt32(dr["ROUTING_SUB_ID"].ToString());
                            iRoutingID = Convert.ToInt32(dr["ROUTING_ID"].ToString());
                            if (Gridview != null)
                            {
                                objvalIPDIS[0] = iRoutingID;
                                objvalIPDIS[1] = iRoutingSubID;
                                if (objgridcolumnbyDIS != null)
                                {
                                    // Int32.MinValue is the not-found result of
                                    // LocateRowByMultipleValues here; the search starts from row
                                    // handle 0.
                                    int RowHandle = LocateRowByMultipleValues(Gridviewcolumn, objgridcolumnbyDIS, objvalIPDIS, 0);
                                    if (RowHandle != Int32.MinValue)
                                    {
                                        Gridview.FocusedRowHandle = RowHandle;
                                        Gridview.MakeRowVisible(RowHandle, false);
                                        // Each found row is focused, scrolled into view and added
                                        // to the selection, so matches accumulate and are not
                                        // replaced.
                                        Gridview.SelectRow(RowHandle);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is shown to the user and then logged, and the logging has its own
                // try so that it cannot throw again.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SelectTasks", this.Name, "TaskWorkspace");
                }
                catch { }
            }
        }

    }
}
