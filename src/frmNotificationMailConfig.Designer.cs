namespace WorkBreakdown
{
    partial class frmNotificationMailConfig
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNotificationMailConfig));
            this.btnInsert = new System.Windows.Forms.Button();
            this.cboProperties = new System.Windows.Forms.ComboBox();
            this.cboObject = new System.Windows.Forms.ComboBox();
            this.lblproperties = new System.Windows.Forms.Label();
            this.lblObject = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbRule = new System.Windows.Forms.RadioButton();
            this.rbTask = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lambEditor = new WrenchEditorControl.LAMBEditor();
            this.txtMailBody = new System.Windows.Forms.TextBox();
            this.lblMailBody = new System.Windows.Forms.Label();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.lblMailSubject = new System.Windows.Forms.Label();
            this.lblMailEvent = new System.Windows.Forms.Label();
            this.cboMailEvents = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnInsert
            // 
            resources.ApplyResources(this.btnInsert, "btnInsert");
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.UseVisualStyleBackColor = true;
            this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
            // 
            // cboProperties
            // 
            this.cboProperties.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProperties.FormattingEnabled = true;
            resources.ApplyResources(this.cboProperties, "cboProperties");
            this.cboProperties.Name = "cboProperties";
            // 
            // cboObject
            // 
            this.cboObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboObject.FormattingEnabled = true;
            resources.ApplyResources(this.cboObject, "cboObject");
            this.cboObject.Name = "cboObject";
            this.cboObject.SelectionChangeCommitted += new System.EventHandler(this.cboObject_SelectionChangeCommitted);
            // 
            // lblproperties
            // 
            resources.ApplyResources(this.lblproperties, "lblproperties");
            this.lblproperties.Name = "lblproperties";
            // 
            // lblObject
            // 
            resources.ApplyResources(this.lblObject, "lblObject");
            this.lblObject.Name = "lblObject";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbRule);
            this.groupBox1.Controls.Add(this.rbTask);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.txtMailBody);
            this.groupBox1.Controls.Add(this.lblMailBody);
            this.groupBox1.Controls.Add(this.txtSubject);
            this.groupBox1.Controls.Add(this.lblMailSubject);
            this.groupBox1.Controls.Add(this.lblMailEvent);
            this.groupBox1.Controls.Add(this.cboMailEvents);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // rbRule
            // 
            resources.ApplyResources(this.rbRule, "rbRule");
            this.rbRule.Name = "rbRule";
            this.rbRule.TabStop = true;
            this.rbRule.UseVisualStyleBackColor = true;
            this.rbRule.CheckedChanged += new System.EventHandler(this.rbRule_CheckedChanged);
            // 
            // rbTask
            // 
            resources.ApplyResources(this.rbTask, "rbTask");
            this.rbTask.Name = "rbTask";
            this.rbTask.TabStop = true;
            this.rbTask.UseVisualStyleBackColor = true;
            this.rbTask.CheckedChanged += new System.EventHandler(this.rbTask_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lambEditor);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // lambEditor
            // 
            resources.ApplyResources(this.lambEditor, "lambEditor");
            this.lambEditor.DocumentText = resources.GetString("lambEditor.DocumentText");
            this.lambEditor.EditorBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lambEditor.EditorForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lambEditor.FontSize = WrenchEditorControl.FontSize.Three;
            this.lambEditor.Name = "lambEditor";
            this.lambEditor.URI = null;
            this.lambEditor.Click += new System.EventHandler(this.lambEditor_Click);
            this.lambEditor.Validated += new System.EventHandler(this.lambEditor_Validated);
            // 
            // txtMailBody
            // 
            resources.ApplyResources(this.txtMailBody, "txtMailBody");
            this.txtMailBody.Name = "txtMailBody";
            this.txtMailBody.Click += new System.EventHandler(this.txtMailBody_Click);
            // 
            // lblMailBody
            // 
            resources.ApplyResources(this.lblMailBody, "lblMailBody");
            this.lblMailBody.Name = "lblMailBody";
            // 
            // txtSubject
            // 
            resources.ApplyResources(this.txtSubject, "txtSubject");
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Click += new System.EventHandler(this.txtSubject_Click);
            // 
            // lblMailSubject
            // 
            resources.ApplyResources(this.lblMailSubject, "lblMailSubject");
            this.lblMailSubject.Name = "lblMailSubject";
            // 
            // lblMailEvent
            // 
            resources.ApplyResources(this.lblMailEvent, "lblMailEvent");
            this.lblMailEvent.Name = "lblMailEvent";
            // 
            // cboMailEvents
            // 
            this.cboMailEvents.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMailEvents.FormattingEnabled = true;
            resources.ApplyResources(this.cboMailEvents, "cboMailEvents");
            this.cboMailEvents.Name = "cboMailEvents";
            this.cboMailEvents.SelectedIndexChanged += new System.EventHandler(this.cboMailEvents_SelectedIndexChanged);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // frmNotificationMailConfig
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnInsert);
            this.Controls.Add(this.cboProperties);
            this.Controls.Add(this.cboObject);
            this.Controls.Add(this.lblproperties);
            this.Controls.Add(this.lblObject);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNotificationMailConfig";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmNotificationMailConfig_FormClosing);
            this.Load += new System.EventHandler(this.frmNotificationMailConfig_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnInsert;
        private System.Windows.Forms.ComboBox cboProperties;
        private System.Windows.Forms.ComboBox cboObject;
        private System.Windows.Forms.Label lblproperties;
        private System.Windows.Forms.Label lblObject;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtMailBody;
        private System.Windows.Forms.Label lblMailBody;
        private System.Windows.Forms.TextBox txtSubject;
        private System.Windows.Forms.Label lblMailSubject;
        private System.Windows.Forms.Label lblMailEvent;
        private System.Windows.Forms.ComboBox cboMailEvents;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private WrenchEditorControl.LAMBEditor lambEditor;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rbRule;
        private System.Windows.Forms.RadioButton rbTask;
    }
}
