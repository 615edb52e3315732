/*
 * Windows Forms dialogs for the document module: showing a document's properties, adding documents
 * from files, picking workflow teams and numbering templates, correspondence chores, batch check
 * out, check in and replace, and bulk field updates and attachments. Most windows derive from
 * frmPick, which shows a DataTable in the grid dgvRows, exposes the ticked rows as Selected and
 * offers btnOK and pnlButtons. The real work runs in a Click handler or in FormClosing once
 * DialogResult is OK, through DocumentTools, DocVault and the Db helpers, whose SQL takes numbered
 * {n} placeholders. Callers read the outcome from return codes (1 success, 0 cancelled, negative
 * failure) or from properties such as DocumentID, iAssignSuccess and oDS. A Tools passed by ref is
 * first copied into a local, because C# lambdas cannot capture ref parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Shared;
using ModuleKit;

namespace Document
{
    #region Internal windows

    /// <summary>A document's properties, with buttons to open its file (or the associated file) and to route it when it waits on the user.</summary>
    internal class frmDocumentDetails : frmPick
    {
        /// <summary>
        /// Private, so ShowDocument is the only way to build this window.
        /// </summary>
        private frmDocumentDetails(string sCaption, DataTable dtProps) : base(sCaption, dtProps, false, true) { }

        /// <summary>Shows the window; 1 when shown, -1 when the document could not be read.</summary>
        internal static int ShowDocument(Tools oTools, int iDocId, DataSet dsWorkflow, int iFileId, ref string sErr)
        {
            // DocumentTools and the workflow search receive this local copy by ref, and both
            // button handlers capture it.
            Tools o = oTools;
            DocumentTools oDocTools = new DocumentTools(ref o);
            DataSet oDs = null;
            // Any return other than 1 is passed up as -1, with sErr as Get_DocumentDetails left
            // it.
            if (oDocTools.Get_DocumentDetails(iDocId, ref oDs, ref sErr) != 1) return -1;
            // An empty result is a failure too, with its own message, since the caption and the
            // property list both need row 0.
            if (!Db.HasRows(oDs)) { sErr = "Document " + iDocId + " not found."; return -1; }
            DataTable oProps = new DataTable();
            oProps.Columns.Add("PROPERTY", typeof(string));
            oProps.Columns.Add("VALUE", typeof(string));
            // Turns the first details row into one PROPERTY/VALUE row per column. For example,
            // columns DOC_NO "A-1" and SHEET_NO "2" give the rows (DOC_NO, A-1) and (SHEET_NO, 2).
            // A DBNull value shows as an empty string.
            foreach (DataColumn oCol in oDs.Tables[0].Columns) oProps.Rows.Add(oCol.ColumnName, oDs.Tables[0].Rows[0][oCol].ToString());
            // The caption reads DOC_NO, so the details set has to carry that column.
            using (frmDocumentDetails oFrm = new frmDocumentDetails("Document " + oDs.Tables[0].Rows[0]["DOC_NO"], oProps))
            {
                Button btnOpen = new Button { Text = "Open", AutoSize = true };
                btnOpen.Click += (s, e) =>
                {
                    string sMsg = string.Empty;
                    // A positive file id opens that stored file through DocVault. Otherwise the
                    // document itself is shown through DocumentTools.View. Only a return of 1
                    // counts as success, and any other value shows the message that was returned.
                    int iRet = iFileId > 0 ? DocVault.Open(o, iFileId, ref sMsg) : oDocTools.View(iDocId, ref sMsg, -1, -1);
                    if (iRet != 1) MessageBox.Show(sMsg, o.ApplicationName);
                };
                oFrm.pnlButtons.Controls.Add(btnOpen);
                // The Route button is offered only when the caller passed a workflow set that has
                // rows.
                if (Db.HasRows(dsWorkflow))
                {
                    Button btnRoute = new Button { Text = "Route", AutoSize = true };
                    btnRoute.Click += (s, e) =>
                    {
                        string sMsg = string.Empty;
                        int iCancel = 0;
                        // Opens the Send tab of the workflow window with its UI. A non-1 return
                        // shows the message. A completed send that was not cancelled (iCancel
                        // still 0) closes the details window.
                        if (new Workflow.CommonSearch(ref o).ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Send, dsWorkflow, Workflow.cWorkFlow.SendUIOption.UI, ref iCancel, ref sMsg) != 1)
                            MessageBox.Show(sMsg, o.ApplicationName);
                        else if (iCancel == 0) oFrm.Close();
                    };
                    oFrm.pnlButtons.Controls.Add(btnRoute);
                }
                // Modal. ShowDocument returns 1 once the window closes, whichever buttons were
                // used.
                oFrm.ShowDialog();
            }
            return 1;
        }
    }

    /// <summary>Bulk update of the receipt details of documents: internal approval status, agency transmittal number and receipt date.</summary>
    internal class frmReceiptDetails : frmPick
    {
        /// <summary>
        /// A blank status leaves the stored status as it is, because Edit sends null and the UPDATE
        /// keeps the old value.
        /// </summary>
        private readonly TextBox txtStatus = new TextBox { Width = 120 };
        private readonly TextBox txtTransNo = new TextBox { Width = 160 };
        /// <summary>
        /// The check box makes the date optional: when it is unticked, the stored receipt date is
        /// kept.
        /// </summary>
        private readonly DateTimePicker dtpReceipt = new DateTimePicker { Width = 160, ShowCheckBox = true };

        private frmReceiptDetails(DataTable dtDocs) : base("Receipt details", dtDocs, false, false)
        {
            FlowLayoutPanel pnl = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            pnl.Controls.AddRange(new Control[] { new Label { Text = "Internal status", AutoSize = true }, txtStatus, new Label { Text = "Transmittal no.", AutoSize = true }, txtTransNo,
                new Label { Text = "Receipt date", AutoSize = true }, dtpReceipt });
            Controls.Add(pnl);
            // WinForms docks controls from the back of the z-order to the front. Bringing the
            // panel and then the grid forward makes the grid the last one laid out, so it takes
            // the space the bottom panels leave.
            pnl.BringToFront();
            dgvRows.BringToFront();
            btnOK.Text = "Update all";
        }

        /// <summary>Shows the documents and saves the entered details on all of them (1; also 1 when cancelled: the callers report any other value as an error).</summary>
        internal static int Edit(Tools oTools, DataTable dtDocs, ref string sErr)
        {
            using (frmReceiptDetails oFrm = new frmReceiptDetails(dtDocs))
            {
                // Cancelling returns 1 without touching the database, so the callers do not report
                // it as an error.
                if (oFrm.ShowDialog() != DialogResult.OK) return 1;
                // Every row of dtDocs is updated, not only the ticked ones. The ids are read from
                // IDOC_ID.
                List<int> lstDocs = dtDocs.AsEnumerable().Select(r => Db.Col(r, "IDOC_ID")).ToList();
                // Each detail is wrapped in COALESCE, so a null parameter keeps the column's
                // value. For example, status "A", a blank transmittal and an unticked date change
                // only INT_APPR_STATUS_CODE. LAST_EDITED_BY and LAST_EDITED_ON are set on every
                // call. Edit returns Db.Run's result.
                return Db.Run(oTools, ref sErr,
                    "UPDATE DOC_INFO SET INT_APPR_STATUS_CODE = COALESCE({1}, INT_APPR_STATUS_CODE), EXT_AGENCY_TRN_NO = COALESCE({2}, EXT_AGENCY_TRN_NO), " +
                    "EXT_AGENCY_TRN_RCPT_DATE = COALESCE({3}, EXT_AGENCY_TRN_RCPT_DATE), LAST_EDITED_BY = {4}, LAST_EDITED_ON = {5} WHERE IDOC_ID IN ({0})",
                    lstDocs, oFrm.txtStatus.Text.Trim().Length > 0 ? oFrm.txtStatus.Text.Trim() : null, oFrm.txtTransNo.Text.Trim().Length > 0 ? oFrm.txtTransNo.Text.Trim() : null,
                    oFrm.dtpReceipt.Checked ? (object)oFrm.dtpReceipt.Value.Date : null, oTools.LoginName, Db.Now(oTools));
            }
        }
    }

    #endregion

    #region Adding documents

    /// <summary>
    /// Adds several documents at once: the user picks files, each becomes a document (of the genealogy of the input row) and, for a
    /// task, is linked to it. The added documents are listed in a DOCUMENTS table (IDOC_ID, DOC_NO, FILE_NAME, DOCUMENT_ADDED).
    /// </summary>
    public class frmBulkDocumentHandling : Form
    {
        /// <summary>
        /// Session handed to each DocumentTools and Db call.
        /// </summary>
        private Tools oTools;
        /// <summary>
        /// Tasks given to the constructor. Tasks falls back on them when the inputs have no TASK_ID
        /// column.
        /// </summary>
        private DataSet moDsTasks;

        /// <summary>
        /// TaskRelated leaves the linking to the caller. ADD_NEW_CORRPONDENCE files mails through
        /// AddMailFile instead of AddDocument.
        /// </summary>
        public WBizLogics.CEnum.MultipleDocumentAccessMode AccessMode { get; set; }
        public WBizLogics.CEnum.MultipleDocumentAccessMode ECallFrom { get; set; }
        /// <summary>
        /// Set by the first ShowWindow: true when documents were linked here to at least one task
        /// and at least one file was added.
        /// </summary>
        public bool bAddTaskRelatedDoc { get; private set; }
        public bool bBulkAttachDocsToMultyTasks { get; set; }
        public bool bFromTaskRelatedItem { get; set; }
        public bool bWBSBulkAddRlatedItmUI { get; set; }
        public bool CalledForTask { get; set; }
        public int iTaskIdtoInheritCustomProp { get; set; } = -1;
        public int iWbsId { get; set; } = -1;
        public DataSet MapFields { get; set; }
        public DataSet oDsMapFields { get; set; }
        /// <summary>
        /// Project used by the Add files button, and passed to Db.Col together with the input row's
        /// ORDER_ID.
        /// </summary>
        public int OrderID { get; set; } = -1;

        /// <summary>
        /// A ref argument needs a variable, so the static field oNoTasks is passed. Nothing here
        /// assigns it, so it stays null and the window has no constructor tasks.
        /// </summary>
        public frmBulkDocumentHandling(ref Tools oTools) : this(ref oTools, ref oNoTasks) { }
        private static DataSet oNoTasks;

        /// <summary>Creates the window for the tasks of <paramref name="dsTasks"/> (TASK_ID), which all get the documents.</summary>
        public frmBulkDocumentHandling(ref Tools oTools, ref DataSet dsTasks)
        {
            this.oTools = oTools;
            moDsTasks = dsTasks;
            Text = "Add documents";
            Size = new Size(700, 420);
            DataGridView dgv = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells };
            Button btnAdd = new Button { Text = "Add files...", Dock = DockStyle.Bottom };
            btnAdd.Click += (s, e) =>
            {
                // The button builds an input set holding only ORDER_ID. The files therefore get no
                // genealogy or number from the inputs, and their tasks come from the constructor.
                DataSet oDs = new DataSet();
                DataTable oIn = new DataTable();
                oIn.Columns.Add("ORDER_ID", typeof(int));
                oIn.Rows.Add(OrderID);
                oDs.Tables.Add(oIn);
                string sErr = string.Empty;
                bool bPrevent = false;
                // A negative result (at least one file failed) shows sErr. A cancelled file dialog
                // (0) says nothing.
                if (ShowWindow(ref oDs, -1, string.Empty, -1, string.Empty, ref sErr, ref bPrevent) < 0) MessageBox.Show(sErr, this.oTools.ApplicationName);
                // The grid shows the DOCUMENTS table of the latest run, replacing the one before
                // it.
                if (oDs.Tables.Contains("DOCUMENTS")) dgv.DataSource = oDs.Tables["DOCUMENTS"];
            };
            Controls.Add(dgv);
            Controls.Add(btnAdd);
        }

        /// <summary>Tasks the documents go to: the input rows' TASK_ID, the tasks handed to the constructor, or none.</summary>
        private List<int> Tasks(DataSet dsInputs)
        {
            // The input rows win when they carry a TASK_ID column, even if the constructor got
            // tasks. Otherwise the constructor's set is used, and failing that, no tasks.
            IEnumerable<DataRow> oRows = Db.HasRows(dsInputs) && dsInputs.Tables[0].Columns.Contains("TASK_ID") ? dsInputs.Tables[0].Rows.Cast<DataRow>()
                : Db.HasRows(moDsTasks) ? moDsTasks.Tables[0].Rows.Cast<DataRow>() : Enumerable.Empty<DataRow>();
            // Drops ids of 0 or below and repeats. For example, TASK_ID values 5, 5, 0 and 8 give
            // [5, 8].
            return oRows.Select(r => Db.Col(r, "TASK_ID")).Where(i => i > 0).Distinct().ToList();
        }

        /// <summary>
        /// Adds documents from files the user picks, with the genealogy, numbers and project of the first input row (DOC_GENO_KEY, DOC_NO,
        /// ORDER_ID, TASK_ID). In the task-related mode the caller links them; else they are linked to the tasks here.
        /// </summary>
        public int ShowWindow(ref DataSet dsInputs, int iRevId, string sRevNo, int iIntRevNo, string sExtRevNo, ref string sErr, ref bool bPreventWorkflow)
        {
            using (OpenFileDialog oDlg = new OpenFileDialog { Multiselect = true, Title = Text })
            {
                // Cancelling the file dialog returns 0 and leaves dsInputs unchanged.
                if (oDlg.ShowDialog() != DialogResult.OK) return 0;
                // Only the first input row is read. It is null when there are no inputs.
                DataRow oIn = Db.HasRows(dsInputs) ? dsInputs.Tables[0].Rows[0] : null;
                DataTable oDocs = new DataTable("DOCUMENTS");
                oDocs.Columns.Add("IDOC_ID", typeof(int));
                oDocs.Columns.Add("DOC_NO", typeof(string));
                oDocs.Columns.Add("FILE_NAME", typeof(string));
                oDocs.Columns.Add("DOCUMENT_ADDED", typeof(int));
                // OBJECT_ID repeats IDOC_ID for callers that look documents up by object id.
                oDocs.Columns.Add("OBJECT_ID", typeof(int));
                Tools o = oTools;
                DocumentTools oDocTools = new DocumentTools(ref o);
                bool bLinkHere = AccessMode != WBizLogics.CEnum.MultipleDocumentAccessMode.TaskRelated;
                // In the task-related mode the list stays empty, so each add call gets -1 as its
                // task.
                List<int> lstTasks = bLinkHere ? Tasks(dsInputs) : new List<int>();
                // Read once. Every file goes to the same project.
                int iOrder = Db.Col(oIn, "ORDER_ID", OrderID);
                foreach (string sFile in oDlg.FileNames)
                {
                    int iDoc = -1;
                    // The input's DOC_NO is used only when a single file was picked. With several
                    // files each add gets null, so one number is not given to several documents.
                    string sDocNo = oDlg.FileNames.Length == 1 ? Db.Str(oIn, "DOC_NO") : null;
                    // The first task goes to the add call itself. Any further tasks are linked in
                    // the loop below.
                    int iRet = AccessMode == WBizLogics.CEnum.MultipleDocumentAccessMode.ADD_NEW_CORRPONDENCE
                        ? oDocTools.AddMailFile(lstTasks.Count > 0 ? lstTasks[0] : -1, -1, iOrder, Db.Col(oIn, "DOC_GENO_KEY"), sDocNo, sFile, -1, ref iDoc, ref sErr)
                        : oDocTools.AddDocument(lstTasks.Count > 0 ? lstTasks[0] : -1, -1, iOrder, Db.Col(oIn, "DOC_GENO_KEY"), sDocNo, Db.Str(oIn, "CLIENT_DOC_NO"),
                            Db.Str(oIn, "VENDOR_DOC_NO"), null, 0, false, sFile, null, null, ref iDoc, ref sErr);
                    if (iRet == 1)
                    {
                        // Links the new document to the second and later tasks. For example, tasks
                        // [5, 8, 9] link 5 through the add call and insert WBS_OBJECTS rows for 8
                        // and 9.
                        for (int i = 1; i < lstTasks.Count; i++)
                        {
                            // Copies the task's current TASK_REVNO from WBS_DETAILS. OBJECT_TYPE 0
                            // and LINK_TYPE 0 are the codes frmBulkAttachSpector.Docs looks for
                            // when it finds a task's documents.
                            Db.Run(oTools, ref sErr, "INSERT INTO WBS_OBJECTS (TASK_ID, TASK_REV_NO, OBJECT_TYPE, OBJECT_ID, LINK_TYPE, WEIGHTAGE, PERCENTAGE_PROGRESS, WORK_PERCENT, LAST_EDITED_BY, LAST_EDITED_ON) " +
                                "SELECT TASK_ID, TASK_REVNO, 0, {1}, 0, 0, 0, 0, {2}, {3} FROM WBS_DETAILS WHERE TASK_ID = {0}", lstTasks[i], iDoc, oTools.LoginName, Db.Now(oTools));
                        }
                    }
                    // The number is read back from DOC_INFO so the list shows the number the add
                    // stored. A failed file still gets a row, with iDoc as the add left it and
                    // DOCUMENT_ADDED 0.
                    oDocs.Rows.Add(iDoc, Convert.ToString(Db.Scalar(oTools, ref sErr, "SELECT DOC_NO FROM DOC_INFO WHERE IDOC_ID = {0}", iDoc)), Path.GetFileName(sFile), iRet == 1 ? 1 : 0, iDoc);
                }
                // dsInputs is a ref parameter, so a set created here reaches the caller.
                if (dsInputs == null) dsInputs = new DataSet();
                // Removing an earlier DOCUMENTS table first means the caller always reads this
                // run's list.
                if (dsInputs.Tables.Contains("DOCUMENTS")) dsInputs.Tables.Remove("DOCUMENTS");
                dsInputs.Tables.Add(oDocs);
                bAddTaskRelatedDoc = bLinkHere && lstTasks.Count > 0 && oDocs.Select("DOCUMENT_ADDED = 1").Length > 0;
                // Returns 1 only when every picked file was added. One failure makes it -1 even
                // though the other documents exist, and sErr holds whatever the last failing call
                // wrote.
                return oDocs.Select("DOCUMENT_ADDED = 0").Length == 0 ? 1 : -1;
            }
        }

        /// <summary>Adds documents of a project (and revision) from files the user picks and links them to the task.</summary>
        public int ShowWindow(int iOrderId, string sOrderNo, string sExtRevNo, int iIntRevNo, int iRevId, int iLinkType, int iTaskId, int iTaskRevNo, int iDocGen, ref string sErr)
        {
            // Packs the arguments into a one-row input with ORDER_ID, TASK_ID and DOC_GENO_KEY.
            // Because TASK_ID is present, Tasks links the documents to iTaskId when it is
            // positive.
            DataSet oDs = new DataSet();
            DataTable oIn = new DataTable();
            oIn.Columns.Add("ORDER_ID", typeof(int));
            oIn.Columns.Add("TASK_ID", typeof(int));
            oIn.Columns.Add("DOC_GENO_KEY", typeof(int));
            oIn.Rows.Add(iOrderId, iTaskId, iDocGen);
            oDs.Tables.Add(oIn);
            bool bPrevent = false;
            return ShowWindow(ref oDs, iRevId, sExtRevNo, iIntRevNo, sExtRevNo, ref sErr, ref bPrevent);
        }
    }

    /// <summary>Adds one document (from the given or a picked file) with the number entered; DocumentID gets its id.</summary>
    public class frmAddDocument : Form
    {
        /// <summary>
        /// Only ordinary documents read the sheet. AddMailFile has no sheet argument.
        /// </summary>
        private readonly TextBox txtDocNo = new TextBox { Width = 220 };
        private readonly TextBox txtSheet = new TextBox { Width = 80 };
        private readonly TextBox txtFile = new TextBox { Width = 320 };

        public int CalledForCorrespondence { get; set; }
        public int CalledForTask { get; set; }
        public int CallingFromWorksspace { get; set; }
        /// <summary>
        /// Stays -1 until OK has added a document.
        /// </summary>
        public int DocumentID { get; private set; } = -1;
        /// <summary>
        /// Reads and writes the text box itself, so a number set before showing appears in the
        /// window.
        /// </summary>
        public string DocumentNo { get { return txtDocNo.Text; } set { txtDocNo.Text = value; } }
        public int IsTaskDocument { get; set; }
        public int MailDirection { get; set; } = -1;
        public int OrderID { get; set; } = -1;
        public string OrderNo { get; set; }
        public int TaskID { get; set; } = -1;
        public int TaskRevNo { get; set; } = -1;

        /// <summary>Creates the window on a Tools of its own (made from the settings), for a file to pick.</summary>
        public frmAddDocument() : this(ref oOwnTools, null, Shared.Enumerators.AddFileType.File) { }
        private static Tools oOwnTools = new Tools();

        /// <summary>Creates the window for the file (or folder) <paramref name="sFilePath"/>.</summary>
        public frmAddDocument(ref Tools oTools, string sFilePath, Shared.Enumerators.AddFileType eAddFileType)
        {
            // Local copy so the OK handler can capture it.
            Tools o = oTools;
            Text = "Add document";
            Size = new Size(460, 190);
            StartPosition = FormStartPosition.CenterParent;
            txtFile.Text = sFilePath ?? string.Empty;
            Button btnBrowse = new Button { Text = "...", Width = 30 };
            // AskFile returning null means nothing was picked, and the current path is kept.
            btnBrowse.Click += (s, e) => { string sPath = DocVault.AskFile(Text); if (sPath != null) txtFile.Text = sPath; };
            // Cancel closes the modal window through its DialogResult. OK closes only when the add
            // succeeds.
            Button btnOK = new Button { Text = "OK" }, btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            btnOK.Click += (s, e) =>
            {
                string sErr = string.Empty;
                int iDoc = -1;
                DocumentTools oDocTools = new DocumentTools(ref o);
                // CalledForCorrespondence 1 files a mail with MailDirection. Any other value adds
                // a document with the sheet. In both cases the task is passed only when
                // CalledForTask is 1, otherwise -1.
                int iRet = CalledForCorrespondence == 1
                    ? oDocTools.AddMailFile(CalledForTask == 1 ? TaskID : -1, TaskRevNo, OrderID, -1, txtDocNo.Text.Trim(), txtFile.Text.Trim(), MailDirection, ref iDoc, ref sErr)
                    : oDocTools.AddDocument(CalledForTask == 1 ? TaskID : -1, TaskRevNo, OrderID, -1, txtDocNo.Text.Trim(), null, null, txtSheet.Text.Trim(), 0,
                        false, txtFile.Text.Trim(), null, null, ref iDoc, ref sErr);
                // A failure shows the message and keeps the window open so the entries can be
                // corrected.
                if (iRet < 0) { MessageBox.Show(sErr, o.ApplicationName); return; }
                // A result of 0 keeps the window open without a message.
                if (iRet == 0) return;
                DocumentID = iDoc;
                // Setting DialogResult on a modal form closes it, and the caller then reads
                // DocumentID.
                DialogResult = DialogResult.OK;
            };
            FlowLayoutPanel pnl = new FlowLayoutPanel { Dock = DockStyle.Fill };
            pnl.Controls.AddRange(new Control[] { new Label { Text = "File", Width = 80 }, txtFile, btnBrowse, new Label { Text = "Document no.", Width = 80 }, txtDocNo,
                new Label { Text = "Sheet", Width = 40 }, txtSheet, btnOK, btnCancel });
            Controls.Add(pnl);
            CancelButton = btnCancel;
        }
    }

    #endregion

    #region Workflow and numbering

    /// <summary>
    /// Picks the workflow team for a task (or for each row of a table of tasks, which get PROCESS_STATUS/ERROR_MSG). iAssignSuccess is
    /// 1 when a team was chosen; BypassOnStartWorkFlow tells whether the first stage is bypassed.
    /// </summary>
    public class frmAssignWF : frmPick
    {
        /// <summary>
        /// Read into BypassOnStartWorkFlow only when the window closes with a team picked.
        /// </summary>
        private readonly CheckBox chkBypass = new CheckBox { Text = "Bypass the first stage on start", AutoSize = true };
        /// <summary>
        /// The caller's table in bulk mode. It is the same object, so the columns and values
        /// written at closing are seen by the caller.
        /// </summary>
        private DataTable moDtTasks;

        public bool bIsMultipleAssign { get; set; }
        public bool BypassOnStartWorkFlow { get; private set; }
        public int iAreaCodeId { get; set; }
        /// <summary>
        /// 0 when cancelled or nothing was picked, 1 when a team was chosen and every task started,
        /// -1 when any task failed.
        /// </summary>
        public int iAssignSuccess { get; private set; }
        public int iOrderID { get; set; }
        public int iSystemId { get; set; }
        /// <summary>
        /// A value set before showing preselects that team. The chosen team is written here on
        /// closing.
        /// </summary>
        public int iWorkFlowTeamID { get; set; } = -1;
        /// <summary>
        /// When false, teams with at least one external stage (HAS_EXTERNAL above 0) are hidden.
        /// </summary>
        public bool ShowWorkflowsWithExternalStages { get; set; } = true;
        public string sObjectType { get; set; } = "TSK";
        public string sTeamName { get; set; } = string.Empty;
        public int TaskID { get; set; } = -1;

        /// <summary>Team for one task of the project.</summary>
        public frmAssignWF(int iOrderId, int iGenealogyId, ref Tools oTools) : this(null, oTools) { iOrderID = iOrderId; }

        /// <summary>Team for the tasks of <paramref name="dtTasks"/>.</summary>
        public frmAssignWF(ref DataTable dtTasks, ref Tools oTools) : this(dtTasks, oTools) { }

        /// <summary>
        /// This constructor takes Tools by value, so the handlers can capture oTools. The team list
        /// is loaded here, before the caller sets any property, which is why the filtering waits
        /// for Shown.
        /// </summary>
        private frmAssignWF(DataTable dtTasks, Tools oTools) : base("Assign workflow", Teams(oTools), false)
        {
            moDtTasks = dtTasks;
            pnlButtons.Controls.Add(chkBypass);
            Shown += (s, e) =>
            {
                // Runs after the caller's property setters. It selects the row of iWorkFlowTeamID
                // and hides the external-stage teams when they are not wanted. For example, a team
                // with HAS_EXTERNAL 2 disappears when ShowWorkflowsWithExternalStages is false.
                foreach (DataGridViewRow r in dgvRows.Rows)
                {
                    if (r.DataBoundItem is DataRowView v && Db.Col(v.Row, "WF_TEAM_ID") == iWorkFlowTeamID) { r.Selected = true; dgvRows.CurrentCell = r.Cells[0]; }
                    if (!ShowWorkflowsWithExternalStages && r.DataBoundItem is DataRowView w && Db.Col(w.Row, "HAS_EXTERNAL", 0) > 0) r.Visible = false;
                }
            };
            FormClosing += (s, e) =>
            {
                // Any close other than OK leaves the team properties as they were.
                if (DialogResult != DialogResult.OK) { iAssignSuccess = 0; return; }
                DataTable oPicked = Selected;
                if (oPicked.Rows.Count == 0) { iAssignSuccess = 0; return; }
                // Only the first picked row counts.
                iWorkFlowTeamID = Db.Col(oPicked.Rows[0], "WF_TEAM_ID");
                sTeamName = oPicked.Rows[0]["WF_TEAM_NAME"].ToString();
                BypassOnStartWorkFlow = chkBypass.Checked;
                iAssignSuccess = 1;
                // The one task of the task window (TaskID) takes the team and starts its workflow as a task of the bulk assignment does.
                if (moDtTasks == null && TaskID > 0) moDtTasks = new DataTable { Columns = { { "TASK_ID", typeof(int) } }, Rows = { { TaskID } } };
                if (moDtTasks != null)
                {
                    // Adds the result columns when they are missing, so every row can carry a
                    // status, a message and the team.
                    if (!moDtTasks.Columns.Contains("PROCESS_STATUS")) moDtTasks.Columns.Add("PROCESS_STATUS", typeof(int));
                    if (!moDtTasks.Columns.Contains("ERROR_MSG")) moDtTasks.Columns.Add("ERROR_MSG", typeof(string));
                    if (!moDtTasks.Columns.Contains("WF_TEAM_ID")) moDtTasks.Columns.Add("WF_TEAM_ID", typeof(int));
                    Nucleus_GateWay.cWorkBreakdownStructure oWbs = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                    foreach (DataRow r in moDtTasks.Rows)
                    {
                        // Each row starts out marked as a success with the chosen team, so a row
                        // the loop skips still reports the team.
                        r["PROCESS_STATUS"] = 1; r["ERROR_MSG"] = string.Empty; r["WF_TEAM_ID"] = iWorkFlowTeamID;
                        // In bulk mode without bIsMultipleAssign the rows only record the team. No
                        // workflow is started and WBS_DETAILS is not changed, so the caller
                        // applies the team itself.
                        if (!bIsMultipleAssign && TaskID <= 0) continue;
                        // Each task takes the team and its workflow starts for the task's resources; a failure stays on the row.
                        try
                        {
                            int iTask = Db.Col(r, "TASK_ID");
                            string sErr = string.Empty;
                            // The workflow is started with the stage resources of this task and
                            // team first. After that, WBS_DETAILS stores the team, and a non-1
                            // result from that update is raised as an exception so the catch below
                            // records it.
                            oWbs.StartRunFor(iTask, iWorkFlowTeamID, oWbs.StageResources(iTask, iWorkFlowTeamID).Rows.Cast<DataRow>().ToArray(), null);
                            if (Db.Run(oTools, ref sErr, "UPDATE WBS_DETAILS SET WF_TEAM_ID = {0} WHERE TASK_ID = {1}", iWorkFlowTeamID, iTask) != 1) throw new Exception(sErr);
                        }
                        catch (Exception oEx)
                        {
                            // Marks this row and the overall result as failed, and the loop goes
                            // on with the next task.
                            r["PROCESS_STATUS"] = -1; r["ERROR_MSG"] = oEx.Message; iAssignSuccess = -1;
                            // The single-task window shows the message at once. Bulk callers read
                            // ERROR_MSG from the rows.
                            if (TaskID > 0) MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            };
        }

        /// <summary>
        /// HAS_EXTERNAL counts each team's stages of STAGE_TYPE 1. A null result becomes an empty
        /// table so the base window always gets a table.
        /// </summary>
        private static DataTable Teams(Tools oTools)
        {
            string sErr = string.Empty;
            return Db.Table(oTools, ref sErr, "SELECT WT.WF_TEAM_ID, WT.WF_TEAM_NAME, (SELECT COUNT(*) FROM WF_TEAM_STAGE_DET SD WHERE SD.WF_TEAM_ID = WT.WF_TEAM_ID AND SD.STAGE_TYPE = 1) AS HAS_EXTERNAL " +
                "FROM WF_TEAM_MST WT ORDER BY WT.WF_TEAM_NAME") ?? new DataTable();
        }
    }

    /// <summary>
    /// Document numbers for several tasks at once: the user picks a numbering template; each task (TASK_ID) without a number gets the
    /// next number of it (DOC_NO). iUpdatedValues is 1 when numbers were saved.
    /// </summary>
    public class frmBulknumberingOption : frmPick
    {
        private Tools oTools;
        private readonly DataSet moDsTasks;

        public bool bFromProjTask { get; set; }
        public bool bHasProjectType { get; set; }
        /// <summary>
        /// Passed to the generator as the project of each number.
        /// </summary>
        public int iOrderID { get; set; } = -1;
        /// <summary>
        /// Set to 1 after the first task whose number was saved. Earlier tasks keep their numbers
        /// even if a later one fails.
        /// </summary>
        public int iUpdatedValues { get; private set; }
        /// <summary>
        /// Sent to the template as PROJ_NO.
        /// </summary>
        public string sOrderNo { get; set; } = string.Empty;

        /// <summary>Creates the window for the tasks of <paramref name="dsTasks"/>.</summary>
        public frmBulknumberingOption(ref Tools oTools, DataSet dsTasks) : base("Numbering templates", Templates(oTools), false)
        {
            this.oTools = oTools;
            moDsTasks = dsTasks;
            btnOK.Text = "Generate";
            FormClosing += (s, e) =>
            {
                // Does nothing when the window was cancelled, no template was picked or there are
                // no tasks.
                if (DialogResult != DialogResult.OK || Selected.Rows.Count == 0 || !Db.HasRows(moDsTasks)) return;
                // Only the first picked template is used.
                int iTemplate = Db.Col(Selected.Rows[0], "TMPL_ID");
                Tools o = this.oTools;
                NumberGenerator.NumberGen oGen = new NumberGenerator.NumberGen(ref o);
                string sErr = string.Empty;
                foreach (DataRow oTask in moDsTasks.Tables[0].Rows)
                {
                    // Builds the field values the template may use, one map per task. For example:
                    // PROJ_NO "P-100", TASK_NAME "Pump" and the current login name.
                    DataSet oMap = new DataSet();
                    DataTable oFields = new DataTable();
                    oFields.Columns.Add("FIELD_NAME", typeof(string));
                    oFields.Columns.Add("VALUE", typeof(string));
                    oFields.Rows.Add("PROJ_NO", sOrderNo);
                    oFields.Rows.Add("TASK_NAME", Db.Str(oTask, "TASK_NAME"));
                    oFields.Rows.Add("LOGIN_NAME", this.oTools.LoginName);
                    oMap.Tables.Add(oFields);
                    DataSet oGrp = new DataSet();
                    int iUsed = 0;
                    // Asks for one number. The first failure stops the loop, and later tasks get
                    // no number.
                    if (oGen.Generate(iTemplate, "TEMPLATE", iOrderID, 1, oMap, Type.Missing, ref oGrp, ref sErr, ref iUsed, false) != 1) break;
                    // The new number is in the first row of table 1.
                    string sNo = oGrp.Tables[1].Rows[0]["GENERATED_NO"].ToString();
                    DataSet oCommit = new DataSet();
                    // A DataTable can belong to only one DataSet, so table 0 is copied before it
                    // is added to the set that Update_Status receives.
                    oCommit.Tables.Add(oGrp.Tables[0].Copy());
                    oGen.Update_Status(oCommit);
                    // Records the number against the task as a WBS object of the template.
                    oGen.Update_ObjectInfo(iTemplate, sNo, Db.Col(oTask, "TASK_ID"), Shared.NucleusEnumerators.Nucleus_Objects.WBS);
                    // Saves the number on the task. A non-1 result stops the loop.
                    if (Db.Run(this.oTools, ref sErr, "UPDATE WBS_DETAILS SET DOC_NO = {0}, LAST_EDITED_BY = {1}, LAST_EDITED_ON = {2} WHERE TASK_ID = {3}",
                        sNo, this.oTools.LoginName, Db.Now(this.oTools), Db.Col(oTask, "TASK_ID")) != 1) break;
                    iUpdatedValues = 1;
                }
                // sErr is shared by the whole loop, so a message left by the last failing call is
                // shown once.
                if (sErr.Length > 0) MessageBox.Show(sErr, this.oTools.ApplicationName);
            };
        }

        /// <summary>
        /// Template list shown for picking. A null result becomes an empty table.
        /// </summary>
        private static DataTable Templates(Tools oTools)
        {
            string sErr = string.Empty;
            return Db.Table(oTools, ref sErr, "SELECT TMPL_ID, TMPL_DESC, PATTERN, NEXT_NO FROM NUM_TEMPLATE ORDER BY TMPL_DESC") ?? new DataTable();
        }
    }

    #endregion

    #region Correspondence

    /// <summary>Renames the caption of a correspondence group of a task (DOC_CORRESPONDENCE.GROUP_CAPTION).</summary>
    public class frmEditCorrGroupHeader : Form
    {
        private readonly TextBox txtCaption = new TextBox { Dock = DockStyle.Top };
        /// <summary>
        /// The caption as it was set. The rename uses it to find the rows to change.
        /// </summary>
        private string msOldCaption = string.Empty;

        public int iObjectId { get; set; } = -1;
        public int iObjectType { get; set; }
        /// <summary>
        /// The setter records the original caption and shows it. The getter returns the edited
        /// text.
        /// </summary>
        public string sHeaderCaption { get { return txtCaption.Text; } set { msOldCaption = value ?? string.Empty; txtCaption.Text = msOldCaption; } }

        /// <summary>Creates the window on the shared Tools.</summary>
        public frmEditCorrGroupHeader(ref Tools oTools)
        {
            Tools o = oTools;
            Text = "Group caption";
            Size = new Size(380, 110);
            StartPosition = FormStartPosition.CenterParent;
            Button btnOK = new Button { Text = "OK", Dock = DockStyle.Bottom };
            btnOK.Click += (s, e) =>
            {
                string sErr = string.Empty;
                // Renames every correspondence of task iObjectId whose caption equals the old one.
                // For example, old "Inbound" and new "Client mail" change all of that task's
                // "Inbound" rows together.
                if (Db.Run(o, ref sErr, "UPDATE DOC_CORRESPONDENCE SET GROUP_CAPTION = {0} WHERE GROUP_CAPTION = {1} AND CORR_ID IN (SELECT CORR_ID FROM TASK_CORRESPONDENCE WHERE TASK_ID = {2})",
                    txtCaption.Text.Trim(), msOldCaption, iObjectId) != 1) { MessageBox.Show(sErr, o.ApplicationName); return; }
                // The window closes as OK only after Db.Run returns 1. A failure keeps it open
                // with the message.
                DialogResult = DialogResult.OK;
            };
            Controls.Add(txtCaption);
            Controls.Add(btnOK);
            // Enter confirms the rename.
            AcceptButton = btnOK;
        }
    }

    /// <summary>Sends a notice of a correspondence item to the users picked (WF_NOTIFICATION_QUEUE).</summary>
    public class frmCorrNotification : frmPick
    {
        /// <summary>Creates the window for the correspondence <paramref name="iCorrId"/> of document <paramref name="iDocId"/>.</summary>
        public frmCorrNotification(ref Tools oTools, int iCorrId, int iDocId) : base("Notify users", Users(oTools), true)
        {
            Tools o = oTools;
            btnOK.Text = "Notify";
            FormClosing += (s, e) =>
            {
                if (DialogResult != DialogResult.OK) return;
                string sErr = string.Empty;
                // The subject is read once and becomes the message of every notice.
                string sSubject = Convert.ToString(Db.Scalar(o, ref sErr, "SELECT MAIL_SUBJECT FROM DOC_CORRESPONDENCE WHERE CORR_ID = {0}", iCorrId));
                // Builds one INSERT per picked user through Db.Sql. For example, picking two users
                // gives two statements, both naming the document as a DOC object.
                string[] saSql = Selected.AsEnumerable().Select(r => Db.Sql(o, "INSERT INTO WF_NOTIFICATION_QUEUE (LOGIN_NAME, OBJECT_TYPE, OBJECT_ID, MESSAGE, SENT_BY, SENT_ON) VALUES ({0}, 'DOC', {1}, {2}, {3}, {4})",
                    r["LOGIN_NAME"].ToString(), iDocId, sSubject, o.LoginName, Db.Now(o))).ToArray();
                // Nothing runs when no user was picked. If the batch fails, the message is shown
                // and the close is cancelled, so the user can try again.
                if (saSql.Length > 0 && Db.Exec(o, ref sErr, saSql) != 1) { MessageBox.Show(sErr, o.ApplicationName); e.Cancel = true; }
            };
        }

        internal static DataTable Users(Tools oTools)
        {
            string sErr = string.Empty;
            // Lists only users whose USERDISABLED is 0 or null.
            return Db.Table(oTools, ref sErr, "SELECT LOGIN_NAME, USER_NAME FROM USER_MSTR WHERE COALESCE(USERDISABLED, 0) = 0 ORDER BY LOGIN_NAME") ?? new DataTable();
        }
    }

    /// <summary>Files mails (picked through the Outlook link) as correspondence of the task.</summary>
    public class frmFetchMail : Form
    {
        /// <summary>Field mapping of the correspondence.</summary>
        public DataSet oDsMapField { get; set; }

        /// <summary>Creates the window for the task <paramref name="iTaskId"/> of the project; the mails are filed when it opens.</summary>
        public frmFetchMail(ref Tools oTools, int iOrderId, int iMailGenoKey, int iTaskId, WBizLogics.CEnum.FetchMailFrom eFrom)
        {
            Tools o = oTools;
            Text = "Fetch mail";
            Size = new Size(300, 80);
            // All the work happens once the window is shown. It then closes itself whatever the
            // outcome.
            Shown += (s, e) =>
            {
                string sErr = string.Empty;
                // Reads the mails currently picked through the Outlook link. An empty result shows
                // sErr only when that holds text.
                DataSet oMails = new AppLink.WrenchOutlookLink().Get_SelectedMails(0, ref sErr);
                if (Db.HasRows(oMails))
                {
                    // Sets DocumentTools up to file correspondence with the caller's field
                    // mapping.
                    DocumentTools oDocTools = new DocumentTools(ref o) { oDsCorrespMapDetails = oDsMapField, AddCorrespodence = 1 };
                    int iDoc = -1, iFileType = 0;
                    string sCaption = string.Empty;
                    // Files the mails under the task and project with the mail genealogy. A
                    // negative result shows the message.
                    if (oDocTools.Add_InWBS(iTaskId, -1, iOrderId, ref iDoc, null, true, 0, ref oMails, -1, -1, ref sCaption, 0, iMailGenoKey, ref iFileType, -1, string.Empty, ref sErr) < 0)
                        MessageBox.Show(sErr, o.ApplicationName);
                }
                else if (sErr.Length > 0) MessageBox.Show(sErr, o.ApplicationName);
                Close();
            };
        }
    }

    #endregion

    #region Check out, check in, replace

    /// <summary>Base of the windows that run one document operation on a list of documents the user ticks.</summary>
    public class frmDocumentBatch : frmPick
    {
        /// <summary>
        /// Session captured by the closing handler.
        /// </summary>
        protected Tools oTools;
        /// <summary>1 when the operation ran on all ticked documents.</summary>
        public int miOperationStatus { get; protected set; }
        /// <summary>The documents after the operation (COUT_BY, FILE_TYPE, ...).</summary>
        public DataSet oDS { get; protected set; }

        /// <summary>
        /// fnOperation gets the tools, the document id, a result set and a message, and must return
        /// 1 on success. The derived windows pass lambdas that call one DocumentTools method with
        /// the last two arguments by ref.
        /// </summary>
        internal frmDocumentBatch(Tools oTools, string sCaption, IEnumerable<int> lstDocs, Func<DocumentTools, int, DataSet, string, int> fnOperation)
            : base(sCaption, Docs(oTools, lstDocs), true)
        {
            this.oTools = oTools;
            btnOK.Text = sCaption;
            // Every row starts ticked, so OK alone runs the operation on the whole list.
            Shown += (s, e) => dgvRows.SelectAll();
            FormClosing += (s, e) =>
            {
                if (DialogResult != DialogResult.OK) return;
                Tools o = this.oTools;
                DocumentTools oDocTools = new DocumentTools(ref o);
                DataSet oAll = new DataSet();
                // Starts at 1, and any document whose operation does not return 1 turns it to -1.
                miOperationStatus = 1;
                List<string> lstErr = new List<string>();
                foreach (DataRow oRow in Selected.Rows)
                {
                    DataSet oDs = null;
                    string sErr = string.Empty;
                    // A failure is noted by its DOC_NO and the loop goes on, so one bad document
                    // does not stop the rest.
                    if (fnOperation(oDocTools, Db.Col(oRow, "IDOC_ID"), oDs, sErr) != 1) { miOperationStatus = -1; lstErr.Add(Db.Str(oRow, "DOC_NO")); }
                }
                // A second pass, after every operation, re-reads each ticked document. oDS then
                // shows the new state, such as COUT_BY after a check out. Documents whose details
                // cannot be read are left out.
                DocumentTools oReader = new DocumentTools(ref o);
                foreach (DataRow oRow in Selected.Rows)
                {
                    DataSet oDs = null;
                    string sErr = string.Empty;
                    if (oReader.Get_DocumentDetails(Db.Col(oRow, "IDOC_ID"), ref oDs, ref sErr) == 1) oAll.Merge(oDs);
                }
                oDS = oAll;
                // One message lists the numbers of all failed documents.
                if (lstErr.Count > 0) MessageBox.Show(sCaption + " failed: " + string.Join(", ", lstErr.ToArray()), this.oTools.ApplicationName);
            };
        }

        private static DataTable Docs(Tools oTools, IEnumerable<int> lstDocs)
        {
            string sErr = string.Empty;
            // The LEFT JOIN keeps documents that have no FILE_INDEX row. A null id list is treated
            // as empty.
            return Db.Table(oTools, ref sErr, "SELECT DI.IDOC_ID, DI.DOC_NO, DI.SHEET_NO, DI.DOC_DESCRIPTION, FI.ORIGINAL_F_NAME, FI.COUT_BY FROM DOC_INFO DI LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID " +
                "WHERE DI.IDOC_ID IN ({0}) ORDER BY DI.DOC_NO", (lstDocs ?? new int[0]).ToList()) ?? new DataTable();
        }

        internal static int Run(Func<int> fn) { return fn(); }
    }

    /// <summary>Checks out the ticked documents.</summary>
    public class frmMultipleCheckOut : frmDocumentBatch
    {
        /// <summary>Check-out mode chosen by the caller.</summary>
        public string CheckOutMode { get; set; }

        /// <summary>
        /// Both constructors check out the ticked documents in the same way. The outcome is read
        /// from miOperationStatus and oDS.
        /// </summary>
        public frmMultipleCheckOut(ref Tools oTools, ref List<int> lstDocs, ref bool bIsMultiple, string sTaskIds)
            : base(oTools, "Check out", lstDocs, (t, i, d, m) => t.Checkout(i, ref d, ref m)) { }

        public frmMultipleCheckOut(ref Tools oTools, ref List<int> lstDocs, ref DataSet dsResult)
            : base(oTools, "Check out", lstDocs, (t, i, d, m) => t.Checkout(i, ref d, ref m)) { }
    }

    /// <summary>Checks in the ticked documents.</summary>
    public class frmMultipleCheckIn : frmDocumentBatch
    {
        /// <summary>
        /// Both constructors check in the ticked documents in the same way. The outcome is read
        /// from miOperationStatus and oDS.
        /// </summary>
        public frmMultipleCheckIn(ref Tools oTools, ref List<int> lstDocs, ref List<int> lstTasks, ref bool bIsTaskWorkspace, ref DataSet dsWork)
            : base(oTools, "Check in", lstDocs, (t, i, d, m) => t.Checkin(i, ref d, ref m)) { }

        public frmMultipleCheckIn(ref Tools oTools, ref List<int> lstDocs, ref List<int> lstAccess, ref DataSet dsResult)
            : base(oTools, "Check in", lstDocs, (t, i, d, m) => t.Checkin(i, ref d, ref m)) { }
    }

    /// <summary>Replaces the files of the ticked documents (a file asked for each).</summary>
    public class frmMultipleReplace : frmDocumentBatch
    {
        public frmMultipleReplace(ref Tools oTools, ref List<int> lstDocs, ref DataSet dsWork)
            : base(oTools, "Replace", lstDocs, (t, i, d, m) => t.Replace_Doc(i, ref d, ref m)) { }
    }

    /// <summary>The user's checked-out documents: open them or check them in.</summary>
    public class frmMultipleCheckoutDocuments : frmPick
    {
        /// <summary>
        /// A missing or empty set gives an empty grid.
        /// </summary>
        public frmMultipleCheckoutDocuments(ref Tools oTools, DataSet dsDocs) : base("Checked-out documents", Db.HasRows(dsDocs) ? dsDocs.Tables[0] : new DataTable(), true)
        {
            Tools o = oTools;
            btnOK.Text = "Open";
            Button btnCheckIn = new Button { Text = "Check in", AutoSize = true };
            // Check in acts at once on the rows selected in the grid, and the window stays open.
            btnCheckIn.Click += (s, e) =>
            {
                DocumentTools oDocTools = new DocumentTools(ref o);
                foreach (DataGridViewRow r in dgvRows.SelectedRows)
                {
                    // Skips grid rows that are not bound to a data row.
                    if (!(r.DataBoundItem is DataRowView v)) continue;
                    DataSet oDs = null;
                    string sErr = string.Empty;
                    // The rows may carry IDOC_ID or OBJECT_ID, so both are handed to Db.Col. Each
                    // failure shows its own message, and the other rows are still checked in.
                    if (oDocTools.Checkin(Db.Col(v.Row, "IDOC_ID", Db.Col(v.Row, "OBJECT_ID")), ref oDs, ref sErr) < 0) MessageBox.Show(sErr, o.ApplicationName);
                }
            };
            pnlButtons.Controls.Add(btnCheckIn);
            FormClosing += (s, e) =>
            {
                // OK is the Open button and opens the files of the ticked rows.
                if (DialogResult != DialogResult.OK) return;
                foreach (DataRow oRow in Selected.Rows)
                {
                    string sErr = string.Empty;
                    string sPath = Convert.ToString(Db.Scalar(o, ref sErr, "SELECT FI.COUT_PATH FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID = {0}",
                        Db.Col(oRow, "IDOC_ID", Db.Col(oRow, "OBJECT_ID"))));
                    // Only a checked-out path that exists on disk is opened, through
                    // DocVault.Shell. Other rows are passed over without a message.
                    if (File.Exists(sPath)) DocVault.Shell(sPath, ref sErr);
                }
            };
        }
    }

    #endregion

    #region Bulk updates and attachments

    /// <summary>Sets description and approval request code of several documents at once.</summary>
    public class frmBulkDocumentUpdate : Form
    {
        private readonly TextBox txtDescription = new TextBox { Width = 300 };
        private readonly TextBox txtAprReq = new TextBox { Width = 120 };

        /// <summary>The documents to update.</summary>
        public List<int> DocIDList { get; set; } = new List<int>();

        public frmBulkDocumentUpdate(ref Tools oTools)
        {
            Tools o = oTools;
            Text = "Update documents";
            Size = new Size(460, 150);
            Button btnOK = new Button { Text = "Update" };
            btnOK.Click += (s, e) =>
            {
                string sErr = string.Empty;
                // With no documents the window closes without an OK result.
                if (DocIDList.Count == 0) { Close(); return; }
                // Each field is wrapped in COALESCE, so a blank box keeps the stored value. For
                // example, entering only a description changes DOC_DESCRIPTION and the edit stamp
                // and leaves APR_REQ_CODE as it was.
                if (Db.Run(o, ref sErr, "UPDATE DOC_INFO SET DOC_DESCRIPTION = COALESCE({1}, DOC_DESCRIPTION), APR_REQ_CODE = COALESCE({2}, APR_REQ_CODE), LAST_EDITED_BY = {3}, LAST_EDITED_ON = {4} WHERE IDOC_ID IN ({0})",
                    DocIDList, txtDescription.Text.Trim().Length > 0 ? txtDescription.Text.Trim() : null, txtAprReq.Text.Trim().Length > 0 ? txtAprReq.Text.Trim() : null, o.LoginName, Db.Now(o)) != 1)
                {
                    MessageBox.Show(sErr, o.ApplicationName);
                    return;
                }
                // OK is reported only after the update returned 1. A failure keeps the window
                // open.
                DialogResult = DialogResult.OK;
            };
            FlowLayoutPanel pnl = new FlowLayoutPanel { Dock = DockStyle.Fill };
            pnl.Controls.AddRange(new Control[] { new Label { Text = "Description", Width = 100 }, txtDescription, new Label { Text = "Approval request", Width = 100 }, txtAprReq, btnOK });
            Controls.Add(pnl);
        }
    }

    /// <summary>
    /// Attaches files of one kind (association type: 1 comment, 3 markup, 4 spectre, 6 related file, 10 squad check ...) to each document of
    /// the rows (IDOC_ID/OBJECT_ID), as DOC_INFO_ASSO rows of the document's current revision and version.
    /// </summary>
    public class frmBulkAttachSpector : frmPick
    {
        /// <summary>Called from the task workspace.</summary>
        public bool bWorkSpace { get; set; }

        public frmBulkAttachSpector(bool bComment, ref Tools oTools, int iMode, int iAssociationType, DataTable dtDocs) : base("Attach files", Docs(oTools, dtDocs), true)
        {
            Tools o = oTools;
            btnOK.Text = "Attach...";
            // Every document starts ticked.
            Shown += (s, e) => dgvRows.SelectAll();
            FormClosing += (s, e) =>
            {
                if (DialogResult != DialogResult.OK) return;
                List<string> lstErr = new List<string>();
                foreach (DataRow oRow in Selected.Rows)
                {
                    // Asks for one file per ticked document. Cancelling skips that document
                    // without an error.
                    string sPath = DocVault.AskFile("File for " + Db.Str(oRow, "DOC_NO"));
                    if (sPath == null) continue;
                    string sErr = string.Empty;
                    int iFile = -1;
                    // Stores the file as an association of the given type, and returns the
                    // association id while filling iFile.
                    int iAsso = DocVault.StoreAssociated(o, sPath, iAssociationType, Db.Col(oRow, "IDOC_ID"), ref iFile, ref sErr);
                    // A negative id skips the insert and lists the document as failed. The insert
                    // copies the document's INT_REV_NO and VERSION_NO, tying the attachment to its
                    // current revision and version, and uses the file name as the description.
                    if (iAsso < 0 || Db.Run(o, ref sErr,
                        "INSERT INTO DOC_INFO_ASSO (DOC_ID_ASSO, LINK_OBJECT_ID, LINK_OBJECT_TYPE, LINK_OBJECT_INT_REV_NO, LINK_OBJECT_VER_NO, ASSO_INT_REV_NO, ASSOCIATION_TYPE, FILE_ID, DESCRIPTION, AUTO_ATTACH, CREATED_BY, CREATED_ON) " +
                        "SELECT {0}, IDOC_ID, 0, INT_REV_NO, VERSION_NO, 0, {1}, {2}, {3}, 0, {4}, {5} FROM DOC_INFO WHERE IDOC_ID = {6}",
                        iAsso, iAssociationType, iFile, Path.GetFileName(sPath), o.LoginName, Db.Now(o), Db.Col(oRow, "IDOC_ID")) != 1) lstErr.Add(Db.Str(oRow, "DOC_NO") + ": " + sErr);
                }
                // All failures are reported together after every ticked document was tried.
                if (lstErr.Count > 0) MessageBox.Show(string.Join(Environment.NewLine, lstErr.ToArray()), o.ApplicationName);
            };
        }

        /// <summary>The documents of the rows: the rows' documents, or the documents linked to the rows' tasks.</summary>
        private static DataTable Docs(Tools oTools, DataTable dtRows)
        {
            string sErr = string.Empty;
            // Takes each row's IDOC_ID or OBJECT_ID and drops ids of 0 or below. A null table
            // gives an empty list.
            List<int> lstIds = dtRows == null ? new List<int>() : dtRows.AsEnumerable().Select(r => Db.Col(r, "IDOC_ID", Db.Col(r, "OBJECT_ID"))).Where(i => i > 0).ToList();
            // The same id list is matched both as document ids and as task ids, so a row holding a
            // task brings in the task's linked documents. These are the OBJECT_TYPE 0, LINK_TYPE 0
            // rows that frmBulkDocumentHandling inserts.
            return Db.Table(oTools, ref sErr, "SELECT DI.IDOC_ID, DI.DOC_NO, DI.SHEET_NO, DI.DOC_DESCRIPTION FROM DOC_INFO DI WHERE DI.IDOC_ID IN ({0}) " +
                "OR DI.IDOC_ID IN (SELECT OBJECT_ID FROM WBS_OBJECTS WHERE OBJECT_TYPE = 0 AND LINK_TYPE = 0 AND TASK_ID IN ({0})) ORDER BY DI.DOC_NO", lstIds) ?? new DataTable();
        }
    }

    #endregion
}
