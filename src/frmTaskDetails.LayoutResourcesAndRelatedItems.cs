/*
 * Sets up part of the form's layout: binds tree list and grid columns to data fields, caps numeric
 * editors, nests the resource and access-user panels, and wires the document grid, its context
 * menu and event handlers.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraTabbedMdi;
using System.Drawing;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList;
using System.Text;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;
using System.ComponentModel;
using DevExpress.XtraGrid;
using Microsoft.Win32;
using WorkflowSupervisor;
using WorkBreakdown;
using System.Threading;
using Timer = System.Windows.Forms.Timer;
using Timesheet;
using Import_Wizard;
using DocGen;
using ActionItem;

namespace WorkBreakdown
{
    public partial class frmTaskDetails :Form
    {
        /// <summary>
        /// The detail level shows gvAttatchemnts only for rows whose data source has a
        /// "DOC_ATTACHMENTS" relation.
        /// </summary>
        void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTaskDetails));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();

            this.rpNewQuantity.ValueChanged += new System.EventHandler(this.rpNewQuantity_ValueChanged);
            // 
            // tlcAchievedQuantity
            // 
            resources.ApplyResources(this.tlcAchievedQuantity, "tlcAchievedQuantity");
            this.tlcAchievedQuantity.FieldName = "ACTUAL_VALUE";
            this.tlcAchievedQuantity.Name = "tlcAchievedQuantity";
            this.tlcAchievedQuantity.OptionsColumn.AllowEdit = false;
            // 
            // tlcPlannedPerc
            // 
            resources.ApplyResources(this.tlcPlannedPerc, "tlcPlannedPerc");
            this.tlcPlannedPerc.FieldName = "CUM_PERCENTAGE_PROGRESS";
            this.tlcPlannedPerc.Name = "tlcPlannedPerc";
            this.tlcPlannedPerc.OptionsColumn.AllowEdit = false;
            // 
            // tlcPercentageProgress
            // 
            resources.ApplyResources(this.tlcPercentageProgress, "tlcPercentageProgress");
            this.tlcPercentageProgress.FieldName = "PERCENTAGE_PROGRESS";
            this.tlcPercentageProgress.Name = "tlcPercentageProgress";
            this.tlcPercentageProgress.OptionsColumn.AllowEdit = false;
            // 
            // tlcForecastQuantity
            // 
            resources.ApplyResources(this.tlcForecastQuantity, "tlcForecastQuantity");
            this.tlcForecastQuantity.ColumnEdit = this.rpiForecastQuantity;
            this.tlcForecastQuantity.FieldName = "FORECASTED_VALUE";
            this.tlcForecastQuantity.Name = "tlcForecastQuantity";
            // 
            // rpiForecastQuantity
            // 
            resources.ApplyResources(this.rpiForecastQuantity, "rpiForecastQuantity");
            this.rpiForecastQuantity.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiForecastQuantity.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.rpiForecastQuantity.Name = "rpiForecastQuantity";
            // 
            // tlcForecastPercentage
            // 
            resources.ApplyResources(this.tlcForecastPercentage, "tlcForecastPercentage");
            this.tlcForecastPercentage.ColumnEdit = this.rpiCumForecastPercent;
            this.tlcForecastPercentage.FieldName = "FORECAST_CUM_PERCENTAGE_PROGRESS";
            this.tlcForecastPercentage.Name = "tlcForecastPercentage";
            this.tlcForecastPercentage.OptionsColumn.AllowEdit = false;
            this.tlcForecastPercentage.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpiCumForecastPercent
            // 
            resources.ApplyResources(this.rpiCumForecastPercent, "rpiCumForecastPercent");
            this.rpiCumForecastPercent.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiCumForecastPercent.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.rpiCumForecastPercent.Name = "rpiCumForecastPercent";
            this.rpiCumForecastPercent.ReadOnly = true;
            // 
            // tlcFPercentage
            // 
            resources.ApplyResources(this.tlcFPercentage, "tlcFPercentage");
            this.tlcFPercentage.FieldName = "FORECASTED_CUM_PERCENTAGE_PROGRESS";
            this.tlcFPercentage.Name = "tlcFPercentage";
            this.tlcFPercentage.OptionsColumn.AllowEdit = false;
            // 
            // tlcOverriddenby
            // 
            resources.ApplyResources(this.tlcOverriddenby, "tlcOverriddenby");
            this.tlcOverriddenby.FieldName = "OVERRIDDEN_BY";
            this.tlcOverriddenby.Name = "tlcOverriddenby";
            this.tlcOverriddenby.OptionsColumn.ReadOnly = true;
            // 
            // tlcOverriddenon
            // 
            resources.ApplyResources(this.tlcOverriddenon, "tlcOverriddenon");
            this.tlcOverriddenon.FieldName = "OVERRIDDEN_ON";
            this.tlcOverriddenon.Name = "tlcOverriddenon";
            this.tlcOverriddenon.OptionsColumn.ReadOnly = true;
            // 
            // tlcEarnedPercentage
            // 
            resources.ApplyResources(this.tlcEarnedPercentage, "tlcEarnedPercentage");
            this.tlcEarnedPercentage.FieldName = "EARNED_PERCENTAGE";
            this.tlcEarnedPercentage.Name = "tlcEarnedPercentage";
            this.tlcEarnedPercentage.OptionsColumn.AllowEdit = false;
            // 
            // tlcRemark
            // 
            resources.ApplyResources(this.tlcRemark, "tlcRemark");
            this.tlcRemark.ColumnEdit = this.rpiRuleRemarks;
            this.tlcRemark.FieldName = "REMARKS";
            this.tlcRemark.Name = "tlcRemark";
            // 
            // rpiRuleRemarks
            // 
            resources.ApplyResources(this.rpiRuleRemarks, "rpiRuleRemarks");
            this.rpiRuleRemarks.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiRuleRemarks.Buttons"))))});
            this.rpiRuleRemarks.MaxLength = 32;
            this.rpiRuleRemarks.Name = "rpiRuleRemarks";
            this.rpiRuleRemarks.ShowIcon = false;
            // 
            // rpidteForCastFinDtAdv
            // 
            resources.ApplyResources(this.rpidteForCastFinDtAdv, "rpidteForCastFinDtAdv");
            this.rpidteForCastFinDtAdv.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpidteForCastFinDtAdv.Buttons"))))});
            this.rpidteForCastFinDtAdv.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpidteForCastFinDtAdv.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.rpidteForCastFinDtAdv.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rpidteForCastFinDtAdv.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.rpidteForCastFinDtAdv.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rpidteForCastFinDtAdv.Mask.EditMask = resources.GetString("rpidteForCastFinDtAdv.Mask.EditMask");
            this.rpidteForCastFinDtAdv.Name = "rpidteForCastFinDtAdv";
            this.rpidteForCastFinDtAdv.EditValueChanged += new System.EventHandler(this.rpidteForCastFinDtAdv_EditValueChanged);
            this.rpidteForCastFinDtAdv.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.rpidteForCastFinDtAdv_EditValueChanging);
            this.rpidteForCastFinDtAdv.Click += new System.EventHandler(this.rpidteForCastFinDtAdv_Click);
            this.rpidteForCastFinDtAdv.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rpidteForCastFinDtAdv_KeyPress);
            this.rpidteForCastFinDtAdv.KeyUp += new System.Windows.Forms.KeyEventHandler(this.rpidteForCastFinDtAdv_KeyUp);
            // 
            // rpibtnLCS
            // 
            resources.ApplyResources(this.rpibtnLCS, "rpibtnLCS");
            this.rpibtnLCS.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpibtnLCS.Name = "rpibtnLCS";
            // 
            // rpibtnASC
            // 
            resources.ApplyResources(this.rpibtnASC, "rpibtnASC");
            this.rpibtnASC.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpibtnASC.Name = "rpibtnASC";
            // 
            // rpiRemark
            // 
            this.rpiRemark.MaxLength = 32;
            this.rpiRemark.Name = "rpiRemark";
            // 
            // panel29
            // 
            this.panel29.Controls.Add(this.panel31);
            this.panel29.Controls.Add(this.btnDown);
            this.panel29.Controls.Add(this.lnkRuleCriteria);
            this.panel29.Controls.Add(this.btnUp);
            this.panel29.Controls.Add(this.cmbRuleSet);
            resources.ApplyResources(this.panel29, "panel29");
            this.panel29.Name = "panel29";
            // 
            // panel31
            // 
            resources.ApplyResources(this.panel31, "panel31");
            this.panel31.Name = "panel31";
            // 
            // btnDown
            // 
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // lnkRuleCriteria
            // 
            resources.ApplyResources(this.lnkRuleCriteria, "lnkRuleCriteria");
            this.lnkRuleCriteria.Name = "lnkRuleCriteria";
            this.lnkRuleCriteria.TabStop = true;
            this.lnkRuleCriteria.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkRuleCriteria_LinkClicked);
            // 
            // btnUp
            // 
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Name = "btnUp";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // cmbRuleSet
            // 
            resources.ApplyResources(this.cmbRuleSet, "cmbRuleSet");
            this.cmbRuleSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRuleSet.DropDownWidth = 250;
            this.cmbRuleSet.Name = "cmbRuleSet";
            this.cmbRuleSet.SelectedIndexChanged += new System.EventHandler(this.cmbRuleSet_SelectedIndexChanged);
            // 
            // xtpResources
            // 
            this.xtpResources.Controls.Add(this.splitContainer3);
            this.xtpResources.Name = "xtpResources";
            resources.ApplyResources(this.xtpResources, "xtpResources");
            // 
            // splitContainer3
            // 
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.panel8);
            this.splitContainer3.Panel1.Controls.Add(this.panel6);
            this.splitContainer3.Panel1.Controls.Add(this.panel4);
            this.splitContainer3.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.panel9);
            this.splitContainer3.Panel2.Controls.Add(this.panel7);
            this.splitContainer3.Panel2.Controls.Add(this.panel5);
            this.splitContainer3.Panel2.Controls.Add(this.panel3);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.xtlTaskResources);
            this.panel8.Controls.Add(this.gcTaskResources);
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Name = "panel8";
            // 
            // xtlTaskResources
            // 
            this.xtlTaskResources.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcUserName,
            this.tlcLoginName,
            this.tlcDuration,
            this.tlcAduration,
            this.tlcPositionCode,
            this.tlcPositionName});
            resources.ApplyResources(this.xtlTaskResources, "xtlTaskResources");
            this.xtlTaskResources.Name = "xtlTaskResources";
            this.xtlTaskResources.OptionsMenu.EnableColumnMenu = false;
            this.xtlTaskResources.OptionsMenu.EnableFooterMenu = false;
            this.xtlTaskResources.OptionsView.ShowRoot = false;
            this.xtlTaskResources.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riseDuration});
            this.xtlTaskResources.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlTaskResources_CellValueChanged);
            // 
            // tlcUserName
            // 
            resources.ApplyResources(this.tlcUserName, "tlcUserName");
            this.tlcUserName.FieldName = "USER_NAME";
            this.tlcUserName.Name = "tlcUserName";
            this.tlcUserName.OptionsColumn.AllowEdit = false;
            this.tlcUserName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcUserName.OptionsColumn.ReadOnly = true;
            this.tlcUserName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLoginName
            // 
            resources.ApplyResources(this.tlcLoginName, "tlcLoginName");
            this.tlcLoginName.FieldName = "LOGIN_NAME";
            this.tlcLoginName.Name = "tlcLoginName";
            this.tlcLoginName.OptionsColumn.AllowEdit = false;
            this.tlcLoginName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLoginName.OptionsColumn.ReadOnly = true;
            this.tlcLoginName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDuration
            // 
            resources.ApplyResources(this.tlcDuration, "tlcDuration");
            this.tlcDuration.ColumnEdit = this.riseDuration;
            this.tlcDuration.FieldName = "DURATION";
            this.tlcDuration.Name = "tlcDuration";
            this.tlcDuration.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDuration.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // riseDuration
            // 
            resources.ApplyResources(this.riseDuration, "riseDuration");
            this.riseDuration.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riseDuration.Mask.EditMask = resources.GetString("riseDuration.Mask.EditMask");
            this.riseDuration.MaxValue = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.riseDuration.Name = "riseDuration";
            // 
            // tlcAduration
            // 
            resources.ApplyResources(this.tlcAduration, "tlcAduration");
            this.tlcAduration.FieldName = "A_DURATION";
            this.tlcAduration.Name = "tlcAduration";
            this.tlcAduration.OptionsColumn.AllowEdit = false;
            this.tlcAduration.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcAduration.OptionsColumn.ReadOnly = true;
            this.tlcAduration.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPositionCode
            // 
            resources.ApplyResources(this.tlcPositionCode, "tlcPositionCode");
            this.tlcPositionCode.FieldName = "POSITION_CODE";
            this.tlcPositionCode.Name = "tlcPositionCode";
            // 
            // tlcPositionName
            // 
            resources.ApplyResources(this.tlcPositionName, "tlcPositionName");
            this.tlcPositionName.FieldName = "POSITION_NAME";
            this.tlcPositionName.Name = "tlcPositionName";
            this.tlcPositionName.OptionsColumn.AllowEdit = false;
            // 
            // gcTaskResources
            // 
            resources.ApplyResources(this.gcTaskResources, "gcTaskResources");
            this.gcTaskResources.MainView = this.gvTaskResources;
            this.gcTaskResources.Name = "gcTaskResources";
            this.gcTaskResources.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvTaskResources});
            // 
            // gvTaskResources
            // 
            this.gvTaskResources.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcLoginName,
            this.gcUserName,
            this.gcDuration,
            this.gcGroupCode,
            this.gcGroupName});
            this.gvTaskResources.GridControl = this.gcTaskResources;
            this.gvTaskResources.Name = "gvTaskResources";
            // 
            // gcLoginName
            // 
            resources.ApplyResources(this.gcLoginName, "gcLoginName");
            this.gcLoginName.FieldName = "LOGIN_NAME";
            this.gcLoginName.Name = "gcLoginName";
            // 
            // gcUserName
            // 
            resources.ApplyResources(this.gcUserName, "gcUserName");
            this.gcUserName.FieldName = "USER_NAME";
            this.gcUserName.Name = "gcUserName";
            // 
            // gcDuration
            // 
            resources.ApplyResources(this.gcDuration, "gcDuration");
            this.gcDuration.FieldName = "DURATION";
            this.gcDuration.Name = "gcDuration";
            // 
            // gcGroupCode
            // 
            resources.ApplyResources(this.gcGroupCode, "gcGroupCode");
            this.gcGroupCode.FieldName = "GROUP_CODE";
            this.gcGroupCode.Name = "gcGroupCode";
            // 
            // gcGroupName
            // 
            resources.ApplyResources(this.gcGroupName, "gcGroupName");
            this.gcGroupName.FieldName = "GROUP_DESC";
            this.gcGroupName.Name = "gcGroupName";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.tableLayoutPanel3);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.btnResources, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.linkLabel1, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // btnResources
            // 
            resources.ApplyResources(this.btnResources, "btnResources");
            this.btnResources.Name = "btnResources";
            this.btnResources.Click += new System.EventHandler(this.btnResources_Click);
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label30);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label30.Name = "label30";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.xtlTaskAccessUsers);
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.Name = "panel9";
            // 
            // xtlTaskAccessUsers
            // 
            this.xtlTaskAccessUsers.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcAUserName,
            this.tlcALoginName});
            resources.ApplyResources(this.xtlTaskAccessUsers, "xtlTaskAccessUsers");
            this.xtlTaskAccessUsers.Name = "xtlTaskAccessUsers";
            this.xtlTaskAccessUsers.OptionsBehavior.Editable = false;
            this.xtlTaskAccessUsers.OptionsMenu.EnableColumnMenu = false;
            this.xtlTaskAccessUsers.OptionsMenu.EnableFooterMenu = false;
            this.xtlTaskAccessUsers.OptionsView.ShowRoot = false;
            // 
            // tlcAUserName
            // 
            resources.ApplyResources(this.tlcAUserName, "tlcAUserName");
            this.tlcAUserName.FieldName = "USER_NAME";
            this.tlcAUserName.Name = "tlcAUserName";
            this.tlcAUserName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcAUserName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcALoginName
            // 
            resources.ApplyResources(this.tlcALoginName, "tlcALoginName");
            this.tlcALoginName.FieldName = "LOGIN_NAME";
            this.tlcALoginName.Name = "tlcALoginName";
            this.tlcALoginName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcALoginName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.tableLayoutPanel4);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.btnAccessUsers, 1, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // btnAccessUsers
            // 
            resources.ApplyResources(this.btnAccessUsers, "btnAccessUsers");
            this.btnAccessUsers.Name = "btnAccessUsers";
            this.btnAccessUsers.Click += new System.EventHandler(this.btnAccessUsers_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.label33);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label33.Name = "label33";
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // xtpRelationship
            // 
            this.xtpRelationship.Controls.Add(this.splitContainer6);
            this.xtpRelationship.Name = "xtpRelationship";
            resources.ApplyResources(this.xtpRelationship, "xtpRelationship");
            // 
            // xtpRelatedItem
            // 
            this.xtpRelatedItem.Controls.Add(this.btnAddRelatedItem);
            this.xtpRelatedItem.Controls.Add(this.panel10);
            this.xtpRelatedItem.Controls.Add(this.lblDragDoc);
            this.xtpRelatedItem.Name = "xtpRelatedItem";
            resources.ApplyResources(this.xtpRelatedItem, "xtpRelatedItem");
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.gdcDoc);
            resources.ApplyResources(this.panel10, "panel10");
            this.panel10.Name = "panel10";
            // 
            // gdcDoc
            // 
            this.gdcDoc.AllowDrop = true;
            this.gdcDoc.ContextMenuStrip = this.cmnuDocs;
            resources.ApplyResources(this.gdcDoc, "gdcDoc");
            gridLevelNode1.LevelTemplate = this.gvAttatchemnts;
            gridLevelNode1.RelationName = "DOC_ATTACHMENTS";
            this.gdcDoc.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gdcDoc.MainView = this.gvMainDoc;
            this.gdcDoc.Name = "gdcDoc";
            this.gdcDoc.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riicDocStatus,
            this.riicFileType,
            this.ripbProgress,
            this.riseWeightage,
            this.riImgCmbo,
            this.riicAssociation});
            this.gdcDoc.ToolTipController = this.toolTipController;
            this.gdcDoc.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvAttatchemnts,
            this.gvMainDoc});
            this.gdcDoc.Click += new System.EventHandler(this.gdcDoc_Click);
            // 
            // cmnuDocs
            // 
            this.cmnuDocs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmnuView,
            this.tsmOpenWith,
            this.cmnuShowDetails,
            this.toolStripSeparator2,
            this.cmnuAdd,
            this.tsmCreateDocumentLink,
            this.cmnuCheckOut,
            this.cmnucheckIn,
            this.cmnuReplace,
            this.cmnuAddReply,
            this.cmnuRelease,
            this.cmnuCopy,
            this.cmnuRemove,
            this.cmnuDelete,
            this.cmnuCopySpecter,
            this.cmnuSendMail,
            this.toolStripSeparator3,
            this.cmnuAttachmentsMain,
            this.tsmAddAttchmentsMain,
            this.toolStripSeparator1,
            this.cmnuAssignWorkflow,
            this.cmnuShowWorkflow,
            this.cmnuFlushWorkflow,
            this.toolStripSeparator4,
            this.cmuUpdateDocDetails,
            this.tsmSetNotification,
            this.cmnuNotification,
            this.toolStripSeparator5,
            this.tsmEditCorrGroupCaption,
            this.cmnuRevise,
            this.toolStripSeparator6,
            this.tsmPartProperties,
            this.tsmViewBom,
            this.tsmBomProperties});
            this.cmnuDocs.Name = "cmnuOrder2";
            resources.ApplyResources(this.cmnuDocs, "cmnuDocs");
            this.cmnuDocs.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuDocs_Opening);
            // 
            // cmnuView
            // 
            this.cmnuView.Name = "cmnuView";
            resources.ApplyResources(this.cmnuView, "cmnuView");
            this.cmnuView.Click += new System.EventHandler(this.cmnuView_Click);
            // 
            // tsmOpenWith
            // 
            this.tsmOpenWith.Name = "tsmOpenWith";
            resources.ApplyResources(this.tsmOpenWith, "tsmOpenWith");
            this.tsmOpenWith.Click += new System.EventHandler(this.tsmOpenWith_Click);
            // 
            // cmnuShowDetails
            // 
            this.cmnuShowDetails.Name = "cmnuShowDetails";
            resources.ApplyResources(this.cmnuShowDetails, "cmnuShowDetails");
            this.cmnuShowDetails.Click += new System.EventHandler(this.cmnuShowDetails_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // cmnuAdd
            // 
            this.cmnuAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.singleCorrespondenceToolStripMenuItem,
            this.multipleCorrespondencesToolStripMenuItem,
            this.referExistingCorrespondenceToolStripMenuItem});
            resources.ApplyResources(this.cmnuAdd, "cmnuAdd");
            this.cmnuAdd.Name = "cmnuAdd";
            this.cmnuAdd.Click += new System.EventHandler(this.cmnuAdd_Click);
            // 
            // singleCorrespondenceToolStripMenuItem
            // 
            this.singleCorrespondenceToolStripMenuItem.Name = "singleCorrespondenceToolStripMenuItem";
            resources.ApplyResources(this.singleCorrespondenceToolStripMenuItem, "singleCorrespondenceToolStripMenuItem");
            this.singleCorrespondenceToolStripMenuItem.Click += new System.EventHandler(this.singleCorrespondenceToolStripMenuItem_Click);
            // 
            // multipleCorrespondencesToolStripMenuItem
            // 
            this.multipleCorrespondencesToolStripMenuItem.Name = "multipleCorrespondencesToolStripMenuItem";
            resources.ApplyResources(this.multipleCorrespondencesToolStripMenuItem, "multipleCorrespondencesToolStripMenuItem");
            this.multipleCorrespondencesToolStripMenuItem.Click += new System.EventHandler(this.multipleCorrespondencesToolStripMenuItem_Click);
            // 
            // referExistingCorrespondenceToolStripMenuItem
            // 
            this.referExistingCorrespondenceToolStripMenuItem.Name = "referExistingCorrespondenceToolStripMenuItem";
            resources.ApplyResources(this.referExistingCorrespondenceToolStripMenuItem, "referExistingCorrespondenceToolStripMenuItem");
            this.referExistingCorrespondenceToolStripMenuItem.Click += new System.EventHandler(this.referExistingCorrespondenceToolStripMenuItem_Click);
            // 
            // tsmCreateDocumentLink
            // 
            this.tsmCreateDocumentLink.Image = global::WorkBreakdown.Properties.Resources.earth_link;
            this.tsmCreateDocumentLink.Name = "tsmCreateDocumentLink";
            resources.ApplyResources(this.tsmCreateDocumentLink, "tsmCreateDocumentLink");
            this.tsmCreateDocumentLink.Click += new System.EventHandler(this.tsmCreateDocumentLink_Click);
            // 
            // cmnuCheckOut
            // 
            this.cmnuCheckOut.Name = "cmnuCheckOut";
            resources.ApplyResources(this.cmnuCheckOut, "cmnuCheckOut");
            this.cmnuCheckOut.Click += new System.EventHandler(this.cmnuCheckOut_Click);
            // 
            // cmnucheckIn
            // 
            this.cmnucheckIn.Name = "cmnucheckIn";
            resources.ApplyResources(this.cmnucheckIn, "cmnucheckIn");
            this.cmnucheckIn.Click += new System.EventHandler(this.cmnucheckIn_Click);
            // 
            // cmnuReplace
            // 
            this.cmnuReplace.Name = "cmnuReplace";
            resources.ApplyResources(this.cmnuReplace, "cmnuReplace");
            this.cmnuReplace.Click += new System.EventHandler(this.cmnuReplace_Click);
            // 
            // cmnuAddReply
            // 
            this.cmnuAddReply.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.exisitingFromWrenchToolStripMenuItem});
            resources.ApplyResources(this.cmnuAddReply, "cmnuAddReply");
            this.cmnuAddReply.Name = "cmnuAddReply";
            this.cmnuAddReply.Click += new System.EventHandler(this.cmnuAddReply_Click);
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            resources.ApplyResources(this.newToolStripMenuItem, "newToolStripMenuItem");
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // exisitingFromWrenchToolStripMenuItem
            // 
            this.exisitingFromWrenchToolStripMenuItem.Name = "exisitingFromWrenchToolStripMenuItem";
            resources.ApplyResources(this.exisitingFromWrenchToolStripMenuItem, "exisitingFromWrenchToolStripMenuItem");
            this.exisitingFromWrenchToolStripMenuItem.Click += new System.EventHandler(this.exisitingFromWrenchToolStripMenuItem_Click);
            // 
            // cmnuRelease
            // 
            this.cmnuRelease.Image = global::WorkBreakdown.Properties.Resources.tsmReleaseDocs_Image;
            this.cmnuRelease.Name = "cmnuRelease";
            resources.ApplyResources(this.cmnuRelease, "cmnuRelease");
            this.cmnuRelease.Click += new System.EventHandler(this.cmnuRelease_Click);
            // 
            // cmnuCopy
            // 
            this.cmnuCopy.Name = "cmnuCopy";
            resources.ApplyResources(this.cmnuCopy, "cmnuCopy");
            this.cmnuCopy.Click += new System.EventHandler(this.cmnuCopy_Click);
            // 
            // cmnuRemove
            // 
            this.cmnuRemove.Name = "cmnuRemove";
            resources.ApplyResources(this.cmnuRemove, "cmnuRemove");
            this.cmnuRemove.Click += new System.EventHandler(this.cmnuRemove_Click);
            // 
            // cmnuDelete
            // 
            this.cmnuDelete.Name = "cmnuDelete";
            resources.ApplyResources(this.cmnuDelete, "cmnuDelete");
            this.cmnuDelete.Click += new System.EventHandler(this.cmnuDelete_Click);
            // 
            // cmnuCopySpecter
            // 
            this.cmnuCopySpecter.Name = "cmnuCopySpecter";
            resources.ApplyResources(this.cmnuCopySpecter, "cmnuCopySpecter");
            this.cmnuCopySpecter.Click += new System.EventHandler(this.cmnuCopySpecter_Click);
            // 
            // cmnuSendMail
            // 
            this.cmnuSendMail.Name = "cmnuSendMail";
            resources.ApplyResources(this.cmnuSendMail, "cmnuSendMail");
            this.cmnuSendMail.Click += new System.EventHandler(this.cmnuSendMail_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // cmnuAttachmentsMain
            // 
            this.cmnuAttachmentsMain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmSpectorFile,
            this.cmnuAttachments,
            this.cmnuComments,
            this.cmnuClientComments,
            this.cmnuMarkups,
            this.cmuSquadcheckcomments,
            this.cmnuReferencedDocument});
            this.cmnuAttachmentsMain.Name = "cmnuAttachmentsMain";
            resources.ApplyResources(this.cmnuAttachmentsMain, "cmnuAttachmentsMain");
            this.cmnuAttachmentsMain.Click += new System.EventHandler(this.cmnuAttachmentsMain_Click);
            // 
            // tsmSpectorFile
            // 
            this.tsmSpectorFile.Name = "tsmSpectorFile";
            resources.ApplyResources(this.tsmSpectorFile, "tsmSpectorFile");
            this.tsmSpectorFile.Click += new System.EventHandler(this.tsmSpectorFile_Click);
            // 
            // cmnuAttachments
            // 
            this.cmnuAttachments.Name = "cmnuAttachments";
            resources.ApplyResources(this.cmnuAttachments, "cmnuAttachments");
            this.cmnuAttachments.Click += new System.EventHandler(this.tsmIAttachments_Click);
            // 
            // cmnuComments
            // 
            this.cmnuComments.Name = "cmnuComments";
            resources.ApplyResources(this.cmnuComments, "cmnuComments");
            this.cmnuComments.Click += new System.EventHandler(this.cmnuComments_Click);
            // 
            // cmnuClientComments
            // 
            this.cmnuClientComments.Name = "cmnuClientComments";
            resources.ApplyResources(this.cmnuClientComments, "cmnuClientComments");
            this.cmnuClientComments.Click += new System.EventHandler(this.cmnuClientComments_Click);
            // 
            // cmnuMarkups
            // 
            this.cmnuMarkups.Name = "cmnuMarkups";
            resources.ApplyResources(this.cmnuMarkups, "cmnuMarkups");
            this.cmnuMarkups.Click += new System.EventHandler(this.cmnuMarkups_Click);
            // 
            // cmuSquadcheckcomments
            // 
            this.cmuSquadcheckcomments.Name = "cmuSquadcheckcomments";
            resources.ApplyResources(this.cmuSquadcheckcomments, "cmuSquadcheckcomments");
            this.cmuSquadcheckcomments.Click += new System.EventHandler(this.cmuSquadcheckcomments_Click);
            // 
            // cmnuReferencedDocument
            // 
            this.cmnuReferencedDocument.Image = global::WorkBreakdown.Properties.Resources.reference11;
            this.cmnuReferencedDocument.Name = "cmnuReferencedDocument";
            resources.ApplyResources(this.cmnuReferencedDocument, "cmnuReferencedDocument");
            this.cmnuReferencedDocument.Click += new System.EventHandler(this.cmnuReferencedDocument_Click);
            // 
            // tsmAddAttchmentsMain
            // 
            this.tsmAddAttchmentsMain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAddSpecter,
            this.tsmAddAttchments,
            this.tsmAddCommentFiles,
            this.tsmAddClientComments,
            this.tsmAddMarkups,
            this.tsmAddSquadCheckComment,
            this.tsmAddReferencedDocument});
            this.tsmAddAttchmentsMain.Name = "tsmAddAttchmentsMain";
            resources.ApplyResources(this.tsmAddAttchmentsMain, "tsmAddAttchmentsMain");
            // 
            // tsmAddSpecter
            // 
            this.tsmAddSpecter.Name = "tsmAddSpecter";
            resources.ApplyResources(this.tsmAddSpecter, "tsmAddSpecter");
            this.tsmAddSpecter.Click += new System.EventHandler(this.tsmAddSpecter_Click);
            // 
            // tsmAddAttchments
            // 
            this.tsmAddAttchments.Name = "tsmAddAttchments";
            resources.ApplyResources(this.tsmAddAttchments, "tsmAddAttchments");
            this.tsmAddAttchments.Click += new System.EventHandler(this.tsmAddAttchments_Click);
            // 
            // tsmAddCommentFiles
            // 
            this.tsmAddCommentFiles.Name = "tsmAddCommentFiles";
            resources.ApplyResources(this.tsmAddCommentFiles, "tsmAddCommentFiles");
            this.tsmAddCommentFiles.Click += new System.EventHandler(this.tsmAddCommentFiles_Click);
            // 
            // tsmAddClientComments
            // 
            this.tsmAddClientComments.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAddClientCommentsNew,
            this.tsmAddClientCommentsExisting});
            resources.ApplyResources(this.tsmAddClientComments, "tsmAddClientComments");
            this.tsmAddClientComments.Name = "tsmAddClientComments";
            // 
            // tsmAddClientCommentsNew
            // 
            this.tsmAddClientCommentsNew.Name = "tsmAddClientCommentsNew";
            resources.ApplyResources(this.tsmAddClientCommentsNew, "tsmAddClientCommentsNew");
            this.tsmAddClientCommentsNew.Click += new System.EventHandler(this.tsmAddClientCommentsNew_Click);
            // 
            // tsmAddClientCommentsExisting
            // 
            this.tsmAddClientCommentsExisting.Name = "tsmAddClientCommentsExisting";
            resources.ApplyResources(this.tsmAddClientCommentsExisting, "tsmAddClientCommentsExisting");
            this.tsmAddClientCommentsExisting.Click += new System.EventHandler(this.tsmAddClientCommentsExisting_Click);
            // 
            // tsmAddMarkups
            // 
            this.tsmAddMarkups.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAddExternalMarkup,
            this.tsmCreateMarkup});
            resources.ApplyResources(this.tsmAddMarkups, "tsmAddMarkups");
            this.tsmAddMarkups.Name = "tsmAddMarkups";
            // 
            // tsmAddExternalMarkup
            // 
            this.tsmAddExternalMarkup.Name = "tsmAddExternalMarkup";
            resources.ApplyResources(this.tsmAddExternalMarkup, "tsmAddExternalMarkup");
            this.tsmAddExternalMarkup.Click += new System.EventHandler(this.tsmAddExternalMarkup_Click);
            // 
            // tsmCreateMarkup
            // 
            this.tsmCreateMarkup.Name = "tsmCreateMarkup";
            resources.ApplyResources(this.tsmCreateMarkup, "tsmCreateMarkup");
            this.tsmCreateMarkup.Click += new System.EventHandler(this.tsmCreateMarkup_Click);
            // 
            // tsmAddSquadCheckComment
            // 
            this.tsmAddSquadCheckComment.Name = "tsmAddSquadCheckComment";
            resources.ApplyResources(this.tsmAddSquadCheckComment, "tsmAddSquadCheckComment");
            this.tsmAddSquadCheckComment.Click += new System.EventHandler(this.tsmAddSquadCheckComment_Click);
            // 
            // tsmAddReferencedDocument
            // 
            this.tsmAddReferencedDocument.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAddReferencedDocumentNew,
            this.tsmAddReferencedDocumentExisting});
            this.tsmAddReferencedDocument.Image = global::WorkBreakdown.Properties.Resources.reference1;
            this.tsmAddReferencedDocument.Name = "tsmAddReferencedDocument";
            resources.ApplyResources(this.tsmAddReferencedDocument, "tsmAddReferencedDocument");
            // 
            // tsmAddReferencedDocumentNew
            // 
            this.tsmAddReferencedDocumentNew.Name = "tsmAddReferencedDocumentNew";
            resources.ApplyResources(this.tsmAddReferencedDocumentNew, "tsmAddReferencedDocumentNew");
            this.tsmAddReferencedDocumentNew.Click += new System.EventHandler(this.tsmAddReferencedDocumentNew_Click);
            // 
            // tsmAddReferencedDocumentExisting
            // 
            this.tsmAddReferencedDocumentExisting.Name = "tsmAddReferencedDocumentExisting";
            resources.ApplyResources(this.tsmAddReferencedDocumentExisting, "tsmAddReferencedDocumentExisting");
            this.tsmAddReferencedDocumentExisting.Click += new System.EventHandler(this.tsmAddReferencedDocumentExisting_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // cmnuAssignWorkflow
            // 
            this.cmnuAssignWorkflow.Name = "cmnuAssignWorkflow";
            resources.ApplyResources(this.cmnuAssignWorkflow, "cmnuAssignWorkflow");
            this.cmnuAssignWorkflow.Click += new System.EventHandler(this.cmnuAssignWorkflow_Click);
            // 
            // cmnuShowWorkflow
            // 
            this.cmnuShowWorkflow.Name = "cmnuShowWorkflow";
            resources.ApplyResources(this.cmnuShowWorkflow, "cmnuShowWorkflow");
            this.cmnuShowWorkflow.Click += new System.EventHandler(this.cmnuShowWorkflow_Click);
            // 
            // cmnuFlushWorkflow
            // 
            this.cmnuFlushWorkflow.Name = "cmnuFlushWorkflow";
            resources.ApplyResources(this.cmnuFlushWorkflow, "cmnuFlushWorkflow");
            this.cmnuFlushWorkflow.Click += new System.EventHandler(this.cmnuFlushWorkflow_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // cmuUpdateDocDetails
            // 
            this.cmuUpdateDocDetails.Name = "cmuUpdateDocDetails";
            resources.ApplyResources(this.cmuUpdateDocDetails, "cmuUpdateDocDetails");
            this.cmuUpdateDocDetails.Click += new System.EventHandler(this.cmuUpdateDocDetails_Click);
            // 
            // tsmSetNotification
            // 
            this.tsmSetNotification.Name = "tsmSetNotification";
            resources.ApplyResources(this.tsmSetNotification, "tsmSetNotification");
            this.tsmSetNotification.Click += new System.EventHandler(this.tsmSetNotification_Click);
            // 
            // cmnuNotification
            // 
            this.cmnuNotification.Name = "cmnuNotification";
            resources.ApplyResources(this.cmnuNotification, "cmnuNotification");
            this.cmnuNotification.Click += new System.EventHandler(this.cmnuNotification_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // tsmEditCorrGroupCaption
            // 
            this.tsmEditCorrGroupCaption.Name = "tsmEditCorrGroupCaption";
            resources.ApplyResources(this.tsmEditCorrGroupCaption, "tsmEditCorrGroupCaption");
            this.tsmEditCorrGroupCaption.Click += new System.EventHandler(this.tsmEditCorrGroupCaption_Click);
            // 
            // cmnuRevise
            // 
            this.cmnuRevise.Name = "cmnuRevise";
            resources.ApplyResources(this.cmnuRevise, "cmnuRevise");
            this.cmnuRevise.Click += new System.EventHandler(this.cmnuRevise_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // tsmPartProperties
            // 
            this.tsmPartProperties.Name = "tsmPartProperties";
            resources.ApplyResources(this.tsmPartProperties, "tsmPartProperties");
            this.tsmPartProperties.Click += new System.EventHandler(this.tsmPartProperties_Click);
            // 
            // tsmViewBom
            // 
            this.tsmViewBom.Name = "tsmViewBom";
            resources.ApplyResources(this.tsmViewBom, "tsmViewBom");
            this.tsmViewBom.Click += new System.EventHandler(this.tsmViewBom_Click);
            // 
            // tsmBomProperties
            // 
            this.tsmBomProperties.Name = "tsmBomProperties";
            resources.ApplyResources(this.tsmBomProperties, "tsmBomProperties");
            this.tsmBomProperties.Click += new System.EventHandler(this.tsmBomProperties_Click);
            // 
            // gvAttatchemnts
            // 
            this.gvAttatchemnts.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcAttachmentObj_Id,
            this.gcAtt_ObjType,
            this.gcAssoFileIcon,
            this.gcAttachment_Desc,
            this.gcAsso_Type,
            this.gcAsso_Purpose,
            this.gcFileName});
            this.gvAttatchemnts.GridControl = this.gdcDoc;
            this.gvAttatchemnts.Name = "gvAttatchemnts";
            this.gvAttatchemnts.OptionsBehavior.Editable = false;
            this.gvAttatchemnts.OptionsMenu.EnableColumnMenu = false;
            this.gvAttatchemnts.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvAttatchemnts.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gvAttatchemnts.OptionsView.ShowGroupPanel = false;
            this.gvAttatchemnts.OptionsView.ShowIndicator = false;
            this.gvAttatchemnts.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.gvAttatchemnts_ShowGridMenu);
            this.gvAttatchemnts.DoubleClick += new System.EventHandler(this.gvAttatchemnts_DoubleClick);
            // 
            // gcAttachmentObj_Id
            // 
            this.gcAttachmentObj_Id.Name = "gcAttachmentObj_Id";
            // 
            // gcAtt_ObjType
            // 
            this.gcAtt_ObjType.Name = "gcAtt_ObjType";
            // 
            // gcAssoFileIcon
            // 
            resources.ApplyResources(this.gcAssoFileIcon, "gcAssoFileIcon");
            this.gcAssoFileIcon.ColumnEdit = this.riImgCmbo;
            this.gcAssoFileIcon.FieldName = "FILE_ICON";
            this.gcAssoFileIcon.MaxWidth = 35;
            this.gcAssoFileIcon.Name = "gcAssoFileIcon";
            this.gcAssoFileIcon.OptionsColumn.AllowMove = false;
            this.gcAssoFileIcon.OptionsColumn.AllowSize = false;
            this.gcAssoFileIcon.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcAssoFileIcon.OptionsFilter.AllowFilter = false;
            // 
            // riImgCmbo
            // 
            resources.ApplyResources(this.riImgCmbo, "riImgCmbo");
            this.riImgCmbo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riImgCmbo.Buttons"))))});
            this.riImgCmbo.Name = "riImgCmbo";
            this.riImgCmbo.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.riImgCmbo.SmallImages = this.imlFileIcons;
            // 
            // imlFileIcons
            // 
            this.imlFileIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imlFileIcons, "imlFileIcons");
            this.imlFileIcons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // gcAttachment_Desc
            // 
            resources.ApplyResources(this.gcAttachment_Desc, "gcAttachment_Desc");
            this.gcAttachment_Desc.FieldName = "DESCRIPTION";
            this.gcAttachment_Desc.Name = "gcAttachment_Desc";
            this.gcAttachment_Desc.OptionsColumn.AllowMove = false;
            this.gcAttachment_Desc.OptionsFilter.AllowFilter = false;
            // 
            // gcAsso_Type
            // 
            resources.ApplyResources(this.gcAsso_Type, "gcAsso_Type");
            this.gcAsso_Type.FieldName = "ASSO_TYPE_STRING";
            this.gcAsso_Type.Name = "gcAsso_Type";
            this.gcAsso_Type.OptionsColumn.AllowMove = false;
            this.gcAsso_Type.OptionsFilter.AllowFilter = false;
            // 
            // gcAsso_Purpose
            // 
            resources.ApplyResources(this.gcAsso_Purpose, "gcAsso_Purpose");
            this.gcAsso_Purpose.FieldName = "ASSOC_PURPOSE";
            this.gcAsso_Purpose.Name = "gcAsso_Purpose";
            this.gcAsso_Purpose.OptionsColumn.AllowMove = false;
            this.gcAsso_Purpose.OptionsFilter.AllowFilter = false;
            // 
            // gcFileName
            // 
            resources.ApplyResources(this.gcFileName, "gcFileName");
            this.gcFileName.FieldName = "ORIGINAL_F_NAME";
            this.gcFileName.Name = "gcFileName";
            this.gcFileName.OptionsColumn.AllowMove = false;
            this.gcFileName.OptionsFilter.AllowFilter = false;
            // 
            // gvMainDoc
            // 
            this.gvMainDoc.Appearance.GroupPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gvMainDoc.Appearance.GroupPanel.BackColor")));
            this.gvMainDoc.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gvMainDoc.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gCDoc_genealogy_string,
            this.gcDOCGenoKey,
            this.gcRefNo,
            this.gcRefDocNo,
            this.gcDescr,
            this.gcPercentage,
            this.gcWeightage,
            this.gcSheetNo,
            this.gcUserRev,
            this.gcLCSRevNo,
            this.gcRevisionNo,
            this.gcObjectType,
            this.gcRelation,
            this.gcCheckInCheckOut,
            this.gcVendorDoc,
            this.gcClientDocNo,
            this.gcProjectId,
            this.GcWbsNAme,
            this.gcFileIcons,
            this.gcAssociationStatus,
            this.gcObject_Id,
            this.gcFileNameDoc});
            this.gvMainDoc.GridControl = this.gdcDoc;
            this.gvMainDoc.GroupCount = 2;
            resources.ApplyResources(this.gvMainDoc, "gvMainDoc");
            this.gvMainDoc.Name = "gvMainDoc";
            this.gvMainDoc.OptionsDetail.ShowDetailTabs = false;
            this.gvMainDoc.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvMainDoc.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvMainDoc.OptionsSelection.MultiSelect = true;
            this.gvMainDoc.OptionsView.ColumnAutoWidth = false;
            this.gvMainDoc.OptionsView.ShowGroupPanel = false;
            this.gvMainDoc.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcObjectType, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcRelation, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gvMainDoc.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gvMainDoc_CustomDrawCell);
            this.gvMainDoc.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvMainDoc_FocusedRowChanged);
            this.gvMainDoc.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvMainDoc_CellValueChanged);
            this.gvMainDoc.DoubleClick += new System.EventHandler(this.gvMainDoc_DoubleClick);
            // 
            // gCDoc_genealogy_string
            // 
            resources.ApplyResources(this.gCDoc_genealogy_string, "gCDoc_genealogy_string");
            this.gCDoc_genealogy_string.FieldName = "DOC_GENEALOGY_STRING";
            this.gCDoc_genealogy_string.Name = "gCDoc_genealogy_string";
            this.gCDoc_genealogy_string.OptionsColumn.AllowEdit = false;
            this.gCDoc_genealogy_string.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gCDoc_genealogy_string.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // gcDOCGenoKey
            // 
            resources.ApplyResources(this.gcDOCGenoKey, "gcDOCGenoKey");
            this.gcDOCGenoKey.FieldName = "DOC_GENO_KEY";
            this.gcDOCGenoKey.Name = "gcDOCGenoKey";
            this.gcDOCGenoKey.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcRefNo
            // 
            resources.ApplyResources(this.gcRefNo, "gcRefNo");
            this.gcRefNo.FieldName = "OBJ_NO";
            this.gcRefNo.Name = "gcRefNo";
            this.gcRefNo.OptionsColumn.AllowEdit = false;
            this.gcRefNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcRefNo.OptionsColumn.AllowMove = false;
            this.gcRefNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcRefNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcRefDocNo
            // 
            resources.ApplyResources(this.gcRefDocNo, "gcRefDocNo");
            this.gcRefDocNo.FieldName = "RES_DOC_NO";
            this.gcRefDocNo.Name = "gcRefDocNo";
            this.gcRefDocNo.OptionsColumn.AllowEdit = false;
            this.gcRefDocNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcRefDocNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // gcDescr
            // 
            resources.ApplyResources(this.gcDescr, "gcDescr");
            this.gcDescr.FieldName = "ITEM_DESCRIPTION";
            this.gcDescr.Name = "gcDescr";
            this.gcDescr.OptionsColumn.AllowEdit = false;
            this.gcDescr.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcDescr.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // gcPercentage
            // 
            resources.ApplyResources(this.gcPercentage, "gcPercentage");
            this.gcPercentage.ColumnEdit = this.ripbProgress;
            this.gcPercentage.FieldName = "PERCENTAGE_PROGRESS";
            this.gcPercentage.Name = "gcPercentage";
            this.gcPercentage.OptionsColumn.AllowEdit = false;
            this.gcPercentage.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcPercentage.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // ripbProgress
            // 
            this.ripbProgress.Name = "ripbProgress";
            this.ripbProgress.ShowTitle = true;
            // 
            // gcWeightage
            // 
            resources.ApplyResources(this.gcWeightage, "gcWeightage");
            this.gcWeightage.ColumnEdit = this.riseWeightage;
            this.gcWeightage.FieldName = "WEIGHTAGE";
            this.gcWeightage.Name = "gcWeightage";
            this.gcWeightage.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcWeightage.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // riseWeightage
            // 
            resources.ApplyResources(this.riseWeightage, "riseWeightage");
            this.riseWeightage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riseWeightage.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.riseWeightage.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.riseWeightage.Name = "riseWeightage";
            // 
            // gcSheetNo
            // 
            resources.ApplyResources(this.gcSheetNo, "gcSheetNo");
            this.gcSheetNo.FieldName = "SHEET_NO";
            this.gcSheetNo.Name = "gcSheetNo";
            this.gcSheetNo.OptionsColumn.AllowEdit = false;
            this.gcSheetNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcSheetNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // gcUserRev
            // 
            resources.ApplyResources(this.gcUserRev, "gcUserRev");
            this.gcUserRev.FieldName = "REV_NO_VALUE";
            this.gcUserRev.Name = "gcUserRev";
            this.gcUserRev.OptionsColumn.AllowEdit = false;
            this.gcUserRev.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcUserRev.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // gcLCSRevNo
            // 
            resources.ApplyResources(this.gcLCSRevNo, "gcLCSRevNo");
            this.gcLCSRevNo.FieldName = "LCS_USER_REV_NO";
            this.gcLCSRevNo.Name = "gcLCSRevNo";
            this.gcLCSRevNo.OptionsColumn.AllowEdit = false;
            this.gcLCSRevNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcLCSRevNo.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gcLCSRevNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // gcRevisionNo
            // 
            resources.ApplyResources(this.gcRevisionNo, "gcRevisionNo");
            this.gcRevisionNo.FieldName = "INT_REV_NO";
            this.gcRevisionNo.Name = "gcRevisionNo";
            this.gcRevisionNo.OptionsColumn.AllowEdit = false;
            this.gcRevisionNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcRevisionNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcRevisionNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcObjectType
            // 
            resources.ApplyResources(this.gcObjectType, "gcObjectType");
            this.gcObjectType.FieldName = "OBJECT_TYPE_DESC";
            this.gcObjectType.Name = "gcObjectType";
            this.gcObjectType.OptionsColumn.AllowEdit = false;
            this.gcObjectType.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcObjectType.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // gcRelation
            // 
            resources.ApplyResources(this.gcRelation, "gcRelation");
            this.gcRelation.FieldName = "LINK_TYPE_DESC";
            this.gcRelation.Name = "gcRelation";
            this.gcRelation.OptionsColumn.AllowEdit = false;
            this.gcRelation.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcRelation.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // gcCheckInCheckOut
            // 
            resources.ApplyResources(this.gcCheckInCheckOut, "gcCheckInCheckOut");
            this.gcCheckInCheckOut.ColumnEdit = this.riicDocStatus;
            this.gcCheckInCheckOut.FieldName = "IN_OUT";
            this.gcCheckInCheckOut.Name = "gcCheckInCheckOut";
            this.gcCheckInCheckOut.OptionsColumn.AllowEdit = false;
            this.gcCheckInCheckOut.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcCheckInCheckOut.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcCheckInCheckOut.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // riicDocStatus
            // 
            resources.ApplyResources(this.riicDocStatus, "riicDocStatus");
            this.riicDocStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicDocStatus.Buttons"))))});
            this.riicDocStatus.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicDocStatus.Items"), ((object)(resources.GetString("riicDocStatus.Items1"))), ((int)(resources.GetObject("riicDocStatus.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicDocStatus.Items3"), ((object)(resources.GetString("riicDocStatus.Items4"))), ((int)(resources.GetObject("riicDocStatus.Items5"))))});
            this.riicDocStatus.Name = "riicDocStatus";
            this.riicDocStatus.SmallImages = this.imlINOUT;
            // 
            // imlINOUT
            // 
            this.imlINOUT.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlINOUT.ImageStream")));
            this.imlINOUT.TransparentColor = System.Drawing.Color.Transparent;
            this.imlINOUT.Images.SetKeyName(0, "files_text.ico");
            this.imlINOUT.Images.SetKeyName(1, "check out.ico");
            this.imlINOUT.Images.SetKeyName(2, "Paste.ico");
            // 
            // gcVendorDoc
            // 
            resources.ApplyResources(this.gcVendorDoc, "gcVendorDoc");
            this.gcVendorDoc.FieldName = "VENDOR_DOC_NO";
            this.gcVendorDoc.Name = "gcVendorDoc";
            this.gcVendorDoc.OptionsColumn.AllowEdit = false;
            this.gcVendorDoc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcVendorDoc.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gcVendorDoc.OptionsColumn.AllowSize = false;
            this.gcVendorDoc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // gcClientDocNo
            // 
            resources.ApplyResources(this.gcClientDocNo, "gcClientDocNo");
            this.gcClientDocNo.FieldName = "CLIENT_DOC_NO";
            this.gcClientDocNo.Name = "gcClientDocNo";
            this.gcClientDocNo.OptionsColumn.AllowEdit = false;
            this.gcClientDocNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcClientDocNo.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gcClientDocNo.OptionsColumn.AllowSize = false;
            this.gcClientDocNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // gcProjectId
            // 
            resources.ApplyResources(this.gcProjectId, "gcProjectId");
            this.gcProjectId.FieldName = "ORDER_NO";
            this.gcProjectId.Name = "gcProjectId";
            this.gcProjectId.OptionsColumn.AllowEdit = false;
            // 
            // GcWbsNAme
            // 
            resources.ApplyResources(this.GcWbsNAme, "GcWbsNAme");
            this.GcWbsNAme.FieldName = "WBS_NAME";
            this.GcWbsNAme.Name = "GcWbsNAme";
            this.GcWbsNAme.OptionsColumn.AllowEdit = false;
            // 
            // gcFileIcons
            // 
            resources.ApplyResources(this.gcFileIcons, "gcFileIcons");
            this.gcFileIcons.ColumnEdit = this.riImgCmbo;
            this.gcFileIcons.FieldName = "FILE_ICONS";
            this.gcFileIcons.Name = "gcFileIcons";
            this.gcFileIcons.OptionsColumn.AllowEdit = false;
            this.gcFileIcons.OptionsColumn.AllowFocus = false;
            this.gcFileIcons.OptionsColumn.AllowMove = false;
            this.gcFileIcons.OptionsFilter.AllowAutoFilter = false;
            this.gcFileIcons.OptionsFilter.AllowFilter = false;
            // 
            // gcAssociationStatus
            // 
            this.gcAssociationStatus.ColumnEdit = this.riicAssociation;
            this.gcAssociationStatus.FieldName = "HAS_FILES_ATTACHED";
            resources.ApplyResources(this.gcAssociationStatus, "gcAssociationStatus");
            this.gcAssociationStatus.Name = "gcAssociationStatus";
            this.gcAssociationStatus.OptionsColumn.AllowEdit = false;
            this.gcAssociationStatus.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcAssociationStatus.OptionsColumn.ShowCaption = false;
            this.gcAssociationStatus.OptionsFilter.AllowAutoFilter = false;
            this.gcAssociationStatus.OptionsFilter.AllowFilter = false;
            // 
            // riicAssociation
            // 
            resources.ApplyResources(this.riicAssociation, "riicAssociation");
            this.riicAssociation.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicAssociation.Buttons"))))});
            this.riicAssociation.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicAssociation.Items"), resources.GetObject("riicAssociation.Items1"), ((int)(resources.GetObject("riicAssociation.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicAssociation.Items3"), resources.GetObject("riicAssociation.Items4"), ((int)(resources.GetObject("riicAssociation.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicAssociation.Items6"), resources.GetObject("riicAssociation.Items7"), ((int)(resources.GetObject("riicAssociation.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicAssociation.Items9"), resources.GetObject("riicAssociation.Items10"), ((int)(resources.GetObject("riicAssociation.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicAssociation.Items12"), resources.GetObject("riicAssociation.Items13"), ((int)(resources.GetObject("riicAssociation.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicAssociation.Items15"), ((object)(resources.GetObject("riicAssociation.Items16"))), ((int)(resources.GetObject("riicAssociation.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicAssociation.Items18"), ((object)(resources.GetObject("riicAssociation.Items19"))), ((int)(resources.GetObject("riicAssociation.Items20"))))});
            this.riicAssociation.Name = "riicAssociation";
            this.riicAssociation.SmallImages = this.imgIcons;
            // 
            // gcObject_Id
            // 
            this.gcObject_Id.FieldName = "OBJECT_ID";
            this.gcObject_Id.Name = "gcObject_Id";
            this.gcObject_Id.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcFileNameDoc
            // 
            resources.ApplyResources(this.gcFileNameDoc, "gcFileNameDoc");
            this.gcFileNameDoc.FieldName = "ORIGINAL_F_NAME";
            this.gcFileNameDoc.Name = "gcFileNameDoc";
            // 
            // riicFileType
            // 
            resources.ApplyResources(this.riicFileType, "riicFileType");
            this.riicFileType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicFileType.Buttons"))))});
            this.riicFileType.Name = "riicFileType";
            // 
            // lblDragDoc
            // 
            this.lblDragDoc.AllowDrop = true;
            this.lblDragDoc.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblDragDoc.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.lblDragDoc, "lblDragDoc");
            this.lblDragDoc.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblDragDoc.Name = "lblDragDoc";
            this.lblDragDoc.DragDrop += new System.Windows.Forms.DragEventHandler(this.lblDragDoc_DragDrop);
            this.lblDragDoc.DragEnter += new System.Windows.Forms.DragEventHandler(this.lblDragDoc_DragEnter);
            // 
            // xtpActionItem
            // 
            this.xtpActionItem.Controls.Add(this.panel28);
            this.xtpActionItem.Name = "xtpActionItem";
            resources.ApplyResources(this.xtpActionItem, "xtpActionItem");
            // 
            // panel28
            // 
            this.panel28.Controls.Add(this.grdActionItem);
            resources.ApplyResources(this.panel28, "panel28");
            this.panel28.Name = "panel28";
            // 
            // grdActionItem
            // 
            this.grdActionItem.AllowDrop = true;
            this.grdActionItem.ContextMenuStrip = this.cmnuActionItem;
            resources.ApplyResources(this.grdActionItem, "grdActionItem");
            this.grdActionItem.MainView = this.gvActionItem;
            this.grdActionItem.Name = "grdActionItem";
            this.grdActionItem.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiMemoEdit,
            this.rpiItemDescription,
            this.rpiActionRequired,
            this.rpiRemarks});
        }
    }
}
