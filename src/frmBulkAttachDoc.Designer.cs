namespace WorkBreakdown
{
    partial class frmBulkAttachDoc
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBulkAttachDoc));
            this.btnSave = new System.Windows.Forms.Button();
            this.btnMatchFile = new System.Windows.Forms.Button();
            this.btnSelectFolder = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbtnMatchingOption = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmDocumentAndSheetNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmClientDocumentNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmVendorDocumentNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.chkIchk = new System.Windows.Forms.CheckBox();
            this.btnAttach = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.repMatchSpectorinWrench = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemCheckEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repWeightage = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repLinkType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gvSpectorUtility = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdcolumnFilename = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdMatchinFilesInWrench = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcolimnDocno = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcolumnDocDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcClientDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcolReplace = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcolStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBulkAttachDoc = new DevExpress.XtraGrid.GridControl();
            this.gvBulkAttach = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdCheck = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdSlNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdTaskName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdResDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdResSheetNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdResClientDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdResvendorDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdSheetNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdClientDocumentNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdVendorDocumentNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdLinkType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdWeightage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repMatchSpectorinWrench)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repWeightage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repLinkType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSpectorUtility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcBulkAttachDoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBulkAttach)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            // 
            // btnMatchFile
            // 
            resources.ApplyResources(this.btnMatchFile, "btnMatchFile");
            this.btnMatchFile.Name = "btnMatchFile";
            // 
            // btnSelectFolder
            // 
            resources.ApplyResources(this.btnSelectFolder, "btnSelectFolder");
            this.btnSelectFolder.Name = "btnSelectFolder";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnMatchingOption,
            this.toolStripSeparator2,
            this.tsbHelp});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tsbtnMatchingOption
            // 
            this.tsbtnMatchingOption.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmDocumentAndSheetNumber,
            this.tsmClientDocumentNumber,
            this.tsmVendorDocumentNumber});
            resources.ApplyResources(this.tsbtnMatchingOption, "tsbtnMatchingOption");
            this.tsbtnMatchingOption.Name = "tsbtnMatchingOption";
            // 
            // tsmDocumentAndSheetNumber
            // 
            this.tsmDocumentAndSheetNumber.Name = "tsmDocumentAndSheetNumber";
            resources.ApplyResources(this.tsmDocumentAndSheetNumber, "tsmDocumentAndSheetNumber");
            this.tsmDocumentAndSheetNumber.Click += new System.EventHandler(this.tsmDocumentAndSheetNumber_Click);
            // 
            // tsmClientDocumentNumber
            // 
            this.tsmClientDocumentNumber.Name = "tsmClientDocumentNumber";
            resources.ApplyResources(this.tsmClientDocumentNumber, "tsmClientDocumentNumber");
            this.tsmClientDocumentNumber.Click += new System.EventHandler(this.tsmClientDocumentNumber_Click);
            // 
            // tsmVendorDocumentNumber
            // 
            this.tsmVendorDocumentNumber.Name = "tsmVendorDocumentNumber";
            resources.ApplyResources(this.tsmVendorDocumentNumber, "tsmVendorDocumentNumber");
            this.tsmVendorDocumentNumber.Click += new System.EventHandler(this.tsmVendorDocumentNumber_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // chkIchk
            // 
            resources.ApplyResources(this.chkIchk, "chkIchk");
            this.chkIchk.Name = "chkIchk";
            this.chkIchk.UseVisualStyleBackColor = true;
            this.chkIchk.CheckedChanged += new System.EventHandler(this.chkIchk_CheckedChanged);
            // 
            // btnAttach
            // 
            resources.ApplyResources(this.btnAttach, "btnAttach");
            this.btnAttach.Name = "btnAttach";
            this.btnAttach.UseVisualStyleBackColor = true;
            this.btnAttach.Click += new System.EventHandler(this.btnAttach_Click);
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // repMatchSpectorinWrench
            // 
            this.repMatchSpectorinWrench.Name = "repMatchSpectorinWrench";
            // 
            // repositoryItemCheckEdit3
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit3, "repositoryItemCheckEdit3");
            this.repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
            this.repositoryItemCheckEdit3.ValueChecked = 1;
            this.repositoryItemCheckEdit3.ValueUnchecked = 0;
            // 
            // repWeightage
            // 
            resources.ApplyResources(this.repWeightage, "repWeightage");
            this.repWeightage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repWeightage.IsFloatValue = false;
            this.repWeightage.Mask.EditMask = resources.GetString("repWeightage.Mask.EditMask");
            this.repWeightage.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.repWeightage.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repWeightage.Name = "repWeightage";
            // 
            // repLinkType
            // 
            resources.ApplyResources(this.repLinkType, "repLinkType");
            this.repLinkType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repLinkType.Buttons"))))});
            this.repLinkType.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repLinkType.Items"), resources.GetObject("repLinkType.Items1"), ((int)(resources.GetObject("repLinkType.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repLinkType.Items3"), resources.GetObject("repLinkType.Items4"), ((int)(resources.GetObject("repLinkType.Items5"))))});
            this.repLinkType.Name = "repLinkType";
            this.repLinkType.SelectedValueChanged += new System.EventHandler(this.repLinkType_SelectedValueChanged);
            // 
            // repCheck
            // 
            resources.ApplyResources(this.repCheck, "repCheck");
            this.repCheck.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this.repCheck.Name = "repCheck";
            this.repCheck.ValueChecked = 1;
            this.repCheck.ValueUnchecked = 0;
            // 
            // gvSpectorUtility
            // 
            this.gvSpectorUtility.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grdcolumnFilename,
            this.grdMatchinFilesInWrench,
            this.grdcolimnDocno,
            this.grdcolumnDocDesc,
            this.grdcClientDocNo,
            this.grdcolReplace,
            this.grdcolStatus});
            this.gvSpectorUtility.GridControl = this.gcBulkAttachDoc;
            resources.ApplyResources(this.gvSpectorUtility, "gvSpectorUtility");
            this.gvSpectorUtility.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gvSpectorUtility.GroupSummary"))), resources.GetString("gvSpectorUtility.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gvSpectorUtility.GroupSummary2"))), resources.GetString("gvSpectorUtility.GroupSummary3"))});
            this.gvSpectorUtility.Name = "gvSpectorUtility";
            this.gvSpectorUtility.OptionsCustomization.AllowColumnMoving = false;
            this.gvSpectorUtility.OptionsCustomization.AllowColumnResizing = false;
            this.gvSpectorUtility.OptionsCustomization.AllowFilter = false;
            this.gvSpectorUtility.OptionsCustomization.AllowGroup = false;
            this.gvSpectorUtility.OptionsCustomization.AllowSort = false;
            this.gvSpectorUtility.OptionsFilter.ShowAllTableValuesInFilterPopup = true;
            this.gvSpectorUtility.OptionsView.ShowGroupPanel = false;
            // 
            // grdcolumnFilename
            // 
            resources.ApplyResources(this.grdcolumnFilename, "grdcolumnFilename");
            this.grdcolumnFilename.FieldName = "MATCH_ASSO_FILE";
            this.grdcolumnFilename.Name = "grdcolumnFilename";
            this.grdcolumnFilename.OptionsColumn.AllowEdit = false;
            // 
            // grdMatchinFilesInWrench
            // 
            resources.ApplyResources(this.grdMatchinFilesInWrench, "grdMatchinFilesInWrench");
            this.grdMatchinFilesInWrench.ColumnEdit = this.repMatchSpectorinWrench;
            this.grdMatchinFilesInWrench.FieldName = "ORIGINAL_F_NAME";
            this.grdMatchinFilesInWrench.Name = "grdMatchinFilesInWrench";
            this.grdMatchinFilesInWrench.OptionsColumn.ReadOnly = true;
            // 
            // grdcolimnDocno
            // 
            resources.ApplyResources(this.grdcolimnDocno, "grdcolimnDocno");
            this.grdcolimnDocno.FieldName = "DOC_NO";
            this.grdcolimnDocno.Name = "grdcolimnDocno";
            this.grdcolimnDocno.OptionsColumn.AllowEdit = false;
            // 
            // grdcolumnDocDesc
            // 
            resources.ApplyResources(this.grdcolumnDocDesc, "grdcolumnDocDesc");
            this.grdcolumnDocDesc.FieldName = "DOC_DESC";
            this.grdcolumnDocDesc.Name = "grdcolumnDocDesc";
            this.grdcolumnDocDesc.OptionsColumn.AllowEdit = false;
            // 
            // grdcClientDocNo
            // 
            resources.ApplyResources(this.grdcClientDocNo, "grdcClientDocNo");
            this.grdcClientDocNo.FieldName = "CLIENT_DOC_NO";
            this.grdcClientDocNo.Name = "grdcClientDocNo";
            this.grdcClientDocNo.OptionsColumn.AllowEdit = false;
            this.grdcClientDocNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grdcClientDocNo.OptionsColumn.AllowMove = false;
            this.grdcClientDocNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.grdcClientDocNo.OptionsColumn.ReadOnly = true;
            this.grdcClientDocNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcolReplace
            // 
            resources.ApplyResources(this.grdcolReplace, "grdcolReplace");
            this.grdcolReplace.ColumnEdit = this.repositoryItemCheckEdit3;
            this.grdcolReplace.FieldName = "ICHK";
            this.grdcolReplace.MinWidth = 50;
            this.grdcolReplace.Name = "grdcolReplace";
            // 
            // grdcolStatus
            // 
            resources.ApplyResources(this.grdcolStatus, "grdcolStatus");
            this.grdcolStatus.FieldName = "STATUS";
            this.grdcolStatus.Name = "grdcolStatus";
            this.grdcolStatus.OptionsColumn.AllowEdit = false;
            // 
            // gcBulkAttachDoc
            // 
            resources.ApplyResources(this.gcBulkAttachDoc, "gcBulkAttachDoc");
            this.gcBulkAttachDoc.MainView = this.gvBulkAttach;
            this.gcBulkAttachDoc.Name = "gcBulkAttachDoc";
            this.gcBulkAttachDoc.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repMatchSpectorinWrench,
            this.repositoryItemCheckEdit3,
            this.repWeightage,
            this.repLinkType,
            this.repCheck});
            this.gcBulkAttachDoc.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvBulkAttach,
            this.gridView2,
            this.gvSpectorUtility});
            // 
            // gvBulkAttach
            // 
            this.gvBulkAttach.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grdCheck,
            this.grdSlNo,
            this.grdTaskName,
            this.grdResDocNo,
            this.grdResSheetNo,
            this.grdResClientDocNo,
            this.grdResvendorDocNo,
            this.grdDocNo,
            this.grdRevNo,
            this.grdDescription,
            this.grdSheetNo,
            this.grdClientDocumentNumber,
            this.grdVendorDocumentNumber,
            this.grdLinkType,
            this.grdWeightage,
            this.grdStatus});
            this.gvBulkAttach.GridControl = this.gcBulkAttachDoc;
            resources.ApplyResources(this.gvBulkAttach, "gvBulkAttach");
            this.gvBulkAttach.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gvBulkAttach.GroupSummary"))), resources.GetString("gvBulkAttach.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gvBulkAttach.GroupSummary2"))), resources.GetString("gvBulkAttach.GroupSummary3"))});
            this.gvBulkAttach.Name = "gvBulkAttach";
            this.gvBulkAttach.OptionsCustomization.AllowGroup = false;
            this.gvBulkAttach.OptionsFilter.ShowAllTableValuesInFilterPopup = true;
            this.gvBulkAttach.OptionsMenu.EnableColumnMenu = false;
            this.gvBulkAttach.OptionsMenu.EnableFooterMenu = false;
            this.gvBulkAttach.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvBulkAttach.OptionsView.ColumnAutoWidth = false;
            this.gvBulkAttach.OptionsView.ShowGroupPanel = false;
            this.gvBulkAttach.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvSpectorFromMenu_FocusedRowChanged);
            this.gvBulkAttach.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.gvSpectorFromMenu_FocusedColumnChanged);
            // 
            // grdCheck
            // 
            resources.ApplyResources(this.grdCheck, "grdCheck");
            this.grdCheck.ColumnEdit = this.repCheck;
            this.grdCheck.FieldName = "ICHK";
            this.grdCheck.Name = "grdCheck";
            this.grdCheck.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grdCheck.OptionsColumn.AllowMove = false;
            this.grdCheck.OptionsColumn.AllowSize = false;
            this.grdCheck.OptionsColumn.ShowCaption = false;
            this.grdCheck.OptionsColumn.ShowInCustomizationForm = false;
            this.grdCheck.OptionsFilter.AllowFilter = false;
            // 
            // grdSlNo
            // 
            resources.ApplyResources(this.grdSlNo, "grdSlNo");
            this.grdSlNo.FieldName = "SL_NO";
            this.grdSlNo.Name = "grdSlNo";
            this.grdSlNo.OptionsColumn.AllowEdit = false;
            this.grdSlNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grdSlNo.OptionsColumn.AllowMove = false;
            this.grdSlNo.OptionsColumn.ShowInCustomizationForm = false;
            this.grdSlNo.OptionsFilter.AllowFilter = false;
            this.grdSlNo.OptionsFilter.ImmediateUpdateAutoFilter = false;
            // 
            // grdTaskName
            // 
            resources.ApplyResources(this.grdTaskName, "grdTaskName");
            this.grdTaskName.FieldName = "TASK_NAME";
            this.grdTaskName.Name = "grdTaskName";
            this.grdTaskName.OptionsColumn.AllowEdit = false;
            this.grdTaskName.OptionsColumn.AllowMove = false;
            // 
            // grdResDocNo
            // 
            resources.ApplyResources(this.grdResDocNo, "grdResDocNo");
            this.grdResDocNo.FieldName = "TASK_DOC_NO";
            this.grdResDocNo.Name = "grdResDocNo";
            this.grdResDocNo.OptionsColumn.AllowEdit = false;
            this.grdResDocNo.OptionsColumn.AllowMove = false;
            // 
            // grdResSheetNo
            // 
            resources.ApplyResources(this.grdResSheetNo, "grdResSheetNo");
            this.grdResSheetNo.FieldName = "TASK_SHEET_NO";
            this.grdResSheetNo.Name = "grdResSheetNo";
            this.grdResSheetNo.OptionsColumn.AllowEdit = false;
            this.grdResSheetNo.OptionsColumn.AllowMove = false;
            // 
            // grdResClientDocNo
            // 
            resources.ApplyResources(this.grdResClientDocNo, "grdResClientDocNo");
            this.grdResClientDocNo.FieldName = "TASK_CLIENT_DOC_NO";
            this.grdResClientDocNo.Name = "grdResClientDocNo";
            this.grdResClientDocNo.OptionsColumn.AllowEdit = false;
            this.grdResClientDocNo.OptionsColumn.AllowFocus = false;
            this.grdResClientDocNo.OptionsColumn.AllowMove = false;
            this.grdResClientDocNo.OptionsColumn.AllowSize = false;
            this.grdResClientDocNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.grdResClientDocNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdResvendorDocNo
            // 
            resources.ApplyResources(this.grdResvendorDocNo, "grdResvendorDocNo");
            this.grdResvendorDocNo.FieldName = "TASK_VENDOR_DOC_NO";
            this.grdResvendorDocNo.Name = "grdResvendorDocNo";
            // 
            // grdDocNo
            // 
            resources.ApplyResources(this.grdDocNo, "grdDocNo");
            this.grdDocNo.FieldName = "DOC_NO";
            this.grdDocNo.Name = "grdDocNo";
            // 
            // grdRevNo
            // 
            resources.ApplyResources(this.grdRevNo, "grdRevNo");
            this.grdRevNo.FieldName = "REVISION_NO";
            this.grdRevNo.Name = "grdRevNo";
            // 
            // grdDescription
            // 
            resources.ApplyResources(this.grdDescription, "grdDescription");
            this.grdDescription.FieldName = "DOC_DESCRIPTION";
            this.grdDescription.Name = "grdDescription";
            // 
            // grdSheetNo
            // 
            resources.ApplyResources(this.grdSheetNo, "grdSheetNo");
            this.grdSheetNo.FieldName = "SHEET_NO";
            this.grdSheetNo.Name = "grdSheetNo";
            // 
            // grdClientDocumentNumber
            // 
            resources.ApplyResources(this.grdClientDocumentNumber, "grdClientDocumentNumber");
            this.grdClientDocumentNumber.FieldName = "CLIENT_DOC_NO";
            this.grdClientDocumentNumber.Name = "grdClientDocumentNumber";
            // 
            // grdVendorDocumentNumber
            // 
            resources.ApplyResources(this.grdVendorDocumentNumber, "grdVendorDocumentNumber");
            this.grdVendorDocumentNumber.FieldName = "VENDOR_DOC_NO";
            this.grdVendorDocumentNumber.Name = "grdVendorDocumentNumber";
            // 
            // grdLinkType
            // 
            resources.ApplyResources(this.grdLinkType, "grdLinkType");
            this.grdLinkType.ColumnEdit = this.repLinkType;
            this.grdLinkType.FieldName = "LINK_TYPE";
            this.grdLinkType.MinWidth = 40;
            this.grdLinkType.Name = "grdLinkType";
            this.grdLinkType.OptionsColumn.AllowMove = false;
            // 
            // grdWeightage
            // 
            this.grdWeightage.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.grdWeightage, "grdWeightage");
            this.grdWeightage.ColumnEdit = this.repWeightage;
            this.grdWeightage.FieldName = "WEIGHTAGE";
            this.grdWeightage.MinWidth = 40;
            this.grdWeightage.Name = "grdWeightage";
            this.grdWeightage.OptionsColumn.AllowMove = false;
            // 
            // grdStatus
            // 
            resources.ApplyResources(this.grdStatus, "grdStatus");
            this.grdStatus.FieldName = "NUCLEUS_ERRORS_WARNINGS";
            this.grdStatus.Name = "grdStatus";
            this.grdStatus.OptionsColumn.AllowEdit = false;
            this.grdStatus.OptionsColumn.AllowMove = false;
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.gcBulkAttachDoc;
            this.gridView2.Name = "gridView2";
            // 
            // frmBulkAttachDoc
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnAttach);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.chkIchk);
            this.Controls.Add(this.gcBulkAttachDoc);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnMatchFile);
            this.Controls.Add(this.btnSelectFolder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmBulkAttachDoc";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBulkAttachSpector_FormClosing);
            this.Load += new System.EventHandler(this.frmBulkAttachDoc_Load);
            this.Resize += new System.EventHandler(this.frmBulkAttachSpector_Resize);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repMatchSpectorinWrench)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repWeightage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repLinkType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSpectorUtility)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcBulkAttachDoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBulkAttach)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnMatchFile;
        private System.Windows.Forms.Button btnSelectFolder;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton tsbtnMatchingOption;
        private System.Windows.Forms.ToolStripMenuItem tsmDocumentAndSheetNumber;
        private System.Windows.Forms.ToolStripMenuItem tsmClientDocumentNumber;
        private System.Windows.Forms.ToolStripMenuItem tsmVendorDocumentNumber;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbHelp;
        private System.Windows.Forms.CheckBox chkIchk;
        private System.Windows.Forms.Button btnAttach;
        private System.Windows.Forms.Button btnExit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repMatchSpectorinWrench;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repWeightage;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repLinkType;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repCheck;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSpectorUtility;
        private DevExpress.XtraGrid.Columns.GridColumn grdcolumnFilename;
        private DevExpress.XtraGrid.Columns.GridColumn grdMatchinFilesInWrench;
        private DevExpress.XtraGrid.Columns.GridColumn grdcolimnDocno;
        private DevExpress.XtraGrid.Columns.GridColumn grdcolumnDocDesc;
        private DevExpress.XtraGrid.Columns.GridColumn grdcClientDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdcolReplace;
        private DevExpress.XtraGrid.Columns.GridColumn grdcolStatus;
        private DevExpress.XtraGrid.GridControl gcBulkAttachDoc;
        private DevExpress.XtraGrid.Views.Grid.GridView gvBulkAttach;
        private DevExpress.XtraGrid.Columns.GridColumn grdCheck;
        private DevExpress.XtraGrid.Columns.GridColumn grdSlNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdTaskName;
        private DevExpress.XtraGrid.Columns.GridColumn grdResDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdResSheetNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdResClientDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdResvendorDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdDescription;
        private DevExpress.XtraGrid.Columns.GridColumn grdSheetNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdClientDocumentNumber;
        private DevExpress.XtraGrid.Columns.GridColumn grdVendorDocumentNumber;
        private DevExpress.XtraGrid.Columns.GridColumn grdLinkType;
        private DevExpress.XtraGrid.Columns.GridColumn grdWeightage;
        private DevExpress.XtraGrid.Columns.GridColumn grdStatus;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
    }
}
