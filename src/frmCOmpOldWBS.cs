/*
 * Shows two revisions of one work breakdown structure side by side and marks how each task
 * differs. A second tab lays one chosen task field out across the revisions from iCurrent_RevNo
 * down to 0, and either view can be exported to Excel. When the form becomes visible it fills the
 * parameter list and the revision lists from WBS_HEADER and WBS_HEADER_REV. btnShowIssue_Click
 * then runs Display_TaskDetails followed by UpdateFlag on the release tab, or
 * Display_WBSParameters on the parameters tab. The loaded data sits in the shared DataSets
 * oDsOldSch and oDsWBSParam; the tree lists bind to them, ExportToExcel copies them, and
 * FormatDataset reshapes the copy. ROW_STATUS, written by UpdateFlag, drives the cell colouring,
 * and handlers that look nodes up by TASK_ID keep the two trees in step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Data;
using Shared;
using DevExpress.XtraTreeList.Nodes;
using WBizLogics;
using System.Reflection;
namespace WorkBreakdown
{
	/// <summary>
	/// Fixed-size window with no minimise or maximise box and no taskbar entry. Its constructor
	/// takes the shared Tools object, the WBS id and the current revision number. iOrder_ID can be
	/// set afterwards and is only used when opening the dashboard.
	/// </summary>
	public class frmCompOldWBS : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabWBSComp;
		private System.Windows.Forms.TabPage tpWBSRelease;
		private System.Windows.Forms.TabPage tpWBSParameters;
		private System.Windows.Forms.ComboBox cboSource;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cboDestination;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cboParameter;
		private System.Windows.Forms.Label label7;
		public System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnShowIssue;
		/// <summary>
		/// Left tree, bound to the source revision (oDsOldSch table 0). Its event handlers also
		/// drive xtlTasks2. Its column list decides which fields UpdateFlag compares, for both
		/// trees.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlTasks1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcStatus;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSlNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcParentID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWBS_ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskRevNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSchStartDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSchFinishDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcActStartDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcActFinishDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcForecast;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcMeetingDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcIntStartDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcIntFinishDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPercentage;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRemarks;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWorkflowTeam;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcStatusUpdate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPriority;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcMilestone;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCustomerSch;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcExportable;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocumentTask;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSummary;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCustWeight;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBudgettedDur;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBudgettedCost;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcKeyTaskID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBaselineStart;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBaselineFinish;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBaselineDur;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCheckList;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcApprovedBy;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcApprReqCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocOrginCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOrginNameCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocGenoKey;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocNo;
		/// <summary>
		/// Bound to ROW_STATUS. UpdateFlag fills it with NEW, DEL or a ~-separated list of changed
		/// field names, and both NodeCellStyle handlers read it to colour the cells.
		/// </summary>
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRow_Status;
		/// <summary>
		/// Right tree, bound to the destination revision (oDsOldSch table 1). It has no selection
		/// or expand handlers of its own; it follows xtlTasks1 through SelectInTreeList,
		/// xtlTasks1_AfterExpand and xtlTasks1_BeforeCollapse.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlTasks2;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn6;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn7;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn8;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn11;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn12;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn15;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn16;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn24;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn25;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn26;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn27;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn28;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn29;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn30;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn31;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn32;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn33;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn34;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn35;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn36;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn37;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn38;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn39;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn40;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn41;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn42;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn43;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn44;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn45;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn46;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn47;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn48;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn49;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn50;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn51;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn53;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn54;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn55;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Parameters-tab tree. Display_WBSParameters appends its ISSUE-n columns at run time,
		/// after the fixed columns set up in InitializeComponent.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlWBSParam;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcParamTaskId;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcParamParentId;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcParamTaskName;
		/// <summary>
		/// Shared tools object handed in by the caller. It supplies data access, status messages,
		/// error logging, the local date format and the integration switches read in Load and
		/// FormatDataset.
		/// </summary>
		private Shared.Tools oTools;
		/// <summary>
		/// WBS whose revisions are compared. It goes into the revision query and into every gateway
		/// call on this form.
		/// </summary>
		private int iWBS_ID;
		/// <summary>
		/// Upper bound for the parameters tab. Display_WBSParameters creates one ISSUE column for
		/// each number from this value down to 0, so a value of 3 gives four columns.
		/// </summary>
		private int iCurrent_RevNo;
		private System.Windows.Forms.ContextMenuStrip cmnuCompare;
		private System.Windows.Forms.ToolStripMenuItem cmiExpandAll;
		private System.Windows.Forms.ToolStripMenuItem cmiCollapseAll;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWorkComplete;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenoKey;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenoString;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenoKey1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenoString1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenoKey2;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenoString2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocGenString;

		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocGenealogy;
		
		
		
		
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.Label lblRevisedon;
		private System.Windows.Forms.TextBox txtRevisedonsource;
		private System.Windows.Forms.TextBox txtRevisedondestination;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartGenString;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartGenealogy;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSLNOS;
		private System.Windows.Forms.Button btnShowDashBoard;
		/// <summary>
		/// Recreated each time the form becomes visible. It is only used to set repository items on
		/// the three trees.
		/// </summary>
		WBSFunctions oWFTools;
		/// <summary>
		/// Order id passed to the comparison dashboard. The backing field starts at -2, and that
		/// value is sent unless a caller sets this property first.
		/// </summary>
		public int iOrder_ID
		{
			get
			{return iOrderId;}
			set
            {
                iOrderId = value;
            } 
 
		}
		/// <summary>
		/// Revision list bound to cboSource, one row per WBS_REVNO, newest first. cboDestination is
		/// bound to a copy of it.
		/// </summary>
		private DataSet oDsIssue1 = new DataSet();
		/// <summary>
		/// Holds two tables, SOURCE_WBS_DETAILS and DESTINATION_WBS_DETAILS. Display_TaskDetails
		/// builds it, UpdateFlag marks it and binds it to the two trees, and ExportToExcel copies
		/// it.
		/// </summary>
		private DataSet oDsOldSch = new DataSet();
		/// <summary>
		/// Task table widened with ISSUE-n columns for the parameters tab. Display_WBSParameters
		/// sets it to null first, so it stays null when no parameter is selected.
		/// </summary>
		private DataSet oDsWBSParam = new DataSet();
		private int iOrderId = -2;

		/// <summary>
		/// Only stores its arguments; no data is loaded until the form becomes visible. The Tools
		/// object kept here is the same instance the caller holds.
		/// </summary>
		public frmCompOldWBS(ref Shared.Tools roTools, int iWBSID, int iCurrentRevNo)
		{
			InitializeComponent();
			oTools = roTools;
			iWBS_ID = iWBSID;
			iCurrent_RevNo = iCurrentRevNo;

		} //frmCompOldWBS

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Container components are released only on an explicit Dispose, not when called from
			// finalization.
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
		/// Runs every time the form turns visible, not just the first time. Each run rebinds both
		/// revision combos, which resets them to their default rows. Hiding the form returns at
		/// once.
		/// </summary>
		private void frmCompOldWBS_VisibleChanged(object sender, System.EventArgs e)
		{
			if(! Visible)return;
			oWFTools = new WBSFunctions(ref oTools);
			oTools.Localize(this,(Shared.Enumerators.FormID)Enumerators.Form.frmCompOldWBS);
			// LoadCombo has no try block of its own. An exception there ends this handler, so the
			// revision lists and tree setup below would not run.
			LoadCombo();
			Display_IssueLevels();
			// Repository items are applied to all three trees here. The trees get their data only
			// when btnShowIssue is clicked.
			oWFTools.SetTreelistRespositoryItems(xtlTasks1);
			oWFTools.SetTreelistRespositoryItems(xtlTasks2);
			oWFTools.SetTreelistRespositoryItems(xtlWBSParam);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCompOldWBS));
            this.tabWBSComp = new System.Windows.Forms.TabControl();
            this.tpWBSRelease = new System.Windows.Forms.TabPage();
            this.xtlTasks1 = new DevExpress.XtraTreeList.TreeList();
            this.tlcStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSlNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcTaskID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcParentID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWBS_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcTaskName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcTaskCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcTaskRevNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSchStartDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSchFinishDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcActStartDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcActFinishDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcForecast = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcMeetingDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcIntStartDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcIntFinishDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWorkComplete = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPercentage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRemarks = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWorkflowTeam = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcStatusUpdate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPriority = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcMilestone = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCustomerSch = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcExportable = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocumentTask = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSummary = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCustWeight = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcBudgettedDur = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcBudgettedCost = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcKeyTaskID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcBaselineStart = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcBaselineFinish = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcBaselineDur = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCheckList = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcApprovedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcApprReqCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocOrginCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcOrginNameCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRow_Status = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGenoString = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocGenealogy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPartGenealogy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cmnuCompare = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmiExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.txtRevisedonsource = new System.Windows.Forms.TextBox();
            this.txtRevisedondestination = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblRevisedon = new System.Windows.Forms.Label();
            this.cboDestination = new System.Windows.Forms.ComboBox();
            this.cboSource = new System.Windows.Forms.ComboBox();
            this.xtlTasks2 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn7 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn8 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn11 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn12 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn15 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn16 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn24 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn25 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn26 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn27 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn28 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn29 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn30 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn31 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn32 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn33 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn34 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn35 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn36 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn37 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn38 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn39 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn40 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn41 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn42 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn43 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn44 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn45 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn46 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn47 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn48 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn49 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn50 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn51 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocGenString = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn53 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn54 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn55 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGenoKey1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGenoString1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPartGenString = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tpWBSParameters = new System.Windows.Forms.TabPage();
            this.xtlWBSParam = new DevExpress.XtraTreeList.TreeList();
            this.tlcParamTaskId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcParamParentId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcParamTaskName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGenoKey2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGenoString2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSLNOS = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.label7 = new System.Windows.Forms.Label();
            this.cboParameter = new System.Windows.Forms.ComboBox();
            this.btnShowIssue = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnShowDashBoard = new System.Windows.Forms.Button();
            this.tabWBSComp.SuspendLayout();
            this.tpWBSRelease.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlTasks1)).BeginInit();
            this.cmnuCompare.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlTasks2)).BeginInit();
            this.tpWBSParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlWBSParam)).BeginInit();
            this.SuspendLayout();
            // 
            // tabWBSComp
            // 
            resources.ApplyResources(this.tabWBSComp, "tabWBSComp");
            this.tabWBSComp.Controls.Add(this.tpWBSRelease);
            this.tabWBSComp.Controls.Add(this.tpWBSParameters);
            this.tabWBSComp.Name = "tabWBSComp";
            this.tabWBSComp.SelectedIndex = 0;
            // 
            // tpWBSRelease
            // 
            this.tpWBSRelease.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tpWBSRelease.Controls.Add(this.xtlTasks1);
            this.tpWBSRelease.Controls.Add(this.txtRevisedonsource);
            this.tpWBSRelease.Controls.Add(this.txtRevisedondestination);
            this.tpWBSRelease.Controls.Add(this.label2);
            this.tpWBSRelease.Controls.Add(this.lblRevisedon);
            this.tpWBSRelease.Controls.Add(this.cboDestination);
            this.tpWBSRelease.Controls.Add(this.cboSource);
            this.tpWBSRelease.Controls.Add(this.xtlTasks2);
            this.tpWBSRelease.Controls.Add(this.label1);
            this.tpWBSRelease.Controls.Add(this.label4);
            this.tpWBSRelease.Controls.Add(this.label3);
            resources.ApplyResources(this.tpWBSRelease, "tpWBSRelease");
            this.tpWBSRelease.Name = "tpWBSRelease";
            // 
            // xtlTasks1
            // 
            this.xtlTasks1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcStatus,
            this.tlcSlNo,
            this.tlcTaskID,
            this.tlcParentID,
            this.tlcWBS_ID,
            this.tlcTaskName,
            this.tlcTaskCode,
            this.tlcTaskRevNo,
            this.tlcSchStartDate,
            this.tlcSchFinishDate,
            this.tlcActStartDate,
            this.tlcActFinishDate,
            this.tlcForecast,
            this.tlcMeetingDate,
            this.tlcIntStartDate,
            this.tlcIntFinishDate,
            this.tlcWorkComplete,
            this.tlcPercentage,
            this.tlcRemarks,
            this.tlcWorkflowTeam,
            this.tlcStatusUpdate,
            this.tlcPriority,
            this.tlcMilestone,
            this.tlcCustomerSch,
            this.tlcExportable,
            this.tlcDocumentTask,
            this.tlcSummary,
            this.tlcCustWeight,
            this.tlcBudgettedDur,
            this.tlcBudgettedCost,
            this.tlcKeyTaskID,
            this.tlcBaselineStart,
            this.tlcBaselineFinish,
            this.tlcBaselineDur,
            this.tlcCheckList,
            this.tlcApprovedBy,
            this.tlcApprReqCode,
            this.tlcDocOrginCode,
            this.tlcOrginNameCode,
            this.tlcDocGenoKey,
            this.tlcDocNo,
            this.tlcRow_Status,
            this.tlcGenoKey,
            this.tlcGenoString,
            this.tlcDocGenealogy,
            this.tlcPartGenealogy});
            this.xtlTasks1.ContextMenuStrip = this.cmnuCompare;
            this.xtlTasks1.ImageIndexFieldName = "";
            this.xtlTasks1.KeyFieldName = "";
            resources.ApplyResources(this.xtlTasks1, "xtlTasks1");
            this.xtlTasks1.Name = "xtlTasks1";
            this.xtlTasks1.OptionsBehavior.Editable = false;
            this.xtlTasks1.OptionsMenu.EnableColumnMenu = false;
            this.xtlTasks1.OptionsMenu.EnableFooterMenu = false;
            this.xtlTasks1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlTasks1.OptionsSelection.MultiSelect = true;
            this.xtlTasks1.OptionsView.AutoWidth = false;
            this.xtlTasks1.ParentFieldName = "";
            // 
            // tlcStatus
            // 
            resources.ApplyResources(this.tlcStatus, "tlcStatus");
            this.tlcStatus.FieldName = "STATUS";
            this.tlcStatus.Name = "tlcStatus";
            this.tlcStatus.OptionsColumn.AllowEdit = false;
            this.tlcStatus.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcStatus.OptionsColumn.AllowSize = false;
            this.tlcStatus.OptionsColumn.FixedWidth = true;
            this.tlcStatus.OptionsColumn.ShowInCustomizationForm = false;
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
            // tlcTaskCode
            // 
            resources.ApplyResources(this.tlcTaskCode, "tlcTaskCode");
            this.tlcTaskCode.FieldName = "TASK_CODE";
            this.tlcTaskCode.Name = "tlcTaskCode";
            this.tlcTaskCode.OptionsColumn.AllowEdit = false;
            this.tlcTaskCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTaskCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcTaskRevNo
            // 
            resources.ApplyResources(this.tlcTaskRevNo, "tlcTaskRevNo");
            this.tlcTaskRevNo.FieldName = "TASK_REVNO";
            this.tlcTaskRevNo.Name = "tlcTaskRevNo";
            this.tlcTaskRevNo.OptionsColumn.AllowEdit = false;
            this.tlcTaskRevNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTaskRevNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSchStartDate
            // 
            resources.ApplyResources(this.tlcSchStartDate, "tlcSchStartDate");
            this.tlcSchStartDate.FieldName = "FORECAST_START_DATE";
            this.tlcSchStartDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcSchStartDate.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcSchStartDate.Name = "tlcSchStartDate";
            this.tlcSchStartDate.OptionsColumn.AllowEdit = false;
            this.tlcSchStartDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSchStartDate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSchFinishDate
            // 
            resources.ApplyResources(this.tlcSchFinishDate, "tlcSchFinishDate");
            this.tlcSchFinishDate.FieldName = "FORECAST_FINISH_DATE";
            this.tlcSchFinishDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcSchFinishDate.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcSchFinishDate.Name = "tlcSchFinishDate";
            this.tlcSchFinishDate.OptionsColumn.AllowEdit = false;
            this.tlcSchFinishDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSchFinishDate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcActStartDate
            // 
            resources.ApplyResources(this.tlcActStartDate, "tlcActStartDate");
            this.tlcActStartDate.FieldName = "ACT_START_DATE";
            this.tlcActStartDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcActStartDate.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcActStartDate.Name = "tlcActStartDate";
            this.tlcActStartDate.OptionsColumn.AllowEdit = false;
            this.tlcActStartDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcActStartDate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcActFinishDate
            // 
            resources.ApplyResources(this.tlcActFinishDate, "tlcActFinishDate");
            this.tlcActFinishDate.FieldName = "ACT_FINISH_DATE";
            this.tlcActFinishDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcActFinishDate.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcActFinishDate.Name = "tlcActFinishDate";
            this.tlcActFinishDate.OptionsColumn.AllowEdit = false;
            this.tlcActFinishDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcActFinishDate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcForecast
            // 
            resources.ApplyResources(this.tlcForecast, "tlcForecast");
            this.tlcForecast.FieldName = "FORCAST_DATE";
            this.tlcForecast.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcForecast.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcForecast.Name = "tlcForecast";
            this.tlcForecast.OptionsColumn.AllowEdit = false;
            this.tlcForecast.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcForecast.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcMeetingDate
            // 
            resources.ApplyResources(this.tlcMeetingDate, "tlcMeetingDate");
            this.tlcMeetingDate.FieldName = "MEETING_DATE";
            this.tlcMeetingDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcMeetingDate.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcMeetingDate.Name = "tlcMeetingDate";
            this.tlcMeetingDate.OptionsColumn.AllowEdit = false;
            this.tlcMeetingDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcMeetingDate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcIntStartDate
            // 
            resources.ApplyResources(this.tlcIntStartDate, "tlcIntStartDate");
            this.tlcIntStartDate.FieldName = "INTR_START_DATE";
            this.tlcIntStartDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcIntStartDate.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcIntStartDate.Name = "tlcIntStartDate";
            this.tlcIntStartDate.OptionsColumn.AllowEdit = false;
            this.tlcIntStartDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcIntStartDate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcIntFinishDate
            // 
            resources.ApplyResources(this.tlcIntFinishDate, "tlcIntFinishDate");
            this.tlcIntFinishDate.FieldName = "INTR_FINISH_DATE";
            this.tlcIntFinishDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcIntFinishDate.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcIntFinishDate.Name = "tlcIntFinishDate";
            this.tlcIntFinishDate.OptionsColumn.AllowEdit = false;
            this.tlcIntFinishDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcIntFinishDate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcWorkComplete
            // 
            resources.ApplyResources(this.tlcWorkComplete, "tlcWorkComplete");
            this.tlcWorkComplete.FieldName = "WORK_PERCENT";
            this.tlcWorkComplete.Name = "tlcWorkComplete";
            this.tlcWorkComplete.OptionsColumn.AllowEdit = false;
            this.tlcWorkComplete.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcWorkComplete.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPercentage
            // 
            resources.ApplyResources(this.tlcPercentage, "tlcPercentage");
            this.tlcPercentage.FieldName = "PERCENT_COMPLETED";
            this.tlcPercentage.Name = "tlcPercentage";
            this.tlcPercentage.OptionsColumn.AllowEdit = false;
            this.tlcPercentage.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPercentage.OptionsColumn.ShowInCustomizationForm = false;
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
            // tlcWorkflowTeam
            // 
            resources.ApplyResources(this.tlcWorkflowTeam, "tlcWorkflowTeam");
            this.tlcWorkflowTeam.FieldName = "WF_TEAM_NAME";
            this.tlcWorkflowTeam.Name = "tlcWorkflowTeam";
            this.tlcWorkflowTeam.OptionsColumn.AllowEdit = false;
            this.tlcWorkflowTeam.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcWorkflowTeam.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcStatusUpdate
            // 
            resources.ApplyResources(this.tlcStatusUpdate, "tlcStatusUpdate");
            this.tlcStatusUpdate.FieldName = "STATUS_UPDATE_METHOD";
            this.tlcStatusUpdate.Name = "tlcStatusUpdate";
            this.tlcStatusUpdate.OptionsColumn.AllowEdit = false;
            this.tlcStatusUpdate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcStatusUpdate.OptionsColumn.ShowInCustomizationForm = false;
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
            // tlcExportable
            // 
            resources.ApplyResources(this.tlcExportable, "tlcExportable");
            this.tlcExportable.FieldName = "IS_EXPORTABLE";
            this.tlcExportable.Name = "tlcExportable";
            this.tlcExportable.OptionsColumn.AllowEdit = false;
            this.tlcExportable.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcExportable.OptionsColumn.ShowInCustomizationForm = false;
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
            // tlcCustWeight
            // 
            resources.ApplyResources(this.tlcCustWeight, "tlcCustWeight");
            this.tlcCustWeight.FieldName = "CUST_WEIGHTAGE";
            this.tlcCustWeight.Name = "tlcCustWeight";
            this.tlcCustWeight.OptionsColumn.AllowEdit = false;
            this.tlcCustWeight.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCustWeight.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcBudgettedDur
            // 
            resources.ApplyResources(this.tlcBudgettedDur, "tlcBudgettedDur");
            this.tlcBudgettedDur.FieldName = "BUDGETED_DURATION";
            this.tlcBudgettedDur.Name = "tlcBudgettedDur";
            this.tlcBudgettedDur.OptionsColumn.AllowEdit = false;
            this.tlcBudgettedDur.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcBudgettedDur.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcBudgettedCost
            // 
            resources.ApplyResources(this.tlcBudgettedCost, "tlcBudgettedCost");
            this.tlcBudgettedCost.FieldName = "BUDGETED_COST";
            this.tlcBudgettedCost.Name = "tlcBudgettedCost";
            this.tlcBudgettedCost.OptionsColumn.AllowEdit = false;
            this.tlcBudgettedCost.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcBudgettedCost.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcKeyTaskID
            // 
            resources.ApplyResources(this.tlcKeyTaskID, "tlcKeyTaskID");
            this.tlcKeyTaskID.FieldName = "KEY_TASK_ID";
            this.tlcKeyTaskID.Name = "tlcKeyTaskID";
            this.tlcKeyTaskID.OptionsColumn.AllowEdit = false;
            this.tlcKeyTaskID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcKeyTaskID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcBaselineStart
            // 
            resources.ApplyResources(this.tlcBaselineStart, "tlcBaselineStart");
            this.tlcBaselineStart.FieldName = "BASELINE_START_DATE";
            this.tlcBaselineStart.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcBaselineStart.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcBaselineStart.Name = "tlcBaselineStart";
            this.tlcBaselineStart.OptionsColumn.AllowEdit = false;
            this.tlcBaselineStart.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcBaselineStart.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcBaselineFinish
            // 
            resources.ApplyResources(this.tlcBaselineFinish, "tlcBaselineFinish");
            this.tlcBaselineFinish.FieldName = "BASELINE_FINISH_DATE";
            this.tlcBaselineFinish.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcBaselineFinish.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcBaselineFinish.Name = "tlcBaselineFinish";
            this.tlcBaselineFinish.OptionsColumn.AllowEdit = false;
            this.tlcBaselineFinish.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcBaselineFinish.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcBaselineDur
            // 
            resources.ApplyResources(this.tlcBaselineDur, "tlcBaselineDur");
            this.tlcBaselineDur.FieldName = "BASELINE_DURATION";
            this.tlcBaselineDur.Name = "tlcBaselineDur";
            this.tlcBaselineDur.OptionsColumn.AllowEdit = false;
            this.tlcBaselineDur.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcBaselineDur.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCheckList
            // 
            resources.ApplyResources(this.tlcCheckList, "tlcCheckList");
            this.tlcCheckList.FieldName = "CHECKLIST_ID";
            this.tlcCheckList.Name = "tlcCheckList";
            this.tlcCheckList.OptionsColumn.AllowEdit = false;
            this.tlcCheckList.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCheckList.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcApprovedBy
            // 
            resources.ApplyResources(this.tlcApprovedBy, "tlcApprovedBy");
            this.tlcApprovedBy.FieldName = "APPROVED_BY";
            this.tlcApprovedBy.Name = "tlcApprovedBy";
            this.tlcApprovedBy.OptionsColumn.AllowEdit = false;
            this.tlcApprovedBy.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcApprovedBy.OptionsColumn.ShowInCustomizationForm = false;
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
            // tlcDocOrginCode
            // 
            resources.ApplyResources(this.tlcDocOrginCode, "tlcDocOrginCode");
            this.tlcDocOrginCode.FieldName = "DOC_ORG_DESC";
            this.tlcDocOrginCode.Name = "tlcDocOrginCode";
            this.tlcDocOrginCode.OptionsColumn.AllowEdit = false;
            this.tlcDocOrginCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocOrginCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcOrginNameCode
            // 
            resources.ApplyResources(this.tlcOrginNameCode, "tlcOrginNameCode");
            this.tlcOrginNameCode.FieldName = "ORGIN_NAME_CODE";
            this.tlcOrginNameCode.Name = "tlcOrginNameCode";
            this.tlcOrginNameCode.OptionsColumn.AllowEdit = false;
            this.tlcOrginNameCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcOrginNameCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocGenoKey
            // 
            resources.ApplyResources(this.tlcDocGenoKey, "tlcDocGenoKey");
            this.tlcDocGenoKey.FieldName = "DOC_GENO_KEY";
            this.tlcDocGenoKey.Name = "tlcDocGenoKey";
            this.tlcDocGenoKey.OptionsColumn.AllowEdit = false;
            this.tlcDocGenoKey.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocGenoKey.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocNo
            // 
            resources.ApplyResources(this.tlcDocNo, "tlcDocNo");
            this.tlcDocNo.FieldName = "DOC_NO";
            this.tlcDocNo.Name = "tlcDocNo";
            this.tlcDocNo.OptionsColumn.AllowEdit = false;
            this.tlcDocNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcRow_Status
            // 
            resources.ApplyResources(this.tlcRow_Status, "tlcRow_Status");
            this.tlcRow_Status.FieldName = "ROW_STATUS";
            this.tlcRow_Status.Name = "tlcRow_Status";
            this.tlcRow_Status.OptionsColumn.AllowEdit = false;
            this.tlcRow_Status.OptionsColumn.AllowFocus = false;
            this.tlcRow_Status.OptionsColumn.AllowMove = false;
            this.tlcRow_Status.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcRow_Status.OptionsColumn.AllowSize = false;
            this.tlcRow_Status.OptionsColumn.AllowSort = false;
            this.tlcRow_Status.OptionsColumn.FixedWidth = true;
            this.tlcRow_Status.OptionsColumn.ReadOnly = true;
            this.tlcRow_Status.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcGenoKey
            // 
            resources.ApplyResources(this.tlcGenoKey, "tlcGenoKey");
            this.tlcGenoKey.FieldName = "GENO_KEY";
            this.tlcGenoKey.Name = "tlcGenoKey";
            // 
            // tlcGenoString
            // 
            resources.ApplyResources(this.tlcGenoString, "tlcGenoString");
            this.tlcGenoString.FieldName = "GENEALOGY_STRING";
            this.tlcGenoString.Name = "tlcGenoString";
            this.tlcGenoString.OptionsColumn.AllowEdit = false;
            this.tlcGenoString.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGenoString.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocGenealogy
            // 
            resources.ApplyResources(this.tlcDocGenealogy, "tlcDocGenealogy");
            this.tlcDocGenealogy.FieldName = "DOC_GENEALOGY_STRING";
            this.tlcDocGenealogy.Name = "tlcDocGenealogy";
            this.tlcDocGenealogy.OptionsColumn.AllowEdit = false;
            this.tlcDocGenealogy.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocGenealogy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPartGenealogy
            // 
            resources.ApplyResources(this.tlcPartGenealogy, "tlcPartGenealogy");
            this.tlcPartGenealogy.FieldName = "PART_GENEALOGY_STRING";
            this.tlcPartGenealogy.Name = "tlcPartGenealogy";
            this.tlcPartGenealogy.OptionsColumn.AllowEdit = false;
            this.tlcPartGenealogy.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPartGenealogy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // cmnuCompare
            // 
            this.cmnuCompare.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiExpandAll,
            this.cmiCollapseAll});
            this.cmnuCompare.Name = "cmnuCompare";
            resources.ApplyResources(this.cmnuCompare, "cmnuCompare");
            // 
            // cmiExpandAll
            // 
            this.cmiExpandAll.Name = "cmiExpandAll";
            resources.ApplyResources(this.cmiExpandAll, "cmiExpandAll");
            this.cmiExpandAll.Click += new System.EventHandler(this.cmiExpandAll_Click);
            // 
            // cmiCollapseAll
            // 
            this.cmiCollapseAll.Name = "cmiCollapseAll";
            resources.ApplyResources(this.cmiCollapseAll, "cmiCollapseAll");
            this.cmiCollapseAll.Click += new System.EventHandler(this.cmiCollapseAll_Click);
            // 
            // txtRevisedonsource
            // 
            resources.ApplyResources(this.txtRevisedonsource, "txtRevisedonsource");
            this.txtRevisedonsource.Name = "txtRevisedonsource";
            this.txtRevisedonsource.ReadOnly = true;
            // 
            // txtRevisedondestination
            // 
            resources.ApplyResources(this.txtRevisedondestination, "txtRevisedondestination");
            this.txtRevisedondestination.Name = "txtRevisedondestination";
            this.txtRevisedondestination.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lblRevisedon
            // 
            resources.ApplyResources(this.lblRevisedon, "lblRevisedon");
            this.lblRevisedon.Name = "lblRevisedon";
            this.lblRevisedon.Click += new System.EventHandler(this.label2_Click);
            // 
            // cboDestination
            // 
            this.cboDestination.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDestination.FormattingEnabled = true;
            this.cboDestination.Items.AddRange(new object[] {
            resources.GetString("cboDestination.Items"),
            resources.GetString("cboDestination.Items1"),
            resources.GetString("cboDestination.Items2"),
            resources.GetString("cboDestination.Items3")});
            resources.ApplyResources(this.cboDestination, "cboDestination");
            this.cboDestination.Name = "cboDestination";
            this.cboDestination.SelectedIndexChanged += new System.EventHandler(this.cboDestination_SelectedIndexChanged);
            // 
            // cboSource
            // 
            this.cboSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSource.FormattingEnabled = true;
            this.cboSource.Items.AddRange(new object[] {
            resources.GetString("cboSource.Items"),
            resources.GetString("cboSource.Items1"),
            resources.GetString("cboSource.Items2"),
            resources.GetString("cboSource.Items3")});
            resources.ApplyResources(this.cboSource, "cboSource");
            this.cboSource.Name = "cboSource";
            this.cboSource.SelectedIndexChanged += new System.EventHandler(this.cboSource_SelectedIndexChanged);
            // 
            // xtlTasks2
            // 
            this.xtlTasks2.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn4,
            this.treeListColumn5,
            this.treeListColumn6,
            this.treeListColumn7,
            this.treeListColumn8,
            this.treeListColumn11,
            this.treeListColumn2,
            this.treeListColumn12,
            this.treeListColumn15,
            this.treeListColumn16,
            this.treeListColumn24,
            this.treeListColumn25,
            this.treeListColumn26,
            this.treeListColumn27,
            this.treeListColumn28,
            this.treeListColumn29,
            this.treeListColumn3,
            this.treeListColumn30,
            this.treeListColumn31,
            this.treeListColumn32,
            this.treeListColumn33,
            this.treeListColumn34,
            this.treeListColumn35,
            this.treeListColumn36,
            this.treeListColumn37,
            this.treeListColumn38,
            this.treeListColumn39,
            this.treeListColumn40,
            this.treeListColumn41,
            this.treeListColumn42,
            this.treeListColumn43,
            this.treeListColumn44,
            this.treeListColumn45,
            this.treeListColumn46,
            this.treeListColumn47,
            this.treeListColumn48,
            this.treeListColumn49,
            this.treeListColumn50,
            this.treeListColumn51,
            this.tlcDocGenString,
            this.treeListColumn53,
            this.treeListColumn54,
            this.treeListColumn55,
            this.tlcGenoKey1,
            this.tlcGenoString1,
            this.tlcPartGenString});
            this.xtlTasks2.ImageIndexFieldName = "";
            this.xtlTasks2.KeyFieldName = "";
            resources.ApplyResources(this.xtlTasks2, "xtlTasks2");
            this.xtlTasks2.Name = "xtlTasks2";
            this.xtlTasks2.OptionsBehavior.Editable = false;
            this.xtlTasks2.OptionsMenu.EnableColumnMenu = false;
            this.xtlTasks2.OptionsMenu.EnableFooterMenu = false;
            this.xtlTasks2.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlTasks2.OptionsSelection.MultiSelect = true;
            this.xtlTasks2.OptionsView.AutoWidth = false;
            this.xtlTasks2.ParentFieldName = "";
            // 
            // treeListColumn4
            // 
            resources.ApplyResources(this.treeListColumn4, "treeListColumn4");
            this.treeListColumn4.FieldName = "STATUS";
            this.treeListColumn4.Name = "treeListColumn4";
            this.treeListColumn4.OptionsColumn.AllowEdit = false;
            this.treeListColumn4.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn4.OptionsColumn.AllowSize = false;
            this.treeListColumn4.OptionsColumn.FixedWidth = true;
            this.treeListColumn4.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn5
            // 
            resources.ApplyResources(this.treeListColumn5, "treeListColumn5");
            this.treeListColumn5.FieldName = "SLNO";
            this.treeListColumn5.Name = "treeListColumn5";
            this.treeListColumn5.OptionsColumn.AllowEdit = false;
            this.treeListColumn5.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn5.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn6
            // 
            resources.ApplyResources(this.treeListColumn6, "treeListColumn6");
            this.treeListColumn6.FieldName = "TASK_ID";
            this.treeListColumn6.Name = "treeListColumn6";
            this.treeListColumn6.OptionsColumn.AllowEdit = false;
            this.treeListColumn6.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn6.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn7
            // 
            resources.ApplyResources(this.treeListColumn7, "treeListColumn7");
            this.treeListColumn7.FieldName = "PARENT_ID";
            this.treeListColumn7.Name = "treeListColumn7";
            this.treeListColumn7.OptionsColumn.AllowEdit = false;
            this.treeListColumn7.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn7.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn8
            // 
            resources.ApplyResources(this.treeListColumn8, "treeListColumn8");
            this.treeListColumn8.FieldName = "WBS_ID";
            this.treeListColumn8.Name = "treeListColumn8";
            this.treeListColumn8.OptionsColumn.AllowEdit = false;
            this.treeListColumn8.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn8.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn11
            // 
            resources.ApplyResources(this.treeListColumn11, "treeListColumn11");
            this.treeListColumn11.FieldName = "TASK_NAME";
            this.treeListColumn11.Name = "treeListColumn11";
            this.treeListColumn11.OptionsColumn.AllowEdit = false;
            this.treeListColumn11.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn11.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn2
            // 
            resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
            this.treeListColumn2.FieldName = "TASK_CODE";
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.OptionsColumn.AllowEdit = false;
            this.treeListColumn2.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn2.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn12
            // 
            resources.ApplyResources(this.treeListColumn12, "treeListColumn12");
            this.treeListColumn12.FieldName = "TASK_REVNO";
            this.treeListColumn12.Name = "treeListColumn12";
            this.treeListColumn12.OptionsColumn.AllowEdit = false;
            this.treeListColumn12.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn12.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn15
            // 
            resources.ApplyResources(this.treeListColumn15, "treeListColumn15");
            this.treeListColumn15.FieldName = "FORECAST_START_DATE";
            this.treeListColumn15.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.treeListColumn15.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.treeListColumn15.Name = "treeListColumn15";
            this.treeListColumn15.OptionsColumn.AllowEdit = false;
            this.treeListColumn15.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn15.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn16
            // 
            resources.ApplyResources(this.treeListColumn16, "treeListColumn16");
            this.treeListColumn16.FieldName = "FORECAST_FINISH_DATE";
            this.treeListColumn16.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.treeListColumn16.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.treeListColumn16.Name = "treeListColumn16";
            this.treeListColumn16.OptionsColumn.AllowEdit = false;
            this.treeListColumn16.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn16.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn24
            // 
            resources.ApplyResources(this.treeListColumn24, "treeListColumn24");
            this.treeListColumn24.FieldName = "ACT_START_DATE";
            this.treeListColumn24.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.treeListColumn24.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.treeListColumn24.Name = "treeListColumn24";
            this.treeListColumn24.OptionsColumn.AllowEdit = false;
            this.treeListColumn24.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn24.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn25
            // 
            resources.ApplyResources(this.treeListColumn25, "treeListColumn25");
            this.treeListColumn25.FieldName = "ACT_FINISH_DATE";
            this.treeListColumn25.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.treeListColumn25.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.treeListColumn25.Name = "treeListColumn25";
            this.treeListColumn25.OptionsColumn.AllowEdit = false;
            this.treeListColumn25.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn25.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn26
            // 
            resources.ApplyResources(this.treeListColumn26, "treeListColumn26");
            this.treeListColumn26.FieldName = "FORCAST_DATE";
            this.treeListColumn26.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.treeListColumn26.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.treeListColumn26.Name = "treeListColumn26";
            this.treeListColumn26.OptionsColumn.AllowEdit = false;
            this.treeListColumn26.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn26.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn27
            // 
            resources.ApplyResources(this.treeListColumn27, "treeListColumn27");
            this.treeListColumn27.FieldName = "MEETING_DATE";
            this.treeListColumn27.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.treeListColumn27.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.treeListColumn27.Name = "treeListColumn27";
            this.treeListColumn27.OptionsColumn.AllowEdit = false;
            this.treeListColumn27.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn27.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn28
            // 
            resources.ApplyResources(this.treeListColumn28, "treeListColumn28");
            this.treeListColumn28.FieldName = "INTR_START_DATE";
            this.treeListColumn28.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.treeListColumn28.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.treeListColumn28.Name = "treeListColumn28";
            this.treeListColumn28.OptionsColumn.AllowEdit = false;
            this.treeListColumn28.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn28.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn29
            // 
            resources.ApplyResources(this.treeListColumn29, "treeListColumn29");
            this.treeListColumn29.FieldName = "INTR_FINISH_DATE";
            this.treeListColumn29.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.treeListColumn29.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.treeListColumn29.Name = "treeListColumn29";
            this.treeListColumn29.OptionsColumn.AllowEdit = false;
            this.treeListColumn29.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn29.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn3
            // 
            resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
            this.treeListColumn3.FieldName = "WORK_PERCENT";
            this.treeListColumn3.Name = "treeListColumn3";
            this.treeListColumn3.OptionsColumn.AllowEdit = false;
            this.treeListColumn3.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn3.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn30
            // 
            resources.ApplyResources(this.treeListColumn30, "treeListColumn30");
            this.treeListColumn30.FieldName = "PERCENT_COMPLETED";
            this.treeListColumn30.Name = "treeListColumn30";
            this.treeListColumn30.OptionsColumn.AllowEdit = false;
            this.treeListColumn30.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn30.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn31
            // 
            resources.ApplyResources(this.treeListColumn31, "treeListColumn31");
            this.treeListColumn31.FieldName = "REMARKS";
            this.treeListColumn31.Name = "treeListColumn31";
            this.treeListColumn31.OptionsColumn.AllowEdit = false;
            this.treeListColumn31.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn31.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn32
            // 
            resources.ApplyResources(this.treeListColumn32, "treeListColumn32");
            this.treeListColumn32.FieldName = "WF_TEAM_NAME";
            this.treeListColumn32.Name = "treeListColumn32";
            this.treeListColumn32.OptionsColumn.AllowEdit = false;
            this.treeListColumn32.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn32.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn33
            // 
            resources.ApplyResources(this.treeListColumn33, "treeListColumn33");
            this.treeListColumn33.FieldName = "STATUS_UPDATE_METHOD";
            this.treeListColumn33.Name = "treeListColumn33";
            this.treeListColumn33.OptionsColumn.AllowEdit = false;
            this.treeListColumn33.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn33.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn34
            // 
            resources.ApplyResources(this.treeListColumn34, "treeListColumn34");
            this.treeListColumn34.FieldName = "PRIORITY";
            this.treeListColumn34.Name = "treeListColumn34";
            this.treeListColumn34.OptionsColumn.AllowEdit = false;
            this.treeListColumn34.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn34.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn35
            // 
            resources.ApplyResources(this.treeListColumn35, "treeListColumn35");
            this.treeListColumn35.FieldName = "IS_MILESTONE";
            this.treeListColumn35.Name = "treeListColumn35";
            this.treeListColumn35.OptionsColumn.AllowEdit = false;
            this.treeListColumn35.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn35.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn36
            // 
            resources.ApplyResources(this.treeListColumn36, "treeListColumn36");
            this.treeListColumn36.FieldName = "IS_CUST_SCH";
            this.treeListColumn36.Name = "treeListColumn36";
            this.treeListColumn36.OptionsColumn.AllowEdit = false;
            this.treeListColumn36.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn36.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn37
            // 
            resources.ApplyResources(this.treeListColumn37, "treeListColumn37");
            this.treeListColumn37.FieldName = "IS_EXPORTABLE";
            this.treeListColumn37.Name = "treeListColumn37";
            this.treeListColumn37.OptionsColumn.AllowEdit = false;
            this.treeListColumn37.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn37.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn38
            // 
            resources.ApplyResources(this.treeListColumn38, "treeListColumn38");
            this.treeListColumn38.FieldName = "IS_DOCUMENTTASK";
            this.treeListColumn38.Name = "treeListColumn38";
            this.treeListColumn38.OptionsColumn.AllowEdit = false;
            this.treeListColumn38.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn38.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn39
            // 
            resources.ApplyResources(this.treeListColumn39, "treeListColumn39");
            this.treeListColumn39.FieldName = "IS_SUMMARY";
            this.treeListColumn39.Name = "treeListColumn39";
            this.treeListColumn39.OptionsColumn.AllowEdit = false;
            this.treeListColumn39.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn39.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn40
            // 
            resources.ApplyResources(this.treeListColumn40, "treeListColumn40");
            this.treeListColumn40.FieldName = "CUST_WEIGHTAGE";
            this.treeListColumn40.Name = "treeListColumn40";
            this.treeListColumn40.OptionsColumn.AllowEdit = false;
            this.treeListColumn40.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn40.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn41
            // 
            resources.ApplyResources(this.treeListColumn41, "treeListColumn41");
            this.treeListColumn41.FieldName = "BUDGETED_DURATION";
            this.treeListColumn41.Name = "treeListColumn41";
            this.treeListColumn41.OptionsColumn.AllowEdit = false;
            this.treeListColumn41.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn41.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn42
            // 
            resources.ApplyResources(this.treeListColumn42, "treeListColumn42");
            this.treeListColumn42.FieldName = "BUDGETED_COST";
            this.treeListColumn42.Name = "treeListColumn42";
            this.treeListColumn42.OptionsColumn.AllowEdit = false;
            this.treeListColumn42.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn42.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn43
            // 
            resources.ApplyResources(this.treeListColumn43, "treeListColumn43");
            this.treeListColumn43.FieldName = "KEY_TASK_ID";
            this.treeListColumn43.Name = "treeListColumn43";
            this.treeListColumn43.OptionsColumn.AllowEdit = false;
            this.treeListColumn43.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn43.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn44
            // 
            resources.ApplyResources(this.treeListColumn44, "treeListColumn44");
            this.treeListColumn44.FieldName = "BASELINE_START_DATE";
            this.treeListColumn44.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.treeListColumn44.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.treeListColumn44.Name = "treeListColumn44";
            this.treeListColumn44.OptionsColumn.AllowEdit = false;
            this.treeListColumn44.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn44.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn45
            // 
            resources.ApplyResources(this.treeListColumn45, "treeListColumn45");
            this.treeListColumn45.FieldName = "BASELINE_FINISH_DATE";
            this.treeListColumn45.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.treeListColumn45.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.treeListColumn45.Name = "treeListColumn45";
            this.treeListColumn45.OptionsColumn.AllowEdit = false;
            this.treeListColumn45.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn45.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn46
            // 
            resources.ApplyResources(this.treeListColumn46, "treeListColumn46");
            this.treeListColumn46.FieldName = "BASELINE_DURATION";
            this.treeListColumn46.Name = "treeListColumn46";
            this.treeListColumn46.OptionsColumn.AllowEdit = false;
            this.treeListColumn46.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn46.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn47
            // 
            resources.ApplyResources(this.treeListColumn47, "treeListColumn47");
            this.treeListColumn47.FieldName = "CHECKLIST_ID";
            this.treeListColumn47.Name = "treeListColumn47";
            this.treeListColumn47.OptionsColumn.AllowEdit = false;
            this.treeListColumn47.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn47.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn48
            // 
            resources.ApplyResources(this.treeListColumn48, "treeListColumn48");
            this.treeListColumn48.FieldName = "APPROVED_BY";
            this.treeListColumn48.Name = "treeListColumn48";
            this.treeListColumn48.OptionsColumn.AllowEdit = false;
            this.treeListColumn48.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn48.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn49
            // 
            resources.ApplyResources(this.treeListColumn49, "treeListColumn49");
            this.treeListColumn49.FieldName = "APR_REQ_DESC";
            this.treeListColumn49.Name = "treeListColumn49";
            this.treeListColumn49.OptionsColumn.AllowEdit = false;
            this.treeListColumn49.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn49.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn50
            // 
            resources.ApplyResources(this.treeListColumn50, "treeListColumn50");
            this.treeListColumn50.FieldName = "DOC_ORG_DESC";
            this.treeListColumn50.Name = "treeListColumn50";
            this.treeListColumn50.OptionsColumn.AllowEdit = false;
            this.treeListColumn50.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn50.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn51
            // 
            resources.ApplyResources(this.treeListColumn51, "treeListColumn51");
            this.treeListColumn51.FieldName = "ORGIN_NAME_CODE";
            this.treeListColumn51.Name = "treeListColumn51";
            this.treeListColumn51.OptionsColumn.AllowEdit = false;
            this.treeListColumn51.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn51.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocGenString
            // 
            resources.ApplyResources(this.tlcDocGenString, "tlcDocGenString");
            this.tlcDocGenString.FieldName = "DOC_GENEALOGY_STRING";
            this.tlcDocGenString.Name = "tlcDocGenString";
            this.tlcDocGenString.OptionsColumn.AllowEdit = false;
            this.tlcDocGenString.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocGenString.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn53
            // 
            resources.ApplyResources(this.treeListColumn53, "treeListColumn53");
            this.treeListColumn53.FieldName = "DOC_GENO_KEY";
            this.treeListColumn53.Name = "treeListColumn53";
            this.treeListColumn53.OptionsColumn.AllowEdit = false;
            this.treeListColumn53.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn53.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn54
            // 
            resources.ApplyResources(this.treeListColumn54, "treeListColumn54");
            this.treeListColumn54.FieldName = "DOC_NO";
            this.treeListColumn54.Name = "treeListColumn54";
            this.treeListColumn54.OptionsColumn.AllowEdit = false;
            this.treeListColumn54.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn54.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn55
            // 
            resources.ApplyResources(this.treeListColumn55, "treeListColumn55");
            this.treeListColumn55.FieldName = "ROW_STATUS";
            this.treeListColumn55.Name = "treeListColumn55";
            this.treeListColumn55.OptionsColumn.AllowEdit = false;
            this.treeListColumn55.OptionsColumn.AllowFocus = false;
            this.treeListColumn55.OptionsColumn.AllowMove = false;
            this.treeListColumn55.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn55.OptionsColumn.AllowSize = false;
            this.treeListColumn55.OptionsColumn.AllowSort = false;
            this.treeListColumn55.OptionsColumn.FixedWidth = true;
            this.treeListColumn55.OptionsColumn.ReadOnly = true;
            this.treeListColumn55.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcGenoKey1
            // 
            resources.ApplyResources(this.tlcGenoKey1, "tlcGenoKey1");
            this.tlcGenoKey1.FieldName = "GENO_KEY";
            this.tlcGenoKey1.Name = "tlcGenoKey1";
            // 
            // tlcGenoString1
            // 
            resources.ApplyResources(this.tlcGenoString1, "tlcGenoString1");
            this.tlcGenoString1.FieldName = "GENEALOGY_STRING";
            this.tlcGenoString1.Name = "tlcGenoString1";
            this.tlcGenoString1.OptionsColumn.AllowEdit = false;
            this.tlcGenoString1.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGenoString1.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPartGenString
            // 
            resources.ApplyResources(this.tlcPartGenString, "tlcPartGenString");
            this.tlcPartGenString.FieldName = "PART_GENEALOGY_STRING";
            this.tlcPartGenString.Name = "tlcPartGenString";
            this.tlcPartGenString.OptionsColumn.AllowEdit = false;
            this.tlcPartGenString.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPartGenString.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tpWBSParameters
            // 
            this.tpWBSParameters.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tpWBSParameters.Controls.Add(this.xtlWBSParam);
            this.tpWBSParameters.Controls.Add(this.label7);
            this.tpWBSParameters.Controls.Add(this.cboParameter);
            resources.ApplyResources(this.tpWBSParameters, "tpWBSParameters");
            this.tpWBSParameters.Name = "tpWBSParameters";
            // 
            // xtlWBSParam
            // 
            this.xtlWBSParam.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcParamTaskId,
            this.tlcParamParentId,
            this.tlcParamTaskName,
            this.tlcGenoKey2,
            this.tlcGenoString2,
            this.tlcSLNOS});
            this.xtlWBSParam.ImageIndexFieldName = "";
            this.xtlWBSParam.KeyFieldName = "";
            resources.ApplyResources(this.xtlWBSParam, "xtlWBSParam");
            this.xtlWBSParam.Name = "xtlWBSParam";
            this.xtlWBSParam.OptionsBehavior.AutoChangeParent = false;
            this.xtlWBSParam.OptionsBehavior.Editable = false;
            this.xtlWBSParam.OptionsMenu.EnableColumnMenu = false;
            this.xtlWBSParam.OptionsMenu.EnableFooterMenu = false;
            this.xtlWBSParam.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlWBSParam.OptionsSelection.MultiSelect = true;
            this.xtlWBSParam.OptionsView.AutoWidth = false;
            this.xtlWBSParam.ParentFieldName = "";
            // 
            // tlcParamTaskId
            // 
            resources.ApplyResources(this.tlcParamTaskId, "tlcParamTaskId");
            this.tlcParamTaskId.FieldName = "TASK_ID";
            this.tlcParamTaskId.Name = "tlcParamTaskId";
            this.tlcParamTaskId.OptionsColumn.AllowEdit = false;
            this.tlcParamTaskId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcParamTaskId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcParamParentId
            // 
            resources.ApplyResources(this.tlcParamParentId, "tlcParamParentId");
            this.tlcParamParentId.FieldName = "PARENT_ID";
            this.tlcParamParentId.Name = "tlcParamParentId";
            this.tlcParamParentId.OptionsColumn.AllowEdit = false;
            this.tlcParamParentId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcParamParentId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcParamTaskName
            // 
            resources.ApplyResources(this.tlcParamTaskName, "tlcParamTaskName");
            this.tlcParamTaskName.FieldName = "TASK_NAME";
            this.tlcParamTaskName.Name = "tlcParamTaskName";
            this.tlcParamTaskName.OptionsColumn.AllowEdit = false;
            this.tlcParamTaskName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcParamTaskName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcGenoKey2
            // 
            resources.ApplyResources(this.tlcGenoKey2, "tlcGenoKey2");
            this.tlcGenoKey2.FieldName = "GENO_KEY";
            this.tlcGenoKey2.Name = "tlcGenoKey2";
            // 
            // tlcGenoString2
            // 
            resources.ApplyResources(this.tlcGenoString2, "tlcGenoString2");
            this.tlcGenoString2.FieldName = "GENEALOGY_STRING";
            this.tlcGenoString2.Name = "tlcGenoString2";
            this.tlcGenoString2.OptionsColumn.AllowEdit = false;
            this.tlcGenoString2.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGenoString2.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSLNOS
            // 
            resources.ApplyResources(this.tlcSLNOS, "tlcSLNOS");
            this.tlcSLNOS.FieldName = "SLNO";
            this.tlcSLNOS.Name = "tlcSLNOS";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // cboParameter
            // 
            this.cboParameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboParameter.FormattingEnabled = true;
            resources.ApplyResources(this.cboParameter, "cboParameter");
            this.cboParameter.Name = "cboParameter";
            this.cboParameter.SelectedIndexChanged += new System.EventHandler(this.cboParameter_SelectedIndexChanged);
            // 
            // btnShowIssue
            // 
            resources.ApplyResources(this.btnShowIssue, "btnShowIssue");
            this.btnShowIssue.Name = "btnShowIssue";
            this.btnShowIssue.Click += new System.EventHandler(this.btnShowIssue_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnExport
            // 
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Name = "btnExport";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnShowDashBoard
            // 
            resources.ApplyResources(this.btnShowDashBoard, "btnShowDashBoard");
            this.btnShowDashBoard.Name = "btnShowDashBoard";
            this.btnShowDashBoard.UseVisualStyleBackColor = true;
            this.btnShowDashBoard.Click += new System.EventHandler(this.btnShowDashBoard_Click);
            // 
            // frmCompOldWBS
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnShowDashBoard);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.tabWBSComp);
            this.Controls.Add(this.btnShowIssue);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCompOldWBS";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmCompOldWBS_Load);
            this.VisibleChanged += new System.EventHandler(this.frmCompOldWBS_VisibleChanged);
            this.tabWBSComp.ResumeLayout(false);
            this.tpWBSRelease.ResumeLayout(false);
            this.tpWBSRelease.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlTasks1)).EndInit();
            this.cmnuCompare.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlTasks2)).EndInit();
            this.tpWBSParameters.ResumeLayout(false);
            this.tpWBSParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlWBSParam)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		#region Functions
		/// <summary>
		/// Fills both revision combos from one query. Source shows the newest revision and
		/// destination the one before it, so the default comparison is latest against previous.
		/// Errors are shown and logged, and the combos keep whatever binding they had.
		/// </summary>
		private void Display_IssueLevels()
		{
			int iRowsEffected=0;
			string[] sSql=new string[1];
			string sErr = ("");
			DataSet oDsTemp = new DataSet();

			try
			{
				// Merges the current header, flagged IS_LATEST 1, with every stored revision,
				// flagged 0, newest first. REVISED_ON feeds the read-only date boxes beside each
				// combo when the selection changes.
				sSql[0]="*,SELECT WBS_REVNO,APPROVED_BY,APPROVED_ON, 1 AS IS_LATEST,REVISED_ON from WBS_HEADER where WBS_ID =" + iWBS_ID 
					+ " UNION ALL SELECT WBS_REVNO,APPROVED_BY,APPROVED_ON, 0 AS IS_LATEST, REVISED_ON from WBS_HEADER_REV where WBS_ID =" + iWBS_ID 
					+ " order by WBS_REVNO desc";
				iRowsEffected = oTools.GetData(oTools.Native,sSql,ref oDsIssue1,ref sErr); 
				// A zero or negative row count is treated as failure, and sErr becomes the message
				// shown.
				if(iRowsEffected <= 0)
					throw new Exception(sErr);

				// Key on WBS_REVNO. If the same number comes back from both tables, setting the
				// key throws and the catch reports it.
				oDsIssue1.Tables[0].PrimaryKey= new DataColumn[1]{oDsIssue1.Tables[0].Columns["WBS_REVNO"]};
				// DisplayMember makes the combo text the revision number. Display_TaskDetails
				// parses that text; it does not use the IS_LATEST value.
				cboSource.ValueMember = "IS_LATEST";
				cboSource.DisplayMember = "WBS_REVNO";
				cboSource.DataSource = oDsIssue1.Tables[0].DefaultView;
				
				// Destination binds to a copy because two combos on the same DataView share one
				// CurrencyManager through the form's BindingContext. They would then always show
				// the same row and could never pick different revisions.
				oDsTemp = oDsIssue1.Copy();
				cboDestination.ValueMember = "IS_LATEST";
				cboDestination.DisplayMember = "WBS_REVNO";
				cboDestination.DataSource = oDsTemp.Tables[0].DefaultView;
				// Index 1 is the second-newest revision, while binding leaves source on index 0.
				// This needs at least two revision rows; with one, the assignment throws and the
				// catch reports it.
				cboDestination.SelectedIndex = 1;
				
			}
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch
                {
                }
            }
            finally
            { }
		}//Display_IssueLevels


		/// <summary>
		/// Loads the task rows of the two selected revisions into oDsOldSch as two tables keyed on
		/// TASK_ID, ready for UpdateFlag. btnShowIssue_Click calls it immediately before
		/// UpdateFlag.
		/// </summary>
		private void Display_TaskDetails()
		{
			DataSet oDsSource = new DataSet();
			DataSet oDsDest = new DataSet();
			string sErr=string.Empty;
			int iSourceRevNo = -1, iDestRevNo=-1;
			try
			{
				// TryParse writes 0 when the text is not a number, so the -1 start values never
				// survive. An empty combo therefore asks for revision 0.
				int.TryParse(cboSource.Text.ToString(), out iSourceRevNo);
				int.TryParse(cboDestination.Text.ToString(), out iDestRevNo);

				Nucleus_GateWay.cWorkBreakdownStructure oWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
				// Either failed fetch throws before oDsOldSch is replaced. In that case the
				// previous comparison tables stay in place for UpdateFlag and export.
				if(oWBS.GetWBSRevisionDetails(iWBS_ID, iSourceRevNo,false, ref oDsSource, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful)
				{throw new Exception(sErr);}
				if(oWBS.GetWBSRevisionDetails(iWBS_ID, iDestRevNo,false, ref oDsDest, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful)
				{throw new Exception(sErr);}
				// A fresh DataSet each call keeps exactly two tables, at indexes 0 and 1. Adding
				// to the old one would grow it and clash on the table names.
				oDsOldSch = new DataSet();
				oDsSource.Tables[0].TableName = "SOURCE_WBS_DETAILS";
				oDsDest.Tables[0].TableName = "DESTINATION_WBS_DETAILS";
				// Copy is required because a DataTable can belong to only one DataSet; adding the
				// original table would throw.
				oDsOldSch.Tables.Add(oDsSource.Tables["SOURCE_WBS_DETAILS"].Copy());
				oDsOldSch.Tables.Add(oDsDest.Tables["DESTINATION_WBS_DETAILS"].Copy());
				// TASK_ID keys let UpdateFlag call Rows.Find across the two tables. Duplicate
				// TASK_IDs within one revision make this assignment throw.
				oDsOldSch.Tables[0].PrimaryKey = new DataColumn[1]{oDsOldSch.Tables[0].Columns["TASK_ID"]};
				oDsOldSch.Tables[1].PrimaryKey = new DataColumn[1]{oDsOldSch.Tables[1].Columns["TASK_ID"]};
			}
			catch(Exception oE)
			{
				MessageBox.Show(oE.Message, oTools.Native, MessageBoxButtons.OK, MessageBoxIcon.Information);
				try{oTools.ErrorLog(oE.ToString(), oE.Message, "", this.Name, "WorkBreakdown");}catch{}
			}
			finally
			{oDsSource = null; oDsDest = null;}
		}

		/// <summary>
		/// Marks every row of both tables in ROW_STATUS by comparing it with the row of the same
		/// TASK_ID in the other table. It then binds the tables to the two trees. It reads
		/// oDsOldSch as Display_TaskDetails left it, so it must run after that method.
		/// </summary>
		private void UpdateFlag()
		{
			try
			{
				string sColName="";
				DataRow ldrSource=null;
				foreach(DataRow ldr in oDsOldSch.Tables[0].Rows)
				{
					// ldrSource is the matching row from the other table, whichever pass this is.
					// Null means the task is absent from the other revision.
					ldrSource = oDsOldSch.Tables[1].Rows.Find(ldr["TASK_ID"]);
					if(ldrSource==null)
					{
						// AcceptChanges after each write keeps the row Unchanged, so marking
						// leaves no pending edits in the tables about to be bound.
						ldr["ROW_STATUS"]="NEW";
						ldr.AcceptChanges();
					}
					else
					{
						// The deleted flag is read from the row being marked. A DBNull here makes
						// Convert.ToInt32 throw, which ends the whole method before either tree is
						// bound.
						if(Convert.ToInt32(ldr["IS_DELETED"])==1)
						{
							ldr["ROW_STATUS"]="DEL";
							ldr.AcceptChanges();
						}
						else
						{
							sColName="";
							foreach(DevExpress.XtraTreeList.Columns.TreeListColumn oCol in xtlTasks1.Columns)
							{
								// VisibleIndex below 1 skips hidden columns (-1) and whichever
								// column is shown first (0).
								if(oCol.VisibleIndex<1)
									continue;
								else
								{
									// Values are compared as text, so DBNull and an empty string
									// count as equal. Dates count as changed only when their
									// default string forms differ.
									if(ldr[oCol.FieldName].ToString() != ldrSource[oCol.FieldName].ToString())
										sColName = sColName + oCol.FieldName + "~";
								}
							}
							// Example: if only the name and forecast start changed, ROW_STATUS
							// becomes TASK_NAME~FORECAST_START_DATE~. A matched row with no
							// differences gets an empty string.
							ldr["ROW_STATUS"]=sColName;
							ldr.AcceptChanges();
						}
					}
				}

				// This reverse pass marks destination rows against the source, with the same
				// rules: NEW means the task has no row in the other table. It iterates xtlTasks1's
				// columns again, so column visibility in the left tree governs what is compared on
				// both sides.
				foreach(DataRow ldr in oDsOldSch.Tables[1].Rows)
				{
					ldrSource = oDsOldSch.Tables[0].Rows.Find(ldr["TASK_ID"]);
					if(ldrSource==null)
					{
						ldr["ROW_STATUS"]="NEW";
						ldr.AcceptChanges();
					}
					else
					{
						if(Convert.ToInt32(ldr["IS_DELETED"])==1)
						{
							ldr["ROW_STATUS"]="DEL";
							ldr.AcceptChanges();
						}
						else
						{
							sColName="";
							foreach(DevExpress.XtraTreeList.Columns.TreeListColumn oCol in xtlTasks1.Columns)
							{
								if(oCol.VisibleIndex<1)
									continue;
								else
								{
									if(ldr[oCol.FieldName].ToString() != ldrSource[oCol.FieldName].ToString())
										sColName = sColName + oCol.FieldName + "~";
								}
							}
							ldr["ROW_STATUS"]=sColName;
							ldr.AcceptChanges();
						}
					}
				}

				// The key field is what FindNodeByKeyID in the sync handlers matches against
				// TASK_ID values. PARENT_ID builds the hierarchy.
				xtlTasks1.KeyFieldName = "TASK_Id";
				xtlTasks1.ParentFieldName = "PARENT_ID";
				xtlTasks1.DataSource = oDsOldSch.Tables[0].DefaultView;

				xtlTasks2.KeyFieldName = "TASK_Id";
				xtlTasks2.ParentFieldName = "PARENT_ID";
				xtlTasks2.DataSource = oDsOldSch.Tables[1].DefaultView;
			}
			catch(Exception oE)
			{
				MessageBox.Show(oE.Message, oTools.Native, MessageBoxButtons.OK, MessageBoxIcon.Information);
				try{oTools.ErrorLog(oE.ToString(), oE.Message, "", this.Name, "WorkBreakdown");}catch{}
			}
			finally
			{}
		}

		/// <summary>
		/// Builds the parameters tab: one row per task, with a column ISSUE-n for each revision n
		/// from iCurrent_RevNo down to 0. Each cell holds the chosen field's value for that task in
		/// that revision.
		/// </summary>
		private void Display_WBSParameters()
		{
			int iRowsEffected = 0;
			int iColPosition = 0;
			int iRevCounter=0;
			string sErr = "";
			string[] sSql = new string[2];
			string sXml = string.Empty;
			// Cleared first, so an early return below leaves null. ExportToExcel then writes
			// nothing for this tab.
			oDsWBSParam = null;

			try
			{
				if(cboParameter.SelectedIndex < 0)
					return;

				Nucleus_GateWay.cWorkBreakdownStructure oWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
				// Called with revision -1. The code expects table 0 to hold one row per task and
				// table 1 one row per task and revision. The error text comes back in sXml.
				if(oWBS.GetWBSRevisionDetails(iWBS_ID, -1, false, ref oDsWBSParam, ref sXml) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful)
				{throw new Exception(sXml);}
				
				//Set key columns
				oDsWBSParam.Tables[0].PrimaryKey = new DataColumn[1]{oDsWBSParam.Tables[0].Columns["TASK_ID"]};
				// Composite key, so each task and revision pair can be looked up with Rows.Find
				// below.
				oDsWBSParam.Tables[1].PrimaryKey = new DataColumn[2]{oDsWBSParam.Tables[1].Columns["TASK_ID"],oDsWBSParam.Tables[1].Columns["WBS_REVNO"]};
				
				// Dynamic columns start at VisibleIndex 4, after the fixed ones. Example: with
				// iCurrent_RevNo 2 they are ISSUE-2 at 4, ISSUE-1 at 5 and ISSUE-0 at 6, newest on
				// the left.
				iColPosition = 3;
				//Add Columns and additional dataset columns for issues
				for(iRevCounter = iCurrent_RevNo; iRevCounter >= 0; iRevCounter--)
				{
					// The new column is typed DateTime when the chosen field is DateTime in the
					// revision table; any other type gives a string column. A field name missing
					// from that table makes this lookup throw, which ends in the catch.
					if(oDsWBSParam.Tables[1].Columns[cboParameter.SelectedValue.ToString()].DataType == System.Type.GetType("System.DateTime"))
                        oDsWBSParam.Tables[0].Columns.Add("ISSUE-" + iRevCounter, System.Type.GetType("System.DateTime"));
					else
						oDsWBSParam.Tables[0].Columns.Add("ISSUE-" + iRevCounter);
                    
					oDsWBSParam.AcceptChanges();

					// Adds a tree column bound to the same name. It is read-only and kept out of
					// the customization form.
					xtlWBSParam.Columns.AddField("ISSUE-" + iRevCounter );
					xtlWBSParam.Columns["ISSUE-" + iRevCounter].VisibleIndex = iColPosition +1;
					xtlWBSParam.Columns["ISSUE-" + iRevCounter].OptionsColumn.AllowEdit=false;
					xtlWBSParam.Columns["ISSUE-" + iRevCounter].OptionsColumn.ShowInCustomizationForm = false;
					xtlWBSParam.Columns["ISSUE-" + iRevCounter].OptionsColumn.AllowMoveToCustomizationForm = false;

					iColPosition ++;
				}

				//Populating the table with values from selected issue
				DataRow oDr;
				foreach(DataRow oDR in oDsWBSParam.Tables[0].Rows)
				{
					for(iRevCounter = iCurrent_RevNo; iRevCounter >= 0; iRevCounter--)
					{
                        // Key values must follow the primary key order set above: TASK_ID first,
                        // revision number second.
                        object[] oobjKey = { oDR["TASK_ID"], iRevCounter };
						oDr = oDsWBSParam.Tables[1].Rows.Find(oobjKey);

						// Missing revisions and blank values are skipped, which leaves DBNull in
						// that ISSUE cell.
						if(oDr != null && oDr[cboParameter.SelectedValue.ToString()].ToString().Trim().Length > 0)
						{
							// The value goes in as text. A DateTime ISSUE column converts it back
							// when it is set.
							oDR["ISSUE-" + iRevCounter] = oDr[cboParameter.SelectedValue.ToString()].ToString();
							oDsWBSParam.AcceptChanges();
						}
					}
				}
				oDsWBSParam.AcceptChanges();
				
				// Same key and parent fields as the comparison trees, so the hierarchy is built
				// the same way.
				xtlWBSParam.KeyFieldName = "TASK_Id";
				xtlWBSParam.ParentFieldName = "PARENT_ID";
				xtlWBSParam.DataSource = oDsWBSParam.Tables[0].DefaultView;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.Native, MessageBoxButtons.OK, MessageBoxIcon.Information);
				try{oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");}catch{}
			}
			finally
			{ }
		}

		/// <summary>
		/// Fills cboParameter with 18 caption and field-name pairs. Each caption comes from the
		/// message catalog, and each field name is the column Display_WBSParameters reads from the
		/// revision rows.
		/// </summary>
		private void LoadCombo()
		{
			DataSet oDs = new DataSet();
			oDs.Tables.Add();
			oDs.Tables[0].Columns.Add("CAPTION");
			oDs.Tables[0].Columns.Add("FIELD_NAME");
			oDs.AcceptChanges();

			DataRow oDr = oDs.Tables[0].NewRow();

			oDr["CAPTION"]= WMsg.MsgManager.GetCaptions("M_8308");
			oDr["FIELD_NAME"] = "TASK_REVNO";
			oDs.Tables[0].Rows.Add(oDr);
			oDs.AcceptChanges();

			oDr = oDs.Tables[0].NewRow();
			oDr["CAPTION"]= WMsg.MsgManager.GetCaptions("M_8300");
			oDr["FIELD_NAME"] = "FORECAST_START_DATE";
			oDs.Tables[0].Rows.Add(oDr);
			oDs.AcceptChanges();

			oDr = oDs.Tables[0].NewRow();
			oDr["CAPTION"]= WMsg.MsgManager.GetCaptions("M_13");
			oDr["FIELD_NAME"] = "FORECAST_FINISH_DATE";
			oDs.Tables[0].Rows.Add(oDr);
			oDs.AcceptChanges();

			oDr = oDs.Tables[0].NewRow();
			oDr["CAPTION"]= WMsg.MsgManager.GetCaptions("M_46");
			oDr["FIELD_NAME"] = "ACT_START_DATE";
			oDs.Tables[0].Rows.Add(oDr);
			oDs.AcceptChanges();

			oDr = oDs.Tables[0].NewRow();
			oDr["CAPTION"]= WMsg.MsgManager.GetCaptions("M_47");
			oDr["FIELD_NAME"] = "ACT_FINISH_DATE";
			oDs.Tables[0].Rows.Add(oDr);
			oDs.AcceptChanges();

			oDr = oDs.Tables[0].NewRow();
			oDr["CAPTION"]= WMsg.MsgManager.GetCaptions("M_36");
			oDr["FIELD_NAME"] = "INTR_START_DATE";
			oDs.Tables[0].Rows.Add(oDr);
			oDs.AcceptChanges();

			oDr = oDs.Tables[0].NewRow();
			oDr["CAPTION"]= WMsg.MsgManager.GetCaptions("M_37");
			oDr["FIELD_NAME"] = "INTR_FINISH_DATE";
			oDs.Tables[0].Rows.Add(oDr);
			oDs.AcceptChanges();

			oDr = oDs.Tables[0].NewRow();
			oDr["CAPTION"]= WMsg.MsgManager.GetCaptions("M_8305");
			oDr["FIELD_NAME"] = "FORCAST_DATE";
			oDs.Tables[0].Rows.Add(oDr);
			oDs.AcceptChanges();

			oDr = oDs.Tables[0].NewRow();
			oDr["CAPTION"]= WMsg.MsgManager.GetCaptions("M_8306");
			oDr["FIELD_NAME"] = "MEETING_DATE";
			oDs.Tables[0].Rows.Add(oDr);
			oDs.AcceptChanges();

			oDr = oDs.Tables[0].NewRow();
			oDr["CAPTION"]= WMsg.MsgManager.GetCaptions("M_80");
			oDr["FIELD_NAME"] = "PERCENT_COMPLETED";
			oDs.Tables[0].Rows.Add(oDr);
			oDs.AcceptChanges();

			oDr = oDs.Tables[0].NewRow();
			oDr["CAPTION"]= WMsg.MsgManager.GetCaptions("M_38");
			oDr["FIELD_NAME"] = "CUST_WEIGHTAGE";
			oDs.Tables[0].Rows.Add(oDr);
			oDs.AcceptChanges();

			oDr = oDs.Tables[0].NewRow();
			oDr["CAPTION"]= WMsg.MsgManager.GetCaptions("M_28");
			oDr["FIELD_NAME"] = "CONTRIBUTION_TO_PROJECT";
			oDs.Tables[0].Rows.Add(oDr);
			oDs.AcceptChanges();

			oDr = oDs.Tables[0].NewRow();
			oDr["CAPTION"]= WMsg.MsgManager.GetCaptions("M_41");
			oDr["FIELD_NAME"] = "BUDGETED_COST";
			oDs.Tables[0].Rows.Add(oDr);
			oDs.AcceptChanges();

			oDr = oDs.Tables[0].NewRow();
			oDr["CAPTION"]= WMsg.MsgManager.GetCaptions("M_25");
			oDr["FIELD_NAME"] = "DOC_GENEALOGY_STRING";
			oDs.Tables[0].Rows.Add(oDr);
			oDs.AcceptChanges();

			oDr = oDs.Tables[0].NewRow();
			oDr["CAPTION"]= WMsg.MsgManager.GetCaptions("M_8307");
			oDr["FIELD_NAME"] = "DOC_ORGIN_CODE";
			oDs.Tables[0].Rows.Add(oDr);
			oDs.AcceptChanges();

			oDr = oDs.Tables[0].NewRow();
			oDr["CAPTION"]= WMsg.MsgManager.GetCaptions("M_312");
			oDr["FIELD_NAME"] = "APR_REQ_CODE";
			oDs.Tables[0].Rows.Add(oDr);
			oDs.AcceptChanges();

			oDr = oDs.Tables[0].NewRow();
			oDr["CAPTION"]= WMsg.MsgManager.GetCaptions("M_44");
			oDr["FIELD_NAME"] = "APPROVED_BY";
			oDs.Tables[0].Rows.Add(oDr);
			oDs.AcceptChanges();

			oDr = oDs.Tables[0].NewRow();
			oDr["CAPTION"]= WMsg.MsgManager.GetCaptions("M_470");
			oDr["FIELD_NAME"] = "APPROVED_ON";
			oDs.Tables[0].Rows.Add(oDr);
			oDs.AcceptChanges();


			// Display and value members are set before DataSource so the binding uses them at
			// once. Binding selects the first entry and fires SelectedIndexChanged, which disables
			// export.
			cboParameter.DisplayMember = "CAPTION";
			cboParameter.ValueMember = "FIELD_NAME";
			cboParameter.DataSource = oDs.Tables[0].DefaultView;
		}

		/// <summary>
		/// Mirrors the first selected node of xtlTasks1 onto xtlTasks2 by TASK_ID and scrolls both
		/// into view. If the task exists in only one revision, or nothing is selected, the
		/// exception is swallowed and xtlTasks2 is left with no selection.
		/// </summary>
		private void SelectInTreeList()
		{
			try
			{
				// Cleared first, so only the matching node ends up selected in the right tree even
				// though it allows multi-select.
				xtlTasks2.Selection.Clear();
				if(xtlTasks1.Selection[0] != null) xtlTasks1.MakeNodeVisible(xtlTasks1.Selection[0]);
				TreeListNode oNode = xtlTasks2.FindNodeByKeyID(xtlTasks1.Selection[0][ "TASK_ID"]);
				xtlTasks2.MakeNodeVisible(oNode);
				oNode.Selected = true;
			}
			catch
			{}
		}
		#endregion //Functions
		#region Events
		/// <summary>
		/// Loads whichever tab is showing and then enables export. Any exception escaping the
		/// loaders is swallowed.
		/// </summary>
		private void btnShowIssue_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(tabWBSComp.SelectedTab == tpWBSRelease) 
				{
					// Handlers are detached while the data is rebuilt and rebound, so selection
					// sync and cell styling never run against half-filled tables. Removing before
					// adding also attaches each handler exactly once however often the button is
					// clicked; removing one that was never added does nothing.
					xtlTasks1.SelectionChanged -= new EventHandler(xtlTasks1_SelectionChanged);
					xtlTasks1.NodeCellStyle -= new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(xtlTasks1_NodeCellStyle);
					xtlTasks1.Click -= new EventHandler(xtlTasks1_Click);
					xtlTasks1.AfterExpand -= new DevExpress.XtraTreeList.NodeEventHandler(xtlTasks1_AfterExpand);
					xtlTasks1.BeforeCollapse -= new DevExpress.XtraTreeList.BeforeCollapseEventHandler(xtlTasks1_BeforeCollapse);
					xtlTasks2.NodeCellStyle -= new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(xtlTasks2_NodeCellStyle);
			
					oTools.Msg("Loading details please wait...");
					Cursor.Current = Cursors.WaitCursor;

					// Order matters: UpdateFlag marks and binds the tables Display_TaskDetails has
					// just built.
					Display_TaskDetails();

					oTools.Msg("Comparing please wait...");
					Cursor.Current = Cursors.WaitCursor;
					UpdateFlag();		

					oTools.Msg();
					Cursor.Current = Cursors.Default;

					xtlTasks1.SelectionChanged += new EventHandler(xtlTasks1_SelectionChanged);
					xtlTasks1.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(xtlTasks1_NodeCellStyle);
					xtlTasks1.Click += new EventHandler(xtlTasks1_Click);
					xtlTasks1.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(xtlTasks1_AfterExpand);
					xtlTasks1.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(xtlTasks1_BeforeCollapse);
					xtlTasks2.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(xtlTasks2_NodeCellStyle);

					// Both trees are repainted so the newly attached NodeCellStyle handlers colour
					// every row.
					xtlTasks1.Refresh();
					xtlTasks2.Refresh();
				}
				else if(tabWBSComp.SelectedTab == tpWBSParameters) 
				{
					oTools.Msg("Loading details please wait...");
					Cursor.Current = Cursors.WaitCursor;
					Display_WBSParameters();
					oTools.Msg();
					Cursor.Current = Cursors.Default;
				}
				// Export is enabled even when loading showed an error, since all three loaders
				// catch their own exceptions.
				btnExport.Enabled = true ;
            }
			catch{}
		}

		#region Toolstrip
		/// <summary>
		/// The context menu is attached to xtlTasks1 only, and this acts on that tree alone.
		/// </summary>
		private void cmiExpandAll_Click(object sender, EventArgs e)
		{
			try
			{
				xtlTasks1.ExpandAll();
			}
			catch(Exception ex)
			{try{oTools.ErrorLog(ex.ToString(), ex.Message, string.Empty,this.Name, "WorkBreakDown");}catch{}}
		}

		private void cmiCollapseAll_Click(object sender, EventArgs e)
		{
			try
			{
				xtlTasks1.CollapseAll();
			}
			catch(Exception ex)
			{try{oTools.ErrorLog(ex.ToString(), ex.Message, string.Empty,this.Name, "WorkBreakDown");}catch{}}
		}
		#endregion

		#region Treeview Events
		/// <summary>
		/// Called for each cell of the left tree and styled by its row's ROW_STATUS. DEL rows are
		/// struck through in grey and NEW rows get white text on light grey. Otherwise only cells
		/// whose field name is in the ~-separated list take the HotTrack colour.
		/// </summary>
		private void xtlTasks1_NodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
		{
			try
			{
				// Splitting TASK_NAME~ gives TASK_NAME plus an empty last entry, which matches
				// none of this tree's field names.
				string[] oSTemp = ((DevExpress.XtraTreeList.NodeEventArgs)e).Node["ROW_STATUS"].ToString().Split('~');

				if(((DevExpress.XtraTreeList.NodeEventArgs)e).Node["ROW_STATUS"].ToString() == "DEL")
				{
					e.Appearance.Font = new System.Drawing.Font(DevExpress.Utils.AppearanceObject.DefaultFont, System.Drawing.FontStyle.Strikeout);
					e.Appearance.ForeColor = Color.Gray;
				}
				else if(((DevExpress.XtraTreeList.NodeEventArgs)e).Node["ROW_STATUS"].ToString() == "NEW")
				{
					e.Appearance.BackColor = Color.LightGray;
					e.Appearance.ForeColor = Color.White;
				}
				else
				{
					foreach(string sTemp in oSTemp)
					{
						if(((DevExpress.XtraTreeList.CellEventArgs)e).Column.FieldName==sTemp)
						{
							e.Appearance.ForeColor = System.Drawing.SystemColors.HotTrack;
						}
					}
				}
			}
			catch{}
		}

		/// <summary>
		/// Same styling rules for the destination tree, read from its own rows' ROW_STATUS.
		/// </summary>
		private void xtlTasks2_NodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
		{
			try
			{
				string[] oSTemp = ((DevExpress.XtraTreeList.NodeEventArgs)e).Node["ROW_STATUS"].ToString().Split('~');

				if(((DevExpress.XtraTreeList.NodeEventArgs)e).Node["ROW_STATUS"].ToString() == "DEL")
				{
					e.Appearance.Font = new Font(DevExpress.Utils.AppearanceObject.DefaultFont, FontStyle.Strikeout);
					e.Appearance.ForeColor = Color.Gray;
				}
				else if(((DevExpress.XtraTreeList.NodeEventArgs)e).Node["ROW_STATUS"].ToString() == "NEW")
				{
					e.Appearance.BackColor = Color.LightGray;
					e.Appearance.ForeColor = Color.White;
				}
				else
				{
					foreach(string sTemp in oSTemp)
					{
						if(((DevExpress.XtraTreeList.CellEventArgs)e).Column.FieldName == sTemp)
						{
							e.Appearance.ForeColor = System.Drawing.SystemColors.HotTrack;
						}
					}
				}
			}
			catch{}
		}

		/// <summary>
		/// Fires when the selected node of xtlTasks1 changes.
		/// </summary>
		private void xtlTasks1_SelectionChanged(object sender, System.EventArgs e)
		{
			SelectInTreeList();
		}

		/// <summary>
		/// Click syncs as well, so clicking an already selected node re-applies the match in the
		/// right tree.
		/// </summary>
		private void xtlTasks1_Click(object sender, System.EventArgs e)
		{
			SelectInTreeList();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Expands the matching TASK_ID node in xtlTasks2. A task missing there gives a null node,
		/// and the error is swallowed.
		/// </summary>
		private void xtlTasks1_AfterExpand(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
		{
			try
			{
				xtlTasks2.Selection.Clear();
				TreeListNode oNode = xtlTasks2.FindNodeByKeyID(e.Node["TASK_ID"]);
				oNode.Expanded = true;
			}
			catch{}
		}


		/// <summary>
		/// Collapses the matching TASK_ID node in xtlTasks2 as xtlTasks1 starts collapsing its own.
		/// A missing node is ignored the same way.
		/// </summary>
		private void xtlTasks1_BeforeCollapse(object sender, DevExpress.XtraTreeList.BeforeCollapseEventArgs e)
		{
			try
			{
				xtlTasks2.Selection.Clear();
				TreeListNode oNode = xtlTasks2.FindNodeByKeyID(((DevExpress.XtraTreeList.NodeEventArgs)e).Node["TASK_ID"]);
				oNode.Expanded = false;
			}
			catch{}//BeforeCollapse
		}

		#endregion

		#endregion //Events
		#region Security and Localisation
		/// <summary>
		/// Sets local date formats, hides part columns, starts CWEI integration and shows the
		/// dashboard button when that integration is on. Localise runs after the try block, so it
		/// still runs when an earlier step throws.
		/// </summary>
		private void frmCompOldWBS_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Replaces the fixed format set in InitializeComponent on xtlTasks1's date columns
				// with the user's local format. The matching columns of xtlTasks2 are not changed
				// here.
				tlcActFinishDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
				tlcActFinishDate.Format.FormatString =oTools.sLocalDateTimeFormat;
				tlcActStartDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
				tlcActStartDate.Format.FormatString =oTools.sLocalDateTimeFormat;
				tlcBaselineFinish.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
				tlcBaselineFinish.Format.FormatString =oTools.sLocalDateTimeFormat;
				tlcBaselineStart.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
				tlcBaselineStart.Format.FormatString =oTools.sLocalDateTimeFormat;
				tlcForecast.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
				tlcForecast.Format.FormatString =oTools.sLocalDateTimeFormat;
				tlcMeetingDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
				tlcMeetingDate.Format.FormatString =oTools.sLocalDateTimeFormat;
				tlcSchFinishDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
				tlcSchFinishDate.Format.FormatString =oTools.sLocalDateTimeFormat;
				tlcSchStartDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
				tlcSchStartDate.Format.FormatString =oTools.sLocalDateTimeFormat;
				tlcIntFinishDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
				tlcIntFinishDate.Format.FormatString =oTools.sLocalDateTimeFormat;
				tlcIntStartDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
				tlcIntStartDate.Format.FormatString =oTools.sLocalDateTimeFormat;
				#region IntegratePart
				// Part genealogy columns are hidden in both trees when part integration is off.
				// FormatDataset drops the same column from exports in that case.
				if(oTools.IntegratePart == 0)
				{
					tlcPartGenealogy.VisibleIndex = -1;
					tlcPartGenString.VisibleIndex = -1;
				}
				#endregion
				
				#region IntegrateCWEI
				CWEIManager objCWEIMgr=null;
				object customParent=null;
				objCWEIMgr=new CWEIManager(ref oTools);
				customParent=this;
				string message=string.Empty;
				// The return value is compared, but nothing happens when initialisation does not
				// return 1.
				if(objCWEIMgr.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name,
					this.Name,ref customParent,ref message) != 1)
				{

				}
				#endregion

				#region IntegrateDashboard

				// Hidden first, then shown only when the dashboard switch is 1.
				btnShowDashBoard.Visible = false;
                if(oTools.IntegrateDashboard==1) 
                    btnShowDashBoard.Visible = true;
                else
                    btnShowDashBoard.Visible = false;

				#endregion
			}
			catch(Exception oE)
			{try{oTools.ErrorLog(oE.ToString(), oE.Message, "", this.Name, "WorkBreakDown");}catch{}}
			Localise();
		}

		/// <summary>
		/// Exports the current tab through ExportToExcel. Only a failure that left a non-empty sErr
		/// is shown; a failure without a message stays silent.
		/// </summary>
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				string sErr = string.Empty; 
				if(ExportToExcel(ref sErr) != CEnum.ReturnCodes.Successful)
				{
					if(sErr.Length>0)
					{
						throw new Exception(sErr);
					}
				}
				Cursor.Current = Cursors.Default;
			}
			catch(Exception oE)
			{
				MessageBox.Show(oE.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				try{oTools.ErrorLog(oE.ToString(), oE.Message," ", this.Name," WBS");}catch{}
				Cursor.Current = Cursors.Default;

			}
			finally{}
			
		}

		/// <summary>
		/// Hands the form to CGuiApi for UI customisation keyed by this assembly's name. The result
		/// and any exception are ignored.
		/// </summary>
		private void Localise()
		{
			CGuiApi oCWorkManager = new CGuiApi();
			System.Windows.Forms.Form oForm = null;
			string sErr = string.Empty;
			try
			{
				oForm = this;
				if(oCWorkManager.CustomiseUI(Assembly.GetExecutingAssembly().GetName().Name, ref oForm, ref sErr)!=1)
				{
					return;
				}
			}
			catch{}
		}

		#endregion

		#region Export
		/// <summary>
		/// Writes the current tab's data to an Excel file and opens it. It works on a copy, so the
		/// tables bound to the trees keep their columns and names. It returns Successful even when
		/// nothing was written; on an exception it logs and returns Failure with whatever sErr a
		/// helper set.
		/// </summary>
		private WBizLogics.CEnum.ReturnCodes ExportToExcel( ref string sErr)
		{
			AppLink.ExcelInterface oExportTool = new AppLink.ExcelInterface(ref oTools);
			WBizLogics.CEnum.ReturnCodes iRetVal = WBizLogics.CEnum.ReturnCodes.Failure;
			DataSet oDSExpImp = null;
			string sWbsRefNo = string.Empty;
			try
			{
				if(tabWBSComp.SelectedTab == tpWBSRelease)
				{
					// Both comparison tables must exist, so nothing is written until btnShowIssue
					// has loaded the release tab at least once.
					if(oDsOldSch != null && oDsOldSch.Tables.Count > 1)
					{
						oDSExpImp = new DataSet();
						oDSExpImp = oDsOldSch.Copy();
						oDSExpImp.Tables[0].PrimaryKey	= null;
						oDSExpImp.Tables[1].PrimaryKey	= null;
						// Text columns that FormatDataset fills with readable values before it
						// drops the coded originals.
						oDSExpImp.Tables[0].Columns.Add(new System.Data.DataColumn("TSK_PRIORITY", typeof(string)));
						oDSExpImp.Tables[1].Columns.Add(new System.Data.DataColumn("TSK_PRIORITY", typeof(string)));
						oDSExpImp.Tables[0].Columns.Add(new System.Data.DataColumn("MILESTONE", typeof(string)));
						oDSExpImp.Tables[1].Columns.Add(new System.Data.DataColumn("MILESTONE", typeof(string)));
						oDSExpImp.Tables[0].Columns.Add(new System.Data.DataColumn("CUST_SCH", typeof(string)));
						oDSExpImp.Tables[1].Columns.Add(new System.Data.DataColumn("CUST_SCH", typeof(string)));
						oDSExpImp.Tables[0].Columns.Add(new System.Data.DataColumn("DOCUMENT_TASK", typeof(string)));
						oDSExpImp.Tables[1].Columns.Add(new System.Data.DataColumn("DOCUMENT_TASK", typeof(string)));
						oDSExpImp.Tables[1].Columns.Add(new System.Data.DataColumn("TASK_REVSION_NO", typeof(string)));
						oDSExpImp.Tables[0].Columns.Add(new System.Data.DataColumn("TASK_REVSION_NO", typeof(string)));
						// Read before FormatDataset removes WBS_REF_NO. An empty source table
						// throws here and ends in Failure with an empty sErr.
						sWbsRefNo = oDSExpImp.Tables[0].Rows[0]["WBS_REF_NO"].ToString();
						if(FormatDataset(ref oDSExpImp,ref sErr) != CEnum.ReturnCodes.Successful)
						{
							throw new Exception(sErr);
						}

						// Each sheet header is the revision number, a catalog caption and that
						// revision's REVISED_ON text. A result of 0 or less is treated as failure.
						if(oExportTool.WriteToExcel(oDSExpImp, ref sErr, cboSource.Text.ToString() + WMsg.MsgManager.GetCaptions("M_8298") + txtRevisedonsource.Text,
							cboDestination.Text + WMsg.MsgManager.GetCaptions("M_8298") + txtRevisedondestination.Text, sWbsRefNo.ToString()) <= 0)
						{
							throw new Exception(sErr);
						}
						// The written file's path is passed to frmWBSMain's
						// OpenFile_FolderOptions.
						string sFilePath = oExportTool.sFileName.ToString().Trim();
						frmWBSMain oForm = new frmWBSMain(ref oTools);
						oForm.OpenFile_FolderOptions(sFilePath);
					}
				}
				else if(tabWBSComp.SelectedTab == tpWBSParameters)
				{
					if(oDsWBSParam != null && oDsWBSParam.Tables.Count > 0)
					{
						if(oDsWBSParam.Tables[0].Rows.Count > 0)
						{
							oDSExpImp = new DataSet();
							oDSExpImp = oDsWBSParam.Copy();
							oDSExpImp.Tables[0].PrimaryKey = null;
							// Read before WBS_REF_NO is removed below.
							sWbsRefNo = oDSExpImp.Tables[0].Rows[0]["WBS_REF_NO"].ToString();

							#region Caption change
							if(oDSExpImp.Tables[0].Columns.Contains("TASK_NAME") == true)
							{
								oDSExpImp.Tables[0].Columns["TASK_NAME"].ColumnName = WMsg.MsgManager.GetCaptions("M_6");
							}
							if(oDSExpImp.Tables[0].Columns.Contains("GENEALOGY_STRING") == true)
							{
								oDSExpImp.Tables[0].Columns["GENEALOGY_STRING"].ColumnName = WMsg.MsgManager.GetCaptions("M_20");
							}
							#endregion
							#region Remove Columns
							if(oDSExpImp.Tables[0].Columns.Contains("WBS_REF_NO") == true)
							{
								oDSExpImp.Tables[0].Columns.Remove("WBS_REF_NO");
							}
							if(oDSExpImp.Tables[0].Columns.Contains("PARENT_ID") == true)
							{
								oDSExpImp.Tables[0].Columns.Remove("PARENT_ID");
							}
							if(oDSExpImp.Tables[0].Columns.Contains("TASK_ID") == true)
							{
								oDSExpImp.Tables[0].Columns["TASK_ID"].ColumnName = WMsg.MsgManager.GetCaptions("M_500");
							}
							if(oDSExpImp.Tables[0].Columns.Contains("TASK_REVNO") == true)
							{
								oDSExpImp.Tables[0].Columns.Remove("TASK_REVNO");
							}
							if(oDSExpImp.Tables[0].Columns.Contains("DOC_GENO_KEY") == true)
							{
								oDSExpImp.Tables[0].Columns.Remove("DOC_GENO_KEY");
							}
							if(oDSExpImp.Tables[0].Columns.Contains("GENO_KEY") == true)
							{
								oDSExpImp.Tables[0].Columns.Remove("GENO_KEY");
							}
							if(oDSExpImp.Tables[0].Columns.Contains("DOC_GENEALOGY_STRING") == true)
							{
								oDSExpImp.Tables[0].Columns.Remove("DOC_GENEALOGY_STRING");
							}
							#endregion
							oDSExpImp.AcceptChanges();
							// Only table 0 is written, titled with the chosen parameter's caption.
							if(oExportTool.WriteToExcel(oDSExpImp.Tables[0], ref sErr, cboParameter.Text.ToString(), sWbsRefNo.ToString()) <= 0)
							{
								throw new Exception(sErr);
							}
							string sFilePath = oExportTool.sFileName.ToString().Trim();
							frmWBSMain oForm = new frmWBSMain(ref oTools);
							oForm.OpenFile_FolderOptions(sFilePath);
						}
					}
				}
				return iRetVal = CEnum.ReturnCodes.Successful;
			}
			catch(Exception oE)
			{
				oTools.ErrorLog(oE.ToString(), oE.Message, "", this.Name, "WBS");
				return iRetVal;
			}
			finally
			{oExportTool = null;oDSExpImp = null;}
		}	

		/// <summary>
		/// Formatting Dataset
		/// </summary>
		/// <param name="oDsExp"></param>
		/// <param name="sErr"></param>
		/// <returns></returns>
		private WBizLogics.CEnum.ReturnCodes FormatDataset(ref DataSet oDsExp, ref string sErr)
		{
			// Turns both comparison tables into export form. It fills the added text columns from
			// coded values, drops internal columns and renames the rest to catalog captions. It
			// works in place on the caller's copy, and a table with no rows is left with its
			// original columns and names.
			WBizLogics.CEnum.ReturnCodes iRetVal = WBizLogics.CEnum.ReturnCodes.Failure;
			string[] sArr= new string[20];
			string sSqlString = string.Empty;
			try
			{
				// Comma-separated list of column names to remove from each table after the
				// readable values are filled.
				sSqlString = "WBS_REF_NO,TASK_REVNO,IS_MILESTONE,IS_CUST_SCH,IS_DOCUMENTTASK,PRIORITY,GENO_KEY,DOC_GENO_KEY,PARENT_ID,SLNO1,STATUS,ORDER_ID,WBS_ID,STATUS_UPDATE_METHOD,IS_EXPORTABLE,IS_SUMMARY,KEY_TASK_ID,CHECKLIST_ID,WF_TEAM_ID,DOC_ORGIN_CODE,APR_REQ_CODE,TASK_CHAR_GROUP_ID," +
					"LAST_EDITED_BY,SYSTEM_ID_ID,APP_STATUS_CODE,LAST_EDITED_ON,RECIVE_BACK_ON,APPROVED_ON,CLOSED_BY,CLOSED_ON,CATE_CODE,DOC_TYPE_CODE,IS_DELAYED,TASK_LEVEL,SI_NO,GROUP_CODE,UOM,QTY,PART_NO,GROUP_DESC,PART_DESCR,DOC_PIN,WBS_REVNO";
				
				#region IntegratePAPI
				if(oTools.IntegratePart == 0)
				{
					// Part genealogy is dropped as well when part integration is off, matching the
					// hidden tree columns.
					sSqlString = sSqlString + ",PART_GENEALOGY_STRING";
				}
				#endregion
				sArr = sSqlString.Split(',');
				if(oDsExp.Tables[0].Rows.Count > 0)
				{
					foreach(DataRow dr in oDsExp.Tables[0].Rows)
					{
						// Every readable value is taken before the removal loop, because
						// TASK_REVNO, PRIORITY and the IS_ flags are all in the drop list.
						dr["TASK_REVSION_NO"] = dr["TASK_REVNO"].ToString();
						#region Priority
						if(dr["PRIORITY"] != System.DBNull.Value && !dr["PRIORITY"].ToString().Equals(string.Empty))
						{
							// Priority codes map 0 to Medium, 1 to Low and 2 to High. Any other
							// number leaves TSK_PRIORITY empty, and a non-numeric value throws,
							// ending in Failure.
							if(Convert.ToInt32(dr["PRIORITY"].ToString()) == 0)
							{
								dr["TSK_PRIORITY"]="Medium";
							}
							if(Convert.ToInt32(dr["PRIORITY"].ToString()) == 1)
							{
								dr["TSK_PRIORITY"]="Low";
							}
							if(Convert.ToInt32(dr["PRIORITY"].ToString()) == 2)
							{
								dr["TSK_PRIORITY"]="High";
							}
						}
						#endregion
						#region MileStone
						if(dr["IS_MILESTONE"] != System.DBNull.Value && !dr["IS_MILESTONE"].ToString().Equals(string.Empty))
						{
							// Flags map 0 to No and 1 to Yes. Other values leave the text column
							// empty.
							if(Convert.ToInt32(dr["IS_MILESTONE"].ToString()) == 0)
							{
								dr["MILESTONE"]="No";
							}
							if(Convert.ToInt32(dr["IS_MILESTONE"].ToString()) == 1)
							{
								dr["MILESTONE"]="Yes";
							}
						}
						#endregion
						#region Customer Schedule Task
						if(dr["IS_CUST_SCH"] != System.DBNull.Value && !dr["IS_CUST_SCH"].ToString().Equals(string.Empty))
						{
							if(Convert.ToInt32(dr["IS_CUST_SCH"].ToString()) == 0)
							{
								dr["CUST_SCH"]="No";
							}
							if(Convert.ToInt32(dr["IS_CUST_SCH"].ToString()) == 1)
							{
								dr["CUST_SCH"]="Yes";
							}
						}
						#endregion
						#region Document Task
						if(dr["IS_DOCUMENTTASK"] != System.DBNull.Value && !dr["IS_DOCUMENTTASK"].ToString().Equals(string.Empty))
						{
							if(Convert.ToInt32(dr["IS_DOCUMENTTASK"].ToString()) == 0)
							{
								dr["DOCUMENT_TASK"]="No";
							}
							if(Convert.ToInt32(dr["IS_DOCUMENTTASK"].ToString()) == 1)
							{
								dr["DOCUMENT_TASK"]="Yes";
							}
						}
						#endregion
					}
					oDsExp.AcceptChanges();
					// Names not present in the table are skipped, so the list may name columns a
					// revision does not return.
					foreach(string sValue in sArr)
					{
						if(oDsExp.Tables[0].Columns.Contains(sValue.ToString()) == true)
						{
							oDsExp.Tables[0].Columns.Remove(sValue.ToString());
						}
					}
				
					#region ColumnChanges
					// Renames use the message catalog. A caption equal to a name already in the
					// table makes the rename throw, which ends in Failure.
					if(oDsExp.Tables[0].Columns.Contains("TASK_ID") == true)
					{
						oDsExp.Tables[0].Columns["TASK_ID"].ColumnName = WMsg.MsgManager.GetCaptions("M_8299");
					}
					if(oDsExp.Tables[0].Columns.Contains("TASK_NAME") == true)
					{
						oDsExp.Tables[0].Columns["TASK_NAME"].ColumnName = WMsg.MsgManager.GetCaptions("M_8222");
					}
					if(oDsExp.Tables[0].Columns.Contains("TASK_CODE") == true)
					{
						oDsExp.Tables[0].Columns["TASK_CODE"].ColumnName = WMsg.MsgManager.GetCaptions("M_7");
					}
					if(oDsExp.Tables[0].Columns.Contains("TASK_REVSION_NO") == true)
					{
						oDsExp.Tables[0].Columns["TASK_REVSION_NO"].ColumnName = WMsg.MsgManager.GetCaptions("M_179");
					}
					if(oDsExp.Tables[0].Columns.Contains("FORECAST_START_DATE") == true)
					{
						oDsExp.Tables[0].Columns["FORECAST_START_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_8300");
					}
					if(oDsExp.Tables[0].Columns.Contains("FORECAST_FINISH_DATE") == true)
					{
						oDsExp.Tables[0].Columns["FORECAST_FINISH_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_13");
					}
					if(oDsExp.Tables[0].Columns.Contains("ACT_START_DATE") == true)
					{
						oDsExp.Tables[0].Columns["ACT_START_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_46");
					}
					if(oDsExp.Tables[0].Columns.Contains("ACT_FINISH_DATE") == true)
					{
						oDsExp.Tables[0].Columns["ACT_FINISH_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_47");
					}
					if(oDsExp.Tables[0].Columns.Contains("FORCAST_DATE") == true)
					{
						oDsExp.Tables[0].Columns["FORCAST_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_386");
					}
					if(oDsExp.Tables[0].Columns.Contains("MEETING_DATE") == true)
					{
						oDsExp.Tables[0].Columns["MEETING_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_409");
					}
					if(oDsExp.Tables[0].Columns.Contains("INTR_START_DATE") == true)
					{
						oDsExp.Tables[0].Columns["INTR_START_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_36");
					}
					if(oDsExp.Tables[0].Columns.Contains("INTR_FINISH_DATE") == true)
					{
						oDsExp.Tables[0].Columns["INTR_FINISH_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_37");
					}
					if(oDsExp.Tables[0].Columns.Contains("WORK_PERCENT") == true)
					{
						oDsExp.Tables[0].Columns["WORK_PERCENT"].ColumnName = WMsg.MsgManager.GetCaptions("M_17");
					}
					if(oDsExp.Tables[0].Columns.Contains("PERCENT_COMPLETED") == true)
					{
						oDsExp.Tables[0].Columns["PERCENT_COMPLETED"].ColumnName = WMsg.MsgManager.GetCaptions("M_80");
					}
					if(oDsExp.Tables[0].Columns.Contains("REMARKS") == true)
					{
						oDsExp.Tables[0].Columns["REMARKS"].ColumnName = WMsg.MsgManager.GetCaptions("M_39");
					}
					if(oDsExp.Tables[0].Columns.Contains("WF_TEAM_NAME") == true)
					{
						oDsExp.Tables[0].Columns["WF_TEAM_NAME"].ColumnName = WMsg.MsgManager.GetCaptions("M_579");
					}
					if(oDsExp.Tables[0].Columns.Contains("TSK_PRIORITY") == true)
					{
						oDsExp.Tables[0].Columns["TSK_PRIORITY"].ColumnName = WMsg.MsgManager.GetCaptions("M_125");
					}
					if(oDsExp.Tables[0].Columns.Contains("MILESTONE") == true)
					{
						oDsExp.Tables[0].Columns["MILESTONE"].ColumnName = WMsg.MsgManager.GetCaptions("M_8302");
					}
					if(oDsExp.Tables[0].Columns.Contains("CUST_SCH") == true)
					{
						oDsExp.Tables[0].Columns["CUST_SCH"].ColumnName = WMsg.MsgManager.GetCaptions("M_396");
					}
					if(oDsExp.Tables[0].Columns.Contains("DOCUMENT_TASK") == true)
					{
						oDsExp.Tables[0].Columns["DOCUMENT_TASK"].ColumnName = WMsg.MsgManager.GetCaptions("M_8303");
					}
					if(oDsExp.Tables[0].Columns.Contains("CUST_WEIGHTAGE") == true)
					{
						oDsExp.Tables[0].Columns["CUST_WEIGHTAGE"].ColumnName = WMsg.MsgManager.GetCaptions("M_38");
					}
					if(oDsExp.Tables[0].Columns.Contains("CONTRIBUTION_TO_PROJECT") == true)
					{
						oDsExp.Tables[0].Columns["CONTRIBUTION_TO_PROJECT"].ColumnName = WMsg.MsgManager.GetCaptions("M_28");
					}
					if(oDsExp.Tables[0].Columns.Contains("BUDGETED_COST") == true)
					{
						oDsExp.Tables[0].Columns["BUDGETED_COST"].ColumnName = WMsg.MsgManager.GetCaptions("M_41");
					}
					if(oDsExp.Tables[0].Columns.Contains("PRIORITY") == true)
					{
						oDsExp.Tables[0].Columns["PRIORITY"].ColumnName = WMsg.MsgManager.GetCaptions("M_125");
					}
					if(oDsExp.Tables[0].Columns.Contains("BASELINE_START_DATE") == true)
					{
						oDsExp.Tables[0].Columns["BASELINE_START_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_42");
					}
					if(oDsExp.Tables[0].Columns.Contains("BASELINE_FINISH_DATE") == true)
					{
						oDsExp.Tables[0].Columns["BASELINE_FINISH_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_43");
					}
					if(oDsExp.Tables[0].Columns.Contains("BASELINE_DURATION") == true)
					{
						oDsExp.Tables[0].Columns["BASELINE_DURATION"].ColumnName = WMsg.MsgManager.GetCaptions("M_320");
					}
					if(oDsExp.Tables[0].Columns.Contains("APPROVED_BY") == true)
					{
						oDsExp.Tables[0].Columns["APPROVED_BY"].ColumnName = WMsg.MsgManager.GetCaptions("M_44");
					}
					if(oDsExp.Tables[0].Columns.Contains("APR_REQ_DESC") == true)
					{
						oDsExp.Tables[0].Columns["APR_REQ_DESC"].ColumnName = WMsg.MsgManager.GetCaptions("M_312");
					}
					if(oDsExp.Tables[0].Columns.Contains("DOC_ORG_DESC") == true)
					{
						oDsExp.Tables[0].Columns["DOC_ORG_DESC"].ColumnName = WMsg.MsgManager.GetCaptions("M_8115");
					}
					if(oDsExp.Tables[0].Columns.Contains("ORGIN_NAME_CODE") == true)
					{
						oDsExp.Tables[0].Columns["ORGIN_NAME_CODE"].ColumnName = WMsg.MsgManager.GetCaptions("M_32");
					}
					if(oDsExp.Tables[0].Columns.Contains("DOC_NO") == true)
					{
						oDsExp.Tables[0].Columns["DOC_NO"].ColumnName = WMsg.MsgManager.GetCaptions("M_8106");
					}
					if(oDsExp.Tables[0].Columns.Contains("REVISED_ON") == true)
					{
						oDsExp.Tables[0].Columns["REVISED_ON"].ColumnName = WMsg.MsgManager.GetCaptions("M_8304");
					}
					if(oDsExp.Tables[0].Columns.Contains("GENEALOGY_STRING") == true)
					{
						oDsExp.Tables[0].Columns["GENEALOGY_STRING"].ColumnName = WMsg.MsgManager.GetCaptions("M_20");
					}
					if(oDsExp.Tables[0].Columns.Contains("DOC_GENEALOGY_STRING") == true)
					{
						oDsExp.Tables[0].Columns["DOC_GENEALOGY_STRING"].ColumnName = WMsg.MsgManager.GetCaptions("M_25");
					}
					if(oDsExp.Tables[0].Columns.Contains("PART_GENEALOGY_STRING") == true)
					{
						oDsExp.Tables[0].Columns["PART_GENEALOGY_STRING"].ColumnName = WMsg.MsgManager.GetCaptions("M_29");
					}
					#endregion
				}
				// Same filling, removal and renaming for the destination table.
				if(oDsExp.Tables[1].Rows.Count > 0)
				{
					foreach(DataRow dr in oDsExp.Tables[1].Rows)
					{
						dr["TASK_REVSION_NO"] = dr["TASK_REVNO"].ToString();
						#region Priority
						if(dr["PRIORITY"] != System.DBNull.Value && !dr["PRIORITY"].ToString().Equals(string.Empty))
						{
							if(Convert.ToInt32(dr["PRIORITY"].ToString()) == 0)
							{
								dr["TSK_PRIORITY"]="Medium";
							}
							if(Convert.ToInt32(dr["PRIORITY"].ToString()) == 1)
							{
								dr["TSK_PRIORITY"]="Low";
							}
							if(Convert.ToInt32(dr["PRIORITY"].ToString()) == 2)
							{
								dr["TSK_PRIORITY"]="High";
							}
						}
						#endregion
						#region MileStone
						if(dr["IS_MILESTONE"] != System.DBNull.Value && !dr["IS_MILESTONE"].ToString().Equals(string.Empty))
						{
							if(Convert.ToInt32(dr["IS_MILESTONE"].ToString()) == 0)
							{
								dr["MILESTONE"]="No";
							}
							if(Convert.ToInt32(dr["IS_MILESTONE"].ToString()) == 1)
							{
								dr["MILESTONE"]="Yes";
							}
						}
						#endregion
						#region Customer Schedule Task
						if(dr["IS_CUST_SCH"] != System.DBNull.Value && !dr["IS_CUST_SCH"].ToString().Equals(string.Empty))
						{
							if(Convert.ToInt32(dr["IS_CUST_SCH"].ToString()) == 0)
							{
								dr["CUST_SCH"]="No";
							}
							if(Convert.ToInt32(dr["IS_CUST_SCH"].ToString()) == 1)
							{
								dr["CUST_SCH"]="Yes";
							}
						}
						#endregion
						#region Document Task
						if(dr["IS_DOCUMENTTASK"] != System.DBNull.Value && !dr["IS_DOCUMENTTASK"].ToString().Equals(string.Empty))
						{
							if(Convert.ToInt32(dr["IS_DOCUMENTTASK"].ToString()) == 0)
							{
								dr["DOCUMENT_TASK"]="No";
							}
							if(Convert.ToInt32(dr["IS_DOCUMENTTASK"].ToString()) == 1)
							{
								dr["DOCUMENT_TASK"]="Yes";
							}
						}
						#endregion
					}

					oDsExp.AcceptChanges();
					foreach(string sValue in sArr)
					{
						if(oDsExp.Tables[1].Columns.Contains(sValue.ToString()) == true)
						{
							oDsExp.Tables[1].Columns.Remove(sValue.ToString());
						}
					}

					#region ColumnChanges
					if(oDsExp.Tables[1].Columns.Contains("TASK_ID") == true)
					{
						oDsExp.Tables[1].Columns["TASK_ID"].ColumnName = WMsg.MsgManager.GetCaptions("M_8299");
					}
					if(oDsExp.Tables[1].Columns.Contains("TASK_NAME") == true)
					{
						oDsExp.Tables[1].Columns["TASK_NAME"].ColumnName = WMsg.MsgManager.GetCaptions("M_8222");
					}
					if(oDsExp.Tables[1].Columns.Contains("TASK_CODE") == true)
					{
						oDsExp.Tables[1].Columns["TASK_CODE"].ColumnName = WMsg.MsgManager.GetCaptions("M_7");
					}
					if(oDsExp.Tables[1].Columns.Contains("TASK_REVSION_NO") == true)
					{
						oDsExp.Tables[1].Columns["TASK_REVSION_NO"].ColumnName = WMsg.MsgManager.GetCaptions("M_179");
					}
					if(oDsExp.Tables[1].Columns.Contains("FORECAST_START_DATE") == true)
					{
						oDsExp.Tables[1].Columns["FORECAST_START_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_8300");
					}
					if(oDsExp.Tables[1].Columns.Contains("FORECAST_FINISH_DATE") == true)
					{
						oDsExp.Tables[1].Columns["FORECAST_FINISH_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_13");
					}
					if(oDsExp.Tables[1].Columns.Contains("ACT_START_DATE") == true)
					{
						oDsExp.Tables[1].Columns["ACT_START_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_46");
					}
					if(oDsExp.Tables[1].Columns.Contains("ACT_FINISH_DATE") == true)
					{
						oDsExp.Tables[1].Columns["ACT_FINISH_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_47");
					}
					if(oDsExp.Tables[1].Columns.Contains("FORCAST_DATE") == true)
					{
						oDsExp.Tables[1].Columns["FORCAST_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_386");
					}
					if(oDsExp.Tables[1].Columns.Contains("MEETING_DATE") == true)
					{
						oDsExp.Tables[1].Columns["MEETING_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_409");
					}
					if(oDsExp.Tables[1].Columns.Contains("INTR_START_DATE") == true)
					{
						oDsExp.Tables[1].Columns["INTR_START_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_36");
					}
					if(oDsExp.Tables[1].Columns.Contains("INTR_FINISH_DATE") == true)
					{
						oDsExp.Tables[1].Columns["INTR_FINISH_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_37");
					}
					if(oDsExp.Tables[1].Columns.Contains("WORK_PERCENT") == true)
					{
						oDsExp.Tables[1].Columns["WORK_PERCENT"].ColumnName = WMsg.MsgManager.GetCaptions("M_17");
					}
					if(oDsExp.Tables[1].Columns.Contains("PERCENT_COMPLETED") == true)
					{
						oDsExp.Tables[1].Columns["PERCENT_COMPLETED"].ColumnName = WMsg.MsgManager.GetCaptions("M_80");
					}
					if(oDsExp.Tables[1].Columns.Contains("REMARKS") == true)
					{
						oDsExp.Tables[1].Columns["REMARKS"].ColumnName = WMsg.MsgManager.GetCaptions("M_39");
					}
					if(oDsExp.Tables[1].Columns.Contains("WF_TEAM_NAME") == true)
					{
						oDsExp.Tables[1].Columns["WF_TEAM_NAME"].ColumnName = WMsg.MsgManager.GetCaptions("M_579");
					}
					if(oDsExp.Tables[1].Columns.Contains("TSK_PRIORITY") == true)
					{
						oDsExp.Tables[1].Columns["TSK_PRIORITY"].ColumnName = WMsg.MsgManager.GetCaptions("M_125");
					}
					if(oDsExp.Tables[1].Columns.Contains("MILESTONE") == true)
					{
						oDsExp.Tables[1].Columns["MILESTONE"].ColumnName = WMsg.MsgManager.GetCaptions("M_8302");
					}
					if(oDsExp.Tables[1].Columns.Contains("CUST_SCH") == true)
					{
						oDsExp.Tables[1].Columns["CUST_SCH"].ColumnName = WMsg.MsgManager.GetCaptions("M_396");
					}
					if(oDsExp.Tables[1].Columns.Contains("DOCUMENT_TASK") == true)
					{
						oDsExp.Tables[1].Columns["DOCUMENT_TASK"].ColumnName = WMsg.MsgManager.GetCaptions("M_8303");
					}
					if(oDsExp.Tables[1].Columns.Contains("CUST_WEIGHTAGE") == true)
					{
						oDsExp.Tables[1].Columns["CUST_WEIGHTAGE"].ColumnName = WMsg.MsgManager.GetCaptions("M_38");
					}
					if(oDsExp.Tables[1].Columns.Contains("CONTRIBUTION_TO_PROJECT") == true)
					{
						oDsExp.Tables[1].Columns["CONTRIBUTION_TO_PROJECT"].ColumnName = WMsg.MsgManager.GetCaptions("M_28");
					}
					if(oDsExp.Tables[1].Columns.Contains("BUDGETED_COST") == true)
					{
						oDsExp.Tables[1].Columns["BUDGETED_COST"].ColumnName = WMsg.MsgManager.GetCaptions("M_41");
					}
					if(oDsExp.Tables[1].Columns.Contains("PRIORITY") == true)
					{
						oDsExp.Tables[1].Columns["PRIORITY"].ColumnName = WMsg.MsgManager.GetCaptions("M_125");
					}
					if(oDsExp.Tables[1].Columns.Contains("BASELINE_START_DATE") == true)
					{
						oDsExp.Tables[1].Columns["BASELINE_START_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_42");
					}
					if(oDsExp.Tables[1].Columns.Contains("BASELINE_FINISH_DATE") == true)
					{
						oDsExp.Tables[1].Columns["BASELINE_FINISH_DATE"].ColumnName = WMsg.MsgManager.GetCaptions("M_43");
					}
					if(oDsExp.Tables[1].Columns.Contains("BASELINE_DURATION") == true)
					{
						oDsExp.Tables[1].Columns["BASELINE_DURATION"].ColumnName = WMsg.MsgManager.GetCaptions("M_320");
					}
					if(oDsExp.Tables[1].Columns.Contains("APPROVED_BY") == true)
					{
						oDsExp.Tables[1].Columns["APPROVED_BY"].ColumnName = WMsg.MsgManager.GetCaptions("M_44");
					}
					if(oDsExp.Tables[1].Columns.Contains("APR_REQ_DESC") == true)
					{
						oDsExp.Tables[1].Columns["APR_REQ_DESC"].ColumnName = WMsg.MsgManager.GetCaptions("M_312");
					}
					if(oDsExp.Tables[1].Columns.Contains("DOC_ORG_DESC") == true)
					{
						oDsExp.Tables[1].Columns["DOC_ORG_DESC"].ColumnName = WMsg.MsgManager.GetCaptions("M_8115");
					}
					if(oDsExp.Tables[1].Columns.Contains("ORGIN_NAME_CODE") == true)
					{
						oDsExp.Tables[1].Columns["ORGIN_NAME_CODE"].ColumnName = WMsg.MsgManager.GetCaptions("M_32");
					}
					if(oDsExp.Tables[1].Columns.Contains("DOC_NO") == true)
					{
						oDsExp.Tables[1].Columns["DOC_NO"].ColumnName = WMsg.MsgManager.GetCaptions("M_8106");
					}
					if(oDsExp.Tables[1].Columns.Contains("REVISED_ON") == true)
					{
						oDsExp.Tables[1].Columns["REVISED_ON"].ColumnName = WMsg.MsgManager.GetCaptions("M_8304");
					}
					if(oDsExp.Tables[1].Columns.Contains("GENEALOGY_STRING") == true)
					{
						oDsExp.Tables[1].Columns["GENEALOGY_STRING"].ColumnName = WMsg.MsgManager.GetCaptions("M_20");
					}
					if(oDsExp.Tables[1].Columns.Contains("DOC_GENEALOGY_STRING") == true)
					{
						oDsExp.Tables[1].Columns["DOC_GENEALOGY_STRING"].ColumnName = WMsg.MsgManager.GetCaptions("M_25");
					}
					if(oDsExp.Tables[1].Columns.Contains("PART_GENEALOGY_STRING") == true)
					{
						oDsExp.Tables[1].Columns["PART_GENEALOGY_STRING"].ColumnName = WMsg.MsgManager.GetCaptions("M_29");
					}
					#endregion
				}

				oDsExp.AcceptChanges();
				return iRetVal = CEnum.ReturnCodes.Successful;
			}
			catch(Exception oE)
			{
				// Errors while logging are swallowed. The caller gets Failure, with sErr
				// unchanged.
				try{oTools.ErrorLog(oE.ToString(), oE.Message, " ", this.Name, " WBS");}catch{}
				Cursor.Current = Cursors.Default;
				return iRetVal;
			}
			finally
			{sArr = null;}
		}	
		#endregion

		/// <summary>
		/// A new parameter makes the loaded ISSUE columns stale, while the export title uses the
		/// combo's current text. Export therefore stays off until btnShowIssue reloads the tab.
		/// </summary>
		private void cboParameter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				btnExport.Enabled = false; 
			}
			catch(Exception){}
			finally{}
		}

		/// <summary>
		///  Source IsLatest ValueChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cboSource_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataRowView drv;
			try
			{
				// Export is disabled because the loaded comparison no longer matches the selected
				// revision.
				btnExport.Enabled = false; 
				drv = (DataRowView)cboSource.SelectedItem;
				if(drv!=null)
				{
					// Shows the chosen revision's REVISED_ON. The release export puts this text
					// into the sheet header.
					txtRevisedonsource.Text = drv.Row["REVISED_ON"].ToString();
				}
			}
			catch(Exception){}
			finally
			{}
		}

		#region Compiling
		/// <summary>
		/// Wraps each [ and _ in brackets so they match literally in a SQL Server LIKE pattern.
		/// Example: a_b[ becomes a[_]b[[]. A null input throws inside the loop and the catch
		/// returns it unchanged.
		/// </summary>
		public string CompileValueFilter(string Vsinput)
		{
			System.Text.StringBuilder oSbValue = new System.Text.StringBuilder();
			string sCompiledString = string.Empty;
			try
			{
				for(int i=0;i < Vsinput.Length;i++) 
				{
					char c = Vsinput[i];
					switch (c) //'[','_' Special Characters.
					{
						case '[':oSbValue.Append('[' + c.ToString() + ']');
							break;
						case '_':oSbValue.Append('[' + c.ToString() + ']');
							break;
						default:
							oSbValue.Append(c);
							break;
					}
				}
			}
			catch(Exception)
			{
				return Vsinput;
			}
			finally
			{}
			return oSbValue.ToString();
		}

		/// <summary>
		/// Replaces each of the nine characters Windows forbids in file names with an underscore.
		/// Example: A/B:1? becomes A_B_1_. A null input is returned unchanged by the catch.
		/// </summary>
		public string ProjectCompileRowFilter(string Vsinput)
		{
			System.Text.StringBuilder oSbValue = new System.Text.StringBuilder();
			string sCompiledString = string.Empty;
			try
			{ 
				for(int i=0;i < Vsinput.Length;i++) 
				{
					char c = Vsinput[i];
					switch (c) //'/',':','\\','?','*','"','<','>','|' Special Characters. 
					{
						case '/':
							oSbValue.Append("_");
							break;
						case '\\':
							oSbValue.Append("_");
							break;
						case ':':
							oSbValue.Append("_");
							break;
						case '*':
							oSbValue.Append("_");
							break;
						case '?':
							oSbValue.Append("_");
							break;
						case '"':
							oSbValue.Append("_");
							break;
						case '<':
							oSbValue.Append("_");
							break;
						case '>':
							oSbValue.Append("_");
							break;
						case '|':
							oSbValue.Append("_");
							break;
						default:
							oSbValue.Append(c);
							break;
					}
				}
			}
			catch(Exception)
			{
				return Vsinput;
			}
			finally
			{}
			return oSbValue.ToString();
		}
		#endregion

		private void cboDestination_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataRowView drv;
			try
			{
				// Same as the source combo: export is disabled and the destination date box shows
				// the chosen revision's REVISED_ON.
				btnExport.Enabled = false; 
				drv = (DataRowView)cboDestination.SelectedItem;
				if(drv!=null)
				{
					txtRevisedondestination.Text = drv.Row["REVISED_ON"].ToString();
				}
			}
			catch(Exception){}
			finally{}
		}

		private void label2_Click(object sender, System.EventArgs e)
		{
		
		}

        /// <summary>
        /// Opens the comparison dashboard for the two selected revisions, reading WBS_REVNO from
        /// the bound rows rather than the combo text. A value that fails to parse is passed as 0.
        /// iOrderId is -2 unless set through iOrder_ID.
        /// </summary>
        private void btnShowDashBoard_Click(object sender, EventArgs e)
        {
            DataRowView oDrProjectS;
            DataRowView oDrProjectD;
            oDrProjectS = (DataRowView)cboSource.SelectedItem;
            oDrProjectD = (DataRowView)cboDestination.SelectedItem;
            int iS = 0, ID = 0;
            int.TryParse(oDrProjectS.Row["WBS_REVNO"].ToString(), out iS);
            int.TryParse(oDrProjectD.Row["WBS_REVNO"].ToString(), out ID);
            oTools.oIShowObj.ShowCompareDashBoard(ref oTools, iWBS_ID, iS, ID, iOrderId);
        }
	}
}
