/*
 * Prepares the task details form. LoadDetails fetches the task through the Nucleus gateway and
 * builds the tab layout. It then branches on an existing task (iTask_ID > 0), a subtask of a
 * parent (iParent_ID > 0) or a new task (iTask_ID == 0) to fill fields, look up the owning order
 * and decide which buttons, rule-set controls and grid columns can be edited. Field state is read
 * and written by field name and column (ENABLED, VALUE, KEY_FIELD) through GetValue and SetValue,
 * and the order number and description are copied into oDsFields. EnableDisableButtonsOnRevise
 * reopens fields for a revision but keeps document and part fields locked once such objects are
 * linked.
 */
#region USING DIRECTIVES

using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraNavBar;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;

using Utilities;
using WBizLogics;
using Shared;
using LevelManager;
using Transmittal;
using Nucleus_GateWay;
using Services;

using System.IO;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using System.Linq;
using DevExpress.XtraLayout.Utils;

using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraCharts;

#endregion



namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {

        #region PRIVATE METHODS....

        /// <summary>
        /// Reopens task fields and schedule date columns for editing a revision, while percent
        /// complete is set disabled. Document fields are then locked or unlocked by three things:
        /// whether the task is a document task, whether documents are already linked, and whether
        /// it is a summary task. Part genealogy is locked when parts are linked. Any exception is
        /// swallowed, so a failure part way through stops the remaining steps silently and leaves
        /// the fields in whatever state was reached.
        /// </summary>
        private void EnableDisableButtonsOnRevise()
        {
            try
            {
                SetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(),true,ref sUICErr);

                SetValue("APR_REQ_DESC", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                SetValue("DOC_ORG_DESC", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                SetValue("ORIGIN_NAME", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                SetValue("IS_CUST_SCH", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                SetValue("IS_MILESTONE", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                SetValue("CUST_WEIGHTAGE", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);

                // These schedule date pairs (forecast, plan, INTR and constraint) are grid columns
                // of gvScheduleGen, so they are opened through the column options rather than
                // through SetValue on the customization data.
                gvScheduleGen.Columns["FORECAST_START_DATE"].OptionsColumn.AllowEdit = true;
                gvScheduleGen.Columns["FORECAST_FINISH_DATE"].OptionsColumn.AllowEdit = true;

                gvScheduleGen.Columns["PLAN_START_DATE"].OptionsColumn.AllowEdit = true;
                gvScheduleGen.Columns["PLAN_FINISH_DATE"].OptionsColumn.AllowEdit = true;

                gvScheduleGen.Columns["INTR_START_DATE"].OptionsColumn.AllowEdit = true;
                gvScheduleGen.Columns["INTR_FINISH_DATE"].OptionsColumn.AllowEdit = true;

                gvScheduleGen.Columns["CONSTRAINT_START"].OptionsColumn.AllowEdit = true;
                gvScheduleGen.Columns["CONSTRAINT_FINISH"].OptionsColumn.AllowEdit = true;

                btnResources.Enabled = true;
                btnAccessUsers.Enabled = true;

                SetValue("GROUP_CODE", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                SetValue("AREA_CODE", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
              //WF Mapping
                btnWFSelect.Enabled = true;
                btnWFClear.Enabled = true;
                SetValue("CHECK_LIST_DESC", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);

                // Task_Has_Objects is only compared against 1 below; any other result, including
                // an error code, is handled as if no documents were linked.
                int iTaskHasObjects = 0;
                iTaskHasObjects = oWBSFunctions.Task_Has_Objects(iTask_ID, NucleusEnumerators.Nucleus_Objects.Document);
               
                // Branch order matters: linked documents are checked before the summary-task flag,
                // so a summary task with linked documents follows one of the first two branches.
                // Example: IS_DOCUMENTTASK "1" with documents linked locks the flag and every
                // document number field, while "0" with documents linked locks only the flag and
                // the document genealogy.
                if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1" &&  (iTaskHasObjects == 1))
                    {
                        SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    }
                else if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "0" && (iTaskHasObjects == 1))
                    {
                        SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    }
                else if (iSummaryTask == 1)
                {
                    SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                }
                else
                    {
                        // Only a non-summary task with no linked documents gets the document-task
                        // flag and document genealogy reopened.
                        SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                        SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                    }
                
                ////Part .................. .......................
                int iTaskHasPart = 0;
                // Once parts are linked the part genealogy is frozen; any other return value, 0 or
                // an error, leaves it editable.
                iTaskHasPart = oWBSFunctions.Task_Has_Objects(iTask_ID, NucleusEnumerators.Nucleus_Objects.Part);

                if (iTaskHasPart == 1)
                {
                    SetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                }
                else
                {
                    SetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                }
            }
            catch { }
        }

       

       
       

        /// <summary>
        /// Loads one task into the form and sets every control state that depends on it. The steps
        /// run in order: gateway fetch, tab layout, formatting, one of three branches, order field
        /// copy, rights, custom properties, and finally the add/remove task buttons. Any exception
        /// in the main body is shown as a warning box, and the remaining steps are skipped. The
        /// cursor and status message are restored in finally.
        /// </summary>
        private void LoadDetails()
        {
            // Timing log: the start time is appended here and the end time after the finally
            // block, both to TaskLoadTime.txt under the startup path. Write failures are ignored
            // so the log never stops the load.
            try
            {
            File.AppendAllText(
            Application.StartupPath
            + "\\\\TaskLoadTime.txt",
            "\r\nFORM NAME : frmTaskDetails \r\nEVENT : LoadDetails " + "\r\nOBJECT NAME : " + Text + "  \r\nStart Time : " + System.DateTime.Now + "\r\n");
            }
            catch { }
            
            String sErr = String.Empty;
            int iRet = -1;
            string sSql = String.Empty;
            // Single-element query array reused by every lookup in this method; GetData fills
            // oDsTemp by ref and reports errors through sErr.
            String[] sFetch = new String[1];
            DataSet oDsTemp = new DataSet();
            int iTemp = 0;
            string sTaskErr = string.Empty;
            List<Shared.NucleusEnumerators.Task.TaskProperties> oTP = new List<Shared.NucleusEnumerators.Task.TaskProperties>();
            int iTaskGenoKey = 0;
            DataRow[] dRows = null;

            try
            {
                // Only an existing task is fetched. For a new task or subtask, iTaskGenoKey stays
                // 0 and is passed like that to the tab loader.
                if (iTask_ID > 0)
                {
                    // The gateway object is created lazily and kept in the field for later loads.
                    if (oNucleus_Task == null)
                        oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

                    // Only these three property groups are requested, so oDsTaskDetails_Nucleus
                    // holds order, schedule and custom field data for this task and revision.
                    oTP.Add(Shared.NucleusEnumerators.Task.TaskProperties.Order);
                    oTP.Add(Shared.NucleusEnumerators.Task.TaskProperties.TaskSchedule);
                    oTP.Add(Shared.NucleusEnumerators.Task.TaskProperties.CustomFields);

                    if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo, oTP, ref oDsTaskDetails_Nucleus, ref sTaskErr)
                        != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        // A non-Success return becomes an exception carrying the gateway's
                        // message, which the outer catch shows in a message box before the rest of
                        // the load is skipped.
                        throw new Exception(sTaskErr);
                    }

                    if (oDsTaskDetails_Nucleus != null && oDsTaskDetails_Nucleus.Tables.Count > 0
                        && oDsTaskDetails_Nucleus.Tables[0].Rows.Count > 0)
                    {
                        // The genealogy key of the first task row selects which custom tab layout
                        // LoadTaskDetailsTab_Single builds; a blank or non-numeric value leaves 0.
                        int.TryParse(oDsTaskDetails_Nucleus.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iTaskGenoKey);
                    }
                }

                // Tab layout id is -2 by default and the selected view when one is chosen. A
                // personalized view sets -1, which overrides a selected view. Example:
                // iSelectedViewID 7 with bIsPersonalizedView true gives -1.
                int iLoadedTabDtlsId = -2;
                if (iSelectedViewID > 0)
                    iLoadedTabDtlsId = iSelectedViewID;

                if (bIsPersonalizedView)
                    iLoadedTabDtlsId = -1;

                // The single-task tab layout is built only when editing one task; in multiple
                // update mode the existing layout is kept.
                if (!bMultipleUpdate)
                {
                    if (bApplyorOK == true)// Apply and Ok is pressed then dont call Get default
                        bGetdefault = false;
                    else
                        bGetdefault = true;

                    // bRestrict is raised only around the tab build, and both flags are cleared
                    // right after. They therefore only influence LoadTaskDetailsTab_Single and
                    // whatever it triggers during that call.
                    bRestrict = true;

                    iRet = LoadTaskDetailsTab_Single(iTaskGenoKey, iLoadedTabDtlsId, ref sUICErr);

                    bRestrict = false;
                    bGetdefault = false;
                }

                // Formatting and repository items are applied after the tab layout step on every
                // load, including multiple update.
                ControlFormating();
                AddRepositoryItems();

                // Displaying General Details
                oTools.Msg("Reading document details...");
                Cursor.Current = Cursors.WaitCursor;

                lblMsg.Visible = false;
                // Created lazily here; EnableDisableButtonsOnRevise calls it without a null check
                // of its own.
                if (oWBSFunctions == null)
                    oWBSFunctions = new WBSFunctions(ref oTools);

                // The budget-duration setting is read first, and when it makes the budget duration
                // act as the customer weight, the weightage field is locked.
                ChkBudDurationControlSetting();
                if (iChkBudDurAsCustWeight == 1)
                    SetValue("CUST_WEIGHTAGE", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);

                if (iTask_ID > 0)
                {
                    // Both paths display the same details. A workspace caller also forces Update
                    // mode unless the form was opened from a task without a send, and resets
                    // iRefresh afterwards.
                    if (iCalledFromWS == 0)
                    {
                        DisplayGeneralDetails(oDsTaskDetails_Nucleus);
                    }
                    else
                    {
                      
                        if ((bCalledFromTask == false) || (iCalledSend == 1)) eOperationMode = OperationMode.Update;
                        DisplayGeneralDetails(oDsTaskDetails_Nucleus);
                        iRefresh = 0;
                    }

                    // Finds the order owning this task by joining order master, WBS header and WBS
                    // details on the task id; only the first returned row is read.
                    sFetch[0] = "*, SELECT ORDER_MASTER.ORDER_NO, ORDER_MASTER.PROJECT_ENQUIRY,ORDER_MASTER.ORDER_DESCRIPTION,ORDER_MASTER.ORDER_ID FROM ORDER_MASTER INNER JOIN WBS_HEADER ON ORDER_MASTER.ORDER_ID = WBS_HEADER.ORDER_ID INNER JOIN WBS_DETAILS ON WBS_HEADER.WBS_ID = WBS_DETAILS.WBS_ID WHERE (WBS_DETAILS.TASK_ID=" + iTask_ID +")";
                    iRet = oTools.GetData(oTools.Native, sFetch, ref oDsTemp, ref sErr);
                    // This lookup requires GetData to return exactly 1, unlike the later lookups
                    // that accept anything but -1. Any other result clears the order number.
                    if (iRet == 1)
                    {
                        if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                        {
                            // ORDER_NO decides whether the order fields are filled. When it is
                            // empty, only sOrderNo is cleared, and the description, name and id
                            // keep their earlier values.
                            if ((oDsTemp.Tables[0].Rows[0]["ORDER_NO"] != System.DBNull.Value)
                                && (oDsTemp.Tables[0].Rows[0]["ORDER_NO"].ToString().Length > 0))
                            {
                                sOrderNo = oDsTemp.Tables[0].Rows[0]["ORDER_NO"].ToString();
                                sOrderDesc = oDsTemp.Tables[0].Rows[0]["ORDER_DESCRIPTION"].ToString();
                                sOrderName = oDsTemp.Tables[0].Rows[0]["ORDER_DESCRIPTION"].ToString();
                                // Convert.ToInt32 throws on a blank or non-numeric ORDER_ID, which
                                // ends the load through the outer catch.
                                iOrderIds = Convert.ToInt32(oDsTemp.Tables[0].Rows[0]["ORDER_ID"].ToString());

                            }
                            else
                                sOrderNo = string.Empty;

                            // PROJECT_ENQUIRY 1 locks rule add/remove, the rule-set combo and
                            // percent updates. Otherwise only a status-4 task changes them,
                            // enabling rule add/remove while keeping the combo and percent update
                            // disabled. Other statuses leave the controls as they were.
                            int.TryParse(oDsTemp.Tables[0].Rows[0]["PROJECT_ENQUIRY"].ToString(), out iTemp);
                            if (iTemp == 1)
                            {
                                nbiAddRule.Enabled = false;
                                nbiRemoveRule.Enabled = false;
                                cmbRuleSet.Enabled = false;
                                nbiUpdatePercentage.Enabled = false;
                            }
                            else
                            {
                                if (iTaskStatus == 4)
                                {
                                    nbiAddRule.Enabled = true;
                                    nbiRemoveRule.Enabled = true;
                                    nbiUpdatePercentage.Enabled = false;
                                    cmbRuleSet.Enabled = false;

                                }
                            }
                        }
                        else
                            sOrderNo = string.Empty;
                    }
                    else
                        sOrderNo = string.Empty;
                    // checking Route Attach Enabled or not
                    if (iCalledFromWS == 1)
                        iRouteEnabled = 1;

                    // Apply is offered outside View mode unless the form was loaded just for
                    // workflow details; Save is disabled for every existing task.
                    if ((eOperationMode != OperationMode.View) && (bCallForWFdetails == false))
                    {
                        btnApply.Enabled = true;
                    }
                    btnSave.Enabled = false;

                    LoadVisibleItemsFromCache();

                    // Disabling when closed
                    if (iTaskStatus > 0)
                    {
                        // For any status above 0, every schedule column is locked first. Then the
                        // actual, early, late, plan and forecast date columns are reopened, and
                        // the document-created column is reopened only when IS_DOCUMENTTASK is
                        // "1".
                        string cColumnName = string.Empty;
                        string cFieldName = string.Empty;

                        // The loop bound comes from the focused view's column count while the body
                        // indexes gvScheduleGen, so this relies on the focused view being that
                        // grid view.
                        for (int i = 0; i < gcSchedule.FocusedView.Columns.Count; i++)
                        {
                            cColumnName = gvScheduleGen.Columns[i].Name;
                            cFieldName = gvScheduleGen.Columns[i].FieldName;
                            gvScheduleGen.Columns[i].OptionsColumn.AllowEdit = false;

                            if (cColumnName.Equals("gcActFinDate") || cColumnName.Equals("gcActStrDate"))
                            {
                                gvScheduleGen.Columns[i].OptionsColumn.AllowEdit = true;
                            }

                            if (cColumnName.Equals("gcLateFinishDate") || cColumnName.Equals("gcLateStartDate") ||
                                cColumnName.Equals("gcEarlyFinishDate") || cColumnName.Equals("gcEarlyStartDate") ||
                                cColumnName.Equals("gcPlanStrDate") || cColumnName.Equals("gcPlanFinDate") || cColumnName.Equals("gcForcastDate") ||
                                cColumnName.Equals("gcForecastFinish"))
                            {
                                gvScheduleGen.Columns[i].OptionsColumn.AllowEdit = true;
                            }

                            if (cColumnName.Equals("gcDocCreated"))
                            {
                                if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1")
                                    gvScheduleGen.Columns[i].OptionsColumn.AllowEdit = true;
                            }
                        }/////.............Done for loop................../////////////////////

                        // Rule-set tree columns are all locked first. The finish-date columns are
                        // then reopened only for status 1, 2 or 3, and only when the current task
                        // row has that field. Example: status 4 leaves every rule-set column
                        // read-only here.
                        for (int i = 0; i < xtlRuleSet.Columns.Count; i++)
                        {
                            cColumnName = xtlRuleSet.Columns[i].Name;
                            cFieldName = xtlRuleSet.Columns[i].FieldName;
                            xtlRuleSet.Columns[i].OptionsColumn.AllowEdit = false;

                            if ((cColumnName == "tlcLateFinishDate") || (cColumnName == "tlcEarlyFinishDate") || cColumnName.Equals("gcPlanFinishDate") ||
                                cColumnName.Equals("gcForecastFinishDate") || cColumnName.Equals("gcActualFinishDate"))
                            {
                                if (iTaskStatus == 1 || iTaskStatus == 2 ||
                                    iTaskStatus == 3)
                                {
                                    if ((oDrTaskRow != null) && oDrTaskRow.Table.Columns.Contains(cFieldName))
                                        xtlRuleSet.Columns[i].OptionsColumn.AllowEdit = true;
                                }
                            }
                        }
                        
                    }


                    // The opened tab is cached only on the first load; setting the flag keeps
                    // later reloads from caching again.
                    if (!bRetainOpenedTab)
                    {
                        CacheLastOpenedTab(true);
                        bRetainOpenedTab = true;
                    }
                    
                    
                }
                else if (iParent_ID > 0)
                {
                    // Subtask branch: details come from the parent, and the order is read from the
                    // HEADER table of oDsTasks instead of the database join. A non-enquiry order
                    // enables rule add/remove and the rule-set combo.
                    DisplaySubTaskDetails();
                    LoadScheduledDates(ref sErr);

                    // Project Id Check
                    if (oDsTasks != null && oDsTasks.Tables.Count > 0 && oDsTasks.Tables.Contains("HEADER"))
                    {
                        if (oDsTasks.Tables["HEADER"].Rows.Count > 0)
                        {
                            if (oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"] != System.DBNull.Value
                            && oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString().Length > 0)
                                sOrderNo = oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString();
                            else
                                sOrderNo = string.Empty;

                            if (oDsTasks.Tables["HEADER"].Rows[0]["ORDER_DESCRIPTION"] != System.DBNull.Value
                            && oDsTasks.Tables["HEADER"].Rows[0]["ORDER_DESCRIPTION"].ToString().Length > 0)
                                sOrderDesc = oDsTasks.Tables["HEADER"].Rows[0]["ORDER_DESCRIPTION"].ToString();
                            else
                                sOrderDesc = string.Empty;

                            int iHeaderOrderId = 0;
                            int.TryParse(oDsTasks.Tables["HEADER"].Rows[0]["ORDER_ID"].ToString(), out iHeaderOrderId);
                            sFetch[0] = "*, SELECT PROJECT_ENQUIRY FROM ORDER_MASTER WHERE ORDER_ID =" + iHeaderOrderId;
                            iRet = oTools.GetData(oTools.Native, sFetch, ref oDsTemp, ref sErr);
                            // Any GetData result except -1 is treated as success here.
                            if (iRet != -1)
                            {
                                if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                                {
                                    int.TryParse(oDsTemp.Tables[0].Rows[0]["PROJECT_ENQUIRY"].ToString(), out iTemp);
                                    if (iTemp == 1)
                                    {
                                        nbiAddRule.Enabled = false;
                                        nbiRemoveRule.Enabled = false;
                                        cmbRuleSet.Enabled = false;
                                    }
                                    else
                                    {
                                        nbiAddRule.Enabled = true;
                                        nbiRemoveRule.Enabled = true;
                                        cmbRuleSet.Enabled = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            sOrderNo = string.Empty;
                            sOrderDesc = string.Empty;
                        }
                    }
                    else
                    {
                        sOrderNo = string.Empty;
                        sOrderDesc = string.Empty;
                    }
                }
                else if (iTask_ID == 0)
                {
                    // New task branch: fields are cleared and dates loaded, Save is offered
                    // instead of Apply, and advanced details are shown. The order lookup matches
                    // the subtask branch, except that the description is not updated.
                    Clear_Details();
                    LoadScheduledDates(ref sErr);
                    btnApply.Enabled = false;
                    btnSave.Enabled = true;

                    EnableColumns(LinkButton.ShowDetails, false);
                    EnableColumns(LinkButton.RuleSet, false);
                    EnableColumns(LinkButton.RuleSet, true);
                    lnkShwDetails.Text = "Hide Advanced Details";
                    EnableColumns(LinkButton.ShowDetails, true);

                    // Project Id Check
                    if (oDsTasks != null && oDsTasks.Tables.Count > 0 && oDsTasks.Tables.Contains("HEADER"))
                    {
                        if (oDsTasks.Tables["HEADER"].Rows.Count > 0)
                        {
                            if (oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"] != System.DBNull.Value
                            && oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString().Length > 0)
                                sOrderNo = oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString();
                            else
                                sOrderNo = string.Empty;

                            int iNewOrderId = 0;
                            int.TryParse(oDsTasks.Tables["HEADER"].Rows[0]["ORDER_ID"].ToString(), out iNewOrderId);
                            sFetch[0] = "*, SELECT PROJECT_ENQUIRY FROM ORDER_MASTER WHERE ORDER_ID =" + iNewOrderId;
                            iRet = oTools.GetData(oTools.Native, sFetch, ref oDsTemp, ref sErr);
                            if (iRet != -1)
                            {
                                if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                                {
                                    int.TryParse(oDsTemp.Tables[0].Rows[0]["PROJECT_ENQUIRY"].ToString(), out iTemp);
                                    if (iTemp == 1)
                                    {
                                        nbiAddRule.Enabled = false;
                                        nbiRemoveRule.Enabled = false;
                                        cmbRuleSet.Enabled = false;
                                    }
                                    else
                                    {
                                        nbiAddRule.Enabled = true;
                                        nbiRemoveRule.Enabled = true;
                                        cmbRuleSet.Enabled = true;
                                    }
                                }
                            }
                        }
                        else
                            sOrderNo = string.Empty;
                    }
                    else
                        sOrderNo = string.Empty;
                }

                // Without an order id, fetching mail is disabled; nothing later in this method
                // enables it again.
                if (iOrder_ID == 0)
                {
                    btnFetchMail.Enabled = false;
                }
                try
                {
                    // The stored ENABLED text must match exactly: "false" for the document number,
                    // and "0" for the client and vendor numbers.
                    if (GetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), ref sUICErr) == "false")
                        SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    if (GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), ref sUICErr) == "0")
                        SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    if (GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), ref sUICErr) == "0")
                        SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);

                    if (sOrderNo != null && sOrderNo.Length > 0)
                        nbiProjID.Caption = "Project ID: " + sOrderNo;
                    else
                        nbiProjID.Caption = "Project ID: No Project";

                    // The order number and description are copied into table 0 and, when present,
                    // table 2 of oDsFields. DataSet.AcceptChanges commits pending changes in every
                    // table of the set, not only these rows.
                    if (oDsFields != null && oDsFields.Tables.Count > 0 && oDsFields.Tables[0].Rows.Count > 0)
                    {
                        dRows = null;
                        dRows = oDsFields.Tables[0].Select("FIELD_NAME='ORDER_NO'");
                        if (dRows != null && dRows.Length > 0)
                        {
                            dRows[0]["VALUE"] = sOrderNo;
                            oDsFields.AcceptChanges();
                        }

                        dRows = oDsFields.Tables[0].Select("FIELD_NAME='ORDER_DESCRIPTION'");
                        if (dRows != null && dRows.Length > 0)
                        {
                            dRows[0]["VALUE"] = sOrderDesc;
                            oDsFields.AcceptChanges();
                        }

                    }

                    // Tables.Count > 2 is what guards the access to table index 2.
                    if (oDsFields != null && oDsFields.Tables.Count > 2 && oDsFields.Tables[2].Rows.Count > 0)
                    {

                        dRows = null;
                        dRows = oDsFields.Tables[2].Select("FIELD_NAME='ORDER_NO'");
                        if (dRows != null && dRows.Length > 0)
                        {
                            dRows[0]["VALUE"] = sOrderNo;
                            oDsFields.AcceptChanges();
                        }

                        dRows = oDsFields.Tables[2].Select("FIELD_NAME='ORDER_DESCRIPTION'");
                        if (dRows != null && dRows.Length > 0)
                        {
                            dRows[0]["VALUE"] = sOrderDesc;
                            oDsFields.AcceptChanges();
                        }

                    }
                }
                catch
                {
                }

                // This runs after the status loop, so for any status other than 4 the actual
                // finish column ends up editable even where the loop locked columns.
                if (iTaskStatus != 4)
                {
                    tlcActualFinishDate.OptionsColumn.AllowEdit = true;
                }

                // View mode or a workspace caller always ends with the rule-set combo disabled,
                // overriding whatever the branches above set.
                if(eOperationMode == OperationMode.View || iCalledFromWS == 1)
                    cmbRuleSet.Enabled = false;

                // Rights are applied after the order and status rules have set the controls.
                SetUI_BasedOnRights();
                if (iTask_ID < 1)
                {
                    // A new task takes its genealogy key from the KEY_FIELD of the genealogy
                    // field. int.TryParse leaves 0, not -1, when that text is not numeric.
                    int iGeno = -1;
                    int.TryParse(GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr), out iGeno);
                    ShowTaskCustomProperties(iGeno);
                }
                else
                {
                    // Percent complete is locked when a workflow is set, a rule set above 0 is
                    // selected, or linked objects exist. The database count runs only when the
                    // first two tests fail. int.Parse throws on a non-numeric selected value,
                    // which ends the load through the outer catch.
                    if (((txtWF.Text != null && txtWF.Text.Length > 0) ||
                        (cmbRuleSet != null && cmbRuleSet.SelectedValue != null && int.Parse(cmbRuleSet.SelectedValue.ToString()) > 0)) ||
                       HasLinkedObjects(iTask_ID))
                    {
                        SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sErr);
                    }

                    ShowCustomProperties(true);
                }

                string sActualStartDate = String.Empty;
                // Reads ACT_START_DATE from the first schedule row; ToTable copies the whole view
                // on each call, and the cast throws if the data source is not a DataView.
                if (gcSchedule.DataSource != null && (DataView)gcSchedule.DataSource != null && ((DataView)gcSchedule.DataSource).ToTable().Rows.Count > 0)
                    sActualStartDate = ((DataView)gcSchedule.DataSource).ToTable().Rows[0]["ACT_START_DATE"].ToString();

                // Once any actual start date exists, tasks can no longer be added or removed.
                // Example: an empty ACT_START_DATE enables both buttons.
                if (sActualStartDate.Trim().Length > 0)
                {
                    btnAddTask.Enabled = false;
                    btnRemoveTask.Enabled = false;
                }
                else
                {
                    btnAddTask.Enabled = true;
                    btnRemoveTask.Enabled = true;
                }

                // A snapshot of the loaded task table is taken only when none exists yet.
                // DataTable.Copy duplicates rows and schema, so later edits to the form data do
                // not change the snapshot.
                if ((oDtNucleusTasks_OnLoad == null || oDtNucleusTasks_OnLoad.Rows.Count < 1) && (oDsTaskDetails_Nucleus != null
                    && oDsTaskDetails_Nucleus.Tables.Count > 0) && oDsTaskDetails_Nucleus.Tables[0].Rows.Count>0)
                        oDtNucleusTasks_OnLoad = oDsTaskDetails_Nucleus.Tables[0].Copy();
                
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
            finally
            {
                // Runs after success or failure: the status message is cleared and the default
                // cursor restored before the end time is logged.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                sErr = null;
                oDsTemp = null;
                sFetch = null;

            }
            try
            {
            File.AppendAllText(
            Application.StartupPath
            + "\\\\TaskLoadTime.txt",
            "End Time : " + System.DateTime.Now + "\r\n");
            }
            catch { }
        
        }

        /// <summary>
        /// Repeats the subtask-style order lookup. It loads dates, shows advanced details, reads
        /// the order number and description from the HEADER table, and sets rule controls from the
        /// PROJECT_ENQUIRY flag. It returns that flag, 0 when it is not numeric, or -1 when no
        /// header row or query result was found. There is no try block here, so exceptions reach
        /// the caller.
        /// </summary>
        private int EnableDisable(ref string sErr, ref int iRet, string[] sSql, ref DataSet oDsTemp)
        {
            int iTemp = -1;

                LoadScheduledDates(ref sErr);

                EnableColumns(LinkButton.RuleSet, true);
                lnkShwDetails.Text = "Hide Advanced Details";
                EnableColumns(LinkButton.ShowDetails, true);

                // Project Id Check
                if (oDsTasks != null && oDsTasks.Tables.Count > 0 && oDsTasks.Tables.Contains("HEADER"))
                {
                    if (oDsTasks.Tables["HEADER"].Rows.Count > 0)
                    {
                        if (oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"] != System.DBNull.Value
                        && oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString().Length > 0)
                            sOrderNo = oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString();
                        else
                            sOrderNo = string.Empty;

                        if (oDsTasks.Tables["HEADER"].Rows[0]["ORDER_DESCRIPTION"] != System.DBNull.Value
                        && oDsTasks.Tables["HEADER"].Rows[0]["ORDER_DESCRIPTION"].ToString().Length > 0)
                            sOrderDesc = oDsTasks.Tables["HEADER"].Rows[0]["ORDER_DESCRIPTION"].ToString();
                        else
                            sOrderDesc = string.Empty;

                        int iHeaderOrderId = 0;
                        int.TryParse(oDsTasks.Tables["HEADER"].Rows[0]["ORDER_ID"].ToString(), out iHeaderOrderId);
                        // The caller's array is reused for this query, so it, iRet, sErr and
                        // oDsTemp hold this lookup's values after the call.
                        sSql[0] = "*, SELECT PROJECT_ENQUIRY FROM ORDER_MASTER WHERE ORDER_ID =" + iHeaderOrderId;
                        iRet = oTools.GetData(oTools.Native, sSql, ref oDsTemp, ref sErr);
                        if (iRet != -1)
                        {
                            if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                            {
                                int.TryParse(oDsTemp.Tables[0].Rows[0]["PROJECT_ENQUIRY"].ToString(), out iTemp);
                                if (iTemp == 1)
                                {
                                    nbiAddRule.Enabled = false;
                                    nbiRemoveRule.Enabled = false;
                                    cmbRuleSet.Enabled = false;
                                }
                                else
                                {
                                    nbiAddRule.Enabled = true;
                                    nbiRemoveRule.Enabled = true;
                                    cmbRuleSet.Enabled = true;
                                }
                            }
                        }
                    }
                    else
                        sOrderNo = string.Empty;
                }
                else
                    sOrderNo = string.Empty;
                
                return iTemp;
           
        }

        /// <summary>
        /// Counts WBS_OBJECTS rows of link type 0 for the task and returns true only when the count
        /// is above 0; a failed query, an empty result or any exception all give false.
        /// </summary>
        private bool HasLinkedObjects(int iTaskId)
        {
            string[] sSql = new string[1];
            DataSet oDs = new DataSet();
            bool bRetVal = false;
            string sErr = string.Empty;
            int iCount = -1;
            try
            {
                sSql[0] = "*, SELECT COUNT(*) AS ICOUNT " +
                           " FROM WBS_OBJECTS WHERE TASK_ID = " + iTaskId + " AND LINK_TYPE = 0";//0 DENOTES OBJECTS AND 1 DENOTES WORKSPACES

                if (oTools.GetData(oTools.Native, sSql, ref oDs, ref sErr) != -1)
                {
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(oDs.Tables[0].Rows[0]["ICOUNT"].ToString(), out iCount);
                        if (iCount > 0)
                            bRetVal = true;
                    }
                }
            }
            catch { }
            return bRetVal;
        }
        #endregion
    }
}
