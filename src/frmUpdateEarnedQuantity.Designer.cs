namespace WorkBreakdown
{
    partial class frmUpdateEarnedQuantity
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUpdateEarnedQuantity));
            this.gbPercentage = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtForecastedQuantity = new System.Windows.Forms.TextBox();
            this.lblCumulatedUOM = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtUOM = new System.Windows.Forms.TextBox();
            this.txtCumulatedQuantity = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.nudNewQuantity = new System.Windows.Forms.NumericUpDown();
            this.lblEstimatedUOM = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtTaskQuantity = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cbRules = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtEstimatedQuantity = new System.Windows.Forms.TextBox();
            this.calenderCompletionDate = new DevExpress.XtraEditors.DateEdit();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblRemarks = new System.Windows.Forms.Label();
            this.txtRemarks = new System.Windows.Forms.TextBox();
            this.txtRemainingQuantity = new System.Windows.Forms.TextBox();
            this.lblRemainingQuantity = new System.Windows.Forms.Label();
            this.gbPercentage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNewQuantity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calenderCompletionDate.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calenderCompletionDate.Properties)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbPercentage
            // 
            this.gbPercentage.Controls.Add(this.lblRemainingQuantity);
            this.gbPercentage.Controls.Add(this.txtRemainingQuantity);
            this.gbPercentage.Controls.Add(this.txtRemarks);
            this.gbPercentage.Controls.Add(this.lblRemarks);
            this.gbPercentage.Controls.Add(this.label1);
            this.gbPercentage.Controls.Add(this.txtForecastedQuantity);
            this.gbPercentage.Controls.Add(this.lblCumulatedUOM);
            this.gbPercentage.Controls.Add(this.textBox1);
            this.gbPercentage.Controls.Add(this.label6);
            this.gbPercentage.Controls.Add(this.txtUOM);
            this.gbPercentage.Controls.Add(this.txtCumulatedQuantity);
            this.gbPercentage.Controls.Add(this.label11);
            this.gbPercentage.Controls.Add(this.nudNewQuantity);
            this.gbPercentage.Controls.Add(this.lblEstimatedUOM);
            this.gbPercentage.Controls.Add(this.label7);
            this.gbPercentage.Controls.Add(this.txtTaskQuantity);
            this.gbPercentage.Controls.Add(this.label10);
            this.gbPercentage.Controls.Add(this.cbRules);
            this.gbPercentage.Controls.Add(this.label5);
            this.gbPercentage.Controls.Add(this.label3);
            this.gbPercentage.Controls.Add(this.label2);
            this.gbPercentage.Controls.Add(this.txtEstimatedQuantity);
            this.gbPercentage.Controls.Add(this.calenderCompletionDate);
            resources.ApplyResources(this.gbPercentage, "gbPercentage");
            this.gbPercentage.Name = "gbPercentage";
            this.gbPercentage.TabStop = false;
            this.gbPercentage.Enter += new System.EventHandler(this.gbPercentage_Enter);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtForecastedQuantity
            // 
            resources.ApplyResources(this.txtForecastedQuantity, "txtForecastedQuantity");
            this.txtForecastedQuantity.Name = "txtForecastedQuantity";
            this.txtForecastedQuantity.ReadOnly = true;
            // 
            // lblCumulatedUOM
            // 
            resources.ApplyResources(this.lblCumulatedUOM, "lblCumulatedUOM");
            this.lblCumulatedUOM.Name = "lblCumulatedUOM";
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txtUOM
            // 
            resources.ApplyResources(this.txtUOM, "txtUOM");
            this.txtUOM.Name = "txtUOM";
            this.txtUOM.ReadOnly = true;
            // 
            // txtCumulatedQuantity
            // 
            resources.ApplyResources(this.txtCumulatedQuantity, "txtCumulatedQuantity");
            this.txtCumulatedQuantity.Name = "txtCumulatedQuantity";
            this.txtCumulatedQuantity.ReadOnly = true;
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // nudNewQuantity
            // 
            this.nudNewQuantity.DecimalPlaces = 4;
            resources.ApplyResources(this.nudNewQuantity, "nudNewQuantity");
            this.nudNewQuantity.Maximum = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.nudNewQuantity.Name = "nudNewQuantity";
            this.nudNewQuantity.Leave += new System.EventHandler(this.nudNewQuantity_Leave);
            // 
            // lblEstimatedUOM
            // 
            resources.ApplyResources(this.lblEstimatedUOM, "lblEstimatedUOM");
            this.lblEstimatedUOM.Name = "lblEstimatedUOM";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // txtTaskQuantity
            // 
            resources.ApplyResources(this.txtTaskQuantity, "txtTaskQuantity");
            this.txtTaskQuantity.Name = "txtTaskQuantity";
            this.txtTaskQuantity.ReadOnly = true;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // cbRules
            // 
            this.cbRules.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRules.FormattingEnabled = true;
            resources.ApplyResources(this.cbRules, "cbRules");
            this.cbRules.Name = "cbRules";
            this.cbRules.SelectedIndexChanged += new System.EventHandler(this.cbRules_SelectedIndexChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtEstimatedQuantity
            // 
            resources.ApplyResources(this.txtEstimatedQuantity, "txtEstimatedQuantity");
            this.txtEstimatedQuantity.Name = "txtEstimatedQuantity";
            this.txtEstimatedQuantity.ReadOnly = true;
            // 
            // calenderCompletionDate
            // 
            resources.ApplyResources(this.calenderCompletionDate, "calenderCompletionDate");
            this.calenderCompletionDate.Name = "calenderCompletionDate";
            this.calenderCompletionDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines) (resources.GetObject("calenderCompletionDate.Properties.Buttons"))))});
            this.calenderCompletionDate.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("calenderCompletionDate.Properties.Mask.UseMaskAsDisplayFormat")));
            this.calenderCompletionDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.calenderCompletionDate.EditValueChanged += new System.EventHandler(this.calenderCompletionDate_EditValueChanged);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnOk);
            this.pnlButtons.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.pnlButtons.Name = "pnlButtons";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblRemarks
            // 
            resources.ApplyResources(this.lblRemarks, "lblRemarks");
            this.lblRemarks.Name = "lblRemarks";
            // 
            // txtRemarks
            // 
            resources.ApplyResources(this.txtRemarks, "txtRemarks");
            this.txtRemarks.Name = "txtRemarks";
            // 
            // txtRemainingQuantity
            // 
            resources.ApplyResources(this.txtRemainingQuantity, "txtRemainingQuantity");
            this.txtRemainingQuantity.Name = "txtRemainingQuantity";
            this.txtRemainingQuantity.ReadOnly = true;
            // 
            // lblRemainingQuantity
            // 
            resources.ApplyResources(this.lblRemainingQuantity, "lblRemainingQuantity");
            this.lblRemainingQuantity.Name = "lblRemainingQuantity";
            // 
            // frmUpdateEarnedQuantity
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.gbPercentage);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUpdateEarnedQuantity";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmUpdateEarnedQuantity_Load);
            this.gbPercentage.ResumeLayout(false);
            this.gbPercentage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNewQuantity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calenderCompletionDate.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calenderCompletionDate.Properties)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox gbPercentage;
        private System.Windows.Forms.Label lblCumulatedUOM;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtUOM;
        private System.Windows.Forms.TextBox txtCumulatedQuantity;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown nudNewQuantity;
        private System.Windows.Forms.Label lblEstimatedUOM;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtTaskQuantity;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cbRules;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtEstimatedQuantity;
        private DevExpress.XtraEditors.DateEdit calenderCompletionDate;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtForecastedQuantity;
        private System.Windows.Forms.Label lblRemainingQuantity;
        private System.Windows.Forms.TextBox txtRemainingQuantity;
        private System.Windows.Forms.TextBox txtRemarks;
        private System.Windows.Forms.Label lblRemarks;
    }
}
