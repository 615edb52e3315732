/*
 * Handles the task-details dialog, the roll-up of child task values into their parent tasks, and
 * the reload of the work breakdown in the tree view (iActiveView 0) or the grid view (iActiveView
 * 1). SaveTreeGridState records the selection in fields such as iSelTasks, iSelectedTask and
 * gridViewRefreshHelper before a reload, and LoadTreeGridState reads them afterwards to restore
 * focus and expansion, then discards the grid helper. The roll-up methods find parents as rows
 * whose TASK_ID appears as some row's PARENT_ID. They visit those parents from the highest
 * TASK_LEVEL down, writing status, dates, weightage or percent complete into each parent and
 * flagging changed rows through the ROW_STATUS column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPivotGrid;
using AppParameter = Utilities.AppParameter;
using Shared;
using Nucleus_GateWay;
using ImportWizard;


namespace WorkBreakdown
{
	/// <summary>
	/// Summary description for frmMain.
	/// </summary>
    public partial class frmWBSMain : System.Windows.Forms.Form, IWBS
    {
        #region Form Code
        /// <summary>
        /// Opens frmTaskDetails modally for one task. iMode 0 edits iTaskid itself, and iMode 1
        /// adds a new child under iTaskid (ITask_ID 0, IParent_ID iTaskid); any other iMode leaves
        /// both properties unset. Afterwards it either reloads the whole WBS or applies the
        /// dialog's changes to the current task, then restores the saved tree or grid state.
        /// </summary>
        private void ShowTaskDetails_Properties(int iMode, int iTaskid, int iRouting_ID,int iRouting_Sub_ID,
            int iSummary,int iOrderid,int iLevel,int iIs4Document, frmTaskDetails.OperationMode eOperMode)
        {
            try
            {
                using (frmTaskDetails frm = new frmTaskDetails(ref oTools))
                {
                    bool blRevised = false;
                    //Need to disable even when we open for adding new task
                    bEnableSelectionChange = false;
                    // Paired with the call in the outer finally, so the WBS events come back on
                    // even when the dialog or the refresh throws.
                    EnableDisableWbsEvents(false,iTaskid);
                    // Records the current selection so that LoadTreeGridState, after the dialog
                    // closes, can put focus back where it was.
                    SaveTreeGridState();

                    // Detaching before attaching leaves DisplayHeader subscribed only once on this
                    // instance; UpdateDetails below follows the same pattern.
                    frm.DisplayHeaderInfoEvent -= new Nucleus_GateWay.frmTaskDetails.DisplayHeaderInfoDelegate(DisplayHeader);
                    frm.DisplayHeaderInfoEvent += new Nucleus_GateWay.frmTaskDetails.DisplayHeaderInfoDelegate(DisplayHeader);

                    // TryParse writes straight into the dialog's field, so text that is not a
                    // number gives a revision number of 0.
                    Int32.TryParse(txtIssueLevel.Text, out frm.iWbsrevNo);
                    frm.UpdateDetails -= new Nucleus_GateWay.frmTaskDetails.UpdateFromDisplayPane(frmTaskDetails_UpdatebasedonTabUpdationinWBS);
                    frm.UpdateDetails += new Nucleus_GateWay.frmTaskDetails.UpdateFromDisplayPane(frmTaskDetails_UpdatebasedonTabUpdationinWBS);

                    // The dialog gets two independent copies of the task data: one to edit and one
                    // kept as the baseline. Edits made there do not reach oDsTasks through these
                    // copies.
                    frm.ODsTasks = oDsTasks.Copy();
                    frm.ODsTasksOriginal = oDsTasks.Copy();
                    frm.IWBS_ID = iWBS_ID;

                    if (iMode == 0)
                    {
                        frm.ITask_ID = iTaskid;
                        frm.IParent_ID = 0;
                    }
                    else if (iMode == 1)
                    {
                        frm.ITask_ID = 0;
                        frm.IParent_ID = iTaskid;
                    }
                    // The link-or-refer flag is checked first, so when both flags are 1 the dialog
                    // opens for link or refer only. Both flags are cleared to 0 once the dialog is
                    // done.
                    if (iLinkOrReferd == 1)
                    {
                        frm.iIsForLinkOrRefer = 1;
                        frm.iCorr = 0;
                    }
                    else if (icorres == 1)
                    {
                        frm.iIsForLinkOrRefer = 0;
                        frm.iCorr = 1;
                    }

                    // In add mode iTaskid is the parent's ID, so this snapshot holds the parent
                    // row. Clone copies only the schema, and AcceptChanges marks the imported row
                    // unchanged so it can act as the on-load baseline. When no row matches,
                    // ODtNucleusTasks_OnLoad is not set here.
                    DataRow[] dr = oDsTasks.Tables["TASKS"].Select("TASK_ID=" + iTaskid);
                    if (dr != null && dr.Length > 0)
                    {
                        frm.ODtNucleusTasks_OnLoad = oDsTasks.Tables["TASKS"].Clone();
                        frm.ODtNucleusTasks_OnLoad.ImportRow(dr[0]);
                        frm.ODtNucleusTasks_OnLoad.AcceptChanges();
                    }


                    frm.ISlNo = 0;
                    frm.iOrder_ID = iOrderid;
                    frm.iSummaryTask = iSummary;
                    frm.iTasklevel = iLevel;
                    frm.TaskRouting_ID = iRouting_ID;
                    frm.TaskRouting_SubID = iRouting_Sub_ID;
                    frm.iIsForDocument = iIs4Document;
                    frm.eOperationMode = eOperMode;
                    frm.bMultipleUpdate = false;

                    // ShowDialog blocks until the dialog closes, so every value read from frm
                    // below reflects its final state.
                    frm.UpdateEvent += new Nucleus_GateWay.frmTaskDetails.UpdateEventHandler(frmTaskDetails_UpdateEvent);
                    frm.ShowDialog(this);
                    // bRevised is read before Dispose so the later branch can use it.
                    blRevised = frm.bRevised;
                    frm.Dispose();
                    try
                    {
                        try
                        {
                            // A revised task triggers a full reload with bSortOrder set. Otherwise
                            // only this task is updated, and the focus handler is called with the
                            // same node as old and new so that panes tied to the focused node show
                            // the new values.
                            if (blRevised)
                            {
                                bSortOrder = true;
                                RefreshWBS();
                            }
                            else
                            {
                                UpdateTaskDetails(frm);
                                DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e = new DevExpress.XtraTreeList.FocusedNodeChangedEventArgs(this.xtlTasks.FocusedNode, this.xtlTasks.FocusedNode);
                                xtlTasks_FocusedNodeChanged(this, e);
                            }
                            // The finally below assigns frm.DialogResult again, so that value is
                            // the one oDgR_TaskDetails keeps, even after the Cancel set in the
                            // catch.
                            oDgR_TaskDetails = frm.DialogResult;
                        }
                        catch (Exception)
                        {
                            oDgR_TaskDetails =DialogResult.Cancel;
                        }
                    }
                    finally
                    {
                        if (frm != null)
                        {
                            oDgR_TaskDetails = frm.DialogResult;
                            frm.Dispose();
                            iLinkOrReferd = 0;
                            icorres = 0;
                        }
                    }
                    // Runs after either branch above, so the reload path and the in-place update
                    // path both end with the saved selection and expansion restored.
                    LoadTreeGridState();
                }
            }
            catch (Exception ex1)
            {
               // Any failure while preparing, showing or applying the dialog is reported to the
               // user as an information message and then discarded.
               MessageBox.Show(ex1.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // Selection change and the WBS events are turned back on whatever happened above,
                // so the form does not stay with its handlers disabled.
                bEnableSelectionChange = true;
                EnableDisableWbsEvents(true,iTaskid);
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
        /// <summary>
        /// Marked Obsolete. Forwards a document-revision request to DocReviseFromTask with this
        /// form as sender and discards any exception.
        /// </summary>
        [Obsolete("not used")]
        private void ReviseFromTask(object Sender, DCRArgs e)
        {
            try
            {
                DocReviseFromTask(this, e);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Marked Obsolete. Forwards a DCN request to NewDCNFromTask with this form as sender and
        /// discards any exception.
        /// </summary>
        [Obsolete("not used")]
        private void DCNFromTask(object Sender, frmTaskDetails.DCNArgs e)
        {
            try
            {
                NewDCNFromTask(this, e);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rolls child status, forecast dates and weightage up into parent rows. It works on a
        /// copy, dsWbsOld, and merges that copy back into oDsTasks in the finally block. The merge
        /// runs even after an exception, so any parents already updated when the error happened
        /// still reach oDsTasks.
        /// </summary>
        private void TraceTreeListOnlySchDates()
        {
            Int32 iStatus;
            string strForcStartdate = "";
            string strForcFinishdate = "";
            string strStartDateToCompare = "";
            string strFinshToCompare = "";

            DataRow drParent;
            DataRow[] drChilds;
            DataTable dtTasks = new DataTable();
            DataTable dtChildTasks = new DataTable();
            DataSet dsWbsOld = null;
            
            try
            {
                this.oTools.Msg("Updating, please wait...");
                Cursor.Current = Cursors.WaitCursor;
                dsWbsOld = oDsTasks.Copy();
                dtTasks = dsWbsOld.Tables["TASKS"].Clone();
                // A row counts as a parent when at least one row has a PARENT_ID equal to its
                // TASK_ID.
                foreach (DataRow dr in dsWbsOld.Tables["TASKS"].Rows)
                {
                    drChilds = dsWbsOld.Tables["TASKS"].Select("PARENT_ID=" + dr["TASK_ID"]);
                    if (drChilds.Length > 0)
                        dtTasks.ImportRow(dr);
                }
                dtTasks.AcceptChanges();
                // Parents are visited from the highest TASK_LEVEL down.
                DataRow[] drTskSortCollection = dtTasks.Select("", " TASK_LEVEL DESC");

                foreach (DataRow drParentSortAsc in drTskSortCollection)
                {

                    // Rows.Find looks up by primary key, so the TASKS table must have TASK_ID as
                    // its key for drParent to be found.
                    drParent = dsWbsOld.Tables["TASKS"].Rows.Find(drParentSortAsc["TASK_ID"]);
                    drChilds = dsWbsOld.Tables["TASKS"].Select("PARENT_ID=" + drParentSortAsc["TASK_ID"]);

                    dtChildTasks = new DataTable();
                    dtChildTasks = dsWbsOld.Tables["TASKS"].Clone();
                    foreach (DataRow dr in drChilds)
                        dtChildTasks.ImportRow(dr);
                    dtChildTasks.AcceptChanges();

                    iStatus = 0;
                    DataRow[] DrArrRes = null;
                    
                    // When every child is 3 the parent gets 3, and when every child is 4 it gets
                    // 4. Otherwise any child at 2 or above gives 2, and failing that the lowest
                    // child status is used. Example: children {1,1,4} give 2, and children {0,1}
                    // give 0.
                    DrArrRes = dtChildTasks.Select("STATUS=3");
                    if (DrArrRes.Length > 0 && dtChildTasks.Rows.Count == DrArrRes.Length)
                        iStatus = 3;
                    else if (dtChildTasks.Select("STATUS=4").Length == dtChildTasks.Rows.Count)
                        iStatus = 4;
                    else
                    {
                        DrArrRes = dtChildTasks.Select("STATUS>=2");
                        iStatus = DrArrRes.Length > 0 ? 2 : Convert.ToInt32(dtChildTasks.Compute("MIN(STATUS)", ""));
                    }

                    // The status is committed right away, so it is kept even when the date checks
                    // below skip the rest of this parent.
                    drParent["STATUS"] = iStatus;
                    drParent.AcceptChanges();

                    // MIN and MAX over all-null columns return DBNull, whose ToString is empty;
                    // such parents are skipped.
                    strForcStartdate = dtChildTasks.Compute("MIN(FORECAST_START_DATE)", "").ToString();
                    strForcFinishdate = dtChildTasks.Compute("MAX(FORECAST_FINISH_DATE)", "").ToString();

                    if (strForcStartdate == "" || strForcFinishdate == "")  continue;      
                    // The dates are compared by day only, by turning each value into a short date
                    // string and back. When the parent's current forecast dates already fall on
                    // the same days, nothing more is written.
                    strStartDateToCompare = Convert.ToDateTime(strForcStartdate).ToShortDateString();
                    strFinshToCompare = Convert.ToDateTime(strForcFinishdate).ToShortDateString();

                    if (drParent["FORECAST_START_DATE"].ToString() != "" && drParent["FORECAST_FINISH_DATE"].ToString() != "")
                    {
                        if (Convert.ToDateTime(strStartDateToCompare) == Convert.ToDateTime(Convert.ToDateTime(drParent["FORECAST_START_DATE"]).ToShortDateString())
                            && Convert.ToDateTime(strFinshToCompare) == Convert.ToDateTime(Convert.ToDateTime(drParent["FORECAST_FINISH_DATE"]).ToShortDateString()))
                            continue;
                    }

                    // Uses the status just computed, so only parents at status 0 or 1 get new
                    // weightage and forecast dates.
                    if (Convert.ToInt32(drParent["STATUS"]) > 1)
                        continue;

                    // Weightage becomes the sum over direct children, and the date strings are
                    // converted to the column type when assigned.
                    drParent["CUST_WEIGHTAGE"] = dtChildTasks.Compute("SUM(CUST_WEIGHTAGE)", "");
                    drParent["FORECAST_START_DATE"] = strForcStartdate;
                    drParent["FORECAST_FINISH_DATE"] = strForcFinishdate;
                    
                    // AcceptChanges resets the DataRowState, so ROW_STATUS "U" is the only sign
                    // left that this row changed.
                    drParent["ROW_STATUS"] = "U";
                    drParent.AcceptChanges();
                    
                }
                dsWbsOld.Tables["TASKS"].AcceptChanges();

               
            }
            catch
            {
                
            }
            finally 
            {
                // Merge matches rows by primary key and overwrites the values in oDsTasks with the
                // rolled-up ones.
                oDsTasks.Merge(dsWbsOld);

                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Reloads the WBS behind a processing form. It keeps the grid's focused row handle, saves
        /// the tree or grid state, reloads through DisplayAdvancedNormalView or
        /// ExecuteFunction("Refresh"), restores the state with events off, and finally refocuses
        /// the grid row.
        /// </summary>
        public void RefreshWBS()
        {
            frmProcessing frmPorc = new frmProcessing();

            int iFochd = -1;
            try
            {
                frmPorc.Show();
                frmPorc.BringToFront();
                frmPorc.Refresh();

                // The focused row handle is kept only when the grid has a selection. It is
                // restored as a position, so after a reload it may point at a different task.
                if (iActiveView == 1) //Advanced View
                {
                    if (gvTasks.SelectedRowsCount > 0)
                    {
                        iFochd = gvTasks.FocusedRowHandle;
                    }
                }

                SaveTreeGridState();

                // The advanced layout shown in the normal view is rebuilt by its own routine;
                // every other case goes through the generic "Refresh" function.
                if (iAdvancedView == 1 && iActiveView == 0)
                    this.DisplayAdvancedNormalView();
                else
                    this.ExecuteFunction("Refresh");

                EnableDisableEvents(false);

                // While LoadTreeGridState sets focus, only xtlTasks_AfterFocusNode is attached and
                // the other events are off. It is detached right after the restore finishes.
                this.xtlTasks.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.xtlTasks_AfterFocusNode);

                LoadTreeGridState();

                this.xtlTasks.AfterFocusNode -= new DevExpress.XtraTreeList.NodeEventHandler(this.xtlTasks_AfterFocusNode);
                EnableDisableEvents(true);
                if (iActiveView == 1) //Advanced View
                {
                    try
                    {
                        // Setting a handle that no longer exists after the reload is caught and
                        // ignored, and the grid keeps its focus.
                        if (iFochd != -1)
                            gvTasks.FocusedRowHandle = iFochd;
                    }
                    catch (Exception)
                    { }
                }

                frmPorc.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Detaches the tree and the grid from the data before the roll-up edits oDsTasks. Nothing
        /// here rebinds them; LoadTreeGridState sets xtlTasks.DataSource again on a later reload.
        /// </summary>
        private void UpdateParentTaskDetails()
        {
            xtlTasks.DataSource = null;
            grdTasks.DataSource = null;
            this.UpdateParentTaskDetails(ref oDsTasks);
        }

        /// <summary>
        /// Makes two passes. The first sets IS_SUMMARY to 1 for rows with children and to 0 for the
        /// rest. The second visits parents from the highest TASK_LEVEL down and derives forecast,
        /// internal and actual dates, a weighted percent complete and a status from the direct
        /// children.
        /// </summary>
        private void UpdateParentTaskDetails(ref System.Data.DataSet oDSTaskDetails)
        {
            Int32 iStatus = 0;
            Decimal DecPerComplted, DecPrctused, DecTotPercompt;
            DecPerComplted = DecPrctused = DecTotPercompt= 0;
            string Cur_Date = string.Empty;
            DataRow drParent;
            DataRow[] drChilds;
            DataTable dtTasks = new DataTable();
            DataTable dtChildTasks = new DataTable();

            DataRow[] DrrowCol;
            string ls_err_msg = string.Empty;
            
            try
            {
                // The server date is fetched first, for CLOSED_ON. If it cannot be read, the error
                // is shown and nothing is changed.
                if (oWFTools.GetDate(ref Cur_Date, ref ls_err_msg) != 1)
                {
                    MessageBox.Show(ls_err_msg, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (null != oDSTaskDetails && oDSTaskDetails.Tables.Count > 0 && oDSTaskDetails.Tables.Contains("TASKS"))
                {
                    //For Parent tasks
                    dtTasks = oDSTaskDetails.Tables["TASKS"].Clone();
                    foreach (DataRow dr in oDSTaskDetails.Tables["TASKS"].Rows)
                    {
                        //To find Parent tasks
                        drChilds = oDSTaskDetails.Tables["TASKS"].Select("PARENT_ID=" + dr["TASK_ID"]);
                        if (drChilds.Length > 0)
                        {
                            // A row flagged "A" (added) keeps that flag, so it is still treated as
                            // new; any other row whose IS_SUMMARY changes is flagged "U".
                            if (dr["IS_SUMMARY"].ToString() != "1")
                            {
                                dr["IS_SUMMARY"] = 1;
                                if (dr["ROW_STATUS"].ToString() != "A")
                                    dr["ROW_STATUS"] = "U";
                            }
                            dtTasks.ImportRow(dr);
                        }
                        else
                        {
                            if (dr["IS_SUMMARY"].ToString() != "0")
                            {
                                dr["IS_SUMMARY"] = 0;
                                if (dr["ROW_STATUS"].ToString() != "A")
                                    dr["ROW_STATUS"] = "U";
                            }
                        }
                    }

                    // AcceptChanges on the whole dataset clears DataRowState, so from here on only
                    // the ROW_STATUS column carries the pending changes.
                    dtTasks.AcceptChanges();
                    oDSTaskDetails.AcceptChanges();
                    DrrowCol = dtTasks.Select("", " TASK_LEVEL DESC");

                    foreach (DataRow drParentSortAsc in DrrowCol)                
                    {
                        drParent = oDSTaskDetails.Tables["TASKS"].Rows.Find(drParentSortAsc["TASK_ID"]);
                        drChilds = oDSTaskDetails.Tables["TASKS"].Select("PARENT_ID=" + drParentSortAsc["TASK_ID"]);
                        dtChildTasks = new DataTable();
                        dtChildTasks = oDSTaskDetails.Tables["TASKS"].Clone();
                        // Both accumulators start at zero for each parent, so each parent's
                        // percent is computed from its own direct children only.
                        DecPerComplted = DecPrctused = 0;
                        foreach (DataRow dr in drChilds)
                        {
                            dtChildTasks.ImportRow(dr);
                            // Percent complete is weighted by CUST_WEIGHTAGE. A child missing
                            // either value is left out of both sums. Example: 50% at weight 2 and
                            // 100% at weight 1 give (100+100)/3 ≈ 66.67.
                            if (dr["PERCENT_COMPLETED"].ToString() != "" && dr["CUST_WEIGHTAGE"].ToString() != "")
                            {
                                DecPerComplted += Convert.ToDecimal(dr["PERCENT_COMPLETED"].ToString()) * Convert.ToDecimal(dr["CUST_WEIGHTAGE"].ToString());
                                DecPrctused += Convert.ToDecimal(dr["CUST_WEIGHTAGE"].ToString());
                            }
                        }
                        dtChildTasks.AcceptChanges();
                        // A parent that is already at status 4 keeps its stored forecast and
                        // internal dates. This check uses the status from before it is
                        // recalculated below.
                        if (Convert.ToInt32(drParent["STATUS"]) != 4)
                        {
                            drParent["FORECAST_START_DATE"] = dtChildTasks.Compute("MIN(FORECAST_START_DATE)", "");
                            drParent["FORECAST_FINISH_DATE"] = dtChildTasks.Compute("MAX(FORECAST_FINISH_DATE)", "");
                            drParent["INTR_START_DATE"] = dtChildTasks.Compute("MIN(INTR_START_DATE)", "");
                            drParent["INTR_FINISH_DATE"] = dtChildTasks.Compute("MAX(INTR_FINISH_DATE)", "");
                            if (drParent["ROW_STATUS"].ToString() != "A")
                                drParent["ROW_STATUS"] = "U";
                        }
                        try
                        {
                            // When every child is 3 the parent gets 3, and when every child is 4
                            // it gets 4. Otherwise any child at 2 or above gives 2, and failing
                            // that the highest child status is used. Example: {0,1} give 1. A
                            // failure here is swallowed, and iStatus keeps whatever value it had
                            // reached.
                            iStatus = 0;
                            DataRow[] DrArrRes = null;

                            DrArrRes = dtChildTasks.Select("STATUS=3");
                            if (DrArrRes.Length > 0 && dtChildTasks.Rows.Count == DrArrRes.Length)
                                iStatus = 3;
                            else
                            {
                                DrArrRes = dtChildTasks.Select("STATUS=4"); //Cancel
                                if (DrArrRes.Length > 0 && dtChildTasks.Rows.Count == DrArrRes.Length)
                                    iStatus = 4;
                                else
                                {
                                    DrArrRes = dtChildTasks.Select("STATUS>=2");
                                    if (DrArrRes.Length > 0)
                                        iStatus = 2;
                                    else
                                        iStatus = Convert.ToInt32(dtChildTasks.Compute("MAX(STATUS)", ""));
                                }
                            }
                        }
                        catch
                        { }

                        // Percent and status are written only when the children have some positive
                        // weight and the weighted result is at most 100. Otherwise the parent
                        // keeps its previous percent and status. Status 4 also stamps the server
                        // date and the login name.
                        if (DecPrctused > 0)
                        {
                            DecTotPercompt = DecPerComplted / DecPrctused;
                            if (DecTotPercompt <= 100)
                            {
                                drParent["PERCENT_COMPLETED"] = DecTotPercompt;

                                drParent["STATUS"] = iStatus;
                                if (iStatus == 4)
                                {
                                    drParent["CLOSED_ON"] = Cur_Date;
                                    drParent["CLOSED_BY"] = oTools.LoginName;
                                }
                                if (drParent["ROW_STATUS"].ToString() != "A")
                                    drParent["ROW_STATUS"] = "U";
                            }
                        }
                        // This check reads the status as possibly updated above. A parent that is
                        // not closed gets the earliest child actual start, or null, and its actual
                        // finish is cleared. A closed parent gets the earliest actual start and
                        // the latest actual finish.
                        if (Convert.ToInt32(drParent["STATUS"]) != 4)
                        {
                            // Compute over an all-null column returns DBNull, whose string is
                            // empty, so this test separates "no child has started" from a real
                            // date.
                            if (dtChildTasks.Compute("MIN(ACT_START_DATE)", "").ToString().Length > 0)
                                drParent["ACT_START_DATE"] = dtChildTasks.Compute("MIN(ACT_START_DATE)", "");
                            else
                                drParent["ACT_START_DATE"] = System.DBNull.Value;
                            drParent["ACT_FINISH_DATE"] = System.DBNull.Value;

                            if (drParent["ROW_STATUS"].ToString() != "A")
                                drParent["ROW_STATUS"] = "U";
                        }
                        else
                        {
                            drParent["ACT_START_DATE"] = dtChildTasks.Compute("MIN(ACT_START_DATE)", "");
                            drParent["ACT_FINISH_DATE"] = dtChildTasks.Compute("MAX(ACT_FINISH_DATE)", "");

                            if (drParent["ROW_STATUS"].ToString() != "A")
                                drParent["ROW_STATUS"] = "U";
                        }
                        // Commits each parent before the next one is looked up.
                        drParent.AcceptChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged under the name "UpdateSummaryDetails" and a failure of the
                // logging itself is swallowed; the caller is not told either way.
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "UpdateSummaryDetails", this.Name, "WorkBreakDown");
                }
                catch
                {
                }
            }
            finally
            {
                //Dispose
                drParent = null;
                drChilds = null;
                DrrowCol = null;
                dtChildTasks = null;
                dtTasks = null;
            }
        }
        
        /// <summary>
        /// Shows a status message and saves the tree or grid state when needed. It makes sure TASKS
        /// has a PRED_DETAILS_STR column and resets isWbsHasProject. The finally block clears the
        /// message and the form-load flag, accepts the changes and calls SetCurrentViewData.
        /// </summary>
        private void TraceTreeList(bool blCallFromWBSLoad)
        {
            DataTable dtTasks = new DataTable();
            DataTable dtChildTasks = new DataTable();
            try
            {
                this.oTools.Msg("Refresh status of tasks, please wait...");
                // Skipped during form load and when iSelTasks already holds a saved selection, so
                // an earlier saved selection is not overwritten.
                if (!bIsFormLoad && (iSelTasks == null || iSelTasks.Length == 0))
                    SaveTreeGridState();
                // The column is added only once, so repeated calls keep the same schema.
                if (!oDsTasks.Tables["TASKS"].Columns.Contains("PRED_DETAILS_STR"))
                    oDsTasks.Tables["TASKS"].Columns.Add("PRED_DETAILS_STR", typeof(string));

                isWbsHasProject = false;
                string strPrdID=string.Empty;
          }
            catch
            {
            }
            finally
            {
                oTools.Msg();                
                    dtTasks = null;
                    dtChildTasks = null;
                // After this first pass, later calls are no longer treated as part of form load.
                bIsFormLoad = false;
                try
                {
                    // Any failure while accepting changes or building the current view data is
                    // ignored.
                    oDsTasks.Tables["TASKS"].AcceptChanges();
                    SetCurrentViewData();
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Opens the deleted-task list for the current WBS only when its ID is positive.
        /// </summary>
        private void ShowDeletedTasks()
        {
            try
            {
                if (iWBS_ID <= 0)
                    return;
                frmDeletedTask frmdeltask = new frmDeletedTask(ref oTools, iWBS_ID);
                frmdeltask.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// In the tree view it records the first selected TASK_ID in iSelTasks and the last
        /// selected one in iSelectedTask, which LoadTreeGridState uses to refocus. In the grid view
        /// it creates and fills a GridViewRefreshHelper only if none exists yet. LoadTreeGridState
        /// sets that helper back to null, so each load replays the state from the most recent save.
        /// </summary>
        private void SaveTreeGridState()
        {
            try
            {
                if (iActiveView == 0) //Normal View
                {
                    int iTaskID = 0;
                    if (xtlTasks.Selection.Count != 0)
                    {
                        // TryParse leaves iTaskID at 0 when the value is not numeric.
                        Int32.TryParse(this.xtlTasks.Selection[0].GetValue("TASK_ID").ToString(), out iTaskID);
                    }
                    try
                    {
                        // iSelTasks is kept only when the tree has no selection and iSelTasks
                        // already holds a non-zero first ID; in every other case it is rebuilt.
                        // Any exception goes to the catch, which rebuilds it the same way and logs
                        // the error.
                        if (!(iSelTasks != null && xtlTasks.Selection[0] == null && iSelTasks.Length != 0) || iSelTasks[0] == 0)
                        {
                            iSelTasks = new int[1];
                            iSelTasks[0] = xtlTasks.Selection[0] != null ? iTaskID : 0;
                        }
                    }
                    catch(Exception ex)
                    {
                        iSelTasks = new int[1];
                        iSelTasks[0] = xtlTasks.Selection[0] != null ? iTaskID : 0;
                        try
                        {
                            oTools.ErrorLog(ex.ToString(),ex.Message,"",this.Name,"WBS");
                        }
                        catch
                        { }
                    }
                    if (xtlTasks.Selection.Count > 0)
                    {
                        // The last selected node is the one LoadTreeGridState focuses again.
                        Int32.TryParse(xtlTasks.Selection[xtlTasks.Selection.Count - 1]["TASK_ID"].ToString(), out iSelectedTask);
                    }
                }
                else if (iActiveView == 1) //AdvancedView
                {
                    if (null == gridViewRefreshHelper)
                    {
                        gridViewRefreshHelper = new Utilities.GridViewRefreshHelper(gvTasks, oTools, "TASK_ID");
                        gridViewRefreshHelper.SaveViewInfo();
                    }
                }
                bIsSavedgridstate = true;
            }
            catch
            {
            }
            finally
            {
                // The finally resets both flags, so bIsSavedgridstate and bIsFormLoad are false
                // once this method returns, whatever happened above.
                bIsSavedgridstate = false;
                bIsFormLoad = false;
            }
        }

        /// <summary>
        /// In the tree view it rebuilds the combined area column, rebinds the tree, expands the
        /// remembered nodes and focuses iSelectedTask or else the first node. In the grid view it
        /// finds iTaskIDforGroup after a group change or replays the saved helper. The helper is
        /// always discarded at the end.
        /// </summary>
        private void LoadTreeGridState()
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode trNode = null;
            try
            {
                if (iActiveView == 0) //Normal View
                {
                    if (oDsTasks != null && oDsTasks.Tables.Count > 0 && oDsTasks.Tables["TASKS"].Rows.Count > 0)
                    {
                        // The expression column is removed and added again because adding a column
                        // whose name already exists throws. Example: AREA_DESCRIPTION "Plant" and
                        // AREA_CODE "P1" show as "Plant(P1)".
                        if (oDsTasks.Tables["TASKS"].Columns.Contains("AREA_DESCRIPTION(AREA_CODE)"))
                            oDsTasks.Tables["TASKS"].Columns.Remove("AREA_DESCRIPTION(AREA_CODE)");
                        System.Data.DataColumn odc = new DataColumn("AREA_DESCRIPTION(AREA_CODE)");
                        odc.Expression = string.Format("{0}+'('+{1}+')'", "AREA_DESCRIPTION", "AREA_CODE");
                        oDsTasks.Tables["TASKS"].Columns.Add(odc);
                        this.xtlTasks.DataSource = this.oDsTasks.Tables["TASKS"].DefaultView;
                    }

                    if (lstExpTaskId != null)
                    {
                        // IDs that no longer match a node are skipped without error.
                        for (int Index = 0; Index < lstExpTaskId.Count; Index++)
                        {
                            trNode = xtlTasks.FindNodeByFieldValue("TASK_ID", lstExpTaskId[Index]);
                            if (trNode != null)
                                trNode.Expanded = true;
                        }
                    }

                    // When iSelectedTask is set but its node is gone, the selection and focus are
                    // left as they are.
                    if (iSelectedTask > 0)
                    {
                        trNode = xtlTasks.FindNodeByFieldValue("TASK_ID", iSelectedTask);
                        if (trNode != null)
                        {
                            xtlTasks.Selection.Clear();
                            this.xtlTasks.FocusedNode = trNode;
                            trNode.Selected = true;
                        }
                    }
                    else
                    {
                        // An empty tree returns here; the finally still runs and discards the
                        // helper.
                        if (this.xtlTasks.Nodes.FirstNode == null)
                            return;
                        trNode = this.xtlTasks.Nodes.FirstNode;
                        xtlTasks.Selection.Clear();
                        xtlTasks.FocusedNode = trNode;
                        trNode.Selected = true;
                        return;
                    }
                }
                #region Advanced View enabled
                else if (iActiveView == 1) //Advanced View
                {
                    // After a group or ungroup, the row is found by matching the TASK_ID display
                    // text from row 0. int.MinValue means no row matched, and then the selection
                    // stays cleared. The ID is reset so that it is used only once.
                    if (iAdvancedView == 1 && iTaskIDforGroup > 0)
                    {
                        //After group/ ungroup
                        ColumnView view = this.gvTasks as ColumnView;
                        view.ClearSelection();
                        GridColumn column = view.Columns["TASK_ID"];

                        if (column != null)
                        {
                            string findStr = iTaskIDforGroup.ToString();
                            int find = view.LocateByDisplayText(0, column, findStr);
                           
                            if (find != int.MinValue)
                            {
                                view.FocusedRowHandle = find;
                                view.FocusedColumn = column;
                                view.SelectRow(find);
                            }
                        }
                        iTaskIDforGroup = 0;
                    }
                    else
                    {
                        // When no helper was saved, the grid keeps whatever state the reload left.
                        if (null != gridViewRefreshHelper)
                        {
                            gridViewRefreshHelper.LoadViewInfo();
                        }
                    }
                }
                #endregion Advanced View enabled
            }
            catch
            {
            }
            finally
            {
                // Discarding the helper here makes the next SaveTreeGridState capture a fresh
                // state.
                gridViewRefreshHelper = null;
                trNode = null;
            }
        }
        
        /// <summary>
        /// Commits the active editor and checks task names. In the advanced view it first saves the
        /// edited rows and stops if none were saved. It then rolls up parent rows unless
        /// bSkipParentTaskDetails is set, a flag used only once and cleared here. When bReloadWbs
        /// is true it reloads the WBS.
        /// </summary>
        private void UpdateWBSParentTasks(bool bReloadWbs)
        {
            string strTaskname = string.Empty;
            string ls_Msg = string.Empty;
            string ls_Err_msg=string.Empty;
            string[] ArrNewTasks =new string[1];
            DataSet dsTasks = new DataSet();

            try
            {
                // Returning here still runs the finally block, including its reload when
                // bReloadWbs is true.
                if (iWBS_ID == 0) return; //No WBS selected

                Cursor.Current = Cursors.WaitCursor;
                this.oTools.Msg("Updating schedules of main tasks, please wait...");
                
                // PostEditor writes any value still in the cell editor into the data, so the
                // checks below see it.
                xtlTasks.PostEditor();
                if (this.xtlTasks.Nodes.Count > 0)
                {
                    // The first selected task name is rejected when oTools.CompileSQL returns an
                    // empty string for it. The whole table at index 1 is then checked for empty
                    // names.
                    if (xtlTasks.Selection.Count > 0 &&
                        oTools.CompileSQL(xtlTasks.Selection[0]["TASK_NAME"].ToString()).Length <= 0)
                    {
                        throw new Exception("Please specify a valid task name.");
                    }
                    if (CheckEmptyValuesinTable(oDsTasks.Tables[1], "TASK_NAME", ref strTaskname))
                        throw new Exception("Please specify a valid task name.");
                }
                if (iActiveView == 1 && iAdvancedView == 1) //Advanced View
                {
                    // When the save writes no rows, the method stops here and skips the roll-up.
                    int iRows = this.SaveTaskDetails();
                    if (iRows == 0) return;
                }
                
                if (!bSkipParentTaskDetails)
                {
                    UpdateParentTaskDetails();
                }
                else
                { bSkipParentTaskDetails = false; }

                this.oTools.Msg("Updating to server, please wait...");
                if (bReloadWbs)
                {
                    this.DisplayWBSDetails();
                }

                return;
            }
            catch (Exception ex)
            {
                // The error text is kept for display only when bReloadWbs is true; otherwise the
                // error is dropped without a message.
                if (bReloadWbs)
                {
                    ls_Msg = ex.Message;
                }
            }
            finally 
            {
                try
                {
                    if (bReloadWbs)
                    {
                        this.oTools.Msg("Re-loading WBS, please wait...");
                        // The reload is skipped when the advanced view is active in editing mode
                        // with isaveEnable at 1. isaveEnable is reset to 0 after every reload
                        // pass.
                        if( !( iActiveView == 1 && iAdvancedView == 1 && isaveEnable == 1) )
                        DisplayWBSDetails();
                        isaveEnable = 0;
                    }
                    if (iActiveView == 1 && iAdvancedView == 1) //Advanced View
                    {
                        // With more than one row, focus moves off the current row: from row 0 to
                        // the next row, and from any other row to the first.
                        if (gvTasks.RowCount > 1)
                        {
                            int iFocusedRow = gvTasks.FocusedRowHandle;
                            if (iFocusedRow == 0)
                            {
                                gvTasks.MoveNext();
                            }
                            else
                            {
                                gvTasks.MoveFirst();
                            }
                        }
                    }

                    // The error message is shown only after the reload, so it appears over the
                    // refreshed data.
                    if (ls_Msg.Length > 0)
                        MessageBox.Show(ls_Msg, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    // A failure during the reload or refocus shows message M_3490 followed by the
                    // exception text.
                    System.Windows.Forms.MessageBox.Show(
                    this.oTools.GetMessage((string)WMsg.MsgManager.GetMessage("M_3490"), 2100148, true) +
                    "\n\n" + ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);            
                }

                // Clears the status-bar message on every path through this method.
                this.oTools.Msg();
            }
        }
        #endregion
    }
}
