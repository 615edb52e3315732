namespace WorkBreakdown
{
    partial class frmProcessing
    {
        private System.Windows.Forms.Panel pnlWorkInProgress;
        private System.Windows.Forms.Label lblWIPPercentage;
        private System.Windows.Forms.PictureBox imgWIPGear;
        private System.Windows.Forms.PictureBox imgWIPStatic;
        private System.Windows.Forms.Timer timRefresh;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProcessing));
            this.pnlWorkInProgress = new System.Windows.Forms.Panel();
            this.imgWIPGear = new System.Windows.Forms.PictureBox();
            this.imgWIPStatic = new System.Windows.Forms.PictureBox();
            this.lblWIPPercentage = new System.Windows.Forms.Label();
            this.timRefresh = new System.Windows.Forms.Timer();
            this.pnlWorkInProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgWIPGear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgWIPStatic)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlWorkInProgress
            // 
            this.pnlWorkInProgress.BackColor = System.Drawing.SystemColors.Control;
            this.pnlWorkInProgress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlWorkInProgress.Controls.Add(this.imgWIPGear);
            this.pnlWorkInProgress.Controls.Add(this.imgWIPStatic);
            this.pnlWorkInProgress.Controls.Add(this.lblWIPPercentage);
            resources.ApplyResources(this.pnlWorkInProgress, "pnlWorkInProgress");
            this.pnlWorkInProgress.Name = "pnlWorkInProgress";
            this.pnlWorkInProgress.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlWorkInProgress_Paint);
            // 
            // imgWIPGear
            // 
            resources.ApplyResources(this.imgWIPGear, "imgWIPGear");
            this.imgWIPGear.Name = "imgWIPGear";
            this.imgWIPGear.TabStop = false;
            // 
            // imgWIPStatic
            // 
            resources.ApplyResources(this.imgWIPStatic, "imgWIPStatic");
            this.imgWIPStatic.Name = "imgWIPStatic";
            this.imgWIPStatic.TabStop = false;
            // 
            // lblWIPPercentage
            // 
            resources.ApplyResources(this.lblWIPPercentage, "lblWIPPercentage");
            this.lblWIPPercentage.Name = "lblWIPPercentage";
            // 
            // timRefresh
            // 
            this.timRefresh.Enabled = true;
            this.timRefresh.Interval = 10;
            this.timRefresh.Tick += new System.EventHandler(this.timRefresh_Tick);
            // 
            // frmProcessing
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.pnlWorkInProgress);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProcessing";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmProcessing_FormClosing);
            this.Load += new System.EventHandler(this.frmProcessing_Load);
            this.pnlWorkInProgress.ResumeLayout(false);
            this.pnlWorkInProgress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgWIPGear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgWIPStatic)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
