namespace WorkBreakdown
{
    partial class frmTaskDetails
    {
        private void InitializeComponentPart6()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkBreakdown.frmTaskDetails));
			DevExpress.XtraGrid.GridLevelNode gridLevelNode9 = new DevExpress.XtraGrid.GridLevelNode();
			DevExpress.XtraGrid.GridLevelNode gridLevelNode10 = new DevExpress.XtraGrid.GridLevelNode();
			//
			// grdActionItem
			//
			this.grdActionItem.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvActionItem});
			//
			// cmnuActionItem
			//
			this.cmnuActionItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmnuViewAI,
            this.cmnAttachAI,
            this.cmnDetachAI,
            this.cmnDeleteAI});
			this.cmnuActionItem.Name = "cmnuOrder2";
			resources.ApplyResources(this.cmnuActionItem, "cmnuActionItem");
			this.cmnuActionItem.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuActionItem_Opening);
			//
			// cmnuViewAI
			//
			this.cmnuViewAI.Name = "cmnuViewAI";
			resources.ApplyResources(this.cmnuViewAI, "cmnuViewAI");
			this.cmnuViewAI.Click += new System.EventHandler(this.cmnuViewAI_Click);
			//
			// cmnAttachAI
			//
			this.cmnAttachAI.Name = "cmnAttachAI";
			resources.ApplyResources(this.cmnAttachAI, "cmnAttachAI");
			this.cmnAttachAI.Click += new System.EventHandler(this.cmnAttachAI_Click);
			//
			// cmnDetachAI
			//
			this.cmnDetachAI.Name = "cmnDetachAI";
			resources.ApplyResources(this.cmnDetachAI, "cmnDetachAI");
			this.cmnDetachAI.Click += new System.EventHandler(this.cmnDetachAI_Click);
			//
			// cmnDeleteAI
			//
			this.cmnDeleteAI.Name = "cmnDeleteAI";
			resources.ApplyResources(this.cmnDeleteAI, "cmnDeleteAI");
			this.cmnDeleteAI.Click += new System.EventHandler(this.cmnDeleteAI_Click);
			//
			// gvActionItem
			//
			this.gvActionItem.Appearance.GroupPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gvActionItem.Appearance.GroupPanel.BackColor")));
			this.gvActionItem.Appearance.GroupPanel.Options.UseBackColor = true;
			this.gvActionItem.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grdItemHeader,
            this.grdItemDesc,
            this.grdActReq,
            this.grdActionee,
            this.grdDateofComp,
            this.grdRemarks,
            this.grdStatus,
            this.grdMOMNo,
            this.grdActionTaken,
            this.grdCompOn,
            this.grdProgressofTask,
            this.grdItemID,
            this.gridColumn2});
			this.gvActionItem.GridControl = this.grdActionItem;
			resources.ApplyResources(this.gvActionItem, "gvActionItem");
			this.gvActionItem.Name = "gvActionItem";
			this.gvActionItem.OptionsBehavior.Editable = false;
			this.gvActionItem.OptionsCustomization.AllowFilter = false;
			this.gvActionItem.OptionsMenu.EnableColumnMenu = false;
			this.gvActionItem.OptionsMenu.EnableFooterMenu = false;
			this.gvActionItem.OptionsMenu.EnableGroupPanelMenu = false;
			this.gvActionItem.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gvActionItem.OptionsSelection.MultiSelect = true;
			this.gvActionItem.OptionsView.ColumnAutoWidth = false;
			this.gvActionItem.OptionsView.ShowGroupPanel = false;
			//
			// grdItemHeader
			//
			resources.ApplyResources(this.grdItemHeader, "grdItemHeader");
			this.grdItemHeader.FieldName = "ITEM_HEADER";
			this.grdItemHeader.Name = "grdItemHeader";
			this.grdItemHeader.OptionsColumn.AllowEdit = false;
			this.grdItemHeader.OptionsColumn.AllowMove = false;
			this.grdItemHeader.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.grdItemHeader.OptionsColumn.ReadOnly = true;
			this.grdItemHeader.OptionsColumn.ShowInCustomizationForm = false;
			//
			// grdItemDesc
			//
			resources.ApplyResources(this.grdItemDesc, "grdItemDesc");
			this.grdItemDesc.ColumnEdit = this.rpiItemDescription;
			this.grdItemDesc.FieldName = "ITEM_DESCRIPTION";
			this.grdItemDesc.Name = "grdItemDesc";
			this.grdItemDesc.OptionsColumn.AllowEdit = false;
			this.grdItemDesc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.grdItemDesc.OptionsColumn.AllowMove = false;
			this.grdItemDesc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.grdItemDesc.OptionsColumn.ReadOnly = true;
			this.grdItemDesc.OptionsColumn.ShowInCustomizationForm = false;
			//
			// rpiItemDescription
			//
			this.rpiItemDescription.DocumentFormat = DevExpress.XtraRichEdit.DocumentFormat.Html;
			this.rpiItemDescription.Name = "rpiItemDescription";
			this.rpiItemDescription.ShowCaretInReadOnly = false;
			//
			// grdActReq
			//
			resources.ApplyResources(this.grdActReq, "grdActReq");
			this.grdActReq.ColumnEdit = this.rpiActionRequired;
			this.grdActReq.FieldName = "ACT_REQ";
			this.grdActReq.Name = "grdActReq";
			this.grdActReq.OptionsColumn.AllowEdit = false;
			this.grdActReq.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.grdActReq.OptionsColumn.AllowMove = false;
			this.grdActReq.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.grdActReq.OptionsColumn.ReadOnly = true;
			this.grdActReq.OptionsColumn.ShowInCustomizationForm = false;
			//
			// rpiActionRequired
			//
			this.rpiActionRequired.DocumentFormat = DevExpress.XtraRichEdit.DocumentFormat.Html;
			this.rpiActionRequired.Name = "rpiActionRequired";
			this.rpiActionRequired.ShowCaretInReadOnly = false;
			//
			// grdActionee
			//
			resources.ApplyResources(this.grdActionee, "grdActionee");
			this.grdActionee.FieldName = "ACTIONEE";
			this.grdActionee.Name = "grdActionee";
			this.grdActionee.OptionsColumn.AllowEdit = false;
			this.grdActionee.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.grdActionee.OptionsColumn.AllowMove = false;
			this.grdActionee.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.grdActionee.OptionsColumn.ReadOnly = true;
			this.grdActionee.OptionsColumn.ShowInCustomizationForm = false;
			//
			// grdDateofComp
			//
			resources.ApplyResources(this.grdDateofComp, "grdDateofComp");
			this.grdDateofComp.FieldName = "COMP_DATE";
			this.grdDateofComp.Name = "grdDateofComp";
			this.grdDateofComp.OptionsColumn.AllowEdit = false;
			this.grdDateofComp.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.grdDateofComp.OptionsColumn.AllowMove = false;
			this.grdDateofComp.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.grdDateofComp.OptionsColumn.ReadOnly = true;
			this.grdDateofComp.OptionsColumn.ShowInCustomizationForm = false;
			//
			// grdRemarks
			//
			resources.ApplyResources(this.grdRemarks, "grdRemarks");
			this.grdRemarks.ColumnEdit = this.rpiRemarks;
			this.grdRemarks.FieldName = "REMARKS";
			this.grdRemarks.Name = "grdRemarks";
			this.grdRemarks.OptionsColumn.AllowEdit = false;
			this.grdRemarks.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.grdRemarks.OptionsColumn.AllowMove = false;
			this.grdRemarks.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.grdRemarks.OptionsColumn.ReadOnly = true;
			this.grdRemarks.OptionsColumn.ShowInCustomizationForm = false;
			//
			// rpiRemarks
			//
			this.rpiRemarks.DocumentFormat = DevExpress.XtraRichEdit.DocumentFormat.Html;
			this.rpiRemarks.Name = "rpiRemarks";
			this.rpiRemarks.ShowCaretInReadOnly = false;
			//
			// grdStatus
			//
			resources.ApplyResources(this.grdStatus, "grdStatus");
			this.grdStatus.FieldName = "STATUS";
			this.grdStatus.Name = "grdStatus";
			this.grdStatus.OptionsColumn.AllowEdit = false;
			this.grdStatus.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.grdStatus.OptionsColumn.AllowMove = false;
			this.grdStatus.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.grdStatus.OptionsColumn.ReadOnly = true;
			this.grdStatus.OptionsColumn.ShowInCustomizationForm = false;
			//
			// grdMOMNo
			//
			resources.ApplyResources(this.grdMOMNo, "grdMOMNo");
			this.grdMOMNo.FieldName = "MOM_REF_NO";
			this.grdMOMNo.Name = "grdMOMNo";
			this.grdMOMNo.OptionsColumn.AllowEdit = false;
			this.grdMOMNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.grdMOMNo.OptionsColumn.AllowMove = false;
			this.grdMOMNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.grdMOMNo.OptionsColumn.ReadOnly = true;
			this.grdMOMNo.OptionsColumn.ShowInCustomizationForm = false;
			//
			// grdActionTaken
			//
			resources.ApplyResources(this.grdActionTaken, "grdActionTaken");
			this.grdActionTaken.FieldName = "ACTION_TAKEN";
			this.grdActionTaken.Name = "grdActionTaken";
			this.grdActionTaken.OptionsColumn.AllowEdit = false;
			this.grdActionTaken.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.grdActionTaken.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.grdActionTaken.OptionsColumn.ReadOnly = true;
			this.grdActionTaken.OptionsColumn.ShowInCustomizationForm = false;
			//
			// grdCompOn
			//
			resources.ApplyResources(this.grdCompOn, "grdCompOn");
			this.grdCompOn.FieldName = "COMPLETED_ON";
			this.grdCompOn.Name = "grdCompOn";
			this.grdCompOn.OptionsColumn.AllowEdit = false;
			this.grdCompOn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.grdCompOn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.grdCompOn.OptionsColumn.ReadOnly = true;
			this.grdCompOn.OptionsColumn.ShowInCustomizationForm = false;
			//
			// grdProgressofTask
			//
			resources.ApplyResources(this.grdProgressofTask, "grdProgressofTask");
			this.grdProgressofTask.FieldName = "PROGRESS_OF_TASK";
			this.grdProgressofTask.Name = "grdProgressofTask";
			this.grdProgressofTask.OptionsColumn.AllowEdit = false;
			this.grdProgressofTask.OptionsColumn.ReadOnly = true;
			this.grdProgressofTask.OptionsColumn.ShowInCustomizationForm = false;
			//
			// grdItemID
			//
			resources.ApplyResources(this.grdItemID, "grdItemID");
			this.grdItemID.FieldName = "ITEM_ID";
			this.grdItemID.Name = "grdItemID";
			this.grdItemID.OptionsColumn.AllowEdit = false;
			this.grdItemID.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.grdItemID.OptionsColumn.AllowMove = false;
			this.grdItemID.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.grdItemID.OptionsColumn.ReadOnly = true;
			this.grdItemID.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gridColumn2
			//
			this.gridColumn2.FieldName = "MOM_ID";
			this.gridColumn2.Name = "gridColumn2";
			//
			// rpiMemoEdit
			//
			this.rpiMemoEdit.Name = "rpiMemoEdit";
			//
			// xtpOldTaskRevisions
			//
			this.xtpOldTaskRevisions.Controls.Add(this.splitContainer4);
			this.xtpOldTaskRevisions.Name = "xtpOldTaskRevisions";
			resources.ApplyResources(this.xtpOldTaskRevisions, "xtpOldTaskRevisions");
			//
			// xtpNotes
			//
			this.xtpNotes.Controls.Add(this.txtRemarks);
			this.xtpNotes.Name = "xtpNotes";
			resources.ApplyResources(this.xtpNotes, "xtpNotes");
			this.xtpNotes.Leave += new System.EventHandler(this.xtpNotes_Leave);
			//
			// txtRemarks
			//
			resources.ApplyResources(this.txtRemarks, "txtRemarks");
			this.txtRemarks.Name = "txtRemarks";
			this.txtRemarks.Enter += new System.EventHandler(this.txtRemarks_Enter);
			this.txtRemarks.Leave += new System.EventHandler(this.txtRemarks_Leave);
			//
			// xtpCorrespondence
			//
			this.xtpCorrespondence.Controls.Add(this.spltCorr);
			this.xtpCorrespondence.Controls.Add(this.lblDropBox);
			this.xtpCorrespondence.Name = "xtpCorrespondence";
			resources.ApplyResources(this.xtpCorrespondence, "xtpCorrespondence");
			//
			// spltCorr
			//
			resources.ApplyResources(this.spltCorr, "spltCorr");
			this.spltCorr.Name = "spltCorr";
			//
			// spltCorr.Panel1
			//
			this.spltCorr.Panel1.Controls.Add(this.xtlCorrespondance);
			this.spltCorr.Panel1.Controls.Add(this.gdcCorrespondence);
			//
			// spltCorr.Panel2
			//
			this.spltCorr.Panel2.Controls.Add(this.btnFetchMail);
			//
			// xtlCorrespondance
			//
			this.xtlCorrespondance.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.trLstMailSubject,
            this.trLstSheetNo,
            this.trLstFileName,
            this.trLstDocNo,
            this.trLstMailId,
            this.trLstMailFrom,
            this.trLstMailTo,
            this.trLstMailRcvdDate,
            this.trLstMailRcvdBckDate,
            this.trLstGrpCptn,
            this.trLstInOut,
            this.trLstMailDirection,
            this.trLstMailAttachment,
            this.trLstCorrStatus});
			this.xtlCorrespondance.ContextMenuStrip = this.cmnuDocs;
			resources.ApplyResources(this.xtlCorrespondance, "xtlCorrespondance");
			this.xtlCorrespondance.Name = "xtlCorrespondance";
			this.xtlCorrespondance.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.xtlCorrespondance.OptionsSelection.MultiSelect = true;
			this.xtlCorrespondance.OptionsSelection.UseIndicatorForSelection = true;
			this.xtlCorrespondance.OptionsView.AutoWidth = false;
			this.xtlCorrespondance.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repICCorFileType,
            this.repICCorStatus,
            this.repICDirection,
            this.repICAttachement});
			this.xtlCorrespondance.Click += new System.EventHandler(this.xtlCorrespondance_Click);
			this.xtlCorrespondance.DoubleClick += new System.EventHandler(this.xtlCorrespondance_DoubleClick);
			//
			// trLstMailSubject
			//
			resources.ApplyResources(this.trLstMailSubject, "trLstMailSubject");
			this.trLstMailSubject.FieldName = "MAIL_SUBJECT";
			this.trLstMailSubject.Name = "trLstMailSubject";
			this.trLstMailSubject.OptionsColumn.AllowEdit = false;
			this.trLstMailSubject.OptionsColumn.AllowMove = false;
			this.trLstMailSubject.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.trLstMailSubject.OptionsColumn.ShowInCustomizationForm = false;
			//
			// trLstSheetNo
			//
			resources.ApplyResources(this.trLstSheetNo, "trLstSheetNo");
			this.trLstSheetNo.FieldName = "SHEET_NO";
			this.trLstSheetNo.Name = "trLstSheetNo";
			this.trLstSheetNo.OptionsColumn.AllowEdit = false;
			this.trLstSheetNo.OptionsColumn.AllowMove = false;
			this.trLstSheetNo.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.trLstSheetNo.OptionsColumn.ShowInCustomizationForm = false;
			//
			// trLstFileName
			//
			resources.ApplyResources(this.trLstFileName, "trLstFileName");
			this.trLstFileName.FieldName = "ORIGINAL_F_NAME";
			this.trLstFileName.Name = "trLstFileName";
			this.trLstFileName.OptionsColumn.AllowMove = false;
			this.trLstFileName.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.trLstFileName.OptionsColumn.ShowInCustomizationForm = false;
			//
			// trLstDocNo
			//
			resources.ApplyResources(this.trLstDocNo, "trLstDocNo");
			this.trLstDocNo.FieldName = "DOC_NO";
			this.trLstDocNo.Name = "trLstDocNo";
			this.trLstDocNo.OptionsColumn.AllowEdit = false;
			this.trLstDocNo.OptionsColumn.AllowMove = false;
			this.trLstDocNo.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.trLstDocNo.OptionsColumn.ShowInCustomizationForm = false;
			//
			// trLstMailId
			//
			resources.ApplyResources(this.trLstMailId, "trLstMailId");
			this.trLstMailId.FieldName = "MAIL_ID";
			this.trLstMailId.Name = "trLstMailId";
			this.trLstMailId.OptionsColumn.AllowEdit = false;
			this.trLstMailId.OptionsColumn.AllowMove = false;
			this.trLstMailId.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.trLstMailId.OptionsColumn.ShowInCustomizationForm = false;
			//
			// trLstMailFrom
			//
			resources.ApplyResources(this.trLstMailFrom, "trLstMailFrom");
			this.trLstMailFrom.FieldName = "MAIL_FROM";
			this.trLstMailFrom.Name = "trLstMailFrom";
			this.trLstMailFrom.OptionsColumn.AllowEdit = false;
			this.trLstMailFrom.OptionsColumn.AllowMove = false;
			this.trLstMailFrom.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.trLstMailFrom.OptionsColumn.ShowInCustomizationForm = false;
			//
			// trLstMailTo
			//
			resources.ApplyResources(this.trLstMailTo, "trLstMailTo");
			this.trLstMailTo.FieldName = "MAIL_TO";
			this.trLstMailTo.Name = "trLstMailTo";
			this.trLstMailTo.OptionsColumn.AllowEdit = false;
			this.trLstMailTo.OptionsColumn.AllowMove = false;
			this.trLstMailTo.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.trLstMailTo.OptionsColumn.ShowInCustomizationForm = false;
			//
			// trLstMailRcvdDate
			//
			resources.ApplyResources(this.trLstMailRcvdDate, "trLstMailRcvdDate");
			this.trLstMailRcvdDate.FieldName = "MAIL_RECEIPT_DATE";
			this.trLstMailRcvdDate.Name = "trLstMailRcvdDate";
			this.trLstMailRcvdDate.OptionsColumn.AllowEdit = false;
			this.trLstMailRcvdDate.OptionsColumn.AllowMove = false;
			this.trLstMailRcvdDate.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.trLstMailRcvdDate.OptionsColumn.ShowInCustomizationForm = false;
			//
			// trLstMailRcvdBckDate
			//
			resources.ApplyResources(this.trLstMailRcvdBckDate, "trLstMailRcvdBckDate");
			this.trLstMailRcvdBckDate.FieldName = "EXPECTED_REPLY_OR_RECEIVE_BACK_DATE";
			this.trLstMailRcvdBckDate.Name = "trLstMailRcvdBckDate";
			this.trLstMailRcvdBckDate.OptionsColumn.AllowEdit = false;
			this.trLstMailRcvdBckDate.OptionsColumn.AllowMove = false;
			this.trLstMailRcvdBckDate.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.trLstMailRcvdBckDate.OptionsColumn.ShowInCustomizationForm = false;
			//
			// trLstGrpCptn
			//
			resources.ApplyResources(this.trLstGrpCptn, "trLstGrpCptn");
			this.trLstGrpCptn.FieldName = "GROUP_CAPTION";
			this.trLstGrpCptn.Name = "trLstGrpCptn";
			this.trLstGrpCptn.OptionsColumn.AllowEdit = false;
			this.trLstGrpCptn.OptionsColumn.AllowMove = false;
			this.trLstGrpCptn.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.trLstGrpCptn.OptionsColumn.ShowInCustomizationForm = false;
			//
			// trLstInOut
			//
			resources.ApplyResources(this.trLstInOut, "trLstInOut");
			this.trLstInOut.FieldName = "IN_OUT";
			this.trLstInOut.Name = "trLstInOut";
			this.trLstInOut.OptionsColumn.AllowEdit = false;
			this.trLstInOut.OptionsColumn.AllowMove = false;
			this.trLstInOut.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.trLstInOut.OptionsColumn.ShowInCustomizationForm = false;
			//
			// trLstMailDirection
			//
			resources.ApplyResources(this.trLstMailDirection, "trLstMailDirection");
			this.trLstMailDirection.ColumnEdit = this.repICDirection;
			this.trLstMailDirection.FieldName = "MAIL_DIRECTION";
			this.trLstMailDirection.Name = "trLstMailDirection";
			this.trLstMailDirection.OptionsColumn.AllowEdit = false;
			this.trLstMailDirection.OptionsColumn.AllowMove = false;
			this.trLstMailDirection.OptionsColumn.ShowInCustomizationForm = false;
			//
			// repICDirection
			//
			resources.ApplyResources(this.repICDirection, "repICDirection");
			this.repICDirection.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repICDirection.Items"), resources.GetObject("repICDirection.Items1"), ((int)(resources.GetObject("repICDirection.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repICDirection.Items3"), resources.GetObject("repICDirection.Items4"), ((int)(resources.GetObject("repICDirection.Items5"))))});
			this.repICDirection.Name = "repICDirection";
			this.repICDirection.SmallImages = this.imglstCorr;
			//
			// imglstCorr
			//
			this.imglstCorr.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstCorr.ImageStream")));
			this.imglstCorr.TransparentColor = System.Drawing.Color.Transparent;
			this.imglstCorr.Images.SetKeyName(0, "Actions-go-next-icon16x16_ Incoming.png");
			this.imglstCorr.Images.SetKeyName(1, "Actions-go-previous-icon16x16_outgoing.png");
			this.imglstCorr.Images.SetKeyName(2, "SheetType01.ICO");
			this.imglstCorr.Images.SetKeyName(3, "email-send-32x32.png");
			this.imglstCorr.Images.SetKeyName(4, "email-receive-32x32.png");
			//
			// trLstMailAttachment
			//
			resources.ApplyResources(this.trLstMailAttachment, "trLstMailAttachment");
			this.trLstMailAttachment.ColumnEdit = this.repICAttachement;
			this.trLstMailAttachment.FieldName = "HAS_ATTACHMENT";
			this.trLstMailAttachment.Name = "trLstMailAttachment";
			this.trLstMailAttachment.OptionsColumn.AllowEdit = false;
			this.trLstMailAttachment.OptionsColumn.AllowMove = false;
			this.trLstMailAttachment.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.trLstMailAttachment.OptionsColumn.ShowInCustomizationForm = false;
			//
			// repICAttachement
			//
			resources.ApplyResources(this.repICAttachement, "repICAttachement");
			this.repICAttachement.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repICAttachement.Buttons"))))});
			this.repICAttachement.Name = "repICAttachement";
			this.repICAttachement.SmallImages = this.imglstCorr;
			//
			// trLstCorrStatus
			//
			resources.ApplyResources(this.trLstCorrStatus, "trLstCorrStatus");
			this.trLstCorrStatus.ColumnEdit = this.repICCorStatus;
			this.trLstCorrStatus.FieldName = "IN_OUT";
			this.trLstCorrStatus.Name = "trLstCorrStatus";
			this.trLstCorrStatus.OptionsColumn.AllowEdit = false;
			this.trLstCorrStatus.OptionsColumn.AllowMove = false;
			this.trLstCorrStatus.OptionsColumn.ShowInCustomizationForm = false;
			//
			// repICCorStatus
			//
			resources.ApplyResources(this.repICCorStatus, "repICCorStatus");
			this.repICCorStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repICCorStatus.Buttons"))))});
			this.repICCorStatus.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repICCorStatus.Items"), ((object)(resources.GetString("repICCorStatus.Items1"))), ((int)(resources.GetObject("repICCorStatus.Items2"))))});
			this.repICCorStatus.Name = "repICCorStatus";
			this.repICCorStatus.SmallImages = this.imlINOUT;
			//
			// repICCorFileType
			//
			resources.ApplyResources(this.repICCorFileType, "repICCorFileType");
			this.repICCorFileType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repICCorFileType.Buttons"))))});
			this.repICCorFileType.Name = "repICCorFileType";
			this.repICCorFileType.SmallImages = this.imlINOUT;
			//
			// gdcCorrespondence
			//
			this.gdcCorrespondence.AllowDrop = true;
			this.gdcCorrespondence.ContextMenuStrip = this.cmnuDocs;
			resources.ApplyResources(this.gdcCorrespondence, "gdcCorrespondence");
			this.gdcCorrespondence.MainView = this.gvCorrespondence;
			this.gdcCorrespondence.Name = "gdcCorrespondence";
			this.gdcCorrespondence.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riicCorFileType,
            this.riicCorStatus,
            this.rimDirection,
            this.rimAttachement});
			this.gdcCorrespondence.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvCorrespondence});
			this.gdcCorrespondence.DragDrop += new System.Windows.Forms.DragEventHandler(this.gdcCorrespondence_DragDrop);
			this.gdcCorrespondence.DragEnter += new System.Windows.Forms.DragEventHandler(this.gdcCorrespondence_DragEnter);
			this.gdcCorrespondence.DoubleClick += new System.EventHandler(this.gdcCorrespondence_DoubleClick);
			this.gdcCorrespondence.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gdcCorrespondence_MouseMove);
			//
			// gvCorrespondence
			//
			this.gvCorrespondence.Appearance.GroupPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gvCorrespondence.Appearance.GroupPanel.BackColor")));
			this.gvCorrespondence.Appearance.GroupPanel.Options.UseBackColor = true;
			this.gvCorrespondence.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gdcGroupCaption,
            this.gcCorStatus,
            this.gdcMailDirection,
            this.gdcHasAttachement,
            this.gcCorDocNo,
            this.gdcMailSubject,
            this.gcCorSheetNo,
            this.gcCorFileName,
            this.gdcMailFrom,
            this.gdcMailTo,
            this.gdcMailRcvdDate,
            this.gdcExpRcvBackDate,
            this.gdcParentMailId,
            this.gdcMailId,
            this.gridColumn1,
            this.gcCorFileType,
            this.gcCorDocDescr,
            this.gdcReplyStatus});
			this.gvCorrespondence.GridControl = this.gdcCorrespondence;
			this.gvCorrespondence.GroupCount = 1;
			resources.ApplyResources(this.gvCorrespondence, "gvCorrespondence");
			this.gvCorrespondence.Name = "gvCorrespondence";
			this.gvCorrespondence.OptionsBehavior.Editable = false;
			this.gvCorrespondence.OptionsCustomization.AllowFilter = false;
			this.gvCorrespondence.OptionsMenu.EnableColumnMenu = false;
			this.gvCorrespondence.OptionsMenu.EnableFooterMenu = false;
			this.gvCorrespondence.OptionsMenu.EnableGroupPanelMenu = false;
			this.gvCorrespondence.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gvCorrespondence.OptionsSelection.MultiSelect = true;
			this.gvCorrespondence.OptionsView.ColumnAutoWidth = false;
			this.gvCorrespondence.OptionsView.ShowGroupPanel = false;
			this.gvCorrespondence.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gdcGroupCaption, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.gvCorrespondence.DoubleClick += new System.EventHandler(this.gvCorrespondence_DoubleClick);
			//
			// gdcGroupCaption
			//
			resources.ApplyResources(this.gdcGroupCaption, "gdcGroupCaption");
			this.gdcGroupCaption.FieldName = "GROUP_CAPTION";
			this.gdcGroupCaption.Name = "gdcGroupCaption";
			this.gdcGroupCaption.OptionsColumn.AllowMove = false;
			this.gdcGroupCaption.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gcCorStatus
			//
			this.gcCorStatus.ColumnEdit = this.riicCorStatus;
			this.gcCorStatus.FieldName = "IN_OUT";
			this.gcCorStatus.Name = "gcCorStatus";
			this.gcCorStatus.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gcCorStatus.OptionsColumn.AllowMove = false;
			this.gcCorStatus.OptionsColumn.ShowInCustomizationForm = false;
			resources.ApplyResources(this.gcCorStatus, "gcCorStatus");
			//
			// riicCorStatus
			//
			resources.ApplyResources(this.riicCorStatus, "riicCorStatus");
			this.riicCorStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicCorStatus.Buttons"))))});
			this.riicCorStatus.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicCorStatus.Items"), ((object)(resources.GetString("riicCorStatus.Items1"))), ((int)(resources.GetObject("riicCorStatus.Items2"))))});
			this.riicCorStatus.Name = "riicCorStatus";
			this.riicCorStatus.SmallImages = this.imlINOUT;
			//
			// gdcMailDirection
			//
			this.gdcMailDirection.ColumnEdit = this.rimDirection;
			this.gdcMailDirection.FieldName = "MAIL_DIRECTION";
			this.gdcMailDirection.Name = "gdcMailDirection";
			this.gdcMailDirection.OptionsColumn.AllowMove = false;
			this.gdcMailDirection.OptionsColumn.ShowCaption = false;
			this.gdcMailDirection.OptionsColumn.ShowInCustomizationForm = false;
			resources.ApplyResources(this.gdcMailDirection, "gdcMailDirection");
			//
			// rimDirection
			//
			resources.ApplyResources(this.rimDirection, "rimDirection");
			this.rimDirection.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rimDirection.Buttons"))))});
			this.rimDirection.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rimDirection.Items"), resources.GetObject("rimDirection.Items1"), ((int)(resources.GetObject("rimDirection.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rimDirection.Items3"), resources.GetObject("rimDirection.Items4"), ((int)(resources.GetObject("rimDirection.Items5"))))});
			this.rimDirection.Name = "rimDirection";
			this.rimDirection.SmallImages = this.imglstCorr;
			//
			// gdcHasAttachement
			//
			this.gdcHasAttachement.ColumnEdit = this.rimAttachement;
			this.gdcHasAttachement.FieldName = "HAS_ATTACHMENT";
			this.gdcHasAttachement.Name = "gdcHasAttachement";
			this.gdcHasAttachement.OptionsColumn.AllowMove = false;
			this.gdcHasAttachement.OptionsColumn.ShowCaption = false;
			this.gdcHasAttachement.OptionsColumn.ShowInCustomizationForm = false;
			resources.ApplyResources(this.gdcHasAttachement, "gdcHasAttachement");
			//
			// rimAttachement
			//
			resources.ApplyResources(this.rimAttachement, "rimAttachement");
			this.rimAttachement.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rimAttachement.Buttons"))))});
			this.rimAttachement.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rimAttachement.Items"), resources.GetObject("rimAttachement.Items1"), ((int)(resources.GetObject("rimAttachement.Items2"))))});
			this.rimAttachement.Name = "rimAttachement";
			this.rimAttachement.SmallImages = this.imglstCorr;
			//
			// gcCorDocNo
			//
			resources.ApplyResources(this.gcCorDocNo, "gcCorDocNo");
			this.gcCorDocNo.FieldName = "DOC_NO";
			this.gcCorDocNo.Name = "gcCorDocNo";
			this.gcCorDocNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gcCorDocNo.OptionsColumn.AllowMove = false;
			this.gcCorDocNo.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gdcMailSubject
			//
			resources.ApplyResources(this.gdcMailSubject, "gdcMailSubject");
			this.gdcMailSubject.FieldName = "MAIL_SUBJECT";
			this.gdcMailSubject.Name = "gdcMailSubject";
			this.gdcMailSubject.OptionsColumn.AllowMove = false;
			this.gdcMailSubject.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gcCorSheetNo
			//
			resources.ApplyResources(this.gcCorSheetNo, "gcCorSheetNo");
			this.gcCorSheetNo.FieldName = "SHEET_NO";
			this.gcCorSheetNo.Name = "gcCorSheetNo";
			this.gcCorSheetNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gcCorSheetNo.OptionsColumn.AllowMove = false;
			this.gcCorSheetNo.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gcCorFileName
			//
			resources.ApplyResources(this.gcCorFileName, "gcCorFileName");
			this.gcCorFileName.FieldName = "ORIGINAL_F_NAME";
			this.gcCorFileName.Name = "gcCorFileName";
			this.gcCorFileName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gcCorFileName.OptionsColumn.AllowMove = false;
			this.gcCorFileName.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gdcMailFrom
			//
			resources.ApplyResources(this.gdcMailFrom, "gdcMailFrom");
			this.gdcMailFrom.FieldName = "MAIL_FROM";
			this.gdcMailFrom.Name = "gdcMailFrom";
			this.gdcMailFrom.OptionsColumn.AllowMove = false;
			this.gdcMailFrom.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gdcMailTo
			//
			resources.ApplyResources(this.gdcMailTo, "gdcMailTo");
			this.gdcMailTo.FieldName = "MAIL_TO";
			this.gdcMailTo.Name = "gdcMailTo";
			this.gdcMailTo.OptionsColumn.AllowMove = false;
			this.gdcMailTo.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gdcMailRcvdDate
			//
			resources.ApplyResources(this.gdcMailRcvdDate, "gdcMailRcvdDate");
			this.gdcMailRcvdDate.FieldName = "MAIL_RECEIPT_DATE";
			this.gdcMailRcvdDate.Name = "gdcMailRcvdDate";
			this.gdcMailRcvdDate.OptionsColumn.AllowMove = false;
			this.gdcMailRcvdDate.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gdcExpRcvBackDate
			//
			resources.ApplyResources(this.gdcExpRcvBackDate, "gdcExpRcvBackDate");
			this.gdcExpRcvBackDate.FieldName = "EXPECTED_REPLY_RECEIPT_DATE";
			this.gdcExpRcvBackDate.Name = "gdcExpRcvBackDate";
			this.gdcExpRcvBackDate.OptionsColumn.AllowMove = false;
			this.gdcExpRcvBackDate.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gdcParentMailId
			//
			resources.ApplyResources(this.gdcParentMailId, "gdcParentMailId");
			this.gdcParentMailId.FieldName = "PARENT_CORR_ID";
			this.gdcParentMailId.Name = "gdcParentMailId";
			this.gdcParentMailId.OptionsColumn.AllowMove = false;
			this.gdcParentMailId.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gdcMailId
			//
			resources.ApplyResources(this.gdcMailId, "gdcMailId");
			this.gdcMailId.FieldName = "CORR_ID";
			this.gdcMailId.Name = "gdcMailId";
			this.gdcMailId.OptionsColumn.AllowMove = false;
			this.gdcMailId.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gridColumn1
			//
			resources.ApplyResources(this.gridColumn1, "gridColumn1");
			this.gridColumn1.FieldName = "GENO_KEY";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.OptionsColumn.AllowMove = false;
			this.gridColumn1.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gcCorFileType
			//
			resources.ApplyResources(this.gcCorFileType, "gcCorFileType");
			this.gcCorFileType.ColumnEdit = this.riicCorStatus;
			this.gcCorFileType.FieldName = "IN_OUT";
			this.gcCorFileType.Name = "gcCorFileType";
			this.gcCorFileType.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gcCorFileType.OptionsColumn.AllowMove = false;
			this.gcCorFileType.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gcCorDocDescr
			//
			resources.ApplyResources(this.gcCorDocDescr, "gcCorDocDescr");
			this.gcCorDocDescr.FieldName = "DOC_DESCRIPTION";
			this.gcCorDocDescr.Name = "gcCorDocDescr";
			this.gcCorDocDescr.OptionsColumn.AllowMove = false;
			this.gcCorDocDescr.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gdcReplyStatus
			//
			resources.ApplyResources(this.gdcReplyStatus, "gdcReplyStatus");
			this.gdcReplyStatus.FieldName = "REPLY_STATUS";
			this.gdcReplyStatus.Name = "gdcReplyStatus";
			this.gdcReplyStatus.OptionsColumn.AllowMove = false;
			this.gdcReplyStatus.OptionsColumn.ShowInCustomizationForm = false;
			//
			// riicCorFileType
			//
			resources.ApplyResources(this.riicCorFileType, "riicCorFileType");
			this.riicCorFileType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicCorFileType.Buttons"))))});
			this.riicCorFileType.Name = "riicCorFileType";
			this.riicCorFileType.SmallImages = this.imlINOUT;
			//
			// btnFetchMail
			//
			resources.ApplyResources(this.btnFetchMail, "btnFetchMail");
			this.btnFetchMail.Name = "btnFetchMail";
			this.btnFetchMail.Click += new System.EventHandler(this.btnFetchMail_Click);
			//
			// lblDropBox
			//
			this.lblDropBox.AllowDrop = true;
			this.lblDropBox.BackColor = System.Drawing.SystemColors.ControlDark;
			this.lblDropBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.lblDropBox, "lblDropBox");
			this.lblDropBox.ForeColor = System.Drawing.SystemColors.Window;
			this.lblDropBox.Name = "lblDropBox";
			this.lblDropBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.lblDropBox_DragDrop);
			this.lblDropBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.lblDropBox_DragEnter);
			//
			// xtpGenealogy
			//
			this.xtpGenealogy.Controls.Add(this.pnTaskHierarchy);
			this.xtpGenealogy.Name = "xtpGenealogy";
			resources.ApplyResources(this.xtpGenealogy, "xtpGenealogy");
			//
			// pnTaskHierarchy
			//
			resources.ApplyResources(this.pnTaskHierarchy, "pnTaskHierarchy");
			this.pnTaskHierarchy.Name = "pnTaskHierarchy";
			//
			// xtpTimeline
			//
			this.xtpTimeline.Controls.Add(this.pnlXtltime);
			this.xtpTimeline.Controls.Add(this.pnlXtlSecond);
			this.xtpTimeline.Name = "xtpTimeline";
			resources.ApplyResources(this.xtpTimeline, "xtpTimeline");
			//
			// pnlXtltime
			//
			this.pnlXtltime.Controls.Add(this.lblDate_unspcfd);
			resources.ApplyResources(this.pnlXtltime, "pnlXtltime");
			this.pnlXtltime.Name = "pnlXtltime";
			this.pnlXtltime.Resize += new System.EventHandler(this.pnlXtltime_Resize);
			//
			// lblDate_unspcfd
			//
			resources.ApplyResources(this.lblDate_unspcfd, "lblDate_unspcfd");
			this.lblDate_unspcfd.Name = "lblDate_unspcfd";
			//
			// pnlXtlSecond
			//
			this.pnlXtlSecond.Controls.Add(this.ribShowLabel);
			this.pnlXtlSecond.Controls.Add(this.ribHideLable);
			resources.ApplyResources(this.pnlXtlSecond, "pnlXtlSecond");
			this.pnlXtlSecond.Name = "pnlXtlSecond";
			//
			// ribShowLabel
			//
			resources.ApplyResources(this.ribShowLabel, "ribShowLabel");
			this.ribShowLabel.Name = "ribShowLabel";
			this.ribShowLabel.UseVisualStyleBackColor = true;
			this.ribShowLabel.CheckedChanged += new System.EventHandler(this.ribShowLabel_CheckedChanged);
			//
			// ribHideLable
			//
			resources.ApplyResources(this.ribHideLable, "ribHideLable");
			this.ribHideLable.Checked = true;
			this.ribHideLable.Name = "ribHideLable";
			this.ribHideLable.TabStop = true;
			this.ribHideLable.UseVisualStyleBackColor = true;
			this.ribHideLable.CheckedChanged += new System.EventHandler(this.ribHideLable_CheckedChanged);
			//
			// xtpTaskLog
			//
			this.xtpTaskLog.Controls.Add(this.pnLog);
			this.xtpTaskLog.Controls.Add(this.toolStrip1);
			this.xtpTaskLog.Name = "xtpTaskLog";
			resources.ApplyResources(this.xtpTaskLog, "xtpTaskLog");
			//
			// pnLog
			//
			resources.ApplyResources(this.pnLog, "pnLog");
			this.pnLog.Name = "pnLog";
			//
			// toolStrip1
			//
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbExport});
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Name = "toolStrip1";
			//
			// tsbExport
			//
			this.tsbExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.tsbExport, "tsbExport");
			this.tsbExport.Name = "tsbExport";
			this.tsbExport.Click += new System.EventHandler(this.tsbExport_Click);
			//
			// xtpChecklist
			//
			this.xtpChecklist.Controls.Add(this.panelCheckList);
			this.xtpChecklist.Name = "xtpChecklist";
			resources.ApplyResources(this.xtpChecklist, "xtpChecklist");
			//
			// panelCheckList
			//
			resources.ApplyResources(this.panelCheckList, "panelCheckList");
			this.panelCheckList.Name = "panelCheckList";
			//
			// xtpRelatedFile
			//
			this.xtpRelatedFile.Controls.Add(this.btnAttach);
			this.xtpRelatedFile.Controls.Add(this.grdRelatedFiles);
			this.xtpRelatedFile.Controls.Add(this.label1);
			this.xtpRelatedFile.Name = "xtpRelatedFile";
			resources.ApplyResources(this.xtpRelatedFile, "xtpRelatedFile");
			//
			// grdRelatedFiles
			//
			this.grdRelatedFiles.AllowDrop = true;
			this.grdRelatedFiles.ContextMenuStrip = this.cmnuRelatedFiles;
			resources.ApplyResources(this.grdRelatedFiles, "grdRelatedFiles");
			gridLevelNode9.LevelTemplate = this.gridView8;
			gridLevelNode9.RelationName = "DOC_ATTACHMENTS";
			gridLevelNode10.RelationName = "Level1";
			this.grdRelatedFiles.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode9,
            gridLevelNode10});
			this.grdRelatedFiles.MainView = this.gridView16;
			this.grdRelatedFiles.Name = "grdRelatedFiles";
			this.grdRelatedFiles.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox3,
            this.repositoryItemProgressBar1,
            this.repositoryItemSpinEdit1,
            this.repositoryItemImageComboBox4,
            this.repositoryItemImageComboBox5,
            this.repositoryItemDateEdit1});
			this.grdRelatedFiles.ToolTipController = this.toolTipController;
			this.grdRelatedFiles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView8,
            this.gridView16});
			//
			// cmnuRelatedFiles
			//
			this.cmnuRelatedFiles.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.downloadToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.uploadToolStripMenuItem,
            this.deleteToolStripMenuItem});
			this.cmnuRelatedFiles.Name = "cmnuRelatedFiles";
			resources.ApplyResources(this.cmnuRelatedFiles, "cmnuRelatedFiles");
			//
			// downloadToolStripMenuItem
			//
			resources.ApplyResources(this.downloadToolStripMenuItem, "downloadToolStripMenuItem");
			this.downloadToolStripMenuItem.Name = "downloadToolStripMenuItem";
			this.downloadToolStripMenuItem.Click += new System.EventHandler(this.downloadToolStripMenuItem_Click);
			//
			// viewToolStripMenuItem
			//
			resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
			this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
			this.viewToolStripMenuItem.Click += new System.EventHandler(this.viewToolStripMenuItem_Click);
			//
			// uploadToolStripMenuItem
			//
			this.uploadToolStripMenuItem.Image = global::WorkBreakdown.Properties.Resources.icon;
			this.uploadToolStripMenuItem.Name = "uploadToolStripMenuItem";
			resources.ApplyResources(this.uploadToolStripMenuItem, "uploadToolStripMenuItem");
			this.uploadToolStripMenuItem.Click += new System.EventHandler(this.uploadToolStripMenuItem_Click);
			//
			// deleteToolStripMenuItem
			//
			resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
			//
			// gridView8
			//
			this.gridView8.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn3,
            this.gridColumn4,
            this.gridColumn7,
            this.gridColumn18,
            this.gridColumn19,
            this.gridColumn20,
            this.gridColumn21});
			this.gridView8.GridControl = this.grdRelatedFiles;
			this.gridView8.Name = "gridView8";
			this.gridView8.OptionsBehavior.Editable = false;
			this.gridView8.OptionsMenu.EnableColumnMenu = false;
			this.gridView8.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView8.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.gridView8.OptionsView.ShowGroupPanel = false;
			this.gridView8.OptionsView.ShowIndicator = false;
			//
			// gridColumn3
			//
			this.gridColumn3.Name = "gridColumn3";
			//
			// gridColumn4
			//
			this.gridColumn4.Name = "gridColumn4";
			//
			// gridColumn7
			//
			resources.ApplyResources(this.gridColumn7, "gridColumn7");
			this.gridColumn7.ColumnEdit = this.repositoryItemImageComboBox4;
			this.gridColumn7.FieldName = "FILE_ICON";
			this.gridColumn7.MaxWidth = 35;
			this.gridColumn7.Name = "gridColumn7";
			this.gridColumn7.OptionsColumn.AllowMove = false;
			this.gridColumn7.OptionsColumn.AllowSize = false;
			this.gridColumn7.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn7.OptionsFilter.AllowFilter = false;
			//
			// repositoryItemImageComboBox4
			//
			resources.ApplyResources(this.repositoryItemImageComboBox4, "repositoryItemImageComboBox4");
			this.repositoryItemImageComboBox4.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox4.Buttons"))))});
			this.repositoryItemImageComboBox4.Name = "repositoryItemImageComboBox4";
			this.repositoryItemImageComboBox4.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
			this.repositoryItemImageComboBox4.SmallImages = this.imlFileIcons;
			//
			// gridColumn18
			//
			resources.ApplyResources(this.gridColumn18, "gridColumn18");
			this.gridColumn18.FieldName = "DESCRIPTION";
			this.gridColumn18.Name = "gridColumn18";
			this.gridColumn18.OptionsColumn.AllowMove = false;
			this.gridColumn18.OptionsFilter.AllowFilter = false;
			//
			// gridColumn19
			//
			resources.ApplyResources(this.gridColumn19, "gridColumn19");
			this.gridColumn19.FieldName = "ASSO_TYPE_STRING";
			this.gridColumn19.Name = "gridColumn19";
			this.gridColumn19.OptionsColumn.AllowMove = false;
			this.gridColumn19.OptionsFilter.AllowFilter = false;
			//
			// gridColumn20
			//
			resources.ApplyResources(this.gridColumn20, "gridColumn20");
			this.gridColumn20.FieldName = "ASSOC_PURPOSE";
			this.gridColumn20.Name = "gridColumn20";
			this.gridColumn20.OptionsColumn.AllowMove = false;
			this.gridColumn20.OptionsFilter.AllowFilter = false;
			//
			// gridColumn21
			//
			resources.ApplyResources(this.gridColumn21, "gridColumn21");
			this.gridColumn21.FieldName = "ORIGINAL_F_NAME";
			this.gridColumn21.Name = "gridColumn21";
			this.gridColumn21.OptionsColumn.AllowMove = false;
			this.gridColumn21.OptionsFilter.AllowFilter = false;
			//
			// gridView16
			//
			this.gridView16.Appearance.GroupPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView16.Appearance.GroupPanel.BackColor")));
			this.gridView16.Appearance.GroupPanel.Options.UseBackColor = true;
			this.gridView16.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn28,
            this.gridColumn22,
            this.gridColumn27,
            this.gridColumn23,
            this.gridColumn24,
            this.gridColumn25,
            this.gridColumn26,
            this.gridColumn29,
            this.gridColumn42,
            this.gridColumn43});
			this.gridView16.GridControl = this.grdRelatedFiles;
			resources.ApplyResources(this.gridView16, "gridView16");
			this.gridView16.Name = "gridView16";
			this.gridView16.OptionsBehavior.Editable = false;
			this.gridView16.OptionsCustomization.AllowColumnMoving = false;
			this.gridView16.OptionsDetail.ShowDetailTabs = false;
			this.gridView16.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView16.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridView16.OptionsSelection.MultiSelect = true;
			this.gridView16.OptionsView.ColumnAutoWidth = false;
			this.gridView16.OptionsView.ShowAutoFilterRow = true;
			this.gridView16.OptionsView.ShowGroupPanel = false;
			//
			// gridColumn28
			//
			resources.ApplyResources(this.gridColumn28, "gridColumn28");
			this.gridColumn28.FieldName = "RELATED_FILE_ID";
			this.gridColumn28.Name = "gridColumn28";
			this.gridColumn28.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gridColumn22
			//
			resources.ApplyResources(this.gridColumn22, "gridColumn22");
			this.gridColumn22.FieldName = "REMARKS";
			this.gridColumn22.Name = "gridColumn22";
			this.gridColumn22.OptionsColumn.AllowEdit = false;
			this.gridColumn22.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gridColumn22.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			//
			// gridColumn27
			//
			resources.ApplyResources(this.gridColumn27, "gridColumn27");
			this.gridColumn27.FieldName = "PURPOSE_ID";
			this.gridColumn27.Name = "gridColumn27";
			this.gridColumn27.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gridColumn23
			//
			resources.ApplyResources(this.gridColumn23, "gridColumn23");
			this.gridColumn23.FieldName = "ASSOC_PURPOSE";
			this.gridColumn23.Name = "gridColumn23";
			this.gridColumn23.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gridColumn24
			//
			resources.ApplyResources(this.gridColumn24, "gridColumn24");
			this.gridColumn24.FieldName = "ATTACHED_BY_USER";
			this.gridColumn24.Name = "gridColumn24";
			this.gridColumn24.OptionsColumn.AllowEdit = false;
			this.gridColumn24.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gridColumn24.OptionsColumn.AllowMove = false;
			this.gridColumn24.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn24.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gridColumn25
			//
			resources.ApplyResources(this.gridColumn25, "gridColumn25");
			this.gridColumn25.ColumnEdit = this.repositoryItemDateEdit1;
			this.gridColumn25.FieldName = "ATTACHED_ON";
			this.gridColumn25.Name = "gridColumn25";
			this.gridColumn25.OptionsColumn.AllowEdit = false;
			this.gridColumn25.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gridColumn25.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			//
			// repositoryItemDateEdit1
			//
			resources.ApplyResources(this.repositoryItemDateEdit1, "repositoryItemDateEdit1");
			this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit1.Buttons"))))});
			this.repositoryItemDateEdit1.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit1.CalendarTimeProperties.Buttons"))))});
			this.repositoryItemDateEdit1.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			this.repositoryItemDateEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			this.repositoryItemDateEdit1.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
			this.repositoryItemDateEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			this.repositoryItemDateEdit1.Mask.EditMask = resources.GetString("repositoryItemDateEdit1.Mask.EditMask");
			this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
			//
			// gridColumn26
			//
			resources.ApplyResources(this.gridColumn26, "gridColumn26");
			this.gridColumn26.FieldName = "LAST_EDITED_BY_USER";
			this.gridColumn26.Name = "gridColumn26";
			this.gridColumn26.OptionsColumn.AllowEdit = false;
			this.gridColumn26.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gridColumn26.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			//
			// gridColumn29
			//
			resources.ApplyResources(this.gridColumn29, "gridColumn29");
			this.gridColumn29.ColumnEdit = this.repositoryItemDateEdit1;
			this.gridColumn29.FieldName = "LAST_EDITED_ON";
			this.gridColumn29.Name = "gridColumn29";
			this.gridColumn29.OptionsColumn.AllowEdit = false;
			this.gridColumn29.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gridColumn29.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			//
			// gridColumn42
			//
			this.gridColumn42.FieldName = "FILE_ID";
			this.gridColumn42.Name = "gridColumn42";
			this.gridColumn42.OptionsColumn.ShowInCustomizationForm = false;
			//
			// gridColumn43
			//
			resources.ApplyResources(this.gridColumn43, "gridColumn43");
			this.gridColumn43.FieldName = "ORIGINAL_F_NAME";
			this.gridColumn43.Name = "gridColumn43";
			//
			// repositoryItemImageComboBox3
			//
			resources.ApplyResources(this.repositoryItemImageComboBox3, "repositoryItemImageComboBox3");
			this.repositoryItemImageComboBox3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox3.Buttons"))))});
			this.repositoryItemImageComboBox3.Name = "repositoryItemImageComboBox3";
			//
			// repositoryItemProgressBar1
			//
			this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
			this.repositoryItemProgressBar1.ShowTitle = true;
			//
			// repositoryItemSpinEdit1
			//
			resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
			this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.repositoryItemSpinEdit1.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
			//
			// repositoryItemImageComboBox5
			//
			resources.ApplyResources(this.repositoryItemImageComboBox5, "repositoryItemImageComboBox5");
			this.repositoryItemImageComboBox5.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox5.Buttons"))))});
			this.repositoryItemImageComboBox5.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox5.Items"), resources.GetObject("repositoryItemImageComboBox5.Items1"), ((int)(resources.GetObject("repositoryItemImageComboBox5.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox5.Items3"), resources.GetObject("repositoryItemImageComboBox5.Items4"), ((int)(resources.GetObject("repositoryItemImageComboBox5.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox5.Items6"), resources.GetObject("repositoryItemImageComboBox5.Items7"), ((int)(resources.GetObject("repositoryItemImageComboBox5.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox5.Items9"), resources.GetObject("repositoryItemImageComboBox5.Items10"), ((int)(resources.GetObject("repositoryItemImageComboBox5.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox5.Items12"), resources.GetObject("repositoryItemImageComboBox5.Items13"), ((int)(resources.GetObject("repositoryItemImageComboBox5.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox5.Items15"), resources.GetObject("repositoryItemImageComboBox5.Items16"), ((int)(resources.GetObject("repositoryItemImageComboBox5.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox5.Items18"), resources.GetObject("repositoryItemImageComboBox5.Items19"), ((int)(resources.GetObject("repositoryItemImageComboBox5.Items20"))))});
			this.repositoryItemImageComboBox5.Name = "repositoryItemImageComboBox5";
			this.repositoryItemImageComboBox5.SmallImages = this.imgIcons;
			//
			// label1
			//
			this.label1.AllowDrop = true;
			this.label1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.label1, "label1");
			this.label1.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.label1.Name = "label1";
			//
			// panel32
			//
			this.panel32.Controls.Add(this.lnklblCustomiseTabs);
			resources.ApplyResources(this.panel32, "panel32");
			this.panel32.Name = "panel32";
			//
			// lnklblCustomiseTabs
			//
			resources.ApplyResources(this.lnklblCustomiseTabs, "lnklblCustomiseTabs");
			this.lnklblCustomiseTabs.Name = "lnklblCustomiseTabs";
			this.lnklblCustomiseTabs.TabStop = true;
			this.lnklblCustomiseTabs.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklblCustomiseTabs_LinkClicked);
			//
			// tableLayoutPanel1
			//
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.txtTaskName, 0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			//
			// txtTaskName
			//
			resources.ApplyResources(this.txtTaskName, "txtTaskName");
			this.txtTaskName.Name = "txtTaskName";
			this.txtTaskName.ReadOnly = true;
			this.txtTaskName.Validating += new System.ComponentModel.CancelEventHandler(this.txtTaskName_Validating);
			//
			// gridColumn5
			//
			resources.ApplyResources(this.gridColumn5, "gridColumn5");
			this.gridColumn5.ColumnEdit = ((DevExpress.XtraEditors.Repository.RepositoryItem)(this.repMemoeditDesc));
			this.gridColumn5.FieldName = "DESCRIPTION";
        }
    }
}
