/*
 * Lists templates from a DataSet that the caller fills, and opens the chosen template so a new
 * item can be created from it. Before showing the form, the caller sets the public fields such as
 * oDsTemplate, iOriginalWbsId, sWBSRefNo and sTempType. Load binds the first table of oDsTemplate
 * to the grid. Double-clicking the grid opens frmExportTemplateEdit for the focused row's
 * TEMPLATE_ID, passes the WBS context on, and flags the case where the template belongs to the
 * original WBS. Errors in either step appear in an error box.
 */
#region Using Directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using WMsg;
#endregion

namespace WorkBreakdown
{
	/// <summary>
	/// Lists the templates available to create from.
	/// </summary>
	public class frmTemplateList : System.Windows.Forms.Form
	{
		private Shared.Tools oTools;
        private DevExpress.XtraGrid.GridControl grdTemplate;
		private DevExpress.XtraGrid.Views.Grid.GridView grvTemplate;
		private DevExpress.XtraGrid.Columns.GridColumn grcTemplateName;
		private DevExpress.XtraGrid.Columns.GridColumn grcTemplateId;
		private DevExpress.XtraGrid.Columns.GridColumn gcOrderNo;
		public int iWbsId = 0;
		/// <summary>
		/// Compared with each chosen row's WBS_ID, and passed to the editor as its iWbsId.
		/// </summary>
		public int iOriginalWbsId = 0;
		public string sWBSRefNo = string.Empty;
		/// <summary>
		/// Must contain at least one table before the form loads, because an empty DataSet makes
		/// Tables[0] throw, and LoadTemplate then shows that error.
		/// </summary>
		public DataSet oDsTemplate = new DataSet();
		public string sOriginalWBS = string.Empty;
		public string sTempType = string.Empty;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Stores the tools object, which is used for message captions and handed to the template
		/// editor.
		/// </summary>
		public frmTemplateList(ref Shared.Tools roTools)
		{
			//
			// Required for Windows Form Designer support
			//
			oTools = roTools;
			InitializeComponent();
		}

		private void frmTemplateList_Load(object sender, System.EventArgs e)
		{
			LoadTemplate();
		}

		private void grdTemplate_DoubleClick(object sender, System.EventArgs e)
		{
			SelectTemplate();
		}

		private void LoadTemplate()
		{
			try
			{
				grdTemplate.DataSource = oDsTemplate.Tables[0];
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void SelectTemplate()
		{
			try
			{
                //To avoid getting error when there is no template to import. 
                if (grvTemplate.FocusedValue == null)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2695"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

				// Null when no data row is focused, in which case nothing opens.
				DataRow dr = grvTemplate.GetFocusedDataRow();
				if (dr != null)
				{
					// The id goes through a string first, so a DBNull value becomes "" and
					// Convert.ToInt32 throws; the catch below shows that as an error.
					int iTemplateId = Convert.ToInt32(dr["TEMPLATE_ID"].ToString());
					frmExportTemplateEdit frmEditTemplate=new frmExportTemplateEdit(oTools,iTemplateId,1);
					// For example, iOriginalWbsId 12 and a row WBS_ID of 12 set iIsFromSameWBS to
					// 1; any other WBS_ID leaves that field untouched.
					if(iOriginalWbsId==Convert.ToInt32(dr["WBS_ID"].ToString()))
					{
						frmEditTemplate.iIsFromSameWBS=1;
					}
					frmEditTemplate.iWbsId = iOriginalWbsId;
					frmEditTemplate.isCreateFrom=1;
					frmEditTemplate.sWbsrefNo=sWBSRefNo;
					frmEditTemplate.sTempType = sTempType;
					// Opens the editor modally; this list stays open after the editor closes, so
					// another template can be picked.
					frmEditTemplate.ShowDialog();
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#region Windows Form Designer generated code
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkBreakdown.frmTemplateList));
            this.grdTemplate = new DevExpress.XtraGrid.GridControl();
            this.grvTemplate = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grcTemplateName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcTemplateId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOrderNo = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grdTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // grdTemplate
            // 
            resources.ApplyResources(this.grdTemplate, "grdTemplate");
            this.grdTemplate.MainView = this.grvTemplate;
            this.grdTemplate.Name = "grdTemplate";
            this.grdTemplate.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvTemplate});
            this.grdTemplate.DoubleClick += new System.EventHandler(this.grdTemplate_DoubleClick);
            // 
            // grvTemplate
            // 
            this.grvTemplate.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grcTemplateName,
            this.grcTemplateId,
            this.gcOrderNo});
            this.grvTemplate.GridControl = this.grdTemplate;
            this.grvTemplate.Name = "grvTemplate";
            this.grvTemplate.OptionsSelection.InvertSelection = true;
            this.grvTemplate.OptionsView.ShowAutoFilterRow = true;
            this.grvTemplate.OptionsView.ShowGroupPanel = false;
            // 
            // grcTemplateName
            // 
            resources.ApplyResources(this.grcTemplateName, "grcTemplateName");
            this.grcTemplateName.FieldName = "TEMPLATE_NAME";
            this.grcTemplateName.Name = "grcTemplateName";
            this.grcTemplateName.OptionsColumn.AllowEdit = false;
            this.grcTemplateName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grcTemplateName.OptionsColumn.AllowMove = false;
            this.grcTemplateName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcTemplateId
            // 
            resources.ApplyResources(this.grcTemplateId, "grcTemplateId");
            this.grcTemplateId.FieldName = "TEMPLATE_ID";
            this.grcTemplateId.Name = "grcTemplateId";
            this.grcTemplateId.OptionsColumn.AllowEdit = false;
            this.grcTemplateId.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grcTemplateId.OptionsColumn.AllowMove = false;
            this.grcTemplateId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcOrderNo
            // 
            resources.ApplyResources(this.gcOrderNo, "gcOrderNo");
            this.gcOrderNo.FieldName = "ORDER_NO";
            this.gcOrderNo.Name = "gcOrderNo";
            this.gcOrderNo.OptionsColumn.AllowEdit = false;
            this.gcOrderNo.OptionsColumn.AllowMove = false;
            this.gcOrderNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // frmTemplateList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTemplateList";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmTemplateList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvTemplate)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

	}
}
