/*
 * Event handlers and one validation helper for the task details form. They check a task's
 * dependency relations before its workflow starts, schedule a single task, add correspondences,
 * remove a related document or correspondence, build tooltips for association columns and keep the
 * document-number fields consistent with each other. Most handlers work on form-level state such
 * as oDrTaskRow, oDsObjects, oDsCorrespondence, iTask_ID and the old-revision flag. They change
 * field values and editability through GetValue and SetValue on UI customization entries keyed by
 * field name. Guards run first and return after a message box, and most handlers catch their own
 * exceptions and pass them to oTools.ErrorLog.
 */
#region using
using System;
using System.Data;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraNavBar;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

using EPCBL;
using Lassalle.Flow;

using Microsoft.CSharp;

using Nucleus.Shared;

using Transmittal = TransmittalProperty.Transmittal;

using WMsg;
#endregion
 
namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {      
        /// <summary>
        /// Reads every TASK_RELATIONSHIP row of the current task and looks up each related task's
        /// STATUS and TASK_NAME in WBS_DETAILS. It stops at the first relation that blocks a start,
        /// shows why, and writes 0 to the form field iStartWF. The local it returns is not changed
        /// anywhere below, so callers learn the outcome from iStartWF and not from the return
        /// value.
        /// </summary>
        private int ValidateStartWF()
        {
            // Stays at its initial -1 on every path, including the early exit through the catch.
            int iValidateStartWF = -1;
            try
            {
                string[] sQuery = new string[1];
                string sErr = string.Empty;
                DataSet oDs = null;
                DataSet oDsOut = null;
                // The task id is passed through oTools.ConvertToInt before it is concatenated into
                // the SQL, so the filter is always a number.
                sQuery[0] = "*,SELECT * FROM TASK_RELATIONSHIP WHERE TASK_ID=" + oTools.ConvertToInt(oDrTaskRow["TASK_ID"].ToString());

                if (oTools.GetData(oTools.Native, sQuery, ref oDs, ref sErr) < 0)
                {
                }
                if (oDs != null && oDs.Tables.Count > 0)
                {          
                    if (oDs.Tables[0].Rows.Count > 0)
                    {
                        // Relations are checked in the order the query returns them, and only the
                        // first blocking one is reported.
                        foreach (DataRow dr in oDs.Tables[0].Rows)
                        {
                            // Rows with an empty relation type are skipped, and so are types other
                            // than the two labels matched below, so those relations never block a
                            // start.
                            if (!dr["RELATE_TASK_TYPE"].ToString().Equals(""))
                            {
                                    switch (dr["RELATE_TASK_TYPE"].ToString())
                                    {
                                        case "Finish-to-Start (FS)":
                                            // The same oDsOut and sQuery are reused for each
                                            // related task, and each GetData call refills them.
                                            sQuery[0] = "*,SELECT STATUS,TASK_NAME FROM WBS_DETAILS WHERE TASK_ID = " + oTools.ConvertToInt(dr["RELATE_TASK_ID"].ToString())??"";
                                            if (oTools.GetData(oTools.Native, sQuery, ref oDsOut, ref sErr) < 0)
                                            { }
                                            if (oDsOut != null && oDsOut.Tables.Count > 0 && oDsOut.Tables[0].Rows.Count > 0)
                                            {
                                                // Any STATUS text other than "4" blocks the start,
                                                // and the message names the related task as not
                                                // completed.
                                                if (!oDsOut.Tables[0].Rows[0]["STATUS"].ToString().Equals("4"))
                                                {
                                                    MessageBox.Show("Task '" + oDrTaskRow["TASK_NAME"].ToString() + "' cannot be started, since the task '" + oDsOut.Tables[0].Rows[0]["TASK_NAME"].ToString() + "' is not completed.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                    iStartWF = 0;
                                                    // The empty exception jumps straight to the empty
                                                    // catch, ending both the loop and the method right
                                                    // after the message.
                                                    throw new Exception("");
                                                }
                                            }
                                            else
                                            {
                                                // A relation whose related task id finds no
                                                // WBS_DETAILS row also blocks the start.
                                                MessageBox.Show("Unable to identify the related task. It might be a deleted task. The task cannot be started.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                iStartWF = 0;
                                                throw new Exception("");
                                            }
                                            break;

                                        // For Start-to-Start, only STATUS "0" or "1" blocks; every
                                        // other status, "4" included, lets the loop continue.
                                        case "Start-to-Start (SS)":
                                            sQuery[0] = "*,SELECT STATUS,TASK_NAME FROM WBS_DETAILS WHERE TASK_ID = " + oTools.ConvertToInt(dr["RELATE_TASK_ID"].ToString())??"";
                                            if (oTools.GetData(oTools.Native, sQuery, ref oDsOut, ref sErr) < 0)
                                            { }
                                            if (oDsOut != null && oDsOut.Tables.Count > 0 && oDsOut.Tables[0].Rows.Count > 0)
                                            {
                                                if (oDsOut.Tables[0].Rows[0]["STATUS"].ToString().Equals("0") || oDsOut.Tables[0].Rows[0]["STATUS"].ToString().Equals("1"))
                                                {
                                                    MessageBox.Show("Task '" + oDrTaskRow["TASK_NAME"].ToString() + "' cannot be started, since the task '" + oDsOut.Tables[0].Rows[0]["TASK_NAME"].ToString() + "' is not started.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                    iStartWF = 0;
                                                    throw new Exception("");
                                                }
                                            }
                                            else
                                            {
                                                MessageBox.Show("Unable to identify the related task. It might be a deleted task. The task cannot be started.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                iStartWF = 0;
                                                throw new Exception("");
                                            }
                                            break;
                                    }
                            }
                        }
                    }
                }
            }
            catch
            { }
            // Returns the unchanged local whether the relations passed, blocked, or the query
            // failed.
            return iValidateStartWF;
        }
                 
        /// <summary>
        /// Saves the form's current entries and schedules just this task. While the save runs,
        /// iScheduleOnly is 1, and the task is approved only when the save reports success through
        /// iUpdateSucceeded.
        /// </summary>
        private void nbiSchedule_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // Method to Schedule a Task Alone & not as the part of Task Genration
         
            string sDateErr = string.Empty;
            string sFinishDate =string.Empty;
            
            try
            {
                // GetDate must return exactly 1. The date string it fills is used below as both
                // the planned start and the planned finish date.
                if (oWBSFunctions.GetDate(ref sFinishDate, ref sDateErr) != 1) throw (new Exception(sDateErr));

                // A task that has no id or row yet, or a form still in Add mode, cannot be
                // scheduled on its own.
                if (iTask_ID == 0 || oDrTaskRow == null || eOperationMode == OperationMode.Add)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17257"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // deny schedule in case of old revision
                if (bIsCalledForOldRevision)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Set before ProcessOkApply so that the save can tell it runs as part of a
                // schedule-only request. iUpdateSucceeded is cleared so that a stale 1 from an
                // earlier save cannot trigger approval.
                iScheduleOnly = 1;
                iUpdateSucceeded = 0;
                ProcessOkApply(OperationRequested.Apply);  // just update the entry in UI               
                
                // Approval runs only when the flag reads 1 after the save.
                if (iUpdateSucceeded == 1)
                {
                    ApproveTasks(false);
                }

                // A read-only plan date column is filled from the fetched date, because the user
                // cannot type it there.
                if (gvScheduleGen.Columns["PLAN_START_DATE"].OptionsColumn.AllowEdit == false)
                {
                    // Writes to the first row of the TASKS table and then accepts changes, so the
                    // grid shows the date without the row counting as an unsaved edit.
                    oDsScheduledDetails.Tables["TASKS"].Rows[0]["PLAN_START_DATE"] = Convert.ToDateTime(sFinishDate);
                    oDsScheduledDetails.AcceptChanges();
                    gcSchedule.RefreshDataSource();
                }
                if (gvScheduleGen.Columns["PLAN_FINISH_DATE"].OptionsColumn.AllowEdit == false)
                {
                    // Gets the same fetched date as the start date above, so with both columns
                    // read-only the task starts and finishes on one day.
                    oDsScheduledDetails.Tables["TASKS"].Rows[0]["PLAN_FINISH_DATE"] = Convert.ToDateTime(sFinishDate);
                    oDsScheduledDetails.AcceptChanges();
                    gcSchedule.RefreshDataSource();
                }

                // if UIC value is 1, gcAttach will be checked, otherwise unchecked, so, the column needs to be able to check/uncheck 
                if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1")
                    gcDocCreated.OptionsColumn.AllowEdit = true;
                else gcDocCreated.OptionsColumn.AllowEdit = false;

                // Cleared again so that a later save elsewhere on the form does not see this run's
                // success.
                iUpdateSucceeded = 0;
            }
            catch (Exception ex)
            {
                // Any failure, including a GetDate result other than 1, shows one general warning.
                // The detail goes only to the error log.
                MessageBox.Show("Error while scheduling the task.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch
                { }
            }
            finally
            {
                // Runs on every exit, the early returns included, so later saves never run in
                // schedule-only mode.
                iScheduleOnly = 0;
            }
        }

        /// <summary>
        /// Adds several correspondences to the current task and then reloads the correspondence
        /// display. Guards check for a saved task, a current revision and edit permission, in that
        /// order.
        /// </summary>
        private void multipleCorrespondencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int iAddMultipleCorrespondence = -1;
            string sErr = string.Empty;
            try
            {
                
                // Zero or negative ids mean the task has not been saved yet.
                if (iTask_ID <= 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17161"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (bIsCalledForOldRevision)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                //If View mode
                if (Det_Edit_Perm == Details_Edit_Permission.No_Permission)
                {
                    // With no edit permission the message names the first missing right: WBS edit
                    // before task edit. If both rights are present, it returns without any
                    // message.
                    if (!b_CanEditWbs)
                        MessageBox.Show(sDenyWbsEditMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else if (!b_CanEditTask)
                        MessageBox.Show(sDenyTaskGenoMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // AddMulitpleCorrespondence must return 1. Any other result becomes an exception
                // carrying sErr, which is logged but not shown.
                iAddMultipleCorrespondence = AddMulitpleCorrespondence(ref sErr);
                if (iAddMultipleCorrespondence != 1) throw (new Exception(sErr));
                // Reloads the display only after a successful add.
                Display_Correspondence();

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakDown");
                }
                catch
                { }
            }
            finally { gvCorrespondence.ExpandAllGroups(); }
        }

        /// <summary>
        /// Removes one related document or one correspondence, depending on the selected tab. It
        /// calls DocumentTools.Remove and then rebuilds the task's document flags, the
        /// document-number field states and the PERCENT_COMPLETED field from what remains.
        /// </summary>
        private void cmnuDelete_Click(object sender, EventArgs e)
        {
            // Replaced on the related-item path by a copy of the grid's table, so a tab other than
            // the two handled below leaves dr null and ends the handler.
            DataTable dt = new DataTable();
            DataRow dr = null;
            int iRemove = -1;
            string[] sAssociations = new string[1];
            string[] sTaskProgress = new string[1];
            DataRow[] dtRow = null;
            decimal dblProgressValue = 0;
            // Overwritten by the focused view of gdcDoc before it is used.
            GridView gvTemp = new GridView();
            bool bIsCorrespondence = false;
            // Passes the form's oTools by reference, so Remove works against the same tools
            // instance as the form.
            Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
            int iCorrId = 0;
            try
            {
                // Selection is read from gvMainDoc here and read again from the focused view of
                // gdcDoc before its rows are copied, so the row indexes match gvTemp.
                int[] iRowIndexs = gvMainDoc.GetSelectedRows();
                // The status message and wait cursor are set before the guards, so they are in
                // place even when a guard returns.
                oTools.Msg("Documents Delete...");                
                Cursor.Current = Cursors.WaitCursor;              
                if (bIsCalledForOldRevision)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Related items: exactly one selected row is allowed, and it must be a Document
                // object.
                if (xtcTaskProperties.SelectedTabPage == xtpRelatedItem)
                {
                    // The focused view can be a detail view of gdcDoc, so its selection is used in
                    // place of gvMainDoc's.
                    gvTemp = gdcDoc.FocusedView as GridView;
                    // A negative first selected handle means only a group row is selected.
                    if (gvTemp.FocusedValue == null || gvTemp.SelectedRowsCount < 1 || gvTemp.GetSelectedRows()[0] < 0)
                    {
                        MessageBox.Show("Please select at least one item.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (gvTemp.FocusedValue != null)
                    {
                        if (gvTemp.SelectedRowsCount > 1)
                        {
                            MessageBox.Show("Please select only one item.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        else if (gvTemp.SelectedRowsCount == 1)
                        {
                            dr = gvTemp.GetDataRow(gvTemp.GetSelectedRows()[0]);
                            // OBJECT_TYPE is compared as an integer against the Document enum
                            // value. A non-numeric value throws and is logged.
                            if (Convert.ToInt32(dr["OBJECT_TYPE"].ToString()) != (int)Shared.Enumerators.WorkBreakdown.ObjectType.Document)
                            {
                                MessageBox.Show("Selected object is not a document.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                    }
                    if (gvTemp == null || gvTemp.RowCount == 0 || gvTemp.SelectedRowsCount == 0)
                        return;
                    iRowIndexs = gvTemp.GetSelectedRows();
                    // ToTable followed by Rows.Clear keeps the view's columns but none of its
                    // rows. The selected rows are then imported into it, so dr below belongs to
                    // this copy and not to oDsObjects.
                    dt = ((DataView)gvTemp.DataSource).ToTable();
                    dt.Rows.Clear();
                    for (int Count = 0; Count < iRowIndexs.Length; Count++)
                    {
                        // Group rows have negative handles and carry no data row, so they are
                        // skipped.
                        if (iRowIndexs[Count] < 0)
                            continue;
                       
                        try
                        {
                            // A row that fails to import is skipped; if none import, the count
                            // check below ends the handler.
                            dt.ImportRow(gvTemp.GetDataRow(iRowIndexs[Count]));
                        }
                        catch
                        {
                        }
                    }
                    if (dt.Rows.Count == 0)
                        return;
                    dr = dt.Rows[0];
                }

                // added for correspondence related changes
                else if (xtcTaskProperties.SelectedTabPage == xtpCorrespondence)
                {
                    // Correspondence: the tree must have nodes and exactly one selected node.
                    if (xtlCorrespondance.Nodes.Count <= 0)
                    {
                        MessageBox.Show("Correspondence does not exist for this task", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    if (xtlCorrespondance.Selection.Count == 0)
                    {
                        MessageBox.Show("Please select a correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if (xtlCorrespondance.Selection.Count > 1)
                    {
                        MessageBox.Show("Please select only one correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    bIsCorrespondence = true;
                    // A zero IDOC_ID, or a value ConvertToInt turns into 0, stops the delete
                    // silently.
                    int iIdocId = oTools.ConvertToInt((xtlCorrespondance.Selection[0]["IDOC_ID"]).ToString());
                    if (iIdocId == 0)
                        return;
                    // Kept so that the same CORR_ID node can be selected again after the tree is
                    // reloaded below.
                    iCorrId = oTools.ConvertToInt((xtlCorrespondance.Selection[0]["DUMMY_CHILD"]).ToString());
                    // The id is an integer, so the filter expression compares numbers. A missing
                    // row stops the handler silently.
                    DataRow[] row = oDsCorrespondence.Tables[0].Select("IDOC_ID=" + iIdocId);
                    if (row.Length == 0)
                        return;
                    dr = row[0];
                }
                if (dr == null)
                    return;
                // Related items pass OBJECT_ID to Remove and correspondences pass IDOC_ID. Both
                // are parsed from text with Convert.ToInt32.
                int iSelectedVal = -1;
                if (xtcTaskProperties.SelectedTabPage == xtpRelatedItem)
                    iSelectedVal = Convert.ToInt32(dr["OBJECT_ID"].ToString());
                else if (xtcTaskProperties.SelectedTabPage == xtpCorrespondence)
                    iSelectedVal = Convert.ToInt32(dr["IDOC_ID"].ToString());
                 // Remove reports -1 with a reason in sErr, 0 to stop without a message, or 1 for
                 // a removal that is confirmed with a message. It also returns the task's new
                 // progress through dblProgressValue.
                 iRemove = oDocumentTools.Remove(iSelectedVal, true, bIsCorrespondence, ref dblProgressValue, ref sErr, "remove");
                 if (iRemove == -1)
                 {
                     MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                     return;
                 }
                 if (iRemove == 0)
                 {
                     return;
                 }
                 // A result other than -1, 0 or 1 carries on with the updates below, but no
                 // confirmation is shown.
                 if (iRemove == 1)
                 {
                     MessageBox.Show(oTools.GetMessage("Document is removed from 'WRENCH'", 708005, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                 }
                 if (xtcTaskProperties.SelectedTabPage == xtpRelatedItem)
                 {
                     // Deletes only the row in the copied table built above; the bound row in
                     // oDsObjects is found and deleted next.
                     dr.Delete();
                     // A primary key on OBJECT_ID is needed for Rows.Find. If no row has the id,
                     // Find returns null, the Delete call throws, and the outer catch logs it.
                     oDsObjects.Tables[0].PrimaryKey = new DataColumn[] { oDsObjects.Tables[0].Columns["OBJECT_ID"] };
                     oDsObjects.Tables[0].Rows.Find(iSelectedVal).Delete();
                     oDsObjects.AcceptChanges();
                     // Counts the remaining links of type 0 after the delete. The branches below
                     // choose the task's HAS_DOCUMENT value and field states from this count and
                     // from the document-task setting.
                     dtRow = oDsObjects.Tables[0].Select("LINK_TYPE=0");
                     // On a document task with no related rows left, HAS_DOCUMENT becomes 0, the
                     // creation date is cleared and the number fields are opened up again.
                     if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1" && oDsObjects.Tables[0].Rows.Count == 0)
                     {
                         if (oDrTaskRow != null)
                         {
                             oDrTaskRow["HAS_DOCUMENT"] = 0;
                             oDrTaskRow["DOC_CREATED_ON"] = DBNull.Value;
                             oDrTaskRow.AcceptChanges();

                             // Both client and vendor numbers are enabled first; the checks below
                             // then lock each one that already holds text.
                             SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                             SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);

                             // Each number field is locked once it has a value, so an entered
                             // number is not changed while the task has no document.
                             if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                             {
                                 SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                             }
                             else
                             {
                                 SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                             }

                             if (GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                             {
                                 SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                             }
                             else
                             {
                                 SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                             }
                             if (GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                             {
                                 SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                             }
                             else
                             {
                                 SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                             }
                             // SHEET_NO is editable only while DOC_NO has text, for example DOC_NO
                             // "A-1" enables it and an empty DOC_NO disables it.
                             if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                             {
                                 SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                             }
                             else
                             {
                                 SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                             }
                         }
                     }
                     else if (dtRow.Length == 0)
                     {
                         // Reached when no type-0 link remains, with either other rows still
                         // present or the document-task setting not "1". HAS_DOCUMENT becomes 3
                         // and every number field is enabled.
                         oDrTaskRow["HAS_DOCUMENT"] = 3;
                         oDrTaskRow.AcceptChanges();
                         SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                         SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                         SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                         SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                         SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                         if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                         {
                             SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                         }
                         else
                         {
                             SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                         }
                     }
                     else
                     {
                         // Type-0 links still remain, so only HAS_DOCUMENT is updated and the
                         // field states stay as they were.
                         oDrTaskRow["HAS_DOCUMENT"] = 3;
                         oDrTaskRow.AcceptChanges();
                     }

                     // A RelatedObjectRouted result of 1 locks manual progress entry; any other
                     // result unlocks it.
                     if (RelatedObjectRouted(iTask_ID) == 1)
                     {

                         SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);

                     }
                     else
                     {

                         SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                     }
                     // A progress of 100 is written as an integer and locks the field, and it
                     // marks the task complete through iTaskCompleted.
                     if (dblProgressValue == 100)
                     {

                         SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), (int)dblProgressValue, ref sUICErr);
                         SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);

                         iTaskCompleted = 1;
                     }
                     else if (dblProgressValue > 0)
                     {
                         // A partial value such as 40.5 is written as the decimal itself. A zero
                         // progress leaves the current value unchanged.
                         SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), dblProgressValue, ref sUICErr);
                     }
                     string sLogErr = string.Empty;
                     // Only the related-item path writes this update log entry; correspondence
                     // deletes are not logged here.
                     oTools.WriteLog(Shared.Enumerators.LogOperations.UPDATED, Shared.Enumerators.Objects.DOCUMENT, iTask_ID, iTaskRevNo, 0, "Related item deleted", ref sLogErr);
                 }
                 // added new block for deleting correspondence
                 else if (xtcTaskProperties.SelectedTabPage == xtpCorrespondence)
                 {
                     // Reloads the correspondences and selects again the node with the removed
                     // item's CORR_ID, or the first node when none was recorded. Errors here are
                     // ignored so that the field updates below still run.
                     try
                     {
                         Display_Correspondence();
                         xtlCorrespondance.ExpandAll();
                         TreeListNode node=null;
                         if (iCorrId > 0)
                         {
                             xtlCorrespondance.Selection.Clear();
                             // FindNodeByFieldValue returns null when no node has that CORR_ID,
                             // and then nothing is selected.
                             node = xtlCorrespondance.FindNodeByFieldValue("CORR_ID", iCorrId);
                         }
                         else
                         {
                             node = xtlCorrespondance.Nodes.FirstNode;
                         }
                         if (node != null)
                         {
                             xtlCorrespondance.Selection.Clear();
                             xtlCorrespondance.FocusedNode = node;
                             node.Selected = true;
                         }
                         gvCorrespondence.ExpandAllGroups();
                         // Rebinds the correspondence grid to the reloaded table.
                         if (oDsCorrespondence != null && oDsCorrespondence.Tables.Count > 0)
                             gdcCorrespondence.DataSource = oDsCorrespondence.Tables[0];
                     }
                     catch
                     {
                     }
                 }
                 // if no files attached
                 if (oDsObjects == null || oDsObjects.Tables.Count < 1 || oDsObjects.Tables[0].Rows.Count == 0)
                 {
                     // With nothing attached, progress is locked whenever a workflow name is
                     // present or the rule set's selected id is above 0. A rule set value that is
                     // not an integer makes int.Parse throw, and the outer catch logs it.
                     if (((txtWF.Text != null && txtWF.Text.Length > 0) || (cmbRuleSet != null && cmbRuleSet.SelectedValue != null && int.Parse(cmbRuleSet.SelectedValue.ToString()) > 0)))
                     {
                         SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sErr);
                     }
                     else
                     {
                         SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), true, ref sErr);
                     }
                 }
                 else if (oDsObjects != null && oDsObjects.Tables.Count > 0 && oDsObjects.Tables[0].Rows.Count > 0)
                 {
                     // With attachments but no type-0 link, progress is unlocked only when no
                     // workflow or rule set is set; otherwise the earlier state stays.
                     if (oDsObjects.Tables[0].Select("LINK_TYPE = 0").Length == 0)
                     {
                         if (!((txtWF.Text != null && txtWF.Text.Length > 0) || (cmbRuleSet != null && cmbRuleSet.SelectedValue != null && int.Parse(cmbRuleSet.SelectedValue.ToString()) > 0)))
                         {
                             SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), true, ref sErr);
                         }
                     }
                     else
                     {
                         // Any remaining type-0 link locks progress entry.
                         SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sErr);
                     }
                 }
            }
            catch (Exception ex)
            {
                try
                {
                    // Exceptions from any step above are only logged, so a partial update can
                    // remain on screen.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "frmTaskDetails");
                }
                catch
                {
                }
            }
            finally
            {
            }

        }

        /// <summary>
        /// Opens the client comments for the selected document and then refreshes the document
        /// list. The user needs view access under the COMMENTS security right.
        /// </summary>
        private void cmnuClientComments_Click(object sender, EventArgs e)// comments added for client lookup
        {
            // The shared COMMENTS value is cast straight to the security enum, so the two enums
            // must agree on its number.
            WSecurity.CSecurity.SecurityAccess eObjectRight = (WSecurity.CSecurity.SecurityAccess)Shared.Enumerators.Security.COMMENTS;
            try
            {
                // IsAttachementValid decides whether the user may proceed. When it returns false,
                // nothing happens.
                if (IsAttachementValid(eObjectRight, OperationMode.View))
                {
                    DocumentDetailsClientComments(Shared.Enumerators.WorkBreakdown.ObjectType.Document);
                    Display_Documents();
                }
            }
            catch (Exception)
            {
                // Rethrows, so errors reach whatever raised the click rather than the error log.
                throw;
            }
        }
        #region Old Revision
        /// <summary>
        /// Supplies tooltips for the association status columns of the current documents grid and
        /// the old documents grid. The text is built from the hovered row's association status,
        /// referred document count and cross-reference count.
        /// </summary>
        private void toolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            try
            {
                string cellValue = string.Empty;
                DataRow dr;
                object info;
                ToolTipControlInfo tooltiptext = null;
                DevExpress.XtraGrid.Views.Grid.GridView view;

                // Its GetAssociatedDocumentStatus turns the numeric ASSOCIATION_STATUS into the
                // text shown.
                Utilities.DocumentTools otools = new Utilities.DocumentTools();

                if (e.SelectedControl == gdcDoc)
                {

                    // GetViewAt can return a detail view, so hit testing uses the view under the
                    // mouse rather than the main view.
                    view = gdcDoc.GetViewAt(e.ControlMousePosition) as DevExpress.XtraGrid.Views.Grid.GridView;
                    if (view == null) return;
                    GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
                    if (hitInfo.HitTest == GridHitTest.RowCell)
                    {
                        if (hitInfo.Column == gcAssociationStatus)
                        {
                            // The hit-test name serves as the tooltip's object key, so moving
                            // between cells of this column keeps the same key.
                            info = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            if (dr != null)
                            {
                                // HAS_FILES_ATTACHED is read as an integer here, so an empty value
                                // throws and no tooltip appears. The old-documents branch compares
                                // it as the text "1" instead.
                                if (Convert.ToInt32(dr["HAS_FILES_ATTACHED"].ToString()) > 0)
                                {
                                    int iVal = 0;
                                    string sAssoStatus = string.Empty;
                                    // A non-numeric ASSOCIATION_STATUS leaves iVal at 0 before the
                                    // text lookup.
                                    Int32.TryParse(dr["ASSOCIATION_STATUS"].ToString(), out iVal);
                                    otools.GetAssociatedDocumentStatus(iVal, ref sAssoStatus);
                                    cellValue = sAssoStatus;
                                }
                                 // Each extra part goes on a new line. For example, no files,
                                 // REFERRED_DOC_COUNT 2 and XREF_COUNT 1 give "Referred
                                 // Document(s) : 2" followed by "X'ref(s) Associated".
                                 if (dr["REFERRED_DOC_COUNT"].ToString().Length != 0)
                                {
                                    if (Convert.ToInt32(dr["REFERRED_DOC_COUNT"].ToString()) > 0)
                                    {
                                        if (cellValue.Length > 0)
                                        {
                                            cellValue = cellValue + "\nReferred Document(s) : " + dr["REFERRED_DOC_COUNT"].ToString();
                                        }
                                        else
                                        {
                                            cellValue = "Referred Document(s) : " + dr["REFERRED_DOC_COUNT"].ToString();
                                        }
                                    }
                                }
                                 if (dr["XREF_COUNT"].ToString().Length != 0)
                                 {
                                     if (Convert.ToInt32(dr["XREF_COUNT"].ToString())>0)
                                     {
                                         if(cellValue.Length>0)
                                         {
                                             // When it is appended after earlier text, this part
                                             // keeps a trailing space that the standalone form
                                             // does not have.
                                             cellValue = cellValue + "\nX'ref(s) Associated ";
                                         }
                                         else
                                         {
                                              cellValue = "X'ref(s) Associated";
                                         }
                                     }
                                  }
                            }
                            // Set even when dr is null or no part applied, so the tooltip can be
                            // empty.
                            tooltiptext = new ToolTipControlInfo(info, cellValue);
                            e.Info = tooltiptext;
                        }
                    }
                }
                else if (e.SelectedControl == grdOldDocs)
                {
                    // For old revisions, only the association status is shown, without the
                    // reference counts.
                    view = grdOldDocs.GetViewAt(e.ControlMousePosition) as DevExpress.XtraGrid.Views.Grid.GridView;
                    if (view == null) return;
                    GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
                    if (hitInfo.HitTest == GridHitTest.RowCell)
                    {
                        if (hitInfo.Column == gcAssoStatus)
                        {
                            info = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            if (dr != null)
                            {
                                if (dr["HAS_FILES_ATTACHED"].ToString() == "1")
                                {
                                    int iVal = 0;
                                    string sAssoStatus = string.Empty;
                                    Int32.TryParse(dr["ASSOCIATION_STATUS"].ToString(), out iVal);
                                    otools.GetAssociatedDocumentStatus(iVal, ref sAssoStatus);
                                    cellValue = sAssoStatus;
                                }
                            }
                            tooltiptext = new ToolTipControlInfo(info, cellValue);
                            e.Info = tooltiptext;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Hit-test or conversion errors are logged, and the tooltip for that position
                    // is not shown.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakDown");
                }
                catch
                {
                }
            }
        }

        #endregion

        /// <summary>
        /// Keeps DOC_NO and SHEET_NO consistent as the document number text changes, using the
        /// customization entries for both fields.
        /// </summary>
        private void txtDocNo_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Once DOC_NO has text, the field is locked at the end of this branch, so later
                // text changes find it disabled and skip the SHEET_NO update.
                if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0)
                {
                    // The enabled state is stored as text, so it is compared case-insensitively
                    // with "TRUE".
                    if (GetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), ref sUICErr).ToUpper() == "TRUE")
                    {
                        // SHEET_NO stays locked while related objects exist and opens only when
                        // there are none.
                        if (oDsObjects != null && oDsObjects.Tables.Count > 0 && oDsObjects.Tables[0].Rows.Count > 0)
                        {
                            SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        }
                        else
                        {
                            SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                        }
                    }
                    SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                }
                else
                {                    
                    // An empty document number clears and locks the sheet number and unlocks
                    // DOC_NO so it can be typed again.
                    SetValue("SHEET_NO", UICustomizationDSColumns.VALUE.ToString(), string.Empty, ref sUICErr);
                    SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Failures in GetValue or SetValue are only logged, and the field states may
                    // then be left part-way updated.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch
                { }
            }
        }
    }
}
