namespace WorkBreakdown
{
    public partial class frmNotification : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::WorkBreakdown.frmNotification));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnRuleRemoveUsers = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.gcRule = new DevExpress.XtraGrid.GridControl();
            this.cmnuGridRules = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmExpandAll_R = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCollapseAll_R = new System.Windows.Forms.ToolStripMenuItem();
            this.gvRule = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcRuleset = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRuleDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcNotificationTypeRule = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiRuleNotificationType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcLoginName_R = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOnEvent_R = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiRuleOnEventCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcBeforeEvent_R = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiRuleBeforeEventNumericUpDown = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gcAfterEvent_R = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiRuleAfterEventNumericUpDown = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gcWhenDelayed_R = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiRuleOnDelayEventCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn11 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn14 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnRuleAddUsers = new System.Windows.Forms.Button();
            this.btnTskAddUserGroups = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gcTask = new DevExpress.XtraGrid.GridControl();
            this.cmnuGridTasks = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.gvTask = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcNotificationType_T = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiNotificationType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcLoginName_T = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOnEvent_T = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiOnEventCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcBeforeEvent_T = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiBeforeEventNumericUpDown = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gcAfterEvent_T = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiAfterEventNumericUpDown = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gcWhenDelayed_T = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiOnDelayEventCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcUserOrGroup_T = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIdentifier_T = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiIdentifier = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.gvTasks = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn23 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn12 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn13 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn18 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn19 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn20 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn21 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gc_T_APPROVAL_OF_STAGE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnTskAddUsers = new System.Windows.Forms.Button();
            this.btnTskRemoveUsers = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcRule)).BeginInit();
            this.cmnuGridRules.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvRule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiRuleNotificationType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiRuleOnEventCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiRuleBeforeEventNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiRuleAfterEventNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiRuleOnDelayEventCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcTask)).BeginInit();
            this.cmnuGridTasks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvTask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiNotificationType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiOnEventCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiBeforeEventNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiAfterEventNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiOnDelayEventCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiIdentifier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTasks)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnRuleRemoveUsers);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.btnRuleAddUsers);
            this.panel1.Controls.Add(this.btnTskAddUserGroups);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.btnTskAddUsers);
            this.panel1.Controls.Add(this.btnTskRemoveUsers);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnRuleRemoveUsers
            // 
            resources.ApplyResources(this.btnRuleRemoveUsers, "btnRuleRemoveUsers");
            this.btnRuleRemoveUsers.Name = "btnRuleRemoveUsers";
            this.btnRuleRemoveUsers.Click += new System.EventHandler(this.btnRuleRemoveUsers_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.gcRule);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // gcRule
            // 
            this.gcRule.ContextMenuStrip = this.cmnuGridRules;
            resources.ApplyResources(this.gcRule, "gcRule");
            gridLevelNode1.RelationName = "Level1";
            this.gcRule.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gcRule.MainView = this.gvRule;
            this.gcRule.Name = "gcRule";
            this.gcRule.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiRuleOnEventCheckEdit,
            this.rpiRuleOnDelayEventCheckEdit,
            this.rpiRuleBeforeEventNumericUpDown,
            this.rpiRuleAfterEventNumericUpDown,
            this.rpiRuleNotificationType});
            this.gcRule.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvRule,
            this.gridView2});
            // 
            // cmnuGridRules
            // 
            this.cmnuGridRules.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmExpandAll_R,
            this.tsmCollapseAll_R});
            this.cmnuGridRules.Name = "cmnuTasks";
            resources.ApplyResources(this.cmnuGridRules, "cmnuGridRules");
            // 
            // tsmExpandAll_R
            // 
            this.tsmExpandAll_R.Name = "tsmExpandAll_R";
            resources.ApplyResources(this.tsmExpandAll_R, "tsmExpandAll_R");
            this.tsmExpandAll_R.Click += new System.EventHandler(this.tsmExpandAll_R_Click);
            // 
            // tsmCollapseAll_R
            // 
            this.tsmCollapseAll_R.Name = "tsmCollapseAll_R";
            resources.ApplyResources(this.tsmCollapseAll_R, "tsmCollapseAll_R");
            this.tsmCollapseAll_R.Click += new System.EventHandler(this.tsmCollapseAll_R_Click);
            // 
            // gvRule
            // 
            this.gvRule.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcRuleset,
            this.gcRuleDesc,
            this.gcNotificationTypeRule,
            this.gcLoginName_R,
            this.gcOnEvent_R,
            this.gcBeforeEvent_R,
            this.gcAfterEvent_R,
            this.gcWhenDelayed_R});
            this.gvRule.GridControl = this.gcRule;
            this.gvRule.GroupCount = 3;
            resources.ApplyResources(this.gvRule, "gvRule");
            this.gvRule.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.gvRule.Name = "gvRule";
            this.gvRule.OptionsCustomization.AllowColumnMoving = false;
            this.gvRule.OptionsCustomization.AllowFilter = false;
            this.gvRule.OptionsMenu.EnableColumnMenu = false;
            this.gvRule.OptionsMenu.EnableFooterMenu = false;
            this.gvRule.OptionsSelection.MultiSelect = true;
            this.gvRule.OptionsView.ShowGroupPanel = false;
            this.gvRule.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcRuleset, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcRuleDesc, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcNotificationTypeRule, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gvRule.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.gvRule.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gvRule_CustomRowCellEdit);
            this.gvRule.GroupLevelStyle += new DevExpress.XtraGrid.Views.Grid.GroupLevelStyleEventHandler(this.gvRule_GroupLevelStyle);
            this.gvRule.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvRule_FocusedRowChanged);
            this.gvRule.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.gvRule_FocusedColumnChanged);
            // 
            // gcRuleset
            // 
            this.gcRuleset.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gcRuleset.AppearanceCell.ForeColor = System.Drawing.Color.White;
            this.gcRuleset.AppearanceCell.Options.UseFont = true;
            this.gcRuleset.AppearanceCell.Options.UseForeColor = true;
            resources.ApplyResources(this.gcRuleset, "gcRuleset");
            this.gcRuleset.FieldName = "RULE_SET_NAME";
            this.gcRuleset.Name = "gcRuleset";
            // 
            // gcRuleDesc
            // 
            this.gcRuleDesc.AppearanceCell.ForeColor = System.Drawing.Color.White;
            this.gcRuleDesc.AppearanceCell.Options.UseForeColor = true;
            resources.ApplyResources(this.gcRuleDesc, "gcRuleDesc");
            this.gcRuleDesc.FieldName = "RULE_DESCRIPTION";
            this.gcRuleDesc.Name = "gcRuleDesc";
            // 
            // gcNotificationTypeRule
            // 
            resources.ApplyResources(this.gcNotificationTypeRule, "gcNotificationTypeRule");
            this.gcNotificationTypeRule.ColumnEdit = this.rpiRuleNotificationType;
            this.gcNotificationTypeRule.FieldName = "NOTIFICATION_EVENT_TYPE";
            this.gcNotificationTypeRule.Name = "gcNotificationTypeRule";
            // 
            // rpiRuleNotificationType
            // 
            resources.ApplyResources(this.rpiRuleNotificationType, "rpiRuleNotificationType");
            this.rpiRuleNotificationType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiRuleNotificationType.Buttons"))))});
            this.rpiRuleNotificationType.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiRuleNotificationType.Items"), resources.GetObject("rpiRuleNotificationType.Items1"), ((int)(resources.GetObject("rpiRuleNotificationType.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiRuleNotificationType.Items3"), resources.GetObject("rpiRuleNotificationType.Items4"), ((int)(resources.GetObject("rpiRuleNotificationType.Items5"))))});
            this.rpiRuleNotificationType.Name = "rpiRuleNotificationType";
            // 
            // gcLoginName_R
            // 
            resources.ApplyResources(this.gcLoginName_R, "gcLoginName_R");
            this.gcLoginName_R.FieldName = "LOGIN_NAME";
            this.gcLoginName_R.Name = "gcLoginName_R";
            this.gcLoginName_R.OptionsColumn.ReadOnly = true;
            // 
            // gcOnEvent_R
            // 
            resources.ApplyResources(this.gcOnEvent_R, "gcOnEvent_R");
            this.gcOnEvent_R.ColumnEdit = this.rpiRuleOnEventCheckEdit;
            this.gcOnEvent_R.FieldName = "ON_EVENT";
            this.gcOnEvent_R.Name = "gcOnEvent_R";
            // 
            // rpiRuleOnEventCheckEdit
            // 
            resources.ApplyResources(this.rpiRuleOnEventCheckEdit, "rpiRuleOnEventCheckEdit");
            this.rpiRuleOnEventCheckEdit.Name = "rpiRuleOnEventCheckEdit";
            this.rpiRuleOnEventCheckEdit.ValueChecked = 1;
            this.rpiRuleOnEventCheckEdit.ValueUnchecked = 0;
            // 
            // gcBeforeEvent_R
            // 
            resources.ApplyResources(this.gcBeforeEvent_R, "gcBeforeEvent_R");
            this.gcBeforeEvent_R.ColumnEdit = this.rpiRuleBeforeEventNumericUpDown;
            this.gcBeforeEvent_R.FieldName = "BEFORE_EVENT";
            this.gcBeforeEvent_R.Name = "gcBeforeEvent_R";
            // 
            // rpiRuleBeforeEventNumericUpDown
            // 
            resources.ApplyResources(this.rpiRuleBeforeEventNumericUpDown, "rpiRuleBeforeEventNumericUpDown");
            this.rpiRuleBeforeEventNumericUpDown.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiRuleBeforeEventNumericUpDown.MaxValue = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.rpiRuleBeforeEventNumericUpDown.Name = "rpiRuleBeforeEventNumericUpDown";
            // 
            // gcAfterEvent_R
            // 
            resources.ApplyResources(this.gcAfterEvent_R, "gcAfterEvent_R");
            this.gcAfterEvent_R.ColumnEdit = this.rpiRuleAfterEventNumericUpDown;
            this.gcAfterEvent_R.FieldName = "AFTER_EVENT";
            this.gcAfterEvent_R.Name = "gcAfterEvent_R";
            // 
            // rpiRuleAfterEventNumericUpDown
            // 
            resources.ApplyResources(this.rpiRuleAfterEventNumericUpDown, "rpiRuleAfterEventNumericUpDown");
            this.rpiRuleAfterEventNumericUpDown.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiRuleAfterEventNumericUpDown.MaxValue = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.rpiRuleAfterEventNumericUpDown.Name = "rpiRuleAfterEventNumericUpDown";
            // 
            // gcWhenDelayed_R
            // 
            resources.ApplyResources(this.gcWhenDelayed_R, "gcWhenDelayed_R");
            this.gcWhenDelayed_R.ColumnEdit = this.rpiRuleOnDelayEventCheckEdit;
            this.gcWhenDelayed_R.FieldName = "ON_DELAY_EVENT";
            this.gcWhenDelayed_R.Name = "gcWhenDelayed_R";
            // 
            // rpiRuleOnDelayEventCheckEdit
            // 
            resources.ApplyResources(this.rpiRuleOnDelayEventCheckEdit, "rpiRuleOnDelayEventCheckEdit");
            this.rpiRuleOnDelayEventCheckEdit.Name = "rpiRuleOnDelayEventCheckEdit";
            this.rpiRuleOnDelayEventCheckEdit.ValueChecked = 1;
            this.rpiRuleOnDelayEventCheckEdit.ValueUnchecked = 0;
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4,
            this.gridColumn5,
            this.gridColumn6,
            this.gridColumn7,
            this.gridColumn9,
            this.gridColumn11,
            this.gridColumn14});
            this.gridView2.GridControl = this.gcRule;
            this.gridView2.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsMenu.EnableFooterMenu = false;
            this.gridView2.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView2.OptionsSelection.MultiSelect = true;
            this.gridView2.OptionsView.ShowAutoFilterRow = true;
            this.gridView2.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.ColumnEdit = this.rpiRuleOnEventCheckEdit;
            this.gridColumn1.FieldName = "ICHK";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn1.OptionsColumn.AllowMove = false;
            this.gridColumn1.OptionsColumn.AllowSize = false;
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "OBJECT_NAME";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn2.OptionsColumn.AllowMove = false;
            this.gridColumn2.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn2.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn3
            // 
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.FieldName = "TASK_GENO";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn3.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.FieldName = "OBJECT_ID";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowMove = false;
            this.gridColumn4.OptionsColumn.AllowSize = false;
            this.gridColumn4.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn5
            // 
            resources.ApplyResources(this.gridColumn5, "gridColumn5");
            this.gridColumn5.FieldName = "WF_TEAM_ID";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowMove = false;
            this.gridColumn5.OptionsColumn.AllowSize = false;
            this.gridColumn5.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn6
            // 
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.FieldName = "RUN_ID";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowMove = false;
            this.gridColumn6.OptionsColumn.AllowSize = false;
            this.gridColumn6.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn7
            // 
            resources.ApplyResources(this.gridColumn7, "gridColumn7");
            this.gridColumn7.FieldName = "ROUTING_SUB_ID";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.AllowMove = false;
            this.gridColumn7.OptionsColumn.AllowSize = false;
            this.gridColumn7.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn9
            // 
            resources.ApplyResources(this.gridColumn9, "gridColumn9");
            this.gridColumn9.FieldName = "APPROVAL_OF_STAGE";
            this.gridColumn9.Name = "gridColumn9";
            this.gridColumn9.OptionsColumn.AllowMove = false;
            this.gridColumn9.OptionsColumn.AllowSize = false;
            this.gridColumn9.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn11
            // 
            resources.ApplyResources(this.gridColumn11, "gridColumn11");
            this.gridColumn11.FieldName = "PROJ_NO";
            this.gridColumn11.Name = "gridColumn11";
            this.gridColumn11.OptionsColumn.AllowEdit = false;
            this.gridColumn11.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn14
            // 
            resources.ApplyResources(this.gridColumn14, "gridColumn14");
            this.gridColumn14.FieldName = "PROJ_DESC";
            this.gridColumn14.Name = "gridColumn14";
            this.gridColumn14.OptionsColumn.AllowEdit = false;
            this.gridColumn14.OptionsColumn.ReadOnly = true;
            // 
            // btnRuleAddUsers
            // 
            resources.ApplyResources(this.btnRuleAddUsers, "btnRuleAddUsers");
            this.btnRuleAddUsers.Name = "btnRuleAddUsers";
            this.btnRuleAddUsers.Click += new System.EventHandler(this.btnRuleAddUsers_Click);
            // 
            // btnTskAddUserGroups
            // 
            resources.ApplyResources(this.btnTskAddUserGroups, "btnTskAddUserGroups");
            this.btnTskAddUserGroups.Name = "btnTskAddUserGroups";
            this.btnTskAddUserGroups.Click += new System.EventHandler(this.btnTskAddUserGroups_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gcTask);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // gcTask
            // 
            this.gcTask.ContextMenuStrip = this.cmnuGridTasks;
            resources.ApplyResources(this.gcTask, "gcTask");
            gridLevelNode2.RelationName = "Level1";
            this.gcTask.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode2});
            this.gcTask.MainView = this.gvTask;
            this.gcTask.Name = "gcTask";
            this.gcTask.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiOnEventCheckEdit,
            this.rpiOnDelayEventCheckEdit,
            this.rpiBeforeEventNumericUpDown,
            this.rpiAfterEventNumericUpDown,
            this.rpiNotificationType,
            this.rpiIdentifier});
            this.gcTask.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvTask,
            this.gvTasks});
            // 
            // cmnuGridTasks
            // 
            this.cmnuGridTasks.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmExpandAll,
            this.tsmCollapseAll});
            this.cmnuGridTasks.Name = "cmnuTasks";
            resources.ApplyResources(this.cmnuGridTasks, "cmnuGridTasks");
            // 
            // tsmExpandAll
            // 
            this.tsmExpandAll.Name = "tsmExpandAll";
            resources.ApplyResources(this.tsmExpandAll, "tsmExpandAll");
            this.tsmExpandAll.Click += new System.EventHandler(this.tsmExpandAll_Click);
            // 
            // tsmCollapseAll
            // 
            this.tsmCollapseAll.Name = "tsmCollapseAll";
            resources.ApplyResources(this.tsmCollapseAll, "tsmCollapseAll");
            this.tsmCollapseAll.Click += new System.EventHandler(this.tsmCollapseAll_Click);
            // 
            // gvTask
            // 
            this.gvTask.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcNotificationType_T,
            this.gcLoginName_T,
            this.gcOnEvent_T,
            this.gcBeforeEvent_T,
            this.gcAfterEvent_T,
            this.gcWhenDelayed_T,
            this.gcUserOrGroup_T,
            this.gcIdentifier_T});
            this.gvTask.GridControl = this.gcTask;
            this.gvTask.GroupCount = 1;
            resources.ApplyResources(this.gvTask, "gvTask");
            this.gvTask.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gvTask.Name = "gvTask";
            this.gvTask.OptionsCustomization.AllowColumnMoving = false;
            this.gvTask.OptionsCustomization.AllowFilter = false;
            this.gvTask.OptionsMenu.EnableColumnMenu = false;
            this.gvTask.OptionsMenu.EnableFooterMenu = false;
            this.gvTask.OptionsSelection.MultiSelect = true;
            this.gvTask.OptionsView.ShowGroupPanel = false;
            this.gvTask.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcNotificationType_T, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gvTask.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.gvTask.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gvTask_CustomRowCellEdit);
            this.gvTask.GroupLevelStyle += new DevExpress.XtraGrid.Views.Grid.GroupLevelStyleEventHandler(this.gvTask_GroupLevelStyle);
            this.gvTask.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvTask_FocusedRowChanged);
            this.gvTask.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.gvTask_FocusedColumnChanged);
            // 
            // gcNotificationType_T
            // 
            resources.ApplyResources(this.gcNotificationType_T, "gcNotificationType_T");
            this.gcNotificationType_T.ColumnEdit = this.rpiNotificationType;
            this.gcNotificationType_T.FieldName = "NOTIFICATION_EVENT_TYPE";
            this.gcNotificationType_T.Name = "gcNotificationType_T";
            // 
            // rpiNotificationType
            // 
            resources.ApplyResources(this.rpiNotificationType, "rpiNotificationType");
            this.rpiNotificationType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiNotificationType.Buttons"))))});
            this.rpiNotificationType.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiNotificationType.Items"), resources.GetObject("rpiNotificationType.Items1"), ((int)(resources.GetObject("rpiNotificationType.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiNotificationType.Items3"), resources.GetObject("rpiNotificationType.Items4"), ((int)(resources.GetObject("rpiNotificationType.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiNotificationType.Items6"), resources.GetObject("rpiNotificationType.Items7"), ((int)(resources.GetObject("rpiNotificationType.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiNotificationType.Items9"), resources.GetObject("rpiNotificationType.Items10"), ((int)(resources.GetObject("rpiNotificationType.Items11"))))});
            this.rpiNotificationType.Name = "rpiNotificationType";
            // 
            // gcLoginName_T
            // 
            resources.ApplyResources(this.gcLoginName_T, "gcLoginName_T");
            this.gcLoginName_T.FieldName = "LOGIN_NAME";
            this.gcLoginName_T.Name = "gcLoginName_T";
            this.gcLoginName_T.OptionsColumn.ReadOnly = true;
            // 
            // gcOnEvent_T
            // 
            resources.ApplyResources(this.gcOnEvent_T, "gcOnEvent_T");
            this.gcOnEvent_T.ColumnEdit = this.rpiOnEventCheckEdit;
            this.gcOnEvent_T.FieldName = "ON_EVENT";
            this.gcOnEvent_T.Name = "gcOnEvent_T";
            // 
            // rpiOnEventCheckEdit
            // 
            resources.ApplyResources(this.rpiOnEventCheckEdit, "rpiOnEventCheckEdit");
            this.rpiOnEventCheckEdit.Name = "rpiOnEventCheckEdit";
            this.rpiOnEventCheckEdit.ValueChecked = 1;
            this.rpiOnEventCheckEdit.ValueUnchecked = 0;
            // 
            // gcBeforeEvent_T
            // 
            resources.ApplyResources(this.gcBeforeEvent_T, "gcBeforeEvent_T");
            this.gcBeforeEvent_T.ColumnEdit = this.rpiBeforeEventNumericUpDown;
            this.gcBeforeEvent_T.FieldName = "BEFORE_EVENT";
            this.gcBeforeEvent_T.Name = "gcBeforeEvent_T";
            // 
            // rpiBeforeEventNumericUpDown
            // 
            resources.ApplyResources(this.rpiBeforeEventNumericUpDown, "rpiBeforeEventNumericUpDown");
            this.rpiBeforeEventNumericUpDown.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiBeforeEventNumericUpDown.MaxValue = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.rpiBeforeEventNumericUpDown.Name = "rpiBeforeEventNumericUpDown";
            // 
            // gcAfterEvent_T
            // 
            resources.ApplyResources(this.gcAfterEvent_T, "gcAfterEvent_T");
            this.gcAfterEvent_T.ColumnEdit = this.rpiAfterEventNumericUpDown;
            this.gcAfterEvent_T.FieldName = "AFTER_EVENT";
            this.gcAfterEvent_T.Name = "gcAfterEvent_T";
            // 
            // rpiAfterEventNumericUpDown
            // 
            resources.ApplyResources(this.rpiAfterEventNumericUpDown, "rpiAfterEventNumericUpDown");
            this.rpiAfterEventNumericUpDown.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiAfterEventNumericUpDown.MaxValue = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.rpiAfterEventNumericUpDown.Name = "rpiAfterEventNumericUpDown";
            // 
            // gcWhenDelayed_T
            // 
            resources.ApplyResources(this.gcWhenDelayed_T, "gcWhenDelayed_T");
            this.gcWhenDelayed_T.ColumnEdit = this.rpiOnDelayEventCheckEdit;
            this.gcWhenDelayed_T.FieldName = "ON_DELAY_EVENT";
            this.gcWhenDelayed_T.Name = "gcWhenDelayed_T";
            // 
            // rpiOnDelayEventCheckEdit
            // 
            resources.ApplyResources(this.rpiOnDelayEventCheckEdit, "rpiOnDelayEventCheckEdit");
            this.rpiOnDelayEventCheckEdit.Name = "rpiOnDelayEventCheckEdit";
            this.rpiOnDelayEventCheckEdit.ValueChecked = 1;
            this.rpiOnDelayEventCheckEdit.ValueUnchecked = 0;
            // 
            // gcUserOrGroup_T
            // 
            resources.ApplyResources(this.gcUserOrGroup_T, "gcUserOrGroup_T");
            this.gcUserOrGroup_T.FieldName = "USER_OR_USERGROUP";
            this.gcUserOrGroup_T.Name = "gcUserOrGroup_T";
            this.gcUserOrGroup_T.OptionsColumn.AllowEdit = false;
            this.gcUserOrGroup_T.OptionsColumn.AllowMove = false;
            this.gcUserOrGroup_T.OptionsColumn.ReadOnly = true;
            this.gcUserOrGroup_T.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcIdentifier_T
            // 
            resources.ApplyResources(this.gcIdentifier_T, "gcIdentifier_T");
            this.gcIdentifier_T.ColumnEdit = this.rpiIdentifier;
            this.gcIdentifier_T.FieldName = "USER_OR_GROUP_IDENTIFIER";
            this.gcIdentifier_T.Name = "gcIdentifier_T";
            this.gcIdentifier_T.OptionsColumn.AllowEdit = false;
            this.gcIdentifier_T.OptionsColumn.AllowMove = false;
            this.gcIdentifier_T.OptionsColumn.ReadOnly = true;
            this.gcIdentifier_T.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpiIdentifier
            // 
            resources.ApplyResources(this.rpiIdentifier, "rpiIdentifier");
            this.rpiIdentifier.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiIdentifier.Buttons"))))});
            this.rpiIdentifier.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiIdentifier.Items"), resources.GetObject("rpiIdentifier.Items1"), ((int)(resources.GetObject("rpiIdentifier.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiIdentifier.Items3"), resources.GetObject("rpiIdentifier.Items4"), ((int)(resources.GetObject("rpiIdentifier.Items5"))))});
            this.rpiIdentifier.Name = "rpiIdentifier";
            this.rpiIdentifier.ReadOnly = true;
            this.rpiIdentifier.SmallImages = this.imageList;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "UserGroup.png");
            this.imageList.Images.SetKeyName(1, "User.png");
            // 
            // gvTasks
            // 
            this.gvTasks.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn23,
            this.gridColumn12,
            this.gridColumn13,
            this.gridColumn18,
            this.gridColumn19,
            this.gridColumn20,
            this.gridColumn21,
            this.gc_T_APPROVAL_OF_STAGE,
            this.gridColumn8,
            this.gridColumn10});
            this.gvTasks.GridControl = this.gcTask;
            this.gvTasks.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.gvTasks.Name = "gvTasks";
            this.gvTasks.OptionsMenu.EnableFooterMenu = false;
            this.gvTasks.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvTasks.OptionsSelection.MultiSelect = true;
            this.gvTasks.OptionsView.ShowAutoFilterRow = true;
            this.gvTasks.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            // 
            // gridColumn23
            // 
            resources.ApplyResources(this.gridColumn23, "gridColumn23");
            this.gridColumn23.ColumnEdit = this.rpiOnEventCheckEdit;
            this.gridColumn23.FieldName = "ICHK";
            this.gridColumn23.Name = "gridColumn23";
            this.gridColumn23.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn23.OptionsColumn.AllowMove = false;
            this.gridColumn23.OptionsColumn.AllowSize = false;
            // 
            // gridColumn12
            // 
            resources.ApplyResources(this.gridColumn12, "gridColumn12");
            this.gridColumn12.FieldName = "OBJECT_NAME";
            this.gridColumn12.Name = "gridColumn12";
            this.gridColumn12.OptionsColumn.AllowEdit = false;
            this.gridColumn12.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn12.OptionsColumn.AllowMove = false;
            this.gridColumn12.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn12.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn13
            // 
            resources.ApplyResources(this.gridColumn13, "gridColumn13");
            this.gridColumn13.FieldName = "TASK_GENO";
            this.gridColumn13.Name = "gridColumn13";
            this.gridColumn13.OptionsColumn.AllowEdit = false;
            this.gridColumn13.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn13.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn18
            // 
            resources.ApplyResources(this.gridColumn18, "gridColumn18");
            this.gridColumn18.FieldName = "OBJECT_ID";
            this.gridColumn18.Name = "gridColumn18";
            this.gridColumn18.OptionsColumn.AllowMove = false;
            this.gridColumn18.OptionsColumn.AllowSize = false;
            this.gridColumn18.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn19
            // 
            resources.ApplyResources(this.gridColumn19, "gridColumn19");
            this.gridColumn19.FieldName = "WF_TEAM_ID";
            this.gridColumn19.Name = "gridColumn19";
            this.gridColumn19.OptionsColumn.AllowMove = false;
            this.gridColumn19.OptionsColumn.AllowSize = false;
            this.gridColumn19.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn20
            // 
            resources.ApplyResources(this.gridColumn20, "gridColumn20");
            this.gridColumn20.FieldName = "RUN_ID";
            this.gridColumn20.Name = "gridColumn20";
            this.gridColumn20.OptionsColumn.AllowMove = false;
            this.gridColumn20.OptionsColumn.AllowSize = false;
            this.gridColumn20.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn21
            // 
            resources.ApplyResources(this.gridColumn21, "gridColumn21");
            this.gridColumn21.FieldName = "ROUTING_SUB_ID";
            this.gridColumn21.Name = "gridColumn21";
            this.gridColumn21.OptionsColumn.AllowMove = false;
            this.gridColumn21.OptionsColumn.AllowSize = false;
            this.gridColumn21.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gc_T_APPROVAL_OF_STAGE
            // 
            resources.ApplyResources(this.gc_T_APPROVAL_OF_STAGE, "gc_T_APPROVAL_OF_STAGE");
            this.gc_T_APPROVAL_OF_STAGE.FieldName = "APPROVAL_OF_STAGE";
            this.gc_T_APPROVAL_OF_STAGE.Name = "gc_T_APPROVAL_OF_STAGE";
            this.gc_T_APPROVAL_OF_STAGE.OptionsColumn.AllowMove = false;
            this.gc_T_APPROVAL_OF_STAGE.OptionsColumn.AllowSize = false;
            this.gc_T_APPROVAL_OF_STAGE.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn8
            // 
            resources.ApplyResources(this.gridColumn8, "gridColumn8");
            this.gridColumn8.FieldName = "PROJ_NO";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.AllowEdit = false;
            this.gridColumn8.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn10
            // 
            resources.ApplyResources(this.gridColumn10, "gridColumn10");
            this.gridColumn10.FieldName = "PROJ_DESC";
            this.gridColumn10.Name = "gridColumn10";
            this.gridColumn10.OptionsColumn.AllowEdit = false;
            this.gridColumn10.OptionsColumn.ReadOnly = true;
            // 
            // btnTskAddUsers
            // 
            resources.ApplyResources(this.btnTskAddUsers, "btnTskAddUsers");
            this.btnTskAddUsers.Name = "btnTskAddUsers";
            this.btnTskAddUsers.Click += new System.EventHandler(this.btnTskAddUsers_Click);
            // 
            // btnTskRemoveUsers
            // 
            resources.ApplyResources(this.btnTskRemoveUsers, "btnTskRemoveUsers");
            this.btnTskRemoveUsers.Name = "btnTskRemoveUsers";
            this.btnTskRemoveUsers.Click += new System.EventHandler(this.btnTskRemoveUsers_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnSave);
            this.panel2.Controls.Add(this.btnClose);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmNotification
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNotification";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmNotification_Load);
            this.panel1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcRule)).EndInit();
            this.cmnuGridRules.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvRule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiRuleNotificationType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiRuleOnEventCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiRuleBeforeEventNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiRuleAfterEventNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiRuleOnDelayEventCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcTask)).EndInit();
            this.cmnuGridTasks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvTask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiNotificationType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiOnEventCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiBeforeEventNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiAfterEventNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiOnDelayEventCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiIdentifier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTasks)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
