/*
 * Tests of the WBS window's views, analyses and exports, driven through the modal dialogs its jobs
 * open. Dialogs polls every 100 ms for the newest visible modal form, records what it shows, and
 * posts the next queued answer to it, or OK when the queue is empty. DialogWork reaches the
 * private fields, properties and handlers of those forms by reflection, walks their control trees
 * and reads the exported workbooks with ClosedXML. A typical test creates the Dialogs before the
 * WbsWindow in nested usings, so answers are live while the job blocks in ShowDialog, and checks
 * the database or files only after both are disposed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClosedXML.Excel;
using DevExpress.XtraPivotGrid;
using Xunit;

namespace WorkBreakdown.Tests
{
    /// <summary>
    /// Answers the modal dialogs of a job in turn from a timer: the dialog on top gets the next answer (else OK), run from the
    /// message loop, and what each showed is kept (the text of a message box). A dialog still on top 3 s after its answer is
    /// closed (as one that hid a dialog of its own, see frmMain.EnableAfterHiddenDialog), so a test never hangs.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, including inside the nested message loop
        /// of ShowDialog, so the tick can handle forms directly while a job waits on its dialog.
        /// </summary>
        private readonly Timer oTimer = new Timer { Interval = 100 };
        /// <summary>
        /// One answer is used per newly seen dialog, in order. For example, with answers (Yes,
        /// File), the first dialog gets Yes, the second gets File and any third gets OK.
        /// </summary>
        private readonly Queue<Action<Form>> qAnswers;
        /// <summary>
        /// Keeps when each dialog was first seen, so that a dialog is answered only once and later
        /// ticks only check its 3 s timeout.
        /// </summary>
        private readonly Dictionary<Form, DateTime> oSeen = new Dictionary<Form, DateTime>();

        /// <summary>"Kind: text" of each dialog in the order they came.</summary>
        public readonly List<string> Shown = new List<string>();

        /// <summary>
        /// The timer starts at once and runs until Dispose, so dialogs opened at any point inside
        /// the using block are answered.
        /// </summary>
        public Dialogs(params Action<Form>[] aAnswers)
        {
            qAnswers = new Queue<Action<Form>>(aAnswers);
            oTimer.Tick += (s, e) =>
            {
                // Application.OpenForms lists forms in the order they opened, so the last visible
                // modal one is taken as the dialog on top. When there is none, the tick does
                // nothing.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible);
                if (f == null) return;
                // For a known dialog, the return stops a second answer. If the dialog was first
                // seen 3.2 s ago and is still open, it is closed so the job's ShowDialog can
                // return.
                if (oSeen.ContainsKey(f)) { if ((DateTime.Now - oSeen[f]).TotalSeconds > 3) f.Close(); return; }
                oSeen[f] = DateTime.Now;
                // The program's message box keeps its message in the private field msgbox_text,
                // which produces entries such as "MessageBoxForm: M_115". Any other form records
                // its caption instead.
                FieldInfo oText = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Shown.Add(f.GetType().Name + ": " + (oText != null ? oText.GetValue(f) : f.Text));
                // The answer is taken from the queue before it is posted, so a dialog opened by
                // this answer gets the next one.
                Action<Form> oAnswer = qAnswers.Count > 0 ? qAnswers.Dequeue() : Answer(DialogResult.OK);
                // BeginInvoke runs the answer after this tick returns, from the dialog's message
                // loop, rather than inside the timer handler.
                f.BeginInvoke((Action)(() => oAnswer(f)));
            };
            oTimer.Start();
        }

        /// <summary>Closes the dialog with the result (a message box's button).</summary>
        public static Action<Form> Answer(DialogResult eResult) { return f => f.DialogResult = eResult; }

        /// <summary>Does <paramref name="oWork"/> in the dialog, then closes it if still open.</summary>
        public static Action<Form> Do(Action<Form> oWork)
        {
            // The finally closes the dialog even when the work throws or leaves it open, so the
            // job never stays blocked in ShowDialog.
            return f => { try { oWork(f); } finally { if (f.Visible) f.Close(); } };
        }

        /// <summary>Types <paramref name="sPath"/> as the file name of a file dialog and presses its Save (or Open) button.</summary>
        public static Action<Form> File(string sPath)
        {
            return f =>
            {
                // The file-name box is the first control whose exact type is ComboBox and whose
                // style is the editable DropDown; subclasses of ComboBox are skipped. The button
                // is the first one whose text is Save or Open.
                DialogWork.All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = sPath;
                DialogWork.All(f).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            };
        }

        /// <summary>
        /// After disposal, dialogs are no longer answered. This is why the tests dispose the window
        /// before the Dialogs object, through nested usings.
        /// </summary>
        public void Dispose() { oTimer.Dispose(); }
    }

    /// <summary>What the dialog answers reach: private members, files of the exports.</summary>
    internal static class DialogWork
    {
        /// <summary>A private field or property of an object.</summary>
        public static T Get<T>(object o, string sName)
        {
            // The walk goes from the runtime type up through each base type, because reflection
            // with NonPublic does not return private members declared on base classes. At each
            // level a field wins over a property. When no level has the name,
            // MissingMemberException is thrown; a member of the wrong type fails in the cast.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo oField = t.GetField(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (oField != null) return (T)oField.GetValue(o);
                PropertyInfo oProp = t.GetProperty(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (oProp != null) return (T)oProp.GetValue(o);
            }
            throw new MissingMemberException(o.GetType().Name, sName);
        }

        /// <summary>Calls a private method (a button's handler: sender and event arguments are null when not given).</summary>
        public static void Call(object o, string sMethod, params object[] aArgs)
        {
            // The first method with the name is taken; when arguments are given, its parameter
            // count must also match. With no arguments, Call(f, "btnSave_Click") invokes the
            // handler with an array of nulls, here (null, null).
            MethodInfo oMethod = o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .First(m => m.Name == sMethod && (aArgs.Length == 0 || m.GetParameters().Length == aArgs.Length));
            try { oMethod.Invoke(o, aArgs.Length > 0 ? aArgs : new object[oMethod.GetParameters().Length]); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        /// <summary>
        /// Yields depth-first, each control before its children, so First() picks the earliest
        /// match in the order of the Controls collections.
        /// </summary>
        public static IEnumerable<Control> All(Control oParent)
        {
            foreach (Control c in oParent.Controls) { yield return c; foreach (Control d in All(c)) yield return d; }
        }

        /// <summary>A new file name in the temp folder.</summary>
        public static string TempFile(string sExtension)
        {
            // Only a name is made, as 32 hex digits without hyphens; the file itself is not
            // created.
            return Path.Combine(Path.GetTempPath(), "wbs-test-" + Guid.NewGuid().ToString("N") + sExtension);
        }

        /// <summary>The cell texts of the first sheet of a workbook, row by row.</summary>
        public static List<string[]> Sheet(string sPath)
        {
            // Reads the first worksheet of the workbook. GetFormattedString returns each cell's
            // displayed text. Because RangeUsed spans from the first to the last used cell, empty
            // cells inside it come back as empty strings.
            using (XLWorkbook oBook = new XLWorkbook(sPath))
                return oBook.Worksheet(1).RangeUsed().Rows().Select(r => r.Cells().Select(c => c.GetFormattedString()).ToArray()).ToList();
        }
    }

    /// <summary>Views, analysis and export on the seeded project P-1001 (WBS 1, tasks 1..5; task 2 has three rules).</summary>
    public class ViewsExportTests
    {
        #region Jobs

        [Fact]
        public void PivotView_EditedPlanFinishIsSavedToTheRule()
        {
            JobData.Reset();
            using (new Dialogs())
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Run("bbiPivotView_ItemClick");
                // The window's private oView holds the pivot window, and its private pgcWbsPivot
                // holds the pivot control.
                PivotGridControl oPivot = DialogWork.Get<PivotGridControl>(oWindow.Field<frmWBSPivotView>("oView"), "pgcWbsPivot");
                EditPivotCell(oPivot, "Check", "Plan Finish Date", new DateTime(2025, 2, 18));
            }
            // The save is read only after the window and the Dialogs are disposed, so any dialog
            // of the edit has already been answered.
            Assert.Equal(new DateTime(2025, 2, 18), JobData.Query("SELECT PLAN_FINISH_DATE FROM WBS_TASK_RULES WHERE RULE_ID = 2").Rows[0][0]);
        }

        [Fact]
        public void SCurveTab_DrawsTheCumulativeSeries()
        {
            JobData.Reset();
            // Gives admin two task-property tabs on WBS 1, so the properties dialog has the
            // Timeline page that the answer selects.
            JobData.Exec("INSERT INTO WBS_CUSTOMISE_TABS (ID, SL_NO, SEL_TAB_NAME, LOGIN_NAME, WBS_ID, TASK_DETAILS) VALUES (1, 1, 'SCHEDULES', 'admin', 1, 0), (2, 2, 'TIMELINE', 'admin', 1, 0)");
            List<string> lSeries = new List<string>();
            // The answer runs inside the task properties dialog. It collects the names of the
            // chart series that have points, and adds the name of any of the three panels shorter
            // than 300 px. Since the expected list holds only series names, a short panel also
            // fails the test.
            using (new Dialogs(Dialogs.Do(f =>
            {
                DevExpress.XtraTab.XtraTabControl oTabs = DialogWork.Get<DevExpress.XtraTab.XtraTabControl>(f, "xtcTaskProperties");
                oTabs.SelectedTabPage = DialogWork.Get<DevExpress.XtraTab.XtraTabPage>(f, "xtpTimeline");
                foreach (DevExpress.XtraCharts.Series s in DialogWork.Get<DevExpress.XtraCharts.ChartControl>(f, "oChartControl").Series) if (s.Points.Count > 0) lSeries.Add(s.Name);
                lSeries.AddRange(new[] { "pnlXtltime", "pnLog", "pnTaskHierarchy" }.Where(s => DialogWork.Get<Panel>(f, s).Height < 300));
            })))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Select(2).Run("tsmTaskProperties_Click");
            // The ordinal sort keeps the order independent of the thread culture.
            Assert.Equal(new[] { "Actual", "Actual %", "Forecast", "Forecast %", "Planned", "Planned %" }, lSeries.OrderBy(s => s, StringComparer.Ordinal));
        }

        [Fact]
        public void SCurve_IsCumulativeAndReachesOneHundredPercent()
        {
            JobData.Reset();
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            // Task ids are passed as one comma-separated string. A return of 1 is taken as
            // success, and the S-curve table lands in oDs.Tables[0].
            Assert.Equal(1, new WBSTools(ref JobData.oTools).GenSCurveData("2,3,5", ref oDs, WBSTools.Interval.Weekly, ref sErr));
            // The last row of the cumulative scheduled percentage must reach exactly 100.
            Assert.Equal(100m, oDs.Tables[0].Rows[oDs.Tables[0].Rows.Count - 1]["CUM_SCHEDULED_PERCENT"]);
        }

        [Fact]
        public void TaskLogTab_ExportedFileIsHandedToTheDesktop()
        {
            JobData.Reset();
            JobData.Exec("INSERT INTO WBS_CUSTOMISE_TABS (ID, SL_NO, SEL_TAB_NAME, LOGIN_NAME, WBS_ID, TASK_DETAILS) VALUES (1, 1, 'OPERATIONS LOG', 'admin', 1, 0)");
            // An xdg-open placed first on the PATH writes the path it is given to a file, which
            // TestDb.Opened reads back, waiting up to 5 s.
            TestDb.StandInOpener();
            string sFile = DialogWork.TempFile(".xls");
            using (new Dialogs(Dialogs.Do(f =>
            {
                DialogWork.Get<DevExpress.XtraTab.XtraTabControl>(f, "xtcTaskProperties").SelectedTabPage = DialogWork.Get<DevExpress.XtraTab.XtraTabPage>(f, "xtpTaskLog");
                // The Export button belongs to the log form held in the dialog's private oFrmLog.
                // Its file dialog is the second modal form, so it gets Dialogs.File(sFile).
                DialogWork.Get<ToolStripButton>(DialogWork.Get<Form>(f, "oFrmLog"), "tsbExport").PerformClick();
            }), Dialogs.File(sFile)))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Select(2).Run("tsmTaskProperties_Click");
            Assert.Equal(sFile, TestDb.Opened());
        }

        [Fact]
        public void SavedView_IsOfferedInTheGalleryAndAppliesItsLayout()
        {
            JobData.Reset();
            // This answer names the view in the save-view dialog that bbiNewView opens, then
            // presses Save.
            using (new Dialogs(Dialogs.Do(f => { DialogWork.All(f).OfType<TextBox>().First().Text = "Planner"; DialogWork.All(f).OfType<Button>().First(b => b.Text == "Save").PerformClick(); })))
            using (WbsWindow oWindow = new WbsWindow())
            {
                DevExpress.XtraTreeList.TreeList oTree = oWindow.Field<DevExpress.XtraTreeList.TreeList>("xtlTasks");
                // REMARKS is hidden while the view is saved and shown again afterwards. Only
                // applying the saved layout can hide it again, so the assertion proves the layout
                // was restored rather than left as it was.
                oTree.Columns["REMARKS"].Visible = false;
                oWindow.Run("bbiNewView_ItemClick");
                oTree.Columns["REMARKS"].Visible = true;
                DevExpress.XtraBars.Ribbon.GalleryDropDown oGallery = oWindow.Field<DevExpress.XtraBars.Ribbon.GalleryDropDown>("gddView");
                DevExpress.XtraBars.Ribbon.GalleryItem oItem = oGallery.Gallery.Groups[0].Items.Cast<DevExpress.XtraBars.Ribbon.GalleryItem>().Single(i => i.Caption == "Planner");
                // The gallery handler is called directly, with event arguments built on the
                // gallery and its Planner item.
                oWindow.Run("gddView_GalleryItemClick", null, new DevExpress.XtraBars.Ribbon.GalleryItemClickEventArgs(oGallery.Gallery, oItem));
                Assert.False(oTree.Columns["REMARKS"].Visible);
            }
            Assert.Equal("Planner", JobData.Value("SELECT VIEW_NAME FROM OBJECT_VIEWS WHERE OBJECT_TYPE = 6"));
        }

        [Fact]
        public void CustomiseTabs_SavesTheChosenTabsInOrder()
        {
            JobData.Reset();
            using (new Dialogs(Dialogs.Do(f =>
            {
                DevExpress.XtraGrid.Views.Grid.GridView oAvailable = DialogWork.Get<DevExpress.XtraGrid.Views.Grid.GridView>(f, "gvAvailable");
                // Single requires exactly one TIMELINE row among the available tabs.
                int iRow = Enumerable.Range(0, oAvailable.RowCount).Single(i => oAvailable.GetRowCellValue(i, "NAME").ToString() == "TIMELINE");
                oAvailable.FocusedRowHandle = iRow;
                // Clearing the selection before SelectRow leaves TIMELINE as the only selected row
                // that btnSelect moves.
                oAvailable.ClearSelection();
                oAvailable.SelectRow(iRow);
                DialogWork.Call(f, "btnSelect_Click");
                DialogWork.Call(f, "btnSave_Click");
            })))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Run("bbiCustTabs_ItemClick");
            DataSet oDs = null;
            string sErr = string.Empty;
            Assert.Equal(1, new WBSTools(ref JobData.oTools).CollectCustomiseTabInfo(1, ref oDs, ref sErr, 1));
            // The saved order puts TIMELINE last, after the three tabs read back ahead of it.
            Assert.Equal(new[] { "SCHEDULES", "RELATED ITEM", "WORKFLOW", "TIMELINE" }, oDs.Tables[0].Rows.Cast<DataRow>().Select(r => r["NAME"].ToString()));
        }

        [Fact]
        public void ConfigureContextMenu_HiddenItemStaysHiddenOnReopening()
        {
            JobData.Reset();
            using (new Dialogs(Dialogs.Do(f =>
            {
                CheckedListBox oList = DialogWork.All(f).OfType<CheckedListBox>().Single();
                // Move selects the list row at index i and presses the button labelled s, which
                // moves that row.
                Action<int, string> Move = (i, s) => { oList.SelectedIndex = i; DialogWork.All(f).OfType<Button>().First(b => b.Text == s).PerformClick(); };
                // Tracing the steps: unticking index 0 and moving it down gives View Document at 0
                // and Task Properties at 1. Moving index 3 up then puts Create Task at 2, above
                // Add. Hidden Task Properties drops out of the menu, leaving View Document, Create
                // Task, Add.
                oList.SetItemChecked(0, false);
                Move(0, "Down");   // the unticked Task Properties below View Document
                Move(3, "Up");     // Create Task above Add
                DialogWork.All(f).OfType<Button>().First(b => b.Text == "Save").PerformClick();
            })))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Run("tsmConfigure_Click");
            // A second, fresh window proves the configuration is read back on opening and not only
            // kept by the window that saved it.
            using (WbsWindow oWindow = new WbsWindow())
            {
                List<string> lItems = oWindow.Field<ContextMenuStrip>("cmnuTaskMenu").Items.Cast<ToolStripItem>().Select(i => i.Name).ToList();
                Assert.DoesNotContain("tsmTaskProperties", lItems);
                Assert.Equal(new[] { "tsmViewDocment", "tsmCreateTask", "tsmAdd" }, lItems.Take(3));
            }
        }

        [Fact]
        public void CompareRevisions_FlagsChangedAndNewTasks()
        {
            JobData.Reset();
            // Revision 0 is taken before the remarks change, so it keeps the old remarks and lacks
            // task 5.
            KeepRevisionZero();
            JobData.Exec("UPDATE WBS_DETAILS SET REMARKS = 'Pump datasheets revised' WHERE TASK_ID = 3");
            DataSet oDsCompared = null;
            using (new Dialogs(Dialogs.Do(f => { DialogWork.Call(f, "btnShowIssue_Click"); oDsCompared = DialogWork.Get<DataSet>(f, "oDsOldSch"); })))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Run("bbiCmpOldSch_ItemClick");
            // Rows.Find looks up a row by the table's primary key, here the task id. ROW_STATUS is
            // "REMARKS~" when the remarks column changed, "NEW" for a task absent from revision 0,
            // and empty when nothing changed.
            Func<int, string> Flag = i => oDsCompared.Tables["SOURCE_WBS_DETAILS"].Rows.Find(i)["ROW_STATUS"].ToString();
            Assert.Equal("REMARKS~", Flag(3));
            Assert.Equal("NEW", Flag(5));
            Assert.Equal("", Flag(2));
            // The destination is revision 0, which holds tasks 1 to 4 because KeepRevisionZero
            // leaves out task 5.
            Assert.Equal(4, oDsCompared.Tables["DESTINATION_WBS_DETAILS"].Rows.Count);
        }

        [Fact]
        public void ViewOldRevision_ShowsItsTasksAndApprover()
        {
            JobData.Reset();
            KeepRevisionZero();
            string sApprover = null;
            DataSet oDsOld = null;
            using (new Dialogs(Dialogs.Do(f => { DialogWork.Call(f, "btnShow_Click"); oDsOld = DialogWork.Get<DataSet>(f, "oDsOldSch"); sApprover = DialogWork.Get<Control>(f, "txtApprovadBy").Text; })))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Run("bbiViewOldSch_ItemClick");
            // admin is the approver that KeepRevisionZero writes into WBS_HEADER_REV.
            Assert.Equal("admin", sApprover);
            Assert.Equal(new[] { 1, 2, 3, 4 }, oDsOld.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["TASK_ID"])));
        }

        [Fact]
        public void CustomerSchedule_ExportsTheFlaggedTasksToExcel()
        {
            JobData.Reset();
            // Flags tasks 1 and 2 for the customer schedule; without flags, the filter only shows
            // M_4029, as the last test checks.
            JobData.Exec("UPDATE WBS_DETAILS SET IS_CUST_SCH = 1 WHERE TASK_ID IN (1, 2)");
            TestDb.StandInOpener();
            string sFile = null;
            // The first answer exports from the customer schedule window. The second reads the
            // path from the text "... exported to <path>" and presses Open folder, so the opener
            // should receive the file's folder rather than the file.
            using (new Dialogs(Dialogs.Do(f => DialogWork.Call(f, "btnExport_Click")), Dialogs.Do(f =>
            {
                sFile = DialogWork.All(f).OfType<Label>().Single(l => l.Text.Contains(" exported to ")).Text.Split(new[] { " exported to " }, StringSplitOptions.None)[1].Trim();
                DialogWork.All(f).OfType<Button>().First(b => b.Text == "Open folder").PerformClick();
            })))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.oWbs.RefreshWBS();
                oWindow.Run("bbiFiltrCustSch_ItemClick");
            }
            Assert.Equal(Path.GetDirectoryName(sFile), TestDb.Opened());
            List<string[]> lRows = DialogWork.Sheet(sFile);
            // Three used rows are expected, and two of them must name the flagged tasks.
            Assert.Equal(3, lRows.Count);
            Assert.Contains(lRows, r => r.Contains("Engineering"));
            Assert.Contains(lRows, r => r.Contains("Hydraulic calculations"));
        }

        [Fact]
        public void ExportSelectedTasksWithSubTasks_WritesThemToExcel()
        {
            JobData.Reset();
            string sFile = DialogWork.TempFile(".xlsx");
            // The export dialog takes its path from txtFile and is run directly, so no file dialog
            // is involved.
            using (new Dialogs(Dialogs.Do(f => { DialogWork.Get<TextBox>(f, "txtFile").Text = sFile; DialogWork.Call(f, "Run"); })))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Select(1).Run("bbiExpExcel_ItemClick");
            List<string[]> lRows = DialogWork.Sheet(sFile);
            int iName = Array.IndexOf(lRows[0], "TASK_NAME");
            // The name column is located by its header in the first row. Names are sorted because
            // the export's row order is not what is tested.
            Assert.Equal(new[] { "Engineering", "Hydraulic calculations", "Pump selection" }, lRows.Skip(1).Select(r => r[iName]).OrderBy(s => s));
        }

        [Fact]
        public void ExportTemplate_IsAddedWithItsColumnsForTheWBS()
        {
            JobData.Reset();
            // The first answer presses Add in the template list. The second fills the new
            // template: it names it Dates, moves the first unselected column to the selected side
            // and confirms.
            using (new Dialogs(Dialogs.Do(f => DialogWork.Call(f, "btnAdd_Click")), Dialogs.Do(f =>
            {
                DialogWork.Get<Control>(f, "txtTemplate").Text = "Dates";
                DevExpress.XtraGrid.Views.Grid.GridView oColumns = DialogWork.Get<DevExpress.XtraGrid.Views.Grid.GridView>(f, "grvUnselectedColumn");
                oColumns.FocusedRowHandle = 0;
                DialogWork.Call(f, "MoveRight");
                DialogWork.Call(f, "btnOk_Click");
            })))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Run("bbiExportExcel_ItemClick");
            Assert.Equal("Dates|0|1", JobData.Value("SELECT M.TEMPLATE_NAME || '|' || M.TEMP_TYPE || '|' || L.WBS_ID FROM EXPORT_TEMPLATE_MST M JOIN EXPORT_TEMPLATE_WBS_LINK L ON L.TEMPLATE_ID = M.TEMPLATE_ID"));
            // MoveRight must have produced at least one mapped field.
            Assert.NotEqual("0", JobData.Value("SELECT COUNT(*) FROM EXPORT_TEMPLATE_MAPPING_FIELDS"));
        }

        [Fact]
        public void AdvancedImportTemplate_HasTheImportColumns()
        {
            string sFile = DialogWork.TempFile(".xlsx");
            using (new Dialogs(Dialogs.Do(f =>
            {
                // Chooses the advanced template before OK; its save dialog is the next modal form,
                // answered with Dialogs.File.
                DialogWork.Get<RadioButton>(f, "rdbAdvanced").Checked = true;
                DialogWork.Call(f, "btnOk_Click");
            }), Dialogs.File(sFile)))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Run("bbiGenTemp_ItemClick");
            string[] aHead = DialogWork.Sheet(sFile)[0];
            Assert.Equal(new[] { "LEVEL", "TASK_NAME", "TASK_CODE" }, aHead.Take(3));
            Assert.Contains("PERCENT_COMPLETED", aHead);
        }

        #endregion

        #region Rules

        /// <summary>An actual finish before the project's start is refused (M_115) and the rule keeps its date.</summary>
        [Fact]
        public void PivotView_ActualFinishBeforeTheProjectStart_IsRefused()
        {
            JobData.Reset();
            using (Dialogs oDialogs = new Dialogs())
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Run("bbiPivotView_ItemClick");
                EditPivotCell(DialogWork.Get<PivotGridControl>(oWindow.Field<frmWBSPivotView>("oView"), "pgcWbsPivot"), "Prepare", "Actual Finish Date", new DateTime(2024, 12, 1));
                // The refusal must show as the M_115 message box while the window is still open.
                Assert.Contains("MessageBoxForm: M_115", oDialogs.Shown);
            }
            // The rule keeps the date it held before the edit.
            Assert.Equal(new DateTime(2025, 1, 30), JobData.Query("SELECT ACT_FINISH_DATE FROM WBS_TASK_RULES WHERE RULE_ID = 1").Rows[0][0]);
        }

        /// <summary>The MS Project export (after its question, M_756) writes every task with its outline level and dates.</summary>
        [Fact]
        public void ExportToMSProject_WritesEachTaskWithItsOutline()
        {
            JobData.Reset();
            string sFile = DialogWork.TempFile(".xml");
            // Yes answers the export's question (M_756), then the file dialog receives the path.
            using (new Dialogs(Dialogs.Answer(DialogResult.Yes), Dialogs.File(sFile)))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Select(1).Run("bbiExpWBSMSProj_ItemClick");
            // Elements are matched by local name, so the XML namespace of the written file does
            // not matter.
            var aTasks = System.Xml.Linq.XDocument.Load(sFile).Descendants().Where(x => x.Name.LocalName == "Task")
                .Select(x => x.Elements().First(e => e.Name.LocalName == "Name").Value + ":" + x.Elements().First(e => e.Name.LocalName == "OutlineLevel").Value);
            // Outline levels count from 1 while TASK_LEVEL counts from 0, so a task at level 0 is
            // expected as "Name:1". The order follows SLNO.
            Assert.Equal(JobData.Query("SELECT TASK_NAME || ':' || (TASK_LEVEL + 1) FROM WBS_DETAILS WHERE WBS_ID = 1 ORDER BY SLNO").Rows.Cast<DataRow>().Select(r => r[0].ToString()), aTasks);
        }

        /// <summary>The parameter history of the comparison shows a task's value in each revision (ISSUE-n columns).</summary>
        [Fact]
        public void CompareRevisions_ParameterHistory_ShowsEachRevisionsValue()
        {
            JobData.Reset();
            KeepRevisionZero();
            // Revision 0 was copied before this update, so it keeps the old percentage, 0.00,
            // while the current revision shows 50.
            JobData.Exec("UPDATE WBS_DETAILS SET PERCENT_COMPLETED = 50 WHERE TASK_ID = 3");
            DataRow oTask = null;
            using (new Dialogs(Dialogs.Do(f =>
            {
                // The parameter page must be selected and the parameter chosen before
                // btnShowIssue_Click builds oDsWBSParam.
                DialogWork.Get<TabControl>(f, "tabWBSComp").SelectedTab = DialogWork.Get<TabPage>(f, "tpWBSParameters");
                DialogWork.Get<ComboBox>(f, "cboParameter").SelectedValue = "PERCENT_COMPLETED";
                DialogWork.Call(f, "btnShowIssue_Click");
                oTask = DialogWork.Get<DataSet>(f, "oDsWBSParam").Tables[0].Rows.Find(3);
            })))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Run("bbiCmpOldSch_ItemClick");
            // ISSUE-n holds the value in revision n: 50.00 in the current revision 1 and 0.00 in
            // revision 0.
            Assert.Equal("50.00|0.00", oTask["ISSUE-1"] + "|" + oTask["ISSUE-0"]);
        }

        /// <summary>The comparison's export writes the compared revisions to a workbook and offers to open it.</summary>
        [Fact]
        public void CompareRevisions_Export_WritesTheComparedTasks()
        {
            JobData.Reset();
            KeepRevisionZero();
            string sFile = null;
            // The export handler is given explicit arguments, so Call picks the overload with two
            // parameters. The export's closing dialog shows the path that the second answer reads.
            using (new Dialogs(Dialogs.Do(f => { DialogWork.Call(f, "btnShowIssue_Click"); DialogWork.Call(f, "btnExport_Click", null, EventArgs.Empty); }),
                Dialogs.Do(f => sFile = DialogWork.All(f).OfType<Label>().Single(l => l.Text.Contains(" exported to ")).Text.Split(new[] { " exported to " }, StringSplitOptions.None)[1].Trim())))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Run("bbiCmpOldSch_ItemClick");
            Assert.Contains(DialogWork.Sheet(sFile), r => r.Contains("Install pumps"));
        }

        /// <summary>With no customer-schedule task the filter only says so (M_4029) and opens no window.</summary>
        [Fact]
        public void CustomerSchedule_WithoutFlaggedTasks_OnlyTellsSo()
        {
            JobData.Reset();
            using (Dialogs oDialogs = new Dialogs())
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Run("bbiFiltrCustSch_ItemClick");
                // Exactly one modal form is expected, the message; no schedule window appears.
                Assert.Equal(new[] { "MessageBoxForm: M_4029" }, oDialogs.Shown);
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Edits a date cell of the pivot as the user does: moves the column fields to the rows (the dates are editable only
        /// then), clicks the cell of the stage's row and the date column, and posts the new value.
        /// </summary>
        private static void EditPivotCell(PivotGridControl oPivot, string sStage, string sColumn, DateTime dtValue)
        {
            // Moving every column-area field to the row area makes the date cells editable.
            // RefreshData then rebuilds the pivot's grid before it is searched.
            foreach (PivotGridField oField in oPivot.GetFieldsByArea(PivotArea.ColumnArea)) oField.Area = PivotArea.RowArea;
            oPivot.RefreshData();
            DataGridView oGrid = DialogWork.Get<DataGridView>(oPivot, "oGrid");
            int iColumn = oGrid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == sColumn).Index;
            // The row is found by any cell whose displayed text equals the stage name. Single
            // throws when no row, or more than one, matches.
            int iRow = oGrid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells.Cast<DataGridViewCell>().Any(c => Convert.ToString(c.FormattedValue) == sStage)).Index;
            // A single left click on the cell, passed to the pivot's private handler, opens the
            // editor that the next line fills.
            DialogWork.Call(oPivot, "Grid_CellMouseClick", oGrid, new DataGridViewCellMouseEventArgs(iColumn, iRow, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)));
            DialogWork.Get<DevExpress.XtraEditors.BaseEdit>(oPivot, "oActiveEditor").EditValue = dtValue;
            // PostEditor commits the value. Pump then lets queued messages run, including any
            // message box, which Dialogs answers while this method is still inside the window's
            // using block.
            oPivot.PostEditor();
            TestDb.Pump();
        }

        /// <summary>Keeps the WBS as approved revision 0 (WBS_HEADER_REV, WBS_DETAILS_REV without task 5) and makes it revision 1.</summary>
        private static void KeepRevisionZero()
        {
            // Only the columns that wbs_details and wbs_details_rev both have are copied. The
            // lowercase names match how PostgreSQL stores unquoted identifiers in
            // information_schema.
            string sColumns = JobData.Value("SELECT string_agg(c.column_name, ',') FROM information_schema.columns c WHERE c.table_name = 'wbs_details' " +
                "AND EXISTS (SELECT 1 FROM information_schema.columns r WHERE r.table_name = 'wbs_details_rev' AND r.column_name = c.column_name)");
            JobData.Exec("INSERT INTO WBS_HEADER_REV (WBS_ID, ORDER_ID, WBS_NAME, WBS_REVNO, APPROVED_BY) SELECT WBS_ID, ORDER_ID, WBS_NAME, 0, 'admin' FROM WBS_HEADER WHERE WBS_ID = 1");
            // Task 5 is left out, so it is new in revision 1. This is what gives it the NEW flag
            // in the comparison.
            JobData.Exec("INSERT INTO WBS_DETAILS_REV (" + sColumns + ", WBS_REVNO) SELECT " + sColumns + ", 0 FROM WBS_DETAILS WHERE WBS_ID = 1 AND TASK_ID <> 5");
            // The live WBS becomes revision 1, so revision 0 is the previous, approved one.
            JobData.Exec("UPDATE WBS_HEADER SET WBS_REVNO = 1 WHERE WBS_ID = 1");
        }

        #endregion

        /// <summary>
        /// Under the culture ro-MD, where "Mar" is the short name of Tuesday, an actual finish in March edited in the pivot
        /// is checked (its en-US text read back in en-US) and saved to the rule.
        /// </summary>
        [Fact]
        public void PivotView_ActualFinishInMarchUnderAMoldovanCulture_IsSavedToTheRule()
        {
            JobData.Reset();
            System.Globalization.CultureInfo oCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The culture is set for this thread only, which also runs the windows. The finally
            // restores it even when the test fails, so later tests do not run under ro-MD.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("ro-MD");
            try
            {
                using (Dialogs oDialogs = new Dialogs())
                using (WbsWindow oWindow = new WbsWindow())
                {
                    oWindow.Run("bbiPivotView_ItemClick");
                    EditPivotCell(DialogWork.Get<PivotGridControl>(oWindow.Field<frmWBSPivotView>("oView"), "pgcWbsPivot"), "Prepare", "Actual Finish Date", new DateTime(2025, 3, 3));
                    // No message box may appear, meaning the March date is not refused.
                    Assert.Empty(oDialogs.Shown);
                }
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = oCulture; }
            // Read after the culture is restored; the stored date must be 3 March 2025.
            Assert.Equal(new DateTime(2025, 3, 3), JobData.Query("SELECT ACT_FINISH_DATE FROM WBS_TASK_RULES WHERE RULE_ID = 1").Rows[0][0]);
        }
    }
}
