/*
 * Shows the tasks of a caller-supplied DataSet in a DevExpress tree, limited to rows whose
 * IS_CUST_SCH is 1, and lets the user export the visible columns to Excel, expand or collapse the
 * tree, and Shift+double-click an APPROVED_BY cell to open a details dialog. Data enters through
 * the constructor, and Load reshapes the caller's TASKS table in place before binding its default
 * view. The key handlers and MouseDown record state in bShift and oMEA, and the double-click
 * handler reads both, so those handlers must have run first.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using WMsg;
using DevExpress.Utils;
using utilities = Utilities;

namespace WorkBreakdown
{
	/// <summary>
    /// Customer Schedule
	/// </summary>
	public class frmCustomerSch : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Button btnClose;
		public System.Windows.Forms.Button btnExport;
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraTreeList.TreeList xtlTasks;
		private TreeListColumn tlcStatus;
		private TreeListColumn tlcLevel;
		private TreeListColumn tlcSlNo;
		private TreeListColumn tlcTaskID;
		private TreeListColumn tlcParentID;
		private TreeListColumn tlcWBS_ID;
		private TreeListColumn tlcIsDelayed;
		private TreeListColumn tlcDocumentTask;
		private TreeListColumn tlcHasDocument;
		private TreeListColumn tlcDocGenoKey;
		private TreeListColumn tlcTaskName;
		private TreeListColumn tlcTaskRevNo;
		private TreeListColumn tlcSchStartDate;
		private TreeListColumn tlcSchFinishDate;
		private TreeListColumn tlcBudgettedDur;
		private TreeListColumn tlcActStartDate;
		private TreeListColumn tlcActFinishDate;
		private TreeListColumn tlcPercentage;
		private TreeListColumn tlcPartGroup;
		private TreeListColumn tlcPartNo;
		private TreeListColumn tlcPartDescr;
		private TreeListColumn tlcSINo;
		private TreeListColumn tlcPartUOM;
		private TreeListColumn tlcPartQty;
		private TreeListColumn tlcDocOrginCode;
		private TreeListColumn tlcOrginNameCode;
		private TreeListColumn tlcApprReqCode;
		private TreeListColumn tlcApprStatCode;
		private TreeListColumn tlcCustRecDate;
		private TreeListColumn tlcIntStartDate;
		private TreeListColumn tlcIntFinishDate;
		private TreeListColumn tlcForecast;
		private TreeListColumn tlcMeetingDate;
		private TreeListColumn tlcPriority;
		private TreeListColumn tlcMilestone;
		private TreeListColumn tlcCustomerSch;
        private TreeListColumn tlcCustWeight;
		private TreeListColumn tlcRemarks;
		private TreeListColumn tlcWorkflowTeam;
		private TreeListColumn tlcBudgettedCost;
		private TreeListColumn tlcBaselineStart;
		private TreeListColumn tlcBaselineFinish;
		private TreeListColumn tlcDocNo;
		private TreeListColumn tlcApprovedBy;
		private TreeListColumn tlcStatusUpdate;
		private TreeListColumn tlcExportable;
		private TreeListColumn tlcSummary;
		private TreeListColumn tlcKeyTaskID;
        private TreeListColumn tlcBaselineDur;
		private TreeListColumn tlcCheckList;
		private TreeListColumn tlcRowStatus;
		private Shared.Tools oTools;

        /// <summary>
        /// Kept from the constructor.
        /// </summary>
        private int iWBS_ID = 0;
        /// <summary>
        /// Holds the caller's own DataSet object, so the column removals and row rebuilding in Load
        /// also change the table the caller passed in.
        /// </summary>
        private DataSet oDsCustSch = new DataSet();
        WBSFunctions oWFTools;
        private TreeListColumn tlcTaskCode;
        private TreeListColumn tlcWorkPercent;
        private ContextMenuStrip cmnuCust;
        private ToolStripMenuItem cmiExpandAll;
        private ToolStripMenuItem cmiCollapseAll;
        private TreeListColumn tlcGenoKey;
        private TreeListColumn tlcGenString;
        private TreeListColumn tlcDocGENString;
        /// <summary>
        /// True only while Shift is held without Ctrl or Alt. It is cleared on any KeyUp and after
        /// the approver dialog closes.
        /// </summary>
        private bool bShift = false;
        private DataSet oDs = new DataSet();
        /// <summary>
        /// Holds the last MouseDown arguments. The double-click handler uses these for position,
        /// button and click count instead of its own event arguments.
        /// </summary>
        private MouseEventArgs oMEA;
        private DevExpress.Utils.ToolTipController toolTipController;
        private TreeListColumn tlcPartGenString;

		

		/// <summary>
		/// Only stores the references. Nothing is bound or reshaped until Load runs.
		/// </summary>
		public frmCustomerSch(ref Shared.Tools  roTools, int iWBSID, DataSet oDsCust)
		{
			InitializeComponent();
			oTools = roTools;
            iWBS_ID = iWBSID;
            oDsCustSch = oDsCust;
		}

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

        private void frmCustomerSch_Load(object sender, EventArgs e)
        {
            // Any exception in this block is caught with no message. If TASKS is missing, for
            // example, the tree stays unbound and the form still opens.
            try
            {

                // Replaces the designer's fixed "dd-MMM-yyyy hh:mm tt" pattern on each date column
                // with the date-time format supplied by oTools.
                tlcActFinishDate.Format.FormatType = FormatType.DateTime;
                tlcActFinishDate.Format.FormatString = oTools.sLocalDateTimeFormat;

                tlcActStartDate.Format.FormatType = FormatType.DateTime;
                tlcActStartDate.Format.FormatString = oTools.sLocalDateTimeFormat;

                tlcBaselineFinish.Format.FormatType = FormatType.DateTime;
                tlcBaselineFinish.Format.FormatString = oTools.sLocalDateTimeFormat;

                tlcBaselineStart.Format.FormatType = FormatType.DateTime;
                tlcBaselineStart.Format.FormatString = oTools.sLocalDateTimeFormat;

                tlcIntFinishDate.Format.FormatType = FormatType.DateTime;
                tlcIntFinishDate.Format.FormatString = oTools.sLocalDateTimeFormat;

                tlcIntStartDate.Format.FormatType = FormatType.DateTime;
                tlcIntStartDate.Format.FormatString = oTools.sLocalDateTimeFormat;

                tlcCustRecDate.Format.FormatType = FormatType.DateTime;
                tlcCustRecDate.Format.FormatString = oTools.sLocalDateTimeFormat;

                tlcMeetingDate.Format.FormatType = FormatType.DateTime;
                tlcMeetingDate.Format.FormatString = oTools.sLocalDateTimeFormat;

                tlcSchFinishDate.Format.FormatType = FormatType.DateTime;
                tlcSchFinishDate.Format.FormatString = oTools.sLocalDateTimeFormat;

                tlcSchStartDate.Format.FormatType = FormatType.DateTime;
                tlcSchStartDate.Format.FormatString = oTools.sLocalDateTimeFormat;

                tlcForecast.Format.FormatType = FormatType.DateTime;
                tlcForecast.Format.FormatString = oTools.sLocalDateTimeFormat;

                // Created here rather than in the constructor, so it exists only after Load.
                oWFTools = new WBSFunctions(ref oTools);
                oWFTools.SetTreelistRespositoryItems(xtlTasks);

                oTools.Localize(this, (Shared.Enumerators.FormID)43);
                // These per-send and routing columns are dropped before the distinct step below.
                // Rows that differed only in them then collapse into one row per task.
                if (oDsCustSch.Tables["TASKS"].Columns.Contains("SENT_TO"))
                {
                    oDsCustSch.Tables["TASKS"].Columns.Remove("SENT_TO");
                }

                // With no primary key, the Merge below appends the distinct rows rather than
                // matching them to existing rows by key.
                oDsCustSch.Tables["TASKS"].PrimaryKey = null;

                if (oDsCustSch.Tables["TASKS"].Columns.Contains("ROUTING_ID"))
                {
                    oDsCustSch.Tables["TASKS"].Columns.Remove("ROUTING_ID");
                }

                if (oDsCustSch.Tables["TASKS"].Columns.Contains("ROUTING_SUB_ID"))
                {
                    oDsCustSch.Tables["TASKS"].Columns.Remove("ROUTING_SUB_ID");
                }

                if (oDsCustSch.Tables["TASKS"].Columns.Contains("SENT_DATE"))
                {
                    oDsCustSch.Tables["TASKS"].Columns.Remove("SENT_DATE");
                }

                if (oDsCustSch.Tables["TASKS"].Columns.Contains("STAGE_NAME"))
                {
                    oDsCustSch.Tables["TASKS"].Columns.Remove("STAGE_NAME");
                }

                DataTable oDt = new DataTable();
                // ToTable(true) keeps one row for each distinct combination of all remaining
                // columns. For example, two rows that differed only in SENT_DATE become one row.
                oDt = new DataView(oDsCustSch.Tables["TASKS"]).ToTable(true);
                // The table is emptied and refilled rather than replaced, so the same DataTable
                // instance, which the caller also holds, ends up with the deduplicated rows.
                oDsCustSch.Tables["TASKS"].Rows.Clear();
                oDsCustSch.Tables["TASKS"].Merge(oDt.Copy());

                // The filter sits on the DefaultView that the tree binds to. The table keeps every
                // row, and only IS_CUST_SCH=1 rows reach the tree.
                oDsCustSch.Tables["TASKS"].DefaultView.RowFilter = "IS_CUST_SCH=1";
                // TASK_ID and PARENT_ID build the hierarchy, and STATUS selects each node's image.
                // These must be set before DataSource is assigned.
                xtlTasks.KeyFieldName = "TASK_ID";
                xtlTasks.ParentFieldName = "PARENT_ID";
                xtlTasks.ImageIndexFieldName = "STATUS";
                xtlTasks.DataSource = oDsCustSch.Tables["TASKS"].DefaultView;

                // When part integration is off, all part columns, including the part genealogy
                // string, are hidden. When it is on, the six part columns are placed at fixed
                // positions 11 to 16, and tlcPartGenString keeps its designer position.
                if (oTools.IntegratePart == 0)
                {
                    tlcPartGroup.VisibleIndex = -1;
                    tlcPartNo.VisibleIndex = -1;
                    tlcPartDescr.VisibleIndex = -1;
                    tlcSINo.VisibleIndex = -1;
                    tlcPartUOM.VisibleIndex = -1;
                    tlcPartQty.VisibleIndex = -1;
                    tlcPartGenString.VisibleIndex = -1;
                }
                else
                {
                    tlcPartGroup.VisibleIndex = 11;
                    tlcPartNo.VisibleIndex = 12;
                    tlcPartDescr.VisibleIndex = 13;
                    tlcSINo.VisibleIndex = 14;
                    tlcPartUOM.VisibleIndex = 15;
                    tlcPartQty.VisibleIndex = 16;
                }
                Localise();
                Shared.CWEIManager oCwei;
                object oApplicationCore;
                string sError = null;

                // The result of Initialise is compared but not acted on, so load continues
                // whatever it returns.
                oCwei = new Shared.CWEIManager(ref oTools);
                oApplicationCore = this;
                sError = "";
                if (!(oCwei.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oApplicationCore, ref sError) == Shared.CWEIManager.enumCWEI.NO_ERR))
                {
                }
            }
            catch { }
        }

        #region Localisation

        /// <summary>
        /// Passes the form by reference to CustomiseUI. A non-success result or an exception only
        /// ends the method, and nothing is reported to the user.
        /// </summary>
        private void Localise()
        {
            Shared.CGuiApi oGuiApi = new Shared.CGuiApi();
            Form oLMWin = null;
            string sError = string.Empty;
            try
            {
                oLMWin = this;
                if (!(oGuiApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref oLMWin, ref sError) == Shared.CGuiApi.enumCGuiApi.NO_ERR))
                {
                    return;
                }
            }
            catch { }
        }
        #endregion

		#region Component Designer generated code
		
        
        

        /// <summary>
        /// Each column's FieldName must match a TASKS column name for the binding and the export.
        /// tlcForecast and tlcMeetingDate get only a Name here, with no FieldName.
        /// </summary>
        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCustomerSch));
            this.btnClose = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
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
            this.tlcDocGENString = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcTaskName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcTaskCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcTaskRevNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSchStartDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSchFinishDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcBudgettedDur = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcActStartDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcActFinishDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWorkPercent = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPercentage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPartGroup = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPartNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPartDescr = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSINo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPartUOM = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPartQty = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocOrginCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcOrginNameCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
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
            this.tlcWorkflowTeam = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcBudgettedCost = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcBaselineStart = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcBaselineFinish = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcApprovedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcStatusUpdate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcExportable = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSummary = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcKeyTaskID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcBaselineDur = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCheckList = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRowStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGenString = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPartGenString = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cmnuCust = new System.Windows.Forms.ContextMenuStrip();
            this.cmiExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipController = new DevExpress.Utils.ToolTipController();
            ((System.ComponentModel.ISupportInitialize)(this.xtlTasks)).BeginInit();
            this.cmnuCust.SuspendLayout();
            this.SuspendLayout();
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
            this.btnExport.BackColor = System.Drawing.SystemColors.Control;
            this.btnExport.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnExport.Name = "btnExport";
            this.btnExport.UseVisualStyleBackColor = false;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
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
            this.tlcDocGENString,
            this.tlcDocGenoKey,
            this.tlcTaskName,
            this.tlcTaskCode,
            this.tlcTaskRevNo,
            this.tlcSchStartDate,
            this.tlcSchFinishDate,
            this.tlcBudgettedDur,
            this.tlcActStartDate,
            this.tlcActFinishDate,
            this.tlcWorkPercent,
            this.tlcPercentage,
            this.tlcPartGroup,
            this.tlcPartNo,
            this.tlcPartDescr,
            this.tlcSINo,
            this.tlcPartUOM,
            this.tlcPartQty,
            this.tlcDocOrginCode,
            this.tlcOrginNameCode,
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
            this.tlcWorkflowTeam,
            this.tlcBudgettedCost,
            this.tlcBaselineStart,
            this.tlcBaselineFinish,
            this.tlcDocNo,
            this.tlcApprovedBy,
            this.tlcStatusUpdate,
            this.tlcExportable,
            this.tlcSummary,
            this.tlcKeyTaskID,
            this.tlcBaselineDur,
            this.tlcCheckList,
            this.tlcRowStatus,
            this.tlcGenoKey,
            this.tlcGenString,
            this.tlcPartGenString});
            this.xtlTasks.ContextMenuStrip = this.cmnuCust;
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
            this.xtlTasks.ToolTipController = this.toolTipController;
            this.xtlTasks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xtlTasks_KeyDown);
            this.xtlTasks.KeyUp += new System.Windows.Forms.KeyEventHandler(this.xtlTasks_KeyUp);
            this.xtlTasks.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.xtlTasks_MouseDoubleClick);
            this.xtlTasks.MouseDown += new System.Windows.Forms.MouseEventHandler(this.xtlTasks_MouseDown);
            // 
            // tlcStatus
            // 
            resources.ApplyResources(this.tlcStatus, "tlcStatus");
            this.tlcStatus.FieldName = "STATUS";
            this.tlcStatus.Name = "tlcStatus";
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
            this.tlcLevel.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLevel.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSlNo
            // 
            resources.ApplyResources(this.tlcSlNo, "tlcSlNo");
            this.tlcSlNo.FieldName = "SLNO";
            this.tlcSlNo.Name = "tlcSlNo";
            this.tlcSlNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSlNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcTaskID
            // 
            resources.ApplyResources(this.tlcTaskID, "tlcTaskID");
            this.tlcTaskID.FieldName = "TASK_ID";
            this.tlcTaskID.Name = "tlcTaskID";
            this.tlcTaskID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTaskID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcParentID
            // 
            resources.ApplyResources(this.tlcParentID, "tlcParentID");
            this.tlcParentID.FieldName = "PARENT_ID";
            this.tlcParentID.Name = "tlcParentID";
            this.tlcParentID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcParentID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcWBS_ID
            // 
            resources.ApplyResources(this.tlcWBS_ID, "tlcWBS_ID");
            this.tlcWBS_ID.FieldName = "WBS_ID";
            this.tlcWBS_ID.Name = "tlcWBS_ID";
            this.tlcWBS_ID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcWBS_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcIsDelayed
            // 
            this.tlcIsDelayed.FieldName = "IS_DELAYED";
            resources.ApplyResources(this.tlcIsDelayed, "tlcIsDelayed");
            this.tlcIsDelayed.Name = "tlcIsDelayed";
            this.tlcIsDelayed.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcIsDelayed.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocumentTask
            // 
            this.tlcDocumentTask.FieldName = "IS_DOCUMENTTASK";
            resources.ApplyResources(this.tlcDocumentTask, "tlcDocumentTask");
            this.tlcDocumentTask.Name = "tlcDocumentTask";
            this.tlcDocumentTask.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocumentTask.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcHasDocument
            // 
            this.tlcHasDocument.FieldName = "HAS_DOCUMENT";
            resources.ApplyResources(this.tlcHasDocument, "tlcHasDocument");
            this.tlcHasDocument.Name = "tlcHasDocument";
            this.tlcHasDocument.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcHasDocument.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocGENString
            // 
            resources.ApplyResources(this.tlcDocGENString, "tlcDocGENString");
            this.tlcDocGENString.FieldName = "DOC_GENEALOGY_STRING";
            this.tlcDocGENString.Name = "tlcDocGENString";
            this.tlcDocGENString.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocGENString.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocGenoKey
            // 
            resources.ApplyResources(this.tlcDocGenoKey, "tlcDocGenoKey");
            this.tlcDocGenoKey.FieldName = "DOC_GENO_KEY";
            this.tlcDocGenoKey.Name = "tlcDocGenoKey";
            this.tlcDocGenoKey.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocGenoKey.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcTaskName
            // 
            resources.ApplyResources(this.tlcTaskName, "tlcTaskName");
            this.tlcTaskName.FieldName = "TASK_NAME";
            this.tlcTaskName.Name = "tlcTaskName";
            this.tlcTaskName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTaskName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcTaskCode
            // 
            resources.ApplyResources(this.tlcTaskCode, "tlcTaskCode");
            this.tlcTaskCode.FieldName = "TASK_CODE";
            this.tlcTaskCode.Name = "tlcTaskCode";
            this.tlcTaskCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTaskCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcTaskRevNo
            // 
            resources.ApplyResources(this.tlcTaskRevNo, "tlcTaskRevNo");
            this.tlcTaskRevNo.FieldName = "TASK_REVNO";
            this.tlcTaskRevNo.Name = "tlcTaskRevNo";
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
            this.tlcSchFinishDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSchFinishDate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcBudgettedDur
            // 
            resources.ApplyResources(this.tlcBudgettedDur, "tlcBudgettedDur");
            this.tlcBudgettedDur.FieldName = "BUDGETED_DURATION";
            this.tlcBudgettedDur.Name = "tlcBudgettedDur";
            this.tlcBudgettedDur.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcBudgettedDur.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcActStartDate
            // 
            resources.ApplyResources(this.tlcActStartDate, "tlcActStartDate");
            this.tlcActStartDate.FieldName = "ACT_START_DATE";
            this.tlcActStartDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcActStartDate.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcActStartDate.Name = "tlcActStartDate";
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
            this.tlcActFinishDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcActFinishDate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcWorkPercent
            // 
            resources.ApplyResources(this.tlcWorkPercent, "tlcWorkPercent");
            this.tlcWorkPercent.FieldName = "WORK_PERCENT";
            this.tlcWorkPercent.Name = "tlcWorkPercent";
            this.tlcWorkPercent.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcWorkPercent.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPercentage
            // 
            resources.ApplyResources(this.tlcPercentage, "tlcPercentage");
            this.tlcPercentage.FieldName = "PERCENT_COMPLETED";
            this.tlcPercentage.Name = "tlcPercentage";
            this.tlcPercentage.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPercentage.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPartGroup
            // 
            resources.ApplyResources(this.tlcPartGroup, "tlcPartGroup");
            this.tlcPartGroup.FieldName = "GROUP_CODE";
            this.tlcPartGroup.Name = "tlcPartGroup";
            this.tlcPartGroup.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPartGroup.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPartNo
            // 
            resources.ApplyResources(this.tlcPartNo, "tlcPartNo");
            this.tlcPartNo.FieldName = "PART_NO";
            this.tlcPartNo.Name = "tlcPartNo";
            this.tlcPartNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPartNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPartDescr
            // 
            resources.ApplyResources(this.tlcPartDescr, "tlcPartDescr");
            this.tlcPartDescr.FieldName = "PART_DESCR";
            this.tlcPartDescr.Name = "tlcPartDescr";
            this.tlcPartDescr.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPartDescr.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSINo
            // 
            resources.ApplyResources(this.tlcSINo, "tlcSINo");
            this.tlcSINo.FieldName = "SI_NO";
            this.tlcSINo.Name = "tlcSINo";
            this.tlcSINo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSINo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPartUOM
            // 
            resources.ApplyResources(this.tlcPartUOM, "tlcPartUOM");
            this.tlcPartUOM.FieldName = "UOM";
            this.tlcPartUOM.Name = "tlcPartUOM";
            this.tlcPartUOM.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPartUOM.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPartQty
            // 
            resources.ApplyResources(this.tlcPartQty, "tlcPartQty");
            this.tlcPartQty.FieldName = "QTY";
            this.tlcPartQty.Name = "tlcPartQty";
            this.tlcPartQty.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPartQty.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocOrginCode
            // 
            resources.ApplyResources(this.tlcDocOrginCode, "tlcDocOrginCode");
            this.tlcDocOrginCode.FieldName = "DOC_ORG_DESC";
            this.tlcDocOrginCode.Name = "tlcDocOrginCode";
            this.tlcDocOrginCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocOrginCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcOrginNameCode
            // 
            resources.ApplyResources(this.tlcOrginNameCode, "tlcOrginNameCode");
            this.tlcOrginNameCode.FieldName = "ORGIN_NAME_CODE";
            this.tlcOrginNameCode.Name = "tlcOrginNameCode";
            this.tlcOrginNameCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcOrginNameCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcApprReqCode
            // 
            resources.ApplyResources(this.tlcApprReqCode, "tlcApprReqCode");
            this.tlcApprReqCode.FieldName = "APR_REQ_DESC";
            this.tlcApprReqCode.Name = "tlcApprReqCode";
            this.tlcApprReqCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcApprReqCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcApprStatCode
            // 
            resources.ApplyResources(this.tlcApprStatCode, "tlcApprStatCode");
            this.tlcApprStatCode.FieldName = "APP_STATUS_CODE";
            this.tlcApprStatCode.Name = "tlcApprStatCode";
            this.tlcApprStatCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcApprStatCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCustRecDate
            // 
            resources.ApplyResources(this.tlcCustRecDate, "tlcCustRecDate");
            this.tlcCustRecDate.FieldName = "RECIVE_BACK_ON";
            this.tlcCustRecDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcCustRecDate.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcCustRecDate.Name = "tlcCustRecDate";
            this.tlcCustRecDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCustRecDate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcIntStartDate
            // 
            resources.ApplyResources(this.tlcIntStartDate, "tlcIntStartDate");
            this.tlcIntStartDate.FieldName = "INTR_START_DATE";
            this.tlcIntStartDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcIntStartDate.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcIntStartDate.Name = "tlcIntStartDate";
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
            this.tlcIntFinishDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcIntFinishDate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcForecast
            // 
            this.tlcForecast.Name = "tlcForecast";
            // 
            // tlcMeetingDate
            // 
            this.tlcMeetingDate.Name = "tlcMeetingDate";
            // 
            // tlcPriority
            // 
            resources.ApplyResources(this.tlcPriority, "tlcPriority");
            this.tlcPriority.FieldName = "PRIORITY";
            this.tlcPriority.Name = "tlcPriority";
            this.tlcPriority.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPriority.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcMilestone
            // 
            resources.ApplyResources(this.tlcMilestone, "tlcMilestone");
            this.tlcMilestone.FieldName = "IS_MILESTONE";
            this.tlcMilestone.Name = "tlcMilestone";
            this.tlcMilestone.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcMilestone.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCustomerSch
            // 
            resources.ApplyResources(this.tlcCustomerSch, "tlcCustomerSch");
            this.tlcCustomerSch.FieldName = "IS_CUST_SCH";
            this.tlcCustomerSch.Name = "tlcCustomerSch";
            this.tlcCustomerSch.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCustomerSch.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCustWeight
            // 
            resources.ApplyResources(this.tlcCustWeight, "tlcCustWeight");
            this.tlcCustWeight.FieldName = "CUST_WEIGHTAGE";
            this.tlcCustWeight.Name = "tlcCustWeight";
            this.tlcCustWeight.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCustWeight.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcRemarks
            // 
            resources.ApplyResources(this.tlcRemarks, "tlcRemarks");
            this.tlcRemarks.FieldName = "REMARKS";
            this.tlcRemarks.Name = "tlcRemarks";
            this.tlcRemarks.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcRemarks.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcWorkflowTeam
            // 
            resources.ApplyResources(this.tlcWorkflowTeam, "tlcWorkflowTeam");
            this.tlcWorkflowTeam.FieldName = "WF_TEAM_NAME";
            this.tlcWorkflowTeam.Name = "tlcWorkflowTeam";
            this.tlcWorkflowTeam.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcWorkflowTeam.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcBudgettedCost
            // 
            resources.ApplyResources(this.tlcBudgettedCost, "tlcBudgettedCost");
            this.tlcBudgettedCost.FieldName = "BUDGETED_COST";
            this.tlcBudgettedCost.Name = "tlcBudgettedCost";
            this.tlcBudgettedCost.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcBudgettedCost.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcBaselineStart
            // 
            resources.ApplyResources(this.tlcBaselineStart, "tlcBaselineStart");
            this.tlcBaselineStart.FieldName = "BASELINE_START_DATE";
            this.tlcBaselineStart.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcBaselineStart.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcBaselineStart.Name = "tlcBaselineStart";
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
            this.tlcBaselineFinish.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcBaselineFinish.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocNo
            // 
            resources.ApplyResources(this.tlcDocNo, "tlcDocNo");
            this.tlcDocNo.FieldName = "DOC_NO";
            this.tlcDocNo.Name = "tlcDocNo";
            this.tlcDocNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcApprovedBy
            // 
            resources.ApplyResources(this.tlcApprovedBy, "tlcApprovedBy");
            this.tlcApprovedBy.FieldName = "APPROVED_BY";
            this.tlcApprovedBy.Name = "tlcApprovedBy";
            this.tlcApprovedBy.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcApprovedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcStatusUpdate
            // 
            resources.ApplyResources(this.tlcStatusUpdate, "tlcStatusUpdate");
            this.tlcStatusUpdate.FieldName = "STATUS_UPDATE_METHOD";
            this.tlcStatusUpdate.Name = "tlcStatusUpdate";
            this.tlcStatusUpdate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcStatusUpdate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcExportable
            // 
            resources.ApplyResources(this.tlcExportable, "tlcExportable");
            this.tlcExportable.FieldName = "IS_EXPORTABLE";
            this.tlcExportable.Name = "tlcExportable";
            this.tlcExportable.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcExportable.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSummary
            // 
            resources.ApplyResources(this.tlcSummary, "tlcSummary");
            this.tlcSummary.FieldName = "IS_SUMMARY";
            this.tlcSummary.Name = "tlcSummary";
            this.tlcSummary.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSummary.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcKeyTaskID
            // 
            resources.ApplyResources(this.tlcKeyTaskID, "tlcKeyTaskID");
            this.tlcKeyTaskID.FieldName = "KEY_TASK_ID";
            this.tlcKeyTaskID.Name = "tlcKeyTaskID";
            this.tlcKeyTaskID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcKeyTaskID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcBaselineDur
            // 
            resources.ApplyResources(this.tlcBaselineDur, "tlcBaselineDur");
            this.tlcBaselineDur.FieldName = "BASELINE_DURATION";
            this.tlcBaselineDur.Name = "tlcBaselineDur";
            this.tlcBaselineDur.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcBaselineDur.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCheckList
            // 
            resources.ApplyResources(this.tlcCheckList, "tlcCheckList");
            this.tlcCheckList.FieldName = "CHECKLIST_ID";
            this.tlcCheckList.Name = "tlcCheckList";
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
            // tlcGenString
            // 
            resources.ApplyResources(this.tlcGenString, "tlcGenString");
            this.tlcGenString.FieldName = "GENEALOGY_STRING";
            this.tlcGenString.Name = "tlcGenString";
            this.tlcGenString.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGenString.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPartGenString
            // 
            resources.ApplyResources(this.tlcPartGenString, "tlcPartGenString");
            this.tlcPartGenString.FieldName = "PART_GENEALOGY_STRING";
            this.tlcPartGenString.Name = "tlcPartGenString";
            this.tlcPartGenString.OptionsColumn.AllowMove = false;
            this.tlcPartGenString.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // cmnuCust
            // 
            this.cmnuCust.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiExpandAll,
            this.cmiCollapseAll});
            this.cmnuCust.Name = "cmnuCompare";
            resources.ApplyResources(this.cmnuCust, "cmnuCust");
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
            // toolTipController
            // 
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
            // 
            // frmCustomerSch
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.xtlTasks);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnClose);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCustomerSch";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmCustomerSch_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtlTasks)).EndInit();
            this.cmnuCust.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        
        #endregion
        #region Button Events
        /// <summary>
        /// Builds a flat DataTable from the visible tree and passes it to the Excel writer. The
        /// table has one column per visible column whose field exists in TASKS. DateTime columns
        /// keep their type, and every other column becomes a string. It then opens the written
        /// file.
        /// </summary>
        private void Export2Excel()
        {
            int iRowCount = 0;
            int i = 0;
            string sError = "";

            try
            {
                oTools.Msg(MsgManager.GetMessage("M_16485"));
                Cursor.Current = Cursors.WaitCursor;
                TreeListNode oTLNode;
                DataTable oDt = new DataTable();

                iRowCount = oDsCustSch.Tables["TASKS"].Rows.Count;

                foreach (TreeListColumn oTLC in xtlTasks.Columns)
                {
                    // Hidden columns (VisibleIndex < 0) and DOC_PIN are skipped, so the export
                    // follows the same part-column visibility set in Load.
                    if (oTLC.VisibleIndex < 0 || oTLC.FieldName == "DOC_PIN")
                    {
                    }
                    else if (oTLC.Caption != "")
                    {
                        // A captioned column whose field is not in TASKS gets no export column.
                        // The row loop's Contains check then skips it.
                        if (oDsCustSch.Tables["TASKS"].Columns.Contains(oTLC.FieldName))
                        {
                            if (oDsCustSch.Tables["TASKS"].Columns[oTLC.FieldName].DataType == typeof(System.DateTime))
                                oDt.Columns.Add(oTLC.FieldName, typeof(System.DateTime)).Caption = oTLC.Caption;
                            else
                                oDt.Columns.Add(oTLC.FieldName, typeof(string)).Caption = oTLC.Caption;
                        }
                    }
                    else
                    {
                        // Among columns with no caption, only these two are exported, with
                        // captions taken from MsgManager. Any other captionless column is left
                        // out.
                        if (oTLC.FieldName == "IS_MILESTONE")
                            oDt.Columns.Add(oTLC.FieldName, typeof(string)).Caption = MsgManager.GetCaptions("M_398");
                        if (oTLC.FieldName == "IS_CUST_SCH")
                            oDt.Columns.Add(oTLC.FieldName, typeof(string)).Caption = MsgManager.GetCaptions("M_396");
                    }
                }
                oDt.AcceptChanges();

                // Tries every node ID from 0 up to the unfiltered table's row count. The filtered
                // view can have fewer rows, so some IDs find no node and are skipped.
                for (i = 0; i < iRowCount; i++)
                {

                    oTLNode = xtlTasks.FindNodeByID(i);
                    if (oTLNode == null)
                    {
                        continue;
                    }

                    DataRow dr = oDt.NewRow();
                    foreach (TreeListColumn oTLC in xtlTasks.Columns)
                    {
                        if (oTLC.VisibleIndex < 0 || oTLC.FieldName == "DOC_PIN")
                        {
                        }
                        else if (oTLC.FieldName == "PRIORITY")
                        {
                            // PRIORITY is exported as the cell's display text rather than its
                            // stored value. Every other included field copies the node's raw
                            // value.
                            dr[oTLC.FieldName] = oTLNode.GetDisplayText(oTLC);
                        }
                        else
                        {
                            if (dr.Table.Columns.Contains(oTLC.FieldName))
                                dr[oTLC.FieldName] = oTLNode[oTLC];
                        }
                    }
                    oDt.Rows.Add(dr);
                    oDt.AcceptChanges();
                }
                // If no nodes were found, no file is written and no message is shown.
                if (oDt.Rows.Count > 0)
                {
                    AppLink.Excel_Interface oLK = new AppLink.Excel_Interface();
                    // A non-success result becomes an exception carrying the writer's error text,
                    // so it reaches the catch below like any other failure.
                    if (!(oLK.WriteToExcel(oDt, ref sError) == AppLink.Excel_Interface.enumForms.NO_ERR))
                        throw (new Exception(sError));
                    string sFilename = oLK.sFileName.ToString().Trim();

                    // A frmWBSMain instance is created only to reuse its OpenFile_FolderOptions on
                    // the file just written.
                    frmWBSMain Fm = new frmWBSMain(ref oTools);
                    Fm.OpenFile_FolderOptions(sFilename);
                }
            }
            catch (Exception objerr)
            {
                // Export failures are shown to the user and then logged. A failure while logging
                // is ignored.
                MessageBox.Show(objerr.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(objerr.ToString(), objerr.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        
        #endregion
        private void btnExport_Click(object sender, EventArgs e)
        {
            Export2Excel();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cmiExpandAll_Click(object sender, EventArgs e)
        {
            try
            {
                xtlTasks.ExpandAll();
            }
            catch (Exception objError)
            {
                try
                {
                    oTools.ErrorLog(objError.ToString(), objError.Message, "", this.Name, "WorkBreakDown");
                }
                catch { } 
            }
        }

        private void cmiCollapseAll_Click(object sender, System.EventArgs e)
        {
            try
            {
                xtlTasks.CollapseAll();
            }
            catch (Exception objError)
            {
                try
                {
                    oTools.ErrorLog(objError.ToString(), objError.Message, "", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }


        /// <summary>
        /// Opens the approver's details only when all of these hold: the last MouseDown hit a cell,
        /// exactly one node is selected, that press was a left double-click, and Shift alone is
        /// held. Any other combination returns with no effect.
        /// </summary>
        private void xtlTasks_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (oMEA == null)
                    return;

                TreeListHitInfo hitInfo;
                Point point = new Point(oMEA.X, oMEA.Y);
                hitInfo = xtlTasks.CalcHitInfo(point);

                if (hitInfo == null)
                    return;

                if (hitInfo.HitInfoType != HitInfoType.Cell)
                    return;

                if (xtlTasks.Selection.Count != 1)
                    return;

                if (oMEA.Clicks == 2)
                {
                    if (oMEA.Button == MouseButtons.Left)
                    {
                        if (bShift)
                        {
                            if (hitInfo.Column.FieldName == "APPROVED_BY")
                            {
                                string sEmpNo = "";

                                // Reads APPROVED_BY from the single selected node, not from the
                                // node under the cursor. An empty value opens nothing and leaves
                                // bShift set.
                                sEmpNo = xtlTasks.Selection[0]["APPROVED_BY"].ToString();
                                if (sEmpNo != string.Empty)
                                {
                                    utilities.frmBasicDetails oFrmBasicDetails = new utilities.frmBasicDetails(ref oTools, sEmpNo);
                                    oFrmBasicDetails.ShowDialog();
                                    bShift = false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception objError)
            {
                try
                {
                    oTools.ErrorLog(objError.ToString(), objError.Message, "", this.Name, "WorkBreakDown");
                }
                catch { } 
            }
        }

        /// <summary>
        /// Saves the arguments for the double-click handler. That handler returns at once if no
        /// MouseDown has yet occurred.
        /// </summary>
        private void xtlTasks_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            oMEA = e;
        }

        /// <summary>
        /// Shows the M_16486 hint only over APPROVED_BY cells, and only while exactly one node is
        /// selected. Any exception is ignored, so the tooltip simply does not appear.
        /// </summary>
        private void toolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            try
            {
                string sToolTip = string.Empty;

                if (e.SelectedControl != xtlTasks)
                    return;

                if (xtlTasks.Selection.Count != 1)
                    return;

                TreeList tl = (TreeList)e.SelectedControl;
                TreeListHitInfo hi = tl.CalcHitInfo(e.ControlMousePosition);

                if (hi.HitInfoType == HitInfoType.Cell)
                {
                    object cellInfo = new DevExpress.XtraTreeList.ViewInfo.TreeListCellToolTipInfo(hi.Node, hi.Column, null);
                    if (hi.Column == tlcApprovedBy)
                    {
                        sToolTip = MsgManager.GetMessage("M_16486");
                        e.Info = new DevExpress.Utils.ToolTipControlInfo(cellInfo, sToolTip);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shift together with Ctrl or Alt counts as not-shift. A press of Ctrl+Shift, for example,
        /// clears bShift.
        /// </summary>
        private void xtlTasks_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.Alt == false && e.Control == false && e.Shift == true)
                {
                    bShift = true;
                }
                else
                {
                    bShift = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Any key release clears the flag, so the double-click must happen while Shift is still
        /// held down.
        /// </summary>
        private void xtlTasks_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            bShift = false;
        }
    }
}
