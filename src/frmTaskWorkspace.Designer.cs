namespace WorkBreakdown
{
    partial class frmTaskWorkspace
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTaskWorkspace));
            this.grdTasks = new DevExpress.XtraGrid.GridControl();
            this.cmnuTask = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRoute = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmShowWorkflow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAddRelObject = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAddAttachmts = new System.Windows.Forms.ToolStripMenuItem();
            this.cmnuSpectorFile = new System.Windows.Forms.ToolStripMenuItem();
            this.cmnuAttachmentFile = new System.Windows.Forms.ToolStripMenuItem();
            this.cmnuCommentFile = new System.Windows.Forms.ToolStripMenuItem();
            this.cmnuSquardCheckFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmConfigure = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSendACopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmClose = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmReAssign = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmComplete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSendToPFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPercentage = new System.Windows.Forms.ToolStripMenuItem();
            this.checkOutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.checkInToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCopySpecter = new System.Windows.Forms.ToolStripMenuItem();
            this.replaceToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmBulkCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.linkedDocumentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refferedDocumentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.linkedRefferedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmViewDocument = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLink = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRefer = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmViewCorrespondence = new System.Windows.Forms.ToolStripMenuItem();
            this.addDocumentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmViewSpectre = new System.Windows.Forms.ToolStripMenuItem();
            this.cmnuApproveStatusCode = new System.Windows.Forms.ToolStripMenuItem();
            this.cmnuInternalStatusCode = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUpdateReceiptDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTimesheet = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCreateTransmittal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmGeneralTransmittal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmReleaseTransmittal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmFinalReleaseTransmittal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWSOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.cmnuHold = new System.Windows.Forms.ToolStripMenuItem();
            this.cmnuResume = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTAcknowledge = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTRegret = new System.Windows.Forms.ToolStripMenuItem();
            this.cMnuMarkAsRead = new System.Windows.Forms.ToolStripMenuItem();
            this.cMnuMarkAsUnread = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.attachDocumentsFromExcelTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmOpenCheckoutFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmColapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddReference = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExisting = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAddCorrespondence = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSingleCorrespondence = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMultipleCorrespondence = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExistingCorrespondecne = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmViewComments = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn60 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.clmDelayed = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxDelayed = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imlTasks = new System.Windows.Forms.ImageList(this.components);
            this.clmisDoc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxDoc = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcTaskStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riicTaskStatus = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumn32 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riicPriority = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imlPriority = new System.Windows.Forms.ImageList(this.components);
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSentToWBS = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riicSentTo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imgActionInfo = new System.Windows.Forms.ImageList(this.components);
            this.gridColumn66 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ripPurpose = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdRcvdDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemDateEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.gcPlannedStartDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcScheduledPlanDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.gcPerCompleted = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ripbprogressbar = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.gcWorkPercent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcActualStartDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcActualFinishDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskcode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn33 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocDescr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn71 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcProjectNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn72 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocSheetNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn73 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn74 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWorkTeam = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcStage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn75 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn76 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBudgetedCost = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCustWeightFactor = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcClientDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcVendorDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSysGroupCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcGroupDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAppStatCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcARCDescr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPrevTranNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPreTraRelDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCurReciveBDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCurTranNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCurTraRelDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIntStartDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIntFinishDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBaseStartDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBaseFinishDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBaseDuration = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCustSch = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riicCustSch = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcStMethod = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCheckDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskNote = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiMEETaskNote = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.gcPartNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartQty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartUom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnTrans = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageTrans = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumn79 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn80 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcProjectId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMilestone = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn56 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn57 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn58 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIsRead = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcASCDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLinkedDocCount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRoutingComments = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcActualStartDateManual = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcActualFinishDateManual = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOperation = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMergeMsg = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riMergeMsg = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.gcASC_internal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPlanDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcInternal_Status_Code = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserRevisionnumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRuleSetName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcItemAvailableWith = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReadUnread = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcClientReferenceNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAreaCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcProgressContributionToParent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.imgColumnHeader = new System.Windows.Forms.ImageList(this.components);
            this.repositoryItemDateEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riseCommaSeperatedNumericVal = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.riseBudgettedDuration = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.spltMain = new System.Windows.Forms.SplitContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelProgress = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblTaskDetails = new System.Windows.Forms.Label();
            this.pWF = new System.Windows.Forms.Panel();
            this.lblMessage = new System.Windows.Forms.Label();
            this.tsFindTask = new System.Windows.Forms.ToolStrip();
            this.lbllook = new System.Windows.Forms.ToolStripLabel();
            this.tsmLook = new System.Windows.Forms.ToolStripComboBox();
            this.tsmPriority = new System.Windows.Forms.ToolStripComboBox();
            this.tsmStatus = new System.Windows.Forms.ToolStripComboBox();
            this.lblSerach = new System.Windows.Forms.ToolStripLabel();
            this.tsmSearchin = new System.Windows.Forms.ToolStripComboBox();
            this.lblProject = new System.Windows.Forms.ToolStripLabel();
            this.tsmProject = new System.Windows.Forms.ToolStripComboBox();
            this.tsmFindNext = new System.Windows.Forms.ToolStripButton();
            this.tsmClear = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmView = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmCustomViews = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmChooseColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.workspaceViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWVAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWV1Day = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWV2Days = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWV3Days = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWV4Days = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWV1Week = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWV2Weeks = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWV3Weeks = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWV1Month = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWV3Month = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWV6Month = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWV12Month = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAdvancedView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmOptions = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmMarkAsRead = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMarkAsUnread = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmPreviewOnOff = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.imlTrans = new System.Windows.Forms.ImageList(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imgUpDown = new System.Windows.Forms.ImageList(this.components);
            this.oTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grdTasks)).BeginInit();
            this.cmnuTask.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxDelayed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxDoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicTaskStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicPriority)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicSentTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripPurpose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit3.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateEdit.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripbprogressbar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicCustSch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiMEETaskNote)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageTrans)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riMergeMsg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseCommaSeperatedNumericVal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseBudgettedDuration)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spltMain)).BeginInit();
            this.spltMain.Panel1.SuspendLayout();
            this.spltMain.Panel2.SuspendLayout();
            this.spltMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pWF.SuspendLayout();
            this.tsFindTask.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdTasks
            // 
            this.grdTasks.AllowDrop = true;
            this.grdTasks.ContextMenuStrip = this.cmnuTask;
            resources.ApplyResources(this.grdTasks, "grdTasks");
            this.grdTasks.MainView = this.gridView1;
            this.grdTasks.Name = "grdTasks";
            this.grdTasks.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemDateEdit3,
            this.repositoryItemDateEdit2,
            this.riicPriority,
            this.repositoryItemImageComboBoxDelayed,
            this.repositoryItemImageComboBoxDoc,
            this.repositoryItemImageTrans,
            this.ripbprogressbar,
            this.ripPurpose,
            this.riicCustSch,
            this.riicSentTo,
            this.riicTaskStatus,
            this.rpiMEETaskNote,
            this.rpiDateEdit,
            this.riMergeMsg,
            this.riseCommaSeperatedNumericVal,
            this.riseBudgettedDuration});
            this.grdTasks.ToolTipController = this.toolTipController;
            this.grdTasks.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.grdTasks.Click += new System.EventHandler(this.grdTasks_Click);
            this.grdTasks.DragDrop += new System.Windows.Forms.DragEventHandler(this.grdTasks_DragDrop);
            this.grdTasks.DragEnter += new System.Windows.Forms.DragEventHandler(this.grdTasks_DragEnter);
            this.grdTasks.DoubleClick += new System.EventHandler(this.grdTasks_DoubleClick);
            this.grdTasks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdTasks_KeyDown);
            // 
            // cmnuTask
            // 
            this.cmnuTask.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.tsmRoute,
            this.tsmShowWorkflow,
            this.tsmAddRelObject,
            this.tsmAddAttachmts,
            this.tsmConfigure,
            this.tsmSendACopy,
            this.tsmClose,
            this.tsmReAssign,
            this.tsmComplete,
            this.tsmSendToPFolder,
            this.tsmPercentage,
            this.checkOutToolStripMenuItem1,
            this.checkInToolStripMenuItem1,
            this.tsmCopySpecter,
            this.replaceToolStripMenuItem1,
            this.tsmBulkCopy,
            this.tsmViewDocument,
            this.addDocumentsToolStripMenuItem,
            this.tsmViewSpectre,
            this.cmnuApproveStatusCode,
            this.cmnuInternalStatusCode,
            this.tsmUpdateReceiptDetails,
            this.tsmTimesheet,
            this.tsmCreateTransmittal,
            this.tsmWSOptions,
            this.tsmOpenCheckoutFile,
            this.tsmExpandAll,
            this.tsmColapseAll,
            this.tsmiAddReference,
            this.tsmAddCorrespondence,
            this.tsmViewComments,
            this.toolStripSeparator5,
            this.toolStripSeparator6,
            this.toolStripSeparator8,
            this.toolStripSeparator9,
            this.toolStripSeparator10,
            this.toolStripSeparator16});
            this.cmnuTask.Name = "cmnuDocuments";
            resources.ApplyResources(this.cmnuTask, "cmnuTask");
            this.cmnuTask.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuTask_Opening);
            this.cmnuTask.Click += new System.EventHandler(this.cmnuTask_Click);
            // 
            // toolStripMenuItem2
            // 
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // tsmRoute
            // 
            resources.ApplyResources(this.tsmRoute, "tsmRoute");
            this.tsmRoute.Name = "tsmRoute";
            this.tsmRoute.Click += new System.EventHandler(this.tsmRoute_Click);
            // 
            // tsmShowWorkflow
            // 
            resources.ApplyResources(this.tsmShowWorkflow, "tsmShowWorkflow");
            this.tsmShowWorkflow.Name = "tsmShowWorkflow";
            this.tsmShowWorkflow.Click += new System.EventHandler(this.tsmShowWorkflow_Click);
            // 
            // tsmAddRelObject
            // 
            this.tsmAddRelObject.Image = global::WorkBreakdown.Properties.Resources.Blue_File_add_icon16x16_copy;
            this.tsmAddRelObject.Name = "tsmAddRelObject";
            resources.ApplyResources(this.tsmAddRelObject, "tsmAddRelObject");
            this.tsmAddRelObject.Click += new System.EventHandler(this.tsmAddRelObject_Click);
            // 
            // tsmAddAttachmts
            // 
            this.tsmAddAttachmts.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmnuSpectorFile,
            this.cmnuAttachmentFile,
            this.cmnuCommentFile,
            this.cmnuSquardCheckFile});
            this.tsmAddAttachmts.Name = "tsmAddAttachmts";
            resources.ApplyResources(this.tsmAddAttachmts, "tsmAddAttachmts");
            // 
            // cmnuSpectorFile
            // 
            resources.ApplyResources(this.cmnuSpectorFile, "cmnuSpectorFile");
            this.cmnuSpectorFile.Name = "cmnuSpectorFile";
            this.cmnuSpectorFile.Click += new System.EventHandler(this.cmnuSpectorFile_Click);
            // 
            // cmnuAttachmentFile
            // 
            resources.ApplyResources(this.cmnuAttachmentFile, "cmnuAttachmentFile");
            this.cmnuAttachmentFile.Name = "cmnuAttachmentFile";
            this.cmnuAttachmentFile.Click += new System.EventHandler(this.cmnuAttachmentFile_Click);
            // 
            // cmnuCommentFile
            // 
            resources.ApplyResources(this.cmnuCommentFile, "cmnuCommentFile");
            this.cmnuCommentFile.Name = "cmnuCommentFile";
            this.cmnuCommentFile.Click += new System.EventHandler(this.cmnuCommentFile_Click);
            // 
            // cmnuSquardCheckFile
            // 
            resources.ApplyResources(this.cmnuSquardCheckFile, "cmnuSquardCheckFile");
            this.cmnuSquardCheckFile.Name = "cmnuSquardCheckFile";
            this.cmnuSquardCheckFile.Click += new System.EventHandler(this.cmnuSquardCheckFile_Click);
            // 
            // tsmConfigure
            // 
            resources.ApplyResources(this.tsmConfigure, "tsmConfigure");
            this.tsmConfigure.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.tsmConfigure.Name = "tsmConfigure";
            this.tsmConfigure.Click += new System.EventHandler(this.tsmConfigure_Click);
            // 
            // tsmSendACopy
            // 
            resources.ApplyResources(this.tsmSendACopy, "tsmSendACopy");
            this.tsmSendACopy.Name = "tsmSendACopy";
            this.tsmSendACopy.Click += new System.EventHandler(this.tsmSendACopy_Click);
            // 
            // tsmClose
            // 
            resources.ApplyResources(this.tsmClose, "tsmClose");
            this.tsmClose.Name = "tsmClose";
            this.tsmClose.Click += new System.EventHandler(this.tsmClose_Click);
            // 
            // tsmReAssign
            // 
            resources.ApplyResources(this.tsmReAssign, "tsmReAssign");
            this.tsmReAssign.Name = "tsmReAssign";
            this.tsmReAssign.Click += new System.EventHandler(this.tsmReAssign_Click);
            // 
            // tsmComplete
            // 
            resources.ApplyResources(this.tsmComplete, "tsmComplete");
            this.tsmComplete.Name = "tsmComplete";
            this.tsmComplete.Click += new System.EventHandler(this.tsmComplete_Click);
            // 
            // tsmSendToPFolder
            // 
            resources.ApplyResources(this.tsmSendToPFolder, "tsmSendToPFolder");
            this.tsmSendToPFolder.Name = "tsmSendToPFolder";
            this.tsmSendToPFolder.Click += new System.EventHandler(this.tsmSendToPFolder_Click);
            // 
            // tsmPercentage
            // 
            resources.ApplyResources(this.tsmPercentage, "tsmPercentage");
            this.tsmPercentage.Name = "tsmPercentage";
            this.tsmPercentage.Click += new System.EventHandler(this.tsmPercentage_Click);
            // 
            // checkOutToolStripMenuItem1
            // 
            resources.ApplyResources(this.checkOutToolStripMenuItem1, "checkOutToolStripMenuItem1");
            this.checkOutToolStripMenuItem1.Name = "checkOutToolStripMenuItem1";
            this.checkOutToolStripMenuItem1.Click += new System.EventHandler(this.checkOutToolStripMenuItem1_Click);
            // 
            // checkInToolStripMenuItem1
            // 
            resources.ApplyResources(this.checkInToolStripMenuItem1, "checkInToolStripMenuItem1");
            this.checkInToolStripMenuItem1.Name = "checkInToolStripMenuItem1";
            this.checkInToolStripMenuItem1.Click += new System.EventHandler(this.checkInToolStripMenuItem1_Click);
            // 
            // tsmCopySpecter
            // 
            resources.ApplyResources(this.tsmCopySpecter, "tsmCopySpecter");
            this.tsmCopySpecter.Name = "tsmCopySpecter";
            this.tsmCopySpecter.Click += new System.EventHandler(this.tsmCopySpecter_Click);
            // 
            // replaceToolStripMenuItem1
            // 
            resources.ApplyResources(this.replaceToolStripMenuItem1, "replaceToolStripMenuItem1");
            this.replaceToolStripMenuItem1.Name = "replaceToolStripMenuItem1";
            this.replaceToolStripMenuItem1.Click += new System.EventHandler(this.replaceToolStripMenuItem1_Click);
            // 
            // tsmBulkCopy
            // 
            this.tsmBulkCopy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.linkedDocumentsToolStripMenuItem,
            this.refferedDocumentsToolStripMenuItem,
            this.linkedRefferedToolStripMenuItem});
            this.tsmBulkCopy.Image = global::WorkBreakdown.Properties.Resources.cmnuCopy_Image;
            this.tsmBulkCopy.Name = "tsmBulkCopy";
            resources.ApplyResources(this.tsmBulkCopy, "tsmBulkCopy");
            // 
            // linkedDocumentsToolStripMenuItem
            // 
            resources.ApplyResources(this.linkedDocumentsToolStripMenuItem, "linkedDocumentsToolStripMenuItem");
            this.linkedDocumentsToolStripMenuItem.Name = "linkedDocumentsToolStripMenuItem";
            this.linkedDocumentsToolStripMenuItem.Click += new System.EventHandler(this.linkedDocumentsToolStripMenuItem_Click);
            // 
            // refferedDocumentsToolStripMenuItem
            // 
            resources.ApplyResources(this.refferedDocumentsToolStripMenuItem, "refferedDocumentsToolStripMenuItem");
            this.refferedDocumentsToolStripMenuItem.Name = "refferedDocumentsToolStripMenuItem";
            this.refferedDocumentsToolStripMenuItem.Click += new System.EventHandler(this.refferedDocumentsToolStripMenuItem_Click);
            // 
            // linkedRefferedToolStripMenuItem
            // 
            resources.ApplyResources(this.linkedRefferedToolStripMenuItem, "linkedRefferedToolStripMenuItem");
            this.linkedRefferedToolStripMenuItem.Name = "linkedRefferedToolStripMenuItem";
            this.linkedRefferedToolStripMenuItem.Click += new System.EventHandler(this.linkedRefferedToolStripMenuItem_Click);
            // 
            // tsmViewDocument
            // 
            this.tsmViewDocument.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmLink,
            this.tsmRefer,
            this.tsmViewCorrespondence});
            this.tsmViewDocument.Name = "tsmViewDocument";
            resources.ApplyResources(this.tsmViewDocument, "tsmViewDocument");
            // 
            // tsmLink
            // 
            resources.ApplyResources(this.tsmLink, "tsmLink");
            this.tsmLink.Name = "tsmLink";
            this.tsmLink.Click += new System.EventHandler(this.tsmLink_Click);
            // 
            // tsmRefer
            // 
            resources.ApplyResources(this.tsmRefer, "tsmRefer");
            this.tsmRefer.Name = "tsmRefer";
            this.tsmRefer.Click += new System.EventHandler(this.tsmRefer_Click);
            // 
            // tsmViewCorrespondence
            // 
            resources.ApplyResources(this.tsmViewCorrespondence, "tsmViewCorrespondence");
            this.tsmViewCorrespondence.Name = "tsmViewCorrespondence";
            this.tsmViewCorrespondence.Click += new System.EventHandler(this.tsmViewCorrespondence_Click);
            // 
            // addDocumentsToolStripMenuItem
            // 
            resources.ApplyResources(this.addDocumentsToolStripMenuItem, "addDocumentsToolStripMenuItem");
            this.addDocumentsToolStripMenuItem.Name = "addDocumentsToolStripMenuItem";
            this.addDocumentsToolStripMenuItem.Click += new System.EventHandler(this.addDocumentsToolStripMenuItem_Click);
            // 
            // tsmViewSpectre
            // 
            resources.ApplyResources(this.tsmViewSpectre, "tsmViewSpectre");
            this.tsmViewSpectre.Name = "tsmViewSpectre";
            this.tsmViewSpectre.Click += new System.EventHandler(this.tsmViewSpectre_Click);
            // 
            // cmnuApproveStatusCode
            // 
            resources.ApplyResources(this.cmnuApproveStatusCode, "cmnuApproveStatusCode");
            this.cmnuApproveStatusCode.Name = "cmnuApproveStatusCode";
            this.cmnuApproveStatusCode.Click += new System.EventHandler(this.cmnuApproveStatusCode_Click);
            // 
            // cmnuInternalStatusCode
            // 
            resources.ApplyResources(this.cmnuInternalStatusCode, "cmnuInternalStatusCode");
            this.cmnuInternalStatusCode.Name = "cmnuInternalStatusCode";
            this.cmnuInternalStatusCode.Click += new System.EventHandler(this.cmnuInternalStatusCode_Click);
            // 
            // tsmUpdateReceiptDetails
            // 
            resources.ApplyResources(this.tsmUpdateReceiptDetails, "tsmUpdateReceiptDetails");
            this.tsmUpdateReceiptDetails.Name = "tsmUpdateReceiptDetails";
            this.tsmUpdateReceiptDetails.Click += new System.EventHandler(this.tsmUpdateReceiptDetails_Click);
            // 
            // tsmTimesheet
            // 
            resources.ApplyResources(this.tsmTimesheet, "tsmTimesheet");
            this.tsmTimesheet.Name = "tsmTimesheet";
            this.tsmTimesheet.Click += new System.EventHandler(this.tsmTimesheet_Click);
            // 
            // tsmCreateTransmittal
            // 
            this.tsmCreateTransmittal.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmGeneralTransmittal,
            this.tsmReleaseTransmittal,
            this.tsmFinalReleaseTransmittal});
            this.tsmCreateTransmittal.Image = global::WorkBreakdown.Properties.Resources.tsmCreateTransmittal_Image;
            this.tsmCreateTransmittal.Name = "tsmCreateTransmittal";
            resources.ApplyResources(this.tsmCreateTransmittal, "tsmCreateTransmittal");
            this.tsmCreateTransmittal.Click += new System.EventHandler(this.tsmCreateTransmittal_Click);
            // 
            // tsmGeneralTransmittal
            // 
            this.tsmGeneralTransmittal.Name = "tsmGeneralTransmittal";
            resources.ApplyResources(this.tsmGeneralTransmittal, "tsmGeneralTransmittal");
            this.tsmGeneralTransmittal.Click += new System.EventHandler(this.tsmGeneralTransmittal_Click);
            // 
            // tsmReleaseTransmittal
            // 
            this.tsmReleaseTransmittal.Name = "tsmReleaseTransmittal";
            resources.ApplyResources(this.tsmReleaseTransmittal, "tsmReleaseTransmittal");
            this.tsmReleaseTransmittal.Click += new System.EventHandler(this.tsmReleaseTransmittal_Click);
            // 
            // tsmFinalReleaseTransmittal
            // 
            this.tsmFinalReleaseTransmittal.Name = "tsmFinalReleaseTransmittal";
            resources.ApplyResources(this.tsmFinalReleaseTransmittal, "tsmFinalReleaseTransmittal");
            this.tsmFinalReleaseTransmittal.Click += new System.EventHandler(this.tsmFinalRelease_Click);
            // 
            // tsmWSOptions
            // 
            this.tsmWSOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmnuHold,
            this.cmnuResume,
            this.tsmTAcknowledge,
            this.tsmTRegret,
            this.cMnuMarkAsRead,
            this.cMnuMarkAsUnread,
            this.exportToTemplateToolStripMenuItem,
            this.attachDocumentsFromExcelTemplateToolStripMenuItem});
            this.tsmWSOptions.Name = "tsmWSOptions";
            resources.ApplyResources(this.tsmWSOptions, "tsmWSOptions");
            // 
            // cmnuHold
            // 
            resources.ApplyResources(this.cmnuHold, "cmnuHold");
            this.cmnuHold.Name = "cmnuHold";
            this.cmnuHold.Click += new System.EventHandler(this.cmnuHold_Click);
            // 
            // cmnuResume
            // 
            resources.ApplyResources(this.cmnuResume, "cmnuResume");
            this.cmnuResume.Name = "cmnuResume";
            this.cmnuResume.Click += new System.EventHandler(this.cmnuResume_Click);
            // 
            // tsmTAcknowledge
            // 
            resources.ApplyResources(this.tsmTAcknowledge, "tsmTAcknowledge");
            this.tsmTAcknowledge.Name = "tsmTAcknowledge";
            this.tsmTAcknowledge.Click += new System.EventHandler(this.tsmTAcknowledge_Click);
            // 
            // tsmTRegret
            // 
            resources.ApplyResources(this.tsmTRegret, "tsmTRegret");
            this.tsmTRegret.Name = "tsmTRegret";
            this.tsmTRegret.Click += new System.EventHandler(this.tsmTRegret_Click);
            // 
            // cMnuMarkAsRead
            // 
            resources.ApplyResources(this.cMnuMarkAsRead, "cMnuMarkAsRead");
            this.cMnuMarkAsRead.Name = "cMnuMarkAsRead";
            this.cMnuMarkAsRead.Click += new System.EventHandler(this.cMnuMarkAsRead_Click);
            // 
            // cMnuMarkAsUnread
            // 
            resources.ApplyResources(this.cMnuMarkAsUnread, "cMnuMarkAsUnread");
            this.cMnuMarkAsUnread.Name = "cMnuMarkAsUnread";
            this.cMnuMarkAsUnread.Click += new System.EventHandler(this.cMnuMarkAsUnread_Click);
            // 
            // exportToTemplateToolStripMenuItem
            // 
            resources.ApplyResources(this.exportToTemplateToolStripMenuItem, "exportToTemplateToolStripMenuItem");
            this.exportToTemplateToolStripMenuItem.Name = "exportToTemplateToolStripMenuItem";
            this.exportToTemplateToolStripMenuItem.Click += new System.EventHandler(this.exportToTemplateToolStripMenuItem_Click);
            // 
            // attachDocumentsFromExcelTemplateToolStripMenuItem
            // 
            resources.ApplyResources(this.attachDocumentsFromExcelTemplateToolStripMenuItem, "attachDocumentsFromExcelTemplateToolStripMenuItem");
            this.attachDocumentsFromExcelTemplateToolStripMenuItem.Name = "attachDocumentsFromExcelTemplateToolStripMenuItem";
            this.attachDocumentsFromExcelTemplateToolStripMenuItem.Click += new System.EventHandler(this.attachDocumentsFromExcelTemplateToolStripMenuItem_Click);
            // 
            // tsmOpenCheckoutFile
            // 
            resources.ApplyResources(this.tsmOpenCheckoutFile, "tsmOpenCheckoutFile");
            this.tsmOpenCheckoutFile.Name = "tsmOpenCheckoutFile";
            this.tsmOpenCheckoutFile.Click += new System.EventHandler(this.tsmOpenCheckoutFile_Click);
            // 
            // tsmExpandAll
            // 
            resources.ApplyResources(this.tsmExpandAll, "tsmExpandAll");
            this.tsmExpandAll.Name = "tsmExpandAll";
            this.tsmExpandAll.Click += new System.EventHandler(this.tsmExpandAll_Click);
            // 
            // tsmColapseAll
            // 
            resources.ApplyResources(this.tsmColapseAll, "tsmColapseAll");
            this.tsmColapseAll.Name = "tsmColapseAll";
            this.tsmColapseAll.Click += new System.EventHandler(this.tsmColapseAll_Click);
            // 
            // tsmiAddReference
            // 
            this.tsmiAddReference.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNew,
            this.tsmiExisting});
            this.tsmiAddReference.Name = "tsmiAddReference";
            resources.ApplyResources(this.tsmiAddReference, "tsmiAddReference");
            // 
            // tsmiNew
            // 
            this.tsmiNew.Name = "tsmiNew";
            resources.ApplyResources(this.tsmiNew, "tsmiNew");
            this.tsmiNew.Click += new System.EventHandler(this.tsmiNew_Click);
            // 
            // tsmiExisting
            // 
            this.tsmiExisting.Name = "tsmiExisting";
            resources.ApplyResources(this.tsmiExisting, "tsmiExisting");
            this.tsmiExisting.Click += new System.EventHandler(this.tsmiExisting_Click);
            // 
            // tsmAddCorrespondence
            // 
            this.tsmAddCorrespondence.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmSingleCorrespondence,
            this.tsmMultipleCorrespondence,
            this.tsmExistingCorrespondecne});
            this.tsmAddCorrespondence.Name = "tsmAddCorrespondence";
            resources.ApplyResources(this.tsmAddCorrespondence, "tsmAddCorrespondence");
            // 
            // tsmSingleCorrespondence
            // 
            this.tsmSingleCorrespondence.Name = "tsmSingleCorrespondence";
            resources.ApplyResources(this.tsmSingleCorrespondence, "tsmSingleCorrespondence");
            this.tsmSingleCorrespondence.Click += new System.EventHandler(this.tsmSingleCorrespondence_Click);
            // 
            // tsmMultipleCorrespondence
            // 
            this.tsmMultipleCorrespondence.Name = "tsmMultipleCorrespondence";
            resources.ApplyResources(this.tsmMultipleCorrespondence, "tsmMultipleCorrespondence");
            this.tsmMultipleCorrespondence.Click += new System.EventHandler(this.tsmMultipleCorrespondence_Click);
            // 
            // tsmExistingCorrespondecne
            // 
            this.tsmExistingCorrespondecne.Name = "tsmExistingCorrespondecne";
            resources.ApplyResources(this.tsmExistingCorrespondecne, "tsmExistingCorrespondecne");
            this.tsmExistingCorrespondecne.Click += new System.EventHandler(this.tsmExistingCorrespondecne_Click);
            // 
            // tsmViewComments
            // 
            this.tsmViewComments.Image = global::WorkBreakdown.Properties.Resources.comment;
            this.tsmViewComments.Name = "tsmViewComments";
            resources.ApplyResources(this.tsmViewComments, "tsmViewComments");
            this.tsmViewComments.Click += new System.EventHandler(this.tsmViewComments_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            resources.ApplyResources(this.toolStripSeparator16, "toolStripSeparator16");
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn60,
            this.clmDelayed,
            this.clmisDoc,
            this.gcTaskStatus,
            this.gridColumn32,
            this.gridColumn7,
            this.gcSentToWBS,
            this.gridColumn66,
            this.gridColumn4,
            this.gcUserName,
            this.grdRcvdDate,
            this.gcPlannedStartDate,
            this.gcScheduledPlanDate,
            this.gridColumn2,
            this.gcPerCompleted,
            this.gcWorkPercent,
            this.gridColumn3,
            this.gcActualStartDate,
            this.gcActualFinishDate,
            this.gcTaskcode,
            this.gridColumn33,
            this.gcDocDescr,
            this.gridColumn71,
            this.gcProjectNo,
            this.gridColumn1,
            this.gridColumn72,
            this.gcDocSheetNo,
            this.gridColumn73,
            this.gridColumn74,
            this.gcWorkTeam,
            this.gcStage,
            this.gridColumn75,
            this.gridColumn76,
            this.gcBudgetedCost,
            this.gcCustWeightFactor,
            this.gcClientDocNo,
            this.gcVendorDocNo,
            this.gcSysGroupCode,
            this.gcGroupDescription,
            this.gcAppStatCode,
            this.gcARCDescr,
            this.gcPrevTranNo,
            this.gcPreTraRelDate,
            this.gcCurReciveBDate,
            this.gcCurTranNo,
            this.gcCurTraRelDate,
            this.gcIntStartDate,
            this.gcIntFinishDate,
            this.gcBaseStartDate,
            this.gcBaseFinishDate,
            this.gcBaseDuration,
            this.gcCustSch,
            this.gcStMethod,
            this.gcCheckDescription,
            this.gcTaskNote,
            this.gcPartNo,
            this.gcPartDesc,
            this.gcPartQty,
            this.gcPartUom,
            this.gridColumnTrans,
            this.gridColumn79,
            this.gridColumn80,
            this.gcProjectId,
            this.gcMilestone,
            this.gridColumn56,
            this.gridColumn57,
            this.gridColumn58,
            this.gcIsRead,
            this.gcASCDescription,
            this.gcLinkedDocCount,
            this.gcRoutingComments,
            this.gcActualStartDateManual,
            this.gcActualFinishDateManual,
            this.gcOperation,
            this.gcMergeMsg,
            this.gcASC_internal,
            this.gcPlanDate,
            this.gcInternal_Status_Code,
            this.gcUserRevisionnumber,
            this.gcRuleSetName,
            this.gcItemAvailableWith,
            this.gcReadUnread,
            this.gridColumn5,
            this.gridColumn6,
            this.gcClientReferenceNumber,
            this.gcAreaCode,
            this.gcProgressContributionToParent});
            this.gridView1.GridControl = this.grdTasks;
            this.gridView1.GroupCount = 1;
            resources.ApplyResources(this.gridView1, "gridView1");
            this.gridView1.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridView1.GroupSummary"))), resources.GetString("gridView1.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gridView1.GroupSummary2"))), resources.GetString("gridView1.GroupSummary3"))});
            this.gridView1.Images = this.imgColumnHeader;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.GroupDrawMode = DevExpress.XtraGrid.Views.Grid.GroupDrawMode.Office2003;
            this.gridView1.OptionsView.ShowAutoFilterRow = true;
            this.gridView1.OptionsView.ShowVertLines = false;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.grdRcvdDate, DevExpress.Data.ColumnSortOrder.Descending)});
            this.gridView1.DragObjectDrop += new DevExpress.XtraGrid.Views.Base.DragObjectDropEventHandler(this.gridView1_DragObjectDrop);
            this.gridView1.DragObjectStart += new DevExpress.XtraGrid.Views.Base.DragObjectStartEventHandler(this.gridView1_DragObjectStart);
            this.gridView1.DragObjectOver += new DevExpress.XtraGrid.Views.Base.DragObjectOverEventHandler(this.gridView1_DragObjectOver);
            this.gridView1.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.gridView1_CustomDrawGroupRow);
            this.gridView1.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridView1_RowStyle);
            this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridView1_SelectionChanged);
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            this.gridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
            this.gridView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyUp);
            this.gridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseDown);
            this.gridView1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseMove);
            this.gridView1.Click += new System.EventHandler(this.gridView1_Click);
            this.gridView1.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
            // 
            // gridColumn60
            // 
            resources.ApplyResources(this.gridColumn60, "gridColumn60");
            this.gridColumn60.FieldName = "SLNO";
            this.gridColumn60.Name = "gridColumn60";
            this.gridColumn60.OptionsColumn.AllowEdit = false;
            this.gridColumn60.OptionsColumn.AllowMove = false;
            this.gridColumn60.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // clmDelayed
            // 
            resources.ApplyResources(this.clmDelayed, "clmDelayed");
            this.clmDelayed.ColumnEdit = this.repositoryItemImageComboBoxDelayed;
            this.clmDelayed.FieldName = "IS_DELAYED_NEW";
            this.clmDelayed.Name = "clmDelayed";
            this.clmDelayed.OptionsColumn.AllowEdit = false;
            this.clmDelayed.OptionsColumn.AllowFocus = false;
            this.clmDelayed.OptionsColumn.AllowMove = false;
            this.clmDelayed.OptionsColumn.AllowSize = false;
            this.clmDelayed.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.clmDelayed.OptionsColumn.FixedWidth = true;
            this.clmDelayed.OptionsColumn.ShowInCustomizationForm = false;
            this.clmDelayed.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxDelayed
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxDelayed, "repositoryItemImageComboBoxDelayed");
            this.repositoryItemImageComboBoxDelayed.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxDelayed.Buttons"))))});
            this.repositoryItemImageComboBoxDelayed.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxDelayed.Items"), resources.GetObject("repositoryItemImageComboBoxDelayed.Items1"), ((int)(resources.GetObject("repositoryItemImageComboBoxDelayed.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxDelayed.Items3"), resources.GetObject("repositoryItemImageComboBoxDelayed.Items4"), ((int)(resources.GetObject("repositoryItemImageComboBoxDelayed.Items5"))))});
            this.repositoryItemImageComboBoxDelayed.Name = "repositoryItemImageComboBoxDelayed";
            this.repositoryItemImageComboBoxDelayed.SmallImages = this.imlTasks;
            // 
            // imlTasks
            // 
            this.imlTasks.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTasks.ImageStream")));
            this.imlTasks.TransparentColor = System.Drawing.Color.Transparent;
            this.imlTasks.Images.SetKeyName(0, "");
            this.imlTasks.Images.SetKeyName(1, "");
            this.imlTasks.Images.SetKeyName(2, "");
            this.imlTasks.Images.SetKeyName(3, "");
            this.imlTasks.Images.SetKeyName(4, "");
            this.imlTasks.Images.SetKeyName(5, "");
            this.imlTasks.Images.SetKeyName(6, "warning.ico");
            this.imlTasks.Images.SetKeyName(7, "milestone3.ico");
            this.imlTasks.Images.SetKeyName(8, "");
            this.imlTasks.Images.SetKeyName(9, "");
            this.imlTasks.Images.SetKeyName(10, "");
            this.imlTasks.Images.SetKeyName(11, "user.ico");
            this.imlTasks.Images.SetKeyName(12, "");
            this.imlTasks.Images.SetKeyName(13, "");
            this.imlTasks.Images.SetKeyName(14, "user.ico");
            this.imlTasks.Images.SetKeyName(15, "delay.ico");
            this.imlTasks.Images.SetKeyName(16, "");
            this.imlTasks.Images.SetKeyName(17, "mail-next-16x16.png");
            this.imlTasks.Images.SetKeyName(18, "cmnuCheckOut2.Image.png");
            this.imlTasks.Images.SetKeyName(19, "Information-icon.png");
            // 
            // clmisDoc
            // 
            resources.ApplyResources(this.clmisDoc, "clmisDoc");
            this.clmisDoc.ColumnEdit = this.repositoryItemImageComboBoxDoc;
            this.clmisDoc.FieldName = "DOC_PIN";
            this.clmisDoc.MaxWidth = 33;
            this.clmisDoc.Name = "clmisDoc";
            this.clmisDoc.OptionsColumn.AllowEdit = false;
            this.clmisDoc.OptionsColumn.AllowFocus = false;
            this.clmisDoc.OptionsColumn.AllowSize = false;
            this.clmisDoc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.clmisDoc.OptionsColumn.FixedWidth = true;
            this.clmisDoc.OptionsColumn.ShowInCustomizationForm = false;
            this.clmisDoc.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxDoc
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxDoc, "repositoryItemImageComboBoxDoc");
            this.repositoryItemImageComboBoxDoc.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxDoc.Buttons"))))});
            this.repositoryItemImageComboBoxDoc.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxDoc.Items"), resources.GetObject("repositoryItemImageComboBoxDoc.Items1"), ((int)(resources.GetObject("repositoryItemImageComboBoxDoc.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxDoc.Items3"), resources.GetObject("repositoryItemImageComboBoxDoc.Items4"), ((int)(resources.GetObject("repositoryItemImageComboBoxDoc.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxDoc.Items6"), resources.GetObject("repositoryItemImageComboBoxDoc.Items7"), ((int)(resources.GetObject("repositoryItemImageComboBoxDoc.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxDoc.Items9"), resources.GetObject("repositoryItemImageComboBoxDoc.Items10"), ((int)(resources.GetObject("repositoryItemImageComboBoxDoc.Items11"))))});
            this.repositoryItemImageComboBoxDoc.Name = "repositoryItemImageComboBoxDoc";
            this.repositoryItemImageComboBoxDoc.SmallImages = this.imlTasks;
            // 
            // gcTaskStatus
            // 
            resources.ApplyResources(this.gcTaskStatus, "gcTaskStatus");
            this.gcTaskStatus.ColumnEdit = this.riicTaskStatus;
            this.gcTaskStatus.FieldName = "STATUS";
            this.gcTaskStatus.MaxWidth = 33;
            this.gcTaskStatus.Name = "gcTaskStatus";
            this.gcTaskStatus.OptionsColumn.AllowEdit = false;
            this.gcTaskStatus.OptionsColumn.AllowFocus = false;
            this.gcTaskStatus.OptionsColumn.AllowMove = false;
            this.gcTaskStatus.OptionsColumn.AllowSize = false;
            this.gcTaskStatus.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcTaskStatus.OptionsColumn.FixedWidth = true;
            this.gcTaskStatus.OptionsColumn.ShowCaption = false;
            this.gcTaskStatus.OptionsColumn.ShowInCustomizationForm = false;
            this.gcTaskStatus.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // riicTaskStatus
            // 
            resources.ApplyResources(this.riicTaskStatus, "riicTaskStatus");
            this.riicTaskStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicTaskStatus.Buttons"))))});
            this.riicTaskStatus.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicTaskStatus.Items"), resources.GetObject("riicTaskStatus.Items1"), ((int)(resources.GetObject("riicTaskStatus.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicTaskStatus.Items3"), resources.GetObject("riicTaskStatus.Items4"), ((int)(resources.GetObject("riicTaskStatus.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicTaskStatus.Items6"), resources.GetObject("riicTaskStatus.Items7"), ((int)(resources.GetObject("riicTaskStatus.Items8"))))});
            this.riicTaskStatus.Name = "riicTaskStatus";
            this.riicTaskStatus.SmallImages = this.imlTasks;
            // 
            // gridColumn32
            // 
            resources.ApplyResources(this.gridColumn32, "gridColumn32");
            this.gridColumn32.ColumnEdit = this.riicPriority;
            this.gridColumn32.FieldName = "PRIORITY";
            this.gridColumn32.Name = "gridColumn32";
            this.gridColumn32.OptionsColumn.AllowEdit = false;
            this.gridColumn32.OptionsColumn.AllowFocus = false;
            this.gridColumn32.OptionsColumn.AllowSize = false;
            this.gridColumn32.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn32.OptionsColumn.FixedWidth = true;
            this.gridColumn32.OptionsColumn.ShowCaption = false;
            // 
            // riicPriority
            // 
            resources.ApplyResources(this.riicPriority, "riicPriority");
            this.riicPriority.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicPriority.Buttons"))))});
            this.riicPriority.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicPriority.Items"), resources.GetObject("riicPriority.Items1"), ((int)(resources.GetObject("riicPriority.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicPriority.Items3"), resources.GetObject("riicPriority.Items4"), ((int)(resources.GetObject("riicPriority.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicPriority.Items6"), resources.GetObject("riicPriority.Items7"), ((int)(resources.GetObject("riicPriority.Items8"))))});
            this.riicPriority.Name = "riicPriority";
            this.riicPriority.SmallImages = this.imlPriority;
            // 
            // imlPriority
            // 
            this.imlPriority.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlPriority.ImageStream")));
            this.imlPriority.TransparentColor = System.Drawing.Color.Transparent;
            this.imlPriority.Images.SetKeyName(0, "");
            this.imlPriority.Images.SetKeyName(1, "");
            this.imlPriority.Images.SetKeyName(2, "");
            // 
            // gridColumn7
            // 
            resources.ApplyResources(this.gridColumn7, "gridColumn7");
            this.gridColumn7.FieldName = "TASK_NAME";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.AllowEdit = false;
            this.gridColumn7.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcSentToWBS
            // 
            resources.ApplyResources(this.gcSentToWBS, "gcSentToWBS");
            this.gcSentToWBS.ColumnEdit = this.riicSentTo;
            this.gcSentToWBS.FieldName = "SENT_TO_WS";
            this.gcSentToWBS.MinWidth = 16;
            this.gcSentToWBS.Name = "gcSentToWBS";
            this.gcSentToWBS.OptionsColumn.AllowEdit = false;
            this.gcSentToWBS.OptionsColumn.AllowFocus = false;
            this.gcSentToWBS.OptionsColumn.AllowSize = false;
            this.gcSentToWBS.OptionsColumn.FixedWidth = true;
            this.gcSentToWBS.OptionsColumn.ShowInCustomizationForm = false;
            this.gcSentToWBS.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // riicSentTo
            // 
            resources.ApplyResources(this.riicSentTo, "riicSentTo");
            this.riicSentTo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicSentTo.Buttons"))))});
            this.riicSentTo.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicSentTo.Items"), resources.GetObject("riicSentTo.Items1"), ((int)(resources.GetObject("riicSentTo.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicSentTo.Items3"), resources.GetObject("riicSentTo.Items4"), ((int)(resources.GetObject("riicSentTo.Items5"))))});
            this.riicSentTo.Name = "riicSentTo";
            this.riicSentTo.SmallImages = this.imgActionInfo;
            // 
            // imgActionInfo
            // 
            this.imgActionInfo.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgActionInfo.ImageStream")));
            this.imgActionInfo.TransparentColor = System.Drawing.Color.Magenta;
            this.imgActionInfo.Images.SetKeyName(0, "");
            this.imgActionInfo.Images.SetKeyName(1, "");
            this.imgActionInfo.Images.SetKeyName(2, "");
            this.imgActionInfo.Images.SetKeyName(3, "attach.png");
            this.imgActionInfo.Images.SetKeyName(4, "Information-icon.png");
            // 
            // gridColumn66
            // 
            resources.ApplyResources(this.gridColumn66, "gridColumn66");
            this.gridColumn66.ColumnEdit = this.ripPurpose;
            this.gridColumn66.FieldName = "REQUEST";
            this.gridColumn66.Name = "gridColumn66";
            this.gridColumn66.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn66.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // ripPurpose
            // 
            resources.ApplyResources(this.ripPurpose, "ripPurpose");
            this.ripPurpose.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ripPurpose.Buttons"))))});
            this.ripPurpose.Name = "ripPurpose";
            this.ripPurpose.ReadOnly = true;
            this.ripPurpose.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.ripPurpose.ShowIcon = false;
            // 
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.FieldName = "SENT_BY";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcUserName
            // 
            resources.ApplyResources(this.gcUserName, "gcUserName");
            this.gcUserName.FieldName = "USER_NAME";
            this.gcUserName.Name = "gcUserName";
            this.gcUserName.OptionsColumn.AllowEdit = false;
            // 
            // grdRcvdDate
            // 
            resources.ApplyResources(this.grdRcvdDate, "grdRcvdDate");
            this.grdRcvdDate.ColumnEdit = this.repositoryItemDateEdit3;
            this.grdRcvdDate.FieldName = "SENT_DATE";
            this.grdRcvdDate.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.DateRange;
            this.grdRcvdDate.Name = "grdRcvdDate";
            this.grdRcvdDate.OptionsColumn.AllowEdit = false;
            this.grdRcvdDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // repositoryItemDateEdit3
            // 
            this.repositoryItemDateEdit3.AllowFocused = false;
            resources.ApplyResources(this.repositoryItemDateEdit3, "repositoryItemDateEdit3");
            this.repositoryItemDateEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit3.Buttons"))))});
            this.repositoryItemDateEdit3.DisplayFormat.FormatString = "d";
            this.repositoryItemDateEdit3.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.repositoryItemDateEdit3.Name = "repositoryItemDateEdit3";
            this.repositoryItemDateEdit3.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.repositoryItemDateEdit3.ShowToday = false;
            // 
            // repositoryItemDateEdit3.VistaTimeProperties
            // 
            this.repositoryItemDateEdit3.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // gcPlannedStartDate
            // 
            resources.ApplyResources(this.gcPlannedStartDate, "gcPlannedStartDate");
            this.gcPlannedStartDate.FieldName = "PLAN_START_DATE";
            this.gcPlannedStartDate.Name = "gcPlannedStartDate";
            this.gcPlannedStartDate.OptionsColumn.AllowEdit = false;
            this.gcPlannedStartDate.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcPlannedStartDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcPlannedStartDate.OptionsColumn.ReadOnly = true;
            // 
            // gcScheduledPlanDate
            // 
            resources.ApplyResources(this.gcScheduledPlanDate, "gcScheduledPlanDate");
            this.gcScheduledPlanDate.FieldName = "PLAN_FINISH_DATE";
            this.gcScheduledPlanDate.Name = "gcScheduledPlanDate";
            this.gcScheduledPlanDate.OptionsColumn.AllowEdit = false;
            this.gcScheduledPlanDate.UnboundType = DevExpress.Data.UnboundColumnType.DateTime;
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.ColumnEdit = this.rpiDateEdit;
            this.gridColumn2.FieldName = "SCH_START_DATE_STR";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // rpiDateEdit
            // 
            resources.ApplyResources(this.rpiDateEdit, "rpiDateEdit");
            this.rpiDateEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiDateEdit.Buttons"))))});
            this.rpiDateEdit.Name = "rpiDateEdit";
            // 
            // rpiDateEdit.VistaTimeProperties
            // 
            this.rpiDateEdit.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // gcPerCompleted
            // 
            resources.ApplyResources(this.gcPerCompleted, "gcPerCompleted");
            this.gcPerCompleted.ColumnEdit = this.ripbprogressbar;
            this.gcPerCompleted.FieldName = "PERCENT_COMPLETED";
            this.gcPerCompleted.Name = "gcPerCompleted";
            this.gcPerCompleted.OptionsColumn.AllowEdit = false;
            // 
            // ripbprogressbar
            // 
            this.ripbprogressbar.Name = "ripbprogressbar";
            this.ripbprogressbar.ShowTitle = true;
            // 
            // gcWorkPercent
            // 
            resources.ApplyResources(this.gcWorkPercent, "gcWorkPercent");
            this.gcWorkPercent.ColumnEdit = this.ripbprogressbar;
            this.gcWorkPercent.FieldName = "WORK_PERCENT";
            this.gcWorkPercent.Name = "gcWorkPercent";
            this.gcWorkPercent.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn3
            // 
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.ColumnEdit = this.rpiDateEdit;
            this.gridColumn3.FieldName = "SCH_FINISH_DATE_STR";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcActualStartDate
            // 
            resources.ApplyResources(this.gcActualStartDate, "gcActualStartDate");
            this.gcActualStartDate.FieldName = "ACT_START_DATE_MANUAL";
            this.gcActualStartDate.Name = "gcActualStartDate";
            this.gcActualStartDate.OptionsColumn.AllowEdit = false;
            // 
            // gcActualFinishDate
            // 
            resources.ApplyResources(this.gcActualFinishDate, "gcActualFinishDate");
            this.gcActualFinishDate.FieldName = "ACT_FINISH_DATE_MANUAL";
            this.gcActualFinishDate.Name = "gcActualFinishDate";
            this.gcActualFinishDate.OptionsColumn.AllowEdit = false;
            // 
            // gcTaskcode
            // 
            resources.ApplyResources(this.gcTaskcode, "gcTaskcode");
            this.gcTaskcode.FieldName = "TASK_CODE";
            this.gcTaskcode.Name = "gcTaskcode";
            this.gcTaskcode.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn33
            // 
            resources.ApplyResources(this.gridColumn33, "gridColumn33");
            this.gridColumn33.FieldName = "TASK_REVNO";
            this.gridColumn33.Name = "gridColumn33";
            this.gridColumn33.OptionsColumn.AllowEdit = false;
            this.gridColumn33.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcDocDescr
            // 
            resources.ApplyResources(this.gcDocDescr, "gcDocDescr");
            this.gcDocDescr.FieldName = "DOC_ORG_DESCR";
            this.gcDocDescr.Name = "gcDocDescr";
            this.gcDocDescr.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn71
            // 
            resources.ApplyResources(this.gridColumn71, "gridColumn71");
            this.gridColumn71.FieldName = "DISPLN_NAME";
            this.gridColumn71.Name = "gridColumn71";
            this.gridColumn71.OptionsColumn.AllowEdit = false;
            // 
            // gcProjectNo
            // 
            resources.ApplyResources(this.gcProjectNo, "gcProjectNo");
            this.gcProjectNo.FieldName = "ORDER_NO";
            this.gcProjectNo.Name = "gcProjectNo";
            this.gcProjectNo.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "ORDER_DESCRIPTION";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn72
            // 
            resources.ApplyResources(this.gridColumn72, "gridColumn72");
            this.gridColumn72.FieldName = "DOC_NO";
            this.gridColumn72.Name = "gridColumn72";
            this.gridColumn72.OptionsColumn.AllowEdit = false;
            // 
            // gcDocSheetNo
            // 
            resources.ApplyResources(this.gcDocSheetNo, "gcDocSheetNo");
            this.gcDocSheetNo.FieldName = "SHEET_NO";
            this.gcDocSheetNo.Name = "gcDocSheetNo";
            this.gcDocSheetNo.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn73
            // 
            resources.ApplyResources(this.gridColumn73, "gridColumn73");
            this.gridColumn73.FieldName = "DOC_GENEALOGY_STRING";
            this.gridColumn73.Name = "gridColumn73";
            this.gridColumn73.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn74
            // 
            resources.ApplyResources(this.gridColumn74, "gridColumn74");
            this.gridColumn74.FieldName = "GENEALOGY_STRING";
            this.gridColumn74.Name = "gridColumn74";
            this.gridColumn74.OptionsColumn.AllowEdit = false;
            // 
            // gcWorkTeam
            // 
            resources.ApplyResources(this.gcWorkTeam, "gcWorkTeam");
            this.gcWorkTeam.FieldName = "WF_TEAM_NAME";
            this.gcWorkTeam.Name = "gcWorkTeam";
            this.gcWorkTeam.OptionsColumn.AllowEdit = false;
            // 
            // gcStage
            // 
            resources.ApplyResources(this.gcStage, "gcStage");
            this.gcStage.FieldName = "DISPLAY_STAGE_NAME";
            this.gcStage.Name = "gcStage";
            this.gcStage.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn75
            // 
            resources.ApplyResources(this.gridColumn75, "gridColumn75");
            this.gridColumn75.FieldName = "AREA_DESCRIPTION";
            this.gridColumn75.Name = "gridColumn75";
            this.gridColumn75.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn76
            // 
            resources.ApplyResources(this.gridColumn76, "gridColumn76");
            this.gridColumn76.FieldName = "CONTRIBUTION_TO_PROJECT";
            this.gridColumn76.Name = "gridColumn76";
            this.gridColumn76.OptionsColumn.AllowEdit = false;
            // 
            // gcBudgetedCost
            // 
            resources.ApplyResources(this.gcBudgetedCost, "gcBudgetedCost");
            this.gcBudgetedCost.FieldName = "BUDGETED_COST";
            this.gcBudgetedCost.Name = "gcBudgetedCost";
            this.gcBudgetedCost.OptionsColumn.AllowEdit = false;
            // 
            // gcCustWeightFactor
            // 
            resources.ApplyResources(this.gcCustWeightFactor, "gcCustWeightFactor");
            this.gcCustWeightFactor.FieldName = "CUST_WEIGHTAGE";
            this.gcCustWeightFactor.Name = "gcCustWeightFactor";
            this.gcCustWeightFactor.OptionsColumn.AllowEdit = false;
            // 
            // gcClientDocNo
            // 
            resources.ApplyResources(this.gcClientDocNo, "gcClientDocNo");
            this.gcClientDocNo.FieldName = "CLIENT_DOC_NO";
            this.gcClientDocNo.Name = "gcClientDocNo";
            this.gcClientDocNo.OptionsColumn.AllowEdit = false;
            // 
            // gcVendorDocNo
            // 
            resources.ApplyResources(this.gcVendorDocNo, "gcVendorDocNo");
            this.gcVendorDocNo.FieldName = "VENDOR_DOC_NO";
            this.gcVendorDocNo.Name = "gcVendorDocNo";
            this.gcVendorDocNo.OptionsColumn.AllowEdit = false;
            // 
            // gcSysGroupCode
            // 
            resources.ApplyResources(this.gcSysGroupCode, "gcSysGroupCode");
            this.gcSysGroupCode.FieldName = "SYSTEM_CODE";
            this.gcSysGroupCode.Name = "gcSysGroupCode";
            this.gcSysGroupCode.OptionsColumn.AllowEdit = false;
            // 
            // gcGroupDescription
            // 
            resources.ApplyResources(this.gcGroupDescription, "gcGroupDescription");
            this.gcGroupDescription.FieldName = "GROUP_DESC";
            this.gcGroupDescription.Name = "gcGroupDescription";
            this.gcGroupDescription.OptionsColumn.AllowEdit = false;
            this.gcGroupDescription.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcGroupDescription.OptionsColumn.ReadOnly = true;
            // 
            // gcAppStatCode
            // 
            resources.ApplyResources(this.gcAppStatCode, "gcAppStatCode");
            this.gcAppStatCode.FieldName = "APP_STATUS_CODE";
            this.gcAppStatCode.Name = "gcAppStatCode";
            this.gcAppStatCode.OptionsColumn.AllowEdit = false;
            // 
            // gcARCDescr
            // 
            resources.ApplyResources(this.gcARCDescr, "gcARCDescr");
            this.gcARCDescr.FieldName = "APR_REQ_DESC";
            this.gcARCDescr.Name = "gcARCDescr";
            this.gcARCDescr.OptionsColumn.AllowEdit = false;
            // 
            // gcPrevTranNo
            // 
            resources.ApplyResources(this.gcPrevTranNo, "gcPrevTranNo");
            this.gcPrevTranNo.FieldName = "P_TRANS_REF_NO";
            this.gcPrevTranNo.Name = "gcPrevTranNo";
            this.gcPrevTranNo.OptionsColumn.AllowEdit = false;
            this.gcPrevTranNo.OptionsColumn.ReadOnly = true;
            // 
            // gcPreTraRelDate
            // 
            resources.ApplyResources(this.gcPreTraRelDate, "gcPreTraRelDate");
            this.gcPreTraRelDate.FieldName = "P_RELEASED_ON";
            this.gcPreTraRelDate.Name = "gcPreTraRelDate";
            this.gcPreTraRelDate.OptionsColumn.AllowEdit = false;
            this.gcPreTraRelDate.OptionsColumn.ReadOnly = true;
            // 
            // gcCurReciveBDate
            // 
            resources.ApplyResources(this.gcCurReciveBDate, "gcCurReciveBDate");
            this.gcCurReciveBDate.FieldName = "RECIVE_BACK_ON_STR";
            this.gcCurReciveBDate.Name = "gcCurReciveBDate";
            this.gcCurReciveBDate.OptionsColumn.AllowEdit = false;
            this.gcCurReciveBDate.OptionsColumn.ReadOnly = true;
            // 
            // gcCurTranNo
            // 
            resources.ApplyResources(this.gcCurTranNo, "gcCurTranNo");
            this.gcCurTranNo.FieldName = "C_TRANS_REF_NO";
            this.gcCurTranNo.Name = "gcCurTranNo";
            this.gcCurTranNo.OptionsColumn.AllowEdit = false;
            this.gcCurTranNo.OptionsColumn.ReadOnly = true;
            // 
            // gcCurTraRelDate
            // 
            resources.ApplyResources(this.gcCurTraRelDate, "gcCurTraRelDate");
            this.gcCurTraRelDate.FieldName = "C_RELEASED_ON";
            this.gcCurTraRelDate.Name = "gcCurTraRelDate";
            this.gcCurTraRelDate.OptionsColumn.AllowEdit = false;
            this.gcCurTraRelDate.OptionsColumn.ReadOnly = true;
            // 
            // gcIntStartDate
            // 
            resources.ApplyResources(this.gcIntStartDate, "gcIntStartDate");
            this.gcIntStartDate.FieldName = "INTR_START_DATE_STR";
            this.gcIntStartDate.Name = "gcIntStartDate";
            this.gcIntStartDate.OptionsColumn.AllowEdit = false;
            // 
            // gcIntFinishDate
            // 
            resources.ApplyResources(this.gcIntFinishDate, "gcIntFinishDate");
            this.gcIntFinishDate.FieldName = "INTR_FINISH_DATE_STR";
            this.gcIntFinishDate.Name = "gcIntFinishDate";
            this.gcIntFinishDate.OptionsColumn.AllowEdit = false;
            // 
            // gcBaseStartDate
            // 
            resources.ApplyResources(this.gcBaseStartDate, "gcBaseStartDate");
            this.gcBaseStartDate.FieldName = "BASELINE_START_DATE_STR";
            this.gcBaseStartDate.Name = "gcBaseStartDate";
            this.gcBaseStartDate.OptionsColumn.AllowEdit = false;
            // 
            // gcBaseFinishDate
            // 
            resources.ApplyResources(this.gcBaseFinishDate, "gcBaseFinishDate");
            this.gcBaseFinishDate.FieldName = "BASELINE_FINISH_DATE_STR";
            this.gcBaseFinishDate.Name = "gcBaseFinishDate";
            this.gcBaseFinishDate.OptionsColumn.AllowEdit = false;
            // 
            // gcBaseDuration
            // 
            resources.ApplyResources(this.gcBaseDuration, "gcBaseDuration");
            this.gcBaseDuration.FieldName = "BASELINE_DURATION";
            this.gcBaseDuration.Name = "gcBaseDuration";
            this.gcBaseDuration.OptionsColumn.AllowEdit = false;
            // 
            // gcCustSch
            // 
            resources.ApplyResources(this.gcCustSch, "gcCustSch");
            this.gcCustSch.ColumnEdit = this.riicCustSch;
            this.gcCustSch.FieldName = "IS_CUST_SCH";
            this.gcCustSch.Name = "gcCustSch";
            this.gcCustSch.OptionsColumn.AllowEdit = false;
            this.gcCustSch.OptionsColumn.AllowMove = false;
            this.gcCustSch.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcCustSch.OptionsColumn.ShowCaption = false;
            this.gcCustSch.OptionsColumn.ShowInCustomizationForm = false;
            this.gcCustSch.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // riicCustSch
            // 
            resources.ApplyResources(this.riicCustSch, "riicCustSch");
            this.riicCustSch.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicCustSch.Buttons"))))});
            this.riicCustSch.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicCustSch.Items"), resources.GetObject("riicCustSch.Items1"), ((int)(resources.GetObject("riicCustSch.Items2"))))});
            this.riicCustSch.Name = "riicCustSch";
            this.riicCustSch.SmallImages = this.imlTasks;
            // 
            // gcStMethod
            // 
            resources.ApplyResources(this.gcStMethod, "gcStMethod");
            this.gcStMethod.FieldName = "STATUS_UPDATE_METHOD";
            this.gcStMethod.Name = "gcStMethod";
            this.gcStMethod.OptionsColumn.AllowEdit = false;
            // 
            // gcCheckDescription
            // 
            resources.ApplyResources(this.gcCheckDescription, "gcCheckDescription");
            this.gcCheckDescription.FieldName = "DESCR";
            this.gcCheckDescription.Name = "gcCheckDescription";
            this.gcCheckDescription.OptionsColumn.AllowEdit = false;
            // 
            // gcTaskNote
            // 
            resources.ApplyResources(this.gcTaskNote, "gcTaskNote");
            this.gcTaskNote.ColumnEdit = this.rpiMEETaskNote;
            this.gcTaskNote.FieldName = "REMARKS";
            this.gcTaskNote.Name = "gcTaskNote";
            this.gcTaskNote.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcTaskNote.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // rpiMEETaskNote
            // 
            resources.ApplyResources(this.rpiMEETaskNote, "rpiMEETaskNote");
            this.rpiMEETaskNote.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiMEETaskNote.Buttons"))))});
            this.rpiMEETaskNote.Name = "rpiMEETaskNote";
            this.rpiMEETaskNote.ReadOnly = true;
            this.rpiMEETaskNote.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.rpiMEETaskNote.ShowIcon = false;
            // 
            // gcPartNo
            // 
            resources.ApplyResources(this.gcPartNo, "gcPartNo");
            this.gcPartNo.FieldName = "PART_NO";
            this.gcPartNo.Name = "gcPartNo";
            this.gcPartNo.OptionsColumn.AllowEdit = false;
            this.gcPartNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcPartDesc
            // 
            resources.ApplyResources(this.gcPartDesc, "gcPartDesc");
            this.gcPartDesc.FieldName = "DESCRIPTION";
            this.gcPartDesc.Name = "gcPartDesc";
            this.gcPartDesc.OptionsColumn.AllowEdit = false;
            this.gcPartDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcPartQty
            // 
            resources.ApplyResources(this.gcPartQty, "gcPartQty");
            this.gcPartQty.FieldName = "QTY";
            this.gcPartQty.Name = "gcPartQty";
            this.gcPartQty.OptionsColumn.AllowEdit = false;
            this.gcPartQty.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcPartUom
            // 
            resources.ApplyResources(this.gcPartUom, "gcPartUom");
            this.gcPartUom.FieldName = "UOM";
            this.gcPartUom.Name = "gcPartUom";
            this.gcPartUom.OptionsColumn.AllowEdit = false;
            this.gcPartUom.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumnTrans
            // 
            resources.ApplyResources(this.gridColumnTrans, "gridColumnTrans");
            this.gridColumnTrans.ColumnEdit = this.repositoryItemImageTrans;
            this.gridColumnTrans.FieldName = "IS_TRANS";
            this.gridColumnTrans.Name = "gridColumnTrans";
            this.gridColumnTrans.OptionsColumn.AllowEdit = false;
            this.gridColumnTrans.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnTrans.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // repositoryItemImageTrans
            // 
            resources.ApplyResources(this.repositoryItemImageTrans, "repositoryItemImageTrans");
            this.repositoryItemImageTrans.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageTrans.Buttons"))))});
            this.repositoryItemImageTrans.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageTrans.Items"), resources.GetObject("repositoryItemImageTrans.Items1"), ((int)(resources.GetObject("repositoryItemImageTrans.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageTrans.Items3"), resources.GetObject("repositoryItemImageTrans.Items4"), ((int)(resources.GetObject("repositoryItemImageTrans.Items5"))))});
            this.repositoryItemImageTrans.Name = "repositoryItemImageTrans";
            // 
            // gridColumn79
            // 
            resources.ApplyResources(this.gridColumn79, "gridColumn79");
            this.gridColumn79.FieldName = "SEQUENCE";
            this.gridColumn79.Name = "gridColumn79";
            this.gridColumn79.OptionsColumn.AllowEdit = false;
            this.gridColumn79.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn80
            // 
            resources.ApplyResources(this.gridColumn80, "gridColumn80");
            this.gridColumn80.FieldName = "MIN_VALUE";
            this.gridColumn80.Name = "gridColumn80";
            this.gridColumn80.OptionsColumn.AllowEdit = false;
            this.gridColumn80.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcProjectId
            // 
            resources.ApplyResources(this.gcProjectId, "gcProjectId");
            this.gcProjectId.FieldName = "ORDER_ID";
            this.gcProjectId.Name = "gcProjectId";
            this.gcProjectId.OptionsColumn.AllowEdit = false;
            this.gcProjectId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcMilestone
            // 
            resources.ApplyResources(this.gcMilestone, "gcMilestone");
            this.gcMilestone.FieldName = "IS_MILESTONE";
            this.gcMilestone.Name = "gcMilestone";
            this.gcMilestone.OptionsColumn.AllowEdit = false;
            this.gcMilestone.OptionsColumn.ShowInCustomizationForm = false;
            this.gcMilestone.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // gridColumn56
            // 
            resources.ApplyResources(this.gridColumn56, "gridColumn56");
            this.gridColumn56.FieldName = "TASK_ID";
            this.gridColumn56.Name = "gridColumn56";
            this.gridColumn56.OptionsColumn.AllowEdit = false;
            this.gridColumn56.OptionsColumn.AllowFocus = false;
            this.gridColumn56.OptionsColumn.AllowMove = false;
            this.gridColumn56.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn56.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn57
            // 
            resources.ApplyResources(this.gridColumn57, "gridColumn57");
            this.gridColumn57.FieldName = "ROUTING_ID";
            this.gridColumn57.Name = "gridColumn57";
            this.gridColumn57.OptionsColumn.AllowEdit = false;
            this.gridColumn57.OptionsColumn.AllowFocus = false;
            this.gridColumn57.OptionsColumn.AllowMove = false;
            this.gridColumn57.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn57.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn58
            // 
            resources.ApplyResources(this.gridColumn58, "gridColumn58");
            this.gridColumn58.FieldName = "ROUTING_SUB_ID";
            this.gridColumn58.Name = "gridColumn58";
            this.gridColumn58.OptionsColumn.AllowEdit = false;
            this.gridColumn58.OptionsColumn.AllowFocus = false;
            this.gridColumn58.OptionsColumn.AllowMove = false;
            this.gridColumn58.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn58.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcIsRead
            // 
            resources.ApplyResources(this.gcIsRead, "gcIsRead");
            this.gcIsRead.FieldName = "IS_READ";
            this.gcIsRead.Name = "gcIsRead";
            this.gcIsRead.OptionsColumn.AllowEdit = false;
            this.gcIsRead.OptionsColumn.ShowInCustomizationForm = false;
            this.gcIsRead.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // gcASCDescription
            // 
            resources.ApplyResources(this.gcASCDescription, "gcASCDescription");
            this.gcASCDescription.FieldName = "ASC_DESCRIPTION";
            this.gcASCDescription.Name = "gcASCDescription";
            this.gcASCDescription.OptionsColumn.AllowEdit = false;
            this.gcASCDescription.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcLinkedDocCount
            // 
            resources.ApplyResources(this.gcLinkedDocCount, "gcLinkedDocCount");
            this.gcLinkedDocCount.FieldName = "LINK_DOC_CNT";
            this.gcLinkedDocCount.Name = "gcLinkedDocCount";
            this.gcLinkedDocCount.OptionsColumn.AllowEdit = false;
            this.gcLinkedDocCount.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcLinkedDocCount.OptionsColumn.ReadOnly = true;
            this.gcLinkedDocCount.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcRoutingComments
            // 
            resources.ApplyResources(this.gcRoutingComments, "gcRoutingComments");
            this.gcRoutingComments.FieldName = "ROUTING_COMMENTS";
            this.gcRoutingComments.Name = "gcRoutingComments";
            this.gcRoutingComments.OptionsColumn.AllowEdit = false;
            // 
            // gcActualStartDateManual
            // 
            resources.ApplyResources(this.gcActualStartDateManual, "gcActualStartDateManual");
            this.gcActualStartDateManual.FieldName = "ACT_START_DATE";
            this.gcActualStartDateManual.Name = "gcActualStartDateManual";
            this.gcActualStartDateManual.OptionsColumn.AllowEdit = false;
            // 
            // gcActualFinishDateManual
            // 
            resources.ApplyResources(this.gcActualFinishDateManual, "gcActualFinishDateManual");
            this.gcActualFinishDateManual.FieldName = "ACT_FINISH_DATE";
            this.gcActualFinishDateManual.Name = "gcActualFinishDateManual";
            this.gcActualFinishDateManual.OptionsColumn.AllowEdit = false;
            // 
            // gcOperation
            // 
            resources.ApplyResources(this.gcOperation, "gcOperation");
            this.gcOperation.FieldName = "OPERATION_TYPE";
            this.gcOperation.Name = "gcOperation";
            this.gcOperation.OptionsColumn.AllowEdit = false;
            // 
            // gcMergeMsg
            // 
            resources.ApplyResources(this.gcMergeMsg, "gcMergeMsg");
            this.gcMergeMsg.ColumnEdit = this.riMergeMsg;
            this.gcMergeMsg.FieldName = "MERGE_MESSAGE";
            this.gcMergeMsg.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Alphabetical;
            this.gcMergeMsg.Name = "gcMergeMsg";
            this.gcMergeMsg.OptionsColumn.AllowEdit = false;
            this.gcMergeMsg.OptionsColumn.AllowFocus = false;
            this.gcMergeMsg.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // riMergeMsg
            // 
            this.riMergeMsg.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.riMergeMsg.Name = "riMergeMsg";
            // 
            // gcASC_internal
            // 
            resources.ApplyResources(this.gcASC_internal, "gcASC_internal");
            this.gcASC_internal.FieldName = "CLIENT_CODE";
            this.gcASC_internal.Name = "gcASC_internal";
            this.gcASC_internal.OptionsColumn.AllowEdit = false;
            // 
            // gcPlanDate
            // 
            resources.ApplyResources(this.gcPlanDate, "gcPlanDate");
            this.gcPlanDate.FieldName = "PLAN_DATE_WFRH";
            this.gcPlanDate.Name = "gcPlanDate";
            this.gcPlanDate.OptionsColumn.AllowEdit = false;
            // 
            // gcInternal_Status_Code
            // 
            resources.ApplyResources(this.gcInternal_Status_Code, "gcInternal_Status_Code");
            this.gcInternal_Status_Code.FieldName = "INT_STATUS_CODE";
            this.gcInternal_Status_Code.Name = "gcInternal_Status_Code";
            this.gcInternal_Status_Code.OptionsColumn.AllowEdit = false;
            // 
            // gcUserRevisionnumber
            // 
            resources.ApplyResources(this.gcUserRevisionnumber, "gcUserRevisionnumber");
            this.gcUserRevisionnumber.FieldName = "USER_REV_NO";
            this.gcUserRevisionnumber.Name = "gcUserRevisionnumber";
            this.gcUserRevisionnumber.OptionsColumn.AllowEdit = false;
            // 
            // gcRuleSetName
            // 
            resources.ApplyResources(this.gcRuleSetName, "gcRuleSetName");
            this.gcRuleSetName.FieldName = "RULE_SET_NAME";
            this.gcRuleSetName.Name = "gcRuleSetName";
            this.gcRuleSetName.OptionsColumn.AllowEdit = false;
            // 
            // gcItemAvailableWith
            // 
            resources.ApplyResources(this.gcItemAvailableWith, "gcItemAvailableWith");
            this.gcItemAvailableWith.FieldName = "ITEM_AVAILABLE_WITH";
            this.gcItemAvailableWith.Name = "gcItemAvailableWith";
            this.gcItemAvailableWith.OptionsColumn.AllowEdit = false;
            // 
            // gcReadUnread
            // 
            resources.ApplyResources(this.gcReadUnread, "gcReadUnread");
            this.gcReadUnread.FieldName = "READ_UNREAD";
            this.gcReadUnread.Name = "gcReadUnread";
            this.gcReadUnread.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn5
            // 
            resources.ApplyResources(this.gridColumn5, "gridColumn5");
            this.gridColumn5.FieldName = "SLNO";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn6
            // 
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.FieldName = "T_ACKNOWLEDGE_ON";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            // 
            // gcClientReferenceNumber
            // 
            resources.ApplyResources(this.gcClientReferenceNumber, "gcClientReferenceNumber");
            this.gcClientReferenceNumber.FieldName = "CLIENT_REF";
            this.gcClientReferenceNumber.Name = "gcClientReferenceNumber";
            // 
            // gcAreaCode
            // 
            resources.ApplyResources(this.gcAreaCode, "gcAreaCode");
            this.gcAreaCode.FieldName = "AREA_CODE";
            this.gcAreaCode.Name = "gcAreaCode";
            this.gcAreaCode.OptionsColumn.AllowEdit = false;
            // 
            // gcProgressContributionToParent
            // 
            resources.ApplyResources(this.gcProgressContributionToParent, "gcProgressContributionToParent");
            this.gcProgressContributionToParent.FieldName = "CONTRIBUTION_TO_PARENT";
            this.gcProgressContributionToParent.Name = "gcProgressContributionToParent";
            this.gcProgressContributionToParent.OptionsColumn.AllowEdit = false;
            // 
            // imgColumnHeader
            // 
            this.imgColumnHeader.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgColumnHeader.ImageStream")));
            this.imgColumnHeader.TransparentColor = System.Drawing.Color.Magenta;
            this.imgColumnHeader.Images.SetKeyName(0, "");
            this.imgColumnHeader.Images.SetKeyName(1, "");
            this.imgColumnHeader.Images.SetKeyName(2, "");
            this.imgColumnHeader.Images.SetKeyName(3, "");
            // 
            // repositoryItemDateEdit2
            // 
            resources.ApplyResources(this.repositoryItemDateEdit2, "repositoryItemDateEdit2");
            this.repositoryItemDateEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit2.Buttons"))))});
            this.repositoryItemDateEdit2.Name = "repositoryItemDateEdit2";
            // 
            // repositoryItemDateEdit2.VistaTimeProperties
            // 
            this.repositoryItemDateEdit2.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // riseCommaSeperatedNumericVal
            // 
            resources.ApplyResources(this.riseCommaSeperatedNumericVal, "riseCommaSeperatedNumericVal");
            this.riseCommaSeperatedNumericVal.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riseCommaSeperatedNumericVal.Name = "riseCommaSeperatedNumericVal";
            // 
            // riseBudgettedDuration
            // 
            resources.ApplyResources(this.riseBudgettedDuration, "riseBudgettedDuration");
            this.riseBudgettedDuration.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riseBudgettedDuration.Name = "riseBudgettedDuration";
            // 
            // toolTipController
            // 
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.spltMain);
            this.panel1.Controls.Add(this.tsFindTask);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // spltMain
            // 
            resources.ApplyResources(this.spltMain, "spltMain");
            this.spltMain.Name = "spltMain";
            // 
            // spltMain.Panel1
            // 
            this.spltMain.Panel1.Controls.Add(this.splitContainer1);
            this.spltMain.Panel1.Controls.Add(this.lblTaskDetails);
            this.spltMain.Panel1.SizeChanged += new System.EventHandler(this.spltMain_Panel1_SizeChanged);
            // 
            // spltMain.Panel2
            // 
            this.spltMain.Panel2.Controls.Add(this.pWF);
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panelProgress);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.grdTasks);
            // 
            // panelProgress
            // 
            this.panelProgress.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panelProgress.Controls.Add(this.pictureBox2);
            this.panelProgress.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.panelProgress, "panelProgress");
            this.panelProgress.Name = "panelProgress";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // lblTaskDetails
            // 
            resources.ApplyResources(this.lblTaskDetails, "lblTaskDetails");
            this.lblTaskDetails.BackColor = System.Drawing.Color.White;
            this.lblTaskDetails.Name = "lblTaskDetails";
            // 
            // pWF
            // 
            this.pWF.Controls.Add(this.lblMessage);
            resources.ApplyResources(this.pWF, "pWF");
            this.pWF.Name = "pWF";
            this.pWF.Paint += new System.Windows.Forms.PaintEventHandler(this.pWF_Paint);
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // tsFindTask
            // 
            this.tsFindTask.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbllook,
            this.tsmLook,
            this.tsmPriority,
            this.tsmStatus,
            this.lblSerach,
            this.tsmSearchin,
            this.lblProject,
            this.tsmProject,
            this.tsmFindNext,
            this.tsmClear,
            this.toolStripSeparator2,
            this.tsmView,
            this.tsbRefresh,
            this.toolStripSeparator1,
            this.toolStripSeparator3,
            this.tsmOptions,
            this.toolStripSeparator4,
            this.tsmPreviewOnOff,
            this.toolStripSeparator11,
            this.tsbClose,
            this.toolStripSeparator7,
            this.tsbHelp});
            resources.ApplyResources(this.tsFindTask, "tsFindTask");
            this.tsFindTask.Name = "tsFindTask";
            // 
            // lbllook
            // 
            this.lbllook.Name = "lbllook";
            resources.ApplyResources(this.lbllook, "lbllook");
            // 
            // tsmLook
            // 
            this.tsmLook.Name = "tsmLook";
            resources.ApplyResources(this.tsmLook, "tsmLook");
            // 
            // tsmPriority
            // 
            this.tsmPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsmPriority.Items.AddRange(new object[] {
            resources.GetString("tsmPriority.Items"),
            resources.GetString("tsmPriority.Items1"),
            resources.GetString("tsmPriority.Items2")});
            this.tsmPriority.Name = "tsmPriority";
            resources.ApplyResources(this.tsmPriority, "tsmPriority");
            // 
            // tsmStatus
            // 
            this.tsmStatus.Items.AddRange(new object[] {
            resources.GetString("tsmStatus.Items"),
            resources.GetString("tsmStatus.Items1")});
            this.tsmStatus.Name = "tsmStatus";
            resources.ApplyResources(this.tsmStatus, "tsmStatus");
            // 
            // lblSerach
            // 
            this.lblSerach.Name = "lblSerach";
            resources.ApplyResources(this.lblSerach, "lblSerach");
            // 
            // tsmSearchin
            // 
            this.tsmSearchin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsmSearchin.Name = "tsmSearchin";
            resources.ApplyResources(this.tsmSearchin, "tsmSearchin");
            this.tsmSearchin.SelectedIndexChanged += new System.EventHandler(this.tsmSearchin_SelectedIndexChanged);
            // 
            // lblProject
            // 
            this.lblProject.Name = "lblProject";
            resources.ApplyResources(this.lblProject, "lblProject");
            // 
            // tsmProject
            // 
            this.tsmProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.tsmProject, "tsmProject");
            this.tsmProject.Name = "tsmProject";
            this.tsmProject.Sorted = true;
            // 
            // tsmFindNext
            // 
            resources.ApplyResources(this.tsmFindNext, "tsmFindNext");
            this.tsmFindNext.Name = "tsmFindNext";
            this.tsmFindNext.Click += new System.EventHandler(this.tsmFindNext_Click);
            // 
            // tsmClear
            // 
            resources.ApplyResources(this.tsmClear, "tsmClear");
            this.tsmClear.Name = "tsmClear";
            this.tsmClear.Click += new System.EventHandler(this.tsmClear_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsmView
            // 
            this.tsmView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmCustomViews,
            this.tsmChooseColumns,
            this.tsmNormal,
            this.workspaceViewToolStripMenuItem,
            this.tsmAdvancedView});
            resources.ApplyResources(this.tsmView, "tsmView");
            this.tsmView.Name = "tsmView";
            this.tsmView.DropDownOpening += new System.EventHandler(this.tsmView_DropDownOpening);
            // 
            // tsmCustomViews
            // 
            this.tsmCustomViews.Name = "tsmCustomViews";
            resources.ApplyResources(this.tsmCustomViews, "tsmCustomViews");
            this.tsmCustomViews.Click += new System.EventHandler(this.tsmCustomViews_Click);
            // 
            // tsmChooseColumns
            // 
            this.tsmChooseColumns.Name = "tsmChooseColumns";
            resources.ApplyResources(this.tsmChooseColumns, "tsmChooseColumns");
            this.tsmChooseColumns.Click += new System.EventHandler(this.tsmChooseColumns_Click);
            // 
            // tsmNormal
            // 
            resources.ApplyResources(this.tsmNormal, "tsmNormal");
            this.tsmNormal.Name = "tsmNormal";
            this.tsmNormal.Click += new System.EventHandler(this.tsmNormal_Click);
            // 
            // workspaceViewToolStripMenuItem
            // 
            this.workspaceViewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmWVAll,
            this.tsmWV1Day,
            this.tsmWV2Days,
            this.tsmWV3Days,
            this.tsmWV4Days,
            this.tsmWV1Week,
            this.tsmWV2Weeks,
            this.tsmWV3Weeks,
            this.tsmWV1Month,
            this.tsmWV3Month,
            this.tsmWV6Month,
            this.tsmWV12Month});
            this.workspaceViewToolStripMenuItem.Name = "workspaceViewToolStripMenuItem";
            resources.ApplyResources(this.workspaceViewToolStripMenuItem, "workspaceViewToolStripMenuItem");
            this.workspaceViewToolStripMenuItem.Click += new System.EventHandler(this.workspaceViewToolStripMenuItem_Click);
            // 
            // tsmWVAll
            // 
            resources.ApplyResources(this.tsmWVAll, "tsmWVAll");
            this.tsmWVAll.Name = "tsmWVAll";
            this.tsmWVAll.Click += new System.EventHandler(this.tsmWVAll_Click);
            // 
            // tsmWV1Day
            // 
            this.tsmWV1Day.Name = "tsmWV1Day";
            resources.ApplyResources(this.tsmWV1Day, "tsmWV1Day");
            this.tsmWV1Day.Click += new System.EventHandler(this.tsmWV1Day_Click);
            // 
            // tsmWV2Days
            // 
            this.tsmWV2Days.Name = "tsmWV2Days";
            resources.ApplyResources(this.tsmWV2Days, "tsmWV2Days");
            this.tsmWV2Days.Click += new System.EventHandler(this.tsmWV2Days_Click);
            // 
            // tsmWV3Days
            // 
            this.tsmWV3Days.Name = "tsmWV3Days";
            resources.ApplyResources(this.tsmWV3Days, "tsmWV3Days");
            this.tsmWV3Days.Click += new System.EventHandler(this.tsmWV3Days_Click);
            // 
            // tsmWV4Days
            // 
            this.tsmWV4Days.Name = "tsmWV4Days";
            resources.ApplyResources(this.tsmWV4Days, "tsmWV4Days");
            this.tsmWV4Days.Click += new System.EventHandler(this.tsmWV4Days_Click);
            // 
            // tsmWV1Week
            // 
            this.tsmWV1Week.Name = "tsmWV1Week";
            resources.ApplyResources(this.tsmWV1Week, "tsmWV1Week");
            this.tsmWV1Week.Click += new System.EventHandler(this.tsmWV1Week_Click);
            // 
            // tsmWV2Weeks
            // 
            this.tsmWV2Weeks.Name = "tsmWV2Weeks";
            resources.ApplyResources(this.tsmWV2Weeks, "tsmWV2Weeks");
            this.tsmWV2Weeks.Click += new System.EventHandler(this.tsmWV2Weeks_Click);
            // 
            // tsmWV3Weeks
            // 
            this.tsmWV3Weeks.Name = "tsmWV3Weeks";
            resources.ApplyResources(this.tsmWV3Weeks, "tsmWV3Weeks");
            this.tsmWV3Weeks.Click += new System.EventHandler(this.tsmWV3Weeks_Click);
            // 
            // tsmWV1Month
            // 
            this.tsmWV1Month.Name = "tsmWV1Month";
            resources.ApplyResources(this.tsmWV1Month, "tsmWV1Month");
            this.tsmWV1Month.Click += new System.EventHandler(this.tsmWV1Month_Click);
            // 
            // tsmWV3Month
            // 
            this.tsmWV3Month.Name = "tsmWV3Month";
            resources.ApplyResources(this.tsmWV3Month, "tsmWV3Month");
            this.tsmWV3Month.Click += new System.EventHandler(this.tsmWV3Month_Click);
            // 
            // tsmWV6Month
            // 
            this.tsmWV6Month.Name = "tsmWV6Month";
            resources.ApplyResources(this.tsmWV6Month, "tsmWV6Month");
            this.tsmWV6Month.Click += new System.EventHandler(this.tsmWV6Month_Click);
            // 
            // tsmWV12Month
            // 
            this.tsmWV12Month.Name = "tsmWV12Month";
            resources.ApplyResources(this.tsmWV12Month, "tsmWV12Month");
            this.tsmWV12Month.Click += new System.EventHandler(this.tsmWV12Month_Click);
            // 
            // tsmAdvancedView
            // 
            this.tsmAdvancedView.Name = "tsmAdvancedView";
            resources.ApplyResources(this.tsmAdvancedView, "tsmAdvancedView");
            this.tsmAdvancedView.Click += new System.EventHandler(this.tsmAdvancedView_Click);
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.Image = global::WorkBreakdown.Properties.Resources.Refresh;
            resources.ApplyResources(this.tsbRefresh, "tsbRefresh");
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tsmOptions
            // 
            this.tsmOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmMarkAsRead,
            this.tsmMarkAsUnread});
            resources.ApplyResources(this.tsmOptions, "tsmOptions");
            this.tsmOptions.Name = "tsmOptions";
            this.tsmOptions.DropDownOpening += new System.EventHandler(this.tsmOptions_DropDownOpening);
            // 
            // tsmMarkAsRead
            // 
            this.tsmMarkAsRead.Name = "tsmMarkAsRead";
            resources.ApplyResources(this.tsmMarkAsRead, "tsmMarkAsRead");
            this.tsmMarkAsRead.Click += new System.EventHandler(this.tsmMarkAsRead_Click);
            // 
            // tsmMarkAsUnread
            // 
            this.tsmMarkAsUnread.Name = "tsmMarkAsUnread";
            resources.ApplyResources(this.tsmMarkAsUnread, "tsmMarkAsUnread");
            this.tsmMarkAsUnread.Click += new System.EventHandler(this.tsmMarkAsUnread_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // tsmPreviewOnOff
            // 
            resources.ApplyResources(this.tsmPreviewOnOff, "tsmPreviewOnOff");
            this.tsmPreviewOnOff.Name = "tsmPreviewOnOff";
            this.tsmPreviewOnOff.CheckStateChanged += new System.EventHandler(this.tsmPreviewOnOff_CheckStateChanged);
            this.tsmPreviewOnOff.Click += new System.EventHandler(this.tsmPreviewOnOff_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // tsbClose
            // 
            resources.ApplyResources(this.tsbClose, "tsbClose");
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Click += new System.EventHandler(this.tsbClose_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // imlTrans
            // 
            this.imlTrans.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTrans.ImageStream")));
            this.imlTrans.TransparentColor = System.Drawing.Color.Transparent;
            this.imlTrans.Images.SetKeyName(0, "icons3.1.gif");
            this.imlTrans.Images.SetKeyName(1, "icons4.1.gif");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "");
            this.imageList1.Images.SetKeyName(6, "warning.ico");
            this.imageList1.Images.SetKeyName(7, "milestone3.ico");
            this.imageList1.Images.SetKeyName(8, "");
            this.imageList1.Images.SetKeyName(9, "");
            this.imageList1.Images.SetKeyName(10, "");
            this.imageList1.Images.SetKeyName(11, "user.ico");
            this.imageList1.Images.SetKeyName(12, "");
            this.imageList1.Images.SetKeyName(13, "");
            this.imageList1.Images.SetKeyName(14, "user.ico");
            this.imageList1.Images.SetKeyName(15, "delay.ico");
            this.imageList1.Images.SetKeyName(16, "");
            // 
            // imgUpDown
            // 
            this.imgUpDown.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgUpDown.ImageStream")));
            this.imgUpDown.TransparentColor = System.Drawing.Color.Transparent;
            this.imgUpDown.Images.SetKeyName(0, "UP.BMP");
            this.imgUpDown.Images.SetKeyName(1, "Down.BMP");
            // 
            // frmTaskWorkspace
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "frmTaskWorkspace";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTaskWorkspace_FormClosing);
            this.Load += new System.EventHandler(this.frmTaskWorkspace_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmTaskWorkspace_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.grdTasks)).EndInit();
            this.cmnuTask.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxDelayed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxDoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicTaskStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicPriority)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicSentTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripPurpose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit3.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateEdit.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripbprogressbar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicCustSch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiMEETaskNote)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageTrans)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riMergeMsg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseCommaSeperatedNumericVal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseBudgettedDuration)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.spltMain.Panel1.ResumeLayout(false);
            this.spltMain.Panel1.PerformLayout();
            this.spltMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spltMain)).EndInit();
            this.spltMain.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panelProgress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pWF.ResumeLayout(false);
            this.pWF.PerformLayout();
            this.tsFindTask.ResumeLayout(false);
            this.tsFindTask.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
