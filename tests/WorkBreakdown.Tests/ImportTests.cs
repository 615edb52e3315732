using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WorkBreakdown.Tests
{
    /// <summary>Importing into the WBS on the seeded project P-1001 (WBS 1, tasks 1..5) and its WBS master (order type 1).</summary>
    public class ImportTests
    {
        /// <summary>A Microsoft Project XML plan: the project summary (level 0) and the given tasks (UID, level, name, percent).</summary>
        private static string ProjectPlan(params object[][] aTasks)
        {
            string sFile = DialogWork.TempFile(".xml");
            System.Xml.Linq.XNamespace ns = "http://schemas.microsoft.com/project";
            new System.Xml.Linq.XDocument(new System.Xml.Linq.XElement(ns + "Project", new System.Xml.Linq.XElement(ns + "Tasks",
                new[] { new object[] { 0, 0, "Plan", 0 } }.Concat(aTasks).Select(a => new System.Xml.Linq.XElement(ns + "Task",
                    new System.Xml.Linq.XElement(ns + "UID", a[0]), new System.Xml.Linq.XElement(ns + "OutlineLevel", a[1]), new System.Xml.Linq.XElement(ns + "Name", a[2]),
                    new System.Xml.Linq.XElement(ns + "Start", "2025-09-01T08:00:00"), new System.Xml.Linq.XElement(ns + "Finish", "2025-09-30T17:00:00"),
                    new System.Xml.Linq.XElement(ns + "PercentComplete", a[3])))))).Save(sFile);
            return sFile;
        }

        /// <summary>The answer of the import wizard: the file, then Run.</summary>
        private static Action<Form> Wizard(string sFile)
        {
            return Dialogs.Do(f => { DialogWork.Get<TextBox>(f, "txtFile").Text = sFile; DialogWork.Call(f, "Run"); });
        }

        #region Jobs

        /// <summary>Imported under the selected unlinked task (Imp MS Proj), the plan's tasks keep their structure below it.</summary>
        [Fact]
        public void ImportFromMSProject_AddsThePlanTasksLinkedToThePlan()
        {
            JobData.Reset();
            string sPlan = ProjectPlan(new object[] { 1, 1, "Commissioning", 0 }, new object[] { 2, 2, "Pump trials", 10 });
            using (new Dialogs(Wizard(sPlan)))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Select(4).Run("bbiImpMSProj_ItemClick");
            DataTable oDt = JobData.Query("SELECT WD.TASK_ID, WD.PARENT_ID, WD.TASK_NAME, WD.PERCENT_COMPLETED, FI.ORIGINAL_F_NAME FROM WBS_DETAILS WD " +
                "JOIN FILE_INDEX FI ON FI.FILE_ID = WD.EXTERNAL_APPLINK_ID WHERE WD.WBS_ID = 1 ORDER BY WD.SLNO");
            Assert.Equal(new[] { "Commissioning", "Pump trials" }, oDt.Rows.Cast<DataRow>().Select(r => r["TASK_NAME"].ToString()));
            Assert.Equal(4, oDt.Rows[0]["PARENT_ID"]);
            Assert.Equal(oDt.Rows[0]["TASK_ID"], oDt.Rows[1]["PARENT_ID"]);
            Assert.Equal(10m, oDt.Rows[1]["PERCENT_COMPLETED"]);
            Assert.Equal(Path.GetFileName(sPlan), oDt.Rows[0]["ORIGINAL_F_NAME"]);
        }

        /// <summary>Into an empty WBS the tasks of the WBS picked in the WBS search are copied with their structure.</summary>
        [Fact]
        public void ImportFromExistingWBS_CopiesThePickedWBSsTasks()
        {
            JobData.Reset();
            JobData.Exec("INSERT INTO WBS_HEADER (WBS_ID, WBS_NAME, WBS_REVNO) VALUES (2, 'Reservoir works', 0)");
            JobData.Exec("UPDATE WBS_DETAILS SET WBS_ID = 2");
            using (new Dialogs(Dialogs.Do(f => RelatedUi.Pick("WBS_ID", 2)(f))))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Run("bbiImpWBSExist_ItemClick");
            Assert.Equal("Engineering|Hydraulic calculations:Engineering|Pump selection:Engineering|Construction|Install pumps:Construction", JobData.Value(
                "SELECT STRING_AGG(D.TASK_NAME || COALESCE(':' || P.TASK_NAME, ''), '|' ORDER BY D.SLNO) FROM WBS_DETAILS D LEFT JOIN WBS_DETAILS P ON P.TASK_ID = D.PARENT_ID WHERE D.WBS_ID = 1"));
        }

        [Fact]
        public void ImportFromWBSMaster_CopiesTheMasterTasksIntoTheWBS()
        {
            JobData.Reset();
            using (new Dialogs(Dialogs.Do(f => { DialogWork.Call(f, "btnShow_Click"); DialogWork.Call(f, "btnImportAll_Click"); })))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Run("bbiImpWBSMaster_ItemClick");
            Assert.Equal("2", JobData.Value("SELECT COUNT(*) FROM WBS_DETAILS WHERE WBS_ID = 1 AND TASK_NAME = 'Hydraulic calculations'"));
            Assert.Equal("6", JobData.Value("SELECT COUNT(*) FROM WBS_DETAILS WHERE WBS_ID = 1"));
            Assert.Equal("0", JobData.Value("SELECT COUNT(DOC_NO) + COUNT(PLAN_START_DATE) FROM WBS_DETAILS WHERE TASK_ID = 6"));   // the master task's values
        }

        [Fact]
        public void UpdateLinkedSubTaskFromItsPlan_AndShowTheImportDetails()
        {
            JobData.Reset();
            string sPlan = ProjectPlan(new object[] { 2, 1, "Hydraulic calculations rev B", 75 }), sErr = string.Empty, sFile = DialogWork.TempFile(".csv");
            // besides task 3, a task of another WBS and an id that is no task
            File.WriteAllText(sFile, "TASK_ID,TASK_NAME\n3,Pump selection rev B\n9,Elsewhere rev B\n99,Nowhere\n");
            JobData.Exec("INSERT INTO WBS_DETAILS (TASK_ID, WBS_ID, TASK_NAME) VALUES (9, 2, 'Elsewhere')");
            int iFile = -1;
            Assert.Equal(1, new Utilities.DocumentTools(ref JobData.oTools).Add_File(ref iFile, sPlan, ref sErr, Shared.NucleusEnumerators.Document.DocumentType.PLANNER));
            JobData.Exec("UPDATE WBS_DETAILS SET EXTERNAL_APPLINK_ID = " + iFile + " WHERE TASK_ID IN (2, 3)");
            int iLinked = -1;
            string sResult = null;
            using (new Dialogs(Wizard(sPlan), f => { Wizard(sFile)(f); sResult = DialogWork.Get<Label>(f, "lblResult").Text; }, Dialogs.Do(f => iLinked = DialogWork.Get<DevExpress.XtraTreeList.TreeList>(f, "xtlMsProjectTask").Nodes.Count)))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Select(2).Run("bbiUpdtSubMSproj_ItemClick");
                oWindow.Run("bbiUpdtWBSExcel_ItemClick");
                oWindow.Run("bbiMSProjImpDet_ItemClick");
            }
            Assert.Equal("Hydraulic calculations rev B|75.00", JobData.Value("SELECT TASK_NAME || '|' || PERCENT_COMPLETED FROM WBS_DETAILS WHERE TASK_ID = 2"));
            Assert.Equal(2, iLinked);
            Assert.Equal("1 task(s) updated.", sResult);
            Assert.Equal("6|Pump selection rev B|Elsewhere", JobData.Value("SELECT COUNT(*) || '|' || MAX(TASK_NAME) FILTER (WHERE TASK_ID = 3) || '|' || MAX(TASK_NAME) FILTER (WHERE TASK_ID = 9) FROM WBS_DETAILS"));
        }

        #endregion

        #region Rules

        /// <summary>A file without a TASK_NAME column is refused with that message and adds nothing.</summary>
        [Fact]
        public void ImportFromExcel_FileWithoutTaskNames_IsRefused()
        {
            JobData.Reset();
            string sFile = DialogWork.TempFile(".csv");
            File.WriteAllText(sFile, "TASK_CODE,REMARKS\nX-1,none\n");
            using (Dialogs oDialogs = new Dialogs(Wizard(sFile)))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Run("bbiImpWBSExcel_ItemClick");
                Assert.Contains("MessageBoxForm: The file has no TASK_NAME column.", oDialogs.Shown);
            }
            Assert.Equal("5", JobData.Value("SELECT COUNT(*) FROM WBS_DETAILS WHERE WBS_ID = 1"));
        }


        /// <summary>Sub-tasks from Excel go under the selected task (the wizard gets the WBS's tasks merged into its query's columns), with its genealogy and priority Low.</summary>
        [Fact]
        public void ImportSubTasksFromExcel_AddsTheRowsUnderTheSelectedTask()
        {
            JobData.Reset();
            string sFile = DialogWork.TempFile(".csv");
            File.WriteAllText(sFile, "TASK_NAME,TASK_CODE\nPump foundations,CON-010\n");
            using (new Dialogs(Wizard(sFile)))
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Select(4).Run("bbiImpExcel_ItemClick");
            Assert.Equal("4|1", JobData.Value("SELECT PARENT_ID || '|' || TASK_LEVEL FROM WBS_DETAILS WHERE TASK_NAME = 'Pump foundations'"));
            // as a task added under task 4 in the window: its genealogy and priority Low, which the grid view's edit reads as numbers
            Assert.Equal("3|0", JobData.Value("SELECT COALESCE(GENO_KEY::text, '-') || '|' || COALESCE(PRIORITY::text, '-') FROM WBS_DETAILS WHERE TASK_NAME = 'Pump foundations'"));
        }

        /// <summary>A parent task with resources (task 3, its engineer) takes no sub-tasks from Excel.</summary>
        [Fact]
        public void ImportSubTasksFromExcel_ParentWithResources_IsRefused()
        {
            JobData.Reset();
            string sFile = DialogWork.TempFile(".csv");
            File.WriteAllText(sFile, "TASK_NAME,TASK_CODE\nPump foundations,CON-010\n");
            using (Dialogs oDialogs = new Dialogs(Wizard(sFile)))
            using (WbsWindow oWindow = new WbsWindow())
            {
                oWindow.Select(3).Run("bbiImpExcel_ItemClick");
                Assert.Contains("MessageBoxForm: Proposed parent task contains resources, process terminated", oDialogs.Shown);
            }
            Assert.Equal("0", JobData.Value("SELECT COUNT(*) FROM WBS_DETAILS WHERE TASK_NAME = 'Pump foundations'"));
        }

        #endregion
    }
}
