/*
 * Sets up part of the WBS form's designer layout: read-only level and schedule columns for a grid,
 * the task tree's columns, editors and event handlers, and the find toolbar's items and handlers.
 * Captions, images and combo items come from the form's resource file.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;

using Nucleus;
using Nucleus.Constants;
using Nucleus.Presentation;
using Nucleus.Presentation.Extensions;
using Nucleus.ServiceProvider;
using Nucleus.Service;
using WSecurity.BusinessComponent;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Dragging;
using DevExpress.XtraNavBar;
using DevExpress.XtraBars.Helpers;
using Lassalle.Flow;

using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;

using PhoenixBC = Phoenix.ProcessAutomationBL.BC;
using Shared;
using System.Data.SqlClient;
using NucleusBL;

#endregion Using Directives

namespace WorkBreakdown
{
    public partial class frmWBSMain : Form, Shared.IWBS
    {
        /// <summary>
        /// Loads resources through its own ComponentResourceManager for this form type. Both
        /// schedule-violation editors share imageListSchedule as their small images.
        /// </summary>
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWBSMain));
            resources.ApplyResources(this.gcWBSLevel6, "gcWBSLevel6");
            this.gcWBSLevel6.FieldName = "LEVEL_CODE_6";
            this.gcWBSLevel6.Name = "gcWBSLevel6";
            this.gcWBSLevel6.OptionsColumn.AllowEdit = false;
            this.gcWBSLevel6.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.gcWBSLevel7, "gcWBSLevel7");
            this.gcWBSLevel7.FieldName = "LEVEL_CODE_7";
            this.gcWBSLevel7.Name = "gcWBSLevel7";
            this.gcWBSLevel7.OptionsColumn.AllowEdit = false;
            this.gcWBSLevel7.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.gcWBSLevel8, "gcWBSLevel8");
            this.gcWBSLevel8.FieldName = "LEVEL_CODE_8";
            this.gcWBSLevel8.Name = "gcWBSLevel8";
            this.gcWBSLevel8.OptionsColumn.AllowEdit = false;
            this.gcWBSLevel8.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.gcWBSLevel9, "gcWBSLevel9");
            this.gcWBSLevel9.FieldName = "LEVEL_CODE_9";
            this.gcWBSLevel9.Name = "gcWBSLevel9";
            this.gcWBSLevel9.OptionsColumn.AllowEdit = false;
            this.gcWBSLevel9.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.gcRemainingQuantity, "gcRemainingQuantity");
            this.gcRemainingQuantity.FieldName = "REMAINING_QUANTITY";
            this.gcRemainingQuantity.Name = "gcRemainingQuantity";
            this.gcRemainingQuantity.OptionsColumn.AllowEdit = false;
            this.gcRemainingQuantity.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.gcScheduleViolates, "gcScheduleViolates");
            this.gcScheduleViolates.ColumnEdit = this.rpiScheduleViolated;
            this.gcScheduleViolates.FieldName = "SCHEDULE_VIOLATED";
            this.gcScheduleViolates.Name = "gcScheduleViolates";
            this.gcScheduleViolates.OptionsColumn.AllowEdit = false;
            this.gcScheduleViolates.OptionsColumn.ReadOnly = true;
            this.gcScheduleViolates.OptionsColumn.ShowCaption = false;
            resources.ApplyResources(this.rpiScheduleViolated, "rpiScheduleViolated");
            this.rpiScheduleViolated.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiScheduleViolated.Items"), resources.GetObject("rpiScheduleViolated.Items1"), ((int)(resources.GetObject("rpiScheduleViolated.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiScheduleViolated.Items3"), resources.GetObject("rpiScheduleViolated.Items4"), ((int)(resources.GetObject("rpiScheduleViolated.Items5"))))});
            this.rpiScheduleViolated.Name = "rpiScheduleViolated";
            this.rpiScheduleViolated.SmallImages = this.imageListSchedule;
            this.imageListSchedule.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSchedule.ImageStream")));
            this.imageListSchedule.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSchedule.Images.SetKeyName(0, "icons8-error-filled-16.png");
            resources.ApplyResources(this.gcContributionToParent, "gcContributionToParent");
            this.gcContributionToParent.FieldName = "CONTRIBUTION_TO_PARENT";
            this.gcContributionToParent.Name = "gcContributionToParent";
            this.gcContributionToParent.OptionsColumn.AllowEdit = false;
            this.gcContributionToParent.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.gcEarlyStartDate, "gcEarlyStartDate");
            this.gcEarlyStartDate.FieldName = "EARLY_START_DATE";
            this.gcEarlyStartDate.Name = "gcEarlyStartDate";
            resources.ApplyResources(this.gcEarlyFinishDate, "gcEarlyFinishDate");
            this.gcEarlyFinishDate.FieldName = "EARLY_FINISH_DATE";
            this.gcEarlyFinishDate.Name = "gcEarlyFinishDate";
            resources.ApplyResources(this.gcLateStartDate, "gcLateStartDate");
            this.gcLateStartDate.FieldName = "LATE_START_DATE";
            this.gcLateStartDate.Name = "gcLateStartDate";
            resources.ApplyResources(this.gcLateFinishDate, "gcLateFinishDate");
            this.gcLateFinishDate.FieldName = "LATE_FINISH_DATE";
            this.gcLateFinishDate.Name = "gcLateFinishDate";
            resources.ApplyResources(this.gcEarlyPercentage, "gcEarlyPercentage");
            this.gcEarlyPercentage.FieldName = "EARLY_PERCENT";
            this.gcEarlyPercentage.Name = "gcEarlyPercentage";
            resources.ApplyResources(this.gcLatePercentage, "gcLatePercentage");
            this.gcLatePercentage.FieldName = "LATE_PERCENT";
            this.gcLatePercentage.Name = "gcLatePercentage";
            resources.ApplyResources(this.gcTaskHierarchy, "gcTaskHierarchy");
            this.gcTaskHierarchy.FieldName = "WBS_LEVEL_STRING";
            this.gcTaskHierarchy.Name = "gcTaskHierarchy";
            this.gcTaskHierarchy.OptionsColumn.AllowEdit = false;
            this.gcTaskHierarchy.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.gcTaskLevel10, "gcTaskLevel10");
            this.gcTaskLevel10.FieldName = "LEVEL_DESC_10";
            this.gcTaskLevel10.Name = "gcTaskLevel10";
            resources.ApplyResources(this.gcTaskLevel11, "gcTaskLevel11");
            this.gcTaskLevel11.FieldName = "LEVEL_DESC_11";
            this.gcTaskLevel11.Name = "gcTaskLevel11";
            resources.ApplyResources(this.gcTaskLevel12, "gcTaskLevel12");
            this.gcTaskLevel12.FieldName = "LEVEL_DESC_12";
            this.gcTaskLevel12.Name = "gcTaskLevel12";
            resources.ApplyResources(this.rimxGridResources, "rimxGridResources");
            this.rimxGridResources.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rimxGridResources.Buttons"))))});
            this.rimxGridResources.Name = "rimxGridResources";
            this.rimxGridResources.ReadOnly = true;
            this.rimxGridResources.ShowIcon = false;
            resources.ApplyResources(this.repositoryItemImageComboBox1, "repositoryItemImageComboBox1");
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox1.Buttons"))))});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
            this.xtlTasks.AllowDrop = true;
            this.xtlTasks.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
             this.tlcIsSummary,
            this.tlcStatus,
            this.tlcLevel,
            this.tcTaskSlNo,
            this.tlcSlNo,
            this.tlcTaskID,
            this.tlcParentID,
            this.tlcWBS_ID,
            this.tlcIsDelayed,
            this.tlcConstraintDelay,
            this.tlcDocumentTask,
            this.tlcHasDocument,
            this.tlcTaskName,
            this.tlcTaskCode,
            this.tlcSchStartDate,
            this.tlcWorkPercent,
            this.tlcPercentage,
            this.tlcScheduPercentage,
            this.tlcSchFinishDate,
            this.tcPrdecessors,
            this.tlcActStartDate,
            this.tlcActFinishDate,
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
            this.tlcDocGenea,
            this.tlcSheetNo,
            this.tlcDocGenoKey,
            this.tlcApprovedBy,
            this.tlcApprovedBy1,
            this.tlcStatusUpdate,
            this.tlcExportable,
            this.tlcSummary,
            this.tlcKeyTaskID,
            this.tlcBaselineDur,
            this.tlcCheckList,
            this.tlcRowStatus,
            this.tlcGenString,
            this.tlcVendorDocNo,
            this.tlcClientDOcNo,
            this.tlcDelay_Reason,
            this.tlcHAS_LINKED_TASK,
            this.tlcIsAllChildTaskDisplayed,
            this.tlcGENOKEY,
            this.dtpDocCreatedOn,
            this.tlcPartGeno,
            this.tlcPartGenoKey,
            this.tlcActualStartManual,
            this.tlcActualFinishDateManual,
            this.tlcForecastPercentage,
            this.tlcBaseLineDuration,
            this.tlcAreaCode,
            this.tlcPlanStatus,
            this.tlcAlpha,
            this.tlcBeta,
            this.tlcBetaInterval,
            this.tlcBetaDistributionType,
            this.tlcComments,
            this.tlcWeightage,
            this.tlcPlannedStartDate,
            this.tlcPlannedFinishDate,
            this.tlcWBSLevelCode,
            this.tlcActualQuantity,
            this.tlcForecastQuantity,
            this.tlcForecastDuration,
            this.tlcActualDuration,
            this.tlcBudgetedDuration,
            this.tlcForecastCost,
            this.tlcActualCost,
            this.tlcRemainingQuantity,
            this.tlcProgressContributionToParent,
            this.tlcScheduleViolated,
            this.tlcTaskHierarchy});
            this.xtlTasks.ContextMenuStrip = this.cmnuTaskMenu;
            this.xtlTasks.ImageIndexFieldName = "";
            this.xtlTasks.KeyFieldName = "";
            resources.ApplyResources(this.xtlTasks, "xtlTasks");
            this.xtlTasks.Name = "xtlTasks";
            this.xtlTasks.OptionsBehavior.AutoChangeParent = false;
            this.xtlTasks.OptionsBehavior.KeepSelectedOnClick = false;
            this.xtlTasks.OptionsBehavior.PopulateServiceColumns = true;
            this.xtlTasks.OptionsMenu.EnableFooterMenu = false;
            this.xtlTasks.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlTasks.OptionsSelection.MultiSelect = true;
            this.xtlTasks.OptionsView.AutoWidth = false;
            this.xtlTasks.ParentFieldName = "";
            this.xtlTasks.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryse,
            this.rimxTreeResources,
            this.rpitxtSheetNo,
            this.rpicboxtlPlanStart,
            this.rpiInterval,
            this.rpiDistributionType,
            this.rpiIsSummary,
            this.rpiComments,
            this.rpiErrorMessage,
            this.rpiTScheduleViolated});
            this.xtlTasks.ToolTipController = this.toolTipController;
            this.xtlTasks.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.xtlTasks_NodeCellStyle);
            this.xtlTasks.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.xtlTasks_AfterExpand);
            this.xtlTasks.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.xtlTasks_AfterCollapse);
            this.xtlTasks.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.xtlTasks_AfterFocusNode);
            this.xtlTasks.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlTasks_FocusedNodeChanged);
            this.xtlTasks.InvalidNodeException += new DevExpress.XtraTreeList.InvalidNodeExceptionEventHandler(this.xtlTasks_InvalidNodeException);
            this.xtlTasks.ValidateNode += new DevExpress.XtraTreeList.ValidateNodeEventHandler(this.xtlTasks_ValidateNode);
            this.xtlTasks.SelectionChanged += new System.EventHandler(this.xtlTasks_SelectionChanged);
            this.xtlTasks.ShowCustomizationForm += new System.EventHandler(this.xtlTasks_ShowCustomizationForm);
            this.xtlTasks.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlTasks_CellValueChanged);
            this.xtlTasks.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.xtlTasks_ShowingEditor);
            this.xtlTasks.DragObjectDrop += new DevExpress.XtraTreeList.DragObjectDropEventHandler(this.xtlTasks_DragObjectDrop);
            this.xtlTasks.EditorKeyPress += new System.Windows.Forms.KeyPressEventHandler(this.xtlTasks_EditorKeyPress);
            this.xtlTasks.DragDrop += new System.Windows.Forms.DragEventHandler(this.xtlTasks_DragDrop);
            this.xtlTasks.DragEnter += new System.Windows.Forms.DragEventHandler(this.xtlTasks_DragEnter);
            this.xtlTasks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xtlTasks_KeyDown);
            this.xtlTasks.MouseClick += new System.Windows.Forms.MouseEventHandler(this.xtlTasks_MouseClick);
            this.xtlTasks.MouseDown += new System.Windows.Forms.MouseEventHandler(this.xtlTasks_MouseDown);
            this.xtlTasks.MouseMove += new System.Windows.Forms.MouseEventHandler(this.xtlTasks_MouseMove);
            this.xtlTasks.MouseUp += new System.Windows.Forms.MouseEventHandler(this.xtlTasks_MouseUp);
            this.xtlTasks.Validating += new System.ComponentModel.CancelEventHandler(this.xtlTasks_Validating);
            resources.ApplyResources(this.tlcIsSummary, "tlcIsSummary");
            this.tlcIsSummary.ColumnEdit = this.rpiIsSummary;
            this.tlcIsSummary.FieldName = "IS_SUMMARY";
            this.tlcIsSummary.Name = "tlcIsSummary";
            this.tlcIsSummary.OptionsColumn.AllowEdit = false;
            this.tlcIsSummary.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.rpiIsSummary, "rpiIsSummary");
            this.rpiIsSummary.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiIsSummary.Buttons"))))});
            this.rpiIsSummary.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiIsSummary.Items"), resources.GetObject("rpiIsSummary.Items1"), ((int)(resources.GetObject("rpiIsSummary.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiIsSummary.Items3"), resources.GetObject("rpiIsSummary.Items4"), ((int)(resources.GetObject("rpiIsSummary.Items5"))))});
            this.rpiIsSummary.Name = "rpiIsSummary";
            this.rpiIsSummary.SmallImages = this.imgWBSLevel;
            resources.ApplyResources(this.tlcStatus, "tlcStatus");
            this.tlcStatus.FieldName = "STATUS";
            this.tlcStatus.Name = "tlcStatus";
            this.tlcStatus.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcLevel, "tlcLevel");
            this.tlcLevel.FieldName = "TASK_LEVEL";
            this.tlcLevel.Name = "tlcLevel";
            this.tlcLevel.OptionsColumn.AllowEdit = false;
            this.tlcLevel.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLevel.OptionsColumn.AllowSort = false;
            this.tlcLevel.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tcTaskSlNo, "tcTaskSlNo");
            this.tcTaskSlNo.FieldName = "TASK_SID";
            this.tcTaskSlNo.Name = "tcTaskSlNo";
            this.tcTaskSlNo.OptionsColumn.AllowEdit = false;
            this.tcTaskSlNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tcTaskSlNo.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.tlcSlNo, "tlcSlNo");
            this.tlcSlNo.FieldName = "SLNO";
            this.tlcSlNo.Name = "tlcSlNo";
            this.tlcSlNo.OptionsColumn.AllowEdit = false;
            this.tlcSlNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSlNo.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcTaskID, "tlcTaskID");
            this.tlcTaskID.FieldName = "TASK_ID";
            this.tlcTaskID.Name = "tlcTaskID";
            this.tlcTaskID.OptionsColumn.AllowEdit = false;
            this.tlcTaskID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTaskID.OptionsColumn.AllowSort = false;
            this.tlcTaskID.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcParentID, "tlcParentID");
            this.tlcParentID.FieldName = "PARENT_ID";
            this.tlcParentID.Name = "tlcParentID";
            this.tlcParentID.OptionsColumn.AllowEdit = false;
            this.tlcParentID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcParentID.OptionsColumn.AllowSort = false;
            this.tlcParentID.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcWBS_ID, "tlcWBS_ID");
            this.tlcWBS_ID.FieldName = "WBS_ID";
            this.tlcWBS_ID.Name = "tlcWBS_ID";
            this.tlcWBS_ID.OptionsColumn.AllowEdit = false;
            this.tlcWBS_ID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcWBS_ID.OptionsColumn.AllowSort = false;
            this.tlcWBS_ID.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcIsDelayed, "tlcIsDelayed");
            this.tlcIsDelayed.FieldName = "IS_DELAYED";
            this.tlcIsDelayed.Name = "tlcIsDelayed";
            this.tlcIsDelayed.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcConstraintDelay, "tlcConstraintDelay");
            this.tlcConstraintDelay.FieldName = "IS_CONSTRAINT_DELAYED";
            this.tlcConstraintDelay.Name = "tlcConstraintDelay";
            this.tlcConstraintDelay.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcDocumentTask, "tlcDocumentTask");
            this.tlcDocumentTask.FieldName = "IS_DOCUMENTTASK";
            this.tlcDocumentTask.Name = "tlcDocumentTask";
            this.tlcDocumentTask.OptionsColumn.AllowEdit = false;
            this.tlcDocumentTask.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocumentTask.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcHasDocument, "tlcHasDocument");
            this.tlcHasDocument.FieldName = "DOC_PIN";
            this.tlcHasDocument.Name = "tlcHasDocument";
            this.tlcHasDocument.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcTaskName, "tlcTaskName");
            this.tlcTaskName.FieldName = "TASK_NAME";
            this.tlcTaskName.Name = "tlcTaskName";
            this.tlcTaskName.OptionsColumn.AllowMoveToCustomizationForm = false;
            resources.ApplyResources(this.tlcTaskCode, "tlcTaskCode");
            this.tlcTaskCode.FieldName = "TASK_CODE";
            this.tlcTaskCode.Name = "tlcTaskCode";
            resources.ApplyResources(this.tlcSchStartDate, "tlcSchStartDate");
            this.tlcSchStartDate.FieldName = "FORECAST_START_DATE";
            this.tlcSchStartDate.Name = "tlcSchStartDate";
            resources.ApplyResources(this.tlcWorkPercent, "tlcWorkPercent");
            this.tlcWorkPercent.FieldName = "WORK_PERCENT";
            this.tlcWorkPercent.Name = "tlcWorkPercent";
            this.tlcWorkPercent.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcPercentage, "tlcPercentage");
            this.tlcPercentage.FieldName = "PERCENT_COMPLETED";
            this.tlcPercentage.Name = "tlcPercentage";
            resources.ApplyResources(this.tlcScheduPercentage, "tlcScheduPercentage");
            this.tlcScheduPercentage.FieldName = "PLANNED_PERCENT";
            this.tlcScheduPercentage.Name = "tlcScheduPercentage";
            resources.ApplyResources(this.tlcSchFinishDate, "tlcSchFinishDate");
            this.tlcSchFinishDate.FieldName = "FORECAST_FINISH_DATE";
            this.tlcSchFinishDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcSchFinishDate.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcSchFinishDate.Name = "tlcSchFinishDate";
            resources.ApplyResources(this.tcPrdecessors, "tcPrdecessors");
            this.tcPrdecessors.FieldName = "PRED_DETAILS_STR";
            this.tcPrdecessors.Name = "tcPrdecessors";
            this.tcPrdecessors.OptionsColumn.AllowEdit = false;
            this.tcPrdecessors.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tcPrdecessors.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.tlcActStartDate, "tlcActStartDate");
            this.tlcActStartDate.FieldName = "ACT_START_DATE_MANUAL";
            this.tlcActStartDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcActStartDate.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcActStartDate.Name = "tlcActStartDate";
            this.tlcActStartDate.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcActFinishDate, "tlcActFinishDate");
            this.tlcActFinishDate.FieldName = "ACT_FINISH_DATE_MANUAL";
            this.tlcActFinishDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcActFinishDate.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcActFinishDate.Name = "tlcActFinishDate";
            this.tlcActFinishDate.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcTaskRevNo, "tlcTaskRevNo");
            this.tlcTaskRevNo.FieldName = "TASK_REVNO";
            this.tlcTaskRevNo.Name = "tlcTaskRevNo";
            this.tlcTaskRevNo.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcContributionToProject, "tlcContributionToProject");
            this.tlcContributionToProject.FieldName = "CONTRIBUTION_TO_PROJECT";
            this.tlcContributionToProject.Name = "tlcContributionToProject";
            this.tlcContributionToProject.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcPartGroup, "tlcPartGroup");
            this.tlcPartGroup.FieldName = "GROUP_CODE";
            this.tlcPartGroup.Name = "tlcPartGroup";
            this.tlcPartGroup.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcSystemGroupDesc, "tlcSystemGroupDesc");
            this.tlcSystemGroupDesc.FieldName = "GROUP_DESC";
            this.tlcSystemGroupDesc.Name = "tlcSystemGroupDesc";
            this.tlcSystemGroupDesc.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcPartNo, "tlcPartNo");
            this.tlcPartNo.FieldName = "PART_NO";
            this.tlcPartNo.Name = "tlcPartNo";
            this.tlcPartNo.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcPartDescr, "tlcPartDescr");
            this.tlcPartDescr.FieldName = "PART_DESCR";
            this.tlcPartDescr.Name = "tlcPartDescr";
            this.tlcPartDescr.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcSINo, "tlcSINo");
            this.tlcSINo.FieldName = "SI_NO";
            this.tlcSINo.Name = "tlcSINo";
            this.tlcSINo.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcPartUOM, "tlcPartUOM");
            this.tlcPartUOM.FieldName = "UOM";
            this.tlcPartUOM.Name = "tlcPartUOM";
            this.tlcPartUOM.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcPartQty, "tlcPartQty");
            this.tlcPartQty.FieldName = "QTY";
            this.tlcPartQty.Name = "tlcPartQty";
            this.tlcPartQty.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcDocOrginDesc, "tlcDocOrginDesc");
            this.tlcDocOrginDesc.FieldName = "DOC_ORG_DESC";
            this.tlcDocOrginDesc.Name = "tlcDocOrginDesc";
            this.tlcDocOrginDesc.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcDocOrginCode, "tlcDocOrginCode");
            this.tlcDocOrginCode.FieldName = "DOC_ORGIN_CODE";
            this.tlcDocOrginCode.Name = "tlcDocOrginCode";
            this.tlcDocOrginCode.OptionsColumn.AllowEdit = false;
            this.tlcDocOrginCode.OptionsColumn.AllowMove = false;
            this.tlcDocOrginCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocOrginCode.OptionsColumn.AllowSort = false;
            this.tlcDocOrginCode.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcOrginNameCode, "tlcOrginNameCode");
            this.tlcOrginNameCode.FieldName = "ORIGIN_NAME";
            this.tlcOrginNameCode.Name = "tlcOrginNameCode";
            this.tlcOrginNameCode.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcARCDesc, "tlcARCDesc");
            this.tlcARCDesc.FieldName = "APR_REQ_DESC";
            this.tlcARCDesc.Name = "tlcARCDesc";
            this.tlcARCDesc.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcApprReqCode, "tlcApprReqCode");
            this.tlcApprReqCode.FieldName = "APR_REQ_CODE";
            this.tlcApprReqCode.Name = "tlcApprReqCode";
            this.tlcApprReqCode.OptionsColumn.AllowEdit = false;
            this.tlcApprReqCode.OptionsColumn.AllowMove = false;
            this.tlcApprReqCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcApprReqCode.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcApprStatCode, "tlcApprStatCode");
            this.tlcApprStatCode.FieldName = "APP_STATUS_CODE";
            this.tlcApprStatCode.Name = "tlcApprStatCode";
            this.tlcApprStatCode.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcCustRecDate, "tlcCustRecDate");
            this.tlcCustRecDate.FieldName = "RECIVE_BACK_ON";
            this.tlcCustRecDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcCustRecDate.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcCustRecDate.Name = "tlcCustRecDate";
            this.tlcCustRecDate.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcIntStartDate, "tlcIntStartDate");
            this.tlcIntStartDate.FieldName = "INTR_START_DATE";
            this.tlcIntStartDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcIntStartDate.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcIntStartDate.Name = "tlcIntStartDate";
            resources.ApplyResources(this.tlcIntFinishDate, "tlcIntFinishDate");
            this.tlcIntFinishDate.FieldName = "INTR_FINISH_DATE";
            this.tlcIntFinishDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcIntFinishDate.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcIntFinishDate.Name = "tlcIntFinishDate";
            resources.ApplyResources(this.tlcForecast, "tlcForecast");
            this.tlcForecast.FieldName = "FORCAST_DATE";
            this.tlcForecast.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcForecast.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcForecast.Name = "tlcForecast";
            this.tlcForecast.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcMeetingDate, "tlcMeetingDate");
            this.tlcMeetingDate.FieldName = "MEETING_DATE";
            this.tlcMeetingDate.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcMeetingDate.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcMeetingDate.Name = "tlcMeetingDate";
            this.tlcMeetingDate.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcPriority, "tlcPriority");
            this.tlcPriority.FieldName = "PRIORITY";
            this.tlcPriority.Name = "tlcPriority";
            this.tlcPriority.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcMilestone, "tlcMilestone");
            this.tlcMilestone.FieldName = "IS_MILESTONE";
            this.tlcMilestone.Name = "tlcMilestone";
            this.tlcMilestone.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcCustomerSch, "tlcCustomerSch");
            this.tlcCustomerSch.FieldName = "IS_CUST_SCH";
            this.tlcCustomerSch.Name = "tlcCustomerSch";
            this.tlcCustomerSch.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcCustWeight, "tlcCustWeight");
            this.tlcCustWeight.FieldName = "CUST_WEIGHTAGE";
            this.tlcCustWeight.Name = "tlcCustWeight";
            resources.ApplyResources(this.tlcRemarks, "tlcRemarks");
            this.tlcRemarks.FieldName = "REMARKS";
            this.tlcRemarks.Name = "tlcRemarks";
            resources.ApplyResources(this.tlcWorkflowTeamId, "tlcWorkflowTeamId");
            this.tlcWorkflowTeamId.FieldName = "WF_TEAM_ID";
            this.tlcWorkflowTeamId.Name = "tlcWorkflowTeamId";
            this.tlcWorkflowTeamId.OptionsColumn.AllowEdit = false;
            this.tlcWorkflowTeamId.OptionsColumn.AllowMove = false;
            this.tlcWorkflowTeamId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcWorkflowTeamId.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcWorkflowTeam, "tlcWorkflowTeam");
            this.tlcWorkflowTeam.FieldName = "WF_TEAM_NAME";
            this.tlcWorkflowTeam.Name = "tlcWorkflowTeam";
            this.tlcWorkflowTeam.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcBudgettedCost, "tlcBudgettedCost");
            this.tlcBudgettedCost.FieldName = "BUDGETED_COST";
            this.tlcBudgettedCost.Name = "tlcBudgettedCost";
            this.tlcBudgettedCost.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcBaselineStart, "tlcBaselineStart");
            this.tlcBaselineStart.FieldName = "BASELINE_START_DATE";
            this.tlcBaselineStart.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcBaselineStart.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcBaselineStart.Name = "tlcBaselineStart";
            this.tlcBaselineStart.OptionsColumn.AllowEdit = false;
            this.tlcBaselineStart.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcBaselineFinish, "tlcBaselineFinish");
            this.tlcBaselineFinish.FieldName = "BASELINE_FINISH_DATE";
            this.tlcBaselineFinish.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcBaselineFinish.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcBaselineFinish.Name = "tlcBaselineFinish";
            this.tlcBaselineFinish.OptionsColumn.AllowEdit = false;
            this.tlcBaselineFinish.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcDocNo, "tlcDocNo");
            this.tlcDocNo.FieldName = "DOC_NO";
            this.tlcDocNo.Name = "tlcDocNo";
            resources.ApplyResources(this.tlcDocGenea, "tlcDocGenea");
            this.tlcDocGenea.FieldName = "DOC_GENEALOGY_STRING";
            this.tlcDocGenea.Name = "tlcDocGenea";
            this.tlcDocGenea.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcSheetNo, "tlcSheetNo");
            this.tlcSheetNo.ColumnEdit = this.rpitxtSheetNo;
            this.tlcSheetNo.FieldName = "SHEET_NO";
            this.tlcSheetNo.Name = "tlcSheetNo";
            resources.ApplyResources(this.rpitxtSheetNo, "rpitxtSheetNo");
            this.rpitxtSheetNo.MaxLength = 15;
            this.rpitxtSheetNo.Name = "rpitxtSheetNo";
            // tlcDocGenoKey
            resources.ApplyResources(this.tlcDocGenoKey, "tlcDocGenoKey");
            this.tlcDocGenoKey.FieldName = "DOC_GENO_KEY";
            this.tlcDocGenoKey.Name = "tlcDocGenoKey";
            this.tlcDocGenoKey.OptionsColumn.AllowEdit = false;
            this.tlcDocGenoKey.OptionsColumn.AllowMove = false;
            this.tlcDocGenoKey.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocGenoKey.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcApprovedBy, "tlcApprovedBy");
            this.tlcApprovedBy.FieldName = "APPROVED_BY";
            this.tlcApprovedBy.Name = "tlcApprovedBy";
            this.tlcApprovedBy.OptionsColumn.AllowEdit = false;
            this.tlcApprovedBy.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcApprovedBy1, "tlcApprovedBy1");
            this.tlcApprovedBy1.FieldName = "APPROVEDBY";
            this.tlcApprovedBy1.Name = "tlcApprovedBy1";
            this.tlcApprovedBy1.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcStatusUpdate, "tlcStatusUpdate");
            this.tlcStatusUpdate.FieldName = "STATUS_UPDATE_METHOD";
            this.tlcStatusUpdate.Name = "tlcStatusUpdate";
            this.tlcStatusUpdate.OptionsColumn.AllowEdit = false;
            this.tlcStatusUpdate.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcExportable, "tlcExportable");
            this.tlcExportable.FieldName = "IS_EXPORTABLE";
            this.tlcExportable.Name = "tlcExportable";
            this.tlcExportable.OptionsColumn.AllowEdit = false;
            this.tlcExportable.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcExportable.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcSummary, "tlcSummary");
            this.tlcSummary.FieldName = "IS_SUMMARY";
            this.tlcSummary.Name = "tlcSummary";
            this.tlcSummary.OptionsColumn.AllowEdit = false;
            this.tlcSummary.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSummary.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcKeyTaskID, "tlcKeyTaskID");
            this.tlcKeyTaskID.FieldName = "KEY_TASK_ID";
            this.tlcKeyTaskID.Name = "tlcKeyTaskID";
            this.tlcKeyTaskID.OptionsColumn.AllowEdit = false;
            this.tlcKeyTaskID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcKeyTaskID.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcBaselineDur, "tlcBaselineDur");
            this.tlcBaselineDur.FieldName = "BASELINE_DURATION";
            this.tlcBaselineDur.Name = "tlcBaselineDur";
            this.tlcBaselineDur.OptionsColumn.AllowEdit = false;
            this.tlcBaselineDur.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcCheckList, "tlcCheckList");
            this.tlcCheckList.FieldName = "CHECKLIST_ID";
            this.tlcCheckList.Name = "tlcCheckList";
            this.tlcCheckList.OptionsColumn.AllowEdit = false;
            this.tlcCheckList.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcRowStatus, "tlcRowStatus");
            this.tlcRowStatus.FieldName = "ROW_STATUS";
            this.tlcRowStatus.Name = "tlcRowStatus";
            this.tlcRowStatus.OptionsColumn.AllowEdit = false;
            this.tlcRowStatus.OptionsColumn.AllowFocus = false;
            this.tlcRowStatus.OptionsColumn.AllowMove = false;
            this.tlcRowStatus.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcRowStatus.OptionsColumn.AllowSize = false;
            this.tlcRowStatus.OptionsColumn.FixedWidth = true;
            this.tlcRowStatus.OptionsColumn.ReadOnly = true;
            this.tlcRowStatus.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcGenString, "tlcGenString");
            this.tlcGenString.FieldName = "GENEALOGY_STRING";
            this.tlcGenString.Name = "tlcGenString";
            this.tlcGenString.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcVendorDocNo, "tlcVendorDocNo");
            this.tlcVendorDocNo.FieldName = "VENDOR_DOC_NO";
            this.tlcVendorDocNo.Name = "tlcVendorDocNo";
            this.tlcVendorDocNo.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcClientDOcNo, "tlcClientDOcNo");
            this.tlcClientDOcNo.FieldName = "CLIENT_DOC_NO";
            this.tlcClientDOcNo.Name = "tlcClientDOcNo";
            this.tlcClientDOcNo.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcDelay_Reason, "tlcDelay_Reason");
            this.tlcDelay_Reason.FieldName = "DELAY_REASON";
            this.tlcDelay_Reason.Name = "tlcDelay_Reason";
            this.tlcDelay_Reason.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDelay_Reason.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcHAS_LINKED_TASK, "tlcHAS_LINKED_TASK");
            this.tlcHAS_LINKED_TASK.FieldName = "HAS_LINKED_TASK";
            this.tlcHAS_LINKED_TASK.Name = "tlcHAS_LINKED_TASK";
            this.tlcHAS_LINKED_TASK.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcIsAllChildTaskDisplayed, "tlcIsAllChildTaskDisplayed");
            this.tlcIsAllChildTaskDisplayed.FieldName = "CANT_VIEW_ALL_CHILD";
            this.tlcIsAllChildTaskDisplayed.Name = "tlcIsAllChildTaskDisplayed";
            this.tlcIsAllChildTaskDisplayed.OptionsColumn.AllowEdit = false;
            this.tlcIsAllChildTaskDisplayed.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.tlcGENOKEY, "tlcGENOKEY");
            this.tlcGENOKEY.FieldName = "GENO_KEY";
            this.tlcGENOKEY.Name = "tlcGENOKEY";
            this.tlcGENOKEY.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.dtpDocCreatedOn, "dtpDocCreatedOn");
            this.dtpDocCreatedOn.FieldName = "DOC_CREATED_ON";
            this.dtpDocCreatedOn.Name = "dtpDocCreatedOn";
            this.dtpDocCreatedOn.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcPartGeno, "tlcPartGeno");
            this.tlcPartGeno.FieldName = "PART_GENEALOGY_STRING";
            this.tlcPartGeno.Name = "tlcPartGeno";
            this.tlcPartGeno.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcPartGenoKey, "tlcPartGenoKey");
            this.tlcPartGenoKey.FieldName = "PART_GENO_KEY";
            this.tlcPartGenoKey.Name = "tlcPartGenoKey";
            this.tlcPartGenoKey.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcActualStartManual, "tlcActualStartManual");
            this.tlcActualStartManual.FieldName = "ACT_START_DATE";
            this.tlcActualStartManual.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcActualStartManual.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcActualStartManual.Name = "tlcActualStartManual";
            this.tlcActualStartManual.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcActualFinishDateManual, "tlcActualFinishDateManual");
            this.tlcActualFinishDateManual.FieldName = "ACT_FINISH_DATE";
            this.tlcActualFinishDateManual.Format.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.tlcActualFinishDateManual.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlcActualFinishDateManual.Name = "tlcActualFinishDateManual";
            this.tlcActualFinishDateManual.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcForecastPercentage, "tlcForecastPercentage");
            this.tlcForecastPercentage.FieldName = "FORECAST_PERCENT";
            this.tlcForecastPercentage.Name = "tlcForecastPercentage";
            resources.ApplyResources(this.tlcBaseLineDuration, "tlcBaseLineDuration");
            this.tlcBaseLineDuration.FieldName = "BASELINE_DURATION";
            this.tlcBaseLineDuration.Name = "tlcBaseLineDuration";
            this.tlcBaseLineDuration.OptionsColumn.AllowEdit = false;
            this.tlcBaseLineDuration.OptionsColumn.ReadOnly = true;
            this.tlcBaseLineDuration.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcAreaCode, "tlcAreaCode");
            this.tlcAreaCode.FieldName = "AREA_DESCRIPTION(AREA_CODE)";
            this.tlcAreaCode.Name = "tlcAreaCode";
            this.tlcAreaCode.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcPlanStatus, "tlcPlanStatus");
            this.tlcPlanStatus.ColumnEdit = this.rpicboxtlPlanStart;
            this.tlcPlanStatus.FieldName = "PLAN_STATUS";
            this.tlcPlanStatus.Name = "tlcPlanStatus";
            this.tlcPlanStatus.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.rpicboxtlPlanStart, "rpicboxtlPlanStart");
            this.rpicboxtlPlanStart.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpicboxtlPlanStart.Buttons"))))});
            this.rpicboxtlPlanStart.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicboxtlPlanStart.Items"), resources.GetObject("rpicboxtlPlanStart.Items1"), ((int)(resources.GetObject("rpicboxtlPlanStart.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicboxtlPlanStart.Items3"), resources.GetObject("rpicboxtlPlanStart.Items4"), ((int)(resources.GetObject("rpicboxtlPlanStart.Items5"))))});
            this.rpicboxtlPlanStart.Name = "rpicboxtlPlanStart";
            resources.ApplyResources(this.tlcAlpha, "tlcAlpha");
            this.tlcAlpha.FieldName = "ALPHA_VALUE";
            this.tlcAlpha.Name = "tlcAlpha";
            this.tlcAlpha.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcBeta, "tlcBeta");
            this.tlcBeta.FieldName = "BETA_VALUE";
            this.tlcBeta.Name = "tlcBeta";
            this.tlcBeta.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcBetaInterval, "tlcBetaInterval");
            this.tlcBetaInterval.ColumnEdit = this.rpiInterval;
            this.tlcBetaInterval.FieldName = "BETA_INTERVAL";
            this.tlcBetaInterval.Name = "tlcBetaInterval";
            this.tlcBetaInterval.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.rpiInterval, "rpiInterval");
            this.rpiInterval.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiInterval.Buttons"))))});
            this.rpiInterval.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiInterval.Items"), resources.GetObject("rpiInterval.Items1"), ((int)(resources.GetObject("rpiInterval.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiInterval.Items3"), resources.GetObject("rpiInterval.Items4"), ((int)(resources.GetObject("rpiInterval.Items5"))))});
            this.rpiInterval.Name = "rpiInterval";
            // tlcBetaDistributionType
            resources.ApplyResources(this.tlcBetaDistributionType, "tlcBetaDistributionType");
            this.tlcBetaDistributionType.ColumnEdit = this.rpiDistributionType;
            this.tlcBetaDistributionType.FieldName = "BETA_DISTRIBUTION_TYPE";
            this.tlcBetaDistributionType.Name = "tlcBetaDistributionType";
            this.tlcBetaDistributionType.OptionsColumn.AllowEdit = false;
            // rpiDistributionType
            resources.ApplyResources(this.rpiDistributionType, "rpiDistributionType");
            this.rpiDistributionType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiDistributionType.Buttons"))))});
            this.rpiDistributionType.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiDistributionType.Items"), resources.GetObject("rpiDistributionType.Items1"), ((int)(resources.GetObject("rpiDistributionType.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiDistributionType.Items3"), resources.GetObject("rpiDistributionType.Items4"), ((int)(resources.GetObject("rpiDistributionType.Items5"))))});
            this.rpiDistributionType.Name = "rpiDistributionType";
            // tlcComments
            resources.ApplyResources(this.tlcComments, "tlcComments");
            this.tlcComments.FieldName = "ERROR";
            this.tlcComments.Name = "tlcComments";
            this.tlcComments.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.tlcWeightage, "tlcWeightage");
            this.tlcWeightage.FieldName = "WEIGHTAGE";
            this.tlcWeightage.Name = "tlcWeightage";
            this.tlcWeightage.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcPlannedStartDate, "tlcPlannedStartDate");
            this.tlcPlannedStartDate.FieldName = "PLAN_START_DATE";
            this.tlcPlannedStartDate.Name = "tlcPlannedStartDate";
            resources.ApplyResources(this.tlcPlannedFinishDate, "tlcPlannedFinishDate");
            this.tlcPlannedFinishDate.FieldName = "PLAN_FINISH_DATE";
            this.tlcPlannedFinishDate.Name = "tlcPlannedFinishDate";
            resources.ApplyResources(this.tlcWBSLevelCode, "tlcWBSLevelCode");
            this.tlcWBSLevelCode.FieldName = "WBS_CODE";
            this.tlcWBSLevelCode.Name = "tlcWBSLevelCode";
            resources.ApplyResources(this.tlcActualQuantity, "tlcActualQuantity");
            this.tlcActualQuantity.FieldName = "ACTUAL_QUANTITY";
            this.tlcActualQuantity.Name = "tlcActualQuantity";
            resources.ApplyResources(this.tlcForecastQuantity, "tlcForecastQuantity");
            this.tlcForecastQuantity.FieldName = "FORECAST_QUANTITY";
            this.tlcForecastQuantity.Name = "tlcForecastQuantity";
            resources.ApplyResources(this.tlcForecastDuration, "tlcForecastDuration");
            this.tlcForecastDuration.FieldName = "FORECAST_DURATION";
            this.tlcForecastDuration.Name = "tlcForecastDuration";
            resources.ApplyResources(this.tlcActualDuration, "tlcActualDuration");
            this.tlcActualDuration.FieldName = "ACTUAL_DURATION";
            this.tlcActualDuration.Name = "tlcActualDuration";
            resources.ApplyResources(this.tlcBudgetedDuration, "tlcBudgetedDuration");
            this.tlcBudgetedDuration.FieldName = "BUDGETED_DURATION";
            this.tlcBudgetedDuration.Name = "tlcBudgetedDuration";
            resources.ApplyResources(this.tlcForecastCost, "tlcForecastCost");
            this.tlcForecastCost.FieldName = "FORECAST_COST";
            this.tlcForecastCost.Name = "tlcForecastCost";
            resources.ApplyResources(this.tlcActualCost, "tlcActualCost");
            this.tlcActualCost.FieldName = "ACTUAL_COST";
            this.tlcActualCost.Name = "tlcActualCost";
            resources.ApplyResources(this.tlcRemainingQuantity, "tlcRemainingQuantity");
            this.tlcRemainingQuantity.FieldName = "REMAINING_QUANTITY";
            this.tlcRemainingQuantity.Name = "tlcRemainingQuantity";
            this.tlcRemainingQuantity.OptionsColumn.AllowEdit = false;
            this.tlcRemainingQuantity.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.tlcProgressContributionToParent, "tlcProgressContributionToParent");
            this.tlcProgressContributionToParent.FieldName = "CONTRIBUTION_TO_PARENT";
            this.tlcProgressContributionToParent.Name = "tlcProgressContributionToParent";
            this.tlcProgressContributionToParent.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.tlcScheduleViolated, "tlcScheduleViolated");
            this.tlcScheduleViolated.ColumnEdit = this.rpiTScheduleViolated;
            this.tlcScheduleViolated.FieldName = "SCHEDULE_VIOLATED";
            this.tlcScheduleViolated.Name = "tlcScheduleViolated";
            this.tlcScheduleViolated.OptionsColumn.AllowEdit = false;
            this.tlcScheduleViolated.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.rpiTScheduleViolated, "rpiTScheduleViolated");
            this.rpiTScheduleViolated.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiTScheduleViolated.Buttons"))))});
            this.rpiTScheduleViolated.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTScheduleViolated.Items"), resources.GetObject("rpiTScheduleViolated.Items1"), ((int)(resources.GetObject("rpiTScheduleViolated.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTScheduleViolated.Items3"), resources.GetObject("rpiTScheduleViolated.Items4"), ((int)(resources.GetObject("rpiTScheduleViolated.Items5"))))});
            this.rpiTScheduleViolated.Name = "rpiTScheduleViolated";
            this.rpiTScheduleViolated.SmallImages = this.imageListSchedule;
            resources.ApplyResources(this.tlcTaskHierarchy, "tlcTaskHierarchy");
            this.tlcTaskHierarchy.FieldName = "WBS_LEVEL_STRING";
            this.tlcTaskHierarchy.Name = "tlcTaskHierarchy";
            resources.ApplyResources(this.repositoryse, "repositoryse");
            this.repositoryse.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryse.MaxValue = new decimal(new int[] {
            978, 0, 0, 0});
            this.repositoryse.Name = "repositoryse";
            // rimxTreeResources
            resources.ApplyResources(this.rimxTreeResources, "rimxTreeResources");
            this.rimxTreeResources.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rimxTreeResources.Buttons"))))});
            this.rimxTreeResources.Name = "rimxTreeResources";
            this.rimxTreeResources.ReadOnly = true;
            this.rimxTreeResources.ShowIcon = false;
            // rpiComments
            resources.ApplyResources(this.rpiComments, "rpiComments");
            this.rpiComments.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComments.Buttons"))))});
            this.rpiComments.Name = "rpiComments";
            this.rpiComments.ReadOnly = true;
            this.rpiComments.ShowIcon = false;
            // rpiErrorMessage
            resources.ApplyResources(this.rpiErrorMessage, "rpiErrorMessage");
            this.rpiErrorMessage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiErrorMessage.Buttons"))))});
            this.rpiErrorMessage.Name = "rpiErrorMessage";
            this.rpiErrorMessage.ShowIcon = false;
            // chkTaskInfo
            resources.ApplyResources(this.chkTaskInfo, "chkTaskInfo");
            this.chkTaskInfo.Name = "chkTaskInfo";
            this.chkTaskInfo.UseVisualStyleBackColor = true;
            this.chkTaskInfo.CheckedChanged += new System.EventHandler(this.chkTaskInfo_CheckedChanged);
            this.pnlFindTask.Controls.Add(this.tsFindTask);
            resources.ApplyResources(this.pnlFindTask, "pnlFindTask");
            this.pnlFindTask.Name = "pnlFindTask";
            // tsFindTask
            resources.ApplyResources(this.tsFindTask, "tsFindTask");
            this.tsFindTask.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsFindTask.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.tsmCBStatus,
            this.tsmFindText,
            this.tsmPriority,
            this.tsmFindIn,
            this.tsmFindCriteria,
            this.tsmFind,
            this.tsmFindPrevious,
            this.lblColumnFilter,
            this.tscmbColumnFilter,
            this.tsmFindClear});
            this.tsFindTask.Name = "tsFindTask";
            this.tsFindTask.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsFindTask_ItemClicked);
            // toolStripLabel1
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // tsmCBStatus
            this.tsmCBStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsmCBStatus.Items.AddRange(new object[] {
            resources.GetString("tsmCBStatus.Items"),
            resources.GetString("tsmCBStatus.Items1"),
            resources.GetString("tsmCBStatus.Items2"),
            resources.GetString("tsmCBStatus.Items3"),
            resources.GetString("tsmCBStatus.Items4")});
            this.tsmCBStatus.Name = "tsmCBStatus";
            resources.ApplyResources(this.tsmCBStatus, "tsmCBStatus");
            this.tsmCBStatus.SelectedIndexChanged += new System.EventHandler(this.tsmCBStatus_SelectedIndexChanged);
            // tsmFindText
            this.tsmFindText.Name = "tsmFindText";
            resources.ApplyResources(this.tsmFindText, "tsmFindText");
            this.tsmFindText.Sorted = true;
            this.tsmFindText.SelectedIndexChanged += new EventHandler(tsmFindText_SelectedIndexChanged);
            this.tsmFindText.TextChanged += new System.EventHandler(this.tsmFindText_TextChanged);

            this.tsmPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsmPriority.Items.AddRange(new object[] {
            resources.GetString("tsmPriority.Items"),
            resources.GetString("tsmPriority.Items1"),
            resources.GetString("tsmPriority.Items2")});
            this.tsmPriority.Name = "tsmPriority";
            resources.ApplyResources(this.tsmPriority, "tsmPriority");
            // tsmFindIn
            this.tsmFindIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.tsmFindIn, "tsmFindIn");
            this.tsmFindIn.Name = "tsmFindIn";
            // tsmFindCriteria
            this.tsmFindCriteria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsmFindCriteria.Name = "tsmFindCriteria";
            resources.ApplyResources(this.tsmFindCriteria, "tsmFindCriteria");
            this.tsmFindCriteria.Sorted = true;
            this.tsmFindCriteria.SelectedIndexChanged += new EventHandler(tsmFindCriteria_SelectedIndexChanged);
            // tsmFind
            resources.ApplyResources(this.tsmFind, "tsmFind");
            this.tsmFind.Name = "tsmFind";
            this.tsmFind.Click += new System.EventHandler(this.tsmFind_Click);
            // tsmFindPrevious
            resources.ApplyResources(this.tsmFindPrevious, "tsmFindPrevious");
            this.tsmFindPrevious.Name = "tsmFindPrevious";
            this.tsmFindPrevious.Click += new System.EventHandler(this.tsmFindPrevious_Click);
            // lblColumnFilter
            this.lblColumnFilter.Name = "lblColumnFilter";
            resources.ApplyResources(this.lblColumnFilter, "lblColumnFilter");
            this.lblColumnFilter.Click += new System.EventHandler(this.lblColumnFilter_Click);
            // tscmbColumnFilter
            this.tscmbColumnFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscmbColumnFilter.Name = "tscmbColumnFilter";
            resources.ApplyResources(this.tscmbColumnFilter, "tscmbColumnFilter");
            this.tscmbColumnFilter.DropDown += new System.EventHandler(this.tscmbColumnFilter_DropDown);
            this.tscmbColumnFilter.SelectedIndexChanged += new System.EventHandler(this.tscmbColumnFilter_SelectedIndexChanged);
            this.tscmbColumnFilter.TextUpdate += new System.EventHandler(this.tscmbColumnFilter_TextUpdate);
            this.tscmbColumnFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tscmbColumnFilter_KeyDown);
            this.tscmbColumnFilter.Validating += new System.ComponentModel.CancelEventHandler(this.tscmbColumnFilter_Validating);
            this.tscmbColumnFilter.Validated += new EventHandler(tscmbColumnFilter_Validated);
            this.tscmbColumnFilter.EnabledChanged += new System.EventHandler(this.tscmbColumnFilter_EnabledChanged);

            // tsmFindClear
            resources.ApplyResources(this.tsmFindClear, "tsmFindClear");
            this.tsmFindClear.Name = "tsmFindClear";
            this.tsmFindClear.Click += new System.EventHandler(this.tsmFindClear_Click);
            // imgsmall
            this.imgsmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgsmall.ImageStream")));
            this.imgsmall.TransparentColor = System.Drawing.Color.Transparent;
            this.imgsmall.Images.SetKeyName(0, "App.ico");
            this.imgsmall.Images.SetKeyName(1, "normal-view-16.png");
            this.imgsmall.Images.SetKeyName(2, "Grouped 16.png");
            this.imgsmall.Images.SetKeyName(3, "Advanced Normal view 16.png");
            this.imgsmall.Images.SetKeyName(4, "Adv Grouped 16.png");
            this.imgsmall.Images.SetKeyName(5, "Resource grouped new16.png");
            this.imgsmall.Images.SetKeyName(6, "private-icon-16.png");
            this.imgsmall.Images.SetKeyName(7, "public-icon-16.png");
            this.imgsmall.Images.SetKeyName(8, "Folder-Private-icon(16).png");
            this.imgsmall.Images.SetKeyName(9, "Folder-Public-icon(16).png");
            this.imgsmall.Images.SetKeyName(10, "WBS Level View.png");
            this.imgsmall.Images.SetKeyName(11, "Task View.png");

            this.cmnuGridTasks.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiGridTask});
            this.cmnuGridTasks.Name = "cmnuTasks";
            resources.ApplyResources(this.cmnuGridTasks, "cmnuGridTasks");
        }
    }
}
