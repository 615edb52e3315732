/*
 * Decides, row by row, which columns of the task grid may be edited, and routes copy and paste
 * keystrokes in that grid. checkColumnEdit works only while iPastedata is 1. It first checks the
 * bEdit_Wbs_Permission flag, then the focused row's STATUS and IS_SUMMARY values and its document
 * fields, and finally a per-task security check that can lock every column again.
 * bGridItemsEnabled records that columns were opened, so that a later call without permission
 * knows to lock them; that path also resets iPastedata to 0. gvTasks_KeyDown sends copy keys to
 * copyCell and paste keys either to pasteCell or, when cellValue is empty and the clipboard holds
 * files, to PasteDocumentFromWindows.
 */
using System;
using System.IO;
using System.Windows.Forms;

using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Menu;

using Shared;
using WMsg;
using WSecurity;
using nStream = System.IO.Stream;

namespace WorkBreakdown
{
    public partial class frmWBSMain : System.Windows.Forms.Form, IWBS
    {
        /// <summary>
        /// Reads the data row at RowHandle again for every test and parses its values as integers.
        /// A value that is DBNull turns into an empty string and makes int.Parse or Convert.ToInt32
        /// throw, and the catch below turns that into an error message box. Column settings made
        /// before the failure stay in place.
        /// </summary>
        private void checkColumnEdit(int RowHandle)
        {
            string szMessage = string.Empty;
            WSecurity.CSecurity cSC = new CSecurity(ref this.oTools);
            bool bAccess = false;
            string docGeneo = string.Empty;
            // When iPastedata is anything other than 1, the method returns without touching any
            // column, so callers must set the flag first.
            if (iPastedata == 1)
            {
                try
                {
                    // This pre-check only runs while the document genealogy column has focus. For
                    // example, a row with HAS_DOCUMENT 2 and IS_DOCUMENTTASK 1 locks the
                    // genealogy, document, client, vendor and sheet number columns. Any other
                    // combination opens them.
                    if (gvTasks.FocusedColumn.FieldName == "DOC_GENEALOGY_STRING")
                    {
                        if (int.Parse(gvTasks.GetDataRow(RowHandle)["HAS_DOCUMENT"].ToString()) > 0 && int.Parse(gvTasks.GetDataRow(RowHandle)["IS_DOCUMENTTASK"].ToString()) == 1)
                        {

                            gvTasks.Columns["DOC_GENEALOGY_STRING"].OptionsColumn.AllowEdit = false;
                            gvTasks.Columns["DOC_NO"].OptionsColumn.AllowEdit = false;
                            gvTasks.Columns["CLIENT_DOC_NO"].OptionsColumn.AllowEdit = false;
                            gvTasks.Columns["VENDOR_DOC_NO"].OptionsColumn.AllowEdit = false;
                            gcSheetNo.OptionsColumn.AllowEdit = false;
                        }
                        else
                        {
                            gvTasks.Columns["DOC_GENEALOGY_STRING"].OptionsColumn.AllowEdit = true;
                            gcDocNo.OptionsColumn.AllowEdit = true;
                            gvTasks.Columns["CLIENT_DOC_NO"].OptionsColumn.AllowEdit = true;
                            gvTasks.Columns["VENDOR_DOC_NO"].OptionsColumn.AllowEdit = true;
                            gcSheetNo.OptionsColumn.AllowEdit = true;
                        }
                    }

                    // bAccess starts from the form-wide edit permission. It is overwritten further
                    // down by the per-task security result, so the same variable carries both
                    // checks in turn.
                    bAccess = bEdit_Wbs_Permission;

                    if (bAccess == true)
                    {
                        // Column-level AllowEdit settings have no effect while the whole view is
                        // read-only, so the view is switched to editable before any column is
                        // opened.
                        if (gvTasks.OptionsBehavior.Editable != true)
                            gvTasks.OptionsBehavior.Editable = true;

                        // Set before the status branches, so the no-permission path on a later
                        // call locks the columns even if no branch below matched this row.
                        bGridItemsEnabled = true;

                        // When Task Status is Planned and is task it should be editable
                        if (Convert.ToInt32(gvTasks.GetDataRow(RowHandle)["STATUS"].ToString()) == (int)WBS_STATUS.PLANNED && gvTasks.GetDataRow(RowHandle)["IS_SUMMARY"].ToString() == "0")
                        {
                            gcTaskName.OptionsColumn.AllowEdit = true;
                            gcPriority.OptionsColumn.AllowEdit = true;
                            gcContributionToProject.OptionsColumn.AllowEdit = true;
                            // Every branch that touches contribution also puts back the
                            // riseBudgettedDuration editor, so the column always ends with that
                            // repository item.
                            gcContributionToProject.ColumnEdit = this.riseBudgettedDuration;

                            gcCustWeight.OptionsColumn.AllowEdit = true;
                            gcDocOriginType.OptionsColumn.AllowEdit = true;
                            gcApprReqCode.OptionsColumn.AllowEdit = true;
                            gcSchStartDate.OptionsColumn.AllowEdit = true;
                            gcSchFinishDate.OptionsColumn.AllowEdit = true;
                            gcGenoString.OptionsColumn.AllowEdit = true;
                            gcDocGen.OptionsColumn.AllowEdit = true;
                            gcIsDocTask.OptionsColumn.AllowEdit = true;
                            // Document columns follow three cases. If a document exists on a
                            // document task, they are locked. If it is a document task without a
                            // document, they are open. If it is not a document task, they are
                            // locked but the document-task flag stays editable.
                            if (int.Parse(gvTasks.GetDataRow(RowHandle)["HAS_DOCUMENT"].ToString()) > 0 && int.Parse(gvTasks.GetDataRow(RowHandle)["IS_DOCUMENTTASK"].ToString()) == 1)
                            {
                                gcDocCreatedOn.OptionsColumn.AllowEdit = false;
                                gcDocNo.OptionsColumn.AllowEdit = false;
                                gcVendorDocNo.OptionsColumn.AllowEdit = false;
                                gcClientDocNo.OptionsColumn.AllowEdit = false;
                                gcSheetNo.OptionsColumn.AllowEdit = false;
                                gcIsDocTask.OptionsColumn.AllowEdit = false;
                            }
                            else if (int.Parse(gvTasks.GetDataRow(RowHandle)["IS_DOCUMENTTASK"].ToString()) == 1)
                            {
                                gcDocCreatedOn.OptionsColumn.AllowEdit = true;
                                gcDocNo.OptionsColumn.AllowEdit = true;
                                gcVendorDocNo.OptionsColumn.AllowEdit = true;
                                gcClientDocNo.OptionsColumn.AllowEdit = true;
                                gcSheetNo.OptionsColumn.AllowEdit = true;
                                gcIsDocTask.OptionsColumn.AllowEdit = true;
                            }
                            else
                            {
                                gcDocCreatedOn.OptionsColumn.AllowEdit = false;
                                gcDocNo.OptionsColumn.AllowEdit = false;
                                gcVendorDocNo.OptionsColumn.AllowEdit = false;
                                gcClientDocNo.OptionsColumn.AllowEdit = false;
                                gcSheetNo.OptionsColumn.AllowEdit = false;
                                // Unlike the first case, the document-task flag stays open here,
                                // so a planned leaf task that is not yet a document task can be
                                // marked as one.
                                gcIsDocTask.OptionsColumn.AllowEdit = true;
                            }
                            gcSchStartDate.OptionsColumn.AllowEdit = true;
                            gcSchFinishDate.OptionsColumn.AllowEdit = true;
                            gcIntStartDate.OptionsColumn.AllowEdit = true;
                            gcIntFinishDate.OptionsColumn.AllowEdit = true;
                            gcForecast.OptionsColumn.AllowEdit = true;
                            gcMeetingDate.OptionsColumn.AllowEdit = true;
                            // Progress is never made editable by any branch. Only its
                            // ripbPercentage editor is reapplied.
                            gcPerProgress.OptionsColumn.AllowEdit = false;
                            gcPerProgress.ColumnEdit = this.ripbPercentage;
                            gcCustWeight.OptionsColumn.AllowEdit = true;
                            // Failures from WeightageChanged are swallowed, so a weightage error
                            // never stops the remaining column settings or reaches the outer
                            // message box.
                            try
                            {
                                WeightageChanged();
                            }
                            catch
                            {
                            }
                            gcRemarks.OptionsColumn.AllowEdit = true;

                        }
                        else if (Convert.ToInt32(gvTasks.GetDataRow(RowHandle)["STATUS"].ToString()) == (int)WBS_STATUS.PLANNED && gvTasks.GetDataRow(RowHandle)["IS_SUMMARY"].ToString() == "1")
                        {
                            gcTaskName.OptionsColumn.AllowEdit = true;
                            gcTaskid.OptionsColumn.AllowEdit = true;
                            gcDocOriginType.OptionsColumn.AllowEdit = true;
                            gcApprReqCode.OptionsColumn.AllowEdit = true;

                            gcPriority.OptionsColumn.AllowEdit = false;
                            gcDocGen.OptionsColumn.AllowEdit = false;
                            gcGenoString.OptionsColumn.AllowEdit = false;
                            gcContributionToProject.OptionsColumn.AllowEdit = false;
                            gcContributionToProject.ColumnEdit = this.riseBudgettedDuration;
                            gcDocCreatedOn.OptionsColumn.AllowEdit = false;
                            gcDocNo.OptionsColumn.AllowEdit = false;
                            gcSheetNo.OptionsColumn.AllowEdit = false;
                            gcVendorDocNo.OptionsColumn.AllowEdit = false;
                            gcClientDocNo.OptionsColumn.AllowEdit = false;
                            gcSchStartDate.OptionsColumn.AllowEdit = false;
                            gcSchFinishDate.OptionsColumn.AllowEdit = false;
                            gcIntStartDate.OptionsColumn.AllowEdit = false;
                            gcIntFinishDate.OptionsColumn.AllowEdit = false;
                            gcForecast.OptionsColumn.AllowEdit = false;
                            gcMeetingDate.OptionsColumn.AllowEdit = false;
                            gcPerProgress.OptionsColumn.AllowEdit = false;
                            gcPerProgress.ColumnEdit = this.ripbPercentage;

                            gcCustWeight.OptionsColumn.AllowEdit = true;
                            gcRemarks.OptionsColumn.AllowEdit = true;
                            gcIsDocTask.OptionsColumn.AllowEdit = false;
                            try
                            {
                                WeightageChanged();
                            }
                            catch
                            {
                            }
                        }
                        else if ((Convert.ToInt32(gvTasks.GetDataRow(RowHandle)["STATUS"].ToString()) == (int)WBS_STATUS.INPROGRESS ||
                            Convert.ToInt32(gvTasks.GetDataRow(RowHandle)["STATUS"].ToString()) == (int)WBS_STATUS.COMPLETED ||
                            Convert.ToInt32(gvTasks.GetDataRow(RowHandle)["STATUS"].ToString()) == (int)WBS_STATUS.REVOKED) && gvTasks.GetDataRow(RowHandle)["IS_SUMMARY"].ToString() == "0")
                        {
                            gcTaskName.OptionsColumn.AllowEdit = true;
                            gcDocOriginType.OptionsColumn.AllowEdit = true;
                            gcPriority.OptionsColumn.AllowEdit = true;
                            gcContributionToProject.OptionsColumn.AllowEdit = true;
                            gcCustWeight.OptionsColumn.AllowEdit = true;
                            gcRemarks.OptionsColumn.AllowEdit = true;
                            gcGenoString.OptionsColumn.AllowEdit = false;
                            gcDocGen.OptionsColumn.AllowEdit = false;
                            gcIsDocTask.OptionsColumn.AllowEdit = false;
                            if (int.Parse(gvTasks.GetDataRow(RowHandle)["HAS_DOCUMENT"].ToString()) > 0 && int.Parse(gvTasks.GetDataRow(RowHandle)["IS_DOCUMENTTASK"].ToString()) == 1)
                            {
                                gcDocCreatedOn.OptionsColumn.AllowEdit = false;
                                gcDocNo.OptionsColumn.AllowEdit = false;
                                gcVendorDocNo.OptionsColumn.AllowEdit = false;
                                gcClientDocNo.OptionsColumn.AllowEdit = false;
                                gcSheetNo.OptionsColumn.AllowEdit = false;
                            }
                            else if (int.Parse(gvTasks.GetDataRow(RowHandle)["IS_DOCUMENTTASK"].ToString()) == 1)
                            {
                                gcDocCreatedOn.OptionsColumn.AllowEdit = true;
                                gcDocNo.OptionsColumn.AllowEdit = true;
                                gcVendorDocNo.OptionsColumn.AllowEdit = true;
                                gcClientDocNo.OptionsColumn.AllowEdit = true;
                                gcSheetNo.OptionsColumn.AllowEdit = true;
                            }
                            else
                            {
                                gcDocCreatedOn.OptionsColumn.AllowEdit = false;
                                gcDocNo.OptionsColumn.AllowEdit = false;
                                gcVendorDocNo.OptionsColumn.AllowEdit = false;
                                gcClientDocNo.OptionsColumn.AllowEdit = false;
                                gcSheetNo.OptionsColumn.AllowEdit = false;
                            }
                            gcSchStartDate.OptionsColumn.AllowEdit = false;
                            gcSchFinishDate.OptionsColumn.AllowEdit = false;
                            gcIntStartDate.OptionsColumn.AllowEdit = false;
                            gcIntFinishDate.OptionsColumn.AllowEdit = false;
                            gcForecast.OptionsColumn.AllowEdit = false;
                            gcMeetingDate.OptionsColumn.AllowEdit = false;
                            gcRemarks.OptionsColumn.AllowEdit = true;
                        }
                        else if ((Convert.ToInt32(gvTasks.GetDataRow(RowHandle)["STATUS"].ToString()) == (int)WBS_STATUS.INPROGRESS ||
                            Convert.ToInt32(gvTasks.GetDataRow(RowHandle)["STATUS"].ToString()) == (int)WBS_STATUS.COMPLETED ||
                            Convert.ToInt32(gvTasks.GetDataRow(RowHandle)["STATUS"].ToString()) == (int)WBS_STATUS.REVOKED) && gvTasks.GetDataRow(RowHandle)["IS_SUMMARY"].ToString() == "1")
                        {
                            // These three columns are opened first and only stay open for
                            // completed or in-progress summaries. The revoked case below locks
                            // them again.
                            gcPriority.OptionsColumn.AllowEdit = true;
                            gcContributionToProject.OptionsColumn.AllowEdit = true;
                            gcRemarks.OptionsColumn.AllowEdit = true;
                            gcForecast.OptionsColumn.AllowEdit = false;
                            gcSchStartDate.OptionsColumn.AllowEdit = false;
                            gcSchFinishDate.OptionsColumn.AllowEdit = false;
                            gcMeetingDate.OptionsColumn.AllowEdit = false;
                            gcIntStartDate.OptionsColumn.AllowEdit = false;
                            gcIntFinishDate.OptionsColumn.AllowEdit = false;
                            // STATUS is parsed again here with int.Parse. Completed and
                            // in-progress summaries only lose genealogy editing. A revoked
                            // summary, the only remaining status at this point, has every column
                            // locked, including weight and remarks.
                            if (int.Parse(gvTasks.GetDataRow(RowHandle)["STATUS"].ToString()) == (int)WBS_STATUS.COMPLETED ||
                                int.Parse(gvTasks.GetDataRow(RowHandle)["STATUS"].ToString()) == (int)WBS_STATUS.INPROGRESS)
                            {
                                gcGenoString.OptionsColumn.AllowEdit = false;
                                gcDocGen.OptionsColumn.AllowEdit = false;
                            }
                            else
                            {
                                gcPriority.OptionsColumn.AllowEdit = false;
                                gcContributionToProject.OptionsColumn.AllowEdit = false;
                                gcContributionToProject.ColumnEdit = this.riseBudgettedDuration;
                                gcTaskName.OptionsColumn.AllowEdit = false;
                                gcApprReqCode.OptionsColumn.AllowEdit = false;
                                gcDocOriginType.OptionsColumn.AllowEdit = false;
                                gcDocCreatedOn.OptionsColumn.AllowEdit = false;
                                gcDocGen.OptionsColumn.AllowEdit = false;
                                gcGenoString.OptionsColumn.AllowEdit = false;
                                gcDocNo.OptionsColumn.AllowEdit = false;
                                gcSheetNo.OptionsColumn.AllowEdit = false;
                                gcVendorDocNo.OptionsColumn.AllowEdit = false;
                                gcClientDocNo.OptionsColumn.AllowEdit = false;
                                gcSchStartDate.OptionsColumn.AllowEdit = false;
                                gcSchFinishDate.OptionsColumn.AllowEdit = false;
                                gcIntStartDate.OptionsColumn.AllowEdit = false;
                                gcIntFinishDate.OptionsColumn.AllowEdit = false;
                                gcForecast.OptionsColumn.AllowEdit = false;
                                gcMeetingDate.OptionsColumn.AllowEdit = false;
                                gcPerProgress.OptionsColumn.AllowEdit = false;
                                gcPerProgress.ColumnEdit = this.ripbPercentage;
                                gcCustWeight.OptionsColumn.AllowEdit = false;
                                gcRemarks.OptionsColumn.AllowEdit = false;
                            }
                        }
                        // Asks the security module whether the login has complete access to this
                        // task's instance, keyed by the row's TASK_ID. The result replaces the
                        // permission flag in bAccess, and szMessage receives any text the check
                        // returns by reference.
                        bAccess = cSC.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CInstance, Convert.ToInt32(gvTasks.GetDataRow(RowHandle)["TASK_ID"].ToString()), oTools.LoginName, CSecurity.SecurityAccess.eComplete, ref szMessage);

                        // A failed task-level check overrides every branch above and locks all
                        // listed columns. Progress still keeps its ripbPercentage editor, which
                        // was set earlier on this path or on a previous call.
                        if (bAccess != true)
                        {
                            gcTaskName.OptionsColumn.AllowEdit = false;
                            gcPriority.OptionsColumn.AllowEdit = false;
                            gcContributionToProject.OptionsColumn.AllowEdit = false;
                            gcContributionToProject.ColumnEdit = this.riseBudgettedDuration;
                            gcDocOriginType.OptionsColumn.AllowEdit = false;
                            gcApprReqCode.OptionsColumn.AllowEdit = false;
                            gcDocCreatedOn.OptionsColumn.AllowEdit = false;
                            gcDocNo.OptionsColumn.AllowEdit = false;
                            gcGenoString.OptionsColumn.AllowEdit = false;
                            gcDocGen.OptionsColumn.AllowEdit = false;
                            gcSheetNo.OptionsColumn.AllowEdit = false;
                            gcVendorDocNo.OptionsColumn.AllowEdit = false;
                            gcClientDocNo.OptionsColumn.AllowEdit = false;
                            gcSchStartDate.OptionsColumn.AllowEdit = false;
                            gcSchFinishDate.OptionsColumn.AllowEdit = false;
                            gcIntStartDate.OptionsColumn.AllowEdit = false;
                            gcIntFinishDate.OptionsColumn.AllowEdit = false;
                            gcForecast.OptionsColumn.AllowEdit = false;
                            gcMeetingDate.OptionsColumn.AllowEdit = false;
                            gcPerProgress.OptionsColumn.AllowEdit = false;
                            gcCustWeight.OptionsColumn.AllowEdit = false;
                            gcIsDocTask.OptionsColumn.AllowEdit = false;
                            gcRemarks.OptionsColumn.AllowEdit = false;
                        }
                    }
                    else
                    {
                        // Without edit permission, columns are only locked if an earlier call had
                        // opened them. This avoids repeating the full set of assignments on every
                        // row.
                        if (bGridItemsEnabled == true)
                        {
                            gcTaskName.OptionsColumn.AllowEdit = false;
                            gcPriority.OptionsColumn.AllowEdit = false;
                            gcContributionToProject.OptionsColumn.AllowEdit = false;
                            gcContributionToProject.ColumnEdit = this.riseBudgettedDuration;
                            gcApprReqCode.OptionsColumn.AllowEdit = false;
                            gcDocOriginType.OptionsColumn.AllowEdit = false;

                            gcSchFinishDate.OptionsColumn.AllowEdit = false;
                            gcDocCreatedOn.OptionsColumn.AllowEdit = false;
                            gcDocNo.OptionsColumn.AllowEdit = false;
                            gcDocGen.OptionsColumn.AllowEdit = false;
                            gcGenoString.OptionsColumn.AllowEdit = false;
                            gcSheetNo.OptionsColumn.AllowEdit = false;
                            gcVendorDocNo.OptionsColumn.AllowEdit = false;
                            gcClientDocNo.OptionsColumn.AllowEdit = false;
                            gcSchStartDate.OptionsColumn.AllowEdit = false;
                            gcSchFinishDate.OptionsColumn.AllowEdit = false;
                            gcIntStartDate.OptionsColumn.AllowEdit = false;
                            gcIntFinishDate.OptionsColumn.AllowEdit = false;
                            gcForecast.OptionsColumn.AllowEdit = false;
                            gcMeetingDate.OptionsColumn.AllowEdit = false;
                            gcPerProgress.OptionsColumn.AllowEdit = false;
                            gcCustWeight.OptionsColumn.AllowEdit = false;
                            gcIsDocTask.OptionsColumn.AllowEdit = false;
                            gcRemarks.OptionsColumn.AllowEdit = false;
                        }
                        gcPerProgress.ColumnEdit = this.ripbPercentage;
                        // Clearing both flags means the next call returns at the iPastedata test
                        // until the flag is set to 1 again. On the permitted path above,
                        // iPastedata is left at 1.
                        bGridItemsEnabled = false;
                        iPastedata = 0;
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // Any parse or grid error is reported to the user rather than logged. The
                    // finally block drops the reference to the security object on every path.
                    System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally { cSC = null; }
            }
        }
        private void grdTasks_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Once the form's controls are disposed, validation returns at once, so the grid
                // is not read after teardown.
                if (bControlsDisposed == true) { return; }
                int i = -1;
                i = gvTasks.FocusedRowHandle;
                if (i != -1)
                {

                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #region "Paste Row From Excel"
        /// <summary>
        /// Ctrl+C or Ctrl+Insert copies. Ctrl+V or Shift+Insert pastes. The two tests are separate
        /// ifs, so one keystroke could only reach both if it matched both key sets.
        /// </summary>
        private void gvTasks_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if ((e.Control == true && e.KeyCode == System.Windows.Forms.Keys.C) || (e.Control == true && e.KeyCode == Keys.Insert))
                {
                    copyCell();
                }
                if ((e.Control == true && e.KeyCode == System.Windows.Forms.Keys.V) || (e.Shift == true && e.KeyCode == Keys.Insert))
                {
                    // The clipboard is checked for files only when cellValue is empty and the key
                    // is Ctrl+V. Shift+Insert, or Ctrl+V with a copied cell value, always goes to
                    // pasteCell. For example, after copyCell has filled cellValue, Ctrl+V pastes
                    // that value into the cell instead of attaching files.
                    if (cellValue == "" && (e.Control == true && e.KeyCode == System.Windows.Forms.Keys.V))
                    {
                        // Accepts either a shell file-drop list or FileGroupDescriptorW, the
                        // Windows clipboard format that describes virtual file contents rather
                        // than file paths.
                        if ((System.Windows.Forms.Clipboard.ContainsFileDropList() == true || System.Windows.Forms.Clipboard.ContainsData("FileGroupDescriptorW") == true) && (e.Control == true && e.KeyCode == System.Windows.Forms.Keys.V))
                        {
                            // Documents attach to the current task, so a positive iWBS_ID is
                            // required. With no task selected, the user is warned and nothing is
                            // pasted.
                            if (!(this.iWBS_ID > 0))
                            { //Please select a task to paste the document at.
                                System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                return;
                            }
                            PasteDocumentFromWindows();
                        }
                        else
                        {
                            //Clipboard content is unsupported.
                            System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2126"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            // With cellValue empty and no files on the clipboard, Ctrl+V only
                            // shows the unsupported-content warning, even if the clipboard holds
                            // plain text.
                            return;
                        }
                    }
                    else
                        pasteCell();
                }
            }
            catch (Exception ex)
            {
                // Errors from copying or pasting go to the error log instead of a message box. A
                // failure while logging is swallowed as well, so the key handler never lets an
                // exception escape to the grid.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }
        #endregion
    }
}
