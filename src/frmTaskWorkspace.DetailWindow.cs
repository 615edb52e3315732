/*
 * Builds a navigation-bar panel that shows task counts, and handles that panel's links, each of
 * which acts on the rows selected in the task grid. Most handlers read the selection from the
 * focused grid view and first check whether it resolves to more than one object. Depending on the
 * link, they route, acknowledge or regret tasks, show details, send tasks to a folder, or open a
 * bulk attach dialog on copies of the selected rows. After route-all and acknowledge, the grid is
 * rebuilt; in advanced view the layout is saved before and restored after. Regret instead removes
 * the matching rows from the in-memory workspace data set. Errors are shown in message boxes and,
 * in some handlers, also logged, and a failure inside logging is ignored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using System.Collections;
using Shared;
using CheckList;
using DevExpress.XtraEditors;
using WMsg;
using WorkspaceCustomer;
using DevExpress.XtraPivotGrid;
using Utilities;
using Document;
using DocumentTools = Utilities.DocumentTools;
using DevExpress.XtraGrid.Views.Grid;
using Transmittal;

namespace WorkBreakdown
{
    public partial class frmTaskWorkspace : Form, ITaskworkspace
    {
        #region Workspace Detail Window

        /// <summary>
        /// Creates the detail group and stacks its labels top to bottom at a left margin of 5. Each
        /// label's Top is the previous label's Top plus its Height plus a 5-pixel gap. For example,
        /// a first label at 10 with a height of 13 puts the next one at 28. The count labels join a
        /// caption with iTotalTask, iDelayedTask or iPerDelTask. The text holds each field's value
        /// at this moment and is not bound to the field.
        /// </summary>
        private void AddDetailOption()
        {
            try
            {
                // The group is added to monbCtrl and then configured. ControlContainer style gives
                // it a panel that can hold ordinary WinForms labels, fixed here at 140 pixels
                // high.
                monbgDetail = new DevExpress.XtraNavBar.NavBarGroup();
                this.monbCtrl.Groups.Add(this.monbgDetail);
                this.monbgDetail.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
                this.monbgDetail.Name = "nbgTWDetails";
                this.monbgDetail.Caption = MsgManager.GetCaptions("M_358");
                this.monbgDetail.Expanded = true;
                this.monbgDetail.ControlContainer.Height = 140;

                // starttopValue places the first label; innertopValue carries the running vertical
                // position from one label to the next.
                int starttopValue = 10, innertopValue = 0;
                lbSelectedView = new System.Windows.Forms.Label();
                lbSelectedView.Text = MsgManager.GetCaptions("M_8458");
                lbSelectedView.AutoSize = true;
                lbSelectedView.BackColor = System.Drawing.Color.Transparent;
                lbSelectedView.Top = starttopValue;
                lbSelectedView.Left = 5;
                this.monbgDetail.ControlContainer.Controls.Add(lbSelectedView);

                // Height is read after AutoSize and Text are set, so the gap follows the first
                // label's real height rather than a fixed row size.
                innertopValue = lbSelectedView.Top + lbSelectedView.Height + 5;
                lbTotalTask = new System.Windows.Forms.Label();
                lbTotalTask.Text = MsgManager.GetCaptions("M_8459") + iTotalTask;
                lbTotalTask.AutoSize = true;
                lbTotalTask.BackColor = System.Drawing.Color.Transparent;
                lbTotalTask.Top = innertopValue;
                lbTotalTask.Left = 5;
                this.monbgDetail.ControlContainer.Controls.Add(lbTotalTask);

                innertopValue = lbTotalTask.Top + lbTotalTask.Height + 5;
                lbDelayedTask = new System.Windows.Forms.Label();
                lbDelayedTask.Text = MsgManager.GetCaptions("M_8460") + iDelayedTask;
                lbDelayedTask.AutoSize = true;
                lbDelayedTask.BackColor = System.Drawing.Color.Transparent;
                lbDelayedTask.Top = innertopValue;
                starttopValue = lbDelayedTask.Top;
                lbDelayedTask.Left = 5;
                this.monbgDetail.ControlContainer.Controls.Add(lbDelayedTask);

                innertopValue = lbDelayedTask.Top + lbDelayedTask.Height + 5;
                lbDelPerTask = new System.Windows.Forms.Label();
                lbDelPerTask.Text = MsgManager.GetCaptions("M_8461") + iPerDelTask;
                lbDelPerTask.AutoSize = true;
                lbDelPerTask.BackColor = System.Drawing.Color.Transparent;
                lbDelPerTask.Top = innertopValue;
                lbDelPerTask.Left = 5;
                this.monbgDetail.ControlContainer.Controls.Add(lbDelPerTask);

                innertopValue = lbDelPerTask.Top + lbDelPerTask.Height + 5;
                lbTaskDetails = new System.Windows.Forms.Label();
                lbTaskDetails.Text = MsgManager.GetCaptions("M_8462");
                lbTaskDetails.AutoSize = true;
                lbTaskDetails.BackColor = System.Drawing.Color.Transparent;
                lbTaskDetails.Top = innertopValue;
                lbTaskDetails.Left = 5;
                innertopValue = lbTaskDetails.Top + lbTaskDetails.Height + 5;
                lbTaskDetails.Width = 75;
                lbTaskDetails.AutoSize = true;
            }
            catch (Exception ex)
            {
                // The user sees the message first; then logging is tried, and if logging throws
                // too, that second error is dropped so the handler still returns normally.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "WorkSpace");
                }
                catch
                {
                    ;
                }
            }
        }

        #endregion

        #region Workspace Detail Window Events

        /// <summary>
        /// Decides between single and bulk routing from how many objects the selection resolves to,
        /// keyed on OBJECT_ID. More than one row calls RouteAll, exactly one calls Route, and an
        /// empty result or no table does nothing. Errors here are only logged, not shown.
        /// </summary>
        private void monbiRoute_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            DataSet oDsTask = new DataSet();
            DocumentTools oDocTool = new DocumentTools(ref oTools);
            try
            {
                // The focused view is cast to GridView; if it is some other view type, the cast
                // throws and the error is logged by the catch below.
                oDocTool.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdTasks.FocusedView, "OBJECT_ID", ref oDsTask, "");

                if (oDsTask != null && oDsTask.Tables.Count > 0 && oDsTask.Tables[0].Rows.Count > 1)
                {
                    RouteAll();
                }
                else if (oDsTask != null && oDsTask.Tables.Count > 0 && oDsTask.Tables[0].Rows.Count == 1)
                {
                    Route();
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
                    ;
                }
            }
            finally
            {
                // Clears the local references whether routing succeeded or failed.
                oDsTask = null;
                oDocTool = null;
            }
        }

        /// <summary>
        /// Routes every selected task in one BulkRoute call, then reports the outcome by status
        /// code and rebuilds the workspace. Group rows are dropped from the selection, and only
        /// real data rows are sent.
        /// </summary>
        private void monbiRouteAll_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            DataSet oDsPendingTasks = new DataSet();
            DataSet oDsGridTaskList = new DataSet();
            DataSet oDsErrorList = new DataSet();
            DataTable oDtErrorList = new DataTable();
            DataSet oDsTask = new DataSet();
            DataRow oDr = null;
            string sTasks = string.Empty;
            Workflow.CommonSearch oCommand = new Workflow.CommonSearch(ref oTools);
            ArrayList oArrPendingCount = new ArrayList();
            ArrayList oArrRouteMsg = new ArrayList();
            ArrayList oArrRouteTask = new ArrayList();
            DevExpress.XtraGrid.GridControl oGrdTask;
            string sColumn = string.Empty;
            string sColumnName = string.Empty;
            string sMsg = string.Empty;
            int iMsgStatus = -1;

            try
            {
                // Read status is updated before routing, so the routed set reflects it.
                CheckAndUpdateReadStatus();

                // Holds one row per task that could not be routed. The columns are named for
                // filling here and renamed for display later.
                oDtErrorList.Columns.Add(new DataColumn("TASK_ID", typeof(System.Int32)));

                oDtErrorList.Columns.Add(new DataColumn("TASK_NAME", typeof(System.String)));

                oDtErrorList.Columns.Add(new DataColumn("ERROR", typeof(System.String)));

                oDtErrorList.AcceptChanges();

                sColumnName = "ORDER_NO";
                oGrdTask = grdTasks;
                
                // In DevExpress grids, group rows have negative handles; they are skipped in both
                // passes below. For example, handles {-1, 0, 3} give s = 2, and dr holds the data
                // rows for handles 0 and 3.
                int[] iSelectedRows = ((GridView)this.grdTasks.FocusedView).GetSelectedRows();

                if (iSelectedRows.Length > 0)
                {
                    int s = 0;
                    // The first pass only counts valid handles so the array can be sized exactly
                    // and holds no empty slots when merged.
                    for (int j = 0; j < iSelectedRows.Length; j++)
                    {
                        if (iSelectedRows[j] < 0) continue;
                        s += 1;
                    }
                    DataRow[] dr = new DataRow[s];
                    int k = 0;

                    for (int j = 0; j < iSelectedRows.Length; j++)
                    {
                        if (iSelectedRows[j] < 0) continue;

                        dr[k] = ((GridView)this.grdTasks.FocusedView).GetDataRow(iSelectedRows[j]);

                        k += 1;
                    }

                    // Merging the rows builds a table shaped like the grid's source table. If
                    // every selected handle was a group row, the array is empty, and the check
                    // below stops with a message.
                    oDsGridTaskList.Merge(dr);
                    oDsGridTaskList.AcceptChanges();

                    if (!(oDsGridTaskList != null && oDsGridTaskList.Tables.Count > 0 && oDsGridTaskList.Tables[0].Rows.Count > 0))
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1895"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // BulkRoute fills oDsPendingTasks with tasks it could not route and may set
                    // sMsg. Status 2 sets bSendRoute and is then handled like 1.
                    iMsgStatus = oCommand.BulkRoute(ref oDsGridTaskList, "TSK", ref oDsPendingTasks, ref sMsg);

                    if (iMsgStatus == 2)
                    {
                        bSendRoute = true;
                        iMsgStatus = 1;
                    }

                    // -3 offers a list of pending tasks with their errors. -2 leaves at once with
                    // no refresh. -1 shows sMsg. 1 and any other value go straight to the refresh
                    // below.
                    switch (iMsgStatus)
                    {
                        case -3:
                            {
                                if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_7816"), 2400035, true), oTools.ApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                                {
                                    oDsPendingTasks.AcceptChanges();

                                    // Task details for the pending tasks are read into
                                    // oDsErrorList and then merged into the pending set.
                                    // MissingSchemaAction.Add brings in any columns the details
                                    // carry that the pending table lacks.
                                    iMsgStatus = GetTaskName(oDsPendingTasks, ref oDsErrorList, sMsg);

                                    oDsPendingTasks.Merge(oDsErrorList, true, MissingSchemaAction.Add);

                                    foreach (DataRow odr in oDsPendingTasks.Tables[0].Rows)
                                    {
                                        oDr = oDtErrorList.NewRow();

                                        // TASK_ID goes through a string to an Int32. A null or
                                        // non-numeric value throws and ends in the catch, so no
                                        // error list is shown.
                                        oDr["TASK_ID"] = Convert.ToInt32(odr["TASK_ID"].ToString());

                                        oDr["TASK_NAME"] = odr["TASK_NAME"].ToString();

                                        oDr["ERROR"] = odr["ERROR_TEXT"].ToString();

                                        oDtErrorList.Rows.Add(oDr);
                                    }

                                    // Renamed only after all rows are filled, because the loop
                                    // above writes by the original names TASK_NAME and ERROR.
                                    oDtErrorList.Columns["TASK_NAME"].ColumnName = "Task  Description";

                                    oDtErrorList.Columns["ERROR"].ColumnName = "Error Description";

                                    oDtErrorList.AcceptChanges();

                                    // The error table joins the data set that already holds the
                                    // task details, and that whole set is what the help grid
                                    // shows, keyed on TASK_ID.
                                    oDsErrorList.Merge(oDtErrorList);

                                    oDsErrorList.AcceptChanges();

                                    Utilities.frmHelpGrid frmHelpgrd = new Utilities.frmHelpGrid(MsgManager.GetMessage("M_17108"), oDsErrorList, "TASK_ID");

                                    frmHelpgrd.ShowDialog();
                                }

                                break;
                            }
                        case -2:
                            {
                                return;
                            }
                        case -1:
                            {
                                MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                break;
                            }
                    }

                    // In advanced view, the user's layout is saved before the grid is rebuilt and
                    // restored afterwards. Otherwise the grid is rebuilt only. This is reached
                    // after -3, -1, 1 and any unlisted status.
                    if (iAdvancedView == 1)
                    {
                        SaveTemporaryLayout();

                        DisplayTaskWorkspaceDetails();

                        ActivateTaskSearch(Search.CommomSearch.SearhModule.TASK, false);

                        LoadTemporaryLayout();
                    }
                    else
                    {
                        DisplayTaskWorkspaceDetails();

                        ActivateTaskSearch(Search.CommomSearch.SearhModule.TASK, false);
                    }

                    // Raises the workspace refresh with all-zero arguments once the local grid is
                    // rebuilt.
                    oTools.RefreshWorkspace_Event(0, 0, 0, 0);
                    
                }
            }
            catch (Exception Ex)
            {
                // Errors here are kept in sMsg, shown to the user and logged.
                sMsg = Ex.Message;
                MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " WorkBreakDown");
                }
                catch
                {
                    ;
                }
            }
        }
       
        #region GetTaskName

        /// <summary>
        /// Fetches task details through Get_TASK_DETAILS and reduces its status to 1 for success
        /// and -1 for anything else. An exception is shown to the user and also gives -1. sErr is a
        /// value parameter, so any message the inner call writes to it stays inside this method.
        /// </summary>
        private int GetTaskName(DataSet oDsTask, ref DataSet oDsTaskName, string sErr) // Get the Task Name for checked out Task objects
        {
            try
            {
                int iStatus = -1;

                WBSPublicTools oWBSTool = new WBSPublicTools(ref oTools);

                iStatus = oWBSTool.Get_TASK_DETAILS(oDsTask, ref oDsTaskName, ref sErr);

                if (iStatus == 1)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return -1;
            }
        }

        #endregion

        /// <summary>
        /// Acknowledges exactly one selected task. It stops with a warning when a multi-object
        /// selection starts on a group row or more than one handle is selected. It then asks for
        /// confirmation, updates read status, calls ExeAcknowledgeOrRegret with false, and rebuilds
        /// the grid.
        /// </summary>
        private void monbiAcknowledge_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            GridView gvSource = null;
            
            try
            {
                string sMsg = string.Empty;

                gvSource = (GridView)grdTasks.FocusedView;

                if (gvSource.RowCount > 0)
                {
                    DataSet oDsGridTaskList = new DataSet();
                    DocumentTools oDocTool = new DocumentTools(ref oTools);
                    oDocTool.GetGridsSelectedObjectsAndGroupedObjects(gvSource, "OBJECT_ID", ref oDsGridTaskList, "");
                    if (oDsGridTaskList != null && oDsGridTaskList.Tables.Count > 0 && oDsGridTaskList.Tables[0].Rows.Count > 1)
                    {
                        // Runs only when the selection resolved to more than one object, and tests
                        // the first selected handle for a group row.
                        if (gvSource.IsGroupRow(gvSource.GetSelectedRows()[0]))
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_3858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }

                    // For example, two selected rows give a length of 2 and a warning; one row
                    // continues.
                    int[] iRowHandle = ((GridView)this.grdTasks.FocusedView).GetSelectedRows();

                    if (iRowHandle.Length > 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_6684"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (MessageBox.Show(MsgManager.GetMessage("M_190"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }

                    CheckAndUpdateReadStatus();

                    // A status below 1 becomes an exception carrying sMsg, so the catch shows the
                    // reason, and the grid is not rebuilt.
                    if (ExeAcknowledgeOrRegret("TSK", false, ref sMsg) < 1)
                        throw new Exception(sMsg);

                    if (iAdvancedView == 1)
                    {
                        SaveTemporaryLayout();

                        DisplayTaskWorkspaceDetails();

                        ActivateTaskSearch(Search.CommomSearch.SearhModule.TASK, false);

                        LoadTemporaryLayout();
                    }
                    else
                    {
                        DisplayTaskWorkspaceDetails();

                        ActivateTaskSearch(Search.CommomSearch.SearhModule.TASK, false);
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Regrets one selected task with the same group-row and single-selection guards as
        /// acknowledge. Here, though, read status is updated before the confirmation question.
        /// Instead of rebuilding the grid, it removes the regretted rows from oDSTaskWorkspace and
        /// moves focus up one row.
        /// </summary>
        private void monbiRegret_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            GridView gvSource = null;

            try
            {
                string sMsg = string.Empty;

                gvSource = (GridView)grdTasks.FocusedView;
                
                if (gvSource.RowCount <= 0)  return;

                DataSet oDsGridTaskList = new DataSet();
                DocumentTools oDocTool = new DocumentTools(ref oTools);
                oDocTool.GetGridsSelectedObjectsAndGroupedObjects(gvSource, "OBJECT_ID", ref oDsGridTaskList, "");
                if (oDsGridTaskList != null && oDsGridTaskList.Tables.Count > 0 && oDsGridTaskList.Tables[0].Rows.Count > 1)
                {
                    if (gvSource.IsGroupRow(gvSource.GetSelectedRows()[0]))
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_3858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                int[] iRowHandle = ((GridView)this.grdTasks.FocusedView).GetSelectedRows();

                if (iRowHandle.Length > 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_6684"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                CheckAndUpdateReadStatus();

                if (MessageBox.Show(MsgManager.GetMessage("M_254"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)   return;

                // A status below 1 throws, so no rows are removed locally when the regret fails.
                if (ExeAcknowledgeOrRegret("TSK", true, ref sMsg) < 1) throw new Exception(sMsg);

                    DataRow[] optRows = null;
                    int iTaskID, iRoutingID, iRoutingSubID;
                    // Each regretted row is found in the workspace table by TASK_ID, ROUTING_ID
                    // and ROUTING_SUB_ID, and only the first match is removed. For example, values
                    // 12, 3 and 0 give the filter "TASK_ID=12 AND ROUTING_ID=3 AND
                    // ROUTING_SUB_ID=0". ConvertToInt turns each key to an int before it goes into
                    // the filter.
                    for (int i = 0; i < oDsGridTaskList.Tables[0].Rows.Count; i++)
                    {
                        iTaskID = 0;
                        iRoutingID = 0;
                        iRoutingSubID = 0;
                        iTaskID = oTools.ConvertToInt(oDsGridTaskList.Tables[0].Rows[i]["TASK_ID"].ToString());
                        iRoutingID = oTools.ConvertToInt(oDsGridTaskList.Tables[0].Rows[i]["ROUTING_ID"].ToString());
                        iRoutingSubID = oTools.ConvertToInt(oDsGridTaskList.Tables[0].Rows[i]["ROUTING_SUB_ID"].ToString());
                        optRows = oDSTaskWorkspace.Tables[0].Select("TASK_ID=" + iTaskID + " AND ROUTING_ID=" + iRoutingID + " AND ROUTING_SUB_ID=" + iRoutingSubID);
                        if (optRows.Length > 0)
                        {
                            oDSTaskWorkspace.Tables[0].Rows.Remove(optRows[0]);
                        }
                    }
                // Needed so the grid shows the rows removed from its source table.
                grdTasks.RefreshDataSource();

                // Focus moves to the row just above the first selected handle. When that handle is
                // 0, there is no row above, so focus is not changed.
                if (iRowHandle.Length > 0)
                {
                    if (iRowHandle[0] - 1 >= 0)
                    {
                        int id = 0;
                        id = iRowHandle[0] - 1;
                        gridView1.FocusedRowHandle = id;
                    }
                }
                
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void monbiShowDetails_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Delegates to ShowTaskDetails, which works out the focused task itself.
            ShowTaskDetails();
        }

        private void monbiSendToPFolder_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            EventArgs evts = null;
            // Reuses the menu item's click handler, passing null EventArgs because that handler is
            // called from here rather than by a menu.
            tsmSendToPFolder_Click(sender, evts);
        }

        /// <summary>
        /// Opens the bulk attach dialog in the mode given by false, 1 and 1 on copies of the
        /// selected grid rows. It uses the same group-row guard as acknowledge. Caught exceptions
        /// are only stored in sMsg; no message is shown and nothing is logged.
        /// </summary>
        private void monbiSpectorFile_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sMsg = "";
            GridView gvSource = null;
            int[] iRowHandle = new int[100]; int iCount = 0;
            bool bflag = false;

            int iRouting = -1;
            string sBookmark = string.Empty;
            string[] sProcedure = new string[1];
            Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);

            DataRow[] DR = new DataRow[1];
            string sColumnIds = string.Empty;
            string sClientObjectNames = string.Empty;

            int iObjectId = -1;
            int recordCount = 0;
            int curCount = 0;
            int SectionId = 0;

            int ObjectId = 0;
            int ObjectTypeId = 0;
            int RoutingId = 0;
            int RoutingSubId = 0;
            int StateId = 0;
            string sWhereClause = string.Empty;
            bool bIsMultipleObjects = false;
            bool bIsFromModule = false;
            bool bIsFromSend = true;
            DataSet oDSModified = new DataSet();
            string sModuleName = string.Empty;
            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
            bool bIsRequired = false;

            try
            {
                // Selected handles are read before read status is updated, and these same handles
                // are used to copy rows below.
                int[] rh = ((GridView)this.grdTasks.FocusedView).GetSelectedRows();
                DataTable dt = null;
                DataSet oclone = new DataSet();
                CheckAndUpdateReadStatus();

                gvSource = (GridView)grdTasks.FocusedView;
                
                DataSet oDsGridTaskList = new DataSet();
                DocumentTools oDocTool = new DocumentTools(ref oTools);
                oDocTool.GetGridsSelectedObjectsAndGroupedObjects(gvSource, "OBJECT_ID", ref oDsGridTaskList, "");
                if (oDsGridTaskList != null && oDsGridTaskList.Tables.Count > 0 && oDsGridTaskList.Tables[0].Rows.Count > 1)
                {
                    if (gvSource.IsGroupRow(gvSource.GetSelectedRows()[0]))
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_3858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
               
                    // ToTable copies the view's schema and rows. Clearing the rows keeps the
                    // columns, so ImportRow can copy each selected row with matching columns into
                    // a table the dialog owns.
                    dt = ((DataView)grdTasks.FocusedView.DataSource).ToTable();
                    dt.Rows.Clear();
                    for (int i = 0; i < rh.Length; i++)
                    {
                        dt.ImportRow(((GridView)this.grdTasks.FocusedView).GetDataRow(rh[i]));
                    }
                    dt.AcceptChanges();
                    frmBulkAttachSpector OfrmBulkAttachSpector = new frmBulkAttachSpector(false, ref oTools, 1, 1, dt);
                    OfrmBulkAttachSpector.bWorkSpace = true;
                    // ShowDialog blocks until the dialog closes; the grid is not refreshed
                    // afterwards here.
                    OfrmBulkAttachSpector.ShowDialog();
              
             }
             catch (Exception Ex)
             {
                 sMsg = Ex.Message;
             } 
    }
    
    /// <summary>
    /// Same flow as the handler above, but it opens the bulk attach dialog with true as the first
    /// argument and 1 and 3 as the mode values. As above, errors are kept only in sMsg.
    /// </summary>
    private void monbiCommentFile_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sMsg = "";
            GridView gvSource = null;
            int[] iRowHandle = new int[100]; int iCount = 0;
            bool bflag = false;

            int iRouting = -1;
            string sBookmark = string.Empty;
            string[] sProcedure = new string[1];
            Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);

            DataRow[] DR = new DataRow[1];
            string sColumnIds = string.Empty;
            string sClientObjectNames = string.Empty;

            int iObjectId = -1;
            int recordCount = 0;
            int curCount = 0;
            int SectionId = 0;

            int ObjectId = 0;
            int ObjectTypeId = 0;
            int RoutingId = 0;
            int RoutingSubId = 0;
            int StateId = 0;
            string sWhereClause = string.Empty;
            bool bIsMultipleObjects = false;
            bool bIsFromModule = false;
            bool bIsFromSend = true;
            DataSet oDSModified = new DataSet();
            string sModuleName = string.Empty;
            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
            bool bIsRequired = false;

            try
            {
                int[] rh = ((GridView)this.grdTasks.FocusedView).GetSelectedRows();
                DataTable dt = null;
                DataSet oclone = new DataSet();
                CheckAndUpdateReadStatus();
                
                gvSource = (GridView)grdTasks.FocusedView;
                
                DataSet oDsGridTaskList = new DataSet();
                DocumentTools oDocTool = new DocumentTools(ref oTools);
                oDocTool.GetGridsSelectedObjectsAndGroupedObjects(gvSource, "OBJECT_ID", ref oDsGridTaskList, "");
                if (oDsGridTaskList != null && oDsGridTaskList.Tables.Count > 0 && oDsGridTaskList.Tables[0].Rows.Count > 1)
                {
                    if (gvSource.IsGroupRow(gvSource.GetSelectedRows()[0]))
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_3858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                
                 // Copies the view's schema, empties it, and imports only the selected rows, so
                 // the dialog gets a table that is separate from the grid's data source.
                 dt = ((DataView)grdTasks.FocusedView.DataSource).ToTable();
                    dt.Rows.Clear();
                    for (int i = 0; i < rh.Length; i++)
                    {
                        dt.ImportRow(((GridView)this.grdTasks.FocusedView).GetDataRow(rh[i]));
                    }
                    dt.AcceptChanges();
                    frmBulkAttachSpector OfrmBulkAttachSpector = new frmBulkAttachSpector(true, ref oTools, 1, 3, dt);
                    OfrmBulkAttachSpector.bWorkSpace = true;
                    OfrmBulkAttachSpector.ShowDialog();
              
                }
             catch (Exception Ex)
             {
                 sMsg = Ex.Message;
             } 
        }

        #endregion
    }
}
