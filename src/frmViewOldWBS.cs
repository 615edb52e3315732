/*
 * A read-only dialog that lists the approved revisions of one work breakdown structure and shows
 * the task tree of the chosen revision. Each time the form's visibility changes, it queries the
 * revisions for the id passed to the constructor into oDsIssue and binds them to the combo.
 * Picking a revision shows its revised-on date. The Show button looks that revision up in the same
 * table to fill the approval fields, then fetches its non-deleted tasks into oDsOldSch and binds
 * them to the tree list. Load applies local date formats and localisation, and most handlers log
 * or show errors instead of letting them escape.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Nucleus_GateWay;
using Shared;
using DevExpress.XtraTreeList;

namespace WorkBreakdown
{
    /// <summary>
    /// Dialog form that only displays data: the tree list is set non-editable and the approval text
    /// boxes are read-only.
    /// </summary>
    public class frmViewOldWBS : System.Windows.Forms.Form
    {

        /// <summary>
        /// The constructor only stores the tools object and the WBS id; all data loading waits for
        /// VisibleChanged and the Show button, so the id must be supplied here.
        /// </summary>
        public frmViewOldWBS(ref Shared.Tools roTools, int iWBSID)
        {
            //This call is required by the Win Forms Designer.
            InitializeComponent();

            // The field keeps the caller's tools reference, and every later ref call in this form
            // passes this field rather than the constructor parameter.
            oTools = roTools;
            iWBS_ID = iWBSID;
        }

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public System.Windows.Forms.ComboBox cboIssue;
        public System.Windows.Forms.Label _Label1_24;
        public System.Windows.Forms.Label _Label1_21;
        /// <summary>
        /// Holds the revision list from Display_IssueLevels; its first table is keyed on WBS_REVNO
        /// so btnShow_Click can use Rows.Find.
        /// </summary>
        private System.Data.DataSet oDsIssue = new System.Data.DataSet();
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtApprovadBy;
        private System.Windows.Forms.TextBox txtApprovedOn;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.Button btnClose;
        public System.Windows.Forms.Button btnShow;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Replaced with a new DataSet on every Display_TaskDetails call, and bound to the tree
        /// through its first table's view.
        /// </summary>
        private System.Data.DataSet oDsOldSch = new System.Data.DataSet();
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
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskCat;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocGenString;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskRevNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSchStartDate;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSchFinishDate;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBudgettedDur;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcActStartDate;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcActFinishDate;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPercentage;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartGroup;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartDescr;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSINo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartUOM;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartQty;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocOrginCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOrginNameCode;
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
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWorkflowTeam;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBudgettedCost;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBaselineStart;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBaselineFinish;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocGenoKey;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcApprovedBy;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcStatusUpdate;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcExportable;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSummary;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcKeyTaskID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBaselineDur;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCheckList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRowStatus;
        private Shared.Tools oTools;
        /// <summary>
        /// The WBS whose revisions are listed; it is concatenated into the revision query and
        /// passed to GetWBSRevisionDetails.
        /// </summary>
        private int iWBS_ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWorkPercent;
        private System.Windows.Forms.ContextMenuStrip cmnuViewOld;
        private System.Windows.Forms.ToolStripMenuItem cmiExpandAll;
        private System.Windows.Forms.ToolStripMenuItem cmiCollapseAll;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenoKey;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenoString;
        private System.Windows.Forms.TextBox txtRevisedon;
        private System.Windows.Forms.Label lblRevisedon;

        //NOTE: The following procedure is required by the Win Forms Designer
        //It can be modified using the Win Forms Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmViewOldWBS));
            this.btnClose = new System.Windows.Forms.Button();
            this.btnShow = new System.Windows.Forms.Button();
            this.cboIssue = new System.Windows.Forms.ComboBox();
            this._Label1_24 = new System.Windows.Forms.Label();
            this._Label1_21 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtRevisedon = new System.Windows.Forms.TextBox();
            this.lblRevisedon = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtApprovedOn = new System.Windows.Forms.TextBox();
            this.txtApprovadBy = new System.Windows.Forms.TextBox();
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
            this.tlcTaskCat = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcTaskType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocGenString = new DevExpress.XtraTreeList.Columns.TreeListColumn();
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
            this.tlcDocGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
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
            this.cmnuViewOld = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmiExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlTasks)).BeginInit();
            this.cmnuViewOld.SuspendLayout();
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
            // btnShow
            // 
            this.btnShow.BackColor = System.Drawing.SystemColors.Control;
            this.btnShow.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.btnShow, "btnShow");
            this.btnShow.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnShow.Name = "btnShow";
            this.btnShow.UseVisualStyleBackColor = false;
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // cboIssue
            // 
            this.cboIssue.BackColor = System.Drawing.SystemColors.Window;
            this.cboIssue.Cursor = System.Windows.Forms.Cursors.Default;
            this.cboIssue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboIssue, "cboIssue");
            this.cboIssue.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboIssue.FormattingEnabled = true;
            this.cboIssue.Name = "cboIssue";
            this.cboIssue.SelectedIndexChanged += new System.EventHandler(this.cboIssue_SelectedIndexChanged);
            // 
            // _Label1_24
            // 
            this._Label1_24.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_24.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._Label1_24, "_Label1_24");
            this._Label1_24.ForeColor = System.Drawing.Color.Black;
            this._Label1_24.Name = "_Label1_24";
            // 
            // _Label1_21
            // 
            this._Label1_21.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_21.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._Label1_21, "_Label1_21");
            this._Label1_21.ForeColor = System.Drawing.Color.Black;
            this._Label1_21.Name = "_Label1_21";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtRevisedon);
            this.groupBox1.Controls.Add(this.lblRevisedon);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtApprovedOn);
            this.groupBox1.Controls.Add(this.cboIssue);
            this.groupBox1.Controls.Add(this._Label1_24);
            this.groupBox1.Controls.Add(this.txtApprovadBy);
            this.groupBox1.Controls.Add(this._Label1_21);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // txtRevisedon
            // 
            resources.ApplyResources(this.txtRevisedon, "txtRevisedon");
            this.txtRevisedon.Name = "txtRevisedon";
            // 
            // lblRevisedon
            // 
            resources.ApplyResources(this.lblRevisedon, "lblRevisedon");
            this.lblRevisedon.Name = "lblRevisedon";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtApprovedOn
            // 
            resources.ApplyResources(this.txtApprovedOn, "txtApprovedOn");
            this.txtApprovedOn.Name = "txtApprovedOn";
            this.txtApprovedOn.ReadOnly = true;
            // 
            // txtApprovadBy
            // 
            resources.ApplyResources(this.txtApprovadBy, "txtApprovadBy");
            this.txtApprovadBy.Name = "txtApprovadBy";
            this.txtApprovadBy.ReadOnly = true;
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
            this.tlcTaskCat,
            this.tlcTaskType,
            this.tlcDocGenString,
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
            this.tlcDocGenoKey,
            this.tlcApprovedBy,
            this.tlcStatusUpdate,
            this.tlcExportable,
            this.tlcSummary,
            this.tlcKeyTaskID,
            this.tlcBaselineDur,
            this.tlcCheckList,
            this.tlcRowStatus,
            this.tlcGenoKey,
            this.tlcGenoString});
            this.xtlTasks.ContextMenuStrip = this.cmnuViewOld;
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
            // tlcTaskCat
            // 
            resources.ApplyResources(this.tlcTaskCat, "tlcTaskCat");
            this.tlcTaskCat.FieldName = "TASK_CAT_DESC";
            this.tlcTaskCat.Name = "tlcTaskCat";
            this.tlcTaskCat.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTaskCat.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcTaskType
            // 
            resources.ApplyResources(this.tlcTaskType, "tlcTaskType");
            this.tlcTaskType.FieldName = "TASK_TYPE_DESC";
            this.tlcTaskType.Name = "tlcTaskType";
            this.tlcTaskType.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTaskType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocGenString
            // 
            resources.ApplyResources(this.tlcDocGenString, "tlcDocGenString");
            this.tlcDocGenString.FieldName = "DOC_GENEALOGY_STRING";
            this.tlcDocGenString.Name = "tlcDocGenString";
            this.tlcDocGenString.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocGenString.OptionsColumn.ShowInCustomizationForm = false;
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
            this.tlcSchStartDate.FieldName = "SCH_START_DATE";
            this.tlcSchStartDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcSchStartDate.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcSchStartDate.Name = "tlcSchStartDate";
            this.tlcSchStartDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSchStartDate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSchFinishDate
            // 
            resources.ApplyResources(this.tlcSchFinishDate, "tlcSchFinishDate");
            this.tlcSchFinishDate.FieldName = "SCH_FINISH_DATE";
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
            resources.ApplyResources(this.tlcForecast, "tlcForecast");
            this.tlcForecast.FieldName = "FORCAST_DATE";
            this.tlcForecast.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcForecast.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcForecast.Name = "tlcForecast";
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
            this.tlcMeetingDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcMeetingDate.OptionsColumn.ShowInCustomizationForm = false;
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
            this.tlcBaselineStart.Name = "tlcBaselineStart";
            this.tlcBaselineStart.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcBaselineStart.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcBaselineFinish
            // 
            resources.ApplyResources(this.tlcBaselineFinish, "tlcBaselineFinish");
            this.tlcBaselineFinish.FieldName = "BASELINE_FINISH_DATE";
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
            // tlcDocGenoKey
            // 
            resources.ApplyResources(this.tlcDocGenoKey, "tlcDocGenoKey");
            this.tlcDocGenoKey.FieldName = "DOC_GENO_KEY";
            this.tlcDocGenoKey.Name = "tlcDocGenoKey";
            this.tlcDocGenoKey.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocGenoKey.OptionsColumn.ShowInCustomizationForm = false;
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
            // tlcGenoString
            // 
            resources.ApplyResources(this.tlcGenoString, "tlcGenoString");
            this.tlcGenoString.FieldName = "GENEALOGY_STRING";
            this.tlcGenoString.Name = "tlcGenoString";
            this.tlcGenoString.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGenoString.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // cmnuViewOld
            // 
            this.cmnuViewOld.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiExpandAll,
            this.cmiCollapseAll});
            this.cmnuViewOld.Name = "cmnuCompare";
            resources.ApplyResources(this.cmnuViewOld, "cmnuViewOld");
            this.cmnuViewOld.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuViewOld_Opening);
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
            // frmViewOldWBS
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.xtlTasks);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnShow);
            this.Controls.Add(this.btnClose);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmViewOldWBS";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmViewOldWBS_Load);
            this.VisibleChanged += new System.EventHandler(this.frmViewOldWBS_VisibleChanged);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlTasks)).EndInit();
            this.cmnuViewOld.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region Private Procedures

        /// <summary>
        /// Runs on every visibility change, both when the form is shown and when it is hidden, so
        /// repository items, localisation and the revision list are reapplied each time.
        /// </summary>
        private void frmViewOldWBS_VisibleChanged(object sender, System.EventArgs e)
        {
            // The helper is built on the shared tools object and only used here to attach
            // repository items to the tree list's columns.
            WBSFunctions oCommon = new WBSFunctions(ref oTools);
            try
            {
                oCommon.SetTreelistRespositoryItems(this.xtlTasks);
                oTools.Localize(this, Shared.Enumerators.FormID.WBSViewOld);
                // Display_IssueLevels reports its own failures in a message box, so query errors
                // do not reach the log in the catch below.
                Display_IssueLevels();
                //Disable the integrated columns if module is not integrated with engineering
                if (oTools.IntegratePart == 0)
                {
                    // When IntegratePart is 0, the part-number, description, SI number and
                    // quantity columns are hidden.
                    DisableTreelistcolumns();
                }
            }
            catch (System.Exception ex)
            {
                // The inner try swallows a failing logger so the event handler itself never
                // throws.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown"); }
                catch { }
            }
        }

        private void btnClose_Click(System.Object sender, System.EventArgs e)
        {
            // Closing the form ends the dialog; no data is saved.
            Close();
        }

        /// <summary>
        /// Shows the revision currently selected in the combo; nothing is loaded until this button
        /// is pressed.
        /// </summary>
        private void btnShow_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                //Gets the approved issue row corresponding to selected issue
                System.Data.DataRow oRow;
                // Find works only because Display_IssueLevels made WBS_REVNO the primary key, and
                // SelectedValue is that revision number because the combo's ValueMember is
                // WBS_REVNO.
                oRow = oDsIssue.Tables[0].Rows.Find(cboIssue.SelectedValue);
                // If no row matches, the approval fields and the tree keep whatever they showed
                // before.
                if (oRow != null)
                {
                    txtApprovadBy.Text = oRow["APPROVED_BY"].ToString();
                    txtApprovedOn.Text = oRow["APPROVED_ON"].ToString();
                    //Displays the corresponding tasks              
                    Display_TaskDetails();
                }
            }
            catch (System.Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown"); }
                catch { }
            }
        }

        private void cmiExpandAll_Click(System.Object sender, System.EventArgs e)
        {
            // Expands every node of the currently bound revision's task tree.
            xtlTasks.ExpandAll();
        }
        private void cmiCollapseAll_Click(System.Object sender, System.EventArgs e)
        {
            // Collapses every node, leaving only the top-level tasks visible.
            xtlTasks.CollapseAll();
        }
        #endregion
        #region Public Procedures
        #endregion


        #region Private Function

        /// <summary>
        /// Loads all revisions of iWBS_ID and binds them to cboIssue, so the combo lists one entry
        /// per revision number.
        /// </summary>
        private void Display_IssueLevels()
        {
            string sSQLString;
            string sErrDesc = "";
            string[] oParams = new string[1];
            try
            {
                // Sorting by WBS_REVNO descending puts the highest revision first, so it becomes
                // the combo's initial selection.
                sSQLString = "*,SELECT WBS_REVNO,APPROVED_BY,APPROVED_ON, REVISED_ON from WBS_HEADER_REV where WBS_ID =" + iWBS_ID + " order by WBS_REVNO desc";
                oParams[0] = sSQLString;
                int iResult = oTools.GetData(this.oTools.Native, oParams, ref oDsIssue, ref sErrDesc);
                // A result of zero or less is treated as a failure, and the returned error text
                // becomes the message box text.
                if (iResult <= 0) throw (new Exception(sErrDesc));
                // This key is what lets btnShow_Click locate a revision's approval details
                // directly from the selected value.
                oDsIssue.Tables[0].PrimaryKey = new System.Data.DataColumn[] { oDsIssue.Tables[0].Columns["WBS_REVNO"] };
                cboIssue.ValueMember = "WBS_REVNO";
                cboIssue.DisplayMember = "WBS_REVNO";
                // Assigning DataSource after ValueMember and DisplayMember means the binding
                // already uses WBS_REVNO for both the shown text and the value.
                cboIssue.DataSource = oDsIssue.Tables[0].DefaultView;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {

            }

        }

        /// <summary>
        /// Fetches the selected revision's tasks, keeps only rows with IS_DELETED = 0, and binds
        /// them as a parent/child tree.
        /// </summary>
        private void Display_TaskDetails()
        {
            System.String sErrDesc = String.Empty;
            System.Data.DataSet oResultDataset = new System.Data.DataSet();
            System.Data.DataTable oResultDataTable = new System.Data.DataTable();
            // A new DataSet is needed each time; otherwise the added table would join earlier
            // ones, and Tables[0] would still point at the first revision shown.
            oDsOldSch = new System.Data.DataSet();
            // TryParse overwrites this -1 with 0 when the selected value is not numeric, so a bad
            // value requests revision 0 rather than -1.
            int iRevision = -1;
            try
            {
                //Gets the corresponding tasks               
                int.TryParse(cboIssue.SelectedValue.ToString(), out iRevision);
                cWorkBreakdownStructure oWbs = new cWorkBreakdownStructure(ref this.oTools);
                // Any return code other than Successfull is turned into an exception carrying
                // sErrDesc, which ends up in the message box below.
                if (oWbs.GetWBSRevisionDetails(iWBS_ID, iRevision, false, ref oResultDataset, ref sErrDesc) != NucleusEnumerators.ReturnCode_Nucleus.Successfull)
                {
                    throw new Exception(sErrDesc);
                }
                //Get the Non-Deleted ones
                oResultDataset.Tables[0].DefaultView.RowFilter = "IS_DELETED = 0";
                // ToTable copies only the rows visible through the IS_DELETED = 0 filter, so
                // deleted tasks never reach the tree, e.g. 40 rows with 3 deleted gives a 37-row
                // table.
                oResultDataTable = oResultDataset.Tables[0].DefaultView.ToTable();
                // The copy from ToTable belongs to no DataSet yet, which is why it can be added
                // here.
                oDsOldSch.Tables.Add(oResultDataTable);

                //Fill the treelist
                this.xtlTasks.KeyFieldName = "TASK_Id";
                // Each row's parent column refers to another row's task id column, which is how
                // the tree list builds the hierarchy; both are set before DataSource so the
                // binding is already hierarchical.
                this.xtlTasks.ParentFieldName = "PARENT_Id";
                // The node image index is taken from each row's status value.
                this.xtlTasks.ImageIndexFieldName = "STATUs";
                this.xtlTasks.DataSource = oDsOldSch.Tables[0].DefaultView;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {

            }
            return;
        }

        /// <summary>
        /// Hides the engineering-part columns from both the grid and the column customization list;
        /// any exception is ignored.
        /// </summary>
        private void DisableTreelistcolumns()
        {
            try
            {
                // A VisibleIndex of -1 hides a column without removing it, so its data stays
                // bound.
                this.tlcPartNo.VisibleIndex = -1;
                this.tlcPartDescr.VisibleIndex = -1;
                this.tlcSINo.VisibleIndex = -1;
                this.tlcPartQty.VisibleIndex = -1;

                // Without these lines, a user could restore the hidden columns from the
                // customization form.
                this.tlcPartNo.OptionsColumn.ShowInCustomizationForm = false;
                this.tlcPartDescr.OptionsColumn.ShowInCustomizationForm = false;
                this.tlcSINo.OptionsColumn.ShowInCustomizationForm = false;
                this.tlcPartQty.OptionsColumn.ShowInCustomizationForm = false;
            }
            catch
            { }
        }
        #endregion

        /// <summary>
        /// Enables the expand/collapse menu only when a revision's tasks are bound.
        /// </summary>
        private void cmnuViewOld_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Nodes.Count counts only top-level nodes, but it is zero exactly when nothing has
            // been bound or the bound table is empty.
            if (xtlTasks.Nodes.Count > 0)
            {
                cmnuViewOld.Enabled = true;
            }
            else
            {
                cmnuViewOld.Enabled = false;
            }
        }

        /// <summary>
        /// Passes the executing assembly's name and this form to CGuiApi.CustomiseUI; failures and
        /// exceptions are ignored.
        /// </summary>
        void Localise()
        {
            //Localise the form's controls and menu items here
            CGuiApi oApi = new CGuiApi();
            System.Windows.Forms.Form oForm = null;
            String sLocaliseError = String.Empty;

            try
            {
                //Refer to the form this code module belongs to
                oForm = this;

                //Localise the form        
                if (oApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                                        ref oForm, ref sLocaliseError) != 1) return;
            }
            catch { }
        }

        /// <summary>
        /// Replaces the designer's fixed date format with oTools.sLocalDateTimeFormat on eight date
        /// columns; the customer receive-date column keeps the designer format.
        /// </summary>
        private void frmViewOldWBS_Load(object sender, EventArgs e)
        {
            try
            {
                tlcActFinishDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                tlcActFinishDate.Format.FormatString = oTools.sLocalDateTimeFormat;

                tlcIntFinishDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                tlcIntFinishDate.Format.FormatString = oTools.sLocalDateTimeFormat;

                tlcSchFinishDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                tlcSchFinishDate.Format.FormatString = oTools.sLocalDateTimeFormat;

                tlcActStartDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                tlcActStartDate.Format.FormatString = oTools.sLocalDateTimeFormat;

                tlcIntStartDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                tlcIntStartDate.Format.FormatString = oTools.sLocalDateTimeFormat;

                tlcSchStartDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                tlcSchStartDate.Format.FormatString = oTools.sLocalDateTimeFormat;

                tlcMeetingDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                tlcMeetingDate.Format.FormatString = oTools.sLocalDateTimeFormat;

                tlcForecast.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                tlcForecast.Format.FormatString = oTools.sLocalDateTimeFormat;

                // Localisation runs here on load, separately from the oTools.Localize call in the
                // VisibleChanged handler.
                Localise();

                //initiate the work execution
                Shared.CWEIManager WEi = default(Shared.CWEIManager);
                object ParentObject = null;
                WEi = new CWEIManager(ref oTools);
                ParentObject = this;
                string ErrDesc = string.Empty;
                // Initialise receives the manifest module name, the form name and the form itself;
                // a return of 1 means success, and no other result is acted on.
                if ((WEi.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref ParentObject, ref ErrDesc) == 1))
                {
                    //work execution is successfully initiated
                }
            }
            catch (Exception ex)
            {
                // Exceptions from formatting, localisation or work-execution setup are only
                // logged, so the form still opens.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown"); }
                catch { }
            }
        }

        private void cboIssue_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items are DataRowView objects because the combo is bound to a DataView; SelectedItem
            // is null when nothing is selected.
            DataRowView drv = (DataRowView)cboIssue.SelectedItem;
            if (drv != null)
            {
                // Only the revised-on date changes on selection; the approval fields and the tree
                // wait for the Show button.
                txtRevisedon.Text = drv.Row["REVISED_ON"].ToString();
            }
        }
    }
}
