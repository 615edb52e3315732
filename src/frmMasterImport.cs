/*
 * Lets the user pick an order type, load that type's non-summary master tasks into a tree, and
 * hand either the selected branches or the whole list back to the calling code. The constructor
 * takes the shared tools object and an order-type DataSet. Each time the form becomes visible it
 * refills the combo and disables both import buttons. Show then runs FillTasks, which queries
 * tasks into oDsTasks and may stop early after a task edit-permission check. ImportSelected and
 * ImportAll run CheckGenKeyRight, store the accepted rows in the public oDsImportedTasks and hide
 * the form, so the caller reads that field once the form is hidden.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace WorkBreakdown
{
	public class frmMasterImport : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.Button btnImportAll;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnShow;
		private System.Windows.Forms.ComboBox cboOrderType;
		private DevExpress.XtraTreeList.TreeList xtlTasks;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSlNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcParentID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWBS_ID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRemarks;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPriority;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcMilestone;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCustomerSch;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocumentTask;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSummary;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcApprReqCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocOrginCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRowStatus;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocGen;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskGen;
		private Shared.Tools oTools;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		/// <summary>
		/// Holds the rows loaded by FillTasks: table 0 is the task list bound to the tree, table 1
		/// the distinct GENO_KEY/TASK_ID pairs. ImportAll hands this same object to the caller.
		/// </summary>
		private DataSet oDsTasks = new DataSet();
		/// <summary>
		/// Result read by the caller after the form hides. ImportSelected resets it to an empty
		/// DataSet and ImportAll sets it to null before checking, so a refused or failed import
		/// leaves it empty or null, not holding old rows.
		/// </summary>
		public DataSet oDsImportedTasks = new DataSet();
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenKey;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocGenKey;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartGenealogy;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartGenoKey;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcChecklist;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOriginName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBudgetedDuration;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCustomerWeightage;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskCode;
		/// <summary>
		/// Created anew on every show in the VisibleChanged handler; ImportSelected depends on it
		/// to expand the tree selection into rows.
		/// </summary>
		private WBSFunctions oWFTools;
		/// <summary>
		/// Source for the order-type combo; FillOrderType reads only its first table.
		/// </summary>
		private DataSet oDsOrderType=new DataSet();

		/// <summary>
		/// Keeps the caller's tools and order-type DataSet for later use; data is loaded only when
		/// the form becomes visible and the user presses Show.
		/// </summary>
		public frmMasterImport(ref Shared.Tools roTools,DataSet oDsOrderTyp)
		{
			InitializeComponent();
			this.oTools = roTools;
			this.oDsOrderType=oDsOrderTyp;
		}

		private void frmMasterImport_VisibleChanged(object sender, System.EventArgs e)
		{
			// VisibleChanged also fires on Hide, which both import paths call; setup runs only
			// when the form is being shown.
			if (!this.Visible)
				return;

			oTools.Localize(this,Shared.Enumerators.FormID.CopyTaskThroughMasterTask);
			FillOrderType();
 
			// A new helper is built on each show, so its tree setup is applied again to the same
			// TreeList.
			this.oWFTools = new WBSFunctions(ref oTools);
			oWFTools.SetTreelistRespositoryItems(this.xtlTasks);

			// Both import buttons stay disabled until FillTasks binds a non-empty task list, so a
			// re-shown form cannot import rows loaded earlier.
			btnImport.Enabled = false;
			btnImportAll.Enabled = false;

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	
		#region Windows Form Designer generated code
		/// <summary>
		/// Each tree column binds through its FieldName to a column alias in FillTasks' first
		/// query, so renaming an alias there leaves that column empty. Key and parent field names
		/// are blank here and set by FillTasks, and MultiSelect lets ImportSelected work on many
		/// nodes.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMasterImport));
			this.label1 = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cboOrderType = new System.Windows.Forms.ComboBox();
			this.btnImport = new System.Windows.Forms.Button();
			this.btnImportAll = new System.Windows.Forms.Button();
			this.btnShow = new System.Windows.Forms.Button();
			this.xtlTasks = new DevExpress.XtraTreeList.TreeList();
			this.tlcSlNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcTaskID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcParentID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcWBS_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcTaskName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcRemarks = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcPriority = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcMilestone = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcCustomerSch = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcDocumentTask = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcSummary = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcApprReqCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcDocGen = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcPartGenealogy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcGenKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcDocGenKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcTaskGen = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcDocOrginCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcRowStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcPartGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcChecklist = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcOriginName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcBudgetedDuration = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcCustomerWeightage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcTaskCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlTasks)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel3.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.Name = "btnClose";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cboOrderType);
			this.groupBox1.Controls.Add(this.label1);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// cboOrderType
			// 
			this.cboOrderType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboOrderType.FormattingEnabled = true;
			resources.ApplyResources(this.cboOrderType, "cboOrderType");
			this.cboOrderType.Name = "cboOrderType";
			// 
			// btnImport
			// 
			resources.ApplyResources(this.btnImport, "btnImport");
			this.btnImport.Name = "btnImport";
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// btnImportAll
			// 
			resources.ApplyResources(this.btnImportAll, "btnImportAll");
			this.btnImportAll.Name = "btnImportAll";
			this.btnImportAll.Click += new System.EventHandler(this.btnImportAll_Click);
			// 
			// btnShow
			// 
			resources.ApplyResources(this.btnShow, "btnShow");
			this.btnShow.Name = "btnShow";
			this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
			// 
			// xtlTasks
			// 
			this.xtlTasks.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcSlNo,
            this.tlcTaskID,
            this.tlcParentID,
            this.tlcWBS_ID,
            this.tlcTaskName,
            this.tlcRemarks,
            this.tlcPriority,
            this.tlcMilestone,
            this.tlcCustomerSch,
            this.tlcDocumentTask,
            this.tlcSummary,
            this.tlcApprReqCode,
            this.tlcDocGen,
            this.tlcPartGenealogy,
            this.tlcGenKey,
            this.tlcDocGenKey,
            this.tlcTaskGen,
            this.tlcDocOrginCode,
            this.tlcRowStatus,
            this.tlcPartGenoKey,
            this.tlcChecklist,
            this.tlcOriginName,
            this.tlcBudgetedDuration,
            this.tlcCustomerWeightage,
            this.tlcTaskCode});
			resources.ApplyResources(this.xtlTasks, "xtlTasks");
			this.xtlTasks.ImageIndexFieldName = "";
			this.xtlTasks.KeyFieldName = "";
			this.xtlTasks.Name = "xtlTasks";
			this.xtlTasks.OptionsBehavior.AutoChangeParent = false;
			this.xtlTasks.OptionsBehavior.Editable = false;
			this.xtlTasks.OptionsMenu.EnableColumnMenu = false;
			this.xtlTasks.OptionsMenu.EnableFooterMenu = false;
			this.xtlTasks.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.xtlTasks.OptionsSelection.MultiSelect = true;
			this.xtlTasks.OptionsView.AutoWidth = false;
			this.xtlTasks.ParentFieldName = "";
			// 
			// tlcSlNo
			// 
			resources.ApplyResources(this.tlcSlNo, "tlcSlNo");
			this.tlcSlNo.FieldName = "SLNO";
			this.tlcSlNo.Name = "tlcSlNo";
			this.tlcSlNo.OptionsColumn.AllowEdit = false;
			this.tlcSlNo.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcSlNo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcTaskID
			// 
			resources.ApplyResources(this.tlcTaskID, "tlcTaskID");
			this.tlcTaskID.FieldName = "TASK_ID";
			this.tlcTaskID.Name = "tlcTaskID";
			this.tlcTaskID.OptionsColumn.AllowEdit = false;
			this.tlcTaskID.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcTaskID.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcParentID
			// 
			resources.ApplyResources(this.tlcParentID, "tlcParentID");
			this.tlcParentID.FieldName = "PARENT_ID";
			this.tlcParentID.Name = "tlcParentID";
			this.tlcParentID.OptionsColumn.AllowEdit = false;
			this.tlcParentID.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcParentID.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcWBS_ID
			// 
			resources.ApplyResources(this.tlcWBS_ID, "tlcWBS_ID");
			this.tlcWBS_ID.FieldName = "WBS_ID";
			this.tlcWBS_ID.Name = "tlcWBS_ID";
			this.tlcWBS_ID.OptionsColumn.AllowEdit = false;
			this.tlcWBS_ID.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcWBS_ID.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcTaskName
			// 
			resources.ApplyResources(this.tlcTaskName, "tlcTaskName");
			this.tlcTaskName.FieldName = "TASK_NAME";
			this.tlcTaskName.Name = "tlcTaskName";
			this.tlcTaskName.OptionsColumn.AllowEdit = false;
			this.tlcTaskName.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcTaskName.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcRemarks
			// 
			resources.ApplyResources(this.tlcRemarks, "tlcRemarks");
			this.tlcRemarks.FieldName = "REMARKS";
			this.tlcRemarks.Name = "tlcRemarks";
			this.tlcRemarks.OptionsColumn.AllowEdit = false;
			this.tlcRemarks.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcRemarks.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcPriority
			// 
			resources.ApplyResources(this.tlcPriority, "tlcPriority");
			this.tlcPriority.FieldName = "PRIORITY";
			this.tlcPriority.Name = "tlcPriority";
			this.tlcPriority.OptionsColumn.AllowEdit = false;
			this.tlcPriority.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcPriority.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcMilestone
			// 
			resources.ApplyResources(this.tlcMilestone, "tlcMilestone");
			this.tlcMilestone.FieldName = "IS_MILESTONE";
			this.tlcMilestone.Name = "tlcMilestone";
			this.tlcMilestone.OptionsColumn.AllowEdit = false;
			this.tlcMilestone.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcMilestone.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcCustomerSch
			// 
			resources.ApplyResources(this.tlcCustomerSch, "tlcCustomerSch");
			this.tlcCustomerSch.FieldName = "IS_CUST_SCH";
			this.tlcCustomerSch.Name = "tlcCustomerSch";
			this.tlcCustomerSch.OptionsColumn.AllowEdit = false;
			this.tlcCustomerSch.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcCustomerSch.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcDocumentTask
			// 
			resources.ApplyResources(this.tlcDocumentTask, "tlcDocumentTask");
			this.tlcDocumentTask.FieldName = "IS_DOCUMENTTASK";
			this.tlcDocumentTask.Name = "tlcDocumentTask";
			this.tlcDocumentTask.OptionsColumn.AllowEdit = false;
			this.tlcDocumentTask.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcDocumentTask.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcSummary
			// 
			resources.ApplyResources(this.tlcSummary, "tlcSummary");
			this.tlcSummary.FieldName = "IS_SUMMARY";
			this.tlcSummary.Name = "tlcSummary";
			this.tlcSummary.OptionsColumn.AllowEdit = false;
			this.tlcSummary.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcSummary.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcApprReqCode
			// 
			resources.ApplyResources(this.tlcApprReqCode, "tlcApprReqCode");
			this.tlcApprReqCode.FieldName = "APR_REQ_DESC";
			this.tlcApprReqCode.Name = "tlcApprReqCode";
			this.tlcApprReqCode.OptionsColumn.AllowEdit = false;
			this.tlcApprReqCode.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcApprReqCode.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcDocGen
			// 
			resources.ApplyResources(this.tlcDocGen, "tlcDocGen");
			this.tlcDocGen.FieldName = "DOC_GENEALOGY_STRING";
			this.tlcDocGen.Name = "tlcDocGen";
			// 
			// tlcPartGenealogy
			// 
			resources.ApplyResources(this.tlcPartGenealogy, "tlcPartGenealogy");
			this.tlcPartGenealogy.FieldName = "PART_GENEALOGY_STRING";
			this.tlcPartGenealogy.Name = "tlcPartGenealogy";
			// 
			// tlcGenKey
			// 
			resources.ApplyResources(this.tlcGenKey, "tlcGenKey");
			this.tlcGenKey.FieldName = "GENO_KEY";
			this.tlcGenKey.Name = "tlcGenKey";
			// 
			// tlcDocGenKey
			// 
			resources.ApplyResources(this.tlcDocGenKey, "tlcDocGenKey");
			this.tlcDocGenKey.FieldName = "DOC_GENO_KEY";
			this.tlcDocGenKey.Name = "tlcDocGenKey";
			// 
			// tlcTaskGen
			// 
			resources.ApplyResources(this.tlcTaskGen, "tlcTaskGen");
			this.tlcTaskGen.FieldName = "GENEALOGY_STRING";
			this.tlcTaskGen.Name = "tlcTaskGen";
			// 
			// tlcDocOrginCode
			// 
			resources.ApplyResources(this.tlcDocOrginCode, "tlcDocOrginCode");
			this.tlcDocOrginCode.FieldName = "DOC_ORG_DESC";
			this.tlcDocOrginCode.Name = "tlcDocOrginCode";
			this.tlcDocOrginCode.OptionsColumn.AllowEdit = false;
			this.tlcDocOrginCode.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcDocOrginCode.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcRowStatus
			// 
			resources.ApplyResources(this.tlcRowStatus, "tlcRowStatus");
			this.tlcRowStatus.FieldName = "ROW_STATUS";
			this.tlcRowStatus.Name = "tlcRowStatus";
			this.tlcRowStatus.OptionsColumn.AllowEdit = false;
			this.tlcRowStatus.OptionsColumn.AllowFocus = false;
			this.tlcRowStatus.OptionsColumn.AllowMove = false;
			this.tlcRowStatus.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcRowStatus.OptionsColumn.AllowSize = false;
			this.tlcRowStatus.OptionsColumn.AllowSort = false;
			this.tlcRowStatus.OptionsColumn.FixedWidth = true;
			this.tlcRowStatus.OptionsColumn.ReadOnly = true;
			this.tlcRowStatus.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcPartGenoKey
			// 
			resources.ApplyResources(this.tlcPartGenoKey, "tlcPartGenoKey");
			this.tlcPartGenoKey.FieldName = "PART_GENO_KEY";
			this.tlcPartGenoKey.Name = "tlcPartGenoKey";
			// 
			// tlcChecklist
			// 
			resources.ApplyResources(this.tlcChecklist, "tlcChecklist");
			this.tlcChecklist.FieldName = "CHECK_LIST_DESC";
			this.tlcChecklist.Name = "tlcChecklist";
			// 
			// tlcOriginName
			// 
			resources.ApplyResources(this.tlcOriginName, "tlcOriginName");
			this.tlcOriginName.FieldName = "ORIGIN_NAME";
			this.tlcOriginName.Name = "tlcOriginName";
			// 
			// tlcBudgetedDuration
			// 
			resources.ApplyResources(this.tlcBudgetedDuration, "tlcBudgetedDuration");
			this.tlcBudgetedDuration.FieldName = "BUDGETED_DURATION";
			this.tlcBudgetedDuration.Name = "tlcBudgetedDuration";
			// 
			// tlcCustomerWeightage
			// 
			resources.ApplyResources(this.tlcCustomerWeightage, "tlcCustomerWeightage");
			this.tlcCustomerWeightage.FieldName = "CUST_WEIGHTAGE";
			this.tlcCustomerWeightage.Name = "tlcCustomerWeightage";
			// 
			// tlcTaskCode
			// 
			resources.ApplyResources(this.tlcTaskCode, "tlcTaskCode");
			this.tlcTaskCode.FieldName = "TASK_CODE";
			this.tlcTaskCode.Name = "tlcTaskCode";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel4);
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.panel2);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.xtlTasks);
			resources.ApplyResources(this.panel4, "panel4");
			this.panel4.Name = "panel4";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.tableLayoutPanel1);
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.btnClose, 4, 0);
			this.tableLayoutPanel1.Controls.Add(this.btnShow, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.btnImportAll, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.btnImport, 3, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.groupBox1);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// frmMasterImport
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panel1);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMasterImport";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmMasterImport_Load);
			this.VisibleChanged += new System.EventHandler(this.frmMasterImport_VisibleChanged);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtlTasks)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Binds the combo to the first table of the constructor's DataSet. Indexing Tables[0]
		/// expects that DataSet to hold at least one table with ORDER_TYPE_DESC and ORDER_TYPE_ID
		/// columns.
		/// </summary>
		private void FillOrderType()
		{
			this.cboOrderType.DisplayMember="ORDER_TYPE_DESC";
			this.cboOrderType.ValueMember="ORDER_TYPE_ID";
			this.cboOrderType.DataSource=this.oDsOrderType.Tables[0];

		}
		/// <summary>
		/// Loads the tasks of one order type into oDsTasks and binds them to the tree. Any failure
		/// raised inside is shown in a message box and logged, and the finally block clears the
		/// status text and cursor on every path.
		/// </summary>
		private void FillTasks(int iOrderTypeId)
		{
			int dRetVal=-1;
			string strErr="";
			string[] strSQL;
			string[] strSQLArr=new string[1];
			DataSet oDsGenerals=null;
			WSecurity.CSecurity oSecurityTool = new WSecurity.CSecurity(ref this.oTools);
			bool blnRowEditpermission = false;
			DataSet oDsForEditGenkeyPermission=new DataSet();;
			try
			{
				// An order type id of zero or less loads nothing; btnShow passes 0 when the combo
				// has no selection.
				if(iOrderTypeId<=0)
					return;

				this.oTools.Msg(WMsg.MsgManager.GetMessage("M_16797"));
				Cursor.Current=Cursors.WaitCursor;
				// Buttons are disabled before querying, so every early return or error below
				// leaves them off.
				this.btnImport.Enabled=false;
				this.btnImportAll.Enabled=false;
				// Both queries go in one GetData call, which fills table 0 with the task details
				// and table 1 with the distinct GENO_KEY and TASK_ID pairs of the same order type.
				strSQL=new string[2];
				strSQL[0]="*,SELECT  WD.TASK_ID, WD.WBS_ID, WD.SLNO,WD.PARENT_ID,WD.TASK_NAME,WD.WF_TEAM_ID,WTM.WF_TEAM_NAME,WD.TASK_CODE,WD.GENO_KEY,WD.DOC_GENO_KEY,WD.PART_GENO_KEY, WD.TASK_LEVEL, WD.PRIORITY ,GL.GENEALOGY_STRING ,GL1.GENEALOGY_STRING AS DOC_GENEALOGY_STRING,GL2.GENEALOGY_STRING AS PART_GENEALOGY_STRING, WD.IS_MILESTONE, WD.IS_DOCUMENTTASK,WD.IS_CUST_SCH,WD.REMARKS,WD.IS_SUMMARY,WD.DOC_ORGIN_CODE ,WD.ORGIN_NAME_CODE, WD.APR_REQ_CODE, WD.TASK_CHAR_GROUP_ID ,APR_REQ_DESC, DOC_ORG_MSTR.DESCR AS DOC_ORG_DESC, CASE DOC_ORGIN_CODE WHEN 0 THEN '('  + C.NAME  +  ')' WHEN 3 THEN  '(' +   D.DISPLN_NAME  +  ')'WHEN 2 THEN '('  + O.OTHER_UNIT_NAME  +  ')' WHEN 1 THEN '('  + V.VENDOR_NAME  +  ')'    ELSE '' END ORIGIN_NAME"+
							",WD.CHECKLIST_ID,CHM.DESCR AS CHECK_LIST_DESC,WD.CUST_WEIGHTAGE, WD.CONTRIBUTION_TO_PROJECT "+
							" FROM WBS_HEADER_MST WHM INNER JOIN  WBS_DETAILS_MST WD ON WHM.WBS_ID = WD.WBS_ID LEFT OUTER JOIN "+
							" GENEALOGY GL ON GL.GENO_KEY=WD.GENO_KEY LEFT OUTER JOIN GENEALOGY GL1 ON GL1.GENO_KEY=WD.DOC_GENO_KEY LEFT OUTER JOIN GENEALOGY GL2 ON WD.PART_GENO_KEY = GL2.GENO_KEY   LEFT OUTER JOIN "+
							" DOC_APR_REQ_CODES_MSTR ON DOC_APR_REQ_CODES_MSTR.APR_REQ_CODE = WD.APR_REQ_CODE LEFT OUTER JOIN  "+
							" DOC_ORG_MSTR ON DOC_ORG_MSTR.ID = WD.DOC_ORGIN_CODE LEFT OUTER JOIN  "+
							" DOC_ORG_MSTR AS DO ON DO.ID = WD.DOC_ORGIN_CODE "+
							" LEFT OUTER JOIN CUSTOMER_MSTR AS C ON C.CUSTOMER_CODE = WD.ORGIN_NAME_CODE " +
							" LEFT OUTER JOIN DISCIPLINE_MSTR AS D ON D.DISPLN_CODE = WD.ORGIN_NAME_CODE "+
							" LEFT OUTER JOIN VENDOR_HDR_MST AS V ON V.VENDOR_CODE = WD.ORGIN_NAME_CODE "+
							" LEFT OUTER JOIN WF_TEAM_MST AS WTM ON WD.WF_TEAM_ID= WTM.WF_TEAM_ID " +
							" LEFT OUTER JOIN OTHUNIT_HDR_MSTR AS O ON O.OTHER_UNIT_CODE = WD.ORGIN_NAME_CODE "+
							" LEFT OUTER JOIN  CHKL_TRN_HDR  AS CHM ON  WD.CHECKLIST_ID=CHM.CHKL_TRN_ID "+
							" WHERE WHM.ORDER_TYPE_ID = "+ iOrderTypeId +" AND IS_SUMMARY=0  "+
							" ORDER BY WD.SLNO ";
				strSQL[1]="*, select distinct WD.GENO_KEY,WD.TASK_ID from WBS_HEADER_MST WHM INNER JOIN  "+
					      " WBS_DETAILS_MST WD ON WHM.WBS_ID = WD.WBS_ID "+
						  " where WHM.ORDER_TYPE_ID = "+ iOrderTypeId +" AND IS_SUMMARY=0";

				dRetVal = this.oTools.GetData(this.oTools.Native,strSQL,ref this.oDsTasks,ref strErr);

				// A return value of -1 or a missing table is turned into an exception, so the
				// catch block reports it together with strErr.
				if( dRetVal == -1 || this.oDsTasks == null || this.oDsTasks.Tables.Count < 1 )
				{
					throw new Exception(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16798"), (int)Shared.Enumerators.SystemError.GetDataFailed, true)+"\n\n"+strErr);
				}
				// The permission check runs only when the second query returned rows; otherwise
				// the task list is bound straight away.
				if(this.oDsTasks.Tables.Count == 2 && oDsTasks.Tables[1].Rows.Count>0 )
				{
					string strTaskIds = string.Empty;
                    string strGenokeys = string.Empty;

					foreach(DataRow drow in this.oDsTasks.Tables[0].Rows)
					{
                        if (strTaskIds != "")
						    strTaskIds+=",";

						strTaskIds = strTaskIds + drow["TASK_ID"].ToString();
                        // Keys are wrapped in '#' so the duplicate test matches whole keys only.
                        // For GENO_KEY 12 then 123, "#12#" does not match inside "#123#", both are
                        // kept, and the Replace below turns "#12#,#123#" into "12,123".
                        if(strGenokeys.IndexOf("#" + drow["GENO_KEY"].ToString() + "#") == -1)
						    {
							    if (strGenokeys != "")
								    strGenokeys+=",";
							    strGenokeys = strGenokeys + "#" + drow["GENO_KEY"].ToString() + "#";
						    }

					}

					strGenokeys = strGenokeys.Replace("#","");

					WBSTools  oWBSTools = new WBSTools (ref this.oTools);
						
					oDsGenerals=new DataSet();
					oDsGenerals.Tables.Add(oDsTasks.Tables[1].Copy());
					oDsGenerals.Tables[0].Columns["TASK_ID"].ColumnName="OBJECT_ID";
					foreach(DataColumn dcolumn in this.oDsTasks.Tables[0].Columns)
					{
						if(dcolumn.ColumnName=="TASK_ID" || dcolumn.ColumnName=="GENO_KEY")
							continue;
						else
						{
							if(oDsGenerals.Tables[0].Columns.Contains(dcolumn.ToString()))
								oDsGenerals.Tables[0].Columns.Remove(dcolumn.ToString());							
						}
						
					}
						
					// Looks up the distinct GENO_KEY values of the WBS that the first task row
					// belongs to, so every task is assumed to share that WBS_ID.
					strSQLArr[0]= "*, SELECT  distinct GENO_KEY FROM WBS_DETAILS_MST " + 
								 " WHERE WBS_ID = " + int.Parse(oDsTasks.Tables[0].Rows[0]["WBS_ID"].ToString());
						
					dRetVal=this.oTools.GetData(this.oTools.Native,strSQLArr,ref oDsForEditGenkeyPermission,ref strErr);

					if(dRetVal!=1)
						throw new Exception(strErr);
				
					int iTaskId =-1;
					// Edit permission is checked for the first task only. If its TASK_ID does not
					// parse, TryParse sets iTaskId to 0 and that value is passed to the check.
					int.TryParse(oDsTasks.Tables[0].Rows[0]["TASK_ID"].ToString(),out iTaskId);
					blnRowEditpermission =oSecurityTool.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.task,iTaskId,this.oTools.LoginName,(WSecurity.CSecurity.SecurityAccess)WSecurity.CSecurity.SecurityRightConstants.Task_Edit_Permission,ref strErr);
						
					if(blnRowEditpermission==false)						
					{
						DataSet oDsNonEditableTaskNames = new DataSet();

						// The denied-genealogy branch runs only when the lookup result has rows
						// and carries an OBJECT_PERMISSION column; otherwise the tasks are bound
						// normally even without edit permission.
						if(oDsForEditGenkeyPermission!=null && oDsForEditGenkeyPermission.Tables.Count >0 && oDsForEditGenkeyPermission.Tables[0].Rows.Count >0 && oDsForEditGenkeyPermission.Tables[0].Columns.Contains("OBJECT_PERMISSION"))
						{
							DataRow[] dr;
							// Rows with OBJECT_PERMISSION 0 mark genealogies the user may not use;
							// their keys replace strGenokeys for the lookup below.
							dr = oDsForEditGenkeyPermission.Tables[0].Select("OBJECT_PERMISSION=0") ;

							if(dr.Length > 0)
							{
								string strNonViewTasks	= "";
								strGenokeys="";
								foreach (DataRow dsRow in dr)
								{
									if (strGenokeys != "")
										strGenokeys+=",";
									strGenokeys+=dsRow["GENO_KEY"].ToString();
								}
								if (strGenokeys == "")
									throw new Exception(WMsg.MsgManager.GetMessage("M_16799"));

								strSQLArr[0]= "*, select TASK_ID,TASK_NAME,GENEALOGY_STRING from WBS_DETAILS_MST,GENEALOGY"+
									" Where WBS_DETAILS_MST.GENO_KEY=GENEALOGY.GENO_KEY and WBS_ID= "+int.Parse(oDsTasks.Tables[0].Rows[0]["WBS_ID"].ToString())+" and WBS_DETAILS_MST.GENO_KEY "+
									" IN("+strGenokeys+")" ;

								dRetVal=this.oTools.GetData(this.oTools.Native,strSQLArr,ref oDsNonEditableTaskNames,ref strErr);

								if(dRetVal!=1)
									throw new Exception(strErr);

								// Collects the TASK_IDs of tasks in the denied genealogies as a
								// comma list, which ShowErrorDetails uses to list them.
								foreach (DataRow dsRow in oDsNonEditableTaskNames.Tables[0].Rows)
								{
									if (strNonViewTasks != "")
										strNonViewTasks+=",";
									strNonViewTasks+=dsRow["TASK_ID"].ToString();
								}

								dRetVal = this.oTools.GetData(this.oTools.Native,strSQL,ref oDsNonEditableTaskNames,ref strErr);

								if(dRetVal==-1)
								{
									throw new Exception(WMsg.MsgManager.GetMessage("M_16799"));
								}
								if(oDsNonEditableTaskNames==null && oDsNonEditableTaskNames.Tables.Count<=0 && oDsNonEditableTaskNames.Tables[0].Rows .Count<=0)
								{
									throw new Exception(WMsg.MsgManager.GetMessage("M_16799"));
								}
								ShowErrorDetails(oDsForEditGenkeyPermission,WMsg.MsgManager.GetCaptions("M_8350"),strGenokeys,strNonViewTasks);
								// Returning here leaves the tree without new data and both import
								// buttons disabled.
								return;
							}
						}
					}					 
				}
				// A TASK_ID primary key plus the key and parent field names let the TreeList nest
				// each row under the row whose TASK_ID equals its PARENT_ID.
				this.oDsTasks.Tables[0].PrimaryKey=new DataColumn[]{this.oDsTasks.Tables[0].Columns["TASK_ID"]};
				this.xtlTasks.KeyFieldName="TASK_ID";
				this.xtlTasks.ParentFieldName="PARENT_ID";
				this.xtlTasks.DataSource= this.oDsTasks.Tables[0].DefaultView;
				if(this.oDsTasks.Tables[0].Rows.Count>0)
				{
					this.btnImport.Enabled=true;
					this.btnImportAll.Enabled=true;
				}
				else
				{
					// An order type with no non-summary tasks binds an empty tree and only shows a
					// notice.
					MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2178"), (int)Shared.Enumerators.SystemError.ApplicationError, true),this.oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			catch( Exception oExcep )
			{
				MessageBox.Show(oExcep.Message,this.oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				try
				{
					oTools.ErrorLog(oExcep.ToString(),oExcep.Message,"",this.Name,"WorkBreakdown");
				}
				catch
				{}					
			}
			finally
			{
				this.oTools.Msg();
				Cursor.Current=Cursors.Default;
			}		
		}

		/// <summary>
		/// Asks whether to see the tasks blocked by genealogy permission, with No as the default
		/// button. On Yes it lists the tasks in sSTaskIDs in a grid dialog; on No it does nothing.
		/// Errors are shown as warnings and logged.
		/// </summary>
		private void ShowErrorDetails(DataSet oDsGenkeys ,string sMessage,string sTaskGenoKey ,string sSTaskIDs)
		{
			string strErr=string.Empty;
			string [] strSQL=new string[1];
			int dRetVal=-1;
			try
			{
				if(MessageBox.Show(this.oTools.GetMessage(sMessage+ WMsg.MsgManager.GetMessage("M_69") , (int)Shared.Enumerators.SystemError.ApplicationQues,false),
					this.oTools.ApplicationName ,MessageBoxButtons.YesNo,MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{

					sTaskGenoKey="";
					// The sTaskGenoKey argument is overwritten with the keys from oDsGenkeys, and
					// an empty result raises the not-found message.
					foreach (DataRow dsRow in oDsGenkeys.Tables[0].Rows)
					{
						if (sTaskGenoKey != "")
							sTaskGenoKey+=",";
						sTaskGenoKey+=dsRow["GENO_KEY"].ToString();
					}
					if (sTaskGenoKey == "")
						throw new Exception(WMsg.MsgManager.GetMessage("M_16799"));

					DataSet oDsShowTasks=new DataSet();

					strSQL[0]="*, select TASK_ID,TASK_NAME as TASK,GENEALOGY_STRING AS GENEALOGY from WBS_DETAILS_MST,GENEALOGY"+
						" Where WBS_DETAILS_MST.GENO_KEY=GENEALOGY.GENO_KEY and TASK_ID "+
						" IN("+sSTaskIDs.ToString()+")" ;

					dRetVal=this.oTools.GetData(this.oTools.Native,strSQL,ref oDsShowTasks,ref strErr);

					if(dRetVal==-1)
					{
						throw new Exception(WMsg.MsgManager.GetMessage("M_16799"));
					}
					if(oDsShowTasks==null || oDsShowTasks.Tables.Count<=0 && oDsShowTasks.Tables[0].Rows .Count<=0)
					{
						throw new Exception(WMsg.MsgManager.GetMessage("M_16799"));
					}

					// The grid dialog is modal, so FillTasks resumes and returns only after the
					// user closes it.
					Utilities.frmHelpGrid oWBSPredsucc=new Utilities.frmHelpGrid(sMessage,oDsShowTasks,"TASK_ID");	
					oWBSPredsucc.ShowDialog(this);

					return;
				}

			}			
			catch( Exception oExcep )
			{						
				MessageBox.Show(oExcep.Message,this.oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(oExcep.ToString(),oExcep.Message,"",this.Name,"WorkBreakdown");
				}
				catch
				{}					
			}
		}

		/// <summary>
		/// Builds the import from the selected nodes and their children. It recomputes TASK_LEVEL
		/// relative to the selection, runs the genealogy permission check, then copies the rows
		/// into oDsImportedTasks and hides the form.
		/// </summary>
		private void ImportSelected()
		{
			DataTable dtTemp = null;
			DataSet oDsTemp = new DataSet();
			try
			{
				this.oTools.Msg(WMsg.MsgManager.GetMessage("M_16800"));
				Cursor.Current=Cursors.WaitCursor;
				
				// Raising here sends the empty-selection message through the catch block, the same
				// path as other errors.
				if( this.xtlTasks.Selection.Count < 1 )
				{
					throw new Exception(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16801"), (int)	Shared.Enumerators.SystemError.ValidationFailure, true));
				}
				this.oDsImportedTasks = new DataSet();
				dtTemp = this.oWFTools.GetAllSelectedTasks_Childs(this.xtlTasks.Selection,true);			
				// A null result from the helper ends the import silently, leaving oDsImportedTasks
				// empty and the form open.
				if(dtTemp==null)
					return;
			
				oDsTemp.Tables.Add(dtTemp);

				int iLvl;
				// Rows whose parent is outside the imported set become level 0, and other rows
				// take their parent's level plus one. The parent's TASK_LEVEL is read as it stands
				// when the child is reached, so a chain selected from the top gives 0, 1, 2 only
				// if parents come before children in dtTemp. Rows with a blank PARENT_ID keep
				// their stored level.
				for(int index =0 ;index < dtTemp.Rows.Count;index++)
				{
					if(dtTemp.Rows[index]["PARENT_ID"].ToString().Trim().Length >0)
					{
						DataRow [] drows;
						drows=dtTemp.Select("TASK_ID="+dtTemp.Rows[index]["PARENT_ID"].ToString());
						if(drows.Length==0)
							dtTemp.Rows[index]["TASK_LEVEL"]=0;
						else
						{
							int.TryParse(drows[0]["TASK_LEVEL"].ToString(),out iLvl);
							dtTemp.Rows[index]["TASK_LEVEL"]=(iLvl+1);
						}
					}
				}
				// A -1 result means the user lacks edit rights on some genealogy or the check
				// failed; the import stops and the form stays open.
				if (CheckGenKeyRight(oDsTemp) == -1)
					return;
				// Merge copies the rows into the fresh DataSet, and AcceptChanges marks them
				// unchanged, including the TASK_LEVEL edits made above.
				this.oDsImportedTasks.Merge(dtTemp);
				this.oDsImportedTasks.AcceptChanges();

				// Hiding instead of closing keeps the form and oDsImportedTasks available to the
				// caller.
				this.Hide();
			}
			catch( Exception oExcep )
			{
				MessageBox.Show(oExcep.Message,this.oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				try
				{
					oTools.ErrorLog(oExcep.ToString(),oExcep.Message,"",this.Name,"WorkBreakdown");
				}
				catch
				{}					
			}
			finally
			{
				this.oTools.Msg();
				Cursor.Current=Cursors.Default;
			}
		}

		private void ImportAll()
		{
			try
			{
				this.oTools.Msg(WMsg.MsgManager.GetMessage("M_16800"));
				Cursor.Current=Cursors.WaitCursor;
				
				// Cleared first so a refused or failed check leaves the caller with null instead
				// of rows from an earlier import.
				this.oDsImportedTasks=null;
				if (CheckGenKeyRight(this.oDsTasks) == -1)
					return;

				// The loaded DataSet is passed on by reference, with both tables and the original
				// TASK_LEVEL values, and no copy is made.
				this.oDsImportedTasks = this.oDsTasks;
				this.oDsImportedTasks.AcceptChanges();

				this.Hide();
			}
			catch( Exception oExcep )
			{
				MessageBox.Show(oExcep.Message,this.oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				try
				{
					oTools.ErrorLog(oExcep.ToString(),oExcep.Message,"",this.Name,"WorkBreakdown");
				}
				catch
				{}					
			}
			finally
			{
				this.oTools.Msg();
				Cursor.Current=Cursors.Default;
			}
		
		}

		/// <summary>
		/// Returns 1 when the rows may be imported and -1 otherwise. Empty or missing data counts
		/// as allowed; any denied genealogy returns -1 whether the user answers Yes or No; any
		/// exception is shown, logged and also returns -1.
		/// </summary>
		private int CheckGenKeyRight(DataSet oDsTasks)
		{
			int dRetVal=-1;
			string strErr=string.Empty;
			string strGenokeys = string.Empty;
			string strTaskIds= string.Empty;
			string [] strSQL=new string[1];
			DataSet dsEditDenyGenealogies = new DataSet();
			try
			{
				if (!(oDsTasks != null && oDsTasks.Tables.Count != 0) || oDsTasks.Tables[0].Rows.Count < 1)
					return 1;

				// Builds a comma list of every TASK_ID and a de-duplicated comma list of
				// GENO_KEYs, using the same '#' wrapping as FillTasks to match whole keys.
				foreach(DataRow drow in oDsTasks.Tables[0].Rows)
				{
					if (strTaskIds != "")
						strTaskIds += ",";
					strTaskIds +=drow["TASK_ID"].ToString();
					if(strGenokeys.IndexOf("#" + drow["GENO_KEY"].ToString() + "#") == -1)
					{
						if (strGenokeys != "")
							strGenokeys += ",";
						strGenokeys = strGenokeys + "#" + drow["GENO_KEY"].ToString() + "#";
					}
				}
				strGenokeys=strGenokeys.Replace("#","");
				// When no GENO_KEY text was found the security lookup is skipped, the deny DataSet
				// stays empty and the method returns 1.
				if(strGenokeys.Length>0)
				{
					WSecurity.Tools oTool =new WSecurity.Tools(ref this.oTools);
					dRetVal=oTool.GetTaskEditDenyGenealogy(this.oTools.LoginName,strGenokeys,WSecurity.CSecurity.SecurityAccess.Normal,ref dsEditDenyGenealogies,ref strErr);
					if(dRetVal!=1)
						throw new Exception(strErr);
				}
				if(dsEditDenyGenealogies!=null && dsEditDenyGenealogies.Tables.Count>0 && dsEditDenyGenealogies.Tables[0].Rows.Count>0)
				{
					// Yes only opens a list of the blocked tasks; either answer ends in -1 below.
					if(MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4900") , (int)Shared.Enumerators.SystemError.ApplicationQues,false),
						this.oTools.ApplicationName ,MessageBoxButtons.YesNo,MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
						strGenokeys="";
						foreach (DataRow dsRow in dsEditDenyGenealogies.Tables[0].Rows)
						{
							if (strGenokeys != "")
								strGenokeys+=",";
							strGenokeys+=dsRow["GENO_KEY"].ToString();
						}
						if (strGenokeys == "")
							throw new Exception(WMsg.MsgManager.GetMessage("M_16799"));

						DataSet oDsTaskes=new DataSet();

						// Uses the order type selected in the combo now, which may differ from the
						// one the tree was loaded with, together with both the denied keys and the
						// imported task ids.
						strSQL[0]="*, select TASK_ID,TASK_NAME,GENEALOGY_STRING from WBS_DETAILS_MST,GENEALOGY,WBS_HEADER_MST"+
							" Where WBS_DETAILS_MST.GENO_KEY=GENEALOGY.GENO_KEY and  "+ 
							" WBS_HEADER_MST.WBS_ID=WBS_DETAILS_MST.WBS_ID and WBS_HEADER_MST.ORDER_TYPE_ID="+Convert.ToInt32(this.cboOrderType.SelectedValue) +" and WBS_DETAILS_MST.GENO_KEY "+
							" IN("+ strGenokeys +")" +
							" AND WBS_DETAILS_MST.TASK_ID "+
							" IN("+strTaskIds +")" ;

						dRetVal=this.oTools.GetData(this.oTools.Native,strSQL,ref oDsTaskes,ref strErr);

						if(dRetVal==-1)
						{
							throw new Exception(WMsg.MsgManager.GetMessage("M_16799"));
						}
						if(oDsTaskes==null || oDsTaskes.Tables.Count<=0 && oDsTaskes.Tables[0].Rows .Count<=0)
						{
							throw new Exception(WMsg.MsgManager.GetMessage("M_16799"));
						}
						Utilities.frmHelpGrid oEditDenyGenealogies=new Utilities.frmHelpGrid(WMsg.MsgManager.GetCaptions("M_8351"),oDsTaskes,"TASK_ID");	
						oEditDenyGenealogies.ShowDialog(this);
					}
					return -1;
				}
				return 1;
			}
			catch( Exception oExcep )
			{
				MessageBox.Show(oExcep.Message,this.oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				try
				{
					oTools.ErrorLog(oExcep.ToString(),oExcep.Message,"",this.Name,"WorkBreakdown");
				}
				catch
				{}	
				return -1;
			}
		}
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Convert.ToInt32 turns a null SelectedValue into 0, which FillTasks treats as nothing to
		/// load.
		/// </summary>
		private void btnShow_Click(object sender, System.EventArgs e)
		{
			FillTasks(Convert.ToInt32(this.cboOrderType.SelectedValue));
		}

		private void btnImport_Click(object sender, System.EventArgs e)
		{
			ImportSelected();
		}

		private void btnImportAll_Click(object sender, System.EventArgs e)
		{
			ImportAll();
		}

		private void frmMasterImport_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.Localise();
				// A VisibleIndex of -1 hides the part genealogy column when part integration is
				// off.
				if(this.oTools.IntegratePart==0)this.tlcPartGenealogy.VisibleIndex=-1;
				Shared.CWEIManager oWEI=null;
				object owner=null;

				oWEI=new Shared.CWEIManager(ref this.oTools);
				owner=this;
				string strErr = string.Empty;
				// The result of the initialisation is not checked, and any exception in this
				// handler is caught, so the form still opens either way.
				if(oWEI.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name,this.Name,ref owner,ref strErr)!=1)
				{}
			}
			catch
			{}return;
		}
		
		/// <summary>
		/// Runs the UI customisation for this form under the executing assembly's name; a non-1
		/// result or an exception is ignored, so the form keeps its resource-applied layout.
		/// </summary>
		private void Localise()
		{
			Shared.CGuiApi obj = new Shared.CGuiApi();
			System.Windows.Forms.Form frmControl = null;
			string strErr =string.Empty;
			try
			{
				frmControl = this;
				if (obj.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref frmControl, ref strErr) != 1)
					return;
			}
			catch
			{}
			return;
		}
	}
}
