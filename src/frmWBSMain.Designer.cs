using System;
using System.Collections.Generic;
using System.Data;

using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using WorkBreakdown.Properties;
using DevExpress.XtraEditors;

namespace WorkBreakdown
{
    public partial class frmWBSMain : System.Windows.Forms.Form,Shared.IWBS
    {
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWBSMain));
            this.grdTasks.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvTasks});
            this.grdTasks.DragDrop += new System.Windows.Forms.DragEventHandler(this.grdTasks_DragDrop);
            this.grdTasks.DragEnter += new System.Windows.Forms.DragEventHandler(this.grdTasks_DragEnter);
            this.grdTasks.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grdTasks_MouseDoubleClick);
            this.grdTasks.Validating += new System.ComponentModel.CancelEventHandler(this.grdTasks_Validating);
            // 
            // cmnuTasks
            // 
            this.cmnuTaskMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmTaskProperties,
            this.tsmViewDocment,
            this.tsmAdd,
            this.tsmCreateTask,
            this.tsmiRoute,
            this.tsmWorkflowOptions,
            this.tsmConfigure,
            this.tsmExpand,
            this.tsmCollapse,
            this.tsmViewSpectre,
            this.tsmInsert,
            this.tsmCopyCell,
            this.tsmPasteCell,
            this.tsmCut,
            this.tsmCopy,
            this.tsmPasteOptions,
            this.tsmSendToPFolder,
            this.tsmDelete,
            this.tsmBetaDistribution,
            this.tsmReviseTask,
            this.tsmiComplete,
            this.tsmScheduleOptions,
            this.tmsUpdateOptions,
            this.tsmAddRelatedItem,
            this.tsmUpdateAppStatus,
            this.tsmTimesheet,
            this.tsmBudgetUtilizationAlert,
            this.tssSep1,
            this.toolStripSeparator1,
            this.toolStripSeparator12,
            this.toolStripSeparator13});
            this.cmnuTaskMenu.Name = "cmnuTasks";
            resources.ApplyResources(this.cmnuTaskMenu, "cmnuTaskMenu");
            this.cmnuTaskMenu.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuTaskMenu_Opening);
            this.cmnuTaskMenu.Click += new System.EventHandler(this.cmnuTaskMenu_Click);
            // 
            // tsmTaskProperties
            // 
            resources.ApplyResources(this.tsmTaskProperties, "tsmTaskProperties");
            this.tsmTaskProperties.Name = "tsmTaskProperties";
            this.tsmTaskProperties.Click += new System.EventHandler(this.tsmTaskProperties_Click);
            // 
            // tsmViewDocment
            // 
            this.tsmViewDocment.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmLink,
            this.tsmRefer,
            this.tsmViewCorrespondence});
            this.tsmViewDocment.Name = "tsmViewDocment";
            resources.ApplyResources(this.tsmViewDocment, "tsmViewDocment");
            // 
            // tsmLink
            // 
            resources.ApplyResources(this.tsmLink, "tsmLink");
            this.tsmLink.Name = "tsmLink";
            this.tsmLink.Click += new System.EventHandler(this.tsmLink_Click);
            // 
            // tsmRefer
            // 
            resources.ApplyResources(this.tsmRefer, "tsmRefer");
            this.tsmRefer.Name = "tsmRefer";
            this.tsmRefer.Click += new System.EventHandler(this.tsmRefer_Click);
            // 
            // tsmViewCorrespondence
            // 
            resources.ApplyResources(this.tsmViewCorrespondence, "tsmViewCorrespondence");
            this.tsmViewCorrespondence.Name = "tsmViewCorrespondence";
            this.tsmViewCorrespondence.Click += new System.EventHandler(this.tsmViewCorrespondence_Click);
            // 
            // tsmAdd
            // 
            resources.ApplyResources(this.tsmAdd, "tsmAdd");
            this.tsmAdd.Name = "tsmAdd";
            this.tsmAdd.Click += new System.EventHandler(this.tsmAdd_Click);
            // 
            // tsmCreateTask
            // 
            resources.ApplyResources(this.tsmCreateTask, "tsmCreateTask");
            this.tsmCreateTask.Name = "tsmCreateTask";
            this.tsmCreateTask.Click += new System.EventHandler(this.tsmCreateTask_Click);
            // 
            // tsmiRoute
            // 
            resources.ApplyResources(this.tsmiRoute, "tsmiRoute");
            this.tsmiRoute.Name = "tsmiRoute";
            this.tsmiRoute.Click += new System.EventHandler(this.tsmiRoute_Click);
            // 
            // tsmWorkflowOptions
            // 
            this.tsmWorkflowOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmWorkflow,
            this.tsmFlushWorkflow,
            this.tsmReAssign});
            this.tsmWorkflowOptions.Name = "tsmWorkflowOptions";
            resources.ApplyResources(this.tsmWorkflowOptions, "tsmWorkflowOptions");
            // 
            // tsmWorkflow
            // 
            resources.ApplyResources(this.tsmWorkflow, "tsmWorkflow");
            this.tsmWorkflow.Name = "tsmWorkflow";
            this.tsmWorkflow.Click += new System.EventHandler(this.tsmWorkflow_Click);
            // 
            // tsmFlushWorkflow
            // 
            resources.ApplyResources(this.tsmFlushWorkflow, "tsmFlushWorkflow");
            this.tsmFlushWorkflow.Name = "tsmFlushWorkflow";
            this.tsmFlushWorkflow.Click += new System.EventHandler(this.tsmFlushWorkflow_Click);
            // 
            // tsmReAssign
            // 
            resources.ApplyResources(this.tsmReAssign, "tsmReAssign");
            this.tsmReAssign.Name = "tsmReAssign";
            this.tsmReAssign.Click += new System.EventHandler(this.tsmReAssign_Click);
            // 
            // tsmConfigure
            // 
            resources.ApplyResources(this.tsmConfigure, "tsmConfigure");
            this.tsmConfigure.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.tsmConfigure.Name = "tsmConfigure";
            this.tsmConfigure.Click += new System.EventHandler(this.tsmConfigure_Click);
            // 
            // tsmExpand
            // 
            resources.ApplyResources(this.tsmExpand, "tsmExpand");
            this.tsmExpand.Name = "tsmExpand";
            this.tsmExpand.Click += new System.EventHandler(this.tsmExpand_Click);
            // 
            // tsmCollapse
            // 
            resources.ApplyResources(this.tsmCollapse, "tsmCollapse");
            this.tsmCollapse.Name = "tsmCollapse";
            this.tsmCollapse.Click += new System.EventHandler(this.tsmCollapse_Click);
            // 
            // tsmViewSpectre
            // 
            resources.ApplyResources(this.tsmViewSpectre, "tsmViewSpectre");
            this.tsmViewSpectre.Name = "tsmViewSpectre";
            this.tsmViewSpectre.Click += new System.EventHandler(this.tsmViewSpectre_Click);
            // 
            // tsmInsert
            // 
            this.tsmInsert.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmInsertTask,
            this.tsmInsertAfter});
            this.tsmInsert.Name = "tsmInsert";
            resources.ApplyResources(this.tsmInsert, "tsmInsert");
            // 
            // tsmInsertTask
            // 
            resources.ApplyResources(this.tsmInsertTask, "tsmInsertTask");
            this.tsmInsertTask.Name = "tsmInsertTask";
            this.tsmInsertTask.Click += new System.EventHandler(this.tsmInsertTask_Click);
            // 
            // tsmInsertAfter
            // 
            resources.ApplyResources(this.tsmInsertAfter, "tsmInsertAfter");
            this.tsmInsertAfter.Name = "tsmInsertAfter";
            this.tsmInsertAfter.Click += new System.EventHandler(this.tsmInsertAfter_Click);
            // 
            // tsmCopyCell
            // 
            this.tsmCopyCell.Name = "tsmCopyCell";
            resources.ApplyResources(this.tsmCopyCell, "tsmCopyCell");
            this.tsmCopyCell.Click += new System.EventHandler(this.tsmCopyCell_Click);
            // 
            // tsmPasteCell
            // 
            this.tsmPasteCell.Name = "tsmPasteCell";
            resources.ApplyResources(this.tsmPasteCell, "tsmPasteCell");
            this.tsmPasteCell.Click += new System.EventHandler(this.tsmPasteCell_Click);
            // 
            // tsmCut
            // 
            resources.ApplyResources(this.tsmCut, "tsmCut");
            this.tsmCut.Name = "tsmCut";
            this.tsmCut.Click += new System.EventHandler(this.tsmCut_Click);
            // 
            // tsmCopy
            // 
            resources.ApplyResources(this.tsmCopy, "tsmCopy");
            this.tsmCopy.Name = "tsmCopy";
            this.tsmCopy.Click += new System.EventHandler(this.tsmCopy_Click);
            // 
            // tsmPasteOptions
            // 
            this.tsmPasteOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmPaste,
            this.tsmPasteSpecial});
            this.tsmPasteOptions.Name = "tsmPasteOptions";
            resources.ApplyResources(this.tsmPasteOptions, "tsmPasteOptions");
            // 
            // tsmPaste
            // 
            resources.ApplyResources(this.tsmPaste, "tsmPaste");
            this.tsmPaste.Name = "tsmPaste";
            this.tsmPaste.Click += new System.EventHandler(this.tsmPaste_Click);
            // 
            // tsmPasteSpecial
            // 
            resources.ApplyResources(this.tsmPasteSpecial, "tsmPasteSpecial");
            this.tsmPasteSpecial.Name = "tsmPasteSpecial";
            this.tsmPasteSpecial.Click += new System.EventHandler(this.tsmPasteSpecial_Click);
            // 
            // tsmSendToPFolder
            // 
            resources.ApplyResources(this.tsmSendToPFolder, "tsmSendToPFolder");
            this.tsmSendToPFolder.Name = "tsmSendToPFolder";
            this.tsmSendToPFolder.Click += new System.EventHandler(this.tsmSendToPFolder_Click);
            // 
            // tsmDelete
            // 
            resources.ApplyResources(this.tsmDelete, "tsmDelete");
            this.tsmDelete.Name = "tsmDelete";
            this.tsmDelete.Click += new System.EventHandler(this.tsmDelete_Click);
            // 
            // tsmBetaDistribution
            // 
            resources.ApplyResources(this.tsmBetaDistribution, "tsmBetaDistribution");
            this.tsmBetaDistribution.Name = "tsmBetaDistribution";
            this.tsmBetaDistribution.Click += new System.EventHandler(this.tsmBetaDistribution_Click);
            // 
            // tsmReviseTask
            // 
            resources.ApplyResources(this.tsmReviseTask, "tsmReviseTask");
            this.tsmReviseTask.Name = "tsmReviseTask";
            this.tsmReviseTask.Click += new System.EventHandler(this.tsmReviseTask_Click);
            // 
            // tsmiComplete
            // 
            resources.ApplyResources(this.tsmiComplete, "tsmiComplete");
            this.tsmiComplete.Name = "tsmiComplete";
            this.tsmiComplete.Click += new System.EventHandler(this.tsmiComplete_Click);
            // 
            // tsmScheduleOptions
            // 
            this.tsmScheduleOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmScheduleOnly,
            this.tsmStartWF,
            this.tsmApproveSel});
            this.tsmScheduleOptions.Name = "tsmScheduleOptions";
            resources.ApplyResources(this.tsmScheduleOptions, "tsmScheduleOptions");
            // 
            // tsmScheduleOnly
            // 
            resources.ApplyResources(this.tsmScheduleOnly, "tsmScheduleOnly");
            this.tsmScheduleOnly.Name = "tsmScheduleOnly";
            this.tsmScheduleOnly.Click += new System.EventHandler(this.tsmScheduleOnly_Click);
            // 
            // tsmStartWF
            // 
            resources.ApplyResources(this.tsmStartWF, "tsmStartWF");
            this.tsmStartWF.Name = "tsmStartWF";
            this.tsmStartWF.Click += new System.EventHandler(this.tsmStartWF_Click);
            // 
            // tsmApproveSel
            // 
            resources.ApplyResources(this.tsmApproveSel, "tsmApproveSel");
            this.tsmApproveSel.Name = "tsmApproveSel";
            this.tsmApproveSel.Click += new System.EventHandler(this.tsmApproveSel_Click);
            // 
            // tmsUpdateOptions
            // 
            this.tmsUpdateOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmUpdatePlanDate,
            this.tsmUpdateForcasteDate,
            this.tsmUpdateActualDate});
            this.tmsUpdateOptions.Name = "tmsUpdateOptions";
            resources.ApplyResources(this.tmsUpdateOptions, "tmsUpdateOptions");
            // 
            // tsmUpdatePlanDate
            // 
            resources.ApplyResources(this.tsmUpdatePlanDate, "tsmUpdatePlanDate");
            this.tsmUpdatePlanDate.Name = "tsmUpdatePlanDate";
            this.tsmUpdatePlanDate.Click += new System.EventHandler(this.tsmUpdatePlanDate_Click);
            // 
            // tsmUpdateForcasteDate
            // 
            resources.ApplyResources(this.tsmUpdateForcasteDate, "tsmUpdateForcasteDate");
            this.tsmUpdateForcasteDate.Name = "tsmUpdateForcasteDate";
            this.tsmUpdateForcasteDate.Click += new System.EventHandler(this.tsmUpdateForcasteDate_Click);
            // 
            // tsmUpdateActualDate
            // 
            resources.ApplyResources(this.tsmUpdateActualDate, "tsmUpdateActualDate");
            this.tsmUpdateActualDate.Name = "tsmUpdateActualDate";
            this.tsmUpdateActualDate.Click += new System.EventHandler(this.tsmUpdateActualDate_Click);
            // 
            // tsmAddRelatedItem
            // 
            resources.ApplyResources(this.tsmAddRelatedItem, "tsmAddRelatedItem");
            this.tsmAddRelatedItem.Name = "tsmAddRelatedItem";
            this.tsmAddRelatedItem.Click += new System.EventHandler(this.tsmAddRelatedItem_Click);
            // 
            // tsmUpdateAppStatus
            // 
            resources.ApplyResources(this.tsmUpdateAppStatus, "tsmUpdateAppStatus");
            this.tsmUpdateAppStatus.Name = "tsmUpdateAppStatus";
            this.tsmUpdateAppStatus.Click += new System.EventHandler(this.tsmUpdateAppStatus_Click);
            // 
            // tsmTimesheet
            // 
            resources.ApplyResources(this.tsmTimesheet, "tsmTimesheet");
            this.tsmTimesheet.Name = "tsmTimesheet";
            this.tsmTimesheet.Click += new System.EventHandler(this.tsmTimesheet_Click);
            // 
            // tsmBudgetUtilizationAlert
            // 
            resources.ApplyResources(this.tsmBudgetUtilizationAlert, "tsmBudgetUtilizationAlert");
            this.tsmBudgetUtilizationAlert.Name = "tsmBudgetUtilizationAlert";
            this.tsmBudgetUtilizationAlert.Click += new System.EventHandler(this.tsmBudgetUtilizationAlert_Click);
            // 
            // tssSep1
            // 
            this.tssSep1.Name = "tssSep1";
            resources.ApplyResources(this.tssSep1, "tssSep1");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // gvTasks
            // 
            this.gvTasks.Appearance.GroupRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gvTasks.Appearance.GroupRow.BackColor")));
            this.gvTasks.Appearance.GroupRow.Options.UseBackColor = true;
            this.gvTasks.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSummary,
            this.gcStatus,
            this.gcDelayed,
            this.gcHasDoc,
            this.gcConstraintDelayed,
            this.gcSlNo,
            this.gcTaskName,
            this.gcDocNo,
            this.gcPlanStartDate,
            this.gcPlanFinishDate,
            this.gcSchStartDate,
            this.gcSchFinishDate,
            this.gcDocTask,
            this.gcTaskCode,
            this.gcRevNo,
            this.gcContributionToProject,
            this.gcActStartDate,
            this.gcActFinishDate,
            this.gcWorkPercent,
            this.gcPerProgress,
            this.gcScheduPercentage,
            this.gcPartGrpCode,
            this.gcSystemGroupDesc,
            this.gcPartNo,
            this.gcPartDescr,
            this.gcPartUom,
            this.gcDocOriginType,
            this.gcOriginName,
            this.gcApprReqCode,
            this.gcApprStatCode,
            this.gcCustRecDate,
            this.gcIntStartDate,
            this.gcIntFinishDate,
            this.gcForecast,
            this.gcMeetingDate,
            this.gcPriority,
            this.gcMilestone,
            this.gcCustomerSch,
            this.gcCustWeight,
            this.gcRemarks,
            this.gcWorkflowTeam,
            this.gcBudgettedCost,
            this.gcBaselineStart,
            this.gcBaselineFinish,
            this.gcDocGen,
            this.gcSheetNo,
            this.gcApprovedBy,
            this.gcApprovedBy1,
            this.gcGenoString,
            this.gcVendorDocNo,
            this.gcClientDocNo,
            this.gcTaskid,
            this.gcDelayReason,
            this.gcIsAllChildTaskDisplayed,
            this.gcDocCreatedOn,
            this.gcQty,
            this.gcPartGeno,
            this.gcPartGenoKey,
            this.gcActualStartDateManual,
            this.gcActualFinishDateManual,
            this.gcForecastPercentage,
            this.gcBaseLineDuration,
            this.gcCurrentStageUser,
            this.gcAreaCode,
            this.gcPlanStatus,
            this.gcContributionTowards,
            this.gcAphha,
            this.gcBeta,
            this.gcBetaInterval,
            this.gcBetaDistributionType,
            this.gcWeightage,
            this.gcBudgetedDuration,
            this.gcForcastDuration,
            this.gcForecastCost,
            this.gcForcastQuantity,
            this.gcActualDuration,
            this.gcActualCost,
            this.gcActualQuantity,
            this.gcProgressContributingTask,
            this.gcProgressTowards,
            this.gcPlanningMode,
            this.gcWBSLevelCode,
            this.gcTaskLevel0,
            this.gcTaskLevel1,
            this.gcTaskLevel2,
            this.gcTaskLevel3,
            this.gcTaskLevel4,
            this.gcTaskLevel5,
            this.gcTaskLevel6,
            this.gcTaskLevel7,
            this.gcTaskLevel8,
            this.gcTaskLevel9,
            this.gcWBSLevel0,
            this.gcWBSLevel1,
            this.gcWBSLevel2,
            this.gcWBSLevel3,
            this.gcWBSLevel4,
            this.gcWBSLevel5,
            this.gcWBSLevel6,
            this.gcWBSLevel7,
            this.gcWBSLevel8,
            this.gcWBSLevel9,
            this.gcRemainingQuantity,
            this.gcScheduleViolates,
            this.gcContributionToParent,
            this.gcEarlyStartDate,
            this.gcEarlyFinishDate,
            this.gcLateStartDate,
            this.gcLateFinishDate,
            this.gcEarlyPercentage,
            this.gcLatePercentage,
            this.gcTaskHierarchy,
            this.gcTaskLevel10,
            this.gcTaskLevel11,
            this.gcTaskLevel12});
            this.gvTasks.GridControl = this.grdTasks;
            resources.ApplyResources(this.gvTasks, "gvTasks");
            this.gvTasks.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gvTasks.GroupSummary"))), resources.GetString("gvTasks.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gvTasks.GroupSummary2"))), resources.GetString("gvTasks.GroupSummary3")),
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gvTasks.GroupSummary4"))), resources.GetString("gvTasks.GroupSummary5"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gvTasks.GroupSummary6"))), resources.GetString("gvTasks.GroupSummary7"))});
            this.gvTasks.Name = "gvTasks";
            this.gvTasks.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
            this.gvTasks.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gvTasks.OptionsFilter.AllowMRUFilterList = false;
            this.gvTasks.OptionsMenu.EnableFooterMenu = false;
            this.gvTasks.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvTasks.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gvTasks.OptionsSelection.MultiSelect = true;
            this.gvTasks.OptionsView.ColumnAutoWidth = false;
            this.gvTasks.OptionsView.ShowAutoFilterRow = true;
            this.gvTasks.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gvTasks_RowCellClick);
            this.gvTasks.DragObjectDrop += new DevExpress.XtraGrid.Views.Base.DragObjectDropEventHandler(this.gvTasks_DragObjectDrop);
            this.gvTasks.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.gvTasks_CustomDrawGroupRow);
            this.gvTasks.RowStyle += new RowStyleEventHandler(gvTasks_RowStyle);
            this.gvTasks.CustomSummaryCalculate += new DevExpress.Data.CustomSummaryEventHandler(this.gvTasks_CustomSummaryCalculate);
            this.gvTasks.ShowCustomizationForm += new EventHandler(gvTasks_ShowCustomizationForm);
            this.gvTasks.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvTasks_SelectionChanged);
            this.gvTasks.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gvTasks_ShowingEditor);
            this.gvTasks.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvTasks_FocusedRowChanged);
            this.gvTasks.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.gvTasks_FocusedColumnChanged);
            this.gvTasks.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvTasks_CellValueChanged);
            this.gvTasks.InvalidRowException += new DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler(this.gvTasks_InvalidRowException);
            this.gvTasks.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.gvTasks_ValidateRow);
            this.gvTasks.ColumnFilterChanged += new EventHandler(gvTasks_ColumnFilterChanged);
            this.gvTasks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvTasks_KeyDown);
            this.gvTasks.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gvTasks_MouseDown);
            this.gvTasks.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gvTasks_MouseMove);
            this.gvTasks.Click += new System.EventHandler(this.gvTasks_Click);
            this.gvTasks.InvalidValueException += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.gvTasks_InvalidValueException);
            // 
            // gcSummary
            // 
            this.gcSummary.ColumnEdit = this.rpiSummary;
            this.gcSummary.FieldName = "IS_SUMMARY";
            resources.ApplyResources(this.gcSummary, "gcSummary");
            this.gcSummary.Name = "gcSummary";
            this.gcSummary.OptionsColumn.AllowEdit = false;
            this.gcSummary.OptionsColumn.ReadOnly = true;
            this.gcSummary.OptionsColumn.ShowCaption = false;
            // 
            // rpiSummary
            // 
            resources.ApplyResources(this.rpiSummary, "rpiSummary");
            this.rpiSummary.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiSummary.Buttons"))))});
            this.rpiSummary.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiSummary.Items"), resources.GetObject("rpiSummary.Items1"), ((int)(resources.GetObject("rpiSummary.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiSummary.Items3"), resources.GetObject("rpiSummary.Items4"), ((int)(resources.GetObject("rpiSummary.Items5"))))});
            this.rpiSummary.Name = "rpiSummary";
            this.rpiSummary.SmallImages = this.imgWBSLevel;
            // 
            // imgWBSLevel
            // 
            this.imgWBSLevel.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgWBSLevel.ImageStream")));
            this.imgWBSLevel.TransparentColor = System.Drawing.Color.Transparent;
            this.imgWBSLevel.Images.SetKeyName(0, "childTask.png");
            this.imgWBSLevel.Images.SetKeyName(1, "parentTask.png");
            // 
            // gcStatus
            // 
            this.gcStatus.ColumnEdit = this.riicContributionTowards;
            this.gcStatus.FieldName = "STATUS";
            resources.ApplyResources(this.gcStatus, "gcStatus");
            this.gcStatus.Name = "gcStatus";
            this.gcStatus.OptionsColumn.AllowEdit = false;
            this.gcStatus.OptionsColumn.ReadOnly = true;
            this.gcStatus.OptionsColumn.ShowCaption = false;
            this.gcStatus.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // riicContributionTowards
            // 
            resources.ApplyResources(this.riicContributionTowards, "riicContributionTowards");
            this.riicContributionTowards.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicContributionTowards.Buttons"))))});
            this.riicContributionTowards.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicContributionTowards.Items"), resources.GetObject("riicContributionTowards.Items1"), ((int)(resources.GetObject("riicContributionTowards.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicContributionTowards.Items3"), resources.GetObject("riicContributionTowards.Items4"), ((int)(resources.GetObject("riicContributionTowards.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicContributionTowards.Items6"), resources.GetObject("riicContributionTowards.Items7"), ((int)(resources.GetObject("riicContributionTowards.Items8"))))});
            this.riicContributionTowards.Name = "riicContributionTowards";
            // 
            // gcDelayed
            // 
            this.gcDelayed.FieldName = "IS_DELAYED";
            resources.ApplyResources(this.gcDelayed, "gcDelayed");
            this.gcDelayed.Name = "gcDelayed";
            this.gcDelayed.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcDelayed.OptionsColumn.ShowCaption = false;
            this.gcDelayed.OptionsColumn.ShowInCustomizationForm = false;
            this.gcDelayed.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // gcHasDoc
            // 
            this.gcHasDoc.FieldName = "DOC_PIN";
            resources.ApplyResources(this.gcHasDoc, "gcHasDoc");
            this.gcHasDoc.Name = "gcHasDoc";
            this.gcHasDoc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcHasDoc.OptionsColumn.ShowCaption = false;
            this.gcHasDoc.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // gcConstraintDelayed
            // 
            this.gcConstraintDelayed.FieldName = "IS_CONSTRAINT_DELAYED";
            resources.ApplyResources(this.gcConstraintDelayed, "gcConstraintDelayed");
            this.gcConstraintDelayed.Name = "gcConstraintDelayed";
            this.gcConstraintDelayed.OptionsColumn.AllowEdit = false;
            this.gcConstraintDelayed.OptionsColumn.AllowIncrementalSearch = false;
            this.gcConstraintDelayed.OptionsColumn.ShowCaption = false;
            this.gcConstraintDelayed.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // gcSlNo
            // 
            this.gcSlNo.FieldName = "SLNO";
            resources.ApplyResources(this.gcSlNo, "gcSlNo");
            this.gcSlNo.Name = "gcSlNo";
            this.gcSlNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcSlNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcTaskName
            // 
            this.gcTaskName.FieldName = "TASK_NAME";
            resources.ApplyResources(this.gcTaskName, "gcTaskName");
            this.gcTaskName.Name = "gcTaskName";
            this.gcTaskName.OptionsColumn.AllowMove = false;
            this.gcTaskName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcDocNo
            // 
            this.gcDocNo.FieldName = "DOC_NO";
            resources.ApplyResources(this.gcDocNo, "gcDocNo");
            this.gcDocNo.Name = "gcDocNo";
            this.gcDocNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcPlanStartDate
            // 
            this.gcPlanStartDate.FieldName = "PLAN_START_DATE";
            resources.ApplyResources(this.gcPlanStartDate, "gcPlanStartDate");
            this.gcPlanStartDate.Name = "gcPlanStartDate";
            this.gcPlanStartDate.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Equals;
            // 
            // gcPlanFinishDate
            // 
            this.gcPlanFinishDate.FieldName = "PLAN_FINISH_DATE";
            resources.ApplyResources(this.gcPlanFinishDate, "gcPlanFinishDate");
            this.gcPlanFinishDate.Name = "gcPlanFinishDate";
            this.gcPlanFinishDate.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Equals;
            // 
            // gcSchStartDate
            // 
            this.gcSchStartDate.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.gcSchStartDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcSchStartDate.FieldName = "FORECAST_START_DATE";
            this.gcSchStartDate.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
            resources.ApplyResources(this.gcSchStartDate, "gcSchStartDate");
            this.gcSchStartDate.Name = "gcSchStartDate";
            this.gcSchStartDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcSchStartDate.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Equals;
            // 
            // gcSchFinishDate
            // 
            this.gcSchFinishDate.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.gcSchFinishDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcSchFinishDate.FieldName = "FORECAST_FINISH_DATE";
            resources.ApplyResources(this.gcSchFinishDate, "gcSchFinishDate");
            this.gcSchFinishDate.Name = "gcSchFinishDate";
            this.gcSchFinishDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcSchFinishDate.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Equals;
            // 
            // gcDocTask
            // 
            this.gcDocTask.FieldName = "IS_DOCUMENTTASK";
            resources.ApplyResources(this.gcDocTask, "gcDocTask");
            this.gcDocTask.Name = "gcDocTask";
            this.gcDocTask.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcDocTask.OptionsColumn.ShowCaption = false;
            this.gcDocTask.OptionsColumn.ShowInCustomizationForm = false;
            this.gcDocTask.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // gcTaskCode
            // 
            this.gcTaskCode.FieldName = "TASK_CODE";
            resources.ApplyResources(this.gcTaskCode, "gcTaskCode");
            this.gcTaskCode.Name = "gcTaskCode";
            this.gcTaskCode.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcTaskCode.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcRevNo
            // 
            this.gcRevNo.FieldName = "TASK_REVNO";
            resources.ApplyResources(this.gcRevNo, "gcRevNo");
            this.gcRevNo.Name = "gcRevNo";
            this.gcRevNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcContributionToProject
            // 
            this.gcContributionToProject.FieldName = "CONTRIBUTION_TO_PROJECT";
            resources.ApplyResources(this.gcContributionToProject, "gcContributionToProject");
            this.gcContributionToProject.Name = "gcContributionToProject";
            this.gcContributionToProject.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcActStartDate
            // 
            this.gcActStartDate.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.gcActStartDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcActStartDate.FieldName = "ACT_START_DATE_MANUAL";
            resources.ApplyResources(this.gcActStartDate, "gcActStartDate");
            this.gcActStartDate.Name = "gcActStartDate";
            this.gcActStartDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcActStartDate.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Equals;
            // 
            // gcActFinishDate
            // 
            this.gcActFinishDate.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.gcActFinishDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcActFinishDate.FieldName = "ACT_FINISH_DATE_MANUAL";
            resources.ApplyResources(this.gcActFinishDate, "gcActFinishDate");
            this.gcActFinishDate.Name = "gcActFinishDate";
            this.gcActFinishDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcActFinishDate.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Equals;
            // 
            // gcWorkPercent
            // 
            this.gcWorkPercent.FieldName = "WORK_PERCENT";
            resources.ApplyResources(this.gcWorkPercent, "gcWorkPercent");
            this.gcWorkPercent.Name = "gcWorkPercent";
            this.gcWorkPercent.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcPerProgress
            // 
            this.gcPerProgress.FieldName = "PERCENT_COMPLETED";
            resources.ApplyResources(this.gcPerProgress, "gcPerProgress");
            this.gcPerProgress.Name = "gcPerProgress";
            this.gcPerProgress.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcScheduPercentage
            // 
            this.gcScheduPercentage.FieldName = "PLANNED_PERCENT";
            resources.ApplyResources(this.gcScheduPercentage, "gcScheduPercentage");
            this.gcScheduPercentage.Name = "gcScheduPercentage";
            this.gcScheduPercentage.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcPartGrpCode
            // 
            this.gcPartGrpCode.FieldName = "GROUP_CODE";
            resources.ApplyResources(this.gcPartGrpCode, "gcPartGrpCode");
            this.gcPartGrpCode.Name = "gcPartGrpCode";
            this.gcPartGrpCode.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcSystemGroupDesc
            // 
            this.gcSystemGroupDesc.FieldName = "GROUP_DESC";
            resources.ApplyResources(this.gcSystemGroupDesc, "gcSystemGroupDesc");
            this.gcSystemGroupDesc.Name = "gcSystemGroupDesc";
            this.gcSystemGroupDesc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcPartNo
            // 
            this.gcPartNo.FieldName = "PART_NO";
            resources.ApplyResources(this.gcPartNo, "gcPartNo");
            this.gcPartNo.Name = "gcPartNo";
            this.gcPartNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcPartDescr
            // 
            this.gcPartDescr.FieldName = "PART_DESCR";
            resources.ApplyResources(this.gcPartDescr, "gcPartDescr");
            this.gcPartDescr.Name = "gcPartDescr";
            this.gcPartDescr.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcPartUom
            // 
            this.gcPartUom.FieldName = "UOM";
            resources.ApplyResources(this.gcPartUom, "gcPartUom");
            this.gcPartUom.Name = "gcPartUom";
            this.gcPartUom.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcDocOriginType
            // 
            this.gcDocOriginType.FieldName = "DOC_ORG_DESC";
            resources.ApplyResources(this.gcDocOriginType, "gcDocOriginType");
            this.gcDocOriginType.Name = "gcDocOriginType";
            this.gcDocOriginType.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcOriginName
            // 
            this.gcOriginName.FieldName = "ORIGIN_NAME";
            resources.ApplyResources(this.gcOriginName, "gcOriginName");
            this.gcOriginName.Name = "gcOriginName";
            this.gcOriginName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcApprReqCode
            // 
            this.gcApprReqCode.FieldName = "APR_REQ_DESC";
            resources.ApplyResources(this.gcApprReqCode, "gcApprReqCode");
            this.gcApprReqCode.Name = "gcApprReqCode";
            this.gcApprReqCode.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcApprStatCode
            // 
            this.gcApprStatCode.FieldName = "APP_STATUS_CODE";
            resources.ApplyResources(this.gcApprStatCode, "gcApprStatCode");
            this.gcApprStatCode.Name = "gcApprStatCode";
            this.gcApprStatCode.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcCustRecDate
            // 
            this.gcCustRecDate.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.gcCustRecDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcCustRecDate.FieldName = "RECIVE_BACK_ON";
            resources.ApplyResources(this.gcCustRecDate, "gcCustRecDate");
            this.gcCustRecDate.Name = "gcCustRecDate";
            this.gcCustRecDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcCustRecDate.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Equals;
            // 
            // gcIntStartDate
            // 
            this.gcIntStartDate.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.gcIntStartDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcIntStartDate.FieldName = "INTR_START_DATE";
            resources.ApplyResources(this.gcIntStartDate, "gcIntStartDate");
            this.gcIntStartDate.Name = "gcIntStartDate";
            this.gcIntStartDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcIntStartDate.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Equals;
            // 
            // gcIntFinishDate
            // 
            this.gcIntFinishDate.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.gcIntFinishDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcIntFinishDate.FieldName = "INTR_FINISH_DATE";
            resources.ApplyResources(this.gcIntFinishDate, "gcIntFinishDate");
            this.gcIntFinishDate.Name = "gcIntFinishDate";
            this.gcIntFinishDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcIntFinishDate.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Equals;
            // 
            // gcForecast
            // 
            this.gcForecast.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.gcForecast.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcForecast.FieldName = "FORCAST_DATE";
            resources.ApplyResources(this.gcForecast, "gcForecast");
            this.gcForecast.Name = "gcForecast";
            this.gcForecast.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcForecast.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcMeetingDate
            // 
            this.gcMeetingDate.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.gcMeetingDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcMeetingDate.FieldName = "MEETING_DATE";
            resources.ApplyResources(this.gcMeetingDate, "gcMeetingDate");
            this.gcMeetingDate.Name = "gcMeetingDate";
            this.gcMeetingDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcMeetingDate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcPriority
            // 
            this.gcPriority.FieldName = "PRIORITY";
            resources.ApplyResources(this.gcPriority, "gcPriority");
            this.gcPriority.Name = "gcPriority";
            this.gcPriority.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcMilestone
            // 
            this.gcMilestone.FieldName = "IS_MILESTONE";
            resources.ApplyResources(this.gcMilestone, "gcMilestone");
            this.gcMilestone.Name = "gcMilestone";
            this.gcMilestone.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcMilestone.OptionsColumn.ShowCaption = false;
            this.gcMilestone.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // gcCustomerSch
            // 
            this.gcCustomerSch.FieldName = "IS_CUST_SCH";
            resources.ApplyResources(this.gcCustomerSch, "gcCustomerSch");
            this.gcCustomerSch.Name = "gcCustomerSch";
            this.gcCustomerSch.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcCustomerSch.OptionsColumn.ShowCaption = false;
            this.gcCustomerSch.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // gcCustWeight
            // 
            this.gcCustWeight.FieldName = "CUST_WEIGHTAGE";
            resources.ApplyResources(this.gcCustWeight, "gcCustWeight");
            this.gcCustWeight.Name = "gcCustWeight";
            this.gcCustWeight.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcRemarks
            // 
            this.gcRemarks.FieldName = "REMARKS";
            resources.ApplyResources(this.gcRemarks, "gcRemarks");
            this.gcRemarks.Name = "gcRemarks";
            this.gcRemarks.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcWorkflowTeam
            // 
            this.gcWorkflowTeam.FieldName = "WF_TEAM_NAME";
            resources.ApplyResources(this.gcWorkflowTeam, "gcWorkflowTeam");
            this.gcWorkflowTeam.Name = "gcWorkflowTeam";
            this.gcWorkflowTeam.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcBudgettedCost
            // 
            this.gcBudgettedCost.FieldName = "BUDGETED_COST";
            resources.ApplyResources(this.gcBudgettedCost, "gcBudgettedCost");
            this.gcBudgettedCost.Name = "gcBudgettedCost";
            this.gcBudgettedCost.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcBaselineStart
            // 
            this.gcBaselineStart.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.gcBaselineStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcBaselineStart.FieldName = "BASELINE_START_DATE";
            resources.ApplyResources(this.gcBaselineStart, "gcBaselineStart");
            this.gcBaselineStart.Name = "gcBaselineStart";
            this.gcBaselineStart.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcBaselineStart.OptionsColumn.ShowInCustomizationForm = false;
            this.gcBaselineStart.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Equals;
            // 
            // gcBaselineFinish
            // 
            this.gcBaselineFinish.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.gcBaselineFinish.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcBaselineFinish.FieldName = "BASELINE_FINISH_DATE";
            resources.ApplyResources(this.gcBaselineFinish, "gcBaselineFinish");
            this.gcBaselineFinish.Name = "gcBaselineFinish";
            this.gcBaselineFinish.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcBaselineFinish.OptionsColumn.ShowInCustomizationForm = false;
            this.gcBaselineFinish.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Equals;
            // 
            // gcDocGen
            // 
            this.gcDocGen.FieldName = "DOC_GENEALOGY_STRING";
            resources.ApplyResources(this.gcDocGen, "gcDocGen");
            this.gcDocGen.MinWidth = 200;
            this.gcDocGen.Name = "gcDocGen";
            // 
            // gcSheetNo
            // 
            this.gcSheetNo.FieldName = "SHEET_NO";
            resources.ApplyResources(this.gcSheetNo, "gcSheetNo");
            this.gcSheetNo.Name = "gcSheetNo";
            this.gcSheetNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcSheetNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcApprovedBy
            // 
            this.gcApprovedBy.FieldName = "APPROVED_BY";
            resources.ApplyResources(this.gcApprovedBy, "gcApprovedBy");
            this.gcApprovedBy.Name = "gcApprovedBy";
            this.gcApprovedBy.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcApprovedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcApprovedBy1
            // 
            this.gcApprovedBy1.FieldName = "APPROVEDBY";
            resources.ApplyResources(this.gcApprovedBy1, "gcApprovedBy1");
            this.gcApprovedBy1.Name = "gcApprovedBy1";
            this.gcApprovedBy1.OptionsColumn.AllowEdit = false;
            // 
            // gcGenoString
            // 
            this.gcGenoString.FieldName = "GENEALOGY_STRING";
            resources.ApplyResources(this.gcGenoString, "gcGenoString");
            this.gcGenoString.MinWidth = 200;
            this.gcGenoString.Name = "gcGenoString";
            // 
            // gcVendorDocNo
            // 
            this.gcVendorDocNo.FieldName = "VENDOR_DOC_NO";
            resources.ApplyResources(this.gcVendorDocNo, "gcVendorDocNo");
            this.gcVendorDocNo.Name = "gcVendorDocNo";
            this.gcVendorDocNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcClientDocNo
            // 
            this.gcClientDocNo.FieldName = "CLIENT_DOC_NO";
            resources.ApplyResources(this.gcClientDocNo, "gcClientDocNo");
            this.gcClientDocNo.Name = "gcClientDocNo";
            this.gcClientDocNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcTaskid
            // 
            this.gcTaskid.FieldName = "TASK_ID";
            resources.ApplyResources(this.gcTaskid, "gcTaskid");
            this.gcTaskid.Name = "gcTaskid";
            this.gcTaskid.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcDelayReason
            // 
            this.gcDelayReason.FieldName = "DELAY_REASON";
            resources.ApplyResources(this.gcDelayReason, "gcDelayReason");
            this.gcDelayReason.Name = "gcDelayReason";
            this.gcDelayReason.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcIsAllChildTaskDisplayed
            // 
            this.gcIsAllChildTaskDisplayed.FieldName = "CANT_VIEW_ALL_CHILD";
            resources.ApplyResources(this.gcIsAllChildTaskDisplayed, "gcIsAllChildTaskDisplayed");
            this.gcIsAllChildTaskDisplayed.Name = "gcIsAllChildTaskDisplayed";
            this.gcIsAllChildTaskDisplayed.OptionsColumn.AllowEdit = false;
            this.gcIsAllChildTaskDisplayed.OptionsColumn.ReadOnly = true;
            this.gcIsAllChildTaskDisplayed.OptionsColumn.ShowCaption = false;
            this.gcIsAllChildTaskDisplayed.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // gcDocCreatedOn
            // 
            this.gcDocCreatedOn.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.gcDocCreatedOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcDocCreatedOn.FieldName = "DOC_CREATED_ON";
            resources.ApplyResources(this.gcDocCreatedOn, "gcDocCreatedOn");
            this.gcDocCreatedOn.Name = "gcDocCreatedOn";
            this.gcDocCreatedOn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcQty
            // 
            this.gcQty.FieldName = "QTY";
            resources.ApplyResources(this.gcQty, "gcQty");
            this.gcQty.Name = "gcQty";
            this.gcQty.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcPartGeno
            // 
            this.gcPartGeno.FieldName = "PART_GENEALOGY_STRING";
            resources.ApplyResources(this.gcPartGeno, "gcPartGeno");
            this.gcPartGeno.MinWidth = 200;
            this.gcPartGeno.Name = "gcPartGeno";
            this.gcPartGeno.OptionsColumn.AllowEdit = false;
            // 
            // gcPartGenoKey
            // 
            this.gcPartGenoKey.FieldName = "PART_GENO_KEY";
            resources.ApplyResources(this.gcPartGenoKey, "gcPartGenoKey");
            this.gcPartGenoKey.Name = "gcPartGenoKey";
            this.gcPartGenoKey.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcActualStartDateManual
            // 
            this.gcActualStartDateManual.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.gcActualStartDateManual.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcActualStartDateManual.FieldName = "ACT_START_DATE";
            resources.ApplyResources(this.gcActualStartDateManual, "gcActualStartDateManual");
            this.gcActualStartDateManual.Name = "gcActualStartDateManual";
            this.gcActualStartDateManual.OptionsColumn.AllowEdit = false;
            this.gcActualStartDateManual.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Equals;
            // 
            // gcActualFinishDateManual
            // 
            this.gcActualFinishDateManual.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.gcActualFinishDateManual.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcActualFinishDateManual.FieldName = "ACT_FINISH_DATE";
            resources.ApplyResources(this.gcActualFinishDateManual, "gcActualFinishDateManual");
            this.gcActualFinishDateManual.Name = "gcActualFinishDateManual";
            this.gcActualFinishDateManual.OptionsColumn.AllowEdit = false;
            this.gcActualFinishDateManual.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Equals;
            // 
            // gcForecastPercentage
            // 
            this.gcForecastPercentage.FieldName = "FORECAST_PERCENT";
            resources.ApplyResources(this.gcForecastPercentage, "gcForecastPercentage");
            this.gcForecastPercentage.Name = "gcForecastPercentage";
            // 
            // gcBaseLineDuration
            // 
            this.gcBaseLineDuration.FieldName = "BASELINE_DURATION";
            resources.ApplyResources(this.gcBaseLineDuration, "gcBaseLineDuration");
            this.gcBaseLineDuration.Name = "gcBaseLineDuration";
            this.gcBaseLineDuration.OptionsColumn.AllowEdit = false;
            this.gcBaseLineDuration.OptionsColumn.ReadOnly = true;
            this.gcBaseLineDuration.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcCurrentStageUser
            // 
            this.gcCurrentStageUser.FieldName = "CURRENT_STAGE_RESOURCES";
            resources.ApplyResources(this.gcCurrentStageUser, "gcCurrentStageUser");
            this.gcCurrentStageUser.Name = "gcCurrentStageUser";
            this.gcCurrentStageUser.OptionsColumn.AllowEdit = false;
            // 
            // gcAreaCode
            // 
            this.gcAreaCode.FieldName = "AREA_DESCRIPTION(AREA_CODE)";
            resources.ApplyResources(this.gcAreaCode, "gcAreaCode");
            this.gcAreaCode.Name = "gcAreaCode";
            this.gcAreaCode.OptionsColumn.AllowEdit = false;
            this.gcAreaCode.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcPlanStatus
            // 
            this.gcPlanStatus.ColumnEdit = this.rpicboPlanStart;
            this.gcPlanStatus.FieldName = "PLAN_STATUS";
            resources.ApplyResources(this.gcPlanStatus, "gcPlanStatus");
            this.gcPlanStatus.Name = "gcPlanStatus";
            this.gcPlanStatus.OptionsColumn.AllowEdit = false;
            this.gcPlanStatus.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // rpicboPlanStart
            // 
            resources.ApplyResources(this.rpicboPlanStart, "rpicboPlanStart");
            this.rpicboPlanStart.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpicboPlanStart.Buttons"))))});
            this.rpicboPlanStart.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicboPlanStart.Items"), resources.GetObject("rpicboPlanStart.Items1"), ((int)(resources.GetObject("rpicboPlanStart.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicboPlanStart.Items3"), resources.GetObject("rpicboPlanStart.Items4"), ((int)(resources.GetObject("rpicboPlanStart.Items5"))))});
            this.rpicboPlanStart.Name = "rpicboPlanStart";
            // 
            // gcContributionTowards
            // 
            this.gcContributionTowards.ColumnEdit = this.riicContributionTowards;
            this.gcContributionTowards.FieldName = "CONTRIBUTION_TOWARDS";
            resources.ApplyResources(this.gcContributionTowards, "gcContributionTowards");
            this.gcContributionTowards.Name = "gcContributionTowards";
            this.gcContributionTowards.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcAphha
            // 
            this.gcAphha.FieldName = "ALPHA_VALUE";
            resources.ApplyResources(this.gcAphha, "gcAphha");
            this.gcAphha.Name = "gcAphha";
            this.gcAphha.OptionsColumn.AllowEdit = false;
            // 
            // gcBeta
            // 
            this.gcBeta.FieldName = "BETA_VALUE";
            resources.ApplyResources(this.gcBeta, "gcBeta");
            this.gcBeta.Name = "gcBeta";
            this.gcBeta.OptionsColumn.AllowEdit = false;
            // 
            // gcBetaInterval
            // 
            this.gcBetaInterval.ColumnEdit = this.rpicmbInterval;
            this.gcBetaInterval.FieldName = "BETA_INTERVAL";
            resources.ApplyResources(this.gcBetaInterval, "gcBetaInterval");
            this.gcBetaInterval.Name = "gcBetaInterval";
            this.gcBetaInterval.OptionsColumn.AllowEdit = false;
            // 
            // rpicmbInterval
            // 
            resources.ApplyResources(this.rpicmbInterval, "rpicmbInterval");
            this.rpicmbInterval.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpicmbInterval.Buttons"))))});
            this.rpicmbInterval.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicmbInterval.Items"), resources.GetObject("rpicmbInterval.Items1"), ((int)(resources.GetObject("rpicmbInterval.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicmbInterval.Items3"), resources.GetObject("rpicmbInterval.Items4"), ((int)(resources.GetObject("rpicmbInterval.Items5"))))});
            this.rpicmbInterval.Name = "rpicmbInterval";
            // 
            // gcBetaDistributionType
            // 
            this.gcBetaDistributionType.ColumnEdit = this.rpicmbDistributionType;
            this.gcBetaDistributionType.FieldName = "BETA_DISTRIBUTION_TYPE";
            resources.ApplyResources(this.gcBetaDistributionType, "gcBetaDistributionType");
            this.gcBetaDistributionType.Name = "gcBetaDistributionType";
            this.gcBetaDistributionType.OptionsColumn.AllowEdit = false;
            // 
            // rpicmbDistributionType
            // 
            resources.ApplyResources(this.rpicmbDistributionType, "rpicmbDistributionType");
            this.rpicmbDistributionType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpicmbDistributionType.Buttons"))))});
            this.rpicmbDistributionType.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicmbDistributionType.Items"), resources.GetObject("rpicmbDistributionType.Items1"), ((int)(resources.GetObject("rpicmbDistributionType.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicmbDistributionType.Items3"), resources.GetObject("rpicmbDistributionType.Items4"), ((int)(resources.GetObject("rpicmbDistributionType.Items5"))))});
            this.rpicmbDistributionType.Name = "rpicmbDistributionType";
            // 
            // gcWeightage
            // 
            this.gcWeightage.FieldName = "WEIGHTAGE";
            resources.ApplyResources(this.gcWeightage, "gcWeightage");
            this.gcWeightage.Name = "gcWeightage";
            this.gcWeightage.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcBudgetedDuration
            // 
            this.gcBudgetedDuration.FieldName = "BUDGETED_DURATION";
            resources.ApplyResources(this.gcBudgetedDuration, "gcBudgetedDuration");
            this.gcBudgetedDuration.Name = "gcBudgetedDuration";
            this.gcBudgetedDuration.OptionsColumn.AllowEdit = false;
            // 
            // gcForcastDuration
            // 
            this.gcForcastDuration.FieldName = "FORECAST_DURATION";
            resources.ApplyResources(this.gcForcastDuration, "gcForcastDuration");
            this.gcForcastDuration.Name = "gcForcastDuration";
            this.gcForcastDuration.OptionsColumn.AllowEdit = false;
            // 
            // gcForecastCost
            // 
            this.gcForecastCost.FieldName = "FORECAST_COST";
            resources.ApplyResources(this.gcForecastCost, "gcForecastCost");
            this.gcForecastCost.Name = "gcForecastCost";
            this.gcForecastCost.OptionsColumn.AllowEdit = false;
            // 
            // gcForcastQuantity
            // 
            this.gcForcastQuantity.FieldName = "FORECAST_QUANTITY";
            resources.ApplyResources(this.gcForcastQuantity, "gcForcastQuantity");
            this.gcForcastQuantity.Name = "gcForcastQuantity";
            this.gcForcastQuantity.OptionsColumn.AllowEdit = false;
            // 
            // gcActualDuration
            // 
            this.gcActualDuration.FieldName = "ACTUAL_DURATION";
            resources.ApplyResources(this.gcActualDuration, "gcActualDuration");
            this.gcActualDuration.Name = "gcActualDuration";
            this.gcActualDuration.OptionsColumn.AllowEdit = false;
            // 
            // gcActualCost
            // 
            this.gcActualCost.FieldName = "ACTUAL_COST";
            resources.ApplyResources(this.gcActualCost, "gcActualCost");
            this.gcActualCost.Name = "gcActualCost";
            this.gcActualCost.OptionsColumn.AllowEdit = false;
            // 
            // gcActualQuantity
            // 
            this.gcActualQuantity.FieldName = "ACTUAL_QUANTITY";
            resources.ApplyResources(this.gcActualQuantity, "gcActualQuantity");
            this.gcActualQuantity.Name = "gcActualQuantity";
            this.gcActualQuantity.OptionsColumn.AllowEdit = false;
            // 
            // gcProgressContributingTask
            // 
            this.gcProgressContributingTask.FieldName = "PROGRESS_CONTRIBUTING_TASK";
            resources.ApplyResources(this.gcProgressContributingTask, "gcProgressContributingTask");
            this.gcProgressContributingTask.Name = "gcProgressContributingTask";
            this.gcProgressContributingTask.OptionsColumn.AllowEdit = false;
            // 
            // gcProgressTowards
            // 
            this.gcProgressTowards.FieldName = "PROGRESS_TOWARDS";
            resources.ApplyResources(this.gcProgressTowards, "gcProgressTowards");
            this.gcProgressTowards.Name = "gcProgressTowards";
            this.gcProgressTowards.OptionsColumn.AllowEdit = false;
            this.gcProgressTowards.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcPlanningMode
            // 
            this.gcPlanningMode.FieldName = "PLANNING_MODE";
            resources.ApplyResources(this.gcPlanningMode, "gcPlanningMode");
            this.gcPlanningMode.Name = "gcPlanningMode";
            this.gcPlanningMode.OptionsColumn.AllowEdit = false;
            this.gcPlanningMode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcWBSLevelCode
            // 
            this.gcWBSLevelCode.FieldName = "WBS_CODE";
            resources.ApplyResources(this.gcWBSLevelCode, "gcWBSLevelCode");
            this.gcWBSLevelCode.Name = "gcWBSLevelCode";
            this.gcWBSLevelCode.OptionsColumn.AllowEdit = false;
            // 
            // gcTaskLevel0
            // 
            this.gcTaskLevel0.FieldName = "LEVEL_DESC_0";
            resources.ApplyResources(this.gcTaskLevel0, "gcTaskLevel0");
            this.gcTaskLevel0.Name = "gcTaskLevel0";
            this.gcTaskLevel0.OptionsColumn.AllowEdit = false;
            this.gcTaskLevel0.OptionsColumn.ReadOnly = true;
            // 
            // gcTaskLevel1
            // 
            this.gcTaskLevel1.FieldName = "LEVEL_DESC_1";
            resources.ApplyResources(this.gcTaskLevel1, "gcTaskLevel1");
            this.gcTaskLevel1.Name = "gcTaskLevel1";
            this.gcTaskLevel1.OptionsColumn.AllowEdit = false;
            this.gcTaskLevel1.OptionsColumn.ReadOnly = true;
            // 
            // gcTaskLevel2
            // 
            this.gcTaskLevel2.FieldName = "LEVEL_DESC_2";
            resources.ApplyResources(this.gcTaskLevel2, "gcTaskLevel2");
            this.gcTaskLevel2.Name = "gcTaskLevel2";
            this.gcTaskLevel2.OptionsColumn.AllowEdit = false;
            this.gcTaskLevel2.OptionsColumn.ReadOnly = true;
            // 
            // gcTaskLevel3
            // 
            this.gcTaskLevel3.FieldName = "LEVEL_DESC_3";
            resources.ApplyResources(this.gcTaskLevel3, "gcTaskLevel3");
            this.gcTaskLevel3.Name = "gcTaskLevel3";
            this.gcTaskLevel3.OptionsColumn.AllowEdit = false;
            this.gcTaskLevel3.OptionsColumn.ReadOnly = true;
            // 
            // gcTaskLevel4
            // 
            this.gcTaskLevel4.FieldName = "LEVEL_DESC_4";
            resources.ApplyResources(this.gcTaskLevel4, "gcTaskLevel4");
            this.gcTaskLevel4.Name = "gcTaskLevel4";
            this.gcTaskLevel4.OptionsColumn.AllowEdit = false;
            this.gcTaskLevel4.OptionsColumn.ReadOnly = true;
            // 
            // gcTaskLevel5
            // 
            this.gcTaskLevel5.FieldName = "LEVEL_DESC_5";
            resources.ApplyResources(this.gcTaskLevel5, "gcTaskLevel5");
            this.gcTaskLevel5.Name = "gcTaskLevel5";
            this.gcTaskLevel5.OptionsColumn.AllowEdit = false;
            this.gcTaskLevel5.OptionsColumn.ReadOnly = true;
            // 
            // gcTaskLevel6
            // 
            this.gcTaskLevel6.FieldName = "LEVEL_DESC_6";
            resources.ApplyResources(this.gcTaskLevel6, "gcTaskLevel6");
            this.gcTaskLevel6.Name = "gcTaskLevel6";
            this.gcTaskLevel6.OptionsColumn.AllowEdit = false;
            this.gcTaskLevel6.OptionsColumn.ReadOnly = true;
            // 
            // gcTaskLevel7
            // 
            this.gcTaskLevel7.FieldName = "LEVEL_DESC_7";
            resources.ApplyResources(this.gcTaskLevel7, "gcTaskLevel7");
            this.gcTaskLevel7.Name = "gcTaskLevel7";
            this.gcTaskLevel7.OptionsColumn.AllowEdit = false;
            this.gcTaskLevel7.OptionsColumn.ReadOnly = true;
            // 
            // gcTaskLevel8
            // 
            this.gcTaskLevel8.FieldName = "LEVEL_DESC_8";
            resources.ApplyResources(this.gcTaskLevel8, "gcTaskLevel8");
            this.gcTaskLevel8.Name = "gcTaskLevel8";
            this.gcTaskLevel8.OptionsColumn.AllowEdit = false;
            this.gcTaskLevel8.OptionsColumn.ReadOnly = true;
            // 
            // gcTaskLevel9
            // 
            this.gcTaskLevel9.FieldName = "LEVEL_DESC_9";
            resources.ApplyResources(this.gcTaskLevel9, "gcTaskLevel9");
            this.gcTaskLevel9.Name = "gcTaskLevel9";
            this.gcTaskLevel9.OptionsColumn.AllowEdit = false;
            this.gcTaskLevel9.OptionsColumn.ReadOnly = true;
            // 
            // gcWBSLevel0
            // 
            this.gcWBSLevel0.FieldName = "LEVEL_CODE_0";
            resources.ApplyResources(this.gcWBSLevel0, "gcWBSLevel0");
            this.gcWBSLevel0.Name = "gcWBSLevel0";
            this.gcWBSLevel0.OptionsColumn.AllowEdit = false;
            this.gcWBSLevel0.OptionsColumn.ReadOnly = true;
            // 
            // gcWBSLevel1
            // 
            this.gcWBSLevel1.FieldName = "LEVEL_CODE_1";
            resources.ApplyResources(this.gcWBSLevel1, "gcWBSLevel1");
            this.gcWBSLevel1.Name = "gcWBSLevel1";
            this.gcWBSLevel1.OptionsColumn.AllowEdit = false;
            this.gcWBSLevel1.OptionsColumn.ReadOnly = true;
            // 
            // gcWBSLevel2
            // 
            this.gcWBSLevel2.FieldName = "LEVEL_CODE_2";
            resources.ApplyResources(this.gcWBSLevel2, "gcWBSLevel2");
            this.gcWBSLevel2.Name = "gcWBSLevel2";
            this.gcWBSLevel2.OptionsColumn.AllowEdit = false;
            this.gcWBSLevel2.OptionsColumn.ReadOnly = true;
            // 
            // gcWBSLevel3
            // 
            this.gcWBSLevel3.FieldName = "LEVEL_CODE_3";
            resources.ApplyResources(this.gcWBSLevel3, "gcWBSLevel3");
            this.gcWBSLevel3.Name = "gcWBSLevel3";
            this.gcWBSLevel3.OptionsColumn.AllowEdit = false;
            this.gcWBSLevel3.OptionsColumn.ReadOnly = true;
            // 
            // gcWBSLevel4
            // 
            this.gcWBSLevel4.FieldName = "LEVEL_CODE_4";
            resources.ApplyResources(this.gcWBSLevel4, "gcWBSLevel4");
            this.gcWBSLevel4.Name = "gcWBSLevel4";
            this.gcWBSLevel4.OptionsColumn.AllowEdit = false;
            this.gcWBSLevel4.OptionsColumn.ReadOnly = true;
            // 
            // gcWBSLevel5
            // 
            this.gcWBSLevel5.FieldName = "LEVEL_CODE_5";
            resources.ApplyResources(this.gcWBSLevel5, "gcWBSLevel5");
            this.gcWBSLevel5.Name = "gcWBSLevel5";
            this.gcWBSLevel5.OptionsColumn.AllowEdit = false;
            this.gcWBSLevel5.OptionsColumn.ReadOnly = true;
        }
    }
}
