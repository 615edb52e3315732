/*
 * Drives the Task Details window by calling its private handlers through the RelatedUi helpers and
 * answering the dialogs those handlers open, then checks the rows that reach the database. Every
 * test opens the WBS window on a task, and several first rewrite seed rows with SQL so the window
 * loads a chosen state. Each test then works inside a callback that receives the details window
 * and asserts on database values or on the message lists the helpers return. Dispose closes the
 * main windows after each test, and the private helpers imitate a lookup-button press and typing a
 * date into the schedule grid.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WorkBreakdown.Tests
{
    /// <summary>
    /// A task's resources, access users, checklist, genealogy and predecessors in the Task Details window, on the seeded
    /// project P-1001: task 5 "Install pumps" has planner as its resource and access user, the genealogy WBS-->CON-->INS
    /// and task 3 as its predecessor.
    /// </summary>
    public class TaskDetailsTests : IDisposable
    {
        /// <summary>Closes the windows the test opened.</summary>
        public void Dispose() { foreach (Form o in Application.OpenForms.Cast<Form>().Where(f => f is frmMain).ToList()) o.Close(); TestDb.Pump(); }

        /// <summary>Presses button 0 (pick) of the lookup field's row in the details grid.</summary>
        private static void PickLookup(frmTaskDetails oFrm, string sField)
        {
            DevExpress.XtraGrid.Views.Grid.GridView oView = RelatedUi.Get<DevExpress.XtraGrid.Views.Grid.GridView>(oFrm, "gvTaskDetails");
            // Scans every grid row for the one whose FIELD_NAME equals sField. If no row matches,
            // First throws and the test fails. A row with no data row gives null, which
            // Convert.ToString turns into an empty string, so that row never matches.
            oView.FocusedRowHandle = Enumerable.Range(0, oView.RowCount).First(i => Convert.ToString(oView.GetDataRow(i)?["FIELD_NAME"]) == sField);
            DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit oButtons = RelatedUi.Get<DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit>(oFrm, "rpiButton");
            // The handler is invoked directly with the first button. The event args carry only the
            // button and not the row, so focusing the row beforehand is what decides which field
            // the press acts on.
            RelatedUi.Call(oFrm, "rpiButton_ButtonClick", oButtons, new DevExpress.XtraEditors.Controls.ButtonPressedEventArgs(oButtons.Buttons[0]));
        }

        [Fact]
        public void ResourcesAccessUsersChecklistGenealogyAndPredecessors_AreSavedWithTheTask()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(5);
            // STATUS is set to 0 before the window opens so that the resource grid loads in an
            // editable state.
            RelatedUi.Query("UPDATE WBS_DETAILS SET STATUS = 0 WHERE TASK_ID = 5 RETURNING 1");   // an open task's resources take durations
            RelatedUi.TaskDetails(oWbs, 5, f =>
            {
                // the window shows the tabs the user chose: resources and relationships
                RelatedUi.Answering(() => RelatedUi.Call(f, "nbiCustomiseTabs_LinkClicked", null, null), RelatedUi.Press<frmCustomiseTabs>("btnSave", c =>
                {
                    DevExpress.XtraGrid.Views.Grid.GridView oAvailable = RelatedUi.Get<DevExpress.XtraGrid.Views.Grid.GridView>(c, "gvAvailable");
                    // Splitting the literal gives two tab names. Only rows whose NAME equals one
                    // of them exactly are selected.
                    foreach (int i in Enumerable.Range(0, oAvailable.RowCount).Where(i => "RESOURCES RELATIONSHIP".Split(' ').Contains(oAvailable.GetDataRow(i)["NAME"].ToString())))
                        oAvailable.SelectRow(i);
                    // Moves the selected tabs across inside the customise dialog. The Press helper
                    // then clicks btnSave once this callback returns.
                    RelatedUi.Call(c, "btnSelect_Click", null, EventArgs.Empty);
                }));
                DevExpress.XtraTab.XtraTabControl oTabs = RelatedUi.Get<DevExpress.XtraTab.XtraTabControl>(f, "xtcTaskProperties");
                oTabs.SelectedTabPage = f.xtpResources;
                // the task's own resource is shown when the dialog opens
                DevExpress.XtraTreeList.TreeList oResources = RelatedUi.Get<DevExpress.XtraTreeList.TreeList>(f, "xtlTaskResources");
                Assert.NotNull(oResources.FindNodeByFieldValue("LOGIN_NAME", "planner"));
                RelatedUi.Answering(() => RelatedUi.Call(f, "btnResources_Click", null, EventArgs.Empty), RelatedUi.Pick("LOGIN_NAME", "engineer"));
                // the user types the engineer's duration into its cell and leaves it for the Apply button
                oResources.FocusedNode = oResources.FindNodeByFieldValue("LOGIN_NAME", "engineer");
                oResources.FocusedColumn = oResources.Columns["DURATION"];
                oResources.ShowEditor();
                // Reaches the editor's inner text box by a fixed control path, so this step
                // depends on how the grid builds that editor.
                RelatedUi.Get<Control>(oResources, "oEditor").Controls[0].Controls[1].Text = "12";
                // Moving focus to the Apply button ends the cell edit. Pump then processes the
                // pending messages so the typed 12 is posted before the budget is read.
                RelatedUi.Get<Button>(f, "btnApply").Focus();
                TestDb.Pump();
                // the budgeted hours follow the resources' durations shown (the project has no man-hour rate)
                Assert.Equal("12.00", RelatedUi.Call(f, "GetValue", "CONTRIBUTION_TO_PROJECT", "VALUE", ""));
                RelatedUi.Answering(() => RelatedUi.Call(f, "btnAccessUsers_Click", null, EventArgs.Empty), u =>
                {
                    // Single fails the test unless the access-user dialog holds exactly one
                    // checked list.
                    CheckedListBox oUsers = RelatedUi.All(u).OfType<CheckedListBox>().Single();
                    // Items are matched by the login in parentheses within their display text, and
                    // the first such item is checked.
                    oUsers.SetItemChecked(Enumerable.Range(0, oUsers.Items.Count).First(i => oUsers.Items[i].ToString().Contains("(engineer)")), true);
                    return RelatedUi.Click(u, "OK");
                });
                // the checklist field is not in the seeded layout: its lookup button's handler
                Assert.Empty(RelatedUi.Answering(() => RelatedUi.Call(f, "btnChecklist_Click", null, EventArgs.Empty), RelatedUi.Pick("DESCR", "Pump installation checks")));
                RelatedUi.Answering(() => PickLookup(f, "TASK_GENEALOGY_STRING"), RelatedUi.Pick("GENEALOGY_STRING", "WBS-->CON"));
                oTabs.SelectedTabPage = RelatedUi.Get<DevExpress.XtraTab.XtraTabPage>(f, "xtpRelationship");
                DevExpress.XtraTreeList.TreeList oPredecessors = RelatedUi.Get<DevExpress.XtraTreeList.TreeList>(f, "xtlPredecessors");
                // Selects only the predecessor row for task 3 before the remove handler runs, so
                // that single link is the one deleted.
                oPredecessors.Selection.Set(new[] { oPredecessors.FindNodeByFieldValue("PRE_TASK_ID", 3) });
                RelatedUi.Answering(() => RelatedUi.Call(f, "btnRemoveTask_Click", null, EventArgs.Empty));
                // Adds task 1 as the new predecessor. The empty result means no message was
                // raised.
                Assert.Empty(RelatedUi.Answering(() => RelatedUi.Call(f, "btnAddTask_Click", null, EventArgs.Empty), RelatedUi.Pick("TASK_ID", 1)));
                RelatedUi.Answering(() => RelatedUi.Call(f, "btnApply_Click", null, EventArgs.Empty));
            });

            // Concatenating DURATION into text gives four decimals, so the typed 12 reads
            // "12.0000". ORDER BY 1 sorts on the whole string, which puts engineer before planner.
            Assert.Equal("engineer 12.0000,planner 60.0000", string.Join(",", RelatedUi.Query("SELECT LOGIN_NAME || ' ' || DURATION FROM WBS_TASK_RESOURCE_DUR WHERE TASK_ID = 5 ORDER BY 1").Rows.Cast<DataRow>().Select(r => r[0])));
            // Besides the engineer checked in the dialog, the saved access list is expected to
            // hold admin and planner.
            Assert.Equal("admin,engineer,planner", string.Join(",", RelatedUi.Query("SELECT LOGIN_NAME FROM WBS_TASK_USERS WHERE TASK_ID = 5 ORDER BY 1").Rows.Cast<DataRow>().Select(r => r[0])));
            // Joins the task to its checklist header. This checks the genealogy key and the picked
            // checklist's description in one value.
            Assert.Equal("3 Pump installation checks", RelatedUi.Value("SELECT WD.GENO_KEY || ' ' || H.DESCR FROM WBS_DETAILS WD JOIN CHKL_TRN_HDR H ON H.CHKL_TRN_ID = WD.CHECKLIST_ID WHERE WD.TASK_ID = 5"));
            // string_agg over the remaining links must give only "1", which shows that task 3 was
            // removed and task 1 added.
            Assert.Equal("1", RelatedUi.Value("SELECT string_agg(PRE_TASK_ID::text, ',') FROM TASK_RELATIONSHIP WHERE TASK_ID = 5"));
        }

        [Fact]
        public void WorkflowTeam_IsPickedForATaskWithALinkedDocument()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            // Add Related Item: a new document linked to the task
            Assert.Empty(RelatedUi.Answering(() => RelatedUi.Call(oWbs, "ValidateAndAddRelatedItem"),
                RelatedUi.Press<frmRelateObject>("btnSelect", f => RelatedUi.Get<RadioButton>(f, "rbtLink").Checked = true),
                RelatedUi.PickPath(RelatedItemsTests.NewFile("pump-manual.txt", "manual"))));
            // Exactly one row must exist for this task with these object and link types before the
            // details window opens.
            Assert.Equal("1", RelatedUi.Value("SELECT COUNT(*) FROM WBS_OBJECTS WHERE TASK_ID = 3 AND OBJECT_TYPE = 0 AND LINK_TYPE = 0"));
            // Clears the task's resources, so the final resource list can only hold users added
            // during this window session.
            RelatedUi.Query("DELETE FROM WBS_TASK_RESOURCE_DUR WHERE TASK_ID = 3 RETURNING 1");
            RelatedUi.TaskDetails(oWbs, 3, f =>
            {
                // a resource picked before the team (whose users take it in) is saved with them
                RelatedUi.Answering(() => RelatedUi.Call(f, "btnResources_Click", null, EventArgs.Empty), RelatedUi.Pick("LOGIN_NAME", "engineer"));
                // no other task sharing the document runs a workflow: the picker offers the seed's team for tasks without documents
                Assert.Empty(RelatedUi.Answering(() => RelatedUi.Call(f, "btnWFSelect_Click", null, EventArgs.Empty), RelatedUi.Pick("WF_TEAM_NAME", "Task review")));
                // The picked team's name must show in the text box before OK is pressed.
                Assert.Equal("Task review", RelatedUi.Get<TextBox>(f, "txtWF").Text);
                Assert.Empty(RelatedUi.Answering(() => RelatedUi.Call(f, "btnOk_Click", null, EventArgs.Empty)));
            });
            // After OK, the saved team id is expected to be 3 for the "Task review" pick.
            Assert.Equal("3", RelatedUi.Value("SELECT WF_TEAM_ID FROM WBS_DETAILS WHERE TASK_ID = 3"));
            // Only engineer was picked and the table was emptied beforehand, so admin and planner
            // must have been added while the window saved.
            Assert.Equal("admin,engineer,planner", RelatedUi.Value("SELECT string_agg(LOGIN_NAME, ',' ORDER BY LOGIN_NAME) FROM WBS_TASK_RESOURCE_DUR WHERE TASK_ID = 3"));
        }
    
        [Fact]
        public void ACompletedTask_KeepsItsResourcesAccessUsersAndWorkflowTeam()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(5);
            string[] saOut = new string[1];
            string sErr = string.Empty;
            // Sets STATUS to 4 through ExecuteSQL directly. saOut and sErr are passed by reference
            // as that method requires.
            RelatedUi.oTools.ExecuteSQL(RelatedUi.oTools.Native, new[] { "UPDATE WBS_DETAILS SET STATUS = 4 WHERE TASK_ID = 5" }, ref saOut, ref sErr);
            System.Collections.Generic.List<string> lstShown = RelatedUi.TaskDetails(oWbs, 5, f =>
            {
                // Calls four handlers in turn. Each one is expected to refuse on a task in this
                // status.
                foreach (string sHandler in new[] { "btnResources_Click", "btnAccessUsers_Click", "btnWFSelect_Click", "btnWFClear_Click" })
                    RelatedUi.Call(f, sHandler, null, EventArgs.Empty);
            });

            // The list TaskDetails collects must hold the same refusal four times, once per
            // handler and in call order.
            Assert.Equal(Enumerable.Repeat("Task is in completed status. You cannot perform this operation.", 4), lstShown);
            // The seeded resource planner is still the only resource, so the refused handlers
            // changed nothing.
            Assert.Equal("planner", RelatedUi.Value("SELECT string_agg(LOGIN_NAME, ',') FROM WBS_TASK_RESOURCE_DUR WHERE TASK_ID = 5"));
        }
    
        [Fact]
        public void ANewTask_OpensAgainInTheTaskWindow()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(4);
            System.Collections.Generic.List<string> lstShown = new System.Collections.Generic.List<string>();
            // The callback returns false for any form other than the details window, leaving that
            // form to the helper. It returns true once it has named and saved the new task.
            WBSWindowTests.Press(oWbs, "tsmAdd_Click", f =>
            {
                if (!(f is frmTaskDetails)) return false;
                RelatedUi.Call(f, "SetValue", "TASK_NAME", "VALUE", "Pipe supports", string.Empty);
                lstShown.AddRange(RelatedUi.Answering(() => RelatedUi.Call(f, "btnOk_Click", null, EventArgs.Empty)));
                return true;
            });
            // int.Parse fails the test if the save produced no task with this name under parent 4.
            int iNew = int.Parse(RelatedUi.Value("SELECT TASK_ID FROM WBS_DETAILS WHERE TASK_NAME = 'Pipe supports' AND PARENT_ID = 4"));
            string sOpened = null;
            lstShown.AddRange(RelatedUi.TaskDetails(oWbs, iNew, f => sOpened = Convert.ToString(RelatedUi.Call(f, "GetValue", "TASK_NAME", "VALUE", ""))));

            // Neither saving the new task nor reopening it may show any message.
            Assert.Empty(lstShown);
            Assert.Equal("Pipe supports", sOpened);
        }

        [Fact]
        public void AnOldRevision_OpensFromTheRevisionHistoryOfTheTask()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(5);
            string sOpened = null;
            System.Collections.Generic.List<string> lstShown = null;
            RelatedUi.TaskDetails(oWbs, 5, f =>
            {
                // Starts a revision first, so that older revisions appear in the history.
                RelatedUi.Answering(() => RelatedUi.Call(f, "nbiRevise_LinkClicked", null, null));
                RelatedUi.Call(f, "Display_OldTaskRevisions");
                DevExpress.XtraTreeList.TreeList oOld = RelatedUi.Get<DevExpress.XtraTreeList.TreeList>(f, "xtlOldTasks");
                // Selects the first history node, which the double-click handler opens.
                oOld.Selection.Set(new[] { oOld.Nodes[0] });
                lstShown = RelatedUi.Answering(() => RelatedUi.Call(f, "xtlOldTasks_DoubleClick", null, EventArgs.Empty), o =>
                {
                    if (!(o is frmTaskDetails)) return false;
                    // Reads the opened window's task name together with its iTaskRevNo field, and
                    // closes that window so the outer one can finish.
                    sOpened = RelatedUi.Call(o, "GetValue", "TASK_NAME", "VALUE", "") + " rev " + RelatedUi.Get<int>(o, "iTaskRevNo");
                    o.Close();
                    return true;
                });
            });

            Assert.Equal("Install pumps rev 0", sOpened);
            Assert.Empty(lstShown);
        }

        [Fact]
        public void AddToTimesheet_OfTheOnlyTaskOfTheWbs_LeavesTheWindowsTaskList()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(5);
            string sBooked = null, sLeft = null;
            RelatedUi.TaskDetails(oWbs, 5, f =>
            {
                // the WBS holds this one task
                foreach (DataRow r in f.ODsTasks.Tables["TASKS"].Select("TASK_ID <> 5")) f.ODsTasks.Tables["TASKS"].Rows.Remove(r);
                RelatedUi.Answering(() => RelatedUi.Call(f, "nbiAddToTimesheet_LinkClicked", null, null), s =>
                {
                    if (!(s is Timesheet.frmWorkspaceDetails)) return false;
                    // The timesheet window's first row holds the booked task and order ids, which
                    // are expected to read "5,1".
                    DataRow r = RelatedUi.Get<DataTable>(s, "moDt").Rows[0];
                    sBooked = r["TASK_ID"] + "," + r["ORDER_ID"];
                    s.Close();
                    return true;
                });
                sLeft = string.Join(",", f.ODsTasks.Tables.Cast<DataTable>().Select(t => t.TableName));
            });
            Assert.Equal("5,1", sBooked);
            // The window's dataset must still end with exactly the HEADER and TASKS tables, in
            // that order, after the timesheet window closes.
            Assert.Equal("HEADER,TASKS", sLeft);
        }

        /// <summary>Types the text into the column's cell of the schedule grid and presses Enter.</summary>
        private static void TypeScheduleDate(frmTaskDetails oFrm, string sColumn, string sText)
        {
            // Switches to the schedule tab first, so the grid is shown before its editor is
            // opened.
            RelatedUi.Get<DevExpress.XtraTab.XtraTabControl>(oFrm, "xtcTaskProperties").SelectedTabPage = oFrm.xtpSchedule;
            DevExpress.XtraGrid.Views.Grid.GridView oView = RelatedUi.Get<DevExpress.XtraGrid.Views.Grid.GridView>(oFrm, "gvScheduleGen");
            // The column is looked up by the form's field name, such as "gcLateStartDate".
            oView.FocusedColumn = RelatedUi.Get<DevExpress.XtraGrid.Columns.GridColumn>(oFrm, sColumn);
            oView.ShowEditor();
            // ActiveEditor is null if ShowEditor could not open an editor, and then this line
            // throws.
            Control oTyped = oView.ActiveEditor.Controls[0];
            oTyped.Text = sText;
            // OnKeyDown is protected, so it is reached through RelatedUi.Call. Enter commits the
            // typed text, and empty text clears the cell.
            RelatedUi.Call(oTyped, "OnKeyDown", new KeyEventArgs(Keys.Enter));
        }

        [Fact]
        public void AClearedLateStart_StaysClearedWhenALateFinishIsEnteredAfterIt()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            // Both late dates are filled in first, so clearing the start and then changing the
            // finish can be observed.
            RelatedUi.Query("UPDATE WBS_DETAILS SET LATE_START_DATE = '2025-03-10 08:00', LATE_FINISH_DATE = '2025-04-25 17:00' WHERE TASK_ID = 3 RETURNING 1");
            RelatedUi.TaskDetails(oWbs, 3, f =>
            {
                TypeScheduleDate(f, "gcLateStartDate", "");
                // Dates are typed day first, as "28-04-2025 10:00".
                TypeScheduleDate(f, "gcLateFinishDate", "28-04-2025 10:00");
                RelatedUi.Answering(() => RelatedUi.Call(f, "btnOk_Click", null, EventArgs.Empty));
            });

            // COALESCE turns the cleared start into an empty string, so the expected value begins
            // with a space and then shows the new finish, " 2025-04-28".
            Assert.Equal(" 2025-04-28", RelatedUi.Value("SELECT COALESCE(TO_CHAR(LATE_START_DATE, 'YYYY-MM-DD'), '') || ' ' || TO_CHAR(LATE_FINISH_DATE, 'YYYY-MM-DD') FROM WBS_DETAILS WHERE TASK_ID = 3"));
        }

        [Fact]
        public void TheGenealogyDefaults_GiveNoWorkflowToATaskWhoseDocumentsAnotherTasksRunningWorkflowRoutes()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            // task 3, now in revision 1, had the calculation of task 2 (whose workflow runs) and a deliverable linked in revision 0
            RelatedUi.Query("UPDATE WBS_DETAILS SET TASK_REVNO = 1 WHERE TASK_ID = 3 RETURNING 1");
            // its genealogy's default workflow team is the one for tasks without documents
            RelatedUi.Query("UPDATE DP_LEVEL_TASK SET WORK_FLOW_TEAM_ID = 3 WHERE GENO_KEY = 5 RETURNING 1");
            // Adds two object rows to revision 0 of task 3, with the same object id but different
            // object types.
            RelatedUi.Query("INSERT INTO WBS_OBJECTS (TASK_ID, TASK_REV_NO, OBJECT_ID, OBJECT_TYPE, LINK_TYPE, WEIGHTAGE, PERCENTAGE_PROGRESS, LAST_EDITED_BY, LAST_EDITED_ON) "
                + "VALUES (3, 0, 1, 0, 0, 100, 0, 'admin', '2025-01-20'), (3, 0, 1, 1, 0, 0, 0, 'admin', '2025-01-20') RETURNING 1");
            string sTeam = null;
            RelatedUi.TaskDetails(oWbs, 3, f =>
            {
                // the user picks the task's genealogy again and applies its defaults (Yes)
                RelatedUi.Answering(() => PickLookup(f, "TASK_GENEALOGY_STRING"), RelatedUi.Pick("GENEALOGY_STRING", "WBS-->ENG-->PRC"));
                // The text box is read inside the callback, while the window is still open.
                sTeam = RelatedUi.Get<TextBox>(f, "txtWF").Text;
            });

            // An empty team name means the genealogy defaults left the task without a workflow.
            Assert.Equal("", sTeam);
        }

        [Fact]
        public void InterimDates_DoNotReplaceTheForecastDatesTypedAfterThem()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            // an open task (its interim dates take edits) of a project whose working day runs from 08:30 to 17:30
            RelatedUi.Query("UPDATE WBS_DETAILS SET STATUS = 0 WHERE TASK_ID = 3 RETURNING 1");
            // This statement has no WHERE clause, so every calendar row gets the 08:30 to 17:30
            // working day.
            RelatedUi.Query("UPDATE CALENDAR_MASTER SET DAY_START_TIME = '08:30', DAY_END_TIME = '17:30' RETURNING 1");
            RelatedUi.TaskDetails(oWbs, 3, f =>
            {
                // the interim dates are among the advanced details of the schedule tab
                RelatedUi.Get<DevExpress.XtraTab.XtraTabControl>(f, "xtcTaskProperties").SelectedTabPage = f.xtpSchedule;
                // Opens the advanced details. Pump then lets the interim date cells appear before
                // they are typed into.
                RelatedUi.Call(f, "lnkShwDetails_LinkClicked", null, null);
                TestDb.Pump();
                TypeScheduleDate(f, "gcIntStartDate", "15-04-2025 10:00");
                // The column field names are used exactly as the form declares them.
                TypeScheduleDate(f, "gcInstFinDate", "16-04-2025 10:00");
                TypeScheduleDate(f, "gcForcastDate", "22-05-2025 10:00");
                TypeScheduleDate(f, "gcForecastFinish", "23-05-2025 10:00");
                RelatedUi.Answering(() => RelatedUi.Call(f, "btnOk_Click", null, EventArgs.Empty));
            });

            // The forecast dates were typed at 10:00, yet they are expected at the calendar's day
            // start and day end. So 22-05 10:00 becomes 2025-05-22 08:30, and 23-05 10:00 becomes
            // 2025-05-23 17:30.
            Assert.Equal("2025-05-22 08:30|2025-05-23 17:30", RelatedUi.Value("SELECT TO_CHAR(FORECAST_START_DATE, 'YYYY-MM-DD HH24:MI') || '|' || TO_CHAR(FORECAST_FINISH_DATE, 'YYYY-MM-DD HH24:MI') FROM WBS_DETAILS WHERE TASK_ID = 3"));
        }
    }
}
