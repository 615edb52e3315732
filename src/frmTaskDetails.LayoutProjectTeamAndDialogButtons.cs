/*
 * Sets up the form's tab pages, their tree lists, the document grid and the buttons, then the
 * bottom Save/Apply/OK/Cancel row and form-wide settings; every field it uses must already be
 * constructed before it runs.
 */
#region Assemblies
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraRichEdit;
using DevExpress.XtraTreeList;
using DevExpress.Utils;
using DevExpress.XtraEditors.Popup;
#endregion

namespace WorkBreakdown
{
    /// <summary>
    /// Class to view the Work breakdown details
    /// </summary>
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sizes, positions and texts come from the form's resource file through ApplyResources,
        /// and AcceptButton and CancelButton make Enter and Escape trigger OK and Cancel.
        /// </summary>
        private void InitializeComponentPart7()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTaskDetails));
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn5.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.repMemoeditDesc, "repMemoeditDesc");
            this.repMemoeditDesc.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repMemoeditDesc.Buttons")))});
            this.repMemoeditDesc.Name = "repMemoeditDesc";
            this.repMemoeditDesc.ReadOnly = true;
            this.repMemoeditDesc.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.repMemoeditDesc.ShowIcon = false;
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.FieldName = "LOGIN_NAME";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.gcInternalStDate, "gcInternalStDate");
            this.gcInternalStDate.ColumnEdit = this.ridteIntStDt;
            this.gcInternalStDate.FieldName = "INTR_START_DATE";
            this.gcInternalStDate.Name = "gcInternalStDate";
            resources.ApplyResources(this.gcInternalFinDate, "gcInternalFinDate");
            this.gcInternalFinDate.ColumnEdit = this.ridteIntFinDt;
            this.gcInternalFinDate.FieldName = "INTR_FINISH_DATE";
            this.gcInternalFinDate.Name = "gcInternalFinDate";
            resources.ApplyResources(this.gcDocCreateDate, "gcDocCreateDate");
            this.gcDocCreateDate.ColumnEdit = this.ridteDocDt;
            this.gcDocCreateDate.FieldName = "DOC_CREATED_ON";
            this.gcDocCreateDate.Name = "gcDocCreateDate";
            resources.ApplyResources(this.gcConstraintStDate, "gcConstraintStDate");
            this.gcConstraintStDate.ColumnEdit = this.ridteConstStDt;
            this.gcConstraintStDate.FieldName = "CONSTRAINT_START";
            this.gcConstraintStDate.Name = "gcConstraintStDate";
            resources.ApplyResources(this.gcConstraintFinDate, "gcConstraintFinDate");
            this.gcConstraintFinDate.ColumnEdit = this.ridteConstFinDt;
            this.gcConstraintFinDate.FieldName = "CONSTRAINT_FINISH";
            this.gcConstraintFinDate.Name = "gcConstraintFinDate";
            resources.ApplyResources(this.gcCnstrntCreateBy, "gcCnstrntCreateBy");
            this.gcCnstrntCreateBy.FieldName = "CONSTRAINT_CREATED_BY";
            this.gcCnstrntCreateBy.Name = "gcCnstrntCreateBy";
            resources.ApplyResources(this.gcActualStDateAuto, "gcActualStDateAuto");
            this.gcActualStDateAuto.FieldName = "ACT_START_DATE_MANUAL";
            this.gcActualStDateAuto.Name = "gcActualStDateAuto";
            this.gcActualStDateAuto.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.gcActualFinDateAuto, "gcActualFinDateAuto");
            this.gcActualFinDateAuto.FieldName = "ACT_FINISH_DATE_MANUAL";
            this.gcActualFinDateAuto.Name = "gcActualFinDateAuto";
            this.gcActualFinDateAuto.OptionsColumn.AllowEdit = false;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            resources.ApplyResources(this.rileDocType, "rileDocType");
            this.rileDocType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rileDocType.Buttons")))});
            this.rileDocType.Name = "rileDocType";
            resources.ApplyResources(this.btnTaskResources, "btnTaskResources");
            this.btnTaskResources.Name = "btnTaskResources";
            resources.ApplyResources(this.button10, "button10");
            this.button10.Name = "button10";
            resources.ApplyResources(this.button13, "button13");
            this.button13.Name = "button13";
            this.tpProjectTeam.BackColor = System.Drawing.Color.Transparent;
            this.tpProjectTeam.Controls.Add(this.panel17);
            resources.ApplyResources(this.tpProjectTeam, "tpProjectTeam");
            this.tpProjectTeam.Name = "tpProjectTeam";
            this.tpProjectTeam.UseVisualStyleBackColor = true;
            this.panel17.Controls.Add(this.tableLayoutPanel5);
            resources.ApplyResources(this.panel17, "panel17");
            this.panel17.Name = "panel17";
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.label15, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel6, 0, 1);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            resources.ApplyResources(this.tableLayoutPanel6, "tableLayoutPanel6");
            this.tableLayoutPanel6.Controls.Add(this.xtlProjectTeam, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.panel18, 1, 0);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.xtlProjectTeam.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcWBSpermission,
            this.treeListColumn1,
            this.treeListColumn2,
            this.tlcGroup});
            resources.ApplyResources(this.xtlProjectTeam, "xtlProjectTeam");
            this.xtlProjectTeam.Name = "xtlProjectTeam";
            this.xtlProjectTeam.OptionsMenu.EnableColumnMenu = false;
            this.xtlProjectTeam.OptionsMenu.EnableFooterMenu = false;
            this.xtlProjectTeam.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlProjectTeam.OptionsView.ShowFocusedFrame = false;
            this.xtlProjectTeam.OptionsView.ShowRoot = false;
            resources.ApplyResources(this.tlcWBSpermission, "tlcWBSpermission");
            this.tlcWBSpermission.FieldName = "WBS_PERMISSION";
            this.tlcWBSpermission.Name = "tlcWBSpermission";
            this.tlcWBSpermission.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcWBSpermission.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.FieldName = "LOGIN_NAME";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowEdit = false;
            this.treeListColumn1.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn1.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
            this.treeListColumn2.FieldName = "USER_NAME";
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.OptionsColumn.AllowEdit = false;
            this.treeListColumn2.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn2.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcGroup, "tlcGroup");
            this.tlcGroup.FieldName = "GROUP_DESC";
            this.tlcGroup.Name = "tlcGroup";
            this.tlcGroup.OptionsColumn.AllowEdit = false;
            this.tlcGroup.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGroup.OptionsColumn.ShowInCustomizationForm = false;
            this.panel18.Controls.Add(this.btnAddUsers);
            this.panel18.Controls.Add(this.button1);
            this.panel18.Controls.Add(this.btnRemovePrjTeam);
            resources.ApplyResources(this.panel18, "panel18");
            this.panel18.Name = "panel18";
            this.btnAddUsers.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.btnAddUsers, "btnAddUsers");
            this.btnAddUsers.Name = "btnAddUsers";
            this.button1.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.btnRemovePrjTeam.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.btnRemovePrjTeam, "btnRemovePrjTeam");
            this.btnRemovePrjTeam.Name = "btnRemovePrjTeam";
            this.tabPage1.BackColor = System.Drawing.Color.Transparent;
            this.tabPage1.Controls.Add(this.panel19);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.panel19.Controls.Add(this.groupBox3);
            resources.ApplyResources(this.panel19, "panel19");
            this.panel19.Name = "panel19";
            this.groupBox3.Controls.Add(this.txtWBSDescription);
            this.groupBox3.Controls.Add(this.txtWBSCode);
            this.groupBox3.Controls.Add(this.groupBox5);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.label18);
            this.groupBox3.Controls.Add(this.txtRevisionSeries);
            this.groupBox3.Controls.Add(this.label21);
            this.groupBox3.Controls.Add(this.label24);
            this.groupBox3.Controls.Add(this.btnSelectRevSeries);
            this.groupBox3.Controls.Add(this.nudManHourRate);
            this.groupBox3.Controls.Add(this.nudPercentageWork);
            this.groupBox3.Controls.Add(this.nudAgeingDays);
            this.groupBox3.Controls.Add(this.label25);
            this.groupBox3.Controls.Add(this.lblCostPerHr);
            this.groupBox3.Controls.Add(this.label26);
            this.groupBox3.Controls.Add(this.label27);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            resources.ApplyResources(this.txtWBSDescription, "txtWBSDescription");
            this.txtWBSDescription.Name = "txtWBSDescription";
            this.txtWBSDescription.ReadOnly = true;
            resources.ApplyResources(this.txtWBSCode, "txtWBSCode");
            this.txtWBSCode.Name = "txtWBSCode";
            this.txtWBSCode.ReadOnly = true;
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            this.label17.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            this.label18.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            resources.ApplyResources(this.txtRevisionSeries, "txtRevisionSeries");
            this.txtRevisionSeries.Name = "txtRevisionSeries";
            this.txtRevisionSeries.ReadOnly = true;
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            resources.ApplyResources(this.btnSelectRevSeries, "btnSelectRevSeries");
            this.btnSelectRevSeries.Name = "btnSelectRevSeries";
            resources.ApplyResources(this.nudManHourRate, "nudManHourRate");
            this.nudManHourRate.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.nudManHourRate.Name = "nudManHourRate";
            resources.ApplyResources(this.nudPercentageWork, "nudPercentageWork");
            this.nudPercentageWork.Name = "nudPercentageWork";
            resources.ApplyResources(this.nudAgeingDays, "nudAgeingDays");
            this.nudAgeingDays.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.nudAgeingDays.Name = "nudAgeingDays";
            this.label25.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            this.lblCostPerHr.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.lblCostPerHr, "lblCostPerHr");
            this.lblCostPerHr.Name = "lblCostPerHr";
            this.label26.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            this.label27.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            this.tpSystems.BackColor = System.Drawing.Color.Transparent;
            this.tpSystems.Controls.Add(this.tableLayoutPanel7);
            resources.ApplyResources(this.tpSystems, "tpSystems");
            this.tpSystems.Name = "tpSystems";
            this.tpSystems.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
            this.tableLayoutPanel7.Controls.Add(this.label35, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.tableLayoutPanel8, 0, 1);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            resources.ApplyResources(this.label35, "label35");
            this.label35.Name = "label35";
            resources.ApplyResources(this.tableLayoutPanel8, "tableLayoutPanel8");
            this.tableLayoutPanel8.Controls.Add(this.xtlSystem, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.panel20, 1, 0);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.xtlSystem.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn3,
            this.tlcPartDesc,
            this.tlcSystemidentifier,
            this.tlcCode,
            this.tlcGroupDescription,
            this.tlcUOM,
            this.tlcQuantity,
            this.tlcStructureId,
            this.tlcVendorList,
            this.tlcSystemResources});
            resources.ApplyResources(this.xtlSystem, "xtlSystem");
            this.xtlSystem.Name = "xtlSystem";
            this.xtlSystem.OptionsBehavior.Editable = false;
            this.xtlSystem.OptionsMenu.EnableColumnMenu = false;
            this.xtlSystem.OptionsMenu.EnableFooterMenu = false;
            this.xtlSystem.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlSystem.OptionsView.ShowFocusedFrame = false;
            this.xtlSystem.OptionsView.ShowRoot = false;
            resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
            this.treeListColumn3.FieldName = "PART_NO";
            this.treeListColumn3.Name = "treeListColumn3";
            this.treeListColumn3.OptionsColumn.AllowEdit = false;
            this.treeListColumn3.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn3.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcPartDesc, "tlcPartDesc");
            this.tlcPartDesc.FieldName = "DESCRIPTION";
            this.tlcPartDesc.Name = "tlcPartDesc";
            this.tlcPartDesc.OptionsColumn.AllowEdit = false;
            this.tlcPartDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPartDesc.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcSystemidentifier, "tlcSystemidentifier");
            this.tlcSystemidentifier.FieldName = "SI_NO";
            this.tlcSystemidentifier.Name = "tlcSystemidentifier";
            this.tlcSystemidentifier.OptionsColumn.AllowEdit = false;
            this.tlcSystemidentifier.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSystemidentifier.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcCode, "tlcCode");
            this.tlcCode.FieldName = "GROUP_CODE";
            this.tlcCode.Name = "tlcCode";
            this.tlcCode.OptionsColumn.AllowEdit = false;
            this.tlcCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCode.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcGroupDescription, "tlcGroupDescription");
            this.tlcGroupDescription.FieldName = "GROUP_DESC";
            this.tlcGroupDescription.Name = "tlcGroupDescription";
            this.tlcGroupDescription.OptionsColumn.AllowEdit = false;
            this.tlcGroupDescription.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGroupDescription.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcUOM, "tlcUOM");
            this.tlcUOM.FieldName = "UOM";
            this.tlcUOM.Name = "tlcUOM";
            this.tlcUOM.OptionsColumn.AllowEdit = false;
            this.tlcUOM.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcUOM.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcQuantity, "tlcQuantity");
            this.tlcQuantity.FieldName = "QTY";
            this.tlcQuantity.Name = "tlcQuantity";
            this.tlcQuantity.OptionsColumn.AllowEdit = false;
            this.tlcQuantity.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcQuantity.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcStructureId, "tlcStructureId");
            this.tlcStructureId.FieldName = "STRUCTURE_ID";
            this.tlcStructureId.Name = "tlcStructureId";
            this.tlcStructureId.OptionsColumn.AllowEdit = false;
            this.tlcStructureId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcStructureId.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcVendorList, "tlcVendorList");
            this.tlcVendorList.FieldName = "VENDOR_NAME";
            this.tlcVendorList.Name = "tlcVendorList";
            this.tlcVendorList.OptionsColumn.AllowEdit = false;
            this.tlcVendorList.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcVendorList.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcSystemResources, "tlcSystemResources");
            this.tlcSystemResources.FieldName = "SYSTEM_RES";
            this.tlcSystemResources.Name = "tlcSystemResources";
            this.tlcSystemResources.OptionsColumn.AllowEdit = false;
            this.tlcSystemResources.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSystemResources.OptionsColumn.ShowInCustomizationForm = false;
            this.panel20.Controls.Add(this.btnAddSystem);
            this.panel20.Controls.Add(this.btnStructureDetails);
            this.panel20.Controls.Add(this.btnRemoveSystem);
            resources.ApplyResources(this.panel20, "panel20");
            this.panel20.Name = "panel20";
            resources.ApplyResources(this.btnAddSystem, "btnAddSystem");
            this.btnAddSystem.Name = "btnAddSystem";
            resources.ApplyResources(this.btnStructureDetails, "btnStructureDetails");
            this.btnStructureDetails.Name = "btnStructureDetails";
            resources.ApplyResources(this.btnRemoveSystem, "btnRemoveSystem");
            this.btnRemoveSystem.Name = "btnRemoveSystem";
            this.tpTransmittal.BackColor = System.Drawing.Color.Transparent;
            this.tpTransmittal.Controls.Add(this.tableLayoutPanel9);
            resources.ApplyResources(this.tpTransmittal, "tpTransmittal");
            this.tpTransmittal.Name = "tpTransmittal";
            this.tpTransmittal.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.tableLayoutPanel9, "tableLayoutPanel9");
            this.tableLayoutPanel9.Controls.Add(this.label52, 0, 0);
            this.tableLayoutPanel9.Controls.Add(this.tableLayoutPanel10, 0, 1);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            resources.ApplyResources(this.label52, "label52");
            this.label52.Name = "label52";
            resources.ApplyResources(this.tableLayoutPanel10, "tableLayoutPanel10");
            this.tableLayoutPanel10.Controls.Add(this.panel21, 1, 0);
            this.tableLayoutPanel10.Controls.Add(this.xtlTSC, 0, 0);
            this.tableLayoutPanel10.Name = "tableLayoutPanel10";
            this.panel21.Controls.Add(this.btnAddTransmittal);
            this.panel21.Controls.Add(this.btnRemoveTransmittal);
            this.panel21.Controls.Add(this.btnTransDetails);
            resources.ApplyResources(this.panel21, "panel21");
            this.panel21.Name = "panel21";
            resources.ApplyResources(this.btnAddTransmittal, "btnAddTransmittal");
            this.btnAddTransmittal.Name = "btnAddTransmittal";
            resources.ApplyResources(this.btnRemoveTransmittal, "btnRemoveTransmittal");
            this.btnRemoveTransmittal.Name = "btnRemoveTransmittal";
            resources.ApplyResources(this.btnTransDetails, "btnTransDetails");
            this.btnTransDetails.Name = "btnTransDetails";
            this.xtlTSC.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcTransMitalTypeCode,
            this.tlcTransMitalDescription,
            this.tlcSeriesCode,
            this.tlcSeriesIdntifier,
            this.tlcNextTransNumber,
            this.tlcNumberofDigits,
            this.tlcSeparator});
            resources.ApplyResources(this.xtlTSC, "xtlTSC");
            this.xtlTSC.Name = "xtlTSC";
            this.xtlTSC.OptionsBehavior.Editable = false;
            this.xtlTSC.OptionsMenu.EnableColumnMenu = false;
            this.xtlTSC.OptionsMenu.EnableFooterMenu = false;
            this.xtlTSC.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlTSC.OptionsView.ShowFocusedFrame = false;
            this.xtlTSC.OptionsView.ShowRoot = false;
            resources.ApplyResources(this.tlcTransMitalTypeCode, "tlcTransMitalTypeCode");
            this.tlcTransMitalTypeCode.FieldName = "TRANS_TYPE_CODE";
            this.tlcTransMitalTypeCode.Name = "tlcTransMitalTypeCode";
            this.tlcTransMitalTypeCode.OptionsColumn.AllowEdit = false;
            this.tlcTransMitalTypeCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTransMitalTypeCode.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcTransMitalDescription, "tlcTransMitalDescription");
            this.tlcTransMitalDescription.FieldName = "TRANS_DESC";
            this.tlcTransMitalDescription.Name = "tlcTransMitalDescription";
            this.tlcTransMitalDescription.OptionsColumn.AllowEdit = false;
            this.tlcTransMitalDescription.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTransMitalDescription.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcSeriesCode, "tlcSeriesCode");
            this.tlcSeriesCode.FieldName = "TRANS_SERIES";
            this.tlcSeriesCode.Name = "tlcSeriesCode";
            this.tlcSeriesCode.OptionsColumn.AllowEdit = false;
            this.tlcSeriesCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSeriesCode.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcSeriesIdntifier, "tlcSeriesIdntifier");
            this.tlcSeriesIdntifier.FieldName = "SERIES_IDENTIFIER";
            this.tlcSeriesIdntifier.Name = "tlcSeriesIdntifier";
            this.tlcSeriesIdntifier.OptionsColumn.AllowEdit = false;
            this.tlcSeriesIdntifier.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSeriesIdntifier.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcNextTransNumber, "tlcNextTransNumber");
            this.tlcNextTransNumber.FieldName = "NEXT_INTR_NO";
            this.tlcNextTransNumber.Name = "tlcNextTransNumber";
            this.tlcNextTransNumber.OptionsColumn.AllowEdit = false;
            this.tlcNextTransNumber.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcNextTransNumber.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcNumberofDigits, "tlcNumberofDigits");
            this.tlcNumberofDigits.FieldName = "NO_OF_DIGITS";
            this.tlcNumberofDigits.Name = "tlcNumberofDigits";
            this.tlcNumberofDigits.OptionsColumn.AllowEdit = false;
            this.tlcNumberofDigits.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcNumberofDigits.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcSeparator, "tlcSeparator");
            this.tlcSeparator.FieldName = "SEPARATOR";
            this.tlcSeparator.Name = "tlcSeparator";
            this.tlcSeparator.OptionsColumn.AllowEdit = false;
            this.tlcSeparator.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSeparator.OptionsColumn.AllowSize = false;
            this.tlcSeparator.OptionsColumn.ShowInCustomizationForm = false;
            this.tpAM.BackColor = System.Drawing.Color.Transparent;
            this.tpAM.Controls.Add(this.panel22);
            resources.ApplyResources(this.tpAM, "tpAM");
            this.tpAM.Name = "tpAM";
            this.tpAM.UseVisualStyleBackColor = true;
            this.panel22.Controls.Add(this.xtlAM);
            resources.ApplyResources(this.panel22, "panel22");
            this.panel22.Name = "panel22";
            this.xtlAM.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcCustomercode,
            this.tlcApprovalCode,
            this.tlcDescription,
            this.treeListColumn4,
            this.tlcFirstAnticipated,
            this.tlcCustomerApprovalCode,
            this.tlcRevisionRequired});
            resources.ApplyResources(this.xtlAM, "xtlAM");
            this.xtlAM.Name = "xtlAM";
            this.xtlAM.OptionsMenu.EnableColumnMenu = false;
            this.xtlAM.OptionsMenu.EnableFooterMenu = false;
            this.xtlAM.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlAM.OptionsSelection.MultiSelect = true;
            this.xtlAM.OptionsView.ShowFocusedFrame = false;
            this.xtlAM.OptionsView.ShowRoot = false;
            resources.ApplyResources(this.tlcCustomercode, "tlcCustomercode");
            this.tlcCustomercode.FieldName = "CUSTOMER_CODE";
            this.tlcCustomercode.Name = "tlcCustomercode";
            this.tlcCustomercode.OptionsColumn.AllowMoveToCustomizationForm = false;
            resources.ApplyResources(this.tlcApprovalCode, "tlcApprovalCode");
            this.tlcApprovalCode.FieldName = "APP_STAT_CODE";
            this.tlcApprovalCode.Name = "tlcApprovalCode";
            this.tlcApprovalCode.OptionsColumn.AllowEdit = false;
            this.tlcApprovalCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            resources.ApplyResources(this.tlcDescription, "tlcDescription");
            this.tlcDescription.FieldName = "DESCRIPTION";
            this.tlcDescription.Name = "tlcDescription";
            this.tlcDescription.OptionsColumn.AllowEdit = false;
            this.tlcDescription.OptionsColumn.AllowMoveToCustomizationForm = false;
            resources.ApplyResources(this.treeListColumn4, "treeListColumn4");
            this.treeListColumn4.FieldName = "APPR_PERCENT";
            this.treeListColumn4.Name = "treeListColumn4";
            this.treeListColumn4.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn4.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Integer;
            resources.ApplyResources(this.tlcFirstAnticipated, "tlcFirstAnticipated");
            this.tlcFirstAnticipated.FieldName = "FIRST_ANTICIPATED";
            this.tlcFirstAnticipated.Name = "tlcFirstAnticipated";
            this.tlcFirstAnticipated.OptionsColumn.AllowMoveToCustomizationForm = false;
            resources.ApplyResources(this.tlcCustomerApprovalCode, "tlcCustomerApprovalCode");
            this.tlcCustomerApprovalCode.FieldName = "CLIENT_CODE";
            this.tlcCustomerApprovalCode.Name = "tlcCustomerApprovalCode";
            this.tlcCustomerApprovalCode.OptionsColumn.AllowEdit = false;
            this.tlcCustomerApprovalCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCustomerApprovalCode.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            resources.ApplyResources(this.tlcRevisionRequired, "tlcRevisionRequired");
            this.tlcRevisionRequired.FieldName = "REVISION_REQUIRED";
            this.tlcRevisionRequired.Name = "tlcRevisionRequired";
            this.tpBoards.BackColor = System.Drawing.Color.Transparent;
            this.tpBoards.Controls.Add(this.tableLayoutPanel11);
            resources.ApplyResources(this.tpBoards, "tpBoards");
            this.tpBoards.Name = "tpBoards";
            this.tpBoards.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.tableLayoutPanel11, "tableLayoutPanel11");
            this.tableLayoutPanel11.Controls.Add(this.label53, 0, 0);
            this.tableLayoutPanel11.Controls.Add(this.tableLayoutPanel12, 0, 1);
            this.tableLayoutPanel11.Name = "tableLayoutPanel11";
            resources.ApplyResources(this.label53, "label53");
            this.label53.Name = "label53";
            resources.ApplyResources(this.tableLayoutPanel12, "tableLayoutPanel12");
            this.tableLayoutPanel12.Controls.Add(this.xtlBoard, 0, 0);
            this.tableLayoutPanel12.Controls.Add(this.panel23, 1, 0);
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            this.xtlBoard.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcBoardName,
            this.tlcNextSerialNumber});
            resources.ApplyResources(this.xtlBoard, "xtlBoard");
            this.xtlBoard.Name = "xtlBoard";
            this.xtlBoard.OptionsBehavior.Editable = false;
            this.xtlBoard.OptionsMenu.EnableColumnMenu = false;
            this.xtlBoard.OptionsMenu.EnableFooterMenu = false;
            this.xtlBoard.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlBoard.OptionsView.ShowFocusedFrame = false;
            this.xtlBoard.OptionsView.ShowRoot = false;
            resources.ApplyResources(this.tlcBoardName, "tlcBoardName");
            this.tlcBoardName.FieldName = "DESCRIPTION";
            this.tlcBoardName.Name = "tlcBoardName";
            this.tlcBoardName.OptionsColumn.AllowEdit = false;
            this.tlcBoardName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcBoardName.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcNextSerialNumber, "tlcNextSerialNumber");
            this.tlcNextSerialNumber.FieldName = "NEXT_SERIAL_NO";
            this.tlcNextSerialNumber.Name = "tlcNextSerialNumber";
            this.tlcNextSerialNumber.OptionsColumn.AllowEdit = false;
            this.tlcNextSerialNumber.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcNextSerialNumber.OptionsColumn.ShowInCustomizationForm = false;
            this.panel23.Controls.Add(this.btnAddBoard);
            this.panel23.Controls.Add(this.btnBoardDetails);
            this.panel23.Controls.Add(this.btnRemoveBoard);
            resources.ApplyResources(this.panel23, "panel23");
            this.panel23.Name = "panel23";
            resources.ApplyResources(this.btnAddBoard, "btnAddBoard");
            this.btnAddBoard.Name = "btnAddBoard";
            resources.ApplyResources(this.btnBoardDetails, "btnBoardDetails");
            this.btnBoardDetails.Name = "btnBoardDetails";
            resources.ApplyResources(this.btnRemoveBoard, "btnRemoveBoard");
            this.btnRemoveBoard.Name = "btnRemoveBoard";
            this.tabPage2.BackColor = System.Drawing.Color.Transparent;
            this.tabPage2.Controls.Add(this.panel24);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.panel24.Controls.Add(this.gridControl1);
            resources.ApplyResources(this.panel24, "panel24");
            this.panel24.Name = "panel24";
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiImages});
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView,
            this.gridView7,
            this.gridView1,
            this.gridView2,
            this.gridView3,
            this.gridView4,
            this.gridView5,
            this.gridView6});
            this.gridView.Appearance.GroupPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupPanel.BackColor")));
            this.gridView.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gridView.Appearance.GroupRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupRow.BackColor")));
            this.gridView.Appearance.GroupRow.Options.UseBackColor = true;
            this.gridView.Appearance.HeaderPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.HeaderPanel.BackColor")));
            this.gridView.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gdcDocumentCategory,
            this.gdcDocumentType,
            this.gdcDocumentNo,
            this.gdcRevisionNo,
            this.gdcDocumentDescription,
            this.gdcSheetNo,
            this.gdcFile,
            this.gdcFileType,
            this.gdcChekINOUT});
            this.gridView.GridControl = this.gridControl1;
            this.gridView.GroupCount = 2;
            resources.ApplyResources(this.gridView, "gridView");
            this.gridView.Name = "gridView";
            this.gridView.OptionsMenu.EnableColumnMenu = false;
            this.gridView.OptionsMenu.EnableFooterMenu = false;
            this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gdcDocumentCategory, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gdcDocumentType, DevExpress.Data.ColumnSortOrder.Ascending)});
            resources.ApplyResources(this.gdcDocumentCategory, "gdcDocumentCategory");
            this.gdcDocumentCategory.FieldName = "CATE_DESC";
            this.gdcDocumentCategory.Name = "gdcDocumentCategory";
            this.gdcDocumentCategory.OptionsColumn.AllowEdit = false;
            this.gdcDocumentCategory.OptionsColumn.AllowMove = false;
            this.gdcDocumentCategory.OptionsColumn.ShowInCustomizationForm = false;
            this.gdcDocumentCategory.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.gdcDocumentType, "gdcDocumentType");
            this.gdcDocumentType.FieldName = "DESCR";
            this.gdcDocumentType.Name = "gdcDocumentType";
            this.gdcDocumentType.OptionsColumn.AllowEdit = false;
            this.gdcDocumentType.OptionsColumn.AllowMove = false;
            this.gdcDocumentType.OptionsColumn.ShowInCustomizationForm = false;
            this.gdcDocumentType.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.gdcDocumentNo, "gdcDocumentNo");
            this.gdcDocumentNo.FieldName = "DOC_NO";
            this.gdcDocumentNo.Name = "gdcDocumentNo";
            this.gdcDocumentNo.OptionsColumn.AllowEdit = false;
            this.gdcDocumentNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gdcDocumentNo.OptionsColumn.AllowMove = false;
            this.gdcDocumentNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gdcDocumentNo.OptionsColumn.ShowInCustomizationForm = false;
            this.gdcDocumentNo.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.gdcRevisionNo, "gdcRevisionNo");
            this.gdcRevisionNo.FieldName = "REVISION_NO";
            this.gdcRevisionNo.Name = "gdcRevisionNo";
            this.gdcRevisionNo.OptionsColumn.AllowEdit = false;
            this.gdcRevisionNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gdcRevisionNo.OptionsColumn.AllowMove = false;
            this.gdcRevisionNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gdcRevisionNo.OptionsColumn.ShowInCustomizationForm = false;
            this.gdcRevisionNo.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.gdcDocumentDescription, "gdcDocumentDescription");
            this.gdcDocumentDescription.FieldName = "DOC_DESCRIPTION";
            this.gdcDocumentDescription.Name = "gdcDocumentDescription";
            this.gdcDocumentDescription.OptionsColumn.AllowEdit = false;
            this.gdcDocumentDescription.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gdcDocumentDescription.OptionsColumn.AllowMove = false;
            this.gdcDocumentDescription.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gdcDocumentDescription.OptionsColumn.ShowInCustomizationForm = false;
            this.gdcDocumentDescription.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.gdcSheetNo, "gdcSheetNo");
            this.gdcSheetNo.FieldName = "SHEET_NO";
            this.gdcSheetNo.Name = "gdcSheetNo";
            this.gdcSheetNo.OptionsColumn.AllowEdit = false;
            this.gdcSheetNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gdcSheetNo.OptionsColumn.AllowMove = false;
            this.gdcSheetNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gdcSheetNo.OptionsColumn.ShowInCustomizationForm = false;
            this.gdcSheetNo.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.gdcFile, "gdcFile");
            this.gdcFile.FieldName = "ORIGINAL_F_NAME";
            this.gdcFile.Name = "gdcFile";
            this.gdcFile.OptionsColumn.AllowEdit = false;
            this.gdcFile.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gdcFile.OptionsColumn.AllowMove = false;
            this.gdcFile.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gdcFile.OptionsColumn.ShowInCustomizationForm = false;
            this.gdcFile.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.gdcFileType, "gdcFileType");
            this.gdcFileType.ColumnEdit = this.rpiImages;
            this.gdcFileType.FieldName = "FILE_TYPE";
            this.gdcFileType.Name = "gdcFileType";
            this.gdcFileType.OptionsColumn.AllowEdit = false;
            this.gdcFileType.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gdcFileType.OptionsColumn.AllowMove = false;
            this.gdcFileType.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gdcFileType.OptionsColumn.ShowInCustomizationForm = false;
            this.gdcFileType.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.rpiImages, "rpiImages");
            this.rpiImages.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiImages.Buttons")))});
            this.rpiImages.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiImages.Items"), resources.GetString("rpiImages.Items1"), ((int)(resources.GetObject("rpiImages.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiImages.Items3"), resources.GetString("rpiImages.Items4"), ((int)(resources.GetObject("rpiImages.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiImages.Items6"), resources.GetString("rpiImages.Items7"), ((int)(resources.GetObject("rpiImages.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiImages.Items9"), resources.GetString("rpiImages.Items10"), ((int)(resources.GetObject("rpiImages.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiImages.Items12"), resources.GetString("rpiImages.Items13"), ((int)(resources.GetObject("rpiImages.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiImages.Items15"), resources.GetString("rpiImages.Items16"), ((int)(resources.GetObject("rpiImages.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiImages.Items18"), resources.GetString("rpiImages.Items19"), ((int)(resources.GetObject("rpiImages.Items20")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiImages.Items21"), resources.GetString("rpiImages.Items22"), ((int)(resources.GetObject("rpiImages.Items23")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiImages.Items24"), resources.GetString("rpiImages.Items25"), ((int)(resources.GetObject("rpiImages.Items26")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiImages.Items27"), resources.GetString("rpiImages.Items28"), ((int)(resources.GetObject("rpiImages.Items29")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiImages.Items30"), resources.GetString("rpiImages.Items31"), ((int)(resources.GetObject("rpiImages.Items32")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiImages.Items33"), resources.GetString("rpiImages.Items34"), ((int)(resources.GetObject("rpiImages.Items35")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiImages.Items36"), resources.GetString("rpiImages.Items37"), ((int)(resources.GetObject("rpiImages.Items38")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiImages.Items39"), resources.GetString("rpiImages.Items40"), ((int)(resources.GetObject("rpiImages.Items41")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiImages.Items42"), resources.GetString("rpiImages.Items43"), ((int)(resources.GetObject("rpiImages.Items44")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiImages.Items45"), resources.GetString("rpiImages.Items46"), ((int)(resources.GetObject("rpiImages.Items47")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiImages.Items48"), resources.GetString("rpiImages.Items49"), ((int)(resources.GetObject("rpiImages.Items50"))))});
            this.rpiImages.Name = "rpiImages";
            resources.ApplyResources(this.gdcChekINOUT, "gdcChekINOUT");
            this.gdcChekINOUT.FieldName = "CHECK_INOUT";
            this.gdcChekINOUT.Name = "gdcChekINOUT";
            this.gdcChekINOUT.OptionsColumn.AllowEdit = false;
            this.gdcChekINOUT.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gdcChekINOUT.OptionsColumn.AllowMove = false;
            this.gdcChekINOUT.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gdcChekINOUT.OptionsColumn.ShowInCustomizationForm = false;
            this.gdcChekINOUT.OptionsFilter.AllowFilter = false;
            this.gridView7.GridControl = this.gridControl1;
            this.gridView7.Name = "gridView7";
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView2.GridControl = this.gridControl1;
            this.gridView2.Name = "gridView2";
            this.gridView3.GridControl = this.gridControl1;
            this.gridView3.Name = "gridView3";
            this.gridView4.GridControl = this.gridControl1;
            this.gridView4.Name = "gridView4";
            this.gridView5.GridControl = this.gridControl1;
            this.gridView5.Name = "gridView5";
            this.gridView6.GridControl = this.gridControl1;
            this.gridView6.Name = "gridView6";
            this.tpReference.BackColor = System.Drawing.Color.Transparent;
            this.tpReference.Controls.Add(this.tableLayoutPanel13);
            resources.ApplyResources(this.tpReference, "tpReference");
            this.tpReference.Name = "tpReference";
            this.tpReference.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.tableLayoutPanel13, "tableLayoutPanel13");
            this.tableLayoutPanel13.Controls.Add(this.tableLayoutPanel14, 0, 0);
            this.tableLayoutPanel13.Controls.Add(this.tableLayoutPanel16, 1, 0);
            this.tableLayoutPanel13.Name = "tableLayoutPanel13";
            resources.ApplyResources(this.tableLayoutPanel14, "tableLayoutPanel14");
            this.tableLayoutPanel14.Controls.Add(this.label54, 0, 0);
            this.tableLayoutPanel14.Controls.Add(this.tableLayoutPanel15, 0, 1);
            this.tableLayoutPanel14.Name = "tableLayoutPanel14";
            resources.ApplyResources(this.label54, "label54");
            this.label54.Name = "label54";
            resources.ApplyResources(this.tableLayoutPanel15, "tableLayoutPanel15");
            this.tableLayoutPanel15.Controls.Add(this.panel25, 1, 0);
            this.tableLayoutPanel15.Controls.Add(this.xtlRO, 0, 0);
            this.tableLayoutPanel15.Name = "tableLayoutPanel15";
            this.panel25.Controls.Add(this.btnAdd);
            this.panel25.Controls.Add(this.btnDelete);
            this.panel25.Controls.Add(this.btnGoto);
            resources.ApplyResources(this.panel25, "panel25");
            this.panel25.Name = "panel25";
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            resources.ApplyResources(this.btnGoto, "btnGoto");
            this.btnGoto.Name = "btnGoto";
            this.xtlRO.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcRefOrderNo,
            this.tlcOrderName});
            resources.ApplyResources(this.xtlRO, "xtlRO");
            this.xtlRO.Name = "xtlRO";
            this.xtlRO.OptionsBehavior.Editable = false;
            this.xtlRO.OptionsMenu.EnableColumnMenu = false;
            this.xtlRO.OptionsMenu.EnableFooterMenu = false;
            this.xtlRO.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlRO.OptionsView.ShowFocusedFrame = false;
            this.xtlRO.OptionsView.ShowRoot = false;
            resources.ApplyResources(this.tlcRefOrderNo, "tlcRefOrderNo");
            this.tlcRefOrderNo.FieldName = "ORDER_NO";
            this.tlcRefOrderNo.Name = "tlcRefOrderNo";
            this.tlcRefOrderNo.OptionsColumn.AllowEdit = false;
            this.tlcRefOrderNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcRefOrderNo.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcOrderName, "tlcOrderName");
            this.tlcOrderName.FieldName = "ORDER_NAME";
            this.tlcOrderName.Name = "tlcOrderName";
            this.tlcOrderName.OptionsColumn.AllowEdit = false;
            this.tlcOrderName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcOrderName.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tableLayoutPanel16, "tableLayoutPanel16");
            this.tableLayoutPanel16.Controls.Add(this.tableLayoutPanel17, 0, 1);
            this.tableLayoutPanel16.Controls.Add(this.label55, 0, 0);
            this.tableLayoutPanel16.Name = "tableLayoutPanel16";
            resources.ApplyResources(this.tableLayoutPanel17, "tableLayoutPanel17");
            this.tableLayoutPanel17.Controls.Add(this.xtlRefO, 0, 0);
            this.tableLayoutPanel17.Controls.Add(this.panel26, 1, 0);
            this.tableLayoutPanel17.Name = "tableLayoutPanel17";
            this.xtlRefO.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcOrderNo,
            this.tlcOrderDesc});
            resources.ApplyResources(this.xtlRefO, "xtlRefO");
            this.xtlRefO.Name = "xtlRefO";
            this.xtlRefO.OptionsBehavior.Editable = false;
            this.xtlRefO.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlRefO.OptionsView.ShowFocusedFrame = false;
            this.xtlRefO.OptionsView.ShowRoot = false;
            resources.ApplyResources(this.tlcOrderNo, "tlcOrderNo");
            this.tlcOrderNo.FieldName = "ORDER_NO";
            this.tlcOrderNo.Name = "tlcOrderNo";
            this.tlcOrderNo.OptionsColumn.AllowEdit = false;
            this.tlcOrderNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            resources.ApplyResources(this.tlcOrderDesc, "tlcOrderDesc");
            this.tlcOrderDesc.FieldName = "ORDER_NAME";
            this.tlcOrderDesc.Name = "tlcOrderDesc";
            this.tlcOrderDesc.OptionsColumn.AllowEdit = false;
            this.tlcOrderDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.panel26.Controls.Add(this.btnGotoNew);
            resources.ApplyResources(this.panel26, "panel26");
            this.panel26.Name = "panel26";
            resources.ApplyResources(this.btnGotoNew, "btnGotoNew");
            this.btnGotoNew.Name = "btnGotoNew";
            resources.ApplyResources(this.label55, "label55");
            this.label55.Name = "label55";
            this.tabPage3.BackColor = System.Drawing.Color.Transparent;
            this.tabPage3.Controls.Add(this.panel27);
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            this.panel27.Controls.Add(this.txtNotes);
            resources.ApplyResources(this.panel27, "panel27");
            this.panel27.Name = "panel27";
            this.txtNotes.AcceptsReturn = true;
            resources.ApplyResources(this.txtNotes, "txtNotes");
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.ReadOnly = true;
            this.imgOtherIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgOtherIcons.ImageStream")));
            this.imgOtherIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imgOtherIcons.Images.SetKeyName(0, "");
            this.imgOtherIcons.Images.SetKeyName(1, "");
            this.imgOtherIcons.Images.SetKeyName(2, "");
            this.imgOtherIcons.Images.SetKeyName(3, "");
            this.imgOtherIcons.Images.SetKeyName(4, "");
            resources.ApplyResources(this.repositoryItemImageComboBox1, "repositoryItemImageComboBox1");
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox1.Buttons")))});
            this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items"), resources.GetString("repositoryItemImageComboBox1.Items1"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items3"), resources.GetString("repositoryItemImageComboBox1.Items4"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items6"), resources.GetString("repositoryItemImageComboBox1.Items7"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items9"), resources.GetString("repositoryItemImageComboBox1.Items10"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items12"), resources.GetString("repositoryItemImageComboBox1.Items13"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items15"), resources.GetString("repositoryItemImageComboBox1.Items16"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items18"), resources.GetString("repositoryItemImageComboBox1.Items19"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items20")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items21"), resources.GetString("repositoryItemImageComboBox1.Items22"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items23")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items24"), resources.GetString("repositoryItemImageComboBox1.Items25"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items26")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items27"), resources.GetString("repositoryItemImageComboBox1.Items28"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items29")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items30"), resources.GetString("repositoryItemImageComboBox1.Items31"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items32")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items33"), resources.GetString("repositoryItemImageComboBox1.Items34"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items35")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items36"), resources.GetString("repositoryItemImageComboBox1.Items37"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items38")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items39"), resources.GetString("repositoryItemImageComboBox1.Items40"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items41")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items42"), resources.GetString("repositoryItemImageComboBox1.Items43"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items44")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items45"), resources.GetString("repositoryItemImageComboBox1.Items46"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items47")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items48"), resources.GetString("repositoryItemImageComboBox1.Items49"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items50"))))});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            this.gridView9.Name = "gridView9";
            this.gridView10.Name = "gridView10";
            this.gridView11.Name = "gridView11";
            this.gridView12.Name = "gridView12";
            this.gridView13.Name = "gridView13";
            this.gridView14.Name = "gridView14";
            this.gridView15.Name = "gridView15";
            this.imgFileTypes.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imgFileTypes, "imgFileTypes");
            this.imgFileTypes.TransparentColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.lblMsg, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnSave, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnCancel, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnOk, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnApply, 3, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            resources.ApplyResources(this.lblMsg, "lblMsg");
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Click += new System.EventHandler(this.lblMsg_Click);
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            this.panel2.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.wrenchServer1.Credentials = null;
            this.wrenchServer1.Url = "http://203.0.113.10/3.12.1.0/EnterpriseService.asmx";
            this.wrenchServer1.UseDefaultCredentials = false;
            this.lists1.Credentials = null;
            this.lists1.Url = "https://portal.example/_vti_bin/Lists.asmx";
            this.lists1.UseDefaultCredentials = false;
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.tableLayoutPanel2);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "frmTaskDetails";
            this.ShowInTaskbar = false;
        }
    }
}
