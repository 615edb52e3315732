/*
 * Tests for the WBS window, run against seeded data. They drive the window through RelatedUi,
 * which reads controls and fields by name, calls handlers by name and answers dialogs with
 * callbacks. Each test opens WBS 1 inside frmMain. It may change the database directly with
 * ExecuteSQL, then presses handlers. It checks the tree, the text boxes and values read back with
 * RelatedUi.Value. Close comes last, since it disposes the host window and the WBS window with it.
 * Select, Press and Close are internal so another test class can reuse them.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Shared;
using Xunit;

namespace WorkBreakdown.Tests
{
    /// <summary>
    /// The WBS window, its header and users, and the WBS facts of the host API, on the seeded project P-1001:
    /// WBS 1 with the summaries Engineering (tasks 2, 3) and Construction (task 5); task 2 has actual progress.
    /// </summary>
    public class WBSWindowTests
    {
        #region Helpers shared with TaskEditingTests

        /// <summary>Selects the tasks (tree expanded, the first one focused) as a user's clicks would.</summary>
        internal static void Select(frmWBSMain oWbs, params int[] aTaskIds)
        {
            TreeList oTree = RelatedUi.Get<TreeList>(oWbs, "xtlTasks");
            // Expanding first puts child tasks such as 2 and 3 under Engineering in the visible
            // tree, as a user would see it before clicking.
            oTree.ExpandAll();
            // Nodes keep the argument order, so the first id given is the one focused below.
            TreeListNode[] aNodes = aTaskIds.Select(i => oTree.FindNodeByFieldValue("TASK_ID", i)).ToArray();
            // With no ids given, focus is left where it was.
            if (aNodes.Length > 0) oTree.FocusedNode = aNodes[0];
            oTree.Selection.Set(aNodes);
            TestDb.Pump();
        }

        /// <summary>Presses a handler of the window (menu item, button or link) and answers its dialogs; returns the messages shown.</summary>
        internal static string Press(frmWBSMain oWbs, string sHandler, params Func<Form, bool>[] aAnswers)
        {
            // The handler gets null for both sender and event args. The messages shown are joined
            // with "|", so an empty result means no message box appeared.
            return string.Join("|", RelatedUi.Answering(() => RelatedUi.Call(oWbs, sHandler, null, null), aAnswers));
        }

        /// <summary>Closes the host window with the WBS window in it.</summary>
        internal static void Close(frmWBSMain oWbs)
        {
            // Closing the MDI parent takes the WBS window with it, so the caller must not use oWbs
            // afterwards.
            Form oMain = oWbs.MdiParent;
            oMain.Close();
            oMain.Dispose();
        }

        /// <summary>Answers the WBS header dialog (frmWBSDetails): sets the fields, then OK.</summary>
        private static Func<Form, bool> Header(string sCode, string sName, string sRemarks)
        {
            // Only non-null arguments overwrite a field, so null keeps what the dialog filled in.
            // For example, Header(null, null, "Kick-off") changes the remarks only.
            return RelatedUi.Press<frmWBSDetails>("btnOK", f =>
            {
                if (sCode != null) RelatedUi.Get<TextBox>(f, "txtWBSCode").Text = sCode;
                if (sName != null) RelatedUi.Get<TextBox>(f, "txtWBSName").Text = sName;
                if (sRemarks != null) RelatedUi.Get<TextBox>(f, "txtRemarks").Text = sRemarks;
            });
        }

        #endregion

        [Fact]
        public void OpenProjectWbsListsItsTasksInTheTree()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(1);
            TreeList oTree = RelatedUi.Get<TreeList>(oWbs, "xtlTasks");

            Assert.IsType<frmMain>(oWbs.MdiParent);
            Assert.True(oTree.Visible);
            // Root nodes are the two summaries in seed order. Engineering's children come next.
            Assert.Equal(new[] { "Engineering", "Construction" }, oTree.Nodes.Cast<TreeListNode>().Select(n => n["TASK_NAME"]));
            Assert.Equal(new[] { "Hydraulic calculations", "Pump selection" }, oTree.Nodes[0].Nodes.Cast<TreeListNode>().Select(n => n["TASK_NAME"]));
            Assert.Equal("P-1001", RelatedUi.Get<TextBox>(oWbs, "txtOrderNo").Text);
            Assert.Equal("Open", RelatedUi.Get<TextBox>(oWbs, "txtIssueStatus").Text);
            Close(oWbs);
        }

        [Fact]
        public void UnknownProjectOpensNoWindow()
        {
            Tools oTools = RelatedUi.oTools;
            // Built directly rather than through OpenWbs, so no WBS window exists before OpenWBS
            // is tried.
            frmMain oMain = new frmMain(ref oTools);
            int iRet = 0;
            // The return value is captured inside the lambda while Answering records the messages.
            // No answers are passed, so the message is simply collected.
            string sShown = string.Join("|", RelatedUi.Answering(() => iRet = oMain.OpenWBS("P-9999")));

            Assert.Equal(-1, iRet);
            Assert.Contains("P-9999", sShown);
            Assert.Empty(oMain.MdiChildren);
            oMain.Dispose();
        }

        [Fact]
        public void NewWbsIsCreatedOpenedAndItsHeaderEdited()
        {
            Form oMain = RelatedUi.OpenWbs(1).MdiParent;
            // The first item under the tsmWBS menu creates a WBS. The header dialog is answered
            // with code NEW-1 and name New structure.
            RelatedUi.Answering(() => RelatedUi.Get<ToolStripMenuItem>(oMain, "tsmWBS").DropDownItems[0].PerformClick(), Header("NEW-1", "New structure", null));
            // Single throws unless exactly one WBS window other than WBS 1 is open.
            frmWBSMain oWbs = oMain.MdiChildren.OfType<frmWBSMain>().Single(f => RelatedUi.Get<int>(f, "iWBS_ID") != 1);
            int iNew = RelatedUi.Get<int>(oWbs, "iWBS_ID");
            Press(oWbs, "llEditDetails_Click", Header(null, null, "Kick-off"));

            // ORDER_ID IS NULL confirms the new WBS is not tied to a project.
            Assert.Equal("New structure", RelatedUi.Value("SELECT WBS_NAME FROM WBS_HEADER WHERE WBS_REF_NO = 'NEW-1' AND ORDER_ID IS NULL"));
            Assert.Equal(iNew.ToString(), RelatedUi.Value("SELECT WBS_ID FROM WBS_HEADER WHERE WBS_REF_NO = 'NEW-1'"));
            Assert.Equal("Kick-off", RelatedUi.Value("SELECT REMARKS FROM WBS_HEADER WHERE WBS_ID = " + iNew));
            // The user who creates a WBS gets one WBS_USERS row for it.
            Assert.Equal("1", RelatedUi.Value("SELECT COUNT(*) FROM WBS_USERS WHERE WBS_ID = " + iNew + " AND LOGIN_NAME = 'admin'"));
            Assert.Equal("NEW-1", RelatedUi.Get<TextBox>(oWbs, "txtWBSCode").Text);
            Close(oWbs);
        }

        /// <summary>The header dialog shows the WBS's own code (not its project's number), and OK keeps it.</summary>
        [Fact]
        public void EditedHeaderKeepsTheWbsCode()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(1);
            string[] saOut = new string[1];
            string sErr = string.Empty;
            // Giving the WBS a code different from its project number P-1001 lets the check below
            // tell which value the dialog wrote back.
            RelatedUi.oTools.ExecuteSQL(RelatedUi.oTools.Native, new[] { "UPDATE WBS_HEADER SET WBS_REF_NO = 'PS-UPG' WHERE WBS_ID = 1" }, ref saOut, ref sErr);
            Press(oWbs, "llEditDetails_Click", Header(null, null, "Kick-off"));
            // Concatenating both columns checks code and remarks in one value, so "PS-UPG
            // Kick-off" proves the code survived the edit.
            Assert.Equal("PS-UPG Kick-off", RelatedUi.Value("SELECT WBS_REF_NO || ' ' || REMARKS FROM WBS_HEADER WHERE WBS_ID = 1"));
            Close(oWbs);
        }

        [Fact]
        public void AnotherWbsIsOpenedThenTheRecentOneAndTheWindowCloses()
        {
            // Removing the recent-list file means the recent menu only holds WBSs this test opens.
            File.Delete(Path.Combine(Application.StartupPath, "WRENCH TEMP", "WBS_RecentList.XML"));
            frmWBSMain oWbs = RelatedUi.OpenWbs(1);
            Form oMain = oWbs.MdiParent;
            Tools oTools = RelatedUi.oTools;
            DataSet oDs;
            string sErr = string.Empty;
            Assert.Equal(1, new WBSTools(ref oTools).Nucleus_CreateWBS("Second structure", "S-2", 0, string.Empty, out oDs, ref sErr));

            Press(oWbs, "bbiOpen_ItemClick", RelatedUi.Pick("WBS_NAME", "Second structure"));
            Assert.Equal("S-2", RelatedUi.Get<TextBox>(oWbs, "txtWBSCode").Text);
            // A freshly created WBS has no task rows.
            Assert.Empty(RelatedUi.Get<DataSet>(oWbs, "oDsTasks").Tables["TASKS"].Rows);
            RelatedUi.Get<TextBox>(oWbs, "txtWBSCode").Text = "P-1001";   // the code of a project's WBS is its project number
            // The KeyDown handler is called with the Return key, as if the user pressed Enter in
            // the code box.
            RelatedUi.Call(oWbs, "txtWBSCode_KeyDown", null, new KeyEventArgs(Keys.Return));
            Assert.Equal(1, RelatedUi.Get<int>(oWbs, "iWBS_ID"));
            // Opening the second WBS again makes P-1001 a recent entry rather than the current
            // one.
            Press(oWbs, "bbiOpen_ItemClick", RelatedUi.Pick("WBS_NAME", "Second structure"));

            // Single asserts the recent popup holds exactly one entry captioned P-1001.
            BarItem oRecent = RelatedUi.Get<PopupMenu>(oWbs, "pmOpen").ItemLinks.Cast<BarItemLink>().Single(l => l.Item.Caption == "P-1001").Item;
            RelatedUi.Call(oWbs, "oRecentOpened_Click", null, new ItemClickEventArgs(oRecent, null));
            Assert.Equal(1, RelatedUi.Get<int>(oWbs, "iWBS_ID"));
            // Five rows, the same count WBS_DETAILS holds for WBS 1.
            Assert.Equal(5, RelatedUi.Get<DataSet>(oWbs, "oDsTasks").Tables["TASKS"].Rows.Count);

            Press(oWbs, "bbiClose_ItemClick");
            // The close handler disposes only the WBS window, so the host is disposed by hand
            // instead of through Close.
            Assert.True(oWbs.IsDisposed);
            oMain.Dispose();
        }

        [Fact]
        public void WbsIsDeletedButNotOneWithProgress()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(1);
            // Task 2 has actual progress, so removing WBS 1 is refused. The refusal message is
            // kept for the check below.
            string sRefused = Press(oWbs, "bbiRemove_ItemClick");
            Press(oWbs, "bbiNew_ItemClick", Header("NEW-1", "New structure", null));
            // The new, empty WBS is removed. This deletes its header row and leaves the window
            // with no WBS loaded.
            Press(oWbs, "bbiRemove_ItemClick");

            Assert.Contains("actual progress", sRefused);
            Assert.Equal("5", RelatedUi.Value("SELECT COUNT(*) FROM WBS_DETAILS WHERE WBS_ID = 1"));
            Assert.Equal("0", RelatedUi.Value("SELECT COUNT(*) FROM WBS_HEADER WHERE WBS_REF_NO = 'NEW-1'"));
            Assert.Equal(0, RelatedUi.Get<int>(oWbs, "iWBS_ID"));
            Assert.Equal(0, RelatedUi.Get<TreeList>(oWbs, "xtlTasks").Nodes.Count);
            Close(oWbs);
        }

        [Fact]
        public void RefreshInfoFindHelpAndClear()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(1);
            TreeList oTree = RelatedUi.Get<TreeList>(oWbs, "xtlTasks");
            string[] saOut = new string[1];
            string sErr = string.Empty, sRequest = null;
            // The task is renamed in the database only, so the tree can show the new name only
            // after a refresh.
            RelatedUi.oTools.ExecuteSQL(RelatedUi.oTools.Native, new[] { "UPDATE WBS_DETAILS SET TASK_NAME = 'Civil works' WHERE TASK_ID = 4" }, ref saOut, ref sErr);
            Tools.HostRequestHandler oHelp = (s, a) => sRequest = s;

            Press(oWbs, "bbiRefresh_ItemClick");
            Assert.Equal("Civil works", oTree.FindNodeByFieldValue("TASK_ID", 4)["TASK_NAME"]);
            // The panel state is compared with its value before pressing, so the check holds
            // whichever state it starts in.
            bool bCollapsed = RelatedUi.Get<SplitContainer>(oWbs, "splitContainer1").Panel1Collapsed;
            Press(oWbs, "bbiInfo_ItemClick");
            Assert.NotEqual(bCollapsed, RelatedUi.Get<SplitContainer>(oWbs, "splitContainer1").Panel1Collapsed);
            Press(oWbs, "bbiFind_ItemClick");
            RelatedUi.Get<ToolStripComboBox>(oWbs, "tsmFindText").Text = "pump";
            // The lower-case "pump" finds task 3, "Pump selection", so the search here matches
            // regardless of case.
            RelatedUi.Call(oWbs, "tsmFind_Click", null, EventArgs.Empty);
            Assert.Equal(3, oTree.FocusedNode["TASK_ID"]);
            // The handler is attached only around the Help press and detached after, so the shared
            // oTools keeps no test handler.
            RelatedUi.oTools.HostRequest += oHelp;
            Press(oWbs, "bbiHelp_ItemClick");
            RelatedUi.oTools.HostRequest -= oHelp;
            Assert.Equal("ShowHelp", sRequest);
            Press(oWbs, "bbiClear_ItemClick");
            Assert.Equal(0, RelatedUi.Get<int>(oWbs, "iWBS_ID"));
            Assert.Equal(0, oTree.Nodes.Count);
            Close(oWbs);
        }

        [Fact]
        public void WbsFactsOfTheHostApi()
        {
            Tools oTools = RelatedUi.oTools;
            WBSTools oWbsTools = new WBSTools(ref oTools);
            WBSFunctions oFunctions = new WBSFunctions(ref oTools);
            DataSet oDs = null;
            // sMax and sMin start as "x" so that emptying them by the call can be seen.
            string sErr = string.Empty, sMax = "x", sMin = "x";
            bool bHasTask = false;
            int iWbs = 0, iCanClose = -1;

            // Returns 1 and fills oDs with the header of the WBS for argument 1, whose code is the
            // project number.
            Assert.Equal(1, oWbsTools.Get_WBS_ID(1, ref oDs, ref sErr));
            Assert.Equal("P-1001", oDs.Tables[0].Rows[0]["WBS_REF_NO"]);
            Assert.Equal(1, oWbsTools.Has_Task(1, ref bHasTask, ref sErr));
            Assert.True(bHasTask);
            Assert.Equal(1, oWbsTools.Get_Max_Min_ScheduledDate(1, ref sMax, ref sMin, ref sErr));
            Assert.Equal(new DateTime(2025, 12, 19), DateTime.Parse(sMax));
            Assert.Equal(new DateTime(2025, 1, 6), DateTime.Parse(sMin));
            // An id with no tasks still returns 1 but sets sMax to empty.
            Assert.Equal(1, oWbsTools.Get_Max_Min_ScheduledDate(99, ref sMax, ref sMin, ref sErr));
            Assert.Equal(string.Empty, sMax);
            // WBS 1 cannot be deleted because of task 2's progress. Id 9, absent from the seed
            // data, gives 1.
            Assert.Equal(0, oWbsTools.Can_DeleteStructure(1));
            Assert.Equal(1, oWbsTools.Can_DeleteStructure(9));
            // The call returns 1, and iCanClose starts at -1 so its change to 0 is visible.
            Assert.Equal(1, oFunctions.Can_CloseWBS(1, ref iCanClose, ref sErr));
            Assert.Equal(0, iCanClose);
            Assert.Equal(1, oFunctions.Find_WBSId(ref iWbs, "P-1001", ref sErr));
            Assert.Equal(1, iWbs);
            // An unknown project number gives -1.
            Assert.Equal(-1, oFunctions.Find_WBSId(ref iWbs, "P-9999", ref sErr));
        }

        [Fact]
        public void UserIsAddedToTheWbsUsers()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(1);
            string[] saOut = new string[1];
            string sErr = string.Empty;
            int iListed = 0;
            // A new user, viewer, exists in USER_MSTR but not yet in WBS_USERS.
            RelatedUi.oTools.ExecuteSQL(RelatedUi.oTools.Native, new[] { "INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED) VALUES ('viewer', 'Vera Viewer', 0)" }, ref saOut, ref sErr);

            // The first answer acts only on frmWBSUsers and returns false for any other form. It
            // records the listed users and presses the add button; the second answer picks viewer
            // in the chooser. Pressing update then saves the list.
            Press(oWbs, "bbiWBSusers_ItemClick", f =>
            {
                if (!(f is frmWBSUsers)) return false;
                iListed = RelatedUi.Get<TreeList>(f, "xtlWBSUsers").Nodes.Count;
                RelatedUi.Call(f, "btnUsers_Click", null, EventArgs.Empty);
                RelatedUi.Call(f, "btnUpdate_Click", null, EventArgs.Empty);
                return true;
            }, RelatedUi.Pick("LOGIN_NAME", "viewer"));

            // Three users are listed before the addition, and four rows exist after it.
            Assert.Equal(3, iListed);
            // A newly added user gets WBS_PERMISSION 1.
            Assert.Equal("1", RelatedUi.Value("SELECT WBS_PERMISSION FROM WBS_USERS WHERE WBS_ID = 1 AND LOGIN_NAME = 'viewer'"));
            Assert.Equal("4", RelatedUi.Value("SELECT COUNT(*) FROM WBS_USERS WHERE WBS_ID = 1"));
            Close(oWbs);
        }

        [Fact]
        public void ProjectOfTheWbsIsShown()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(1);
            // A plain form titled with the project number, not yet shown.
            Form oProject = new Form { Text = "P-1001" };

            // With no such window open, the handler reports the project number and name in a
            // message.
            Assert.Equal("P-1001 - Pump station upgrade", Press(oWbs, "bbiShowEnqProj_ItemClick"));
            oProject.Show();
            oWbs.Activate();
            // Once a form titled P-1001 is shown, no message appears and that form gets the focus
            // instead.
            Assert.Equal(string.Empty, Press(oWbs, "bbiShowEnqProj_ItemClick"));
            Assert.True(oProject.ContainsFocus);
            oProject.Dispose();
            Close(oWbs);
        }

        /// <summary>With a highest TABLE_ID above 1 the task custom properties still load (their table is joined once).</summary>
        [Fact]
        public void TaskCustomPropertiesLoadWhenTheHighestTableIdIsAboveOne()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(1);
            // One output slot for each of the three statements.
            string[] saOut = new string[3];
            string sErr = string.Empty;
            // Adds a CHAR_1 column and defines a custom property with TABLE_ID 2, linked to object
            // type 1.
            RelatedUi.oTools.ExecuteSQL(RelatedUi.oTools.Native, new[] { "ALTER TABLE CUSTOM_TASK_CHAR_DETAILS ADD COLUMN CHAR_1 varchar(100)",
                "INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, FIELD_NAME, TABLE_ID) VALUES (1, 'Colour', 'CHAR_1', 2)",
                "INSERT INTO CUSTOM_OBJECT_TYPE_CHAR_LINK (CHAR_ID, FIELD_NAME, OBJECT_TYPE) VALUES (1, 'CHAR_1', 1)" }, ref saOut, ref sErr);
            // The three by-ref slots: the dataset, a flag passed as true, and the error text. Each
            // is read back after the call.
            object[] aArgs = { null, true, string.Empty };

            Assert.Equal(1, RelatedUi.Call(oWbs, "GetTaskCustomProperty", aArgs));
            // The error text is the assertion message, so a failure shows why loading went wrong.
            Assert.True(((DataSet)aArgs[0]).Tables[1].Columns.Contains("CHAR_1"), (string)aArgs[2]);
            Close(oWbs);
        }
    }
}
