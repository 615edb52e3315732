/*
 * Tests of task status, progress rules and micro-scheduling on the seeded project. Most tests
 * reset the seed with JobData.Reset, open a WbsWindow, then select tasks or open a task and call
 * its handlers by name. JobDialogs takes handlers that are given each dialog in the order the
 * dialogs appear. It records every dialog in Shown as its form type, often followed by ': ' and a
 * caption, so tests compare the dialog sequence. After the windows close, results are read back by
 * SQL through JobData. Some tests use RelatedUi.OpenWbs instead. ScheduleTab, SelectRule and Rules
 * are shared steps for reaching and reading a task's rules.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using Xunit;

namespace WorkBreakdown.Tests
{
    /// <summary>
    /// Status and progress, and micro-scheduling, on the seeded project P-1001: task 2 is a document task
    /// in progress that earns its progress by the document rules 40 / 80 / 100 % (the first one reached).
    /// </summary>
    public class ProgressTests
    {
        #region Helpers

        /// <summary>Shows the schedule tab of the task window, which loads the task's rules.</summary>
        private static void ScheduleTab(Form oTask)
        {
            // Selecting the schedule page starts loading the task's rules; Pump then lets pending
            // window messages run so the rule tree is filled before it is used.
            JobDialogs.Field<DevExpress.XtraTab.XtraTabControl>(oTask, "xtcTaskProperties").SelectedTabPage = JobDialogs.Field<DevExpress.XtraTab.XtraTabPage>(oTask, "xtpSchedule");
            TestDb.Pump();
        }

        /// <summary>Selects a rule in the rule tree of the task window.</summary>
        private static void SelectRule(Form oTask, int iRuleId)
        {
            TreeList oRules = JobDialogs.Field<TreeList>(oTask, "xtlRuleSet");
            // Rules sit under parent nodes; the tree is expanded so the found node can be selected
            // and focused.
            oRules.ExpandAll();
            // FindNodeByFieldValue returns null when no node has the rule id, and the selection
            // then fails.
            oRules.Selection.Set(new[] { oRules.FindNodeByFieldValue("RULE_ID", iRuleId) });
            // The node is also focused, because some handlers act on the focused node rather than
            // the selection.
            oRules.FocusedNode = oRules.Selection[0];
        }

        private static string Rules()
        {
            // Each rule of task 2, in RULE_ID order, becomes type:percentage:earned value, with
            // nulls left empty. For example, "0:40:" is a document rule at 40 % and "1::10" is a
            // type 1 entry with 10 earned.
            return JobData.Value("SELECT STRING_AGG(RULE_TYPE || ':' || COALESCE(COMPLETION_PERCENTAGE::int::text, '') || ':' || COALESCE(EARNED_VALUE::int::text, ''), ' ' ORDER BY RULE_ID) "
                + "FROM WBS_TASK_RULES WHERE TASK_ID = 2");
        }

        #endregion

        #region Jobs

        /// <summary>
        /// Task 3 has no rule set, so micro-scheduling shows message M_17229 instead of the list.
        /// </summary>
        [Fact]
        public void MicroSchedulingOfATaskWithoutRuleSet_IsRefused()
        {
            JobData.Reset();
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Within(f => JobDialogs.Run(f, "nbiMicroScheduling_LinkClicked", null, null))))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.OpenTask(3);
                // Only the task window and the message appear; no micro-scheduling list opens.
                Assert.Equal(new[] { "frmTaskDetails: Task Details", "MessageBoxForm: M_17229" }, oDialogs.Shown);
            }
        }

        [Fact]
        public void MicroSchedulingOfATask_SavesTheForecastDateAndReloadsTheRules()
        {
            JobData.Reset();
            object oShown = null;
            // The schedule tab must load the rules before micro-scheduling opens. After the list's
            // OK returns, the tree is read again to check that it was reloaded.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Within(f =>
                {
                    ScheduleTab(f);
                    JobDialogs.Run(f, "nbiMicroScheduling_LinkClicked", null, null);
                    TreeList oRules = JobDialogs.Field<TreeList>(f, "xtlRuleSet");
                    // If rule 2 is missing, ?. leaves oShown null and the last assert fails.
                    oShown = oRules.FindNodeByFieldValue("RULE_ID", 2)?.GetValue("FORECAST_FINISH_DATE");
                }),
                JobDialogs.Press("OK", F =>
                {
                    // F looks up a control of the micro-scheduling dialog by name.
                    DataGridView oGrid = (DataGridView)F("dgvRows");
                    // Row 1 is rule 2 and row 2 is rule 3, as the asserts below show. Moving
                    // CurrentCell to the next row commits this first edit.
                    oGrid.CurrentCell = oGrid.Rows[1].Cells["FORECAST_FINISH_DATE"];
                    oGrid.BeginEdit(true);
                    oGrid.EditingControl.Text = "2025-03-07";
                    // a date cleared (F2, BackSpace) in the next row, committed by OK
                    oGrid.CurrentCell = oGrid.Rows[2].Cells["PLAN_FINISH_DATE"];
                    oGrid.BeginEdit(true);
                    oGrid.EditingControl.Text = "";
                })))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.OpenTask(2);
                Assert.Equal(new[] { "frmTaskDetails: Task Details", "frmPick: Micro-scheduling" }, oDialogs.Shown);
            }
            Assert.Equal("2025-03-07", JobData.Value("SELECT TO_CHAR(FORECAST_FINISH_DATE, 'YYYY-MM-DD') FROM WBS_TASK_RULES WHERE TASK_ID = 2 AND RULE_ID = 2"));
            Assert.Equal("NULL", JobData.Value("SELECT COALESCE(TO_CHAR(PLAN_FINISH_DATE, 'YYYY-MM-DD'), 'NULL') FROM WBS_TASK_RULES WHERE TASK_ID = 2 AND RULE_ID = 3"));
            Assert.Equal(new DateTime(2025, 3, 7), oShown);
        }

        /// <summary>A double-click on a date cell of the micro-scheduling list edits the cell: the list stays open until OK.</summary>
        [Fact]
        public void MicroScheduling_DoubleClickOnADateEditsTheCell()
        {
            JobData.Reset();
            bool bEditing = false;
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Within(f => { ScheduleTab(f); JobDialogs.Run(f, "nbiMicroScheduling_LinkClicked", null, null); }),
                JobDialogs.Press("OK", F =>
                {
                    // the grid's own double-click: the pointer over the cell, two presses
                    DataGridView oGrid = (DataGridView)F("dgvRows");
                    // The rectangle of PLAN_FINISH_DATE in row 2, rule 3. Passing false for
                    // cutOverflow gives the whole cell even if it is clipped.
                    System.Drawing.Rectangle r = oGrid.GetCellDisplayRectangle(oGrid.Columns["PLAN_FINISH_DATE"].Index, 2, false);
                    // The pointer is put at the cell's centre, the same point the mouse events
                    // carry.
                    Cursor.Position = oGrid.PointToScreen(new System.Drawing.Point(r.X + r.Width / 2, r.Y + r.Height / 2));
                    // The protected Control handlers are invoked by reflection in the order a real
                    // double-click produces. The number after each name is the click count, and
                    // invoking the base method still reaches DataGridView's overrides.
                    foreach (string s in new[] { "OnMouseDown 1", "OnMouseUp 1", "OnMouseDown 2", "OnDoubleClick 2", "OnMouseUp 2" })
                        typeof(Control).GetMethod(s.Split(' ')[0], System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                            .Invoke(oGrid, new object[] { new MouseEventArgs(MouseButtons.Left, int.Parse(s.Split(' ')[1]), r.X + r.Width / 2, r.Y + r.Height / 2, 0) });
                    // DialogResult None means the double-click did not close the list. It is
                    // checked before typing, together with the cell being in edit mode.
                    bEditing = oGrid.FindForm().DialogResult == DialogResult.None && oGrid.IsCurrentCellInEditMode;
                    oGrid.EditingControl.Text = "2025-03-14";
                })))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.OpenTask(2);
                Assert.Equal(new[] { "frmTaskDetails: Task Details", "frmPick: Micro-scheduling" }, oDialogs.Shown);
            }
            Assert.True(bEditing);
            Assert.Equal("2025-03-14", JobData.Value("SELECT TO_CHAR(PLAN_FINISH_DATE, 'YYYY-MM-DD') FROM WBS_TASK_RULES WHERE TASK_ID = 2 AND RULE_ID = 3"));
        }

        [Fact]
        public void MicroSchedulingOfTheSelectedTasksFromTheRibbon_SpreadsTheRuleDatesOverThePlan()
        {
            JobData.Reset();
            // Both boxes are ticked before btnOK, which spreads the rule dates of the selected
            // tasks.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Press("btnOK", F => { ((CheckBox)F("chkPlanned")).Checked = true; ((CheckBox)F("chkPlanEquals")).Checked = true; })))
            using (WbsWindow oWindow = new WbsWindow())
            {
                // Tasks 2 and 3 are selected together; the handler gets null sender and arguments.
                oWindow.Select(2, 3).Run("bbiSelectedTasks_ItemClick", null, null);
                Assert.Equal("frmMicoscheduling: Micro-scheduling", oDialogs.Shown[0]);
            }
            // Task 2's rules, ordered by SL_NO, each get equal plan and forecast dates.
            Assert.Equal("01-27 01-27 02-17 02-17 02-28 02-28", JobData.Value("SELECT STRING_AGG(TO_CHAR(PLAN_FINISH_DATE, 'MM-DD') || ' ' || TO_CHAR(FORECAST_FINISH_DATE, 'MM-DD'), ' ' ORDER BY SL_NO) "
                + "FROM WBS_TASK_RULES WHERE TASK_ID = 2"));
        }

        [Fact]
        public void ApprovalStatusFromTheRibbon_IsSetOnTheDocumentTask()
        {
            JobData.Reset();
            // The status combo is set to the value "2" before Update is pressed.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Press("Update", F => ((ComboBox)F("cboStatus")).SelectedValue = "2")))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Select(2).Run("bbiUpdtAppStatus_ItemClick");
                // Single fails if any other dialog, such as a message, was shown.
                Assert.Equal("frmMultipleCustumerWS: Customer workspace", oDialogs.Shown.Single());
            }
            Assert.Equal("2", JobData.Value("SELECT APP_STATUS_CODE FROM WBS_DETAILS WHERE TASK_ID = 2"));
        }

        [Fact]
        public void ApprovalStatusInTheTaskDetails_ListsTheDocumentsTheUserMayNotChange()
        {
            // This test uses RelatedUi and the seeded window rather than JobData.Reset.
            frmWBSMain oWbs = RelatedUi.OpenWbs(2);
            // in progress without a routing: the user is neither on a route of the task nor its resource
            RelatedUi.Query("DELETE FROM WF_RUN_ROUTING_HISTORY RETURNING ROUTING_ID");
            // RETURNING gives each statement a result set for Query to read.
            RelatedUi.Query("UPDATE WBS_DETAILS SET STATUS = 2 WHERE TASK_ID = 2 RETURNING TASK_ID");
            // Reloads the window so it sees task 2 with status 2 and no routing.
            oWbs.RefreshWBS();
            DataSet oListed = null;
            System.Collections.Generic.List<string> lstShown = null;
            // The handler takes only a frmMessageDetails: it keeps its dataset, closes it and
            // returns true; any other dialog returns false.
            RelatedUi.TaskDetails(oWbs, 2, f => lstShown = RelatedUi.Answering(() => RelatedUi.Call(f, "nbiUpdateStatus_LinkClicked", null, null),
                d => { if (!(d is Utilities.frmMessageDetails)) return false; oListed = ((Utilities.frmMessageDetails)d).oDsDetails; d.Close(); return true; }));
            // The documents are listed in the details form, and no other message is shown.
            Assert.Empty(lstShown);
            Assert.Equal("P1001-ENG-CAL-0001", oListed.Tables[0].Rows[0]["Document Number"]);
        }

        [Fact]
        public void InternalStatusFromTheRibbon_IsSetOnTheDocumentsOfTheTasks()
        {
            JobData.Reset();
            // Yes answers the first dialog; the second handler fills status and transmittal number
            // and returns OK.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Press("Yes"),
                f => { JobDialogs.Field<TextBox>(f, "txtStatus").Text = "B"; JobDialogs.Field<TextBox>(f, "txtTransNo").Text = "T-9"; return DialogResult.OK; }))
            using (WbsWindow oWindow = new WbsWindow())
            {
                // the summary task 1 is skipped (and listed), the document task 2 updated
                oWindow.Select(1, 2).Run("bbiInternalRevision_ItemClick");
                // Captions are cut off at ':' so only the form types are compared.
                Assert.Equal(new[] { "frmTaskDeleteOption", "frmReceiptDetails" }, oDialogs.Shown.Select(s => s.Split(':')[0]));
                // The list recorded with the first dialog holds only task 1, the skipped summary
                // task.
                Assert.Equal("1", oDialogs.Lists[0].Rows.Cast<DataRow>().Single()["TASK_ID"].ToString());
            }
            // Document 1 of task 2 gets internal status B and transmittal T-9.
            Assert.Equal("B T-9", JobData.Value("SELECT INT_APPR_STATUS_CODE || ' ' || EXT_AGENCY_TRN_NO FROM DOC_INFO WHERE IDOC_ID = 1"));
        }

        /// <summary>Cancelling the receipt details is no error: no message follows it.</summary>
        [Fact]
        public void InternalStatus_CancelledShowsNoError()
        {
            JobData.Reset();
            // Every dialog is answered with Cancel.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Answer(DialogResult.Cancel)))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Select(2).Run("bbiInternalRevision_ItemClick");
                // Only the receipt dialog is recorded, so no error message followed the cancel.
                Assert.Equal(new[] { "frmReceiptDetails" }, oDialogs.Shown.Select(s => s.Split(':')[0]));
            }
        }

        [Fact]
        public void UpdatePercentageInTheTaskWindow_AddsAProgressEntry()
        {
            JobData.Reset();
            // Progress is entered as 50 % in the update dialog.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Within(f => { ScheduleTab(f); JobDialogs.Run(f, "nbiUpdatePercentage_LinkClicked", null, null); }),
                JobDialogs.Press("btnUpdate", F => ((NumericUpDown)F("nudProgress")).Value = 50)))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.OpenTask(2);
                Assert.Equal(new[] { "frmTaskDetails", "frmUpdateProgress" }, oDialogs.Shown.Select(s => s.Split(':')[0]));
            }
            // A type 1 entry of 50 % is added after the three document rules at 40, 80 and 100 %.
            Assert.Equal("0:40: 0:80: 0:100: 1:50:", Rules());
            // the progress is the highest percentage reached
            Assert.Equal("50.00", JobData.Value("SELECT PERCENT_COMPLETED FROM WBS_DETAILS WHERE TASK_ID = 2"));
        }

        /// <summary>Update pressed (not pointed at) with a percentage below the finished 40 % stage saves nothing.</summary>
        [Fact]
        public void UpdatePercentageBelowTheFinishedStage_IsRefused()
        {
            JobData.Reset();
            // 30 % lies below the 40 % stage already reached.
            using (new JobDialogs(JobDialogs.Within(f => { ScheduleTab(f); JobDialogs.Run(f, "nbiUpdatePercentage_LinkClicked", null, null); }),
                JobDialogs.Press("btnUpdate", F => ((NumericUpDown)F("nudProgress")).Value = 30)))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.OpenTask(2);
            // The rules are unchanged: no entry was added.
            Assert.Equal("0:40: 0:80: 0:100:", Rules());
        }

        [Fact]
        public void EarnedQuantityInTheTaskWindow_IsRecordedUnderTheRule()
        {
            JobData.Reset();
            // 80 earned before the window opens, which its Ok does not write back
            JobData.Exec("UPDATE WBS_DETAILS SET BUDGETED_QUANTITY = 100, EARNED_QUANTITY = 80 WHERE TASK_ID = 2; "
                + "INSERT INTO WBS_TASK_RULES (RULE_ID, TASK_ID, TASK_REV_NO, PARENT_RULE_ID, RULE_TYPE, EARNED_VALUE, ACT_FINISH_DATE) VALUES (90, 2, 0, 1, 1, 80, '2025-01-30')");
            // Two dialogs are answered in order: the earned quantity as 10, then the earned
            // percentage as 70.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Within(f =>
                {
                    // Rule 2 is selected before each link because both updates go under the
                    // selected rule.
                    ScheduleTab(f); SelectRule(f, 2); JobDialogs.Run(f, "nbgUpdateEarnedQuantity_LinkClicked", null, null);
                    // then an earned percentage, which the task window's Ok keeps
                    SelectRule(f, 2); JobDialogs.Run(f, "nbgUpdateEarnedPercentage_LinkClicked", null, null); JobDialogs.Run(f, "btnOk_Click", null, EventArgs.Empty);
                }),
                JobDialogs.Press("btnOk", F => ((NumericUpDown)F("nudNewQuantity")).Value = 10), JobDialogs.Press("OK", F => ((NumericUpDown)F("nudNewPercentage")).Value = 70)))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.OpenTask(2);
                Assert.Equal(new[] { "frmTaskDetails", "frmUpdateEarnedQuantity", "frmUpdateEarnedPercParallel" }, oDialogs.Shown.Select(s => s.Split(':')[0]));
            }
            // The 10 earned and the 70 % entries follow the document rules; the seeded entry 90
            // with 80 earned sorts last by RULE_ID.
            Assert.Equal("0:40: 0:80: 0:100: 1::10 1:70: 1::80", Rules());
            Assert.Equal("70.00", JobData.Value("SELECT PERCENT_COMPLETED FROM WBS_DETAILS WHERE TASK_ID = 2"));
            // The new entry sits under rule 2, and the earned quantity is 80 seeded + 10 = 90.
            Assert.Equal("2 90.0000", JobData.Value("SELECT PARENT_RULE_ID || ' ' || (SELECT EARNED_QUANTITY FROM WBS_DETAILS WHERE TASK_ID = 2) FROM WBS_TASK_RULES WHERE EARNED_VALUE = 10"));
        }

        [Fact]
        public void ManualRulesInTheTaskWindow_AreAddedAndRemoved()
        {
            JobData.Reset();
            string sAdded = null;
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Within(f =>
            {
                ScheduleTab(f);
                // The added manual rule has type 1 and parent −2, as sAdded records.
                JobDialogs.Run(f, "nbiAddRule_LinkClicked", null, null);
                sAdded = Rules() + JobData.Value("SELECT ' ' || PARENT_RULE_ID FROM WBS_TASK_RULES WHERE TASK_ID = 2 AND RULE_TYPE = 1");
                // a quantity earned under the rule goes with it
                JobData.Exec("INSERT INTO WBS_TASK_RULES (RULE_ID, TASK_ID, TASK_REV_NO, PARENT_RULE_ID, RULE_TYPE, EARNED_VALUE, ACT_FINISH_DATE) "
                    + "SELECT 90, 2, 0, RULE_ID, 1, 25, '2025-03-01' FROM WBS_TASK_RULES WHERE TASK_ID = 2 AND RULE_TYPE = 1; UPDATE WBS_DETAILS SET EARNED_QUANTITY = 25 WHERE TASK_ID = 2");
                // Rule 4 is the manual rule just added; removing it takes the seeded entry 90 with
                // it.
                SelectRule(f, 4);
                JobDialogs.Run(f, "nbiRemoveRule_LinkClicked", null, null);
                // Ok keeps the percentage the rules left (40), not the 60 shown at open
                JobDialogs.Run(f, "btnOk_Click", null, EventArgs.Empty);
            })))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.OpenTask(2);
            // "1:: -2" is the manual rule with no percentage or earned value, under parent −2.
            Assert.Equal("0:40: 0:80: 0:100: 1:: -2", sAdded);
            // The manual rule is gone, the earned quantity is back to 0, and progress is 40 %.
            Assert.Equal("0:40: 0:80: 0:100: 0.0000 40.00", Rules() + " " + JobData.Value("SELECT EARNED_QUANTITY || ' ' || PERCENT_COMPLETED FROM WBS_DETAILS WHERE TASK_ID = 2"));
        }

        [Fact]
        public void RuleMovedDownInTheTaskWindow_SwapsPlaceWithTheNextRule()
        {
            // Moving rule 2 down swaps SL_NO with rule 3, so the slots read 1 3 2 by RULE_ID.
            JobData.Reset();
            string sOrder = null;
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Within(f =>
            {
                ScheduleTab(f);
                SelectRule(f, 2);
                JobDialogs.Run(f, "btnDown_Click", null, EventArgs.Empty);
                DataTable oDt = ((DataView)JobDialogs.Field<TreeList>(f, "xtlRuleSet").DataSource).Table;
                // RULE_ID > 0 keeps only the rule rows of the tree's table.
                sOrder = string.Join(" ", oDt.Select("RULE_ID > 0", "RULE_ID").Select(r => r["SL_NO"].ToString()));
            })))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.OpenTask(2);
            Assert.Equal("1 3 2", sOrder);
        }

        [Fact]
        public void RuleSetChosenInTheTaskWindow_IsKeptWithTheTask()
        {
            JobData.Reset();
            string sReopened = null, sKept = null;
            bool bListed = false;
            // Task 3 is opened three times, and the three Within handlers are used in that order.
            // The Press for the percentage dialog answers the dialog opened in the second window.
            using (JobDialogs oDialogs = new JobDialogs(
                JobDialogs.Within(f => { ScheduleTab(f); JobDialogs.Field<ComboBox>(f, "cmbRuleSet").SelectedIndex = 1; JobDialogs.Run(f, "btnOk_Click", null, EventArgs.Empty); }),
                JobDialogs.Within(f =>
                {
                    ScheduleTab(f);
                    sReopened = JobDialogs.Field<ComboBox>(f, "cmbRuleSet").Text;
                    // Builds the set id, then each rule as id:parent; an empty set id means task 3
                    // has no set.
                    sKept = JobData.Value("SELECT COALESCE((SELECT RULE_SET_ID::text FROM WBS_TASK_RULE_SET WHERE TASK_ID = 3), '') || ':' "
                        + "|| STRING_AGG(' ' || RULE_ID || ':' || COALESCE(PARENT_RULE_ID::text, ''), '' ORDER BY RULE_ID) FROM WBS_TASK_RULES WHERE TASK_ID = 3");
                    JobDialogs.Run(f, "nbiAddRule_LinkClicked", null, null);   // a manual rule of the task's own, with a progress entry under it
                    // The manual rule's id is read back from the database because it is assigned
                    // when the rule is added.
                    SelectRule(f, int.Parse(JobData.Value("SELECT RULE_ID FROM WBS_TASK_RULES WHERE TASK_ID = 3 AND RULE_TYPE = 1")));
                    JobDialogs.Run(f, "nbgUpdateEarnedPercentage_LinkClicked", null, null);
                    JobDialogs.Field<ComboBox>(f, "cmbRuleSet").SelectedIndex = 0;   // "--Select a Rule Set--": the set is removed
                    JobDialogs.Run(f, "btnOk_Click", null, EventArgs.Empty);
                }),
                JobDialogs.Press("OK", F => ((NumericUpDown)F("nudNewPercentage")).Value = 30),
                JobDialogs.Within(f =>
                {
                    ScheduleTab(f);
                    // A node of type 1 in the tree means the manual rule is still listed after the
                    // set was removed.
                    bListed = JobDialogs.Field<TreeList>(f, "xtlRuleSet").FindNodeByFieldValue("RULE_TYPE", 1) != null;
                    JobDialogs.Run(f, "nbiMicroScheduling_LinkClicked", null, null);
                })))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.OpenTask(3);
                oWindow.OpenTask(3);
                oWindow.OpenTask(3);
                // With no rule set left, micro-scheduling ends in M_17229 again.
                Assert.Equal("MessageBoxForm: M_17229", oDialogs.Shown.Last());
            }
            // the set and its rules, kept as the seed keeps task 2's
            Assert.Equal("1: 1:-1 2:-1 3:-1", sKept);
            // The reopened window shows the chosen set's name in the combo.
            Assert.Equal("1.Document rules", sReopened);
            // the set, its rules and the entry the window removed are gone, the manual rule stays
            Assert.True(bListed);
            // No set row remains, and only the manual rule is left. The CASE shows a negative
            // parent id in place of a percentage, so "1:-2" is that rule and the 30 % entry is
            // gone.
            Assert.Equal("0 1:-2", JobData.Value("SELECT (SELECT COUNT(*) FROM WBS_TASK_RULE_SET WHERE TASK_ID = 3) || ' ' || (SELECT STRING_AGG(RULE_TYPE || ':' "
                + "|| CASE WHEN PARENT_RULE_ID < 0 THEN PARENT_RULE_ID ELSE COMPLETION_PERCENTAGE::int END, ' ' ORDER BY RULE_ID) FROM WBS_TASK_RULES WHERE TASK_ID = 3)"));
        }

        [Fact]
        public void PlanAndActualFromTheMenu_AreSetOnTheSelectedTasks()
        {
            JobData.Reset();
            string sShown = null;
            // Three dialogs are answered in order: the plan date, an OK for the dialog that
            // follows, then the actual date with 30 %.
            using (JobDialogs oDialogs = new JobDialogs(
                JobDialogs.Press("btnOK", F => { DateTimePicker d = (DateTimePicker)F("dtpPlannedFinish"); d.Checked = true; d.Value = new DateTime(2025, 12, 1); sShown = d.Text; }),
                JobDialogs.Answer(DialogResult.OK),
                JobDialogs.Press("btnOK", F => { DateTimePicker d = (DateTimePicker)F("dtpActual"); d.Checked = true; d.Value = new DateTime(2025, 6, 2); ((NumericUpDown)F("numUpDownAct")).Value = 30; })))
            using (WbsWindow oWindow = new WbsWindow())
            {
                // Tasks 3 and 5 get the same planned finish date.
                oWindow.Select(3, 5).Run("tsmUpdatePlanDate_Click");
                // Only task 5 gets the actual date and 30 %.
                oWindow.Select(5).Run("tsmUpdateActualDate_Click");
                Assert.Equal("frmUpdateSchDateAndActualPercentage", oDialogs.Shown[0].Split(':')[0]);
            }
            // The picker displays its value as day, month abbreviation and year.
            Assert.Equal("01-Dec-2025", sShown);
            // Both tasks have the same plan finish; task 3 stays at 0 % and task 5 shows 30 %.
            Assert.Equal("3:2025-12-01:0 5:2025-12-01:30", JobData.Value("SELECT STRING_AGG(TASK_ID || ':' || TO_CHAR(PLAN_FINISH_DATE, 'YYYY-MM-DD') || ':' || PERCENT_COMPLETED::int, ' ' ORDER BY TASK_ID) "
                + "FROM WBS_DETAILS WHERE TASK_ID IN (3, 5)"));
            // The actual entry is stored as a type 1 rule of task 5 with 30 % and its finish date.
            Assert.Equal("1 30 2025-06-02", JobData.Value("SELECT RULE_TYPE || ' ' || COMPLETION_PERCENTAGE::int || ' ' || TO_CHAR(ACT_FINISH_DATE, 'YYYY-MM-DD') FROM WBS_TASK_RULES WHERE TASK_ID = 5"));
        }

        #endregion

        #region Rules the jobs rest on

        [Fact]
        public void ApprovalStatusOfTasksInDifferentStates_IsRefused()
        {
            JobData.Reset();
            // No handlers are given; the message box is still recorded in Shown.
            using (JobDialogs oDialogs = new JobDialogs())
            using (WbsWindow oWindow = new WbsWindow())
            {
                // Tasks 2 and 3 are in different states, so the update is refused with message
                // M_3341.
                oWindow.Select(2, 3).Run("bbiUpdtAppStatus_ItemClick");
                Assert.Equal("MessageBoxForm: M_3341", oDialogs.Shown.Single());
            }
        }

        [Fact]
        public void ManualRulesImportedFromASheet_AreSavedWithTheTask()
        {
            JobData.Reset();
            string sFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "auditd_rules.csv");
            // One rule row: 60 %, a planned date, and empty forecast and actual dates.
            System.IO.File.WriteAllText(sFile, "SL_NO,RULE_NAME,PERCENTAGE,PLAN_FINISH_DATE,FORECAST_FINISH_DATE,ACT_FINISH_DATE\n1,Imported step,60,2025-05-01,,\n");
            // The second handler drives the open-file dialog: it reaches the dialog through its
            // owner field, types the file name and clicks the open button.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Within(f => { ScheduleTab(f); JobDialogs.Run(f, "nbiImportManualRules_LinkClicked", null, null); JobDialogs.Run(f, "btnOk_Click", null, EventArgs.Empty); }),
                g => { CommonDialog o = JobDialogs.Field<CommonDialog>(g, "owner"); JobDialogs.Field<Control>(o, "fileNameComboBox").Text = sFile; JobDialogs.Field<Button>(o, "openSaveButton").PerformClick(); return DialogResult.None; }))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.OpenTask(3);
                // The success message is the third dialog recorded.
                Assert.Equal("MessageBoxForm: Manual rules successfully imported", oDialogs.Shown[2]);
            }
            // a rule of its own: its id is no other task's
            Assert.Equal("Imported step 60 2025-05-01 1", JobData.Value("SELECT RULE_DESCRIPTION || ' ' || COMPLETION_PERCENTAGE::int || ' ' || TO_CHAR(PLAN_FINISH_DATE, 'YYYY-MM-DD') || ' ' "
                + "|| (SELECT COUNT(*) FROM WBS_TASK_RULES O WHERE O.RULE_ID = R.RULE_ID) FROM WBS_TASK_RULES R WHERE TASK_ID = 3"));
        }

        [Fact]
        public void GenealogyTab_ShowsTheTasksGenealogyByName()
        {
            JobData.Reset();
            // Customised tabs for admin on WBS 1, so the hierarchy and checklist pages are both
            // set up.
            JobData.Exec("INSERT INTO WBS_CUSTOMISE_TABS (ID, SL_NO, SEL_TAB_NAME, LOGIN_NAME, WBS_ID, TASK_DETAILS) VALUES (1, 1, 'TASK HIERARCHY', 'admin', 1, 0), (2, 2, 'CHECKLIST', 'admin', 1, 0)");
            string sNames = null;
            int iCheckList = 0;
            using (new JobDialogs(JobDialogs.Within(f =>
            {
                JobDialogs.Field<DevExpress.XtraTab.XtraTabControl>(f, "xtcTaskProperties").SelectedTabPage = JobDialogs.Field<DevExpress.XtraTab.XtraTabPage>(f, "xtpGenealogy");
                // The genealogy tree belongs to the form held in the window's oFrmHierarchy field.
                TreeList oTree = JobDialogs.Field<TreeList>(JobDialogs.Field<Form>(f, "oFrmHierarchy"), "xtlGenealogyList");
                Func<System.Collections.IEnumerable, string> Names = null;
                // Names is declared first so the lambda can call itself. Each node gives its name
                // followed by its children's names, depth-first, which produces "Tasks Engineering
                // Design".
                Names = l => string.Join(" ", l.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Select(n => (n.GetValue("TASK_NAME") + " " + Names(n.Nodes)).Trim()));
                sNames = Names(oTree.Nodes);
                // the checklist fills its tab as the genealogy does
                JobDialogs.Field<DevExpress.XtraTab.XtraTabControl>(f, "xtcTaskProperties").SelectedTabPage = JobDialogs.Field<DevExpress.XtraTab.XtraTabPage>(f, "xtpChecklist");
                // The panel's height is read once the checklist page is selected.
                iCheckList = JobDialogs.Field<Panel>(f, "panelCheckList").Height;
            })))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.OpenTask(2);
            Assert.Equal("Tasks Engineering Design", sNames);
            // A height above 300 shows the panel was sized to fill its tab.
            Assert.True(iCheckList > 300, "checklist panel " + iCheckList);
        }

        #endregion
    }
}
