/*
 * Drives the WBS window of a seeded project through its ribbon, menu and task-window handlers,
 * then checks the database rows those jobs leave. JobDialogs polls the open forms from a UI timer,
 * records each new modal dialog with its grid rows, and answers it from a queue of answer
 * functions. WbsWindow opens the main window and its WBS child and invokes their private handlers
 * by reflection. JobData reloads the seed, rebuilds the shared Tools and queries through it. Most
 * tests reset the data, create JobDialogs before the window so its timer is already running when a
 * handler blocks in a dialog, and assert after both are disposed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Shared;
using Xunit;

namespace WorkBreakdown.Tests
{
    /// <summary>
    /// Answers the modal dialogs a job opens (message boxes, pick lists, the module windows) from a timer, so a test never
    /// hangs, and keeps what each one showed: its kind and text (the message of a message box) and the rows of its list.
    /// An answer returns the dialog's result, or None when it closes the dialog itself (see <see cref="Press"/>); a dialog
    /// still open 5 s after its answer is closed.
    /// </summary>
    internal sealed class JobDialogs : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks from the thread's message loop, including the nested loop of
        /// a modal dialog, so it keeps firing while a handler is blocked inside ShowDialog; 100 ms
        /// is the polling period.
        /// </summary>
        private readonly Timer oTimer = new Timer { Interval = 100 };
        /// <summary>
        /// One answer is taken per newly seen dialog, in arrival order; once the queue is empty,
        /// later dialogs get OK.
        /// </summary>
        private readonly Queue<Func<Form, DialogResult>> qAnswers = new Queue<Func<Form, DialogResult>>();
        /// <summary>
        /// Forms already handled, with the time each was first seen; this keeps a dialog from being
        /// answered again on later ticks and drives the 5 s close.
        /// </summary>
        private readonly Dictionary<Form, DateTime> oSeen = new Dictionary<Form, DateTime>();

        /// <summary>"Kind: text" of each dialog in the order they came.</summary>
        public readonly List<string> Shown = new List<string>();

        /// <summary>The rows the list dialogs showed, in the order they came.</summary>
        public readonly List<DataTable> Lists = new List<DataTable>();

        /// <summary>Starts answering; each answer (then OK) serves the next dialog.</summary>
        public JobDialogs(params Func<Form, DialogResult>[] aAnswers)
        {
            // The first answer given serves the first dialog, the second the next, and so on.
            foreach (var f in aAnswers) qAnswers.Enqueue(f);
            oTimer.Tick += (s, e) =>
            {
                // Only modal, visible forms count, so the main window and its MDI children are
                // skipped; the snapshot is taken with ToList because closing a form inside the
                // loop changes Application.OpenForms.
                foreach (Form oForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    // A dialog that is still open is left alone until more than 5 s have passed
                    // since it was first seen, then closed. For example, a form first seen at t=0
                    // is closed on the first tick after t=5 s, which covers a Press whose click
                    // did not end the dialog.
                    if (oSeen.ContainsKey(oForm)) { if ((DateTime.Now - oSeen[oForm]).TotalSeconds > 5) oForm.Close(); continue; }
                    oSeen[oForm] = DateTime.Now;
                    // The text is looked up in a private instance field named msgbox_text; a form
                    // without that field is recorded by its caption instead.
                    FieldInfo oText = oForm.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    // This produces entries such as "MessageBoxForm: M_3730", which the tests
                    // compare exactly, so the entry format must stay as it is.
                    Shown.Add(oForm.GetType().Name + ": " + (oText != null ? oText.GetValue(oForm) : oForm.Text));
                    // All nested controls are searched, and any DataGridView source is preferred
                    // over a DevExpress GridControl source; the first non-null source wins.
                    object oSource = All(oForm).OfType<DataGridView>().Select(g => g.DataSource)
                        .Concat(All(oForm).OfType<DevExpress.XtraGrid.GridControl>().Select(g => g.DataSource)).FirstOrDefault(d => d != null);
                    // The rows are copied so they outlive the dialog. ToTable keeps only the rows
                    // in the view, in view order. Sources of other types are not recorded.
                    if (oSource is DataView || oSource is DataTable) Lists.Add(oSource is DataView ? ((DataView)oSource).ToTable() : ((DataTable)oSource).Copy());
                    // Cancel is the result when the answer throws; the exception message is added
                    // to Shown, so a test comparing Shown sees the failure.
                    DialogResult eResult = DialogResult.Cancel;
                    try { eResult = qAnswers.Count > 0 ? qAnswers.Dequeue()(oForm) : DialogResult.OK; }
                    catch (Exception ex) { Shown.Add("answer failed: " + ex.Message); }
                    // None means the answer ends the dialog itself later (Press, Within). Setting
                    // DialogResult on a modal form ends its ShowDialog; this is skipped for a form
                    // that the answer already hid or closed.
                    if (eResult != DialogResult.None && oForm.Visible) oForm.DialogResult = eResult;
                }
            };
            // The timer starts here, so the object must exist before the handler that opens the
            // first dialog runs.
            oTimer.Start();
        }

        /// <summary>An answer that picks the list row whose first cell is <paramref name="sValue"/>, then OK.</summary>
        public static Func<Form, DialogResult> Pick(string sValue)
        {
            // Cells are compared as strings, so a numeric 1 in the first column matches "1". If
            // several rows match, the last one becomes current; if none match, nothing is selected
            // and OK is still returned.
            return f =>
            {
                // Only the first DataGridView found depth-first is searched; a dialog without one
                // is simply confirmed with OK.
                DataGridView oGrid = All(f).OfType<DataGridView>().FirstOrDefault();
                if (oGrid == null) return DialogResult.OK;
                foreach (DataGridViewRow oRow in oGrid.Rows)
                    if (Convert.ToString(oRow.Cells[0].Value) == sValue) { oGrid.CurrentCell = oRow.Cells[0]; oRow.Selected = true; }
                return DialogResult.OK;
            };
        }

        /// <summary>An answer with a fixed result.</summary>
        public static Func<Form, DialogResult> Answer(DialogResult eResult) { return f => eResult; }

        /// <summary>
        /// An answer that sets the dialog's fields (<paramref name="oSet"/>, on its private fields by name) and then, from
        /// the message loop, presses its button <paramref name="sButton"/> (a field name, or the button's text).
        /// </summary>
        public static Func<Form, DialogResult> Press(string sButton, Action<Func<string, object>> oSet = null)
        {
            return f =>
            {
                // The setter receives a lookup by field name that walks the base types (see
                // Field), so a test can cast and set controls such as checkboxes before the click.
                oSet?.Invoke(n => Field<object>(f, n));
                // The button is matched by Name or by Text, so both "btnOk" and "Yes" work.
                Button oButton = All(f).OfType<Button>().FirstOrDefault(b => b.Name == sButton || b.Text == sButton);
                // The click is deferred so that this answer returns and the tick handler finishes
                // first; the click then runs from the message loop while the dialog is still
                // shown.
                Later(() => oButton.PerformClick());
                // Returning None leaves the ending of the dialog to the button's own handler; the
                // 5 s close covers a dialog the click leaves open.
                return DialogResult.None;
            };
        }

        /// <summary>An answer that works in the dialog (<paramref name="oWork"/>, from the message loop) and then closes it.</summary>
        public static Func<Form, DialogResult> Within(Action<Form> oWork)
        {
            // The work runs deferred, so the dialog is fully shown by then. Dialogs the work opens
            // are answered from the same queue, as with the Pick that follows ClickLink in
            // StartWorkflowFromTheTaskWindow. The finally block closes the dialog even if the work
            // throws.
            return f => { Later(() => { try { oWork(f); } finally { f.Close(); } }); return DialogResult.None; };
        }

        /// <summary>Runs an action from the message loop (a one-shot timer: it also fires inside the dialogs the action opens).</summary>
        private static void Later(Action oAction)
        {
            // 50 ms is shorter than the 100 ms polling tick, so the deferred action normally runs
            // before the next poll.
            Timer oOnce = new Timer { Interval = 50 };
            // The timer is disposed before the action runs. The action may block in a nested modal
            // loop, where this timer would otherwise tick again and run the action a second time.
            oOnce.Tick += (s, e) => { oOnce.Dispose(); oAction(); };
            oOnce.Start();
        }

        /// <summary>A private field of a window.</summary>
        public static T Field<T>(object oForm, string sName)
        {
            // The walk goes up from the runtime type with DeclaredOnly, because GetField on a
            // derived type does not return private fields declared on its base classes.
            for (Type t = oForm.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo oField = t.GetField(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                // The first declaring type found wins; the cast throws if the field's value is not
                // a T, while T = object accepts anything.
                if (oField != null) return (T)oField.GetValue(oForm);
            }
            // Reached only when no type in the chain declares the name.
            throw new MissingFieldException(oForm.GetType().Name, sName);
        }

        /// <summary>Runs a private handler of a window.</summary>
        public static void Run(object oForm, string sHandler, params object[] aArgs)
        {
            // This takes the first non-public instance method with that name on the window's type;
            // overloads are not told apart.
            MethodInfo oMethod = oForm.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance).First(m => m.Name == sHandler);
            // With no arguments, an array of nulls sized to the parameter count is passed, so a
            // (sender, e) handler is called as (null, null).
            oMethod.Invoke(oForm, aArgs.Length > 0 ? aArgs : new object[oMethod.GetParameters().Length]);
        }

        /// <summary>Clicks the middle of a nav-bar link's caption (mouse down and up where its text is drawn).</summary>
        public static void ClickLink(Form oForm, string sCaption)
        {
            // Single throws unless exactly one LinkLabel in the form has that caption.
            LinkLabel oLink = All(oForm).OfType<LinkLabel>().Single(l => l.Text == sCaption);
            // The point is placed over the drawn text: x is the left padding plus half the
            // measured text width, and y is half the height. For example, a padding of 3 and a 40
            // px wide text give x = 23.
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, oLink.Padding.Left + TextRenderer.MeasureText(sCaption, oLink.Font).Width / 2, oLink.Height / 2, 0);
            // The protected OnMouseDown and OnMouseUp are fetched from Control and invoked on the
            // link; invoking a virtual method dispatches to the LinkLabel override, which
            // activates the link under the point.
            foreach (string s in new[] { "OnMouseDown", "OnMouseUp" }) typeof(Control).GetMethod(s, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oLink, new object[] { e });
        }

        private static IEnumerable<Control> All(Control oParent)
        {
            // The recursion is depth-first with a parent before its children, so controls inside
            // panels and tab pages are found as well.
            foreach (Control c in oParent.Controls) { yield return c; foreach (Control d in All(c)) yield return d; }
        }

        /// <summary>
        /// After disposal, any dialog still to come is no longer answered.
        /// </summary>
        public void Dispose() { oTimer.Dispose(); }
    }

    /// <summary>
    /// The WBS window of project P-1001 opened as the start opens it (frmMain.OpenWBS), with its tasks selected and its
    /// handlers run as the ribbon and menus run them; closing it closes the main window.
    /// </summary>
    internal sealed class WbsWindow : IDisposable
    {
        private readonly frmMain oMain;
        public readonly frmWBSMain oWbs;

        public WbsWindow()
        {
            // The main window takes JobData.oTools by reference, and JobData.Reset replaces that
            // object, so the window must be built after Reset.
            oMain = new frmMain(ref JobData.oTools);
            oMain.Show();
            // OpenWBS is expected to return 1 for the seeded project.
            Assert.Equal(1, oMain.OpenWBS("P-1001"));
            TestDb.Pump();
            // Exactly one frmWBSMain must be open as an MDI child at this point.
            oWbs = oMain.MdiChildren.OfType<frmWBSMain>().Single();
        }

        /// <summary>A private field of the window.</summary>
        public T Field<T>(string sName) { return JobDialogs.Field<T>(oWbs, sName); }

        /// <summary>Selects the tasks in the tree.</summary>
        public WbsWindow Select(params int[] aTaskIds)
        {
            // The tree is found through its private field, then every node is expanded before the
            // selection is set from the TASK_ID values.
            DevExpress.XtraTreeList.TreeList oTree = Field<DevExpress.XtraTreeList.TreeList>("xtlTasks");
            oTree.ExpandAll();
            oTree.Selection.Set(aTaskIds.Select(i => oTree.FindNodeByFieldValue("TASK_ID", i)));
            // Returning the wrapper lets a test chain Select(...).Run(...).
            return this;
        }

        /// <summary>Opens the task window of a task from the tree's context menu (Properties).</summary>
        public void OpenTask(int iTaskId)
        {
            Select(iTaskId);
            DevExpress.XtraTreeList.TreeList oTree = Field<DevExpress.XtraTreeList.TreeList>("xtlTasks");
            // Focusing the node as well as selecting it matches how the context menu is used
            // before Properties is chosen.
            oTree.FocusedNode = oTree.FindNodeByFieldValue("TASK_ID", iTaskId);
            // The task window opens modally, so this call returns only after JobDialogs has
            // answered or closed it.
            Run("tsmTaskProperties_Click");
        }

        /// <summary>Runs a handler of the window (a ribbon item, a menu item) with the given arguments.</summary>
        public void Run(string sHandler, params object[] aArgs)
        {
            // TestDb.Pump runs after every handler, before the test looks at dialogs or data.
            JobDialogs.Run(oWbs, sHandler, aArgs);
            TestDb.Pump();
        }

        /// <summary>
        /// Closing the main window also closes its WBS MDI child.
        /// </summary>
        public void Dispose() { oMain.Close(); oMain.Dispose(); }
    }

    /// <summary>What the job tests share: the seeded database and the tasks of WBS 1 as the window hands them on.</summary>
    internal static class JobData
    {
        /// <summary>
        /// A single shared Tools, passed by reference into the windows, WBSTools and
        /// cWorkBreakdownStructure; Reset replaces it.
        /// </summary>
        public static Tools oTools = new Tools();

        /// <summary>
        /// Reloads the seed (TestDb.Reset) and starts a new Tools: the old connection ended with the database, and the
        /// driver learns the type ids of the new one.
        /// </summary>
        public static void Reset()
        {
            TestDb.Reset();
            // The connection string is read by reflection from the private field of the current
            // Tools, before that Tools is replaced.
            using (var oConn = new Npgsql.NpgsqlConnection((string)typeof(Tools).GetField("sConnectionString", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oTools)))
            {
                oConn.Open();
                // ReloadTypes makes Npgsql refresh its cached type information for the database
                // recreated by TestDb.Reset; it must run before the new Tools connects.
                oConn.ReloadTypes();
            }
            oTools = new Tools();
        }

        /// <summary>The rows of a query.</summary>
        public static DataTable Query(string sSql)
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            // GetData returns 1 on success; on any other value the assertion fails with sErr as
            // its message.
            Assert.True(oTools.GetData(oTools.Native, new[] { "*," + sSql }, ref oDs, ref sErr) == 1, sErr);
            return oDs.Tables[0];
        }

        /// <summary>The value of a query's first cell.</summary>
        public static string Value(string sSql) { return Convert.ToString(Query(sSql).Rows[0][0]); }

        /// <summary>Runs statements against the seeded database.</summary>
        public static void Exec(string sSql)
        {
            // One output slot is provided, and several statements separated by semicolons go in as
            // one string, as the tests use it.
            string[] saOut = new string[1];
            string sErr = string.Empty;
            Assert.True(oTools.ExecuteSQL(oTools.Native, new[] { sSql }, ref saOut, ref sErr) == 1, sErr);
        }

        /// <summary>The WBS_DETAILS rows of the tasks, as the selected rows the window hands on.</summary>
        public static DataSet Tasks(params int[] aIds)
        {
            DataSet oDs = new DataSet();
            // The ids are joined into the IN list, so (3, 5) becomes "IN (3,5)". The table is
            // copied because it already belongs to the DataSet built by Query, and a DataTable
            // cannot be added to a second DataSet.
            oDs.Tables.Add(Query("SELECT * FROM WBS_DETAILS WHERE TASK_ID IN (" + string.Join(",", aIds) + ") ORDER BY TASK_ID").Copy());
            return oDs;
        }
    }

    /// <summary>
    /// Scheduling and workflow on the seeded project P-1001 (WBS 1, tasks 1..5; task 2 waits on admin at the
    /// last stage "Approve" of workflow team 2).
    /// </summary>
    public class SchedulingWorkflowTests
    {
        #region Jobs

        [Fact]
        public void ScheduleFromTheRibbon_SetsTheTasksScheduled()
        {
            JobData.Reset();
            // Both tasks are set back to status 0 and plan status 0, so scheduling has work to do
            // and sets both to 1.
            JobData.Exec("UPDATE WBS_DETAILS SET STATUS = 0, PLAN_STATUS = 0 WHERE TASK_ID IN (3, 5)");
            using (JobDialogs oDialogs = new JobDialogs())
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Select(3, 5).Run("bbiSchedule_ItemClick");
                Assert.Equal(new[] { "MessageBoxForm: M_3730" }, oDialogs.Shown);
            }
            // Each row is formatted as "STATUS PLAN_STATUS date", and the rows are joined in task
            // order with "|".
            Assert.Equal("1 1 2025-03-03|1 1 2025-05-05", string.Join("|", JobData.Query("SELECT STATUS, PLAN_STATUS, BASELINE_START_DATE FROM WBS_DETAILS WHERE TASK_ID IN (3, 5) ORDER BY TASK_ID")
                .Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + ((DateTime)r[2]).ToString("yyyy-MM-dd"))));
        }

        [Fact]
        public void StartWorkflowFromTheRibbon_GivesTheTaskThePickedTeamAndRoutesItToItsResource()
        {
            JobData.Reset();
            // The Pick answers the Assign workflow dialog; the M_3731 message that follows gets
            // the default OK.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Pick("1")))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Select(3).Run("bbiStartWrkFlw_ItemClick");
                Assert.Equal(new[] { "frmAssignWF: Assign workflow", "MessageBoxForm: M_3731" }, oDialogs.Shown);
            }
            Assert.Equal("2 2", JobData.Value("SELECT STATUS || ' ' || WF_TEAM_ID FROM WBS_DETAILS WHERE TASK_ID = 3"));
            // This reads the open routing (RH.STATUS = 0) of the open run (WR.STATUS = 0),
            // formatted as recipient, stage and sub-type.
            Assert.Equal("engineer 1 2", JobData.Value("SELECT RH.SENT_TO || ' ' || RH.SENT_TO_STAGE_ID || ' ' || RH.ROUTE_SUB_TYPE FROM WF_RUN WR "
                + "JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID WHERE WR.OBJECT_ID = 3 AND WR.STATUS = 0 AND RH.STATUS = 0"));
            // No to M_16753 starts the tasks' own team on each and ends as the picked team does
            JobData.Reset();
            // Both tasks get team 2 of their own, so answering No makes each start that team
            // instead of a picked one.
            JobData.Exec("UPDATE WBS_DETAILS SET WF_TEAM_ID = 2 WHERE TASK_ID IN (3, 5)");
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Answer(DialogResult.No)))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Select(3, 5).Run("bbiStartWrkFlw_ItemClick");
                Assert.Equal(new[] { "MessageBoxForm: M_16753", "MessageBoxForm: M_3731" }, oDialogs.Shown);
            }
            Assert.Equal("3 2 engineer|5 2 planner", string.Join("|", JobData.Query("SELECT WD.TASK_ID, WD.STATUS, RH.SENT_TO FROM WBS_DETAILS WD JOIN WF_RUN WR ON WR.OBJECT_ID = WD.TASK_ID "
                + "JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID WHERE WD.TASK_ID IN (3, 5) AND WR.WF_TEAM_ID = 2 AND RH.STATUS = 0 ORDER BY 1").Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2])));
        }

        [Fact]
        public void StartWorkflowFromTheTaskWindow_StartsThePickedTeamsWorkflowOnTheTask()
        {
            JobData.Reset();
            // The first answer clicks the WF link inside the task window; the assign dialog this
            // opens is answered by the Pick, and the task window is closed afterwards.
            using (new JobDialogs(JobDialogs.Within(f => JobDialogs.ClickLink(f, "WF")), JobDialogs.Pick("1")))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.OpenTask(3);
            Assert.Equal("2 2 engineer", JobData.Value("SELECT WD.STATUS || ' ' || WD.WF_TEAM_ID || ' ' || RH.SENT_TO FROM WBS_DETAILS WD JOIN WF_RUN WR ON WR.OBJECT_ID = WD.TASK_ID "
                + "JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID WHERE WD.TASK_ID = 3 AND RH.STATUS = 0"));
        }

        [Fact]
        public void ScheduleAndStartFromTheRibbon_SchedulesAndStartsTheTeamsWorkflow()
        {
            JobData.Reset();
            JobData.Exec("UPDATE WBS_DETAILS SET STATUS = 0, PLAN_STATUS = 0, WF_TEAM_ID = 2 WHERE TASK_ID = 5");
            // With no answers queued, the M_3728 message is confirmed with OK.
            using (JobDialogs oDialogs = new JobDialogs())
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Select(5).Run("bbiSchStrtWrkFlw_ItemClick");
                Assert.Equal(new[] { "MessageBoxForm: M_3728" }, oDialogs.Shown);
            }
            Assert.Equal("2 1", JobData.Value("SELECT STATUS || ' ' || PLAN_STATUS FROM WBS_DETAILS WHERE TASK_ID = 5"));
            Assert.Equal("planner", JobData.Value("SELECT RH.SENT_TO FROM WF_RUN WR JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID WHERE WR.OBJECT_ID = 5 AND RH.STATUS = 0"));
        }

        [Fact]
        public void SendFromTheRibbon_RoutesTheLastStageAndCompletesTheTask()
        {
            JobData.Reset();
            using (JobDialogs oDialogs = new JobDialogs())
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Select(2).Run("bbiSend_ItemClick");
                // The route dialog is the only dialog shown; its grid rows are kept, and the first
                // row must name the stage Approve.
                Assert.Equal("frmRoute: Route", oDialogs.Shown.Single());
                Assert.Equal("Approve", oDialogs.Lists[0].Rows[0]["STAGE_NAME"]);
            }
            Assert.Equal("4 100.00", JobData.Value("SELECT STATUS || ' ' || PERCENT_COMPLETED FROM WBS_DETAILS WHERE TASK_ID = 2"));
            // The LEFT JOIN keeps the run when no routing is open, so "1 0" means a run status of
            // 1 and no open routing row.
            Assert.Equal("1 0", JobData.Value("SELECT MIN(WR.STATUS) || ' ' || COUNT(RH.ROUTING_ID) FROM WF_RUN WR LEFT JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID AND RH.STATUS = 0 WHERE WR.OBJECT_ID = 2"));
            // a run the program starts is routed on from the task window too: its route window sends it to the next stage
            JobData.Exec("UPDATE WBS_TASK_RESOURCE_DUR SET LOGIN_NAME = 'admin' WHERE TASK_ID = 3");
            using (new JobDialogs(JobDialogs.Pick("1")))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Select(3).Run("bbiStartWrkFlw_ItemClick");
            string sLog;
            // TaskWindow drops the task window's own entry, so only the route dialog opened by the
            // route link remains.
            Assert.Equal("frmRoute: Route", TaskWindow(3, "nbiRoute_LinkClicked", out sLog).Single());
            Assert.Equal("planner 2", JobData.Value("SELECT RH.SENT_TO || ' ' || RH.SENT_TO_STAGE_ID FROM WF_RUN WR JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID WHERE WR.OBJECT_ID = 3 AND RH.STATUS = 0"));
        }

        [Fact]
        public void ShowWorkflowFromTheRibbon_ListsTheStagesWithTheCurrentOne()
        {
            JobData.Reset();
            using (JobDialogs oDialogs = new JobDialogs())
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Select(2).Run("bbiShowWrkFlw_ItemClick");
                // The stage list comes from the only dialog with a grid; the third stage is the
                // current one.
                Assert.Equal("Prepare Done|Check Done|Approve Current", string.Join("|", oDialogs.Lists.Single().Rows.Cast<DataRow>().Select(r => r["STAGE_NAME"] + " " + r["STAGE_STATUS"])));
            }
            // the workflow tab of the task window previews the stages of a guided run (as the program starts them)
            JobData.Exec("UPDATE WF_RUN SET GUIDED_UNGUIDED = 1 WHERE RUN_ID = 1");
            DataTable oStages = null;
            // Inside the task window, the workflow tab is selected and the preview's stage grid is
            // read through two private-field lookups; the table is kept by the closure and checked
            // after the dialogs are gone.
            using (new JobDialogs(JobDialogs.Within(f => { JobDialogs.Field<DevExpress.XtraTab.XtraTabControl>(f, "xtcTaskProperties").SelectedTabPage = JobDialogs.Field<DevExpress.XtraTab.XtraTabPage>(f, "xtpWorkflow");
                oStages = (DataTable)JobDialogs.Field<DataGridView>(JobDialogs.Field<object>(f, "ofPreview"), "dgvStages").DataSource; })))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.OpenTask(2);
            // Row 2 is the third stage, matching the current stage that the ribbon listing shows.
            Assert.Equal("Current", oStages.Rows[2]["STAGE_STATUS"]);
        }

        [Fact]
        public void FlushFromTheRibbon_RemovesTheRunAndSetsTheTaskBackToScheduled()
        {
            JobData.Reset();
            // Yes answers the M_16973 confirmation.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Answer(DialogResult.Yes)))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Select(2).Run("bbiFlushWrkFlw_ItemClick");
                Assert.Equal("MessageBoxForm: M_16973", oDialogs.Shown.Single());
            }
            // The correlated count checks both results in one value: status 1 and no run left for
            // task 2.
            Assert.Equal("1 0", JobData.Value("SELECT STATUS || ' ' || (SELECT COUNT(*) FROM WF_RUN WHERE OBJECT_ID = 2) FROM WBS_DETAILS WHERE TASK_ID = 2"));
        }

        [Fact]
        public void FlushInTheTaskWindow_RemovesTheRunningWorkflow()
        {
            JobData.Reset();
            // The first answer runs the flush handler inside the task window with (null, null);
            // the confirmation it opens is answered Yes.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Within(f => JobDialogs.Run(f, "nbiFlushWF_LinkClicked", null, null)), JobDialogs.Answer(DialogResult.Yes)))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.OpenTask(2);
                // the window shows the flushed task's status once the dialog is closed
                Assert.Equal(1, Convert.ToInt32(oWindow.Field<DevExpress.XtraTreeList.TreeList>("xtlTasks").FindNodeByFieldValue("TASK_ID", 2).GetValue("STATUS")));
            }
            Assert.Equal("1 0", JobData.Value("SELECT STATUS || ' ' || (SELECT COUNT(*) FROM WF_RUN WHERE OBJECT_ID = 2) FROM WBS_DETAILS WHERE TASK_ID = 2"));
        }

        [Fact]
        public void ScheduleAndStartOfABypassingTeam_BypassesTheFirstStage()
        {
            JobData.Reset();
            // The bypass flag is set on every team row, task 5 is made new with team 2, and its
            // resource becomes admin.
            JobData.Exec("UPDATE WF_TEAM_MST SET BYPASS_FIRST_STAGE_ON_START = 1; UPDATE WBS_DETAILS SET STATUS = 0, WF_TEAM_ID = 2 WHERE TASK_ID = 5; "
                + "UPDATE WBS_TASK_RESOURCE_DUR SET LOGIN_NAME = 'admin' WHERE TASK_ID = 5");
            // OK serves M_3728 and Press("Yes") clicks the button named or labelled Yes on
            // frmMessageBox; the route dialog that follows gets the default OK.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Answer(DialogResult.OK), JobDialogs.Press("Yes")))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Select(5).Run("bbiSchStrtWrkFlw_ItemClick");
                Assert.Equal(new[] { "MessageBoxForm: M_3728", "frmMessageBox: WorkBreakdown", "frmRoute: Route" }, oDialogs.Shown);
            }
            // The open routing's stage id is joined back to its stage row to read the stage name
            // together with the recipient.
            Assert.Equal("Check planner", JobData.Value("SELECT SD.STAGE_NAME || ' ' || RH.SENT_TO FROM WF_RUN WR JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID "
                + "JOIN WF_TEAM_STAGE_DET SD ON SD.WF_TEAM_ID = WR.WF_TEAM_ID AND SD.STAGE_ID = RH.SENT_TO_STAGE_ID WHERE WR.OBJECT_ID = 5 AND RH.STATUS = 0"));
        }

        [Fact]
        public void ReassignFromTheMenu_HandsTheUsersRoutingToThePickedUser()
        {
            JobData.Reset();
            // The Pick chooses planner in the reassign dialog.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Pick("planner")))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Select(2).Run("tsmReAssign_Click");
            Assert.Equal("planner admin", JobData.Value("SELECT SENT_TO || ' ' || SENT_BY FROM WF_RUN_ROUTING_HISTORY WHERE RUN_ID = 1 AND STATUS = 0"));
        }

        [Fact]
        public void CompleteFromTheMenu_CompletesTheTask()
        {
            JobData.Reset();
            using (JobDialogs oDialogs = new JobDialogs())
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Select(3).Run("tsmiComplete_Click");
                // This job opens no dialog at all.
                Assert.Empty(oDialogs.Shown);
            }
            // The boolean cast to int gives 1 when an actual finish date has been set.
            Assert.Equal("4 100.00 1", JobData.Value("SELECT STATUS || ' ' || PERCENT_COMPLETED || ' ' || (ACT_FINISH_DATE IS NOT NULL)::int FROM WBS_DETAILS WHERE TASK_ID = 3"));
        }

        [Fact]
        public void ConstraintsFromTheRibbon_AreCreatedRemovedAndResolved()
        {
            JobData.Reset();
            // Task 3 is completed here, so the constraint run leaves it without a start (see the
            // expected value below).
            JobData.Exec("UPDATE WBS_DETAILS SET STATUS = 4 WHERE TASK_ID = 3");
            // The first answer sets start-only constraints in the constraints dialog and applies
            // them; the two Yes answers serve M_272 and M_299 in turn.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Press("btnApply", F => { ((CheckBox)F("cbScheduledStart")).Checked = true; ((CheckBox)F("cbScheduledFinish")).Checked = false; }),
                JobDialogs.Answer(DialogResult.Yes), JobDialogs.Answer(DialogResult.Yes)))
            using (WbsWindow oWindow = new WbsWindow())
            {
                // No tasks are selected first, and every task of the WBS is covered by the result
                // below.
                oWindow.Run("bbiCreateConstr_ItemClick");
                // the open tasks take their forecast start, the completed one (3) none (the finish was not asked for)
                Assert.Equal("1:2025-01-06 2:2025-01-06 3: 4:2025-05-05 5:2025-05-05", Constraints());
                oWindow.Select(4).Run("bbiTaskRemConst_ItemClick");
                // Task 5's forecast start is moved away from its constraint start, so resolving
                // the constraints has something to correct.
                JobData.Exec("UPDATE WBS_DETAILS SET FORECAST_START_DATE = '2025-06-02' WHERE TASK_ID = 5");
                oWindow.Run("bbiResConstr_ItemClick");
                Assert.Equal(new[] { "frmConstraints: Constraints", "MessageBoxForm: M_272", "MessageBoxForm: M_299" }, oDialogs.Shown);
            }
            Assert.Equal("1:2025-01-06 2:2025-01-06 3: 4: 5:2025-05-05", Constraints());
            // Resolving restores task 5's forecast start to its constraint start.
            Assert.Equal("2025-05-05", JobData.Value("SELECT TO_CHAR(FORECAST_START_DATE, 'YYYY-MM-DD') FROM WBS_DETAILS WHERE TASK_ID = 5"));
        }

        private static string Constraints()
        {
            // Each task is written as "id:start", followed by what TO_CHAR gives when a finish
            // constraint exists; a task with neither shows as "3:". Entries are joined with spaces
            // in task order.
            return JobData.Value("SELECT STRING_AGG(TASK_ID || ':' || COALESCE(TO_CHAR(CONSTRAINT_START, 'YYYY-MM-DD'), '') || COALESCE(TO_CHAR(CONSTRAINT_FINISH, 'x'), ''), ' ' ORDER BY TASK_ID) "
                + "FROM WBS_DETAILS");
        }

        [Fact]
        public void AutoInitiationOptionsFromTheRibbon_AreKeptOnTheWbs()
        {
            JobData.Reset();
            JobData.Exec("UPDATE WBS_DETAILS SET STATUS = 0 WHERE TASK_ID = 3");   // only a new task takes options of its own
            // The three answers serve, in order, the WBS options dialog (prior to schedule date, 4
            // days), task 3's options dialog, and the task window, where Apply is run and then the
            // window is closed.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Press("btnOk", F => { ((RadioButton)F("rdPriorToScheduleDate")).Checked = true; ((NumericUpDown)F("nDdNoOfDays")).Value = 4; }),
                JobDialogs.Press("btnOk", F => ((RadioButton)F("rdSchedlStartDate")).Checked = true), JobDialogs.Within(f => JobDialogs.Run(f, "btnApply_Click", null, EventArgs.Empty))))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Run("bbiAutoInitOpts_ItemClick");
                // task 3 gets an option of its own, which an Apply in its task window keeps
                oWindow.Select(3).Run("bbiAutoInitOptions_ItemClick");
                oWindow.OpenTask(3);
                // Only the type part of each entry is compared, because the dialog captions are
                // not checked.
                Assert.Equal(new[] { "frmAutoScheduleOptions", "frmAutoScheduleOptions", "frmTaskDetails" }, oDialogs.Shown.Select(s => s.Split(':')[0]));
            }
            Assert.Equal("2 4", JobData.Value("SELECT AUTO_SCH_OPTION || ' ' || NO_OF_DAYS FROM WBS_HEADER WHERE WBS_ID = 1"));
            Assert.Equal("1", JobData.Value("SELECT AUTO_SCH_OPTION FROM WBS_DETAILS WHERE TASK_ID = 3"));
        }

        [Fact]
        public void ClickOnTheViolationColumn_ListsTheBrokenScheduleRules()
        {
            JobData.Reset();
            // the sub-task finishes after its summary task
            JobData.Exec("UPDATE WBS_DETAILS SET PLAN_FINISH_DATE = '2025-05-31' WHERE TASK_ID = 3");
            using (JobDialogs oDialogs = new JobDialogs())
            using (WbsWindow oWindow = new WbsWindow())
            {
                DevExpress.XtraGrid.Views.Grid.GridView oView = oWindow.Field<DevExpress.XtraGrid.Views.Grid.GridView>("gvTasks");
                // The grid row index of task 3 is found by its TASK_ID value; Single fails if the
                // task is missing or appears twice.
                int iRow = Enumerable.Range(0, oView.RowCount).Single(i => oView.GetDataRow(i)["TASK_ID"].ToString() == "3");
                Assert.Equal("1", oView.GetDataRow(iRow)["SCHEDULE_VIOLATED"].ToString());
                oView.ClearSelection();
                oView.SelectRow(iRow);
                // The cell-click handler is invoked directly with event arguments built for the
                // violation column of that row.
                oWindow.Run("gvTasks_RowCellClick", oView, new DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0), iRow,
                    oWindow.Field<DevExpress.XtraGrid.Columns.GridColumn>("gcScheduleViolates")));
                Assert.Equal("frmSchedulingError", oDialogs.Shown.Single().Split(':')[0]);
                // The error dialog must show at least one broken rule.
                Assert.NotEmpty(oDialogs.Lists.Single().Rows);
            }
        }

        [Fact]
        public void ValidateRulesFromTheRibbon_ListsTheTasksWhoseRulesAreOutOfOrderAndShowsTheirDetails()
        {
            JobData.Reset();
            // Rule 1 loses its completion percentage, so validation reports that task.
            JobData.Exec("UPDATE WBS_TASK_RULES SET COMPLETION_PERCENTAGE = 0 WHERE RULE_ID = 1");
            // The answer opens the details of the results window; the frmTaskDetails dialog this
            // opens is confirmed with OK by default.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Within(f => JobDialogs.Run(f, "tsbShowDetails_Click", null, EventArgs.Empty))))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Run("bbiValidateRules_ItemClick");
                Assert.Equal(new[] { "frmValidateRules: Validation Rule Results", "frmTaskDetails: Task Details" }, oDialogs.Shown);
                // The first list is the results grid, which must hold exactly one row.
                DataRow oRow = oDialogs.Lists[0].Rows.Cast<DataRow>().Single();
                Assert.Equal("2 WIP Planned Percentage missing for some rules", oRow["TASK_ID"] + " " + oRow["TASK_STATUS_S"] + " " + oRow["COMMENT"]);
            }
        }

        [Fact]
        public void BetaDistributionFromTheRibbon_SpreadsTheTaskOverItsPeriods()
        {
            JobData.Reset();
            // The distribution dialog is given new values alpha 2 and beta 3; the message that
            // follows gets the default OK.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Press("btnOK", F => { ((RadioButton)F("optNewValues")).Checked = true; ((NumericUpDown)F("nmuAlpha")).Value = 2; ((NumericUpDown)F("nmuBeta")).Value = 3; })))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Select(3).Run("bbiBetaDistribution_ItemClick");
                Assert.Equal(new[] { "frmBetaDistribution", "MessageBoxForm" }, oDialogs.Shown.Select(s => s.Split(':')[0]));
            }
            Assert.Equal("2.0000 3.0000", JobData.Value("SELECT ALPHA_VALUE || ' ' || BETA_VALUE FROM WBS_DETAILS WHERE TASK_ID = 3"));
            // The largest cumulative percentage of the spread must reach 100.
            Assert.Equal("100.0000", JobData.Value("SELECT MAX(CUMULATIVE_PERCENTAGE) FROM WBS_TASK_DISTRIBUTION WHERE TASK_ID = 3"));
        }

        [Fact]
        public void BetaDistributionFromTheTaskDetails_KeepsTheRulesTheScheduleReads()
        {
            // This test does not reload the seed and uses RelatedUi helpers instead of JobDialogs.
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            List<string> lstShown = null;
            RelatedUi.TaskDetails(oWbs, 3, f =>
            {
                RelatedUi.Answering(() => RelatedUi.Call(f, "nbiBetaDistribution_LinkClicked", null, null));
                // Only the messages shown while scheduling are kept; those from the distribution
                // call are discarded.
                lstShown = RelatedUi.Answering(() => RelatedUi.Call(f, "nbiSchedule_LinkClicked", null, null));
            });
            Assert.Equal(new[] { "Task scheduled successfully" }, lstShown);
        }

        [Fact]
        public void BetaDistributionSettings_AreShownAgainOnTheNextOpening()
        {
            JobData.Reset();
            string sShown = null;
            // The first opening saves the settings, OK serves the message that follows, and on the
            // second opening the Within answer reads the controls back into sShown.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Press("btnOK", F => { ((RadioButton)F("optNewValues")).Checked = true; ((NumericUpDown)F("nmuAlpha")).Value = 2;
                ((ComboBox)F("cboLoadingType")).SelectedValue = 2; ((RadioButton)F("optEachMonthOrWeek")).Checked = true; }), JobDialogs.Answer(DialogResult.OK),
                JobDialogs.Within(f => sShown = JobDialogs.Field<NumericUpDown>(f, "nmuAlpha").Value + " " + JobDialogs.Field<ComboBox>(f, "cboLoadingType").SelectedValue + " " + JobDialogs.Field<RadioButton>(f, "optEachMonthOrWeek").Checked)))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Select(3).Run("bbiBetaDistribution_ItemClick");
                // The second run opens the dialog again, where the third answer reads it.
                oWindow.Select(3).Run("bbiBetaDistribution_ItemClick");
            }
            Assert.Equal("2.0000 2 True", sShown);
        }

        [Fact]
        public void EvmsOptionsFromTheRibbon_AreKeptForTheUser()
        {
            JobData.Reset();
            // Checking chkASD and pressing OK stores the option in the user's cache.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Press("btnOk", F => ((CheckBox)F("chkASD")).Checked = true)))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Run("bbiEVMSOptions_ItemClick");
            Assert.Equal("Yes", JobData.Value("SELECT CACHE_VALUE FROM USER_CACHE WHERE LOGIN_NAME = 'admin' AND CACHE_ITEM_ID = '1' AND CACHE_TYPE = "
                + (int)Shared.NucleusEnumerators.CacheType.CONTROL_ACTUAL_START_DATE));
        }

        #endregion


        #region Task window

        /// <summary>
        /// Opens the task window of a task from the WBS window, runs its handler and answers the dialogs; gives the dialogs
        /// the handler showed and, in <paramref name="sLog"/>, what the error log gained.
        /// </summary>
        private static List<string> TaskWindow(int iTaskId, string sHandler, out string sLog, params Func<Form, DialogResult>[] aAnswers)
        {
            // The error log is read here so that sLog holds only the text appended while the
            // handler ran.
            string sPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WorkBreakdown", "ErrorLog.txt");
            string sBefore = System.IO.File.Exists(sPath) ? System.IO.File.ReadAllText(sPath) : string.Empty;
            // The first answer runs the handler inside the task window itself and then closes it;
            // the given answers serve the dialogs the handler opens.
            using (JobDialogs oDialogs = new JobDialogs(new[] { JobDialogs.Within(f => JobDialogs.Run(f, sHandler)) }.Concat(aAnswers).ToArray()))
            {
                // The WBS window is disposed before the log is read.
                using (WbsWindow oWindow = new WbsWindow())
                    oWindow.OpenTask(iTaskId);
                sLog = System.IO.File.Exists(sPath) ? System.IO.File.ReadAllText(sPath).Substring(sBefore.Length) : string.Empty;
                // Skip(1) drops the entry of the task window itself.
                return oDialogs.Shown.Skip(1).ToList();
            }
        }

        [Fact]
        public void TaskWindow_StartWorkflow_GivesTheTaskTheUsersOfItsRun()
        {
            JobData.Reset();
            string sLog;
            // The Pick answers the assign dialog, and the success message then gets the default
            // OK.
            Assert.Equal(new[] { "frmAssignWF: Assign workflow", "MessageBoxForm: Task sent successfully" }, TaskWindow(3, "nbistartWF_LinkClicked", out sLog, JobDialogs.Pick("1")));
            // a task without documents takes the run's users without hours; the window opened without error
            Assert.Equal("engineer 0.0000", JobData.Value("SELECT STRING_AGG(LOGIN_NAME || ' ' || DURATION, ',') FROM WBS_TASK_RESOURCE_DUR WHERE TASK_ID = 3"));
            Assert.Equal(string.Empty, sLog);
        }

        [Fact]
        public void TaskWindow_RouteClosesTheUnguidedStepAndForwardHandsItToThePickedUser()
        {
            JobData.Reset();
            string sLog;
            // The route link shows no dialog, and routing 3 ends addressed to admin with status 1.
            Assert.Empty(TaskWindow(2, "nbiRoute_LinkClicked", out sLog));
            Assert.Equal("admin 1", JobData.Value("SELECT SENT_TO || ' ' || STATUS FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID = 3"));
            JobData.Reset();
            // After a fresh seed, forwarding shows only the pick dialog, and routing 3 is handed
            // to planner and stays open.
            Assert.Equal("frmPick: Forward to", TaskWindow(2, "nbiForward_LinkClicked", out sLog, JobDialogs.Pick("planner")).Single());
            Assert.Equal("planner 0", JobData.Value("SELECT SENT_TO || ' ' || STATUS FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID = 3"));
        }

        [Fact]
        public void TaskWindow_CompleteWaitsForTheFinishToStartPredecessor()
        {
            JobData.Reset();
            string sLog;
            Assert.Equal("MessageBoxForm: Task 'Pump selection' cannot be start, since the task 'Hydraulic calculations' is not completed.",
                TaskWindow(3, "nbiComplete_LinkClicked", out sLog, JobDialogs.Answer(DialogResult.Yes)).Single());
            // Once the predecessor is completed, the same link asks for confirmation, and Yes
            // completes task 3.
            JobData.Exec("UPDATE WBS_DETAILS SET STATUS = 4 WHERE TASK_ID = 2");
            Assert.Equal("MessageBoxForm: Are you sure to complete the selected task?", TaskWindow(3, "nbiComplete_LinkClicked", out sLog, JobDialogs.Answer(DialogResult.Yes)).Single());
            Assert.Equal("4", JobData.Value("SELECT STATUS FROM WBS_DETAILS WHERE TASK_ID = 3"));
        }

        #endregion


        #region Rules the jobs rest on

        [Fact]
        public void StatusNumbersFollowTheWindow_IssuedThreeCompletedFour()
        {
            JobData.Reset();
            // an issued task can no longer be scheduled; a completed related object leaves its task completed (4)
            JobData.Exec("UPDATE WBS_DETAILS SET STATUS = 3 WHERE TASK_ID = 3; UPDATE WBS_DETAILS SET STATUS = 0 WHERE TASK_ID = 5");
            string sErr = string.Empty;
            // The unnamed JobDialogs answers any dialog that SheduleTask opens.
            using (new JobDialogs())
                new WBSTools(ref JobData.oTools).SheduleTask(1, JobData.Tasks(3, 5), ref sErr);
            Assert.Equal("3 1", JobData.Value("SELECT STRING_AGG(STATUS::text, ' ' ORDER BY TASK_ID) FROM WBS_DETAILS WHERE TASK_ID IN (3, 5)"));
            Assert.Equal(Shared.NucleusEnumerators.ReturnCode_Nucleus.Success,
                new Nucleus_GateWay.cWorkBreakdownStructure(ref JobData.oTools).UpdateRelatedTaskDetails(5, Shared.NucleusEnumerators.Nucleus_Objects.Task, ref sErr));
            // The expected status is read from the WBS_STATUS enum and compared as a number.
            Assert.Equal((int)WBS_STATUS.COMPLETED, int.Parse(JobData.Value("SELECT STATUS FROM WBS_DETAILS WHERE TASK_ID = 5")));
        }

        [Fact]
        public void StartingOnATaskWithoutTeamOrResources_FailsAndStartsNothing()
        {
            JobData.Reset();
            // Task 3 loses its resources before the start, so the start fails.
            JobData.Exec("DELETE FROM WBS_TASK_RESOURCE_DUR WHERE TASK_ID = 3");
            // The Pick serves the assign dialog and No serves the next message; task 3 stays at
            // status 1 with no run.
            using (JobDialogs oDialogs = new JobDialogs(JobDialogs.Pick("1"), JobDialogs.Answer(DialogResult.No)))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Select(3).Run("bbiStartWrkFlw_ItemClick");
            Assert.Equal("1 0", JobData.Value("SELECT STATUS || ' ' || (SELECT COUNT(*) FROM WF_RUN WHERE OBJECT_ID = 3) FROM WBS_DETAILS WHERE TASK_ID = 3"));
        }

        [Fact]
        public void SendingACompletedTask_IsRefused()
        {
            JobData.Reset();
            JobData.Exec("UPDATE WBS_DETAILS SET STATUS = 4 WHERE TASK_ID = 2");
            using (JobDialogs oDialogs = new JobDialogs())
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Select(2).Run("bbiSend_ItemClick");
                Assert.Equal("MessageBoxForm: M_3736", oDialogs.Shown.Single());
            }
            // Routing 3 is still open after the refused send.
            Assert.Equal("0", JobData.Value("SELECT STATUS FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID = 3"));
        }

        #endregion
    }
}
