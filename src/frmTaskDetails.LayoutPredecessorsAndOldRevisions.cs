/*
 * Lays out the predecessor task list and grids of old task revisions and their documents.
 */
namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Suspends layout and starts initialization on the form's controls before configuring
        /// them.
        /// </summary>
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTaskDetails));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            ((System.ComponentModel.ISupportInitialize)(this.ztZoom.Properties)).BeginInit();
            this.xtpTaskDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdTaskProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTaskDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiIsMileStone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCmbYesNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpicboPublish)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiIncomingOutgoin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboAuto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiIsCustSchedule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiIsDocTask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiMemoEditTaskName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpicmbInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpicmbDistributionType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCustDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCustDate.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiIgnoreSummaryWeightage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboWrench)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardView1)).BeginInit();
            this.xtpSchedule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scScheduleMain)).BeginInit();
            this.scScheduleMain.Panel1.SuspendLayout();
            this.scScheduleMain.Panel2.SuspendLayout();
            this.scScheduleMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcSchedule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvScheduleGen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridtePlanStDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridtePlanStDate.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridtePlanFinDt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridtePlanFinDt.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteForecastStDt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteForecastStDt.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteForCastFinDt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteForCastFinDt.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteActStDt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteActStDt.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteActFinDt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteActFinDt.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteEarlyStDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteEarlyStDate.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteEarlyFinDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteEarlyFinDate.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteLateStDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteLateStDate.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteLateFinDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteLateFinDate.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteIntStDt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteIntStDt.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteIntFinDt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteIntFinDt.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteDocDt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteDocDt.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteConstStDt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteConstStDt.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteConstFinDt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteConstFinDt.CalendarTimeProperties)).BeginInit();
            this.panel30.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlRuleSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpRuleName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpPercentage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpidtePlanFinDtAdv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpidtePlanFinDtAdv.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiEndTimeForecast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiEndTimeForecast.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpidteActFinDtAdv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpidteActFinDtAdv.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteEarlyFinDt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteEarlyFinDt.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteLateFinDt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridteLateFinDt.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpScheduleCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpNewQuantity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiForecastQuantity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCumForecastPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiRuleRemarks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpidteForCastFinDtAdv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpidteForCastFinDtAdv.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpibtnLCS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpibtnASC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiRemark)).BeginInit();
            this.panel29.SuspendLayout();
            this.xtpResources.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlTaskResources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseDuration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTaskResources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTaskResources)).BeginInit();
            this.panel6.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlTaskAccessUsers)).BeginInit();
            this.panel7.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.xtpRelationship.SuspendLayout();
            this.xtpRelatedItem.SuspendLayout();
            this.panel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gdcDoc)).BeginInit();
            this.cmnuDocs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvAttatchemnts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riImgCmbo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMainDoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripbProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseWeightage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicDocStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicAssociation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicFileType)).BeginInit();
            this.xtpActionItem.SuspendLayout();
            this.panel28.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdActionItem)).BeginInit();
            this.cmnuActionItem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvActionItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiItemDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiActionRequired)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiRemarks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiMemoEdit)).BeginInit();
            this.xtpOldTaskRevisions.SuspendLayout();
            this.xtpNotes.SuspendLayout();
            this.xtpCorrespondence.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spltCorr)).BeginInit();
            this.spltCorr.Panel1.SuspendLayout();
            this.spltCorr.Panel2.SuspendLayout();
            this.spltCorr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlCorrespondance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repICDirection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repICAttachement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repICCorStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repICCorFileType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gdcCorrespondence)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCorrespondence)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicCorStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rimDirection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rimAttachement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicCorFileType)).BeginInit();
            this.xtpGenealogy.SuspendLayout();
            this.xtpTimeline.SuspendLayout();
            this.pnlXtltime.SuspendLayout();
            this.pnlXtlSecond.SuspendLayout();
            this.xtpTaskLog.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.xtpChecklist.SuspendLayout();
            this.xtpRelatedFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdRelatedFiles)).BeginInit();
            this.cmnuRelatedFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox5)).BeginInit();
            this.panel32.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repMemoeditDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rileDocType)).BeginInit();
            this.tpProjectTeam.SuspendLayout();
            this.panel17.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlProjectTeam)).BeginInit();
            this.panel18.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel19.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudManHourRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPercentageWork)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAgeingDays)).BeginInit();
            this.tpSystems.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlSystem)).BeginInit();
            this.panel20.SuspendLayout();
            this.tpTransmittal.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.tableLayoutPanel10.SuspendLayout();
            this.panel21.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlTSC)).BeginInit();
            this.tpAM.SuspendLayout();
            this.panel22.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlAM)).BeginInit();
            this.tpBoards.SuspendLayout();
            this.tableLayoutPanel11.SuspendLayout();
            this.tableLayoutPanel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlBoard)).BeginInit();
            this.panel23.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel24.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView6)).BeginInit();
            this.tpReference.SuspendLayout();
            this.tableLayoutPanel13.SuspendLayout();
            this.tableLayoutPanel14.SuspendLayout();
            this.tableLayoutPanel15.SuspendLayout();
            this.panel25.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlRO)).BeginInit();
            this.tableLayoutPanel16.SuspendLayout();
            this.tableLayoutPanel17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlRefO)).BeginInit();
            this.panel26.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel27.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView15)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer6
            // 
            resources.ApplyResources(this.splitContainer6, "splitContainer6");
            this.splitContainer6.Name = "splitContainer6";
            // 
            // splitContainer6.Panel1
            // 
            this.splitContainer6.Panel1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer6.Panel1.Controls.Add(this.panel12);
            resources.ApplyResources(this.splitContainer6.Panel1, "splitContainer6.Panel1");
            // 
            // splitContainer6.Panel2
            // 
            this.splitContainer6.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer6.Panel2.Controls.Add(this.xtlPredecessors);
            this.splitContainer6.Panel2.Controls.Add(this.panel33);
            resources.ApplyResources(this.splitContainer6.Panel2, "splitContainer6.Panel2");
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.label13);
            resources.ApplyResources(this.panel12, "panel12");
            this.panel12.Name = "panel12";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label13.Name = "label13";
            // 
            // xtlPredecessors
            // 
            this.xtlPredecessors.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcPtaskid,
            this.tlcPtaskname,
            this.tlcPlinkmode,
            this.tlcTaskCode,
            this.tlcType,
            this.tlcLag,
            this.tlcRelationRemarks});
            resources.ApplyResources(this.xtlPredecessors, "xtlPredecessors");
            this.xtlPredecessors.Name = "xtlPredecessors";
            this.xtlPredecessors.OptionsMenu.EnableColumnMenu = false;
            this.xtlPredecessors.OptionsMenu.EnableFooterMenu = false;
            this.xtlPredecessors.OptionsView.ShowButtons = false;
            this.xtlPredecessors.OptionsView.ShowRoot = false;
            this.xtlPredecessors.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riicPlinkmode});
            this.xtlPredecessors.DoubleClick += new System.EventHandler(this.xtlPredecessors_DoubleClick);
            // 
            // tlcPtaskid
            // 
            resources.ApplyResources(this.tlcPtaskid, "tlcPtaskid");
            this.tlcPtaskid.FieldName = "TASK_ID";
            this.tlcPtaskid.Name = "tlcPtaskid";
            this.tlcPtaskid.OptionsColumn.AllowEdit = false;
            this.tlcPtaskid.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPtaskid.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPtaskname
            // 
            resources.ApplyResources(this.tlcPtaskname, "tlcPtaskname");
            this.tlcPtaskname.FieldName = "TASK_NAME";
            this.tlcPtaskname.Name = "tlcPtaskname";
            this.tlcPtaskname.OptionsColumn.AllowEdit = false;
            this.tlcPtaskname.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPtaskname.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPlinkmode
            // 
            this.tlcPlinkmode.Name = "tlcPlinkmode";
            this.tlcPlinkmode.OptionsColumn.AllowEdit = false;
            this.tlcPlinkmode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPlinkmode.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcPlinkmode, "tlcPlinkmode");
            // 
            // tlcTaskCode
            // 
            resources.ApplyResources(this.tlcTaskCode, "tlcTaskCode");
            this.tlcTaskCode.FieldName = "TASK_CODE";
            this.tlcTaskCode.Name = "tlcTaskCode";
            this.tlcTaskCode.OptionsColumn.AllowEdit = false;
            this.tlcTaskCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTaskCode.OptionsColumn.ReadOnly = true;
            // 
            // tlcType
            // 
            resources.ApplyResources(this.tlcType, "tlcType");
            this.tlcType.ColumnEdit = this.riicPlinkmode;
            this.tlcType.FieldName = "TYPE";
            this.tlcType.Name = "tlcType";
            this.tlcType.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // riicPlinkmode
            // 
            resources.ApplyResources(this.riicPlinkmode, "riicPlinkmode");
            this.riicPlinkmode.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicPlinkmode.Buttons"))))});
            this.riicPlinkmode.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicPlinkmode.Items"), resources.GetString("riicPlinkmode.Items1"), ((int)(resources.GetObject("riicPlinkmode.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicPlinkmode.Items3"), resources.GetString("riicPlinkmode.Items4"), ((int)(resources.GetObject("riicPlinkmode.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicPlinkmode.Items6"), resources.GetString("riicPlinkmode.Items7"), ((int)(resources.GetObject("riicPlinkmode.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicPlinkmode.Items9"), resources.GetString("riicPlinkmode.Items10"), ((int)(resources.GetObject("riicPlinkmode.Items11"))))});
            this.riicPlinkmode.Name = "riicPlinkmode";
            // 
            // tlcLag
            // 
            resources.ApplyResources(this.tlcLag, "tlcLag");
            this.tlcLag.FieldName = "LAG";
            this.tlcLag.Name = "tlcLag";
            this.tlcLag.OptionsColumn.AllowEdit = false;
            this.tlcLag.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLag.OptionsColumn.ReadOnly = true;
            // 
            // tlcRelationRemarks
            // 
            resources.ApplyResources(this.tlcRelationRemarks, "tlcRelationRemarks");
            this.tlcRelationRemarks.FieldName = "REMARKS";
            this.tlcRelationRemarks.Name = "tlcRelationRemarks";
            this.tlcRelationRemarks.OptionsColumn.AllowEdit = false;
            // 
            // panel33
            // 
            this.panel33.Controls.Add(this.btnRemoveTask);
            this.panel33.Controls.Add(this.btnAddTask);
            resources.ApplyResources(this.panel33, "panel33");
            this.panel33.Name = "panel33";
            // 
            // btnRemoveTask
            // 
            resources.ApplyResources(this.btnRemoveTask, "btnRemoveTask");
            this.btnRemoveTask.Name = "btnRemoveTask";
            this.btnRemoveTask.UseVisualStyleBackColor = true;
            this.btnRemoveTask.Click += new System.EventHandler(this.btnRemoveTask_Click);
            // 
            // btnAddTask
            // 
            resources.ApplyResources(this.btnAddTask, "btnAddTask");
            this.btnAddTask.Name = "btnAddTask";
            this.btnAddTask.UseVisualStyleBackColor = true;
            this.btnAddTask.Click += new System.EventHandler(this.btnAddTask_Click);
            // 
            // splitContainer4
            // 
            resources.ApplyResources(this.splitContainer4, "splitContainer4");
            this.splitContainer4.Name = "splitContainer4";
            // 
            // splitContainer4.Panel1
            // 
            this.splitContainer4.Panel1.Controls.Add(this.panel14);
            this.splitContainer4.Panel1.Controls.Add(this.panel13);
            resources.ApplyResources(this.splitContainer4.Panel1, "splitContainer4.Panel1");
            // 
            // splitContainer4.Panel2
            // 
            this.splitContainer4.Panel2.Controls.Add(this.panel16);
            this.splitContainer4.Panel2.Controls.Add(this.panel15);
            resources.ApplyResources(this.splitContainer4.Panel2, "splitContainer4.Panel2");
            // 
            // panel14
            // 
            this.panel14.Controls.Add(this.xtlOldTasks);
            resources.ApplyResources(this.panel14, "panel14");
            this.panel14.Name = "panel14";
            // 
            // xtlOldTasks
            // 
            this.xtlOldTasks.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcTaskID,
            this.tlcDocGenoKey,
            this.tlcDocGen,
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
            this.tlcDocOrdDesc,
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
            this.tlcWorkflowTeamName,
            this.tlcWorkflowTeam,
            this.tlcBudgettedCost,
            this.tlcBaselineStart,
            this.tlcBaselineFinish,
            this.tlcDocNo,
            this.tlcApprovedBy,
            this.tlcStatusUpdate,
            this.tlcExportable,
            this.tlcBaselineDur,
            this.tlcCheckList,
            this.tlcGenoKey,
            this.tlcGenoString,
            this.tlcTVendorDocNo,
            this.tlcTClientDocNo,
            this.tlcCustom,
            this.tlcLastEditedBy,
            this.tlcLastEditedOn});
            this.xtlOldTasks.ColumnsImageList = this.imlTasks;
            resources.ApplyResources(this.xtlOldTasks, "xtlOldTasks");
            this.xtlOldTasks.Name = "xtlOldTasks";
            this.xtlOldTasks.OptionsBehavior.AutoChangeParent = false;
            this.xtlOldTasks.OptionsBehavior.PopulateServiceColumns = true;
            this.xtlOldTasks.OptionsMenu.EnableColumnMenu = false;
            this.xtlOldTasks.OptionsMenu.EnableFooterMenu = false;
            this.xtlOldTasks.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlOldTasks.OptionsView.AutoWidth = false;
            this.xtlOldTasks.OptionsView.ShowButtons = false;
            this.xtlOldTasks.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riicPriority,
            this.ripbPercentage,
            this.rileDocOrigin,
            this.rileWFTeam,
            this.riicMileStone,
            this.riicCustSch,
            this.riicCustomProperties});
            this.xtlOldTasks.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.xtlOldTasks_AfterFocusNode);
            this.xtlOldTasks.DoubleClick += new System.EventHandler(this.xtlOldTasks_DoubleClick);
            // 
            // tlcTaskID
            // 
            resources.ApplyResources(this.tlcTaskID, "tlcTaskID");
            this.tlcTaskID.FieldName = "TASK_ID";
            this.tlcTaskID.Name = "tlcTaskID";
            this.tlcTaskID.OptionsColumn.AllowEdit = false;
            this.tlcTaskID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTaskID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocGenoKey
            // 
            resources.ApplyResources(this.tlcDocGenoKey, "tlcDocGenoKey");
            this.tlcDocGenoKey.FieldName = "DOC_GENO_KEY";
            this.tlcDocGenoKey.Name = "tlcDocGenoKey";
            // 
            // tlcDocGen
            // 
            resources.ApplyResources(this.tlcDocGen, "tlcDocGen");
            this.tlcDocGen.FieldName = "DOC_GENEALOGY_STRING";
            this.tlcDocGen.Name = "tlcDocGen";
            this.tlcDocGen.OptionsColumn.AllowEdit = false;
            this.tlcDocGen.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocGen.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcTaskRevNo
            // 
            resources.ApplyResources(this.tlcTaskRevNo, "tlcTaskRevNo");
            this.tlcTaskRevNo.FieldName = "TASK_REVNO";
            this.tlcTaskRevNo.Name = "tlcTaskRevNo";
            this.tlcTaskRevNo.OptionsColumn.AllowEdit = false;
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
            this.tlcSchStartDate.OptionsColumn.AllowEdit = false;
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
            this.tlcSchFinishDate.OptionsColumn.AllowEdit = false;
            this.tlcSchFinishDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSchFinishDate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcBudgettedDur
            // 
            resources.ApplyResources(this.tlcBudgettedDur, "tlcBudgettedDur");
            this.tlcBudgettedDur.FieldName = "BUDGETED_DURATION";
            this.tlcBudgettedDur.Name = "tlcBudgettedDur";
            this.tlcBudgettedDur.OptionsColumn.AllowEdit = false;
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
            this.tlcActStartDate.OptionsColumn.AllowEdit = false;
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
            this.tlcActFinishDate.OptionsColumn.AllowEdit = false;
            this.tlcActFinishDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcActFinishDate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcWorkPercent
            // 
            resources.ApplyResources(this.tlcWorkPercent, "tlcWorkPercent");
            this.tlcWorkPercent.ColumnEdit = this.ripbPercentage;
            this.tlcWorkPercent.FieldName = "WORK_PERCENT";
            this.tlcWorkPercent.Name = "tlcWorkPercent";
            this.tlcWorkPercent.OptionsColumn.AllowEdit = false;
            this.tlcWorkPercent.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcWorkPercent.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ripbPercentage
            // 
            this.ripbPercentage.Name = "ripbPercentage";
            this.ripbPercentage.ShowTitle = true;
            // 
            // tlcPercentage
            // 
            resources.ApplyResources(this.tlcPercentage, "tlcPercentage");
            this.tlcPercentage.ColumnEdit = this.ripbPercentage;
            this.tlcPercentage.FieldName = "PERCENT_COMPLETED";
            this.tlcPercentage.Name = "tlcPercentage";
            this.tlcPercentage.OptionsColumn.AllowEdit = false;
            this.tlcPercentage.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPercentage.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPartGroup
            // 
            resources.ApplyResources(this.tlcPartGroup, "tlcPartGroup");
            this.tlcPartGroup.FieldName = "GROUP_CODE";
            this.tlcPartGroup.Name = "tlcPartGroup";
            this.tlcPartGroup.OptionsColumn.AllowEdit = false;
            this.tlcPartGroup.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPartGroup.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPartNo
            // 
            resources.ApplyResources(this.tlcPartNo, "tlcPartNo");
            this.tlcPartNo.FieldName = "PART_NO";
            this.tlcPartNo.Name = "tlcPartNo";
            this.tlcPartNo.OptionsColumn.AllowEdit = false;
            this.tlcPartNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPartNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPartDescr
            // 
            resources.ApplyResources(this.tlcPartDescr, "tlcPartDescr");
            this.tlcPartDescr.FieldName = "PART_DESCR";
            this.tlcPartDescr.Name = "tlcPartDescr";
            this.tlcPartDescr.OptionsColumn.AllowEdit = false;
            this.tlcPartDescr.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPartDescr.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSINo
            // 
            resources.ApplyResources(this.tlcSINo, "tlcSINo");
            this.tlcSINo.FieldName = "SI_NO";
            this.tlcSINo.Name = "tlcSINo";
            this.tlcSINo.OptionsColumn.AllowEdit = false;
            this.tlcSINo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSINo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPartUOM
            // 
            resources.ApplyResources(this.tlcPartUOM, "tlcPartUOM");
            this.tlcPartUOM.FieldName = "UOM";
            this.tlcPartUOM.Name = "tlcPartUOM";
            this.tlcPartUOM.OptionsColumn.AllowEdit = false;
            this.tlcPartUOM.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPartUOM.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPartQty
            // 
            resources.ApplyResources(this.tlcPartQty, "tlcPartQty");
            this.tlcPartQty.FieldName = "QTY";
            this.tlcPartQty.Name = "tlcPartQty";
            this.tlcPartQty.OptionsColumn.AllowEdit = false;
            this.tlcPartQty.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPartQty.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocOrdDesc
            // 
            resources.ApplyResources(this.tlcDocOrdDesc, "tlcDocOrdDesc");
            this.tlcDocOrdDesc.FieldName = "DOC_ORG_DESC";
            this.tlcDocOrdDesc.Name = "tlcDocOrdDesc";
            this.tlcDocOrdDesc.OptionsColumn.AllowEdit = false;
            this.tlcDocOrdDesc.OptionsColumn.AllowMove = false;
            this.tlcDocOrdDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tlcDocOrginCode
            // 
            resources.ApplyResources(this.tlcDocOrginCode, "tlcDocOrginCode");
            this.tlcDocOrginCode.ColumnEdit = this.rileDocOrigin;
            this.tlcDocOrginCode.FieldName = "DOC_ORGIN_CODE";
            this.tlcDocOrginCode.Name = "tlcDocOrginCode";
            this.tlcDocOrginCode.OptionsColumn.AllowEdit = false;
            this.tlcDocOrginCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocOrginCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rileDocOrigin
            // 
            resources.ApplyResources(this.rileDocOrigin, "rileDocOrigin");
            this.rileDocOrigin.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rileDocOrigin.Buttons"))))});
            this.rileDocOrigin.Name = "rileDocOrigin";
            // 
            // tlcOrginNameCode
            // 
            resources.ApplyResources(this.tlcOrginNameCode, "tlcOrginNameCode");
            this.tlcOrginNameCode.FieldName = "ORGIN_NAME_CODE";
            this.tlcOrginNameCode.Name = "tlcOrginNameCode";
            this.tlcOrginNameCode.OptionsColumn.AllowEdit = false;
            this.tlcOrginNameCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcOrginNameCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcApprReqCode
            // 
            resources.ApplyResources(this.tlcApprReqCode, "tlcApprReqCode");
            this.tlcApprReqCode.FieldName = "APR_REQ_CODE";
            this.tlcApprReqCode.Name = "tlcApprReqCode";
            this.tlcApprReqCode.OptionsColumn.AllowEdit = false;
            this.tlcApprReqCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcApprReqCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcApprStatCode
            // 
            resources.ApplyResources(this.tlcApprStatCode, "tlcApprStatCode");
            this.tlcApprStatCode.FieldName = "APP_STATUS_CODE";
            this.tlcApprStatCode.Name = "tlcApprStatCode";
            this.tlcApprStatCode.OptionsColumn.AllowEdit = false;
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
            this.tlcCustRecDate.OptionsColumn.AllowEdit = false;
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
            this.tlcIntStartDate.OptionsColumn.AllowEdit = false;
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
            this.tlcIntFinishDate.OptionsColumn.AllowEdit = false;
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
            this.tlcForecast.OptionsColumn.AllowEdit = false;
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
            this.tlcMeetingDate.OptionsColumn.AllowEdit = false;
            this.tlcMeetingDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcMeetingDate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPriority
            // 
            resources.ApplyResources(this.tlcPriority, "tlcPriority");
            this.tlcPriority.ColumnEdit = this.riicPriority;
            this.tlcPriority.FieldName = "PRIORITY";
            this.tlcPriority.Name = "tlcPriority";
            this.tlcPriority.OptionsColumn.AllowEdit = false;
            this.tlcPriority.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPriority.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // riicPriority
            // 
            resources.ApplyResources(this.riicPriority, "riicPriority");
            this.riicPriority.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicPriority.Buttons"))))});
            this.riicPriority.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicPriority.Items"), resources.GetObject("riicPriority.Items1"), ((int)(resources.GetObject("riicPriority.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicPriority.Items3"), resources.GetObject("riicPriority.Items4"), ((int)(resources.GetObject("riicPriority.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicPriority.Items6"), resources.GetObject("riicPriority.Items7"), ((int)(resources.GetObject("riicPriority.Items8"))))});
            this.riicPriority.Name = "riicPriority";
            this.riicPriority.SmallImages = this.imlPriority;
            // 
            // imlPriority
            // 
            this.imlPriority.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlPriority.ImageStream")));
            this.imlPriority.TransparentColor = System.Drawing.Color.Transparent;
            this.imlPriority.Images.SetKeyName(0, "");
            this.imlPriority.Images.SetKeyName(1, "");
            this.imlPriority.Images.SetKeyName(2, "");
            // 
            // tlcMilestone
            // 
            resources.ApplyResources(this.tlcMilestone, "tlcMilestone");
            this.tlcMilestone.ColumnEdit = this.riicMileStone;
            this.tlcMilestone.FieldName = "IS_MILESTONE";
            this.tlcMilestone.Name = "tlcMilestone";
            this.tlcMilestone.OptionsColumn.AllowEdit = false;
            this.tlcMilestone.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcMilestone.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // riicMileStone
            // 
            resources.ApplyResources(this.riicMileStone, "riicMileStone");
            this.riicMileStone.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicMileStone.Buttons"))))});
            this.riicMileStone.Name = "riicMileStone";
            this.riicMileStone.SmallImages = this.imlTasks;
            // 
            // imlTasks
            // 
            this.imlTasks.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTasks.ImageStream")));
            this.imlTasks.TransparentColor = System.Drawing.Color.Transparent;
            this.imlTasks.Images.SetKeyName(0, "");
            this.imlTasks.Images.SetKeyName(1, "");
            this.imlTasks.Images.SetKeyName(2, "");
            this.imlTasks.Images.SetKeyName(3, "");
            this.imlTasks.Images.SetKeyName(4, "");
            this.imlTasks.Images.SetKeyName(5, "");
            this.imlTasks.Images.SetKeyName(6, "warning.ico");
            this.imlTasks.Images.SetKeyName(7, "milestone3.ico");
            this.imlTasks.Images.SetKeyName(8, "");
            this.imlTasks.Images.SetKeyName(9, "");
            this.imlTasks.Images.SetKeyName(10, "");
            this.imlTasks.Images.SetKeyName(11, "user.ico");
            this.imlTasks.Images.SetKeyName(12, "");
            this.imlTasks.Images.SetKeyName(13, "");
            this.imlTasks.Images.SetKeyName(14, "user.ico");
            this.imlTasks.Images.SetKeyName(15, "delay.ico");
            this.imlTasks.Images.SetKeyName(16, "");
            // 
            // tlcCustomerSch
            // 
            resources.ApplyResources(this.tlcCustomerSch, "tlcCustomerSch");
            this.tlcCustomerSch.ColumnEdit = this.riicCustSch;
            this.tlcCustomerSch.FieldName = "IS_CUST_SCH";
            this.tlcCustomerSch.Name = "tlcCustomerSch";
            this.tlcCustomerSch.OptionsColumn.AllowEdit = false;
            this.tlcCustomerSch.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCustomerSch.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // riicCustSch
            // 
            resources.ApplyResources(this.riicCustSch, "riicCustSch");
            this.riicCustSch.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicCustSch.Buttons"))))});
            this.riicCustSch.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicCustSch.Items"), resources.GetObject("riicCustSch.Items1"), ((int)(resources.GetObject("riicCustSch.Items2"))))});
            this.riicCustSch.Name = "riicCustSch";
            this.riicCustSch.SmallImages = this.imlTasks;
            // 
            // tlcCustWeight
            // 
            resources.ApplyResources(this.tlcCustWeight, "tlcCustWeight");
            this.tlcCustWeight.FieldName = "CUST_WEIGHTAGE";
            this.tlcCustWeight.Name = "tlcCustWeight";
            this.tlcCustWeight.OptionsColumn.AllowEdit = false;
            this.tlcCustWeight.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCustWeight.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcRemarks
            // 
            resources.ApplyResources(this.tlcRemarks, "tlcRemarks");
            this.tlcRemarks.FieldName = "REMARKS";
            this.tlcRemarks.Name = "tlcRemarks";
            this.tlcRemarks.OptionsColumn.AllowEdit = false;
            this.tlcRemarks.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcRemarks.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcWorkflowTeamName
            // 
            resources.ApplyResources(this.tlcWorkflowTeamName, "tlcWorkflowTeamName");
            this.tlcWorkflowTeamName.FieldName = "WF_TEAM_NAME";
            this.tlcWorkflowTeamName.Name = "tlcWorkflowTeamName";
            // 
            // tlcWorkflowTeam
            // 
            resources.ApplyResources(this.tlcWorkflowTeam, "tlcWorkflowTeam");
            this.tlcWorkflowTeam.ColumnEdit = this.rileWFTeam;
            this.tlcWorkflowTeam.FieldName = "WF_TEAM_ID";
            this.tlcWorkflowTeam.Name = "tlcWorkflowTeam";
            this.tlcWorkflowTeam.OptionsColumn.AllowEdit = false;
            this.tlcWorkflowTeam.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcWorkflowTeam.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rileWFTeam
            // 
            resources.ApplyResources(this.rileWFTeam, "rileWFTeam");
            this.rileWFTeam.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rileWFTeam.Buttons"))))});
            this.rileWFTeam.Name = "rileWFTeam";
            // 
            // tlcBudgettedCost
            // 
            resources.ApplyResources(this.tlcBudgettedCost, "tlcBudgettedCost");
            this.tlcBudgettedCost.FieldName = "BUDGETED_COST";
            this.tlcBudgettedCost.Name = "tlcBudgettedCost";
            this.tlcBudgettedCost.OptionsColumn.AllowEdit = false;
            this.tlcBudgettedCost.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcBudgettedCost.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcBaselineStart
            // 
            resources.ApplyResources(this.tlcBaselineStart, "tlcBaselineStart");
            this.tlcBaselineStart.FieldName = "BASELINE_START_DATE";
            this.tlcBaselineStart.Name = "tlcBaselineStart";
            this.tlcBaselineStart.OptionsColumn.AllowEdit = false;
            this.tlcBaselineStart.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcBaselineStart.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcBaselineFinish
            // 
            resources.ApplyResources(this.tlcBaselineFinish, "tlcBaselineFinish");
            this.tlcBaselineFinish.FieldName = "BASELINE_FINISH_DATE";
            this.tlcBaselineFinish.Name = "tlcBaselineFinish";
            this.tlcBaselineFinish.OptionsColumn.AllowEdit = false;
            this.tlcBaselineFinish.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcBaselineFinish.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocNo
            // 
            resources.ApplyResources(this.tlcDocNo, "tlcDocNo");
            this.tlcDocNo.FieldName = "DOC_NO";
            this.tlcDocNo.Name = "tlcDocNo";
            this.tlcDocNo.OptionsColumn.AllowEdit = false;
            this.tlcDocNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcApprovedBy
            // 
            resources.ApplyResources(this.tlcApprovedBy, "tlcApprovedBy");
            this.tlcApprovedBy.FieldName = "APPROVED_BY";
            this.tlcApprovedBy.Name = "tlcApprovedBy";
            this.tlcApprovedBy.OptionsColumn.AllowEdit = false;
            this.tlcApprovedBy.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcApprovedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcStatusUpdate
            // 
            resources.ApplyResources(this.tlcStatusUpdate, "tlcStatusUpdate");
            this.tlcStatusUpdate.FieldName = "STATUS_UPDATE_METHOD";
            this.tlcStatusUpdate.Name = "tlcStatusUpdate";
            this.tlcStatusUpdate.OptionsColumn.AllowEdit = false;
            this.tlcStatusUpdate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcStatusUpdate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcExportable
            // 
            resources.ApplyResources(this.tlcExportable, "tlcExportable");
            this.tlcExportable.FieldName = "IS_EXPORTABLE";
            this.tlcExportable.Name = "tlcExportable";
            this.tlcExportable.OptionsColumn.AllowEdit = false;
            this.tlcExportable.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcExportable.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcBaselineDur
            // 
            resources.ApplyResources(this.tlcBaselineDur, "tlcBaselineDur");
            this.tlcBaselineDur.FieldName = "BASELINE_DURATION";
            this.tlcBaselineDur.Name = "tlcBaselineDur";
            this.tlcBaselineDur.OptionsColumn.AllowEdit = false;
            this.tlcBaselineDur.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcBaselineDur.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCheckList
            // 
            resources.ApplyResources(this.tlcCheckList, "tlcCheckList");
            this.tlcCheckList.FieldName = "CHECKLIST_ID";
            this.tlcCheckList.Name = "tlcCheckList";
            this.tlcCheckList.OptionsColumn.AllowEdit = false;
            this.tlcCheckList.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCheckList.OptionsColumn.ShowInCustomizationForm = false;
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
            this.tlcGenoString.OptionsColumn.AllowEdit = false;
            // 
            // tlcTVendorDocNo
            // 
            resources.ApplyResources(this.tlcTVendorDocNo, "tlcTVendorDocNo");
            this.tlcTVendorDocNo.FieldName = "VENDOR_DOC_NO";
            this.tlcTVendorDocNo.Name = "tlcTVendorDocNo";
            this.tlcTVendorDocNo.OptionsColumn.AllowEdit = false;
            this.tlcTVendorDocNo.OptionsColumn.AllowMove = false;
            this.tlcTVendorDocNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTVendorDocNo.OptionsColumn.AllowSort = false;
            // 
            // tlcTClientDocNo
            // 
            resources.ApplyResources(this.tlcTClientDocNo, "tlcTClientDocNo");
            this.tlcTClientDocNo.FieldName = "CLIENT_DOC_NO";
            this.tlcTClientDocNo.Name = "tlcTClientDocNo";
            this.tlcTClientDocNo.OptionsColumn.AllowEdit = false;
            this.tlcTClientDocNo.OptionsColumn.AllowMove = false;
            this.tlcTClientDocNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTClientDocNo.OptionsColumn.AllowSort = false;
            this.tlcTClientDocNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCustom
            // 
            resources.ApplyResources(this.tlcCustom, "tlcCustom");
            this.tlcCustom.ColumnEdit = this.riicCustomProperties;
            this.tlcCustom.FieldName = "CUSTOM_PROPERTIES";
            this.tlcCustom.Name = "tlcCustom";
            this.tlcCustom.OptionsColumn.AllowMove = false;
            this.tlcCustom.OptionsColumn.AllowSize = false;
            this.tlcCustom.OptionsColumn.ReadOnly = true;
            // 
            // riicCustomProperties
            // 
            resources.ApplyResources(this.riicCustomProperties, "riicCustomProperties");
            this.riicCustomProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riicCustomProperties.Name = "riicCustomProperties";
            this.riicCustomProperties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.riicCustomProperties_ButtonClick);
            // 
            // tlcLastEditedBy
            // 
            resources.ApplyResources(this.tlcLastEditedBy, "tlcLastEditedBy");
            this.tlcLastEditedBy.FieldName = "LAST_EDITED_BY";
            this.tlcLastEditedBy.Name = "tlcLastEditedBy";
            // 
            // tlcLastEditedOn
            // 
            resources.ApplyResources(this.tlcLastEditedOn, "tlcLastEditedOn");
            this.tlcLastEditedOn.FieldName = "LAST_EDITED_ON";
            this.tlcLastEditedOn.Name = "tlcLastEditedOn";
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.label11);
            resources.ApplyResources(this.panel13, "panel13");
            this.panel13.Name = "panel13";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label11.Name = "label11";
            // 
            // panel16
            // 
            this.panel16.Controls.Add(this.grdOldDocs);
            resources.ApplyResources(this.panel16, "panel16");
            this.panel16.Name = "panel16";
            // 
            // grdOldDocs
            // 
            this.grdOldDocs.ContextMenuStrip = this.cmnuOldDocs;
            resources.ApplyResources(this.grdOldDocs, "grdOldDocs");
            gridLevelNode1.RelationName = "Level1";
            this.grdOldDocs.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.grdOldDocs.MainView = this.gvOldView;
            this.grdOldDocs.Name = "grdOldDocs";
            this.grdOldDocs.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riicOldFileTypes,
            this.riicOldStatus,
            this.ripbOldProgress,
            this.riicAsso});
            this.grdOldDocs.ToolTipController = this.toolTipController;
            this.grdOldDocs.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvOldView});
            // 
            // cmnuOldDocs
            // 
            this.cmnuOldDocs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmnuOldCopy,
            this.cmnuOldView});
            this.cmnuOldDocs.Name = "cmnuOrder2";
            resources.ApplyResources(this.cmnuOldDocs, "cmnuOldDocs");
            this.cmnuOldDocs.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuOldDocs_Opening);
            // 
            // cmnuOldCopy
            // 
            resources.ApplyResources(this.cmnuOldCopy, "cmnuOldCopy");
            this.cmnuOldCopy.Name = "cmnuOldCopy";
            this.cmnuOldCopy.Click += new System.EventHandler(this.cmnuOldCopy_Click);
            // 
            // cmnuOldView
            // 
            this.cmnuOldView.Name = "cmnuOldView";
            resources.ApplyResources(this.cmnuOldView, "cmnuOldView");
            this.cmnuOldView.Click += new System.EventHandler(this.cmnuOldView_Click);
            // 
            // gvOldView
            // 
            this.gvOldView.Appearance.GroupPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gvOldView.Appearance.GroupPanel.BackColor")));
            this.gvOldView.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gvOldView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcOldRefNo,
            this.gcAssoStatus,
            this.gcOldDescr,
            this.gcOldPercentage,
            this.gcOldWeightage,
            this.gcOldSheetNo,
            this.gcOldUserRev,
            this.gcOldLCSRevNo,
            this.gcOldRevNo,
            this.gcOldObjectType,
            this.gcOldRelation,
            this.gcOldVendorDocNo,
            this.gcOldClientDocNo});
            this.gvOldView.GridControl = this.grdOldDocs;
            resources.ApplyResources(this.gvOldView, "gvOldView");
            this.gvOldView.Name = "gvOldView";
            this.gvOldView.OptionsBehavior.Editable = false;
            this.gvOldView.OptionsCustomization.AllowFilter = false;
            this.gvOldView.OptionsMenu.EnableColumnMenu = false;
            this.gvOldView.OptionsMenu.EnableFooterMenu = false;
            this.gvOldView.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvOldView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvOldView.OptionsView.ColumnAutoWidth = false;
            this.gvOldView.OptionsView.ShowGroupPanel = false;
            this.gvOldView.DoubleClick += new System.EventHandler(this.gvOldView_DoubleClick);
            // 
            // gcOldRefNo
            // 
            resources.ApplyResources(this.gcOldRefNo, "gcOldRefNo");
            this.gcOldRefNo.FieldName = "OBJ_NO";
            this.gcOldRefNo.Name = "gcOldRefNo";
            this.gcOldRefNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcOldRefNo.OptionsColumn.AllowMove = false;
            // 
            // gcAssoStatus
            // 
            this.gcAssoStatus.ColumnEdit = this.riicAsso;
            this.gcAssoStatus.FieldName = "HAS_FILES_ATTACHED";
            resources.ApplyResources(this.gcAssoStatus, "gcAssoStatus");
            this.gcAssoStatus.Name = "gcAssoStatus";
            this.gcAssoStatus.OptionsColumn.AllowEdit = false;
            this.gcAssoStatus.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcAssoStatus.OptionsColumn.ShowCaption = false;
            this.gcAssoStatus.OptionsFilter.AllowAutoFilter = false;
            this.gcAssoStatus.OptionsFilter.AllowFilter = false;
            // 
            // riicAsso
            // 
            resources.ApplyResources(this.riicAsso, "riicAsso");
            this.riicAsso.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicAsso.Buttons"))))});
            this.riicAsso.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicAsso.Items"), resources.GetObject("riicAsso.Items1"), ((int)(resources.GetObject("riicAsso.Items2"))))});
            this.riicAsso.Name = "riicAsso";
            this.riicAsso.SmallImages = this.imgIcons;
            // 
            // imgIcons
            // 
            this.imgIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgIcons.ImageStream")));
            this.imgIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imgIcons.Images.SetKeyName(0, "attachment-16x16.png");
            // 
            // gcOldDescr
            // 
            resources.ApplyResources(this.gcOldDescr, "gcOldDescr");
            this.gcOldDescr.FieldName = "ITEM_DESCRIPTION";
            this.gcOldDescr.Name = "gcOldDescr";
            this.gcOldDescr.OptionsColumn.AllowEdit = false;
            this.gcOldDescr.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcOldDescr.OptionsColumn.AllowMove = false;
            // 
            // gcOldPercentage
            // 
            resources.ApplyResources(this.gcOldPercentage, "gcOldPercentage");
            this.gcOldPercentage.ColumnEdit = this.ripbOldProgress;
            this.gcOldPercentage.FieldName = "PERCENTAGE_PROGRESS";
            this.gcOldPercentage.Name = "gcOldPercentage";
            // 
            // ripbOldProgress
            // 
            this.ripbOldProgress.Name = "ripbOldProgress";
            this.ripbOldProgress.ShowTitle = true;
        }
    }
}
