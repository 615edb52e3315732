/*
 * Handles the task workspace's route, send and transmittal actions: sending a copy, routing one
 * task or many, dragging a row out of the grid, building a transmittal from documents related to
 * the selected tasks, showing one task's workflow, and hold or resume. Most actions first collect
 * the selected grid rows, with grouped rows expanded, through
 * DocumentTools.GetGridsSelectedObjectsAndGroupedObjects into a DataSet keyed on OBJECT_ID. They
 * then call CheckAndUpdateReadStatus before opening a Workflow or Transmittal dialog. The methods
 * share form state: oTools, grdTasks and gridView1, downHitInfo, iAdvancedView, bSendRoute,
 * iTask_ID, iWEIRoute, iWEIShowDeliverable and bForTaskFinish. Each action catches its own
 * exceptions and writes them to oTools.ErrorLog inside a nested try, so a failure while logging is
 * swallowed.
 */
#region Using Directives

using System;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.XPath;
using System.IO;
using System.Linq;

using Shared;
using Utilities;
using WMsg;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Helpers;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraEditors;

#endregion Using Directives

namespace WorkBreakdown
{
    /// <summary>
    /// Summary description for Taskworkspace.
    /// </summary>
    public partial class frmTaskWorkspace : System.Windows.Forms.Form, ITaskworkspace
    {       
        /// <summary>
        /// Sends the selected tasks as a copy. Several collected rows go to the bulk frmSendTo
        /// dialog, and a single row goes to frmSendObject with the SendACopy option. An empty
        /// selection offers to close the route instead.
        /// </summary>
        void tsmSendACopy_Click(object sender, System.EventArgs e)
        {
            try
            {

                // ods stays empty unless the focused view has selected rows. When it is empty,
                // control falls to the final else branch, which offers CloseRoute.
                DataSet ods = new DataSet();
                int[] intSelectedRowHandles = (grdTasks.FocusedView as ColumnView).GetSelectedRows();
                if (intSelectedRowHandles.Length != 0)
                {
                    DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                    oDocumentTools.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdTasks.FocusedView, "OBJECT_ID", ref ods);
                }
                // The read status is updated whether or not anything was collected, and before any
                // dialog opens.
                CheckAndUpdateReadStatus();
                if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                {
                    if (ods.Tables[0].Rows.Count > 1)
                    {
                        Workflow.frmSendTo oSendTo;
                        oSendTo = new Workflow.frmSendTo(ref oTools, ref ods, "TSK", false, Shared.NucleusEnumerators.Nucleus_Objects.DOC_INFO);
                        oSendTo.ShowDialog();
                    }
                    else if (ods.Tables[0].Rows.Count == 1)
                    {
                        // These stay -1 only when the PROGRESS_MODE column is absent. int.TryParse
                        // writes 0 when a value does not parse, so an empty cell counts as 0 in
                        // the test below.
                        int iObjectType = -1;
                        int iOrigin = -1;
                        if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                        {
                            if (ods.Tables[0].Columns.Contains("PROGRESS_MODE"))
                                int.TryParse(ods.Tables[0].Rows[0]["PROGRESS_MODE"].ToString(), out iObjectType);
                            if (ods.Tables[0].Columns.Contains("PROGRESS_MODE"))
                                int.TryParse(ods.Tables[0].Rows[0]["SENT_TO_WS"].ToString(), out iOrigin);
                        }

                        // When both values are zero, the row is not sent. The user may close the
                        // route instead, and the early return also skips the tsbRefresh_Click call
                        // at the end of the method.
                        if (iObjectType == 0 && iOrigin == 0)
                        {
                            if (MessageBox.Show(MsgManager.GetMessage("M_4619"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                            {
                                CloseRoute();
                            }
                            return;
                        }
                        Workflow.frmSendObject ofrmSendObject;
                        // The send dialog receives the whole one-row dataset as WSDetails and is
                        // run modally, so this method waits for it to close.
                        ofrmSendObject = new Workflow.frmSendObject(ref oTools); ;
                        ofrmSendObject.WSDetails = ods;
                        ofrmSendObject.SendOption = Workflow.cWorkFlow.SendOption.SendACopy;
                        ofrmSendObject.ShowDialog();
                    }
                }
                else
                {
                    // This is the same prompt as the single-row zero case, and this return also
                    // skips the final refresh.
                    if (MessageBox.Show(MsgManager.GetMessage("M_4619"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        CloseRoute();
                    }
                    return;
                }


            }
            catch (Exception Ex)
            {
                // The user sees only a generic message. The full exception text goes to the error
                // log.
                MessageBox.Show(MsgManager.GetMessage("M_1782"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "Send a Copy", this.Name, "Work BreakDown");
                }
                catch { }
            }
            // The grid is refreshed after a normal send or a caught exception, but not after
            // either of the early returns above.
            tsbRefresh_Click(sender, e);
        }
                              
        /// <summary>
        /// Starts a drag of the row under the earlier mouse-down once the left button has moved the
        /// pointer outside a rectangle of the system drag size centred on downHitInfo.HitPoint. For
        /// example, with a 4x4 drag size and a hit at (100,50), the rectangle runs from (98,48)
        /// with width 4. A move to (101,50) stays inside, while (102,50) falls outside and starts
        /// the drag.
        /// </summary>
        private void gridView1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // view is taken from sender, but the drag below always reads from and drags on
                // gridView1.
                GridView view = sender as GridView;
                if (e.Button == System.Windows.Forms.MouseButtons.Left && downHitInfo != null)
                {
                    System.Drawing.Size dragSize = System.Windows.Forms.SystemInformation.DragSize;
                    System.Drawing.Rectangle dragRect = new System.Drawing.Rectangle(new System.Drawing.Point(downHitInfo.HitPoint.X - dragSize.Width / 2, downHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);
                    if (!dragRect.Contains(new System.Drawing.Point(e.X, e.Y)))
                    {
                        // The DataRow itself is the drag payload, so a drop target receives the
                        // underlying row, not a grid handle.
                        DataRow row = gridView1.GetDataRow(downHitInfo.RowHandle);
                        gridView1.GridControl.DoDragDrop(row, System.Windows.Forms.DragDropEffects.Move);
                        // Clearing downHitInfo allows one drag per mouse press. Setting Handled
                        // stops the grid from also treating the move as a selection drag.
                        downHitInfo = null;
                        DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Routes every selected task in one call to CommonSearch.BulkRoute. It lists the tasks
        /// that failed with their error text in a help grid, then reloads the workspace and re-runs
        /// the task search.
        /// </summary>
        void RouteAll()
        {
            DataSet ds = new DataSet();
            DataSet dsWSToRoute = new DataSet();
            DataSet dsRoutedDetails = new DataSet();
            DataTable dt = new DataTable();
            DataSet dsTaskNames = new DataSet();
            DataRow drow = null;
            Workflow.CommonSearch oCommonSearch = new Workflow.CommonSearch(ref oTools);

            string sLayoutView = string.Empty;
            System.Collections.ArrayList objectData = new System.Collections.ArrayList();
            System.Collections.ArrayList objectDescData = new System.Collections.ArrayList();
            System.Collections.ArrayList objectProjectData = new System.Collections.ArrayList();
            DevExpress.XtraGrid.GridControl oGrid;
            string sDocs = string.Empty;
            string sFilter = string.Empty;
            string sUpdatedDocs = string.Empty;
            int iRetVal = -1;


            try
            {
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                // The selected rows, with grouped rows expanded, land in ds before any check is
                // made on them.
                oDocumentTools.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdTasks.FocusedView,  
                                                                         "OBJECT_ID", ref ds);
                CheckAndUpdateReadStatus();

                // dt collects one row per failed task for the error report. Its columns are
                // renamed to display captions only after the rows are filled.
                dt.Columns.Add(new DataColumn("TASK_ID", typeof(int)));
                dt.Columns.Add(new DataColumn("TASK_NAME", typeof(string)));
                dt.Columns.Add(new DataColumn("ERROR", typeof(string)));
                dt.AcceptChanges();


                sFilter = "ORDER_NO";
                oGrid = grdTasks;
                // With no selected handles the whole routing block is skipped, and no message is
                // shown.
                int[] intSelectedRowHandles = (grdTasks.FocusedView as ColumnView).GetSelectedRows();
                if (intSelectedRowHandles.Length != 0)
                {
                    if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1895"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    else if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        // The count of collected rows must equal the count of selected handles.
                        // For example, a selected group row that expands into several tasks makes
                        // the counts differ, and routing stops with M_6864.
                        if (ds.Tables[0].Rows.Count != intSelectedRowHandles.Length)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_6864"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    if (iAdvancedView == 1)
                    {
                        // In advanced view, the grid layout is written to the user's cache folder
                        // before routing changes the data.
                        sLayoutView = this.oTools.LocalUserAppDataPath + "\\Cache\\AdvancedWorkspaceView.xml";
                        gridView1.SaveLayoutToXml(@sLayoutView);   
                    }
                    iRetVal = oCommonSearch.BulkRoute(ref ds, "TSK", ref dsWSToRoute, ref sUpdatedDocs);
                    // A return of 2 is treated as success (1) but sets the bSendRoute form flag
                    // first.
                    if (iRetVal == 2)
                    {
                        bSendRoute = true;
                        iRetVal = 1;
                    }
                    if (iRetVal != 1)
                    {
                        // On Errors, pressing OK builds the failure list. Pressing Cancel skips
                        // the list, but control still reaches the workspace reload below.
                        if (iRetVal == (int)Workflow.cWorkFlow.eRetCodes.Errors )
                        {
                            if (MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_7816"), 2400035, true), oTools.ApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.OK)
                            {
                                dsWSToRoute.AcceptChanges();
                                // Task names for the routed ids in sUpdatedDocs are fetched and
                                // merged in. MissingSchemaAction.Add adds a TASK_NAME column to
                                // dsWSToRoute when it does not already have one.
                                iRetVal = GetTaskName(dsWSToRoute, ref dsTaskNames, sUpdatedDocs);
                                dsWSToRoute.Merge(dsTaskNames, true, MissingSchemaAction.Add);
                                foreach (DataRow dr in dsWSToRoute.Tables[0].Rows)
                                {
                                    drow = dt.NewRow();
                                    // Convert.ToInt32 throws on an empty or non-numeric TASK_ID,
                                    // and the outer catch then reports it.
                                    drow["TASK_ID"] = Convert.ToInt32(dr["TASK_ID"].ToString());
                                    drow["TASK_NAME"] = dr["TASK_NAME"].ToString();
                                    drow["ERROR"] = dr["ERROR_TEXT"].ToString();
                                    dt.Rows.Add(drow);
                                }
                                // The renames come after the rows are filled, because the rows
                                // were set through the old column names.
                                dt.Columns["TASK_NAME"].ColumnName = "Task  Description";
                                dt.Columns["ERROR"].ColumnName = "Error Description";
                                dt.AcceptChanges();
                                dsRoutedDetails.Merge(dt);
                                dsRoutedDetails.AcceptChanges();
                                
                                // TASK_ID is given to the help grid as its key column, and the
                                // grid is shown modally.
                                Utilities.frmHelpGrid frmHelpGird = new Utilities.frmHelpGrid(MsgManager.GetMessage("M_17108"), dsRoutedDetails, "TASK_ID");
                                frmHelpGird.ShowDialog();
                            }
                        }
                        else if (iRetVal == (int)Workflow.cWorkFlow.eRetCodes.Cancel)
                        {
                            // A cancelled bulk route returns before the workspace is reloaded.
                            return;
                        }
                        else if (iRetVal == (int)Workflow.cWorkFlow.eRetCodes.Failure)
                        {
                            // On Failure, sUpdatedDocs holds the message text shown to the user,
                            // not a list of documents.
                            MessageBox.Show(sUpdatedDocs, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }                        
                    }

                    // Remove Routed Objects From the Workspace
                    if (iAdvancedView == 1)
                    {
                        // The temporary layout is saved and restored around the reload so the
                        // advanced view keeps its columns after the data is rebound.
                        SaveTemporaryLayout();
                        DisplayTaskWorkspaceDetails();
                        ActivateTaskSearch(Search.CommomSearch.SearhModule.Tasks, false);
                        LoadTemporaryLayout();                        
                    }
                    else
                    {
                        DisplayTaskWorkspaceDetails();
                        ActivateTaskSearch(Search.CommomSearch.SearhModule.Tasks, false);
                    }
                    // Other open workspaces are told to refresh, using the locate mode.
                    oTools.RefreshWorkspace_Event(Tools.RefreshWS.RefreshWS_Locate, 0, 0, 0, false);
                }
            }
            catch (Exception exp)
            {
                // The error text is kept in sUpdatedDocs, shown to the user and written to the
                // error log.
                sUpdatedDocs = exp.Message;
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "RouteAll", this.Name, "WorkBreakdown");
                }
                catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Routes the first selected row of the main task grid through RouteWorkflow. It validates
        /// the send and initialises the WEI manager first. When RouteWorkflow reports iRefreshWS 1,
        /// the routed row is removed and the focus and selection move to a neighbouring row.
        /// </summary>
        void Route()
        {
            DevExpress.XtraGrid.Views.Grid.GridView oView = null;
            // The single-element array lets dsWorkspace.Merge copy just this one row together with
            // its table schema.
            DataRow[] rowRoute = new DataRow[1];
            int iRetVal = -1;
            string sMsg = string.Empty;
            int iRefreshWS = -1;
            Workflow.cSendObjects oSend = new Workflow.cSendObjects(ref oTools);

            try
            {
                // Task In process bahaviour check
                CheckAndUpdateReadStatus();

                // This is a direct cast, so a focused view that is not a GridView throws here and
                // goes to the catch block.
                oView = (DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView;
                if (oView == null) return;

                int iSelectedRowHandle = oView.FocusedRowHandle;
                // An empty selection returns silently. The focused handle read above is replaced
                // below by the first selected handle.
                if (oView.SelectedRowsCount == 0) return;
                // Only the main view named gridView1 can be routed. Any other focused view gets
                // the M_4228 warning.
                if (oView.Name.ToString() == "gridView1")
                {
                    iSelectedRowHandle = oView.GetSelectedRows()[0];
                    rowRoute[0] = oView.GetDataRow(iSelectedRowHandle);
                    DataSet dsWorkspace = new DataSet();
                    dsWorkspace.Merge(rowRoute);
                    dsWorkspace.AcceptChanges();

                    // To set the send option and assign the workspace data to the cMsendObjects
                    // Also check the keylocks for the document to be send
                    if (oSend.ValidateOnSend(Workflow.cWorkFlow.SendOption.Route, dsWorkspace, rowRoute[0]["TASK_NAME"].ToString(), ref sMsg) != (int)Workflow.cWorkFlow.eRetCodes.Success)
                    {
                        // Task In process bahaviour check
                        CloseRoute();
                        return;
                    }
                    // The form's iTask_ID is set before the WEI manager is initialised with this
                    // form, and iWEIShowDeliverable is reset to 0 just before that call.
                    int.TryParse(dsWorkspace.Tables[0].Rows[0]["TASK_ID"].ToString(),out iTask_ID);
                    CWEIManager WEIMan = new CWEIManager(ref oTools);
                    object obj = this;
                    iWEIShowDeliverable = 0;
                    WEIMan.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref obj, ref sMsg);
                    // Routing continues only when iWEIRoute is at least 1 after initialisation.
                    // Otherwise the method returns quietly.
                    if (iWEIRoute < 1) return;
                    
                    // For a selected task core route the task in the workspace
                    iRetVal = RouteWorkflow(dsWorkspace, ref iRefreshWS, ref sMsg);
                    // A -1 from RouteWorkflow becomes an exception, so sMsg is shown and logged by
                    // the catch block.
                    if (iRetVal == -1) throw new Exception(sMsg);

                    // to check whether any object left any where during routing objects
                    // If yes, Delete the Object form the workspace
                    if (iRefreshWS == 1) oView.DeleteRow(iSelectedRowHandle);

                    // Now update the row Selection Status
                    oTools.RefreshWorkspace_Event(Tools.RefreshWS.RefreshWS_Locate, 0, 0, 0, false);
                    if (iRefreshWS == 1)
                    {
                        // DeleteRow runs only when iRefreshWS is 1, so refocusing happens only
                        // then. If the focused row is the last one, focus moves up one handle.
                        // Otherwise the same handle, which now holds the row that followed the
                        // deleted one, is focused and selected. For example, routing handle 2 of
                        // five rows leaves the former handle 3 at handle 2.
                        if (oView.IsLastRow)
                        {
                            iSelectedRowHandle = iSelectedRowHandle - 1;
                            oView.FocusedRowHandle = iSelectedRowHandle;
                            oView.SelectRow(iSelectedRowHandle);
                        }
                        else
                        {
                            oView.FocusedRowHandle = iSelectedRowHandle;
                            oView.SelectRow(iSelectedRowHandle);
                        }
                    }
                }
                else
                {
                    // This warning appears when a detail or other non-main view has focus.
                    MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_4228"), 2400034, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " Route", this.Name, "WorkSpace");
                }
                catch { }               
            }
            finally
            {
                // The send helper is released whatever path the method took.
                oSend = null;
            }
        }

        /// <summary>
        /// Opens the transmittal dialog on the documents related to the selected tasks, after
        /// checks for the Create right on transmittals, same-order membership and related-document
        /// links. Only the General category goes past the checks. Other categories pass the
        /// security check and return without opening a dialog.
        /// </summary>
        private void AddTaskDocsToTransmittal(Shared.Enumerators.Transmittal.TransmittalCategory eTransCategory)
        {
            DataSet dsWSDetails = null;
            System.Data.DataTable dtTaskDetails = new System.Data.DataTable("TaskDetails");
            DataSet dsWSTaskDetails = new DataSet();
            DataSet dsOrderDetails = null;
            DataSet dsAttRelDocsCount = new DataSet();
            string strOrderId = string.Empty;
            string strOrderNo = string.Empty;
            string strErr = string.Empty;
            string strTransCode = string.Empty;
            string strTransTypeId = string.Empty;
            Boolean bWithRelatedDocsVisible = false;
            int iRetVal = -1;
            int iFinalReleaseDocsFromOrderOrTasks = -1;
            Boolean bSomeTasksAreAssociatedWithOrders = false;
            Boolean bSomeTasksAreNOTAssociatedWithOrders = false;
            string[] sSelectQuery = new string[1];
            DataRow[] dr1;
            DataRow[] dr2;
            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);            
            bool bSecurityCheck = false; 

            try
            {
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                
                oDocumentTools.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdTasks.FocusedView, 
                                                                         "OBJECT_ID", ref dsWSTaskDetails);

                // An empty selection returns before the read status is updated or security is
                // checked.
                if ( dsWSTaskDetails == null  ||  dsWSTaskDetails.Tables.Count == 0  || dsWSTaskDetails.Tables[0].Rows.Count == 0)
                { 
                    return; 
                }
                
                CheckAndUpdateReadStatus();

                // Create access on the Transmittal object is checked with an id of -1. On refusal,
                // the text returned in strErr is shown.
                bSecurityCheck = oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Transmittal, -1
                                                            , oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Create, ref strErr);

                if (!bSecurityCheck)
                {
                    MessageBox.Show(strErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                #region Final releae CHecking
                // Release maps to 1 and FinalRelease to 0. Any other category leaves the value at
                // -1.
                if (eTransCategory == Shared.Enumerators.Transmittal.TransmittalCategory.Release)
                {
                    iFinalReleaseDocsFromOrderOrTasks = 1;
                }
                else if (eTransCategory == Shared.Enumerators.Transmittal.TransmittalCategory.FinalRelease)
                {
                    iFinalReleaseDocsFromOrderOrTasks = 0;
                }
                #endregion Final releae CHecking

                if (dsWSTaskDetails != null && dsWSTaskDetails.Tables.Count > 0 && dsWSTaskDetails.Tables[0].Rows.Count > 0)
                {
                    if (eTransCategory == Shared.Enumerators.Transmittal.TransmittalCategory.General)
                    {
                        string sTaskIds = string.Empty;

                        if (dsWSTaskDetails != null && dsWSTaskDetails.Tables.Count > 0 && dsWSTaskDetails.Tables[0].Rows.Count > 0)
                        {
                            if (dsWSTaskDetails.Tables[0].Columns.Contains("ORDER_ID"))
                            {
                                // Only tasks with a positive ORDER_ID are compared. If fewer of
                                // them share the first one's order than have an order at all, the
                                // tasks span orders and M_9522 stops the action. For example,
                                // orders 5, 5 and 7 give 3 rows against 2, so the action stops.
                                dr1 = dsWSTaskDetails.Tables[0].Select("ORDER_ID IS NOT NULL AND ORDER_ID > 0 ");
                                if (dr1 != null && dr1.Length != 0)
                                {
                                    //Checking whether all tasks are under the same order or not
                                    dr2 = dsWSTaskDetails.Tables[0].Select("ORDER_ID ='" + dr1[0]["ORDER_ID"].ToString() + "'");
                                    if (dr2 != null && dr2.Length != 0)
                                    {
                                        if (dr1.Length != dr2.Length)
                                        {
                                            //All task ids references to different order
                                            MessageBox.Show(MsgManager.GetMessage("M_9522"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            return;
                                        }

                                    }

                                }



                            }

                        }

                        //Order checking for generalTransmittal
                        DataRow[] dr = dsWSTaskDetails.Tables[0].Rows[0]["ORDER_ID"].ToString() == string.Empty ? null :
                            dsWSTaskDetails.Tables[0].Select("ORDER_ID <> " + dsWSTaskDetails.Tables[0].Rows[0]["ORDER_ID"].ToString());
                        // The order id and number are taken only when the first row has an
                        // ORDER_ID and no row matches the "differs from it" filter. An empty first
                        // ORDER_ID leaves dr null and no order set.
                        if (dr!=null && dr.Length==0)
                        {
                            strOrderId = dsWSTaskDetails.Tables[0].Rows[0]["ORDER_ID"].ToString();
                            strOrderNo = dsWSTaskDetails.Tables[0].Rows[0]["ORDER_NO"].ToString();
                        }

                       //Getting transmittal type based on order if orser found    
                        long lOrderId;
                        // The transmittal type is read from the order's transmittal series. It is
                        // used only when exactly one row comes back, and otherwise the dialog gets
                        // no preset type.
                        if (strOrderId != string.Empty && long.TryParse(strOrderId, out lOrderId))
                        {
                            dsOrderDetails = new DataSet();
                            sSelectQuery[0] = "*, SELECT DISTINCT OTT.TRANS_TYPE_CODE,TTM.TRANS_TYPE_ID\r\n                                            FROM ORDER_TRANS_SERIES OTT\r\n                                            INNER JOIN TRANSMITTAL_TYPE_MSTR TTM ON OTT.TRANS_TYPE_CODE = TTM.TRANS_CODE\r\n                                            WHERE ORDER_ID = " + lOrderId;
                            iRetVal = oTools.GetData(oTools.Native, sSelectQuery, ref dsOrderDetails, ref strErr);
                            if (iRetVal == 1 && dsOrderDetails!=null && dsOrderDetails.Tables.Count>0 && dsOrderDetails.Tables[0].Rows.Count==1)
                            {
                                strTransCode = dsOrderDetails.Tables[0].Rows[0]["TRANS_TYPE_CODE"].ToString();
                                strTransTypeId = dsOrderDetails.Tables[0].Rows[0]["TRANS_TYPE_ID"].ToString();
                            }
                            
                        }
                      
                        if (dsWSTaskDetails != null && dsWSTaskDetails.Tables.Count > 0 && dsWSTaskDetails.Tables[0].Rows.Count > 0)
                        {

                            //Related Docs Checking
                            foreach (DataRow drTask in dsWSTaskDetails.Tables[0].Rows)
                            {
                                int iTaskId;
                                int.TryParse(drTask["TASK_ID"].ToString(), out iTaskId);
                                sSelectQuery[0] = "*, SELECT 1 FROM WBS_OBJECTS WHERE LINK_TYPE = " + (int)Shared.Enumerators.WorkBreakdown.WBSLinkType.Related +
                                            " \r\n                                            AND OBJECT_TYPE = " + (int)Shared.Enumerators.WorkBreakdown.WBSObjectType.Documents + " AND TASK_ID = " + iTaskId;
                                iRetVal = oTools.GetData(oTools.Native, sSelectQuery, ref dsAttRelDocsCount, ref strErr);
                                // The first flag is set when a task has at least one related
                                // document row, and the second when a task has none.
                                if (dsAttRelDocsCount != null && dsAttRelDocsCount.Tables.Count > 0 && dsAttRelDocsCount.Tables[0].Rows.Count > 0)
                                    bSomeTasksAreAssociatedWithOrders = true;
                                else bSomeTasksAreNOTAssociatedWithOrders = true;
                                if (sTaskIds == string.Empty) sTaskIds = iTaskId.ToString();
                                else sTaskIds = sTaskIds + "," + iTaskId;
                            }

                            if (sTaskIds != string.Empty)
                            {
                                // Both flags are plain bools, so & evaluates both. With a mix of
                                // tasks, the user confirms with M_17398, and No stops the action.
                                // If no task has related documents, M_17399 stops it.
                                if (bSomeTasksAreAssociatedWithOrders & bSomeTasksAreNOTAssociatedWithOrders)
                                {
                                    if (MessageBox.Show(MsgManager.GetMessage("M_17398"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                                        return;
                                }
                                else if (bSomeTasksAreNOTAssociatedWithOrders)
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_17399"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }

                                // sTaskIds is not empty here, so this call returns either 1 or -1,
                                // and -1 is turned into an exception carrying strErr.
                                iRetVal = GetTaskRelatedDocsDetails(sTaskIds, ref dsWSDetails, ref strErr);
                                if (iRetVal < 0) throw new Exception(strErr);

                                if (iRetVal == 1 && dsWSDetails != null && dsWSDetails.Tables.Count > 0 && dsWSDetails.Tables[0].Rows.Count > 0)
                                {
                                    // Rows with LINK_TYPE 1 are filtered out. ToTable copies only
                                    // the rows that pass the filter into a new table for the
                                    // dialog.
                                    dsWSDetails.Tables[0].DefaultView.RowFilter = " LINK_TYPE <> 1 ";

                                    System.Data.DataTable otbl = dsWSDetails.Tables[0].DefaultView.ToTable();
                                    DataSet dsDocsDetails = new DataSet();
                                    dsDocsDetails.Tables.Add(otbl);

                                    // When every document was filtered out, M_3585 is shown and no
                                    // dialog opens.
                                    if (otbl.Rows.Count == 0)
                                    {
                                        MessageBox.Show(MsgManager.GetMessage("M_3585"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return;
                                    }

                                    Transmittal.frmTransmittal ofrmTransmittal = new Transmittal.frmTransmittal(ref oTools);
                                    ofrmTransmittal.BIsFrmWS = true;
                                    ofrmTransmittal.SOrderIdFrmWs = strOrderId;
                                    ofrmTransmittal.SOrderNoFrmWS = strOrderNo;
                                    // The dialog gets a copy of the dataset, so its edits do not
                                    // reach dsDocsDetails.
                                    ofrmTransmittal.ODsWSDocDetails = dsDocsDetails.Copy();
                                    ofrmTransmittal.ThisCallFrom = Shared.Enumerators.Transmittal.UICalledFrom.TaskWorkspace;
                                    ofrmTransmittal.ITransCategoryFrmWS = (int)eTransCategory;
                                    // The transmittal type is preset only when the order lookup
                                    // found exactly one series.
                                    if (strTransCode != string.Empty)
                                    {
                                        ofrmTransmittal.STransTypeFrmWS = strTransCode;
                                        ofrmTransmittal.STransTypeIdFrmWS = strTransTypeId;
                                    }                                

                                    ofrmTransmittal.ShowDialog();
                                }
                                else if (iRetVal == 1 && dsWSDetails != null && dsWSDetails.Tables.Count > 0 && dsWSDetails.Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_3586"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                        }
                    }                 
                }

            }
            catch (Exception ex)
            {   
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AddDocumentsToTransmittal", this.Name, "WorkBreakdown");
                }
                catch { }                
            }
            finally
            {
                // The finally block drops the local dataset references whether the method returned
                // early or threw.
                dsWSDetails = null;
                dtTaskDetails = null;
                dsWSTaskDetails = null;
                dsOrderDetails = null;
            }
        }
        /// <summary>
        /// Loads the documents linked to a comma-separated list of task ids into oDsDocsDetails. It
        /// returns 1 once the query and column preparation finish, -1 on an exception with rsErr
        /// set, and -1 for an empty id string. oDsDocsDetails is replaced with a new DataSet first,
        /// so callers get a non-null set even on an empty input.
        /// </summary>
        private int GetTaskRelatedDocsDetails(string sTaskId, ref DataSet  oDsDocsDetails, ref string rsErr)
        {
             oDsDocsDetails = new DataSet();
            
             string[]  sSelectQuery = new string[1];
            int iRetVal = -1;
            try
            {

                if (sTaskId != string.Empty)
                {
                    int iId;
                    // Only entries that parse as int are kept, trimmed, so " 12, x,15" becomes
                    // "12,15".
                    string sTaskIdList = string.Join(",", (sTaskId ?? string.Empty).Split(',')
                                                               .Where(s => int.TryParse(s.Trim(), out iId))
                                                               .Select(s => s.Trim()));
                    // The query returns each document linked to the listed tasks, joined to its
                    // file, genealogy and task revision. Sheet size and vendor name, which appears
                    // as ORIGIN_NAME, come from left joins and may be null.
                    sSelectQuery[0] = "*,SELECT WO.TASK_ID, VENDOR_HDR_MST.VENDOR_NAME as ORIGIN_NAME,WO.LINK_TYPE,DI.IDOC_ID,DI.DOC_NO,DI.INT_REV_NO,DI.FILE_ID,FI.ORIGINAL_F_NAME,GENEALOGY.GENEALOGY_STRING, DI.DOC_NO,DI.DOC_DESCRIPTION,DI.VERSION_NO,DI.SHEET_NO AS SHEET_NO,DI.SHEET_SIZE AS SHEET_SIZE, DI.NO_OF_SHEETS AS NO_OF_SHEETS,DSM.SHT_DESC AS SHEET_DESC, DI.CLIENT_DOC_NO, DI.VENDOR_DOC_NO,DI.EXT_AGENCY_TRN_NO,DI.EXT_AGENCY_TRN_RCPT_DATE,DI.EXPECTED_RCPT_DATE, DI.INT_APPR_STATUS_CODE AS INTERNAL_STATUS_CODE, ISNULL(DI.USER_REV_NO_STATUS ,0) AS USER_REV_NO_STATUS ,DI.OVERRIDEN_BY,DI.APR_REQ_CODE,DI.REV_NO_VALUE,DI.USER_REV_NO_VALUE, DI.USER_REV_NO_INDEX,ISNULL(DI.USER_REV_SERIES_ID,DI.REV_SERIES_ID) USER_REV_SERIES_ID FROM WBS_OBJECTS WO INNER JOIN DOC_INFO DI ON WO.OBJECT_TYPE = 0 AND WO.OBJECT_ID = DI.IDOC_ID INNER JOIN FILE_INDEX  FI ON  FI.FILE_ID  = DI.FILE_ID  INNER JOIN WBS_DETAILS WD ON WD.TASK_ID = WO.TASK_ID AND WD.TASK_REVNO = WO.TASK_REV_NO INNER JOIN GENEALOGY ON DI.GENO_KEY=GENEALOGY.GENO_KEY LEFT JOIN DOC_SIZE_MSTR DSM ON DI.SHEET_SIZE = DSM.SHT_SIZE LEFT JOIN VENDOR_HDR_MST ON VENDOR_HDR_MST.VENDOR_CODE =WD.ORGIN_NAME_CODE  and ISNULL(WD.ORGIN_NAME_CODE,'')<>''  WHERE WO.TASK_ID IN (" + sTaskIdList + ")";
                    iRetVal = oTools.GetData(oTools.Native, sSelectQuery, ref oDsDocsDetails, ref rsErr);
                    if (oDsDocsDetails != null && oDsDocsDetails.Tables.Count > 0 && oDsDocsDetails.Tables[0].Rows.Count > 0)
                    {
                        // Every returned row is marked SELECTED 1 and QUEUE_ID 0. ORIGINAL_F_NAME
                        // is added only when the query did not supply it.
                        oDsDocsDetails.Tables[0].Columns.Add("SELECTED", System.Type.GetType("System.Int32"));
                        oDsDocsDetails.Tables[0].Columns.Add("QUEUE_ID", System.Type.GetType("System.Int32"));
                        if (!oDsDocsDetails.Tables[0].Columns.Contains("ORIGINAL_F_NAME"))
                        {
                            oDsDocsDetails.Tables[0].Columns.Add("ORIGINAL_F_NAME", System.Type.GetType("System.String"));
                        }
                        foreach (DataRow dr in oDsDocsDetails.Tables[0].Rows)
                        {
                            dr["SELECTED"] = 1;
                            dr["QUEUE_ID"] = 0;
                            // A USER_REV_NO_STATUS of 1 clears USER_REV_NO_VALUE to DBNull. A
                            // non-numeric status makes Convert.ToInt16 throw, which ends in the
                            // catch with -1.
                            if(dr["USER_REV_NO_STATUS"] != System.DBNull.Value && dr["USER_REV_NO_STATUS"].ToString().Length > 0 && Convert.ToInt16(dr["USER_REV_NO_STATUS"].ToString()) == 1)
                                {
                                    
                                    dr["USER_REV_NO_VALUE"] = System.DBNull.Value;
                                }
                        }
                        // AcceptChanges makes the added values count as unchanged for whoever
                        // reads the row states later.
                        oDsDocsDetails.AcceptChanges();

                    }


                    iRetVal = 1;
                }
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                iRetVal = -1;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "GetTaskRelatedDocsDetails", this.Name, "WorkBreakdown");
                }
                catch { }                
            }
            return iRetVal;
        }
        /// <summary>
        /// Passes the Standard category to the transmittal builder. Exceptions here are only
        /// logged, with no message shown.
        /// </summary>
        void tsmGeneralTransmittal_Click(object sender, System.EventArgs e)
        {
            try
            {
                AddTaskDocsToTransmittal(Shared.Enumerators.Transmittal.TransmittalCategory.Standard);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmGeneralTransmittal_Click", this.Name, "WorkBreakdown");
                }
                catch { }                
            }
        }

        /// <summary>
        /// Starts the transmittal flow with the Release category and only logs any exception that
        /// escapes it.
        /// </summary>
        void tsmReleaseTransmittal_Click(object sender, System.EventArgs e)
        {
            try
            {
                AddTaskDocsToTransmittal(Shared.Enumerators.Transmittal.TransmittalCategory.Release);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmRleaseTransmittal_Click", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        /// <summary>
        /// bForTaskFinish is true only while the final-release transmittal flow runs, and it is
        /// reset right after.
        /// </summary>
        void tsmFinalRelease_Click(object sender, System.EventArgs e)
        {
            try
            {
                bForTaskFinish = true;
                AddTaskDocsToTransmittal(Shared.Enumerators.Transmittal.TransmittalCategory.FinalRelease);
                bForTaskFinish = false;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmFinalReleaseTransmittal_Click", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        void tsmShowWorkflow_Click(object sender, EventArgs e)
        {
            try
            {
                ShowSelectedTaskWf();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmShowWorkflow_Click", this.Name, "TaskWorkspace");
                }
                catch { }
            }
        }

        /// <summary>
        /// Shows the workflow for exactly one selected task. An empty selection returns silently,
        /// and any selection that yields more than one row, whether from a group row or several
        /// rows, is refused with M_3858.
        /// </summary>
        private void ShowSelectedTaskWf()
        {
            try
            {
                //Show Task Wf
                DataSet dsWSDetails = new DataSet();
                Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
                oDocumentTools.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdTasks.FocusedView,
                                                                              "OBJECT_ID", ref dsWSDetails);


                if ((dsWSDetails == null || dsWSDetails.Tables.Count == 0) || dsWSDetails.Tables[0].Rows.Count == 0)
                    return;


                if ((dsWSDetails != null && dsWSDetails.Tables.Count > 0 && dsWSDetails.Tables[0].Rows.Count > 0))
                {
                    if ((((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView).IsGroupRow(
                                                                        ((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView).GetSelectedRows()[0])
                        && (dsWSDetails.Tables[0].Rows.Count > 1))
                        || dsWSDetails.Tables[0].Rows.Count > 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_3858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                // The read status is updated only once the selection has passed the single-task
                // check.
                CheckAndUpdateReadStatus();
                
                string sMsg = string.Empty;
                Workflow.CommonSearch oWf = new Workflow.CommonSearch(ref oTools);
                // The workflow form opens on its Tasks tab for the one collected row. Errors here
                // are logged without any message to the user.
                oWf.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Tasks, dsWSDetails, ref sMsg);
            }
            catch(Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowSelectedTaskWf", this.Name, "TaskWorkspace");
                }
                catch { }                
            }
        }

        /// <summary>
        /// Hold passes 1 and Resume passes 0 to the shared HoldResume routine.
        /// </summary>
        void cmnuHold_Click(object sender, System.EventArgs e)
        {
            int iHold=1;
            HoldResume(iHold);
        }

        void cmnuResume_Click(object sender, System.EventArgs e)
        {
            int iResume=0;
            HoldResume(iResume);
        }
    }
}
