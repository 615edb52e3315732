/*
 * Sets which controls on the task details form can be edited, based on the task's status, where
 * the form was opened from, workflow state and permissions, and it also loads the decimal
 * precision used for percentages. DisableButtons first disables the form's buttons and input
 * controls. It then re-enables a chosen set in steps, with several early returns, so later steps
 * can undo earlier ones. Customizable fields are changed through SetValue and read through
 * GetValue with a field name and a column name. Buttons and grids are changed directly.
 * GetProjectDecimalDigitForPercentage reads the project precision from the database and falls back
 * to the system setting.
 */
using Services;
using Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WMsg;
using Utilities;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Views.Grid;
using WBizLogics;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using WBizLogics.Enum;
using WorkBreakdown.UIDependencies;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {


        #region DISABLING CONTROLS

        /// <summary>
        /// This function will disable the entire controls
        /// </summary>
        private void DisableButtons()
        {
            // Holds the result of HasWorkflow, which the stage-user check near the end uses to
            // decide whether to lock PERCENT_COMPLETED.
            int iIsValue = 0;
            List<string> lstControls = new List<string>();
            // Receives the workflow stage parsed from txtWF.Tag. It is reused by each TryParse
            // below, so its value only has meaning inside the condition that parsed it.
            int CurrentStageStatus = -1;
            try
            {
                // A task id of zero or less changes nothing, so the form keeps its current control
                // states.
                if (iTask_ID > 0)
                {
                    // Creates the workflow helper only on first use, passing the shared oTools, so
                    // repeated calls reuse one instance.
                    if (oWBSFunctions == null)
                        oWBSFunctions = new WBSFunctions(ref oTools);
                    // The order of the checks matters. Buttons are disabled before the HasChildren
                    // test. Panels are tested before HasChildren, so panels are skipped and their
                    // children keep their current state. Other containers are handed to
                    // DisableSubControls. Labels are left alone, and every other top-level control
                    // is disabled.
                    foreach (Control ctrl in this.Controls)
                    {
                        if (ctrl is System.Windows.Forms.Button)
                        {
                            ctrl.Enabled = false;
                        }
                        else if (ctrl is System.Windows.Forms.Panel)
                        {
                            continue;
                        }
                        else if (ctrl.HasChildren)
                        {
                            DisableSubControls(ctrl);
                        }
                        else if (ctrl is System.Windows.Forms.Label)
                        {
                            //Do nothing
                        }
                        else
                        {
                            ctrl.Enabled = false;
                        }
                    }
                    // These settings are the locked baseline. Cancel stays usable so the form can
                    // always be closed, even when a return below leaves everything else read-only.
                    xtlTaskResources.OptionsBehavior.Editable = false;
                    btnCancel.Enabled = true;
                    SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    btnWFClear.Enabled = false;
                    // Old revisions return right after the lockdown, so the form is view-only
                    // apart from Cancel.
                    if (bIsCalledForOldRevision) return;
                    // This is set before the branches below, which test btnOk.Enabled later to
                    // decide whether the rule set may be edited.
                    if (IsCalledfromWEI == 1)
                    {
                        btnApply.Enabled = true;
                        btnOk.Enabled = true;
                    }
                    iIsValue = oWBSFunctions.HasWorkflow(iTask_ID, true);
                    // Shows the status caption in the STATUS field whether or not a later branch
                    // returns early.
                    SetValue("STATUS", UICustomizationDSColumns.VALUE.ToString(), TaskStatusCaption(), ref sUICErr);
                    // When the form is opened from a task, the method always returns here, and
                    // none of the status-based enabling below runs. Summary tasks also get their
                    // schedule grid, resources, workflow and rule-set controls locked, and the
                    // rule-of-credit group hidden.
                    if (bCalledFromTask)
                    {
                        if (iSummaryTask == 1)
                        {
                            ((GridView)gcSchedule.FocusedView).OptionsBehavior.Editable = false;

                            SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            btnResources.Enabled = false;
                            btnWFSelect.Enabled = false;
                            btnWFClear.Enabled = false;
                            SetValue("CHECK_LIST_DESC", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            xtlTaskResources.OptionsBehavior.Editable = false;
                            cmbRuleSet.Enabled = false;
                            nbgRuleofCredit.Visible = false;
                        }
                        return;
                    }
                    // This path applies when iCalledFromWS is 1, iTaskStatus is not 4 and the form
                    // was not opened from sent items. It enables editing and returns without
                    // reaching the status switches.
                    if (iCalledFromWS == 1 && (iTaskStatus != 4) && !((iCalledFromSenditems == 1)))
                    {
                        // Percent completed becomes editable when no workflow text is set or the
                        // workflow tag parses to 1. A tag of "2" or a tag that does not parse
                        // leaves it disabled.
                        if ((txtWF.Text == "") || (txtWF.Tag != null && int.TryParse(txtWF.Tag.ToString(), out CurrentStageStatus) && CurrentStageStatus == 1))
                        {
                            SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                        }
                        btnOk.Enabled = true;
                        btnApply.Enabled = true;
                        txtRemarks.ReadOnly = false;
                        SetValue("TASK_NAME", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                        // bOnload is cleared straight after, so the starting tab is picked only on
                        // the first call. Document tasks open on the related-item tab and others
                        // on the schedule tab, each only if that page is present.
                        if (bOnload)
                        {
                            if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1")
                            {
                                if (xtcTaskProperties.TabPages.Contains(xtpRelatedItem))
                                    xtcTaskProperties.SelectedTabPage = xtpRelatedItem;
                            }
                            else
                            {
                                if (xtcTaskProperties.TabPages.Contains(xtpSchedule))
                                    xtcTaskProperties.SelectedTabPage = xtpSchedule;
                            }
                        }
                        bOnload = false;
                        if (b_CanEditWbs)
                        {
                            // With the negation worked through, this is true when iTaskStatus is
                            // 0, 1 or 2. For example, status 2 makes the inner test false, so the
                            // negation is true. Status 3 makes every part false.
                            if (!((iTaskStatus != 0) && (iTaskStatus != 2)) || (iTaskStatus == 1))
                            {
                                SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                                SetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                                SetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            }
                        }
                        // Undoes the enable from the check above once the workflow stage is past
                        // 1, for example a tag of "3".
                        if (txtWF.Text != String.Empty && txtWF.Text.ToString().Length != 0 && txtWF.Tag != null && int.TryParse(txtWF.Tag.ToString(), out CurrentStageStatus) && CurrentStageStatus > 1)
                        {
                            SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        }
                        SetValue("CHECK_LIST_DESC", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                        // Open tasks on this path also show a message from the caption store in
                        // lblMsg.
                        if (iTaskStatus == (int)WBSTaskStatus.Open)
                            lblMsg.Text = MsgManager.GetCaptions("M_8418");
                        return;
                    }
                    // The general path starts here. Percent completed opens only when there is no
                    // workflow and the status is Submitted or ApprovalRequest.
                    if (txtWF.Text == string.Empty && (iTaskStatus == (int)WBSTaskStatus.Submitted || iTaskStatus == (int)WBSTaskStatus.ApprovalRequest))
                    {
                        SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                    }
                    SetValue("TASK_NAME", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                    txtRemarks.ReadOnly = false;
                    // Worked through, this block is skipped only when eOperationMode is Update and
                    // iCalledFromWS is not zero. Update with iCalledFromWS 0 makes the left part
                    // true, and any other mode makes the right part true.
                    if (!(eOperationMode == OperationMode.View || iCalledFromWS != 0) || !(eOperationMode == OperationMode.Update))
                    {
                        // OK and Apply depend on WBS edit rights, or on being opened with
                        // IsCalledfromWEI set to 1. Without either, both buttons stay off and the
                        // form is switched to View mode.
                        if (b_CanEditWbs)
                        {
                            btnOk.Enabled = true;
                            btnApply.Enabled = true;
                        }
                        else
                        {
                            if (IsCalledfromWEI == 1)
                            {
                                btnOk.Enabled = true;
                                btnApply.Enabled = true;
                            }
                            else
                            {
                                btnOk.Enabled = false;
                                btnApply.Enabled = false;
                                eOperationMode = OperationMode.View;
                            }
                        }
                    }
                    // Same stage rule as above: a workflow stage above 1 takes percent completed
                    // back out of editing.
                    if (txtWF.Text != null && txtWF.Text.ToString() != string.Empty && txtWF.Tag != null && int.TryParse(txtWF.Tag.ToString(), out CurrentStageStatus) && CurrentStageStatus > 1)
                    {
                        SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    }
                    // Summary tasks lock their document, group, reference and workflow fields and
                    // then return. None of the status-based enabling below applies to them.
                    if (iSummaryTask == 1)
                    {

                        SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("GROUP_CODE", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("GROUP_DESC", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("APR_REQ_DESC", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        btnResources.Enabled = false;
                        btnWFSelect.Enabled = false;
                        btnWFClear.Enabled = false;
                        SetValue("CHECK_LIST_DESC", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        cmbRuleSet.Enabled = false;
                        nbgRuleofCredit.Visible = false;
                        return;
                    }
                    // These date checkboxes and the child weightage option stay disabled for every
                    // non-summary task on this path, whatever its status.
                    chkEditSchedulesDates.Enabled = false;
                    chkEditActualDates.Enabled = false;
                    SetValue("IGNORE_CHILD_SUMMARY_WEIGHTAGE", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    // Open, Submitted, ApprovalRequest and Rejected share this block of enabled
                    // fields. Document tasks also get the doc-created column.
                    // DisableDocumentProperties then runs with the status after these enables.
                    switch (iTaskStatus)
                    {
                        case (int)WBSTaskStatus.Open:
                        case (int)WBSTaskStatus.Submitted:
                        case (int)WBSTaskStatus.ApprovalRequest:
                        case (int)WBSTaskStatus.Rejected:
                            SetValue("TASK_NAME", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            xtlRuleSet.OptionsBehavior.Editable = true;
                            if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1")
                                gcDocCreated.OptionsColumn.AllowEdit = true;
                            else
                                gcDocCreated.OptionsColumn.AllowEdit = false;
                            SetValue("PRIORITY", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("TASK_CODE", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("APR_REQ_DESC", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);

                            SetValue("APR_REQ_DESC", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("DOC_ORG_DESC", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("ORIGIN_NAME", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("GROUP_CODE", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("AREA_CODE", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            SetValue("PART_GENEALOGY_STRING", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            DisableDocumentProperties(iTaskStatus);
                            break;
                    }
                    // Rejected tasks take back the approval, schedule, weightage, cost, quantity
                    // and duration fields, including the APR_REQ_DESC enabled just above.
                    if (iTaskStatus == (int)WBSTaskStatus.Rejected)
                    {
                        SetValue("APR_REQ_DESC", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("IS_CUST_SCH", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("CUST_WEIGHTAGE", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("ACTUAL_COST", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("ACTUAL_QUANTITY", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("FORECAST_COST", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("FORECAST_DURATION", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("FORECAST_QUANTITY", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("BUDGETED_DURATION", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        SetValue("BUDGETED_QUANTITY", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    }
                    // This second switch adds status-specific controls. Several cases give
                    // rule-set editing only when btnOk is already enabled, so it depends on the
                    // OK/Apply decisions made earlier.
                    switch (iTaskStatus)
                    {
                        case (int)WBSTaskStatus.Open:
                            btnAccessUsers.Enabled = true;
                            btnResources.Enabled = true;
                            gcForcastDate.OptionsColumn.AllowEdit = true;
                            gcForecastFinish.OptionsColumn.AllowEdit = true;
                            gcInternalStDate.OptionsColumn.AllowEdit = true;
                            gcInternalFinDate.OptionsColumn.AllowEdit = true;

                            SetValue("CUST_WEIGHTAGE", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            // When iChkBudDurAsCustWeight is 1, the customer weightage enabled on
                            // the line above is turned off again straight away.
                            if (iChkBudDurAsCustWeight == 1)
                                SetValue("CUST_WEIGHTAGE", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                            xtlTaskResources.OptionsBehavior.Editable = true;
                            // The workflow select and clear buttons are enabled only when a
                            // workflow name is already shown.
                            if (txtWF.Text != string.Empty)
                            {
                                btnWFSelect.Enabled = true;
                                btnWFClear.Enabled = true;
                            }
                            SetValue("CHECK_LIST_DESC", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            if (btnOk.Enabled)
                            {
                                // Up and down are enabled only when the rule set has at least two
                                // nodes to reorder.
                                if (xtlRuleSet.Nodes.Count > 1)
                                {
                                    btnUp.Enabled = true;
                                    btnDown.Enabled = true;
                                }
                                xtlRuleSet.OptionsBehavior.Editable = true;
                                xtlRuleSet.Columns["RULE_DESCRIPTION"].OptionsColumn.AllowEdit = true;
                            }
                            break;
                        case (int)WBSTaskStatus.Submitted:
                            btnFetchMail.Enabled = true;
                            if (txtWF.Text == string.Empty)
                            {
                                SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            }
                            if (btnOk.Enabled)
                            {
                                xtlRuleSet.OptionsBehavior.Editable = true;
                                xtlRuleSet.Columns["RULE_DESCRIPTION"].OptionsColumn.AllowEdit = true;
                                btnWFSelect.Enabled = true;
                                btnWFClear.Enabled = true;
                            }
                            break;
                        case (int)WBSTaskStatus.ApprovalRequest:
                            btnFetchMail.Enabled = true;
                            // Besides the no-workflow or stage-1 test, Det_Edit_Perm must be
                            // non-zero.
                            if ((txtWF.Text == string.Empty || (txtWF.Tag != null && int.TryParse(txtWF.Tag.ToString(), out CurrentStageStatus) && CurrentStageStatus == 1)) && Det_Edit_Perm != 0)
                            {
                                SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            }
                            if (btnOk.Enabled)
                            {
                                xtlRuleSet.OptionsBehavior.Editable = true;
                                xtlRuleSet.Columns["RULE_DESCRIPTION"].OptionsColumn.AllowEdit = true;
                            }
                            break;
                        case (int)WBSTaskStatus.HoldbyVendor:
                            if (btnOk.Enabled)
                            {
                                xtlRuleSet.OptionsBehavior.Editable = true;
                                xtlRuleSet.Columns["RULE_DESCRIPTION"].OptionsColumn.AllowEdit = true;
                            }
                            break;
                        case (int)WBSTaskStatus.Rejected:
                            btnFetchMail.Enabled = true;
                            // Rejected tasks reopen percent completed only when there is no
                            // workflow and iCalledFromWS is 1.
                            if (txtWF.Text == string.Empty && iCalledFromWS == 1)
                            {
                                SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                            }
                            if (btnOk.Enabled)
                            {
                                xtlRuleSet.OptionsBehavior.Editable = true;
                                xtlRuleSet.Columns["RULE_DESCRIPTION"].OptionsColumn.AllowEdit = true;
                            }
                            break;
                    }
                    // A user who is not the active stage user on a task that has a workflow
                    // (HasWorkflow returned 1) loses percent completed, whatever the switches
                    // above set.
                    if (!b_Active_CurrentStageUser)
                    {
                        if (iIsValue == 1)
                        {
                            SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                        }
                    }
                    // SHEET_NO opens only when OK is enabled, the task is not Rejected and DOC_NO
                    // already has a value.
                    if (btnOk.Enabled)
                        if ((iTaskStatus != (int)WBSTaskStatus.Rejected) && (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Length > 0))
                        {
                            SetValue("SHEET_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref sUICErr);
                        }
                    // IS_DOCUMENTTASK is locked here for every status other than Open, so only
                    // Open tasks keep whatever state it had.
                    if (iTaskStatus != (int)WBSTaskStatus.Open)
                    {
                        SetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.ENABLED.ToString(), false, ref sUICErr);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown in a message box titled with the application name and is
                // not rethrown. Controls set before the failure keep their new states.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            finally
            {
                sErr = null;
            }
        }

        #endregion DISABLING CONTROLS

        #region UTILITY

        /// <summary>
        /// This function will get the project decimal type values from table
        /// </summary>
        private void GetProjectDecimalDigitForPercentage(int taskId)
        {
            // Two queries are sent together. The first reads the precision of the order that owns
            // the task's WBS, and the second reads the system-wide percentage setting. The results
            // land in oDsDecimalPlaceProject as table 0 and table 1.
            string[] sQueries = new string[2];
            sQueries[0] = "*,SELECT DECIMAL_PRECISION FROM  ORDER_MASTER OM INNER JOIN WBS_HEADER WH ON WH.ORDER_ID = OM.ORDER_ID inner join WBS_DETAILS WD on WH.WBS_ID=WD.WBS_ID WHERE WD.TASK_ID= " + taskId;
            sQueries[1] = "*,SELECT DECIMAL_FOR_PERCENTAG_VALUES FROM SYS_CONFIG";
            // Nothing is read unless GetData returns 1, in which case iDecimalPercentageValue
            // keeps its previous value.
            if (oTools.GetData(oTools.Native, sQueries, ref oDsDecimalPlaceProject, ref sErr) == 1)
            {
                if (oDsDecimalPlaceProject != null && oDsDecimalPlaceProject.Tables.Count > 0)
                {
                    if (oDsDecimalPlaceProject.Tables[0].Rows.Count > 0)
                    {
                        if (oDsDecimalPlaceProject.Tables[0].Columns.Contains("DECIMAL_PRECISION"))
                        {
                            // The project value wins unless it is null, empty or "0". For example,
                            // a project precision of 3 gives 3, while 0 falls through to the
                            // system value.
                            if (oDsDecimalPlaceProject.Tables[0].Rows[0]["DECIMAL_PRECISION"] != DBNull.Value && oDsDecimalPlaceProject.Tables[0].Rows[0]["DECIMAL_PRECISION"].ToString() != "" && oDsDecimalPlaceProject.Tables[0].Rows[0]["DECIMAL_PRECISION"].ToString() != "0")
                                int.TryParse(oDsDecimalPlaceProject.Tables[0].Rows[0]["DECIMAL_PRECISION"].ToString(), out iDecimalPercentageValue);
                            else if (oDsDecimalPlaceProject.Tables.Count > 1 && oDsDecimalPlaceProject.Tables[1].Rows.Count > 0
                                                   && oDsDecimalPlaceProject.Tables[1].Rows[0]["DECIMAL_FOR_PERCENTAG_VALUES"] != DBNull.Value
                                                   && oDsDecimalPlaceProject.Tables[1].Rows[0]["DECIMAL_FOR_PERCENTAG_VALUES"].ToString() != "")
                            {
                                int.TryParse(oDsDecimalPlaceProject.Tables[1].Rows[0]["DECIMAL_FOR_PERCENTAG_VALUES"].ToString(), out iDecimalPercentageValue);
                            }
                        }
                    }
                    else if (oDsDecimalPlaceProject.Tables.Count > 1 && oDsDecimalPlaceProject.Tables[1].Rows.Count > 0)
                    {
                        int.TryParse(oDsDecimalPlaceProject.Tables[1].Rows[0]["DECIMAL_FOR_PERCENTAG_VALUES"].ToString(), out iDecimalPercentageValue);
                    }
                }
            }
        }

        #endregion UTILITY
    }
}
