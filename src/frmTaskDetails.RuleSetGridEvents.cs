/*
 * Handles the correspondence menu and the rule-set tree list on the task details form. The menu
 * click checks the active tab, the revision and the edit permission before
 * ReferExistingCorrespondence fetches documents, links their CORR_ID values to the current task
 * and refreshes the correspondence list. The tree-list handlers read the selected node's row from
 * the bound DataView. They open a rule text dialog, post an earned-value child rule on validation,
 * and rewrite column AllowEdit flags from task status, row status, PARENT_RULE_ID, iParallel and
 * the summary-task check boxes. Click, focus-node and focus-column handlers set the same flags, so
 * the last one to run decides what is editable.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Globalization;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraTreeList;
using WBizLogics.Utlities;
using WChecklist;
using WChecklist.Utilities;
using WMsg;
using Shared;
using System.Security.Cryptography;
using System.Xml.Linq;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        /// <summary>
        /// Fetches a document set through DocumentTools.Get_Documents and links every row's CORR_ID
        /// to iTask_ID in a single LinkCorrespondenceToTask call. Any failure becomes an exception
        /// that is shown to the user and logged, not propagated to the caller.
        /// </summary>
        private void ReferExistingCorrespondence()
        {
            int i_Ret_Val = -1;
            int i_TempCorrId = -1;
            int[] iarCorrIds;
            string sErr = String.Empty;
            System.Data.DataSet dsDocRef = new System.Data.DataSet();

            // Both helpers receive the shared oTools by reference, and they are created even when
            // the task guard below returns early.
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            Utilities.WBSPublicTools oWBSTools = new Utilities.WBSPublicTools(ref oTools);

            try
            {
                // A task with no positive id has nothing to link to, so the user gets message
                // M_17161 and no documents are fetched.
                if (iTask_ID <= 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17161"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // A result other than Successfull turns sErr into an exception, which the catch
                // below shows and logs.
                i_Ret_Val = oDocTools.Get_Documents(true, ref dsDocRef, ref sErr);
                if (i_Ret_Val != (int)NucleusEnumerators.ReturnCode_Nucleus.Successfull)
                {
                    throw new Exception(sErr);
                }

                // A missing set, or an empty first table, ends the method silently: there is no
                // link call, no confirmation message and no refresh.
                if (dsDocRef != null && dsDocRef.Tables.Count >= 1 && dsDocRef.Tables[0].Rows.Count >= 1)
                {
                    // The return code is reset before the link call so the earlier success of
                    // Get_Documents cannot be read as its result.
                    i_Ret_Val = -1;
                    // The id array has one slot per document row, so its indexes line up with the
                    // row indexes used in the loop.
                    iarCorrIds = new int[dsDocRef.Tables[0].Rows.Count];

                    for (int i = 0; i < dsDocRef.Tables[0].Rows.Count; i++)
                    {
                        i_TempCorrId = -1;
                        // A CORR_ID that does not parse leaves 0 in the slot, because TryParse
                        // sets its out value to 0 on failure. For example, a DBNull cell gives an
                        // empty string and so stores 0.
                        int.TryParse(dsDocRef.Tables[0].Rows[i]["CORR_ID"].ToString(), out i_TempCorrId);
                        iarCorrIds[i] = i_TempCorrId;
                    }

                    // All ids go in one call with a single space as the text argument. Only -1 is
                    // treated as failure here, while Get_Documents was checked against
                    // Successfull.
                    i_Ret_Val = oWBSTools.LinkCorrespondenceToTask(iTask_ID, iarCorrIds, " ", ref sErr);
                    if (i_Ret_Val == -1)
                    {
                        throw new Exception(sErr);
                    }

                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17210"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // MessageBox.Show is modal, so the correspondence list is reloaded only after
                    // the confirmation is dismissed, and the newly linked items then appear.
                    Display_Correspondence();
                }
            }
            catch (Exception ex)
            {
                // The exception text itself is shown, then logged under this method's name. A
                // failing logger is swallowed so the method cannot throw.
                MessageBox.Show(ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.Message.ToString(), ex.Message.ToString(), "ReferExistingCorrespondence()", this.Name, "WorkBreakdown"); }
                catch { }
            }
        }

        private void referExistingCorrespondenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The handler acts only while the correspondence tab is selected. A click on any
                // other tab does nothing.
                if (xtcTaskProperties.SelectedTabPage == xtpCorrespondence)
                {
                    // Old revisions are refused before permissions are looked at, so a user with
                    // full rights still cannot link correspondence on them.
                    if (bIsCalledForOldRevision)
                    {
                        MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // With no detail edit permission, the message names the missing right: WBS
                    // editing is checked first, then task editing. If both flags are set, no
                    // message appears, but the click still stops here.
                    if (Det_Edit_Perm == frmTaskDetails.Details_Edit_Permission.No_Permission)
                    {
                        if (!b_CanEditWbs)
                            MessageBox.Show(sDenyWbsEditMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        else if (!b_CanEditTask)
                            MessageBox.Show(sDenyTaskGenoMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        return;
                    }
                    ReferExistingCorrespondence();
                }
            }
            catch (Exception ex)
            {
                // Any exception escaping the checks shows the generic M_17209 message instead of
                // the exception text. The exception text is only logged.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_17209"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.Message.ToString(), ex.Message.ToString(), "referExistingCorrespondenceToolStripMenuItem_Click", this.Name, "WorkBreakdown"); }
                catch { }
            }
        }

        /// <summary>
        /// Opens the rule text dialog for the selected node. It does so only for rows whose
        /// PARENT_RULE_ID is negative and whose RULE_TYPE is 0. Errors are swallowed, so a failed
        /// double-click does nothing visible.
        /// </summary>
        private void xtlRuleSet_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int i_RuleID = 0;
            int i_RuleType = 0;

            try
            {
                if (xtlRuleSet.Nodes.Count == 0) return;

                if (xtlRuleSet.Selection.Count > 0)
                {
                    // A parent id of 0 or above returns here. For example, 0 or 12 stops the
                    // handler, while -1 lets the dialog open.
                    if (oTools.ConvertToInt(xtlRuleSet.Selection[0]["PARENT_RULE_ID"].ToString()) >= 0) return;
                }

                // Scrolls the selected node into view before the modal dialog opens.
                if (xtlRuleSet.Selection[0] != null) xtlRuleSet.MakeNodeVisible(xtlRuleSet.Selection[0]);
                // An unparsable RULE_TYPE leaves 0, which also counts as the type that opens the
                // dialog.
                int.TryParse(xtlRuleSet.Selection[0]["RULE_TYPE"].ToString(), out i_RuleType);

                if (i_RuleType == 0)
                {
                    int.TryParse(xtlRuleSet.Selection[0]["RULE_ID"].ToString(), out i_RuleID);
                    Utilities.frmRuleText oTempRuleText = new Utilities.frmRuleText(ref oTools);
                    // The dialog is set up through fields rather than constructor arguments: order
                    // 0, the rule, the task id and the task revision. ShowDialog blocks until the
                    // dialog closes.
                    oTempRuleText.iFromOrder = 0;
                    oTempRuleText.iRule = i_RuleID;
                    oTempRuleText.iTaskId = iTask_ID;
                    oTempRuleText.iTaskRevNo = ITASK_REVNO;
                    oTempRuleText.ShowDialog();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Does nothing unless bUpdateQuantity has been raised. The finally block clears the flag
        /// whatever happens, so each raise allows one pass. In edit mode, on a task whose status is
        /// not 4, a positive EARNED_VALUE on the selected row is saved through ManageTask. It is
        /// saved as a new type-1 child rule under that row's RULE_ID.
        /// </summary>
        private void xtlRuleSet_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            System.Data.DataRow oRow = null;
            int i_RuleID = 0;
            int iParentRuleId = 0;
            System.Data.DataTable dtTemp = null;
            decimal decResult;

            System.Data.DataSet dsResultSet = new System.Data.DataSet();
            System.Data.DataSet ds = new System.Data.DataSet();
            string sResult = string.Empty;
            System.Data.DataRow dr = null;
            Nucleus_GateWay.cWorkBreakdownStructure oWBS = null;

            string sDate = "";
            string sTime = "";
            // The reference date comes from oTools.GetDate as a string. If it does not parse,
            // dDate stays DateTime.MinValue, and that value feeds the finish-date choice below.
            oTools.GetDate(ref sDate, ref sTime);
            DateTime dDate = new DateTime();
            DateTime.TryParse(sDate.ToString(), out dDate);
            string[] amDesignation = new string[2];

            int iVal = -1;
            int iStatus = 0;
            int index = 0;
            string amID = string.Empty;
            DateTime dtFCFinish = new DateTime();
            DateTime dtPlFinish = new DateTime();
            try
            {
                if (!bUpdateQuantity)
                    return;

                // View mode and status 4 both skip the save. Status 4 also ends the method further
                // down, before the percentage step.
                if (eOperationMode != OperationMode.View && iTaskStatus != 4)
                {
                    try
                    {
                        // Copies the bound DataView to a table and indexes it by the node Id, so
                        // it relies on node ids following DataView row order. Any failure here,
                        // such as having no selection, ends validation quietly.
                        oRow = ((DataView)xtlRuleSet.Selection[0].TreeList.DataSource).ToTable().Rows[xtlRuleSet.Selection[0].Id];
                    }
                    catch (Exception ex)
                    {
                        return;
                    }

                    // A missing or non-numeric earned value parses to 0 and so never reaches the
                    // save.
                    decimal.TryParse(oRow["EARNED_VALUE"].ToString(), out decResult);

                    int.TryParse(oRow["RULE_ID"].ToString(), out i_RuleID);

                    if (decResult > 0)
                    {
                        if (oWBS == null)
                            oWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

                        // The SAVE schema supplies the INPUT_MAIN and INPUT_RULE_CREATE tables,
                        // and one row is added to each below. A result of -1 from the schema call
                        // is raised with its message.
                        if (oWBS.GetSchema_Task(NucleusEnumerators.Task.Operations.SAVE, ref ds, ref sResult) == -1)
                            throw new Exception(sResult);

                        dr = ds.Tables["INPUT_MAIN"].NewRow();
                        dr["PROCESS_ID"] = 1;
                        dr["TASK_ID"] = iTask_ID;
                        ds.Tables["INPUT_MAIN"].Rows.Add(dr);

                        dr = ds.Tables["INPUT_RULE_CREATE"].NewRow();
                        dr["PROCESS_ID"] = 1;
                        // RULE_ID 0, RULE_TYPE 1 and SL_NO one past iSlNo describe the new row.
                        // Its link to the edited row is PARENT_RULE_ID, which is set further down.
                        dr["RULE_ID"] = 0;
                        dr["RULE_TYPE"] = 1;
                        dr["SL_NO"] = iSlNo + 1;
                        // The actual finish is the earlier of the forecast finish and the
                        // reference date. For example, a forecast two days before the reference
                        // date is used as is, while one five days after gives the reference date.
                        // If the forecast equals the reference date exactly, neither branch
                        // assigns, and ACT_FINISH_DATE is left unassigned.
                        if ((oRow["FORECAST_FINISH_DATE"] != DBNull.Value && DateTime.TryParse(oRow["FORECAST_FINISH_DATE"].ToString(), out dtFCFinish)))
                        {
                            if (dtFCFinish < dDate)
                            {
                                dr["ACT_FINISH_DATE"] = dtFCFinish;
                            }
                            else if (dtFCFinish > dDate)
                            {
                                dr["ACT_FINISH_DATE"] = dDate;
                            }
                        }
                        else if ((oRow["PLAN_FINISH_DATE"] != DBNull.Value && DateTime.TryParse(oRow["PLAN_FINISH_DATE"].ToString(), out dtPlFinish)))
                        {
                            if (dtPlFinish < dDate)
                            {
                                dr["ACT_FINISH_DATE"] = dtPlFinish;
                            }
                            else if (dtPlFinish > dDate)
                            {
                                dr["ACT_FINISH_DATE"] = dDate;
                            }
                        }
                        else
                        {
                            // When neither date is usable, the reference date is used directly.
                            dr["ACT_FINISH_DATE"] = dDate;
                        }
                        dr["EARNED_VALUE"] = decResult;
                        dr["PARENT_RULE_ID"] = i_RuleID;
                        ds.Tables["INPUT_RULE_CREATE"].Rows.Add(dr);

                        // Any result other than Successfull is raised. The catch shows sResult as
                        // a warning, and the finally block still clears the flag.
                        if (oWBS.ManageTask(NucleusEnumerators.Task.Operations.SAVE, ref ds, ref sResult) != (int)NucleusEnumerators.ReturnCode_Nucleus.Successfull)
                        {
                            throw new Exception(sResult);
                        }
                    }
                }

                // The steps from here work on dsResultSet. If it has no tables, the method ends.
                if (dsResultSet == null || dsResultSet.Tables.Count == 0) return;
                // Removes EDIT_STATUS and then calls AcceptChanges, which commits the pending row
                // states in the set before any computation.
                if (dsResultSet.Tables[0].Columns.Contains("EDIT_STATUS"))
                {
                    dsResultSet.Tables[0].Columns.Remove("EDIT_STATUS");
                    dsResultSet.AcceptChanges();
                }
                // A completed task is not touched further. Completion means status 4, or STATUS
                // text equal to COMPLETED after trimming and upper-casing.
                if (iTaskStatus == 4 || GetValue("STATUS", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().ToUpper().Equals("COMPLETED"))
                    return;
                if (dsResultSet != null && dsResultSet.Tables.Count > 0 && dsResultSet.Tables[0].Rows.Count > 0)
                {
                    // Only non-parallel tasks roll the rule percentage into PERCENT_COMPLETED.
                    // PostEditor first commits any value still open in the tree editor.
                    if (iParallel == 0)
                    {
                        xtlRuleSet.PostEditor();
                        string sNum = String.Empty;
                        string sTemp = GetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), ref sErr);
                        decimal decExistingPercent = 0;
                        decimal.TryParse(sTemp.Trim(), out decExistingPercent);
                        decimal decAchiavedPercent =0;
                        // Takes the highest COMPLETION_PERCENTAGE among rows whose actual finish
                        // is set and not later than now, skipping rows with ROW_STATUS D. The
                        // current time goes into the filter as a yyyy/MM/dd HH:mm:ss literal. When
                        // no row matches, Compute returns DBNull, whose empty string fails to
                        // parse and skips the update.
                        if (decimal.TryParse(dsResultSet.Tables[0].Compute("MAX(COMPLETION_PERCENTAGE)", " ACT_FINISH_DATE is not null AND NOT CONVERT(ACT_FINISH_DATE, 'System.DateTime') > CONVERT('" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "','System.DateTime') AND ROW_STATUS <> 'D'").ToString(), out decAchiavedPercent))
                        {
                            // The percentage only moves upward. For example, existing 40 with
                            // achieved 60 writes 60, while existing 70 with achieved 60 keeps 70.
                            if (decAchiavedPercent > decExistingPercent)
                            {
                                SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), decAchiavedPercent, ref sUICErr);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Runs on every exit path, including the early returns, so later validations do
                // nothing until the flag is raised again.
                bUpdateQuantity = false;
            }
        }

        private void rpidtePlanFinDtAdv_Click(object sender, EventArgs e)
        {
            try
            {               
                // Plan finish in the rule tree stays editable only while iTaskStatus is 0. Any
                // other status locks the column when its editor is clicked.
                if (iTaskStatus == 0)
                {
                    tlcPlanFinishDate.OptionsColumn.AllowEdit = true;
                }
                else
                {
                    tlcPlanFinishDate.OptionsColumn.AllowEdit = false;
                }
            }
            catch { }
        }

        /// <summary>
        /// When the plan finish moves to a different day, the handler looks up the working calendar
        /// for that day under iOrder_ID. It replaces the new value with that day's END_TIME, or
        /// with DAY_END_TIME when END_TIME is empty. All exceptions are swallowed.
        /// </summary>
        private void rpidtePlanFinDtAdv_EditValueChanging(object sender, ChangingEventArgs e)
        {
            Nucleus_GateWay.cUtilities oUtl = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eReturnCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed;
            string sErr = String.Empty;
            int iRetVal = -1;
            DataSet dsWSDetails = new DataSet();
            DateTime dtNew = new DateTime();
            DateTime dtOld = new DateTime();
            try
            {
                DateTime.TryParse(e.NewValue.ToString(), out dtNew);
                // A null old value leaves dtOld at DateTime.MinValue. A first entry therefore
                // counts as a change unless the new value also fails to parse.
                if (e.OldValue != null)
                    DateTime.TryParse(e.OldValue.ToString(), out dtOld);
               // Only the date part is compared. Changing the time within the same day skips the
               // calendar lookup and keeps the typed time.
               if (dtOld.Date != dtNew.Date)
                {
                    eReturnCode = oUtl.GetCalendarDetailsOfTheDay(dtNew, iOrder_ID, ref dsWSDetails, ref sErr);

                    if (eReturnCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Successfull)
                    {
                        if (dsWSDetails != null && dsWSDetails.Tables.Count > 0 && dsWSDetails.Tables[0].Rows.Count > 0)
                        {
                            if (dsWSDetails.Tables[0].Rows[0]["END_TIME"].ToString().Length > 0)
                            {
                                DateTime dt;
                                 DateTime.TryParse(dsWSDetails.Tables[0].Rows[0]["END_TIME"].ToString(), out dt);
                                // The replacement is written back as a string, formatted with
                                // oTools.sLocalDateTimeFormat under the en-US culture. The editor
                                // therefore receives text rather than a DateTime.
                                e.NewValue = Convert.ToDateTime(dsWSDetails.Tables[0].Rows[0]["END_TIME"]).ToString(oTools.sLocalDateTimeFormat, CultureInfo.CreateSpecificCulture("en-US"));
                            }
                            else if (dsWSDetails.Tables[0].Rows[0]["DAY_END_TIME"].ToString().Length > 0)
                            {
                                DateTime d;
                                 DateTime.TryParse(dsWSDetails.Tables[0].Rows[0]["DAY_END_TIME"].ToString(), out d);
                                e.NewValue = Convert.ToDateTime(dsWSDetails.Tables[0].Rows[0]["DAY_END_TIME"]).ToString(oTools.sLocalDateTimeFormat, CultureInfo.CreateSpecificCulture("en-US"));

                                // Only the DAY_END_TIME branch posts the editor value to the tree
                                // straight away.
                                xtlRuleSet.PostEditor();
                            }

                        }
                    }
                }

                // Re-reads whatever NewValue holds now, so the field keeps the calendar-adjusted
                // time when one was applied, or the typed value otherwise.
                DateTime.TryParse(e.NewValue.ToString(), out odttimePlanFinishDateADV);
            }
            catch
            {
            }
        }

        private void rpidteForCastFinDtAdv_EditValueChanging(object sender, ChangingEventArgs e)
        {
            try
            {
                // Hands the change arguments to SetFinishTimeToEndOfDay, which can then alter the
                // forecast value before it is committed. Errors are ignored.
                SetFinishTimeToEndOfDay(e);
            }
            catch { }
        }

        private void rpidteActFinDtAdv_Click(object sender, EventArgs e)
        {
            try
            {
                // Applies the same status-0 rule as the plan finish editor, here to the actual
                // finish column.
                if (iTaskStatus == 0)
                {
                    tlcActualFinishDate.OptionsColumn.AllowEdit = true;
                }
                else
                {
                    tlcActualFinishDate.OptionsColumn.AllowEdit = false;
                }
            }
            catch { }
        }

       

        private void rpidteForCastFinDtAdv_Click(object sender, EventArgs e)
        {
            try
            {
                // Applies the same status-0 rule to the forecast finish column.
                if (iTaskStatus == 0)
                {
                    tlcForecastFinishDate.OptionsColumn.AllowEdit = true;
                }
                else
                {
                    tlcForecastFinishDate.OptionsColumn.AllowEdit = false;
                }
            }
            catch { }
        }

        private void rpidteForCastFinDtAdv_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // The forecast and plan editors share this space-key handler. Exceptions are
                // swallowed so typing is not interrupted.
                SetFinishTimeToEndOfDay_OnSpacePress(sender, e);
            }
            catch { }
        }

        private void rpidtePlanFinDtAdv_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                SetFinishTimeToEndOfDay_OnSpacePress(sender, e);
            }
            catch { }
        }

        private void rpidtePlanFinDtAdv_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                SetFinishTimeToEndOfDay_OnKeyUp(sender, e);
            }
            catch
            {
                // On an exception, the key event is marked as not handled so the editor's default
                // key processing still runs.
                e.Handled = false;
            }
        }

        /// <summary>
        /// Sets column editability for the clicked node. A row with ROW_STATUS A opens all three
        /// finish-date columns and skips the task-status block. Remarks open only for rows whose
        /// PARENT_RULE_ID is above 0. Otherwise, completed tasks lock plan and forecast finish, and
        /// other tasks open the date, percent and tree editing. Summary tasks then follow the two
        /// check boxes.
        /// </summary>
        private void xtlRuleSet_Click(object sender, EventArgs e)
        {
            System.Data.DataRow oCurRow = null;
            bool bFinFieldEditable = false;
            try
            {
                if (xtlRuleSet.Nodes.Count == 0) return;

                if (xtlRuleSet.Selection == null || xtlRuleSet.Selection.Count == 0) return;

                // Uses the same DataView-to-table lookup by node Id as the validation handler.
                oCurRow = ((DataView)xtlRuleSet.Selection[0].TreeList.DataSource).ToTable().Rows[xtlRuleSet.Selection[0].Id];

                if (oCurRow != null && oCurRow.Table.Columns.Contains("ROW_STATUS"))
                {
                    // Equals compares the boxed cell with the string A, so a DBNull status does
                    // not match.
                    if (oCurRow["ROW_STATUS"].Equals("A"))
                    {
                        tlcPlanFinishDate.OptionsColumn.AllowEdit = true;
                        tlcActualFinishDate.OptionsColumn.AllowEdit = true;
                        tlcForecastFinishDate.OptionsColumn.AllowEdit = true;
                        bFinFieldEditable = true;
                    }
                }


                if (oCurRow != null && oCurRow.Table.Columns.Contains("PARENT_RULE_ID"))
                {
                    // Only a parent id above 0 allows remarks; 0 and negative ids lock the column.
                    if (oTools.ConvertToInt(oCurRow["PARENT_RULE_ID"].ToString()) > 0)
                        tlcRemark.OptionsColumn.AllowEdit = true;
                    else
                        tlcRemark.OptionsColumn.AllowEdit = false;
                }

                if (!bFinFieldEditable)
                {
                    // For a completed task the actual finish column keeps its current state; only
                    // plan and forecast are locked.
                    if (iTaskStatus == (int)TaskStatus.Completed)
                    {
                        tlcPlanFinishDate.OptionsColumn.AllowEdit = false;
                        tlcForecastFinishDate.OptionsColumn.AllowEdit = false;
                    }
                    else
                    {
                        tlcPlanFinishDate.OptionsColumn.AllowEdit = true;
                        tlcActualFinishDate.OptionsColumn.AllowEdit = true;
                        tlcForecastFinishDate.OptionsColumn.AllowEdit = true;
                        tlcPercent.OptionsColumn.AllowEdit = true;
                        tlcCustomerPercent.OptionsColumn.AllowEdit = true;
                        xtlRuleSet.OptionsBehavior.Editable = true;
                        tlcActualFinishDate.OptionsColumn.AllowEdit = true;
                        // Actual finish is edited through rpidteActFinDtAdv, whose Click handler
                        // locks the column again unless iTaskStatus is 0.
                        tlcActualFinishDate.ColumnEdit = rpidteActFinDtAdv;
                        // For summary tasks, the two check boxes split schedule dates from actual
                        // dates. With schedule checked, the plan and forecast grid and tree
                        // columns open, and if actual is unchecked the actual dates are also
                        // locked. With actual checked, the actual dates open, and if schedule is
                        // unchecked plan and forecast are locked.
                        if (iSummaryTask == 1)
                        {
                            if (chkEditSchedulesDates.CheckState == CheckState.Checked)
                            {
                                gcPlanStrDate.OptionsColumn.AllowEdit = true;
                                gcPlanFinDate.OptionsColumn.AllowEdit = true;
                                gcForcastDate.OptionsColumn.AllowEdit = true;
                                gcForecastFinish.OptionsColumn.AllowEdit = true;
                                tlcPlanFinishDate.OptionsColumn.AllowEdit = true;
                                tlcForecastFinishDate.OptionsColumn.AllowEdit = true;
                                if (chkEditActualDates.CheckState == CheckState.Unchecked)
                                {
                                    gcActStrDate.OptionsColumn.AllowEdit = false;
                                    gcActFinDate.OptionsColumn.AllowEdit = false;
                                    tlcActualFinishDate.OptionsColumn.AllowEdit = false;
                                }

                            }
                            if (chkEditActualDates.CheckState == CheckState.Checked)
                            {
                                if (chkEditSchedulesDates.CheckState == CheckState.Unchecked)
                                {
                                    gcPlanStrDate.OptionsColumn.AllowEdit = false;
                                    gcPlanFinDate.OptionsColumn.AllowEdit = false;
                                    gcForcastDate.OptionsColumn.AllowEdit = false;
                                    gcForecastFinish.OptionsColumn.AllowEdit = false;
                                    tlcPlanFinishDate.OptionsColumn.AllowEdit = false;
                                    tlcForecastFinishDate.OptionsColumn.AllowEdit = false;
                                }
                                tlcActFinishDate.OptionsColumn.AllowEdit = true;
                                gcActStrDate.OptionsColumn.AllowEdit = true;
                                gcActFinDate.OptionsColumn.AllowEdit = true;
                            }
                        }
                    }
                }
                // This runs after every other branch, so parallel tasks end with actual finish
                // locked whatever the row status or check boxes say.
                if (iParallel == 1)
                {
                    tlcActualFinishDate.OptionsColumn.AllowEdit = false;
                }
            }
            catch { }
        }

        /// <summary>
        /// Reapplies editability when the focused column changes. The row-based part runs only in
        /// edit mode with a status other than 4, while the summary-task check-box rules run in
        /// every mode. Errors are logged under the name gvRuleSetBasic_FocusedRowChanged.
        /// </summary>
        private void xtlRuleSet_FocusedColumnChanged(object sender, DevExpress.XtraTreeList.FocusedColumnChangedEventArgs e)
        {
            System.Data.DataRow oCurRow = null;
            int iRuleType = 0;
            System.Data.DataTable dtTemp = null;

            try
            {
                if (eOperationMode != OperationMode.View && iTaskStatus != 4)
                {
                    if (xtlRuleSet.Selection == null || xtlRuleSet.Selection.Count == 0) return;

                    oCurRow = ((DataView)xtlRuleSet.Selection[0].TreeList.DataSource).ToTable().Rows[xtlRuleSet.Selection[0].Id];

                    int.TryParse(oCurRow["RULE_TYPE"].ToString(), out iRuleType);

                    // TYPE_RULE rows allow renaming only when the parent id is not above 0, and
                    // they open both percent columns.
                    if (iRuleType == (int)NucleusEnumerators.Task.RuleType.TYPE_RULE)
                    {
                        if (oTools.ConvertToInt(oCurRow["PARENT_RULE_ID"].ToString()) > 0)
                            tlcRuleName.OptionsColumn.AllowEdit = false;
                        else
                            tlcRuleName.OptionsColumn.AllowEdit = true;

                        tlcPercent.OptionsColumn.AllowEdit = true;
                        tlcCustomerPercent.OptionsColumn.AllowEdit = true;
                    }
                    if (iParallel == 1)
                    {
                        tlcPercent.OptionsColumn.AllowEdit = true;
                        tlcCustomerPercent.OptionsColumn.AllowEdit = true;
                    }
                        // These finish-date settings apply to every row type. Plan finish uses
                        // rpidtePlanFinDtAdv, so the calendar end-time adjustment applies.
                        // Forecast uses rpiDate, which is made writable.
                        tlcActualFinishDate.OptionsColumn.AllowEdit = true;
                        tlcPlanFinishDate.OptionsColumn.AllowEdit = true;
                        tlcPlanFinishDate.ColumnEdit = rpidtePlanFinDtAdv;
                        tlcForecastFinishDate.OptionsColumn.AllowEdit = true;
                        tlcForecastFinishDate.ColumnEdit = rpiDate;
                        rpiDate.ReadOnly = false;
                    // Whole-tree editing is switched off for rows whose PARENT_RULE_ID is 0 or
                    // above. For negative ids it is switched on only when Det_Edit_Perm is not 0;
                    // otherwise it keeps its current state.
                    if (xtlRuleSet.Selection.Count > 0)
                    {
                        if (oTools.ConvertToInt(xtlRuleSet.Selection[0]["PARENT_RULE_ID"].ToString()) >= 0)
                        {
                            xtlRuleSet.OptionsBehavior.Editable = false;
                        }
                        else if (Det_Edit_Perm != 0)
                            xtlRuleSet.OptionsBehavior.Editable = true;
                    }
                    // On parallel tasks, the percentages and new quantity can be edited, but
                    // actual finish and achieved quantity cannot.
                    if (iParallel == 1)
                    {
                        tlcPercent.OptionsColumn.AllowEdit = true;
                        tlcCustomerPercent.OptionsColumn.AllowEdit = true;
                        tlcActualFinishDate.OptionsColumn.AllowEdit = false;
                        tlcNewQuantity.OptionsColumn.AllowEdit = true;
                        tlcAchievedQuantity.OptionsColumn.AllowEdit = false;
                    }
                    // For progress type 3, Remarks and Schedule Code open when they are visible or
                    // offered in the customization form. Remarks is then narrowed to rows whose
                    // parent id is above 0.
                    if (iProgressType == 3)
                    {
                        if (tlcRemark.Visible || tlcRemark.OptionsColumn.ShowInCustomizationForm) tlcRemark.OptionsColumn.AllowEdit = true;
                        if (tlcScheduleCode.Visible || tlcScheduleCode.OptionsColumn.ShowInCustomizationForm) tlcScheduleCode.OptionsColumn.AllowEdit = true;
                        if (oTools.ConvertToInt(oCurRow["PARENT_RULE_ID"].ToString()) > 0)
                        {
                            tlcRemark.OptionsColumn.AllowEdit = true;

                        }
                        else
                            tlcRemark.OptionsColumn.AllowEdit = false;


                    }

                }
                // Applies the same summary-task check-box rules as the click handler, in every
                // operation mode.
                if (iSummaryTask == 1)
                {
                    if (chkEditSchedulesDates.CheckState == CheckState.Checked)
                    {                       
                        gcPlanStrDate.OptionsColumn.AllowEdit = true;
                        gcPlanFinDate.OptionsColumn.AllowEdit = true;
                        gcForcastDate.OptionsColumn.AllowEdit = true;
                        gcForecastFinish.OptionsColumn.AllowEdit = true;
                        tlcPlanFinishDate.OptionsColumn.AllowEdit = true;
                        tlcForecastFinishDate.OptionsColumn.AllowEdit = true;
                        if (chkEditActualDates.CheckState == CheckState.Unchecked)
                        {
                            gcActStrDate.OptionsColumn.AllowEdit = false;
                            gcActFinDate.OptionsColumn.AllowEdit = false;
                            tlcActualFinishDate.OptionsColumn.AllowEdit = false;
                        }
                    }
                    if (chkEditActualDates.CheckState == CheckState.Checked)
                    {
                        if (chkEditSchedulesDates.CheckState == CheckState.Unchecked)
                        {
                           
                            gcPlanStrDate.OptionsColumn.AllowEdit = false;
                            gcPlanFinDate.OptionsColumn.AllowEdit = false;
                            gcForcastDate.OptionsColumn.AllowEdit = false;
                            gcForecastFinish.OptionsColumn.AllowEdit = false;
                            tlcPlanFinishDate.OptionsColumn.AllowEdit = false;
                            tlcForecastFinishDate.OptionsColumn.AllowEdit = false;

                        }
                        tlcActFinishDate.OptionsColumn.AllowEdit = true;
                        gcActStrDate.OptionsColumn.AllowEdit = true;
                        gcActFinDate.OptionsColumn.AllowEdit = true;                    
                    }

                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "gvRuleSetBasic_FocusedRowChanged", this.Name, "WBS");
                }
                catch { }
            }
            finally
            {
                oCurRow = null;
            }
        }

        /// <summary>
        /// Rebuilds column editability for the newly focused node. It first locks the rule name and
        /// percent columns. Then, in edit mode with a status other than 4, it reopens them for
        /// TYPE_RULE rows and enables the earned-percentage or earned-quantity navigation item
        /// according to iQuantity. Finally it opens the finish dates and layers the parallel and
        /// summary-task rules on top.
        /// </summary>
        private void xtlRuleSet_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            System.Data.DataRow oCurRow = null;
            int iRuleType = 0;
            System.Data.DataTable dtTemp = null;

            try
            {
                // This runs before the mode check, so whole-tree editing follows the parent id
                // even in view mode.
                if (xtlRuleSet.Selection.Count > 0)
                {
                    if (oTools.ConvertToInt(xtlRuleSet.Selection[0]["PARENT_RULE_ID"].ToString()) >= 0)
                    {
                        xtlRuleSet.OptionsBehavior.Editable = false;
                    }
                    else if (Det_Edit_Perm != 0)
                        xtlRuleSet.OptionsBehavior.Editable = true;
                }

                tlcRuleName.OptionsColumn.AllowEdit = false;
                tlcPercent.OptionsColumn.AllowEdit = false;
                tlcCustomerPercent.OptionsColumn.AllowEdit = false;

                if (eOperationMode != OperationMode.View && iTaskStatus != 4)
                {
                    try
                    {
                        // Any failure in the row lookup, such as an empty selection, ends the
                        // handler after the locks above have been applied.
                        oCurRow = ((DataView)xtlRuleSet.Selection[0].TreeList.DataSource).ToTable().Rows[xtlRuleSet.Selection[0].Id];
                    }
                    catch (Exception ex)
                    {
                        return;
                    }

                    int.TryParse(oCurRow["RULE_TYPE"].ToString(), out iRuleType);

                    if (iRuleType == (int)NucleusEnumerators.Task.RuleType.TYPE_RULE)
                    {
                        if (oTools.ConvertToInt(oCurRow["PARENT_RULE_ID"].ToString()) > 0)
                            tlcRuleName.OptionsColumn.AllowEdit = false;
                        else
                            tlcRuleName.OptionsColumn.AllowEdit = true;

                        tlcPercent.OptionsColumn.AllowEdit = true;
                        tlcCustomerPercent.OptionsColumn.AllowEdit = true;
                        // iQuantity chooses which update action is offered. QUANTITY enables only
                        // earned quantity, PERCENTAGE only earned percentage, and BOTH acts like
                        // QUANTITY and also sets Remarks. Any other value disables both.
                        if (iQuantity == (int)Quantity1.QUANTITY)
                        {
                            nbgUpdateEarnedPercentage.Enabled = false;
                            // Earned quantity stays disabled only when multiple update is off and
                            // the task has no positive id. Either condition on its own enables it.
                            if (!bMultipleUpdate && !(iTask_ID > 0))
                                nbgUpdateEarnedQuantity.Enabled = false;
                            else
                                nbgUpdateEarnedQuantity.Enabled = true;
                        }
                        else if (iQuantity == (int)Quantity1.PERCENTAGE)
                        {
                            nbgUpdateEarnedPercentage.Enabled = true;
                            nbgUpdateEarnedQuantity.Enabled = false;
                        }
                        else if (iQuantity == (int)Quantity1.BOTH)
                        {
                            nbgUpdateEarnedPercentage.Enabled = false;
                            if (!bMultipleUpdate && !(iTask_ID > 0))
                                nbgUpdateEarnedQuantity.Enabled = false;
                            else
                                nbgUpdateEarnedQuantity.Enabled = true;
                            // Under BOTH, Remarks can be edited only on rows whose PARENT_RULE_ID
                            // is 0 or less.
                            if (oTools.ConvertToInt(oCurRow["PARENT_RULE_ID"].ToString()) > 0)
                            {
                                tlcRemark.OptionsColumn.AllowEdit = false;

                            }
                            else
                                tlcRemark.OptionsColumn.AllowEdit = true;

                        }
                        else
                        {
                            nbgUpdateEarnedPercentage.Enabled = false;
                            nbgUpdateEarnedQuantity.Enabled = false;
                        }
                    }
                    else
                    {
                        // Non-rule rows still get the quantity action under BOTH. For other
                        // iQuantity values, the navigation items keep their previous state.
                        if (iQuantity == (int)Quantity1.BOTH)
                        {
                            nbgUpdateEarnedPercentage.Enabled = false;
                            if (!bMultipleUpdate && !(iTask_ID > 0))
                                nbgUpdateEarnedQuantity.Enabled = false;
                            else
                                nbgUpdateEarnedQuantity.Enabled = true;
                        }
                    }
                        // Plan finish ends on rpiDate here, while focusing a column switches it to
                        // rpidtePlanFinDtAdv, so the active editor depends on which handler ran
                        // last.
                        tlcActualFinishDate.OptionsColumn.AllowEdit = true;
                        tlcActualFinishDate.ColumnEdit = rpidteActFinDtAdv;
                        tlcPlanFinishDate.OptionsColumn.AllowEdit = true;
                        tlcPlanFinishDate.ColumnEdit = rpiDate;
                        tlcForecastFinishDate.OptionsColumn.AllowEdit = true;
                        tlcPlanFinishDate.ColumnEdit = rpiDate;
                        tlcEarlyFinishDate.OptionsColumn.AllowEdit = true;
                        tlcLateFinishDate.OptionsColumn.AllowEdit = true;
                        rpiDate.ReadOnly = false;
                    // Here a negative parent id switches tree editing on without checking
                    // Det_Edit_Perm.
                    if (xtlRuleSet.Selection.Count > 0)
                    {
                        if (oTools.ConvertToInt(xtlRuleSet.Selection[0]["PARENT_RULE_ID"].ToString()) >= 0)
                        {
                            xtlRuleSet.OptionsBehavior.Editable = false;

                        }
                        else
                            xtlRuleSet.OptionsBehavior.Editable = true;
                    }

                    // Parallel tasks get the same percent, quantity and actual-finish settings as
                    // in the focused-column handler.
                    if (iParallel == 1)
                    {
                        tlcPercent.OptionsColumn.AllowEdit = true;
                        tlcCustomerPercent.OptionsColumn.AllowEdit = true;
                        tlcActualFinishDate.OptionsColumn.AllowEdit = false;
                        tlcNewQuantity.OptionsColumn.AllowEdit = true;
                        tlcAchievedQuantity.OptionsColumn.AllowEdit = false;
                    }
                }
                // Applies the same summary-task check-box rules as the click handler, in every
                // operation mode.
                if (iSummaryTask == 1)
                {
                    if (chkEditSchedulesDates.CheckState == CheckState.Checked)
                    {                       
                        gcPlanStrDate.OptionsColumn.AllowEdit = true;
                        gcPlanFinDate.OptionsColumn.AllowEdit = true;
                        gcForcastDate.OptionsColumn.AllowEdit = true;
                        gcForecastFinish.OptionsColumn.AllowEdit = true;
                        tlcPlanFinishDate.OptionsColumn.AllowEdit =true;
                        tlcForecastFinishDate.OptionsColumn.AllowEdit = true;
                        if (chkEditActualDates.CheckState == CheckState.Unchecked)
                        {
                            gcActStrDate.OptionsColumn.AllowEdit = false;
                            gcActFinDate.OptionsColumn.AllowEdit = false;
                            tlcActualFinishDate.OptionsColumn.AllowEdit = false;
                        }
                    }
                    if (chkEditActualDates.CheckState == CheckState.Checked)
                    {
                        if (chkEditSchedulesDates.CheckState == CheckState.Unchecked)
                        {
                            gcPlanStrDate.OptionsColumn.AllowEdit = false;
                            gcPlanFinDate.OptionsColumn.AllowEdit = false;
                            gcForcastDate.OptionsColumn.AllowEdit = false;
                            gcForecastFinish.OptionsColumn.AllowEdit = false;
                            tlcPlanFinishDate.OptionsColumn.AllowEdit = false;
                            tlcForecastFinishDate.OptionsColumn.AllowEdit = false;
                        }
                        tlcActFinishDate.OptionsColumn.AllowEdit = true;
                        gcActStrDate.OptionsColumn.AllowEdit = true;
                        gcActFinDate.OptionsColumn.AllowEdit = true;               
                    }

                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Errors are logged under the name gvRuleSetBasic_FocusedRowChanged, and a
                    // failing logger is swallowed.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "gvRuleSetBasic_FocusedRowChanged", this.Name, "WBS");
                }
                catch { }
            }
            finally
            {
                oCurRow = null;
            }
        }
    }
}
