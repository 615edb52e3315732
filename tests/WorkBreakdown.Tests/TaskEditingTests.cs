/*
 * Drives the WBS main window and its task dialogs through xUnit facts that call private handlers
 * by name via the RelatedUi and WBSWindowTests helpers, then checks the effect in the database
 * tables and in the window's own task DataSet. Most facts open the window with a task id, press
 * one or more toolbar or menu handlers, and pass handler delegates that answer the dialogs that
 * come up. Each delegate returns true only for the form it handles and false for others. W.Press
 * returns the messages the window showed as a string, so refusals are asserted by their message
 * ids. The shared helpers build task dialog answers, read the task order and parents of WBS 1, and
 * find task ids by name.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;
using W = WorkBreakdown.Tests.WBSWindowTests;

namespace WorkBreakdown.Tests
{
    /// <summary>
    /// Editing the task structure of the WBS window on the seeded WBS of P-1001: Engineering (1) with
    /// Hydraulic calculations (2, actual progress, a document) and Pump selection (3); Construction (4) with Install pumps (5).
    /// </summary>
    public class TaskEditingTests
    {
        #region Helpers

        /// <summary>Answers the task details window: fills its fields (name, value column, value), then presses the button.</summary>
        private static Func<Form, bool> TaskDialog(string sButton, params object[] aFields)
        {
            // The delegate fills fields in triples of field name, value column and value, then
            // runs the named button handler. With the nine objects from NewTask, i takes the
            // values 0, 3 and 6, so SetValue is called three times; any leftover one or two
            // objects are ignored because i + 2 must stay inside the array.
            return f =>
            {
                // Returning false leaves any other form, such as a message box, to the next
                // handler passed to W.Press.
                if (!(f is frmTaskDetails)) return false;
                for (int i = 0; i + 2 < aFields.Length; i += 3)
                    RelatedUi.Call(f, "SetValue", aFields[i], aFields[i + 1], aFields[i + 2], string.Empty);
                RelatedUi.Call(f, sButton, null, EventArgs.Empty);
                // A dialog that validation kept open is closed here, so the test can go on and
                // assert what was or was not saved.
                if (f.Visible) f.Close();
                return true;
            };
        }

        /// <summary>Fields of a new task: its name and its genealogy (key and path).</summary>
        private static object[] NewTask(string sName, int iGenoKey, string sGenealogy)
        {
            // The genealogy needs two SetValue calls on the same field: one writes the key into
            // KEY_FIELD and one writes the path text into VALUE.
            return new object[] { "TASK_NAME", "VALUE", sName, "TASK_GENEALOGY_STRING", "KEY_FIELD", iGenoKey.ToString(), "TASK_GENEALOGY_STRING", "VALUE", sGenealogy };
        }

        /// <summary>"id(parent)" of the tasks of WBS 1 in serial order.</summary>
        private static string Structure()
        {
            // Rows are taken in SLNO order, and a null parent is shown as 0. For the seeded WBS
            // this gives "1(0) 2(1) 3(1) 4(0) 5(4)", so one string comparison checks both the
            // order and the parent of every task.
            return string.Join(" ", RelatedUi.Query("SELECT TASK_ID, COALESCE(PARENT_ID, 0) AS PARENT_ID FROM WBS_DETAILS WHERE WBS_ID = 1 ORDER BY SLNO").Rows
                .Cast<DataRow>().Select(r => r["TASK_ID"] + "(" + r["PARENT_ID"] + ")"));
        }

        /// <summary>
        /// MAX picks the highest id among tasks with that name. This makes the newest same-named
        /// row the one returned, which the paste test relies on when "Install pumps" exists twice.
        /// </summary>
        private static string Id(string sTaskName) { return RelatedUi.Value("SELECT MAX(TASK_ID) FROM WBS_DETAILS WHERE TASK_NAME = '" + sTaskName + "'"); }

        #endregion

        [Fact]
        public void TaskAndWbsLevelAreCreated()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(1);
            // With task 1 as the target, the new task is expected under Engineering. The dialog
            // sets its genealogy key to 4.
            W.Press(oWbs, "bbiCreateTask_ItemClick", TaskDialog("btnSave_Click", NewTask("Layout drawings", 4, "WBS-->ENG-->DES")));
            W.Select(oWbs);
            // Calling W.Select with no ids comes before the WBS-level creation, which the
            // assertions then expect to produce a top-level summary row.
            W.Press(oWbs, "bbiCreateWBSLevel_ItemClick", TaskDialog("btnSave_Click", "TASK_NAME", "VALUE", "Commissioning"));

            // The query also filters on GENO_KEY = 4 and IS_SUMMARY = 0, so this one check covers
            // the parent, the genealogy key from NewTask and the leaf flag together.
            Assert.Equal("1", RelatedUi.Value("SELECT PARENT_ID FROM WBS_DETAILS WHERE TASK_NAME = 'Layout drawings' AND GENO_KEY = 4 AND IS_SUMMARY = 0"));
            Assert.Equal("0", RelatedUi.Value("SELECT COALESCE(PARENT_ID, 0) FROM WBS_DETAILS WHERE TASK_NAME = 'Commissioning' AND IS_SUMMARY = 1"));
            Assert.NotNull(RelatedUi.Get<TreeList>(oWbs, "xtlTasks").FindNodeByFieldValue("TASK_ID", int.Parse(Id("Commissioning"))));
            // With package-based progress switched on through the private field, creating a WBS
            // level must be refused with message M_9463 and no dialog.
            RelatedUi.Set(oWbs, "iPackageBasedProgress", 1);
            Assert.Equal("M_9463", W.Press(oWbs, "bbiCreateWBSLevel_ItemClick"));
            W.Close(oWbs);
        }

        [Fact]
        public void SubTaskIsAddedUnderTheSelectedSummary()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(4);
            // Task 4 is the Construction summary, so the sub task added from the context menu must
            // get PARENT_ID 4.
            W.Press(oWbs, "tsmAdd_Click", TaskDialog("btnSave_Click", "TASK_NAME", "VALUE", "Pipe works"));

            Assert.Equal("4", RelatedUi.Value("SELECT PARENT_ID FROM WBS_DETAILS WHERE TASK_NAME = 'Pipe works'"));
            W.Close(oWbs);
        }

        [Fact]
        public void TasksAreInsertedBeforeAndAfterTheSelectedOne()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(5);
            // The test opens on task 5. Foundations must end up before it and Commissioning tests
            // after it, both under parent 4.
            W.Press(oWbs, "bbiInsertBefore_ItemClick", TaskDialog("btnSave_Click", NewTask("Foundations", 6, "WBS-->CON-->INS")));
            W.Select(oWbs, 5);
            W.Press(oWbs, "bbiInsertAfter_ItemClick", TaskDialog("btnSave_Click", NewTask("Commissioning tests", 6, "WBS-->CON-->INS")));

            // The new ids are read by name, so the expected order stays right whatever ids the
            // database assigns: summary 4, then Foundations, then 5, then Commissioning tests.
            Assert.Equal("1(0) 2(1) 3(1) 4(0) " + Id("Foundations") + "(4) 5(4) " + Id("Commissioning tests") + "(4)", Structure());
            W.Close(oWbs);
        }

        [Fact]
        public void TaskPropertiesAreEditedInTheTaskDetails()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            // Two fields are changed in one dialog. The name is checked both in the table and in
            // the window's in-memory row, to show the window's copy is updated without a reopen.
            W.Press(oWbs, "tsmTaskProperties_Click", TaskDialog("btnSave_Click", "TASK_NAME", "VALUE", "Pump sizing", "TASK_CODE", "VALUE", "ENG-021"));

            Assert.Equal("Pump sizing|ENG-021", RelatedUi.Value("SELECT TASK_NAME || '|' || TASK_CODE FROM WBS_DETAILS WHERE TASK_ID = 3"));
            Assert.Equal("Pump sizing", RelatedUi.Get<DataSet>(oWbs, "oDsTasks").Tables["TASKS"].Select("TASK_ID = 3")[0]["TASK_NAME"]);
            W.Close(oWbs);
        }

        [Fact]
        public void ADocumentTaskIsNotSavedWithoutItsDocumentGenealogy()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            // Only the document-task flag is set, with no document genealogy. The save must not
            // store the flag, so the column stays 0.
            W.Press(oWbs, "tsmTaskProperties_Click", TaskDialog("btnSave_Click", "IS_DOCUMENTTASK", "VALUE", "1"));

            Assert.Equal("0", RelatedUi.Value("SELECT IS_DOCUMENTTASK FROM WBS_DETAILS WHERE TASK_ID = 3"));
            W.Close(oWbs);
        }

        [Fact]
        public void SelectedTasksAreUpdatedTogether()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            // Tasks 3 and 5 are selected. The right-click below goes through the grid's protected
            // OnMouseDown by reflection, because the property menu works on the clicked row.
            W.Select(oWbs, 3, 5);
            DataGridView oGrid = RelatedUi.All(RelatedUi.Get<TreeList>(oWbs, "xtlTasks")).OfType<DataGridView>().Single();
            Rectangle r = oGrid.GetRowDisplayRectangle(4, false);   // right-click on task 5 (row 4) to open the menu
            // The point is 100 pixels into the row and halfway down its height, which keeps it
            // inside the row's cells.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oGrid, new object[] { new MouseEventArgs(MouseButtons.Right, 1, r.X + 100, r.Y + r.Height / 2, 0) });
            W.Press(oWbs, "tsmTaskProperties_Click", TaskDialog("btnSave_Click", "PRIORITY", "VALUE", "Low"));

            // Descending order gives tasks 5, 3, 2. The two selected tasks must hold the same new
            // value, 0, while the unselected task 2 keeps its value of 2.
            Assert.Equal("0,0,2", string.Join(",", RelatedUi.Query("SELECT PRIORITY FROM WBS_DETAILS WHERE TASK_ID IN (3, 5, 2) ORDER BY TASK_ID DESC").Rows.Cast<DataRow>().Select(r => r[0])));
            W.Close(oWbs);
        }

        [Fact]
        public void CellEditedInTheTreeIsSaved()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            TreeList oTree = RelatedUi.Get<TreeList>(oWbs, "xtlTasks");
            // The editor only opens on the focused column, so TASK_NAME is focused first and its
            // TextBox is then found among the tree's child controls.
            oTree.FocusedColumn = oTree.Columns.ColumnByFieldName("TASK_NAME");
            oTree.ShowEditor();   // as a click on the focused cell
            RelatedUi.All(oTree).OfType<TextBox>().Single().Text = "Pump sizing";
            DataGridView oGrid = RelatedUi.All(oTree).OfType<DataGridView>().Single();
            // Moving the current cell of the embedded grid to row 0 commits the edit, as leaving
            // the node would. Answering takes any dialog the save raises.
            RelatedUi.Answering(() => oGrid.CurrentCell = oGrid[0, 0]);   // a click on another node

            Assert.Equal("Pump sizing", RelatedUi.Value("SELECT TASK_NAME FROM WBS_DETAILS WHERE TASK_ID = 3"));

            // A generated-number row is inserted for the number about to be typed into DOC_NO. The
            // later query reads its IS_DELETED and REV_NO after the commit.
            RelatedUi.Query("INSERT INTO GENERATED_NUMBERS (GENERATED_NO) VALUES ('P-1001-DOC-0009') RETURNING 1");
            RelatedUi.Answering(() => oGrid.CurrentCell = oGrid[0, 2]);
            oTree.FocusedColumn = oTree.Columns.ColumnByFieldName("DOC_NO");
            oTree.ShowEditor();
            RelatedUi.All(oTree).OfType<TextBox>().Single().Text = "P-1001-DOC-0009";
            RelatedUi.Answering(() => oGrid.CurrentCell = oGrid[0, 0]);
            // The query reads GENERATED_NUMBERS without a filter, so it depends on the inserted
            // row being the only row it returns.
            Assert.Equal("0|3", RelatedUi.Value("SELECT IS_DELETED || '|' || REV_NO FROM GENERATED_NUMBERS"));
            W.Close(oWbs);
        }

        [Fact]
        public void TasksAreIndentedOutdentedAndMoved()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(4);
            // A top-level Commissioning level is created first. Its id is then read into sLevel as
            // the expected tail of every structure string.
            W.Select(oWbs);
            W.Press(oWbs, "bbiCreateWBSLevel_ItemClick", TaskDialog("btnSave_Click", "TASK_NAME", "VALUE", "Commissioning"));
            W.Select(oWbs, 4);
            W.Press(oWbs, "bbiIndent_ItemClick");
            // The structure is captured right after the indent, before the outdent and move change
            // it again.
            string sIndented = Structure(), sLevel = " " + Id("Commissioning") + "(0)";
            W.Select(oWbs, 4);
            W.Press(oWbs, "bbiOutdent_ItemClick");
            W.Select(oWbs, 3);
            W.Press(oWbs, "bbiMoveup_ItemClick");

            // The indent makes Construction (4) a child of task 1, the summary above it, while 5
            // stays under 4.
            Assert.Equal("1(0) 2(1) 3(1) 4(1) 5(4)" + sLevel, sIndented);
            // The outdent puts 4 back at the top level, and the move up swaps task 3 with task 2
            // under Engineering.
            Assert.Equal("1(0) 3(1) 2(1) 4(0) 5(4)" + sLevel, Structure());
            // Both Construction and the new level must still be summaries after all the moves, so
            // the aggregate is "1|1".
            Assert.Equal("1|1", RelatedUi.Value("SELECT STRING_AGG(IS_SUMMARY::text, '|') FROM WBS_DETAILS WHERE TASK_ID = 4 OR TASK_NAME = 'Commissioning'"));
            W.Close(oWbs);
        }

        [Fact]
        public void CopyWritesTheSelectedTasksToTheClipboardFile()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(5);
            string sFile = RelatedUi.Get<string>(oWbs, "sClipBoardFileName");
            // The clipboard file is deleted first so ReadXml can only succeed on what the copy
            // writes. Its path is the window's private field.
            File.Delete(sFile);
            W.Press(oWbs, "bbiCopy_ItemClick");
            DataSet oDs = new DataSet();
            // The file carries its own schema, and it must hold exactly one task row, task 5.
            // Single fails on zero or several rows.
            oDs.ReadXml(sFile, XmlReadMode.ReadSchema);

            Assert.Equal(5, Convert.ToInt32(oDs.Tables[0].Rows.Cast<DataRow>().Single()["TASK_ID"]));
            // The copy also records the pending operation in iTaskOperation. This test expects the
            // value 1 after a copy.
            Assert.Equal(1, RelatedUi.Get<int>(oWbs, "iTaskOperation"));
            W.Close(oWbs);
        }

        [Fact]
        public void CopiedTaskIsPastedAndCutTaskMoved()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(5);
            // Rule 90 is a top-level rule of task 5 (parent -2). Rule 91 under it has 40 percent
            // and an actual finish date, which stands for a progress entry.
            RelatedUi.Query("INSERT INTO WBS_TASK_RULES (RULE_ID, TASK_ID, TASK_REV_NO, PARENT_RULE_ID, RULE_TYPE, RULE_DESCRIPTION, COMPLETION_PERCENTAGE, ACT_FINISH_DATE) "
                + "VALUES (90, 5, 0, -2, 1, 'Pumps delivered', 100, NULL), (91, 5, 0, 90, 1, NULL, 40, '2025-06-02') RETURNING 1");
            W.Press(oWbs, "bbiCopy_ItemClick");
            W.Select(oWbs, 1);
            W.Press(oWbs, "bbiPaste_ItemClick");
            // the pasted task takes the rule, not the progress entry under it
            Assert.Equal("-2 Pumps delivered", RelatedUi.Value("SELECT STRING_AGG(PARENT_RULE_ID || ' ' || COALESCE(RULE_DESCRIPTION, ''), ',') FROM WBS_TASK_RULES WHERE TASK_ID = " + Id("Install pumps")));
            // The second half cuts task 3 and pastes it under 4. A cut moves the task rather than
            // copying it, so task 3 keeps its id.
            W.Select(oWbs, 3);
            W.Press(oWbs, "bbiCut_ItemClick");
            W.Select(oWbs, 4);
            W.Press(oWbs, "bbiPaste_ItemClick");

            // The pasted copy of Install pumps sits under Engineering, after 2. Task 3 has moved
            // to the end under Construction, after 5.
            Assert.Equal("1(0) 2(1) " + Id("Install pumps") + "(1) 4(0) 5(4) 3(4)", Structure());
            W.Close(oWbs);
        }

        [Fact]
        public void PasteSpecialMakesTheChosenNumberOfCopies()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(5);
            W.Press(oWbs, "bbiCopy_ItemClick");
            W.Select(oWbs, 1);
            // The paste options dialog is answered with two copies through its NumericUpDown, and
            // then OK is pressed.
            W.Press(oWbs, "bbiPasteSpecial_ItemClick", RelatedUi.Press<frmPasteOptions>("btnOk", f => RelatedUi.Get<NumericUpDown>(f, "nudNoOfCopy").Value = 2));

            Assert.Equal("2", RelatedUi.Value("SELECT COUNT(*) FROM WBS_DETAILS WHERE TASK_NAME = 'Install pumps' AND PARENT_ID = 1"));
            // The chosen number of copies is also stored per login, which the second query reads
            // for 'admin'.
            Assert.Equal("2", RelatedUi.Value("SELECT NO_OF_COPIES FROM WBS_PASTE_OPTIONS WHERE LOGIN_NAME = 'admin'"));
            W.Close(oWbs);
        }

        [Fact]
        public void TaskIsDeletedAndListedAsDeletedButNotOneWithProgress()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(2);
            // The refusal is triggered on task 2, the seeded task with actual progress. The
            // message text must mention actual progress, and nothing is deleted.
            string sRefused = W.Press(oWbs, "bbiDelete_ItemClick");
            W.Select(oWbs, 5);
            W.Press(oWbs, "bbiDelete_ItemClick");
            string sListed = null;
            // The deleted-tasks window is read while open. The task names of its tree's top-level
            // nodes are joined in order, before it is closed.
            W.Press(oWbs, "bbiViewDelTasks_ItemClick", f =>
            {
                if (!(f is frmDeletedTask)) return false;
                sListed = string.Join(",", RelatedUi.Get<TreeList>(f, "xtlTasks").Nodes.Cast<TreeListNode>().Select(n => n["TASK_NAME"]));
                f.Close();
                return true;
            });

            Assert.Contains("actual progress", sRefused);
            // Only task 5 has left the structure. Task 2 is still there after the refused delete.
            Assert.Equal("1(0) 2(1) 3(1) 4(0)", Structure());
            Assert.Equal("Install pumps", sListed);
            W.Close(oWbs);
        }

        [Fact]
        public void OkInTheTaskDetailsSavesAndCloses()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(2);
            bool bOpen = true;
            W.Press(oWbs, "tsmTaskProperties_Click", f =>
            {
                if (!(f is frmTaskDetails)) return false;
                // the user types the name into the Value cell of the task name and presses Enter
                DevExpress.XtraGrid.Views.Grid.GridView oView = RelatedUi.Get<DevExpress.XtraGrid.Views.Grid.GridView>(f, "gvTaskDetails");
                // The task details grid is driven like a user: focus the TASK_NAME row and its
                // VALUE column, open the editor, type into its inner control and send Enter.
                oView.FocusedRowHandle = oView.LocateByValue("FIELD_NAME", "TASK_NAME");
                oView.FocusedColumn = oView.Columns["VALUE"];
                oView.ShowEditor();
                Control oTyped = oView.ActiveEditor.Controls[0];
                oTyped.Text = "Hydraulic calculations B";
                // ProcessDialogKey is protected, so it is reached through RelatedUi.Call rather
                // than called directly.
                RelatedUi.Call(oTyped, "ProcessDialogKey", Keys.Enter);
                // and a finish date into the Schedule tab, then Enter: it stays, at the calendar's end of that day
                RelatedUi.Get<DevExpress.XtraTab.XtraTabControl>(f, "xtcTaskProperties").SelectedTabPage = ((frmTaskDetails)f).xtpSchedule;
                oView = RelatedUi.Get<DevExpress.XtraGrid.Views.Grid.GridView>(f, "gvScheduleGen");
                oView.FocusedColumn = RelatedUi.Get<DevExpress.XtraGrid.Columns.GridColumn>(f, "gcPlanFinDate");
                oView.ShowEditor();
                oTyped = oView.ActiveEditor.Controls[0];
                oTyped.Text = "15-01-2026 10:00";
                // "15-01-2026 10:00" is typed with a time. The assertion expects 17:00 on that
                // day, so the schedule keeps the date and takes the calendar's end of day.
                RelatedUi.Call(oTyped, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                // in the rule tree a day picked in the calendar of rule 2's plan finish, and a forecast finish typed into rule 3
                TreeList oRules = RelatedUi.Get<TreeList>(f, "xtlRuleSet");
                oRules.FocusedNode = oRules.FindNodeByFieldValue("RULE_ID", 2);
                oRules.FocusedColumn = oRules.Columns["PLAN_FINISH_DATE"];
                oRules.ShowEditor();
                // SetEditValue is given a bare date, as a calendar pick would. Rule 2's plan
                // finish is expected as 2025-02-19 17:00.
                RelatedUi.Call(RelatedUi.Get<Control>(oRules, "oEditor"), "SetEditValue", new DateTime(2025, 2, 19), true);
                oRules.FocusedNode = oRules.FindNodeByFieldValue("RULE_ID", 3);
                oRules.FocusedColumn = oRules.Columns["FORECAST_FINISH_DATE"];
                oRules.ShowEditor();
                oTyped = RelatedUi.Get<Control>(oRules, "oEditor").Controls[0];
                oTyped.Text = "23-Feb-2025 09:30";
                RelatedUi.Call(oTyped, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                // and rule 1's plan finish selected whole (Ctrl+A, whose key-up sets the day's end) and typed over
                oRules.FocusedNode = oRules.FindNodeByFieldValue("RULE_ID", 1);
                oRules.FocusedColumn = oRules.Columns["PLAN_FINISH_DATE"];
                oRules.ShowEditor();
                TextBox tbTyped = (TextBox)RelatedUi.Get<Control>(oRules, "oEditor").Controls[0];
                // The key-down, select-all and key-up sequence mirrors Ctrl+A, so the following
                // SelectedText assignment replaces the whole date before Enter.
                RelatedUi.Call(tbTyped, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.A));
                tbTyped.SelectAll();
                RelatedUi.Call(tbTyped, "OnKeyUp", new KeyEventArgs(Keys.Control | Keys.A));
                tbTyped.SelectedText = "14-Apr-2025 11:00";
                RelatedUi.Call(tbTyped, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                RelatedUi.Call(f, "btnOk_Click", null, EventArgs.Empty);
                // Visible is read before the handler closes the form. This tells whether
                // btnOk_Click itself closed the dialog, which the test requires.
                bOpen = f.Visible;
                if (f.Visible) f.Close();
                return true;
            });

            Assert.False(bOpen);
            // The typed time was replaced by 17:00. For rule 3, "23-Feb-2025 09:30" likewise ends
            // at 17:00, while rule 1 is checked by its date alone.
            Assert.Equal("Hydraulic calculations B 2026-01-15 17:00", RelatedUi.Value("SELECT TASK_NAME || ' ' || TO_CHAR(PLAN_FINISH_DATE, 'YYYY-MM-DD HH24:MI') FROM WBS_DETAILS WHERE TASK_ID = 2"));
            Assert.Equal("2025-02-19 17:00 2025-02-23 17:00", RelatedUi.Value("SELECT TO_CHAR(R2.PLAN_FINISH_DATE, 'YYYY-MM-DD HH24:MI') || ' ' || TO_CHAR(R3.FORECAST_FINISH_DATE, 'YYYY-MM-DD HH24:MI') FROM WBS_TASK_RULES R2, WBS_TASK_RULES R3 WHERE R2.RULE_ID = 2 AND R3.RULE_ID = 3"));
            Assert.Equal("2025-04-14", RelatedUi.Value("SELECT TO_CHAR(PLAN_FINISH_DATE, 'YYYY-MM-DD') FROM WBS_TASK_RULES WHERE RULE_ID = 1"));
            W.Close(oWbs);
        }

        [Fact]
        public void TaskIsRevised()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(2);
            // A task revision raises TASK_REVNO to 1 in WBS_DETAILS and keeps the earlier revision
            // 0 in WBS_DETAILS_REV.
            W.Press(oWbs, "bbiTaskRevise_ItemClick");

            Assert.Equal("1", RelatedUi.Value("SELECT TASK_REVNO FROM WBS_DETAILS WHERE TASK_ID = 2"));
            Assert.Equal("0", RelatedUi.Value("SELECT TASK_REVNO FROM WBS_DETAILS_REV WHERE TASK_ID = 2"));
            W.Close(oWbs);
        }

        [Fact]
        public void TaskIsRevisedAndNumberedInTheTaskDetails()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            string sShown = W.Press(oWbs, "tsmTaskProperties_Click", f =>
            {
                if (!(f is frmTaskDetails)) return false;
                // Revise, number and save all run in one dialog. The messages shown must not name
                // the TASK_DETAILS table, and task 3 ends with revision 1 and the first generated
                // number.
                RelatedUi.Call(f, "nbiRevise_LinkClicked", null, null);
                RelatedUi.Call(f, "btnTaskDocNo_Click", null, EventArgs.Empty);
                RelatedUi.Call(f, "btnSave_Click", null, EventArgs.Empty);
                f.Close();
                return true;
            });

            // sShown collects every message raised during the dialog, so this also covers error
            // texts from the revise and numbering calls.
            Assert.DoesNotContain("TASK_DETAILS", sShown);
            Assert.Equal("1|P-1001-DOC-0001", RelatedUi.Value("SELECT TASK_REVNO || '|' || DOC_NO FROM WBS_DETAILS WHERE TASK_ID = 3"));
            W.Close(oWbs);
        }

        [Fact]
        public void WbsIsBaselinedCompletedReopenedAndRevised()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            string[] saOut = new string[1];
            string sErr = string.Empty;
            // Baselining sets the header status to 1 and copies the plan start into the baseline
            // start of all 5 tasks.
            W.Press(oWbs, "bbiSchBaseline_ItemClick");
            Assert.Equal("1|5", RelatedUi.Value("SELECT STATUS || '|' || (SELECT COUNT(*) FROM WBS_DETAILS WHERE BASELINE_START_DATE = PLAN_START_DATE) FROM WBS_HEADER WHERE WBS_ID = 1"));
            Assert.Contains("only when all its tasks are completed", W.Press(oWbs, "bbiComplete_ItemClick"));

            // Completion is refused while tasks are open, so every task is set to status 4
            // straight through SQL. saOut and sErr are only there for the ref parameters.
            RelatedUi.oTools.ExecuteSQL(RelatedUi.oTools.Native, new[] { "UPDATE WBS_DETAILS SET STATUS = 4" }, ref saOut, ref sErr);
            W.Press(oWbs, "bbiComplete_ItemClick");
            Assert.Equal("2|admin", RelatedUi.Value("SELECT STATUS || '|' || APPROVED_BY FROM WBS_HEADER WHERE WBS_ID = 1"));
            // Once the WBS is completed, adding a task is refused with M_4183.
            Assert.Equal("M_4183", W.Press(oWbs, "tsmAdd_Click"));

            W.Press(oWbs, "bbiReopen_ItemClick");
            W.Press(oWbs, "bbiWBSRevise_ItemClick");
            Assert.Equal("0|1", RelatedUi.Value("SELECT STATUS || '|' || WBS_REVNO FROM WBS_HEADER WHERE WBS_ID = 1"));
            // The revision history holds header revision 0 and the 5 task rows, and the issue
            // level box shows the new revision 1.
            Assert.Equal("0|5", RelatedUi.Value("SELECT MAX(H.WBS_REVNO) || '|' || (SELECT COUNT(*) FROM WBS_DETAILS_REV) FROM WBS_HEADER_REV H"));
            Assert.Equal("1", RelatedUi.Get<TextBox>(oWbs, "txtIssueLevel").Text);
            W.Close(oWbs);
        }

        [Fact]
        public void DocumentNumbersAreGeneratedForSelectedTasks()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            W.Select(oWbs, 3, 5);
            // The bulk numbering dialog is answered by making the first grid row current and
            // pressing OK.
            W.Press(oWbs, "bbiGenNumber_ItemClick", RelatedUi.Press<Document.frmBulknumberingOption>("btnOK", f =>
            {
                DataGridView oGrid = RelatedUi.All(f).OfType<DataGridView>().Single();
                oGrid.CurrentCell = oGrid[0, 0];
            }));

            // Numbers are given in task id order, so task 3 gets 0001 and task 5 gets 0002.
            Assert.Equal("P-1001-DOC-0001,P-1001-DOC-0002", string.Join(",", RelatedUi.Query("SELECT DOC_NO FROM WBS_DETAILS WHERE TASK_ID IN (3, 5) ORDER BY TASK_ID").Rows.Cast<DataRow>().Select(r => r[0])));
            W.Close(oWbs);
        }

        [Fact]
        public void TaskWithADocumentGenealogyIsNumberedInTheTaskDetails()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(2);
            string sShown = W.Press(oWbs, "tsmTaskProperties_Click", f =>
            {
                if (!(f is frmTaskDetails)) return false;
                RelatedUi.Call(f, "btnTaskDocNo_Click", null, EventArgs.Empty);
                RelatedUi.Call(f, "btnSave_Click", null, EventArgs.Empty);
                f.Close();
                return true;
            });

            Assert.DoesNotContain("DataSet", sShown);
            Assert.Equal("P-1001-DOC-0001", RelatedUi.Value("SELECT DOC_NO FROM WBS_DETAILS WHERE TASK_ID = 2"));
            W.Close(oWbs);
        }

        [Fact]
        public void WeightageAndWbsPercentageAreRecalculated()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(1);
            // Recalculating the weightage is expected to store 40 for summary 1 and 12 percent on
            // the header.
            W.Press(oWbs, "bbiUpdtPercnt_ItemClick");

            // The header percentage is also shown in the status bar caption with two decimals, as
            // "12.00 %".
            Assert.Equal("40.0000|12.0000", RelatedUi.Value("SELECT CUST_WEIGHTAGE || '|' || (SELECT PERCENT_COMPLETED FROM WBS_HEADER WHERE WBS_ID = 1) FROM WBS_DETAILS WHERE TASK_ID = 1"));
            Assert.Equal("12.00 %", RelatedUi.Get<DevExpress.XtraBars.BarStaticItem>(oWbs, "bsiPercentage").Caption);
            W.Close(oWbs);
        }

        /// <summary>The list grid of the window as the advanced views show it, with the tasks' cell of the column focused.</summary>
        private static DevExpress.XtraGrid.Views.Grid.GridView ListGrid(frmWBSMain oWbs, int iTaskId, string sColumn)
        {
            // Both private view fields are set to 1 before the list grid is read, as the helper's
            // use in the paste tests needs.
            RelatedUi.Set(oWbs, "iActiveView", 1);
            RelatedUi.Set(oWbs, "iAdvancedView", 1);
            DevExpress.XtraGrid.Views.Grid.GridView oView = RelatedUi.Get<DevExpress.XtraGrid.Views.Grid.GridView>(oWbs, "gvTasks");
            oView.FocusedRowHandle = Row(oView, iTaskId);
            oView.FocusedColumn = oView.Columns.ColumnByFieldName(sColumn);
            return oView;
        }

        /// <summary>Row handle of the task in the list grid.</summary>
        private static int Row(DevExpress.XtraGrid.Views.Grid.GridView oView, int iTaskId)
        {
            // Row handles are scanned from 0 to RowCount - 1. Single throws if the task is missing
            // or listed twice, which the callers turn into a failure.
            return Enumerable.Range(0, oView.RowCount).Single(i => oView.GetDataRow(i)["TASK_ID"].ToString() == iTaskId.ToString());
        }

        /// <summary>Runs the multiple update of tasks 3 and 5; the dialog reports both as updated and the reload is confirmed.</summary>
        private static string UpdateTogether(frmWBSMain oWbs)
        {
            // The multiple-update entry point is called directly for tasks 3 and 5. The dialog
            // handler marks both as updated before closing, and all shown messages are joined with
            // "|".
            return string.Join("|", RelatedUi.Answering(() => RelatedUi.Call(oWbs, "ShowTaskDetails_MultipleUpdate", 1, 1, new[] { 3, 5 }, 0, false, false, frmTaskDetails.OperationMode.Edit), f =>
            {
                if (!(f is frmTaskDetails)) return false;
                ((frmTaskDetails)f).sUpdatedTaskId = "3,5";
                // Closing without a button still returns to the window with sUpdatedTaskId set,
                // which drives the reload that the callers check.
                f.Close();
                return true;
            }));
        }

        [Fact]
        public void PastedMediumPriorityStaysMediumOnEverySelectedRow()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(5);
            DevExpress.XtraGrid.Views.Grid.GridView oView = ListGrid(oWbs, 5, "PRIORITY");
            // the copied cell is the priority text Medium (the product's priority column shows the text; here it shows the number)
            RelatedUi.Set(oWbs, "cellValue", "Medium");
            // Rows 3 and 5 are selected by their handles. The focused cell stays on task 5's
            // priority column, as set by ListGrid.
            oView.ClearSelection();
            oView.SelectRow(Row(oView, 3));
            oView.SelectRow(Row(oView, 5));
            // The pasted text "Medium" must end up as the stored value 1 on both selected rows,
            // not only on the focused one.
            RelatedUi.Answering(() => RelatedUi.Call(oWbs, "pasteCell"));

            DataTable oTasks = RelatedUi.Get<DataSet>(oWbs, "oDsTasks").Tables["TASKS"];
            Assert.Equal("1,1", oTasks.Select("TASK_ID = 3")[0]["PRIORITY"] + "," + oTasks.Select("TASK_ID = 5")[0]["PRIORITY"]);
            W.Close(oWbs);
        }

        [Fact]
        public void RejectedPasteGivesEachSelectedRowItsOwnValueBackWhenOneShowsNotApplicable()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            DataTable oTasks = RelatedUi.Get<DataSet>(oWbs, "oDsTasks").Tables["TASKS"];
            // task 3's approval requirement shows Not Applicable, as a field of a former classification does
            oTasks.Select("TASK_ID = 3")[0]["APR_REQ_DESC"] = "Not Applicable";
            DevExpress.XtraGrid.Views.Grid.GridView oView = ListGrid(oWbs, 3, "TASK_NAME");
            // copyCell takes task 3's name from the focused TASK_NAME cell. The focus then moves
            // to APR_REQ_DESC for the paste.
            RelatedUi.Call(oWbs, "copyCell");
            // the task name is pasted into the approval requirement, which has no such entry
            oView.FocusedColumn = oView.Columns.ColumnByFieldName("APR_REQ_DESC");
            oView.ClearSelection();
            oView.SelectRow(Row(oView, 3));
            oView.SelectRow(Row(oView, 5));
            // The paste is rejected with M_2353, and each row's earlier text is checked
            // afterwards.
            string sShown = string.Join("|", RelatedUi.Answering(() => RelatedUi.Call(oWbs, "pasteCell")));

            Assert.Contains("M_2353", sShown);
            // Task 3 keeps "Not Applicable" and task 5's description comes out empty, so the
            // rejected paste leaves neither row with the other's value.
            Assert.Equal("Not Applicable|", oTasks.Select("TASK_ID = 3")[0]["APR_REQ_DESC"] + "|" + oTasks.Select("TASK_ID = 5")[0]["APR_REQ_DESC"]);
            W.Close(oWbs);
        }

        [Fact]
        public void UpdatingSelectedTasksInTheExtendedViewListsEachTaskOnce()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            // A STAGE_NAME column is appended and the grid is reloaded with DisplayWBSDetails
            // before the multiple update, so the reload runs with that column shown.
            RelatedUi.Set(oWbs, "sViewColumns", RelatedUi.Get<string>(oWbs, "sViewColumns") + ",STAGE_NAME");   // a workflow stage column is shown
            RelatedUi.Call(oWbs, "DisplayWBSDetails");
            UpdateTogether(oWbs);

            DataTable oTasks = RelatedUi.Get<DataSet>(oWbs, "oDsTasks").Tables["TASKS"];
            // Each selected task must appear exactly once in the task table after the update, so
            // each Select returns one row.
            Assert.Equal("1,1", oTasks.Select("TASK_ID = 3").Length + "," + oTasks.Select("TASK_ID = 5").Length);
            W.Close(oWbs);
        }

        [Fact]
        public void RepeatedMultipleUpdateReadsTheExtraFieldOnce()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            // Setting sFieldName makes each multiple update add CLIENT_REF to the view columns.
            // Two runs must still leave it listed only once.
            RelatedUi.Set(oWbs, "sFieldName", "CLIENT_REF");
            UpdateTogether(oWbs);
            UpdateTogether(oWbs);

            Assert.Single(RelatedUi.Get<string>(oWbs, "sViewColumns").Split(',').Where(s => s == "CLIENT_REF"));
            W.Close(oWbs);
        }

        [Fact]
        public void FailedReloadOfTheEditedTaskIsShown()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            string[] saOut = new string[1];
            string sErr = string.Empty;
            string sShown = W.Press(oWbs, "tsmTaskProperties_Click", f =>
            {
                if (!(f is frmTaskDetails)) return false;
                RelatedUi.Call(f, "SetValue", "TASK_NAME", "VALUE", "Pump sizing", string.Empty);
                RelatedUi.Call(f, "btnSave_Click", null, EventArgs.Empty);
                // the server loses a table the task list reads before the window reloads the task
                RelatedUi.oTools.ExecuteSQL(RelatedUi.oTools.Native, new[] { "ALTER TABLE ORIGIN RENAME TO ORIGIN_GONE" }, ref saOut, ref sErr);
                // The ORIGIN table is renamed after the save but before the dialog closes, so the
                // reload that follows the close hits a missing table.
                f.Close();
                return true;
            });
            // The table's name is restored after Press returns, so the database is left as it was.
            RelatedUi.oTools.ExecuteSQL(RelatedUi.oTools.Native, new[] { "ALTER TABLE ORIGIN_GONE RENAME TO ORIGIN" }, ref saOut, ref sErr);

            // The error shown must name the table. PostgreSQL reports unquoted identifiers in
            // lower case, hence "origin".
            Assert.Contains("origin", sShown);
            Assert.True(RelatedUi.Get<bool>(oWbs, "bRefresh"));
            W.Close(oWbs);
        }

        /// <summary>
        /// A new classification picked for a task with a linked document is kept and marked for saving, although its
        /// defaults are refused (M_16996).
        /// </summary>
        [Fact]
        public void ClassificationPickedForATaskWithLinkedObjectsIsMarkedUpdated()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(2);
            // AdvancedGroupView is opened first, and the task row is taken from the window's own
            // DataSet for SelectTaskGenealogy.
            RelatedUi.Answering(() => RelatedUi.Call(oWbs, "AdvancedGroupView"));   // the grid view in which a classification is picked
            DataRow oRow = RelatedUi.Get<DataSet>(oWbs, "oDsTasks").Tables["TASKS"].Select("TASK_ID = 2")[0];
            // The genealogy picker is answered by choosing the row whose GENEALOGY_STRING is
            // WBS-->ENG-->PRC.
            string sShown = string.Join("|", RelatedUi.Answering(() => RelatedUi.Call(oWbs, "SelectTaskGenealogy", oRow), RelatedUi.Pick("GENEALOGY_STRING", "WBS-->ENG-->PRC")));

            Assert.Contains("M_16996", sShown);
            // The row keeps the picked key 5 and ROW_STATUS "U", so the change is saved later even
            // though M_16996 was shown.
            Assert.Equal("5|U", oRow["GENO_KEY"] + "|" + oRow["ROW_STATUS"]);
            W.Close(oWbs);
        }

        /// <summary>
        /// Pasting tasks with their status moves the workflow users of each source run onto the run of its copy: a task
        /// whose run stands at its checklist stage is passed over, and the tasks after it are still done.
        /// </summary>
        [Fact]
        public void PastingWithStatus_ATaskAtItsChecklistStageDoesNotStopTheTasksAfterIt()
        {
            // The database and the shared tools are reset first, because this fact calls WBSTools
            // directly without opening the window.
            TestDb.Reset();
            RelatedUi.oTools = new Shared.Tools();
            // task 2's run (1) stands at its checklist stage 3; task 3's run (2) at Prepare; the copies 4 and 5 have runs 3 and 4
            RelatedUi.Query("UPDATE WF_RUN_STAGE_STATUS SET STAGE_TYPE = 1 WHERE ROUTING_ID = 3 RETURNING 1");
            RelatedUi.Query("INSERT INTO WF_RUN (RUN_ID, OBJECT_ID, OBJECT_TYPE, STATUS, WF_TEAM_ID) VALUES (2, 3, 'TSK', 0, 2), (3, 4, 'TSK', 0, 2), (4, 5, 'TSK', 0, 2) RETURNING 1");
            RelatedUi.Query("INSERT INTO WF_RUN_STAGE_STATUS (ROUTING_ID, RUN_ID, STAGE_ID, STAGE_TYPE, STATUS) VALUES (10, 2, 1, 0, 0) RETURNING 1");
            RelatedUi.Query("INSERT INTO WF_RUN_STAGE_RES_LIST (RUN_ID, STAGE_ID, LOGIN_NAME, SEQUENCE) VALUES (1, 3, 'engineer', 1), (2, 1, 'planner', 1) RETURNING 1");
            DataTable oPasted = new DataTable();
            // oPasted maps each source task to its copy: 2 to 4 and 3 to 5, both as non-summary
            // tasks.
            foreach (string s in new[] { "TASK_ID", "NEW_TASK_ID", "IS_SUMMARY" }) oPasted.Columns.Add(s, typeof(int));
            oPasted.Rows.Add(2, 4, 0);
            oPasted.Rows.Add(3, 5, 0);
            Shared.Tools oTools = RelatedUi.oTools;

            // WBSTools takes the tools by ref, so RelatedUi.oTools is passed through the local
            // variable.
            RelatedUi.Call(new WBSTools(ref oTools), "WFReassignAndBypassTask", oPasted, string.Empty);

            // Run 4 belongs to copy 5. Its routing history must show it was sent on, which proves
            // the task after task 2 was still handled.
            Assert.Equal("ADMIN", RelatedUi.Value("SELECT STRING_AGG(SENT_TO, ',') FROM WF_RUN_ROUTING_HISTORY WHERE RUN_ID = 4"));
        }

        [Fact]
        public void TaskPropertiesOfTwoSelectedTasksInTheExtendedViewListsEachOnceAndAddsTheExtraFieldOnce()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            RelatedUi.Set(oWbs, "sViewColumns", RelatedUi.Get<string>(oWbs, "sViewColumns") + ",STAGE_NAME");   // a workflow stage column is shown
            RelatedUi.Call(oWbs, "DisplayWBSDetails");
            RelatedUi.Set(oWbs, "sFieldName", "CLIENT_REF");
            // The loop variable is read by the handlers while Press runs, so on the first pass i
            // is 0 and on the second pass i is 1.
            for (int i = 0; i < 2; i++)
            {
                W.Select(oWbs, 3, 5);
                // a name typed in the multiple-update dialog and OK save both tasks (M_3673); the reload question (M_760) is answered Yes, then No
                Assert.Equal("M_3673|M_760", W.Press(oWbs, "tsmTaskProperties_Click", f =>
                {
                    if (!(f is frmTaskDetails)) return false;
                    // The name typed into txtTaskName carries the pass number, so the final names
                    // show which save was reloaded into the window.
                    RelatedUi.Get<TextBox>(f, "txtTaskName").Text = "Checked " + i;
                    // The second handler returns false on the first pass without clicking, which
                    // leaves the M_760 question to the default answer. Only on the second pass
                    // does it click No.
                    RelatedUi.Call(f, "btnOk_Click", null, EventArgs.Empty);
                    return true;
                }, f => i == 1 && RelatedUi.Click(f, "No")));
            }

            DataTable oTasks = RelatedUi.Get<DataSet>(oWbs, "oDsTasks").Tables["TASKS"];
            Assert.Equal("1,1", oTasks.Select("TASK_ID = 3").Length + "," + oTasks.Select("TASK_ID = 5").Length);
            Assert.Single(RelatedUi.Get<string>(oWbs, "sViewColumns").Split(',').Where(s => s == "CLIENT_REF"));
            // the Yes reload listed the saved names; the No answer lists the dialog's rows, read before it (no reload)
            Assert.Equal("Checked 0,Checked 0", oTasks.Select("TASK_ID = 3")[0]["TASK_NAME"] + "," + oTasks.Select("TASK_ID = 5")[0]["TASK_NAME"]);
            // Only the first pass reloaded, so both rows still show "Checked 0" even though the
            // second save stored "Checked 1".
            W.Close(oWbs);
        }
    }
}
