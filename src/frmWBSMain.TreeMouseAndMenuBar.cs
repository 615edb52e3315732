/*
 * Handles mouse, keyboard, context-menu and menu-bar events for the task tree xtlTasks and the
 * task grid grdTasks. xtlTasks_MouseDown stores every press in the shared field oMEA, and
 * xtlTasks_MouseUp hit-tests that stored point rather than its own argument, so the press must be
 * recorded before the release is handled. A left double-click opens task properties or linked
 * documents, while a release over the schedule-violation column fetches the task's schedule and
 * shows any validation errors. The document helpers take the task from the tree when iActiveView
 * is 0 and from the grid's focused view otherwise, and open a single linked document directly or
 * else fall back to a document list. Most menu handlers pass the work to form methods such as
 * CloseOpenedWBS, ExecuteFunction or ValidateAndInsertTask, then report any exception in a message
 * box and write it to the error log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraTreeList.Columns;
using System.Web.Services;

using DevExpress.XtraBars.Docking2010;
using System.Data.SqlClient;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraTreeList.Nodes;
using Search;
using Shared;
using Nucleus_GateWay;
using System.Data.OleDb;
using DevExpress.XtraTreeList;
using DevExpress.Utils;
using System.Diagnostics.Eventing.Reader;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using WBizLogics;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography;
using WorkspaceCustomer;
using System.Data.Common;
using System.Collections.Concurrent;
using System.Data.SqlTypes;
using System.Runtime.Remoting.Messaging;
using DevExpress.XtraWaitForm;
using Services;
using System.Runtime.Remoting.Channels;


namespace WorkBreakdown
{
    public partial class frmWBSMain : Form, IWBS
    {
        #region "MOUSE EVENTS"


        /// <summary>
        /// Works on the cell found from oMEA, the arguments stored by xtlTasks_MouseDown, not from
        /// e. It returns early when nothing was pressed, the tree is empty, the point is not on a
        /// cell, tree view has no selection, or the first selected row has ROW_STATUS "A". A left
        /// double-click then opens properties or runs the cached double-click action. Any other
        /// release acts only when the focused column is tlcScheduleViolated.
        /// </summary>
        private void xtlTasks_MouseUp(object sender, MouseEventArgs e)
        {
            // Receives the cached double-click action code from DoubleClickCachedOperation, and
            // that code picks the case in the loop below.
            int iCollectorType = 0;
            int iRowHandle = -1;
            int iTask_ID = 0;
            // TryParse writes 0 when the column text is not a number, so ScheduleVioalted ends up
            // as 0 rather than -1 for bad data. Only a parsed value of 1 opens the
            // scheduling-error dialog.
            int ScheduleVioalted = -1, IsSummary=0;
            string strCallingMethodName = string.Empty;
            string strShowMessage = string.Empty;
            string sMsg = string.Empty;
            frmTaskDetails.OperationMode eOperationModeTask;
            // Gets oTools by reference. It supplies the cached double-click action and the prompt
            // that can change that action.
            Utilities.WBSPublicTools oWBSPublicTools = new Utilities.WBSPublicTools(ref oTools);
            #region Scheduling error list
            DataSet oDSMessageList = new DataSet();
            DataSet oDsSchedule = new DataSet();
            DataTable oDtStructured = new DataTable();
            DataTable olDtScheduleData = new DataTable();
            WBSTools oWBSScheduleValidation = null;
            Nucleus_GateWay.cWorkBreakdownStructure oWBS = null;
            List<Shared.NucleusEnumerators.Task.TaskProperties> lstTaskProperties = new List<Shared.NucleusEnumerators.Task.TaskProperties>();
            #endregion
            // The wait cursor covers the hit-test and row reads. It is reset before any dialog
            // opens, and again in finally, which also runs on every early return.
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // oMEA stays null until the first mouse-down on the tree, so a release with no
                // recorded press does nothing.
                if (oMEA == null) return;

                Point pt = new Point(oMEA.X, oMEA.Y);

                if (xtlTasks.Nodes.Count == 0) return;

                TreeListHitInfo hInfo = xtlTasks.CalcHitInfo(pt);

                if (hInfo == null) return;
         
                if (hInfo.HitInfoType != DevExpress.XtraTreeList.HitInfoType.Cell) return;

                // In tree view an empty selection means there is no task row. Without this check,
                // Selection[0] below would fail.
                if (iActiveView == 0 && xtlTasks.Selection.Count <= 0) return; //this is when no task is there to add

                // Rows whose ROW_STATUS is "A" are skipped by both the double-click path and the
                // schedule-error path.
                if (xtlTasks.Selection[0]["ROW_STATUS"].ToString() == "A") return;

                #region Scheduling error list
                // Int32.Parse throws when TASK_ID is not numeric. The catch below then ends the
                // handler with no action.
                iTask_ID = Int32.Parse(xtlTasks.Selection[0]["TASK_ID"].ToString());
                Int32.TryParse(xtlTasks.Selection[0]["SCHEDULE_VIOLATED"].ToString(), out ScheduleVioalted);
                Int32.TryParse(xtlTasks.Selection[0]["IS_SUMMARY"].ToString(), out IsSummary);
                #endregion

                Cursor.Current = Cursors.Default;
                
                // A null Tag converts to 0, so with no issue status the mode depends only on
                // eOperationMode. Example: eOperationMode Locked gives Properties, and an editable
                // form with Tag 1 gives Package.
                if (eOperationMode == OperationMode.New || eOperationMode == OperationMode.Locked || System.Convert.ToInt32(txtIssueStatus.Tag) == 2) //Work done is approved
                {                    
                   eOperationModeTask  = frmTaskDetails.OperationMode.Properties;                  
                }
                else
                {
                    eOperationModeTask = frmTaskDetails.OperationMode.Package;                    
                }


               

                // Clicks comes from the stored press, so a second quick press on the same cell
                // counts as a double-click.
                if (oMEA.Clicks == 2 && oMEA.Button == MouseButtons.Left)
                {
                    // Edits pending on the focused task are validated and saved before any dialog
                    // opens. If that fails, the double-click is dropped.
                    if (!ValidateAndSaveFocusedTask(sender)) return;
                    // A double-click on the DOC_PIN cell (shown with a hand cursor by MouseMove)
                    // always opens properties, with the External form name, and never reaches the
                    // cached action.
                    if (hInfo.Column.FieldName == "DOC_PIN")       
                    {
                        ShowTaskDetails_Properties(0, iTask_ID, IsSummary, iOrderId, Convert.ToInt32(xtlTasks.Selection[0].Level), (int)frmWBSMain.WBSFormName.External, eOperationModeTask);                       
                    }
                    else
                    {
                        // Start Implement Cache

                        oWBSPublicTools.DoubleClickCachedOperation(ref iCollectorType, ref strCallingMethodName);
                        // The loop makes at most two passes. A case that acts adds 1 inside and 1
                        // at the bottom, so the counter reaches 2 and the loop ends after one
                        // pass. In the two prompt cases, a new code of 0 or 4 also adds 2. Any
                        // other new code adds only 1, so the second pass runs the action the
                        // prompt chose. An unmatched code makes two passes that do nothing.
                        int ctrLoop = 0;

                        while (ctrLoop <= 1)
                        {
                            switch (iCollectorType)
                            {                                
                                case (int)Utilities.WBSPublicTools.DoubleClickCollector.OpenTaskProperties:
                                    // May replace iCollectorType with the user's choice. The break
                                    // inside the following if leaves only the switch, not the
                                    // while.
                                    oWBSPublicTools.ShowMessageForDoubleClickOperationofTask(ref iCollectorType, ref strShowMessage);
                                    if (iCollectorType == 0 || iCollectorType == 4)
                                    {
                                        ctrLoop++;
                                        break;
                                    }
                                    break;
                                case (int)Utilities.WBSPublicTools.DoubleClickCollector.OpenWorkDoneTaskDetails: //Work done task details
                                    // Same dialog as the DOC_PIN path, but with the Internal form
                                    // name.
                                    ShowTaskDetails_Properties(0, iTask_ID, IsSummary, iOrderId, Convert.ToInt32(xtlTasks.Selection[0].Level), (int)frmWBSMain.WBSFormName.Internal, eOperationModeTask);
                                    ctrLoop++;
                                    break;
                                case (int)Utilities.WBSPublicTools.DoubleClickCollector.ViewTaskRelatedDocuments: //Excute Task Related document 
                                    // Opens the list of documents linked to the selected task.
                                    viewLinkedDocumnetsTree();
                                    ctrLoop++;
                                    break;
                                case (int)Utilities.WBSPublicTools.DoubleClickCollector.OpenTaskRelatedDocumentProperties: //Excute Task Related document properties
                                    // Opens the single linked document directly, or falls back to
                                    // the list when there are zero or several.
                                    ShowLinkedDocumentDetailsTree();
                                    ctrLoop++;
                                    break;
                                case (int)Utilities.WBSPublicTools.DoubleClickCollector.OpenInvalidPath: //Call the Collector to check the previous registered value in Execute Function.
                                    oWBSPublicTools.ShowMessageForDoubleClickOperationofTask(ref iCollectorType, ref strShowMessage);
                                    if (iCollectorType == 0 || iCollectorType == 4)
                                    {
                                        ctrLoop++;
                                        break;
                                    }
                                    break;
                            }
                            ctrLoop++;
                        }
                        //End Implement Cache

                    }                  
                }
                else
                {

                     // This tests FocusedColumn, not the hit-tested column. The single click
                     // before the release has already moved focus to the clicked cell.
                     if (xtlTasks.FocusedColumn.Name == "tlcScheduleViolated")//Start Scheduling error list
                     {
                         // Only tasks with a real ID that are flagged as violated (value 1) fetch
                         // schedule data.
                         if (iTask_ID > 0 && ScheduleVioalted == 1)
                         {
                             if (oWBS == null) oWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                             // Asks for the Schedule property only, so GetTaskDetails loads just
                             // the schedule tables.
                             lstTaskProperties.Add(NucleusEnumerators.Task.TaskProperties.Schedule);

                             // A non-Success return becomes an exception carrying sMsg, which ends
                             // the handler through the catch below.
                             if (oWBS.GetTaskDetails(iTask_ID, -1, lstTaskProperties, ref oDsSchedule, ref sMsg) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                             {
                                 throw new Exception(sMsg);
                             }

                             if (oDsSchedule != null && oDsSchedule.Tables.Count > 0 && oDsSchedule.Tables[0].Rows.Count > 0)
                             {
                                 // Copies the first table so the validation works on its own
                                 // table. With no rows, olDtScheduleData stays the empty table
                                 // made at the top.
                                 olDtScheduleData = oDsSchedule.Tables[0].Copy();
                             }
                             if (oWBSScheduleValidation == null) oWBSScheduleValidation = new WBSTools(ref oTools);
                             // The dialog appears only when validation returns 1 and oDtStructured
                             // comes back with at least one row. The false argument is passed
                             // through unchanged.
                             if (oWBSScheduleValidation.ValidateScheduleActualDates(olDtScheduleData, ref oDtStructured, false) == 1)
                             {
                                 if (oDtStructured != null && oDtStructured.Rows.Count > 0)
                                 {
                                     // frmSchedulingError takes a DataSet, so the result table is
                                     // wrapped in a fresh one.
                                     oDSMessageList = new DataSet();
                                     oDSMessageList.Tables.Add(oDtStructured);
                                     Utilities.frmSchedulingError oDependency = new Utilities.frmSchedulingError(ref oTools, oDSMessageList);
                                     oDependency.ShowDialog();
                                 }                            
                             }                          
                         }
                     }//End Scheduling Error list
                }
            }
            catch (Exception ex)
            {               
            }
            finally
            {
                // Restores the cursor on every exit path, including the early returns and the
                // swallowed exceptions.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs before MouseUp. It records the press for MouseUp, and on a right-click it moves
        /// focus to the node under the pointer so context-menu commands act on that row.
        /// </summary>
        private void xtlTasks_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Stored before any branch, so every button and click count reaches MouseUp, not
                // only right-clicks.
                oMEA = e;
                DataTable oDt = new DataTable();
                if (e.Button == MouseButtons.Right)
                {
                    if (xtlTasks.Nodes.Count > 0)
                    {
                        // With several rows selected, focus is not moved, so menu commands keep
                        // working on the existing selection.
                        if (xtlTasks.Selection.Count > 1) return;

                        TreeListHitInfo hInfo = xtlTasks.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
                        TreeListNode node = hInfo.Node;
                        // A click on empty space gives a null Node, and focus stays where it was.
                        if (node != null) xtlTasks.FocusedNode = node;
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows a hand cursor over DOC_PIN cells, which a double-click opens directly. Other cells
        /// get the default cursor.
        /// </summary>
        private void xtlTasks_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                Point pt = new Point(e.X, e.Y);
                if (xtlTasks.Nodes.Count == 0) return;
                TreeListHitInfo hInfo = xtlTasks.CalcHitInfo(pt);

                // Off cells the cursor is left as it was last set. When the tree is empty it
                // returns before the hit-test.
                if (hInfo.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell)
                {
                    xtlTasks.Cursor = hInfo.Column.FieldName == "DOC_PIN" ? Cursors.Hand : Cursors.Default;
                }

            }
            catch
            {
            }
        }

        #endregion        

        #region Keyboard Events

        private void xtlTasks_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                
            }
            catch
            {
            }
        }
     

        /// <summary>
        /// Branch order matters. Ctrl+Insert (copy) and Shift+Insert (paste) are tested before
        /// plain Insert, which inserts a task. Ctrl+Right is tested before plain Right because
        /// KeyCode is Right in both cases. Example: Ctrl+Insert runs ValidateAndCutCopy(1), not
        /// ValidateAndInsertTask.
        /// </summary>
        private void xtlTasks_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Delete)
                {
                    ValidateAndDelete();
                }
                else if (e.Control && (e.KeyCode == Keys.C || e.KeyCode == Keys.Insert))
                {
                    // Ctrl+C and Ctrl+Insert both pass 1 to ValidateAndCutCopy.
                    ValidateAndCutCopy(1);
                }
                else if ((e.Control && e.KeyCode == Keys.V) || (e.Shift && e.KeyCode == Keys.Insert))
                {
                    DataSet ds = new DataSet();

                    // Paste sources are tried in order: the XML file at sClipBoardFileName, then
                    // files on the Windows clipboard, then ValidateAndPaste with no file. If the
                    // file exists but holds no rows, paste stops there and the other sources are
                    // not tried.
                    if (File.Exists(sClipBoardFileName))
                    {
                        // ReadSchema applies the schema stored inside the file, so column types
                        // match the copied rows.
                        ds.ReadXml(sClipBoardFileName, XmlReadMode.ReadSchema);

                        if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                        {
                            return;
                        }

                        ValidateAndPaste();
                   
                    }
                    else if ((Clipboard.ContainsFileDropList() || Clipboard.ContainsData("FileGroupDescriptorW")) && (e.Control && e.KeyCode == Keys.V))
                    {
                        // Documents can only be pasted when a WBS is open, meaning iWBS_ID is
                        // above 0.
                        if (iWBS_ID <= 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        PasteDocumentFromWindows();
                    }
                    else
                    {                      
                        ValidateAndPaste();                        
                    }

                }
                else if (e.KeyCode == Keys.Insert)
                {
                    // Plain Insert uses the same operation as the Insert Before menu item.
                    ValidateAndInsertTask((int)Utilities.TaskMenuOperation.InsertBefore);
                }
                else if (e.Control && e.KeyCode == Keys.Right) HandleCtlRightArrow();

                else if (e.KeyCode == Keys.Right) HandleRightArrow();

                else if (e.KeyCode == Keys.Left) HandleLeftArrow();
            }
            catch
            {
            }
        }

        #endregion        

        #region ShowDocumentDetails
        /// <summary>
        /// Grid-only variant. It takes the first selected row of grdTasks' focused view and opens
        /// that task's document list. FocusedView must be a GridView or the cast throws. An empty
        /// selection makes GetSelectedRows()[0] throw, and the catch shows the message and logs it.
        /// </summary>
        private void ViewLinkedDocumentDetails()
        {
            DataRow oDr;
            int iSelTaskId = 0;

            WBSTools oWBS = new WBSTools(ref oTools);

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView oGridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView;

                if (oGridView.SelectedRowsCount > 1)
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2875"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                oDr = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);

                // TryParse leaves 0 when TASK_ID is not numeric, and ViewDocuments then receives
                // 0.
                int.TryParse(oDr["TASK_ID"].ToString(), out iSelTaskId);

                oWBS.ViewDocuments(0, iSelTaskId);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowTaskDetails", "Framework"); } catch { }
            }
        }

        /// <summary>
        /// Picks the task from the tree when iActiveView is 0, otherwise from the grid. Unlike the
        /// other helpers, a failure here is only logged and no message box appears.
        /// </summary>
        private void viewLinkedDocumnetsTree()
        {
            DataRow oDr;

            WBSTools oWBS = new WBSTools(ref oTools);



            try
            {
                int iTaskId = 0;


                if (iActiveView == 0)
                {
                    if (xtlTasks.Selection.Count > 1)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2875"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // The task comes from the first selected node. With more than one selected,
                    // the warning above returns first.
                    int.TryParse(xtlTasks.Selection[0]["TASK_ID"].ToString(), out iTaskId);
                    oWBS.ViewDocuments(0, iTaskId);
                }
                else
                {
                    DevExpress.XtraGrid.Views.Grid.GridView oGridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView;

                    if (oGridView.SelectedRowsCount > 1)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2875"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    oDr = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);

                    int.TryParse(oDr["TASK_ID"].ToString(), out iTaskId);

                    oWBS.ViewDocuments(0, iTaskId);
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "FillTaskWorkSpace ", this.Name, "WorkBreakDown"); } catch { }
            }
        }

        /// <summary>
        /// Grid-only variant. It queries documents linked to the task where OBJECT_TYPE and
        /// LINK_TYPE are 0. Exactly one row opens that document through oTools.oIShowObj. Zero or
        /// several rows fall back to the list shown by ViewLinkedDocumentDetails.
        /// </summary>
        private void ShowLinkedDocumentDetails()
        {
            DataRow oDR;

            int iSelTaskId=0;
            int iIDOC_ID = -1;
            int iRetVal = -1;
            WBSTools oWBS = new WBSTools(ref oTools);
            string sErrMsg = "";

            DataSet ods = new DataSet();
            string sShowErrMsg = "";


            string[] sQry = new string[1];

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView oGridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView;

                if (oGridView.SelectedRowsCount > 1)
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2875"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                oDR = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);

                int.TryParse(oDR["TASK_ID"].ToString(), out iSelTaskId);


                // GetData takes an array of query strings, and this one-element array holds the
                // whole statement. The task ID is an int, so the text added to it has only digits
                // and an optional minus sign.
                sQry[0] = "*,SELECT IDOC_ID,DI.DOC_NO,ORIGINAL_F_NAME,DOC_DESCRIPTION " +
                          " FROM DOC_INFO DI " +
                          " INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DI.FILE_ID " +
                          " INNER JOIN WBS_OBJECTS WO ON DI.IDOC_ID=WO.OBJECT_ID " +
                          " WHERE  WO.TASK_ID=" + iSelTaskId + " and WO.OBJECT_TYPE=0 and WO.LINK_TYPE = 0";

                iRetVal = oTools.GetData(oTools.Native, sQry, ref ods, ref sErrMsg);

                // The checks reduce to exactly one row. Example: 0 rows or 3 rows go to the list,
                // and 1 row opens the document. A failed GetData that leaves ods with no rows also
                // takes the list path.
                if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0 && ods.Tables[0].Rows.Count == 1)
                {
                    int.TryParse(ods.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iIDOC_ID);

                    if (iIDOC_ID != -1)
                    {
                        iRetVal = -1;
                        iRetVal = oTools.oIShowObj.Show(iIDOC_ID, ref sShowErrMsg);
                    }
                }
                else ///no document or multiple documents are linked
                {
                    // Shows the list for every count except one, so the user picks when there are
                    // several documents.
                    ViewLinkedDocumentDetails();

                    return;
                }
                
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowTaskDetails", "Framework"); } catch { }
            }
        }

        /// <summary>
        /// Tree-aware variant of ShowLinkedDocumentDetails. The task ID comes from the tree or the
        /// grid depending on iActiveView, and the fallback is viewLinkedDocumnetsTree. The
        /// double-click handler calls it for its linked-document case.
        /// </summary>
        private void ShowLinkedDocumentDetailsTree()
        {
            DataRow oDr;
            int iSelTaskId = -1 ;
            int iIDOC_ID = -1;
            int iRetVal = -1;
            WBSTools oWBS = new WBSTools(ref oTools);
            string sErrMsg = "";

            DataSet ods = new DataSet();
            string sShowErrMsg = "";


            string[] sQry = new string[1];

            try
            {
                
                if (iActiveView == 0)
                {
                    if (xtlTasks.Selection.Count > 1)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2875"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // TryParse overwrites the initial -1, giving 0 when TASK_ID is not numeric.
                    int.TryParse(xtlTasks.Selection[0]["TASK_ID"].ToString(), out iSelTaskId);
                }
                else
                {

                    DevExpress.XtraGrid.Views.Grid.GridView oGridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdTasks.FocusedView;

                    if (oGridView.SelectedRowsCount > 1)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2875"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    oDr = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);

                    int.TryParse(oDr["TASK_ID"].ToString(), out iSelTaskId);
                }




                sQry[0] = "*,SELECT IDOC_ID,DI.DOC_NO,ORIGINAL_F_NAME,DOC_DESCRIPTION" +
                          " FROM DOC_INFO DI " +
                          " INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DI.FILE_ID " +
                          " INNER JOIN WBS_OBJECTS WO ON DI.IDOC_ID=WO.OBJECT_ID " +
                          " WHERE  WO.TASK_ID=" + iSelTaskId + " AND WO.OBJECT_TYPE=0 AND WO.LINK_TYPE = 0";

                iRetVal = oTools.GetData(oTools.Native, sQry, ref ods, ref sErrMsg);

                if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0 && ods.Tables[0].Rows.Count == 1)
                {
                    int.TryParse(ods.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iIDOC_ID);

                    if (iIDOC_ID != -1)
                    {
                        iRetVal = -1;
                        iRetVal = oTools.oIShowObj.Show(iIDOC_ID, ref sShowErrMsg);
                    }
                }
                else ///no document or multiple documents are linked
                {
                    viewLinkedDocumnetsTree();

                    return;
                }
                
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowTaskDetails", "Framework"); } catch { }
            }
        }
        #endregion

        #region ContextMenuEvents

        /// <summary>
        /// EnableButtons runs each time the task context menu opens, before its items are shown.
        /// </summary>
        private void cmnuTaskMenu_Opening(object sender, CancelEventArgs e)
        {
            EnableButtons();
        }

        #endregion

        #region MenuBarEvents

        /// <summary>
        /// Sets iNewOpen to 1, versus 0 in bbiOpen, before CloseOpenedWBS runs. The create dialog
        /// opens only when CloseOpenedWBS returns 1.
        /// </summary>
        private void bbiNew_ItemClick(object sender, ItemClickEventArgs e)
        { 

            try
            {
                iNewOpen = 1;

                if (CloseOpenedWBS() == 1) ShowCreateNewWbs();
               
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "bbiNew_ItemClick", "frmWBSMain", "WorkbreakDown"); }
                catch { }
            }
        }

        /// <summary>
        /// Same flow as bbiNew with iNewOpen set to 0. The search dialog opens only after
        /// CloseOpenedWBS returns 1.
        /// </summary>
        private void bbiOpen_ItemClick(object sender, ItemClickEventArgs e)
        {
            
            try
            {
                iNewOpen = 0;
                if (CloseOpenedWBS() == 1) ShowSearchWBS();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "bbiOpen_ItemClick", "frmWBSMain", "WorkbreakDown"); }
                catch { }
            }
        }

        /// <summary>
        /// Closing goes through CloseWindow. An exception is shown and logged under this handler's
        /// name.
        /// </summary>
        private void bbiClose_ItemClick(object sender, ItemClickEventArgs e)
        {
            
            try
            {
                CloseWindow();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "bbiClose_ItemClick", "frmWBSMain", "WorkbreakDown"); }
                catch { }
            }
        }



        /// <summary>
        /// Needs an open WBS. The confirmation names the WBS by WBS_REF_NO from the first row of
        /// oDsTasks table 0, and only Yes runs ExecuteFunction("DeleteWBS"). If that table has no
        /// rows, Rows[0] throws and the catch reports it.
        /// </summary>
        private void bbiRemove_ItemClick(object sender, ItemClickEventArgs e)
        {
            string sSP = string.Empty;
            bool bWorkflowAssign = false;
            try
            {
                if (iWBS_ID > 0)
                {
                    if (System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_291") + " '" + oDsTasks.Tables[0].Rows[0]["WBS_REF_NO"].ToString() + "'?",
                     oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        ExecuteFunction("DeleteWBS");
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "bbiRemove_ItemClick", "frmWBSMain", "WorkbreakDown"); }
                catch { }
            }
        }

        /// <summary>
        /// Rechecks edit permission, remembers the first selected task, refreshes the WBS, and
        /// reloads the package-progress flag and decimal precision from the order. It then switches
        /// which progress columns can be customized and refocuses the remembered task in finally.
        /// </summary>
        private void bbiRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            string[] sQry = new string[1];
            string sErrorMsg = string.Empty;
            TreeListNode node = null;
            int iSelectedInx = -1;
            int iSelCount = 0;
            try
            {
                //Package Based Changes in Process Work Done

                WSecurity.CSecurity oWSecurity = null;
                string errMode = string.Empty;              

                if (oWSecurity == null) oWSecurity = new WSecurity.CSecurity(ref oTools);

                // bEdit_Wbs_Permission and sEditWBSPermissionMsg are form fields. They are updated
                // before ValidateAndRefreshWBS runs.
                bEdit_Wbs_Permission = oWSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.WBS, iWBS_ID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Edit, ref sEditWBSPermissionMsg);

                if (iActiveView == 0 && xtlTasks.FocusedNode != null)
                {
                    iSelCount = xtlTasks.Selection.Count;
                    // Commits any value still in the active cell editor before the refresh reloads
                    // the tasks.
                    xtlTasks.PostEditor();
                    // Despite its name, iSelectedInx holds a TASK_ID, not a position. It stays -1
                    // when nothing is selected.
                    if (iSelCount > 0) iSelectedInx = int.Parse(xtlTasks.Selection[0]["TASK_ID"].ToString());
                }

                ValidateAndRefreshWBS(sender);
                // Reads the settings from the order that the open WBS belongs to, through
                // WBS_HEADER.ORDER_ID.
                sQry[0] = "*,SELECT IS_PACKAGE_BASED_PROGRESS ,DECIMAL_PRECISION  FROM  ORDER_MASTER OM INNER JOIN WBS_HEADER WH ON WH.ORDER_ID = OM.ORDER_ID WHERE WBS_ID= " + iWBS_ID;
                if (oTools.GetData(oTools.Native, sQry, ref oDsPackage, ref sErrorMsg) == 1)
                {
                    if (oDsPackage != null && oDsPackage.Tables.Count > 0 && oDsPackage.Tables[0].Rows.Count > 0)
                    {
                        // An empty value leaves iPackageBasedProgress unchanged. A non-numeric
                        // value makes TryParse set it to 0.
                        if (oDsPackage.Tables[0].Columns.Contains("IS_PACKAGE_BASED_PROGRESS")) 
                            if (oDsPackage.Tables[0].Rows[0]["IS_PACKAGE_BASED_PROGRESS"].ToString() != "") int.TryParse(oDsPackage.Tables[0].Rows[0]["IS_PACKAGE_BASED_PROGRESS"].ToString(), out iPackageBasedProgress);
                        if (oDsPackage.Tables[0].Columns.Contains("DECIMAL_PRECISION"))
                            if (oDsPackage.Tables[0].Rows[0]["DECIMAL_PRECISION"].ToString() != "") int.TryParse(oDsPackage.Tables[0].Rows[0]["DECIMAL_PRECISION"].ToString(), out iDecimalPercentageValue);
                    }
                }

                // Example: IS_PACKAGE_BASED_PROGRESS 1 offers the contribution column and shows
                // both master import/export items. Any other value offers the progress column and
                // hides those items.
                if (iPackageBasedProgress == 1) //Package Based Progress
                {
                    gcContributionTowards.OptionsColumn.ShowInCustomizationForm = true;
                    gcProgressTowards.OptionsColumn.ShowInCustomizationForm = false; // DirectProgress
                    bsiImpWBSMst.Visibility = BarItemVisibility.Always;
                    bbiExpWBSMaster.Visibility = BarItemVisibility.Always;
                }
                else
                {
                    gcContributionTowards.OptionsColumn.ShowInCustomizationForm = false;
                    gcProgressTowards.OptionsColumn.ShowInCustomizationForm = true;  // DirectProgress
                    bsiImpWBSMst.Visibility = BarItemVisibility.Never;
                    bbiExpWBSMaster.Visibility = BarItemVisibility.Never;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "bbiRefresh_ItemClick", "frmWBSMain", "WorkbreakDown"); }
                catch { }
            }
            finally
            {
                // Matching by TASK_ID, not by node object, lets the same task be refocused after
                // the refresh. It runs even when the refresh threw.
                if(iActiveView == 0) //process-work done
                {
                    node = xtlTasks.FindNodeByFieldValue("TASK_ID", iSelectedInx);
                    if (node != null)
                    {
                        xtlTasks.FocusedNode = node;
                    }
                }
            }
        }

       

        private void bbiClear_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ClearWBS();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "bbiClear_ItemClick", "frmWBSMain", "WorkbreakDown"); }
                catch { }
            }
        }

        private void bbiInfo_DownChanged(object sender, ItemClickEventArgs e)
        {

        }

        /// <summary>
        /// Toggles the find panel and keeps bbiFind's pressed state in step with it. With no WBS
        /// open, the button is forced back up.
        /// </summary>
        private void bbiFind_ItemClick(object sender, ItemClickEventArgs e)
        {
            
            try
            {
                if (iWBS_ID <= 0)
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    bbiFind.Down = false;
                    return;
                }

                if (!pnlFindTask.Visible)
                {
                    pnlFindTask.Visible = true;
                    bbiFind.Down = true;
                }
                else
                {
                    pnlFindTask.Visible = false;
                    bbiFind.Down = false;
                }
                // Search starts only when the TASKS table has rows. If oDsTasks has no tables,
                // M_4030 is shown and tsmFind is disabled. If TASKS is present but empty, tsmFind
                // keeps its previous state.
                if (oDsTasks != null && oDsTasks.Tables.Count > 0)
                {
                    if (oDsTasks.Tables["TASKS"].Rows.Count > 0)
                    {
                        tsmFind.Enabled = true;

                        ActivateTaskSearch();
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_4030"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    tsmFind.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "bbiFind_ItemClick", "frmWBSMain", "WorkbreakDown"); }
                catch { }
            }

        }

        /// <summary>
        /// Help comes from oTools.ShowHelp_Event, and any exception is shown and logged like the
        /// other menu items.
        /// </summary>
        private void bbiHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            

            try
            {
                oTools.ShowHelp_Event();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "bbiHelp_ItemClick", "frmWBSMain", "WorkbreakDown"); }
                catch { }
            }
        }
        #endregion

        #region ContextMenuStrip

        private void bbiAddMainTask_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "bbiAddMainTask_ItemClick", "frmWBSMain", "WorkbreakDown"); }
                catch { }
            }
        }

        private void bbiAddSubTask_ItemClick(object sender, ItemClickEventArgs e)
        {
           
            try
            {
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "bbiAddSubTask_ItemClick", "frmWBSMain", "WorkbreakDown"); }
                catch { }
            }
        }

        /// <summary>
        /// Does the same insert as the plain Insert key in xtlTasks_KeyDown.
        /// </summary>
        private void bbiInsertBefore_ItemClick(object sender, ItemClickEventArgs e)
        {
         
            try
            {
                ValidateAndInsertTask((int)Utilities.TaskMenuOperation.InsertBefore);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "bbiInsertBefore_ItemClick", "frmWBSMain", "WorkbreakDown"); }
                catch { }
            }
        }

        private void bbiInsertAfter_ItemClick(object sender, ItemClickEventArgs e)
        {
        
            try
            {
                ValidateAndInsertTask((int)Utilities.TaskMenuOperation.InsertAfter);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "bbiInsertAfter_ItemClick", "frmWBSMain", "WorkbreakDown"); }
                catch { }
            }
        }

        /// <summary>
        /// The work is done in ValidateAndMoveIndent, called with 0. Exceptions appear in an
        /// information box and are logged under this handler's name.
        /// </summary>
        private void bbiIndent_ItemClick(object sender, ItemClickEventArgs e)
        {
           
            try
            {
                ValidateAndMoveIndent(0);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "bbiIndent_ItemClick", "frmWBSMain", "WorkbreakDown"); }
                catch { }
            }
        }



        #endregion
       
    }
}
