/*
 * Saves an edited task row from the task tree list and keeps document-number bookkeeping in step
 * with it. When a node is focused, a detached copy of its row is stored in oDrSelectedRow. When
 * the node is validated, that copy is the "before" state: the handler compares it with the edited
 * node to restore duplicate client/vendor numbers, checks the task's revision against the server,
 * sends the single row to UpdateTaskToServer, and then updates or retires document numbers in the
 * number generator. CellValueChanged sets bIsSchDateChanged and normalises finish dates, and
 * ValidateNode clears that flag when it finishes. Validating runs the same node validation when
 * the control is left, and the other methods set up the weightage column editor and write the
 * baseline log entry.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid;
using Shared;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors;
using Nucleus_GateWay;
using EPCBL;
using System.Data.SqlClient;
using DevExpress.XtraEditors.DXErrorProvider;
using Level2Definitions = MOM;
using Utilities;
using DevExpress.XtraRichEdit;
using CheckList;
using PartMaster;
using ourpart = PartMaster;
using Document;
using DocumentTools = Utilities.DocumentTools;
using Services;
using DevExpress.XtraBars;
using Search;
using CPEnumerators = CustomProperties.Enumerators;

namespace WorkBreakdown
{    
    /// <summary>
    ///  Page Name      :    frmWBSMain.cs
    ///  Purpose        :    enables  WBS Management
    /// 
    /// </summary>
    public partial class frmWBSMain : System.Windows.Forms.Form, Shared.IWBS
    {
        #region treeList Events
        /// <summary>
        /// Runs when an edited node is validated. It tidies the sheet and document-number columns,
        /// re-checks client/vendor numbers and the schedule links, and verifies the revision number
        /// against the server. It then saves the row through UpdateTaskToServer, writes a log entry
        /// and updates number-generator status for each document number that changed. Save failures
        /// are reported to the user. Failures in the number bookkeeping after a successful save are
        /// only logged.
        /// </summary>
        private void xtlTasks_ValidateNode(object sender, DevExpress.XtraTreeList.ValidateNodeEventArgs e)
        {
            // Holds the return code of UpdateTaskToServer; the code treats 1 as success and
            // anything else as a failed save.
            int i = -1;
            int p = 0;          //transaction:0 no,1:yes
            // Error text filled by reference by the tool calls below; it is read as empty when a
            // call reported no error.
            string r = string.Empty;

            WBS oWBS = new WBS(ref oTools);
          
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            // Used only after a successful save, to mark new document numbers as used and old ones
            // as deleted.
            Nucleus_GateWay.cNumberGenerator nucNumberGenerator = new Nucleus_GateWay.cNumberGenerator(ref oTools);
           
            try
            {
                oUtilWbsTools = new Utilities.WBSPublicTools(ref oTools);
                // Event handling is turned off here and turned back on in the outer finally block,
                // so the pair holds on every exit path, including the early returns and the inner
                // catch.
                EnableDisableWbsEvents(false, 0);
                Cursor.Current = Cursors.WaitCursor;

                // Work is done only when exactly one node is selected and a snapshot row exists.
                // oDrSelectedRow is a copy taken in FocusedNodeChanged, so it still holds the
                // values from before the edit. With no snapshot, or with several nodes selected,
                // the method only resets the cursor.
                if (oDrSelectedRow != null && xtlTasks.Selection != null && xtlTasks.Selection.Count == 1)
                {
                    DataRowView oDrViewTemp = xtlTasks.GetDataRecordByNode(e.Node) as DataRowView;
                    DataRow oDrTemp = oDrViewTemp.Row;

                    // iTaskID is a form field reused by the duplication check and the link check
                    // below; a non-numeric TASK_ID leaves it at 0 because TryParse sets the result
                    // to 0 on failure.
                    if (oDrTemp.Table.Columns.Contains("TASK_ID")) int.TryParse(e.Node.GetValue("TASK_ID").ToString(), out iTaskID);
                    // The sheet number is editable only while the document number column is
                    // editable and the node has a non-blank DOC_NO. A DOC_NO of "  " trims to "",
                    // so it takes the second branch, which also blanks SHEET_NO.
                    if (tlcDocNo.OptionsColumn.AllowEdit && e.Node.GetValue("DOC_NO").ToString().Trim() != "")
                    {
                        tlcSheetNo.OptionsColumn.AllowEdit = true;
                    }
                    else if (tlcDocNo.OptionsColumn.AllowEdit && oDrTemp.Table.Columns.Contains("DOC_NO") && e.Node.GetValue("DOC_NO").ToString().Trim() == "")
                    {
                        if (oDrTemp.Table.Columns.Contains("SHEET_NO")) e.Node.SetValue("SHEET_NO", "");
                        tlcSheetNo.OptionsColumn.AllowEdit = false;
                    }
                    else
                    {
                        tlcSheetNo.OptionsColumn.AllowEdit = false;

                    }

                    // A stored sheet number of "0" is shown as blank.
                    if (oDrTemp.Table.Columns.Contains("SHEET_NO") && e.Node.GetValue("SHEET_NO").ToString().Trim() == "0")
                    {
                        e.Node.SetValue("SHEET_NO", "");
                    }


                    // Runs only when both client and vendor columns exist in the snapshot and in
                    // the node's table. If either number differs from the snapshot, the pair is
                    // checked for duplicates. Any result other than 1 puts both numbers back to
                    // their snapshot values, and the save continues with the restored values.
                    if (oDrSelectedRow.Table.Columns.Contains("CLIENT_DOC_NO") && oDrSelectedRow.Table.Columns.Contains("VENDOR_DOC_NO"))
                    {
                        if (oDrTemp.Table.Columns.Contains("CLIENT_DOC_NO") && oDrTemp.Table.Columns.Contains("VENDOR_DOC_NO"))
                        {
                            if (e.Node.GetValue("CLIENT_DOC_NO").ToString() != oDrSelectedRow["CLIENT_DOC_NO"].ToString() || e.Node.GetValue("VENDOR_DOC_NO").ToString() != oDrSelectedRow["VENDOR_DOC_NO"].ToString())
                            {
                                DataSet odsTemp = new DataSet();
                                int.TryParse(e.Node.GetValue("TASK_ID").ToString(), out iTaskID);

                                if (oDocTools.CheckClientVenderDocNoDuplication(iWBS_ID, iTaskID, e.Node.GetValue("CLIENT_DOC_NO").ToString(), e.Node.GetValue("VENDOR_DOC_NO").ToString(), true, ref odsTemp, ref r) != 1)
                                {
                                    e.Node.SetValue("CLIENT_DOC_NO", oDrSelectedRow["CLIENT_DOC_NO"].ToString());
                                    e.Node.SetValue("VENDOR_DOC_NO", oDrSelectedRow["VENDOR_DOC_NO"].ToString());
                                }
                            }
                        }
                    }

                    // bIsSchDateChanged is set in CellValueChanged when the scheduled finish date
                    // is edited. Link information is checked only when both ids are positive, so a
                    // TASK_ID that failed to parse (0) skips it.
                    if (bIsSchDateChanged)
                    {
                        if (iTaskID > 0 && iWBS_ID > 0)
                        {
                            CheckForTaskLinkInfo(iTaskID, iWBS_ID);
                        }
                    }


                    if (e.Valid)
                    {
                        DataRowView oDrvTemp = xtlTasks.GetDataRecordByNode(e.Node) as DataRowView;
                        DataRow oDrTask = oDrvTemp.Row;

                        DataSet oDstask = new DataSet();
                        // Clone copies only the schema, so oDstask has an empty TASKS table into
                        // which the single edited row is imported below; only that row is sent to
                        // the server.
                        oDstask = oDsTasks.Clone();

                        string sSQL = string.Empty;
                        string[] sQry = new string[1];

                        string[] sQueries = new string[2];

                        // A table that has neither revision nor status columns is not saved. The
                        // return still passes through the outer finally, so events are re-enabled
                        // and the date flag is cleared.
                        if (!oDrTask.Table.Columns.Contains("TASK_REVNO") && !oDrTask.Table.Columns.Contains("ROW_STATUS"))
                        {
                            return;
                        }
                        // A blank PRIORITY is filled from the value stored in WBS_DETAILS before
                        // saving. If the lookup reports an error, the row keeps its blank value.
                        if (oDrTask.Table.Columns.Contains("PRIORITY"))
                        {
                            if (oDrTask["PRIORITY"] == null || oDrTask["PRIORITY"].ToString() == "")
                            {
                                sQry[0] = "SELECT PRIORITY FROM WBS_DETAILS WHERE TASK_ID =" + oTools.ConvertToInt(oDrTask["TASK_ID"].ToString()) + "";
                                oTools.GetFieldValue(sQry[0], ref sSQL, ref r);
                                if (r == string.Empty && r.Length == 0)
                                {
                                    oDrTask["PRIORITY"] = oTools.ConvertToInt(sSQL);
                                }
                            }
                        }
                        #region REVISION_CHECK
                        DataSet odsCount = null;
                        // Two queries fetched in one GetData call. Table 0 counts revision rows
                        // for this task and its grid revision number. Table 1 holds the task's
                        // current revision number on the server.
                        sQueries[0] = "*,SELECT COUNT(1) CNT FROM WBS_DETAILS_REV WHERE TASK_ID =" + oTools.ConvertToInt(oDrTask["TASK_ID"].ToString()) + " AND TASK_REVNO =" + oTools.ConvertToInt(oDrTask["TASK_REVNO"].ToString()) + "";
                        sQueries[1] = "*,SELECT TASK_REVNO FROM WBS_DETAILS WHERE TASK_ID =" + oTools.ConvertToInt(oDrTask["TASK_ID"].ToString()) + "";

                        // A GetData result other than 1 throws with the returned error text, which
                        // the outer catch shows to the user.
                        if (oTools.GetData(oTools.Native, sQueries, ref odsCount, ref r) == 1)
                        {
                            if (odsCount != null && odsCount.Tables.Count > 0 && odsCount.Tables[0].Rows.Count > 0)
                            {
                                // Revision check trace: grid TASK_REVNO 3 and one matching
                                // revision row give CNT 1. If WBS_DETAILS then holds 4, the
                                // numbers differ and the save is refused; with 3 it proceeds. A
                                // CNT of 0 skips the comparison, and a missing WBS_DETAILS row is
                                // refused.
                                if (Convert.ToInt32(odsCount.Tables[0].Rows[0]["CNT"].ToString()) > 0)
                                {
                                    if (odsCount.Tables[1].Rows.Count > 0)
                                    {
                                        // The server TASK_REVNO is compared by value with the
                                        // grid's; when they differ the save is refused and the
                                        // user is told to refresh.
                                        if (oTools.ConvertToInt(odsCount.Tables[1].Rows[0]["TASK_REVNO"].ToString()) != oTools.ConvertToInt(oDrTask["TASK_REVNO"].ToString()))
                                        {
                                            throw new Exception("Task cannot be saved, revision number is not latest on the grid. Please refresh WBS");
                                        }
                                    }
                                    else
                                        throw new Exception("Task cannot be saved, revision number is not latest on the grid. Please refresh WBS");
                                }
                            }
                        }
                        else throw new Exception(r);
                        #endregion
                        // These handlers are detached so that writing to the row and the node
                        // during the save does not fire them. This method re-attaches only
                        // AfterExpand, in the outer finally block.
                        xtlTasks.SelectionChanged -= new System.EventHandler(this.xtlTasks_SelectionChanged);
                        xtlTasks.FocusedNodeChanged -= new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlTasks_FocusedNodeChanged);
                        xtlTasks.NodeCellStyle -= new GetCustomNodeCellStyleEventHandler(this.xtlTasks_NodeCellStyle);
                        xtlTasks.AfterExpand -= new DevExpress.XtraTreeList.NodeEventHandler(xtlTasks_AfterExpand);
                        try
                        {
                            // ROW_STATUS "U" marks the row as an update for the server routine.
                            // AcceptChanges then sets the DataRow state to Unchanged, and
                            // ImportRow keeps that state, so the operation travels in the column
                            // rather than in RowState.
                            if (xtlTasks.Selection.Count == 1) oDrTask["ROW_STATUS"] = "U";
                            oDrTask.AcceptChanges();

                            oDstask.Tables["TASKS"].ImportRow(oDrTask);
                            // Success requires both a return of 1 and an empty error text; the
                            // second argument is passed as false.
                            i = UpdateTaskToServer(oDstask, false, ref r);
                            if (i == 1 && r.Length == 0)
                            {
                                if (oTools.ShowProgressBar == false) oTools.ShowProgressBar = true;

                            }
                            // The ERROR value the server routine leaves on the copied row is
                            // written back to the node whether or not the save succeeded.
                            e.Node.SetValue("ERROR", oDstask.Tables["TASKS"].Rows[0]["ERROR"].ToString());

                            // On failure, a copy of the dataset with its error text is kept in
                            // oDsTreeListError, and the comments column is shown with the error
                            // editor. The throw hands control to the catch just below.
                            if (i != 1)
                            {
                                oDsTreeListError = new DataSet();
                                oDsTreeListError = oDstask.Copy();
                                tlcComments.Visible = true;
                                tlcComments.ColumnEdit = rpiErrorMessage;

                                throw new Exception(r);
                            }
                            tlcComments.Visible = false;

                        }

                        catch (Exception eUI)
                        {
                            // Any failure in the save block ends here. An empty message shows
                            // nothing, and the method returns before the log entry and the
                            // document-number updates, so those run only after a successful save.
                            Cursor.Current = Cursors.Default;
                            if (p == 1)
                            {
                                oTools.DBTransaction("R", ref r);
                            }

                            if (eUI.Message.Length > 0) MessageBox.Show(eUI.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            //Sometimes Grid reaches above error but not marked with Error icon. Ensure grid reloads with
                            //last computed error 
                            xtlTasks.FocusedColumn = null;
                            // Clearing the focused column first makes this assignment a real
                            // change even when the comments column already had focus, which is
                            // what forces the redraw described above.
                            xtlTasks.FocusedColumn = this.tlcComments;
                            return;
                        }
                        finally
                        {
                            try
                            {
                                // Errors from resetting the progress bar are swallowed so this
                                // finally block cannot replace the exception being handled.
                                if (oTools.ShowProgressBar == true) oTools.ShowProgressBar = false;
                            }
                            catch
                            { }
                        }
                        // The log entry is written only when the save succeeded, because the catch
                        // above returns. iWBSID actually receives TASK_ID.
                        int iWBSID = -1;
                        int iTaskRevision = -1;
                        string _sError = string.Empty;
                        int.TryParse(oDrTask["TASK_ID"].ToString(), out iWBSID);
                        int.TryParse(oDrTask["TASK_REVNO"].ToString(), out iTaskRevision);
                        // If TASK_ID or TASK_REVNO is not numeric, TryParse sets 0, so the -1
                        // initial values never reach WriteLog.
                        oTools.WriteLog(Shared.Enumerators.LogOperations.Update, Shared.Enumerators.Objects.Task, iWBSID, iTaskRevision, 0, "Task Updated", ref _sError);

                        // DOC_NO, CLIENT_DOC_NO and VENDOR_DOC_NO each get the same three-way
                        // comparison against the snapshot. A changed value marks the new number
                        // through UpdateNumberGenerationStatus and the old one through
                        // MarkDeletedNumbers, for example "A-2" new and "A-1" old. A newly filled
                        // value only marks the new number. A cleared value only marks the old one
                        // as deleted. Equal values, or both blank, do nothing.
                        try
                        {
                            int iRevisionNo = 0;
                            // Filled from the snapshot's TASK_ID and passed as the third argument
                            // of every UpdateNumberGenerationStatus call below; a non-numeric
                            // value gives 0.
                            int.TryParse(oDrSelectedRow["TASK_ID"].ToString(), out iRevisionNo);

                            NumberGenerator.NumberGen oNoGen = new NumberGenerator.NumberGen(ref oTools);

                            if (oDrSelectedRow.Table.Columns.Contains("DOC_NO"))
                            {
                                if (e.Node.GetValue("DOC_NO") != null && e.Node.GetValue("DOC_NO").ToString().Trim().Length > 0 &&
                                    oDrSelectedRow["DOC_NO"] != null && oDrSelectedRow["DOC_NO"].ToString().Trim().Length > 0 &&
                                    !e.Node.GetValue("DOC_NO").ToString().Trim().Equals(oDrSelectedRow["DOC_NO"].ToString().Trim()))
                                {
                                    NucleusEnumerators.ReturnCode_Nucleus eCode = new NucleusEnumerators.ReturnCode_Nucleus();
                                    // A failed status update is only written to the error log; the
                                    // user sees nothing and the old number is still processed
                                    // next.
                                    eCode = nucNumberGenerator.UpdateNumberGenerationStatus(e.Node.GetValue("DOC_NO").ToString(), 0, iRevisionNo, ref r);
                                    if (eCode != NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                                    {
                                        try
                                        {
                                            // Errors from the error log itself are swallowed so
                                            // the bookkeeping continues with the next number.
                                            oTools.ErrorLog(r, r, " xtlTasks_ValidateNode", this.Name, " WBS");
                                        }
                                        catch (Exception err)
                                        {
                                            //Nothing to do, Exit gracefully
                                        }
                                    }

                                    // The old number is marked deleted whatever the outcome of the
                                    // update call just above.
                                    eCode = nucNumberGenerator.MarkDeletedNumbers(oDrSelectedRow["DOC_NO"].ToString(), 0, ref r);
                                    if (eCode != NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                                    {
                                        try
                                        {
                                            oTools.ErrorLog(r, r, " xtlTasks_ValidateNode", this.Name, " WBS");
                                        }
                                        catch (Exception err)
                                        {
                                            //Nothing to do, Exit gracefully
                                        }
                                    }
                                }
                                else if (e.Node.GetValue("DOC_NO") != null && e.Node.GetValue("DOC_NO").ToString().Trim().Length > 0 &&
                                    oDrSelectedRow["DOC_NO"] != null && oDrSelectedRow["DOC_NO"].ToString().Trim().Length == 0)
                                {
                                    //Number assignment
                                    NucleusEnumerators.ReturnCode_Nucleus eCode = new NucleusEnumerators.ReturnCode_Nucleus();
                                    // The snapshot had no document number, so there is no old
                                    // number to retire; only the new one is marked.
                                    eCode = nucNumberGenerator.UpdateNumberGenerationStatus(e.Node.GetValue("DOC_NO").ToString(), 0, iRevisionNo, ref r);
                                    if (eCode != NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                                    {
                                        try
                                        {
                                            oTools.ErrorLog(r, r, " xtlTasks_ValidateNode", this.Name, " WBS");
                                        }
                                        catch (Exception err)
                                        {
                                            //Nothing to do, Exit gracefully
                                        }
                                    }
                                }
                                else if (e.Node.GetValue("DOC_NO") != null && e.Node.GetValue("DOC_NO").ToString().Trim().Length == 0 &&
                                    oDrSelectedRow["DOC_NO"] != null && oDrSelectedRow["DOC_NO"].ToString().Trim().Length > 0)
                                {
                                    NucleusEnumerators.ReturnCode_Nucleus eCode = new NucleusEnumerators.ReturnCode_Nucleus();
                                    // The number was cleared on the node, so only the snapshot's
                                    // old number is marked deleted.
                                    eCode = nucNumberGenerator.MarkDeletedNumbers(oDrSelectedRow["DOC_NO"].ToString(), 0, ref r);
                                    if (eCode != NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                                    {
                                        try
                                        {
                                            oTools.ErrorLog(r, r, " xtlTasks_ValidateNode", this.Name, " WBS");
                                        }
                                        catch (Exception err)
                                        {
                                            //Nothing to do, Exit gracefully
                                        }
                                    }
                                }
                            }

                            // Same three cases as DOC_NO, applied to the client document number
                            // and guarded by the snapshot having that column.
                            if (oDrSelectedRow.Table.Columns.Contains("CLIENT_DOC_NO"))
                            {
                                if (e.Node.GetValue("CLIENT_DOC_NO") != null && e.Node.GetValue("CLIENT_DOC_NO").ToString().Trim().Length > 0 &&
                                    oDrSelectedRow["CLIENT_DOC_NO"] != null && oDrSelectedRow["CLIENT_DOC_NO"].ToString().Trim().Length > 0 &&
                                    !e.Node.GetValue("CLIENT_DOC_NO").ToString().Trim().Equals(oDrSelectedRow["CLIENT_DOC_NO"].ToString().Trim()))
                                {
                                    NucleusEnumerators.ReturnCode_Nucleus eCode = new NucleusEnumerators.ReturnCode_Nucleus();
                                    eCode = nucNumberGenerator.UpdateNumberGenerationStatus(e.Node.GetValue("CLIENT_DOC_NO").ToString(), 0, iRevisionNo, ref r);
                                    if (eCode != NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                                    {
                                        try
                                        {
                                            oTools.ErrorLog(r, r, " xtlTasks_ValidateNode", this.Name, " WBS");
                                        }
                                        catch (Exception err)
                                        {
                                            //Nothing to do, Exit gracefully
                                        }
                                    }

                                    eCode = nucNumberGenerator.MarkDeletedNumbers(oDrSelectedRow["CLIENT_DOC_NO"].ToString(), 0, ref r);
                                    if (eCode != NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                                    {
                                        try
                                        {
                                            oTools.ErrorLog(r, r, " xtlTasks_ValidateNode", this.Name, " WBS");
                                        }
                                        catch (Exception err)
                                        {
                                            //Nothing to do, Exit gracefully
                                        }
                                    }
                                }
                                else if (e.Node.GetValue("CLIENT_DOC_NO") != null && e.Node.GetValue("CLIENT_DOC_NO").ToString().Trim().Length > 0 &&
                                    oDrSelectedRow["CLIENT_DOC_NO"] != null && oDrSelectedRow["CLIENT_DOC_NO"].ToString().Trim().Length == 0)
                                {
                                    //Number assignment
                                    NucleusEnumerators.ReturnCode_Nucleus eCode = new NucleusEnumerators.ReturnCode_Nucleus();
                                    eCode = nucNumberGenerator.UpdateNumberGenerationStatus(e.Node.GetValue("CLIENT_DOC_NO").ToString(), 0, iRevisionNo, ref r);
                                    if (eCode != NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                                    {
                                        try
                                        {
                                            oTools.ErrorLog(r, r, " xtlTasks_ValidateNode", this.Name, " WBS");
                                        }
                                        catch (Exception err)
                                        {
                                            //Nothing to do, Exit gracefully
                                        }
                                    }
                                }
                                else if (e.Node.GetValue("CLIENT_DOC_NO") != null && e.Node.GetValue("CLIENT_DOC_NO").ToString().Trim().Length == 0 &&
                                    oDrSelectedRow["CLIENT_DOC_NO"] != null && oDrSelectedRow["CLIENT_DOC_NO"].ToString().Trim().Length > 0)
                                {
                                    NucleusEnumerators.ReturnCode_Nucleus eCode = new NucleusEnumerators.ReturnCode_Nucleus();
                                    eCode = nucNumberGenerator.MarkDeletedNumbers(oDrSelectedRow["CLIENT_DOC_NO"].ToString(), 0, ref r);
                                    if (eCode != NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                                    {
                                        try
                                        {
                                            oTools.ErrorLog(r, r, " xtlTasks_ValidateNode", this.Name, " WBS");
                                        }
                                        catch (Exception err)
                                        {
                                            //Nothing to do, Exit gracefully
                                        }
                                    }
                                }
                            }

                            // Same three cases again for the vendor document number.
                            if (oDrSelectedRow.Table.Columns.Contains("VENDOR_DOC_NO"))
                            {
                                if (e.Node.GetValue("VENDOR_DOC_NO") != null && e.Node.GetValue("VENDOR_DOC_NO").ToString().Trim().Length > 0 &&
                                    oDrSelectedRow["VENDOR_DOC_NO"] != null && oDrSelectedRow["VENDOR_DOC_NO"].ToString().Trim().Length > 0 &&
                                    !e.Node.GetValue("VENDOR_DOC_NO").ToString().Trim().Equals(oDrSelectedRow["VENDOR_DOC_NO"].ToString().Trim()))
                                {
                                    NucleusEnumerators.ReturnCode_Nucleus eCode = new NucleusEnumerators.ReturnCode_Nucleus();
                                    eCode = nucNumberGenerator.UpdateNumberGenerationStatus(e.Node.GetValue("VENDOR_DOC_NO").ToString(), 0, iRevisionNo, ref r);
                                    if (eCode != NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                                    {
                                        try
                                        {
                                            oTools.ErrorLog(r, r, " xtlTasks_ValidateNode", this.Name, " WBS");
                                        }
                                        catch (Exception err)
                                        {
                                            //Nothing to do, Exit gracefully
                                        }
                                    }

                                    eCode = nucNumberGenerator.MarkDeletedNumbers(oDrSelectedRow["VENDOR_DOC_NO"].ToString(), 0, ref r);
                                    if (eCode != NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                                    {
                                        try
                                        {
                                            oTools.ErrorLog(r, r, " xtlTasks_ValidateNode", this.Name, " WBS");
                                        }
                                        catch (Exception err)
                                        {
                                            //Nothing to do, Exit gracefully
                                        }
                                    }
                                }
                                else if (e.Node.GetValue("VENDOR_DOC_NO") != null && e.Node.GetValue("VENDOR_DOC_NO").ToString().Trim().Length > 0 &&
                                    oDrSelectedRow["VENDOR_DOC_NO"] != null && oDrSelectedRow["VENDOR_DOC_NO"].ToString().Trim().Length == 0)
                                {
                                    //Number assignment
                                    NucleusEnumerators.ReturnCode_Nucleus eCode = new NucleusEnumerators.ReturnCode_Nucleus();
                                    eCode = nucNumberGenerator.UpdateNumberGenerationStatus(e.Node.GetValue("VENDOR_DOC_NO").ToString(), 0, iRevisionNo, ref r);
                                    if (eCode != NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                                    {
                                        try
                                        {
                                            oTools.ErrorLog(r, r, " xtlTasks_ValidateNode", this.Name, " WBS");
                                        }
                                        catch (Exception err)
                                        {
                                            //Nothing to do, Exit gracefully
                                        }
                                    }
                                }
                                else if (e.Node.GetValue("VENDOR_DOC_NO") != null && e.Node.GetValue("VENDOR_DOC_NO").ToString().Trim().Length == 0 &&
                                    oDrSelectedRow["VENDOR_DOC_NO"] != null && oDrSelectedRow["VENDOR_DOC_NO"].ToString().Trim().Length > 0)
                                {
                                    NucleusEnumerators.ReturnCode_Nucleus eCode = new NucleusEnumerators.ReturnCode_Nucleus();
                                    eCode = nucNumberGenerator.MarkDeletedNumbers(oDrSelectedRow["VENDOR_DOC_NO"].ToString(), 0, ref r);
                                    if (eCode != NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                                    {
                                        try
                                        {
                                            oTools.ErrorLog(r, r, " xtlTasks_ValidateNode", this.Name, " WBS");
                                        }
                                        catch (Exception err)
                                        {
                                            //Nothing to do, Exit gracefully
                                        }
                                    }
                                }
                            }


                        }
                        catch (Exception err)
                        {
                            try
                            {
                                // Any exception in the number bookkeeping is logged and not shown,
                                // because the task itself has already been saved at this point.
                                oTools.ErrorLog(err.ToString(), err.Message, " xtlTasks_ValidateNode", this.Name, " WBS");
                            }
                            catch (Exception err1)
                            {
                                //Nothing to do. Exit gracefully.
                            }
                        }


                    }
                }
                // Resets the cursor on the normal path; every catch path resets it as well.
                Cursor.Current = Cursors.Default;
            }
            catch (Exception eUI)
            {
                Cursor.Current = Cursors.Default;
                if (p == 1)
                {
                    oTools.DBTransaction("R", ref r);
                }
                // Shows the revision-number refusal, GetData errors and any other unexpected
                // exception as a warning.
                MessageBox.Show(eUI.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Restores the event handling turned off at the start.
                EnableDisableWbsEvents(true, 0);
                xtlTasks.AfterExpand -= new DevExpress.XtraTreeList.NodeEventHandler(xtlTasks_AfterExpand);
                // Removing AfterExpand before adding it leaves exactly one subscription. This
                // holds whether it was detached before the save or never detached because an early
                // path skipped that step.
                xtlTasks.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(xtlTasks_AfterExpand);
                // Clears the date flag so the next validation does not re-run the link check
                // unless the date is edited again.
                bIsSchDateChanged = false;
            }
        }

        /// <summary>
        /// Sets up the numeric editor on the CUST_WEIGHTAGE column. The grid view's column is used
        /// when iActiveView and iAdvancedView are both 1; in every other case the tree list's
        /// column is used. Errors are written to the error log and are not shown to the user.
        /// </summary>
        private void WeightageChanged()
        {
            if (iActiveView == 1 && iAdvancedView == 1)
            {
                try
                {
                    DevExpress.XtraGrid.Columns.GridColumn oColumn0 = gvTasks.Columns["CUST_WEIGHTAGE"];                    
                    oColumn0.OptionsColumn.AllowEdit = false;
                    oColumn0.ColumnEdit = riseWeightage;
                    oColumn0.OptionsColumn.AllowEdit = true;
                    riseWeightage.IsFloatValue = true;
                    riseWeightage.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                    string sMask = string.Empty;
                    // The two loops build the mask "#####.###": up to five digits before the point
                    // and three after, so 12345.678 fits but 123456 does not.
                    for (int i = 0; i < 5; i++)
                    {
                        sMask += "#";
                    }
                    sMask += ".";
                    for (int i = 0; i < 3; i++)
                    {
                        sMask += "#";
                    }

                    riseWeightage.Mask.EditMask = sMask;
                    oColumn0.OptionsColumn.AllowEdit = true;
                }
                catch (Exception err)
                {
                    try
                    {
                        // A missing column or editor failure only lands in the error log; the
                        // column keeps whatever editor it had.
                        oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "WBS");
                    }
                    catch
                    {

                    }

                }

            }
            else
            {
                try
                {
                    TreeListColumn oColumn0 = xtlTasks.Columns["CUST_WEIGHTAGE"];

                    oColumn0.OptionsColumn.AllowEdit = false;                    
                    oColumn0.ColumnEdit = riseWeightage;
                    oColumn0.OptionsColumn.AllowEdit = true;                    
                    riseWeightage.IsFloatValue = true;
                    riseWeightage.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                    string sMask = string.Empty;
                    for (int i = 0; i < 5; i++)
                    {
                        sMask += "#";
                    }
                    sMask += ".";
                    for (int i = 0; i < 3; i++)
                    {
                        sMask += "#";
                    }

                    riseWeightage.Mask.EditMask = sMask;
                    oColumn0.OptionsColumn.AllowEdit = true;
                }
                catch (Exception err)
                {
                    try
                    {
                        // Same handling as the grid branch, with the method name recorded in the
                        // log entry.
                        oTools.ErrorLog(err.ToString(), err.Message, "WeightageChanged", this.Name, "WBS");
                    }
                    catch
                    {

                    }

                }
            }
        }

        /// <summary>
        /// Writes the "scheduled and baselined" log entry for the current WBS together with the
        /// issue level, and returns the error text that WriteLog filled by reference.
        /// </summary>
        private string WriteOperationLog(string sErr)
        {
            try
            {
                int iIssueLevel = 0;
                // An empty issue-level box gives level 0.
                if (txtIssueLevel.Text != string.Empty && txtIssueLevel.Text != "")
                {
                    // Non-numeric text such as "A" makes Convert throw. The catch then logs the
                    // error, no baseline entry is written, and sErr is returned as it came in.
                    iIssueLevel = Convert.ToInt32(txtIssueLevel.Text);
                }
                oTools.WriteLog(Shared.Enumerators.LogOperations.WBS_Baseline, Shared.Enumerators.Objects.WBS, iWBS_ID, 0, 0, "WBS Scheduled and Baselined", iIssueLevel, ref sErr);
            }
            catch (Exception errm)
            {
                try
                {
                    oTools.ErrorLog(errm.ToString(), errm.Message, "Operation Log Wbs Scheduled ", "frmWbsMain", " WorkBreakDown");
                }
                catch
                {
                }
            }
            return sErr;
        }
        /// <summary>
        /// Sets editability from the edit permission and stores a detached copy of the focused row
        /// in oDrSelectedRow. ImportRow into a cloned table makes a separate row, so later edits on
        /// the node do not change it; ValidateNode relies on this to tell old values from new ones.
        /// </summary>
        private void xtlTasks_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            bool isAllowEditErrorComment = false;
            int iWBSId = -1;
            try
            {
                if (e.Node != null)
                {
                    if (bEdit_Wbs_Permission)                    
                          xtlTasks.OptionsBehavior.Editable = true;                        
                    else                    
                          xtlTasks.OptionsBehavior.Editable = false;                    
        
                    DataRowView oDrvTemp = xtlTasks.GetDataRecordByNode(e.Node) as DataRowView;
                    DataRow oDrTask = oDrvTemp.Row;

                    DataTable odtTask = new DataTable();
                    odtTask = oDsTasks.Tables["TASKS"].Clone();
                    odtTask.ImportRow(oDrTask);
                    oDrSelectedRow = odtTask.Rows[0];
                }
                else
                {
                    // With no focused node the snapshot is cleared, so ValidateNode skips all of
                    // its work until another node is focused.
                    oDrSelectedRow = null;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {

            }

        }

        /// <summary>
        /// NoAction stops the tree list from showing its own message or dialog for an invalid node;
        /// ValidateNode reports problems itself through MessageBox.
        /// </summary>
        private void xtlTasks_InvalidNodeException(object sender, DevExpress.XtraTreeList.InvalidNodeExceptionEventArgs e)
        {
            try
            {
                e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.NoAction;
            }
            catch (Exception err)
            {
            }
        }

        /// <summary>
        /// Reacts to single cell edits. It flags scheduled finish date changes for the link check
        /// in ValidateNode, moves finish dates with no time part to the end of that day, and keeps
        /// the sheet number's editability in line with the document number.
        /// </summary>
        private void xtlTasks_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                if (e.Column == tlcSchFinishDate)
                {
                    bIsSchDateChanged = true;
                    // A DBNull value converts to "", so TryParse fails and leaves MinValue, which
                    // the next check skips.
                    if (e.Node.GetValue("FORECAST_FINISH_DATE") != null)
                    {
                        System.DateTime oFinishDate;
                        oFinishDate = new System.DateTime();
                        System.DateTime.TryParse(e.Node.GetValue("FORECAST_FINISH_DATE").ToString(), out oFinishDate);
                        if (!oFinishDate.Equals(System.DateTime.MinValue))
                        {
                            // Only a midnight time is adjusted. For example, a date entered as
                            // 00:00:00 becomes 23:59:59 of the same day, while 14:30:00 is left
                            // alone.
                            if (oFinishDate.TimeOfDay.Equals(System.TimeSpan.Zero))
                            {
                                System.DateTime oTemp = oFinishDate.AddHours(23);
                                oTemp = oTemp.AddMinutes(59);
                                oFinishDate = oTemp.AddSeconds(59);
                                e.Node.SetValue("FORECAST_FINISH_DATE", oFinishDate);
                            }
                        }
                    }
                }

                // Same end-of-day rule for the internal finish date, but this column does not set
                // the schedule-change flag.
                if (e.Column == tlcIntFinishDate)
                {
                    if (e.Node.GetValue("INTR_FINISH_DATE") != null)
                    {
                        System.DateTime oFinishDate;
                        oFinishDate = new System.DateTime();
                        System.DateTime.TryParse(e.Node.GetValue("INTR_FINISH_DATE").ToString(), out oFinishDate);
                        if (!oFinishDate.Equals(System.DateTime.MinValue))
                        {
                            if (oFinishDate.TimeOfDay.Equals(System.TimeSpan.Zero))
                            {
                                System.DateTime oTemp = oFinishDate.AddHours(23);
                                oTemp = oTemp.AddMinutes(59);
                                oFinishDate = oTemp.AddSeconds(59);
                                e.Node.SetValue("INTR_FINISH_DATE", oFinishDate);
                            }
                        }
                    }
                }

                if (e.Column == tlcDocNo)
                {
                    // Same rule as in ValidateNode: the sheet number is editable only while DOC_NO
                    // is non-blank and the document number column is editable.
                    if (e.Node.GetValue("DOC_NO").ToString().Trim() != "" && tlcDocNo.OptionsColumn.AllowEdit)
                    {
                        tlcSheetNo.OptionsColumn.AllowEdit = true;
                    }
                    else
                    {
                        tlcSheetNo.OptionsColumn.AllowEdit = false;

                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Runs the node validation on the focused node when the tree list is validated, but only
        /// when iActiveView is 0. It then clears oDsTreeListError whether or not the save failed.
        /// Exceptions are swallowed and e.Cancel is never set, so focus is never held back.
        /// </summary>
        private void xtlTasks_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (xtlTasks.FocusedNode != null)
                {
                    DevExpress.XtraTreeList.ValidateNodeEventArgs oEvtArgs = new DevExpress.XtraTreeList.ValidateNodeEventArgs(xtlTasks.FocusedNode);
                    if (iActiveView == 0) xtlTasks_ValidateNode(sender, oEvtArgs);
                    oDsTreeListError = null;
                }
            }
            catch { }
        }
        #endregion

        private void tsFindTask_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
        }

    }
}
