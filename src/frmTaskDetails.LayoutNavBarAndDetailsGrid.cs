namespace WorkBreakdown
{
    public partial class frmTaskDetails
    {
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkBreakdown.frmTaskDetails));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            resources.ApplyResources(gcOldWeightage, "gcOldWeightage");
            this.gcOldWeightage.FieldName = "WEIGHTAGE";
            this.gcOldWeightage.Name = "gcOldWeightage";
            // 
            // gcOldSheetNo
            // 
            resources.ApplyResources(gcOldSheetNo, "gcOldSheetNo");
            this.gcOldSheetNo.FieldName = "SHEET_NO";
            this.gcOldSheetNo.Name = "gcOldSheetNo";
            this.gcOldSheetNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcOldSheetNo.OptionsColumn.AllowMove = false;
            // 
            // gcOldUserRev
            // 
            resources.ApplyResources(gcOldUserRev, "gcOldUserRev");
            this.gcOldUserRev.FieldName = "REVISION_NO";
            this.gcOldUserRev.Name = "gcOldUserRev";
            this.gcOldUserRev.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcOldUserRev.OptionsColumn.AllowMove = false;
            this.gcOldUserRev.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcOldLCSRevNo
            // 
            resources.ApplyResources(gcOldLCSRevNo, "gcOldLCSRevNo");
            this.gcOldLCSRevNo.FieldName = "USER_REV_NO_VALUE";
            this.gcOldLCSRevNo.Name = "gcOldLCSRevNo";
            // 
            // gcOldRevNo
            // 
            resources.ApplyResources(gcOldRevNo, "gcOldRevNo");
            this.gcOldRevNo.FieldName = "INT_REV_NO";
            this.gcOldRevNo.Name = "gcOldRevNo";
            this.gcOldRevNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcOldRevNo.OptionsColumn.AllowMove = false;
            // 
            // gcOldObjectType
            // 
            resources.ApplyResources(gcOldObjectType, "gcOldObjectType");
            this.gcOldObjectType.FieldName = "OBJECT_TYPE_DESC";
            this.gcOldObjectType.Name = "gcOldObjectType";
            // 
            // gcOldRelation
            // 
            resources.ApplyResources(gcOldRelation, "gcOldRelation");
            this.gcOldRelation.FieldName = "LINK_TYPE_DESC";
            this.gcOldRelation.Name = "gcOldRelation";
            // 
            // gcOldVendorDocNo
            // 
            resources.ApplyResources(gcOldVendorDocNo, "gcOldVendorDocNo");
            this.gcOldVendorDocNo.FieldName = "VENDOR_DOC_NO";
            this.gcOldVendorDocNo.Name = "gcOldVendorDocNo";
            this.gcOldVendorDocNo.OptionsColumn.AllowEdit = false;
            this.gcOldVendorDocNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcOldVendorDocNo.OptionsColumn.AllowMove = false;
            this.gcOldVendorDocNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcOldVendorDocNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcOldClientDocNo
            // 
            resources.ApplyResources(gcOldClientDocNo, "gcOldClientDocNo");
            this.gcOldClientDocNo.FieldName = "CLIENT_DOC_NO";
            this.gcOldClientDocNo.Name = "gcOldClientDocNo";
            this.gcOldClientDocNo.OptionsColumn.AllowEdit = false;
            this.gcOldClientDocNo.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gcOldClientDocNo.OptionsColumn.AllowMove = false;
            this.gcOldClientDocNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // riicOldFileTypes
            // 
            resources.ApplyResources(this.riicOldFileTypes, "riicOldFileTypes");
            this.riicOldFileTypes.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicOldFileTypes.Buttons")))),
            });
            this.riicOldFileTypes.Name = "riicOldFileTypes";
            // 
            // riicOldStatus
            // 
            resources.ApplyResources(this.riicOldStatus, "riicOldStatus");
            this.riicOldStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicOldStatus.Buttons"))))});
            this.riicOldStatus.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicOldStatus.Items"), ((object)(resources.GetString("riicOldStatus.Items1"))), ((int)(resources.GetObject("riicOldStatus.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicOldStatus.Items3"), ((object)(resources.GetString("riicOldStatus.Items4"))), ((int)(resources.GetObject("riicOldStatus.Items5"))))});
            this.riicOldStatus.Name = "riicOldStatus";
            // 
            // toolTipController
            // 
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
            // 
            // btnAddRelatedItem
            // 
            this.btnAddRelatedItem.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnAddRelatedItem, "btnAddRelatedItem");
            this.btnAddRelatedItem.Name = "btnAddRelatedItem";
            this.toolTipController.SetToolTip(this.btnAddRelatedItem, resources.GetString("btnAddRelatedItem.ToolTip"));
            this.btnAddRelatedItem.UseVisualStyleBackColor = false;
            this.btnAddRelatedItem.Click += new System.EventHandler(this.btnAddRelatedItem_Click);
            // 
            // chkEditActualDates
            // 
            resources.ApplyResources(this.chkEditActualDates, "chkEditActualDates");
            this.chkEditActualDates.Name = "chkEditActualDates";
            this.toolTipController.SetToolTip(this.chkEditActualDates, resources.GetString("chkEditActualDates.ToolTip"));
            this.chkEditActualDates.UseVisualStyleBackColor = true;
            this.chkEditActualDates.CheckStateChanged += new System.EventHandler(this.chkEditActualDates_CheckStateChanged);
            // 
            // chkEditSchedulesDates
            // 
            resources.ApplyResources(this.chkEditSchedulesDates, "chkEditSchedulesDates");
            this.chkEditSchedulesDates.Name = "chkEditSchedulesDates";
            this.toolTipController.SetToolTip(this.chkEditSchedulesDates, resources.GetString("chkEditSchedulesDates.ToolTip"));
            this.chkEditSchedulesDates.UseVisualStyleBackColor = true;
            this.chkEditSchedulesDates.CheckedChanged += new System.EventHandler(this.chkEditSchedulesDates_CheckedChanged);
            this.chkEditSchedulesDates.CheckStateChanged += new System.EventHandler(this.chkEditSchedulesDates_CheckStateChanged);
            // 
            // btnAttach
            // 
            this.btnAttach.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnAttach, "btnAttach");
            this.btnAttach.Name = "btnAttach";
            this.toolTipController.SetToolTip(this.btnAttach, resources.GetString("btnAttach.ToolTip"));
            this.btnAttach.UseVisualStyleBackColor = false;
            this.btnAttach.Click += new System.EventHandler(this.btnAttach_Click);
            // 
            // panel15
            // 
            this.panel15.Controls.Add(this.label32);
            resources.ApplyResources(this.panel15, "panel15");
            this.panel15.Name = "panel15";
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label32.Name = "label32";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.nbcTasks);
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.xtcTaskProperties);
            this.splitContainer1.Panel2.Controls.Add(this.panel32);
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel1);
            // 
            // nbcTasks
            // 
            this.nbcTasks.ActiveGroup = this.nbgTask;
            this.nbcTasks.ContentButtonHint = null;
            this.nbcTasks.Controls.Add(this.navBarGroupControlContainer1);
            resources.ApplyResources(this.nbcTasks, "nbcTasks");
            this.nbcTasks.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.nbgTask,
            this.nbgScheduleOption,
            this.nbgWorkflow,
            this.nbgUpdateOptions,
            this.nbgRuleofCredit,
            this.nbgInformation,
            this.nbgViewOptions,
            this.nbgAdvanced,
            this.nbgConfigureMenu,
            this.nbgMicroScheduling});
            this.nbcTasks.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.nbiRevise,
            this.nbiShowWF,
            this.nbiViewMom,
            this.nbiFlushWF,
            this.nbiUpdateStatus,
            this.nbiRoute,
            this.nbiSchedule,
            this.nbiSchedulenstartWF,
            this.nbistartWF,
            this.nbiReassignResource,
            this.nbiHelp,
            this.nbiForward,
            this.nbiAddRule,
            this.nbiRemoveRule,
            this.nbiProjID,
            this.nbiUpdatePercentage,
            this.navBarItem2,
            this.nbiInternalStatusCode,
            this.nbiAddRelatedItem,
            this.nbiSendToPFolder,
            this.nbiCustomiseTabs,
            this.nbiPersonalizeView,
            this.nbiComplete,
            this.nbiConfigure,
            this.nbiAddToTimesheet,
            this.nbiMicroScheduling,
            this.nbiBudgetUtilizationAlert,
            this.nbgUpdateEarnedPercentage,
            this.nbgUpdateEarnedQuantity,
            this.nbiBetaDistribution,
            this.nbiImportManualRules,
            this.nbiExportRules});
            this.nbcTasks.Name = "nbcTasks";
            this.nbcTasks.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
            this.nbcTasks.View = new DevExpress.XtraNavBar.ViewInfo.XPExplorerBarViewInfoRegistrator();
            // 
            // nbgTask
            // 
            resources.ApplyResources(this.nbgTask, "nbgTask");
            this.nbgTask.Expanded = true;
            this.nbgTask.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.nbgTask.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAddRelatedItem),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiViewMom),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiRevise),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiCustomiseTabs),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSendToPFolder),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiComplete),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAddToTimesheet),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiBetaDistribution)});
            this.nbgTask.Name = "nbgTask";
            // 
            // nbiAddRelatedItem
            // 
            this.nbiAddRelatedItem.CanDrag = false;
            resources.ApplyResources(this.nbiAddRelatedItem, "nbiAddRelatedItem");
            this.nbiAddRelatedItem.Name = "nbiAddRelatedItem";
            this.nbiAddRelatedItem.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAddRelatedItem_LinkClicked);
            // 
            // nbiViewMom
            // 
            this.nbiViewMom.CanDrag = false;
            resources.ApplyResources(this.nbiViewMom, "nbiViewMom");
            this.nbiViewMom.Name = "nbiViewMom";
            this.nbiViewMom.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiViewMom_LinkClicked);
            // 
            // nbiRevise
            // 
            this.nbiRevise.CanDrag = false;
            resources.ApplyResources(this.nbiRevise, "nbiRevise");
            this.nbiRevise.Name = "nbiRevise";
            this.nbiRevise.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiRevise_LinkClicked);
            // 
            // nbiCustomiseTabs
            // 
            this.nbiCustomiseTabs.CanDrag = false;
            resources.ApplyResources(this.nbiCustomiseTabs, "nbiCustomiseTabs");
            this.nbiCustomiseTabs.Name = "nbiCustomiseTabs";
            this.nbiCustomiseTabs.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiCustomiseTabs_LinkClicked);
            // 
            // nbiSendToPFolder
            // 
            this.nbiSendToPFolder.CanDrag = false;
            resources.ApplyResources(this.nbiSendToPFolder, "nbiSendToPFolder");
            this.nbiSendToPFolder.Name = "nbiSendToPFolder";
            this.nbiSendToPFolder.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSendToPFolder_LinkClicked);
            // 
            // nbiComplete
            // 
            resources.ApplyResources(this.nbiComplete, "nbiComplete");
            this.nbiComplete.Name = "nbiComplete";
            this.nbiComplete.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiComplete_LinkClicked);
            // 
            // nbiAddToTimesheet
            // 
            resources.ApplyResources(this.nbiAddToTimesheet, "nbiAddToTimesheet");
            this.nbiAddToTimesheet.Name = "nbiAddToTimesheet";
            this.nbiAddToTimesheet.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAddToTimesheet_LinkClicked);
            // 
            // nbiBetaDistribution
            // 
            resources.ApplyResources(this.nbiBetaDistribution, "nbiBetaDistribution");
            this.nbiBetaDistribution.Name = "nbiBetaDistribution";
            this.nbiBetaDistribution.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiBetaDistribution_LinkClicked);
            // 
            // navBarGroupControlContainer1
            // 
            this.navBarGroupControlContainer1.Name = "navBarGroupControlContainer1";
            resources.ApplyResources(this.navBarGroupControlContainer1, "navBarGroupControlContainer1");
            // 
            // nbgScheduleOption
            // 
            resources.ApplyResources(this.nbgScheduleOption, "nbgScheduleOption");
            this.nbgScheduleOption.Expanded = true;
            this.nbgScheduleOption.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.nbgScheduleOption.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSchedule),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbistartWF),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSchedulenstartWF)});
            this.nbgScheduleOption.Name = "nbgScheduleOption";
            // 
            // nbiSchedule
            // 
            this.nbiSchedule.CanDrag = false;
            resources.ApplyResources(this.nbiSchedule, "nbiSchedule");
            this.nbiSchedule.Name = "nbiSchedule";
            this.nbiSchedule.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSchedule_LinkClicked);
            // 
            // nbistartWF
            // 
            this.nbistartWF.CanDrag = false;
            resources.ApplyResources(this.nbistartWF, "nbistartWF");
            this.nbistartWF.Name = "nbistartWF";
            this.nbistartWF.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbistartWF_LinkClicked);
            // 
            // nbiSchedulenstartWF
            // 
            this.nbiSchedulenstartWF.CanDrag = false;
            resources.ApplyResources(this.nbiSchedulenstartWF, "nbiSchedulenstartWF");
            this.nbiSchedulenstartWF.Name = "nbiSchedulenstartWF";
            this.nbiSchedulenstartWF.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSchedulenstartWF_LinkClicked);
            // 
            // nbgWorkflow
            // 
            resources.ApplyResources(this.nbgWorkflow, "nbgWorkflow");
            this.nbgWorkflow.Expanded = true;
            this.nbgWorkflow.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.nbgWorkflow.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiRoute),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiForward),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiShowWF),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiReassignResource),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiFlushWF)});
            this.nbgWorkflow.Name = "nbgWorkflow";
            // 
            // nbiRoute
            // 
            this.nbiRoute.CanDrag = false;
            resources.ApplyResources(this.nbiRoute, "nbiRoute");
            this.nbiRoute.Name = "nbiRoute";
            this.nbiRoute.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiRoute_LinkClicked);
            // 
            // nbiForward
            // 
            this.nbiForward.CanDrag = false;
            resources.ApplyResources(this.nbiForward, "nbiForward");
            this.nbiForward.Name = "nbiForward";
            this.nbiForward.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiForward_LinkClicked);
            // 
            // nbiShowWF
            // 
            this.nbiShowWF.CanDrag = false;
            resources.ApplyResources(this.nbiShowWF, "nbiShowWF");
            this.nbiShowWF.Name = "nbiShowWF";
            this.nbiShowWF.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiShowWF_LinkClicked);
            // 
            // nbiReassignResource
            // 
            this.nbiReassignResource.CanDrag = false;
            resources.ApplyResources(this.nbiReassignResource, "nbiReassignResource");
            this.nbiReassignResource.Name = "nbiReassignResource";
            this.nbiReassignResource.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiReassignResource_LinkClicked);
            // 
            // nbiFlushWF
            // 
            this.nbiFlushWF.CanDrag = false;
            resources.ApplyResources(this.nbiFlushWF, "nbiFlushWF");
            this.nbiFlushWF.Name = "nbiFlushWF";
            this.nbiFlushWF.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiFlushWF_LinkClicked);
            // 
            // nbgUpdateOptions
            // 
            resources.ApplyResources(this.nbgUpdateOptions, "nbgUpdateOptions");
            this.nbgUpdateOptions.Expanded = true;
            this.nbgUpdateOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.nbgUpdateOptions.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiUpdateStatus),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiInternalStatusCode),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiUpdatePercentage),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbgUpdateEarnedQuantity),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbgUpdateEarnedPercentage)});
            this.nbgUpdateOptions.Name = "nbgUpdateOptions";
            // 
            // nbiUpdateStatus
            // 
            this.nbiUpdateStatus.CanDrag = false;
            resources.ApplyResources(this.nbiUpdateStatus, "nbiUpdateStatus");
            this.nbiUpdateStatus.Name = "nbiUpdateStatus";
            this.nbiUpdateStatus.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiUpdateStatus_LinkClicked);
            // 
            // nbiInternalStatusCode
            // 
            this.nbiInternalStatusCode.CanDrag = false;
            resources.ApplyResources(this.nbiInternalStatusCode, "nbiInternalStatusCode");
            this.nbiInternalStatusCode.Name = "nbiInternalStatusCode";
            this.nbiInternalStatusCode.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiInternalStatusCode_LinkClicked);
            // 
            // nbiUpdatePercentage
            // 
            this.nbiUpdatePercentage.CanDrag = false;
            resources.ApplyResources(this.nbiUpdatePercentage, "nbiUpdatePercentage");
            this.nbiUpdatePercentage.Name = "nbiUpdatePercentage";
            this.nbiUpdatePercentage.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiUpdatePercentage_LinkClicked);
            // 
            // nbgUpdateEarnedQuantity
            // 
            resources.ApplyResources(this.nbgUpdateEarnedQuantity, "nbgUpdateEarnedQuantity");
            this.nbgUpdateEarnedQuantity.Enabled = false;
            this.nbgUpdateEarnedQuantity.Name = "nbgUpdateEarnedQuantity";
            this.nbgUpdateEarnedQuantity.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbgUpdateEarnedQuantity_LinkClicked);
            // 
            // nbgUpdateEarnedPercentage
            // 
            resources.ApplyResources(this.nbgUpdateEarnedPercentage, "nbgUpdateEarnedPercentage");
            this.nbgUpdateEarnedPercentage.Enabled = false;
            this.nbgUpdateEarnedPercentage.Name = "nbgUpdateEarnedPercentage";
            this.nbgUpdateEarnedPercentage.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbgUpdateEarnedPercentage_LinkClicked);
            // 
            // nbgRuleofCredit
            // 
            resources.ApplyResources(this.nbgRuleofCredit, "nbgRuleofCredit");
            this.nbgRuleofCredit.Expanded = true;
            this.nbgRuleofCredit.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.nbgRuleofCredit.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAddRule),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiRemoveRule),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiExportRules),});
            this.nbgRuleofCredit.Name = "nbgRuleofCredit";
            // 
            // nbiAddRule
            // 
            this.nbiAddRule.CanDrag = false;
            resources.ApplyResources(this.nbiAddRule, "nbiAddRule");
            this.nbiAddRule.Name = "nbiAddRule";
            this.nbiAddRule.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAddRule_LinkClicked);
            // 
            // nbiRemoveRule
            // 
            this.nbiRemoveRule.CanDrag = false;
            resources.ApplyResources(this.nbiRemoveRule, "nbiRemoveRule");
            this.nbiRemoveRule.Name = "nbiRemoveRule";
            this.nbiRemoveRule.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiRemoveRule_LinkClicked);
            // 
            // nbiExportRules
            // 
            this.nbiExportRules.CanDrag = false;
            resources.ApplyResources(this.nbiExportRules, "nbiExportRules");
            this.nbiExportRules.Name = "nbiExportRules";
            this.nbiExportRules.SmallImage = global::WorkBreakdown.Properties.Resources.nbiImpExcelFile_SmallImage;
            this.nbiExportRules.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiExportRules_LinkClicked);
            // 
            // nbgInformation
            // 
            resources.ApplyResources(this.nbgInformation, "nbgInformation");
            this.nbgInformation.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.nbgInformation.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiProjID),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiHelp)});
            this.nbgInformation.Name = "nbgInformation";
            // 
            // nbiProjID
            // 
            this.nbiProjID.AppearanceDisabled.Image = ((System.Drawing.Image)(resources.GetObject("nbiProjID.AppearanceDisabled.Image")));
            this.nbiProjID.AppearanceDisabled.Options.UseFont = true;
            this.nbiProjID.AppearanceDisabled.Options.UseImage = true;
            this.nbiProjID.CanDrag = false;
            resources.ApplyResources(this.nbiProjID, "nbiProjID");
            this.nbiProjID.Enabled = false;
            this.nbiProjID.Name = "nbiProjID";
            // 
            // nbiHelp
            // 
            this.nbiHelp.CanDrag = false;
            resources.ApplyResources(this.nbiHelp, "nbiHelp");
            this.nbiHelp.Name = "nbiHelp";
            this.nbiHelp.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiHelp_LinkClicked);
            // 
            // nbgViewOptions
            // 
            resources.ApplyResources(this.nbgViewOptions, "nbgViewOptions");
            this.nbgViewOptions.ControlContainer = this.navBarGroupControlContainer1;
            this.nbgViewOptions.GroupClientHeight = 80;
            this.nbgViewOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbgViewOptions.Name = "nbgViewOptions";
            // 
            // nbgAdvanced
            // 
            resources.ApplyResources(this.nbgAdvanced, "nbgAdvanced");
            this.nbgAdvanced.Expanded = true;
            this.nbgAdvanced.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.nbgAdvanced.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiPersonalizeView),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiBudgetUtilizationAlert)});
            this.nbgAdvanced.Name = "nbgAdvanced";
            // 
            // nbiPersonalizeView
            // 
            this.nbiPersonalizeView.CanDrag = false;
            resources.ApplyResources(this.nbiPersonalizeView, "nbiPersonalizeView");
            this.nbiPersonalizeView.Name = "nbiPersonalizeView";
            this.nbiPersonalizeView.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiPersonalizeView_LinkClicked);
            // 
            // nbiBudgetUtilizationAlert
            // 
            resources.ApplyResources(this.nbiBudgetUtilizationAlert, "nbiBudgetUtilizationAlert");
            this.nbiBudgetUtilizationAlert.Name = "nbiBudgetUtilizationAlert";
            this.nbiBudgetUtilizationAlert.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiBudgetUtilizationAlert_LinkClicked);
            // 
            // nbgConfigureMenu
            // 
            resources.ApplyResources(this.nbgConfigureMenu, "nbgConfigureMenu");
            this.nbgConfigureMenu.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.None;
            this.nbgConfigureMenu.Expanded = true;
            this.nbgConfigureMenu.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.nbgConfigureMenu.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiConfigure)});
            this.nbgConfigureMenu.Name = "nbgConfigureMenu";
            // 
            // nbiConfigure
            // 
            resources.ApplyResources(this.nbiConfigure, "nbiConfigure");
            this.nbiConfigure.Name = "nbiConfigure";
            this.nbiConfigure.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiConfigure_LinkClicked);
            // 
            // nbgMicroScheduling
            // 
            resources.ApplyResources(this.nbgMicroScheduling, "nbgMicroScheduling");
            this.nbgMicroScheduling.Expanded = true;
            this.nbgMicroScheduling.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.nbgMicroScheduling.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiMicroScheduling)});
            this.nbgMicroScheduling.Name = "nbgMicroScheduling";
            // 
            // nbiMicroScheduling
            // 
            this.nbiMicroScheduling.CanDrag = false;
            resources.ApplyResources(this.nbiMicroScheduling, "nbiMicroScheduling");
            this.nbiMicroScheduling.Name = "nbiMicroScheduling";
            this.nbiMicroScheduling.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiMicroScheduling_LinkClicked);
            // 
            // navBarItem2
            // 
            resources.ApplyResources(this.navBarItem2, "navBarItem2");
            this.navBarItem2.Name = "navBarItem2";
            // 
            // nbiImportManualRules
            // 
            this.nbiImportManualRules.CanDrag = false;
            resources.ApplyResources(this.nbiImportManualRules, "nbiImportManualRules");
            this.nbiImportManualRules.Name = "nbiImportManualRules";
            this.nbiImportManualRules.SmallImage = global::WorkBreakdown.Properties.Resources.nbiMoveDown_SmallImage;
            this.nbiImportManualRules.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiImportManualRules_LinkClicked);
            // 
            // xtcTaskProperties
            // 
            this.xtcTaskProperties.AllowDrop = true;
            resources.ApplyResources(this.xtcTaskProperties, "xtcTaskProperties");
            this.xtcTaskProperties.Name = "xtcTaskProperties";
            this.xtcTaskProperties.SelectedTabPage = this.xtpWorkflow;
            this.xtcTaskProperties.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtpTaskDetails,
            this.xtpSchedule,
            this.xtpResources,
            this.xtpRelationship,
            this.xtpRelatedItem,
            this.xtpActionItem,
            this.xtpOldTaskRevisions,
            this.xtpNotes,
            this.xtpCorrespondence,
            this.xtpGenealogy,
            this.xtpTimeline,
            this.xtpWorkflow,
            this.xtpTaskLog,
            this.xtpChecklist,
            this.xtpRelatedFile});
            this.xtcTaskProperties.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtcTaskProperties_SelectedPageChanged);
            this.xtcTaskProperties.Click += new System.EventHandler(this.xtcTaskProperties_Click);
            this.xtcTaskProperties.DragDrop += new System.Windows.Forms.DragEventHandler(this.xtcTaskProperties_DragDrop);
            this.xtcTaskProperties.DragOver += new System.Windows.Forms.DragEventHandler(this.xtcTaskProperties_DragOver);
            this.xtcTaskProperties.DragLeave += new System.EventHandler(this.xtcTaskProperties_DragLeave);
            this.xtcTaskProperties.MouseLeave += new System.EventHandler(this.xtcTaskProperties_MouseLeave);
            this.xtcTaskProperties.MouseUp += new System.Windows.Forms.MouseEventHandler(this.xtcTaskProperties_MouseUp);
            // 
            // xtpWorkflow
            // 
            this.xtpWorkflow.Controls.Add(this.splitContainerWorkflow);
            this.xtpWorkflow.Name = "xtpWorkflow";
            resources.ApplyResources(this.xtpWorkflow, "xtpWorkflow");
            // 
            // splitContainerWorkflow
            // 
            resources.ApplyResources(this.splitContainerWorkflow, "splitContainerWorkflow");
            this.splitContainerWorkflow.Name = "splitContainerWorkflow";
            // 
            // splitContainerWorkflow.Panel1
            // 
            this.splitContainerWorkflow.Panel1.Controls.Add(this.pnlWorkflow);
            // 
            // splitContainerWorkflow.Panel2
            // 
            this.splitContainerWorkflow.Panel2.Controls.Add(this.pnlOptions);
            // 
            // pnlWorkflow
            // 
            this.pnlWorkflow.Controls.Add(this.gbLegends);
            this.pnlWorkflow.Controls.Add(this.lblWorkflowTab);
            this.pnlWorkflow.Controls.Add(this.afWFPreview);
            this.pnlWorkflow.Controls.Add(this.chkViewStageLegends);
            this.pnlWorkflow.Controls.Add(this.chkViewStageUser);
            this.pnlWorkflow.Controls.Add(this.pnlWfTeam);
            resources.ApplyResources(this.pnlWorkflow, "pnlWorkflow");
            this.pnlWorkflow.Name = "pnlWorkflow";
            // 
            // gbLegends
            // 
            resources.ApplyResources(this.gbLegends, "gbLegends");
            this.gbLegends.Controls.Add(this.lblUnguidedRecall);
            this.gbLegends.Controls.Add(this.lblGuidedUnprocsedTxt);
            this.gbLegends.Controls.Add(this.lblUnguidedFwd);
            this.gbLegends.Controls.Add(this.lblGuidedCurrTxt);
            this.gbLegends.Controls.Add(this.lblUnguidedClosed);
            this.gbLegends.Controls.Add(this.lblGuidedCurrImage);
            this.gbLegends.Controls.Add(this.lblUnguidedOpen);
            this.gbLegends.Controls.Add(this.lblGuidedCompletedTxt);
            this.gbLegends.Controls.Add(this.lblGuidedUnProcesdImage);
            this.gbLegends.Controls.Add(this.lblGuidedCompletdImg);
            this.gbLegends.Name = "gbLegends";
            this.gbLegends.TabStop = false;
            this.gbLegends.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gbLegend_MouseDown);
            this.gbLegends.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gbLegend_MouseUp);
            this.gbLegends.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gbLegend_MouseMove);
            // 
            // lblUnguidedRecall
            // 
            resources.ApplyResources(this.lblUnguidedRecall, "lblUnguidedRecall");
            this.lblUnguidedRecall.Name = "lblUnguidedRecall";
            // 
            // lblGuidedUnprocsedTxt
            // 
            resources.ApplyResources(this.lblGuidedUnprocsedTxt, "lblGuidedUnprocsedTxt");
            this.lblGuidedUnprocsedTxt.Name = "lblGuidedUnprocsedTxt";
            // 
            // lblUnguidedFwd
            // 
            resources.ApplyResources(this.lblUnguidedFwd, "lblUnguidedFwd");
            this.lblUnguidedFwd.Name = "lblUnguidedFwd";
            // 
            // lblGuidedCurrTxt
            // 
            resources.ApplyResources(this.lblGuidedCurrTxt, "lblGuidedCurrTxt");
            this.lblGuidedCurrTxt.Name = "lblGuidedCurrTxt";
            // 
            // lblUnguidedClosed
            // 
            resources.ApplyResources(this.lblUnguidedClosed, "lblUnguidedClosed");
            this.lblUnguidedClosed.Name = "lblUnguidedClosed";
            // 
            // lblGuidedCurrImage
            // 
            this.lblGuidedCurrImage.BackColor = System.Drawing.Color.LightBlue;
            this.lblGuidedCurrImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblGuidedCurrImage.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.lblGuidedCurrImage, "lblGuidedCurrImage");
            this.lblGuidedCurrImage.Name = "lblGuidedCurrImage";
            // 
            // lblUnguidedOpen
            // 
            resources.ApplyResources(this.lblUnguidedOpen, "lblUnguidedOpen");
            this.lblUnguidedOpen.Name = "lblUnguidedOpen";
            // 
            // lblGuidedCompletedTxt
            // 
            resources.ApplyResources(this.lblGuidedCompletedTxt, "lblGuidedCompletedTxt");
            this.lblGuidedCompletedTxt.Name = "lblGuidedCompletedTxt";
            // 
            // lblGuidedUnProcesdImage
            // 
            this.lblGuidedUnProcesdImage.BackColor = System.Drawing.Color.OrangeRed;
            this.lblGuidedUnProcesdImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.lblGuidedUnProcesdImage, "lblGuidedUnProcesdImage");
            this.lblGuidedUnProcesdImage.Name = "lblGuidedUnProcesdImage";
            // 
            // lblGuidedCompletdImg
            // 
            this.lblGuidedCompletdImg.BackColor = System.Drawing.Color.DarkRed;
            this.lblGuidedCompletdImg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.lblGuidedCompletdImg, "lblGuidedCompletdImg");
            this.lblGuidedCompletdImg.Name = "lblGuidedCompletdImg";
            // 
            // lblWorkflowTab
            // 
            resources.ApplyResources(this.lblWorkflowTab, "lblWorkflowTab");
            this.lblWorkflowTab.Name = "lblWorkflowTab";
            // 
            // afWFPreview
            // 
            resources.ApplyResources(this.afWFPreview, "afWFPreview");
            this.afWFPreview.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.afWFPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.afWFPreview.CanChangeDst = false;
            this.afWFPreview.CanChangeOrg = false;
            this.afWFPreview.CanDrawLink = false;
            this.afWFPreview.CanDrawNode = false;
            this.afWFPreview.CanLabelEdit = false;
            this.afWFPreview.CanMoveNode = false;
            this.afWFPreview.CanMultiLink = false;
            this.afWFPreview.CanReflexLink = false;
            this.afWFPreview.CanSizeNode = false;
            this.afWFPreview.CanStretchLink = false;
            this.afWFPreview.MultiSel = false;
            this.afWFPreview.Name = "afWFPreview";
            this.afWFPreview.PageUnit = System.Drawing.GraphicsUnit.Pixel;
            this.afWFPreview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.afWFPreview_MouseDown);
            // 
            // chkViewStageLegends
            // 
            resources.ApplyResources(this.chkViewStageLegends, "chkViewStageLegends");
            this.chkViewStageLegends.Name = "chkViewStageLegends";
            this.chkViewStageLegends.Tag = "View Stage Legends options";
            this.chkViewStageLegends.UseVisualStyleBackColor = true;
            this.chkViewStageLegends.CheckedChanged += new System.EventHandler(this.chkViewStageLegends_CheckedChanged);
            // 
            // chkViewStageUser
            // 
            resources.ApplyResources(this.chkViewStageUser, "chkViewStageUser");
            this.chkViewStageUser.Name = "chkViewStageUser";
            this.chkViewStageUser.Tag = "Shows the resources in each stage";
            this.chkViewStageUser.UseVisualStyleBackColor = true;
            this.chkViewStageUser.CheckedChanged += new System.EventHandler(this.chkViewStageUser_CheckedChanged);
            // 
            // pnlWfTeam
            // 
            this.pnlWfTeam.Controls.Add(this.btnWFClear);
            this.pnlWfTeam.Controls.Add(this.btnWFSelect);
            this.pnlWfTeam.Controls.Add(this.txtWF);
            this.pnlWfTeam.Controls.Add(this.lblWorkflow);
            resources.ApplyResources(this.pnlWfTeam, "pnlWfTeam");
            this.pnlWfTeam.Name = "pnlWfTeam";
            // 
            // btnWFClear
            // 
            resources.ApplyResources(this.btnWFClear, "btnWFClear");
            this.btnWFClear.Name = "btnWFClear";
            this.btnWFClear.UseVisualStyleBackColor = true;
            this.btnWFClear.Click += new System.EventHandler(this.btnWFClear_Click);
            // 
            // btnWFSelect
            // 
            resources.ApplyResources(this.btnWFSelect, "btnWFSelect");
            this.btnWFSelect.Name = "btnWFSelect";
            this.btnWFSelect.UseVisualStyleBackColor = true;
            this.btnWFSelect.Click += new System.EventHandler(this.btnWFSelect_Click);
            // 
            // txtWF
            // 
            resources.ApplyResources(this.txtWF, "txtWF");
            this.txtWF.Name = "txtWF";
            this.txtWF.TextChanged += new System.EventHandler(this.txtWF_TextChanged);
            // 
            // lblWorkflow
            // 
            resources.ApplyResources(this.lblWorkflow, "lblWorkflow");
            this.lblWorkflow.Name = "lblWorkflow";
            // 
            // pnlOptions
            // 
            this.pnlOptions.Controls.Add(this.lklShowWorkflow);
            this.pnlOptions.Controls.Add(this.btnNext);
            this.pnlOptions.Controls.Add(this.lblShowLegends);
            this.pnlOptions.Controls.Add(this.btnPrevious);
            this.pnlOptions.Controls.Add(this.label22);
            this.pnlOptions.Controls.Add(this.ztZoom);
            resources.ApplyResources(this.pnlOptions, "pnlOptions");
            this.pnlOptions.Name = "pnlOptions";
            // 
            // lklShowWorkflow
            // 
            resources.ApplyResources(this.lklShowWorkflow, "lklShowWorkflow");
            this.lklShowWorkflow.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lklShowWorkflow.LinkColor = System.Drawing.Color.Blue;
            this.lklShowWorkflow.Name = "lklShowWorkflow";
            this.lklShowWorkflow.TabStop = true;
            this.lklShowWorkflow.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklShowWorkflow_LinkClicked);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lblShowLegends
            // 
            resources.ApplyResources(this.lblShowLegends, "lblShowLegends");
            this.lblShowLegends.Name = "lblShowLegends";
            this.lblShowLegends.Click += new System.EventHandler(this.lblShowLegends_Click);
            // 
            // btnPrevious
            // 
            resources.ApplyResources(this.btnPrevious, "btnPrevious");
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // ztZoom
            // 
            resources.ApplyResources(this.ztZoom, "ztZoom");
            this.ztZoom.Name = "ztZoom";
            this.ztZoom.Properties.Maximum = 200;
            this.ztZoom.Properties.Middle = 5;
            this.ztZoom.Properties.Minimum = 10;
            this.ztZoom.Properties.ScrollThumbStyle = DevExpress.XtraEditors.Repository.ScrollThumbStyle.ArrowDownRight;
            this.ztZoom.Value = 100;
            this.ztZoom.ValueChanged += new System.EventHandler(this.ztZoom_ValueChanged);
            // 
            // xtpTaskDetails
            // 
            this.xtpTaskDetails.Controls.Add(this.grdTaskProperties);
            this.xtpTaskDetails.Name = "xtpTaskDetails";
            resources.ApplyResources(this.xtpTaskDetails, "xtpTaskDetails");
            // 
            // grdTaskProperties
            // 
            resources.ApplyResources(this.grdTaskProperties, "grdTaskProperties");
            this.grdTaskProperties.MainView = this.gvTaskDetails;
            this.grdTaskProperties.Name = "grdTaskProperties";
            this.grdTaskProperties.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiButton,
            this.rpiCombo,
            this.rpiNumeric,
            this.rpiIsMileStone,
            this.rpiDate,
            this.rpiText,
            this.rpiCmbYesNo,
            this.rpicboPublish,
            this.rpiIncomingOutgoin,
            this.rpiComboAuto,
            this.rpiIsCustSchedule,
            this.rpiIsDocTask,
            this.rpiMemoEditTaskName,
            this.rpiComboBox,
            this.rpicmbInterval,
            this.rpicmbDistributionType,
            this.rpiCustDate,
            this.rpiIgnoreSummaryWeightage,
            this.rpiComboWrench});
            this.grdTaskProperties.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvTaskDetails,
            this.cardView1});
            // 
            // gvTaskDetails
            // 
            this.gvTaskDetails.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn8,
            this.gridColumn9,
            this.gridColumn10,
            this.gridColumn11,
            this.gridColumn12});
            this.gvTaskDetails.GridControl = this.grdTaskProperties;
            this.gvTaskDetails.GroupCount = 1;
            resources.ApplyResources(this.gvTaskDetails, "gvTaskDetails");
            this.gvTaskDetails.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gvTaskDetails.GroupSummary"))), resources.GetString("gvTaskDetails.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gvTaskDetails.GroupSummary2"))), resources.GetString("gvTaskDetails.GroupSummary3"))});
            this.gvTaskDetails.Name = "gvTaskDetails";
            this.gvTaskDetails.OptionsDetail.EnableDetailToolTip = true;
            this.gvTaskDetails.OptionsFilter.AllowFilterEditor = false;
            this.gvTaskDetails.OptionsMenu.EnableColumnMenu = false;
            this.gvTaskDetails.OptionsMenu.EnableFooterMenu = false;
            this.gvTaskDetails.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvTaskDetails.OptionsView.ShowGroupPanel = false;
            this.gvTaskDetails.RowHeight = 10;
            this.gvTaskDetails.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn8, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gvTaskDetails.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.CustomRowCellEdit);
            this.gvTaskDetails.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gvTaskDetails_ShowingEditor);
            this.gvTaskDetails.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvTaskDetails_FocusedRowChanged);
            this.gvTaskDetails.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvTaskDetails_CellValueChanged);
            // 
            // gridColumn8
            // 
            resources.ApplyResources(this.gridColumn8, "gridColumn8");
            this.gridColumn8.FieldName = "GROUP_NAME";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.AllowEdit = false;
            this.gridColumn8.OptionsColumn.AllowMove = false;
            this.gridColumn8.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn9
            // 
            resources.ApplyResources(this.gridColumn9, "gridColumn9");
            this.gridColumn9.FieldName = "FIELD_DISPLAY_NAME";
            this.gridColumn9.Name = "gridColumn9";
            this.gridColumn9.OptionsColumn.AllowEdit = false;
            this.gridColumn9.OptionsColumn.AllowMove = false;
            this.gridColumn9.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumn9.OptionsColumn.TabStop = false;
            this.gridColumn9.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn9.OptionsFilter.AllowFilter = false;
            this.gridColumn9.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Equals;
            // 
            // gridColumn10
            // 
            this.gridColumn10.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn10.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn10, "gridColumn10");
            this.gridColumn10.FieldName = "VALUE";
            this.gridColumn10.Name = "gridColumn10";
            this.gridColumn10.OptionsColumn.AllowMove = false;
            this.gridColumn10.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumn10.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn10.OptionsFilter.AllowFilter = false;
            // 
            // gridColumn11
            // 
            resources.ApplyResources(this.gridColumn11, "gridColumn11");
            this.gridColumn11.FieldName = "FIELD_NAME";
            this.gridColumn11.Name = "gridColumn11";
            this.gridColumn11.OptionsColumn.AllowEdit = false;
            this.gridColumn11.OptionsColumn.AllowFocus = false;
            this.gridColumn11.OptionsColumn.AllowMove = false;
            this.gridColumn11.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn12
            // 
            resources.ApplyResources(this.gridColumn12, "gridColumn12");
            this.gridColumn12.FieldName = "KEY_FIELD";
            this.gridColumn12.Name = "gridColumn12";
            this.gridColumn12.OptionsColumn.AllowMove = false;
            // 
            // rpiButton
            // 
            resources.ApplyResources(this.rpiButton, "rpiButton");
            this.rpiButton.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiButton.Buttons"))), resources.GetString("rpiButton.Buttons1"), ((int)(resources.GetObject("rpiButton.Buttons2"))), ((bool)(resources.GetObject("rpiButton.Buttons3"))), ((bool)(resources.GetObject("rpiButton.Buttons4"))), ((bool)(resources.GetObject("rpiButton.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rpiButton.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("rpiButton.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, resources.GetString("rpiButton.Buttons8"), resources.GetObject("rpiButton.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rpiButton.Buttons10"))), ((bool)(resources.GetObject("rpiButton.Buttons11")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiButton.Buttons12"))), resources.GetString("rpiButton.Buttons13"), ((int)(resources.GetObject("rpiButton.Buttons14"))), ((bool)(resources.GetObject("rpiButton.Buttons15"))), ((bool)(resources.GetObject("rpiButton.Buttons16"))), ((bool)(resources.GetObject("rpiButton.Buttons17"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rpiButton.Buttons18"))), ((System.Drawing.Image)(resources.GetObject("rpiButton.Buttons19"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, resources.GetString("rpiButton.Buttons20"), resources.GetObject("rpiButton.Buttons21"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rpiButton.Buttons22"))), ((bool)(resources.GetObject("rpiButton.Buttons23"))))});
            this.rpiButton.Name = "rpiButton";
            this.rpiButton.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiButton_ButtonClick);
            // 
            // rpiCombo
            // 
            resources.ApplyResources(this.rpiCombo, "rpiCombo");
            this.rpiCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCombo.Buttons"))))});
            this.rpiCombo.DropDownRows = 50;
            this.rpiCombo.Name = "rpiCombo";
            this.rpiCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.rpiCombo.SelectedValueChanged += new System.EventHandler(this.rpiCombo_SelectedValueChanged);
            // 
            // rpiNumeric
            // 
            resources.ApplyResources(this.rpiNumeric, "rpiNumeric");
            this.rpiNumeric.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiNumeric.IsFloatValue = false;
            this.rpiNumeric.Mask.EditMask = resources.GetString("rpiNumeric.Mask.EditMask");
            this.rpiNumeric.Name = "rpiNumeric";
            // 
            // rpiIsMileStone
            // 
            resources.ApplyResources(this.rpiIsMileStone, "rpiIsMileStone");
            this.rpiIsMileStone.Name = "rpiIsMileStone";
            this.rpiIsMileStone.ValueChecked = "1";
            this.rpiIsMileStone.ValueUnchecked = "0";
            // 
            // rpiDate
            // 
            resources.ApplyResources(this.rpiDate, "rpiDate");
            this.rpiDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiDate.Buttons"))))});
            this.rpiDate.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiDate.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.rpiDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rpiDate.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.rpiDate.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rpiDate.Mask.EditMask = resources.GetString("rpiDate.Mask.EditMask");
            this.rpiDate.Name = "rpiDate";
            this.rpiDate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.rpiDate_EditValueChanging);
            this.rpiDate.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rpiDate_ParseEditValue);
            // 
            // rpiText
            // 
            resources.ApplyResources(this.rpiText, "rpiText");
            this.rpiText.Name = "rpiText";
            this.rpiText.EditValueChanged += new System.EventHandler(this.rpiText_EditValueChanged);
            // 
            // rpiCmbYesNo
            // 
            resources.ApplyResources(this.rpiCmbYesNo, "rpiCmbYesNo");
            this.rpiCmbYesNo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCmbYesNo.Buttons"))))});
            this.rpiCmbYesNo.Items.AddRange(new object[] {
            resources.GetString("rpiCmbYesNo.Items"),
            resources.GetString("rpiCmbYesNo.Items1")});
            this.rpiCmbYesNo.Name = "rpiCmbYesNo";
            this.rpiCmbYesNo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // rpicboPublish
            // 
            resources.ApplyResources(this.rpicboPublish, "rpicboPublish");
            this.rpicboPublish.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpicboPublish.Buttons"))))});
            this.rpicboPublish.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicboPublish.Items"), resources.GetObject("rpicboPublish.Items1"), ((int)(resources.GetObject("rpicboPublish.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicboPublish.Items3"), resources.GetObject("rpicboPublish.Items4"), ((int)(resources.GetObject("rpicboPublish.Items5"))))});
            this.rpicboPublish.Name = "rpicboPublish";
            // 
            // rpiIncomingOutgoin
            // 
            resources.ApplyResources(this.rpiIncomingOutgoin, "rpiIncomingOutgoin");
            this.rpiIncomingOutgoin.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiIncomingOutgoin.Buttons"))))});
            this.rpiIncomingOutgoin.Items.AddRange(new object[] {
            resources.GetString("rpiIncomingOutgoin.Items"),
            resources.GetString("rpiIncomingOutgoin.Items1")});
            this.rpiIncomingOutgoin.Name = "rpiIncomingOutgoin";
            this.rpiIncomingOutgoin.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // rpiComboAuto
            // 
            resources.ApplyResources(this.rpiComboAuto, "rpiComboAuto");
            this.rpiComboAuto.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComboAuto.Buttons"))))});
            this.rpiComboAuto.Name = "rpiComboAuto";
            this.rpiComboAuto.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            // 
            // rpiIsCustSchedule
            // 
            resources.ApplyResources(this.rpiIsCustSchedule, "rpiIsCustSchedule");
            this.rpiIsCustSchedule.Name = "rpiIsCustSchedule";
            this.rpiIsCustSchedule.ValueChecked = "1";
            this.rpiIsCustSchedule.ValueUnchecked = "0";
            // 
            // rpiIsDocTask
            // 
            resources.ApplyResources(this.rpiIsDocTask, "rpiIsDocTask");
            this.rpiIsDocTask.Name = "rpiIsDocTask";
            this.rpiIsDocTask.ValueChecked = "1";
            this.rpiIsDocTask.ValueUnchecked = "0";
            // 
            // rpiMemoEditTaskName
            // 
            resources.ApplyResources(this.rpiMemoEditTaskName, "rpiMemoEditTaskName");
            this.rpiMemoEditTaskName.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiMemoEditTaskName.Buttons"))))});
            this.rpiMemoEditTaskName.Name = "rpiMemoEditTaskName";
            this.rpiMemoEditTaskName.ShowIcon = false;
            // 
            // rpiComboBox
            // 
            resources.ApplyResources(this.rpiComboBox, "rpiComboBox");
            this.rpiComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComboBox.Buttons"))))});
            this.rpiComboBox.Name = "rpiComboBox";
            this.rpiComboBox.SelectedValueChanged += new System.EventHandler(this.rpiComboBox_SelectedValueChanged);
            this.rpiComboBox.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.rpiComboBox_QueryPopUp);
            this.rpiComboBox.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiComboBox_ButtonClick);
            this.rpiComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.rpiComboBox_Validating);
            // 
            // rpicmbInterval
            // 
            resources.ApplyResources(this.rpicmbInterval, "rpicmbInterval");
            this.rpicmbInterval.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpicmbInterval.Buttons"))))});
            this.rpicmbInterval.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicmbInterval.Items"), ((object)(resources.GetString("rpicmbInterval.Items1"))), ((int)(resources.GetObject("rpicmbInterval.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicmbInterval.Items3"), ((object)(resources.GetString("rpicmbInterval.Items4"))), ((int)(resources.GetObject("rpicmbInterval.Items5"))))});
            this.rpicmbInterval.Name = "rpicmbInterval";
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
            // rpiCustDate
            // 
            resources.ApplyResources(this.rpiCustDate, "rpiCustDate");
            this.rpiCustDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCustDate.Buttons"))))});
            this.rpiCustDate.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiCustDate.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.rpiCustDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rpiCustDate.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.rpiCustDate.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rpiCustDate.Mask.EditMask = resources.GetString("rpiCustDate.Mask.EditMask");
            this.rpiCustDate.Name = "rpiCustDate";
            this.rpiCustDate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.rpiCustDate_EditValueChanging);
            this.rpiCustDate.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rpiCustDate_ParseEditValue);
            this.rpiCustDate.Leave += new System.EventHandler(this.rpiCustDate_Leave);
            // 
            // rpiIgnoreSummaryWeightage
            // 
            resources.ApplyResources(this.rpiIgnoreSummaryWeightage, "rpiIgnoreSummaryWeightage");
            this.rpiIgnoreSummaryWeightage.Name = "rpiIgnoreSummaryWeightage";
            this.rpiIgnoreSummaryWeightage.ValueChecked = "1";
            this.rpiIgnoreSummaryWeightage.ValueUnchecked = "0";
            // 
            // rpiComboWrench
            // 
            resources.ApplyResources(this.rpiComboWrench, "rpiComboWrench");
            this.rpiComboWrench.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComboWrench.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComboWrench.Buttons1"))))});
            this.rpiComboWrench.Name = "rpiComboWrench";
        }
    }
}
