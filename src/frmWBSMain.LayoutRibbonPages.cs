namespace WorkBreakdown
{
    public partial class frmWBSMain : System.Windows.Forms.Form, Shared.IWBS
    {
        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWBSMain));
            DevExpress.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup1 = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem1 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem2 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem3 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem4 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem5 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem6 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem7 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            resources.ApplyResources(this.bbiExpWBSMSProj, "bbiExpWBSMSProj");
            this.bbiExpWBSMSProj.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiExpWBSMSProj.Glyph")));
            this.bbiExpWBSMSProj.Id = 77;
            this.bbiExpWBSMSProj.ImageIndex = 57;
            this.bbiExpWBSMSProj.Name = "bbiExpWBSMSProj";
            this.bbiExpWBSMSProj.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExpWBSMSProj_ItemClick);
            // 
            // bbiUpdtWBSExcel
            // 
            resources.ApplyResources(this.bbiUpdtWBSExcel, "bbiUpdtWBSExcel");
            this.bbiUpdtWBSExcel.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiUpdtWBSExcel.Glyph")));
            this.bbiUpdtWBSExcel.Id = 79;
            this.bbiUpdtWBSExcel.ImageIndex = 51;
            this.bbiUpdtWBSExcel.Name = "bbiUpdtWBSExcel";
            this.bbiUpdtWBSExcel.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiUpdtWBSExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiUpdtWBSExcel_ItemClick);
            // 
            // bbiUpdtWBSMSproj
            // 
            resources.ApplyResources(this.bbiUpdtWBSMSproj, "bbiUpdtWBSMSproj");
            this.bbiUpdtWBSMSproj.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiUpdtWBSMSproj.Glyph")));
            this.bbiUpdtWBSMSproj.Id = 80;
            this.bbiUpdtWBSMSproj.ImageIndex = 54;
            this.bbiUpdtWBSMSproj.Name = "bbiUpdtWBSMSproj";
            this.bbiUpdtWBSMSproj.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiUpdtWBSMSproj_ItemClick);
            // 
            // bbiGenTemp
            // 
            resources.ApplyResources(this.bbiGenTemp, "bbiGenTemp");
            this.bbiGenTemp.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiGenTemp.Glyph")));
            this.bbiGenTemp.Id = 81;
            this.bbiGenTemp.ImageIndex = 61;
            this.bbiGenTemp.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiGenTemp.LargeGlyph")));
            this.bbiGenTemp.Name = "bbiGenTemp";
            this.bbiGenTemp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiGenTemp_ItemClick);
            // 
            // bbiChangeView
            // 
            this.bbiChangeView.ActAsDropDown = true;
            this.bbiChangeView.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.bbiChangeView, "bbiChangeView");
            this.bbiChangeView.DropDownControl = this.gddView;
            this.bbiChangeView.Id = 83;
            this.bbiChangeView.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiChangeView.LargeGlyph")));
            this.bbiChangeView.Name = "bbiChangeView";
            this.bbiChangeView.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // gddView
            // 
            // 
            // gddView.Gallery
            // 
            this.gddView.Gallery.AutoSize = DevExpress.XtraBars.Ribbon.GallerySizeMode.Both;
            this.gddView.Gallery.ColumnCount = 2;
            this.gddView.Gallery.DrawImageBackground = false;
            this.gddView.Gallery.FilterCaption = "All Views";
            resources.ApplyResources(galleryItem1, "galleryItem1");
            galleryItem1.ImageIndex = 1;
            galleryItem1.Tag = "-6";
            resources.ApplyResources(galleryItem2, "galleryItem2");
            galleryItem2.ImageIndex = 1;
            galleryItem2.Tag = -1m;
            resources.ApplyResources(galleryItem3, "galleryItem3");
            galleryItem3.ImageIndex = 1;
            galleryItem3.Tag = -2m;
            resources.ApplyResources(galleryItem4, "galleryItem4");
            galleryItem4.ImageIndex = 1;
            galleryItem4.Tag = -4m;
            resources.ApplyResources(galleryItem5, "galleryItem5");
            galleryItem5.ImageIndex = 1;
            galleryItem5.Tag = -5m;
            resources.ApplyResources(galleryItem6, "galleryItem6");
            galleryItem6.ImageIndex = 1;
            galleryItem6.Tag = -7m;
            resources.ApplyResources(galleryItem7, "galleryItem7");
            galleryItem7.ImageIndex = 1;
            galleryItem7.Tag = -8m;
            galleryItemGroup1.Items.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItem[] {
            galleryItem1,
            galleryItem2,
            galleryItem3,
            galleryItem4,
            galleryItem5,
            galleryItem6,
            galleryItem7});
            this.gddView.Gallery.Groups.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItemGroup[] {
            galleryItemGroup1});
            this.gddView.Gallery.Images = this.imgsmall;
            this.gddView.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Right;
            this.gddView.Gallery.RowCount = 10;
            this.gddView.Gallery.ShowGroupCaption = false;
            this.gddView.Gallery.ShowItemText = true;
            this.gddView.Name = "gddView";
            this.gddView.Ribbon = this.rcWBS;
            this.gddView.GalleryItemClick += new DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler(this.gddView_GalleryItemClick);
            // 
            // bbiChooseCols
            // 
            resources.ApplyResources(this.bbiChooseCols, "bbiChooseCols");
            this.bbiChooseCols.Id = 84;
            this.bbiChooseCols.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiChooseCols.LargeGlyph")));
            this.bbiChooseCols.Name = "bbiChooseCols";
            this.bbiChooseCols.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.bbiChooseCols.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiChooseCols_ItemClick);
            // 
            // bbiSaveCurrView
            // 
            this.bbiSaveCurrView.ActAsDropDown = true;
            this.bbiSaveCurrView.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.bbiSaveCurrView, "bbiSaveCurrView");
            this.bbiSaveCurrView.DropDownControl = this.pmSaveView;
            this.bbiSaveCurrView.Id = 85;
            this.bbiSaveCurrView.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiSaveCurrView.LargeGlyph")));
            this.bbiSaveCurrView.Name = "bbiSaveCurrView";
            this.bbiSaveCurrView.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // pmSaveView
            // 
            this.pmSaveView.ItemLinks.Add(this.bbiNewView);
            this.pmSaveView.ItemLinks.Add(this.bbiReplaceView);
            this.pmSaveView.Name = "pmSaveView";
            this.pmSaveView.Ribbon = this.rcWBS;
            // 
            // bbiNewView
            // 
            resources.ApplyResources(this.bbiNewView, "bbiNewView");
            this.bbiNewView.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiNewView.Glyph")));
            this.bbiNewView.Id = 130;
            this.bbiNewView.Name = "bbiNewView";
            this.bbiNewView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiNewView_ItemClick);
            // 
            // bbiReplaceView
            // 
            resources.ApplyResources(this.bbiReplaceView, "bbiReplaceView");
            this.bbiReplaceView.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiReplaceView.Glyph")));
            this.bbiReplaceView.Id = 131;
            this.bbiReplaceView.Name = "bbiReplaceView";
            this.bbiReplaceView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiReplaceView_ItemClick);
            // 
            // bbiApplyCurrView
            // 
            resources.ApplyResources(this.bbiApplyCurrView, "bbiApplyCurrView");
            this.bbiApplyCurrView.Id = 86;
            this.bbiApplyCurrView.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiApplyCurrView.LargeGlyph")));
            this.bbiApplyCurrView.Name = "bbiApplyCurrView";
            this.bbiApplyCurrView.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.bbiApplyCurrView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiApplyCurrView_ItemClick);
            // 
            // bbiDispTaskRel
            // 
            resources.ApplyResources(this.bbiDispTaskRel, "bbiDispTaskRel");
            this.bbiDispTaskRel.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiDispTaskRel.Glyph")));
            this.bbiDispTaskRel.Id = 87;
            this.bbiDispTaskRel.ImageIndex = 69;
            this.bbiDispTaskRel.Name = "bbiDispTaskRel";
            this.bbiDispTaskRel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiDispTaskRel_ItemClick);
            // 
            // bbiQANew
            // 
            resources.ApplyResources(this.bbiQANew, "bbiQANew");
            this.bbiQANew.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiQANew.Glyph")));
            this.bbiQANew.Id = 89;
            this.bbiQANew.ImageIndex = 25;
            this.bbiQANew.Name = "bbiQANew";
            this.bbiQANew.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bbiQANew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiNew_ItemClick);
            // 
            // bbiQAOpen
            // 
            this.bbiQAOpen.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.bbiQAOpen, "bbiQAOpen");
            this.bbiQAOpen.DropDownControl = this.pmOpen;
            this.bbiQAOpen.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiQAOpen.Glyph")));
            this.bbiQAOpen.Id = 90;
            this.bbiQAOpen.ImageIndex = 26;
            this.bbiQAOpen.Name = "bbiQAOpen";
            this.bbiQAOpen.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bbiQAOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiOpen_ItemClick);
            // 
            // bbiQAInfo
            // 
            resources.ApplyResources(this.bbiQAInfo, "bbiQAInfo");
            this.bbiQAInfo.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiQAInfo.Glyph")));
            this.bbiQAInfo.Id = 91;
            this.bbiQAInfo.ImageIndex = 0;
            this.bbiQAInfo.Name = "bbiQAInfo";
            this.bbiQAInfo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiQAInfo_ItemClick);
            // 
            // bbiQAClose
            // 
            resources.ApplyResources(this.bbiQAClose, "bbiQAClose");
            this.bbiQAClose.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiQAClose.Glyph")));
            this.bbiQAClose.Id = 92;
            this.bbiQAClose.ImageIndex = 21;
            this.bbiQAClose.Name = "bbiQAClose";
            this.bbiQAClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiClose_ItemClick);
            // 
            // bbiMinimize
            // 
            this.bbiMinimize.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiMinimize.Glyph")));
            resources.ApplyResources(this.bbiMinimize, "bbiMinimize");
            this.bbiMinimize.Id = 114;
            this.bbiMinimize.ImageIndex = 65;
            this.bbiMinimize.Name = "bbiMinimize";
            this.bbiMinimize.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiMinimize_ItemClick);
            // 
            // bbiRestore
            // 
            this.bbiRestore.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiRestore.Glyph")));
            this.bbiRestore.Id = 115;
            this.bbiRestore.ImageIndex = 66;
            this.bbiRestore.Name = "bbiRestore";
            this.bbiRestore.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiRestore_ItemClick);
            // 
            // bbiCloseWindow
            // 
            this.bbiCloseWindow.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiCloseWindow.Glyph")));
            this.bbiCloseWindow.Id = 116;
            this.bbiCloseWindow.ImageIndex = 67;
            this.bbiCloseWindow.Name = "bbiCloseWindow";
            this.bbiCloseWindow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCloseWindow_ItemClick);
            // 
            // bbiPivotView
            // 
            this.bbiPivotView.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiPivotView.Glyph")));
            resources.ApplyResources(this.bbiPivotView, "bbiPivotView");
            this.bbiPivotView.Id = 117;
            this.bbiPivotView.ImageIndex = 68;
            this.bbiPivotView.Name = "bbiPivotView";
            this.bbiPivotView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiPivotView_ItemClick);
            // 
            // bsiExcelOptions
            // 
            this.bsiExcelOptions.Glyph = ((System.Drawing.Image)(resources.GetObject("bsiExcelOptions.Glyph")));
            resources.ApplyResources(this.bsiExcelOptions, "bsiExcelOptions");
            this.bsiExcelOptions.Id = 136;
            this.bsiExcelOptions.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExpExcel),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem2)});
            this.bsiExcelOptions.Name = "bsiExcelOptions";
            // 
            // bbiExpExcel
            // 
            this.bbiExpExcel.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiExpExcel.Glyph")));
            resources.ApplyResources(this.bbiExpExcel, "bbiExpExcel");
            this.bbiExpExcel.Id = 137;
            this.bbiExpExcel.Name = "bbiExpExcel";
            this.bbiExpExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExpExcel_ItemClick);
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItem2.Glyph")));
            resources.ApplyResources(this.barButtonItem2, "barButtonItem2");
            this.barButtonItem2.Id = 138;
            this.barButtonItem2.Name = "barButtonItem2";
            this.barButtonItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExpUnformatExcel_ItemClick);
            // 
            // bsiWBSExcelOptions
            // 
            this.bsiWBSExcelOptions.Glyph = ((System.Drawing.Image)(resources.GetObject("bsiWBSExcelOptions.Glyph")));
            resources.ApplyResources(this.bsiWBSExcelOptions, "bsiWBSExcelOptions");
            this.bsiWBSExcelOptions.Id = 141;
            this.bsiWBSExcelOptions.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExpWBSExcel),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiUnformatExp)});
            this.bsiWBSExcelOptions.Name = "bsiWBSExcelOptions";
            // 
            // bbiExpWBSExcel
            // 
            this.bbiExpWBSExcel.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiExpWBSExcel.Glyph")));
            resources.ApplyResources(this.bbiExpWBSExcel, "bbiExpWBSExcel");
            this.bbiExpWBSExcel.Id = 142;
            this.bbiExpWBSExcel.Name = "bbiExpWBSExcel";
            this.bbiExpWBSExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExpWBSExcel_ItemClick);
            // 
            // bbiUnformatExp
            // 
            this.bbiUnformatExp.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiUnformatExp.Glyph")));
            resources.ApplyResources(this.bbiUnformatExp, "bbiUnformatExp");
            this.bbiUnformatExp.Id = 143;
            this.bbiUnformatExp.Name = "bbiUnformatExp";
            this.bbiUnformatExp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiUnformatExp_ItemClick);
            // 
            // bbiRefreshNew
            // 
            this.bbiRefreshNew.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiRefreshNew.Glyph")));
            resources.ApplyResources(this.bbiRefreshNew, "bbiRefreshNew");
            this.bbiRefreshNew.Id = 145;
            this.bbiRefreshNew.Name = "bbiRefreshNew";
            this.bbiRefreshNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiRefreshNew_ItemClick);
            // 
            // bbiExpToPDF
            // 
            this.bbiExpToPDF.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiExpToPDF.Glyph")));
            resources.ApplyResources(this.bbiExpToPDF, "bbiExpToPDF");
            this.bbiExpToPDF.Id = 146;
            this.bbiExpToPDF.Name = "bbiExpToPDF";
            this.bbiExpToPDF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExpToPDF_ItemClick);
            // 
            // bbiExpHTML
            // 
            this.bbiExpHTML.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiExpHTML.Glyph")));
            resources.ApplyResources(this.bbiExpHTML, "bbiExpHTML");
            this.bbiExpHTML.Id = 147;
            this.bbiExpHTML.Name = "bbiExpHTML";
            this.bbiExpHTML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExpHTML_ItemClick);
            // 
            // bbiExpPercentageToMSP
            // 
            this.bbiExpPercentageToMSP.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiExpPercentageToMSP.Glyph")));
            resources.ApplyResources(this.bbiExpPercentageToMSP, "bbiExpPercentageToMSP");
            this.bbiExpPercentageToMSP.Id = 149;
            this.bbiExpPercentageToMSP.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiExpPercentageToMSP.LargeGlyph")));
            this.bbiExpPercentageToMSP.Name = "bbiExpPercentageToMSP";
            this.bbiExpPercentageToMSP.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExpPercentageToMSP_ItemClick);
            // 
            // bsiPercentage
            // 
            resources.ApplyResources(this.bsiPercentage, "bsiPercentage");
            this.bsiPercentage.Id = 150;
            this.bsiPercentage.Name = "bsiPercentage";
            this.bsiPercentage.ShowImageInToolbar = false;
            this.bsiPercentage.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // bsiImportFrom
            // 
            resources.ApplyResources(this.bsiImportFrom, "bsiImportFrom");
            this.bsiImportFrom.Id = 160;
            this.bsiImportFrom.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bsiImportFrom.LargeGlyph")));
            this.bsiImportFrom.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiImpExcel),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiImpMSP),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiImpWBSMst),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiImpWBSExist)});
            this.bsiImportFrom.Name = "bsiImportFrom";
            // 
            // bsiImpExcel
            // 
            this.bsiImpExcel.Glyph = ((System.Drawing.Image)(resources.GetObject("bsiImpExcel.Glyph")));
            resources.ApplyResources(this.bsiImpExcel, "bsiImpExcel");
            this.bsiImpExcel.Id = 163;
            this.bsiImpExcel.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiImpWBSExcel),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiImpExcel),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiUpdtWBSExcel)});
            this.bsiImpExcel.Name = "bsiImpExcel";
            // 
            // bsiImpMSP
            // 
            this.bsiImpMSP.Glyph = ((System.Drawing.Image)(resources.GetObject("bsiImpMSP.Glyph")));
            resources.ApplyResources(this.bsiImpMSP, "bsiImpMSP");
            this.bsiImpMSP.Id = 164;
            this.bsiImpMSP.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiImpWBSMSproj),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiImpMSProj),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiUpdtWBSMSproj)});
            this.bsiImpMSP.Name = "bsiImpMSP";
            // 
            // bsiImpWBSMst
            // 
            this.bsiImpWBSMst.Glyph = ((System.Drawing.Image)(resources.GetObject("bsiImpWBSMst.Glyph")));
            resources.ApplyResources(this.bsiImpWBSMst, "bsiImpWBSMst");
            this.bsiImpWBSMst.Id = 165;
            this.bsiImpWBSMst.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiImpWBSMaster),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiImpSubWBSMaster)});
            this.bsiImpWBSMst.Name = "bsiImpWBSMst";
            // 
            // bsiExportTo
            // 
            resources.ApplyResources(this.bsiExportTo, "bsiExportTo");
            this.bsiExportTo.Id = 161;
            this.bsiExportTo.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bsiExportTo.LargeGlyph")));
            this.bsiExportTo.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiExpFormattedExcel),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiExpUnFormattedExcel),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiExpMSP),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExpWBSMaster),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExpToPDF),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExpHTML)});
            this.bsiExportTo.Name = "bsiExportTo";
            // 
            // bsiExpFormattedExcel
            // 
            this.bsiExpFormattedExcel.Glyph = ((System.Drawing.Image)(resources.GetObject("bsiExpFormattedExcel.Glyph")));
            resources.ApplyResources(this.bsiExpFormattedExcel, "bsiExpFormattedExcel");
            this.bsiExpFormattedExcel.Id = 166;
            this.bsiExpFormattedExcel.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExpWBSExcel),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExpExcel)});
            this.bsiExpFormattedExcel.Name = "bsiExpFormattedExcel";
            // 
            // bsiExpUnFormattedExcel
            // 
            this.bsiExpUnFormattedExcel.Glyph = ((System.Drawing.Image)(resources.GetObject("bsiExpUnFormattedExcel.Glyph")));
            resources.ApplyResources(this.bsiExpUnFormattedExcel, "bsiExpUnFormattedExcel");
            this.bsiExpUnFormattedExcel.Id = 167;
            this.bsiExpUnFormattedExcel.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiUnformatExp),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem2)});
            this.bsiExpUnFormattedExcel.Name = "bsiExpUnFormattedExcel";
            this.bsiExpUnFormattedExcel.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // bsiExpMSP
            // 
            this.bsiExpMSP.Glyph = ((System.Drawing.Image)(resources.GetObject("bsiExpMSP.Glyph")));
            resources.ApplyResources(this.bsiExpMSP, "bsiExpMSP");
            this.bsiExpMSP.Id = 168;
            this.bsiExpMSP.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExpWBSMSProj),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExpMSproj)});
            this.bsiExpMSP.Name = "bsiExpMSP";
            // 
            // bsiUpdateFrom
            // 
            resources.ApplyResources(this.bsiUpdateFrom, "bsiUpdateFrom");
            this.bsiUpdateFrom.Id = 162;
            this.bsiUpdateFrom.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bsiUpdateFrom.LargeGlyph")));
            this.bsiUpdateFrom.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiUpdtWBSExcel),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiUpdtWBSMSproj)});
            this.bsiUpdateFrom.Name = "bsiUpdateFrom";
            // 
            // bbiInternalRevision
            // 
            this.bbiInternalRevision.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiInternalRevision.Glyph")));
            resources.ApplyResources(this.bbiInternalRevision, "bbiInternalRevision");
            this.bbiInternalRevision.Id = 173;
            this.bbiInternalRevision.Name = "bbiInternalRevision";
            this.bbiInternalRevision.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiInternalRevision_ItemClick);
            // 
            // bbiTaskMove
            // 
            this.bbiTaskMove.ActAsDropDown = true;
            this.bbiTaskMove.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.bbiTaskMove, "bbiTaskMove");
            this.bbiTaskMove.DropDownControl = this.pmMoveTask;
            this.bbiTaskMove.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiTaskMove.Glyph")));
            this.bbiTaskMove.Id = 174;
            this.bbiTaskMove.Name = "bbiTaskMove";
            // 
            // pmMoveTask
            // 
            this.pmMoveTask.ItemLinks.Add(this.bbiIndent);
            this.pmMoveTask.ItemLinks.Add(this.bbiOutdent);
            this.pmMoveTask.ItemLinks.Add(this.bbiMoveup);
            this.pmMoveTask.ItemLinks.Add(this.bbiMovedown);
            this.pmMoveTask.Name = "pmMoveTask";
            this.pmMoveTask.Ribbon = this.rcWBS;
            // 
            // bbiBulkAttachDocuments
            // 
            resources.ApplyResources(this.bbiBulkAttachDocuments, "bbiBulkAttachDocuments");
            this.bbiBulkAttachDocuments.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiBulkAttachDocuments.Glyph")));
            this.bbiBulkAttachDocuments.Id = 175;
            this.bbiBulkAttachDocuments.Name = "bbiBulkAttachDocuments";
            this.bbiBulkAttachDocuments.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiBulkAttachDocuments_ItemClick);
            // 
            // btnPublish
            // 
            resources.ApplyResources(this.btnPublish, "btnPublish");
            this.btnPublish.Id = 177;
            this.btnPublish.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("btnPublish.LargeGlyph")));
            this.btnPublish.Name = "btnPublish";
            this.btnPublish.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnPublish.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPublish_ItemClick);
            // 
            // bbSendToPersonalFolder
            // 
            this.bbSendToPersonalFolder.Glyph = ((System.Drawing.Image)(resources.GetObject("bbSendToPersonalFolder.Glyph")));
            resources.ApplyResources(this.bbSendToPersonalFolder, "bbSendToPersonalFolder");
            this.bbSendToPersonalFolder.Id = 178;
            this.bbSendToPersonalFolder.Name = "bbSendToPersonalFolder";
            this.bbSendToPersonalFolder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbSendToPersonalFolder_ItemClick);
            // 
            // bbiReviseHistory
            // 
            this.bbiReviseHistory.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiReviseHistory.Glyph")));
            resources.ApplyResources(this.bbiReviseHistory, "bbiReviseHistory");
            this.bbiReviseHistory.Id = 179;
            this.bbiReviseHistory.Name = "bbiReviseHistory";
            this.bbiReviseHistory.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiReviseHistory.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiReviseHistory_ItemClick);
            // 
            // bbiExportImport
            // 
            this.bbiExportImport.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiExportImport.Glyph")));
            resources.ApplyResources(this.bbiExportImport, "bbiExportImport");
            this.bbiExportImport.Id = 180;
            this.bbiExportImport.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiExportImport.LargeGlyph")));
            this.bbiExportImport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiImport)});
            this.bbiExportImport.Name = "bbiExportImport";
            // 
            // bbiExport
            // 
            this.bbiExport.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiExport.Glyph")));
            resources.ApplyResources(this.bbiExport, "bbiExport");
            this.bbiExport.Id = 181;
            this.bbiExport.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiExport.LargeGlyph")));
            this.bbiExport.Name = "bbiExport";
            this.bbiExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExport_ItemClick);
            // 
            // bbiImport
            // 
            this.bbiImport.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiImport.Glyph")));
            resources.ApplyResources(this.bbiImport, "bbiImport");
            this.bbiImport.Id = 182;
            this.bbiImport.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiImport.LargeGlyph")));
            this.bbiImport.Name = "bbiImport";
            this.bbiImport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiImport_ItemClick);
            // 
            // bbiMicroscheduling
            // 
            this.bbiMicroscheduling.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiMicroscheduling.Glyph")));
            resources.ApplyResources(this.bbiMicroscheduling, "bbiMicroscheduling");
            this.bbiMicroscheduling.Id = 183;
            this.bbiMicroscheduling.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiAllTasks),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiSelectedTasks)});
            this.bbiMicroscheduling.Name = "bbiMicroscheduling";
            // 
            // bbiAllTasks
            // 
            this.bbiAllTasks.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiAllTasks.Glyph")));
            resources.ApplyResources(this.bbiAllTasks, "bbiAllTasks");
            this.bbiAllTasks.Id = 184;
            this.bbiAllTasks.Name = "bbiAllTasks";
            this.bbiAllTasks.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiAllTasks_ItemClick);
            // 
            // bbiSelectedTasks
            // 
            this.bbiSelectedTasks.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiSelectedTasks.Glyph")));
            resources.ApplyResources(this.bbiSelectedTasks, "bbiSelectedTasks");
            this.bbiSelectedTasks.Id = 185;
            this.bbiSelectedTasks.Name = "bbiSelectedTasks";
            this.bbiSelectedTasks.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiSelectedTasks_ItemClick);
            // 
            // bbiBetaDistribution
            // 
            this.bbiBetaDistribution.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiBetaDistribution.Glyph")));
            resources.ApplyResources(this.bbiBetaDistribution, "bbiBetaDistribution");
            this.bbiBetaDistribution.Id = 186;
            this.bbiBetaDistribution.Name = "bbiBetaDistribution";
            this.bbiBetaDistribution.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiBetaDistribution_ItemClick);
            // 
            // bbiEVMSdetails
            // 
            this.bbiEVMSdetails.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.bbiEVMSdetails, "bbiEVMSdetails");
            this.bbiEVMSdetails.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiEVMSdetails.Glyph")));
            this.bbiEVMSdetails.Id = 187;
            this.bbiEVMSdetails.Name = "bbiEVMSdetails";
            this.bbiEVMSdetails.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiEVMSdetails.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiEVMSdetails_ItemClick);
            // 
            // bbiCreateNotification
            // 
            this.bbiCreateNotification.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiCreateNotification.Glyph")));
            resources.ApplyResources(this.bbiCreateNotification, "bbiCreateNotification");
            this.bbiCreateNotification.Id = 188;
            this.bbiCreateNotification.Name = "bbiCreateNotification";
            // 
            // bbiValidateRules
            // 
            this.bbiValidateRules.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiValidateRules.Glyph")));
            resources.ApplyResources(this.bbiValidateRules, "bbiValidateRules");
            this.bbiValidateRules.Id = 191;
            this.bbiValidateRules.Name = "bbiValidateRules";
            this.bbiValidateRules.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiValidateRules_ItemClick);
            // 
            // beiWBSHomeViews
            // 
            this.beiWBSHomeViews.Edit = this.rpiWBSHomeViews;
            this.beiWBSHomeViews.EditHeight = 100;
            this.beiWBSHomeViews.Id = 193;
            this.beiWBSHomeViews.Name = "beiWBSHomeViews";
            resources.ApplyResources(this.beiWBSHomeViews, "beiWBSHomeViews");
            this.beiWBSHomeViews.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.beiWBSHomeViews_ItemClick);
            this.beiWBSHomeViews.ItemPress += new DevExpress.XtraBars.ItemClickEventHandler(this.beiWBSHomeViews_ItemPress);
            // 
            // rpiWBSHomeViews
            // 
            this.rpiWBSHomeViews.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("rpiWBSHomeViews.Appearance.BackColor")));
            this.rpiWBSHomeViews.Appearance.Options.UseBackColor = true;
            this.rpiWBSHomeViews.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rpiWBSHomeViews.Items"), resources.GetString("rpiWBSHomeViews.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rpiWBSHomeViews.Items2"), resources.GetString("rpiWBSHomeViews.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rpiWBSHomeViews.Items4"), resources.GetString("rpiWBSHomeViews.Items5")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rpiWBSHomeViews.Items6"), resources.GetString("rpiWBSHomeViews.Items7"))});
            this.rpiWBSHomeViews.Name = "rpiWBSHomeViews";
            this.rpiWBSHomeViews.SelectedIndexChanged += new System.EventHandler(this.rpiWBSHomeViews_SelectedIndexChanged);
            // 
            // bbiCreateTask
            // 
            resources.ApplyResources(this.bbiCreateTask, "bbiCreateTask");
            this.bbiCreateTask.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiCreateTask.Glyph")));
            this.bbiCreateTask.Id = 195;
            this.bbiCreateTask.Name = "bbiCreateTask";
            this.bbiCreateTask.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCreateTask_ItemClick);
            // 
            // bbiEVMSOptions
            // 
            resources.ApplyResources(this.bbiEVMSOptions, "bbiEVMSOptions");
            this.bbiEVMSOptions.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiEVMSOptions.Glyph")));
            this.bbiEVMSOptions.Id = 198;
            this.bbiEVMSOptions.Name = "bbiEVMSOptions";
            this.bbiEVMSOptions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiEVMSOptions_ItemClick);
            // 
            // bbiCreateWBSLevel
            // 
            resources.ApplyResources(this.bbiCreateWBSLevel, "bbiCreateWBSLevel");
            this.bbiCreateWBSLevel.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiCreateWBSLevel.Glyph")));
            this.bbiCreateWBSLevel.Id = 200;
            this.bbiCreateWBSLevel.Name = "bbiCreateWBSLevel";
            this.bbiCreateWBSLevel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCreateWBSLevel_ItemClick);
            // 
            // imglLarge
            // 
            this.imglLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglLarge.ImageStream")));
            this.imglLarge.TransparentColor = System.Drawing.Color.Transparent;
            this.imglLarge.Images.SetKeyName(0, "save current view as new view32.png");
            this.imglLarge.Images.SetKeyName(1, "Apply current view to other WBS32.png");
            this.imglLarge.Images.SetKeyName(2, "change view_32.png");
            this.imglLarge.Images.SetKeyName(3, "choose columns32.png");
            // 
            // rpHome
            // 
            this.rpHome.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgWBSHomeViews,
            this.rpgWBS,
            this.rpgEdit,
            this.rpgShowFields,
            this.rpgFind,
            this.rpgHelp,
            this.rbgPercentage});
            this.rpHome.Name = "rpHome";
            resources.ApplyResources(this.rpHome, "rpHome");
            // 
            // rpgWBSHomeViews
            // 
            this.rpgWBSHomeViews.ItemLinks.Add(this.beiWBSHomeViews);
            this.rpgWBSHomeViews.Name = "rpgWBSHomeViews";
            // 
            // rpgWBS
            // 
            this.rpgWBS.ItemLinks.Add(this.bbiNew);
            this.rpgWBS.ItemLinks.Add(this.bbiOpen);
            this.rpgWBS.ItemLinks.Add(this.bbiClose);
            this.rpgWBS.ItemLinks.Add(this.bbiShowEnqProj, true);
            this.rpgWBS.ItemLinks.Add(this.bbiEVMSdetails);
            this.rpgWBS.ItemLinks.Add(this.bbiEVMSOptions);
            this.rpgWBS.Name = "rpgWBS";
            this.rpgWBS.ShowCaptionButton = false;
            resources.ApplyResources(this.rpgWBS, "rpgWBS");
            // 
            // rpgEdit
            // 
            this.rpgEdit.ItemLinks.Add(this.bbiRemove, true);
            this.rpgEdit.ItemLinks.Add(this.bbiRefresh, true);
            this.rpgEdit.ItemLinks.Add(this.bbiClear);
            this.rpgEdit.Name = "rpgEdit";
            this.rpgEdit.ShowCaptionButton = false;
            resources.ApplyResources(this.rpgEdit, "rpgEdit");
            // 
            // rpgShowFields
            // 
            this.rpgShowFields.AllowTextClipping = false;
            this.rpgShowFields.ItemLinks.Add(this.bbiInfo);
            this.rpgShowFields.ItemLinks.Add(this.bbiWBSusers);
            this.rpgShowFields.Name = "rpgShowFields";
            this.rpgShowFields.ShowCaptionButton = false;
            resources.ApplyResources(this.rpgShowFields, "rpgShowFields");
            // 
            // rpgFind
            // 
            this.rpgFind.ItemLinks.Add(this.bbiFind);
            this.rpgFind.Name = "rpgFind";
            this.rpgFind.ShowCaptionButton = false;
            resources.ApplyResources(this.rpgFind, "rpgFind");
            // 
            // rpgHelp
            // 
            this.rpgHelp.ItemLinks.Add(this.bbiHelp);
            this.rpgHelp.Name = "rpgHelp";
            this.rpgHelp.ShowCaptionButton = false;
            resources.ApplyResources(this.rpgHelp, "rpgHelp");
            // 
            // rbgPercentage
            // 
            this.rbgPercentage.AllowTextClipping = false;
            this.rbgPercentage.ItemLinks.Add(this.bsiPercentage);
            this.rbgPercentage.Name = "rbgPercentage";
            resources.ApplyResources(this.rbgPercentage, "rbgPercentage");
            // 
            // rpWBS
            // 
            this.rpWBS.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgArrange,
            this.rpgProjDet,
            this.rpgWBSOptions,
            this.rpgWBSView,
            this.rpgNotification});
            this.rpWBS.Name = "rpWBS";
            resources.ApplyResources(this.rpWBS, "rpWBS");
            // 
            // rpgArrange
            // 
            this.rpgArrange.AllowMinimize = false;
            this.rpgArrange.ItemLinks.Add(this.bbiExpandAll);
            this.rpgArrange.ItemLinks.Add(this.bbiCollapseAll);
            this.rpgArrange.Name = "rpgArrange";
            this.rpgArrange.ShowCaptionButton = false;
            resources.ApplyResources(this.rpgArrange, "rpgArrange");
            // 
            // rpgProjDet
            // 
            this.rpgProjDet.AllowMinimize = false;
            this.rpgProjDet.Name = "rpgProjDet";
            this.rpgProjDet.ShowCaptionButton = false;
            resources.ApplyResources(this.rpgProjDet, "rpgProjDet");
            this.rpgProjDet.Visible = false;
            // 
            // rpgWBSOptions
            // 
            this.rpgWBSOptions.AllowMinimize = false;
            this.rpgWBSOptions.ItemLinks.Add(this.bbiSchBaseline);
            this.rpgWBSOptions.ItemLinks.Add(this.bbiComplete);
            this.rpgWBSOptions.ItemLinks.Add(this.bbiReopen);
            this.rpgWBSOptions.ItemLinks.Add(this.bbiWBSRevise, true);
            this.rpgWBSOptions.ItemLinks.Add(this.bbiReviseHistory);
            this.rpgWBSOptions.ItemLinks.Add(this.bbiConstraints);
            this.rpgWBSOptions.ItemLinks.Add(this.bbiUpdtPercnt, true);
            this.rpgWBSOptions.ItemLinks.Add(this.bbiMicroscheduling);
            this.rpgWBSOptions.ItemLinks.Add(this.bbiBulkAttachDocuments);
            this.rpgWBSOptions.ItemLinks.Add(this.bbiAutoInitOpts);
            this.rpgWBSOptions.ItemLinks.Add(this.bbiBetaDistribution);
            this.rpgWBSOptions.ItemLinks.Add(this.bbiValidateRules);
            this.rpgWBSOptions.Name = "rpgWBSOptions";
            this.rpgWBSOptions.ShowCaptionButton = false;
            resources.ApplyResources(this.rpgWBSOptions, "rpgWBSOptions");
            // 
            // rpgWBSView
            // 
            this.rpgWBSView.ItemLinks.Add(this.bbiCmpOldSch);
            this.rpgWBSView.ItemLinks.Add(this.bbiViewOldSch);
            this.rpgWBSView.ItemLinks.Add(this.bbiFiltrCustSch);
            this.rpgWBSView.ItemLinks.Add(this.bbiViewDelTasks, true);
            this.rpgWBSView.ItemLinks.Add(this.bbSendToPersonalFolder);
            this.rpgWBSView.ItemLinks.Add(this.bbiLegends);
            this.rpgWBSView.Name = "rpgWBSView";
            this.rpgWBSView.ShowCaptionButton = false;
            resources.ApplyResources(this.rpgWBSView, "rpgWBSView");
            // 
            // rpgNotification
            // 
            this.rpgNotification.AllowMinimize = false;
            this.rpgNotification.ItemLinks.Add(this.bbiNotifyMailConfig, true);
            this.rpgNotification.Name = "rpgNotification";
            this.rpgNotification.ShowCaptionButton = false;
            resources.ApplyResources(this.rpgNotification, "rpgNotification");
            // 
            // rpTask
            // 
            this.rpTask.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgTask,
            this.rpgEditTask,
            this.rpgWrkFlwOpt,
            this.ribbonPageGroup1,
            this.rpgTaskOptions});
            this.rpTask.Name = "rpTask";
            resources.ApplyResources(this.rpTask, "rpTask");
            // 
            // rpgTask
            // 
            this.rpgTask.ItemLinks.Add(this.bbiCreateWBSLevel);
            this.rpgTask.ItemLinks.Add(this.bbiCreateTask);
            this.rpgTask.ItemLinks.Add(this.bbiInsert);
            this.rpgTask.Name = "rpgTask";
            this.rpgTask.ShowCaptionButton = false;
            resources.ApplyResources(this.rpgTask, "rpgTask");
            // 
            // rpgEditTask
            // 
            this.rpgEditTask.ItemLinks.Add(this.bbiTaskMove);
            this.rpgEditTask.ItemLinks.Add(this.bbiCut, true);
            this.rpgEditTask.ItemLinks.Add(this.bbiCopy);
            this.rpgEditTask.ItemLinks.Add(this.bbiPasteOpt);
            this.rpgEditTask.ItemLinks.Add(this.bbiAddRelatedItem);
            this.rpgEditTask.ItemLinks.Add(this.bbiTaskRevise);
            this.rpgEditTask.ItemLinks.Add(this.bbiDelete);
            this.rpgEditTask.Name = "rpgEditTask";
            this.rpgEditTask.ShowCaptionButton = false;
            resources.ApplyResources(this.rpgEditTask, "rpgEditTask");
            // 
            // rpgWrkFlwOpt
            // 
            this.rpgWrkFlwOpt.AllowTextClipping = false;
            this.rpgWrkFlwOpt.ItemLinks.Add(this.bbiSend);
            this.rpgWrkFlwOpt.ItemLinks.Add(this.bbiShowWrkFlw);
            this.rpgWrkFlwOpt.ItemLinks.Add(this.bbiFlushWrkFlw);
            this.rpgWrkFlwOpt.Name = "rpgWrkFlwOpt";
            this.rpgWrkFlwOpt.ShowCaptionButton = false;
            resources.ApplyResources(this.rpgWrkFlwOpt, "rpgWrkFlwOpt");
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.bbiSchedule);
            this.ribbonPageGroup1.ItemLinks.Add(this.bbiStartWrkFlw);
            this.ribbonPageGroup1.ItemLinks.Add(this.bbiSchStrtWrkFlw);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageGroup1, "ribbonPageGroup1");
            // 
            // rpgTaskOptions
            // 
            this.rpgTaskOptions.ItemLinks.Add(this.bbiGenNumber);
            this.rpgTaskOptions.ItemLinks.Add(this.bbiAutoInitOptions);
            this.rpgTaskOptions.ItemLinks.Add(this.bbiSubsNotify);
            this.rpgTaskOptions.ItemLinks.Add(this.bbiUpdtAppStatus);
            this.rpgTaskOptions.ItemLinks.Add(this.bbiConstraintOpts);
            this.rpgTaskOptions.ItemLinks.Add(this.bbiInternalRevision);
            this.rpgTaskOptions.Name = "rpgTaskOptions";
            this.rpgTaskOptions.ShowCaptionButton = false;
            resources.ApplyResources(this.rpgTaskOptions, "rpgTaskOptions");
            // 
            // rbpImportExport
            // 
            this.rbpImportExport.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rbgImportNewTasks,
            this.rbgExportTasks,
            this.rbgUpdateExtTasks,
            this.rbgTemplates,
            this.rbgAdvanced});
            this.rbpImportExport.Name = "rbpImportExport";
            resources.ApplyResources(this.rbpImportExport, "rbpImportExport");
            // 
            // rbgImportNewTasks
            // 
            this.rbgImportNewTasks.AllowTextClipping = false;
            this.rbgImportNewTasks.ItemLinks.Add(this.bsiImportFrom);
            this.rbgImportNewTasks.Name = "rbgImportNewTasks";
            this.rbgImportNewTasks.ShowCaptionButton = false;
            resources.ApplyResources(this.rbgImportNewTasks, "rbgImportNewTasks");
            // 
            // rbgExportTasks
            // 
            this.rbgExportTasks.AllowTextClipping = false;
        }
    }
}
