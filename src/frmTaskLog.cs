/*
 * Lists the operations log of one task in a grid and can export that grid to an Excel file. On
 * load, Tasklog requests the TASK_LOG property from cWorkBreakdownStructure.GetTaskDetails for the
 * stored task id and revision. It binds the default view of the first returned table to the grid,
 * whose columns read LOG_TIME, DESCRIPTION and LOGIN_NAME. The export button writes the grid to a
 * file chosen in a save dialog and, once that file exists, opens it through
 * Document.DocVault.Shell. A failure while loading leaves the grid empty with no message, while a
 * failure while exporting shows message M_1280.
 */
#region NameSpaces
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using WMsg;
using Shared;
using Nucleus_GateWay;
using System.Diagnostics;
#endregion NameSpaces

namespace WorkBreakdown
{
	/// <summary>
	/// Shows the operations log of a task.
	/// </summary>
	public class frmTaskLog : System.Windows.Forms.Form
	{
		private DevExpress.XtraGrid.GridControl gcTaskLog;
		private DevExpress.XtraGrid.Views.Grid.GridView gvTaskLog;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit repMemoeditDesc;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton tsbExport;
		private System.Windows.Forms.Panel panel3;

		#region Variable Declaration
		/// <summary>
		/// Shared tools object from the caller; it is passed to the gateway and gives the caption
		/// for the export message box.
		/// </summary>
		Tools oTools = null;
		/// <summary>
		/// Task whose log is shown; only values above zero trigger a fetch.
		/// </summary>
		int iTaskId	= 0;
		int iTaskRevNo	= 0;
		/// <summary>
		/// Gateway created on first use inside Tasklog.
		/// </summary>
		Nucleus_GateWay.cWorkBreakdownStructure oNucleus_Task = null;
		#endregion Variable Declaration
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#region Constructor
		public frmTaskLog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// Stores the tools object and the task identity that Tasklog reads when the form loads.
		/// </summary>
		public frmTaskLog(ref Tools roTools, int iTask_ID, int iTaskRev_no)
		{
			InitializeComponent();
			
			oTools		= roTools;
			iTaskId		= iTask_ID;
			iTaskRevNo	= iTaskRev_no;
		}
		#endregion Constructor
		
		#region Events
		private void frmTaskLog_Load(object sender, System.EventArgs e)
		{
			Tasklog();
		}
		#endregion Events
		
		#region Methodes
		private void Tasklog()
		{
			string sMessage		= string.Empty;
			string[] sSearchkeys = new string[1];
			string[] sSerachValues = new string[1];
			DataSet prsObject = new DataSet();
			try
			{
				List<Shared.NucleusEnumerators.Task.TaskProperties> Tools = new List<NucleusEnumerators.Task.TaskProperties>();
				string sMsg = string.Empty;
				if(oNucleus_Task == null)
					oNucleus_Task = new cWorkBreakdownStructure(ref oTools);
				// For a zero or negative id, nothing is requested and the grid stays unbound.
				if(iTaskId > 0) 
				{
					Tools.Add(NucleusEnumerators.Task.TaskProperties.TASK_LOG);
					// A return code other than Success is raised as an exception, and the empty
					// catch below discards it, so the grid simply stays empty.
					if(oNucleus_Task.GetTaskDetails(iTaskId,iTaskRevNo,Tools,ref prsObject,ref sMsg) != NucleusEnumerators.ReturnCode_Nucleus.Success)
					{
						throw new Exception(sMsg);
					}
					// The first table is bound whatever its name, through its DefaultView, which
					// the grid's auto-filter row then filters.
					if(prsObject != null && prsObject.Tables.Count > 0) 
						gcTaskLog.DataSource = prsObject.Tables[0].DefaultView;
				}
			}
			catch(Exception)
			{
			}
		}
		
		private void tsbExport_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(gvTaskLog.RowCount < 0)
					return;
				// OverwritePrompt asks before replacing an existing file, and DefaultExt supplies
				// the extension when the user types a name without one.
				SaveFileDialog FileDlg = new SaveFileDialog();
				FileDlg.RestoreDirectory = true;
				FileDlg.OverwritePrompt = true;
				FileDlg.CheckFileExists = false;
				FileDlg.CheckPathExists = false;
				FileDlg.DefaultExt = ".XLS";	
				if(FileDlg.ShowDialog() == DialogResult.OK)
				{
					// Exports the grid's current view to the chosen path.
					gcTaskLog.ExportToXls(FileDlg.FileName);
					// The file is opened only if the export actually created it; a Shell result
					// other than 1 counts as failure, and its error text is raised.
					if (System.IO.File.Exists(FileDlg.FileName))
					{
						string sErr = string.Empty;
						if (Document.DocVault.Shell(FileDlg.FileName, ref sErr) != 1) throw new Exception(sErr);
					}
				}
			}
			catch(Exception)
			{
				// Every failure in the dialog, the export or the opening shows this same message,
				// not the exception text.
				MessageBox.Show(MsgManager.GetMessage("M_1280"), oTools.ApplicationName, 
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		#endregion Methodes

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkBreakdown.frmTaskLog));
            this.gcTaskLog = new DevExpress.XtraGrid.GridControl();
            this.gvTaskLog = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repMemoeditDesc = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbExport = new System.Windows.Forms.ToolStripButton();
            this.panel3 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.gcTaskLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTaskLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repMemoeditDesc)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // gcTaskLog
            // 
            this.gcTaskLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcTaskLog.Location = new System.Drawing.Point(6, 31);
            this.gcTaskLog.MainView = this.gvTaskLog;
            this.gcTaskLog.Name = "gcTaskLog";
            this.gcTaskLog.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repMemoeditDesc});
            this.gcTaskLog.Size = new System.Drawing.Size(531, 363);
            this.gcTaskLog.TabIndex = 1;
            this.gcTaskLog.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvTaskLog});
            // 
            // gvTaskLog
            // 
            this.gvTaskLog.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn4,
            this.gridColumn5,
            this.gridColumn6});
            this.gvTaskLog.GridControl = this.gcTaskLog;
            this.gvTaskLog.Name = "gvTaskLog";
            this.gvTaskLog.OptionsView.ShowAutoFilterRow = true;
            this.gvTaskLog.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "Log Date";
            this.gridColumn4.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.gridColumn4.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumn4.FieldName = "LOG_TIME";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 0;
            this.gridColumn4.Width = 131;
            // 
            // gridColumn5
            // 
            this.gridColumn5.Caption = "Operation Description";
            this.gridColumn5.ColumnEdit = this.repMemoeditDesc;
            this.gridColumn5.FieldName = "DESCRIPTION";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn5.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn5.Visible = true;
            this.gridColumn5.VisibleIndex = 1;
            this.gridColumn5.Width = 343;
            // 
            // repMemoeditDesc
            // 
            this.repMemoeditDesc.AutoHeight = false;
            this.repMemoeditDesc.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repMemoeditDesc.Name = "repMemoeditDesc";
            this.repMemoeditDesc.ReadOnly = true;
            this.repMemoeditDesc.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.repMemoeditDesc.ShowIcon = false;
            // 
            // gridColumn6
            // 
            this.gridColumn6.Caption = "User Name";
            this.gridColumn6.FieldName = "LOGIN_NAME";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            this.gridColumn6.Visible = true;
            this.gridColumn6.VisibleIndex = 2;
            this.gridColumn6.Width = 193;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbExport});
            this.toolStrip1.Location = new System.Drawing.Point(6, 6);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(531, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip2";
            // 
            // tsbExport
            // 
            this.tsbExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbExport.Image = global::WorkBreakdown.Properties.Resources.nbiImpExcelFile1;
            this.tsbExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExport.Name = "tsbExport";
            this.tsbExport.Size = new System.Drawing.Size(23, 22);
            this.tsbExport.Text = "Export";
            this.tsbExport.ToolTipText = "Export the Operations Log To Excel";
            this.tsbExport.Click += new System.EventHandler(this.tsbExport_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gcTaskLog);
            this.panel3.Controls.Add(this.toolStrip1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(6);
            this.panel3.Size = new System.Drawing.Size(543, 400);
            this.panel3.TabIndex = 4;
            // 
            // frmTaskLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(543, 400);
            this.Controls.Add(this.panel3);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTaskLog";
            this.Text = "Task Operation Log";
            this.Load += new System.EventHandler(this.frmTaskLog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gcTaskLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTaskLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repMemoeditDesc)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
