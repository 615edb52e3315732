/*
 * Shows the deleted tasks of one work breakdown structure in a read-only tree list and lets the
 * user export that tree to an Excel file. The constructor stores the shared tools object and the
 * structure id. Each time the form becomes visible, the part columns may be hidden and the tasks
 * are reloaded through GetDeletedTasks, then bound with TASK_ID as key and PARENT_ID as parent.
 * Load localises the form and runs a CWEIManager initialise, ignoring any failure. Export checks
 * registry keys to choose the file filters, writes the tree to the chosen file, then opens it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;
using Shared;

namespace WorkBreakdown
{
	public class frmDeletedTask : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnClose;
		private System.Data.DataSet oDsTasks = new DataSet();

		System.ComponentModel.IContainer components;
		private DevExpress.XtraTreeList.TreeList xtlTasks;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcStatus;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLevel;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSlNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcParentID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWBS_ID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcIsDelayed;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocumentTask;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcHasDocument;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSchStartDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWorkPercent;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPercentage;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSchFinishDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcActStartDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcActFinishDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocGeno;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocGenoString;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskRevNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcContributionToProject;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartGroup;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSystemGroupDesc;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartDescr;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSINo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartUOM;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartQty;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocOrginDesc;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocOrginCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOrginNameCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcARCDesc;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcApprReqCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcApprStatCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCustRecDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcIntStartDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcIntFinishDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcForecast;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcMeetingDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPriority;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcMilestone;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCustomerSch;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCustWeight;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRemarks;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWorkflowTeamId;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWorkflowTeam;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBudgettedCost;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBaselineStart;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBaselineFinish;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcApprovedBy;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcStatusUpdate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcExportable;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSummary;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcKeyTaskID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBaselineDur;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCheckList;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRowStatus;
		private WorkBreakdown.WBSFunctions oWFTools;
		private Shared.Tools oTools;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenoKey;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenoString;
		private ToolStrip toolStrip1;
		private ToolStripButton tsmiExport;
		private ToolStripContainer toolStripContainer1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcClientDocNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcVendorDocNo;
		/// <summary>
		/// Structure id given to the constructor and passed unchanged to GetDeletedTasks on every
		/// reload.
		/// </summary>
		private int iWBS_ID = 0;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tcDeletedBy;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tcDeletedON;
		/// <summary>
		/// The tools object is kept for error logging, the message box caption, the IntegratePart
		/// switch and the helpers built later; viWBS_ID picks whose deleted tasks are loaded.
		/// </summary>
		public frmDeletedTask(ref Shared.Tools roTools, int viWBS_ID)
		{
			InitializeComponent();
			oTools=roTools;
			iWBS_ID=viWBS_ID;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDeletedTask));
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tsmiExport = new System.Windows.Forms.ToolStripButton();
			this.btnClose = new System.Windows.Forms.Button();
			this.xtlTasks = new DevExpress.XtraTreeList.TreeList();
			this.tlcStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcLevel = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcSlNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcTaskID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcParentID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcWBS_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcIsDelayed = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcDocumentTask = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcHasDocument = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcTaskName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcTaskCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcSchStartDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcWorkPercent = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcPercentage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcSchFinishDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcActStartDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcActFinishDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcDocGeno = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcDocGenoString = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcTaskRevNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcContributionToProject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcPartGroup = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcSystemGroupDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcPartNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcPartDescr = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcSINo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcPartUOM = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcPartQty = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcDocOrginDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcDocOrginCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcOrginNameCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcARCDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcApprReqCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcApprStatCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcCustRecDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcIntStartDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcIntFinishDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcForecast = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcMeetingDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcPriority = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcMilestone = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcCustomerSch = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcCustWeight = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcRemarks = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcWorkflowTeamId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcWorkflowTeam = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcBudgettedCost = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcBaselineStart = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcBaselineFinish = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcDocNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcClientDocNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcVendorDocNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcApprovedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcStatusUpdate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcExportable = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcSummary = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcKeyTaskID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcBaselineDur = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcCheckList = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcRowStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcGenoString = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tcDeletedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tcDeletedON = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlTasks)).BeginInit();
			this.SuspendLayout();
			// 
			// toolStripContainer1.ContentPanel
			// 
			this.toolStripContainer1.ContentPanel.Controls.Add(this.toolStrip1);
			resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
			resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
			this.toolStripContainer1.Name = "toolStripContainer1";
			// 
			// toolStrip1
			// 
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiExport});
			this.toolStrip1.Name = "toolStrip1";
			// 
			// tsmiExport
			// 
			resources.ApplyResources(this.tsmiExport, "tsmiExport");
			this.tsmiExport.Name = "tsmiExport";
			this.tsmiExport.Click += new System.EventHandler(this.tsmiExport_Click);
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.Name = "btnClose";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// xtlTasks
			// 
			this.xtlTasks.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcStatus,
            this.tlcLevel,
            this.tlcSlNo,
            this.tlcTaskID,
            this.tlcParentID,
            this.tlcWBS_ID,
            this.tlcIsDelayed,
            this.tlcDocumentTask,
            this.tlcHasDocument,
            this.tlcTaskName,
            this.tlcTaskCode,
            this.tlcSchStartDate,
            this.tlcWorkPercent,
            this.tlcPercentage,
            this.tlcSchFinishDate,
            this.tlcActStartDate,
            this.tlcActFinishDate,
            this.tlcDocGeno,
            this.tlcDocGenoString,
            this.tlcTaskRevNo,
            this.tlcContributionToProject,
            this.tlcPartGroup,
            this.tlcSystemGroupDesc,
            this.tlcPartNo,
            this.tlcPartDescr,
            this.tlcSINo,
            this.tlcPartUOM,
            this.tlcPartQty,
            this.tlcDocOrginDesc,
            this.tlcDocOrginCode,
            this.tlcOrginNameCode,
            this.tlcARCDesc,
            this.tlcApprReqCode,
            this.tlcApprStatCode,
            this.tlcCustRecDate,
            this.tlcIntStartDate,
            this.tlcIntFinishDate,
            this.tlcForecast,
            this.tlcMeetingDate,
            this.tlcPriority,
            this.tlcMilestone,
            this.tlcCustomerSch,
            this.tlcCustWeight,
            this.tlcRemarks,
            this.tlcWorkflowTeamId,
            this.tlcWorkflowTeam,
            this.tlcBudgettedCost,
            this.tlcBaselineStart,
            this.tlcBaselineFinish,
            this.tlcDocNo,
            this.tlcClientDocNo,
            this.tlcVendorDocNo,
            this.tlcApprovedBy,
            this.tlcStatusUpdate,
            this.tlcExportable,
            this.tlcSummary,
            this.tlcKeyTaskID,
            this.tlcBaselineDur,
            this.tlcCheckList,
            this.tlcRowStatus,
            this.tlcGenoKey,
            this.tlcGenoString,
            this.tcDeletedBy,
            this.tcDeletedON});
			this.xtlTasks.ImageIndexFieldName = "";
			this.xtlTasks.KeyFieldName = "";
			resources.ApplyResources(this.xtlTasks, "xtlTasks");
			this.xtlTasks.Name = "xtlTasks";
			this.xtlTasks.OptionsBehavior.AutoChangeParent = false;
			this.xtlTasks.OptionsBehavior.Editable = false;
			this.xtlTasks.OptionsBehavior.PopulateServiceColumns = true;
			this.xtlTasks.OptionsMenu.EnableColumnMenu = false;
			this.xtlTasks.OptionsMenu.EnableFooterMenu = false;
			this.xtlTasks.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.xtlTasks.OptionsSelection.MultiSelect = true;
			this.xtlTasks.OptionsView.AutoWidth = false;
			this.xtlTasks.ParentFieldName = "";
			// 
			// tlcStatus
			// 
			resources.ApplyResources(this.tlcStatus, "tlcStatus");
			this.tlcStatus.FieldName = "STATUS";
			this.tlcStatus.Name = "tlcStatus";
			this.tlcStatus.OptionsColumn.AllowEdit = false;
			this.tlcStatus.OptionsColumn.AllowMove = false;
			this.tlcStatus.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcStatus.OptionsColumn.AllowSize = false;
			this.tlcStatus.OptionsColumn.FixedWidth = true;
			this.tlcStatus.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcLevel
			// 
			resources.ApplyResources(this.tlcLevel, "tlcLevel");
			this.tlcLevel.FieldName = "TASK_LEVEL";
			this.tlcLevel.Name = "tlcLevel";
			this.tlcLevel.OptionsColumn.AllowEdit = false;
			this.tlcLevel.OptionsColumn.AllowMove = false;
			this.tlcLevel.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcLevel.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcSlNo
			// 
			resources.ApplyResources(this.tlcSlNo, "tlcSlNo");
			this.tlcSlNo.FieldName = "SLNO";
			this.tlcSlNo.Name = "tlcSlNo";
			this.tlcSlNo.OptionsColumn.AllowEdit = false;
			this.tlcSlNo.OptionsColumn.AllowMove = false;
			this.tlcSlNo.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcSlNo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcTaskID
			// 
			resources.ApplyResources(this.tlcTaskID, "tlcTaskID");
			this.tlcTaskID.FieldName = "TASK_ID";
			this.tlcTaskID.Name = "tlcTaskID";
			this.tlcTaskID.OptionsColumn.AllowEdit = false;
			this.tlcTaskID.OptionsColumn.AllowMove = false;
			this.tlcTaskID.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcTaskID.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcParentID
			// 
			resources.ApplyResources(this.tlcParentID, "tlcParentID");
			this.tlcParentID.FieldName = "PARENT_ID";
			this.tlcParentID.Name = "tlcParentID";
			this.tlcParentID.OptionsColumn.AllowEdit = false;
			this.tlcParentID.OptionsColumn.AllowMove = false;
			this.tlcParentID.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcParentID.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcWBS_ID
			// 
			resources.ApplyResources(this.tlcWBS_ID, "tlcWBS_ID");
			this.tlcWBS_ID.FieldName = "WBS_ID";
			this.tlcWBS_ID.Name = "tlcWBS_ID";
			this.tlcWBS_ID.OptionsColumn.AllowEdit = false;
			this.tlcWBS_ID.OptionsColumn.AllowMove = false;
			this.tlcWBS_ID.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcWBS_ID.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcIsDelayed
			// 
			resources.ApplyResources(this.tlcIsDelayed, "tlcIsDelayed");
			this.tlcIsDelayed.FieldName = "IS_DELAYED";
			this.tlcIsDelayed.Name = "tlcIsDelayed";
			this.tlcIsDelayed.OptionsColumn.AllowEdit = false;
			this.tlcIsDelayed.OptionsColumn.AllowMove = false;
			this.tlcIsDelayed.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcIsDelayed.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcDocumentTask
			// 
			resources.ApplyResources(this.tlcDocumentTask, "tlcDocumentTask");
			this.tlcDocumentTask.Name = "tlcDocumentTask";
			this.tlcDocumentTask.OptionsColumn.AllowEdit = false;
			this.tlcDocumentTask.OptionsColumn.AllowMove = false;
			this.tlcDocumentTask.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcDocumentTask.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcHasDocument
			// 
			resources.ApplyResources(this.tlcHasDocument, "tlcHasDocument");
			this.tlcHasDocument.FieldName = "DOC_PIN";
			this.tlcHasDocument.Name = "tlcHasDocument";
			this.tlcHasDocument.OptionsColumn.AllowEdit = false;
			this.tlcHasDocument.OptionsColumn.AllowMove = false;
			this.tlcHasDocument.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcHasDocument.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcTaskName
			// 
			resources.ApplyResources(this.tlcTaskName, "tlcTaskName");
			this.tlcTaskName.FieldName = "TASK_NAME";
			this.tlcTaskName.Name = "tlcTaskName";
			this.tlcTaskName.OptionsColumn.AllowEdit = false;
			this.tlcTaskName.OptionsColumn.AllowMove = false;
			this.tlcTaskName.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcTaskName.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcTaskCode
			// 
			resources.ApplyResources(this.tlcTaskCode, "tlcTaskCode");
			this.tlcTaskCode.FieldName = "TASK_CODE";
			this.tlcTaskCode.Name = "tlcTaskCode";
			this.tlcTaskCode.OptionsColumn.AllowEdit = false;
			this.tlcTaskCode.OptionsColumn.AllowMove = false;
			this.tlcTaskCode.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcTaskCode.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcSchStartDate
			// 
			resources.ApplyResources(this.tlcSchStartDate, "tlcSchStartDate");
			this.tlcSchStartDate.FieldName = "SCH_START_DATE";
			this.tlcSchStartDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
			this.tlcSchStartDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.tlcSchStartDate.Name = "tlcSchStartDate";
			this.tlcSchStartDate.OptionsColumn.AllowEdit = false;
			this.tlcSchStartDate.OptionsColumn.AllowMove = false;
			this.tlcSchStartDate.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcSchStartDate.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcWorkPercent
			// 
			resources.ApplyResources(this.tlcWorkPercent, "tlcWorkPercent");
			this.tlcWorkPercent.FieldName = "WORK_PERCENT";
			this.tlcWorkPercent.Name = "tlcWorkPercent";
			this.tlcWorkPercent.OptionsColumn.AllowEdit = false;
			this.tlcWorkPercent.OptionsColumn.AllowMove = false;
			this.tlcWorkPercent.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcWorkPercent.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcPercentage
			// 
			resources.ApplyResources(this.tlcPercentage, "tlcPercentage");
			this.tlcPercentage.FieldName = "PERCENT_COMPLETED";
			this.tlcPercentage.Name = "tlcPercentage";
			this.tlcPercentage.OptionsColumn.AllowEdit = false;
			this.tlcPercentage.OptionsColumn.AllowMove = false;
			this.tlcPercentage.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcPercentage.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcSchFinishDate
			// 
			resources.ApplyResources(this.tlcSchFinishDate, "tlcSchFinishDate");
			this.tlcSchFinishDate.FieldName = "SCH_FINISH_DATE";
			this.tlcSchFinishDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
			this.tlcSchFinishDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.tlcSchFinishDate.Name = "tlcSchFinishDate";
			this.tlcSchFinishDate.OptionsColumn.AllowEdit = false;
			this.tlcSchFinishDate.OptionsColumn.AllowMove = false;
			this.tlcSchFinishDate.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcSchFinishDate.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcActStartDate
			// 
			resources.ApplyResources(this.tlcActStartDate, "tlcActStartDate");
			this.tlcActStartDate.FieldName = "ACT_START_DATE";
			this.tlcActStartDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
			this.tlcActStartDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.tlcActStartDate.Name = "tlcActStartDate";
			this.tlcActStartDate.OptionsColumn.AllowEdit = false;
			this.tlcActStartDate.OptionsColumn.AllowMove = false;
			this.tlcActStartDate.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcActStartDate.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcActFinishDate
			// 
			resources.ApplyResources(this.tlcActFinishDate, "tlcActFinishDate");
			this.tlcActFinishDate.FieldName = "ACT_FINISH_DATE";
			this.tlcActFinishDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
			this.tlcActFinishDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.tlcActFinishDate.Name = "tlcActFinishDate";
			this.tlcActFinishDate.OptionsColumn.AllowEdit = false;
			this.tlcActFinishDate.OptionsColumn.AllowMove = false;
			this.tlcActFinishDate.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcActFinishDate.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcDocGeno
			// 
			resources.ApplyResources(this.tlcDocGeno, "tlcDocGeno");
			this.tlcDocGeno.FieldName = "DOC_GENO_KEY";
			this.tlcDocGeno.Name = "tlcDocGeno";
			this.tlcDocGeno.OptionsColumn.AllowEdit = false;
			this.tlcDocGeno.OptionsColumn.AllowMove = false;
			this.tlcDocGeno.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcDocGeno.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcDocGenoString
			// 
			resources.ApplyResources(this.tlcDocGenoString, "tlcDocGenoString");
			this.tlcDocGenoString.FieldName = "DOC_GENEALOGY_STRING";
			this.tlcDocGenoString.Name = "tlcDocGenoString";
			this.tlcDocGenoString.OptionsColumn.AllowEdit = false;
			this.tlcDocGenoString.OptionsColumn.AllowMove = false;
			this.tlcDocGenoString.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcDocGenoString.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcTaskRevNo
			// 
			resources.ApplyResources(this.tlcTaskRevNo, "tlcTaskRevNo");
			this.tlcTaskRevNo.FieldName = "TASK_REVNO";
			this.tlcTaskRevNo.Name = "tlcTaskRevNo";
			this.tlcTaskRevNo.OptionsColumn.AllowEdit = false;
			this.tlcTaskRevNo.OptionsColumn.AllowMove = false;
			this.tlcTaskRevNo.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcTaskRevNo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcContributionToProject
			// 
			resources.ApplyResources(this.tlcContributionToProject, "tlcContributionToProject");
			this.tlcContributionToProject.FieldName = "CONTRIBUTION_TO_PROJECT";
			this.tlcContributionToProject.Name = "tlcContributionToProject";
			this.tlcContributionToProject.OptionsColumn.AllowEdit = false;
			this.tlcContributionToProject.OptionsColumn.AllowMove = false;
			this.tlcContributionToProject.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcContributionToProject.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcPartGroup
			// 
			resources.ApplyResources(this.tlcPartGroup, "tlcPartGroup");
			this.tlcPartGroup.FieldName = "GROUP_CODE";
			this.tlcPartGroup.Name = "tlcPartGroup";
			this.tlcPartGroup.OptionsColumn.AllowEdit = false;
			this.tlcPartGroup.OptionsColumn.AllowMove = false;
			this.tlcPartGroup.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcPartGroup.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcSystemGroupDesc
			// 
			resources.ApplyResources(this.tlcSystemGroupDesc, "tlcSystemGroupDesc");
			this.tlcSystemGroupDesc.FieldName = "GROUP_DESC";
			this.tlcSystemGroupDesc.Name = "tlcSystemGroupDesc";
			this.tlcSystemGroupDesc.OptionsColumn.AllowEdit = false;
			this.tlcSystemGroupDesc.OptionsColumn.AllowMove = false;
			this.tlcSystemGroupDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcSystemGroupDesc.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcPartNo
			// 
			resources.ApplyResources(this.tlcPartNo, "tlcPartNo");
			this.tlcPartNo.FieldName = "PART_NO";
			this.tlcPartNo.Name = "tlcPartNo";
			this.tlcPartNo.OptionsColumn.AllowEdit = false;
			this.tlcPartNo.OptionsColumn.AllowMove = false;
			this.tlcPartNo.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcPartNo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcPartDescr
			// 
			resources.ApplyResources(this.tlcPartDescr, "tlcPartDescr");
			this.tlcPartDescr.FieldName = "PART_DESCR";
			this.tlcPartDescr.Name = "tlcPartDescr";
			this.tlcPartDescr.OptionsColumn.AllowEdit = false;
			this.tlcPartDescr.OptionsColumn.AllowMove = false;
			this.tlcPartDescr.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcPartDescr.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcSINo
			// 
			resources.ApplyResources(this.tlcSINo, "tlcSINo");
			this.tlcSINo.FieldName = "SI_NO";
			this.tlcSINo.Name = "tlcSINo";
			this.tlcSINo.OptionsColumn.AllowEdit = false;
			this.tlcSINo.OptionsColumn.AllowMove = false;
			this.tlcSINo.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcSINo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcPartUOM
			// 
			resources.ApplyResources(this.tlcPartUOM, "tlcPartUOM");
			this.tlcPartUOM.FieldName = "UOM";
			this.tlcPartUOM.Name = "tlcPartUOM";
			this.tlcPartUOM.OptionsColumn.AllowEdit = false;
			this.tlcPartUOM.OptionsColumn.AllowMove = false;
			this.tlcPartUOM.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcPartUOM.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcPartQty
			// 
			resources.ApplyResources(this.tlcPartQty, "tlcPartQty");
			this.tlcPartQty.FieldName = "QTY";
			this.tlcPartQty.Name = "tlcPartQty";
			this.tlcPartQty.OptionsColumn.AllowEdit = false;
			this.tlcPartQty.OptionsColumn.AllowMove = false;
			this.tlcPartQty.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcPartQty.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcDocOrginDesc
			// 
			resources.ApplyResources(this.tlcDocOrginDesc, "tlcDocOrginDesc");
			this.tlcDocOrginDesc.FieldName = "DOC_ORG_DESC";
			this.tlcDocOrginDesc.Name = "tlcDocOrginDesc";
			this.tlcDocOrginDesc.OptionsColumn.AllowEdit = false;
			this.tlcDocOrginDesc.OptionsColumn.AllowMove = false;
			this.tlcDocOrginDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcDocOrginDesc.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcDocOrginCode
			// 
			resources.ApplyResources(this.tlcDocOrginCode, "tlcDocOrginCode");
			this.tlcDocOrginCode.FieldName = "DOC_ORGIN_CODE";
			this.tlcDocOrginCode.Name = "tlcDocOrginCode";
			this.tlcDocOrginCode.OptionsColumn.AllowEdit = false;
			this.tlcDocOrginCode.OptionsColumn.AllowMove = false;
			this.tlcDocOrginCode.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcDocOrginCode.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcOrginNameCode
			// 
			resources.ApplyResources(this.tlcOrginNameCode, "tlcOrginNameCode");
			this.tlcOrginNameCode.FieldName = "ORGIN_NAME_CODE";
			this.tlcOrginNameCode.Name = "tlcOrginNameCode";
			this.tlcOrginNameCode.OptionsColumn.AllowEdit = false;
			this.tlcOrginNameCode.OptionsColumn.AllowMove = false;
			this.tlcOrginNameCode.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcOrginNameCode.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcARCDesc
			// 
			resources.ApplyResources(this.tlcARCDesc, "tlcARCDesc");
			this.tlcARCDesc.FieldName = "APR_REQ_DESC";
			this.tlcARCDesc.Name = "tlcARCDesc";
			this.tlcARCDesc.OptionsColumn.AllowEdit = false;
			this.tlcARCDesc.OptionsColumn.AllowMove = false;
			this.tlcARCDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcARCDesc.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcApprReqCode
			// 
			resources.ApplyResources(this.tlcApprReqCode, "tlcApprReqCode");
			this.tlcApprReqCode.FieldName = "APR_REQ_CODE";
			this.tlcApprReqCode.Name = "tlcApprReqCode";
			this.tlcApprReqCode.OptionsColumn.AllowEdit = false;
			this.tlcApprReqCode.OptionsColumn.AllowMove = false;
			this.tlcApprReqCode.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcApprReqCode.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcApprStatCode
			// 
			resources.ApplyResources(this.tlcApprStatCode, "tlcApprStatCode");
			this.tlcApprStatCode.FieldName = "APP_STATUS_CODE";
			this.tlcApprStatCode.Name = "tlcApprStatCode";
			this.tlcApprStatCode.OptionsColumn.AllowEdit = false;
			this.tlcApprStatCode.OptionsColumn.AllowMove = false;
			this.tlcApprStatCode.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcApprStatCode.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcCustRecDate
			// 
			resources.ApplyResources(this.tlcCustRecDate, "tlcCustRecDate");
			this.tlcCustRecDate.FieldName = "RECIVE_BACK_ON";
			this.tlcCustRecDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
			this.tlcCustRecDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.tlcCustRecDate.Name = "tlcCustRecDate";
			this.tlcCustRecDate.OptionsColumn.AllowEdit = false;
			this.tlcCustRecDate.OptionsColumn.AllowMove = false;
			this.tlcCustRecDate.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcCustRecDate.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcIntStartDate
			// 
			resources.ApplyResources(this.tlcIntStartDate, "tlcIntStartDate");
			this.tlcIntStartDate.FieldName = "INTR_START_DATE";
			this.tlcIntStartDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
			this.tlcIntStartDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.tlcIntStartDate.Name = "tlcIntStartDate";
			this.tlcIntStartDate.OptionsColumn.AllowEdit = false;
			this.tlcIntStartDate.OptionsColumn.AllowMove = false;
			this.tlcIntStartDate.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcIntStartDate.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcIntFinishDate
			// 
			resources.ApplyResources(this.tlcIntFinishDate, "tlcIntFinishDate");
			this.tlcIntFinishDate.FieldName = "INTR_FINISH_DATE";
			this.tlcIntFinishDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
			this.tlcIntFinishDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.tlcIntFinishDate.Name = "tlcIntFinishDate";
			this.tlcIntFinishDate.OptionsColumn.AllowEdit = false;
			this.tlcIntFinishDate.OptionsColumn.AllowMove = false;
			this.tlcIntFinishDate.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcIntFinishDate.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcForecast
			// 
			resources.ApplyResources(this.tlcForecast, "tlcForecast");
			this.tlcForecast.FieldName = "FORCAST_DATE";
			this.tlcForecast.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
			this.tlcForecast.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.tlcForecast.Name = "tlcForecast";
			this.tlcForecast.OptionsColumn.AllowEdit = false;
			this.tlcForecast.OptionsColumn.AllowMove = false;
			this.tlcForecast.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcForecast.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcMeetingDate
			// 
			resources.ApplyResources(this.tlcMeetingDate, "tlcMeetingDate");
			this.tlcMeetingDate.FieldName = "MEETING_DATE";
			this.tlcMeetingDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
			this.tlcMeetingDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.tlcMeetingDate.Name = "tlcMeetingDate";
			this.tlcMeetingDate.OptionsColumn.AllowEdit = false;
			this.tlcMeetingDate.OptionsColumn.AllowMove = false;
			this.tlcMeetingDate.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcMeetingDate.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcPriority
			// 
			resources.ApplyResources(this.tlcPriority, "tlcPriority");
			this.tlcPriority.FieldName = "PRIORITY";
			this.tlcPriority.Name = "tlcPriority";
			this.tlcPriority.OptionsColumn.AllowEdit = false;
			this.tlcPriority.OptionsColumn.AllowMove = false;
			this.tlcPriority.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcPriority.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcMilestone
			// 
			resources.ApplyResources(this.tlcMilestone, "tlcMilestone");
			this.tlcMilestone.FieldName = "IS_MILESTONE";
			this.tlcMilestone.Name = "tlcMilestone";
			this.tlcMilestone.OptionsColumn.AllowEdit = false;
			this.tlcMilestone.OptionsColumn.AllowMove = false;
			this.tlcMilestone.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcMilestone.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcCustomerSch
			// 
			resources.ApplyResources(this.tlcCustomerSch, "tlcCustomerSch");
			this.tlcCustomerSch.FieldName = "IS_CUST_SCH";
			this.tlcCustomerSch.Name = "tlcCustomerSch";
			this.tlcCustomerSch.OptionsColumn.AllowEdit = false;
			this.tlcCustomerSch.OptionsColumn.AllowMove = false;
			this.tlcCustomerSch.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcCustomerSch.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcCustWeight
			// 
			resources.ApplyResources(this.tlcCustWeight, "tlcCustWeight");
			this.tlcCustWeight.FieldName = "CUST_WEIGHTAGE";
			this.tlcCustWeight.Name = "tlcCustWeight";
			this.tlcCustWeight.OptionsColumn.AllowEdit = false;
			this.tlcCustWeight.OptionsColumn.AllowMove = false;
			this.tlcCustWeight.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcCustWeight.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcRemarks
			// 
			resources.ApplyResources(this.tlcRemarks, "tlcRemarks");
			this.tlcRemarks.FieldName = "REMARKS";
			this.tlcRemarks.Name = "tlcRemarks";
			this.tlcRemarks.OptionsColumn.AllowEdit = false;
			this.tlcRemarks.OptionsColumn.AllowMove = false;
			this.tlcRemarks.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcRemarks.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcWorkflowTeamId
			// 
			resources.ApplyResources(this.tlcWorkflowTeamId, "tlcWorkflowTeamId");
			this.tlcWorkflowTeamId.FieldName = "WF_TEAM_ID";
			this.tlcWorkflowTeamId.Name = "tlcWorkflowTeamId";
			this.tlcWorkflowTeamId.OptionsColumn.AllowEdit = false;
			this.tlcWorkflowTeamId.OptionsColumn.AllowMove = false;
			this.tlcWorkflowTeamId.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcWorkflowTeamId.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcWorkflowTeam
			// 
			resources.ApplyResources(this.tlcWorkflowTeam, "tlcWorkflowTeam");
			this.tlcWorkflowTeam.FieldName = "WF_TEAM_NAME";
			this.tlcWorkflowTeam.Name = "tlcWorkflowTeam";
			this.tlcWorkflowTeam.OptionsColumn.AllowEdit = false;
			this.tlcWorkflowTeam.OptionsColumn.AllowMove = false;
			this.tlcWorkflowTeam.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcWorkflowTeam.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcBudgettedCost
			// 
			resources.ApplyResources(this.tlcBudgettedCost, "tlcBudgettedCost");
			this.tlcBudgettedCost.FieldName = "BUDGETED_COST";
			this.tlcBudgettedCost.Name = "tlcBudgettedCost";
			this.tlcBudgettedCost.OptionsColumn.AllowEdit = false;
			this.tlcBudgettedCost.OptionsColumn.AllowMove = false;
			this.tlcBudgettedCost.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcBudgettedCost.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcBaselineStart
			// 
			resources.ApplyResources(this.tlcBaselineStart, "tlcBaselineStart");
			this.tlcBaselineStart.FieldName = "BASELINE_START_DATE";
			this.tlcBaselineStart.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
			this.tlcBaselineStart.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.tlcBaselineStart.Name = "tlcBaselineStart";
			this.tlcBaselineStart.OptionsColumn.AllowEdit = false;
			this.tlcBaselineStart.OptionsColumn.AllowMove = false;
			this.tlcBaselineStart.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcBaselineStart.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcBaselineFinish
			// 
			resources.ApplyResources(this.tlcBaselineFinish, "tlcBaselineFinish");
			this.tlcBaselineFinish.FieldName = "BASELINE_FINISH_DATE";
			this.tlcBaselineFinish.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
			this.tlcBaselineFinish.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.tlcBaselineFinish.Name = "tlcBaselineFinish";
			this.tlcBaselineFinish.OptionsColumn.AllowEdit = false;
			this.tlcBaselineFinish.OptionsColumn.AllowMove = false;
			this.tlcBaselineFinish.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcBaselineFinish.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcDocNo
			// 
			resources.ApplyResources(this.tlcDocNo, "tlcDocNo");
			this.tlcDocNo.FieldName = "DOC_NO";
			this.tlcDocNo.Name = "tlcDocNo";
			this.tlcDocNo.OptionsColumn.AllowEdit = false;
			this.tlcDocNo.OptionsColumn.AllowMove = false;
			this.tlcDocNo.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcDocNo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcClientDocNo
			// 
			resources.ApplyResources(this.tlcClientDocNo, "tlcClientDocNo");
			this.tlcClientDocNo.FieldName = "CLIENT_DOC_NO";
			this.tlcClientDocNo.Name = "tlcClientDocNo";
			this.tlcClientDocNo.OptionsColumn.AllowEdit = false;
			this.tlcClientDocNo.OptionsColumn.AllowMove = false;
			this.tlcClientDocNo.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcClientDocNo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcVendorDocNo
			// 
			resources.ApplyResources(this.tlcVendorDocNo, "tlcVendorDocNo");
			this.tlcVendorDocNo.FieldName = "VENDOR_DOC_NO";
			this.tlcVendorDocNo.Name = "tlcVendorDocNo";
			this.tlcVendorDocNo.OptionsColumn.AllowEdit = false;
			this.tlcVendorDocNo.OptionsColumn.AllowMove = false;
			this.tlcVendorDocNo.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcVendorDocNo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcApprovedBy
			// 
			resources.ApplyResources(this.tlcApprovedBy, "tlcApprovedBy");
			this.tlcApprovedBy.FieldName = "APPROVED_BY";
			this.tlcApprovedBy.Name = "tlcApprovedBy";
			this.tlcApprovedBy.OptionsColumn.AllowEdit = false;
			this.tlcApprovedBy.OptionsColumn.AllowMove = false;
			this.tlcApprovedBy.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcApprovedBy.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcStatusUpdate
			// 
			resources.ApplyResources(this.tlcStatusUpdate, "tlcStatusUpdate");
			this.tlcStatusUpdate.FieldName = "STATUS_UPDATE_METHOD";
			this.tlcStatusUpdate.Name = "tlcStatusUpdate";
			this.tlcStatusUpdate.OptionsColumn.AllowEdit = false;
			this.tlcStatusUpdate.OptionsColumn.AllowMove = false;
			this.tlcStatusUpdate.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcStatusUpdate.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcExportable
			// 
			resources.ApplyResources(this.tlcExportable, "tlcExportable");
			this.tlcExportable.FieldName = "IS_EXPORTABLE";
			this.tlcExportable.Name = "tlcExportable";
			this.tlcExportable.OptionsColumn.AllowEdit = false;
			this.tlcExportable.OptionsColumn.AllowMove = false;
			this.tlcExportable.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcExportable.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcSummary
			// 
			resources.ApplyResources(this.tlcSummary, "tlcSummary");
			this.tlcSummary.FieldName = "IS_SUMMARY";
			this.tlcSummary.Name = "tlcSummary";
			this.tlcSummary.OptionsColumn.AllowEdit = false;
			this.tlcSummary.OptionsColumn.AllowMove = false;
			this.tlcSummary.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcSummary.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcKeyTaskID
			// 
			resources.ApplyResources(this.tlcKeyTaskID, "tlcKeyTaskID");
			this.tlcKeyTaskID.FieldName = "KEY_TASK_ID";
			this.tlcKeyTaskID.Name = "tlcKeyTaskID";
			this.tlcKeyTaskID.OptionsColumn.AllowEdit = false;
			this.tlcKeyTaskID.OptionsColumn.AllowMove = false;
			this.tlcKeyTaskID.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcKeyTaskID.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcBaselineDur
			// 
			resources.ApplyResources(this.tlcBaselineDur, "tlcBaselineDur");
			this.tlcBaselineDur.FieldName = "BASELINE_DURATION";
			this.tlcBaselineDur.Name = "tlcBaselineDur";
			this.tlcBaselineDur.OptionsColumn.AllowEdit = false;
			this.tlcBaselineDur.OptionsColumn.AllowMove = false;
			this.tlcBaselineDur.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcBaselineDur.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcCheckList
			// 
			resources.ApplyResources(this.tlcCheckList, "tlcCheckList");
			this.tlcCheckList.FieldName = "CHECKLIST_ID";
			this.tlcCheckList.Name = "tlcCheckList";
			this.tlcCheckList.OptionsColumn.AllowEdit = false;
			this.tlcCheckList.OptionsColumn.AllowMove = false;
			this.tlcCheckList.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcCheckList.OptionsColumn.ShowInCustomizationForm = false;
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
			// 
			// tcDeletedBy
			// 
			resources.ApplyResources(this.tcDeletedBy, "tcDeletedBy");
			this.tcDeletedBy.FieldName = "LAST_EDITED_BY";
			this.tcDeletedBy.Name = "tcDeletedBy";
			this.tcDeletedBy.OptionsColumn.AllowEdit = false;
			this.tcDeletedBy.OptionsColumn.ReadOnly = true;
			// 
			// tcDeletedON
			// 
			resources.ApplyResources(this.tcDeletedON, "tcDeletedON");
			this.tcDeletedON.FieldName = "LAST_EDITED_ON";
			this.tcDeletedON.Name = "tcDeletedON";
			this.tcDeletedON.OptionsColumn.AllowEdit = false;
			this.tcDeletedON.OptionsColumn.ReadOnly = true;
			// 
			// frmDeletedTask
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.toolStripContainer1);
			this.Controls.Add(this.xtlTasks);
			this.Controls.Add(this.btnClose);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDeletedTask";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmDeletedTask_Load);
			this.VisibleChanged += new System.EventHandler(this.frmDeletedTask_VisibleChanged);
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.ContentPanel.PerformLayout();
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlTasks)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Builds a new WBSFunctions and applies its repository items to the tree on every call,
		/// then fetches the deleted tasks into a fresh DataSet; any failure is shown as an
		/// information box and logged, and the tree keeps its previous data source.
		/// </summary>
		void DisplayDeletedTasks()
		{
			try
			{
				oWFTools = new WBSFunctions(ref oTools);
				oWFTools.SetTreelistRespositoryItems(this.xtlTasks);
				Nucleus_GateWay.cWorkBreakdownStructure oWBStructure = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

				System.Data.DataSet oDs = new DataSet();
				string sMessage = string.Empty;
				// A return code other than Success is turned into an exception carrying the
				// service's message, so it reaches the same box-and-log path as any other error.
				if (oWBStructure.GetDeletedTasks(iWBS_ID, ref oDs, ref sMessage) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
				{
					throw new Exception(sMessage);
				}
				// The designer leaves the key and parent fields empty, so they are set here before
				// DataSource; the tree builds its hierarchy from TASK_ID and PARENT_ID when the
				// data is bound.
				this.xtlTasks.KeyFieldName = "TASK_ID";
				this.xtlTasks.ParentFieldName = "PARENT_ID";
				// If the DataSet has no table named DELETED_TASK_DETAILS, the name lookup returns
				// null and reading DefaultView throws, which the catch below reports.
				this.xtlTasks.DataSource = oDs.Tables["DELETED_TASK_DETAILS"].DefaultView;
			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				try
				{
					// A failure while logging is swallowed, because the box has already been shown
					// and there is nothing more to report.
					oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "WorkBreakdown");
				}
				catch{}
			}
		}
		/// <summary>
		/// Hides the part number, description, SI number and quantity columns and takes them off
		/// the customization form, so the user cannot bring them back; the UOM and group columns
		/// are not touched.
		/// </summary>
		private void DisableTreelistcolumns()
		{
			try
			{
				this.tlcPartNo.VisibleIndex = -1;
				this.tlcPartDescr.VisibleIndex = -1;
				this.tlcSINo.VisibleIndex = -1;
				this.tlcPartQty.VisibleIndex = -1;
				this.tlcPartNo.OptionsColumn.ShowInCustomizationForm = false;
				this.tlcPartDescr.OptionsColumn.ShowInCustomizationForm = false;
				this.tlcSINo.OptionsColumn.ShowInCustomizationForm = false;
				this.tlcPartQty.OptionsColumn.ShowInCustomizationForm = false;
			}
			catch{}
		}
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Passes the executing assembly's name and this form by reference to CustomiseUI; the
		/// return code and message are not acted on, and exceptions are swallowed so the form still
		/// opens.
		/// </summary>
		private void Localise()
		{
			CGuiApi oGuiApi = new CGuiApi();
			System.Windows.Forms.Form ofrm = null;
			string sMessage = string.Empty;
			try
			{
				ofrm = this;
				if(oGuiApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,ref ofrm,ref sMessage) == (int)NucleusEnumerators.ReturnCode_Nucleus.Success)
				{
				}
			}
			catch{}
		}

        /// <summary>
        /// VisibleChanged fires on both show and hide, so the early return limits the reload to
        /// showing; each show fetches the deleted tasks again from the service.
        /// </summary>
        private void frmDeletedTask_VisibleChanged(object sender, System.EventArgs e)
		{
			try
			{
                if (!this.Visible) return;

                // When IntegratePart is 0 the part columns are hidden before the data is bound;
                // any other value leaves them as the designer set them.
                if (oTools.IntegratePart == 0)
				{
					DisableTreelistcolumns();
				}
				DisplayDeletedTasks();
				
			}
			catch(Exception exp)
			{
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "WorkBreakDown");
				}
				catch{}
			}
		}

		/// <summary>
		/// Localise runs first, then CWEIManager is initialised with the module name and form name;
		/// its result is ignored and any exception is swallowed.
		/// </summary>
		private void frmDeletedTask_Load(object sender, System.EventArgs e)
		{
			try
			{
				Localise();
				CWEIManager oWEIManager = null;
				object oThis = null;
				oWEIManager = new CWEIManager(ref oTools);
				oThis = this;
				string sMessage = string.Empty;

				if(oWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name,ref oThis,ref sMessage) == (int)NucleusEnumerators.ReturnCode_Nucleus.Success)
				{
				}
			}
			catch{}
		}

		/// <summary>
		/// Builds a list of registry keys to decide which Excel formats to offer, asks for a file,
		/// writes the tree in the format matching its extension and opens the result; errors are
		/// logged and shown as a warning.
		/// </summary>
		private void tsmiExport_Click(object sender, System.EventArgs e)
		{
			string sMessage      = string.Empty;
			string sFileName     = string.Empty;
			SaveFileDialog SaveFileDialog1 = new SaveFileDialog();
			bool bIs2007installed = false;
			Utilities.DocumentTools oUDocTools = null;
			DataTable oDtData = new DataTable();
			try
			{
				oDtData.Columns.Add("Excel_Key", typeof(string));
				oDtData.Columns.Add("Version", typeof(int));
				// Rows run from newest to oldest (14 down to 7), and the loop stops at the first
				// key found, so this order decides which version is detected.
				oDtData.Rows.Add(new Object[] { @"Software\Microsoft\Office\14.0\Excel", 14 });
				oDtData.Rows.Add(new Object[] { @"Software\Microsoft\Office\12.0\Excel", 12 });
				oDtData.Rows.Add(new Object[] { @"Software\Microsoft\Office\11.0\Excel", 11 });
				oDtData.Rows.Add(new Object[] { @"Software\Microsoft\Office\10.0\Excel", 10 });
				oDtData.Rows.Add(new Object[] { @"Software\Microsoft\Office\9.0\Excel", 9 });
				oDtData.Rows.Add(new Object[] { @"Software\Microsoft\Office\8.0\Excel", 8 });
				oDtData.Rows.Add(new Object[] { @"Software\Microsoft\Office\7.0\Excel", 7 });

				oDtData.AcceptChanges();
				RegistryKey oExcel = null;
				int iVersion = -1;

				// A missing key sets that row's Version to 0 and moves on; the first key found has
				// its version parsed and ends the loop. Example: if the 14.0 key is missing and
				// the 12.0 key exists, row 0 gets 0, row 1 parses 12, and xlsx is offered. If no
				// key exists, the flag stays false.
				for (int iIndex = 0; iIndex < oDtData.Rows.Count; iIndex++)
				{
					iVersion = -1;
					DataRow row = oDtData.Rows[iIndex];
					oExcel = Registry.CurrentUser.OpenSubKey(row["Excel_Key"].ToString());
					if (oExcel == null)
						row["Version"] = 0;
					else
					{
						int.TryParse(row["Version"].ToString(), out iVersion);
						if (iVersion >= 12)
							bIs2007installed = true;
						else bIs2007installed = false;
						
						break;
					}
				}
				oDtData.AcceptChanges();
				SaveFileDialog1.RestoreDirectory = true;
				
				// The xlsx filter is offered only when version 12 or higher was detected;
				// otherwise only xls can be picked.
				if (bIs2007installed)
					SaveFileDialog1.Filter = "Excel files (*.xlsx) |*.xlsx |Excel files (*.xls) |*.xls";
				else
					SaveFileDialog1.Filter = "Excel files (*.xls) |*.xls";

				// Cancelling returns without exporting; the finally block still runs.
				if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
					sFileName = SaveFileDialog1.FileName.ToString().Trim();
				else
					return;

				if (sFileName != string.Empty)
				{
					bool bAllowed = false;

					// An existing file must pass CanWrite first; otherwise message M_16794 is
					// thrown and shown as a warning.
					if (System.IO.File.Exists(sFileName))
					{
						bAllowed = this.oTools.CanWrite(sFileName,ref sMessage);
						if (!bAllowed)
						{
							throw new Exception(WMsg.MsgManager.GetMessage("M_16794"));
						}
					}

					// The extension is compared in upper case, so ".Xlsx" still matches; any other
					// extension writes nothing, but OpenFile is still called.
					if (System.IO.Path.GetExtension(sFileName).ToUpper() == ".XLSX")
						xtlTasks.ExportToXlsx(sFileName);
					else if (System.IO.Path.GetExtension(sFileName).ToUpper() == ".XLS")
						xtlTasks.ExportToXls(sFileName);

					oUDocTools = new Utilities.DocumentTools(ref oTools);
					
					// OpenFile reports failure only through sMessage, so a non-empty message is
					// turned into an exception.
					oUDocTools.OpenFile(sFileName, ref sMessage);
					if (sMessage.Trim().Length > 0)
						throw new Exception(sMessage);

				}
			}
			catch (Exception exp)
			{
				try
				{
					// This path logs under the "Reports" category, unlike the "WorkBreakdown"
					// category used elsewhere on this form.
					oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "Reports");
				}
				catch { }
				sMessage = exp.Message;
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			finally
			{
				sMessage = null;
				sFileName = null;
				SaveFileDialog1 = null;
				oUDocTools = null;
				oDtData = null;
			}
		}
	}
}
