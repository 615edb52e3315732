/*
 * Restores and saves which property tab was last open, embeds the checklist form, applies the
 * local date-time format to grid and tree-list date columns, recalculates budgeted cost from
 * resource durations, and routes, sends or forwards the task's workflow. CacheLastOpenedTab reads
 * or writes one cache entry, type 20 and item type 0, whose value is a tab page name; restoring
 * the workflow, task log or checklist tab also calls ShowWorkflow, Tasklog or LoadCheckList.
 * CalculateBudgettedDuration reads oDsResources and writes its results to form values and to
 * oDrTaskRow. RouteWorkflow creates its helper objects on first use and shares the oDsWorkflow
 * field across its branches, fetching it from the server when it has no tables. Some methods
 * append start and end times to TaskLoadTime.txt beside the executable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Shared;
using Nucleus_GateWay;
using Shared.NucleusEnumerators;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using Search;
using DevExpress.XtraPivotGrid;
using Utilities;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        #region Form Events
        /// <summary>
        /// With bForGet true, reads the cached tab name and selects and shows that tab; with false,
        /// stores the name of the currently selected tab. An exception in either branch is shown in
        /// a message box instead of being thrown.
        /// </summary>
        private void CacheLastOpenedTab(bool bForGet)
        {
            // Timing log: a header and start time are written here and the end time at the bottom
            // of the method. Write failures are swallowed, so the log cannot interrupt the method.
            try { System.IO.File.AppendAllText(System.Windows.Forms.Application.StartupPath + "\\\\TaskLoadTime.txt", "\r\nFORM NAME : frmTaskDetails " + "\r\nEVENT : CacheLastOpenedTab " + "\r\nOBJECT NAME : " + this.Text + "  " + "\r\nStart Time : " + System.DateTime.Now + "\r\n"); } catch { }
            DataSet oDs = null;
            string[] arrXmlStatus = null;
            string sOpenedTab = string.Empty;
            string sWFStatus = string.Empty;
            string sErrorMsg = string.Empty;
            int iWFSource = 0;
            cUtilities oUtil = new cUtilities(ref oTools);
            DataSet dsCachSchema = null;
            DataRow drCache = null;
            ReturnCode_Nucleus oRet = ReturnCode_Nucleus.Failure;
            int CACHE_TYPE_ID = -1;
            int CACHE_ITEM_TYPE = -1;
            string sSearchText = string.Empty;

            try
            {
                // sErr is a form field passed by ref to the cache calls; clearing it first keeps
                // an earlier message from being shown for this call.
                sErr = string.Empty;
                if (bForGet)
                {
                    // xtpp holds the page to show. Each switch case below replaces this
                    // placeholder page, and the default case sets it to null.
                    DevExpress.XtraTab.XtraTabPage xtpp = new DevExpress.XtraTab.XtraTabPage();
                    arrXmlStatus = new string[1];
                    oDs = new DataSet();
                    // These are the same type and item values the save branch writes, so a get
                    // reads back what an earlier save stored.
                    CACHE_TYPE_ID = 20;
                    CACHE_ITEM_TYPE = 0;
                    oRet = oUtil.GetCacheDetails(ref oDs, CACHE_TYPE_ID, CACHE_ITEM_TYPE, sSearchText, ref sErr);
                    if (oRet == ReturnCode_Nucleus.Success)
                    {
                        if (oDs != null && oDs.Tables.Count > 0)
                        {
                            if (oDs.Tables[0].Rows.Count > 0)
                            {
                                // Only the first row's CACHE_VALUE is used; any further rows are
                                // ignored.
                                sOpenedTab = oDs.Tables[0].Rows[0]["CACHE_VALUE"].ToString();
                            }
                            else
                            {
                                // A failed lookup, a result with no tables and a table with no
                                // rows all fall back to the task details tab.
                                sOpenedTab = "xtpTaskDetails";
                            }
                        }
                        else
                        {
                            sOpenedTab = "xtpTaskDetails";
                        }
                    }
                    else
                    {
                        sOpenedTab = "xtpTaskDetails";
                    }
                    // This test fails only when the cached value is empty or whitespace; the first
                    // existing tab page is then used.
                    if (sOpenedTab.Trim().Length > 0)
                    {
                        switch (sOpenedTab)
                        {
                            case "xtpRelatedItem":
                                xtpp = xtpRelatedItem;
                                xtcTaskProperties.SelectedTabPage = xtpRelatedItem;
                                break;
                            // The schedule tab can be missing from the control, so it is added
                            // back before it is selected.
                            case "xtpSchedule":
                                xtpp = xtpSchedule;
                                if (!this.xtcTaskProperties.TabPages.Contains(this.xtpSchedule))
                                    this.xtcTaskProperties.TabPages.Add(this.xtpSchedule);
                                if (xtcTaskProperties.SelectedTabPage != xtpSchedule)
                                {
                                    // An exception while selecting the schedule tab is swallowed
                                    // so the saved grid layout is still restored.
                                    try
                                    {
                                        xtcTaskProperties.SelectedTabPage = xtpSchedule;
                                    }
                                    catch
                                    {
                                    }
                                }
                                // The schedule grid layout is restored only when the file at
                                // sCurrentViewFilePath exists.
                                if (System.IO.File.Exists(sCurrentViewFilePath))
                                {
                                    this.gvScheduleGen.RestoreLayoutFromXml(sCurrentViewFilePath);
                                }
                                break;
                            case "xtpResources":
                                xtpp = xtpResources;
                                xtcTaskProperties.SelectedTabPage = xtpResources;
                                break;
                            case "xtpRelationship":
                                xtpp = xtpRelationship;
                                xtcTaskProperties.SelectedTabPage = xtpRelationship;
                                break;
                            case "xtpActionItem":
                                xtpp = xtpActionItem;
                                xtcTaskProperties.SelectedTabPage = xtpActionItem;
                                break;
                            case "xtpOldTaskRevisions":
                                xtpp = xtpOldTaskRevisions;
                                xtcTaskProperties.SelectedTabPage = xtpOldTaskRevisions;
                                break;
                            case "xtpNotes":
                                xtpp = xtpNotes;
                                xtcTaskProperties.SelectedTabPage = xtpNotes;
                                break;
                            case "xtpCorrespondence":
                                xtpp = xtpCorrespondence;
                                xtcTaskProperties.SelectedTabPage = xtpCorrespondence;
                                break;
                            case "xtpGenealogy":
                                xtpp = xtpGenealogy;
                                xtcTaskProperties.SelectedTabPage = xtpGenealogy;
                                break;
                            case "xtpTimeline":
                                xtpp = xtpTimeline;
                                xtcTaskProperties.SelectedTabPage = xtpTimeline;
                                break;
                            // When the workflow tab is already selected, ShowWorkflow refreshes it
                            // here; the block after the switch calls it only if the tab is not
                            // selected.
                            case "xtpWorkflow":
                                xtpp = xtpWorkflow;
                                if (xtcTaskProperties.SelectedTabPage == xtpWorkflow)
                                    ShowWorkflow();
                                xtcTaskProperties.SelectedTabPage = xtpWorkflow;
                                break;
                            case "xtpTaskDetails":
                                xtpp = xtpTaskDetails;
                                xtcTaskProperties.SelectedTabPage = xtpTaskDetails;
                                break;
                            // Same pattern as the workflow case: Tasklog runs here only when the
                            // task log tab is already selected.
                            case "xtpTaskLog":
                                xtpp = xtpTaskLog;
                                if (xtcTaskProperties.SelectedTabPage == xtpTaskLog)
                                    Tasklog();
                                xtcTaskProperties.SelectedTabPage = xtpTaskLog;
                                break;
                            case "xtpChecklist":
                                xtpp = xtpChecklist;                               
                                xtcTaskProperties.SelectedTabPage = xtpChecklist;
                                break;
                            case "xtpRelatedFile":
                                xtpp = xtpRelatedFile;
                                xtcTaskProperties.SelectedTabPage = xtpRelatedFile;
                                break;
                            // An unrecognised cached name leaves xtpp null, so nothing after the
                            // switch runs and the current selection stays as it is.
                            default:
                                xtpp = null;
                                break;
                        }
                        // A known tab that has been removed from the control falls back to the
                        // first remaining page; for example, cached "xtpNotes" with the notes page
                        // removed shows TabPages[0].
                        if (xtpp != null)
                        {
                            if (!this.xtcTaskProperties.TabPages.Contains(xtpp))
                            {
                                if (this.xtcTaskProperties.TabPages.Count > 0)
                                {
                                    xtpp = xtcTaskProperties.TabPages[0];
                                }
                            }
                        }
                    }
                    else
                    {
                        if (this.xtcTaskProperties.TabPages.Count > 0)
                        {
                            xtpp = xtcTaskProperties.TabPages[0];
                        }
                    }
                    // The page is shown only if it is still part of the tab control. The workflow,
                    // task log and checklist pages also hide the rule-of-credit navigation group
                    // and run their loaders when they are not the current selection.
                    if (xtpp != null)
                    {
                        if (this.xtcTaskProperties.TabPages.Contains(xtpp))
                        {
                            if (xtpp.Name == "xtpWorkflow")
                            {
                                this.nbgRuleofCredit.Visible = false;
                                if (xtcTaskProperties.SelectedTabPage != xtpWorkflow)
                                    ShowWorkflow();
                            }
                            if (xtpp.Name == "xtpTaskLog")
                            {
                                this.nbgRuleofCredit.Visible = false;
                                if (xtcTaskProperties.SelectedTabPage != xtpTaskLog)
                                    Tasklog();
                            }
                            if (xtpp.Name == "xtpChecklist")
                            {
                                this.nbgRuleofCredit.Visible = false;
                                if (xtcTaskProperties.SelectedTabPage != xtpChecklist)
                                    LoadCheckList();
                            }
                            ShowTabPage(xtpp, true);
                        }
                    }
                }
                else
                {
                    // Save branch: builds a one-row INPUT_MAIN table from the cache schema and
                    // passes it to CreateCache. If the schema call fails, sErr is shown and
                    // nothing is saved.
                    if (oUtil.GetSchemaCreateCache(ref dsCachSchema, ref sErr) == ReturnCode_Nucleus.Failure)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    drCache = dsCachSchema.Tables["INPUT_MAIN"].NewRow();
                    drCache["PROCESS_ID"] = 1;
                    drCache["CACHE_TYPE"] = 20;
                    drCache["CACHE_ITEM_TYPE"] = 0;
                    // Reads SelectedTabPage.Name; with no tab selected this throws, and the catch
                    // below reports the error.
                    drCache["CACHE_VALUE"] = xtcTaskProperties.SelectedTabPage.Name;
                    dsCachSchema.Tables["INPUT_MAIN"].Rows.Add(drCache);
                    dsCachSchema.AcceptChanges();
                    oRet = oUtil.CreateCache(ref dsCachSchema, ref sErr);
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            try { System.IO.File.AppendAllText(System.Windows.Forms.Application.StartupPath + "\\\\TaskLoadTime.txt", "End Time : " + System.DateTime.Now + "\r\n"); } catch { }
        }

        /// <summary>
        /// Hosts a new frmCheckPointUpdations for the current iTask_ID inside panelCheckList, as a
        /// borderless child that fills the panel. Each call creates a new instance. Errors are
        /// written with oTools.ErrorLog and are not shown to the user.
        /// </summary>
        private void LoadCheckList()
        {
            try
            {
                CheckList.frmCheckPointUpdations oForm = new CheckList.frmCheckPointUpdations(1, iTask_ID, ref oTools, false);
                oForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                // A Form must stop being top-level before it can be given a Parent; WinForms
                // throws if a top-level form is added to another control.
                oForm.TopLevel = false;
                oForm.FormBorderStyle = FormBorderStyle.None;
                oForm.Parent = panelCheckList;
                oForm.Dock = System.Windows.Forms.DockStyle.Fill;
                // BringToFront puts the new form above any checklist forms that earlier calls
                // added to the same panel.
                oForm.BringToFront();
                oForm.Show();
            }
            catch (Exception ex)
            {
                // The nested try stops a failure inside the error logger from escaping this
                // method.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CheckList", "frmDocumentDetails", "Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }
        /// <summary>
        /// Gives each listed grid column (through DisplayFormat) and tree-list column (through
        /// Format) the DateTime format type and oTools.sLocalDateTimeFormat. If an exception occurs
        /// partway through, the remaining columns keep their previous format and the exception is
        /// swallowed.
        /// </summary>
        private void ControlFormating()
        {
            try { System.IO.File.AppendAllText(System.Windows.Forms.Application.StartupPath + "\\\\TaskLoadTime.txt", "\r\nFORM NAME : frmTaskDetails " + "\r\nEVENT : ControlFormating " + "\r\nOBJECT NAME : " + this.Text + "  " + "\r\nStart Time : " + System.DateTime.Now + "\r\n"); } catch { }
            try
            {
                this.gcPlanFinDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                this.gcPlanFinDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                this.gcPlanStrDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                this.gcPlanStrDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                this.gcActFinDate.DisplayFormat.FormatType =DevExpress.Utils.FormatType.DateTime;
                this.gcActFinDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                this.gcActStrDate.DisplayFormat.FormatType =DevExpress.Utils.FormatType.DateTime;
                this.gcActStrDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                this.gcConstraintFinish.DisplayFormat.FormatType =DevExpress.Utils.FormatType.DateTime;
                this.gcConstraintFinish.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                this.gcConstraintStart.DisplayFormat.FormatType =DevExpress.Utils.FormatType.DateTime;
                this.gcConstraintStart.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                this.gcConstraintFinish.DisplayFormat.FormatType =DevExpress.Utils.FormatType.DateTime;
                this.gcConstraintFinish.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                this.gcForcastDate.DisplayFormat.FormatType =DevExpress.Utils.FormatType.DateTime;
                this.gcForcastDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                this.gcForecastFinish.DisplayFormat.FormatType =DevExpress.Utils.FormatType.DateTime;
                this.gcForecastFinish.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                this.gcInstFinDate.DisplayFormat.FormatType =DevExpress.Utils.FormatType.DateTime;
                this.gcInstFinDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                this.gcIntStartDate.DisplayFormat.FormatType =DevExpress.Utils.FormatType.DateTime;
                this.gcIntStartDate.DisplayFormat.FormatString =oTools.sLocalDateTimeFormat;

                this.gcManualFinish.DisplayFormat.FormatType =DevExpress.Utils.FormatType.DateTime;
                this.gcManualFinish.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                this.gcManualStart.DisplayFormat.FormatType =DevExpress.Utils.FormatType.DateTime;
                this.gcManualStart.DisplayFormat.FormatString =oTools.sLocalDateTimeFormat;
                this.gcDocCreated.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                this.gcDocCreated.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                // Tree-list columns carry their formatting in Format, not in DisplayFormat as the
                // grid columns do.
                tlcPlanFinishDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                tlcPlanFinishDate.Format.FormatString =oTools.sLocalDateTimeFormat;

                tlcForecastFinishDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                tlcForecastFinishDate.Format.FormatString = oTools.sLocalDateTimeFormat;

                tlcActualFinishDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                tlcActualFinishDate.Format.FormatString =oTools.sLocalDateTimeFormat;

                gcEarlyStartDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                gcEarlyStartDate.DisplayFormat.FormatString =oTools.sLocalDateTimeFormat;

                gcEarlyFinishDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                gcEarlyFinishDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                gcLateStartDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                gcLateStartDate.DisplayFormat.FormatString =oTools.sLocalDateTimeFormat;

                gcLateFinishDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                gcLateFinishDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                this.tlcActFinishDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                this.tlcActFinishDate.Format.FormatString = oTools.sLocalDateTimeFormat;
                this.tlcActStartDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                this.tlcActStartDate.Format.FormatString =oTools.sLocalDateTimeFormat;
                this.tlcBaselineFinish.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                this.tlcBaselineFinish.Format.FormatString = oTools.sLocalDateTimeFormat;
                this.tlcBaselineStart.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                this.tlcBaselineStart.Format.FormatString =oTools.sLocalDateTimeFormat;
                this.tlcCustRecDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                this.tlcCustRecDate.Format.FormatString = oTools.sLocalDateTimeFormat;
                this.tlcForecast.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                this.tlcForecast.Format.FormatString = oTools.sLocalDateTimeFormat;
                this.tlcIntFinishDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                this.tlcIntFinishDate.Format.FormatString = oTools.sLocalDateTimeFormat;
                this.tlcIntStartDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                this.tlcIntStartDate.Format.FormatString = oTools.sLocalDateTimeFormat;
                this.tlcMeetingDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                this.tlcMeetingDate.Format.FormatString = oTools.sLocalDateTimeFormat;
                this.tlcSchFinishDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                this.tlcSchFinishDate.Format.FormatString = oTools.sLocalDateTimeFormat;
                this.tlcSchStartDate.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                this.tlcSchStartDate.Format.FormatString = oTools.sLocalDateTimeFormat;
            }
            catch (System.Exception )
            {
            }
            try { System.IO.File.AppendAllText(System.Windows.Forms.Application.StartupPath + "\\\\TaskLoadTime.txt", "End Time : " + System.DateTime.Now + "\r\n"); } catch { }
        }

        /// <summary>
        /// Sums DURATION over every resource row, multiplies the total by the order's man-hour
        /// rate, and writes BUDGETED_COST and CONTRIBUTION_TO_PROJECT through SetValue.
        /// BUDGETED_COST is copied into oDrTaskRow. For example, durations 2.5 and 4 give 6.5; at a
        /// rate of 40 the budgeted cost is 260.00 and the contribution is 6.50.
        /// </summary>
        private void CalculateBudgettedDuration()
        {
            string sErrMsg = "";
            decimal dDuration = 0;
            decimal dManHourRate = 0;
            decimal dBudgettedCost = 0;
            try
            {
                // The order tools object is created once and kept in the field for later calls.
                if (oUtilOrderTools == null)
                    oUtilOrderTools = new Utilities.OrderTools(ref oTools);

                // With no resource rows the method returns before anything is changed, so even the
                // budgeted-cost reset is skipped.
                if (!(oDsResources != null && oDsResources.Tables.Count > 0 && oDsResources.Tables[0].Rows.Count > 0))
                    return;

                // clearing prev data
                SetValue("BUDGETED_COST", UICustomizationDSColumns.VALUE.ToString(), "0", ref sUICErr);

                for (int i = 0; i < oDsResources.Tables[0].Rows.Count; i++)
                {
                    // Each duration is converted from its string form. An empty or non-numeric
                    // DURATION throws, and the catch ends the calculation with BUDGETED_COST
                    // already reset to 0.
                    dDuration = dDuration + Convert.ToDecimal(oDsResources.Tables[0].Rows[i]["DURATION"].ToString());
                }

                // Convert.ToDecimal turns a null value into 0, so both a missing and a zero
                // contribution take this branch, which writes "0" to the value and to the key
                // field.
                if (Convert.ToDecimal(GetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr)) == 0)
                {
                    // clearing prev data CONTRIBUTION_TO_PROJECT
                    SetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.VALUE.ToString(), "0", ref sUICErr);
                    SetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.KEY_FIELD.ToString(), "0", ref sUICErr);
                }

                // A total duration of zero stops here, leaving the budgeted cost at 0.
                if (dDuration == 0)
                    return;

                // A -1 return from the rate lookup stops the calculation, and the budgeted cost
                // stays at the 0 written above.
                if (oUtilOrderTools.Get_ManHourRate(iOrder_ID, ref dManHourRate, ref sErrMsg) == -1)
                    return;

                dBudgettedCost = dDuration * dManHourRate;

                // Both results are formatted to two decimals; for example, 6.5 × 40 is written as
                // "260.00" and the contribution as "6.50".
                SetValue("BUDGETED_COST", UICustomizationDSColumns.VALUE.ToString(), dBudgettedCost.ToString("0.00"), ref sUICErr);
                SetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.VALUE.ToString(), dDuration.ToString("0.00"), ref sUICErr);
                SetValue("CONTRIBUTION_TO_PROJECT", UICustomizationDSColumns.KEY_FIELD.ToString(), dDuration.ToString("0.00"), ref sUICErr);

                if (oDrTaskRow != null)
                {
                    // The value just written is read back: null, empty or "0.00" store 0, and
                    // anything else stores the parsed decimal.
                    oDrTaskRow["BUDGETED_COST"] = (GetValue("BUDGETED_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) == null ||
                    GetValue("BUDGETED_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString() == "" ||
                    GetValue("BUDGETED_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString() == "0.00") ?
                    0 : Convert.ToDecimal(GetValue("BUDGETED_COST", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr));
                    // ROW_STATUS is set to "U". AcceptChanges then commits the edit inside the
                    // DataTable, so the row's DataRowState becomes Unchanged while the column
                    // keeps the marker.
                    oDrTaskRow["ROW_STATUS"] = "U";
                    oDrTaskRow.AcceptChanges();
                }

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch
                {
                }
            }
            finally
            {
                sErrMsg = null;
            }
        }

        /// <summary>
        /// For the ROUTE tab, a WEI manager check runs first and routing stops unless iWEIRoute is
        /// at least 1. Routing then makes sure the task has a workflow. Depending on the caller and
        /// on ShowDetails and veSendOption, it shows the workflow, sends the route (running it or
        /// closing it), or forwards it. After a positive result the form closes, except when
        /// forwarding.
        /// </summary>
        private void RouteWorkflow(Workflow.cWorkFlow.DefaultWorkflowTab tbOption, bool ShowDetails, Workflow.cWorkFlow.SendOption veSendOption = Workflow.cWorkFlow.SendOption.Normal)
        {
            int iRetVal = -1;
            string sErrMsg = "";
            int iWFType = -1;
            Workflow.frmSearchWFT frmWT = null;

            //iWFType(WF -0,WI - 1,DL - 2);
            if (tbOption == Workflow.cWorkFlow.DefaultWorkflowTab.ROUTE)
            {
                Shared.CWEIManager oWEIManager = new Shared.CWEIManager(ref oTools);
                object sCaller = this;
                // The form passes itself as sCaller. iWEIRoute is checked right after Initialise
                // returns, and a value below 1 ends the route with no message.
                iWEIShowDeliverable = 0; 
                oWEIManager.Initialise("WorkBreakdown.dll", "frmTaskDetails", "ActivityList.dll", "cActivityListClose", "CheckCloseActivityTasks", ref sCaller, ref sErrMsg);

                if (iWEIRoute < 1)
                    return;
            }

            try
            {
                // The helpers are created on first use and kept in fields, so later calls reuse
                // them.
                if (oWBSFunctions == null)
                    oWBSFunctions = new WBSFunctions(ref oTools);
                if (oWFCommenSearch == null)
                    oWFCommenSearch = new Workflow.CommonSearch(ref oTools);
                if (ocWorkFlow == null)
                    ocWorkFlow = new Workflow.cWorkFlow(ref oTools);

                //if workflow not open, open workflow
                if (oWBSFunctions.HasWorkflow(this.iTask_ID, false) != 1)
                {
                    // When HasWorkflow does not return 1, a workflow template search dialog for
                    // the type stored in txtWF.Tag opens modally with selection blocked. Routing
                    // continues after the dialog whatever its result. If there is no tag, the user
                    // is told and routing stops.
                    if (txtWF.Tag != null && txtWF.Tag.ToString() != string.Empty)
                    {
                        iWFType = Convert.ToInt32(txtWF.Tag);
                        frmWT = new Workflow.frmSearchWFT(ref oTools, iWFType);
                        frmWT.mbBlockSelection = true;
                        frmWT.ShowDialog();
                    }
                    else
                    {
                        ShowMessage("There is no active workflow", MessageBoxIcon.Information);
                        return;
                    }
                }

                // When the form was opened from sent items, the workflow is only displayed and the
                // method returns, so the form stays open.
                if (iCalledFromSenditems == 1)
                {
                    oWBSFunctions.ShowWorkflow(this.iTask_ID, "TSK");
                    return;
                }

                if (ShowDetails)
                {
                    // When not called from the task, the details dialog is driven by oDsWorkflow;
                    // otherwise it is driven by the task ID with the "TSK" item code.
                    if (!bCalledFromTask)  
                    {
                        if (iCalledFromOutBox == 1)
                            oWFCommenSearch.WS_CalledFromOutBox = 1;

                        // The workflow data is fetched only when oDsWorkflow exists but has no
                        // tables; a null oDsWorkflow is passed on unchanged. A copy of the fetched
                        // dataset is kept in the field.
                        if (oDsWorkflow != null && oDsWorkflow.Tables.Count == 0)
                        {
                            if (oWBSTools == null) { oWBSTools = new WBSTools(ref oTools); }
                            List<string> iVal = new List<string>();
                            DataSet myDataset = new DataSet();
                            iVal.Add(Convert.ToString(this.iTask_ID.ToString()));
                            if (oWBSTools.GetWorkFolwDetails(iVal, ref myDataset, ref sErrMsg) > 0)
                            {
                                oDsWorkflow = myDataset.Copy();
                            }
                            iVal = null;
                            myDataset = null;
                        }
                        iRetVal = oWFCommenSearch.ShowWorkFlow(tbOption, oDsWorkflow, ref sErrMsg);
                        // The outbox flag is left at 1 after the dialog; the finally block resets
                        // it to 0.
                        oWFCommenSearch.WS_CalledFromOutBox = 1;
                    }
                    else
                    {
                        oWFCommenSearch.CallFromWFConfigAlert = bCallForWFdetails;
                        iRetVal = oWFCommenSearch.ShowWorkFlow(tbOption, this.iTask_ID, "TSK", ref sErrMsg);
                    }
                    // iRefreshWSAftRoute keeps the dialog's result.
                    iRefreshWSAftRoute = iRetVal;
                }
                else
                {
                    // Send: GUIDED_UNGUIDED from the first workflow row decides the path. A value
                    // of "0" closes the route directly. A missing column or a non-numeric value
                    // leaves -1, and the ROUTE dialog runs in Run mode, as it does for "1".
                    if (veSendOption == Workflow.cWorkFlow.SendOption.Send)
                    {
                        int iStepClosed = -1;
                        if (iCalledFromOutBox == 1)
                            oWFCommenSearch.WS_CalledFromOutBox = 1;
                        if (oDsWorkflow != null && oDsWorkflow.Tables.Count == 0)
                        {
                            if (oWBSTools == null) { oWBSTools = new WBSTools(ref oTools); }
                            List<string> iVal = new List<string>();
                            DataSet myDataset = new DataSet();
                            iVal.Add(Convert.ToString(this.iTask_ID.ToString()));
                            if (oWBSTools.GetWorkFolwDetails(iVal, ref myDataset, ref sErrMsg) > 0)
                            {
                                oDsWorkflow = myDataset.Copy();
                            }
                        }

                        if (oDsWorkflow.Tables[0].Columns.Contains("GUIDED_UNGUIDED"))
                            int.TryParse(oDsWorkflow.Tables[0].Rows[0]["GUIDED_UNGUIDED"].ToString(), out iStepClosed);

                        //changes for showing close route when GUIDED_UNGUIDED = 0 (meaning no more activities to forewarded)
                        if (iStepClosed == 0)
                        {
                            Workflow.cWorkFlow oWF_Close = new Workflow.cWorkFlow(ref oTools);
                            // A failed close raises an ApplicationException carrying sErrMsg,
                            // which the catch below reports as a warning.
                            if (oWF_Close.CloseRoute(oDsWorkflow.Tables[0], ref sErrMsg) != 1)
                                throw new ApplicationException(sErrMsg);
                            iRetVal = 1;
                        }
                        else
                        {
                            iRetVal = oWFCommenSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.ROUTE, oDsWorkflow, Workflow.cWorkFlow.SendUIOption.Run, ref sErrMsg);
                            iRefreshWSAftRoute = iRetVal;
                        }
                    }
                    else if (veSendOption == Workflow.cWorkFlow.SendOption.Forward)
                    {
                        int iOption = 0;
                        int progMode = -1, sntToWs = -1;
                        sErrMsg = string.Empty;
                        // Forward: progress mode and sent-to-WS both start at -1 and are read from
                        // the first workflow row only when there is one.
                        if (oDsWorkflow != null && oDsWorkflow.Tables.Count > 0 && oDsWorkflow.Tables[0].Rows.Count > 0)
                        {
                            if (oDsWorkflow.Tables[0].Columns.Contains("PROGRESS_MODE"))
                                int.TryParse(oDsWorkflow.Tables[0].Rows[0]["PROGRESS_MODE"].ToString(), out progMode);

                            if (oDsWorkflow.Tables[0].Columns.Contains("PROGRESS_MODE"))
                                int.TryParse(oDsWorkflow.Tables[0].Rows[0]["SENT_TO_WS"].ToString(), out sntToWs);
                        }

                        // When both values are 0 the task cannot be forwarded. The user is offered
                        // CloseRoute instead, and the method returns whatever the answer is.
                        if (progMode == 0 && sntToWs == 0)
                        {
                            if (MessageBox.Show("You cannot forward this task. \nDo you want to close this task?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                            {
                                CloseRoute(veSendOption);
                            }
                            return;
                        }
                        // changes for getting olddatatables for forwarding
                        if (oDsWorkflow != null && oDsWorkflow.Tables.Count == 0)
                        {
                            if (oWBSTools == null) { oWBSTools = new WBSTools(ref oTools); }
                            List<string> iVal = new List<string>();
                            DataSet myDataset = new DataSet();
                            iVal.Add(Convert.ToString(this.iTask_ID.ToString()));
                            if (oWBSTools.GetWorkFolwDetails(iVal, ref myDataset, ref sErrMsg) > 0)
                            {
                                oDsWorkflow = myDataset.Copy();
                            }
                        }

                        // SendOption must return 1. Any other result shows a failure message, with
                        // sErrMsg appended when it is not blank, and returns.
                        if (oWFCommenSearch.SendOption(oDsWorkflow, veSendOption, ref iOption, ref sErrMsg) != 1)
                        {
                            if (sErrMsg.Trim().Length > 0)
                            {
                                MessageBox.Show("Failed to forward." + sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                            else
                            {
                                MessageBox.Show("Failed to forward.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                        iRetVal = 1;

                    }
                }
                // A result below 1 means the dialog or step did not succeed, so the form stays
                // open.
                if (iRetVal < 1)
                    return;
                // The result of CheckEntryStillThere replaces iRetVal but is not used afterwards;
                // the close below depends only on the send option.
                iRetVal = ocWorkFlow.CheckEntryStillThere(oDsWorkflow, ref sErrMsg);
                // Normal and Send both close the form; Forward keeps it open.
                if (veSendOption != Workflow.cWorkFlow.SendOption.Forward)
                {
                    this.Close();
                }
            }
            catch (Exception err)
            {
                // Any exception while routing shows a warning that joins a localised message to
                // the exception text.
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16979"), WMsg.WebMessages.SO_2100311, true) + "\n\n" + err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Both flags are reset on every exit, including the early returns, so the next
                // call starts from the defaults.
                if (oWFCommenSearch != null)
                {
                    oWFCommenSearch.WS_CalledFromOutBox = 0;
                    oWFCommenSearch.CallFromWFConfigAlert = false;
                }
            }
        }
        #endregion Form Events
    }
}
