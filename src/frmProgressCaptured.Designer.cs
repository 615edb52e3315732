namespace WorkBreakdown
{
    partial class frmProgressCaptured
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProgressCaptured));
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.lblEdit = new System.Windows.Forms.Label();
            this.lblProgressCaption = new System.Windows.Forms.Label();
            this.cmbProgressType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lblEdit
            // 
            resources.ApplyResources(this.lblEdit, "lblEdit");
            this.lblEdit.Name = "lblEdit";
            // 
            // lblProgressCaption
            // 
            resources.ApplyResources(this.lblProgressCaption, "lblProgressCaption");
            this.lblProgressCaption.Name = "lblProgressCaption";
            // 
            // cmbProgressType
            // 
            this.cmbProgressType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProgressType.FormattingEnabled = true;
            this.cmbProgressType.Items.AddRange(new object[] {
            resources.GetString("cmbProgressType.Items"),
            resources.GetString("cmbProgressType.Items1"),
            resources.GetString("cmbProgressType.Items2")});
            resources.ApplyResources(this.cmbProgressType, "cmbProgressType");
            this.cmbProgressType.Name = "cmbProgressType";
            // 
            // frmProgressCaptured
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmbProgressType);
            this.Controls.Add(this.lblProgressCaption);
            this.Controls.Add(this.lblEdit);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProgressCaptured";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmProgressCaptured_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lblEdit;
        private System.Windows.Forms.Label lblProgressCaption;
        private System.Windows.Forms.ComboBox cmbProgressType;
    }
}
