/*
 * Handles grid actions in the task workspace: a bulk internal status update, reloading the task
 * grid from a dataset, and opening documents, bulk attachments and bulk SQRS for the selected
 * tasks. Most handlers first expand the grid selection through
 * DocumentTools.GetGridsSelectedObjectsAndGroupedObjects. They stop with M_3858 when that
 * expansion yields several objects and the first selected handle is a group row. Menu and nav-bar
 * clicks are thin wrappers that forward to shared worker methods, so both entry points behave
 * alike. The methods share oTools, the grid grdTasks, the oDtHelps list of refused tasks, and
 * oDSTaskWorkspace, the copy of the data bound to the grid.
 */
using System;
using System.Windows.Forms;
using Utilities;
using Shared;
using System.IO;
using WorkBreakdown;
using Workflow;
using Microsoft.Win32;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Threading.Tasks;
using WMsg;
using WSecurity;
using DevExpress.XtraNavBar;
using DevExpress.XtraRichEdit;
using System.Data.SqlClient;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraBars;
using Transmittal;
using CheckList;
using DocGen;




namespace WorkBreakdown
{
    public partial class frmTaskWorkspace : Form, Shared.ITaskworkspace
    {
        /// <summary>
        /// Turns the focused grid selection into task rows and requires those rows to agree on
        /// ORDER_ID. It splits them into tasks the user may update and tasks that are refused, then
        /// passes the allowed ids to the bulk receipt dialog. Refused tasks are gathered in
        /// oDtHelps. They appear as a warning before the update runs or, when no task is allowed,
        /// in an optional help grid. Errors show M_1169 and are logged.
        /// </summary>
        private void BulkUpdateInternalStatusDetails()//this function sort out all the task selected 
        {
            string sObjId = string.Empty;
            string sGuidedUnG = string.Empty;
            string[] sSQL = new String[1];
            DataRow[] oRows = null;
            string sPersonList = string.Empty;
            string sSQRecs = string.Empty;
            int iSuccess = -1;
            int iGenokey = 0;
            bool bCanUpd = false;
            bool bSQFRqd = false;
            CSecurity oCSecurity = new CSecurity(ref oTools);
            // Resets the shared refused-task table, so an early return never leaves the list from
            // an earlier run in place.
            oDtHelps = null;
            Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
            DataSet oDsObject = new DataSet();
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);


            try
            {
                // Fills oDsObject with one row per selected object, keyed by OBJECT_ID, including
                // objects under selected group rows.
                oDocTools.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)(object)grdTasks.FocusedView, @"OBJECT_ID", ref oDsObject, "");
                // Stops without a message when nothing is selected or no table comes back.
                if (!(oDsObject != null && oDsObject.Tables.Count != 0) || oDsObject.Tables[0].Rows.Count == 0) //select atleast one row
                    return;

                // A selection of several rows must share one ORDER_ID, and rows with an empty
                // ORDER_ID are skipped. icount holds the first non-zero ORDER_ID seen. With
                // ORDER_IDs 5, 5, 7 the third row differs from 5, so M_3938 is shown and nothing
                // is updated. An ORDER_ID that converts to 0 leaves icount at 0, so the next row
                // is treated as the first again.
                if (oDsObject.Tables[0].Rows.Count > 1)
                {
                    int icount = 0;
                    foreach (DataRow drow in oDsObject.Tables[0].Rows)
                    {
                        if (icount == 0)
                        {
                            if (drow[@"ORDER_ID"].ToString() != string.Empty)
                            {
                                icount = oTools.ConvertToInt(drow[@"ORDER_ID"].ToString());
                            }
                        }
                        else
                        {
                            if (drow[@"ORDER_ID"].ToString() != string.Empty)
                            {
                                if (oTools.ConvertToInt(drow[@"ORDER_ID"].ToString()) != icount)
                                {
                                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3938"), 708000, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                        }
                    }
                }

                // Runs only after the order check passes and before any security check.
                CheckAndUpdateReadStatus();
                // Columns of the refused-task list, which frmTaskDeleteOption or frmHelpGrid later
                // shows with TASK_ID as the key.
                oDtHelps = new DataTable();
                oDtHelps.Columns.Add(@"TASK_ID", typeof(int));
                oDtHelps.Columns.Add(@"Comments");
                oDtHelps.Columns.Add(@"Serial Number");
                oDtHelps.Columns.Add(@"Task Name");
                oDtHelps.Columns.Add(@"Task Code");

                // Both arrays follow the index of the selected rows. A refused row leaves 0 at its
                // index, and the arrays are passed whole, zeros included, to
                // ShowBulkUpdateReceiptDetails.
                int[] iGuidedUnGuided = new int[oDsObject.Tables[0].Rows.Count];
                int[] iObjectID = new int[oDsObject.Tables[0].Rows.Count];
                oRows = new DataRow[oDsObject.Tables[0].Rows.Count];

                if (oDsObject.Tables[0].Rows.Count > 0)
                {
                    int i = 0;
                    int iCount = 0;
                    i = 0;
                    for (; i < oDsObject.Tables[0].Rows.Count; i++)
                    {
                        oRows[i] = oDsObject.Tables[0].Rows[i];
                        sObjId = oRows[i]["OBJECT_ID"].ToString();
                        // A GENO_KEY that does not parse leaves iGenokey at 0.
                        int.TryParse(oRows[i]["GENO_KEY"].ToString(), out iGenokey);
                        //Shared Assignee with UPDATE and Delivery rights
                        bCanUpd = oCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Task, oTools.ConvertToInt(sObjId), oTools.LoginName, CSecurity.SecurityAccess.Update, ref sPersonList);
                        //Current Assignee 
                        if (!bCanUpd)
                        {
                            // Runs only when object security refuses Update; the workflow answer
                            // comes back through bSQFRqd.
                            iSuccess = oWF.CurrUsrInActStage(Convert.ToInt32(sObjId), "TSK", ref bSQFRqd, ref sPersonList);
                        }
                        // Each allowed row stores its id and GUIDED_UNGUIDED flag (0 when the flag
                        // does not parse) and is counted in iCount.
                        if (bCanUpd == true || bSQFRqd == true)
                        {
                            int.TryParse(sObjId, out iObjectID[i]);
                            sGuidedUnG = oRows[i]["GUIDED_UNGUIDED"].ToString();
                            int.TryParse(sGuidedUnG, out iGuidedUnGuided[i]);
                            iCount++;
                        }
                        else
                        {
                            // Each refused row goes into oDtHelps with comment M_17036; the serial
                            // number and task code stay blank.
                            DataRow dtRow = oDtHelps.NewRow();
                            dtRow["TASK_ID"] = Convert.ToInt32(sObjId).ToString();
                            dtRow[@"Serial Number"] = "";
                            dtRow[@"Task Name"] = (oRows[i]["TASK_NAME"].ToString());
                            dtRow[@"Task Code"] = "";
                            dtRow["Comments"] = (WMsg.MsgManager.GetMessage("M_17036"));
                            oDtHelps.Rows.Add(dtRow);
                        }
                    }
                    // When at least one task is allowed, the user is first warned about any
                    // refused tasks, then the bulk update runs for the allowed ones.
                    if (iCount > 0)
                    {
                        if (oDtHelps != null && oDtHelps.Rows.Count > 0)
                        {
                            frmTaskDeleteOption oFrmTaskDeleteOption = new frmTaskDeleteOption(ref oTools, oDtHelps, "", false, "", oDtHelps.Rows.Count);
                            oFrmTaskDeleteOption.sLabelMsg = MsgManager.GetMessage("M_17037");
                            oFrmTaskDeleteOption.iCallForBulkUpdIntStat = 1;
                            oFrmTaskDeleteOption.StartPosition = FormStartPosition.CenterScreen;
                            oFrmTaskDeleteOption.ShowDialog();
                            // An iCanDelete of -1 means the user backed out of the warning dialog,
                            // so no task is updated.
                            if (oFrmTaskDeleteOption.iCanDelete == -1)
                                return;
                        }
                        Document.DocumentTools oDoc = new Document.DocumentTools(ref oTools);
                        // sPersonList is passed by ref, so after a result other than 1 it holds
                        // the text that is shown and logged.
                        iSuccess = oDoc.ShowBulkUpdateReceiptDetails("TKI", iObjectID, iGuidedUnGuided, ref sPersonList);

                        // A result of 1 means success. Any other result is shown in a stop box and
                        // logged, and a failure while logging is swallowed.
                        if (iSuccess != 1)
                        {
                            MessageBox.Show(sPersonList, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            try
                            {
                                oTools.ErrorLog(sPersonList, sPersonList, "", this.Name, @"WorkBreakdown");
                            }
                            catch { }
                        }
                    }
                    else
                    {
                        // No task is allowed. The user is asked, with No as the default, whether
                        // to list the refused tasks. Either answer ends the method without
                        // updating anything.
                        DialogResult oResult = MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4368"), 2100155, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        if (oResult == System.Windows.Forms.DialogResult.Yes)
                        {
                            DataSet ds = new DataSet();
                            DataTable dt = oDtHelps.Copy();
                            ds.Tables.Add(dt);
                            Utilities.frmHelpGrid frmll = new Utilities.frmHelpGrid(WMsg.MsgManager.GetMessage("M_17039"), ds, "TASK_ID");
                            frmll.ShowDialog();
                        }
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1690"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            catch (Exception eUpdateIntReceipt)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1169"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                try
                {
                    oTools.ErrorLog(eUpdateIntReceipt.ToString(), eUpdateIntReceipt.Message, "", this.Name, @"WorkBreakdown");
                }
                catch { }

            }
            finally
            {
                // Only locals are cleared here; the shared oDtHelps keeps the refused list after
                // the method returns.
                oRows = null;
                sObjId = null;
                sGuidedUnG = null;
                oRows = null;
                sPersonList = null;
                sSQRecs = null;
                oDsObject = null;
                oDocTools = null;
            }
        }
        /// <summary>
        /// It gets invoked while NavigationBarItem monbiUpdIntResponse has been clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void monbiUpdIntResponse_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // An exception that escapes the worker is logged only; the user sees no message.
                BulkUpdateInternalStatusDetails();
            }
            catch (Exception eUpdIntResponse)
            {
                try
                {
                    oTools.ErrorLog(eUpdIntResponse.ToString(), eUpdIntResponse.Message, "monbiUpdIntResponse_LinkClicked", this.Name, "Task WorkSpace");
                }
                catch { }
            }
        }



        /// <summary>
        /// Rebinds the task grid to a copy of oDsContent and refreshes the total and delayed
        /// labels. It adds two computed columns, restores the user's selection, and raises a
        /// workspace refresh event with route counts. Only a dataset that has rows replaces the
        /// grid data. Whenever nothing throws, the first panel collapses and bIsASncCallCompleted
        /// is set. An exception is logged and leaves that flag unchanged.
        /// </summary>
        public void FillTaskWorkSpace(DataSet oDsContent)
        {
            try
            {
                if (oDsContent != null && oDsContent.Tables.Count > 0 && oDsContent.Tables[0].Rows.Count > 0)
                {
                    String sOrderBy = string.Empty;
                    // The true and false calls bracket the rebind; the false call is skipped if
                    // anything between them throws.
                    HandleGridFocusedRow(true);
                    iAsyncCallCount++;
                    // The grid binds to a copy, so the computed columns added below never touch
                    // the caller's dataset.
                    oDSTaskWorkspace = oDsContent.Copy();

                    iTotalTask = oDSTaskWorkspace.Tables[0].Rows.Count;
                    // The delayed share is rounded to two decimals. For example, 3 delayed of 8
                    // tasks gives 3 / 8 * 100 = 37.5.
                    DataRow[] oRow = oDSTaskWorkspace.Tables[0].Select("IS_DELAYED = " + 1);
                    iDelayedTask = oRow.Length;
                    if (oDSTaskWorkspace.Tables[0].Rows.Count > 0)
                    { iPerDelTask = (float)Math.Round(((float)((float)iDelayedTask / (float)oDSTaskWorkspace.Tables[0].Rows.Count) * 100), 2); }
                    if (lbTotalTask != null) lbTotalTask.Text = WMsg.MsgManager.GetCaptions("M_8459") + iTotalTask;
                    if (lbDelayedTask != null) lbDelayedTask.Text = WMsg.MsgManager.GetCaptions("M_8460") + iDelayedTask;
                    if (lbDelPerTask != null)
                    {
                        // A percentage that prints as NaN is shown as 0.
                        if (iPerDelTask.ToString() == "NaN") lbDelPerTask.Text = WMsg.MsgManager.GetCaptions("M_8461") + 0;
                        else lbDelPerTask.Text = WMsg.MsgManager.GetCaptions("M_8461") + iPerDelTask;

                    }
                    // Added only when absent, because Columns.Add throws on a duplicate name.
                    // IS_DELAYED_NEW is 1 when the due date is before sCurrentDate and STATUS is
                    // not 4. The due date is PLAN_TEMPLATE_DATE when present, otherwise
                    // FORECAST_FINISH_DATE. With neither date set the value is 0. Example: no plan
                    // date, a forecast earlier than sCurrentDate and STATUS 2 give 1.
                    if (!oDSTaskWorkspace.Tables[0].Columns.Contains("IS_DELAYED_NEW"))
                    {
                        oDSTaskWorkspace.Tables[0].Columns.Add("IS_DELAYED_NEW", typeof(int), @"IIF(PLAN_TEMPLATE_DATE IS NULL ,IIF(FORECAST_FINISH_DATE IS NULL, 0,IIF((FORECAST_FINISH_DATE< '" + sCurrentDate + @"' AND STATUS <>4),1,0)),IIF((PLAN_TEMPLATE_DATE< '" + sCurrentDate + @"' AND STATUS <>4),1,0))");
                    }
                    if (!oDSTaskWorkspace.Tables[0].Columns.Contains("DELAY_REASON"))
                    {
                        // DELAY_REASON rules. With STATUS 0, the text is M_17137 only when the
                        // forecast date is past. Otherwise, with no plan date, a past forecast
                        // gives M_17137. A past plan date gives M_17138. STATUS 4, or no past
                        // date, gives an empty string.
                        oDSTaskWorkspace.Tables[0].Columns.Add("DELAY_REASON", typeof(string), @"IIF((STATUS = 0 ), IIF(FORECAST_FINISH_DATE IS NULL , '',  IIF(FORECAST_FINISH_DATE < '" + sCurrentDate + @"', '" + MsgManager.GetMessage("M_17137") + @"','')),IIF(PLAN_TEMPLATE_DATE IS NULL ,IIF((FORECAST_FINISH_DATE< '" + sCurrentDate + @"' AND STATUS <>4), '" + MsgManager.GetMessage("M_17137") + @"',''),IIF((PLAN_TEMPLATE_DATE< '" + sCurrentDate + @"' AND STATUS <>4), '" + MsgManager.GetMessage("M_17138") + @"','')))");
                    }
                    int iFocusedRowHandle = -1;
                    // When the grid is already bound, the focused and selected handles are saved,
                    // the grid is rebound and the handles are reapplied. Handles are row
                    // positions, so after a reload they point to the same positions, not
                    // necessarily to the same tasks.
                    if (grdTasks.DataSource != null)
                    {


                        DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)(object)grdTasks.FocusedView;
                        iFocusedRowHandle = oView.FocusedRowHandle;
                        int[] selRows = oView.GetSelectedRows();
                        grdTasks.DataSource = oDSTaskWorkspace.Tables[0].DefaultView;
                        oView = (DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView;
                        oView.ClearSelection();
                        foreach (int i in selRows) oView.SelectRow(i);
                        oView.FocusedRowHandle = iFocusedRowHandle;
                    }
                    else
                    {
                        // On the first bind the first row is focused and selected. Handles -1 and
                        // -2 are the first two group rows, which are expanded here.
                        grdTasks.DataSource = oDSTaskWorkspace.Tables[0].DefaultView;
                        if (gridView1 != null)
                        {
                            gridView1.ClearSelection();
                            gridView1.FocusedRowHandle = 0;
                            if (gridView1.RowCount > 0)
                            {
                                gridView1.SetRowExpanded(-1, true); gridView1.SetRowExpanded(-2, true);
                                gridView1.FocusedRowHandle = 0;
                                gridView1.SelectRow(0);
                            }
                            gridView1.SelectRow(gridView1.FocusedRowHandle);
                        }
                    }
                    // Rows with ROUTE_SUB_TYPE 2 are counted apart from every other value, and a
                    // null counts as 0. Both counts go to the workspace refresh event.
                    int INTCount = oDSTaskWorkspace.Tables[0].Select(" ISNULL(ROUTE_SUB_TYPE,0)=2").Length;
                    int RTCount = oDSTaskWorkspace.Tables[0].Select("ISNULL(ROUTE_SUB_TYPE,0)<>2").Length;
                    oTools.RefreshWorkspace_Event(Tools.RefreshWS.TaskWorkspace, INTCount, RTCount, 0, false);
                    HandleGridFocusedRow(false);
                }

                // Runs even for an empty dataset, so the flag below is raised whenever no
                // exception occurred.
                splitContainer1.Panel1Collapsed = true;

                bIsASncCallCompleted = true;
            }
            catch (Exception ex7)
            {
                try
                {
                    oTools.ErrorLog(ex7.ToString(), ex7.Message, "FillTaskWorkSpace ", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// to view spectre document for task 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmViewSpectre_Click(object sender, EventArgs e)
        {

            // Opens the spectre document for one selected task. Check failures and ViewSpectre
            // failures are raised as exceptions and shown as a message box with their text.
            DataSet oDsHeaderData = null;
            int iTaskid = -1;
            int iScrollingwindid = -1;
            string sMsg = string.Empty;
            int iSuccess = 0;
            try
            {

                DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)(object)grdTasks.FocusedView;
                DataSet dsdata = new DataSet();
                Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                oDocTool.GetGridsSelectedObjectsAndGroupedObjects(oView, @"OBJECT_ID", ref dsdata, "");
                if (dsdata != null && dsdata.Tables.Count > 0 && dsdata.Tables[0].Rows.Count > 1 && oView.IsGroupRow(oView.GetSelectedRows()[0]))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // GetSelectedRows fills oDsHeaderData with the chosen task rows. More than one row
                // is refused with M_17124, which reaches the user through the catch below.
                GetSelectedRows(ref oDsHeaderData, ref iScrollingwindid, ref iTaskid);
                if (oDsHeaderData != null && oDsHeaderData.Tables.Count > 0)
                {
                    if (oDsHeaderData.Tables[0].Rows.Count > 1) throw new Exception(MsgManager.GetMessage("M_17124"));

                    Utilities.DocumentTools DocTools = new Utilities.DocumentTools(ref oTools);
                    iSuccess = DocTools.ViewSpectre(Convert.ToInt32(oDsHeaderData.Tables[0].Rows[0]["TASK_ID"].ToString()), ref sMsg);
                    // A result of 0 or less makes sMsg the text of the shown error.
                    if (!(iSuccess > 0)) throw new Exception(sMsg);
                }
            }

            catch (Exception ex)
            {
                // Every failure ends here as an exclamation box, including the M_17124 and
                // ViewSpectre exceptions; nothing is logged.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// to view task bulkattachement file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmnuAttachmentFile_Click(object sender, EventArgs e)
        {
            try
            {
                NavBarLinkEventArgs ex = null;
                // Reuses the nav-bar handler; null event args are passed because that handler
                // never reads e.
                monbiAttachmentFile_LinkClicked(sender, ex);
            }
            catch (Exception eAttachmentFile)
            {
                try
                {
                    oTools.ErrorLog(eAttachmentFile.ToString(), eAttachmentFile.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// to view task bulkSQRS file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmnuSquardCheckFile_Click(object sender, EventArgs e)
        {
            try
            {
                NavBarLinkEventArgs ex = null;
                // Same pattern as the attachment menu item, forwarding to the SQRS handler with
                // null args.
                monbiSquardCheckFile_LinkClicked(sender, ex);
            }
            catch (Exception eAttachmentFile)
            {
                try
                {
                    oTools.ErrorLog(eAttachmentFile.ToString(), eAttachmentFile.Message, " ", this.Name, " WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// to Bulk attachment for tasks 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void monbiAttachmentFile_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // Copies the selected grid rows into a table with the grid's columns and opens the
            // bulk attach dialog for them, with no pin or security filtering.
            string sRetValue = "";
            int[] iClassNames = new int[100];
            int iAttachmenttype = -1;
            string sSQL = string.Empty;
            string[] sSQls = new string[1];
            Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
            DataRow[] dRows = new DataRow[1];
            string siscommon = String.Empty;
            string sObjId = string.Empty;
            int iObjId = -1;
            int sIsCommon = 0;
            int iSuccess = 0;
            int Issqr = 0;
            string sSqr = string.Empty;
            bool bCanUpd = false;
            bool bIsShared = false;
            bool bCanSave = true;
            bool bActMode2 = false;
            DataSet dsSQR = new DataSet();
            CSecurity oCSecurity = new CSecurity(ref oTools);
            try
            {
                // The raw selected handles are read before CheckAndUpdateReadStatus runs. These
                // handles, not the expanded object set, decide which rows are copied.
                int[] Rows = ((DevExpress.XtraGrid.Views.Base.ColumnView)grdTasks.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                DataTable dtAttach = null;
                DataSet dsData = new DataSet();
                CheckAndUpdateReadStatus();
                DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)(object)grdTasks.FocusedView;
                DataSet dsdata = new DataSet();
                Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                oDocTool.GetGridsSelectedObjectsAndGroupedObjects(oView, @"OBJECT_ID", ref dsdata, "");
                if (dsdata != null && dsdata.Tables.Count > 0 && dsdata.Tables[0].Rows.Count > 1 && oView.IsGroupRow(oView.GetSelectedRows()[0]))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // ToTable copies the schema and rows of the bound view. Clearing the rows and
                // importing only the selected ones leaves the grid's columns holding just the
                // selection's data.
                dtAttach = ((DataView)(object)grdTasks.FocusedView.DataSource).ToTable();
                dtAttach.Rows.Clear();
                for (int i = 0; i < Rows.Length; i++)
                {
                    dtAttach.ImportRow((((DevExpress.XtraGrid.Views.Grid.GridView)(object)grdTasks.FocusedView).GetDataRow(Rows[i])));
                }
                // Marks the imported rows unchanged before they go to the dialog.
                dtAttach.AcceptChanges();
                // The bulk SQRS handler opens the same dialog but passes 5 where this passes 2.
                Document.frmBulkAttachSpector frm = new Document.frmBulkAttachSpector(false, ref oTools, 1, 2, dtAttach);
                frm.bWorkSpace = true;
                frm.ShowDialog();
            }
            catch (Exception eAttachmentFile)
            {
                // Errors are kept in sRetValue only; nothing is shown or logged.
                sRetValue = eAttachmentFile.Message;
            }
        }


        /// <summary>
        /// to Bulk SQRS for tasks (by operator - unguided)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void monbiSquardCheckFile_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // Builds a table of the selected tasks that are pinned and pass bulk SQRS security,
            // then opens the bulk dialog for them. Each row adds a 0 or 1 to sSqr for its pin
            // state and to siscommon for its permission. Those two strings decide the messages
            // after the loop.
            string sRetValue = "";
            int[] iClassNames = new int[100];
            int iAttachmenttype = -1;
            string sSQL = string.Empty;
            string[] sSQls = new string[1];
            Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
            DataRow[] dRows = new DataRow[1];
            string siscommon = String.Empty;
            string sObjId = string.Empty;
            int iObjId = -1;
            int sIsCommon = 0;
            int iSuccess = 0;
            string sSqr = string.Empty;
            bool bCanUpd = false;
            bool bIsShared = false;
            bool bCanSave = true;
            bool bApplySQR = true;
            bool bISDocTask = false;
            bool bActMode2 = true;
            DataSet dsSQR = new DataSet();
            CSecurity oCSecurity = new CSecurity(ref oTools);
            try
            {
                int[] Rows = ((DevExpress.XtraGrid.Views.Base.ColumnView)grdTasks.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                DataTable dtAttach = null;
                DataSet dsData = new DataSet();
                CheckAndUpdateReadStatus();
                DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)(object)grdTasks.FocusedView;
                DataSet dsdata = new DataSet();
                Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                oDocTool.GetGridsSelectedObjectsAndGroupedObjects(oView, @"OBJECT_ID", ref dsdata, "");
                if (dsdata != null && dsdata.Tables.Count > 0 && dsdata.Tables[0].Rows.Count > 1 && oView.IsGroupRow(oView.GetSelectedRows()[0]))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                dtAttach = ((DataView)(object)grdTasks.FocusedView.DataSource).ToTable();
                dtAttach.Rows.Clear();
                for (int i = 0; i < Rows.Length; i++)
                {
                    try
                    {
                        bActMode2 = true;
                        // Each row runs in its own try. A row that throws is skipped, but any
                        // marks already added for it stay in sSqr and siscommon.
                        dRows[0] = (((DevExpress.XtraGrid.Views.Grid.GridView)(object)grdTasks.FocusedView).GetDataRow(Rows[i]));
                        //Is File
                        sSQL += Convert.ToInt32(dRows[0]["IS_DOCUMENTTASK"].ToString()) + ",";
                        // A DOC_PIN of 0 or 4 counts as not pinned. Such a row is marked 0 and
                        // never imported, though its security is still checked.
                        if (Convert.ToInt32(dRows[0]["DOC_PIN"].ToString()) == 0 || Convert.ToInt32(dRows[0]["DOC_PIN"].ToString()) == 4) //Not Pinned
                        {
                            sSqr += "0,";
                            bActMode2 = false;
                            bCanSave = true;

                        }
                        else//Pinned
                        {
                            sSqr += "1,";
                            bISDocTask = true;
                        }
                        int.TryParse(dRows[0]["TASK_ID"].ToString(), out iObjId);

                        //check for security/shared for Task Id
                        bCanUpd = false;
                        // Looks up the task's objects in WBS_OBJECTS with OBJECT_TYPE 0 and
                        // LINK_TYPE 0. dsSQR is reused across rows and passed by ref to GetData.
                        sSQls[0] = "*, SELECT OBJECT_ID FROM WBS_OBJECTS WHERE TASK_ID =" + iObjId + "AND OBJECT_TYPE = 0 AND LINK_TYPE = 0";
                        iSuccess = oTools.GetData(oTools.Native, sSQls, ref dsSQR, ref sRetValue);
                        if (dsSQR != null && dsSQR.Tables.Count > 0 && dsSQR.Tables[0].Rows.Count > 0)
                        {
                            Document.DocumentTools oDocTool1 = new Document.DocumentTools(ref oTools);
                            NucleusEnumerators.SecurityAccess iSecLevel = 0;
                            // Bulk SQRS needs a success return and an access level other than
                            // NoAccess. The return code goes to eSuccess, which is not a local
                            // here. If the lookup yields no rows, bCanUpd stays false.
                            eSuccess = oDocTool1.CheckDocBulkSecurity(dsSQR, ref iSecLevel, NucleusEnumerators.Document.Security.SecBulkSQRDel, ref sRetValue);
                            if (eSuccess != NucleusEnumerators.ReturnCode_Nucleus.Success || iSecLevel == NucleusEnumerators.SecurityAccess.NoAccess)
                                bCanUpd = false;
                            else
                                bCanUpd = true;
                        }
                        if (bCanUpd == true)
                            //set 1 if user can bulk sQrs
                            iAttachmenttype = 1;
                        else
                            //set 0 if user can't bulk sQrs(show red color)
                            iAttachmenttype = 0;
                        if (iAttachmenttype == 0)
                        {
                            bActMode2 = false;
                        }

                        // siscommon gains one digit per row that gets this far.
                        siscommon += iAttachmenttype;

                        // Only rows that are both pinned and permitted are imported. Example: rows
                        // that are pinned and permitted, unpinned but permitted, and pinned but
                        // refused give sSqr "1,0,1," and siscommon "110". One row is imported, the
                        // mixed pin state asks M_3564, and on Yes the dialog opens with that one
                        // row.
                        if (bActMode2 == true)
                        {
                            dtAttach.ImportRow((((DevExpress.XtraGrid.Views.Grid.GridView)(object)grdTasks.FocusedView).GetDataRow(Rows[i])));
                        }
                    }
                    catch
                    {
                    }
                }
                // When nothing was imported, bApplySQR is false; this matters only when some rows
                // are unpinned.
                if (dtAttach == null || dtAttach.Rows.Count == 0)
                {
                    bApplySQR = false;
                }

                // The checks run in this order. No pinned row gives M_4587. A mix of pin states
                // with nothing eligible gives M_4588. A mix with eligible rows asks M_3564 and
                // stops on No. Last, no permitted row at all gives M_4584.
                if (!(sSqr.Contains("1")))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4587"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (sSqr.Contains("0"))
                {
                    if (!bApplySQR)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_4588"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    else if (MessageBox.Show(MsgManager.GetMessage("M_3564"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                    {
                        return;
                    }
                }
                if (!(siscommon.Contains("1")))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4584"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                dtAttach.AcceptChanges();
                Document.frmBulkAttachSpector frm = new Document.frmBulkAttachSpector(false, ref oTools, 1, 5, dtAttach);
                frm.bWorkSpace = true;
                frm.ShowDialog();
            }
            catch (Exception eAttachmentFile)
            {
                // As in the attachment handler, errors only land in sRetValue.
                sRetValue = eAttachmentFile.Message;
            }
        }



        /// <summary>
        /// click on menu to view reference document
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void monbiViewRefer_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // Uses the same worker as tsmRefer_Click, so the nav bar and the context menu behave
            // alike.
            ShowReferedDocuments();
        }

        /// <summary>
        /// click on menuitem to view Linked document
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void monbiViewLink_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ShowLinkedDocuments();

        }
        private void createNewTransmittalToolStripMenuItem_Click(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// menu click for to view Linked document
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmLink_Click(object sender, EventArgs e)
        {
            ShowLinkedDocuments();
        }

        /// <summary>
        /// it shows the link document on request
        /// </summary>
        private void ShowLinkedDocuments()
        {
            // Opens the linked documents, mode 0 of ViewDocuments, for a single selected task.
            // Exceptions are logged only.
            DataRow oRow;
            int iTaskId;
            WBSTools oWBS = new WBSTools(ref oTools);
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)(object)grdTasks.FocusedView;
                DataSet dsdata = new DataSet();
                Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                oDocTool.GetGridsSelectedObjectsAndGroupedObjects(oView, @"OBJECT_ID", ref dsdata, "");
                if (dsdata != null && dsdata.Tables.Count > 0 && dsdata.Tables[0].Rows.Count > 1 && oView.IsGroupRow(oView.GetSelectedRows()[0]))
                {

                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // SelectedRowsCount counts handles, group rows included. More than one shows
                // M_2875 and opens nothing.
                if (oView.SelectedRowsCount > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2875"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    oRow = oView.GetDataRow(oView.GetSelectedRows()[0]);
                    // A TASK_ID that does not parse leaves iTaskId at 0, which is still passed on.
                    int.TryParse(oRow["TASK_ID"].ToString(), out iTaskId);
                    oWBS.ViewDocuments(0, iTaskId);
                }
            }
            catch (Exception Ex3)
            {
                try
                {
                    oTools.ErrorLog(Ex3.ToString(), Ex3.Message, "FillTaskWorkSpace ", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }


        /// <summary>
        /// menuclick for to view reference document
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmRefer_Click(object sender, EventArgs e)
        {
            ShowReferedDocuments();
        }
        /// <summary>
        /// it shows the Refer Documents
        /// </summary>
        private void ShowReferedDocuments()
        {
            // Same steps as ShowLinkedDocuments, except it passes 1 to ViewDocuments, the
            // referenced-documents mode.
            DataRow oRow;
            int iTaskId;
            WBSTools oWBS = new WBSTools(ref oTools);
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)(object)grdTasks.FocusedView;
                DataSet dsdata = new DataSet();
                Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                oDocTool.GetGridsSelectedObjectsAndGroupedObjects(oView, @"OBJECT_ID", ref dsdata, "");
                if (dsdata != null && dsdata.Tables.Count > 0 && dsdata.Tables[0].Rows.Count > 1 && oView.IsGroupRow(oView.GetSelectedRows()[0]))
                {

                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (oView.SelectedRowsCount > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2875"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    oRow = oView.GetDataRow(oView.GetSelectedRows()[0]);
                    int.TryParse(oRow["TASK_ID"].ToString(), out iTaskId);
                    oWBS.ViewDocuments(1, iTaskId);
                }
            }
            catch (Exception Ex3)
            {
                try
                {
                    oTools.ErrorLog(Ex3.ToString(), Ex3.Message, "FillTaskWorkSpace ", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }


        // TO view  correspondence Documents for task
        private void tsmViewCorrespondence_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike the nav-bar wrappers, this shows the exception text to the user and does
                // not log it.
                ViewCorrespondenceDoc();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
