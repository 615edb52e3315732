/*
 * Fills ribbon groups and pages, hooks up form events, then ends the batched initialization and
 * layout of the form's controls.
 */
using System;
using System.Windows.Forms;

namespace WorkBreakdown
{
	public partial class frmWBSMain : Form, Shared.IWBS
	{
		private void InitializeComponentPart6()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWBSMain));
			rbgExportTasks.ItemLinks.Add(bsiExportTo);
			resources.ApplyResources(rbgExportTasks, "rbgExportTasks");
			rbgExportTasks.Name = "rbgExportTasks";
			rbgExportTasks.ShowCaptionButton = false;
			//
			// rbgUpdateExtTasks
			//
			rbgUpdateExtTasks.AllowTextClipping = false;
			rbgUpdateExtTasks.ItemLinks.Add(bsiUpdateFrom);
			resources.ApplyResources(rbgUpdateExtTasks, "rbgUpdateExtTasks");
			rbgUpdateExtTasks.Name = "rbgUpdateExtTasks";
			rbgUpdateExtTasks.ShowCaptionButton = false;
			rbgUpdateExtTasks.Visible = false;
			//
			// rbgTemplates
			//
			rbgTemplates.ItemLinks.Add(bbiGenTemp);
			rbgTemplates.ItemLinks.Add(bbiExportImport);
			resources.ApplyResources(rbgTemplates, "rbgTemplates");
			rbgTemplates.Name = "rbgTemplates";
			rbgTemplates.ShowCaptionButton = false;
			//
			// rbgAdvanced
			//
			rbgAdvanced.ItemLinks.Add(bbiMSProjImpDet);
			rbgAdvanced.ItemLinks.Add(bbiExpPercentageToMSP);
			rbgAdvanced.ItemLinks.Add(btnPublish);
			resources.ApplyResources(rbgAdvanced, "rbgAdvanced");
			rbgAdvanced.Name = "rbgAdvanced";
			rbgAdvanced.ShowCaptionButton = false;
			//
			// rpView
			//
			rpView.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { rpgCurrentView, rpgDisplay, rpgView });
			resources.ApplyResources(rpView, "rpView");
			rpView.Name = "rpView";
			//
			// rpgCurrentView
			//
			rpgCurrentView.ItemLinks.Add(bbiChangeView);
			rpgCurrentView.ItemLinks.Add(bbiChooseCols);
			rpgCurrentView.ItemLinks.Add(bbiSaveCurrView);
			rpgCurrentView.ItemLinks.Add(bbiApplyCurrView);
			resources.ApplyResources(rpgCurrentView, "rpgCurrentView");
			rpgCurrentView.Name = "rpgCurrentView";
			rpgCurrentView.ShowCaptionButton = false;
			//
			// rpgDisplay
			//
			rpgDisplay.ItemLinks.Add(bbiDispTaskRel);
			rpgDisplay.ItemLinks.Add(bbiCustTabs);
			resources.ApplyResources(rpgDisplay, "rpgDisplay");
			rpgDisplay.Name = "rpgDisplay";
			rpgDisplay.ShowCaptionButton = false;
			//
			// rpgView
			//
			rpgView.ItemLinks.Add(bbiPivotView);
			resources.ApplyResources(rpgView, "rpgView");
			rpgView.Name = "rpgView";
			rpgView.ShowCaptionButton = false;
			//
			// rpImpExp
			//
			rpImpExp.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { rpgImpWBS, rpgExpWBS, rpgUpdtWBS, rpgGenTemp });
			resources.ApplyResources(rpImpExp, "rpImpExp");
			rpImpExp.Name = "rpImpExp";
			rpImpExp.Visible = false;
			//
			// rpgImpWBS
			//
			rpgImpWBS.ItemLinks.Add(bbiImpWBSExcel);
			rpgImpWBS.ItemLinks.Add(bbiImpWBSMSproj);
			rpgImpWBS.ItemLinks.Add(bbiImpWBSExist, true);
			rpgImpWBS.ItemLinks.Add(bbiImpWBSMaster);
			resources.ApplyResources(rpgImpWBS, "rpgImpWBS");
			rpgImpWBS.Name = "rpgImpWBS";
			rpgImpWBS.ShowCaptionButton = false;
			//
			// rpgExpWBS
			//
			rpgExpWBS.AllowMinimize = false;
			rpgExpWBS.ItemLinks.Add(bsiWBSExcelOptions);
			rpgExpWBS.ItemLinks.Add(bbiExpWBSMSProj);
			rpgExpWBS.ItemLinks.Add(bbiExpWBSMaster, true);
			rpgExpWBS.ItemLinks.Add(bbiExpToPDF, true);
			rpgExpWBS.ItemLinks.Add(bbiExpHTML);
			resources.ApplyResources(rpgExpWBS, "rpgExpWBS");
			rpgExpWBS.Name = "rpgExpWBS";
			rpgExpWBS.ShowCaptionButton = false;
			//
			// rpgUpdtWBS
			//
			rpgUpdtWBS.AllowTextClipping = false;
			rpgUpdtWBS.ItemLinks.Add(bbiUpdtWBSExcel);
			rpgUpdtWBS.ItemLinks.Add(bbiUpdtWBSMSproj);
			resources.ApplyResources(rpgUpdtWBS, "rpgUpdtWBS");
			rpgUpdtWBS.Name = "rpgUpdtWBS";
			rpgUpdtWBS.ShowCaptionButton = false;
			//
			// rpgGenTemp
			//
			rpgGenTemp.AllowMinimize = false;
			rpgGenTemp.AllowTextClipping = false;
			rpgGenTemp.ItemLinks.Add(bbiGenTemp);
			resources.ApplyResources(rpgGenTemp, "rpgGenTemp");
			rpgGenTemp.Name = "rpgGenTemp";
			rpgGenTemp.ShowCaptionButton = false;
			//
			// rpImpExpTask
			//
			rpImpExpTask.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { rpgImpSubTask, rpgExpSubTask, rpgUpdtSubTask, rpgGenTempTask });
			resources.ApplyResources(rpImpExpTask, "rpImpExpTask");
			rpImpExpTask.Name = "rpImpExpTask";
			rpImpExpTask.Visible = false;
			//
			// rpgImpSubTask
			//
			rpgImpSubTask.ItemLinks.Add(bbiImpExcel);
			rpgImpSubTask.ItemLinks.Add(bbiImpMSProj);
			rpgImpSubTask.ItemLinks.Add(bbiImpSubWBSMaster, true);
			rpgImpSubTask.ItemLinks.Add(bbiMSProjImpDet);
			resources.ApplyResources(rpgImpSubTask, "rpgImpSubTask");
			rpgImpSubTask.Name = "rpgImpSubTask";
			rpgImpSubTask.ShowCaptionButton = false;
			//
			// rpgExpSubTask
			//
			rpgExpSubTask.ItemLinks.Add(bsiExcelOptions);
			rpgExpSubTask.ItemLinks.Add(bbiExpMSproj);
			rpgExpSubTask.ItemLinks.Add(bbiExpPercentageToMSP);
			resources.ApplyResources(rpgExpSubTask, "rpgExpSubTask");
			rpgExpSubTask.Name = "rpgExpSubTask";
			rpgExpSubTask.ShowCaptionButton = false;
			//
			// rpgUpdtSubTask
			//
			rpgUpdtSubTask.AllowTextClipping = false;
			rpgUpdtSubTask.ItemLinks.Add(bbiUpdtSubExcel);
			rpgUpdtSubTask.ItemLinks.Add(bbiUpdtSubMSproj);
			resources.ApplyResources(rpgUpdtSubTask, "rpgUpdtSubTask");
			rpgUpdtSubTask.Name = "rpgUpdtSubTask";
			rpgUpdtSubTask.ShowCaptionButton = false;
			//
			// rpgGenTempTask
			//
			rpgGenTempTask.ItemLinks.Add(bbiGenTemp);
			resources.ApplyResources(rpgGenTempTask, "rpgGenTempTask");
			rpgGenTempTask.Name = "rpgGenTempTask";
			rpgGenTempTask.ShowCaptionButton = false;
			//
			// repositoryItemCheckEdit1
			//
			resources.ApplyResources(repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
			repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			resources.ApplyResources(this, "$this");
			Controls.Add(splitContainer1);
			Controls.Add(rcWBS);
			DoubleBuffered = true;
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			KeyPreview = true;
			Name = "frmWBSMain";
			ShowInTaskbar = false;
			Activated += new System.EventHandler(this.frmWBSMain_Activated);
			FormClosing += new FormClosingEventHandler(frmWBSMain_FormClosing);
			Load += new System.EventHandler(this.frmWBS_Load);
			VisibleChanged += new System.EventHandler(this.frmWBSMain_VisibleChanged);
			KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmWBSMain_KeyDown);
			Resize += new System.EventHandler(frmWBSMain_Resize);
			splitContainer1.Panel1.ResumeLayout(false);
			splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
			splitContainer1.ResumeLayout(false);
			panel1.ResumeLayout(false);
			grpProject.ResumeLayout(false);
			grpProject.PerformLayout();
			pnlPercentageCompletion.ResumeLayout(false);
			pnlPercentageCompletion.PerformLayout();
			((System.ComponentModel.ISupportInitialize)nUpPercentageCompletion).EndInit();
			grpWBS.ResumeLayout(false);
			grpWBS.PerformLayout();
			splitContainer2.Panel1.ResumeLayout(false);
			splitContainer2.Panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)splitContainer2).EndInit();
			splitContainer2.ResumeLayout(false);
			panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)grdTasks).EndInit();
			cmnuTaskMenu.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)gvTasks).EndInit();
			((System.ComponentModel.ISupportInitialize)rpiSummary).EndInit();
			((System.ComponentModel.ISupportInitialize)riicContributionTowards).EndInit();
			((System.ComponentModel.ISupportInitialize)rpicboPlanStart).EndInit();
			((System.ComponentModel.ISupportInitialize)rpicmbInterval).EndInit();
			((System.ComponentModel.ISupportInitialize)rpicmbDistributionType).EndInit();
			((System.ComponentModel.ISupportInitialize)rpiScheduleViolated).EndInit();
			((System.ComponentModel.ISupportInitialize)rimxGridResources).EndInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemImageComboBox1).EndInit();
			((System.ComponentModel.ISupportInitialize)xtlTasks).EndInit();
			((System.ComponentModel.ISupportInitialize)rpiIsSummary).EndInit();
			((System.ComponentModel.ISupportInitialize)rpitxtSheetNo).EndInit();
			((System.ComponentModel.ISupportInitialize)rpicboxtlPlanStart).EndInit();
			((System.ComponentModel.ISupportInitialize)rpiInterval).EndInit();
			((System.ComponentModel.ISupportInitialize)rpiDistributionType).EndInit();
			((System.ComponentModel.ISupportInitialize)rpiTScheduleViolated).EndInit();
			((System.ComponentModel.ISupportInitialize)repositoryse).EndInit();
			((System.ComponentModel.ISupportInitialize)rimxTreeResources).EndInit();
			((System.ComponentModel.ISupportInitialize)rpiComments).EndInit();
			((System.ComponentModel.ISupportInitialize)rpiErrorMessage).EndInit();
			pnlFindTask.ResumeLayout(false);
			pnlFindTask.PerformLayout();
			tsFindTask.ResumeLayout(false);
			tsFindTask.PerformLayout();
			cmnuGridTasks.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)ribLoVcombo).EndInit();
			((System.ComponentModel.ISupportInitialize)ribWrenchLoVcombo).EndInit();
			((System.ComponentModel.ISupportInitialize)riNumericText).EndInit();
			((System.ComponentModel.ISupportInitialize)riCustomDate.CalendarTimeProperties).EndInit();
			((System.ComponentModel.ISupportInitialize)riCustomDate).EndInit();
			((System.ComponentModel.ISupportInitialize)riCbDocTask).EndInit();
			((System.ComponentModel.ISupportInitialize)rcWBS).EndInit();
			((System.ComponentModel.ISupportInitialize)pmOpen).EndInit();
			((System.ComponentModel.ISupportInitialize)pmAddTask).EndInit();
			((System.ComponentModel.ISupportInitialize)pmInsert).EndInit();
			((System.ComponentModel.ISupportInitialize)pmPaste).EndInit();
			((System.ComponentModel.ISupportInitialize)pmConstraints).EndInit();
			((System.ComponentModel.ISupportInitialize)pmNotifications).EndInit();
			((System.ComponentModel.ISupportInitialize)pmTaskConstraints).EndInit();
			((System.ComponentModel.ISupportInitialize)gddView).EndInit();
			((System.ComponentModel.ISupportInitialize)pmSaveView).EndInit();
			((System.ComponentModel.ISupportInitialize)pmMoveTask).EndInit();
			((System.ComponentModel.ISupportInitialize)rpiWBSHomeViews).EndInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemCheckEdit1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
