using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Shared;
using Xunit;

namespace WorkBreakdown.Tests
{
    /// <summary>
    /// The task workspace of admin on the seed: the document task 2 (document 1, P1001-ENG-CAL-0001) went
    /// through the stages Prepare and Check of run 1 and waits on admin in its last stage, Approve (routing 3).
    /// </summary>
    public class TaskWorkspaceTests : IDisposable
    {
        private readonly frmTaskWorkspace oWs;
        private readonly GridView oView;

        /// <summary>Reloads the seed and opens the workspace as the start's "Task Workspace" entry does.</summary>
        public TaskWorkspaceTests()
        {
            TestDb.Reset();
            Tools oTools = RelatedUi.oTools;
            frmMain oMain = new frmMain(ref oTools);
            oMain.Show();
            Assert.Empty(RelatedUi.Answering(oMain.OpenTaskWorkspace));
            oWs = oMain.MdiChildren.OfType<frmTaskWorkspace>().Single();
            oView = (GridView)RelatedUi.Get<DevExpress.XtraGrid.GridControl>(oWs, "grdTasks").MainView;
        }

        /// <summary>Closes the windows the test opened.</summary>
        public void Dispose() { foreach (Form o in Application.OpenForms.Cast<Form>().Where(f => f is frmMain || f is Timesheet.frmWorkspaceDetails).ToList()) o.Close(); TestDb.Pump(); }

        /// <summary>The task ids the workspace shows.</summary>
        private string Tasks() { return string.Join(",", Enumerable.Range(0, oView.DataRowCount).Select(h => oView.GetDataRow(h)["TASK_ID"])); }

        /// <summary>Selects the workspace row of the task, then presses the handler (menu item or link) answering its dialogs.</summary>
        private List<string> Press(string sHandler, params Func<Form, bool>[] aAnswers)
        {
            int iHandle = Enumerable.Range(0, oView.DataRowCount).FirstOrDefault(h => oView.GetDataRow(h)["TASK_ID"].ToString() == "2");
            oView.ClearSelection();
            oView.FocusedRowHandle = iHandle;
            if (oView.DataRowCount > 0) oView.SelectRow(iHandle);
            return RelatedUi.Answering(() => RelatedUi.Call(oWs, sHandler, null, sHandler.EndsWith("_Click") ? EventArgs.Empty : null), aAnswers);
        }

        [Fact]
        public void Workspace_ShowsTheTaskWaitingOnTheUserAndRefreshes()
        {
            Assert.Equal("2", Tasks());
            Assert.Equal("planner|Checked, please approve", oView.GetDataRow(0)["SENT_BY"] + "|" + oView.GetDataRow(0)["ROUTING_COMMENTS"]);

            RelatedUi.Query("UPDATE WF_RUN_ROUTING_HISTORY SET SENT_TO = 'engineer' WHERE ROUTING_ID = 3 RETURNING 1");
            Press("tsbRefresh_Click");
            Assert.Equal(string.Empty, Tasks());
        }

        /// <summary>A period view keeps the tasks received within its last days, counting today.</summary>
        [Fact]
        public void PeriodView_KeepsTheTasksReceivedWithinIt()
        {
            RelatedUi.Query("UPDATE WF_RUN_ROUTING_HISTORY SET SENT_DATE = CURRENT_DATE - 2 WHERE ROUTING_ID = 3 RETURNING 1");
            Press("tsmWV2Days_Click");
            Assert.Equal(string.Empty, Tasks());
            Press("tsmWV3Days_Click");
            Assert.Equal("2", Tasks());
            Press("tsmWV1Day_Click");
            Press("tsmWVAll_Click");
            Assert.Equal("2", Tasks());
        }

        /// <summary>A layout saved as a personal view is offered in the View menu and applies.</summary>
        [Fact]
        public void SavedView_IsListedInTheViewMenuAndApplies()
        {
            Press("tsmCustomViews_Click", f => f is Utilities.frmSaveView && (RelatedUi.All(f).OfType<TextBox>().First().Text = "My inbox") != null && RelatedUi.Click(f, "Save"));
            RelatedUi.Call(oWs, "tsmView_DropDownOpening", null, EventArgs.Empty);
            ToolStripItem oItem = RelatedUi.Get<ToolStripDropDownItem>(oWs, "tsmView").DropDownItems.Cast<ToolStripItem>().Single(t => t.Text == "My inbox");
            Assert.Empty(RelatedUi.Answering(() => RelatedUi.Call(oWs, "Get_View", oItem, EventArgs.Empty)));
            Assert.EndsWith("My inbox", RelatedUi.Get<Label>(oWs, "lbSelectedView").Text);
        }

        [Fact]
        public void Route_SendsTheTaskOnFromItsLastStageAndCompletesIt()
        {
            Assert.Empty(Press("tsmRoute_Click", RelatedUi.Press<Form>("btnOK", f => Assert.Equal("Route", f.Text))));

            Assert.Equal("1,1", RelatedUi.Value("SELECT WFRH.STATUS || ',' || WR.STATUS FROM WF_RUN_ROUTING_HISTORY WFRH JOIN WF_RUN WR ON WR.RUN_ID = WFRH.RUN_ID WHERE ROUTING_ID = 3"));
            Assert.Equal("4,100.00", RelatedUi.Value("SELECT STATUS || ',' || PERCENT_COMPLETED FROM WBS_DETAILS WHERE TASK_ID = 2"));
            Assert.Equal(string.Empty, Tasks());
        }

        /// <summary>Hold and resume, acknowledge and the user's own percentage act on the routing of the row.</summary>
        [Fact]
        public void HoldAcknowledgeAndPercentage_MarkTheRouting()
        {
            Func<string> Routing = () => RelatedUi.Value("SELECT SS.IS_HELD || ',' || RH.IS_READ || ',' || RH.ROUTE_STATUS || ',' || COALESCE(RH.USER_PERCENTAGE, -1) FROM WF_RUN_ROUTING_HISTORY RH JOIN WF_RUN_STAGE_STATUS SS ON SS.ROUTING_ID = RH.ROUTING_ID WHERE RH.ROUTING_ID = 3");
            Press("monbiHoldTask_LinkClicked");
            Assert.Equal("1,0,0,-1", Routing());
            Press("monbiResumeTask_LinkClicked");
            Press("tsmTAcknowledge_Click");
            Assert.Equal("0,1,3,-1", Routing());
            Press("tsmPercentage_Click", f => f is Workflow.frmUserPercentage && (RelatedUi.All(f).OfType<NumericUpDown>().Single().Value = 60) > 0 && RelatedUi.Click(f, "OK"));
            Assert.Equal("0,1,3,60", Routing());
        }

        /// <summary>
        /// The preview pane lists the stages of the row's workflow (team 2: Prepare, Check, Approve); a guided run takes its
        /// buttons from its stage (the last, concurrent stage sends). The pane fills its half of the window, so the stages show.
        /// </summary>
        [Fact]
        public void PreviewPane_ListsTheStagesOfTheWorkflow()
        {
            RelatedUi.Query("UPDATE WF_RUN SET GUIDED_UNGUIDED = 1 WHERE RUN_ID = 1 RETURNING 1");
            Press("tsbRefresh_Click");
            Press("tsmPreviewOnOff_Click");
            if (RelatedUi.Get<int>(oWs, "iWSPreview") != 1) Press("tsmPreviewOnOff_Click");
            frmWorkspacePreview oPreview = RelatedUi.Get<frmWorkspacePreview>(oWs, "ofWFPreview");
            Assert.Equal(3, ((DataTable)RelatedUi.Get<DataGridView>(oPreview, "dgvStages").DataSource).Rows.Count);
            Assert.Equal("True False False", oPreview.bEnableSendButton + " " + oPreview.bEnableCompleteButton + " " + oPreview.bEnableCloseButton);
            Panel oPane = RelatedUi.Get<Panel>(oWs, "pWF");
            Assert.Equal(oPane.Parent.ClientSize, oPane.Size);
            Assert.True(RelatedUi.Get<DataGridView>(oPreview, "dgvStages").Height > 100);
        }

        /// <summary>
        /// A run the program starts (Start Wrk Flw of the WBS window on task 3, whose resource is admin) comes to admin's
        /// workspace, and the preview pane's Send opens the send window on its row, which sends the task on to the user picked.
        /// </summary>
        [Fact]
        public void PreviewPane_SendOnARunTheProgramStarted_SendsTheTaskToThePickedUser()
        {
            RelatedUi.Query("UPDATE WBS_TASK_RESOURCE_DUR SET LOGIN_NAME = 'admin' WHERE TASK_ID = 3 RETURNING 1");
            using (new JobDialogs())
            using (WbsWindow oWindow = new WbsWindow())
                oWindow.Select(3).Run("bbiStartWrkFlw_ItemClick");
            Press("tsbRefresh_Click");
            Press("tsmPreviewOnOff_Click");
            if (RelatedUi.Get<int>(oWs, "iWSPreview") != 1) Press("tsmPreviewOnOff_Click");
            oView.ClearSelection();
            oView.FocusedRowHandle = Enumerable.Range(0, oView.DataRowCount).Single(h => oView.GetDataRow(h)["TASK_ID"].ToString() == "3");
            oView.SelectRow(oView.FocusedRowHandle);
            ToolStripButton oSend = RelatedUi.Get<ToolStripButton>(RelatedUi.Get<frmWorkspacePreview>(oWs, "ofWFPreview"), "tsbSend");
            RelatedUi.Answering(oSend.PerformClick, RelatedUi.Press<Workflow.frmSendObject>("btnOK",
                f => { foreach (DataGridViewRow r in RelatedUi.Get<DataGridView>(f, "dgvRows").Rows) r.Selected = r.Cells["LOGIN_NAME"].Value.Equals("engineer"); }));
            Assert.Equal("admin,engineer", RelatedUi.Value("SELECT STRING_AGG(RH.SENT_TO, ',' ORDER BY RH.ROUTING_SUB_ID) FROM WF_RUN WR JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID WHERE WR.OBJECT_ID = 3 AND RH.STATUS = 0"));
        }

        [Fact]
        public void CheckOutAndCheckIn_MakeANewVersionOfTheTasksDocument()
        {
            string sVault = RelatedItemsTests.NewFile("P1001-ENG-CAL-0001.pdf", "%PDF calculation");
            RelatedUi.Query("UPDATE FILE_INDEX SET VAULT_PATH = '" + sVault + "' WHERE FILE_ID = 1 RETURNING 1");
            Press("monbiCheckOut_LinkClicked", RelatedUi.Press<Document.frmMultipleCheckOut>("btnOK"));
            Assert.Equal("admin", RelatedUi.Value("SELECT FI.COUT_BY FROM DOC_INFO DI JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID = 1"));

            Press("monbiCheckIn_LinkClicked", RelatedUi.Press<Document.frmMultipleCheckIn>("btnOK"));
            Assert.Equal("1,", RelatedUi.Value("SELECT DI.VERSION_NO || ',' || COALESCE(FI.COUT_BY, '') FROM DOC_INFO DI JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID = 1"));
        }

        /// <summary>A sheet (the columns of the Excel template, renamed as the dialog reads them) with one document row for task 2.</summary>
        private static DataTable Sheet(int iTaskId, string sSheetNo)
        {
            DataTable oDt = new DataTable();
            foreach (string s in "TASK_ID TASK_REVNO TASK_NAME DOC_NO REV_NO DOC_GENEALOGY_STRING DESCR CLIENT_DOC_NO VENDOR_DOC_NO SHEET_NUMBER NUMBER_OF_SHEETS FILE_PATH ROUTE_REQ STAGE_SELECT MESSAGE_NEXT_STAGE ERRORS".Split(' '))
                oDt.Columns.Add(s);
            foreach (string s in new[] { "DOC_VALID_SET", "DOC_ADDED_SER", "ROUTED_TASK_ROUT" }) oDt.Columns.Add(s, typeof(int));
            oDt.Rows.Add(iTaskId, 0, "Hydraulic calculations", "P1001-ENG-CAL-0001", "1", "DOC-->ENG-->CAL", "Pump curves", "", "", sSheetNo, 1,
                RelatedItemsTests.NewFile("pump-curves.pdf", "%PDF curves"), "NO", "", "");
            return oDt;
        }

        /// <summary>Imports the sheet in the dialog that "Attach documents from Excel" opens; returns the ERRORS column.</summary>
        private string Import(DataTable oSheet)
        {
            string sErrors = null;
            Press("attachDocumentsFromExcelTemplateToolStripMenuItem_Click", RelatedUi.Press<frmTaskAddDocument>("btnClose", f =>
            {
                RelatedUi.Get<DevExpress.XtraGrid.GridControl>(f, "grdAddDocument").DataSource = oSheet.DefaultView;
                RelatedUi.Call(f, "btnImport_Click", null, EventArgs.Empty);
                sErrors = string.Join("|", ((DataView)RelatedUi.Get<DevExpress.XtraGrid.GridControl>(f, "grdAddDocument").DataSource).ToTable().Rows.Cast<DataRow>().Select(r => r["ERRORS"]));
            }));
            return sErrors;
        }

        [Fact]
        public void AttachDocumentsFromExcel_AddsTheSheetsDocumentToItsTask()
        {
            // Only the resources of the calculation level may create its documents: admin joins them.
            RelatedUi.Query("INSERT INTO DP_LEVEL_DOC_RESOURCE_POOL (GENO_KEY, LOGIN_NAME, DURATION) VALUES (12, 'admin', 8) RETURNING 1");
            Assert.Equal(string.Empty, Import(Sheet(2, "2")));
            Assert.Equal("2,0,1,Pump curves", RelatedUi.Value("SELECT DI.SHEET_NO || ',' || WO.LINK_TYPE || ',' || DI.INT_REV_NO || ',' || DI.DOC_DESCRIPTION FROM DOC_INFO DI JOIN WBS_OBJECTS WO ON WO.OBJECT_ID = DI.IDOC_ID AND WO.OBJECT_TYPE = 0 WHERE WO.TASK_ID = 2 AND DI.IDOC_ID <> 1"));
        }

        /// <summary>
        /// A row for a task that is not in the workspace, or for a sheet that exists already, or of a level whose documents the
        /// user may not create, stops the import.
        /// </summary>
        [Fact]
        public void AttachDocumentsFromExcel_RowsInErrorStopTheImport()
        {
            DataTable oSheet = Sheet(3, "2");
            oSheet.Merge(Sheet(2, "1"));
            string[] saErrors = Import(oSheet).Split('|');

            Assert.Equal(new[] { "M_16882", "M_16887" }, saErrors.Select(s => s.Substring(0, 7)));
            Assert.EndsWith("M_16892", saErrors[1]);
            Assert.Equal("1", RelatedUi.Value("SELECT COUNT(*) FROM DOC_INFO"));
        }

        [Fact]
        public void CreateTransmittal_TransmitsTheTasksDocument()
        {
            Assert.Equal(new[] { "Transmittal P-1001-TRN-001 created." }, Press("tsmCreateTransmittal_Click", RelatedUi.Press<Transmittal.frmTransmittal>("btnOK")));
            Assert.Equal("P-1001-TRN-001,1,P1001-ENG-CAL-0001", RelatedUi.Value("SELECT TM.TRANS_NO || ',' || TD.IDOC_ID || ',' || TD.DOC_NO FROM TRANSMITTAL_MST TM JOIN TRANS_DOC_DET TD ON TD.TRANS_ID = TM.TRANS_ID"));
        }

        [Fact]
        public void AddToTimesheet_BooksHoursOnTheTask()
        {
            Press("tsmTimesheet_Click");
            Timesheet.frmWorkspaceDetails oSheet = Application.OpenForms.OfType<Timesheet.frmWorkspaceDetails>().Single();
            RelatedUi.Get<DataTable>(oSheet, "moDt").Rows[0]["HOURS"] = 3.5m;
            RelatedUi.Call(oSheet, "Save");

            Assert.Equal("3.5000,1", RelatedUi.Value("SELECT DURATION || ',' || ORDER_ID FROM TSHT_TIME_LOGS WHERE LOGIN_NAME = 'admin' AND TASK_ID = 2"));
        }

        [Fact]
        public void SendToPersonalFolder_PutsTheTaskIntoTheFolder()
        {
            Assert.Empty(Press("tsmSendToPFolder_Click"));
            Assert.Equal("1,2,1", string.Join(",", RelatedUi.Query("SELECT FOLDER_ID, OBJECT_ID, OBJECT_TYPE FROM PERSONAL_FOLDER_OBJECTS").Rows[0].ItemArray));
        }

        /// <summary>
        /// A property the last stage (Approve) of task 2's workflow team makes mandatory stops the completion of the task
        /// when the task has no row of property values at all, as it does when the value is empty.
        /// </summary>
        [Fact]
        public void Complete_WithAMandatoryPropertyButNoValuesRow_IsRefused()
        {
            RelatedUi.Query("INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, FIELD_NAME, IS_MANDATORY) VALUES (1, 'Purpose', 'PURPOSE', 1) RETURNING 1");
            RelatedUi.Query("INSERT INTO CUSTOM_OBJECT_TYPE_CHAR_LINK (CHAR_ID, FIELD_NAME, OBJECT_TYPE) VALUES (1, 'PURPOSE', 1) RETURNING 1");
            RelatedUi.Query("INSERT INTO CUSTOM_OBJ_TYPE_CLASS_LINK (CLASS_ID, FIELD_OBJECT_TYPE, OBJ_TYPE, OBJ_TYPE_ID, O_C_LINK_ID) VALUES (1, 1, 1, 4, 1) RETURNING 1");
            RelatedUi.Query("INSERT INTO CUSTOM_CLASS_WORKFLOW_LINK (CHAR_ID, CLASS_ID, DESTINATION_STAGE_ID, IS_MANDATORY, O_C_LINK_ID, SOURCE_STAGE_ID, WF_ID, WF_TEAM_ID) VALUES (1, 1, -1, 1, 1, 3, 1, 2) RETURNING 1");

            Assert.Contains("M_5889", Press("tsmComplete_Click"));
            Assert.Equal("0", RelatedUi.Value("SELECT STATUS FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID = 3"));
        }
    }
}
