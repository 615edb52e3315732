/*
 * Configures part of the task details form: a property card view grouped and sorted by GROUP_NAME,
 * and a schedule tab whose grid and rule tree use dd-MM-yyyy HH:mm date editors.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using System.Net.Mail;
using Microsoft.Win32;
using Utilities;
using WSecurity;
using System.Text;
using System.Collections.Generic;


namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Only sets properties and handlers on controls it does not create, so those fields must
        /// be constructed before this runs or it throws on null.
        /// </summary>
        void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTaskDetails));
            this.rpiComboWrench.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.rpiComboWrench.SelectedValueChanged += new System.EventHandler(this.rpiComboWrench_SelectedValueChanged);
            this.rpiComboWrench.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.rpiComboWrench_QueryPopUp);
            this.rpiComboWrench.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiComboWrench_ButtonClick);
            this.rpiComboWrench.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rpiComboWrench_KeyDown);

            this.cardView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn13,
            this.gridColumn14,
            this.gridColumn15,
            this.gridColumn16,
            this.gridColumn17});
            this.cardView1.FocusedCardTopFieldIndex = 0;
            this.cardView1.GridControl = this.grdTaskProperties;
            this.cardView1.GroupCount = 1;
            this.cardView1.Name = "cardView1";
            this.cardView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn13, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.cardView1.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
            // 
            // gridColumn13
            // 
            resources.ApplyResources(this.gridColumn13, "gridColumn13");
            this.gridColumn13.FieldName = "GROUP_NAME";
            this.gridColumn13.Name = "gridColumn13";
            this.gridColumn13.OptionsColumn.AllowEdit = false;
            this.gridColumn13.OptionsColumn.AllowMove = false;
            this.gridColumn13.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn14
            // 
            resources.ApplyResources(this.gridColumn14, "gridColumn14");
            this.gridColumn14.FieldName = "FIELD_DESC";
            this.gridColumn14.Name = "gridColumn14";
            this.gridColumn14.OptionsColumn.AllowEdit = false;
            this.gridColumn14.OptionsColumn.AllowMove = false;
            this.gridColumn14.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumn14.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn14.OptionsFilter.AllowFilter = false;
            this.gridColumn14.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Like;
            // 
            // gridColumn15
            // 
            this.gridColumn15.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn15.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn15, "gridColumn15");
            this.gridColumn15.FieldName = "VALUE";
            this.gridColumn15.Name = "gridColumn15";
            this.gridColumn15.OptionsColumn.AllowMove = false;
            this.gridColumn15.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumn15.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn15.OptionsFilter.AllowFilter = false;
            // 
            // gridColumn16
            // 
            resources.ApplyResources(this.gridColumn16, "gridColumn16");
            this.gridColumn16.FieldName = "FIELD_NAME";
            this.gridColumn16.Name = "gridColumn16";
            this.gridColumn16.OptionsColumn.AllowEdit = false;
            this.gridColumn16.OptionsColumn.AllowMove = false;
            this.gridColumn16.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn17
            // 
            resources.ApplyResources(this.gridColumn17, "gridColumn17");
            this.gridColumn17.FieldName = "KEY_FIELD";
            this.gridColumn17.Name = "gridColumn17";
            this.gridColumn17.OptionsColumn.AllowMove = false;

            
            this.xtpSchedule.Controls.Add(this.scScheduleMain);
            this.xtpSchedule.Name = "xtpSchedule";
            resources.ApplyResources(this.xtpSchedule, "xtpSchedule");
            resources.ApplyResources(this.scScheduleMain, "scScheduleMain");
            this.scScheduleMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.scScheduleMain.Name = "scScheduleMain";

            this.scScheduleMain.Panel1.Controls.Add(this.gcSchedule);
            this.scScheduleMain.Panel1.Controls.Add(this.panel30);
            resources.ApplyResources(this.scScheduleMain.Panel1, "scScheduleMain.Panel1");
            this.scScheduleMain.Panel2.Controls.Add(this.splitContainer2);
            this.scScheduleMain.Panel2.Controls.Add(this.panel29);
            resources.ApplyResources(this.scScheduleMain.Panel2, "scScheduleMain.Panel2");
            this.scScheduleMain.TabStop = false;

            resources.ApplyResources(this.gcSchedule, "gcSchedule");
            this.gcSchedule.MainView = this.gvScheduleGen;
            this.gcSchedule.Name = "gcSchedule";
            this.gcSchedule.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ridtePlanStDate,
            this.ridteForecastStDt,
            this.ridteActStDt,
            this.ridtePlanFinDt,
            this.ridteForCastFinDt,
            this.ridteActFinDt,
            this.ridteIntStDt,
            this.ridteIntFinDt,
            this.ridteDocDt,
            this.ridteConstStDt,
            this.ridteConstFinDt,
            this.ridteEarlyStDate,
            this.ridteEarlyFinDate,
            this.ridteLateStDate,
            this.ridteLateFinDate});
            this.gcSchedule.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvScheduleGen});
            this.gvScheduleGen.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcPlanStrDate,
            this.gcPlanFinDate,
            this.gcForcastDate,
            this.gcForecastFinish,
            this.gcActStrDate,
            this.gcActFinDate,
            this.gcEarlyStartDate,
            this.gcEarlyFinishDate,
            this.gcLateStartDate,
            this.gcLateFinishDate,
            this.gcIntStartDate,
            this.gcInstFinDate,
            this.gcDocCreated,
            this.gcConstraintStart,
            this.gcConstraintFinish,
            this.gcManualStart,
            this.gcManualFinish,
            this.gcConstraintCreatedBy});
            this.gvScheduleGen.GridControl = this.gcSchedule;
            this.gvScheduleGen.Name = "gvScheduleGen";
            this.gvScheduleGen.OptionsView.ColumnAutoWidth = false;
            this.gvScheduleGen.OptionsView.ShowGroupPanel = false;
            // 
            // gcPlanStrDate
            // 
            resources.ApplyResources(this.gcPlanStrDate, "gcPlanStrDate");
            this.gcPlanStrDate.ColumnEdit = this.ridtePlanStDate;
            this.gcPlanStrDate.FieldName = "PLAN_START_DATE";
            this.gcPlanStrDate.Name = "gcPlanStrDate";
            // 
            // ridtePlanStDate
            // 
            resources.ApplyResources(this.ridtePlanStDate, "ridtePlanStDate");
            this.ridtePlanStDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ridtePlanStDate.Buttons"))))});
            this.ridtePlanStDate.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ridtePlanStDate.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridtePlanStDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridtePlanStDate.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridtePlanStDate.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridtePlanStDate.Mask.EditMask = resources.GetString("ridtePlanStDate.Mask.EditMask");
            this.ridtePlanStDate.Name = "ridtePlanStDate";
            this.ridtePlanStDate.EditValueChanged += new System.EventHandler(this.ridtePlanStDate_EditValueChanged);
            this.ridtePlanStDate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ridtePlanStDate_EditValueChanging);
            this.ridtePlanStDate.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ridtePlanStDate_ParseEditValue);
            // 
            // gcPlanFinDate
            // 
            resources.ApplyResources(this.gcPlanFinDate, "gcPlanFinDate");
            this.gcPlanFinDate.ColumnEdit = this.ridtePlanFinDt;
            this.gcPlanFinDate.FieldName = "PLAN_FINISH_DATE";
            this.gcPlanFinDate.Name = "gcPlanFinDate";
            // 
            // ridtePlanFinDt
            // 
            resources.ApplyResources(this.ridtePlanFinDt, "ridtePlanFinDt");
            this.ridtePlanFinDt.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ridtePlanFinDt.Buttons"))))});
            this.ridtePlanFinDt.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ridtePlanFinDt.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridtePlanFinDt.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridtePlanFinDt.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridtePlanFinDt.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridtePlanFinDt.Mask.EditMask = resources.GetString("ridtePlanFinDt.Mask.EditMask");
            this.ridtePlanFinDt.Name = "ridtePlanFinDt";
            this.ridtePlanFinDt.EditValueChanged += new System.EventHandler(this.ridtePlanFinDt_EditValueChanged);
            this.ridtePlanFinDt.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ridtePlanFinDt_EditValueChanging);
            this.ridtePlanFinDt.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ridtePlanFinDt_ParseEditValue);
            this.ridtePlanFinDt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ridtePlanFinDt_KeyPress);
            this.ridtePlanFinDt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ridtePlanFinDt_KeyUp);
            // 
            // gcForcastDate
            // 
            resources.ApplyResources(this.gcForcastDate, "gcForcastDate");
            this.gcForcastDate.ColumnEdit = this.ridteForecastStDt;
            this.gcForcastDate.FieldName = "FORECAST_START_DATE";
            this.gcForcastDate.Name = "gcForcastDate";
            // 
            // ridteForecastStDt
            // 
            resources.ApplyResources(this.ridteForecastStDt, "ridteForecastStDt");
            this.ridteForecastStDt.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ridteForecastStDt.Buttons"))))});
            this.ridteForecastStDt.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ridteForecastStDt.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteForecastStDt.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteForecastStDt.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteForecastStDt.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteForecastStDt.Mask.EditMask = resources.GetString("ridteForecastStDt.Mask.EditMask");
            this.ridteForecastStDt.Name = "ridteForecastStDt";
            this.ridteForecastStDt.EditValueChanged += new System.EventHandler(this.ridteForecastStDt_EditValueChanged);
            this.ridteForecastStDt.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ridteForecastStDt_EditValueChanging);
            this.ridteForecastStDt.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ridteForecastStDt_ParseEditValue);
            // 
            // gcForecastFinish
            // 
            resources.ApplyResources(this.gcForecastFinish, "gcForecastFinish");
            this.gcForecastFinish.ColumnEdit = this.ridteForCastFinDt;
            this.gcForecastFinish.FieldName = "FORECAST_FINISH_DATE";
            this.gcForecastFinish.Name = "gcForecastFinish";
            // 
            // ridteForCastFinDt
            // 
            resources.ApplyResources(this.ridteForCastFinDt, "ridteForCastFinDt");
            this.ridteForCastFinDt.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ridteForCastFinDt.Buttons"))))});
            this.ridteForCastFinDt.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ridteForCastFinDt.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteForCastFinDt.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteForCastFinDt.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteForCastFinDt.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteForCastFinDt.Mask.EditMask = resources.GetString("ridteForCastFinDt.Mask.EditMask");
            this.ridteForCastFinDt.Name = "ridteForCastFinDt";
            this.ridteForCastFinDt.EditValueChanged += new System.EventHandler(this.ridteForCastFinDt_EditValueChanged);
            this.ridteForCastFinDt.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ridteForCastFinDt_EditValueChanging);
            this.ridteForCastFinDt.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ridteForCastFinDt_ParseEditValue);
            this.ridteForCastFinDt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ridteForCastFinDt_KeyPress);
            this.ridteForCastFinDt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ridteForCastFinDt_KeyUp);
            // 
            // gcActStrDate
            // 
            resources.ApplyResources(this.gcActStrDate, "gcActStrDate");
            this.gcActStrDate.ColumnEdit = this.ridteActStDt;
            this.gcActStrDate.FieldName = "ACT_START_DATE";
            this.gcActStrDate.Name = "gcActStrDate";
            // 
            // ridteActStDt
            // 
            resources.ApplyResources(this.ridteActStDt, "ridteActStDt");
            this.ridteActStDt.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ridteActStDt.Buttons"))))});
            this.ridteActStDt.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ridteActStDt.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteActStDt.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteActStDt.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteActStDt.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteActStDt.Mask.EditMask = resources.GetString("ridteActStDt.Mask.EditMask");
            this.ridteActStDt.Name = "ridteActStDt";
            this.ridteActStDt.EditValueChanged += new System.EventHandler(this.ridteActStDt_EditValueChanged);
            this.ridteActStDt.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ridteActStDt_EditValueChanging);
            this.ridteActStDt.Click += new System.EventHandler(this.ridteActStDt_Click);
            // 
            // gcActFinDate
            // 
            resources.ApplyResources(this.gcActFinDate, "gcActFinDate");
            this.gcActFinDate.ColumnEdit = this.ridteActFinDt;
            this.gcActFinDate.FieldName = "ACT_FINISH_DATE";
            this.gcActFinDate.Name = "gcActFinDate";
            // 
            // ridteActFinDt
            // 
            resources.ApplyResources(this.ridteActFinDt, "ridteActFinDt");
            this.ridteActFinDt.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ridteActFinDt.Buttons"))))});
            this.ridteActFinDt.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ridteActFinDt.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteActFinDt.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteActFinDt.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteActFinDt.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteActFinDt.Mask.EditMask = resources.GetString("ridteActFinDt.Mask.EditMask");
            this.ridteActFinDt.Name = "ridteActFinDt";
            this.ridteActFinDt.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ridteActFinDt_EditValueChanging);
            this.ridteActFinDt.Click += new System.EventHandler(this.ridteActFinDt_Click);
            // 
            // gcEarlyStartDate
            // 
            resources.ApplyResources(this.gcEarlyStartDate, "gcEarlyStartDate");
            this.gcEarlyStartDate.ColumnEdit = this.ridteEarlyStDate;
            this.gcEarlyStartDate.FieldName = "EARLY_START_DATE";
            this.gcEarlyStartDate.Name = "gcEarlyStartDate";
            // 
            // ridteEarlyStDate
            // 
            resources.ApplyResources(this.ridteEarlyStDate, "ridteEarlyStDate");
            this.ridteEarlyStDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ridteEarlyStDate.Buttons"))))});
            this.ridteEarlyStDate.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ridteEarlyStDate.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteEarlyStDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteEarlyStDate.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteEarlyStDate.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteEarlyStDate.Mask.EditMask = resources.GetString("ridteEarlyStDate.Mask.EditMask");
            this.ridteEarlyStDate.Name = "ridteEarlyStDate";
            this.ridteEarlyStDate.EditValueChanged += new System.EventHandler(this.ridteEarlyStDate_EditValueChanged);
            this.ridteEarlyStDate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ridteEarlyStDate_EditValueChanging);
            this.ridteEarlyStDate.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ridteEarlyStDate_ParseEditValue);
            // 
            // gcEarlyFinishDate
            // 
            resources.ApplyResources(this.gcEarlyFinishDate, "gcEarlyFinishDate");
            this.gcEarlyFinishDate.ColumnEdit = this.ridteEarlyFinDate;
            this.gcEarlyFinishDate.FieldName = "EARLY_FINISH_DATE";
            this.gcEarlyFinishDate.Name = "gcEarlyFinishDate";
            // 
            // ridteEarlyFinDate
            // 
            resources.ApplyResources(this.ridteEarlyFinDate, "ridteEarlyFinDate");
            this.ridteEarlyFinDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ridteEarlyFinDate.Buttons"))))});
            this.ridteEarlyFinDate.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ridteEarlyFinDate.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteEarlyFinDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteEarlyFinDate.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteEarlyFinDate.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteEarlyFinDate.Mask.EditMask = resources.GetString("ridteEarlyFinDate.Mask.EditMask");
            this.ridteEarlyFinDate.Name = "ridteEarlyFinDate";
            this.ridteEarlyFinDate.EditValueChanged += new System.EventHandler(this.ridteEarlyFinDate_EditValueChanged);
            this.ridteEarlyFinDate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ridteEarlyFinDate_EditValueChanging);
            this.ridteEarlyFinDate.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ridteEarlyFinDate_ParseEditValue);
            // 
            // gcLateStartDate
            // 
            resources.ApplyResources(this.gcLateStartDate, "gcLateStartDate");
            this.gcLateStartDate.ColumnEdit = this.ridteLateStDate;
            this.gcLateStartDate.FieldName = "LATE_START_DATE";
            this.gcLateStartDate.Name = "gcLateStartDate";
            // 
            // ridteLateStDate
            // 
            resources.ApplyResources(this.ridteLateStDate, "ridteLateStDate");
            this.ridteLateStDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ridteLateStDate.Buttons"))))});
            this.ridteLateStDate.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ridteLateStDate.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteLateStDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteLateStDate.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteLateStDate.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteLateStDate.Mask.EditMask = resources.GetString("ridteLateStDate.Mask.EditMask");
            this.ridteLateStDate.Name = "ridteLateStDate";
            this.ridteLateStDate.EditValueChanged += new System.EventHandler(this.ridteLateStDate_EditValueChanged);
            this.ridteLateStDate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ridteLateStDate_EditValueChanging);
            this.ridteLateStDate.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ridteLateStDate_ParseEditValue);
            // 
            // gcLateFinishDate
            // 
            resources.ApplyResources(this.gcLateFinishDate, "gcLateFinishDate");
            this.gcLateFinishDate.ColumnEdit = this.ridteLateFinDate;
            this.gcLateFinishDate.FieldName = "LATE_FINISH_DATE";
            this.gcLateFinishDate.Name = "gcLateFinishDate";
            // 
            // ridteLateFinDate
            // 
            resources.ApplyResources(this.ridteLateFinDate, "ridteLateFinDate");
            this.ridteLateFinDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ridteLateFinDate.Buttons"))))});
            this.ridteLateFinDate.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ridteLateFinDate.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteLateFinDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteLateFinDate.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteLateFinDate.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteLateFinDate.Mask.EditMask = resources.GetString("ridteLateFinDate.Mask.EditMask");
            this.ridteLateFinDate.Name = "ridteLateFinDate";
            this.ridteLateFinDate.EditValueChanged += new System.EventHandler(this.ridteLateFinDate_EditValueChanged);
            this.ridteLateFinDate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ridteLateFinDate_EditValueChanging);
            this.ridteLateFinDate.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ridteLateFinDate_ParseEditValue);
            // 
            // gcIntStartDate
            // 
            resources.ApplyResources(this.gcIntStartDate, "gcIntStartDate");
            this.gcIntStartDate.ColumnEdit = this.ridteIntStDt;
            this.gcIntStartDate.FieldName = "INTR_START_DATE";
            this.gcIntStartDate.Name = "gcIntStartDate";
            // 
            // ridteIntStDt
            // 
            resources.ApplyResources(this.ridteIntStDt, "ridteIntStDt");
            this.ridteIntStDt.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ridteIntStDt.Buttons"))))});
            this.ridteIntStDt.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ridteIntStDt.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteIntStDt.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteIntStDt.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteIntStDt.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteIntStDt.Mask.EditMask = resources.GetString("ridteIntStDt.Mask.EditMask");
            this.ridteIntStDt.Name = "ridteIntStDt";
            this.ridteIntStDt.EditValueChanged += new System.EventHandler(this.ridteIntStDt_EditValueChanged);
            this.ridteIntStDt.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ridteIntStDt_EditValueChanging);
            this.ridteIntStDt.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ridteIntStDt_ParseEditValue);
            // 
            // gcInstFinDate
            // 
            resources.ApplyResources(this.gcInstFinDate, "gcInstFinDate");
            this.gcInstFinDate.ColumnEdit = this.ridteIntFinDt;
            this.gcInstFinDate.FieldName = "INTR_FINISH_DATE";
            this.gcInstFinDate.Name = "gcInstFinDate";
            // 
            // ridteIntFinDt
            // 
            resources.ApplyResources(this.ridteIntFinDt, "ridteIntFinDt");
            this.ridteIntFinDt.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ridteIntFinDt.Buttons"))))});
            this.ridteIntFinDt.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ridteIntFinDt.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteIntFinDt.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteIntFinDt.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteIntFinDt.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteIntFinDt.Mask.EditMask = resources.GetString("ridteIntFinDt.Mask.EditMask");
            this.ridteIntFinDt.Name = "ridteIntFinDt";
            this.ridteIntFinDt.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ridteIntFinDt_EditValueChanging);
            this.ridteIntFinDt.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ridteIntFinDt_ParseEditValue);
            this.ridteIntFinDt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ridteIntFinDt_KeyPress);
            this.ridteIntFinDt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ridteIntFinDt_KeyUp);
            // 
            // gcDocCreated
            // 
            resources.ApplyResources(this.gcDocCreated, "gcDocCreated");
            this.gcDocCreated.ColumnEdit = this.ridteDocDt;
            this.gcDocCreated.FieldName = "DOC_CREATED_ON";
            this.gcDocCreated.Name = "gcDocCreated";
            // 
            // ridteDocDt
            // 
            resources.ApplyResources(this.ridteDocDt, "ridteDocDt");
            this.ridteDocDt.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ridteDocDt.Buttons"))))});
            this.ridteDocDt.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ridteDocDt.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteDocDt.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteDocDt.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteDocDt.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteDocDt.Mask.EditMask = resources.GetString("ridteDocDt.Mask.EditMask");
            this.ridteDocDt.Name = "ridteDocDt";
            this.ridteDocDt.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ridteDocDt_EditValueChanging);
            // 
            // gcConstraintStart
            // 
            resources.ApplyResources(this.gcConstraintStart, "gcConstraintStart");
            this.gcConstraintStart.ColumnEdit = this.ridteConstStDt;
            this.gcConstraintStart.FieldName = "CONSTRAINT_START";
            this.gcConstraintStart.Name = "gcConstraintStart";
            // 
            // ridteConstStDt
            // 
            resources.ApplyResources(this.ridteConstStDt, "ridteConstStDt");
            this.ridteConstStDt.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ridteConstStDt.Buttons"))))});
            this.ridteConstStDt.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ridteConstStDt.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteConstStDt.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteConstStDt.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteConstStDt.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteConstStDt.Mask.EditMask = resources.GetString("ridteConstStDt.Mask.EditMask");
            this.ridteConstStDt.Name = "ridteConstStDt";
            this.ridteConstStDt.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ridteConstStDt_EditValueChanging);
            this.ridteConstStDt.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ridteConstStDt_ParseEditValue);
            // 
            // gcConstraintFinish
            // 
            resources.ApplyResources(this.gcConstraintFinish, "gcConstraintFinish");
            this.gcConstraintFinish.ColumnEdit = this.ridteConstFinDt;
            this.gcConstraintFinish.FieldName = "CONSTRAINT_FINISH";
            this.gcConstraintFinish.Name = "gcConstraintFinish";
            // 
            // ridteConstFinDt
            // 
            resources.ApplyResources(this.ridteConstFinDt, "ridteConstFinDt");
            this.ridteConstFinDt.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ridteConstFinDt.Buttons"))))});
            this.ridteConstFinDt.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ridteConstFinDt.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteConstFinDt.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteConstFinDt.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteConstFinDt.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteConstFinDt.Mask.EditMask = resources.GetString("ridteConstFinDt.Mask.EditMask");
            this.ridteConstFinDt.Name = "ridteConstFinDt";
            this.ridteConstFinDt.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ridteConstFinDt_EditValueChanging);
            this.ridteConstFinDt.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ridteConstFinDt_ParseEditValue);
            // 
            // gcManualStart
            // 
            resources.ApplyResources(this.gcManualStart, "gcManualStart");
            this.gcManualStart.FieldName = "ACT_START_DATE_MANUAL";
            this.gcManualStart.Name = "gcManualStart";
            this.gcManualStart.OptionsColumn.AllowEdit = false;
            // 
            // gcManualFinish
            // 
            resources.ApplyResources(this.gcManualFinish, "gcManualFinish");
            this.gcManualFinish.FieldName = "ACT_FINISH_DATE_MANUAL";
            this.gcManualFinish.Name = "gcManualFinish";
            this.gcManualFinish.OptionsColumn.AllowEdit = false;
            // 
            // gcConstraintCreatedBy
            // 
            resources.ApplyResources(this.gcConstraintCreatedBy, "gcConstraintCreatedBy");
            this.gcConstraintCreatedBy.FieldName = "CONSTRAINT_CREATED_BY";
            this.gcConstraintCreatedBy.Name = "gcConstraintCreatedBy";
            this.gcConstraintCreatedBy.OptionsColumn.AllowEdit = false;
            // 
            // panel30
            // 
            this.panel30.Controls.Add(this.chkEditActualDates);
            this.panel30.Controls.Add(this.chkEditSchedulesDates);
            this.panel30.Controls.Add(this.lnkShwDetails);
            resources.ApplyResources(this.panel30, "panel30");
            this.panel30.Name = "panel30";
            // 
            // lnkShwDetails
            // 
            resources.ApplyResources(this.lnkShwDetails, "lnkShwDetails");
            this.lnkShwDetails.Name = "lnkShwDetails";
            this.lnkShwDetails.TabStop = true;
            this.lnkShwDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkShwDetails_LinkClicked);
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.xtlRuleSet);
            this.splitContainer2.Panel2Collapsed = true;
            // 
            // xtlRuleSet
            // 
            this.xtlRuleSet.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcManualPlanStage,
            this.tlcSlNo,
            this.tlcRuleName,
            this.tlcPercent,
            this.tlcCustomerPercent,
            this.tlcPlanFinishDate,
            this.tlcForecastFinishDate,
            this.tlcActualFinishDate,
            this.tlcEarlyFinishDate,
            this.tlcLateFinishDate,
            this.treeListColumn5,
            this.tlcScheduleCode,
            this.tlcNewQuantity,
            this.tlcAchievedQuantity,
            this.tlcPlannedPerc,
            this.tlcPercentageProgress,
            this.tlcForecastQuantity,
            this.tlcForecastPercentage,
            this.tlcFPercentage,
            this.tlcOverriddenby,
            this.tlcOverriddenon,
            this.tlcEarnedPercentage,
            this.tlcRemark});
            resources.ApplyResources(this.xtlRuleSet, "xtlRuleSet");
            this.xtlRuleSet.Name = "xtlRuleSet";
            this.xtlRuleSet.OptionsView.AutoWidth = false;
            this.xtlRuleSet.OptionsView.ShowRoot = false;
            this.xtlRuleSet.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpRuleName,
            this.rpScheduleCode,
            this.rpPercentage,
            this.rpidteForCastFinDtAdv,
            this.rpidtePlanFinDtAdv,
            this.rpidteActFinDtAdv,
            this.rpibtnLCS,
            this.rpibtnASC,
            this.rpiForecastQuantity,
            this.rpiCumForecastPercent,
            this.rpNewQuantity,
            this.rpiEndTimeForecast,
            this.rpiRemark,
            this.rpiRuleRemarks,
            this.ridteLateFinDt,
            this.ridteEarlyFinDt});
            this.xtlRuleSet.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.xtlRuleSet_NodeCellStyle);
            this.xtlRuleSet.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlRuleSet_FocusedNodeChanged);
            this.xtlRuleSet.FocusedColumnChanged += new DevExpress.XtraTreeList.FocusedColumnChangedEventHandler(this.xtlRuleSet_FocusedColumnChanged);
            this.xtlRuleSet.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.xtlRuleSet_ValidatingEditor);
            this.xtlRuleSet.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlRuleSet_CellValueChanged);
            this.xtlRuleSet.Click += new System.EventHandler(this.xtlRuleSet_Click);
            this.xtlRuleSet.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.xtlRuleSet_MouseDoubleClick);
            this.xtlRuleSet.Validating += new System.ComponentModel.CancelEventHandler(this.xtlRuleSet_Validating);
            // 
            // tlcManualPlanStage
            // 
            resources.ApplyResources(this.tlcManualPlanStage, "tlcManualPlanStage");
            this.tlcManualPlanStage.FieldName = "MANUAL_PLAN_STAGE_STR";
            this.tlcManualPlanStage.Name = "tlcManualPlanStage";
            this.tlcManualPlanStage.OptionsColumn.AllowEdit = false;
            this.tlcManualPlanStage.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcManualPlanStage.OptionsColumn.AllowSort = false;
            this.tlcManualPlanStage.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSlNo
            // 
            this.tlcSlNo.FieldName = "SL_NO";
            this.tlcSlNo.Name = "tlcSlNo";
            this.tlcSlNo.OptionsColumn.AllowEdit = false;
            this.tlcSlNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSlNo.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcSlNo, "tlcSlNo");
            // 
            // tlcRuleName
            // 
            resources.ApplyResources(this.tlcRuleName, "tlcRuleName");
            this.tlcRuleName.ColumnEdit = this.rpRuleName;
            this.tlcRuleName.FieldName = "RULE_DESCRIPTION";
            this.tlcRuleName.Name = "tlcRuleName";
            this.tlcRuleName.OptionsColumn.AllowEdit = false;
            this.tlcRuleName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcRuleName.OptionsColumn.FixedWidth = true;
            // 
            // rpRuleName
            // 
            resources.ApplyResources(this.rpRuleName, "rpRuleName");
            this.rpRuleName.MaxLength = 128;
            this.rpRuleName.Name = "rpRuleName";
            this.rpRuleName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rpRuleName_KeyPress);
            this.rpRuleName.Validating += new System.ComponentModel.CancelEventHandler(this.rpRuleName_Validating);
            // 
            // tlcPercent
            // 
            resources.ApplyResources(this.tlcPercent, "tlcPercent");
            this.tlcPercent.ColumnEdit = this.rpPercentage;
            this.tlcPercent.FieldName = "COMPLETION_PERCENTAGE";
            this.tlcPercent.Name = "tlcPercent";
            // 
            // rpPercentage
            // 
            resources.ApplyResources(this.rpPercentage, "rpPercentage");
            this.rpPercentage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpPercentage.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.rpPercentage.MinValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.rpPercentage.Name = "rpPercentage";
            // 
            // tlcCustomerPercent
            // 
            resources.ApplyResources(this.tlcCustomerPercent, "tlcCustomerPercent");
            this.tlcCustomerPercent.ColumnEdit = this.rpPercentage;
            this.tlcCustomerPercent.FieldName = "CUST_PLANNED_VALUE";
            this.tlcCustomerPercent.Name = "tlcCustomerPercent";
            // 
            // tlcPlanFinishDate
            // 
            resources.ApplyResources(this.tlcPlanFinishDate, "tlcPlanFinishDate");
            this.tlcPlanFinishDate.ColumnEdit = this.rpidtePlanFinDtAdv;
            this.tlcPlanFinishDate.FieldName = "PLAN_FINISH_DATE";
            this.tlcPlanFinishDate.Name = "tlcPlanFinishDate";
            this.tlcPlanFinishDate.OptionsColumn.AllowSort = false;
            // 
            // rpidtePlanFinDtAdv
            // 
            resources.ApplyResources(this.rpidtePlanFinDtAdv, "rpidtePlanFinDtAdv");
            this.rpidtePlanFinDtAdv.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpidtePlanFinDtAdv.Buttons"))))});
            this.rpidtePlanFinDtAdv.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpidtePlanFinDtAdv.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.rpidtePlanFinDtAdv.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rpidtePlanFinDtAdv.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.rpidtePlanFinDtAdv.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rpidtePlanFinDtAdv.Mask.EditMask = resources.GetString("rpidtePlanFinDtAdv.Mask.EditMask");
            this.rpidtePlanFinDtAdv.Name = "rpidtePlanFinDtAdv";
            this.rpidtePlanFinDtAdv.EditValueChanged += new System.EventHandler(this.rpidtePlanFinDtAdv_EditValueChanged);
            this.rpidtePlanFinDtAdv.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.rpidtePlanFinDtAdv_EditValueChanging);
            this.rpidtePlanFinDtAdv.Click += new System.EventHandler(this.rpidtePlanFinDtAdv_Click);
            this.rpidtePlanFinDtAdv.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rpidtePlanFinDtAdv_KeyPress);
            this.rpidtePlanFinDtAdv.KeyUp += new System.Windows.Forms.KeyEventHandler(this.rpidtePlanFinDtAdv_KeyUp);
            // 
            // tlcForecastFinishDate
            // 
            resources.ApplyResources(this.tlcForecastFinishDate, "tlcForecastFinishDate");
            this.tlcForecastFinishDate.ColumnEdit = this.rpiEndTimeForecast;
            this.tlcForecastFinishDate.FieldName = "FORECAST_FINISH_DATE";
            this.tlcForecastFinishDate.Name = "tlcForecastFinishDate";
            // 
            // rpiEndTimeForecast
            // 
            resources.ApplyResources(this.rpiEndTimeForecast, "rpiEndTimeForecast");
            this.rpiEndTimeForecast.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiEndTimeForecast.Buttons"))))});
            this.rpiEndTimeForecast.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiEndTimeForecast.Name = "rpiEndTimeForecast";
            this.rpiEndTimeForecast.EditValueChanged += new System.EventHandler(this.rpiEndTimeForecast_EditValueChanged);
            this.rpiEndTimeForecast.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.rpiEndTimeForecast_EditValueChanging);
            this.rpiEndTimeForecast.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rpiEndTimeForecast_ParseEditValue);
            // 
            // tlcActualFinishDate
            // 
            resources.ApplyResources(this.tlcActualFinishDate, "tlcActualFinishDate");
            this.tlcActualFinishDate.ColumnEdit = this.rpidteActFinDtAdv;
            this.tlcActualFinishDate.FieldName = "ACT_FINISH_DATE";
            this.tlcActualFinishDate.Name = "tlcActualFinishDate";
            // 
            // rpidteActFinDtAdv
            // 
            resources.ApplyResources(this.rpidteActFinDtAdv, "rpidteActFinDtAdv");
            this.rpidteActFinDtAdv.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpidteActFinDtAdv.Buttons"))))});
            this.rpidteActFinDtAdv.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpidteActFinDtAdv.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.rpidteActFinDtAdv.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rpidteActFinDtAdv.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.rpidteActFinDtAdv.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rpidteActFinDtAdv.Mask.EditMask = resources.GetString("rpidteActFinDtAdv.Mask.EditMask");
            this.rpidteActFinDtAdv.Name = "rpidteActFinDtAdv";
            this.rpidteActFinDtAdv.EditValueChanged += new System.EventHandler(this.rpidteActFinDtAdv_EditValueChanged);
            this.rpidteActFinDtAdv.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.rpidteActFinDtAdv_EditValueChanging);
            this.rpidteActFinDtAdv.Click += new System.EventHandler(this.rpidteActFinDtAdv_Click);
            // 
            // tlcEarlyFinishDate
            // 
            resources.ApplyResources(this.tlcEarlyFinishDate, "tlcEarlyFinishDate");
            this.tlcEarlyFinishDate.ColumnEdit = this.ridteEarlyFinDt;
            this.tlcEarlyFinishDate.FieldName = "EARLY_FINISH_DATE";
            this.tlcEarlyFinishDate.Name = "tlcEarlyFinishDate";
            // 
            // ridteEarlyFinDt
            // 
            resources.ApplyResources(this.ridteEarlyFinDt, "ridteEarlyFinDt");
            this.ridteEarlyFinDt.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ridteEarlyFinDt.Buttons"))))});
            this.ridteEarlyFinDt.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ridteEarlyFinDt.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteEarlyFinDt.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteEarlyFinDt.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteEarlyFinDt.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteEarlyFinDt.Mask.EditMask = resources.GetString("ridteEarlyFinDt.Mask.EditMask");
            this.ridteEarlyFinDt.Name = "ridteEarlyFinDt";
            this.ridteEarlyFinDt.EditValueChanged += new System.EventHandler(this.ridteEarlyFinDt_EditValueChanged);
            this.ridteEarlyFinDt.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ridteEarlyFinDt_EditValueChanging);
            this.ridteEarlyFinDt.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ridteEarlyFinDt_ParseEditValue);
            // 
            // tlcLateFinishDate
            // 
            resources.ApplyResources(this.tlcLateFinishDate, "tlcLateFinishDate");
            this.tlcLateFinishDate.ColumnEdit = this.ridteLateFinDt;
            this.tlcLateFinishDate.FieldName = "LATE_FINISH_DATE";
            this.tlcLateFinishDate.Name = "tlcLateFinishDate";
            // 
            // ridteLateFinDt
            // 
            resources.ApplyResources(this.ridteLateFinDt, "ridteLateFinDt");
            this.ridteLateFinDt.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ridteLateFinDt.Buttons"))))});
            this.ridteLateFinDt.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ridteLateFinDt.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteLateFinDt.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteLateFinDt.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ridteLateFinDt.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ridteLateFinDt.Mask.EditMask = resources.GetString("ridteLateFinDt.Mask.EditMask");
            this.ridteLateFinDt.Name = "ridteLateFinDt";
            this.ridteLateFinDt.EditValueChanged += new System.EventHandler(this.ridteLateFinDt_EditValueChanged);
            this.ridteLateFinDt.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ridteLateFinDt_EditValueChanging);
            this.ridteLateFinDt.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ridteLateFinDt_ParseEditValue);
            // 
            // treeListColumn5
            // 
            resources.ApplyResources(this.treeListColumn5, "treeListColumn5");
            this.treeListColumn5.FieldName = "RULE_TYPE";
            this.treeListColumn5.Name = "treeListColumn5";
            this.treeListColumn5.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcScheduleCode
            // 
            resources.ApplyResources(this.tlcScheduleCode, "tlcScheduleCode");
            this.tlcScheduleCode.ColumnEdit = this.rpScheduleCode;
            this.tlcScheduleCode.FieldName = "SCHEDULE_CODE";
            this.tlcScheduleCode.Name = "tlcScheduleCode";
            // 
            // rpScheduleCode
            // 
            resources.ApplyResources(this.rpScheduleCode, "rpScheduleCode");
            this.rpScheduleCode.MaxLength = 20;
            this.rpScheduleCode.Name = "rpScheduleCode";
            // 
            // tlcNewQuantity
            // 
            resources.ApplyResources(this.tlcNewQuantity, "tlcNewQuantity");
            this.tlcNewQuantity.ColumnEdit = this.rpNewQuantity;
            this.tlcNewQuantity.FieldName = "EARNED_VALUE";
            this.tlcNewQuantity.Name = "tlcNewQuantity";
            // 
            // rpNewQuantity
            // 
            resources.ApplyResources(this.rpNewQuantity, "rpNewQuantity");
            this.rpNewQuantity.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpNewQuantity.MaxValue = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.rpNewQuantity.Name = "rpNewQuantity";
        }
    }
}
