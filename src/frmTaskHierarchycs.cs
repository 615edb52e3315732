/*
 * Shows one task's genealogy as a tree that is loaded when the form opens. The constructor that
 * takes arguments stores the shared Tools object, the task id and the revision number. The Load
 * handler then calls Display_Genealogy, which asks cWorkBreakdownStructure.GetTaskDetails for the
 * GENEALOGY property. It binds the returned GENEALOGY_DETAILS table to the tree list, which nests
 * rows by the key and parent field names set just before binding. The status message and the wait
 * cursor are set at the start and reset in a finally block, so they are restored whether the fetch
 * succeeds or fails.
 */
#region NameSpaces
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using WMsg;
using Shared;
using Nucleus_GateWay;
#endregion NameSpaces

namespace WorkBreakdown
{
	/// <summary>
	/// Shows the genealogy of a task as a tree.
	/// </summary>
	public class frmTaskHierarchycs : System.Windows.Forms.Form
	{
		private DevExpress.XtraTreeList.TreeList xtlGenealogyList;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenTaskId;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenParentId;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenTaskName;
		#region Variable Declaration
		/// <summary>
		/// Shared tools object from the caller; it shows status messages, supplies the warning box
		/// caption and is handed to the gateway.
		/// </summary>
		Tools oTools = null;
		/// <summary>
		/// Task to display; a value of zero or less skips the fetch, so the tree stays unbound.
		/// </summary>
		int iTaskId= 0;
		int iTaskRevNo = 0;
		/// <summary>
		/// Gateway created on first use inside Display_Genealogy and reused if that method runs
		/// again.
		/// </summary>
		Nucleus_GateWay.cWorkBreakdownStructure oNucleus_Task = null;
		#endregion Variable Declaration
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		#region Constructor
		public frmTaskHierarchycs()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// Stores the tools object and the task identity that Display_Genealogy reads when the form
		/// loads.
		/// </summary>
		public frmTaskHierarchycs(ref Tools roTools, int iTask_ID, int iTaskRev_no)
		{
			InitializeComponent();
			oTools		= roTools;
			iTaskId		= iTask_ID;
			iTaskRevNo	= iTaskRev_no;
		}
		#endregion Constructor
		
		#region Events
		
		private void frmTaskHierarchycs_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Display_Genealogy shows its own errors in a message box, so anything reaching
				// this handler is dropped silently.
				Display_Genealogy();
			}
			catch
			{
			}
		}
		#endregion Events
		
		#region Methodes
		private void Display_Genealogy()
		{
			int i = 0;
			string xmlWherecondition = "";
			string[] sSearchkeys = new string[1];
			DataSet poDataSet = new DataSet();
			try
			{
				oTools.Msg(MsgManager.GetMessage("M_16939"));
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				// Redraw stays suspended while the key field, the parent field and the data source
				// change. EndUpdate in the finally block resumes it.
				xtlGenealogyList.BeginUpdate();
				xtlGenealogyList.KeyFieldName = "TASK_Id";
				xtlGenealogyList.ParentFieldName = "PARENT_Id";

				List<Shared.NucleusEnumerators.Task.TaskProperties> Tools = new List<NucleusEnumerators.Task.TaskProperties>();
				string sMessage = string.Empty;
				if(oNucleus_Task == null)
					oNucleus_Task = new cWorkBreakdownStructure(ref oTools);
				// For a non-positive id, the tree is still expanded, but it has no data source.
				if(iTaskId > 0) 
				{
					Tools.Add(NucleusEnumerators.Task.TaskProperties.GENEALOGY);
					// Any return code other than Success becomes an exception carrying the
					// gateway's text, and the catch below shows it as a warning.
					if(oNucleus_Task.GetTaskDetails(iTaskId,iTaskRevNo,Tools,ref poDataSet,ref sMessage) != NucleusEnumerators.ReturnCode_Nucleus.Success)
					{
						throw new Exception(sMessage);
					}
					// Binding happens only when the result contains a table named
					// GENEALOGY_DETAILS; otherwise the tree keeps whatever source it had.
					if(poDataSet != null && poDataSet.Tables.Count > 0 && poDataSet.Tables.Contains("GENEALOGY_DETAILS")) 
						xtlGenealogyList.DataSource = poDataSet.Tables["GENEALOGY_DETAILS"];
				}
				// Expands every level so the whole genealogy is visible without clicking through
				// the nodes.
				xtlGenealogyList.ExpandAll();
			}
			catch(Exception o)
			{
				MessageBox.Show(o.Message,oTools.ApplicationName ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				// Runs on failure too, so the tree redraws again, oTools.Msg is called with no
				// argument after the message shown at the start, and the cursor returns to normal.
				xtlGenealogyList.EndUpdate();
				oTools.Msg();
				System.Windows.Forms.Cursor.Current = Cursors.Default;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkBreakdown.frmTaskHierarchycs));
            this.xtlGenealogyList = new DevExpress.XtraTreeList.TreeList();
            this.tlcGenTaskId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGenParentId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGenTaskName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.xtlGenealogyList)).BeginInit();
            this.SuspendLayout();
            // 
            // xtlGenealogyList
            // 
            this.xtlGenealogyList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcGenTaskId,
            this.tlcGenParentId,
            this.tlcGenTaskName});
            this.xtlGenealogyList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtlGenealogyList.Location = new System.Drawing.Point(0, 0);
            this.xtlGenealogyList.Name = "xtlGenealogyList";
            this.xtlGenealogyList.OptionsBehavior.AutoChangeParent = false;
            this.xtlGenealogyList.OptionsBehavior.Editable = false;
            this.xtlGenealogyList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlGenealogyList.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.xtlGenealogyList.Size = new System.Drawing.Size(521, 385);
            this.xtlGenealogyList.TabIndex = 1;
            // 
            // tlcGenTaskId
            // 
            this.tlcGenTaskId.Caption = "Task Id";
            this.tlcGenTaskId.FieldName = "TASK_ID";
            this.tlcGenTaskId.Name = "tlcGenTaskId";
            this.tlcGenTaskId.OptionsColumn.AllowEdit = false;
            this.tlcGenTaskId.OptionsColumn.AllowFocus = false;
            this.tlcGenTaskId.OptionsColumn.AllowMove = false;
            this.tlcGenTaskId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGenTaskId.OptionsColumn.AllowSize = false;
            this.tlcGenTaskId.OptionsColumn.ReadOnly = true;
            this.tlcGenTaskId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcGenParentId
            // 
            this.tlcGenParentId.Caption = "Parent Id";
            this.tlcGenParentId.FieldName = "PARENT_ID";
            this.tlcGenParentId.Name = "tlcGenParentId";
            this.tlcGenParentId.OptionsColumn.AllowEdit = false;
            this.tlcGenParentId.OptionsColumn.AllowFocus = false;
            this.tlcGenParentId.OptionsColumn.AllowMove = false;
            this.tlcGenParentId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGenParentId.OptionsColumn.AllowSize = false;
            this.tlcGenParentId.OptionsColumn.ReadOnly = true;
            this.tlcGenParentId.OptionsColumn.ShowInCustomizationForm = false;
            this.tlcGenParentId.Width = 228;
            // 
            // tlcGenTaskName
            // 
            this.tlcGenTaskName.Caption = "Task Name";
            this.tlcGenTaskName.FieldName = "TASK_NAME";
            this.tlcGenTaskName.Name = "tlcGenTaskName";
            this.tlcGenTaskName.OptionsColumn.AllowEdit = false;
            this.tlcGenTaskName.OptionsColumn.AllowFocus = false;
            this.tlcGenTaskName.OptionsColumn.AllowMove = false;
            this.tlcGenTaskName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGenTaskName.OptionsColumn.AllowSize = false;
            this.tlcGenTaskName.OptionsColumn.ReadOnly = true;
            this.tlcGenTaskName.OptionsColumn.ShowInCustomizationForm = false;
            this.tlcGenTaskName.Visible = true;
            this.tlcGenTaskName.VisibleIndex = 0;
            this.tlcGenTaskName.Width = 342;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(521, 385);
            this.Controls.Add(this.xtlGenealogyList);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTaskHierarchycs";
            this.Text = "Task Hierarchy ";
            this.Load += new System.EventHandler(this.frmTaskHierarchycs_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtlGenealogyList)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
