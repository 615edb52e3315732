namespace WorkBreakdown
{
    partial class frmTaskBulkUpdateFailure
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTaskBulkUpdateFailure));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.btnShowDetails = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblMessageToShow = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.grdError = new DevExpress.XtraGrid.GridControl();
            this.gvError = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSlNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTask = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcError = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvError)).BeginInit();
            this.SuspendLayout();
            // 
            // btnShowDetails
            // 
            resources.ApplyResources(this.btnShowDetails, "btnShowDetails");
            this.btnShowDetails.Name = "btnShowDetails";
            this.btnShowDetails.UseVisualStyleBackColor = true;
            this.btnShowDetails.Click += new System.EventHandler(this.btnShowDetails_Click);
            // 
            // btnUpdate
            // 
            resources.ApplyResources(this.btnUpdate, "btnUpdate");
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblMessageToShow
            // 
            resources.ApplyResources(this.lblMessageToShow, "lblMessageToShow");
            this.lblMessageToShow.Name = "lblMessageToShow";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::WorkBreakdown.Properties.Resources.icon32;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // grdError
            // 
            gridLevelNode1.RelationName = "Level1";
            this.grdError.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            resources.ApplyResources(this.grdError, "grdError");
            this.grdError.MainView = this.gvError;
            this.grdError.Name = "grdError";
            this.grdError.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvError});
            // 
            // gvError
            // 
            this.gvError.Appearance.GroupPanel.BackColor = System.Drawing.SystemColors.Control;
            this.gvError.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gvError.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSlNo,
            this.gcTask,
            this.gcError});
            this.gvError.GridControl = this.grdError;
            resources.ApplyResources(this.gvError, "gvError");
            this.gvError.Name = "gvError";
            this.gvError.OptionsBehavior.Editable = false;
            this.gvError.OptionsCustomization.AllowFilter = false;
            this.gvError.OptionsMenu.EnableColumnMenu = false;
            this.gvError.OptionsMenu.EnableFooterMenu = false;
            this.gvError.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvError.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvError.OptionsView.ColumnAutoWidth = false;
            this.gvError.OptionsView.ShowGroupPanel = false;
            // 
            // gcSlNo
            // 
            resources.ApplyResources(this.gcSlNo, "gcSlNo");
            this.gcSlNo.FieldName = "SL_NO";
            this.gcSlNo.Name = "gcSlNo";
            this.gcSlNo.OptionsColumn.AllowEdit = false;
            this.gcSlNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcSlNo.OptionsColumn.AllowMove = false;
            this.gcSlNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcTask
            // 
            resources.ApplyResources(this.gcTask, "gcTask");
            this.gcTask.FieldName = "TASK_NAME";
            this.gcTask.Name = "gcTask";
            this.gcTask.OptionsColumn.AllowEdit = false;
            this.gcTask.OptionsColumn.AllowMove = false;
            this.gcTask.OptionsColumn.ShowInCustomizationForm = false;
            this.gcTask.OptionsFilter.AllowAutoFilter = false;
            this.gcTask.OptionsFilter.AllowFilter = false;
            // 
            // gcError
            // 
            resources.ApplyResources(this.gcError, "gcError");
            this.gcError.FieldName = "ERROR";
            this.gcError.Name = "gcError";
            this.gcError.OptionsColumn.AllowEdit = false;
            this.gcError.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcError.OptionsColumn.AllowMove = false;
            this.gcError.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // frmTaskBulkUpdateFailure
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdError);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblMessageToShow);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnShowDetails);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTaskBulkUpdateFailure";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmTaskDeleteOption_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvError)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnShowDetails;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblMessageToShow;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevExpress.XtraGrid.GridControl grdError;
        private DevExpress.XtraGrid.Views.Grid.GridView gvError;
        private DevExpress.XtraGrid.Columns.GridColumn gcSlNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcTask;
        private DevExpress.XtraGrid.Columns.GridColumn gcError;
    }
}
