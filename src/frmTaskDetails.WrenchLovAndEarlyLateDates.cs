/*
 * Handles editor events on the task details form: a wrench field whose value comes from a search
 * dialog rather than typing, date editors on the schedule grid and the rule tree list that snap a
 * newly chosen day to a working calendar time, a checkbox that unlocks schedule date columns for
 * summary tasks, and the attach-file button. Each date editor has up to three handlers.
 * EditValueChanging may adjust the new value from the calendar of iOrder_ID and stashes it in a
 * form field. ParseEditValue turns text into a DateTime, lets that stash override it, then clears
 * it. EditValueChanged posts the editor value and, for grid dates, records emptied dates in
 * oListClearDates. The wrench and button handlers show exceptions in a message box, while the date
 * handlers with try blocks swallow them silently.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Nucleus_GateWay;
using Shared;
using WSecurity;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using CustomProperties;
using DevExpress.XtraEditors.Controls;
using System.ComponentModel;
using Nucleus_GateWay.Forms;
using WMsg.Forms;
using Shared.NucleusEnumerators;
using EPCBL;
using LevelManager.Forms;
using PartMaster;
using System.Linq.Expressions;
using System.Reflection;
using WMsg;
using PartMaster.Forms;
using WrenchEditorNameSpace;

namespace WorkBreakdown
{
    #region Control Events Of RepositoryItemButton

    public partial class frmTaskDetails : Form
    {

        #region private Methods

        /// <summary>
        /// Routes the wrench editor's buttons. The combo button opens the search dialog through
        /// ShowWrenchLovValues, and the plus button clears the field. Any other button kind does
        /// nothing.
        /// </summary>
        private void rpiComboWrench_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            string sFieldName = string.Empty;

            try
            {
                if (e.Button.Kind == ButtonPredefines.Combo)
                {
                    ShowWrenchLovValues();
                }
                else if (e.Button.Kind == ButtonPredefines.Plus)
                {
                    // Uses the first selected row of gvTaskDetails. With no selection the [0]
                    // index throws, and the catch below logs and shows the error.
                    sFieldName = gvTaskDetails.GetDataRow(gvTaskDetails.GetSelectedRows()[0])["FIELD_NAME"].ToString();

                    // oDsFields is searched by FIELD_NAME. The name goes through oTools.CompileSQL
                    // before it is quoted into the DataTable.Select filter.
                    DataRow[] foundRows = oDsFields.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sFieldName) + "'");
                    if (foundRows != null && foundRows.Length > 0)
                    {
                        // Clearing writes both the backing row and the open editor's text, so the
                        // grid shows the empty value at once. If no row matches, nothing is
                        // cleared.
                        foundRows[0]["VALUE"] = String.Empty;

                        gvTaskDetails.ActiveEditor.Text = String.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Logging sits in its own try so that a failure to log cannot replace the
                    // original error shown to the user.
                    oTools.ErrorLog(ex.ToString(), ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch
                {
                }

                // A message box appears only when the exception has non-blank text.
                if (ex.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Any key press switches the shared repository item to HideTextEditor, which stops typing
        /// into the text box. Values then arrive through the combo and plus buttons.
        /// </summary>
        private void rpiComboWrench_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                ((RepositoryItemButtonEdit)rpiComboWrench).TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch
                {
                }

                if (ex.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Cancelling every popup request keeps the built-in dropdown closed. The combo button's
        /// click handler opens the search dialog in its place.
        /// </summary>
        private void rpiComboWrench_QueryPopUp(object sender, CancelEventArgs e)
        {
            try
            {
                e.Cancel = true;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch
                {
                }

                if (ex.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void rpiComboWrench_SelectedValueChanged(object sender, EventArgs e)
        {
        }

        #endregion //"private Methods"



        /// <summary>
        /// Opens the wrench search dialog for the selected field and, on OK, writes the chosen
        /// value back. The characteristic id comes from the field's CHAR_ID, and iLovId is always
        /// passed as -1.
        /// </summary>
        private void ShowWrenchLovValues()
        {
            #region "Variables"

            int iLovId = -1;

            int iCharTypeId = -1;

            DataRow[] foundRows = null;

            string sFieldName = string.Empty;

            #endregion //"Variables"

            try
            {
                sFieldName = gvTaskDetails.GetDataRow(gvTaskDetails.GetSelectedRows()[0])["FIELD_NAME"].ToString();

                foundRows = oDsFields.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sFieldName) + "'");

                if (foundRows != null && foundRows.Length > 0)
                {
                    // If no field row matches, iCharTypeId stays -1. If a row exists but CHAR_ID
                    // is blank or not numeric, TryParse sets it to 0, so the dialog receives 0
                    // rather than -1.
                    Int32.TryParse(foundRows[0]["CHAR_ID"].ToString(), out iCharTypeId);
                }

                frmSearchWrenchLOV oFormSearchWrenchLov = new frmSearchWrenchLOV(ref oTools, iLovId, iCharTypeId);
                oFormSearchWrenchLov.StartPosition = FormStartPosition.CenterScreen;
                // ShowDialog is modal, so the lines below run only after the dialog closes.
                oFormSearchWrenchLov.ShowDialog();

                // The row is looked up again after the dialog closes. Nothing is written unless
                // the dialog returned OK and the field still has a matching row.
                foundRows = oDsFields.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sFieldName) + "'");

                if (oFormSearchWrenchLov.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    if (foundRows != null && foundRows.Length > 0)
                    {
                        foundRows[0]["VALUE"] = oFormSearchWrenchLov.sSelectedValue;
                        // This needs gvTaskDetails to still have an active editor; otherwise the
                        // exception goes to the catch below after the row value has already been
                        // set.
                        gvTaskDetails.ActiveEditor.Text = oFormSearchWrenchLov.sSelectedValue;
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch
                {
                }

                if (ex.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }


        #endregion //"Control Events Of RepositoryItemButton"

        #region "Checkbox Event"

        /// <summary>
        /// Acts only for summary tasks (iSummaryTask == 1); for any other value nothing changes. A
        /// ticked actual box opens the actual date columns, and a ticked schedules box opens plan
        /// and forecast columns. With neither ticked, the schedule grid and the rule tree with its
        /// add, remove and export items are disabled.
        /// </summary>
        private void chkEditActualDates_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (iSummaryTask == 1)
                {
                    if (chkEditActualDates.CheckState == System.Windows.Forms.CheckState.Checked)
                    {
                        gcSchedule.Enabled = true;

                        // While the schedules box is unticked, the plan and forecast columns stay
                        // locked, including the tree list's plan and forecast finish columns. Only
                        // the actual columns are opened.
                        if (chkEditSchedulesDates.CheckState == System.Windows.Forms.CheckState.Unchecked)
                        {
                            gcPlanStrDate.OptionsColumn.AllowEdit = false;
                            gcPlanFinDate.OptionsColumn.AllowEdit = false;
                            gcForcastDate.OptionsColumn.AllowEdit = false;
                            gcForecastFinish.OptionsColumn.AllowEdit = false;
                            tlcPlanFinishDate.OptionsColumn.AllowEdit = false;
                            tlcForecastFinishDate.OptionsColumn.AllowEdit = false;
                        }

                        gcActStrDate.OptionsColumn.AllowEdit = true;
                        gcActFinDate.OptionsColumn.AllowEdit = true;
                        tlcActualFinishDate.OptionsColumn.AllowEdit = true;

                       
                        xtlRuleSet.Enabled = true;
                        nbiAddRule.Enabled = true;
                        nbiRemoveRule.Enabled = true;
                        nbiExportRules.Enabled = true;
                    }
                    else if (chkEditSchedulesDates.CheckState == System.Windows.Forms.CheckState.Checked)
                    {
                        // Reached when the actual box is not Checked but the schedules box is. The
                        // grid's plan and forecast columns open, while the tree list's plan and
                        // forecast finish columns stay locked.
                        gcSchedule.Enabled = true;

                        gcPlanStrDate.OptionsColumn.AllowEdit = true;
                        gcPlanFinDate.OptionsColumn.AllowEdit = true;
                        gcForcastDate.OptionsColumn.AllowEdit = true;
                        gcForecastFinish.OptionsColumn.AllowEdit = true;
                        tlcPlanFinishDate.OptionsColumn.AllowEdit = false;
                        tlcForecastFinishDate.OptionsColumn.AllowEdit = false;

                        // The grid's actual start and finish are locked here only when the actual
                        // box is exactly Unchecked. An Indeterminate state leaves them as they
                        // were.
                        if (chkEditActualDates.CheckState == System.Windows.Forms.CheckState.Unchecked)
                        {
                            gcActStrDate.OptionsColumn.AllowEdit = false;
                            gcActFinDate.OptionsColumn.AllowEdit = false;
                            tlcActualFinishDate.OptionsColumn.AllowEdit = true;
                        }
                       

                        xtlRuleSet.Enabled = true;
                        nbiAddRule.Enabled = true;
                        nbiRemoveRule.Enabled = true;
                        nbiExportRules.Enabled = true;
                    }
                    else
                    {
                        // Neither box is checked. The schedule grid and the rule tree with its
                        // menu items are disabled, and column AllowEdit flags are left as they
                        // were.
                        gcSchedule.Enabled = false;
                       

                        xtlRuleSet.Enabled = false;
                        nbiAddRule.Enabled = false;
                        nbiRemoveRule.Enabled = false;
                        nbiExportRules.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the wrench handlers, errors here are shown without being logged.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        #endregion //"Checkbox events"

        #region "Control Events of Repository DateEdit"

        /// <summary>
        /// Converts typed text to a DateTime using the current culture's date format. A value
        /// stashed in odttimeEarlyStartDate by ridteEarlyStDate_EditValueChanging can then override
        /// it.
        /// </summary>
        private void ridteEarlyStDate_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            try
            {
                DateTime odtDate;
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out odtDate))
                {
                    // TryParse only screens the text; the stored value comes from
                    // Convert.ToDateTime with DateTimeFormatInfo.CurrentInfo. Text that does not
                    // parse is passed on unchanged.
                    e.Value = Convert.ToDateTime(e.Value.ToString(), System.Globalization.DateTimeFormatInfo.CurrentInfo);
                }

                // The stash wins only when both its hour and minute are nonzero. A stashed 08:30
                // replaces the parsed value, while DateTime.MinValue at 00:00 never does.
                if (odttimeEarlyStartDate.Hour != 0 && odttimeEarlyStartDate.Minute != 0)
                    e.Value = odttimeEarlyStartDate;
            }
            catch
            {
            }
            finally
            {
                // Resetting in finally, even after an exception, lets each stashed value apply to
                // one parse at most.
                odttimeEarlyStartDate = DateTime.MinValue;
            }
        }

        /// <summary>
        /// When the user picks a different day, replaces the new value with that day's working
        /// start from the calendar for iOrder_ID. The result is then stashed for the ParseEditValue
        /// handler. Changing only the time on the same day skips the lookup and keeps the typed
        /// time.
        /// </summary>
        private void ridteEarlyStDate_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            Nucleus_GateWay.cUtilities oUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eRetCode = (Shared.NucleusEnumerators.ReturnCode_Nucleus)(-1);

            string sMessage = string.Empty;

            int iOrderId = -1;

            DataSet oDsWeekCalendar = new DataSet();

            DateTime odtDate = DateTime.MinValue;
            DateTime odtStartTime = DateTime.MinValue;
            DateTime odtEndTime = DateTime.MinValue;
            DateTime dtOldValue = DateTime.MinValue;

            try
            {
                // A new value that cannot be parsed leaves odtDate at DateTime.MinValue. A null
                // NewValue throws on ToString, and the catch leaves the stash untouched.
                DateTime.TryParse(e.NewValue.ToString(), out odtDate);
                // With no old value, dtOldValue stays DateTime.MinValue, so any real new date
                // counts as a day change and triggers the lookup.
                if (e.OldValue != null)
                    DateTime.TryParse(e.OldValue.ToString(), out dtOldValue);

                if (dtOldValue.Date != odtDate.Date)
                {
                    // oDsWeekCalendar is passed by ref for that day and order. Only a Success code
                    // with at least one row leads to a change, and only the first row is read.
                    eRetCode = oUtilities.GetCalendarDetailsOfTheDay(odtDate, iOrder_ID, ref oDsWeekCalendar, ref sMessage);

                    if (eRetCode == ReturnCode_Nucleus.Success)
                    {
                        if (oDsWeekCalendar != null && oDsWeekCalendar.Tables.Count > 0 && oDsWeekCalendar.Tables[0].Rows.Count > 0)
                        {
                            // A day-specific START_TIME takes precedence over DAY_START_TIME, and
                            // if both are blank the value is kept. Example: a START_TIME of 08:30
                            // makes NewValue the dd-MMM-yyyy HH:mm text for that moment, ending in
                            // 08:30.
                            if (oDsWeekCalendar.Tables[0].Rows[0]["START_TIME"].ToString().Length > 0)
                            {
                                DateTime.TryParse(oDsWeekCalendar.Tables[0].Rows[0]["START_TIME"].ToString(), out odtStartTime);
                                e.NewValue = odtStartTime.ToString("dd-MMM-yyyy HH:mm");
                            }
                            else if (oDsWeekCalendar.Tables[0].Rows[0]["DAY_START_TIME"].ToString().Length > 0)
                            {

                                DateTime.TryParse(oDsWeekCalendar.Tables[0].Rows[0]["DAY_START_TIME"].ToString(), out odtStartTime);

                                e.NewValue = odtStartTime.ToString("dd-MMM-yyyy HH:mm");
                            }
                        }
                    }
                }

                // Stashes whatever NewValue now holds, snapped or not, for
                // ridteEarlyStDate_ParseEditValue. Unparseable text stores DateTime.MinValue,
                // which the parse handler ignores.
                DateTime.TryParse(e.NewValue.ToString(), out odttimeEarlyStartDate);
            }
            catch
            {
            }
        }

        private void ridteEarlyStDate_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                // PostEditor commits the editor's value to the gvScheduleGen row before the text
                // is checked for emptiness below.
                gvScheduleGen.PostEditor();

                DataTable dt = ((DataView)gcSchedule.DataSource).ToTable().Copy();

                if (dt != null && dt.Rows.Count > 0)
                {
                }

                // Code 5 is kept in oListClearDates while this date is empty and removed once it
                // has text. The other date editors do the same with 6, 7 and 8.
                if (((DateEdit)sender).Text.Length > 0)
                {
                    if (oListClearDates.Contains(5))
                    {
                        oListClearDates.Remove(5);
                    }
                }
                else
                {
                    oListClearDates.Add(5);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Uses the same conversion as the early start parser. It is fed by odttimeEarlyFinishDate
        /// from ridteEarlyFinDate_EditValueChanging and clears it after every call.
        /// </summary>
        private void ridteEarlyFinDate_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            try
            {
                DateTime odtDate;
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out odtDate))
                {
                    e.Value = Convert.ToDateTime(e.Value.ToString(), System.Globalization.DateTimeFormatInfo.CurrentInfo);
                }

                if (odttimeEarlyFinishDate.Hour != 0 && odttimeEarlyFinishDate.Minute != 0)
                    e.Value = odttimeEarlyFinishDate;
            }
            catch
            {
            }
            finally
            {
                odttimeEarlyFinishDate = DateTime.MinValue;
            }
        }

        private void ridteEarlyFinDate_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Commits the editor's value to the grid row whether or not the date was emptied.
                gvScheduleGen.PostEditor();

                DataTable dt = ((DataView)gcSchedule.DataSource).ToTable().Copy();

                if (dt != null && dt.Rows.Count > 0)
                {
                }

                if (((DateEdit)sender).Text.Length > 0)
                {
                    if (oListClearDates.Contains(6))
                    {
                        oListClearDates.Remove(6);
                    }
                }
                else
                {
                    oListClearDates.Add(6);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Works like the early start version, but a new day snaps to the calendar's working end:
        /// END_TIME when set, otherwise DAY_END_TIME. The result is stashed in
        /// odttimeEarlyFinishDate.
        /// </summary>
        private void ridteEarlyFinDate_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            Nucleus_GateWay.cUtilities oUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eRetCode = (Shared.NucleusEnumerators.ReturnCode_Nucleus)(-1);

            string sMessage = string.Empty;

            int iOrderId = -1;

            DataSet oDsWeekCalendar = new DataSet();

            DateTime odtDate = DateTime.MinValue;
            DateTime odtStartTime = DateTime.MinValue;
            DateTime odtEndTime = DateTime.MinValue;
            DateTime dtOldValue = DateTime.MinValue;

            try
            {
                DateTime.TryParse(e.NewValue.ToString(), out odtDate);
                if (e.OldValue != null)
                    DateTime.TryParse(e.OldValue.ToString(), out dtOldValue);

                if(dtOldValue.Date!= odtDate.Date)
                {
                    eRetCode = oUtilities.GetCalendarDetailsOfTheDay(odtDate, iOrder_ID, ref oDsWeekCalendar, ref sMessage);

                    if (eRetCode == ReturnCode_Nucleus.Success)
                    {
                        if (oDsWeekCalendar != null && oDsWeekCalendar.Tables.Count > 0 && oDsWeekCalendar.Tables[0].Rows.Count > 0)
                        {
                            // Example: an END_TIME of 17:00 gives NewValue as dd-MMM-yyyy HH:mm
                            // text for that moment, ending in 17:00.
                            if (oDsWeekCalendar.Tables[0].Rows[0]["END_TIME"].ToString().Length > 0)
                            {
                                DateTime.TryParse(oDsWeekCalendar.Tables[0].Rows[0]["END_TIME"].ToString(), out odtEndTime);
                                e.NewValue = odtEndTime.ToString("dd-MMM-yyyy HH:mm");
                            }
                            else if (oDsWeekCalendar.Tables[0].Rows[0]["DAY_END_TIME"].ToString().Length > 0)
                            {
                                DateTime.TryParse(oDsWeekCalendar.Tables[0].Rows[0]["DAY_END_TIME"].ToString(), out odtEndTime);
                                e.NewValue = odtEndTime.ToString("dd-MMM-yyyy HH:mm");
                            }
                        }
                    }
                }

                // Stashed for ridteEarlyFinDate_ParseEditValue, which reads it once and then
                // clears it.
                DateTime.TryParse(e.NewValue.ToString(), out odttimeEarlyFinishDate);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Holds the late start value produced by ridteLateStDate_EditValueChanging until
        /// ridteLateStDate_ParseEditValue uses it. DateTime.MinValue means nothing is pending.
        /// </summary>
        private DateTime odttimeLateStartSnapDate = DateTime.MinValue;

        /// <summary>
        /// Applies the same culture conversion and hour-and-minute rule as the other parsers, using
        /// odttimeLateStartSnapDate.
        /// </summary>
        private void ridteLateStDate_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            try
            {
                DateTime odtDate;
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out odtDate))
                {
                    e.Value = Convert.ToDateTime(e.Value.ToString(), System.Globalization.DateTimeFormatInfo.CurrentInfo);
                }

                if (odttimeLateStartSnapDate.Hour != 0 && odttimeLateStartSnapDate.Minute != 0)
                    e.Value = odttimeLateStartSnapDate;
            }
            catch
            {
            }
            finally
            {
                odttimeLateStartSnapDate = DateTime.MinValue;
            }
        }

        private void ridteLateStDate_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Commits the late start value to gvScheduleGen before the clear-list bookkeeping.
                gvScheduleGen.PostEditor();

                DataTable dt = ((DataView)gcSchedule.DataSource).ToTable().Copy();

                if (dt != null && dt.Rows.Count > 0)
                {
                }

                if (((DateEdit)sender).Text.Length > 0)
                {
                    if (oListClearDates.Contains(7))
                    {
                        oListClearDates.Remove(7);
                    }
                }
                else
                {
                    oListClearDates.Add(7);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Snaps a newly chosen late start day to the calendar's working end time. It formats the
        /// result with oTools.sLocalDateTimeFormat under en-US culture instead of the fixed
        /// dd-MMM-yyyy HH:mm pattern used by the schedule early editors.
        /// </summary>
        private void ridteLateStDate_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            Nucleus_GateWay.cUtilities oUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eRetCode = (Shared.NucleusEnumerators.ReturnCode_Nucleus)(-1);

            string sMessage = string.Empty;

            int iOrderId = -1;

            DataSet oDsWeekCalendar = new DataSet();

            DateTime odtDate = DateTime.MinValue;
            DateTime odtStartTime = DateTime.MinValue;
            DateTime odtEndTime = DateTime.MinValue;
            DateTime dtOldValue = DateTime.MinValue;

            try
            {
                DateTime.TryParse(e.NewValue.ToString(), out odtDate);
                if (e.OldValue != null)
                    DateTime.TryParse(e.OldValue.ToString(), out dtOldValue);

                if (dtOldValue.Date != odtDate.Date)
                {
                    eRetCode = oUtilities.GetCalendarDetailsOfTheDay(odtDate, iOrder_ID, ref oDsWeekCalendar, ref sMessage);

                    if (eRetCode == ReturnCode_Nucleus.Success)
                    {
                        if (oDsWeekCalendar != null && oDsWeekCalendar.Tables.Count > 0 && oDsWeekCalendar.Tables[0].Rows.Count > 0)
                        {
                            if (oDsWeekCalendar.Tables[0].Rows[0]["END_TIME"].ToString().Length > 0)
                            {
                                DateTime.TryParse(oDsWeekCalendar.Tables[0].Rows[0]["END_TIME"].ToString(), out odtEndTime);
                                // Convert.ToDateTime reads the raw cell. A non-empty cell that is
                                // not a date throws here, so NewValue stays as entered and the
                                // stash below is not updated. The en-US culture makes any month
                                // names in the output English.
                                e.NewValue = Convert.ToDateTime(oDsWeekCalendar.Tables[0].Rows[0]["END_TIME"]).ToString(oTools.sLocalDateTimeFormat,System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                            }
                            else if (oDsWeekCalendar.Tables[0].Rows[0]["DAY_END_TIME"].ToString().Length > 0)
                            {
                                DateTime.TryParse(oDsWeekCalendar.Tables[0].Rows[0]["DAY_END_TIME"].ToString(), out odtEndTime);
                                e.NewValue= Convert.ToDateTime(oDsWeekCalendar.Tables[0].Rows[0]["DAY_END_TIME"]).ToString(oTools.sLocalDateTimeFormat,System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                // Only this DAY_END_TIME branch posts the rule tree editor; the
                                // END_TIME branch does not.
                                xtlRuleSet.PostEditor();
                            }
                        }
                    }
                }
                // This stash feeds the ParseEditValue handler that reads
                // odttimeLateStartSnapDate.
                DateTime.TryParse(e.NewValue.ToString(), out odttimeLateStartSnapDate);
            }
            catch
            {
            }
        }

        private void ridteLateFinDate_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Commits the late finish value to gvScheduleGen before the clear-list
                // bookkeeping.
                gvScheduleGen.PostEditor();

                DataTable dt = ((DataView)gcSchedule.DataSource).ToTable().Copy();

                if (dt != null && dt.Rows.Count > 0)
                {
                }

                if (((DateEdit)sender).Text.Length > 0)
                {
                    if (oListClearDates.Contains(8))
                    {
                        oListClearDates.Remove(8);
                    }
                }
                else
                {
                    oListClearDates.Add(8);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Uses the same snapping as the early finish editor: END_TIME first, then DAY_END_TIME, in
        /// dd-MMM-yyyy HH:mm form. It stashes into odttimeLateFinishDate for
        /// ridteLateFinDate_ParseEditValue.
        /// </summary>
        private void ridteLateFinDate_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            Nucleus_GateWay.cUtilities oUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eRetCode = (Shared.NucleusEnumerators.ReturnCode_Nucleus)(-1);

            string sMessage = string.Empty;

            int iOrderId = -1;

            DataSet oDsWeekCalendar = new DataSet();

            DateTime odtDate = DateTime.MinValue;
            DateTime odtStartTime = DateTime.MinValue;
            DateTime odtEndTime = DateTime.MinValue;
            DateTime dtOldValue = DateTime.MinValue;

            try
            {
                DateTime.TryParse(e.NewValue.ToString(), out odtDate);
                if (e.OldValue != null)
                    DateTime.TryParse(e.OldValue.ToString(), out dtOldValue);

                if (dtOldValue.Date != odtDate.Date)
                {
                    eRetCode = oUtilities.GetCalendarDetailsOfTheDay(odtDate, iOrder_ID, ref oDsWeekCalendar, ref sMessage);

                    if (eRetCode == ReturnCode_Nucleus.Success)
                    {
                        if (oDsWeekCalendar != null && oDsWeekCalendar.Tables.Count > 0 && oDsWeekCalendar.Tables[0].Rows.Count > 0)
                        {
                            if (oDsWeekCalendar.Tables[0].Rows[0]["END_TIME"].ToString().Length > 0)
                            {
                                DateTime.TryParse(oDsWeekCalendar.Tables[0].Rows[0]["END_TIME"].ToString(), out odtEndTime);
                                e.NewValue = odtEndTime.ToString("dd-MMM-yyyy HH:mm");
                            }
                            else if (oDsWeekCalendar.Tables[0].Rows[0]["DAY_END_TIME"].ToString().Length > 0)
                            {
                                DateTime.TryParse(oDsWeekCalendar.Tables[0].Rows[0]["DAY_END_TIME"].ToString(), out odtEndTime);
                                e.NewValue = odtEndTime.ToString("dd-MMM-yyyy HH:mm");
                            }
                        }
                    }
                }

                DateTime.TryParse(e.NewValue.ToString(), out odttimeLateFinishDate);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Uses odttimeLateFinishDate under the same hour-and-minute rule and resets it in finally.
        /// </summary>
        private void ridteLateFinDate_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            try
            {
                DateTime odtDate;
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out odtDate))
                {
                    e.Value = Convert.ToDateTime(e.Value.ToString(), System.Globalization.DateTimeFormatInfo.CurrentInfo);
                }

                if (odttimeLateFinishDate.Hour != 0 && odttimeLateFinishDate.Minute != 0)
                    e.Value = odttimeLateFinishDate;
            }
            catch
            {
            }
            finally
            {
                odttimeLateFinishDate = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Parser for the late finish column of the rule tree list. It is fed by
        /// odttimeLateFinishRuleDate from ridteLateFinDt_EditValueChanging.
        /// </summary>
        private void ridteLateFinDt_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            try
            {
                DateTime odtDate;
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out odtDate))
                {
                    e.Value = Convert.ToDateTime(e.Value.ToString(), System.Globalization.DateTimeFormatInfo.CurrentInfo);
                }

                if (odttimeLateFinishRuleDate.Hour != 0 && odttimeLateFinishRuleDate.Minute != 0)
                    e.Value = odttimeLateFinishRuleDate;
            }
            catch
            {
            }
            finally
            {
                odttimeLateFinishRuleDate = DateTime.MinValue;
            }
        }

        private void ridteLateFinDt_EditValueChanged(object sender, EventArgs e)
        {
            // Commits the value to xtlRuleSet as soon as it changes. This handler has no try
            // block.
            xtlRuleSet.PostEditor();
        }

        /// <summary>
        /// Rule tree version of the late finish snapping. A changed day takes the calendar end
        /// time, formatted with oTools.sLocalDateTimeFormat in en-US, and the result is stashed in
        /// odttimeLateFinishRuleDate.
        /// </summary>
        private void ridteLateFinDt_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            Nucleus_GateWay.cUtilities oUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eRetCode = (Shared.NucleusEnumerators.ReturnCode_Nucleus)(-1);

            string sMessage = string.Empty;

            int iOrderId = -1;

            DataSet oDsWeekCalendar = new DataSet();

            DateTime odtDate = DateTime.MinValue;
            DateTime odtStartTime = DateTime.MinValue;
            DateTime odtEndTime = DateTime.MinValue;
            DateTime dtOldValue = DateTime.MinValue;

            try
            {
                DateTime.TryParse(e.NewValue.ToString(), out odtDate);
                if (e.OldValue != null)
                    DateTime.TryParse(e.OldValue.ToString(), out dtOldValue);

                if (dtOldValue.Date != odtDate.Date)
                {
                    eRetCode = oUtilities.GetCalendarDetailsOfTheDay(odtDate, iOrder_ID, ref oDsWeekCalendar, ref sMessage);

                    if (eRetCode == ReturnCode_Nucleus.Success)
                    {
                        if (oDsWeekCalendar != null && oDsWeekCalendar.Tables.Count > 0 && oDsWeekCalendar.Tables[0].Rows.Count > 0)
                        {
                            if (oDsWeekCalendar.Tables[0].Rows[0]["END_TIME"].ToString().Length > 0)
                            {
                                DateTime.TryParse(oDsWeekCalendar.Tables[0].Rows[0]["END_TIME"].ToString(), out odtEndTime);
                                e.NewValue = Convert.ToDateTime(oDsWeekCalendar.Tables[0].Rows[0]["END_TIME"]).ToString(oTools.sLocalDateTimeFormat, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                            }
                            else if (oDsWeekCalendar.Tables[0].Rows[0]["DAY_END_TIME"].ToString().Length > 0)
                            {
                                DateTime.TryParse(oDsWeekCalendar.Tables[0].Rows[0]["DAY_END_TIME"].ToString(), out odtEndTime);
                                e.NewValue = Convert.ToDateTime(oDsWeekCalendar.Tables[0].Rows[0]["DAY_END_TIME"]).ToString(oTools.sLocalDateTimeFormat, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                xtlRuleSet.PostEditor();
                            }
                        }
                    }
                }
                DateTime.TryParse(e.NewValue.ToString(), out odttimeLateFinishRuleDate);
            }
            catch
            {
            }
        }

        private void ridteEarlyFinDt_EditValueChanged(object sender, EventArgs e)
        {
            // Posts the early finish rule value into xtlRuleSet right away, like the late finish
            // rule editor does.
            xtlRuleSet.PostEditor();
        }

        /// <summary>
        /// Follows the same flow as ridteLateFinDt_EditValueChanging but stashes into
        /// odttimeEarlyFinishRuleDate for ridteEarlyFinDt_ParseEditValue.
        /// </summary>
        private void ridteEarlyFinDt_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            Nucleus_GateWay.cUtilities oUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eRetCode = (Shared.NucleusEnumerators.ReturnCode_Nucleus)(-1);

            string sMessage = string.Empty;

            int iOrderId = -1;

            DataSet oDsWeekCalendar = new DataSet();

            DateTime odtDate = DateTime.MinValue;
            DateTime odtStartTime = DateTime.MinValue;
            DateTime odtEndTime = DateTime.MinValue;
            DateTime dtOldValue = DateTime.MinValue;

            try
            {
                DateTime.TryParse(e.NewValue.ToString(), out odtDate);
                if (e.OldValue != null)
                    DateTime.TryParse(e.OldValue.ToString(), out dtOldValue);

                if (dtOldValue.Date != odtDate.Date)
                {
                    eRetCode = oUtilities.GetCalendarDetailsOfTheDay(odtDate, iOrder_ID, ref oDsWeekCalendar, ref sMessage);

                    if (eRetCode == ReturnCode_Nucleus.Success)
                    {
                        if (oDsWeekCalendar != null && oDsWeekCalendar.Tables.Count > 0 && oDsWeekCalendar.Tables[0].Rows.Count > 0)
                        {
                            if (oDsWeekCalendar.Tables[0].Rows[0]["END_TIME"].ToString().Length > 0)
                            {
                                DateTime.TryParse(oDsWeekCalendar.Tables[0].Rows[0]["END_TIME"].ToString(), out odtEndTime);
                                e.NewValue = Convert.ToDateTime(oDsWeekCalendar.Tables[0].Rows[0]["END_TIME"]).ToString(oTools.sLocalDateTimeFormat, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                            }
                            else if (oDsWeekCalendar.Tables[0].Rows[0]["DAY_END_TIME"].ToString().Length > 0)
                            {
                                DateTime.TryParse(oDsWeekCalendar.Tables[0].Rows[0]["DAY_END_TIME"].ToString(), out odtEndTime);
                                e.NewValue = Convert.ToDateTime(oDsWeekCalendar.Tables[0].Rows[0]["DAY_END_TIME"]).ToString(oTools.sLocalDateTimeFormat, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                xtlRuleSet.PostEditor();
                            }
                        }
                    }
                }

                DateTime.TryParse(e.NewValue.ToString(), out odttimeEarlyFinishRuleDate);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Consumer for the early finish rule stash. Whatever the outcome,
        /// odttimeEarlyFinishRuleDate returns to DateTime.MinValue afterwards.
        /// </summary>
        private void ridteEarlyFinDt_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            try
            {
                DateTime odtDate;
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out odtDate))
                {
                    e.Value = Convert.ToDateTime(e.Value.ToString(), System.Globalization.DateTimeFormatInfo.CurrentInfo);
                }

                if (odttimeEarlyFinishRuleDate.Hour != 0 && odttimeEarlyFinishRuleDate.Minute != 0)
                    e.Value = odttimeEarlyFinishRuleDate;
            }
            catch
            {
            }
            finally
            {
                odttimeEarlyFinishRuleDate = DateTime.MinValue;
            }
        }


        #endregion


        /// <summary>
        /// Lets a user with update rights on the task attach files, then reloads the related files
        /// grid. The attach dialog gets an association filter from the site cache when one exists;
        /// otherwise it opens with -1 and an empty type string.
        /// </summary>
        private void btnAttach_Click(object sender, EventArgs e)
        {

            try
            {
                //Check for permission
                if (oSecurityCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Work_Breakdown_Structure, iTask_ID, this.oTools.LoginName, 
                    CSecurity.SecurityAccess.Update, ref sErr) == false)
                {
                    // sErr carries the text set by SM_CheckSecurity. Returning here skips both the
                    // dialog and the reload.
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                //Show Associated Doc Pop

                Nucleus_GateWay.cUtilities oUtility = new Nucleus_GateWay.cUtilities(ref oTools);
                DataSet odsSiteProperties = new DataSet();
                int iMappingId = -1;
                int iTabId = -1;
                int iAssociatedDocFilterValueId = -1;
                string sAssociatedTypesId = string.Empty;
               

                // Requests cache details for mapping 102 and tab 0 with an empty type list. The
                // branch below depends only on whether a row came back.
                iMappingId = 102;
                iTabId = 0;
                eSuccess = oUtility.GetCacheDetails(ref odsSiteProperties, iMappingId, iTabId, sAssociatedTypesId, ref sErr);

                if (odsSiteProperties != null && odsSiteProperties.Tables.Count > 0 && odsSiteProperties.Tables[0].Rows.Count > 0)
                {
                    // CACHE_VALUE becomes the filter id, or 0 if it is not numeric.
                    // GetAssociationDetails is called with it, and its string result is passed to
                    // the dialog as the association types.
                    Int32.TryParse(odsSiteProperties.Tables[0].Rows[0]["CACHE_VALUE"].ToString(), out iAssociatedDocFilterValueId);
                    sAssociatedTypesId = GetAssociationDetails(iAssociatedDocFilterValueId);
                    frmAttachFile oFrmAttachFile = new frmAttachFile(ref oTools, ITask_ID, iAssociatedDocFilterValueId, sAssociatedTypesId, string.Empty, -1);

                    oFrmAttachFile.ShowDialog();
                }
                else
                {
                    frmAttachFile oFrmAttachFile = new frmAttachFile(ref oTools, ITask_ID, -1, string.Empty, string.Empty, -1);
                    oFrmAttachFile.ShowDialog();
                }

                // After the dialog closes, task details are fetched again for iTask_ID and
                // iTaskRevNo, asking for BIO_SENSITIVE_INDICATOR. The data lands in
                // oDsRelatedFiles, whose first table feeds the grid.
                List<Shared.NucleusEnumerators.Task.TaskProperties> lstTaskProps = new List<Shared.NucleusEnumerators.Task.TaskProperties>();

                // oNucleus_Task is created on first use and kept in the form field for later
                // calls.
                if (oNucleus_Task == null)
                    oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

                lstTaskProps.Add(Shared.NucleusEnumerators.Task.TaskProperties.BIO_SENSITIVE_INDICATOR);
                string sMessage = string.Empty;

                if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo, lstTaskProps, ref oDsRelatedFiles, ref sMessage) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    // A failed fetch throws with the returned message, which the catch shows. The
                    // grid keeps its previous data source.
                    throw new Exception(sMessage);
                }

                grdRelatedFiles.DataSource = oDsRelatedFiles.Tables[0];

                // The related files context menu is enabled only when at least one file row
                // exists.
                if (oDsRelatedFiles.Tables[0].Rows.Count > 0)
                    cmnuRelatedFiles.Enabled = true;
                else
                    cmnuRelatedFiles.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
