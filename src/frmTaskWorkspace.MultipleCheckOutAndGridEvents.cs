/*
 * Drives the task workspace grid and the dialogs it opens. ShowTaskDetails copies one workspace
 * row into its own dataset, shows the task details dialog modally, then removes the focused grid
 * row when that dialog routed the task or changed its revision. The multiple check-out, check-in
 * and replace helpers pass the selected OBJECT_ID rows to the document dialogs. Check-out and
 * check-in bracket their dialog with HandleGridFocusedRow(true/false) and put the grid selection
 * back afterwards. Grid handlers show a status message from DOC_PIN, dispatch double-clicks to a
 * configured action and style rows by read state. Context-menu handlers forward to the matching
 * link-click handlers and write any exception to the error log.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Utilities;
using Controller;
using Shared;
using Search;
using WMsg;

namespace WorkBreakdown
{   
    public partial class frmTaskWorkspace : Form, ITaskworkspace
    {
        /// <summary>
        /// Looks up the workspace row for the task, routing id and routing sub id, and opens
        /// frmTaskDetails for it. Afterwards it may delete the focused grid row and fills
        /// sTaskName. The caller must pass an array of at least 2 x 3, because rows 0 and 1 and
        /// columns 0 to 2 are written.
        /// </summary>
        private void ShowTaskDetails(int viTaskID, int iTaskREVNo, int viRoutingId, int viRoutingSubId, ref String[,] sTaskName)
        {
            try
            {
                // Appends a start-time entry to TaskLoadTime.txt in the startup folder. The empty
                // catch means a failed write never stops the dialog from opening.
                File.AppendAllText(Application.StartupPath + "\\\\" + "TaskLoadTime.txt", "\r\n" + "FORM NAME : " + "frmTaskWorkspace" + " \r\nEVENT : " + "ShowTaskDetails" + " \r\nOBJECT NAME : " + this.Text + "  \r\nStart Time : " + DateTime.Now  + "\r\n");
            }
            catch { }
            DataSet odsEventCaption = null;
            oTools.Msg(MsgManager.GetMessage("M_9094"));
            Cursor.Current = Cursors.WaitCursor;
            DataTable dt_task;
            GridView viewall = null;
            // Keeps the requested task id on the form in iThisTaskId.
            iThisTaskId = viTaskID;
            try 
            {
                // Detaches ChangeCheckIn while the dialog is open. The finally block attaches it
                // again, including after the early returns further down and after an exception, so
                // the handler is never left detached or attached twice.
                oTools.oRefreshCheckOutStatus -= new Shared.Tools.RefreshCheckOutStatus(ChangeCheckIn);
                 odsEventCaption = new DataSet();
                // The filter is built from the three integers. If no row matches, dr1[0] below
                // throws, and the catch shows the message and resets iCorr.
                DataRow[] dr1 = oDSTaskWorkspace.Tables[0].Select("TASK_ID= " + viTaskID + " And ROUTING_ID = " + viRoutingId + " And ROUTING_SUB_ID = " + viRoutingSubId);
                // To make work with multiple instance      
                odsEventCaption = oDSTaskWorkspace.Clone();
                // Clone copies only the schema, so the dataset starts empty and the one imported
                // row is the only data the dialog gets. The AcceptChanges after ImportRow marks
                // that row Unchanged.
                odsEventCaption.AcceptChanges();
                odsEventCaption.Tables[0].ImportRow(dr1[0]);
                odsEventCaption.AcceptChanges();
                frmTaskDetails frm = new frmTaskDetails(ref oTools);
                frm.iTask_ID = viTaskID;  
                frm.iTaskRevNo = iTaskREVNo;
                frm.iOrder_ID = iOrderID;
                frm.sCalledFrom = "TASK WS";
                frm.MaximizeBox = true;
                frm.MinimizeBox = true;
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.WindowState = FormWindowState.Normal;
                if (dr1 != null && dr1.Length != 0)
                {
                    int iWbsID = -1;
                    // TryParse writes 0 into iWbsID when WBS_ID is empty or not numeric, so the -1
                    // start value survives only when no row matched.
                    Int32.TryParse(dr1[0]["WBS_ID"].ToString(), out iWbsID);
                    frm.IWBS_ID = iWbsID;
                }
                string sDocPin = String.Empty;
                if (dr1 != null && dr1.Length != 0)
                    sDocPin = dr1[0]["DOC_PIN"].ToString();

                // DOC_PIN values 1, 2 and 3 mark the row as a document. gridView1_Click switches
                // on the same 0 to 3 range.
                if (sDocPin == "1" || sDocPin == "2" || sDocPin == "3")
                {
                    frm.iIsForDocument = 1;
                }
                // The two flags pick the dialog mode. Both 0 gives link/refer with cache on. Only
                // iViewLinkOrRefer = 1 gives link/refer with cache off. Only iCorr = 1 gives the
                // corr mode with cache off. When both are 1, no branch runs and the dialog keeps
                // its own defaults.
                if (iCorr == 0 && iViewLinkOrRefer == 0)
                {
                    frm.iIsForLinkOrRefer = 1;
                    frm.iIsCache = 1;
                }
                else if (iViewLinkOrRefer == 1 && iCorr == 0)
                {
                    frm.iIsForLinkOrRefer = 1;
                    frm.iCorr = 0;
                    frm.iIsCache = 0;
                }
                else if (iCorr == 1 && iViewLinkOrRefer == 0)
                {
                    frm.iIsForLinkOrRefer = 0;
                    frm.iCorr = 1;
                    frm.iIsCache = 0;
                }
                frm.iCalledFromWS = 1;
                frm.eOperationMode = frmTaskDetails.OperationMode.Update;
                if (dr1 != null && dr1.Length != 0)
                    frm.IsExternal = Convert.ToInt32(dr1[0]["IS_EXTERNAL"].ToString());
                frm.oDsWorkflow = odsEventCaption;
                frm.BringToFront();
                frm.bTaskWorkSApace = bTaskWSpace;
                try
                {
                    // Writes the end-time entry before ShowDialog, so the logged span covers
                    // loading only and not the time the user keeps the dialog open.
                    File.AppendAllText(Application.StartupPath + "\\\\" + "TaskLoadTime.txt", "End Time : " + DateTime.Now + "\r\n");
                }
                catch { }
                
                // ShowDialog blocks until the user closes the dialog. The properties read
                // afterwards, such as bTaskWorkSApace and iRefreshWSAftRoute, carry its results
                // back into this form.
                frm.ShowDialog();
                
                bTaskWSpace = frm.bTaskWorkSApace;
                frm.Close();
                iRefreshWSAftRoute = frm.iRefreshWSAftRoute;
               
                // Reads the view that has focus now, after the dialog closed, and the row it
                // focuses; that row is the one deleted below.
                viewall = (GridView)grdTasks.FocusedView; // to delete selected row while revise or route
                if (viewall == null) return;
                int iRow = viewall.FocusedRowHandle;              
                // Returning here skips the sTaskName fill, but the finally block still runs.
                if (viewall.SelectedRowsCount == 0) return;

                // Only the main gridView1 view is edited. When a detail view has focus, only the
                // sTaskName step still runs.
                if (viewall.Name.ToString() == "gridView1")
                {
                    // The row is removed and the task workspace refreshed in two cases: the dialog
                    // set iRefreshWSAftRoute to 1, or the revision number changed. For example,
                    // passing revision 2 and getting back 3 deletes the row. With no route and no
                    // revision change, bRouteorRevise is set instead.
                    if (iRefreshWSAftRoute == 1)
                    {
                        viewall.DeleteRow(iRow);
                        oTools.RefreshWorkspace_Event(Tools.RefreshWS.TASK_WS, 0, 0, 0, false);
                    }
                    else if (iTaskREVNo != frm.iTaskRevNo)
                    {
                        viewall.DeleteRow(iRow);
                        oTools.RefreshWorkspace_Event(Tools.RefreshWS.TASK_WS, 0, 0, 0, false);
                    }
                    else bRouteorRevise = true;
                }
                // Row 0 receives the column names. Row 1 receives the client and vendor document
                // numbers from the dialog. Cell [1,0] keeps whatever the caller put there.
                if (frm.sTaskName != "")
                {
                    sTaskName[0, 0] = "TASK_NAME";
                    sTaskName[0, 1] = "CLIENT_DOC_NO";
                    sTaskName[0, 2] = "VENDOR_DOC_NO";
                    sTaskName[1, 1] = frm.sClientDocNo;
                    sTaskName[1, 2] = frm.sVendorDocNo;
                }
                frm.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // iCorr is reset here and again in finally, so the next call starts from the
                // default mode whatever happened.
                iCorr = 0;
            }
            finally
            {
                oTools.oRefreshCheckOutStatus += new Shared.Tools.RefreshCheckOutStatus(ChangeCheckIn);
                iCorr = 0;
            }
        }
        /// <summary>
        /// Opens the multiple check-out dialog for IDocList, with iCheckoutMode passed as text and
        /// sTaskIDs passed through. When the dialog reports miOperationStatus 1, the grid selection
        /// and focused row are put back.
        /// </summary>
        private void MultipleCheckOutTask(ref List<int> IDocList, int iCheckoutMode, string sTaskIDs)
        {
            try
            {
                string stemp_NonworkingDocs = string.Empty;
                DataSet dsCO;
                bool bIsMultiple = true;
                dsCO = new DataSet();

                Document.frmMultipleCheckOut frmCheckOut = new Document.frmMultipleCheckOut(ref oTools, ref IDocList, ref bIsMultiple, sTaskIDs);
                frmCheckOut.CheckOutMode = iCheckoutMode.ToString();

                frmCheckOut.StartPosition = FormStartPosition.CenterScreen;
                // bOnLoad is cleared before the grid focus handling is switched on around the
                // modal dialog. HandleGridFocusedRow(false) turns it off again once the dialog
                // closes.
                bOnLoad = false;
                HandleGridFocusedRow(true);
                frmCheckOut.ShowDialog();
                HandleGridFocusedRow(false);

                // The as cast gives null when the focused view is not a GridView. The next line
                // then throws, and the catch below reports it.
                GridView grdTasksView = grdTasks.FocusedView as GridView;
                int iRowHandle = grdTasksView.FocusedRowHandle;
                // The selected handles are captured after the dialog closed. Clearing the
                // selection and selecting each handle again restores the same set of rows and the
                // same focus.
                int[] selectedRows = grdTasksView.GetSelectedRows();
                if (frmCheckOut.miOperationStatus == 1)
                {
                    grdTasksView = grdTasks.FocusedView as GridView;
                    grdTasksView.ClearSelection();
                    foreach (int selectedRow in selectedRows)
                        grdTasksView.SelectRow(selectedRow);
                    grdTasksView.FocusedRowHandle = iRowHandle;
                }
            }
            catch (System.Exception exc)
            {
                // An exception with an empty or whitespace-only message is swallowed silently. Any
                // other message is shown to the user.
                if ((!exc.Message.Trim().Equals(string.Empty)))
                {
                    MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            finally
            {
            }
        }
        /// <summary>
        /// Check-in runs in this order: collect the selected OBJECT_ID rows, show the check-in
        /// dialog, rebuild the grid and fire the task workspace refresh, then re-select the
        /// previous rows if the dialog reports miOperationStatus 1.
        /// </summary>
        private void MultipleCheckInTask(ref List<int> IDocList, ref List<int> ITaskList)
        {
            try
            {
                DataSet dsIsWork;
                DataSet dsCO;
                dsIsWork = new DataSet();
                Utilities.DocumentTools docTools = new DocumentTools(ref oTools);

                // Fills dsIsWork with the rows of the focused view keyed by OBJECT_ID; the dialog
                // receives it by reference.
                docTools.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdTasks.FocusedView, "OBJECT_ID", ref dsIsWork, "");
                bool bIsTaskWorkspace = true;
                string sDocCondition = string.Empty;
                dsCO = new DataSet();
                Document.frmMultipleCheckIn frmCheckIn = new Document.frmMultipleCheckIn(ref oTools, ref IDocList, ref ITaskList, ref bIsTaskWorkspace, ref dsIsWork);
                frmCheckIn.StartPosition = FormStartPosition.CenterScreen;
                HandleGridFocusedRow(true);
                bOnLoad = false;
                frmCheckIn.ShowDialog();
                HandleGridFocusedRow(false);

                GridView grdTasksView = (GridView)grdTasks.FocusedView;
                int iRowHandle = grdTasksView.FocusedRowHandle;
                // Row handles are positions in the view. After the reload below they are reapplied
                // by position, so they mark the same rows only if the row order did not change.
                int[] selectedRows = grdTasksView.GetSelectedRows();
                if (iAdvancedView == 1)
                {
                    // In advanced view the layout is saved before the details reload and the
                    // linked-task search, and loaded again after them. In the simple view only the
                    // search runs.
                    SaveTemporaryLayout();
                    DisplayTaskWorkspaceDetails();
                    ActivateTaskSearch(CommomSearch.SearhModule.LINKEDTASK, false);
                    LoadTemporaryLayout();

                }
                else
                {
                    ActivateTaskSearch(CommomSearch.SearhModule.LINKEDTASK, false);
                }
                oTools.RefreshWorkspace_Event(Tools.RefreshWS.TASK_WS, 0, 0, 0, false);
                if (frmCheckIn.miOperationStatus == 1)
                {
                    grdTasksView = (GridView)grdTasks.FocusedView;
                    grdTasksView.ClearSelection();
                    foreach (int selectedRow in selectedRows)
                        grdTasksView.SelectRow(selectedRow);
                    grdTasksView.FocusedRowHandle = iRowHandle;
                }



            }
            catch (System.Exception exc)
            {
                if ((!exc.Message.Trim().Equals(string.Empty)))
                {
                    MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            finally
            {
            }
        }
        /// <summary>
        /// Collects the selected OBJECT_ID rows and shows the multiple replace dialog. Unlike
        /// check-out and check-in, it does not toggle grid focus handling, refresh the workspace or
        /// restore the selection.
        /// </summary>
        private void MultipleReplaceTask(ref List<int> IDocList)
        {
            try
            {
                DataSet dsIsWork;
                DataSet dsCO;
                dsIsWork = new DataSet();
                Utilities.DocumentTools docTools = new DocumentTools(ref oTools);

                docTools.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdTasks.FocusedView, "OBJECT_ID", ref dsIsWork, "");
                string sDocCondition = string.Empty;
                dsCO = new DataSet();
                Document.frmMultipleReplace frmReplace = new Document.frmMultipleReplace(ref oTools, ref IDocList, ref dsIsWork);

                frmReplace.StartPosition = FormStartPosition.CenterScreen;
                frmReplace.ShowDialog();
            }
            catch (System.Exception exc)
            {
                if ((!exc.Message.Trim().Equals(string.Empty)))
                {
                    MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            finally
            {
            }
        }
        #region ExcelLink
        /// <summary>
        /// Builds a detached DataColumn. The type "int" gives Int32 and any other text gives
        /// String. For example, ("QTY", "int", "Quantity") yields an Int32 column named QTY with
        /// the caption Quantity.
        /// </summary>
        private DataColumn SetColumnProperties(string sColumnName, string stype, string sCaption)
        {
            DataColumn oColumn = new DataColumn();
            oColumn.Caption = sCaption;
            oColumn.DataType = stype == "int" ? System.Type.GetType("System.Int32") : System.Type.GetType("System.String");
            oColumn.ColumnName = sColumnName;
            return oColumn;
        }
        /// <summary>
        /// Returns 1 when starting Excel in restore mode and adding worksheet 1 both finish without
        /// an exception, and -1 when either throws.
        /// </summary>
        private int CreateXL(DataTable odtExport, ref string rsErr)
        {
            int i = -1;
            string sError = string.Empty;
            try
            {
                AppLink.WrenchExcelLink oWL = new AppLink.WrenchExcelLink();
                oWL.StartExcel(AppLink.WrenchExcelLink.ShowMode.RESTORE, ref sError);
                oWL.AddNewWorkSheet(1, ref sError);
                i = 1;
            }
            catch (System.Exception exc)
            {
                i = -1;
            }
            finally
            {
            }
            return i;

        }
        #endregion
        /// <summary>
        /// Reads the cached search values for the task work breakdown module. If there are any, the
        /// first value is applied as the workspace view. If there are none, the default details are
        /// loaded. Errors go to the error log without a message box.
        /// </summary>
        private void SetDefaultWorkspaceView()
        {
            try
            {
                CommomSearch oCommonSearch = new CommomSearch(ref oTools);
                ArrayList sViewName = new ArrayList();
                sViewName = oCommonSearch.Get_SearchValueFromCache(CommomSearch.SearhModule.TASK_WORKBREAKDOWN);
                if (sViewName.Count > 0)
                    SetWorkspaceView(sViewName[0].ToString());
                else
                {
                    DisplayTaskWorkspaceDetails();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
        }
        #region frmTaskWorkspace Events
        /// <summary>
        /// Reads DOC_PIN of the focused row and shows the status-bar message for values 0 to 3,
        /// each after the no-argument Msg call. Any other value gets only the no-argument call. A
        /// DBNull value or a missing row throws, and the empty catch ignores it.
        /// </summary>
        private void gridView1_Click(object sender, EventArgs e)
        {
            try
            {
                ColumnView view = grdTasks.FocusedView as ColumnView;
                int iDocStatus;
                iDocStatus = Convert.ToInt32(view.GetDataRow(view.FocusedRowHandle)["DOC_PIN"]);
                switch (iDocStatus)
                {
                    case 1:
                        oTools.Msg();
                        oTools.Msg(MsgManager.GetMessage("M_17112"));
                        break;
                    case 0:
                        oTools.Msg();
                        oTools.Msg(MsgManager.GetMessage("M_17113"));
                        break;
                    case 2:
                        oTools.Msg();
                        oTools.Msg(MsgManager.GetMessage("M_17114"));
                        break;
                    case 3:
                        oTools.Msg();
                        oTools.Msg(MsgManager.GetMessage("M_17115"));
                        break;
                    default:
                        oTools.Msg();
                        break;
                }
            }
            catch { }
            finally
            {
            }   
        }
        /// <summary>
        /// Double-click handler. In gridView1 it requires exactly one selected object row and
        /// stores its TASK_ID in iTaskId. Without Shift, it runs the configured double-click
        /// action. With Shift, it handles a click on the SENT_BY cell.
        /// </summary>
        private void gridView1_DoubleClick(object sender, EventArgs e)
        {

           try
           {
               File.AppendAllText(Application.StartupPath + "\\\\" + "TaskLoadTime.txt", "\r\n" + "FORM NAME : " + "frmTaskWorkspace" + " \r\nEVENT : " + "gridView1_DoubleClick" + " \r\nOBJECT NAME : " + this.Text + "  \r\nStart Time : " + DateTime.Now + "\r\n");
           }
           catch { }

           // Helper for the cached double-click setting and for the prompt that asks which action
           // to run.
           Utilities.WBSPublicTools objWBSTools = new Utilities.WBSPublicTools(ref oTools);
           
           DataRow oDR = null;
           int DB_Result = 0;
           string Controlname = string.Empty;
           string sMessage = string.Empty;

            try
            {
                GridView view = null;
                view = (GridView)grdTasks.FocusedView;
                if (view.Name.ToString() == "gridView1")
                {
                    DataSet idsSelectedRow = new DataSet();
                    Utilities.DocumentTools docTools = new DocumentTools(ref oTools);
                    docTools.GetGridsSelectedObjectsAndGroupedObjects(view, "OBJECT_ID", ref idsSelectedRow, "");
                    // With no selected rows, the method returns before any action and before the
                    // end-time log entry is written.
                    if (idsSelectedRow == null || idsSelectedRow.Tables.Count == 0 || idsSelectedRow.Tables[0].Rows.Count == 0) return;
                    if (idsSelectedRow != null && idsSelectedRow.Tables.Count > 0 && idsSelectedRow.Tables[0].Rows.Count > 0)
                    {
                        if (idsSelectedRow.Tables[0].Rows.Count > 1)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_3858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        else
                        {
                            oDR = idsSelectedRow.Tables[0].Rows[0];
                            iTaskId = Convert.ToInt32(oDR["TASK_ID"].ToString());
                        }
                    }
                }

                if (bShift == false)
                {
                    // DB_Result receives the cached action code: 1 opens task details, 2 the
                    // linked documents, 3 the linked document details, and 0 or 4 prompt the user
                    // first.
                    objWBSTools.DoubleClickCachedOperation(ref DB_Result, ref Controlname);
                    int i = 0;
                    // The loop allows at most two passes, because every pass adds 1 to i and
                    // running an action adds one more. Example: DB_Result 0 and the prompt returns
                    // 1. Pass one leaves i at 1, pass two runs ShowTaskDetails and i reaches 3. If
                    // the prompt returns 0 or 4, i reaches 2 and the loop stops with no action. A
                    // code outside 0 to 4 matches no case, so the loop makes two empty passes.
                    while (i <= 1)
                    {

                        switch (DB_Result)
                        {
                            case 0:
                                objWBSTools.ShowMessageForDoubleClickOperationofTask(ref DB_Result, ref sMessage);
                                if (DB_Result == 0 || DB_Result == 4)
                                {
                                    i++;
                                }
                                break;
                            case 1:
                                ShowTaskDetails();
                                i++;
                                break;
                            case 2:
                                ShowLinkedDocuments();
                                i++;
                                break;
                            case 3:
                                ShowLinkedDocumentDetails();
                                i++;
                                break;
                            case 4:
                                objWBSTools.ShowMessageForDoubleClickOperationofTask(ref DB_Result, ref sMessage);
                                if (DB_Result == 0 || DB_Result == 4)
                                {
                                    i++;
                                }
                                break;
                        }
                        i++;
                    }
                }
                else
                {
                    try
                    {
                        // oMEA holds the mouse data this branch uses. When it is null, the method
                        // returns without the end-time log entry.
                        if (oMEA == null) return;
                        #region Shift + Left Click
                        CheckAndUpdateReadStatus();
                        GridHitInfo hit;
                        DataRow drRow = null;
                        GridView curView = null;
                        GridView senderView = null;
                        senderView = sender as GridView;
                        // Continues only when the sender is the view that has focus in its grid,
                        // so a double-click on another view does nothing.
                        view = ((GridView)(sender as GridView)).GridControl.FocusedView as GridView;

                        if (senderView != view)
                        {
                            return;
                        }
                        int rowHandle;
                        // rowHandle is assigned inside the condition, and only once the first two
                        // checks have passed. It then holds the first selected handle.
                        if (view.GetSelectedRows() == null || view.GetSelectedRows().Length < 1 || (rowHandle = view.GetSelectedRows()[0]) == GridControl.InvalidRowHandle)
                        {
                            return;
                        }
                        Point pt = new Point(oMEA.X, oMEA.Y);
                        hit = gridView1.CalcHitInfo(pt);

                        // When the clicked row differs from the first selected one, the old
                        // selection is cleared unless the clicked row is already selected, and the
                        // clicked row becomes rowHandle.
                        if (hit.RowHandle != rowHandle)
                        {
                            if (!view.IsRowSelected(hit.RowHandle))
                            {
                                foreach (int handle in view.GetSelectedRows())
                                    view.UnselectRow(handle);
                            }
                            view.SelectRow(rowHandle = hit.RowHandle);
                        }
                        drRow = view.GetDataRow(rowHandle);
                        if (oMEA.Clicks >= 1 && oMEA.Button == MouseButtons.Left)
                        {
                            if (bShift == true)
                            {
                                // Only a Shift+left click on the SENT_BY cell opens
                                // frmBasicDetails with that cell's text, and then clears bShift.
                                // hit.Column is null outside a cell; the resulting exception is
                                // swallowed by the inner catch.
                                if (hit.Column.FieldName == "SENT_BY")
                                {
                                    string sEMail = drRow["SENT_BY"].ToString();
                                    Utilities.frmBasicDetails frm = new Utilities.frmBasicDetails(ref oTools, sEMail);
                                    frm.ShowDialog();
                                    bShift = false;
                                }
                            }
                        }

                        #endregion
                    }
                    catch { }
                }
            }
            catch (Exception err)
            {
                // Shows and logs the error, then returns, so no end-time entry is written for this
                // click.
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                { oTools.ErrorLog(err.ToString(), err.Message, "", "ShowTaskDetails", "Workspace"); }
                catch { }
                return;
            }
            try
            {
                File.AppendAllText(Application.StartupPath + "\\\\" + "TaskLoadTime.txt", "End Time : " + DateTime.Now + "\r\n");
            }
            catch { }
        }
        /// <summary>
        /// Needs exactly one selected row. It queries the documents linked to that row's TASK_ID
        /// with OBJECT_TYPE 0 and LINK_TYPE 0. When exactly one document comes back, it is shown
        /// directly. For zero or several documents, the method falls back to ShowLinkedDocuments.
        /// </summary>
        private void ShowLinkedDocumentDetails()
        {
            DataRow dr;
            int iTASK_ID;
            int IDOC_ID = -1;
            int iRetVal = -1;
            WBSTools wbsTools = new WBSTools(ref oTools);
            string sErrDesc = string.Empty;
            DataSet docInfoset = new DataSet();
            string sDocInfo = string.Empty;
            string[] sSql = new string[1];
            try
            {
                GridView view = (GridView)grdTasks.FocusedView;
                if (view.SelectedRowsCount > 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2875"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                else
                {
                    // With no selected row, GetSelectedRows() is empty and [0] throws; the catch
                    // shows that message.
                    dr = view.GetDataRow(view.GetSelectedRows()[0]);
                    // TryParse sets iTASK_ID to 0 for a non-numeric TASK_ID, so the query then
                    // filters on task 0.
                    Int32.TryParse(dr["TASK_ID"].ToString(), out iTASK_ID);
                    sSql[0] = "*,SELECT IDOC_ID,DI.DOC_NO,ORIGINAL_F_NAME,DOC_DESCRIPTION " +
                              " FROM DOC_INFO DI " +
                              " INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DI.FILE_ID " +
                              " INNER JOIN WBS_OBJECTS WO ON DI.IDOC_ID=WO.OBJECT_ID " +
                              " WHERE  WO.TASK_ID=" + iTASK_ID + " and WO.OBJECT_TYPE=0 AND WO.LINK_TYPE = 0";
                    iRetVal = oTools.GetData(oTools.Native, (object)sSql, ref docInfoset, ref sErrDesc);
                    // Rows.Count > 0 together with == 1 means exactly one linked document.
                    if (docInfoset != null && docInfoset.Tables.Count > 0 && docInfoset.Tables[0].Rows.Count > 0 && docInfoset.Tables[0].Rows.Count == 1)
                    {
                        // A non-numeric IDOC_ID parses to 0, not -1, so it still passes the check
                        // below.
                        Int32.TryParse(docInfoset.Tables[0].Rows[0]["IDOC_ID"].ToString(), out IDOC_ID);
                        if (IDOC_ID != -1)
                        {
                            iRetVal = -1;
                            iRetVal = (int)oTools.oIShowObj.Show(IDOC_ID, ref sDocInfo);
                        }
                    }
                    else
                    {
                        ShowLinkedDocuments();
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                { oTools.ErrorLog(err.ToString(), err.Message, "", "ShowTaskDetails", "Framework"); }
                catch { }
            }
        }
        /// <summary>
        /// Styles data rows only; group rows have negative handles. A row is painted with a gray
        /// gradient when its SEQUENCE is greater than MIN_VALUE: 3 against 1 is gray, while 2
        /// against 2 keeps the default. An unread row, where IS_READ is empty or "0", is bold, and
        /// "1" is regular.
        /// </summary>
        private void gridView1_RowStyle(object sender, RowStyleEventArgs e)
        {
            try
            {
                GridView View = sender as GridView;
                if (e.RowHandle >= 0)
                {
                    string seqvalue = View.GetRowCellDisplayText(e.RowHandle, View.Columns["SEQUENCE"]).ToString();
                    string minValue = View.GetRowCellDisplayText(e.RowHandle, View.Columns["MIN_VALUE"]).ToString();
                    if (seqvalue != string.Empty && minValue != string.Empty)
                    {
                        // Non-numeric display text throws here. The catch then skips the rest of
                        // the method, so that row also gets no bold or regular font.
                        if (Convert.ToInt32(seqvalue) > Convert.ToInt32(minValue))
                        {
                            e.Appearance.BackColor = Color.Gray;
                            e.Appearance.BackColor2 = Color.SeaShell;
                        }
                    }
                    string sIsRead = View.GetRowCellValue(e.RowHandle, View.Columns["IS_READ"]).ToString();
                    Font oClonedFont = null;
                    if (sIsRead == string.Empty || sIsRead == "0")
                    {
                        // Each call makes a new Font from the row font of gridView1, so the style
                        // follows the grid's current row font.
                        oClonedFont = new Font(this.gridView1.Appearance.Row.Font, FontStyle.Bold);
                        e.Appearance.Font = oClonedFont;
                    }
                    else if (sIsRead == "1")
                    {
                        oClonedFont = new Font(this.gridView1.Appearance.Row.Font, FontStyle.Regular);
                        e.Appearance.Font = oClonedFont;
                    }

                }
            }
            catch { }
        }
        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {

        }
        /// <summary>
        /// Routes by selection count: more than one selected object calls RouteAll, exactly one
        /// calls Route, none calls neither. The refresh after the try runs in every case, including
        /// after a logged exception.
        /// </summary>
        private void tsmRoute_Click(object sender, EventArgs e)
        {
            try
            {
                DataSet dsIsWork = new DataSet();
                Utilities.DocumentTools docTools = new DocumentTools(ref oTools);
                docTools.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdTasks.FocusedView, "OBJECT_ID", ref dsIsWork, "");
                if (dsIsWork != null && dsIsWork.Tables.Count > 0 && dsIsWork.Tables[0].Rows.Count > 1)
                {
                    RouteAll();
                    
                }
                else if (dsIsWork != null && dsIsWork.Tables.Count > 0 && dsIsWork.Tables[0].Rows.Count == 1)
                {
                    Route();
                }
            }
            catch (Exception Exc)
            {
                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
            tsbRefresh_Click(sender, e);
        }
        /// <summary>
        /// Forwards to the route-all link handler with null event args. This and the context-menu
        /// handlers below only log exceptions with the form name; they never show them to the user.
        /// </summary>
        private void tsmRouteAll_Click(object sender, EventArgs e)
        {
            try
            {
                monbiRouteAll_LinkClicked(sender, null);
                
            }
            catch (Exception Exc)
            {
                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Acknowledge menu item; uses the same handler as the acknowledge link.
        /// </summary>
        private void tsmTAcknowledge_Click(object sender, EventArgs e)
        {
            try
            {
                monbiAcknowledge_LinkClicked(sender, null);
            }
            catch (Exception Exc)
            {
                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Regret menu item; uses the same handler as the regret link.
        /// </summary>
        private void tsmTRegret_Click(object sender, EventArgs e)
        {
            try
            {
                monbiRegret_LinkClicked(sender, null);
            }
            catch (Exception Exc)
            {
                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Show-details menu item; forwards to the show-details link handler.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            try
            {
                monbiShowDetails_LinkClicked(sender, null);
            }
            catch (Exception Exc)
            {
                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Forwards to the Spector file link handler.
        /// </summary>
        private void cmnuSpectorFile_Click(object sender, EventArgs e)
        {
            try
            {
                monbiSpectorFile_LinkClicked(sender, null);
            }
            catch (Exception Exc)
            {
                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Forwards to the comment file link handler.
        /// </summary>
        private void cmnuCommentFile_Click(object sender, EventArgs e)
        {
            try
            {
                monbiCommentFile_LinkClicked(sender, null);
            }
            catch (Exception Exc)
            {
                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Forwards to the approval status code update link handler.
        /// </summary>
        private void cmnuApproveStatusCode_Click(object sender, EventArgs e)
        {
            try
            {
                monbiUpdateAppCode_LinkClicked(sender, null);
            }
            catch (Exception Exc)
            {
                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Check-out menu item; uses the same handler as the check-out link.
        /// </summary>
        private void checkOutToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            
            try
            {
                monbiCheckOut_LinkClicked(sender, null);
            }
            catch (Exception Exc)
            {
                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Check-in menu item; uses the same handler as the check-in link.
        /// </summary>
        private void checkInToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                monbiCheckIn_LinkClicked(sender, null);
            }
            catch (Exception Exc)
            {
                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Replace menu item; uses the same handler as the replace link.
        /// </summary>
        private void replaceToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                monbiReplace_LinkClicked(sender, null);
            }
            catch (Exception Exc)
            {
                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
        }
        private void exportToTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            try
            {
            }
            catch (Exception Exc)
            {
                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Forwards to the link handler that attaches documents from an Excel template.
        /// </summary>
        private void attachDocumentsFromExcelTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            try
            {
                monbiAttachDocumnet_LinkClicked(sender, null);
            }
            catch (Exception Exc)
            {
                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Stores Next in the form's eSearchType before searching, so that field keeps the last
        /// search direction after this call.
        /// </summary>
        private void tsmFindNext_Click(object sender, EventArgs e)
        {
            try
            {
                eSearchType = SearchType.Next;
                SearchGridView(eSearchType);
            }
            catch (Exception Exc)
            {
                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
        }
        #endregion
      
    }   
}
