/*
 * Drives the WinForms screens of the work-breakdown program in-process and checks the database
 * rows and files they leave behind. RelatedUi opens the WBS window of project P-1001 through
 * frmMain, reaches private fields and handlers by reflection, and reads results through the shared
 * Tools connection. Its Answering method answers the modal windows a handler opens while it runs.
 * A timer, ticking from the message loop of each modal window, hands each new window to the first
 * answer that accepts it; only the innermost Answering call serves windows. RelatedItemsTests
 * reloads the seed through OpenWbs in every test, runs handlers of the WBS window or of the task
 * details opened from it, and asserts on SQL results, file contents and the collected message-box
 * texts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Shared;
using Xunit;

namespace WorkBreakdown.Tests
{
    /// <summary>
    /// What the related-item and task-details tests share: the WBS window of P-1001 opened as frmMain opens it, private
    /// members reached by name, queries, and the answering of the modal windows a job opens (a timer hands each newly
    /// shown one to the next answer that takes it, from the message loop; others are answered Yes/OK).
    /// </summary>
    internal static class RelatedUi
    {
        /// <summary>
        /// Shared connection that every Query, Value and ExecuteSQL call in the tests goes through;
        /// OpenWbs and the hierarchy test replace it after reloading the seed, so a test reads
        /// through whichever instance was created last.
        /// </summary>
        public static Tools oTools = new Tools();
        /// <summary>
        /// Reflection flags for Get, Set and Call: public or non-public instance members. Static
        /// members are not included.
        /// </summary>
        private const BindingFlags ANY = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        /// <summary>Reloads the seed and opens the WBS of P-1001 with the task selected in its tree.</summary>
        public static frmWBSMain OpenWbs(int iTaskId)
        {
            // The reload comes first, so every test starts from the same seed whatever earlier
            // tests wrote.
            TestDb.Reset();
            oTools = new Tools();   // the reload ends the connections open so far
            // Removes this cached file from the application's local data folder so no copy left by
            // an earlier test is present when the window opens; File.Delete does nothing when the
            // file is absent.
            File.Delete(Path.Combine(Application.LocalUserAppDataPath, "Cache", "TaskLinkedObjectSelection.xml"));
            Tools o = oTools;
            // frmMain takes the connection by ref, so a local copy of the static field is passed.
            frmMain oMain = new frmMain(ref o);
            oMain.Show();
            // OpenWBS must report 1 for the project; any other value fails the test here before
            // any window is looked up.
            Assert.Equal(1, oMain.OpenWBS("P-1001"));
            // Lets pending messages run so the new MDI child exists before it is searched for;
            // Single fails if no WBS child or more than one was opened.
            TestDb.Pump();
            frmWBSMain oWbs = oMain.MdiChildren.OfType<frmWBSMain>().Single();
            DevExpress.XtraTreeList.TreeList oTree = Get<DevExpress.XtraTreeList.TreeList>(oWbs, "xtlTasks");
            // Every node is expanded before the search, so the task is looked up and shown in a
            // fully open tree, nested or not.
            oTree.ExpandAll();
            oTree.FocusedNode = oTree.FindNodeByFieldValue("TASK_ID", iTaskId);
            // Selection.Set with a one-element array makes the focused task the sole selection,
            // which is what drop and relate handlers act on.
            oTree.Selection.Set(new[] { oTree.FocusedNode });
            return oWbs;
        }

        /// <summary>Opens the task details of the task from the WBS window (as a double click on its document pin does) and runs the action on them before they close.</summary>
        public static List<string> TaskDetails(frmWBSMain oWbs, int iTaskId, Action<frmTaskDetails> aAction)
        {
            // An exception thrown inside the answer would be raised from the message loop of the
            // modal task details, not from this call, so it is kept here and rethrown once the
            // window has closed.
            Exception oFailure = null;
            // The handler gets the task id and the order id read from the WBS window's private
            // iOrderId field, with the External form name and the Package mode. The answer claims
            // only frmTaskDetails, so message boxes shown meanwhile are answered Yes/OK and land
            // in the returned list.
            List<string> lstShown = Answering(() => Call(oWbs, "ShowTaskDetails_Properties", 0, iTaskId, 0, Get<int>(oWbs, "iOrderId"), 1, (int)frmWBSMain.WBSFormName.External, frmTaskDetails.OperationMode.Package),
                f =>
                {
                    if (!(f is frmTaskDetails)) return false;
                    try { aAction((frmTaskDetails)f); }
                    catch (Exception ex) { oFailure = ex; }
                    // Closing the details ends their modal loop, so the call into
                    // ShowTaskDetails_Properties returns even when the action failed.
                    f.Close();
                    return true;
                });
            if (oFailure != null) throw oFailure;
            return lstShown;
        }

        /// <summary>Shows the related-items page of the task details with the first item of its grid selected.</summary>
        public static DevExpress.XtraGrid.Views.Grid.GridView SelectItem(frmTaskDetails oFrm)
        {
            // Switches the tab to the related-items page first, so the grid read next is the one
            // on that page.
            Get<DevExpress.XtraTab.XtraTabControl>(oFrm, "xtcTaskProperties").SelectedTabPage = Get<DevExpress.XtraTab.XtraTabPage>(oFrm, "xtpRelatedItem");
            // FocusedView is cast to GridView, so this throws if a detail view other than a
            // GridView has focus.
            DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)Get<DevExpress.XtraGrid.GridControl>(oFrm, "gdcDoc").FocusedView;
            // Row handle 0 is both focused and selected; handlers that read the focused row and
            // handlers that read the selected rows then see the same first document.
            oView.FocusedRowHandle = 0;
            oView.SelectRow(0);
            return oView;
        }

        /// <summary>
        /// Reads a field by name from the runtime type of the object. GetField does not return
        /// private fields declared on a base class, and an unknown name makes GetField return null,
        /// so the GetValue call throws.
        /// </summary>
        public static T Get<T>(object o, string sName) { return (T)o.GetType().GetField(sName, ANY).GetValue(o); }
        /// <summary>
        /// Writes a field found by name the same way Get finds it.
        /// </summary>
        public static void Set(object o, string sName, object oValue) { o.GetType().GetField(sName, ANY).SetValue(o, oValue); }

        /// <summary>Calls a private method (the first of the name whose parameter count fits).</summary>
        public static object Call(object o, string sMethod, params object[] aArgs)
        {
            // Overloads are told apart only by parameter count; when two share a name and count,
            // the first one reflection returns is used. Exceptions thrown by the handler reach the
            // caller wrapped in TargetInvocationException.
            MethodInfo m = o.GetType().GetMethods(ANY).First(x => x.Name == sMethod && x.GetParameters().Length == aArgs.Length);
            return m.Invoke(o, aArgs);
        }

        /// <summary>
        /// Runs a SELECT through GetData on the shared connection and returns the first table of
        /// the result. A return value other than 1 fails the test, with the error text as the
        /// assertion message.
        /// </summary>
        public static DataTable Query(string sSql)
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            // The statement is sent with the "*," prefix in front of it.
            Assert.True(oTools.GetData(oTools.Native, new[] { "*," + sSql }, ref oDs, ref sErr) == 1, sErr);
            return oDs.Tables[0];
        }

        /// <summary>
        /// Returns the first column of the first row as a string, or null when no row comes back. A
        /// NULL cell comes back as an empty string, because Convert.ToString turns DBNull into an
        /// empty string.
        /// </summary>
        public static string Value(string sSql) { DataTable o = Query(sSql); return o.Rows.Count == 0 ? null : Convert.ToString(o.Rows[0][0]); }

        /// <summary>
        /// One list per running Answering call, innermost on top. Timers compare the top with their
        /// own list, so only the innermost call answers windows. For example, TaskDetails pushes
        /// list A; an Answering call inside its action pushes list B, and A's timer then skips
        /// every tick until B is popped.
        /// </summary>
        private static readonly Stack<List<string>> oAnswering = new Stack<List<string>>();

        /// <summary>
        /// Runs the action while the answers serve the modal windows it opens (an answer that runs an action answering in
        /// turn leaves the windows of that action to it); returns the texts of the message boxes shown.
        /// </summary>
        public static List<string> Answering(Action aAction, params Func<Form, bool>[] aAnswers)
        {
            // The answers are copied into a list so each one can be removed once it has claimed a
            // window; every answer serves at most one window.
            List<Func<Form, bool>> lstAnswers = aAnswers.ToList();
            List<string> lstShown = new List<string>();
            // Forms already open when the call starts count as seen and are never answered. In a
            // nested call, this keeps the inner call from answering or closing the task details
            // window that hosts it.
            HashSet<Form> oSeen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            // After 40 seconds each tick closes every visible modal window instead of answering
            // it, so a window that no answer handles cannot hold the test forever.
            DateTime dtEnd = DateTime.Now.AddSeconds(40);
            // This is the WinForms timer, so ticks run on the UI thread and only while messages
            // are pumped: during a modal window's loop or during TestDb.Pump.
            Timer oTimer = new Timer { Interval = 100 };
            oTimer.Tick += (s, e) =>
            {
                // An outer call's timer stays idle while a nested call is running.
                if (oAnswering.Peek() != lstShown) return;
                // Copied to a list first, because answers close forms and so change
                // Application.OpenForms.
                foreach (Form oForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    if (DateTime.Now > dtEnd) { oForm.Close(); continue; }
                    if (!oSeen.Add(oForm)) continue;
                    // Only forms with a private msgbox_text field add their text to the returned
                    // list; other windows are answered but not recorded.
                    FieldInfo oText = oForm.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (oText != null) lstShown.Add((string)oText.GetValue(oForm));
                    // The answer is posted with BeginInvoke rather than run inline, so it runs
                    // after this tick handler returns. A window that an answer opens, including
                    // one served by a nested Answering call, then gets its own message loop.
                    oForm.BeginInvoke((Action)(() =>
                    {
                        // Each answer both tests and handles the window: the first one that
                        // returns true has already done its work and is dropped. When no answer
                        // accepts, the window is answered with a Yes or OK button, or closed if it
                        // has neither.
                        Func<Form, bool> fn = lstAnswers.FirstOrDefault(a => a(oForm));
                        if (fn != null) lstAnswers.Remove(fn);
                        else if (!Click(oForm, "Yes", "OK")) oForm.Close();
                    }));
                }
            };
            // Pushed before the timer starts, so the first tick already finds this call's list on
            // top.
            oAnswering.Push(lstShown);
            oTimer.Start();
            // Pump runs after the action so that windows opened late, and posted answers, are
            // handled before the list is returned.
            try { aAction(); TestDb.Pump(); }
            finally { oTimer.Dispose(); oAnswering.Pop(); }
            return lstShown;
        }

        /// <summary>An answer for windows of type T: sets them up, then presses the button (a field name).</summary>
        public static Func<Form, bool> Press<T>(string sButton, Action<T> aSetUp = null) where T : Form
        {
            // The answer refuses windows of any other type, leaving them to later answers or to
            // the Yes/OK default.
            return f =>
            {
                if (!(f is T)) return false;
                aSetUp?.Invoke((T)f);
                // The button is read from a field of the form, so sButton is a field name, not the
                // button's caption.
                Press(Get<Button>(f, sButton));
                return true;
            };
        }

        /// <summary>An answer for the list windows of the modules (frmPick): picks the rows whose column has the value, then OK.</summary>
        public static Func<Form, bool> Pick(string sColumn, object oValue)
        {
            // This answer does not check the window's type: it claims the first window whose first
            // DataGridView, searched depth first, is bound to a DataView. Where several list
            // windows open, the answers must be ordered with that in mind.
            return f =>
            {
                DataGridView oGrid = All(f).OfType<DataGridView>().FirstOrDefault();
                if (oGrid == null || !(oGrid.DataSource is DataView)) return false;
                foreach (DataGridViewRow oRow in oGrid.Rows)
                {
                    // Values are compared as strings, so an integer cell 5 matches "5"; every
                    // matching row is selected, and the current cell ends on the last match.
                    if (Convert.ToString(((DataRowView)oRow.DataBoundItem)[sColumn]) != Convert.ToString(oValue)) continue;
                    oGrid.CurrentCell = oRow.Cells[0];
                    oRow.Selected = true;
                }
                // The result is whether an OK button was found and pressed; a list window without
                // one stays unanswered by this answer.
                return Click(f, "OK");
            };
        }

        /// <summary>An answer for the file windows (a file to open or save, a folder): takes the path.</summary>
        public static Func<Form, bool> PickPath(string sPath)
        {
            // Dialog windows are recognised by their private owner field holding a CommonDialog;
            // any other form makes the answer return false.
            return f =>
            {
                if (!(f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) is CommonDialog oDlg)) return false;
                // A folder dialog takes the path through SelectedPath and is confirmed with OK,
                // without typing anything.
                if (oDlg is FolderBrowserDialog oFolder)
                {
                    oFolder.SelectedPath = sPath;
                    return Click(f, "OK");
                }
                // Open and save dialogs get the path typed into the first combo box of exactly the
                // ComboBox type with DropDown style; derived combo-box classes are skipped by the
                // exact type check. First throws if the dialog has no such box.
                All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = sPath;
                // Open is tried before Save, so one answer serves both kinds of file dialog.
                return Click(f, "Open", "Save");
            };
        }

        /// <summary>
        /// Tries the captions in the given order and presses the first button found anywhere in the
        /// control tree. The '&amp;' mnemonic marks are ignored, so Click(f, "Yes", "OK") on a box
        /// with "&amp;Yes" and "OK" presses Yes. The result is whether any button was pressed.
        /// </summary>
        public static bool Click(Control oParent, params string[] saTexts)
        {
            Button oBtn = saTexts.Select(s => All(oParent).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == s)).FirstOrDefault(b => b != null);
            if (oBtn != null) Press(oBtn);
            return oBtn != null;
        }

        /// <summary>Clicks the button as the user does (its DialogResult closes a modal window), whether or not the window is drawn yet.</summary>
        public static void Press(Button oBtn)
        {
            // Calls the protected OnClick directly. PerformClick does nothing while the button
            // cannot be selected, which is the case for a window not yet shown.
            typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oBtn, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Yields every descendant of the control in depth-first pre-order: each child comes before
        /// its own children.
        /// </summary>
        public static IEnumerable<Control> All(Control o) { foreach (Control c in o.Controls) { yield return c; foreach (Control d in All(c)) yield return d; } }
    }

    /// <summary>
    /// Related items, documents and correspondence of tasks on the seeded project P-1001: task 2 is a document
    /// task linked to document 1 (P1001-ENG-CAL-0001), task 3 a task without documents.
    /// </summary>
    public class RelatedItemsTests : IDisposable
    {
        /// <summary>Closes the windows the test opened.</summary>
        public void Dispose() { foreach (Form o in Application.OpenForms.Cast<Form>().Where(f => f is frmMain).ToList()) o.Close(); TestDb.Pump(); }

        /// <summary>
        /// Task 3 has no documents. The relate window is answered with the option checked that the
        /// setup sets, then the list window with the row of document 1. No message box may appear;
        /// the test then expects one WBS_OBJECTS row linking document 1 to task 3 with LINK_TYPE 1
        /// and OBJECT_TYPE 0, plus one Task_ObjectsAdded entry in OBJECT_LOG for task 3.
        /// </summary>
        [Fact]
        public void AddRelatedItem_RefersAnExistingDocumentToTheTask()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            List<string> lstShown = RelatedUi.Answering(() => RelatedUi.Call(oWbs, "ValidateAndAddRelatedItem"),
                RelatedUi.Press<frmRelateObject>("btnSelect", f => RelatedUi.Get<RadioButton>(f, "rbtFromWrench").Checked = true),
                RelatedUi.Pick("DOC_NO", "P1001-ENG-CAL-0001"));

            Assert.Empty(lstShown);
            Assert.Equal("1", RelatedUi.Value("SELECT LINK_TYPE FROM WBS_OBJECTS WHERE TASK_ID = 3 AND OBJECT_ID = 1 AND OBJECT_TYPE = 0"));
            Assert.Equal("1", RelatedUi.Value("SELECT COUNT(*) FROM OBJECT_LOG WHERE OBJECT_ID = 3 AND OPERATION = 'Task_ObjectsAdded'"));
        }
    
        /// <summary>Drops new files (or folders) on the selected task of the WBS window and relates them as the relate window offers.</summary>
        internal static List<string> Drop(frmWBSMain oWbs, params string[] saPaths)
        {
            // A file drop carries the paths under DataFormats.FileDrop; coordinates and key state
            // are zero, and Copy is both allowed and chosen.
            DragEventArgs oDrop = new DragEventArgs(new DataObject(DataFormats.FileDrop, saPaths), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
            // The tree's DragDrop handler is called directly with a null sender; the relate window
            // it opens is confirmed with btnSelect, and the texts of the message boxes shown are
            // returned.
            return RelatedUi.Answering(() => RelatedUi.Call(oWbs, "xtlTasks_DragDrop", null, oDrop), RelatedUi.Press<frmRelateObject>("btnSelect"));
        }

        /// <summary>
        /// Writes the text to a file under the temp folder's wbs-jobsek directory, replacing any
        /// earlier copy. A name with a subfolder, such as survey\level.txt, gets its folder created
        /// first.
        /// </summary>
        internal static string NewFile(string sName, string sText)
        {
            string sFile = Path.Combine(Path.GetTempPath(), "wbs-jobsek", sName);
            Directory.CreateDirectory(Path.GetDirectoryName(sFile));
            File.WriteAllText(sFile, sText);
            return sFile;
        }

        /// <summary>
        /// Dropping one file on leaf task 3 must show no message. The document number is expected
        /// to be the file name without its extension, and the vault file must hold the dropped
        /// text.
        /// </summary>
        [Fact]
        public void DroppingAFileOnATask_StoresItAsANewDocumentOfTheTask()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            Assert.Empty(Drop(oWbs, NewFile("pump-curve.txt", "Q-H curve")));

            DataTable oDoc = RelatedUi.Query("SELECT DI.DOC_NO, W.LINK_TYPE, F.VAULT_PATH FROM WBS_OBJECTS W JOIN DOC_INFO DI ON DI.IDOC_ID = W.OBJECT_ID JOIN FILE_INDEX F ON F.FILE_ID = DI.FILE_ID WHERE W.TASK_ID = 3");
            Assert.Equal("pump-curve", oDoc.Rows[0]["DOC_NO"]);
            Assert.Equal(1, Convert.ToInt32(oDoc.Rows[0]["LINK_TYPE"]));
            Assert.Equal("Q-H curve", File.ReadAllText(oDoc.Rows[0]["VAULT_PATH"].ToString()));
        }
    
        /// <summary>
        /// TestDb.StandInOpener is set up first, and TestDb.Opened later returns the path that was
        /// handed to the opener.
        /// </summary>
        [Fact]
        public void ViewingTheReferredDocumentsOfATask_OpensTheirFile()
        {
            TestDb.StandInOpener();
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            Drop(oWbs, NewFile("pump-curve.txt", "Q-H curve"));
            string sView = Path.Combine(RelatedUi.oTools.LocalUserAppDataPath, "View", "pump-curve.txt");
            // Any earlier copy is removed first so the check below proves this run wrote it; the
            // attributes are reset because File.Delete fails on a read-only file.
            if (File.Exists(sView)) { File.SetAttributes(sView, FileAttributes.Normal); File.Delete(sView); }
            Assert.Empty(RelatedUi.Answering(() => RelatedUi.Call(oWbs, "tsmRefer_Click", null, EventArgs.Empty)));

            // the copy to view is handed to the desktop's opener
            Assert.Equal("Q-H curve", File.ReadAllText(sView));
            Assert.Equal(sView, TestDb.Opened());
        }
    
        /// <summary>
        /// Runs check-out, check-in, replace, copy and detach on the dropped document, in one task
        /// details window, in that order. Each step depends on the state the step before it left.
        /// </summary>
        [Fact]
        public void TheTasksDocument_IsCheckedOutInReplacedCopiedOutAndDetached()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            Drop(oWbs, NewFile("pump-curve.txt", "Q-H curve"));
            // Format template for reading one column of the dropped document's file row; the
            // column expression is put in for {0}.
            const string FILE = "SELECT {0} FROM FILE_INDEX F JOIN DOC_INFO D ON D.FILE_ID = F.FILE_ID WHERE D.DOC_NO = 'pump-curve'";
            List<string> lstShown = null;
            RelatedUi.TaskDetails(oWbs, 3, f =>
            {
                RelatedUi.SelectItem(f);
                RelatedUi.Answering(() => RelatedUi.Call(f, "cmnuCheckOut_Click", null, EventArgs.Empty));
                Assert.Equal("admin", RelatedUi.Value(string.Format(FILE, "COUT_BY")));
                // The checked-out copy is edited at the path the check-out recorded, so the
                // check-in below has new content to store.
                File.WriteAllText(RelatedUi.Value(string.Format(FILE, "COUT_PATH")), "Q-H curve, rev B");

                // The first row is selected again before each command, so every handler acts on
                // the same document row.
                RelatedUi.SelectItem(f);
                RelatedUi.Answering(() => RelatedUi.Call(f, "cmnucheckIn_Click", null, EventArgs.Empty));
                Assert.Equal("Q-H curve, rev B", File.ReadAllText(RelatedUi.Value(string.Format(FILE, "VAULT_PATH"))));
                // Version and check-out user are joined into one value: after check-in the version
                // is 2 and COUT_BY is NULL, which gives "2" + "" = "2". A document still checked
                // out would give "2admin".
                Assert.Equal("2", RelatedUi.Value(string.Format(FILE, "D.VERSION_NO || COALESCE(F.COUT_BY, '')")));

                RelatedUi.SelectItem(f);
                // Replacing picks a new file through the file dialog; afterwards the version must
                // be 3 and the vault must hold the new text.
                RelatedUi.Answering(() => RelatedUi.Call(f, "cmnuReplace_Click", null, EventArgs.Empty), RelatedUi.PickPath(NewFile("pump-curve-c.txt", "Q-H curve, rev C")));
                Assert.Equal("3 Q-H curve, rev C", RelatedUi.Value(string.Format(FILE, "D.VERSION_NO")) + " " + File.ReadAllText(RelatedUi.Value(string.Format(FILE, "VAULT_PATH"))));

                string sOut = Path.Combine(Path.GetTempPath(), "wbs-jobsek", "out");
                Directory.CreateDirectory(sOut);
                RelatedUi.SelectItem(f);
                // The folder dialog gets the output folder; the copy is expected under the name of
                // the file that replaced the original, pump-curve-c.txt.
                RelatedUi.Answering(() => RelatedUi.Call(f, "cmnuCopy_Click", null, EventArgs.Empty), RelatedUi.PickPath(sOut));
                Assert.Equal("Q-H curve, rev C", File.ReadAllText(Path.Combine(sOut, "pump-curve-c.txt")));

                RelatedUi.SelectItem(f);
                // Only the messages of the detach are kept; the last of them must report the
                // detach, and task 3 must end with no WBS_OBJECTS rows.
                lstShown = RelatedUi.Answering(() => RelatedUi.Call(f, "cmnuRemove_Click", null, EventArgs.Empty));
            });

            Assert.Equal("Selected item(s) are detached successfully", lstShown.Last());
            Assert.Equal("0", RelatedUi.Value("SELECT COUNT(*) FROM WBS_OBJECTS WHERE TASK_ID = 3"));
        }
    
        /// <summary>
        /// The bulk-attach command opens its window as a sibling MDI child of the WBS window, not
        /// as a modal one. That window is searched among the MDI parent's children, and its Add
        /// files button is then pressed under its own Answering call.
        /// </summary>
        [Fact]
        public void BulkAttachDocuments_AttachesTheFilesPickedToEachLeafTask()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            List<string> lstShown = RelatedUi.Answering(() => RelatedUi.Call(oWbs, "bbiBulkAttachDocuments_ItemClick", null, null));

            Document.frmBulkDocumentHandling oAttach = oWbs.MdiParent.MdiChildren.OfType<Document.frmBulkDocumentHandling>().Single();
            RelatedUi.Answering(() => RelatedUi.Click(oAttach, "Add files..."), RelatedUi.PickPath(NewFile("site-plan.txt", "plan")));

            Assert.Empty(lstShown);
            Assert.Equal("Attach Documents", oAttach.Text);
            // The one picked file must become document site-plan, linked to tasks 2, 3 and 5, read
            // in ascending task order.
            Assert.Equal("2,3,5", string.Join(",", RelatedUi.Query("SELECT W.TASK_ID FROM WBS_OBJECTS W JOIN DOC_INFO D ON D.IDOC_ID = W.OBJECT_ID WHERE D.DOC_NO = 'site-plan' ORDER BY 1").Rows.Cast<DataRow>().Select(r => r[0])));
        }
    
        /// <summary>
        /// The attach window is answered by adding the file path as a row of the first table of its
        /// oDsFiles data set before OK is pressed.
        /// </summary>
        [Fact]
        public void AFileAttachedToTheTask_IsStoredAndDeletedAgain()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            string sFile = NewFile("site-photo.txt", "photo");
            RelatedUi.TaskDetails(oWbs, 3, f =>
            {
                // the file the user picks in the attach window
                RelatedUi.Answering(() => RelatedUi.Call(f, "btnAttach_Click", null, EventArgs.Empty),
                    RelatedUi.Press<frmAttachFile>("btnOK", a => RelatedUi.Get<DataSet>(a, "oDsFiles").Tables[0].Rows.Add(sFile)));
                Assert.Equal("photo", File.ReadAllText(RelatedUi.Value("SELECT F.VAULT_PATH FROM WBS_TASK_RELATED_FILES R JOIN FILE_INDEX F ON F.FILE_ID = R.FILE_ID WHERE R.TASK_ID = 3")));

                DevExpress.XtraGrid.Views.Grid.GridView oFiles = (DevExpress.XtraGrid.Views.Grid.GridView)RelatedUi.Get<DevExpress.XtraGrid.GridControl>(f, "grdRelatedFiles").DefaultView;
                Assert.Equal(1, oFiles.RowCount);
                // The attaching user's display name and the row's CREATED_ON value must show in
                // the grid exactly as stored, joined by one space.
                Assert.Equal("Administrator " + RelatedUi.Value("SELECT CREATED_ON FROM WBS_TASK_RELATED_FILES WHERE TASK_ID = 3"), oFiles.GetRowCellValue(0, "ATTACHED_BY_USER") + " " + oFiles.GetRowCellValue(0, "ATTACHED_ON"));
                // The related-files context menu must list exactly these four items, in this
                // order.
                Assert.Equal("Download View Upload Delete", string.Join(" ", RelatedUi.Get<ContextMenuStrip>(f, "cmnuRelatedFiles").Items.Cast<ToolStripItem>().Select(i => i.Text)));
                // The row is selected so the delete handler has a file to act on; afterwards task
                // 3 must have no related-file row.
                oFiles.SelectRow(0);
                RelatedUi.Answering(() => RelatedUi.Call(f, "deleteToolStripMenuItem_Click", null, EventArgs.Empty));
            });

            Assert.Equal("0", RelatedUi.Value("SELECT COUNT(*) FROM WBS_TASK_RELATED_FILES WHERE TASK_ID = 3"));
        }
    
        /// <summary>
        /// The path is only built, never written, so the attach has a file that does not exist.
        /// </summary>
        [Fact]
        public void AFileThatCannotBeStored_IsNotLinkedToTheTask()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            string sFile = Path.Combine(Path.GetTempPath(), "wbs-jobsek", "no-such-photo.txt");
            RelatedUi.TaskDetails(oWbs, 3, f => RelatedUi.Answering(() => RelatedUi.Call(f, "btnAttach_Click", null, EventArgs.Empty), a =>
            {
                if (!(a is frmAttachFile)) return false;
                RelatedUi.Get<DataSet>(a, "oDsFiles").Tables[0].Rows.Add(sFile);
                // OK is pressed and then the window is closed, so its modal loop ends whether or
                // not OK closed it.
                RelatedUi.Press(RelatedUi.Get<Button>(a, "btnOK"));
                a.Close();
                return true;
            }));

            Assert.Equal("0", RelatedUi.Value("SELECT COUNT(*) FROM WBS_TASK_RELATED_FILES WHERE TASK_ID = 3"));
        }

        /// <summary>
        /// DragEnter runs before DragDrop, as in a real drag, and the same drop is then repeated.
        /// The test expects one correspondence row for task 3 and the already-added message from
        /// the second drop.
        /// </summary>
        [Fact]
        public void AMailDroppedOnTheCorrespondence_IsFiledWithTheTask()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            string sMail = NewFile("pump-offer.eml", "From: sales@hydro.example\r\nTo: admin@example.com\r\nSubject: Pump offer\r\nDate: Mon, 3 Mar 2025 10:15:00 +0000\r\n\r\nOffer attached.\r\n");
            List<string> lstShown = RelatedUi.TaskDetails(oWbs, 3, f =>
            {
                DragEventArgs oDrop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { sMail }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
                RelatedUi.Call(f, "gdcCorrespondence_DragEnter", null, oDrop);
                RelatedUi.Call(f, "gdcCorrespondence_DragDrop", null, oDrop);
                // the same mail a second time
                RelatedUi.Call(f, "gdcCorrespondence_DragDrop", null, oDrop);
            });

            DataTable oCorr = RelatedUi.Query("SELECT DC.MAIL_FROM, DC.MAIL_SUBJECT, DI.IS_CORRESPONDENCE FROM TASK_CORRESPONDENCE TC JOIN DOC_CORRESPONDENCE DC ON DC.CORR_ID = TC.CORR_ID JOIN DOC_INFO DI ON DI.IDOC_ID = DC.IDOC_ID WHERE TC.TASK_ID = 3");
            Assert.Equal(1, oCorr.Rows.Count);
            // The sender, subject and IS_CORRESPONDENCE flag of the single row are joined with '|'
            // and compared in one assertion.
            Assert.Equal("sales@hydro.example|Pump offer|1", string.Join("|", oCorr.Rows[0].ItemArray));
            Assert.Contains("Selected mail is already added.", lstShown);

            // viewing a task's correspondence: the task's only correspondence opens from the WBS
            string sView = Path.Combine(RelatedUi.oTools.LocalUserAppDataPath, "View", "pump-offer.eml");
            // Any earlier view copy is removed first, read-only attribute included, so its
            // existence afterwards comes from this command.
            if (File.Exists(sView)) { File.SetAttributes(sView, FileAttributes.Normal); File.Delete(sView); }
            RelatedUi.Answering(() => RelatedUi.Call(oWbs, "tsmViewCorrespondence_Click", null, EventArgs.Empty));
            Assert.True(File.Exists(sView));
        }
    
        /// <summary>
        /// A new action item is created through the relate window and a second window titled
        /// "Action item", then listed through the minutes window and deleted. Afterwards both the
        /// MOM_DETAILS count and task 3's WBS_OBJECTS count must be zero, which gives "0 0".
        /// </summary>
        [Fact]
        public void ANewActionItemOfTheTask_IsListedInItsMinutesAndDeleted()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            DataTable oMinutes = null;
            RelatedUi.TaskDetails(oWbs, 3, f =>
            {
                // In the second answer the assignment is an expression whose value is the typed
                // text, so "!= null" is always true. It only lets the text be set inside the
                // condition before OK is clicked, while the title test makes other windows fall
                // through.
                RelatedUi.Answering(() => RelatedUi.Call(f, "cmnAttachAI_Click", null, EventArgs.Empty),
                    RelatedUi.Press<frmRelateActionItem>("btnSelect"),
                    a => a.Text == "Action item" && (RelatedUi.All(a).OfType<TextBox>().First().Text = "Order the pump") != null && RelatedUi.Click(a, "OK"));
                Assert.Equal("Order the pump", RelatedUi.Value("SELECT MD.ITEM_DESCRIPTION FROM WBS_OBJECTS WO JOIN MOM_DETAILS MD ON MD.ITEM_ID = WO.OBJECT_ID WHERE WO.TASK_ID = 3"));

                // This answer accepts the first window offered, copies its first grid's DataView
                // into a table to check after the details close, and closes the window.
                RelatedUi.Answering(() => RelatedUi.Call(f, "nbiViewMom_LinkClicked", null, null),
                    m => { oMinutes = ((DataView)RelatedUi.All(m).OfType<DataGridView>().First().DataSource).ToTable(); m.Close(); return true; });
                // The action item grid's first row is focused and selected so the delete handler
                // acts on the new item.
                DevExpress.XtraGrid.Views.Grid.GridView oItems = RelatedUi.Get<DevExpress.XtraGrid.Views.Grid.GridView>(f, "gvActionItem");
                oItems.FocusedRowHandle = 0;
                oItems.SelectRow(0);
                RelatedUi.Answering(() => RelatedUi.Call(f, "cmnDeleteAI_Click", null, EventArgs.Empty));
            });

            Assert.Equal("Order the pump", oMinutes.Rows[0]["ITEM_DESCRIPTION"]);
            Assert.Equal("0 0", RelatedUi.Value("SELECT COUNT(*) FROM MOM_DETAILS") + " " + RelatedUi.Value("SELECT COUNT(*) FROM WBS_OBJECTS WHERE TASK_ID = 3"));
        }
    
        /// <summary>Minutes picked, their action items closed without a choice: nothing is linked to the task.</summary>
        [Fact]
        public void AnExistingActionItemNotChosen_LinksNothing()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            // RETURNING gives each insert a result row, since Query reads the first table of a
            // result; the inserts seed minutes MOM-001 with one action item.
            RelatedUi.Query("INSERT INTO MOM_MASTER (MOM_ID, MOM_REF_NO, MOM_STATUS) VALUES (1, 'MOM-001', 1) RETURNING 1");
            RelatedUi.Query("INSERT INTO MOM_DETAILS (MOM_ID, ITEM_ID, ITEM_DESCRIPTION) VALUES (1, 1, 'Order the pump') RETURNING 1");
            RelatedUi.TaskDetails(oWbs, 3, f => RelatedUi.Answering(() => RelatedUi.Call(f, "cmnAttachAI_Click", null, EventArgs.Empty),
                a =>
                {
                    // The relate window chooses the existing-item option, is confirmed with
                    // btnSelect and then closed, so its modal loop ends either way.
                    if (!(a is frmRelateActionItem)) return false;
                    RelatedUi.Get<RadioButton>(a, "rdbExisting").Checked = true;
                    RelatedUi.Press(RelatedUi.Get<Button>(a, "btnSelect"));
                    a.Close();
                    return true;
                },
                RelatedUi.Pick("MOM_REF_NO", "MOM-001"),
                m => m is MOM.frmMOMSearching && RelatedUi.Click(m, "Cancel")));

            Assert.Equal("0", RelatedUi.Value("SELECT COUNT(*) FROM WBS_OBJECTS WHERE TASK_ID = 3"));
        }
    
        /// <summary>
        /// The test expects exactly two messages, in order: the text that the attachment was added,
        /// then M_3117 from the reference step.
        /// </summary>
        [Fact]
        public void TheTasksDocument_TakesASpectreFileAndAReferenceToAnExistingDocument()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            Drop(oWbs, NewFile("pump-curve.txt", "Q-H curve"));
            List<string> lstShown = null;
            DataSet oObjects = null;
            RelatedUi.TaskDetails(oWbs, 3, f =>
            {
                RelatedUi.SelectItem(f);
                lstShown = RelatedUi.Answering(() => RelatedUi.Call(f, "tsmAddSpecter_Click", null, EventArgs.Empty), RelatedUi.PickPath(NewFile("pump-curve.spx", "spectre")));
                RelatedUi.SelectItem(f);
                lstShown.AddRange(RelatedUi.Answering(() => RelatedUi.Call(f, "tsmAddReferencedDocumentExisting_Click", null, EventArgs.Empty), RelatedUi.Pick("DOC_NO", "P1001-ENG-CAL-0001")));
                oObjects = RelatedUi.Get<DataSet>(f, "oDsObjects");
            });

            Assert.Equal(new[] { "Attachment added successfully.", "M_3117" }, lstShown);
            // The added file is recorded as an association of type 4, keeping its original file
            // name.
            Assert.Equal("pump-curve.spx", RelatedUi.Value("SELECT F.ORIGINAL_F_NAME FROM DOC_INFO_ASSO DA JOIN FILE_INDEX F ON F.FILE_ID = DA.FILE_ID WHERE DA.ASSOCIATION_TYPE = 4"));
            // Referring existing document 1 from the task's document is expected to give a
            // DOC_REF_DOC row, with the dropped document in IDOC_ID and document 1 in REF_IDOC_ID.
            Assert.Equal("pump-curve", RelatedUi.Value("SELECT DI.DOC_NO FROM DOC_REF_DOC R JOIN DOC_INFO DI ON DI.IDOC_ID = R.IDOC_ID WHERE R.REF_IDOC_ID = 1"));
            // The data set behind the related-items grid is read while the window is open; its
            // first relation must be DOC_ATTACHMENTS.
            Assert.Equal("DOC_ATTACHMENTS", oObjects.Relations[0].RelationName);
        }
    
        /// <summary>
        /// Task 2 already carries document 1, so no drop is needed before its row is selected.
        /// </summary>
        [Fact]
        public void SquadCheckCommentsAndMarkups_AreLookedUpForTheSelectedDocument()
        {
            TestDb.StandInOpener();
            frmWBSMain oWbs = RelatedUi.OpenWbs(2);
            List<string> lstShown = null;
            RelatedUi.TaskDetails(oWbs, 2, f =>
            {
                RelatedUi.SelectItem(f);
                lstShown = RelatedUi.Answering(() => RelatedUi.Call(f, "cmuSquadcheckcomments_Click", null, EventArgs.Empty));
                // the markups of the document, before and after one is added
                RelatedUi.SelectItem(f);
                lstShown.AddRange(RelatedUi.Answering(() => RelatedUi.Call(f, "cmnuMarkups_Click", null, EventArgs.Empty)));
                RelatedUi.SelectItem(f);
                RelatedUi.Answering(() => RelatedUi.Call(f, "tsmAddExternalMarkup_Click", null, EventArgs.Empty), RelatedUi.PickPath(NewFile("calc-redline.txt", "redline")));
                RelatedUi.SelectItem(f);
                // The messages of this second markups call are not collected, so only two texts
                // are expected. The file the opener got must be the added markup.
                RelatedUi.Answering(() => RelatedUi.Call(f, "cmnuMarkups_Click", null, EventArgs.Empty));
            });
            // The first expected text begins with a non-breaking space (U+00A0), so it must match
            // exactly.
            Assert.Equal(new[] { "\u00A0There are no squad check comments attached to this document.", "There are no Markups attached to this document." }, lstShown);
            Assert.Equal("redline", File.ReadAllText(TestDb.Opened()));
        }

        [Fact]
        public void AnAttachment_IsCheckedOutAndReplacedAsADocumentOfItsOwn()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(2);
            // Prefix of a query that joins a document's version, original file name and check-out
            // user with ':'; a document id is appended to it.
            const string DOC = "SELECT D.VERSION_NO || ':' || F.ORIGINAL_F_NAME || ':' || COALESCE(F.COUT_BY, '') FROM DOC_INFO D JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID WHERE D.IDOC_ID = ";
            // The main document's row is read before anything changes, to prove later that working
            // on the attachment leaves it alone.
            string sMain = RelatedUi.Value(DOC + "1"), sAttachment = null, sCheckedOut = null;
            List<string> lstShown = null;
            RelatedUi.TaskDetails(oWbs, 2, f =>
            {
                RelatedUi.SelectItem(f);
                RelatedUi.Answering(() => RelatedUi.Call(f, "tsmAddSpecter_Click", null, EventArgs.Empty), RelatedUi.PickPath(NewFile("calc.spx", "spectre")));
                // The attachment is a document of its own; its id is read from the only
                // DOC_INFO_ASSO row and appended to the query prefix.
                sAttachment = DOC + RelatedUi.Value("SELECT DOC_ID_ASSO FROM DOC_INFO_ASSO");
                Action<string, Func<Form, bool>[]> aOnAttachment = (sHandler, aAnswers) =>
                {
                    // the attachment row under the document, in the attachment grid
                    RelatedUi.SelectItem(f).SetMasterRowExpanded(0, true);
                    // The master row is expanded so the attachment detail view exists; focusing it
                    // on the grid control makes the handlers act on the attachment instead of the
                    // document.
                    DevExpress.XtraGrid.Views.Grid.GridView oAtt = RelatedUi.Get<DevExpress.XtraGrid.Views.Grid.GridView>(f, "gvAttatchemnts");
                    RelatedUi.Get<DevExpress.XtraGrid.GridControl>(f, "gdcDoc").FocusedView = oAtt;
                    oAtt.FocusedRowHandle = 0;
                    oAtt.SelectRow(0);
                    lstShown = RelatedUi.Answering(() => RelatedUi.Call(f, sHandler, null, EventArgs.Empty), aAnswers);
                };
                aOnAttachment("dxmCheckoutAttachment_Click", new Func<Form, bool>[0]);
                // After check-out the attachment reads "1:calc.spx:admin".
                sCheckedOut = RelatedUi.Value(sAttachment);
                aOnAttachment("dxmReplaceAttachment_Click", new[] { RelatedUi.PickPath(NewFile("calc-b.spx", "spectre B")) });
                // After the replace the attachment reads "2:calc-b.spx:" with an empty check-out
                // user. The association's file name "calc-b.spx" is appended to that, giving
                // "2:calc-b.spx:calc-b.spx" after the earlier text and a space.
                sCheckedOut += " " + RelatedUi.Value(sAttachment) + RelatedUi.Value("SELECT F.ORIGINAL_F_NAME FROM DOC_INFO_ASSO DA JOIN FILE_INDEX F ON F.FILE_ID = DA.FILE_ID");
                // lstShown keeps only the messages of this last call, which must be empty, and the
                // association row must be gone afterwards.
                aOnAttachment("dxmRemoveAttachment_Click", new Func<Form, bool>[0]);
            });

            Assert.Equal(sMain, RelatedUi.Value(DOC + "1"));
            Assert.Equal("1:calc.spx:admin 2:calc-b.spx:calc-b.spx", sCheckedOut);
            Assert.Empty(lstShown);
            Assert.Equal("0", RelatedUi.Value("SELECT COUNT(*) FROM DOC_INFO_ASSO"));
        }

        [Fact]
        public void TheWorkflowOfATasksDocument_IsAssignedShownAndFlushed()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            Drop(oWbs, NewFile("pump-calc.txt", "calculation"));
            // the new document is a calculation, whose genealogy has the engineering review team
            string[] saOut = new string[1];
            string sErr = string.Empty;
            // The update goes straight through ExecuteSQL; its result is not checked.
            RelatedUi.oTools.ExecuteSQL(RelatedUi.oTools.Native, new[] { "UPDATE DOC_INFO SET GENO_KEY = 12 WHERE DOC_NO = 'pump-calc'" }, ref saOut, ref sErr);
            // Counts workflow runs of type DOC on the dropped document.
            const string RUNS = "SELECT COUNT(*) FROM WF_RUN R JOIN DOC_INFO D ON D.IDOC_ID = R.OBJECT_ID WHERE R.OBJECT_TYPE = 'DOC' AND D.DOC_NO = 'pump-calc'";
            string sShown = null;
            // each action the first of freshly opened task details
            Action<string, Func<Form, bool>[]> aInNewDetails = (sHandler, aAnswers) => RelatedUi.TaskDetails(oWbs, 3, f =>
            {
                RelatedUi.SelectItem(f);
                RelatedUi.Answering(() => RelatedUi.Call(f, sHandler, null, EventArgs.Empty), aAnswers);
            });
            // Assigning must start exactly one run.
            aInNewDetails("cmnuAssignWorkflow_Click", new Func<Form, bool>[0]);
            Assert.Equal("1", RelatedUi.Value(RUNS));
            // The show command's window is claimed by the first answer, which records its type
            // name and closes it.
            aInNewDetails("cmnuShowWorkflow_Click", new Func<Form, bool>[] { w => { sShown = w.GetType().Name; w.Close(); return true; } });
            // Flushing must leave no run behind for the document.
            aInNewDetails("cmnuFlushWorkflow_Click", new Func<Form, bool>[0]);

            // The recorded name must not be the message-box form's, so a message box in place of
            // the workflow window fails.
            Assert.True(sShown != null && sShown != "MessageBoxForm", sShown);   // the workflow window
            Assert.Equal("0", RelatedUi.Value(RUNS));
        }
    
        [Fact]
        public void TheSpectreFileOfTheTasksDocument_IsCopiedToTheFolderPicked()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            Drop(oWbs, NewFile("pump-curve.txt", "Q-H curve"));
            // The target folder is recreated empty, so the file found later was written by this
            // copy.
            string sFolder = Path.Combine(Path.GetTempPath(), "wbs-jobsek", "spectre");
            if (Directory.Exists(sFolder)) Directory.Delete(sFolder, true);
            Directory.CreateDirectory(sFolder);
            List<string> lstShown = null;
            RelatedUi.TaskDetails(oWbs, 3, f =>
            {
                RelatedUi.SelectItem(f);
                RelatedUi.Answering(() => RelatedUi.Call(f, "tsmAddSpecter_Click", null, EventArgs.Empty), RelatedUi.PickPath(NewFile("pump-curve.spx", "spectre")));
                RelatedUi.SelectItem(f);
                lstShown = RelatedUi.Answering(() => RelatedUi.Call(f, "cmnuCopySpecter_Click", null, EventArgs.Empty), RelatedUi.PickPath(sFolder));
            });

            // Exactly one message, M_9153, is expected.
            Assert.Equal(new[] { "M_9153" }, lstShown);
            // The copy is named from the document number, an underscore and the attached file's
            // name: "pump-curve" + "_" + "pump-curve.spx".
            Assert.Equal("spectre", File.ReadAllText(Path.Combine(sFolder, "pump-curve_pump-curve.spx")));
        }
    
        [Fact]
        public void Drops_OfOneFolderOnALeafTask_AreZippedAndOthersRefused()
        {
            // With task 4 selected, a drop is refused with the leaf-level message.
            frmWBSMain oWbs = RelatedUi.OpenWbs(4);
            Assert.Equal(new[] { "This operation can be done only for leaf level task(s)." }, Drop(oWbs, NewFile("a.txt", "a")));
            DevExpress.XtraTreeList.TreeList oTree = RelatedUi.Get<DevExpress.XtraTreeList.TreeList>(oWbs, "xtlTasks");
            // Only task 3 is selected for the next drops; the focused node is not changed.
            oTree.Selection.Set(new[] { oTree.FindNodeByFieldValue("TASK_ID", 3) });
            // Two files at once on the leaf task are refused with M_2015.
            Assert.Equal(new[] { "M_2015" }, Drop(oWbs, NewFile("a.txt", "a"), NewFile("b.txt", "b")));

            // The folder is the parent of the file just written, the survey folder.
            string sFolder = Path.GetDirectoryName(NewFile(Path.Combine("survey", "level.txt"), "levels"));
            Assert.Empty(Drop(oWbs, sFolder));

            // A dropped folder is stored as one zip document named after the folder, and the zip
            // is left next to the folder on disk.
            Assert.Equal("survey.zip", RelatedUi.Value("SELECT F.ORIGINAL_F_NAME FROM WBS_OBJECTS W JOIN DOC_INFO D ON D.IDOC_ID = W.OBJECT_ID JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID WHERE W.TASK_ID = 3"));
            Assert.True(File.Exists(sFolder + ".zip"));
            // Task 2's seeded link is left out; of all other tasks only task 3's zip link may
            // exist, so the refused drops linked nothing.
            Assert.Equal("1", RelatedUi.Value("SELECT COUNT(*) FROM WBS_OBJECTS WHERE TASK_ID <> 2"));
        }

        /// <summary>The correspondence page of the task details of the task, selected.</summary>
        private static void CorrespondencePage(frmTaskDetails f)
        {
            // The correspondence page is shown before the correspondence grid and menu are used.
            RelatedUi.Get<DevExpress.XtraTab.XtraTabControl>(f, "xtcTaskProperties").SelectedTabPage = RelatedUi.Get<DevExpress.XtraTab.XtraTabPage>(f, "xtpCorrespondence");
        }

        /// <summary>
        /// Lists every task's correspondence as task:document:sender, joined with commas, highest
        /// task first and then in correspondence order. A NULL sender gives an empty last part, as
        /// in "3:P1001-ENG-CAL-0001:".
        /// </summary>
        private const string TASK_MAILS = "SELECT string_agg(TC.TASK_ID || ':' || DI.DOC_NO || ':' || COALESCE(DC.MAIL_FROM, ''), ',' ORDER BY TC.TASK_ID DESC, DC.CORR_ID) FROM TASK_CORRESPONDENCE TC JOIN DOC_CORRESPONDENCE DC ON DC.CORR_ID = TC.CORR_ID JOIN DOC_INFO DI ON DI.IDOC_ID = DC.IDOC_ID";

        [Fact]
        public void AnOutlookMailDroppedOnTheDropBox_BecomesCorrespondenceOfTheTask()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            // The drop carries FileGroupDescriptor and FileContents streams instead of file paths.
            DataObject oMail = new DataObject();
            byte[] aDescriptor = new byte[512];
            aDescriptor[0] = 1;
            System.Text.Encoding.ASCII.GetBytes("offer.msg").CopyTo(aDescriptor, 76);
            oMail.SetData("FileGroupDescriptor", new MemoryStream(aDescriptor));
            oMail.SetData("FileContents", new MemoryStream(new byte[] { 1, 2 }));
            List<string> lstShown = null;
            // the mail selected in the mail program is the one dragged
            RelatedUi.TaskDetails(oWbs, 3, f => lstShown = RelatedUi.Answering(() => RelatedUi.Call(f, "lblDropBox_DragDrop", null, new DragEventArgs(oMail, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy)),
                RelatedUi.PickPath(NewFile("selected.eml", "From: sales@hydro.example\r\nCc: qa@hydro.example\r\nSubject: Offer\r\n\r\n.\r\n")),
                a => a is Document.frmAddDocument && RelatedUi.Click(a, "OK")));

            // No message may appear, and task 3 must get one correspondence, document offer, from
            // the sender of the picked file.
            Assert.Empty(lstShown);
            Assert.Equal("3:offer:sales@hydro.example", RelatedUi.Value(TASK_MAILS));
        }

        [Fact]
        public void MailsAddedAsMultiple_AreRepliedToAndReferredByAnotherTask()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            RelatedUi.TaskDetails(oWbs, 3, f =>
            {
                CorrespondencePage(f);
                // One mail file is added through the multiple-correspondences command; its row is
                // then selected for the reply below.
                RelatedUi.Answering(() => RelatedUi.Call(f, "multipleCorrespondencesToolStripMenuItem_Click", null, EventArgs.Empty),
                    RelatedUi.PickPath(NewFile("offer.eml", "From: sales@hydro.example\r\nSubject: Offer\r\n\r\n.\r\n")));
                DevExpress.XtraGrid.Views.Grid.GridView oMails = RelatedUi.Get<DevExpress.XtraGrid.Views.Grid.GridView>(f, "gvCorrespondence");
                oMails.FocusedRowHandle = 0;
                oMails.SelectRow(0);
                // the calculation is filed as the reply to the offer
                Assert.Empty(RelatedUi.Answering(() => RelatedUi.Call(f, "exisitingFromWrenchToolStripMenuItem_Click", null, EventArgs.Empty), RelatedUi.Pick("DOC_NO", "P1001-ENG-CAL-0001")));
            });
            List<string> lstShown = null;
            RelatedUi.TaskDetails(oWbs, 2, f =>
            {
                CorrespondencePage(f);
                // Task 2 refers the correspondence with document number offer; the refer command
                // must show exactly M_17210.
                lstShown = RelatedUi.Answering(() => RelatedUi.Call(f, "referExistingCorrespondenceToolStripMenuItem_Click", null, EventArgs.Empty), RelatedUi.Pick("DOC_NO", "offer"));
            });

            Assert.Equal(new[] { "M_17210" }, lstShown);
            // Traced through TASK_MAILS: task 3 lists the offer and then the calculation, which
            // has no sender; task 2 lists the referred offer.
            Assert.Equal("3:offer:sales@hydro.example,3:P1001-ENG-CAL-0001:,2:offer:sales@hydro.example", RelatedUi.Value(TASK_MAILS));
        }

        [Fact]
        public void UploadingWithoutANewFile_KeepsTheTasksFile()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            string sFile = NewFile("site-photo.txt", "photo");
            RelatedUi.TaskDetails(oWbs, 3, f =>
            {
                RelatedUi.Answering(() => RelatedUi.Call(f, "btnAttach_Click", null, EventArgs.Empty),
                    RelatedUi.Press<frmAttachFile>("btnOK", a => RelatedUi.Get<DataSet>(a, "oDsFiles").Tables[0].Rows.Add(sFile)));
                ((DevExpress.XtraGrid.Views.Grid.GridView)RelatedUi.Get<DevExpress.XtraGrid.GridControl>(f, "grdRelatedFiles").DefaultView).SelectRow(0);
                // The upload window is confirmed without adding a file, and the stored name must
                // stay site-photo.txt.
                RelatedUi.Answering(() => RelatedUi.Call(f, "uploadToolStripMenuItem_Click", null, EventArgs.Empty), RelatedUi.Press<frmAttachFile>("btnOK"));
            });

            Assert.Equal("site-photo.txt", RelatedUi.Value("SELECT F.ORIGINAL_F_NAME FROM WBS_TASK_RELATED_FILES R JOIN FILE_INDEX F ON F.FILE_ID = R.FILE_ID WHERE R.TASK_ID = 3"));
        }

        [Fact]
        public void DownloadingSeveralFiles_ReportsAnEarlierCopyThatFailed()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(3);
            string sPhoto = NewFile("site-photo.txt", "photo"), sPlan = NewFile("site-plan.txt", "plan");
            string sFolder = Path.Combine(Path.GetTempPath(), "wbs-jobsek", "download");
            if (Directory.Exists(sFolder)) Directory.Delete(sFolder, true);
            Directory.CreateDirectory(sFolder);
            List<string> lstShown = null;
            string sLost = null;
            RelatedUi.TaskDetails(oWbs, 3, f =>
            {
                RelatedUi.Answering(() => RelatedUi.Call(f, "btnAttach_Click", null, EventArgs.Empty),
                    RelatedUi.Press<frmAttachFile>("btnOK", a => { RelatedUi.Get<DataSet>(a, "oDsFiles").Tables[0].Rows.Add(sPhoto); RelatedUi.Get<DataSet>(a, "oDsFiles").Tables[0].Rows.Add(sPlan); }));
                DevExpress.XtraGrid.Views.Grid.GridView oFiles = (DevExpress.XtraGrid.Views.Grid.GridView)RelatedUi.Get<DevExpress.XtraGrid.GridControl>(f, "grdRelatedFiles").DefaultView;
                Assert.Equal(2, oFiles.RowCount);
                // the stored file of the first row is gone from the vault, the second one copies
                sLost = Convert.ToString(oFiles.GetRowCellValue(0, "ORIGINAL_F_NAME"));
                // Removing the first row's vault file makes its copy fail while the second can
                // still copy.
                File.Delete(RelatedUi.Value("SELECT VAULT_PATH FROM FILE_INDEX WHERE FILE_ID = " + oFiles.GetRowCellValue(0, "FILE_ID")));
                oFiles.SelectRow(0);
                oFiles.SelectRow(1);
                // Both rows are selected, and the download goes to an emptied folder; some message
                // must name the file whose copy failed.
                lstShown = RelatedUi.Answering(() => RelatedUi.Call(f, "downloadToolStripMenuItem_Click", null, EventArgs.Empty), RelatedUi.PickPath(sFolder));
            });

            Assert.Contains(lstShown, s => s.Contains(sLost));
        }

        /// <summary>When the genealogy of the task cannot be read, the hierarchy window says so and its tree is not left suspended.</summary>
        [Fact]
        public void TaskHierarchyThatFailsToLoad_LeavesItsTreeDrawing()
        {
            // Reload and a fresh connection, as OpenWbs does, but without opening frmMain.
            TestDb.Reset();
            RelatedUi.oTools = new Tools();
            Tools oTools = RelatedUi.oTools;
            string[] saOut = new string[1];
            string sErr = string.Empty;
            // Renaming GENEALOGY makes reading the genealogy fail when the hierarchy window loads.
            Assert.True(oTools.ExecuteSQL(oTools.Native, new[] { "ALTER TABLE GENEALOGY RENAME TO GENEALOGY_AWAY" }, ref saOut, ref sErr) == 1, sErr);
            frmTaskHierarchycs oHierarchy = new frmTaskHierarchycs(ref oTools, 2, 0);
            try
            {
                // Show opens the window without a modal loop; the Pump inside Answering lets the
                // load and its single message box run.
                Assert.Single(RelatedUi.Answering(oHierarchy.Show));
                // iUpdate is read by name from the tree and must be 0 after the failed load.
                Assert.Equal(0, RelatedUi.Get<int>(RelatedUi.Get<DevExpress.XtraTreeList.TreeList>(oHierarchy, "xtlGenealogyList"), "iUpdate"));
            }
            finally
            {
                // Closing and renaming back happen in finally, so the table is restored even when
                // an assertion fails.
                oHierarchy.Close();
                oTools.ExecuteSQL(oTools.Native, new[] { "ALTER TABLE GENEALOGY_AWAY RENAME TO GENEALOGY" }, ref saOut, ref sErr);
            }
        }
    }
}
