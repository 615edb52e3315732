/*
 * Handles the work breakdown form's toolbar, menu and view events: opening the pivot view, showing
 * the focused task's detail tabs under the task list, saving, replacing and applying grid or tree
 * layouts as views, toggling the info panel, and starting bulk internal-status updates.
 * iActiveView decides which task control is read: 0 is the tree list xtlTasks and 1 is the grid
 * gvTasks. The check box chkTaskInfo carries the detail panel's state in three places: Checked
 * opens or collapses splitContainer2.Panel2, Text holds the task name with or without a "See more
 * about : " prefix, and Tag holds the last shown TASK_ID. ShowTaskTabsinWbs is the common path
 * that loads a task row into the detail tabs. Most actions first require iWBS_ID above zero, and
 * handlers log failures through oTools.ErrorLog, swallowing any error the logger itself raises.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Security;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Utilities;  
using Shared; 
using Search;
using Nucleus_GateWay;
using WSecurity;
using DevExpress.XtraGrid.Columns;
using EPCBL;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.Utils;  
using DevExpress.XtraGrid.Blending; 
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Registrator; 

using DevExpress.XtraEditors;  
using DevExpress.XtraEditors.Repository; 
using DevExpress.XtraEditors.ViewInfo; 
using DevExpress.XtraEditors.Popup; 
using DevExpress.XtraEditors.Registrator; 
using DevExpress.XtraEditors.Controls; 

using DevExpress.XtraTreeList.Nodes; 
using DevExpress.XtraTreeList.Frames;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.StyleFormatConditions;
using DevExpress.XtraBars;


namespace WorkBreakdown 
{
    public partial class frmWBSMain : System.Windows.Forms.Form, Shared.IWBS
    {
        /// <summary>
        /// Opens the pivot view window for the current WBS and reuses the oView form kept on this
        /// form. A non-positive iWBS_ID gets a warning and nothing is built.
        /// </summary>
        private void bbiPivotView_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string strMessage = string.Empty;

            try
            {
                if (iWBS_ID <= 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                try
                {
                  
                    strMessage = "";
                    // A closed form is disposed and cannot be shown again, so a new instance is
                    // built when oView was never made or has been disposed; otherwise the existing
                    // window is reused and brought forward.
                    if (oView == null)
                    {
                        oView = new frmWBSPivotView(ref oTools, iWBS_ID, bEdit_Wbs_Permission, strMessage);
                    }
                    else
                    {
                        if (oView.IsDisposed)
                            oView = new frmWBSPivotView(ref oTools, iWBS_ID, bEdit_Wbs_Permission, strMessage);
                    }

                    bool bStatus = true;

                    // The status message and wait cursor cover the load; oTools.Msg() with no
                    // argument then clears the message.
                    oTools.Msg(WMsg.MsgManager.GetMessage("M_9094"));
                    Cursor.Current = Cursors.WaitCursor;

                    // bStatus is passed by reference, but its value is not checked afterwards, so
                    // the window is shown either way.
                    UIOperations.Load(oView.Text, oView, ref bStatus);
                    oView.WindowState = FormWindowState.Normal;

                    // Setting this form's MDI parent keeps the pivot window inside the same main
                    // window, and TopMost with BringToFront puts it above the other children.
                    oView.MdiParent = this.MdiParent;
                    oView.TopMost = true;

                    oView.Show();
                    oView.BringToFront();

                    oTools.Msg();

                    Cursor.Current = Cursors.Default;
                }
                catch (Exception e1)
                {
                    // Errors raised while building or showing the window are only shown here and
                    // are not logged; the outer handler is the one that logs.
                    MessageBox.Show(e1.Message, WMsg.MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    // The logging call has its own try so that a failing logger cannot throw out
                    // of the event handler; the same pattern recurs through this file.
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                strMessage = null;
            }
        }

  
        private void xtlTasks_MouseClick(object sender, MouseEventArgs e)
        {
        }

        
        /// <summary>
        /// Reads TASK_ID, IS_SUMMARY and TASK_LEVEL from the given task row and passes them to
        /// ShowTaskDetails_PropertiesforTabShowing, which fills the detail tabs in either read-only
        /// or edit mode. In grid mode it also stores the focused row handle in iRowSelect. A null
        /// row returns at once, and any exception is logged without a message to the user.
        /// </summary>
        private void ShowTaskTabsinWbs(DataRow oRow)
        {
            int iTaskId = 0, iIs_Summary = 0, iAtom_Count = 0;
            int iTaskLevel = 0;
            string strFilterString = string.Empty;
            bool bReadOnly_WBS = false;
            int iLock_Detect = 0;
            int iLockIndex = -1;
            bool bLockCall = false;
            bool bOperationMode = false;
            int iPreviousId = 0;

            try
            {
                if (iActiveView == 1)
                {
                    if (oRow == null) return;

                    if (iPreviousId == 0)
                    {
                        // iPreviousId takes the row's TASK_ID and is the task id handed to the
                        // detail tabs below. TASK_ID must convert to an int; otherwise Convert
                        // throws and the method only logs the error.
                        iPreviousId = Convert.ToInt32(oRow["TASK_ID"].ToString());
                    }
                    else
                    {
                        if(iPreviousId == Convert.ToInt32(oRow["TASK_ID"].ToString()))
                             return;
                        iPreviousId = Convert.ToInt32(oRow["TASK_ID"].ToString());
                    }

                    // Only a value of 1 marks a summary task, and any other number leaves
                    // iIs_Summary at 0. A DBNull turns into an empty string, and converting that
                    // throws.
                    if (Convert.ToInt32(oRow["IS_SUMMARY"].ToString()) == 1)
                        iIs_Summary = 1;
                    
                    // An empty TASK_LEVEL, such as a DBNull, leaves the level at 0 so the
                    // conversion is skipped instead of failing.
                    if (oRow["TASK_LEVEL"].ToString() != string.Empty)
                        iTaskLevel = Convert.ToInt32(oRow["TASK_LEVEL"].ToString());

                    // Only the grid branch records the focused row handle; the tree branch below
                    // leaves iRowSelect unchanged.
                    iRowSelect = gvTasks.FocusedRowHandle;
                }
                else
                {
                    // Any iActiveView other than 1 is treated as the tree view and repeats the
                    // same reads on the row.
                    if (oRow == null) return;

                    if (iPreviousId == 0)
                    {
                        iPreviousId = Convert.ToInt32(oRow["TASK_ID"].ToString());
                    }
                    else
                    {
                        if (iPreviousId == Convert.ToInt32(oRow["TASK_ID"].ToString()))
                            return;
                        iPreviousId = Convert.ToInt32(oRow["TASK_ID"].ToString());
                    }
                    if (Convert.ToInt32(oRow["IS_SUMMARY"].ToString()) == 1)
                        iIs_Summary = 1;
                    if (oRow["TASK_LEVEL"].ToString() != string.Empty)
                        iTaskLevel = Convert.ToInt32(oRow["TASK_LEVEL"].ToString());
                }

                // The detail tabs open read-only when the form is in Insert or Locked mode or when
                // txtIssueStatus.Tag converts to 2, and editable otherwise. A null Tag converts to
                // 0, but a non-numeric Tag throws and ends in the catch.
                if (eOperationMode == OperationMode.Insert || eOperationMode == OperationMode.Locked || Convert.ToInt32(txtIssueStatus.Tag) == 2)
                        bOperationMode = true;
                    else
                        bOperationMode = false;

                ShowTaskDetails_PropertiesforTabShowing(0, iPreviousId, iIs_Summary, iOrderId, iTaskLevel, 0, bOperationMode ? frmTaskDetails.OperationMode.ReadOnly : frmTaskDetails.OperationMode.Edit);
            }
            catch (Exception exception)
            {
                try
                {
                    oTools.ErrorLog(exception.ToString(), exception.Message, "", Name, "ShowTaskTabsinWbs");
                }
                catch { }
            }
            finally
            {
            }
        }
        /// <summary>
        /// Opens or collapses the task detail panel as the check box toggles. When checked, it
        /// finds the selected task row in the grid or tree, sizes the splitter, shows the tabs and
        /// removes the caption prefix. When unchecked, it collapses the panel, adds the prefix, and
        /// saves the splitter distance and selected tab so the next check can restore them.
        /// </summary>
        private void chkTaskInfo_CheckedChanged(object sender, EventArgs e)
        {
            DataRow oDr1;
            int[] iSelectedrows;
            TreeListNode xNode;
            try
            {
                oDr1 = null;
                Cursor.Current = Cursors.WaitCursor;

                // The grid selection and the tree's first selected node are both read here because
                // the uncheck branch tests them together.
                iSelectedrows = ((DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView).GetSelectedRows();
                xNode = xtlTasks.Selection[0];

                if (chkTaskInfo.Checked)
                {
                    if (iActiveView == 1)
                    {
                        if (iSelectedrows == null || iSelectedrows.Length == 0)
                        {
                            chkTaskInfo.Visible = false;
                            return;
                        }
                        // In grid mode the first selected row is used. With no selection the check
                        // box is hidden and the panel is left as it was.
                        oDr1 = gvTasks.GetDataRow(gvTasks.GetSelectedRows()[0]);
                    }
                    else
                    {
                        if (xNode == null)
                        {
                            chkTaskInfo.Visible = false;
                            return;
                        }
                        // In tree mode the node's Id serves as a row index into a table copied
                        // from the bound DataView, and ToTable keeps the view's current sort and
                        // filter.
                        oDr1 = ((DataView)xNode.TreeList.DataSource).ToTable().Rows[xNode.Id];
                    }
                    try
                    {
                        // With the info panel open (bbiInfo down) the detail splitter is set to
                        // 25, otherwise to 180; InfoDisplay uses the same pair. A distance out of
                        // the allowed range throws, and that error is swallowed here.
                        if (bbiInfo.Down)
                            splitContainer2.SplitterDistance = 25;
                        else
                            splitContainer2.SplitterDistance = 180;
                        splitContainer2.Panel2Collapsed = false;
                    }
                    catch { }
                    ShowTaskTabsinWbs(oDr1);
                    // While the panel was collapsed the caption carried the prefix added in the
                    // else branch; the first 16 characters are removed once the details are open.
                    if (chkTaskInfo.Text.Length > 0 && chkTaskInfo.Text.Contains("See more about : "))
                        chkTaskInfo.Text = chkTaskInfo.Text.Remove(0, 16);
                }
                else
                {
                    // Unchecking always collapses the panel first; the check box is hidden only
                    // when neither grid rows nor a tree node are selected.
                    splitContainer2.Panel2Collapsed = true;
                    if ((iSelectedrows == null || iSelectedrows.Length == 0) && xNode == null)
                    {
                        chkTaskInfo.Visible = false;
                        return;
                    }
                    if (chkTaskInfo.Text.Length > 0)
                    {
                        // The prefix shows the caption as a prompt to reopen the details;
                        // xtlTasks_AfterFocusNode builds the same form of caption while the panel
                        // is collapsed.
                        chkTaskInfo.Text = "See more about : " + chkTaskInfo.Text;
                    }
                }


                if (chkTaskInfo.Checked)
                {

                    try
                    {
                        // A saved distance is restored only when both a distance and a tab index
                        // were stored, with -1 meaning none. Because this runs after the 25 or 180
                        // set above, a stored value overrides it.
                        if (this.iSelectedtabsplitterdistance != -1 && this.iSelectedtabno != -1)
                        {
                            this.splitContainer2.SplitterDistance = this.iSelectedtabsplitterdistance;
                        }
                    }
                    catch (Exception exp)
                    {
                        oTools.ErrorLog(exp.ToString(), exp.Message, "", Name, "chkTaskInfo_CheckedChanged");
                    }
                }
                else
                {

                    // These values are stored when unchecking so the next check can restore the
                    // same split; the tab index is only tested against -1 in this method.
                    this.iSelectedtabsplitterdistance = this.splitContainer2.SplitterDistance;
                    this.iSelectedtabno = this.oTaskDetailsInfo.xtcTaskProperties.SelectedTabPageIndex;
                }


            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", Name, "chkTaskInfo_CheckedChanged");
                }
                catch { }
            }
            finally
            {
                // The cursor is reset in finally so the wait cursor also ends on early returns and
                // errors.
                Cursor.Current = Cursors.Default;
            }
        }
        #region ViewEvents
        /// <summary>
        /// Dispatches on the clicked item's Tag: "2" saves views and "3" hides or unhides them, and
        /// each sets bStatus by reference. A true status reloads the default view. A false status,
        /// which includes any other Tag since bStatus starts false, refreshes the view list and the
        /// gallery instead. Exceptions show a generic error message and are logged.
        /// </summary>
        private void oItemModifyView_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                bool bStatus = false;
                Cursor.Current = Cursors.WaitCursor;

                if (e.Item.Tag != null && e.Item.Tag.ToString() == "2") //Save View
                {
                    SaveViews(ref bStatus);
                }

                if (e.Item.Tag != null && e.Item.Tag.ToString() == "3") //Show/Hide View
                {
                    HideUnhideView(ref bStatus);
                }

                if (bStatus)
                {
                    Get_DefaultView();
                }
                else
                {
                    FetchViewsAndFillGallery();
                }
            }
            catch (Exception excep)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1664"), oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "oItemModifyView_Click");
                }
                catch { }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        //To create New View for Existing Views
        private void bbiNewView_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Layout capture, the dialog and the reload all happen inside CreateNewViews,
                // which catches and logs its own errors.
                CreateNewViews();
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "bbiNewView_ItemClick");
                }
                catch { }
            }
            finally
            {
            }
        }

        //To Replace and create for Existing Views
        private void bbiReplaceView_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // The default view is reloaded after the replace dialog closes.
                ReplaceViews();
                Get_DefaultView();
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "bbiReplaceView_ItemClick");
                }
                catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Writes the active control's layout (tree list when iActiveView is 0, grid when 1) to
        /// Cache\CurrentView.xml under the user's local app data path and passes that path to
        /// frmCreateView. A layout with no visible columns is refused with a message. After the
        /// modal dialog closes, the view details and gallery are reloaded only when the dialog
        /// reports a successful save. For any other iActiveView no layout is written, but the
        /// dialog still opens with the path.
        /// </summary>
        private void CreateNewViews()
        {
            string sAppDataPath = string.Empty;
            frmCreateView oCreateView = null;

            try
            {
                //Get the File Layout
                sAppDataPath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentView.xml";
                if (iActiveView == 0)//TreeListView
                {
                    if(xtlTasks.VisibleColumns.Count==0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9493"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // The file is overwritten on each call. It carries the layout to the dialog,
                    // so it must be written before the dialog is constructed.
                    xtlTasks.SaveLayoutToXml(sAppDataPath);
                }
                else if (iActiveView == 1)//Grid
                {
                    if(gvTasks.VisibleColumns.Count==0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9493"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    gvTasks.SaveLayoutToXml(sAppDataPath);
                }

                oCreateView = new frmCreateView(ref oTools, iActiveView, sAppDataPath, 6, iAdvancedView);
                // ViewCategory is set before ShowDialog so the dialog has it when it opens.
                oCreateView.ViewCategory = iViewType;
                oCreateView.ShowDialog();
                if (oCreateView.bViewSavetSucceeded)
                {
                    // LoadViewDetails runs first, and the gallery is then filled from
                    // oDsCurrentViewDetails.
                    LoadViewDetails();
                    FillGalleryItems(oDsCurrentViewDetails);
                }
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "CreateNewViews");
                }
                catch { }
            }
            finally
            {
                oCreateView = null;
            }
        }
        /// <summary>
        /// Captures the layout the same way CreateNewViews does, then opens frmSaveView in
        /// replace-only mode for the currently applied view (iApplythisViewID), with the current
        /// WBS as the object id. The default view is reloaded after the dialog closes, whatever the
        /// user chose. oSaveView is a form field, so the dialog instance stays referenced after
        /// this method returns.
        /// </summary>
        private void ReplaceViews()
        {
            string sAppDataPath = string.Empty;
            try
            {
                //Get the File Layout
                sAppDataPath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentView.xml";
                if (iActiveView == 0)//TreeListView
                {
                    if (xtlTasks.VisibleColumns.Count == 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9493"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    xtlTasks.SaveLayoutToXml(sAppDataPath);
                }
                else if (iActiveView == 1)//Grid
                {
                    if (gvTasks.VisibleColumns.Count == 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9493"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    gvTasks.SaveLayoutToXml(sAppDataPath);
                }
                oSaveView = new frmSaveView(ref oTools, iActiveView, sAppDataPath, 6, iAdvancedView);
                // These properties are set before ShowDialog so the dialog opens in replace mode
                // for the right view, view type and WBS.
                oSaveView.bWindowCallOnlyforReplace = true;
                oSaveView.iViewType = iViewType;
                oSaveView.iSelectedFileID = iApplythisViewID;
                oSaveView.ObjectId = iWBS_ID;
                oSaveView.ShowDialog();
                Get_DefaultView();
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "ReplaceViews");
                }
                catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Fetches the WBS list through CommomSearch and takes every row flagged ICHK = 1. When
        /// iApplythisViewID is not 0, it builds one UpdateView batch with two rows per checked WBS:
        /// an INPUT_MAIN row carrying iCurrentViewID with USAGE 0, and an
        /// INPUT_VIEW_USER_DEFAULTS_ADD row linking the login name to that WBS id. Failures thrown
        /// inside end in the catch, which only logs them.
        /// </summary>
        private void ApplythisViewAllWBS()
        {
            DataSet ds = new DataSet();
            CommomSearch oSearch;
            DataRow[] oDRs = null;
            int wbsid = -1;
            int iRetCode = -1;
            string[] sTag = null;
            string[] sNewFileRelName = null;
            string strMsg = string.Empty;
            try
            {
                oSearch = new CommomSearch(ref oTools);
                string sTblNames = string.Empty;
                // Get_WBS signals success with 1; any other code shows the message it filled in
                // and stops.
                iRetCode = oSearch.Get_WBS(ref ds, true, ref sTblNames, ref strMsg);
                if (iRetCode != 1)
                {
                    MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // With no rows flagged ICHK = 1, nothing is sent.
                    oDRs = ds.Tables[0].Select("ICHK = 1");
                    if (oDRs != null && oDRs.Length > 0)
                    {
                        sTag = new string[oDRs.Length];
                        sNewFileRelName = new string[oDRs.Length];
                        if (iApplythisViewID != 0)
                        {
                            int iLockID = -1;
                            string strMessage = string.Empty;
                            string strHelpMsg = string.Empty;
                            DataSet oDS = new DataSet();
                            DataRow oDR = null;
                            DataSet oDSInput = new DataSet();
                            cUtilities oNGData_Utilities = new cUtilities(ref oTools);
                            NucleusEnumerators.ReturnCode_Nucleus lReturnCode = NucleusEnumerators.ReturnCode_Nucleus.Failure;
                            // GetSchemaUpdateView supplies the empty input DataSet whose
                            // INPUT_MAIN and INPUT_VIEW_USER_DEFAULTS_ADD tables receive the rows;
                            // a non-success result is raised as an exception.
                            if (oNGData_Utilities.GetSchemaUpdateView(ref oDSInput, ref strMessage) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                            {
                                throw new Exception(strMessage);
                            }
                            for (int i = 0; i < oDRs.Length; i++)
                            {
                                // A WBS_ID that does not parse leaves wbsid at 0, because TryParse
                                // sets it to 0, and that row is still added.
                                int.TryParse(oDRs[i]["WBS_ID"].ToString(), out wbsid);
                                oDR = oDSInput.Tables["INPUT_MAIN"].NewRow();
                                // Both rows of a pair share PROCESS_ID i + 1, which links them.
                                // For example, three checked WBS give PROCESS_IDs 1, 2 and 3 in
                                // each table.
                                oDR["PROCESS_ID"] = i + 1;
                                oDR["VIEW_ID"] = iCurrentViewID;
                                oDR["USAGE"] = 0;
                                oDSInput.Tables["INPUT_MAIN"].Rows.Add(oDR);

                                oDR = oDSInput.Tables["INPUT_VIEW_USER_DEFAULTS_ADD"].NewRow();
                                oDR["PROCESS_ID"] = i + 1;
                                oDR["LOGIN_NAME"] = oTools.LoginName;
                                oDR["OBJECT_ID"] = wbsid;
                                oDSInput.Tables["INPUT_VIEW_USER_DEFAULTS_ADD"].Rows.Add(oDR);
                            }
                            // AcceptChanges puts the added rows in the Unchanged state before the
                            // DataSet is passed to UpdateView.
                            oDSInput.AcceptChanges();
                            // UpdateView takes the DataSet by reference and returns a code.
                            // Failure is raised with its message, and a missing or empty first
                            // result table is also raised as an error.
                            lReturnCode = oNGData_Utilities.UpdateView(ref oDSInput, ref strMessage);
                            if (lReturnCode == NucleusEnumerators.ReturnCode_Nucleus.Failure)
                            {
                                throw new Exception(strMessage);
                            }
                            else if (oDSInput == null || oDSInput.Tables.Count < 1 || oDSInput.Tables[0].Rows.Count < 1)
                            {
                                throw new Exception("Failed to update view details");
                            }
                            else if (lReturnCode == NucleusEnumerators.ReturnCode_Nucleus.Failure && oDSInput != null && oDSInput.Tables.Count > 1 && oDSInput.Tables[1].Rows.Count > 1)
                            {
                                oDS = new DataSet();
                                oDS.Merge(oDSInput.Tables[1]);
                                strHelpMsg = "Updating view details failed.";
                                iRetCode = oNGData_Utilities.CreateErrorTable(ref oDS, ref strMsg);
                                if (iRetCode == -1 && strMsg.Length > 0)
                                {
                                    MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                                    oNGData_Utilities.ShowHelpWindow(oDS, strHelpMsg, 0, ref iLockID);
                                return;
                            }
                            else if (lReturnCode == NucleusEnumerators.ReturnCode_Nucleus.PartialSuccess && oDSInput != null && oDSInput.Tables.Count > 0)
                            {
                                // On PartialSuccess the second returned table is merged into a new
                                // DataSet, turned into an error table, and shown in a help window;
                                // the method then returns. If CreateErrorTable returns -1 with a
                                // message, that message is shown instead.
                                oDS = new DataSet();
                                oDS.Merge(oDSInput.Tables[1]);
                                strHelpMsg = "Updating view details failed.";
                                iRetCode = oNGData_Utilities.CreateErrorTable(ref oDS, ref strMsg);
                                if (iRetCode == -1 && strMsg.Length > 0)
                                {
                                    MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                                {
                                    oNGData_Utilities.ShowHelpWindow(oDS, strHelpMsg, 0, ref iLockID);
                                }
                                return;
                            }
                            else if (lReturnCode == NucleusEnumerators.ReturnCode_Nucleus.Failure && strMessage.Length > 0)
                            {
                                MessageBox.Show(strMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                            if (lReturnCode == NucleusEnumerators.ReturnCode_Nucleus.Success)
                            {
                                // Success sets the code to 1, so the error message below is not
                                // shown.
                                iRetCode = 1;
                            }
                            if (iRetCode != 1 && strMsg.Length > 0)
                            {
                                MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                }
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "ApplythisViewAllWBS");
                }
                catch { }
            }
            finally
            {
                // The finally block drops the local references whether the update succeeded,
                // returned early or failed.
                ds = null;
                oDRs = null;
                sTag = null;
                sNewFileRelName = null;
            }
        }

        #endregion ViewEvents

        #region Information Display
        /// <summary>
        /// Toggles the info panel (splitContainer1.Panel1) and keeps both bbiInfo and bbiQAInfo
        /// Down states matching it: an open panel is collapsed with both buttons up, and a
        /// collapsed one is opened with both down. With no WBS loaded both buttons are reset and a
        /// warning is shown. Unlike InfoDisplay, this does not resize the task detail splitter.
        /// </summary>
        private void bbiQAInfo_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (iWBS_ID <= 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                bbiInfo.Down = false;
                bbiQAInfo.Down = false;
                return;
            }
            else
            {
                if (!splitContainer1.Panel1Collapsed)
                {
                    splitContainer1.Panel1Collapsed = true;
                    bbiInfo.Down = false;
                    bbiQAInfo.Down = false;
                }
                else
                {
                    splitContainer1.Panel1Collapsed = false;
                    bbiInfo.Down = true;
                    bbiQAInfo.Down = true;
                }
            }
        }

        private void bbiInfo_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // InfoDisplay does the toggle; any error it throws is shown and logged here.
                this.InfoDisplay();

            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "bbiInfo_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch { }
            }
            finally
            {
            }
        }
        /// <summary>
        /// Performs the same toggle as bbiQAInfo_ItemClick. Then, if task details are open, it sets
        /// splitContainer2 to 25 when the info panel is now shown and to 180 when hidden, matching
        /// chkTaskInfo_CheckedChanged.
        /// </summary>
        private void InfoDisplay()
        {
            if (iWBS_ID <= 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                bbiInfo.Down = false;
                bbiQAInfo.Down = false;
                return;
            }
            else
            {
                if (!splitContainer1.Panel1Collapsed)
                {
                    splitContainer1.Panel1Collapsed = true;
                    bbiInfo.Down = false;
                    bbiQAInfo.Down = false;
                }
                else
                {
                    splitContainer1.Panel1Collapsed = false;
                    bbiInfo.Down = true;
                    bbiQAInfo.Down = true;
                }

                if (chkTaskInfo.Checked)
                {
                    if (bbiInfo.Down)
                        splitContainer2.SplitterDistance = 25;
                    else
                        splitContainer2.SplitterDistance = 180;
                }
            }
        }

        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {

        }

        private void bbiRefreshNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The refresh logic is in ValidateAndRefreshWBS, which receives the clicked item
                // as sender.
                ValidateAndRefreshWBS(sender);
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
               
                oTools.ErrorLog(excep.ToString(), excep.Message, "bbiRefreshNew_ItemClick", this.Text, "WorkBreakDown");
            }
        }
        #endregion Information Display

        private void tsmCopyCell_Click(object sender, EventArgs e)
        {
            try
            {
                // The copy is done by copyCell, and any error is shown and logged.
                copyCell();
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
            finally
            {
            }
        }

        private void tsmPasteCell_Click(object sender, EventArgs e)
        {
            try
            {
                // The paste is done by pasteCell, and any error is shown and logged.
                pasteCell();
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
            finally
            {
            }
        }

        private void llEditDetails_Click(object sender, EventArgs e)
        {
            try
            {
                // Both this click handler and the link-clicked handler below call
                // ValidateEditDetails, so the two edit-details controls behave the same.
                ValidateEditDetails();
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        private void llEditDetailsWBS_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                ValidateEditDetails();
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Keeps the detail caption in step with the focused tree node. chkTaskInfo.Tag holds the
        /// TASK_ID last shown, so focusing the same task again returns early. The caption gets the
        /// task name, prefixed with "See more about : " while the detail panel is collapsed, and
        /// the tabs are reloaded only while the panel is open.
        /// </summary>
        private void xtlTasks_AfterFocusNode(object sender, NodeEventArgs e)
        {
            try
            {
                if (this.chkTaskInfo.Tag != null && this.chkTaskInfo.Tag.ToString().Length > 0 && this.chkTaskInfo.Tag.ToString() == e.Node.GetValue("TASK_ID").ToString())
                    return;

                if (e.Node != null)
                {
                    chkTaskInfo.Visible = true;
                    if (!splitContainer2.Panel2Collapsed)
                        chkTaskInfo.Text = e.Node.GetValue("TASK_NAME").ToString();
                    else
                        chkTaskInfo.Text = "See more about : " + e.Node.GetValue("TASK_NAME").ToString();
                    // The Tag is updated here so the early-return test at the top catches the next
                    // focus of this same task.
                    chkTaskInfo.Tag = e.Node.GetValue("TASK_ID").ToString();
                    DataRow oDr1 = null;
                    // Rows.Find looks the task up by the TASKS table's primary key and throws if
                    // the table has none. A task that is not found gives null, and
                    // ShowTaskTabsinWbs then returns without changes.
                    oDr1 = oDsTasks.Tables["TASKS"].Rows.Find(e.Node.GetValue("TASK_ID").ToString());
                    if (!splitContainer2.Panel2Collapsed)
                    {
                        ShowTaskTabsinWbs(oDr1);
                    }
                }
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        #region SC Internal Status


        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Requires a loaded WBS and the edit permission bEdit_Wbs_Permission, and shows
        /// sEditWBSPermissionMsg when the permission is missing. It collects the selected tasks
        /// into a stSelTask built over a new DataTable and runs BulkUpdateInternalStatusDetails
        /// only when iSelTask is above zero; otherwise it shows message M_2825. Exceptions are only
        /// logged.
        /// </summary>
        private void bbiInternalRevision_ItemClick(object sender, ItemClickEventArgs e)
        {
            DataTable dtSelectedRows = new DataTable();
            stSelTask oStSelTask = new stSelTask(dtSelectedRows);
            CSecurity oSecurity = null;
            bool bContractorHaveUpdatePermission = false;
            string strMessage = string.Empty;
            try
            {
                if (iWBS_ID <= 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (oSecurity == null)
                    oSecurity = new CSecurity(ref oTools);

                bContractorHaveUpdatePermission = bEdit_Wbs_Permission;
                if (bContractorHaveUpdatePermission == false)
                {
                    MessageBox.Show(sEditWBSPermissionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // GetSelectedRows fills oStSelTask by reference, and its iSelTask value decides
                // whether the bulk update runs.
                GetSelectedRows(ref oStSelTask);

                if (oStSelTask.iSelTask > 0)
                {
                    BulkUpdateInternalStatusDetails();
                }
                else
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2825"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "WBS");
                }
                catch { }
            }
            finally
            {
                dtSelectedRows = null;
                oSecurity = null;
            }
        }

        #endregion
    }
}
