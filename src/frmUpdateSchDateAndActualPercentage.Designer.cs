namespace WorkBreakdown
{
    partial class frmUpdateSchDateAndActualPercentage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUpdateSchDateAndActualPercentage));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tcUpdate = new System.Windows.Forms.TabControl();
            this.tpPlanned = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dtpPlannedFinish = new System.Windows.Forms.DateTimePicker();
            this.dtpPlannedStart = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tpForecast = new System.Windows.Forms.TabPage();
            this.pnlForecastDate = new System.Windows.Forms.Panel();
            this.dtpForecastFinish = new System.Windows.Forms.DateTimePicker();
            this.dtpForecastStart = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tpActual = new System.Windows.Forms.TabPage();
            this.pnlActualDate = new System.Windows.Forms.Panel();
            this.numUpDownAct = new System.Windows.Forms.NumericUpDown();
            this.dtpActual = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.lbl = new System.Windows.Forms.Label();
            this.tcUpdate.SuspendLayout();
            this.tpPlanned.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tpForecast.SuspendLayout();
            this.pnlForecastDate.SuspendLayout();
            this.tpActual.SuspendLayout();
            this.pnlActualDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownAct)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tcUpdate
            // 
            this.tcUpdate.Controls.Add(this.tpPlanned);
            this.tcUpdate.Controls.Add(this.tpForecast);
            this.tcUpdate.Controls.Add(this.tpActual);
            resources.ApplyResources(this.tcUpdate, "tcUpdate");
            this.tcUpdate.Name = "tcUpdate";
            this.tcUpdate.SelectedIndex = 0;
            // 
            // tpPlanned
            // 
            this.tpPlanned.Controls.Add(this.panel1);
            resources.ApplyResources(this.tpPlanned, "tpPlanned");
            this.tpPlanned.Name = "tpPlanned";
            this.tpPlanned.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dtpPlannedFinish);
            this.panel1.Controls.Add(this.dtpPlannedStart);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label7);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // dtpPlannedFinish
            // 
            this.dtpPlannedFinish.Checked = false;
            resources.ApplyResources(this.dtpPlannedFinish, "dtpPlannedFinish");
            this.dtpPlannedFinish.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpPlannedFinish.Name = "dtpPlannedFinish";
            this.dtpPlannedFinish.ShowCheckBox = true;
            // 
            // dtpPlannedStart
            // 
            this.dtpPlannedStart.Checked = false;
            resources.ApplyResources(this.dtpPlannedStart, "dtpPlannedStart");
            this.dtpPlannedStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpPlannedStart.Name = "dtpPlannedStart";
            this.dtpPlannedStart.ShowCheckBox = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // tpForecast
            // 
            this.tpForecast.Controls.Add(this.pnlForecastDate);
            resources.ApplyResources(this.tpForecast, "tpForecast");
            this.tpForecast.Name = "tpForecast";
            this.tpForecast.UseVisualStyleBackColor = true;
            // 
            // pnlForecastDate
            // 
            this.pnlForecastDate.Controls.Add(this.dtpForecastFinish);
            this.pnlForecastDate.Controls.Add(this.dtpForecastStart);
            this.pnlForecastDate.Controls.Add(this.label3);
            this.pnlForecastDate.Controls.Add(this.label4);
            resources.ApplyResources(this.pnlForecastDate, "pnlForecastDate");
            this.pnlForecastDate.Name = "pnlForecastDate";
            // 
            // dtpForecastFinish
            // 
            this.dtpForecastFinish.Checked = false;
            resources.ApplyResources(this.dtpForecastFinish, "dtpForecastFinish");
            this.dtpForecastFinish.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpForecastFinish.Name = "dtpForecastFinish";
            this.dtpForecastFinish.ShowCheckBox = true;
            // 
            // dtpForecastStart
            // 
            this.dtpForecastStart.Checked = false;
            resources.ApplyResources(this.dtpForecastStart, "dtpForecastStart");
            this.dtpForecastStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpForecastStart.Name = "dtpForecastStart";
            this.dtpForecastStart.ShowCheckBox = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // tpActual
            // 
            this.tpActual.Controls.Add(this.pnlActualDate);
            resources.ApplyResources(this.tpActual, "tpActual");
            this.tpActual.Name = "tpActual";
            this.tpActual.UseVisualStyleBackColor = true;
            // 
            // pnlActualDate
            // 
            this.pnlActualDate.Controls.Add(this.numUpDownAct);
            this.pnlActualDate.Controls.Add(this.dtpActual);
            this.pnlActualDate.Controls.Add(this.label5);
            this.pnlActualDate.Controls.Add(this.lbl);
            resources.ApplyResources(this.pnlActualDate, "pnlActualDate");
            this.pnlActualDate.Name = "pnlActualDate";
            // 
            // numUpDownAct
            // 
            resources.ApplyResources(this.numUpDownAct, "numUpDownAct");
            this.numUpDownAct.Name = "numUpDownAct";
            // 
            // dtpActual
            // 
            this.dtpActual.Checked = false;
            resources.ApplyResources(this.dtpActual, "dtpActual");
            this.dtpActual.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpActual.Name = "dtpActual";
            this.dtpActual.ShowCheckBox = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // lbl
            // 
            resources.ApplyResources(this.lbl, "lbl");
            this.lbl.Name = "lbl";
            // 
            // frmUpdateSchDateAndActualPercentage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tcUpdate);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUpdateSchDateAndActualPercentage";
            this.Load += new System.EventHandler(this.frmUpdateSchDateAndActualPercentage_Load);
            this.tcUpdate.ResumeLayout(false);
            this.tpPlanned.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tpForecast.ResumeLayout(false);
            this.pnlForecastDate.ResumeLayout(false);
            this.pnlForecastDate.PerformLayout();
            this.tpActual.ResumeLayout(false);
            this.pnlActualDate.ResumeLayout(false);
            this.pnlActualDate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownAct)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TabControl tcUpdate;
        private System.Windows.Forms.TabPage tpPlanned;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DateTimePicker dtpPlannedFinish;
        private System.Windows.Forms.DateTimePicker dtpPlannedStart;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TabPage tpForecast;
        private System.Windows.Forms.Panel pnlForecastDate;
        private System.Windows.Forms.DateTimePicker dtpForecastFinish;
        private System.Windows.Forms.DateTimePicker dtpForecastStart;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage tpActual;
        private System.Windows.Forms.Panel pnlActualDate;
        private System.Windows.Forms.NumericUpDown numUpDownAct;
        private System.Windows.Forms.DateTimePicker dtpActual;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lbl;
    }
}
