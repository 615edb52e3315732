/*
 * Lays out the main WBS form: a split container with read-only project and WBS header fields on
 * one side, and on the other a task grid and tree list with context menus, a find toolbar and
 * ribbon items. InitializeComponent creates every control, then passes the rest of the setup to
 * InitializeComponentPart2 through Part6 in order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;
using System.Text;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Frames;
using DevExpress.Utils.Menu;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;
using DevExpress.XtraRichEdit;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Blending;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using System.Web.Services.Protocols;
using Timesheet;
using WBizLogics;
using Transmittal;
using WSecurity;
using Shared;

namespace WorkBreakdown
{
    public partial class frmWBSMain : System.Windows.Forms.Form, IWBS
    {
        #region Designer
        /// <summary>
        /// Starts BeginInit or SuspendLayout on many components but ends none of them here. Only
        /// the split container, header panels and task grid get their properties and event handlers
        /// set in this method.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWBSMain));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.grpProject = new System.Windows.Forms.GroupBox();
            this.txtPlannedProgress = new System.Windows.Forms.TextBox();
            this.lblPlannedProgres = new System.Windows.Forms.Label();
            this.txtReviseReason = new System.Windows.Forms.TextBox();
            this.lblReviseReason = new System.Windows.Forms.Label();
            this.txtRevisedBy = new System.Windows.Forms.TextBox();
            this.lblRevisedby = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblWBSName = new System.Windows.Forms.Label();
            this.llEditDetails = new System.Windows.Forms.LinkLabel();
            this.txtWbsrevisedon = new System.Windows.Forms.TextBox();
            this.lblWbsrevisedon = new System.Windows.Forms.Label();
            this.pnlPercentageCompletion = new System.Windows.Forms.Panel();
            this.lblPercentageCompletion = new System.Windows.Forms.Label();
            this.nUpPercentageCompletion = new System.Windows.Forms.NumericUpDown();
            this.txtWBSCode2 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtProjectEnd = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txtProjectDuration = new System.Windows.Forms.TextBox();
            this.txtOrderName = new System.Windows.Forms.TextBox();
            this.txtOrderNo = new System.Windows.Forms.TextBox();
            this.txtIssueStatus = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtIssueLevel = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.grpWBS = new System.Windows.Forms.GroupBox();
            this.llEditDetailsWBS = new System.Windows.Forms.LinkLabel();
            this.txtWBSCode = new System.Windows.Forms.TextBox();
            this.txtWBSName = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.grdTasks = new DevExpress.XtraGrid.GridControl();
            this.cmnuTaskMenu = new System.Windows.Forms.ContextMenuStrip();
            this.tsmTaskProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmViewDocment = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLink = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRefer = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmViewCorrespondence = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCreateTask = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRoute = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWorkflowOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWorkflow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmFlushWorkflow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmReAssign = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmConfigure = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExpand = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCollapse = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmViewSpectre = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmInsertTask = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmInsertAfter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCopyCell = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPasteCell = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCut = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPasteOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPasteSpecial = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSendToPFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmBetaDistribution = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmReviseTask = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiComplete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmScheduleOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmScheduleOnly = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmStartWF = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmApproveSel = new System.Windows.Forms.ToolStripMenuItem();
            this.tmsUpdateOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUpdatePlanDate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUpdateForcasteDate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUpdateActualDate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAddRelatedItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUpdateAppStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTimesheet = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmBudgetUtilizationAlert = new System.Windows.Forms.ToolStripMenuItem();
            this.tssSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.gvTasks = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSummary = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiSummary = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imgWBSLevel = new System.Windows.Forms.ImageList();
            this.gcStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riicContributionTowards = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcDelayed = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcHasDoc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcConstraintDelayed = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSlNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPlanStartDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPlanFinishDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSchStartDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSchFinishDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocTask = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcContributionToProject = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcActStartDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcActFinishDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWorkPercent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPerProgress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcScheduPercentage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartGrpCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSystemGroupDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartDescr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartUom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocOriginType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOriginName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcApprReqCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcApprStatCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCustRecDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIntStartDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIntFinishDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcForecast = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMeetingDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPriority = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMilestone = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCustomerSch = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCustWeight = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRemarks = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWorkflowTeam = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBudgettedCost = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBaselineStart = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBaselineFinish = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocGen = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSheetNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcApprovedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcApprovedBy1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcGenoString = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcVendorDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcClientDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDelayReason = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIsAllChildTaskDisplayed = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcQty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartGeno = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartGenoKey = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcActualStartDateManual = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcActualFinishDateManual = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcForecastPercentage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBaseLineDuration = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCurrentStageUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAreaCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPlanStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpicboPlanStart = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcContributionTowards = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAphha = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBeta = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBetaInterval = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpicmbInterval = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcBetaDistributionType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpicmbDistributionType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcWeightage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBudgetedDuration = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcForcastDuration = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcForecastCost = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcForcastQuantity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcActualDuration = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcActualCost = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcActualQuantity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcProgressContributingTask = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcProgressTowards = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPlanningMode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWBSLevelCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskLevel0 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskLevel1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskLevel2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskLevel3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskLevel4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskLevel5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskLevel6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskLevel7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskLevel8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskLevel9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWBSLevel0 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWBSLevel1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWBSLevel2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWBSLevel3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWBSLevel4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWBSLevel5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWBSLevel6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWBSLevel7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWBSLevel8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWBSLevel9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRemainingQuantity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcScheduleViolates = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiScheduleViolated = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imageListSchedule = new System.Windows.Forms.ImageList();
            this.gcContributionToParent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcEarlyStartDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcEarlyFinishDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLateStartDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLateFinishDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcEarlyPercentage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLatePercentage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskHierarchy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskLevel10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskLevel11 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskLevel12 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rimxGridResources = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.toolTipController = new DevExpress.Utils.ToolTipController();
            this.xtlTasks = new DevExpress.XtraTreeList.TreeList();
            this.tlcIsSummary = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiIsSummary = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.tlcStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLevel = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcTaskSlNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSlNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcTaskID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcParentID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWBS_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcIsDelayed = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcConstraintDelay = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocumentTask = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcHasDocument = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcTaskName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcTaskCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSchStartDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWorkPercent = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPercentage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcScheduPercentage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSchFinishDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcPrdecessors = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcActStartDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcActFinishDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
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
            this.tlcDocGenea = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSheetNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpitxtSheetNo = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.tlcDocGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcApprovedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcApprovedBy1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcStatusUpdate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcExportable = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSummary = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcKeyTaskID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcBaselineDur = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCheckList = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRowStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGenString = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcVendorDocNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcClientDOcNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDelay_Reason = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcHAS_LINKED_TASK = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcIsAllChildTaskDisplayed = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGENOKEY = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.dtpDocCreatedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPartGeno = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPartGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcActualStartManual = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcActualFinishDateManual = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcForecastPercentage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcBaseLineDuration = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcAreaCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPlanStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpicboxtlPlanStart = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.tlcAlpha = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcBeta = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcBetaInterval = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiInterval = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.tlcBetaDistributionType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiDistributionType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.tlcComments = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWeightage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPlannedStartDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPlannedFinishDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWBSLevelCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcActualQuantity = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcForecastQuantity = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcForecastDuration = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcActualDuration = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcBudgetedDuration = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcForecastCost = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcActualCost = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRemainingQuantity = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcProgressContributionToParent = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcScheduleViolated = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiTScheduleViolated = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.tlcTaskHierarchy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryse = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.rimxTreeResources = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.rpiComments = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.rpiErrorMessage = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.chkTaskInfo = new System.Windows.Forms.CheckBox();
            this.pnlFindTask = new System.Windows.Forms.Panel();
            this.tsFindTask = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tsmCBStatus = new System.Windows.Forms.ToolStripComboBox();
            this.tsmFindText = new System.Windows.Forms.ToolStripComboBox();
            this.tsmPriority = new System.Windows.Forms.ToolStripComboBox();
            this.tsmFindIn = new System.Windows.Forms.ToolStripLabel();
            this.tsmFindCriteria = new System.Windows.Forms.ToolStripComboBox();
            this.tsmFind = new System.Windows.Forms.ToolStripButton();
            this.tsmFindPrevious = new System.Windows.Forms.ToolStripButton();
            this.lblColumnFilter = new System.Windows.Forms.ToolStripLabel();
            this.tscmbColumnFilter = new System.Windows.Forms.ToolStripComboBox();
            this.tsmFindClear = new System.Windows.Forms.ToolStripButton();
            this.imgsmall = new System.Windows.Forms.ImageList();
            this.cmnuGridTasks = new System.Windows.Forms.ContextMenuStrip();
            this.cmiGridTask = new System.Windows.Forms.ToolStripMenuItem();
            this.gcGenoKey = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ribLoVcombo = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.ribWrenchLoVcombo = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riNumericText = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.riCustomDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riCbDocTask = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.rcWBS = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.bbiNew = new DevExpress.XtraBars.BarButtonItem();
            this.bbiOpen = new DevExpress.XtraBars.BarButtonItem();
            this.pmOpen = new DevExpress.XtraBars.PopupMenu();
            this.bbiClose = new DevExpress.XtraBars.BarButtonItem();
            this.bbiRemove = new DevExpress.XtraBars.BarButtonItem();
            this.bbiRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.bbiClear = new DevExpress.XtraBars.BarButtonItem();
            this.bbiInfo = new DevExpress.XtraBars.BarButtonItem();
            this.bbiFind = new DevExpress.XtraBars.BarButtonItem();
            this.bbiHelp = new DevExpress.XtraBars.BarButtonItem();
            this.bbiAdd = new DevExpress.XtraBars.BarButtonItem();
            this.pmAddTask = new DevExpress.XtraBars.PopupMenu();
            this.bbiAddMainTask = new DevExpress.XtraBars.BarButtonItem();
            this.bbiAddSubTask = new DevExpress.XtraBars.BarButtonItem();
            this.bbiInsert = new DevExpress.XtraBars.BarButtonItem();
            this.pmInsert = new DevExpress.XtraBars.PopupMenu();
            this.bbiInsertBefore = new DevExpress.XtraBars.BarButtonItem();
            this.bbiInsertAfter = new DevExpress.XtraBars.BarButtonItem();
            this.bbiIndent = new DevExpress.XtraBars.BarButtonItem();
            this.bbiOutdent = new DevExpress.XtraBars.BarButtonItem();
            this.bbiMoveup = new DevExpress.XtraBars.BarButtonItem();
            this.bbiMovedown = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCut = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCopy = new DevExpress.XtraBars.BarButtonItem();
            this.bbiPasteOpt = new DevExpress.XtraBars.BarButtonItem();
            this.pmPaste = new DevExpress.XtraBars.PopupMenu();
            this.bbiPaste = new DevExpress.XtraBars.BarButtonItem();
            this.bbiPasteSpecial = new DevExpress.XtraBars.BarButtonItem();
            this.bbiTaskRevise = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDelete = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSend = new DevExpress.XtraBars.BarButtonItem();
            this.bbiShowWrkFlw = new DevExpress.XtraBars.BarButtonItem();
            this.bbiFlushWrkFlw = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSchedule = new DevExpress.XtraBars.BarButtonItem();
            this.bbiStartWrkFlw = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSchStrtWrkFlw = new DevExpress.XtraBars.BarButtonItem();
            this.bbiGenNumber = new DevExpress.XtraBars.BarButtonItem();
            this.bbiAddRelatedItem = new DevExpress.XtraBars.BarButtonItem();
            this.bbiUpdtAppStatus = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExpandAll = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCollapseAll = new DevExpress.XtraBars.BarButtonItem();
            this.bbiShowEnqProj = new DevExpress.XtraBars.BarButtonItem();
            this.bbiWBSusers = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSchBaseline = new DevExpress.XtraBars.BarButtonItem();
            this.bbiComplete = new DevExpress.XtraBars.BarButtonItem();
            this.bbiReopen = new DevExpress.XtraBars.BarButtonItem();
            this.bbiWBSRevise = new DevExpress.XtraBars.BarButtonItem();
            this.bbiUpdtPercnt = new DevExpress.XtraBars.BarButtonItem();
            this.bbiAutoInitOpts = new DevExpress.XtraBars.BarButtonItem();
            this.bbiConstraints = new DevExpress.XtraBars.BarButtonItem();
            this.pmConstraints = new DevExpress.XtraBars.PopupMenu();
            this.bbiCreateConstr = new DevExpress.XtraBars.BarButtonItem();
            this.bbiRemConstr = new DevExpress.XtraBars.BarButtonItem();
            this.bbiResConstr = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCmpOldSch = new DevExpress.XtraBars.BarButtonItem();
            this.bbiViewOldSch = new DevExpress.XtraBars.BarButtonItem();
            this.bbiFiltrCustSch = new DevExpress.XtraBars.BarButtonItem();
            this.bbiViewDelTasks = new DevExpress.XtraBars.BarButtonItem();
            this.bbiNotifyMailConfig = new DevExpress.XtraBars.BarButtonItem();
            this.bbiAutoInitOptions = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSubsNotify = new DevExpress.XtraBars.BarButtonItem();
            this.pmNotifications = new DevExpress.XtraBars.PopupMenu();
            this.bbiCreateNotifications = new DevExpress.XtraBars.BarButtonItem();
            this.bbiInheritNotification = new DevExpress.XtraBars.BarButtonItem();
            this.bbiConstraintOpts = new DevExpress.XtraBars.BarButtonItem();
            this.pmTaskConstraints = new DevExpress.XtraBars.PopupMenu();
            this.bbiTaskCreateConst = new DevExpress.XtraBars.BarButtonItem();
            this.bbiTaskRemConst = new DevExpress.XtraBars.BarButtonItem();
            this.bbiTaskResConst = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCustTabs = new DevExpress.XtraBars.BarButtonItem();
            this.bbiLegends = new DevExpress.XtraBars.BarButtonItem();
            this.bbiImpExcel = new DevExpress.XtraBars.BarButtonItem();
            this.bbiImpMSProj = new DevExpress.XtraBars.BarButtonItem();
            this.bbiImpSubWBSMaster = new DevExpress.XtraBars.BarButtonItem();
            this.bbiMSProjImpDet = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExpMSproj = new DevExpress.XtraBars.BarButtonItem();
            this.bbiUpdtSubExcel = new DevExpress.XtraBars.BarButtonItem();
            this.bbiUpdtSubMSproj = new DevExpress.XtraBars.BarButtonItem();
            this.bbiImpWBSExcel = new DevExpress.XtraBars.BarButtonItem();
            this.bbiImpWBSMSproj = new DevExpress.XtraBars.BarButtonItem();
            this.bbiImpWBSExist = new DevExpress.XtraBars.BarButtonItem();
            this.bbiImpWBSMaster = new DevExpress.XtraBars.BarButtonItem();
            this.bbiImpExcelTemp = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExpWBSMaster = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExpWBSMSProj = new DevExpress.XtraBars.BarButtonItem();
            this.bbiUpdtWBSExcel = new DevExpress.XtraBars.BarButtonItem();
            this.bbiUpdtWBSMSproj = new DevExpress.XtraBars.BarButtonItem();
            this.bbiGenTemp = new DevExpress.XtraBars.BarButtonItem();
            this.bbiChangeView = new DevExpress.XtraBars.BarButtonItem();
            this.gddView = new DevExpress.XtraBars.Ribbon.GalleryDropDown();
            this.bbiChooseCols = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSaveCurrView = new DevExpress.XtraBars.BarButtonItem();
            this.pmSaveView = new DevExpress.XtraBars.PopupMenu();
            this.bbiNewView = new DevExpress.XtraBars.BarButtonItem();
            this.bbiReplaceView = new DevExpress.XtraBars.BarButtonItem();
            this.bbiApplyCurrView = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDispTaskRel = new DevExpress.XtraBars.BarButtonItem();
            this.bbiQANew = new DevExpress.XtraBars.BarButtonItem();
            this.bbiQAOpen = new DevExpress.XtraBars.BarButtonItem();
            this.bbiQAInfo = new DevExpress.XtraBars.BarButtonItem();
            this.bbiQAClose = new DevExpress.XtraBars.BarButtonItem();
            this.bbiMinimize = new DevExpress.XtraBars.BarButtonItem();
            this.bbiRestore = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCloseWindow = new DevExpress.XtraBars.BarButtonItem();
            this.bbiPivotView = new DevExpress.XtraBars.BarButtonItem();
            this.bsiExcelOptions = new DevExpress.XtraBars.BarSubItem();
            this.bbiExpExcel = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.bsiWBSExcelOptions = new DevExpress.XtraBars.BarSubItem();
            this.bbiExpWBSExcel = new DevExpress.XtraBars.BarButtonItem();
            this.bbiUnformatExp = new DevExpress.XtraBars.BarButtonItem();
            this.bbiRefreshNew = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExpToPDF = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExpHTML = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExpPercentageToMSP = new DevExpress.XtraBars.BarButtonItem();
            this.bsiPercentage = new DevExpress.XtraBars.BarStaticItem();
            this.bsiImportFrom = new DevExpress.XtraBars.BarSubItem();
            this.bsiImpExcel = new DevExpress.XtraBars.BarSubItem();
            this.bsiImpMSP = new DevExpress.XtraBars.BarSubItem();
            this.bsiImpWBSMst = new DevExpress.XtraBars.BarSubItem();
            this.bsiExportTo = new DevExpress.XtraBars.BarSubItem();
            this.bsiExpFormattedExcel = new DevExpress.XtraBars.BarSubItem();
            this.bsiExpUnFormattedExcel = new DevExpress.XtraBars.BarSubItem();
            this.bsiExpMSP = new DevExpress.XtraBars.BarSubItem();
            this.bsiUpdateFrom = new DevExpress.XtraBars.BarSubItem();
            this.bbiInternalRevision = new DevExpress.XtraBars.BarButtonItem();
            this.bbiTaskMove = new DevExpress.XtraBars.BarButtonItem();
            this.pmMoveTask = new DevExpress.XtraBars.PopupMenu();
            this.bbiBulkAttachDocuments = new DevExpress.XtraBars.BarButtonItem();
            this.btnPublish = new DevExpress.XtraBars.BarButtonItem();
            this.bbSendToPersonalFolder = new DevExpress.XtraBars.BarButtonItem();
            this.bbiReviseHistory = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExportImport = new DevExpress.XtraBars.BarSubItem();
            this.bbiExport = new DevExpress.XtraBars.BarButtonItem();
            this.bbiImport = new DevExpress.XtraBars.BarButtonItem();
            this.bbiMicroscheduling = new DevExpress.XtraBars.BarSubItem();
            this.bbiAllTasks = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSelectedTasks = new DevExpress.XtraBars.BarButtonItem();
            this.bbiBetaDistribution = new DevExpress.XtraBars.BarButtonItem();
            this.bbiEVMSdetails = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCreateNotification = new DevExpress.XtraBars.BarButtonItem();
            this.bbiValidateRules = new DevExpress.XtraBars.BarButtonItem();
            this.beiWBSHomeViews = new DevExpress.XtraBars.BarEditItem();
            this.rpiWBSHomeViews = new DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup();
            this.bbiCreateTask = new DevExpress.XtraBars.BarButtonItem();
            this.bbiEVMSOptions = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCreateWBSLevel = new DevExpress.XtraBars.BarButtonItem();
            this.imglLarge = new System.Windows.Forms.ImageList();
            this.rpHome = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgWBSHomeViews = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgWBS = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgEdit = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgShowFields = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgFind = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgHelp = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rbgPercentage = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpWBS = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgArrange = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgProjDet = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgWBSOptions = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgWBSView = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgNotification = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpTask = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgTask = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgEditTask = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgWrkFlwOpt = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgTaskOptions = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rbpImportExport = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rbgImportNewTasks = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rbgExportTasks = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rbgUpdateExtTasks = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rbgTemplates = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rbgAdvanced = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpView = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgCurrentView = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgDisplay = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgView = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpImpExp = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgImpWBS = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgExpWBS = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgUpdtWBS = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgGenTemp = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpImpExpTask = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgImpSubTask = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgExpSubTask = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgUpdtSubTask = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgGenTempTask = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grpProject.SuspendLayout();
            this.pnlPercentageCompletion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpPercentageCompletion)).BeginInit();
            this.grpWBS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdTasks)).BeginInit();
            this.cmnuTaskMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvTasks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicContributionTowards)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpicboPlanStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpicmbInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpicmbDistributionType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiScheduleViolated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rimxGridResources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlTasks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiIsSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpitxtSheetNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpicboxtlPlanStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDistributionType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiTScheduleViolated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rimxTreeResources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiErrorMessage)).BeginInit();
            this.pnlFindTask.SuspendLayout();
            this.tsFindTask.SuspendLayout();
            this.cmnuGridTasks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribLoVcombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribWrenchLoVcombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riNumericText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCustomDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCustomDate.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCbDocTask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcWBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmOpen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmAddTask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmInsert)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmPaste)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmConstraints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmNotifications)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmTaskConstraints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gddView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmSaveView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmMoveTask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiWBSHomeViews)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.pnlFindTask);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grpProject);
            this.panel1.Controls.Add(this.grpWBS);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // grpProject
            // 
            this.grpProject.Controls.Add(this.txtPlannedProgress);
            this.grpProject.Controls.Add(this.lblPlannedProgres);
            this.grpProject.Controls.Add(this.txtReviseReason);
            this.grpProject.Controls.Add(this.lblReviseReason);
            this.grpProject.Controls.Add(this.txtRevisedBy);
            this.grpProject.Controls.Add(this.lblRevisedby);
            this.grpProject.Controls.Add(this.txtName);
            this.grpProject.Controls.Add(this.lblWBSName);
            this.grpProject.Controls.Add(this.llEditDetails);
            this.grpProject.Controls.Add(this.txtWbsrevisedon);
            this.grpProject.Controls.Add(this.lblWbsrevisedon);
            this.grpProject.Controls.Add(this.pnlPercentageCompletion);
            this.grpProject.Controls.Add(this.txtWBSCode2);
            this.grpProject.Controls.Add(this.label4);
            this.grpProject.Controls.Add(this.txtProjectEnd);
            this.grpProject.Controls.Add(this.label20);
            this.grpProject.Controls.Add(this.txtProjectDuration);
            this.grpProject.Controls.Add(this.txtOrderName);
            this.grpProject.Controls.Add(this.txtOrderNo);
            this.grpProject.Controls.Add(this.txtIssueStatus);
            this.grpProject.Controls.Add(this.label14);
            this.grpProject.Controls.Add(this.txtIssueLevel);
            this.grpProject.Controls.Add(this.label10);
            this.grpProject.Controls.Add(this.label18);
            this.grpProject.Controls.Add(this.label3);
            this.grpProject.Controls.Add(this.label2);
            resources.ApplyResources(this.grpProject, "grpProject");
            this.grpProject.Name = "grpProject";
            this.grpProject.TabStop = false;
            // 
            // txtPlannedProgress
            // 
            resources.ApplyResources(this.txtPlannedProgress, "txtPlannedProgress");
            this.txtPlannedProgress.Name = "txtPlannedProgress";
            this.txtPlannedProgress.ReadOnly = true;
            // 
            // lblPlannedProgres
            // 
            resources.ApplyResources(this.lblPlannedProgres, "lblPlannedProgres");
            this.lblPlannedProgres.Name = "lblPlannedProgres";
            // 
            // txtReviseReason
            // 
            resources.ApplyResources(this.txtReviseReason, "txtReviseReason");
            this.txtReviseReason.Name = "txtReviseReason";
            this.txtReviseReason.ReadOnly = true;
            // 
            // lblReviseReason
            // 
            resources.ApplyResources(this.lblReviseReason, "lblReviseReason");
            this.lblReviseReason.Name = "lblReviseReason";
            // 
            // txtRevisedBy
            // 
            resources.ApplyResources(this.txtRevisedBy, "txtRevisedBy");
            this.txtRevisedBy.Name = "txtRevisedBy";
            this.txtRevisedBy.ReadOnly = true;
            // 
            // lblRevisedby
            // 
            resources.ApplyResources(this.lblRevisedby, "lblRevisedby");
            this.lblRevisedby.Name = "lblRevisedby";
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            // 
            // lblWBSName
            // 
            resources.ApplyResources(this.lblWBSName, "lblWBSName");
            this.lblWBSName.Name = "lblWBSName";
            // 
            // llEditDetails
            // 
            resources.ApplyResources(this.llEditDetails, "llEditDetails");
            this.llEditDetails.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.llEditDetails.Name = "llEditDetails";
            this.llEditDetails.TabStop = true;
            this.llEditDetails.Click += new System.EventHandler(this.llEditDetails_Click);
            // 
            // txtWbsrevisedon
            // 
            resources.ApplyResources(this.txtWbsrevisedon, "txtWbsrevisedon");
            this.txtWbsrevisedon.Name = "txtWbsrevisedon";
            this.txtWbsrevisedon.ReadOnly = true;
            // 
            // lblWbsrevisedon
            // 
            resources.ApplyResources(this.lblWbsrevisedon, "lblWbsrevisedon");
            this.lblWbsrevisedon.Name = "lblWbsrevisedon";
            // 
            // pnlPercentageCompletion
            // 
            this.pnlPercentageCompletion.Controls.Add(this.lblPercentageCompletion);
            this.pnlPercentageCompletion.Controls.Add(this.nUpPercentageCompletion);
            resources.ApplyResources(this.pnlPercentageCompletion, "pnlPercentageCompletion");
            this.pnlPercentageCompletion.Name = "pnlPercentageCompletion";
            // 
            // lblPercentageCompletion
            // 
            resources.ApplyResources(this.lblPercentageCompletion, "lblPercentageCompletion");
            this.lblPercentageCompletion.Name = "lblPercentageCompletion";
            // 
            // nUpPercentageCompletion
            // 
            this.nUpPercentageCompletion.DecimalPlaces = 5;
            resources.ApplyResources(this.nUpPercentageCompletion, "nUpPercentageCompletion");
            this.nUpPercentageCompletion.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.nUpPercentageCompletion.Name = "nUpPercentageCompletion";
            this.toolTipController.SetToolTip(this.nUpPercentageCompletion, resources.GetString("nUpPercentageCompletion.ToolTip"));
            // 
            // txtWBSCode2
            // 
            resources.ApplyResources(this.txtWBSCode2, "txtWBSCode2");
            this.txtWBSCode2.Name = "txtWBSCode2";
            this.txtWBSCode2.ReadOnly = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtProjectEnd
            // 
            resources.ApplyResources(this.txtProjectEnd, "txtProjectEnd");
            this.txtProjectEnd.Name = "txtProjectEnd";
            this.txtProjectEnd.ReadOnly = true;
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // txtProjectDuration
            // 
            resources.ApplyResources(this.txtProjectDuration, "txtProjectDuration");
            this.txtProjectDuration.Name = "txtProjectDuration";
            this.txtProjectDuration.ReadOnly = true;
            // 
            // txtOrderName
            // 
            resources.ApplyResources(this.txtOrderName, "txtOrderName");
            this.txtOrderName.Name = "txtOrderName";
            this.txtOrderName.ReadOnly = true;
            // 
            // txtOrderNo
            // 
            resources.ApplyResources(this.txtOrderNo, "txtOrderNo");
            this.txtOrderNo.Name = "txtOrderNo";
            this.txtOrderNo.ReadOnly = true;
            // 
            // txtIssueStatus
            // 
            resources.ApplyResources(this.txtIssueStatus, "txtIssueStatus");
            this.txtIssueStatus.Name = "txtIssueStatus";
            this.txtIssueStatus.ReadOnly = true;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // txtIssueLevel
            // 
            resources.ApplyResources(this.txtIssueLevel, "txtIssueLevel");
            this.txtIssueLevel.Name = "txtIssueLevel";
            this.txtIssueLevel.ReadOnly = true;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // grpWBS
            // 
            this.grpWBS.Controls.Add(this.llEditDetailsWBS);
            this.grpWBS.Controls.Add(this.txtWBSCode);
            this.grpWBS.Controls.Add(this.txtWBSName);
            this.grpWBS.Controls.Add(this.label13);
            this.grpWBS.Controls.Add(this.label1);
            resources.ApplyResources(this.grpWBS, "grpWBS");
            this.grpWBS.Name = "grpWBS";
            this.grpWBS.TabStop = false;
            // 
            // llEditDetailsWBS
            // 
            resources.ApplyResources(this.llEditDetailsWBS, "llEditDetailsWBS");
            this.llEditDetailsWBS.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.llEditDetailsWBS.Name = "llEditDetailsWBS";
            this.llEditDetailsWBS.TabStop = true;
            this.llEditDetailsWBS.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llEditDetailsWBS_LinkClicked);
            // 
            // txtWBSCode
            // 
            resources.ApplyResources(this.txtWBSCode, "txtWBSCode");
            this.txtWBSCode.Name = "txtWBSCode";
            this.txtWBSCode.ReadOnly = true;
            this.txtWBSCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtWBSCode_KeyDown);
            // 
            // txtWBSName
            // 
            resources.ApplyResources(this.txtWBSName, "txtWBSName");
            this.txtWBSName.Name = "txtWBSName";
            this.txtWBSName.ReadOnly = true;
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.panel2);
            this.splitContainer2.Panel1.Controls.Add(this.chkTaskInfo);
            this.splitContainer2.Panel2Collapsed = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.grdTasks);
            this.panel2.Controls.Add(this.xtlTasks);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // grdTasks
            // 
            this.grdTasks.AllowDrop = true;
            this.grdTasks.ContextMenuStrip = this.cmnuTaskMenu;
            gridLevelNode1.RelationName = "Level1";
            this.grdTasks.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            resources.ApplyResources(this.grdTasks, "grdTasks");
            this.grdTasks.MainView = this.gvTasks;
            this.grdTasks.Name = "grdTasks";
            this.grdTasks.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rimxGridResources,
            this.rpicboPlanStart,
            this.repositoryItemImageComboBox1,
            this.riicContributionTowards,
            this.rpicmbInterval,
            this.rpicmbDistributionType,
            this.rpiSummary,
            this.rpiScheduleViolated});
            this.grdTasks.ToolTipController = this.toolTipController;
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
            this.InitializeComponentPart6();
        }
        #endregion
    }
}
