namespace WorkBreakdown
{
    partial class frmCustomiseTabs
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCustomiseTabs));
            this.gcAllTabs = new DevExpress.XtraGrid.GridControl();
            this.gvAvailable = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcTabs = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSelected = new DevExpress.XtraGrid.GridControl();
            this.gvSelTabs = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcTabsSelected = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gcAllTabs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvAvailable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSelTabs)).BeginInit();
            this.SuspendLayout();
            // 
            // gcAllTabs
            // 
            resources.ApplyResources(this.gcAllTabs, "gcAllTabs");
            this.gcAllTabs.MainView = this.gvAvailable;
            this.gcAllTabs.Name = "gcAllTabs";
            this.gcAllTabs.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvAvailable});
            this.gcAllTabs.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gcAllTabs_MouseDoubleClick);
            // 
            // gvAvailable
            // 
            this.gvAvailable.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcTabs});
            this.gvAvailable.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvAvailable.GridControl = this.gcAllTabs;
            this.gvAvailable.Name = "gvAvailable";
            this.gvAvailable.OptionsBehavior.Editable = false;
            this.gvAvailable.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvAvailable.OptionsSelection.MultiSelect = true;
            this.gvAvailable.OptionsView.ShowGroupPanel = false;
            // 
            // gcTabs
            // 
            resources.ApplyResources(this.gcTabs, "gcTabs");
            this.gcTabs.FieldName = "NAME";
            this.gcTabs.Name = "gcTabs";
            this.gcTabs.OptionsColumn.AllowEdit = false;
            this.gcTabs.OptionsColumn.AllowMove = false;
            // 
            // gcSelected
            // 
            resources.ApplyResources(this.gcSelected, "gcSelected");
            this.gcSelected.MainView = this.gvSelTabs;
            this.gcSelected.Name = "gcSelected";
            this.gcSelected.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSelTabs});
            // 
            // gvSelTabs
            // 
            this.gvSelTabs.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcTabsSelected});
            this.gvSelTabs.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvSelTabs.GridControl = this.gcSelected;
            this.gvSelTabs.Name = "gvSelTabs";
            this.gvSelTabs.OptionsBehavior.Editable = false;
            this.gvSelTabs.OptionsCustomization.AllowFilter = false;
            this.gvSelTabs.OptionsCustomization.AllowSort = false;
            this.gvSelTabs.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvSelTabs.OptionsSelection.MultiSelect = true;
            this.gvSelTabs.OptionsView.ShowGroupPanel = false;
            // 
            // gcTabsSelected
            // 
            resources.ApplyResources(this.gcTabsSelected, "gcTabsSelected");
            this.gcTabsSelected.FieldName = "NAME";
            this.gcTabsSelected.Name = "gcTabsSelected";
            this.gcTabsSelected.OptionsColumn.AllowEdit = false;
            this.gcTabsSelected.OptionsColumn.AllowMove = false;
            // 
            // btnSelect
            // 
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnMoveUp
            // 
            resources.ApplyResources(this.btnMoveUp, "btnMoveUp");
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnMoveDown
            // 
            resources.ApplyResources(this.btnMoveDown, "btnMoveDown");
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmCustomiseTabs
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnMoveDown);
            this.Controls.Add(this.btnMoveUp);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.gcSelected);
            this.Controls.Add(this.gcAllTabs);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCustomiseTabs";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmCustomiseTabs_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gcAllTabs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvAvailable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSelTabs)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gcAllTabs;
        private DevExpress.XtraGrid.Views.Grid.GridView gvAvailable;
        private DevExpress.XtraGrid.Columns.GridColumn gcTabs;
        private DevExpress.XtraGrid.GridControl gcSelected;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSelTabs;
        private DevExpress.XtraGrid.Columns.GridColumn gcTabsSelected;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnMoveUp;
        private System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
    }
}
