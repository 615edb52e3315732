namespace WorkBreakdown
{
    partial class frmValidateRules
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmValidateRules));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.grdcTasks = new DevExpress.XtraGrid.GridControl();
            this.gvTasks = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcTaskID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcComments = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpMemoExEditComment = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.gcTaskName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSerialNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskGenealogy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn26 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn27 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn28 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn29 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn30 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn31 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn32 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn33 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn34 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn35 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn36 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn37 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn38 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbShowDetails = new System.Windows.Forms.ToolStripButton();
            this.tsbExportToExcel = new System.Windows.Forms.ToolStripButton();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.miniToolStrip = new System.Windows.Forms.ToolStrip();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdcTasks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTasks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpMemoExEditComment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(915, 589);
            this.panel1.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.grdcTasks);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 37);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(915, 521);
            this.panel4.TabIndex = 64;
            // 
            // grdcTasks
            // 
            this.grdcTasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdcTasks.Location = new System.Drawing.Point(0, 0);
            this.grdcTasks.MainView = this.gvTasks;
            this.grdcTasks.Name = "grdcTasks";
            this.grdcTasks.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpMemoExEditComment});
            this.grdcTasks.Size = new System.Drawing.Size(915, 521);
            this.grdcTasks.TabIndex = 61;
            this.grdcTasks.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvTasks,
            this.gridView1});
            this.grdcTasks.DoubleClick += new System.EventHandler(this.grdcTasks_DoubleClick);
            // 
            // gvTasks
            // 
            this.gvTasks.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcTaskID,
            this.gcComments,
            this.gcTaskName,
            this.gcSerialNo,
            this.gcTaskStatus,
            this.gcDocNo,
            this.gcTaskGenealogy});
            this.gvTasks.GridControl = this.grdcTasks;
            this.gvTasks.Name = "gvTasks";
            this.gvTasks.OptionsMenu.EnableFooterMenu = false;
            this.gvTasks.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvTasks.OptionsView.ShowAutoFilterRow = true;
            // 
            // gcTaskID
            // 
            this.gcTaskID.Caption = "Task ID";
            this.gcTaskID.FieldName = "TASK_ID";
            this.gcTaskID.Name = "gcTaskID";
            this.gcTaskID.OptionsColumn.ReadOnly = true;
            this.gcTaskID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcComments
            // 
            this.gcComments.Caption = "Comments";
            this.gcComments.ColumnEdit = this.rpMemoExEditComment;
            this.gcComments.FieldName = "COMMENT";
            this.gcComments.Name = "gcComments";
            this.gcComments.OptionsColumn.ReadOnly = true;
            this.gcComments.Visible = true;
            this.gcComments.VisibleIndex = 0;
            this.gcComments.Width = 146;
            // 
            // rpMemoExEditComment
            // 
            this.rpMemoExEditComment.AutoHeight = false;
            this.rpMemoExEditComment.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rpMemoExEditComment.Name = "rpMemoExEditComment";
            this.rpMemoExEditComment.ReadOnly = true;
            this.rpMemoExEditComment.ShowIcon = false;
            // 
            // gcTaskName
            // 
            this.gcTaskName.Caption = "Task Name";
            this.gcTaskName.FieldName = "TASK_NAME";
            this.gcTaskName.Name = "gcTaskName";
            this.gcTaskName.OptionsColumn.AllowEdit = false;
            this.gcTaskName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcTaskName.OptionsColumn.AllowMove = false;
            this.gcTaskName.OptionsColumn.ReadOnly = true;
            this.gcTaskName.Visible = true;
            this.gcTaskName.VisibleIndex = 1;
            this.gcTaskName.Width = 164;
            // 
            // gcSerialNo
            // 
            this.gcSerialNo.Caption = "Serial No";
            this.gcSerialNo.FieldName = "SLNO";
            this.gcSerialNo.Name = "gcSerialNo";
            this.gcSerialNo.OptionsColumn.AllowEdit = false;
            this.gcSerialNo.OptionsColumn.ReadOnly = true;
            this.gcSerialNo.Visible = true;
            this.gcSerialNo.VisibleIndex = 2;
            this.gcSerialNo.Width = 71;
            // 
            // gcTaskStatus
            // 
            this.gcTaskStatus.Caption = "Task Status";
            this.gcTaskStatus.FieldName = "TASK_STATUS_S";
            this.gcTaskStatus.Name = "gcTaskStatus";
            this.gcTaskStatus.OptionsColumn.AllowEdit = false;
            this.gcTaskStatus.OptionsColumn.ReadOnly = true;
            this.gcTaskStatus.Visible = true;
            this.gcTaskStatus.VisibleIndex = 3;
            this.gcTaskStatus.Width = 78;
            // 
            // gcDocNo
            // 
            this.gcDocNo.Caption = "Reserved Document No";
            this.gcDocNo.FieldName = "DOC_NO";
            this.gcDocNo.Name = "gcDocNo";
            this.gcDocNo.OptionsColumn.AllowEdit = false;
            this.gcDocNo.OptionsColumn.ReadOnly = true;
            this.gcDocNo.Visible = true;
            this.gcDocNo.VisibleIndex = 4;
            this.gcDocNo.Width = 121;
            // 
            // gcTaskGenealogy
            // 
            this.gcTaskGenealogy.Caption = "Task Genealogy";
            this.gcTaskGenealogy.FieldName = "GENEALOGY_STRING";
            this.gcTaskGenealogy.Name = "gcTaskGenealogy";
            this.gcTaskGenealogy.OptionsColumn.AllowEdit = false;
            this.gcTaskGenealogy.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcTaskGenealogy.OptionsColumn.AllowMove = false;
            this.gcTaskGenealogy.OptionsColumn.AllowSize = false;
            this.gcTaskGenealogy.OptionsColumn.ReadOnly = true;
            this.gcTaskGenealogy.Visible = true;
            this.gcTaskGenealogy.VisibleIndex = 5;
            this.gcTaskGenealogy.Width = 314;
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn26,
            this.gridColumn27,
            this.gridColumn28,
            this.gridColumn29,
            this.gridColumn30,
            this.gridColumn31,
            this.gridColumn32,
            this.gridColumn33,
            this.gridColumn34,
            this.gridColumn35,
            this.gridColumn36,
            this.gridColumn37,
            this.gridColumn38});
            this.gridView1.GridControl = this.grdcTasks;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowAutoFilterRow = true;
            // 
            // gridColumn26
            // 
            this.gridColumn26.Name = "gridColumn26";
            // 
            // gridColumn27
            // 
            this.gridColumn27.Caption = "Task Name";
            this.gridColumn27.FieldName = "TASK_NAME";
            this.gridColumn27.Name = "gridColumn27";
            this.gridColumn27.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn27.OptionsColumn.ReadOnly = true;
            this.gridColumn27.Width = 150;
            // 
            // gridColumn28
            // 
            this.gridColumn28.Caption = "Task Genealogy";
            this.gridColumn28.FieldName = "GENEALOGY_STRING";
            this.gridColumn28.Name = "gridColumn28";
            this.gridColumn28.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn28.OptionsColumn.ReadOnly = true;
            this.gridColumn28.Visible = true;
            this.gridColumn28.VisibleIndex = 0;
            this.gridColumn28.Width = 200;
            // 
            // gridColumn29
            // 
            this.gridColumn29.Caption = "Project ID";
            this.gridColumn29.FieldName = "ORDER_NO";
            this.gridColumn29.Name = "gridColumn29";
            this.gridColumn29.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn29.OptionsColumn.ReadOnly = true;
            this.gridColumn29.Visible = true;
            this.gridColumn29.VisibleIndex = 1;
            this.gridColumn29.Width = 150;
            // 
            // gridColumn30
            // 
            this.gridColumn30.Caption = "Project Description";
            this.gridColumn30.FieldName = "ORDER_DESCRIPTION";
            this.gridColumn30.Name = "gridColumn30";
            this.gridColumn30.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn30.OptionsColumn.ReadOnly = true;
            this.gridColumn30.Visible = true;
            this.gridColumn30.VisibleIndex = 2;
            this.gridColumn30.Width = 150;
            // 
            // gridColumn31
            // 
            this.gridColumn31.Caption = "Workflow Team";
            this.gridColumn31.FieldName = "WF_TEAM_NAME";
            this.gridColumn31.Name = "gridColumn31";
            this.gridColumn31.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn31.OptionsColumn.ReadOnly = true;
            this.gridColumn31.Visible = true;
            this.gridColumn31.VisibleIndex = 3;
            this.gridColumn31.Width = 150;
            // 
            // gridColumn32
            // 
            this.gridColumn32.Caption = "Stage Name";
            this.gridColumn32.FieldName = "STAGE_NAME";
            this.gridColumn32.Name = "gridColumn32";
            this.gridColumn32.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn32.OptionsColumn.ReadOnly = true;
            this.gridColumn32.Visible = true;
            this.gridColumn32.VisibleIndex = 4;
            this.gridColumn32.Width = 150;
            // 
            // gridColumn33
            // 
            this.gridColumn33.Caption = "gridColumn18";
            this.gridColumn33.FieldName = "OBJECT_ID";
            this.gridColumn33.Name = "gridColumn33";
            this.gridColumn33.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn34
            // 
            this.gridColumn34.Caption = "gridColumn19";
            this.gridColumn34.FieldName = "WF_TEAM_ID";
            this.gridColumn34.Name = "gridColumn34";
            this.gridColumn34.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn35
            // 
            this.gridColumn35.Caption = "gridColumn20";
            this.gridColumn35.FieldName = "RUN_ID";
            this.gridColumn35.Name = "gridColumn35";
            this.gridColumn35.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn36
            // 
            this.gridColumn36.Caption = "gridColumn21";
            this.gridColumn36.FieldName = "ROUTING_SUB_ID";
            this.gridColumn36.Name = "gridColumn36";
            this.gridColumn36.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn37
            // 
            this.gridColumn37.Caption = "Sequence";
            this.gridColumn37.FieldName = "SEQUENCE";
            this.gridColumn37.Name = "gridColumn37";
            this.gridColumn37.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn37.Visible = true;
            this.gridColumn37.VisibleIndex = 5;
            // 
            // gridColumn38
            // 
            this.gridColumn38.Caption = "APPROVAL_OF_STAGE";
            this.gridColumn38.FieldName = "APPROVAL_OF_STAGE";
            this.gridColumn38.Name = "gridColumn38";
            this.gridColumn38.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnClose);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 558);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(915, 31);
            this.panel3.TabIndex = 63;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(824, 4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(85, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.toolStrip1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(915, 37);
            this.panel2.TabIndex = 62;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbShowDetails,
            this.tsbExportToExcel,
            this.tsbRefresh});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(915, 37);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // tsbShowDetails
            // 
            this.tsbShowDetails.Image = global::WorkBreakdown.Properties.Resources.Show_Details_Image;
            this.tsbShowDetails.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowDetails.Name = "tsbShowDetails";
            this.tsbShowDetails.Size = new System.Drawing.Size(94, 34);
            this.tsbShowDetails.Text = "&Show Details";
            this.tsbShowDetails.Click += new System.EventHandler(this.tsbShowDetails_Click);
            // 
            // tsbExportToExcel
            // 
            this.tsbExportToExcel.Image = global::WorkBreakdown.Properties.Resources.Export;
            this.tsbExportToExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExportToExcel.Name = "tsbExportToExcel";
            this.tsbExportToExcel.Size = new System.Drawing.Size(106, 34);
            this.tsbExportToExcel.Text = "&Export To Excel";
            this.tsbExportToExcel.Click += new System.EventHandler(this.tsbExportToExcel_Click);
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.Image = global::WorkBreakdown.Properties.Resources.Refresh1;
            this.tsbRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Size = new System.Drawing.Size(66, 34);
            this.tsbRefresh.Text = "&Refresh";
            this.tsbRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
            // 
            // miniToolStrip
            // 
            this.miniToolStrip.AutoSize = false;
            this.miniToolStrip.CanOverflow = false;
            this.miniToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.miniToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.miniToolStrip.Location = new System.Drawing.Point(275, 3);
            this.miniToolStrip.Name = "miniToolStrip";
            this.miniToolStrip.Size = new System.Drawing.Size(278, 25);
            this.miniToolStrip.TabIndex = 0;
            // 
            // frmValidateRules
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(915, 589);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmValidateRules";
            this.Text = "Validation Rule Results";
            this.Load += new System.EventHandler(this.frmValidateRules_Load);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdcTasks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTasks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpMemoExEditComment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbShowDetails;
        private System.Windows.Forms.ToolStripButton tsbExportToExcel;
        private System.Windows.Forms.ToolStripButton tsbRefresh;
        private System.Windows.Forms.Button btnClose;
        private DevExpress.XtraGrid.GridControl grdcTasks;
        private DevExpress.XtraGrid.Views.Grid.GridView gvTasks;
        private DevExpress.XtraGrid.Columns.GridColumn gcTaskID;
        private DevExpress.XtraGrid.Columns.GridColumn gcTaskName;
        private DevExpress.XtraGrid.Columns.GridColumn gcTaskGenealogy;
        private DevExpress.XtraGrid.Columns.GridColumn gcSerialNo;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn26;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn27;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn28;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn29;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn30;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn31;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn32;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn33;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn34;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn35;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn36;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn37;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn38;
        private System.Windows.Forms.ToolStrip miniToolStrip;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraGrid.Columns.GridColumn gcTaskStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcComments;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit rpMemoExEditComment;
    }
}
