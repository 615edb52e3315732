namespace WorkBreakdown
{
    partial class frmWBSMain
    {
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWBSMain));
            this.cmnuGridTasks.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuGridTasks_Opening);
            // 
            // cmiGridTask
            //
            this.cmiGridTask.Name = "cmiGridTask";
            resources.ApplyResources(this.cmiGridTask, "cmiGridTask");
            this.cmiGridTask.Click += new System.EventHandler(this.cmiGridTask_Click);

            // 
            // gcGenoKey
            // 
            this.gcGenoKey.Name = "gcGenoKey";
            // 
            // ribLoVcombo
            // 
            this.ribLoVcombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ribLoVcombo.Name = "ribLoVcombo";
            this.ribLoVcombo.ReadOnly = true;
            this.ribLoVcombo.Click += new System.EventHandler(this.ribLoVcombo_Click);
            // 
            // ribWrenchLoVcombo
            // 
            this.ribWrenchLoVcombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ribWrenchLoVcombo.Name = "ribWrenchLoVcombo";
            this.ribWrenchLoVcombo.ReadOnly = true;
            this.ribWrenchLoVcombo.Click += new System.EventHandler(this.ribWrenchLoVcombo_Click);
            // 
            // riNumericText
            // 
            this.riNumericText.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riNumericText.Name = "riNumericText";
            // 
            // riCustomDate
            // 
            this.riCustomDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riCustomDate.Buttons"))))});
            // 
            // riCustomDate.CalendarTimeProperties
            // 
            this.riCustomDate.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riCustomDate.Name = "riCustomDate";
            // 
            // riCbDocTask
            // 
            this.riCbDocTask.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riCbDocTask.Buttons"))))});
            this.riCbDocTask.Name = "riCbDocTask";

            resources.ApplyResources(this.rcWBS, "rcWBS");
            this.rcWBS.ExpandCollapseItem.Id = 0;
            this.rcWBS.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.rcWBS.ExpandCollapseItem,
            this.bbiNew,
            this.bbiOpen,
            this.bbiClose,
            this.bbiRemove,
            this.bbiRefresh,
            this.bbiClear,
            this.bbiInfo,
            this.bbiFind,
            this.bbiHelp,
            this.bbiAdd,
            this.bbiInsert,
            this.bbiIndent,
            this.bbiOutdent,
            this.bbiMoveup,
            this.bbiMovedown,
            this.bbiCut,
            this.bbiCopy,
            this.bbiPasteOpt,
            this.bbiTaskRevise,
            this.bbiDelete,
            this.bbiSend,
            this.bbiShowWrkFlw,
            this.bbiFlushWrkFlw,
            this.bbiSchedule,
            this.bbiStartWrkFlw,
            this.bbiSchStrtWrkFlw,
            this.bbiGenNumber,
            this.bbiAddRelatedItem,
            this.bbiUpdtAppStatus,
            this.bbiExpandAll,
            this.bbiCollapseAll,
            this.bbiShowEnqProj,
            this.bbiWBSusers,
            this.bbiSchBaseline,
            this.bbiComplete,
            this.bbiReopen,
            this.bbiWBSRevise,
            this.bbiUpdtPercnt,
            this.bbiAutoInitOpts,
            this.bbiConstraints,
            this.bbiCmpOldSch,
            this.bbiViewOldSch,
            this.bbiFiltrCustSch,
            this.bbiViewDelTasks,
            this.bbiNotifyMailConfig,
            this.bbiAutoInitOptions,
            this.bbiSubsNotify,
            this.bbiConstraintOpts,
            this.bbiCustTabs,
            this.bbiLegends,
            this.bbiImpExcel,
            this.bbiImpMSProj,
            this.bbiImpSubWBSMaster,
            this.bbiMSProjImpDet,
            this.bbiExpMSproj,
            this.bbiUpdtSubExcel,
            this.bbiUpdtSubMSproj,
            this.bbiImpWBSExcel,
            this.bbiImpWBSMSproj,
            this.bbiImpWBSExist,
            this.bbiImpWBSMaster,
            this.bbiImpExcelTemp,
            this.bbiExpWBSMaster,
            this.bbiExpWBSMSProj,
            this.bbiUpdtWBSExcel,
            this.bbiUpdtWBSMSproj,
            this.bbiGenTemp,
            this.bbiChangeView,
            this.bbiChooseCols,
            this.bbiSaveCurrView,
            this.bbiApplyCurrView,
            this.bbiDispTaskRel,
            this.bbiQANew,
            this.bbiQAOpen,
            this.bbiQAInfo,
            this.bbiQAClose,
            this.bbiAddMainTask,
            this.bbiAddSubTask,
            this.bbiPaste,
            this.bbiPasteSpecial,
            this.bbiInsertBefore,
            this.bbiInsertAfter,
            this.bbiCreateConstr,
            this.bbiRemConstr,
            this.bbiResConstr,
            this.bbiTaskCreateConst,
            this.bbiTaskRemConst,
            this.bbiTaskResConst,
            this.bbiMinimize,
            this.bbiRestore,
            this.bbiCloseWindow,
            this.bbiPivotView,
            this.bbiNewView,
            this.bbiReplaceView,
            this.bsiExcelOptions,
            this.bbiExpExcel,
            this.barButtonItem2,
            this.bsiWBSExcelOptions,
            this.bbiExpWBSExcel,
            this.bbiUnformatExp,
            this.bbiRefreshNew,
            this.bbiExpToPDF,
            this.bbiExpHTML,
            this.bbiExpPercentageToMSP,
            this.bsiPercentage,
            this.bsiImportFrom,
            this.bsiExportTo,
            this.bsiUpdateFrom,
            this.bsiImpExcel,
            this.bsiImpMSP,
            this.bsiImpWBSMst,
            this.bsiExpFormattedExcel,
            this.bsiExpUnFormattedExcel,
            this.bsiExpMSP,
            this.bbiInternalRevision,
            this.bbiTaskMove,
            this.bbiBulkAttachDocuments,
            this.btnPublish,
            this.bbSendToPersonalFolder,
            this.bbiReviseHistory,
            this.bbiExportImport,
            this.bbiExport,
            this.bbiImport,
            this.bbiMicroscheduling,
            this.bbiAllTasks,
            this.bbiSelectedTasks,
            this.bbiBetaDistribution,
            this.bbiEVMSdetails,
            this.bbiCreateNotification,
            this.bbiInheritNotification,
            this.bbiCreateNotifications,
            this.bbiValidateRules,
            this.beiWBSHomeViews,
            this.bbiCreateTask,
            this.bbiEVMSOptions,
            this.bbiCreateWBSLevel});
            this.rcWBS.LargeImages = this.imglLarge;
            this.rcWBS.MaxItemId = 201;
            this.rcWBS.Name = "rcWBS";
            this.rcWBS.PageHeaderItemLinks.Add(this.bbiMinimize);
            this.rcWBS.PageHeaderItemLinks.Add(this.bbiRestore);
            this.rcWBS.PageHeaderItemLinks.Add(this.bbiCloseWindow);
            this.rcWBS.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.rpHome,
            this.rpWBS,
            this.rpTask,
            this.rbpImportExport,
            this.rpView,
            this.rpImpExp,
            this.rpImpExpTask});
            this.rcWBS.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiWBSHomeViews,
            this.repositoryItemCheckEdit1});
            this.rcWBS.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2007;
            this.rcWBS.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.True;
            // 
            // bbiNew
            // 
            resources.ApplyResources(this.bbiNew, "bbiNew");
            this.bbiNew.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiNew.Glyph")));
            this.bbiNew.Id = 1;
            this.bbiNew.ImageIndex = 25;
            this.bbiNew.Name = "bbiNew";
            this.bbiNew.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bbiNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiNew_ItemClick);
            // 
            // bbiOpen
            // 
            this.bbiOpen.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.bbiOpen, "bbiOpen");
            this.bbiOpen.DropDownControl = this.pmOpen;
            this.bbiOpen.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiOpen.Glyph")));
            this.bbiOpen.Id = 2;
            this.bbiOpen.ImageIndex = 26;
            this.bbiOpen.Name = "bbiOpen";
            this.bbiOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiOpen_ItemClick);
            // 
            // pmOpen
            // 
            this.pmOpen.Name = "pmOpen";
            this.pmOpen.Ribbon = this.rcWBS;
            // 
            // bbiClose
            // 
            resources.ApplyResources(this.bbiClose, "bbiClose");
            this.bbiClose.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiClose.Glyph")));
            this.bbiClose.Id = 3;
            this.bbiClose.ImageIndex = 21;
            this.bbiClose.Name = "bbiClose";
            this.bbiClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiClose_ItemClick);
            // 
            // bbiRemove
            // 
            resources.ApplyResources(this.bbiRemove, "bbiRemove");
            this.bbiRemove.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiRemove.Glyph")));
            this.bbiRemove.Id = 7;
            this.bbiRemove.ImageIndex = 27;
            this.bbiRemove.Name = "bbiRemove";
            this.bbiRemove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiRemove_ItemClick);
            // 
            // bbiRefresh
            // 
            resources.ApplyResources(this.bbiRefresh, "bbiRefresh");
            this.bbiRefresh.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiRefresh.Glyph")));
            this.bbiRefresh.Id = 8;
            this.bbiRefresh.ImageIndex = 32;
            this.bbiRefresh.Name = "bbiRefresh";
            this.bbiRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiRefresh_ItemClick);
            // 
            // bbiClear
            // 
            resources.ApplyResources(this.bbiClear, "bbiClear");
            this.bbiClear.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiClear.Glyph")));
            this.bbiClear.Id = 9;
            this.bbiClear.ImageIndex = 20;
            this.bbiClear.Name = "bbiClear";
            this.bbiClear.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiClear_ItemClick);
            // 
            // bbiInfo
            // 
            this.bbiInfo.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.bbiInfo, "bbiInfo");
            this.bbiInfo.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiInfo.Glyph")));
            this.bbiInfo.Id = 10;
            this.bbiInfo.ImageIndex = 0;
            this.bbiInfo.Name = "bbiInfo";
            this.bbiInfo.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiInfo_DownChanged);
            this.bbiInfo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiInfo_ItemClick);
            // 
            // bbiFind
            // 
            this.bbiFind.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.bbiFind, "bbiFind");
            this.bbiFind.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiFind.Glyph")));
            this.bbiFind.Id = 11;
            this.bbiFind.ImageIndex = 7;
            this.bbiFind.Name = "bbiFind";
            this.bbiFind.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiFind_ItemClick);
            // 
            // bbiHelp
            // 
            resources.ApplyResources(this.bbiHelp, "bbiHelp");
            this.bbiHelp.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiHelp.Glyph")));
            this.bbiHelp.Id = 12;
            this.bbiHelp.ImageIndex = 23;
            this.bbiHelp.Name = "bbiHelp";
            this.bbiHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiHelp_ItemClick);
            // 
            // bbiAdd
            // 
            this.bbiAdd.ActAsDropDown = true;
            this.bbiAdd.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.bbiAdd, "bbiAdd");
            this.bbiAdd.DropDownControl = this.pmAddTask;
            this.bbiAdd.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiAdd.Glyph")));
            this.bbiAdd.Id = 13;
            this.bbiAdd.ImageIndex = 1;
            this.bbiAdd.Name = "bbiAdd";
            // 
            // pmAddTask
            // 
            this.pmAddTask.ItemLinks.Add(this.bbiAddMainTask);
            this.pmAddTask.ItemLinks.Add(this.bbiAddSubTask);
            this.pmAddTask.Name = "pmAddTask";
            this.pmAddTask.Ribbon = this.rcWBS;
            // 
            // bbiAddMainTask
            // 
            resources.ApplyResources(this.bbiAddMainTask, "bbiAddMainTask");
            this.bbiAddMainTask.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiAddMainTask.Glyph")));
            this.bbiAddMainTask.Id = 96;
            this.bbiAddMainTask.ImageIndex = 1;
            this.bbiAddMainTask.Name = "bbiAddMainTask";
            this.bbiAddMainTask.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bbiAddMainTask.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiAddMainTask_ItemClick);
            // 
            // bbiAddSubTask
            // 
            resources.ApplyResources(this.bbiAddSubTask, "bbiAddSubTask");
            this.bbiAddSubTask.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiAddSubTask.Glyph")));
            this.bbiAddSubTask.Id = 97;
            this.bbiAddSubTask.ImageIndex = 2;
            this.bbiAddSubTask.Name = "bbiAddSubTask";
            this.bbiAddSubTask.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bbiAddSubTask.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiAddSubTask_ItemClick);
            // 
            // bbiInsert
            // 
            this.bbiInsert.ActAsDropDown = true;
            this.bbiInsert.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.bbiInsert, "bbiInsert");
            this.bbiInsert.DropDownControl = this.pmInsert;
            this.bbiInsert.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiInsert.Glyph")));
            this.bbiInsert.Id = 14;
            this.bbiInsert.ImageIndex = 10;
            this.bbiInsert.Name = "bbiInsert";
            // 
            // pmInsert
            // 
            this.pmInsert.ItemLinks.Add(this.bbiInsertBefore);
            this.pmInsert.ItemLinks.Add(this.bbiInsertAfter);
            this.pmInsert.Name = "pmInsert";
            this.pmInsert.Ribbon = this.rcWBS;
            // 
            // bbiInsertBefore
            // 
            resources.ApplyResources(this.bbiInsertBefore, "bbiInsertBefore");
            this.bbiInsertBefore.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiInsertBefore.Glyph")));
            this.bbiInsertBefore.Id = 100;
            this.bbiInsertBefore.ImageIndex = 11;
            this.bbiInsertBefore.Name = "bbiInsertBefore";
            this.bbiInsertBefore.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiInsertBefore_ItemClick);
            // 
            // bbiInsertAfter
            // 
            resources.ApplyResources(this.bbiInsertAfter, "bbiInsertAfter");
            this.bbiInsertAfter.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiInsertAfter.Glyph")));
            this.bbiInsertAfter.Id = 101;
            this.bbiInsertAfter.ImageIndex = 10;
            this.bbiInsertAfter.Name = "bbiInsertAfter";
            this.bbiInsertAfter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiInsertAfter_ItemClick);
            // 
            // bbiIndent
            // 
            resources.ApplyResources(this.bbiIndent, "bbiIndent");
            this.bbiIndent.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiIndent.Glyph")));
            this.bbiIndent.Id = 15;
            this.bbiIndent.ImageIndex = 9;
            this.bbiIndent.Name = "bbiIndent";
            this.bbiIndent.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiIndent_ItemClick);
            // 
            // bbiOutdent
            // 
            resources.ApplyResources(this.bbiOutdent, "bbiOutdent");
            this.bbiOutdent.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiOutdent.Glyph")));
            this.bbiOutdent.Id = 16;
            this.bbiOutdent.ImageIndex = 6;
            this.bbiOutdent.Name = "bbiOutdent";
            this.bbiOutdent.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiOutdent_ItemClick);
            // 
            // bbiMoveup
            // 
            resources.ApplyResources(this.bbiMoveup, "bbiMoveup");
            this.bbiMoveup.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiMoveup.Glyph")));
            this.bbiMoveup.Id = 17;
            this.bbiMoveup.ImageIndex = 13;
            this.bbiMoveup.Name = "bbiMoveup";
            this.bbiMoveup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiMoveup_ItemClick);
            // 
            // bbiMovedown
            //
            resources.ApplyResources(this.bbiMovedown, "bbiMovedown");
            this.bbiMovedown.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiMovedown.Glyph")));
            this.bbiMovedown.Id = 18;
            this.bbiMovedown.ImageIndex = 12;
            this.bbiMovedown.Name = "bbiMovedown";
            this.bbiMovedown.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiMovedown_ItemClick);
            // 
            // bbiCut
            // 
            resources.ApplyResources(this.bbiCut, "bbiCut");
            this.bbiCut.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiCut.Glyph")));
            this.bbiCut.Id = 19;
            this.bbiCut.ImageIndex = 4;
            this.bbiCut.Name = "bbiCut";
            this.bbiCut.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCut_ItemClick);
            // 
            // bbiCopy
            // 
            resources.ApplyResources(this.bbiCopy, "bbiCopy");
            this.bbiCopy.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiCopy.Glyph")));
            this.bbiCopy.Id = 20;
            this.bbiCopy.ImageIndex = 3;
            this.bbiCopy.Name = "bbiCopy";
            this.bbiCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCopy_ItemClick);
            // 
            // bbiPasteOpt
            // 
            this.bbiPasteOpt.ActAsDropDown = true;
            this.bbiPasteOpt.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.bbiPasteOpt, "bbiPasteOpt");
            this.bbiPasteOpt.DropDownControl = this.pmPaste;
            this.bbiPasteOpt.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiPasteOpt.Glyph")));
            this.bbiPasteOpt.Id = 21;
            this.bbiPasteOpt.ImageIndex = 14;
            this.bbiPasteOpt.Name = "bbiPasteOpt";
            // 
            // pmPaste
            // 
            this.pmPaste.ItemLinks.Add(this.bbiPaste);
            this.pmPaste.ItemLinks.Add(this.bbiPasteSpecial);
            this.pmPaste.Name = "pmPaste";
            this.pmPaste.Ribbon = this.rcWBS;
            // 
            // bbiPaste
            // 
            resources.ApplyResources(this.bbiPaste, "bbiPaste");
            this.bbiPaste.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiPaste.Glyph")));
            this.bbiPaste.Id = 98;
            this.bbiPaste.ImageIndex = 14;
            this.bbiPaste.Name = "bbiPaste";
            this.bbiPaste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiPaste_ItemClick);
            // 
            // bbiPasteSpecial
            // 
            resources.ApplyResources(this.bbiPasteSpecial, "bbiPasteSpecial");
            this.bbiPasteSpecial.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiPasteSpecial.Glyph")));
            this.bbiPasteSpecial.Id = 99;
            this.bbiPasteSpecial.ImageIndex = 15;
            this.bbiPasteSpecial.Name = "bbiPasteSpecial";
            this.bbiPasteSpecial.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiPasteSpecial_ItemClick);
            // 
            // bbiTaskRevise
            // 
            resources.ApplyResources(this.bbiTaskRevise, "bbiTaskRevise");
            this.bbiTaskRevise.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiTaskRevise.Glyph")));
            this.bbiTaskRevise.Id = 22;
            this.bbiTaskRevise.ImageIndex = 16;
            this.bbiTaskRevise.Name = "bbiTaskRevise";
            this.bbiTaskRevise.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiTaskRevise_ItemClick);
            // 
            // bbiDelete
            // 
            resources.ApplyResources(this.bbiDelete, "bbiDelete");
            this.bbiDelete.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiDelete.Glyph")));
            this.bbiDelete.Id = 23;
            this.bbiDelete.ImageIndex = 5;
            this.bbiDelete.Name = "bbiDelete";
            this.bbiDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiDelete_ItemClick);
            // 
            // bbiSend
            // 
            resources.ApplyResources(this.bbiSend, "bbiSend");
            this.bbiSend.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiSend.Glyph")));
            this.bbiSend.Id = 24;
            this.bbiSend.ImageIndex = 9;
            this.bbiSend.Name = "bbiSend";
            this.bbiSend.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiSend_ItemClick);
            // 
            // bbiShowWrkFlw
            // 
            resources.ApplyResources(this.bbiShowWrkFlw, "bbiShowWrkFlw");
            this.bbiShowWrkFlw.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiShowWrkFlw.Glyph")));
            this.bbiShowWrkFlw.Id = 25;
            this.bbiShowWrkFlw.ImageIndex = 18;
            this.bbiShowWrkFlw.Name = "bbiShowWrkFlw";
            this.bbiShowWrkFlw.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiShowWrkFlw_ItemClick);
            // 
            // bbiFlushWrkFlw
            // 
            resources.ApplyResources(this.bbiFlushWrkFlw, "bbiFlushWrkFlw");
            this.bbiFlushWrkFlw.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiFlushWrkFlw.Glyph")));
            this.bbiFlushWrkFlw.Id = 26;
            this.bbiFlushWrkFlw.ImageIndex = 8;
            this.bbiFlushWrkFlw.Name = "bbiFlushWrkFlw";
            this.bbiFlushWrkFlw.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiFlushWrkFlw_ItemClick);
            // 
            // bbiSchedule
            // 
            resources.ApplyResources(this.bbiSchedule, "bbiSchedule");
            this.bbiSchedule.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiSchedule.Glyph")));
            this.bbiSchedule.Id = 27;
            this.bbiSchedule.ImageIndex = 17;
            this.bbiSchedule.Name = "bbiSchedule";
            this.bbiSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiSchedule_ItemClick);
            // 
            // bbiStartWrkFlw
            // 
            resources.ApplyResources(this.bbiStartWrkFlw, "bbiStartWrkFlw");
            this.bbiStartWrkFlw.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiStartWrkFlw.Glyph")));
            this.bbiStartWrkFlw.Id = 28;
            this.bbiStartWrkFlw.ImageIndex = 19;
            this.bbiStartWrkFlw.Name = "bbiStartWrkFlw";
            this.bbiStartWrkFlw.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiStartWrkFlw_ItemClick);
            // 
            // bbiSchStrtWrkFlw
            // 
            resources.ApplyResources(this.bbiSchStrtWrkFlw, "bbiSchStrtWrkFlw");
            this.bbiSchStrtWrkFlw.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiSchStrtWrkFlw.Glyph")));
            this.bbiSchStrtWrkFlw.Id = 29;
            this.bbiSchStrtWrkFlw.ImageIndex = 30;
            this.bbiSchStrtWrkFlw.Name = "bbiSchStrtWrkFlw";
            this.bbiSchStrtWrkFlw.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiSchStrtWrkFlw_ItemClick);
            // 
            // bbiGenNumber
            // 
            resources.ApplyResources(this.bbiGenNumber, "bbiGenNumber");
            this.bbiGenNumber.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiGenNumber.Glyph")));
            this.bbiGenNumber.Id = 30;
            this.bbiGenNumber.ImageIndex = 31;
            this.bbiGenNumber.Name = "bbiGenNumber";
            this.bbiGenNumber.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiGenNumber_ItemClick);
            // 
            // bbiAddRelatedItem
            // 
            resources.ApplyResources(this.bbiAddRelatedItem, "bbiAddRelatedItem");
            this.bbiAddRelatedItem.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiAddRelatedItem.Glyph")));
            this.bbiAddRelatedItem.Id = 31;
            this.bbiAddRelatedItem.ImageIndex = 29;
            this.bbiAddRelatedItem.Name = "bbiAddRelatedItem";
            this.bbiAddRelatedItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiAddRelatedItem_ItemClick);
            // 
            // bbiUpdtAppStatus
            // 
            resources.ApplyResources(this.bbiUpdtAppStatus, "bbiUpdtAppStatus");
            this.bbiUpdtAppStatus.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiUpdtAppStatus.Glyph")));
            this.bbiUpdtAppStatus.Id = 32;
            this.bbiUpdtAppStatus.ImageIndex = 33;
            this.bbiUpdtAppStatus.Name = "bbiUpdtAppStatus";
            this.bbiUpdtAppStatus.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiUpdtAppStatus_ItemClick);
            // 
            // bbiExpandAll
            // 
            resources.ApplyResources(this.bbiExpandAll, "bbiExpandAll");
            this.bbiExpandAll.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiExpandAll.Glyph")));
            this.bbiExpandAll.Id = 33;
            this.bbiExpandAll.ImageIndex = 35;
            this.bbiExpandAll.Name = "bbiExpandAll";
            this.bbiExpandAll.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiExpandAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExpandAll_ItemClick);
            // 
            // bbiCollapseAll
            // 
            resources.ApplyResources(this.bbiCollapseAll, "bbiCollapseAll");
            this.bbiCollapseAll.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiCollapseAll.Glyph")));
            this.bbiCollapseAll.Id = 34;
            this.bbiCollapseAll.ImageIndex = 34;
            this.bbiCollapseAll.Name = "bbiCollapseAll";
            this.bbiCollapseAll.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiCollapseAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCollapseAll_ItemClick);
            // 
            // bbiShowEnqProj
            // 
            resources.ApplyResources(this.bbiShowEnqProj, "bbiShowEnqProj");
            this.bbiShowEnqProj.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiShowEnqProj.Glyph")));
            this.bbiShowEnqProj.Id = 36;
            this.bbiShowEnqProj.ImageIndex = 36;
            this.bbiShowEnqProj.Name = "bbiShowEnqProj";
            this.bbiShowEnqProj.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiShowEnqProj.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiShowEnqProj_ItemClick);
            // 
            // bbiWBSusers
            // 
            resources.ApplyResources(this.bbiWBSusers, "bbiWBSusers");
            this.bbiWBSusers.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiWBSusers.Glyph")));
            this.bbiWBSusers.Id = 37;
            this.bbiWBSusers.ImageIndex = 37;
            this.bbiWBSusers.Name = "bbiWBSusers";
            this.bbiWBSusers.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiWBSusers.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiWBSusers_ItemClick);
            // 
            // bbiSchBaseline
            // 
            resources.ApplyResources(this.bbiSchBaseline, "bbiSchBaseline");
            this.bbiSchBaseline.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiSchBaseline.Glyph")));
            this.bbiSchBaseline.Id = 39;
            this.bbiSchBaseline.ImageIndex = 38;
            this.bbiSchBaseline.Name = "bbiSchBaseline";
            this.bbiSchBaseline.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiSchBaseline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiSchBaseline_ItemClick);
            // 
            // bbiComplete
            // 
            resources.ApplyResources(this.bbiComplete, "bbiComplete");
            this.bbiComplete.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiComplete.Glyph")));
            this.bbiComplete.Id = 40;
            this.bbiComplete.ImageIndex = 39;
            this.bbiComplete.Name = "bbiComplete";
            this.bbiComplete.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiComplete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiComplete_ItemClick);
            // 
            // bbiReopen
            // 
            resources.ApplyResources(this.bbiReopen, "bbiReopen");
            this.bbiReopen.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiReopen.Glyph")));
            this.bbiReopen.Id = 41;
            this.bbiReopen.ImageIndex = 40;
            this.bbiReopen.Name = "bbiReopen";
            this.bbiReopen.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiReopen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiReopen_ItemClick);
            // 
            // bbiWBSRevise
            // 
            resources.ApplyResources(this.bbiWBSRevise, "bbiWBSRevise");
            this.bbiWBSRevise.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiWBSRevise.Glyph")));
            this.bbiWBSRevise.Id = 42;
            this.bbiWBSRevise.ImageIndex = 41;
            this.bbiWBSRevise.Name = "bbiWBSRevise";
            this.bbiWBSRevise.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiWBSRevise.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiWBSRevise_ItemClick);
            // 
            // bbiUpdtPercnt
            // 
            resources.ApplyResources(this.bbiUpdtPercnt, "bbiUpdtPercnt");
            this.bbiUpdtPercnt.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiUpdtPercnt.Glyph")));
            this.bbiUpdtPercnt.Id = 43;
            this.bbiUpdtPercnt.ImageIndex = 42;
            this.bbiUpdtPercnt.Name = "bbiUpdtPercnt";
            this.bbiUpdtPercnt.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiUpdtPercnt.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiUpdtPercnt_ItemClick);
            // 
            // bbiAutoInitOpts
            // 
            resources.ApplyResources(this.bbiAutoInitOpts, "bbiAutoInitOpts");
            this.bbiAutoInitOpts.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiAutoInitOpts.Glyph")));
            this.bbiAutoInitOpts.Id = 44;
            this.bbiAutoInitOpts.ImageIndex = 43;
            this.bbiAutoInitOpts.Name = "bbiAutoInitOpts";
            this.bbiAutoInitOpts.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiAutoInitOpts.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiAutoInitOpts_ItemClick);
            // 
            // bbiConstraints
            // 
            this.bbiConstraints.ActAsDropDown = true;
            this.bbiConstraints.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.bbiConstraints, "bbiConstraints");
            this.bbiConstraints.DropDownControl = this.pmConstraints;
            this.bbiConstraints.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiConstraints.Glyph")));
            this.bbiConstraints.Id = 45;
            this.bbiConstraints.Name = "bbiConstraints";
            // 
            // pmConstraints
            // 
            this.pmConstraints.ItemLinks.Add(this.bbiCreateConstr);
            this.pmConstraints.ItemLinks.Add(this.bbiRemConstr);
            this.pmConstraints.ItemLinks.Add(this.bbiResConstr);
            this.pmConstraints.Name = "pmConstraints";
            this.pmConstraints.Ribbon = this.rcWBS;
            // 
            // bbiCreateConstr
            // 
            resources.ApplyResources(this.bbiCreateConstr, "bbiCreateConstr");
            this.bbiCreateConstr.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiCreateConstr.Glyph")));
            this.bbiCreateConstr.Id = 102;
            this.bbiCreateConstr.ImageIndex = 63;
            this.bbiCreateConstr.Name = "bbiCreateConstr";
            this.bbiCreateConstr.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCreateConstr_ItemClick);
            // 
            // bbiRemConstr
            // 
            resources.ApplyResources(this.bbiRemConstr, "bbiRemConstr");
            this.bbiRemConstr.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiRemConstr.Glyph")));
            this.bbiRemConstr.Id = 103;
            this.bbiRemConstr.ImageIndex = 64;
            this.bbiRemConstr.Name = "bbiRemConstr";
            this.bbiRemConstr.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiRemConstr_ItemClick);
            // 
            // bbiResConstr
            // 
            resources.ApplyResources(this.bbiResConstr, "bbiResConstr");
            this.bbiResConstr.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiResConstr.Glyph")));
            this.bbiResConstr.Id = 104;
            this.bbiResConstr.ImageIndex = 62;
            this.bbiResConstr.Name = "bbiResConstr";
            this.bbiResConstr.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiResConstr_ItemClick);
            // 
            // bbiCmpOldSch
            // 
            resources.ApplyResources(this.bbiCmpOldSch, "bbiCmpOldSch");
            this.bbiCmpOldSch.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiCmpOldSch.Glyph")));
            this.bbiCmpOldSch.Id = 46;
            this.bbiCmpOldSch.ImageIndex = 44;
            this.bbiCmpOldSch.Name = "bbiCmpOldSch";
            this.bbiCmpOldSch.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiCmpOldSch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCmpOldSch_ItemClick);
            // 
            // bbiViewOldSch
            // 
            resources.ApplyResources(this.bbiViewOldSch, "bbiViewOldSch");
            this.bbiViewOldSch.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiViewOldSch.Glyph")));
            this.bbiViewOldSch.Id = 47;
            this.bbiViewOldSch.ImageIndex = 45;
            this.bbiViewOldSch.Name = "bbiViewOldSch";
            this.bbiViewOldSch.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiViewOldSch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiViewOldSch_ItemClick);
            // 
            // bbiFiltrCustSch
            // 
            resources.ApplyResources(this.bbiFiltrCustSch, "bbiFiltrCustSch");
            this.bbiFiltrCustSch.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiFiltrCustSch.Glyph")));
            this.bbiFiltrCustSch.Id = 48;
            this.bbiFiltrCustSch.ImageIndex = 46;
            this.bbiFiltrCustSch.Name = "bbiFiltrCustSch";
            this.bbiFiltrCustSch.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiFiltrCustSch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiFiltrCustSch_ItemClick);
            // 
            // bbiViewDelTasks
            // 
            resources.ApplyResources(this.bbiViewDelTasks, "bbiViewDelTasks");
            this.bbiViewDelTasks.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiViewDelTasks.Glyph")));
            this.bbiViewDelTasks.Id = 49;
            this.bbiViewDelTasks.ImageIndex = 47;
            this.bbiViewDelTasks.Name = "bbiViewDelTasks";
            this.bbiViewDelTasks.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiViewDelTasks.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiViewDelTasks_ItemClick);
            // 
            // bbiNotifyMailConfig
            // 
            resources.ApplyResources(this.bbiNotifyMailConfig, "bbiNotifyMailConfig");
            this.bbiNotifyMailConfig.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiNotifyMailConfig.Glyph")));
            this.bbiNotifyMailConfig.Id = 50;
            this.bbiNotifyMailConfig.ImageIndex = 48;
            this.bbiNotifyMailConfig.Name = "bbiNotifyMailConfig";
            this.bbiNotifyMailConfig.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiNotifyMailConfig.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiNotifyMailConfig_ItemClick);
            // 
            // bbiAutoInitOptions
            // 
            resources.ApplyResources(this.bbiAutoInitOptions, "bbiAutoInitOptions");
            this.bbiAutoInitOptions.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiAutoInitOptions.Glyph")));
            this.bbiAutoInitOptions.Id = 56;
            this.bbiAutoInitOptions.ImageIndex = 43;
            this.bbiAutoInitOptions.Name = "bbiAutoInitOptions";
            this.bbiAutoInitOptions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiAutoInitOptions_ItemClick);
            // 
            // bbiSubsNotify
            // 
            this.bbiSubsNotify.ActAsDropDown = true;
            this.bbiSubsNotify.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.bbiSubsNotify, "bbiSubsNotify");
            this.bbiSubsNotify.DropDownControl = this.pmNotifications;
            this.bbiSubsNotify.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiSubsNotify.Glyph")));
            this.bbiSubsNotify.Id = 57;
            this.bbiSubsNotify.ImageIndex = 49;
            this.bbiSubsNotify.Name = "bbiSubsNotify";
            this.bbiSubsNotify.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiSubsNotify_ItemClick);
            // 
            // pmNotifications
            // 
            this.pmNotifications.ItemLinks.Add(this.bbiCreateNotifications);
            this.pmNotifications.ItemLinks.Add(this.bbiInheritNotification);
            this.pmNotifications.Name = "pmNotifications";
            this.pmNotifications.Ribbon = this.rcWBS;
            // 
            // bbiCreateNotifications
            // 
            resources.ApplyResources(this.bbiCreateNotifications, "bbiCreateNotifications");
            this.bbiCreateNotifications.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiCreateNotifications.Glyph")));
            this.bbiCreateNotifications.Id = 190;
            this.bbiCreateNotifications.Name = "bbiCreateNotifications";
            this.bbiCreateNotifications.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCreateNotifications_ItemClick);
            // 
            // bbiInheritNotification
            // 
            resources.ApplyResources(this.bbiInheritNotification, "bbiInheritNotification");
            this.bbiInheritNotification.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiInheritNotification.Glyph")));
            this.bbiInheritNotification.Id = 189;
            this.bbiInheritNotification.Name = "bbiInheritNotification";
            this.bbiInheritNotification.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiInheritNotification_ItemClick);
            // 
            // bbiConstraintOpts
            // 
            this.bbiConstraintOpts.ActAsDropDown = true;
            this.bbiConstraintOpts.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.bbiConstraintOpts, "bbiConstraintOpts");
            this.bbiConstraintOpts.DropDownControl = this.pmTaskConstraints;
            this.bbiConstraintOpts.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiConstraintOpts.Glyph")));
            this.bbiConstraintOpts.Id = 58;
            this.bbiConstraintOpts.Name = "bbiConstraintOpts";
            //
            // pmTaskConstraints
            //
            this.pmTaskConstraints.ItemLinks.Add(this.bbiTaskCreateConst);
            this.pmTaskConstraints.ItemLinks.Add(this.bbiTaskRemConst);
            this.pmTaskConstraints.ItemLinks.Add(this.bbiTaskResConst);
            this.pmTaskConstraints.Name = "pmTaskConstraints";
            this.pmTaskConstraints.Ribbon = this.rcWBS;
            // 
            // bbiTaskCreateConst
            // 
            resources.ApplyResources(this.bbiTaskCreateConst, "bbiTaskCreateConst");
            this.bbiTaskCreateConst.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiTaskCreateConst.Glyph")));
            this.bbiTaskCreateConst.Id = 111;
            this.bbiTaskCreateConst.ImageIndex = 63;
            this.bbiTaskCreateConst.Name = "bbiTaskCreateConst";
            this.bbiTaskCreateConst.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiTaskCreateConst_ItemClick);
            // 
            // bbiTaskRemConst
            // 
            resources.ApplyResources(this.bbiTaskRemConst, "bbiTaskRemConst");
            this.bbiTaskRemConst.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiTaskRemConst.Glyph")));
            this.bbiTaskRemConst.Id = 112;
            this.bbiTaskRemConst.ImageIndex = 64;
            this.bbiTaskRemConst.Name = "bbiTaskRemConst";
            this.bbiTaskRemConst.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiTaskRemConst_ItemClick);
            // 
            // bbiTaskResConst
            // 
            resources.ApplyResources(this.bbiTaskResConst, "bbiTaskResConst");
            this.bbiTaskResConst.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiTaskResConst.Glyph")));
            this.bbiTaskResConst.Id = 113;
            this.bbiTaskResConst.ImageIndex = 62;
            this.bbiTaskResConst.Name = "bbiTaskResConst";
            this.bbiTaskResConst.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiTaskResConst_ItemClick);
            // 
            // bbiCustTabs
            // 
            resources.ApplyResources(this.bbiCustTabs, "bbiCustTabs");
            this.bbiCustTabs.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiCustTabs.Glyph")));
            this.bbiCustTabs.Id = 59;
            this.bbiCustTabs.Name = "bbiCustTabs";
            this.bbiCustTabs.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiCustTabs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCustTabs_ItemClick);
            // 
            // bbiLegends
            // 
            resources.ApplyResources(this.bbiLegends, "bbiLegends");
            this.bbiLegends.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiLegends.Glyph")));
            this.bbiLegends.Id = 60;
            this.bbiLegends.ImageIndex = 50;
            this.bbiLegends.Name = "bbiLegends";
            this.bbiLegends.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiLegends.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiLegends_ItemClick);
            // 
            // bbiImpExcel
            // 
            resources.ApplyResources(this.bbiImpExcel, "bbiImpExcel");
            this.bbiImpExcel.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiImpExcel.Glyph")));
            this.bbiImpExcel.Id = 61;
            this.bbiImpExcel.ImageIndex = 51;
            this.bbiImpExcel.Name = "bbiImpExcel";
            this.bbiImpExcel.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bbiImpExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiImpExcel_ItemClick);
            // 
            // bbiImpMSProj
            // 
            resources.ApplyResources(this.bbiImpMSProj, "bbiImpMSProj");
            this.bbiImpMSProj.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiImpMSProj.Glyph")));
            this.bbiImpMSProj.Id = 62;
            this.bbiImpMSProj.ImageIndex = 52;
            this.bbiImpMSProj.Name = "bbiImpMSProj";
            this.bbiImpMSProj.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiImpMSProj_ItemClick);
            // 
            // bbiImpSubWBSMaster
            // 
            resources.ApplyResources(this.bbiImpSubWBSMaster, "bbiImpSubWBSMaster");
            this.bbiImpSubWBSMaster.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiImpSubWBSMaster.Glyph")));
            this.bbiImpSubWBSMaster.Id = 63;
            this.bbiImpSubWBSMaster.ImageIndex = 53;
            this.bbiImpSubWBSMaster.Name = "bbiImpSubWBSMaster";
            this.bbiImpSubWBSMaster.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bbiImpSubWBSMaster.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiImpSubWBSMaster_ItemClick);
            // 
            // bbiMSProjImpDet
            // 
            resources.ApplyResources(this.bbiMSProjImpDet, "bbiMSProjImpDet");
            this.bbiMSProjImpDet.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiMSProjImpDet.Glyph")));
            this.bbiMSProjImpDet.Id = 64;
            this.bbiMSProjImpDet.ImageIndex = 54;
            this.bbiMSProjImpDet.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiMSProjImpDet.LargeGlyph")));
            this.bbiMSProjImpDet.Name = "bbiMSProjImpDet";
            this.bbiMSProjImpDet.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiMSProjImpDet_ItemClick);
            // 
            // bbiExpMSproj
            // 
            resources.ApplyResources(this.bbiExpMSproj, "bbiExpMSproj");
            this.bbiExpMSproj.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiExpMSproj.Glyph")));
            this.bbiExpMSproj.Id = 67;
            this.bbiExpMSproj.ImageIndex = 57;
            this.bbiExpMSproj.Name = "bbiExpMSproj";
            this.bbiExpMSproj.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExpMSproj_ItemClick);
            // 
            // bbiUpdtSubExcel
            // 
            resources.ApplyResources(this.bbiUpdtSubExcel, "bbiUpdtSubExcel");
            this.bbiUpdtSubExcel.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiUpdtSubExcel.Glyph")));
            this.bbiUpdtSubExcel.Id = 68;
            this.bbiUpdtSubExcel.ImageIndex = 51;
            this.bbiUpdtSubExcel.Name = "bbiUpdtSubExcel";
            this.bbiUpdtSubExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiUpdtSubExcel_ItemClick);
            // 
            // bbiUpdtSubMSproj
            // 
            resources.ApplyResources(this.bbiUpdtSubMSproj, "bbiUpdtSubMSproj");
            this.bbiUpdtSubMSproj.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiUpdtSubMSproj.Glyph")));
            this.bbiUpdtSubMSproj.Id = 69;
            this.bbiUpdtSubMSproj.ImageIndex = 54;
            this.bbiUpdtSubMSproj.Name = "bbiUpdtSubMSproj";
            this.bbiUpdtSubMSproj.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiUpdtSubMSproj_ItemClick);
            // 
            // bbiImpWBSExcel
            // 
            resources.ApplyResources(this.bbiImpWBSExcel, "bbiImpWBSExcel");
            this.bbiImpWBSExcel.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiImpWBSExcel.Glyph")));
            this.bbiImpWBSExcel.Id = 70;
            this.bbiImpWBSExcel.ImageIndex = 51;
            this.bbiImpWBSExcel.Name = "bbiImpWBSExcel";
            this.bbiImpWBSExcel.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiImpWBSExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiImpWBSExcel_ItemClick);
            // 
            // bbiImpWBSMSproj
            // 
            resources.ApplyResources(this.bbiImpWBSMSproj, "bbiImpWBSMSproj");
            this.bbiImpWBSMSproj.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiImpWBSMSproj.Glyph")));
            this.bbiImpWBSMSproj.Id = 71;
            this.bbiImpWBSMSproj.ImageIndex = 52;
            this.bbiImpWBSMSproj.Name = "bbiImpWBSMSproj";
            this.bbiImpWBSMSproj.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiImpWBSMSproj.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiImpWBSMSproj_ItemClick);
            // 
            // bbiImpWBSExist
            // 
            resources.ApplyResources(this.bbiImpWBSExist, "bbiImpWBSExist");
            this.bbiImpWBSExist.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiImpWBSExist.Glyph")));
            this.bbiImpWBSExist.Id = 72;
            this.bbiImpWBSExist.ImageIndex = 58;
            this.bbiImpWBSExist.Name = "bbiImpWBSExist";
            this.bbiImpWBSExist.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiImpWBSExist_ItemClick);
            // 
            // bbiImpWBSMaster
            // 
            resources.ApplyResources(this.bbiImpWBSMaster, "bbiImpWBSMaster");
            this.bbiImpWBSMaster.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiImpWBSMaster.Glyph")));
            this.bbiImpWBSMaster.Id = 73;
            this.bbiImpWBSMaster.ImageIndex = 53;
            this.bbiImpWBSMaster.Name = "bbiImpWBSMaster";
            this.bbiImpWBSMaster.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiImpWBSMaster_ItemClick);
            // 
            // bbiImpExcelTemp
            // 
            resources.ApplyResources(this.bbiImpExcelTemp, "bbiImpExcelTemp");
            this.bbiImpExcelTemp.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiImpExcelTemp.Glyph")));
            this.bbiImpExcelTemp.Id = 74;
            this.bbiImpExcelTemp.ImageIndex = 59;
            this.bbiImpExcelTemp.Name = "bbiImpExcelTemp";
            this.bbiImpExcelTemp.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiImpExcelTemp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiImpExcelTemp_ItemClick);
            // 
            // bbiExpWBSMaster
            // 
            resources.ApplyResources(this.bbiExpWBSMaster, "bbiExpWBSMaster");
            this.bbiExpWBSMaster.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiExpWBSMaster.Glyph")));
            this.bbiExpWBSMaster.Id = 75;
            this.bbiExpWBSMaster.ImageIndex = 60;
            this.bbiExpWBSMaster.Name = "bbiExpWBSMaster";
            this.bbiExpWBSMaster.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiExpWBSMaster.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExpWBSMaster_ItemClick);
        }
    }
}
