/*
 * Loads, localises and closes the task details form. Load checks the user's group, sets date
 * formats and layout file paths, and reads the selected custom LOV values. It then settles the
 * operation mode from the user's rights and restores the rule set tree layout for the task's
 * progress type. After that it loads either one task or a multiple-update view and locks fields
 * for summary tasks. FormClosing saves the same grid and rule set layouts that Load restores,
 * raises UpdateEvent when dates were changed, caches state, stores the workflow zoom level and
 * disposes the DevExpress controls. Start and end times of several steps are appended to
 * TaskLoadTime.txt in the startup folder, and any failure to write that log is ignored.
 */
using System;
using System.Data;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Services;
using System.Security.AccessControl;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Card.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTab;
using System.Security;
using DevExpress.XtraTreeList.ViewInfo;
using System.Linq;
using System.IO;
using System.Windows.Forms.VisualStyles;
using Document;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        #region " Event Handling "
        private void frmTaskDetails_Load(object sender, EventArgs e)
        {
            // The timing log is written in its own try block, so a locked or unwritable log file
            // never stops the form from loading.
            try
            {
                System.IO.File.AppendAllText(Application.StartupPath + "\\\\TaskLoadTime.txt", "\r\nFORM NAME : frmTaskDetails " + "\r\nEVENT : frmTaskDetails_Load " + "\r\nOBJECT NAME : " + Text + "  \r\nStart Time : " + DateTime.Now + "\r\n");
            }
            catch { }
            try
            {
                // A result other than 1 aborts the load only when an error text came back; with an
                // empty sErr, loading goes on. The thrown exception reaches the outer catch, which
                // logs it and shows its message.
                if (GetUserPrimaryGroup(ref sErr) != 1)
                {
                    if (sErr != "" & sErr.Length > 0)
                        throw (new Exception(sErr));
                }

                // The plan finish, forecast and actual finish date editors all take the user's
                // local date-time format for display, editing and the input mask, so every date
                // column reads and parses dates the same way.
                rpidtePlanFinDtAdv.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                rpidtePlanFinDtAdv.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                rpidtePlanFinDtAdv.EditMask = oTools.sLocalDateTimeFormat;
                rpidtePlanFinDtAdv.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;
                rpidtePlanFinDtAdv.EditFormat.FormatString = oTools.sLocalDateTimeFormat;

                rpiDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                rpiDate.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                rpiDate.EditMask = oTools.sLocalDateTimeFormat;
                rpiDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;
                rpiDate.EditFormat.FormatString = oTools.sLocalDateTimeFormat;

                rpidteActFinDtAdv.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                rpidteActFinDtAdv.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                rpidteActFinDtAdv.EditMask = oTools.sLocalDateTimeFormat;
                rpidteActFinDtAdv.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;
                rpidteActFinDtAdv.EditFormat.FormatString = oTools.sLocalDateTimeFormat;

                // Only the mask and format strings are set on this editor; its FormatType is left
                // as it is.
                ridteEarlyFinDt.EditMask = oTools.sLocalDateTimeFormat;
                ridteEarlyFinDt.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;
                ridteEarlyFinDt.EditFormat.FormatString = oTools.sLocalDateTimeFormat;

                tlcPlanFinishDate.ColumnEdit = rpidtePlanFinDtAdv;
                tlcForecastFinishDate.ColumnEdit = rpiDate;

                // The four "current" rule set layouts are per-user files that FormClosing writes,
                // and the four defaults ship under the application's DefaultView folder. The
                // sequential current file lives in a Cache subfolder, while the other three sit
                // directly in the local app data folder.
                bOnload = true;
                xtlRuleSet.OptionsSelection.MultiSelect = true;
                sCurrentViewRuleSeq = oTools.LocalUserAppDataPath + "\\Cache\\CurrentTaskRuleSetSequential.XML";
                sCurrentViewRuleParallel = oTools.LocalUserAppDataPath + "\\CurrentTaskRuleSetParallel.XML";
                sCurrentViewRuleQuantity = oTools.LocalUserAppDataPath + "\\CurrentTaskRuleSetQuantity.XML";
                sCurrentViewRuleHybrid = oTools.LocalUserAppDataPath + "\\CurrentTaskRuleSetHybrid.XML";
                sDefaultViewRuleSeq = oTools.ApplicationPath + "\\DefaultView\\DefaultRuleSetSequential.xml";
                sDefaultViewRuleParallel = oTools.ApplicationPath + "\\DefaultView\\DefaultRuleSetParallel.xml";
                sDefaultViewRuleQuantity = oTools.ApplicationPath + "\\DefaultView\\DefaultRuleSetQuantity.xml";
                sDefaultViewRuleHybrid=oTools.ApplicationPath+ "\\DefaultView\\DefaultRuleSetHybrid.xml";

                // This restores the schedule grid layout that FormClosing saved to the same path.
                // If the file is missing, the designer layout stays.
                if (File.Exists(sCurrentViewFilePath))
                {
                    gvScheduleGen.RestoreLayoutFromXml(sCurrentViewFilePath);
                }

                #region "Genealogies"
                // The genealogy data is filled only when the form is opened from the Outlook
                // plug-in.
                if (bCalledFromOutlook)
                {
                    InitializeGenealogiesForOutlookPlugIn();
                }
                #endregion

                CustomizeNavBar();
                xtlRuleSet.OptionsView.ShowRoot = true;
                afWFPreview.Visible = false;
                iTaskLoad = 1;
                nbgRuleofCredit.Visible = false;

                sErr = string.Empty;
                // When a WBS is known but no order ID was passed in, the order is looked up from
                // WBS_HEADER. If the query returns a blank value, iOrder_ID keeps its old value.
                if (iWBS_ID > 0 && iOrder_ID <= 0)
                {
                    string sOrderQry = string.Empty;
                    string sOrderID = string.Empty;
                    sOrderQry = "SELECT ORDER_ID FROM WBS_HEADER WHERE WBS_ID=" + iWBS_ID;
                    oTools.GetFieldValue(sOrderQry, ref sOrderID, ref sErr);
                    if (sOrderID.Trim().Length > 0)
                        iOrder_ID = oTools.ConvertToInt(sOrderID);
                }

                #region "LovDisplay"
                string[] sQryMstr = new string[1];
                DataSet oDs = new DataSet();

                sErr = string.Empty;

                // For an existing task, this selects the LOV values already linked to it
                // (OBJECT_TYPE=1, the task's ID), ordered by LOV value. For a new task, the WHERE
                // 1=2 query returns no rows but still gives the same columns, so oDtSelectedLOVs
                // always ends up with the same schema.
                if (iTask_ID > 0)
                    sQryMstr[0] = string.Empty +
                                                "*,select CLM.CHAR_ID, CLM.CLASS_ID,CLM.LOV_ID,CLM.LOV_VALUE,CLM.LOV_DESCRIPTION,CLM.LOV_DISPLAY " +
                                            "FROM CUSTOM_LOV_MSTR CLM " +
                                            "INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID=CLM.CHAR_ID   " +
                                            "INNER JOIN CUSTOM_CLASS_MSTR CCM ON CCM.CLASS_ID=CLM.CLASS_ID" +
                                            "\r\ninner join CUSTOM_OBJECT_CHAR_LOV_VALUES COCLV on COCLV.CHAR_ID=CLM.CHAR_ID  " +
                                            " and COCLV.LOV_ID = CLM.LOV_ID" +
                                            "\r\nwhere COCLV.OBJECT_TYPE=1 and COCLV.OBJECT_ID=" + iTask_ID +
                                            " ORDER BY CLM.LOV_VALUE";
                else
                    sQryMstr[0] =
                                                "*,select CLM.CHAR_ID, CLM.CLASS_ID,CLM.LOV_ID,CLM.LOV_VALUE,CLM.LOV_DESCRIPTION,CLM.LOV_DISPLAY " +
                                            "FROM CUSTOM_LOV_MSTR CLM WHERE 1=2";

                // A return value below 1 from GetData counts as failure, and the whole load is
                // abandoned with the returned error text.
                if (oTools.GetData(oTools.Native, sQryMstr, ref oDs, ref sErr) < 1)
                    throw new ApplicationException(sErr);

                if (oDs != null && oDs.Tables.Count > 0)
                {
                    oDtSelectedLOVs = new DataTable();
                    // A copy is kept so that the table stays independent of oDs.
                    oDtSelectedLOVs = oDs.Tables[0].Copy();
                }
                #endregion

                // Rights decide the mode only for a single task. In Update or View mode, a
                // view-only permission or an old revision forces View; full or partial permission
                // forces Update. For example, Update with View_Only becomes View. The three insert
                // modes are never changed here.
                if (!this.bMultiple_Update)
                {
                    this.CheckAndSetUserRights();
                    if ((this.eOperationMode == OperationMode.Update) || (this.eOperationMode == OperationMode.View))
                    {
                        if ((this.Det_Edit_Perm == Details_Edit_Permission.View_Only) || this.bIsCalledForOldRevision)
                        {
                            this.eOperationMode = OperationMode.View;
                        }
                        else if ((this.Det_Edit_Perm == Details_Edit_Permission.Full_Permission) || (this.Det_Edit_Perm == Details_Edit_Permission.Partial_Permission))
                        {
                            this.eOperationMode = OperationMode.Update;
                        }
                    }
                }


                // Errors while building the customised tabs are only logged, so the form still
                // opens with its default tabs.
                try
                {
                    if (iCallFromWBS == 0 && !bMultiple_Update)
                        TaskDetailTabControlBasedonCustomiseTab();
                }
                catch (Exception ex)
                {
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "frmTaskDetails_Load", this.Name, "WorkBreakDown");
                    }
                    catch
                    {
                    }
                }

                // iProgressType is read right after this call. Values 0, 1, 2 and 3 pick the
                // sequential, parallel, quantity and hybrid rule set layouts. For each one, the
                // user's saved layout wins over the shipped default. If neither file exists, or
                // the value is anything else, the designer layout stays.
                getProgressType();

                if (iProgressType == 2)
                {
                    if (File.Exists(sCurrentViewRuleQuantity))
                    {
                        xtlRuleSet.RestoreLayoutFromXml(sCurrentViewRuleQuantity);
                    }
                    else if (File.Exists(sDefaultViewRuleQuantity))
                    {
                        xtlRuleSet.RestoreLayoutFromXml(sDefaultViewRuleQuantity);
                    }
                }
                else if (iProgressType == 1)
                {
                    if (File.Exists(sCurrentViewRuleParallel))
                    {
                        xtlRuleSet.RestoreLayoutFromXml(sCurrentViewRuleParallel);
                    }
                    else if (File.Exists(sDefaultViewRuleParallel))
                    {
                        xtlRuleSet.RestoreLayoutFromXml(sDefaultViewRuleParallel);
                    }
                }
                else if (iProgressType == 0)
                {
                    if (File.Exists(sCurrentViewRuleSeq))
                    {
                        xtlRuleSet.RestoreLayoutFromXml(sCurrentViewRuleSeq);
                    }
                    else if (File.Exists(sDefaultViewRuleSeq))
                    {
                        xtlRuleSet.RestoreLayoutFromXml(sDefaultViewRuleSeq);
                    }
                }
                else if (iProgressType == 3)
                {
                    if (File.Exists(sCurrentViewRuleHybrid))
                    {
                        xtlRuleSet.RestoreLayoutFromXml(sCurrentViewRuleHybrid);
                    }
                    else if (File.Exists(sDefaultViewRuleHybrid))
                    {
                        xtlRuleSet.RestoreLayoutFromXml(sDefaultViewRuleHybrid);
                    }
                }
                

                xtlRuleSet.Refresh();

                Shared.CWEIManager oCustom = null;
                object oCustomForm = null;
                // In multiple-update mode, the rule set columns are disabled and the per-task
                // extras (rule of credit, micro scheduling, Apply, tab customisation) are hidden.
                // The details tab is then selected. CalledFromLoadMultipleTaskDetails stays true
                // only for the rest of this load, because the finally block clears it.
                if (bMultiple_Update)
                {
                    int iLOV_Count = -1;
                    EnableColumns(LinkButton.RuleSet, false);
                    CalledFromLoadMultipleTaskDetails = true;
                    iLOV_Count = LoadTaskDetailsTab_Multiple(-1, ref sUICErr);
                    InitialiseControls();
                    nbgRuleofCredit.Visible = false;
                    nbgMicroScheduling.Visible = false;
                    btnApply.Enabled = false;
                    lnklblCustomiseTabs.Visible = false;

                    xtcTaskProperties.SelectedTabPage = xtpTaskDetails;
                }
                else
                {
                    // bRestrict and bGetdefault are raised only while LoadDetails runs and are
                    // lowered right after it returns.
                    bRestrict = true;
                    bGetdefault = true;
                    LoadDetails();
                    bRestrict = false;
                    bGetdefault = false;
                }
                // Localisation runs after the details are loaded, so it applies to the controls as
                // they are now set up.
                Localise();

                // Both customisation hooks get this form as the target. Any failure in them is
                // swallowed, so the form works without them.
                try
                {
                    oCustom = new Shared.CWEIManager(ref oTools);
                    oCustomForm = this;
                    oCustom.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, "ActivityList.dll", "cActivityList", "InitialiseActivityDetails", ref oCustomForm, ref sErr);
                    oCustom.Initialise("WorkBreakdown.dll", "frmTaskDetails", ref oCustomForm, ref sErr);
                }
                catch { }

                // When both flags are set, the correspondence tab wins because it is selected
                // last. That tab is added first if the tab control does not already hold it.
                if(iCalledFromTaskWorkSpace == 1)
                {
                    xtcTaskProperties.SelectedTabPage = xtpRelatedItem;
                }

                if (iCorr == 1)
                {
                    if (!this.xtcTaskProperties.TabPages.Contains(xtpCorrespondence)) this.xtcTaskProperties.TabPages.Add(this.xtpCorrespondence);
                    xtcTaskProperties.SelectedTabPage = xtpCorrespondence;
                }

                #region "Insert Column"
                // These seven fields are disabled on every load, whatever the mode or task type.
                SetValue("ALPHA_VALUE", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                SetValue("BETA_VALUE", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                SetValue("BETA_INTERVAL", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                SetValue("BETA_DISTRIBUTION_TYPE", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                SetValue("ACTUAL_DURATION", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                SetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                SetValue("CONTRIBUTION_TO_PARENT", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                #endregion

                PrepareAttachmentMenu();
                // Mode 0 here pairs with mode 1 in FormClosing, where the current zoom level is
                // passed in. The value returned in iWorkFlowViewerSize sets the zoom track bar.
                int iWorkFlowViewerSize = -1;
                oTools.ReadWriteWFZoomLevel(0, ref iWorkFlowViewerSize, ref sErr);
                ztZoom.Value = iWorkFlowViewerSize;

                // For a new task, the details tab opens first. gridColumn9 is first set to 10 and
                // then sized to its best width plus 5.
                if (eOperationMode == OperationMode.InsertBefore || eOperationMode == OperationMode.InsertAfter || eOperationMode == OperationMode.Insert)
                {
                    xtcTaskProperties.SelectedTabPage = xtpTaskDetails;

                    gridColumn9.Width = 10;
                    gridColumn9.Width = gridColumn9.GetBestWidth() + 5;
                }

                // For a summary task, the rule set combo and the document fields are locked, and
                // IS_DOCUMENTTASK is forced to "0". The two check boxes then decide what can be
                // edited. Schedule only: plan and forecast dates can be edited, actual dates are
                // locked. Actual only: the reverse. Both checked: all can be edited. Neither
                // checked: the rule tree, schedule grid and rule actions are disabled.
                if (iSummaryTask == 1)
                {
                    cmbRuleSet.Enabled = false;
                    SetValue("ACTUAL_DURATION", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), "0", ref sUICErr);
                    SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    SetValue("APR_REQ_DESC", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    SetValue("GROUP_CODE", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    SetValue("GROUP_DESC", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);


                    if (chkEditSchedulesDates.CheckState == CheckState.Checked)
                    {
                        xtlRuleSet.Enabled = true;
                        gcSchedule.Enabled = true;
                        gcPlanStrDate.OptionsColumn.AllowEdit = true;
                        gcPlanFinDate.OptionsColumn.AllowEdit = true;

                        gcForcastDate.OptionsColumn.AllowEdit = true;
                        gcForecastFinish.OptionsColumn.AllowEdit = true;

                        tlcPlanFinishDate.OptionsColumn.AllowEdit = true;
                        tlcForecastFinishDate.OptionsColumn.AllowEdit = true;

                        if(chkEditActualDates.CheckState == CheckState.Unchecked)
                        {
                            gcActStrDate.OptionsColumn.AllowEdit =false;
                            gcActFinDate.OptionsColumn.AllowEdit = false;

                            tlcActualFinishDate.OptionsColumn.AllowEdit = false;
                        }

                        nbiAddRule.Enabled = true;
                        nbiRemoveRule.Enabled = true;
                        nbiExportRules.Enabled = true;
                    }
                    if (chkEditActualDates.CheckState == CheckState.Checked)
                    {
                        xtlRuleSet.Enabled = true;
                        gcSchedule.Enabled = true;
                        if (chkEditSchedulesDates.CheckState == CheckState.Unchecked)
                        {
                            gcPlanStrDate.OptionsColumn.AllowEdit = false;
                            gcPlanFinDate.OptionsColumn.AllowEdit = false;
                            gcForcastDate.OptionsColumn.AllowEdit = false;
                            gcForecastFinish.OptionsColumn.AllowEdit = false;
                            tlcPlanFinishDate.OptionsColumn.AllowEdit = false;
                            tlcForecastFinishDate.OptionsColumn.AllowEdit = false;
                        }
                        gcActStrDate.OptionsColumn.AllowEdit = true;
                        gcActFinDate.OptionsColumn.AllowEdit = true;
                        tlcActualFinishDate.OptionsColumn.AllowEdit = true;
                        nbiAddRule.Enabled = true;
                        nbiRemoveRule.Enabled = true;
                        nbiExportRules.Enabled = true;
                    }
                    if (chkEditSchedulesDates.CheckState == CheckState.Unchecked && chkEditActualDates.CheckState == CheckState.Unchecked)
                    {
                        xtlRuleSet.Enabled = false;
                        gcSchedule.Enabled = false;
                        nbiAddRule.Enabled = false;
                        nbiRemoveRule.Enabled = false;
                        nbiExportRules.Enabled = false;
                    }




                    // A new summary task gets a WBS code generated from the WBS and parent IDs,
                    // and the first returned row fills WBS_CODE. If no row comes back, the field
                    // keeps its value. A failure from either Nucleus call aborts the load.
                    if (eOperationMode == OperationMode.Insert || eOperationMode == OperationMode.InsertBefore || eOperationMode == OperationMode.InsertAfter)
                    {
                        DataSet odtWBSCodeDetails = null;
                        bool bIgnoreChildSummaryWeightage = false;
                        eSuccess = Shared.NucleusEnumerators.ReturnCode_Nucleus.Error;
                        oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                        eSuccess = oNucleus_Task.GenerateWBSCode(iWBS_ID, iParent_ID, 1, ref odtWBSCodeDetails, ref sErr);
                        if (eSuccess == Shared.NucleusEnumerators.ReturnCode_Nucleus.Error)
                            throw new Exception(sErr);

                        if (odtWBSCodeDetails != null && odtWBSCodeDetails.Tables.Count > 0 && odtWBSCodeDetails.Tables[0].Rows.Count > 0)
                        {
                            DataRow dr = odtWBSCodeDetails.Tables[0].Rows[0];

                            SetValue("WBS_CODE", UICustomizationDSColumns.VALUE.ToString(), dr["WBS_CODE"].ToString(), ref sUICErr);
                        }

                        eSuccess = Shared.NucleusEnumerators.ReturnCode_Nucleus.Error;
                        eSuccess = oNucleus_Task.CheckIgnoreChildSummaryWeightage(iParent_ID, ref bIgnoreChildSummaryWeightage, ref sErr);
                        if (eSuccess == Shared.NucleusEnumerators.ReturnCode_Nucleus.Error)
                            throw new Exception(sErr);

                        // When the parent ignores child summary weightage, the new task's
                        // weightage is cleared and locked.
                        if (bIgnoreChildSummaryWeightage)
                        {
                            SetValue("WEIGHTAGE", UICustomizationDSColumns.VALUE.ToString(), "", ref sUICErr);
                            SetValue("WEIGHTAGE", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        }
                    }
                }
                else
                {
                    // A task that is not a summary cannot change the summary-only settings: the
                    // edit check boxes are hidden, and the ignore-weightage and WBS code fields
                    // are disabled.
                    cmbRuleSet.Enabled = true;
                    xtlRuleSet.OptionsSelection.MultiSelect = true;
                    chkEditSchedulesDates.Visible = false;
                    chkEditActualDates.Visible = false;
                    SetValue("IGNORE_CHILD_SUMMARY_WEIGHTAGE", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    SetValue("WBS_CODE", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                }
                xtlRuleSet.OptionsView.ShowRoot = true;

                // An unsaved task (ID of 0 or less) has no earned quantity to update, so that
                // group is disabled. This check reads bMultipleUpdate, not the bMultiple_Update
                // flag used above.
                if (bMultipleUpdate == false)
                {
                    if (iTask_ID <= 0)
                    {
                        nbgUpdateEarnedQuantity.Enabled = false;
                    }
                }
            }

            catch (Exception ex)
            {
                // Any load failure is logged and shown to the user, and the form stays open in
                // whatever state it reached.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmTaskDetails_Load", this.Name, "WorkBreakDown");
                }
                catch
                {
                }
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // iTaskLoad was 1 during the load; setting it to -1 marks the load as finished,
                // even after an error.
                iMOMCnt = 0;
                iTaskLoad = -1;
                CalledFromLoadMultipleTaskDetails = false;
            }
            try { System.IO.File.AppendAllText(Application.StartupPath + "\\\\TaskLoadTime.txt", "End Time : " + DateTime.Now + "\r\n"); } catch { }
        }

        /// <summary>
        /// The genealogy DataSet is held in the static Shared.Tools.oDsGenealogy, so it is filled
        /// at most once per process and reused by later forms. AcceptChanges marks the freshly
        /// filled rows as unchanged. Errors are only logged, and the cache then stays null, so the
        /// fill is tried again next time.
        /// </summary>
        private void InitializeGenealogiesForOutlookPlugIn()
        {
            try { System.IO.File.AppendAllText(Application.StartupPath + "\\\\TaskLoadTime.txt", "\r\nFORM NAME : frmTaskDetails " + "\r\nEVENT : InitializeGenealogiesForOutlookPlugIn " + "\r\nOBJECT NAME : " + Text + "  \r\nStart Time : " + DateTime.Now + "\r\n"); } catch { }
            DataSet oDs = new DataSet();
            try
            {

                if (Shared.Tools.oDsGenealogy == null)
                {
                    DocumentTools oDocTool = new DocumentTools(ref oTools);
                    oDocTool.FillGenealogyForOutlookPlugin(ref oDs, ref sErr);
                    Shared.Tools.oDsGenealogy = oDs;
                    Shared.Tools.oDsGenealogy.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message.ToString(), ex.Message.ToString(), "InitializeGenealogiesForOutlookPlugIn", this.Name, "Timesheet");
                }
                catch { }
            }
            try { System.IO.File.AppendAllText(Application.StartupPath + "\\\\TaskLoadTime.txt", "End Time : " + DateTime.Now + "\r\n"); } catch { }

        }

        /// <summary>
        /// Turns the form into an embedded tab view. The navigation side is collapsed and hidden,
        /// the tab control is moved into panel2 to fill it, and OK and Cancel are hidden and
        /// disabled. Errors are only logged.
        /// </summary>
        public void LoadformforTabShowinginWBS()
        {
            try
            {
                splitContainer1.Panel1Collapsed = true;
                splitContainer1.Visible = false;
                xtcTaskProperties.Parent = panel2;
                xtcTaskProperties.Dock = DockStyle.Fill;
                scScheduleMain.SplitterDistance = 91;
                btnCancel.Enabled = false;
                btnOk.Enabled = false;
                btnOk.Visible = false;
                btnCancel.Visible = false;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "LoadformforTabShowinginWBS", this.Name, "WBS");
                }
                catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Applies UI customisation to this form, keyed by the executing assembly's name. A result
        /// other than Success returns early and skips the end-time log entry. Exceptions are
        /// swallowed, so localisation never blocks loading.
        /// </summary>
        private void Localise()
        {
            try { System.IO.File.AppendAllText(Application.StartupPath + "\\\\TaskLoadTime.txt", "\r\nFORM NAME : frmTaskDetails " + "\r\nEVENT : Localise " + "\r\nOBJECT NAME : " + Text + "  \r\nStart Time : " + DateTime.Now + "\r\n"); } catch { }
            Shared.CGuiApi oGuiApi = new Shared.CGuiApi();
            Form oLocalize = null;
            string sAssemblyName = string.Empty;
            try
            {
                oLocalize = this;
                if (oGuiApi.CustomiseUI(Assembly.GetExecutingAssembly().GetName().Name, ref oLocalize, ref sAssemblyName) != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success) return;
            }
            catch { }
            try { System.IO.File.AppendAllText(Application.StartupPath + "\\\\TaskLoadTime.txt", "End Time : " + DateTime.Now + "\r\n"); } catch { }
        }

        /// <summary>
        /// When the form is opened from the workspace (iCalledFromWS == 1), the maximise and
        /// minimise buttons are removed on every activation.
        /// </summary>
        private void frmTaskDetails_Activated(object sender, EventArgs e)
        {
            if (iCalledFromWS == 1)
            {
                try
                {
                    MaximizeBox = false;
                    MinimizeBox = false;
                }
                catch (Exception ex)
                {
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "frmTaskDetails_Activated", this.Name, "WorkBreakDown");
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Saves the grid and rule set layouts that Load restores, notifies subscribers and
        /// releases resources. The catch swallows everything and e.Cancel is never set, so closing
        /// always goes ahead.
        /// </summary>
        private void frmTaskDetails_FormClosing(object sender, FormClosingEventArgs e)
        {
            string sErr = string.Empty;
            int iWorkFlowViewerSize = -1;
            try
            {
                gvScheduleGen.SaveLayoutToXml(sCurrentViewFilePath);
                
                // iQuantity picks the layout file when it is 0 or more; otherwise iProgressType
                // does. For example, iQuantity = -1 and iProgressType = 3 saves to the hybrid
                // file. RuleLayoutShowInCustomisation runs first with the same value, so the saved
                // layout reflects it.
                if (iQuantity >= 0)
                {
                    RuleLayoutShowInCustomisation(iQuantity);
                    if (iQuantity == 2)
                    {
                        xtlRuleSet.SaveLayoutToXml(sCurrentViewRuleQuantity);
                    }
                    else if (iQuantity == 1)
                    {
                        xtlRuleSet.SaveLayoutToXml(sCurrentViewRuleParallel);
                    }
                    else if (iQuantity == 0)
                    {
                        xtlRuleSet.SaveLayoutToXml(sCurrentViewRuleSeq);
                    }
                    else if (iQuantity == 3)
                    {
                        xtlRuleSet.SaveLayoutToXml(sCurrentViewRuleHybrid);
                    }
                }
                else
                {
                    RuleLayoutShowInCustomisation(iProgressType);
                    if (iProgressType == 2)
                    {
                        xtlRuleSet.SaveLayoutToXml(sCurrentViewRuleQuantity);
                    }
                    else if (iProgressType == 1)
                    {
                        xtlRuleSet.SaveLayoutToXml(sCurrentViewRuleParallel);
                    }
                    else if (iProgressType == 0)
                    {
                        xtlRuleSet.SaveLayoutToXml(sCurrentViewRuleSeq);
                    }
                    else if (iProgressType == 3)
                    {
                        xtlRuleSet.SaveLayoutToXml(sCurrentViewRuleHybrid);
                    }
                }

                // UpdateEvent is raised only when the form was not opened from the workspace,
                // dates were modified (iDateModified == 1) and a handler is attached. The form is
                // hidden and the owner refreshed before the handlers run.
                CacheLastOpenedTab(false);
                if (iCalledFromWS == 0)
                {
                    if (iDateModified == 1)
                    {
                        if (UpdateEvent != null)
                        {
                            this.Hide();
                            this.Refresh();
                            this.Owner.Refresh();
                            UpdateArgs oArgs = new UpdateArgs("");
                            UpdateEvent(this, oArgs);
                        }
                    }
                }
                // Visible items are cached for an existing task. For a new task, they are cached
                // only if at least one row in TASKS has SELECTED=1.
                if (iTask_ID > 0)
                    CacheVisibleItems();
                else
                {
                    if (oDsTasks.Tables["TASKS"].Select("SELECTED=1").Length > 0)
                        CacheVisibleItems();
                }
                UpdateDeleteStatus();
                DistroyObjects();

                // This writes back the current zoom level (mode 1), which Load reads again with
                // mode 0.
                iWorkFlowViewerSize = oTools.WFZoomLevel;
                oTools.ReadWriteWFZoomLevel(1, ref iWorkFlowViewerSize, ref sErr);

                // The form is hidden before the DevExpress objects are disposed. The grid layout
                // is then restored from the file saved at the top of this method.
                this.Hide();
                oTools.DisposeDevExpressObjects(this);

                if (File.Exists(sCurrentViewFilePath))
                {
                    gvScheduleGen.RestoreLayoutFromXml(sCurrentViewFilePath);
                }

                
            }
            catch
            {
            }

            // These two flags are reset after the try block, so they are set even when an earlier
            // step failed.
            iIsForLinkOrRefer = 0;
            bTaskWorkSApace = true;
        }
        #endregion
    }
}
