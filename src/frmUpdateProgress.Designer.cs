namespace WorkBreakdown
{
    partial class frmUpdateProgress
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUpdateProgress));
            this.label1 = new System.Windows.Forms.Label();
            this.nudProgress = new System.Windows.Forms.NumericUpDown();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblmsg = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.calenderCompletionDate = new DevExpress.XtraEditors.DateEdit();
            this.btnUpdate = new DevExpress.XtraEditors.SimpleButton();
            this.btncancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.nudProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calenderCompletionDate.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calenderCompletionDate.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // nudProgress
            // 
            this.nudProgress.DecimalPlaces = 2;
            resources.ApplyResources(this.nudProgress, "nudProgress");
            this.nudProgress.Name = "nudProgress";
            this.nudProgress.Click += new System.EventHandler(this.nudProgress_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.Tag = "";
            this.toolTip1.ToolTipTitle = "Range of Percentage";
            // 
            // lblmsg
            // 
            resources.ApplyResources(this.lblmsg, "lblmsg");
            this.lblmsg.Name = "lblmsg";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // calenderCompletionDate
            // 
            resources.ApplyResources(this.calenderCompletionDate, "calenderCompletionDate");
            this.calenderCompletionDate.Name = "calenderCompletionDate";
            this.calenderCompletionDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("calenderCompletionDate.Properties.Buttons"))))});
            this.calenderCompletionDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // btnUpdate
            // 
            resources.ApplyResources(this.btnUpdate, "btnUpdate");
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            this.btnUpdate.MouseEnter += new System.EventHandler(this.btnUpdate_MouseEnter);
            // 
            // btncancel
            // 
            resources.ApplyResources(this.btncancel, "btncancel");
            this.btncancel.Name = "btncancel";
            this.btncancel.Click += new System.EventHandler(this.btncancel_Click_1);
            // 
            // frmUpdateProgress
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btncancel);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.calenderCompletionDate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblmsg);
            this.Controls.Add(this.nudProgress);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUpdateProgress";
            this.Load += new System.EventHandler(this.frmUpdateProgress_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calenderCompletionDate.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calenderCompletionDate.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nudProgress;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblmsg;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.DateEdit calenderCompletionDate;
        private DevExpress.XtraEditors.SimpleButton btnUpdate;
        private DevExpress.XtraEditors.SimpleButton btncancel;
    }
}
