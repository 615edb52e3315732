/*
 * Drives the WBS master windows through their button handlers against the seeded database, which
 * is reset before each test. Each dialog the code opens is answered by the next entry of a queued
 * list. Tests check the outcome in the database or in the form's data, and one puts in a recording
 * opener to catch the exported file.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WorkBreakdown.Tests
{
    /// <summary>WBS masters on the seeded project P-1001 and the seeded master "Standard pump station" (WBS master 1).</summary>
    public class WBSMasterTests
    {
        /// <summary>The answer of the master search: search, select the seeded master, Select.</summary>
        private static readonly Action<Form> SearchSeededMaster = Dialogs.Do(f =>
        {
            // Runs as the answer to the search dialog opened by tsbOpen_ButtonClick, so tests
            // queue it right after the answer for their own form.
            DialogWork.Call(f, "tsbSearch_Click");
            DevExpress.XtraTreeList.TreeList oTree = DialogWork.Get<DevExpress.XtraTreeList.TreeList>(f, "xtlWBS");
            // WBS master 1 is the seeded master. It is both focused and selected before Select is
            // clicked.
            oTree.FocusedNode = oTree.FindNodeByFieldValue("WBS_ID", 1);
            oTree.FocusedNode.Selected = true;
            DialogWork.Call(f, "tsbSelect_Click");
        });

        /// <summary>Opens the WBS masters as the start's "WBS Masters" entry does, answering the dialogs in turn.</summary>
        private static void OpenMasters(params Action<Form>[] aAnswers)
        {
            // The using blocks dispose frmMain before the queued answers are disposed.
            using (new Dialogs(aAnswers))
            using (frmMain oMain = new frmMain(ref JobData.oTools))
            {
                oMain.Show();
                oMain.OpenWBSMasters();
            }
        }

        #region Jobs

        [Fact]
        public void ExportSelectedTasksToWBSMaster_SavesThemUnderTheProjectType()
        {
            JobData.Reset();
            // Two answers in turn: the export dialog picks the order type and saves, then the
            // message after it gets OK.
            using (new Dialogs(Dialogs.Do(f => { DialogWork.Call(f, "btnOrderType_Click"); DialogWork.Call(f, "tsbSave_Click"); }), Dialogs.Answer(DialogResult.OK)))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Select(1).Run("bbiExpWBSMaster_ItemClick");
            // WBS_ID > 1 leaves out the seeded master, so only the exported master is read. The
            // LEFT JOIN gives the parent's name, which is null for a root.
            DataTable oDt = JobData.Query("SELECT H.ORDER_TYPE_ID, D.TASK_NAME, D.PARENT_ID, P.TASK_NAME AS PARENT FROM WBS_HEADER_MST H JOIN WBS_DETAILS_MST D ON D.WBS_ID = H.WBS_ID " +
                "LEFT JOIN WBS_DETAILS_MST P ON P.TASK_ID = D.PARENT_ID WHERE H.WBS_ID > 1 ORDER BY D.SLNO");
            // A root's null parent joins as an empty string, giving "Engineering|" for the summary
            // task, followed by its two children in SLNO order.
            Assert.Equal(new[] { "Engineering|", "Hydraulic calculations|Engineering", "Pump selection|Engineering" },
                oDt.Rows.Cast<DataRow>().Select(r => r["TASK_NAME"] + "|" + r["PARENT"]));
            Assert.All(oDt.Rows.Cast<DataRow>(), r => Assert.Equal(1, r["ORDER_TYPE_ID"]));
        }

        [Fact]
        public void NewWBSMaster_IsSavedWithItsNameAndTakesTasksOnEdit()
        {
            JobData.Reset();
            // xdg-open now only records the path it gets, so the exported workbook opens nothing.
            TestDb.StandInOpener();
            string sFile = DialogWork.TempFile(".xlsx");
            // Answers in turn: the masters form itself, two OK messages, the task dialog filled
            // with Commissioning, one more OK, and the save dialog given sFile.
            OpenMasters(Dialogs.Do(f =>
            {
                DialogWork.Call(f, "tsbNew_Click");
                DialogWork.Get<Control>(f, "txtWBSName").Text = "Booster station";
                DialogWork.Call(f, "btnOrderType_Click");
                DialogWork.Call(f, "tsbSave_Click");
                DialogWork.Call(f, "tsbEdit_Click");
                DialogWork.Call(f, "cmiAddTask_Click");
                DialogWork.Call(f, "tsbSave_Click");
                DialogWork.Call(f, "cmiExpExcelFile_Click");
            }), Dialogs.Answer(DialogResult.OK), Dialogs.Answer(DialogResult.OK),
                Dialogs.Do(f => { DialogWork.Get<TextBox>(f, "txtTaskName").Text = "Commissioning"; DialogWork.Call(f, "btnOK_Click"); }), Dialogs.Answer(DialogResult.OK), Dialogs.File(sFile));
            // STRING_AGG over the new master's tasks equals Commissioning alone, so exactly that
            // one task was saved.
            Assert.Equal("Commissioning", JobData.Value("SELECT STRING_AGG(D.TASK_NAME, ',') FROM WBS_HEADER_MST H JOIN WBS_DETAILS_MST D ON D.WBS_ID = H.WBS_ID WHERE H.WBS_NAME = 'Booster station'"));
            // The exported file's path must be what reached the opener.
            Assert.Equal(sFile, TestDb.Opened());
        }

        #endregion

        #region Rules

        /// <summary>Removing a master asks first (M_293): No keeps it, Yes deletes its header and tasks.</summary>
        [Fact]
        public void RemoveMaster_IsDoneOnlyWhenConfirmed()
        {
            JobData.Reset();
            string sAfterNo = null;
            // Answers in turn: the masters form, the search for the seeded master, No to the first
            // removal and Yes to the second.
            OpenMasters(Dialogs.Do(f =>
            {
                DialogWork.Call(f, "tsbOpen_ButtonClick");
                DialogWork.Call(f, "tsbRemove_Click");
                // Read between the two removals, so it counts what the No answer left: the seeded
                // master's three tasks.
                sAfterNo = JobData.Value("SELECT COUNT(*) FROM WBS_DETAILS_MST WHERE WBS_ID = 1");
                DialogWork.Call(f, "tsbRemove_Click");
            }), SearchSeededMaster, Dialogs.Answer(DialogResult.No), Dialogs.Answer(DialogResult.Yes));
            Assert.Equal("3", sAfterNo);
            Assert.Equal("0", JobData.Value("SELECT COUNT(*) FROM WBS_HEADER_MST WHERE WBS_ID = 1"));
            Assert.Equal("0", JobData.Value("SELECT COUNT(*) FROM WBS_DETAILS_MST WHERE WBS_ID = 1"));
        }

        /// <summary>An opened master shows its summary tasks too: the seeded master's three tasks.</summary>
        [Fact]
        public void OpenMaster_ShowsItsSummaryTasks()
        {
            JobData.Reset();
            int iTasks = -1;
            OpenMasters(Dialogs.Do(f =>
            {
                DialogWork.Call(f, "tsbOpen_ButtonClick");
                // The TASKS table of the form's data holds every task the open loaded, summary
                // tasks included.
                iTasks = DialogWork.Get<DataSet>(f, "oDsTasks").Tables["TASKS"].Rows.Count;
            }), SearchSeededMaster);
            Assert.Equal(3, iTasks);
        }

        #endregion
    }
}
