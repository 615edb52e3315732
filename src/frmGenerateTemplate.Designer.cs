namespace WorkBreakdown
{
    partial class frmGenerateTemplate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGenerateTemplate));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.rdbBasic = new System.Windows.Forms.RadioButton();
            this.rdbAdvanced = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.rdbSelectTemp = new System.Windows.Forms.RadioButton();
            this.cbTemplate = new System.Windows.Forms.ComboBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtSavePath = new System.Windows.Forms.TextBox();
            this.lblSaveIn = new System.Windows.Forms.Label();
            this.txtGenealogy = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnBrowseGeno = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // rdbBasic
            // 
            resources.ApplyResources(this.rdbBasic, "rdbBasic");
            this.rdbBasic.Checked = true;
            this.rdbBasic.Name = "rdbBasic";
            this.rdbBasic.TabStop = true;
            this.rdbBasic.UseVisualStyleBackColor = true;
            this.rdbBasic.CheckedChanged += new System.EventHandler(this.rdbBasic_CheckedChanged);
            // 
            // rdbAdvanced
            // 
            resources.ApplyResources(this.rdbAdvanced, "rdbAdvanced");
            this.rdbAdvanced.Name = "rdbAdvanced";
            this.rdbAdvanced.UseVisualStyleBackColor = true;
            this.rdbAdvanced.CheckedChanged += new System.EventHandler(this.rdbAdvanced_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // rdbSelectTemp
            // 
            resources.ApplyResources(this.rdbSelectTemp, "rdbSelectTemp");
            this.rdbSelectTemp.Name = "rdbSelectTemp";
            this.rdbSelectTemp.UseVisualStyleBackColor = true;
            this.rdbSelectTemp.CheckedChanged += new System.EventHandler(this.rdbSelectTemp_CheckedChanged);
            // 
            // cbTemplate
            // 
            this.cbTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTemplate.FormattingEnabled = true;
            resources.ApplyResources(this.cbTemplate, "cbTemplate");
            this.cbTemplate.Name = "cbTemplate";
            this.cbTemplate.SelectedIndexChanged += new System.EventHandler(this.cbTemplate_SelectedIndexChanged);
            this.cbTemplate.SelectedValueChanged += new System.EventHandler(this.cbTemplate_SelectedValueChanged);
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtSavePath
            // 
            resources.ApplyResources(this.txtSavePath, "txtSavePath");
            this.txtSavePath.Name = "txtSavePath";
            this.txtSavePath.ReadOnly = true;
            // 
            // lblSaveIn
            // 
            resources.ApplyResources(this.lblSaveIn, "lblSaveIn");
            this.lblSaveIn.Name = "lblSaveIn";
            // 
            // txtGenealogy
            // 
            this.txtGenealogy.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txtGenealogy, "txtGenealogy");
            this.txtGenealogy.Name = "txtGenealogy";
            this.txtGenealogy.ReadOnly = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // btnDel
            // 
            resources.ApplyResources(this.btnDel, "btnDel");
            this.btnDel.Name = "btnDel";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnBrowseGeno
            // 
            resources.ApplyResources(this.btnBrowseGeno, "btnBrowseGeno");
            this.btnBrowseGeno.Name = "btnBrowseGeno";
            this.btnBrowseGeno.UseVisualStyleBackColor = true;
            this.btnBrowseGeno.Click += new System.EventHandler(this.btnBrowseGeno_Click);
            // 
            // frmGenerateTemplate
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnBrowseGeno);
            this.Controls.Add(this.txtGenealogy);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtSavePath);
            this.Controls.Add(this.lblSaveIn);
            this.Controls.Add(this.rdbSelectTemp);
            this.Controls.Add(this.cbTemplate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.rdbAdvanced);
            this.Controls.Add(this.rdbBasic);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGenerateTemplate";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmGenerateTemplate_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.RadioButton rdbBasic;
        private System.Windows.Forms.RadioButton rdbAdvanced;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rdbSelectTemp;
        private System.Windows.Forms.ComboBox cbTemplate;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox txtSavePath;
        private System.Windows.Forms.Label lblSaveIn;
        private System.Windows.Forms.TextBox txtGenealogy;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Button btnBrowseGeno;
    }
}
