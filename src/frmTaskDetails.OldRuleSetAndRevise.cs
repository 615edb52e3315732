/*
 * Builds request rows in the form-level dataset oDsTaskSchema_Nucleus for rule and rule-set
 * changes, and sends a revise request for the current task. CollectRuleSetforNucluesOld walks the
 * tasks in oDtTaskForMU. ManageTaskRulesNewOld walks the ROW_STATUS flags of oDsRules. Both only
 * append rows to INPUT_MAIN and the INPUT_RULE_* tables, which must already exist in
 * oDsTaskSchema_Nucleus because rows are made with NewRow on them. ReviseTask builds a one-row
 * request from a fresh schema and passes it to cWorkBreakdownStructure.ReviseTask; it then shows
 * any per-task errors or, on success, resets the task's status and reloads the form. Each method
 * catches its own exceptions and shows them in a warning box, so callers get no failure signal.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Nucleus_GateWay;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using Shared;
using Utilities;
using DevExpress.XtraTreeList.ViewInfo;
using WSecurity;
using DevExpress.XtraEditors;
using System.Globalization;
using WMsg;
using DevExpress.XtraCharts;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        #region "Ruleset Collect for INPUT_NUCLEUS [OLD]"

        /// <summary>
        /// Builds the scheduling back-end requests for a multiple-task update: for each row of
        /// oDtTaskForMU it queues a rule-set remove, rule creates or rule updates in
        /// oDsTaskSchema_Nucleus, depending on how the task's current rule set compares with
        /// iRulesetid. Any exception is reported to the user, but a failure part way leaves the rows
        /// queued so far in place.
        /// </summary>
        private void CollectRuleSetforNucluesOld()
        {
            // Set from the task's INPUT_MAIN row; when it is not positive, the request rows use
            // TASK_ID as PROCESS_ID instead.
            int iTaskProcessID = 0;
            DataRow[] drRules = null;
            DataTable dtTaskForMU = new DataTable();
            DataRow dr = null;
            DataRow[] drRuleSets = null;
            DataRow[] drRulesSelected = null;
            DataRow[] drRulesForRemove = null;
            int i = 1;
            int MU_i = 1;
            int row_j = 1;
            // These hold the highest completion percentage among finished rules of RULE_TYPE 0 and
            // RULE_TYPE 1 for the current task. decimal.TryParse resets them to zero on each pass
            // when Compute finds no match.
            decimal mdec_ActualCompletionPercentageTask_NEW;
            mdec_ActualCompletionPercentageTask_NEW = default(decimal);
            decimal mdec_ActualCompletionPercentageMilestone_NEW;
            mdec_ActualCompletionPercentageMilestone_NEW = default(decimal);
            // Nothing in this method sets it true, so the revision test further down depends only
            // on whether the rule set changed.
            bool blnInvalidRulesetId = false;
            int iTaskID;
            int iTaskrevNo;
            DataSet dsExistingRules = null;


            try
            {
                // With no tasks to process the method returns at once; the finally block still
                // runs.
                if (oDtTaskForMU == null || oDtTaskForMU.Rows.Count == 0)
                    return;
                // Copies the EXISTING_RULES table into a dataset of its own, so the later Select
                // and Compute calls on dsExistingRules.Tables[0] address that table. When
                // oDsGenoInfo lacks the table, the dataset stays empty and every branch that needs
                // existing rules is skipped.
                dsExistingRules = new DataSet();
                if (oDsGenoInfo != null && oDsGenoInfo.Tables.Count > 0 && oDsGenoInfo.Tables.Contains(SDocTableNames.EXISTING_RULES))
                    dsExistingRules.Merge(oDsGenoInfo.Tables[SDocTableNames.EXISTING_RULES]);




                MU_i = 0;
                for (; MU_i < oDtTaskForMU.Rows.Count; MU_i++)
                {
                    // TryParse leaves 0 when the cell is empty or not a number, so a bad row is
                    // treated as task 0 rather than stopping the loop.
                    int.TryParse(oDtTaskForMU.Rows[MU_i]["TASK_ID"].ToString(), out iTaskID);
                    int.TryParse(oDtTaskForMU.Rows[MU_i]["TASK_REVNO"].ToString(), out iTaskrevNo);
                    var iRuleSetIdVal = 0;
                    // Takes the highest RULE_SET_ID over every row of oDtTaskForMU for this task,
                    // not just the current row; for rows of task 7 holding 3 and 5, the value is
                    // 5. Compute returns DBNull when all values are null, which becomes an empty
                    // string and leaves 0.
                    int.TryParse(oDtTaskForMU.Compute("MAX(RULE_SET_ID)", "TASK_ID = " + iTaskID).ToString(), out iRuleSetIdVal);

                    // 0 is mapped to -1 as the marker for a task with no rule set, which the
                    // branches below test for.
                    if (iRuleSetIdVal == 0)
                        iRuleSetIdVal = -1;

                    if (oDsTaskSchema_Nucleus != null && oDsTaskSchema_Nucleus.Tables.Count > 0 && oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_MAIN].Rows.Count > 0)
                    {
                        // Finds the process number given to this task in INPUT_MAIN, so the rule
                        // rows below point at the same process; the first match wins.
                        drRulesSelected = oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_MAIN].Select("TASK_ID=" + iTaskID);

                        if (drRulesSelected != null && drRulesSelected.Length > 0)
                            int.TryParse(drRulesSelected[0]["PROCESS_ID"].ToString(), out iTaskProcessID);
                    }




                    // Two cases follow. If the task has no rule set, or one different from
                    // iRulesetid, the selected rules are queued as new. If it already has
                    // iRulesetid, its existing rules are queued as updates. The else-if test below
                    // is the exact complement of this one.
                    if (iRuleSetIdVal == -1 || iRuleSetIdVal != iRulesetid)
                    {
                        // Only a task that had a different rule set gets a remove request, so its
                        // old set is dropped alongside the creates; a task marked -1 has nothing
                        // to remove.
                        if (iRuleSetIdVal != -1 && iRuleSetIdVal != iRulesetid)
                        {
                            dr = oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_SET_REMOVE].NewRow();
                            // Falls back to TASK_ID when no positive process number was found; the
                            // same choice is made for every request row in this method.
                            if (iTaskProcessID > 0)
                                dr[SScheduleInpurColumns.PROCESS_ID] = iTaskProcessID;
                            else
                                dr[SScheduleInpurColumns.PROCESS_ID] = iTaskID;

                            dr[SScheduleInpurColumns.RULE_SET_ID] = iRuleSetIdVal;
                            oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_SET_REMOVE].Rows.Add(dr);
                        }

                        if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0)
                        {
                            // Only rows flagged 'A' are copied, and each task in the loop receives
                            // its own copy of every such rule: with 3 tasks and 4 'A' rules, 12
                            // create rows are queued.
                            drRules = oDsRules.Tables[0].Select("ROW_STATUS = 'A'");
                            
                            if (drRules != null && drRules.Length > 0)
                            {
                                row_j = 0;

                                for (; row_j < drRules.Length; row_j++)
                                {
                                    dr = oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_CREATE].NewRow();
                                    if(iTaskProcessID>0)
                                        dr[SScheduleInpurColumns.PROCESS_ID] = iTaskProcessID;
                                    else
                                        dr[SScheduleInpurColumns.PROCESS_ID] = iTaskID;
                                  
                                    dr[SScheduleInpurColumns.RULE_ID] = drRules[row_j]["RULE_ID"];
                                    dr[SScheduleInpurColumns.SL_NO] = drRules[row_j]["SL_NO"];
                                    dr[SScheduleInpurColumns.RULE_TYPE] = drRules[row_j]["RULE_TYPE"];
                                    dr[SScheduleInpurColumns.RULE_DESCRIPTION] = drRules[row_j]["RULE_DESCRIPTION"].ToString();

                                    // The column is addressed by the literal name
                                    // COMPLEATION_PERCENTAGE, so that spelling must exist in both
                                    // oDsRules and INPUT_RULE_CREATE, or the assignment throws.
                                    dr["COMPLEATION_PERCENTAGE"] = drRules[row_j]["COMPLEATION_PERCENTAGE"];
                                    dr[SScheduleInpurColumns.FORECAST_FINISH_DATE] = drRules[row_j]["FORECAST_FINISH_DATE"];
                                    dr[SScheduleInpurColumns.PLAN_FINISH_DATE] = drRules[row_j]["PLAN_FINISH_DATE"];
                                    dr[SScheduleInpurColumns.ACT_FINISH_DATE] = drRules[row_j]["ACT_FINISH_DATE"];

                                    oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_CREATE].Rows.Add(dr);

                                }
                            }

                        }
                    }
                    else if (iRuleSetIdVal != -1 && iRuleSetIdVal == iRulesetid)
                    {
                        // When the task keeps the same rule set, only its existing rules of
                        // RULE_TYPE 0 are refreshed. Each is refreshed from the oDsRules row with
                        // the same RULE_ID, whatever that row's ROW_STATUS.
                        if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0)
                        {                           

                            if (dsExistingRules != null && dsExistingRules.Tables.Count > 0 && dsExistingRules.Tables[0].Rows.Count > 0)
                            {
                                // Filters the merged existing rules by task; with no match, no
                                // update rows are queued for this task.
                                drRules = dsExistingRules.Tables[0].Select("TASK_ID=" + iTaskID + " AND RULE_TYPE = 0");
                                if (drRules != null && drRules.Length > 0)
                                {
                                    row_j = 0;

                                    for (; row_j < drRules.Length; row_j++)
                                    {
                                        // Convert.ToInt32 throws on an empty or non-numeric
                                        // RULE_ID; the exception ends the whole loop through the
                                        // outer catch and leaves the rows queued so far. Several
                                        // oDsRules rows with the same RULE_ID each give one update
                                        // row.
                                        drRuleSets = oDsRules.Tables[0].Select("RULE_ID =" + Convert.ToInt32(drRules[row_j]["RULE_ID"].ToString()));

                                        i = 0;
                                        for (; i < drRuleSets.Length; i++)
                                        {

                                            // One update row per matching rules row, with
                                            // PROCESS_ID chosen the same way as for the remove and
                                            // create rows.
                                            dr = oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_UPDATE].NewRow();
                                            if(iTaskProcessID>0)
                                                dr[SScheduleInpurColumns.PROCESS_ID] = iTaskProcessID;
                                            else
                                                dr[SScheduleInpurColumns.PROCESS_ID] = iTaskID;
                                            
                                            // Each column is copied only when its text is
                                            // non-empty. DBNull or empty source values therefore
                                            // leave the new row's column at its initial value
                                            // instead of overwriting it.
                                            if (drRuleSets[i][SScheduleInpurColumns.RULE_ID].ToString().Length > 0)
                                                dr[SScheduleInpurColumns.RULE_ID] = drRuleSets[i][SScheduleInpurColumns.RULE_ID];

                                            if (drRuleSets[i][SScheduleInpurColumns.SL_NO].ToString().Length > 0)
                                                dr[SScheduleInpurColumns.SL_NO] = drRuleSets[i][SScheduleInpurColumns.SL_NO];


                                            if (drRuleSets[i][SScheduleInpurColumns.RULE_DESCRIPTION].ToString().Length > 0)
                                                dr[SScheduleInpurColumns.RULE_DESCRIPTION] = drRuleSets[i][SScheduleInpurColumns.RULE_DESCRIPTION];

                                            if (drRuleSets[i]["COMPLEATION_PERCENTAGE"].ToString().Length > 0)
                                                dr["COMPLEATION_PERCENTAGE"] = drRuleSets[i]["COMPLEATION_PERCENTAGE"];

                                            if (drRuleSets[i][SScheduleInpurColumns.FORECAST_FINISH_DATE].ToString().Length > 0)
                                                dr[SScheduleInpurColumns.FORECAST_FINISH_DATE] = drRuleSets[i][SScheduleInpurColumns.FORECAST_FINISH_DATE];

                                            if (drRuleSets[i][SScheduleInpurColumns.PLAN_FINISH_DATE].ToString().Length > 0)
                                                dr[SScheduleInpurColumns.PLAN_FINISH_DATE] = drRuleSets[i][SScheduleInpurColumns.PLAN_FINISH_DATE];

                                            if (drRuleSets[i][SScheduleInpurColumns.ACT_FINISH_DATE].ToString().Length > 0)
                                                dr[SScheduleInpurColumns.ACT_FINISH_DATE] = drRuleSets[i][SScheduleInpurColumns.ACT_FINISH_DATE];

                                            if (drRuleSets[i][SScheduleInpurColumns.RULE_TEXT].ToString().Length > 0)
                                                dr[SScheduleInpurColumns.RULE_TEXT] = drRuleSets[i][SScheduleInpurColumns.RULE_TEXT];

                                            if (drRuleSets[i][SScheduleInpurColumns.WF_TEAM_ID].ToString().Length > 0)
                                                dr[SScheduleInpurColumns.WF_TEAM_ID] = drRuleSets[i][SScheduleInpurColumns.WF_TEAM_ID];

                                            if (drRuleSets[i][SScheduleInpurColumns.STAGE_NAME].ToString().Length > 0)
                                                dr[SScheduleInpurColumns.STAGE_NAME] = drRuleSets[i][SScheduleInpurColumns.STAGE_NAME];

                                            if (drRuleSets[i][SScheduleInpurColumns.STATUS_CODE].ToString().Length > 0)
                                                dr[SScheduleInpurColumns.STATUS_CODE] = drRuleSets[i][SScheduleInpurColumns.STATUS_CODE];

                                            if (drRuleSets[i][SScheduleInpurColumns.APP_STAT_CODE].ToString().Length > 0)
                                                dr[SScheduleInpurColumns.APP_STAT_CODE] = drRuleSets[i][SScheduleInpurColumns.APP_STAT_CODE];

                                            if (drRuleSets[i][SScheduleInpurColumns.INTR_STAT_CODE].ToString().Length > 0)
                                                dr[SScheduleInpurColumns.INTR_STAT_CODE] = drRuleSets[i][SScheduleInpurColumns.INTR_STAT_CODE];

                                            if (drRuleSets[i][SScheduleInpurColumns.USER_REV_NO].ToString().Length > 0)
                                                dr[SScheduleInpurColumns.USER_REV_NO] = drRuleSets[i][SScheduleInpurColumns.USER_REV_NO];

                                            oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_UPDATE].Rows.Add(dr);
                                        }
                                    }
                                }
                            }
                            
                            
                        }
                    }
                    // Fetches the current date once per task. A return other than 1 throws with
                    // sErr, which the outer catch shows and which stops the remaining tasks. The
                    // value is used only as the fallback finish date below.
                    var strCalDate = String.Empty;
                    if (oWBSFunctions.GetDate(ref strCalDate, ref sErr) != 1)
                        throw new Exception(sErr);

                    // Tasks that had no rule set (-1) skip this step.
                    if (iRuleSetIdVal > 0)
                    {

                        // Runs when the task's rule set is being replaced. It adds or updates a
                        // RULE_TYPE 1 rule that records the progress already reached by finished
                        // RULE_TYPE 0 rules of the current revision.
                        if (iRulesetid != iRuleSetIdVal || (iRulesetid == iRuleSetIdVal && blnInvalidRulesetId))
                        {
                            if (dsExistingRules != null && dsExistingRules.Tables.Count > 0 && dsExistingRules.Tables[0].Rows.Count > 0)
                            {
                                // MAX ignores null cells; when no finished rule matches, Compute
                                // gives DBNull and TryParse sets zero. The filters include
                                // TASK_REV_NO, so rules of other revisions do not count.
                                decimal.TryParse(dsExistingRules.Tables[0].Compute("MAX(COMPLETION_PERCENTAGE)", "ACT_FINISH_DATE IS NOT NULL AND RULE_TYPE = 0 AND TASK_ID=" + iTaskID + " AND TASK_REV_NO=" + iTaskrevNo).ToString(), out mdec_ActualCompletionPercentageTask_NEW);
                                decimal.TryParse(dsExistingRules.Tables[0].Compute("MAX(COMPLETION_PERCENTAGE)", "ACT_FINISH_DATE IS NOT NULL AND RULE_TYPE = 1 AND TASK_ID=" + iTaskID + " AND TASK_REV_NO=" + iTaskrevNo).ToString(), out mdec_ActualCompletionPercentageMilestone_NEW);
                                // Needs some finished RULE_TYPE 0 progress that is not below the
                                // RULE_TYPE 1 progress. With finished type-0 rules at 40 and 60
                                // and a type-1 rule at 50, 60 >= 50 and the step runs; with a
                                // type-1 rule at 80, it is skipped.
                                if (mdec_ActualCompletionPercentageTask_NEW > decimal.Zero && mdec_ActualCompletionPercentageTask_NEW >= mdec_ActualCompletionPercentageMilestone_NEW)
                                {
                                    // Takes the latest finish date among type-0 rules at exactly
                                    // that percentage; the percentage is written into the filter
                                    // text.
                                    var strACTFinishDate = dsExistingRules.Tables[0].Compute("MAX(ACT_FINISH_DATE)", "COMPLETION_PERCENTAGE = " + mdec_ActualCompletionPercentageTask_NEW + " AND RULE_TYPE = 0 AND TASK_ID=" + iTaskID + " AND TASK_REV_NO=" + iTaskrevNo).ToString();

                                    // A found date is written in a 24-hour en-US format with an
                                    // abbreviated month name. The fallback from strCalDate uses
                                    // the 12-hour form with an AM/PM marker, so the two strings
                                    // differ in shape.
                                    if (strACTFinishDate.Trim().Length > 0)
                                        strACTFinishDate = Convert.ToDateTime(strACTFinishDate).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                    else
                                    {
                                        if (oWBSFunctions != null)
                                            strACTFinishDate = Convert.ToDateTime(strCalDate).ToString("yyyy/MMM/dd hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
                                    }

                                    var slno = 0;

                                    // Next serial number after the task's highest RULE_TYPE 1
                                    // rule; with none, Compute gives DBNull, slno stays 0 and
                                    // becomes 1.
                                    int.TryParse(dsExistingRules.Tables[0].Compute("MAX(SL_NO)", " RULE_TYPE=1 AND TASK_ID = " + iTaskID + " AND TASK_REV_NO = " + iTaskrevNo).ToString(), out slno);
                                    slno++;

                                    // Looks for a RULE_TYPE 1 rule already at this percentage
                                    // whose finish date is the formatted text built above, null or
                                    // empty. A match is updated; otherwise a new rule is created.
                                    drRulesForRemove = dsExistingRules.Tables[0].Select("COMPLETION_PERCENTAGE=" + mdec_ActualCompletionPercentageTask_NEW + " AND RULE_TYPE = 1 AND TASK_ID = " + iTaskID + " AND TASK_REV_NO = " + iTaskrevNo + " AND (ACT_FINISH_DATE = '" + strACTFinishDate + "' OR ACT_FINISH_DATE IS NULL OR ACT_FINISH_DATE = '')");
                                    if (drRulesForRemove == null || drRulesForRemove.Length == 0)
                                    {
                                        // A new rule gets RULE_ID 0, the next serial number and a
                                        // description made of Rule plus that number, quote
                                        // characters included; for slno 3, the stored text is
                                        // 'Rule3' with the quotes.
                                        dr = oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_CREATE].NewRow();
                                        if (iTaskProcessID > 0)
                                            dr[SScheduleInpurColumns.PROCESS_ID] = iTaskProcessID;
                                        else
                                            dr[SScheduleInpurColumns.PROCESS_ID] = iTaskID;

                                        dr[SScheduleInpurColumns.RULE_ID] = 0;
                                        dr[SScheduleInpurColumns.SL_NO] = slno;
                                        dr[SScheduleInpurColumns.RULE_TYPE] = 1;
                                        dr[SScheduleInpurColumns.RULE_DESCRIPTION] = "'Rule" + slno + "'";

                                        dr["COMPLEATION_PERCENTAGE"] = mdec_ActualCompletionPercentageTask_NEW;
                                        dr[SScheduleInpurColumns.FORECAST_FINISH_DATE] = null;
                                        dr[SScheduleInpurColumns.PLAN_FINISH_DATE] = null;
                                        dr[SScheduleInpurColumns.ACT_FINISH_DATE] = strACTFinishDate;

                                        oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_CREATE].Rows.Add(dr);
                                    }
                                    else
                                    {
                                        // Only RULE_ID and ACT_FINISH_DATE are set on the update
                                        // row, both taken from the first matching rule; any
                                        // further matches are left alone.
                                        dr = oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_UPDATE].NewRow();
                                        if (iTaskProcessID > 0)
                                            dr[SScheduleInpurColumns.PROCESS_ID] = iTaskProcessID;
                                        else
                                            dr[SScheduleInpurColumns.PROCESS_ID] = iTaskID;

                                        if (drRulesForRemove[0][SScheduleInpurColumns.RULE_ID].ToString().Length > 0)
                                            dr[SScheduleInpurColumns.RULE_ID] = drRulesForRemove[0][SScheduleInpurColumns.RULE_ID];

                                        if (strACTFinishDate.Length > 0)
                                            dr[SScheduleInpurColumns.ACT_FINISH_DATE] = strACTFinishDate;

                                        oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_UPDATE].Rows.Add(dr);
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, including the GetDate failure above, ends up here; rows already
                // added to oDsTaskSchema_Nucleus are not removed.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                drRules = null;
                dtTaskForMU = null;
                dr = null;
                drRuleSets = null;
                drRulesSelected = null;
                drRulesForRemove = null;
            }
        }

        #endregion


        #region "Rule Set [OLD]"

        /// <summary>
        /// Queues rule requests in oDsTaskSchema_Nucleus from the ROW_STATUS flags of
        /// oDsRules.Tables[0]. iOperation 0 queues a create for each 'A' row. iOperation 1 either
        /// seeds INPUT_MAIN for a multiple update, or, for a single task, seeds INPUT_MAIN and
        /// queues removes for 'D', updates for 'U' and creates for 'A' rows. Any other value does
        /// nothing. Every rule row built here carries PROCESS_ID 1.
        /// </summary>
        private void ManageTaskRulesNewOld(int iOperation)
        {
            DataRow[] dr;
            DataRow dr1;
            int iCnt;
            int iProcessId;
            int i = 0;

            try
            {
                // With no rule rows at all the method returns before either operation, so in that
                // case INPUT_MAIN is not seeded either.
                if (oDsRules == null || oDsRules.Tables.Count == 0 || oDsRules.Tables[0].Rows.Count == 0)
                    return;

                if (iOperation == 0)
                {
                    // Operation 0 only creates; rows with other flags are ignored.
                    dr = oDsRules.Tables[0].Select("ROW_STATUS = 'A'");
                    if (dr != null && dr.Length > 0)
                    {
                        iProcessId = 1;
                        i = 0;
                        for (; i < dr.Length; i++)
                        {
                            dr1 = oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_CREATE].NewRow();
                            dr1[SScheduleInpurColumns.PROCESS_ID] = 1;
                            dr1[SScheduleInpurColumns.RULE_ID] = dr[i][SScheduleInpurColumns.RULE_ID];
                            dr1[SScheduleInpurColumns.SL_NO] = dr[i][SScheduleInpurColumns.SL_NO];
                            dr1[SScheduleInpurColumns.RULE_TYPE] = dr[i][SScheduleInpurColumns.RULE_TYPE];
                            dr1[SScheduleInpurColumns.RULE_DESCRIPTION] = dr[i][SScheduleInpurColumns.RULE_DESCRIPTION];

                            // Reads and writes the literal column COMPLETION_PERCENTAGE, so this
                            // name must exist in both oDsRules and INPUT_RULE_CREATE for operation
                            // 0 to succeed.
                            dr1["COMPLETION_PERCENTAGE"] = dr[i]["COMPLETION_PERCENTAGE"];
                            dr1[SScheduleInpurColumns.FORECAST_FINISH_DATE] = dr[i][SScheduleInpurColumns.FORECAST_FINISH_DATE];
                            dr1[SScheduleInpurColumns.PLAN_FINISH_DATE] = dr[i][SScheduleInpurColumns.PLAN_FINISH_DATE];
                            dr1[SScheduleInpurColumns.ACT_FINISH_DATE] = dr[i][SScheduleInpurColumns.ACT_FINISH_DATE];

                            iProcessId++;
                            oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_CREATE].Rows.Add(dr1);
                        }
                    }
                }
                else if (iOperation == 1)
                {
                    // In a multiple update, this branch queues no rule rows: it only prepares
                    // INPUT_MAIN and commits the tree-list editor.
                    if (bMultiple_Update == true)
                    {
                        // INPUT_MAIN is seeded only when empty, numbering tasks 1, 2, 3 in the
                        // order of oDtTaskForMU. CollectRuleSetforNucluesOld later reads
                        // PROCESS_ID from these rows by TASK_ID. Convert.ToInt32 throws on an
                        // empty TASK_ID.
                        if (oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_MAIN].Rows.Count == 0)
                        {
                            if (oDtTaskForMU != null && oDtTaskForMU.Rows.Count > 0)
                            {
                                iProcessId = 1;
                                iCnt = 0;
                                for (; iCnt < oDtTaskForMU.Rows.Count; iCnt++)
                                {
                                    dr1 = oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_MAIN].NewRow();
                                    dr1[SScheduleInpurColumns.PROCESS_ID] = iProcessId;
                                    dr1[SScheduleInpurColumns.TASK_ID] = Convert.ToInt32(oDtTaskForMU.Rows[iCnt][SScheduleInpurColumns.TASK_ID].ToString());
                                    oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_MAIN].Rows.Add(dr1);
                                    iProcessId++;
                                }
                            }
                        }

         

                        // A cmbRuleSet SelectedIndex of 0 or below, or no rule rows, returns
                        // before the editor is committed.
                        if (cmbRuleSet.SelectedIndex <= 0 || oDsRules == null || oDsRules.Tables.Count == 0 || oDsRules.Tables[0].Rows.Count == 0)
                            return;

                        // PostEditor pushes any value still open in the tree list's active cell
                        // editor into its data source.
                        xtlRuleSet.PostEditor();
                    }
                    else
                    {
                        
                        // For a single task, one INPUT_MAIN row with PROCESS_ID 1 and iTask_ID is
                        // added only if the table is empty. This matches the PROCESS_ID 1 used by
                        // all rule rows below.
                        if (oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_MAIN].Rows.Count == 0)
                        {
                            dr1 = oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_MAIN].NewRow();
                            dr1[SScheduleInpurColumns.PROCESS_ID] = 1;
                            dr1[SScheduleInpurColumns.TASK_ID] = iTask_ID;
                            oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_MAIN].Rows.Add(dr1);
                        }


                        // Each 'D' row yields a rule remove. Then one rule-set remove is added
                        // using RULE_SET_ID of the first 'D' row, so any deleted rule also queues
                        // removal of its set. Convert.ToInt32 throws if either id is empty.
                        dr = oDsRules.Tables[0].Select("ROW_STATUS = 'D'");
                        if (dr != null && dr.Length > 0)
                        {
                            iProcessId = 1;
                            i = 0;
                            for (; i < dr.Length; i++)
                            {
                                dr1 = oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_REMOVE].NewRow();
                                dr1[SScheduleInpurColumns.PROCESS_ID] = 1;
                                dr1[SScheduleInpurColumns.RULE_ID] = Convert.ToInt32(dr[i][SScheduleInpurColumns.RULE_ID].ToString());
                                iProcessId++;
                                oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_REMOVE].Rows.Add(dr1);
                            }
                            dr1 = oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_SET_REMOVE].NewRow();
                            dr1[SScheduleInpurColumns.PROCESS_ID] = 1;
                            dr1[SScheduleInpurColumns.RULE_SET_ID] = Convert.ToInt32(dr[0][SScheduleInpurColumns.RULE_SET_ID].ToString());
                            oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_SET_REMOVE].Rows.Add(dr1);
                        }

                        //Perform updates on table
                        dr = oDsRules.Tables[0].Select("ROW_STATUS = 'U'");
                        // Columns are copied only when their text is non-empty, so null source
                        // cells leave the request column at its initial value; RULE_TEXT and
                        // WF_TEAM_ID are passed as strings.
                        if (dr != null && dr.Length > 0)
                        {
                            iProcessId = 1;
                            i = 0;
                            for (; i < dr.Length; i++)
                            {
                                dr1 = oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_UPDATE].NewRow();
                                dr1[SScheduleInpurColumns.PROCESS_ID] = 1;
                                if (dr[i][SScheduleInpurColumns.RULE_ID].ToString().Length > 0)
                                    dr1[SScheduleInpurColumns.RULE_ID] = dr[i][SScheduleInpurColumns.RULE_ID];

                                if (dr[i][SScheduleInpurColumns.SL_NO].ToString().Length > 0)
                                    dr1[SScheduleInpurColumns.SL_NO] = dr[i][SScheduleInpurColumns.SL_NO];


                                if (dr[i][SScheduleInpurColumns.RULE_DESCRIPTION].ToString().Length > 0)
                                    dr1[SScheduleInpurColumns.RULE_DESCRIPTION] = dr[i][SScheduleInpurColumns.RULE_DESCRIPTION];

                                if (dr[i]["COMPLEATION_PERCENTAGE"].ToString().Length > 0)
                                    dr1["COMPLEATION_PERCENTAGE"] = dr[i]["COMPLEATION_PERCENTAGE"];

                                if (dr[i][SScheduleInpurColumns.FORECAST_FINISH_DATE].ToString().Length > 0)
                                    dr1[SScheduleInpurColumns.FORECAST_FINISH_DATE] = dr[i][SScheduleInpurColumns.FORECAST_FINISH_DATE];

                                if (dr[i][SScheduleInpurColumns.PLAN_FINISH_DATE].ToString().Length > 0)
                                    dr1[SScheduleInpurColumns.PLAN_FINISH_DATE] = dr[i][SScheduleInpurColumns.PLAN_FINISH_DATE];

                                if (dr[i][SScheduleInpurColumns.ACT_FINISH_DATE].ToString().Length > 0)
                                    dr1[SScheduleInpurColumns.ACT_FINISH_DATE] = dr[i][SScheduleInpurColumns.ACT_FINISH_DATE];

                                if (dr[i][SScheduleInpurColumns.RULE_TEXT].ToString().Length > 0)
                                    dr1[SScheduleInpurColumns.RULE_TEXT] = dr[i][SScheduleInpurColumns.RULE_TEXT].ToString();

                                if (dr[i][SScheduleInpurColumns.WF_TEAM_ID].ToString().Length > 0)
                                    dr1[SScheduleInpurColumns.WF_TEAM_ID] = dr[i][SScheduleInpurColumns.WF_TEAM_ID].ToString();

                                if (dr[i][SScheduleInpurColumns.STAGE_NAME].ToString().Length > 0)
                                    dr1[SScheduleInpurColumns.STAGE_NAME] = dr[i][SScheduleInpurColumns.STAGE_NAME];

                                if (dr[i][SScheduleInpurColumns.STATUS_CODE].ToString().Length > 0)
                                    dr1[SScheduleInpurColumns.STATUS_CODE] = dr[i][SScheduleInpurColumns.STATUS_CODE];

                                if (dr[i][SScheduleInpurColumns.APP_STAT_CODE].ToString().Length > 0)
                                    dr1[SScheduleInpurColumns.APP_STAT_CODE] = dr[i][SScheduleInpurColumns.APP_STAT_CODE];

                                if (dr[i][SScheduleInpurColumns.INTR_STAT_CODE].ToString().Length > 0)
                                    dr1[SScheduleInpurColumns.INTR_STAT_CODE] = dr[i][SScheduleInpurColumns.INTR_STAT_CODE];


                                if (dr[i][SScheduleInpurColumns.USER_REV_NO].ToString().Length > 0)
                                    dr1[SScheduleInpurColumns.USER_REV_NO] = dr[i][SScheduleInpurColumns.USER_REV_NO];

                                iProcessId++;
                                oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_UPDATE].Rows.Add(dr1);
                            }
                        }
                        //If added---inserting to INPUT_RULE_CREATE
                        dr = oDsRules.Tables[0].Select("ROW_STATUS = 'A'");
                        // Each 'A' row is copied in full, nulls included, with the completion
                        // value read from the literal column COMPLEATION_PERCENTAGE.
                        if (dr != null && dr.Length > 0)
                        {
                            iProcessId = 1;
                            i = 0;
                            for (; i < dr.Length; i++)
                            {
                                dr1 = oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_CREATE].NewRow();
                                dr1[SScheduleInpurColumns.PROCESS_ID] = 1;
                                dr1[SScheduleInpurColumns.RULE_ID] = dr[i][SScheduleInpurColumns.RULE_ID];
                                dr1[SScheduleInpurColumns.SL_NO] = dr[i][SScheduleInpurColumns.SL_NO];
                                dr1[SScheduleInpurColumns.RULE_TYPE] = dr[i][SScheduleInpurColumns.RULE_TYPE];
                                dr1[SScheduleInpurColumns.RULE_DESCRIPTION] = dr[i][SScheduleInpurColumns.RULE_DESCRIPTION];
                                dr1["COMPLEATION_PERCENTAGE"] = dr[i]["COMPLEATION_PERCENTAGE"];
                                dr1[SScheduleInpurColumns.FORECAST_FINISH_DATE] = dr[i][SScheduleInpurColumns.FORECAST_FINISH_DATE];
                                dr1[SScheduleInpurColumns.PLAN_FINISH_DATE] = dr[i][SScheduleInpurColumns.PLAN_FINISH_DATE];
                                dr1[SScheduleInpurColumns.ACT_FINISH_DATE] = dr[i][SScheduleInpurColumns.ACT_FINISH_DATE];
                                iProcessId++;
                                oDsTaskSchema_Nucleus.Tables[SDocTableNames.INPUT_RULE_CREATE].Rows.Add(dr1);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported, not rethrown, and rows already queued stay in
                // oDsTaskSchema_Nucleus.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                dr = null;
                dr1 = null;
            }
        }

        #endregion


        #region "Revise Task"

        /// <summary>
        /// Sends a revise request for iTask_ID after a confirmation and a permission check, and
        /// reports any failed tasks from the second table of the returned dataset. On success it
        /// resets the status to 0, raises the revision of a non-parent task and reloads the
        /// details. Every early return still passes through finally, which clears the status text
        /// and restores the cursor.
        /// </summary>
        private void ReviseTask()
        {
            int iDescCol = 0;
            int iRetVal = 0;
            string strMsg = string.Empty;
            string strCaption = string.Empty;
            int iTransaction = 0;
            bool bHeaderEditStatus = false;
            cWorkBreakdownStructure oWorkBreakdownStructure = null;
            DataSet oDsSchema = null;
            DataRow oDr;
            DataSet oDsOut = null;
            cUtilities oUtilities = null;

            try
            {

                // The security helper is stored in the form field before anything else; the status
                // text and wait cursor set here are undone in finally on every exit path.
                oSecurityCSecurity = new WSecurity.CSecurity(ref oTools);
                oTools.Msg("Revising task, please wait...");
                Cursor.Current = Cursors.WaitCursor;

                // The prompt defaults to No (Button2); answering No returns without calling the
                // back end.
                if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_301"), 2100309, false) + "\n\nTask Name : " + txtTaskName.Text, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;
                // The edit permission is checked only after the user has confirmed.
                if (!(b_CanEditWbs))
                {
                    MessageBox.Show(sDenyWbsEditMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                oWorkBreakdownStructure = new cWorkBreakdownStructure(ref oTools);
                oDsSchema = new DataSet();
                // A fresh schema is requested for each revise, so the request holds only the row
                // built below.
                if (oWorkBreakdownStructure.GetSchemaReviseTask(ref oDsSchema, ref strMsg) != Shared.NucleusEnumerators.ReturnCode_Nucleus.ReturnSuccess)
                {
                    MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                oDr = oDsSchema.Tables[SDocTableNames.INPUT_MAIN].NewRow();
                oDr[SScheduleInpurColumns.PROCESS_ID] = 1;
                oDr[SScheduleInpurColumns.TASK_ID] = iTask_ID;

                // When chkEditActualDates is checked, NEED_TO_REVISE_CHILD is set to 0; otherwise
                // the column keeps whatever value NewRow gave it.
                if(chkEditActualDates.Checked)
                {
                    oDr[SScheduleInpurColumns.NEED_TO_REVISE_CHILD] = 0;
                }


                oDsSchema.Tables[SDocTableNames.INPUT_MAIN].Rows.Add(oDr);

                // AcceptChanges marks the new row as unchanged before the dataset is passed by
                // ref. Afterwards, Tables[1] of the same variable is read as the failure list.
                oDsSchema.AcceptChanges();
                Shared.NucleusEnumerators.ReturnCode_Nucleus eRetVal = Shared.NucleusEnumerators.ReturnCode_Nucleus.ReturnFail;
                eRetVal = oWorkBreakdownStructure.ReviseTask(ref oDsSchema, ref strMsg);
                oUtilities = new cUtilities(ref oTools);
                // A failure with more than one row in Tables[1] is shown as a list. The test is >
                // 1, so a failure with exactly one such row goes on to the branches below.
                if (eRetVal == Shared.NucleusEnumerators.ReturnCode_Nucleus.ReturnFail && oDsSchema != null && oDsSchema.Tables.Count > 1 &&
                    oDsSchema.Tables[1].Rows.Count > 1)
                {
                    oDsOut = new DataSet();
                    oDsOut.Merge(oDsSchema.Tables[1]);
                    strCaption = "Revise operation failed for the following tasks";
                    // CreateErrorTable returns -1 with a message when it cannot build the list;
                    // that message is shown instead.
                    iDescCol = oUtilities.CreateErrorTable(ref oDsOut, ref strMsg);
                    if (iDescCol == -1 && strMsg.Length > 0)
                    {
                        MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    if (oDsOut != null && oDsOut.Tables.Count > 0 && oDsOut.Tables[0].Rows.Count > 0)
                    {
                        oUtilities.ShowHelpWindow(oDsOut, strCaption, 0, ref iRetVal);
                    }
                    return;
                }
                else if (eRetVal == Shared.NucleusEnumerators.ReturnCode_Nucleus.ReturnPartialSuccess && oDsSchema != null && oDsSchema.Tables.Count > 1 &&
                    oDsSchema.Tables[1].Rows.Count > 0)
                {
                    // Partial success with any failure rows shows the same kind of list under a
                    // different caption and also returns, so the form is not updated for the tasks
                    // that did succeed.
                    oDsOut = new DataSet();
                    oDsOut.Merge(oDsSchema.Tables[1]);
                    strCaption = "operation failed for the following tasks.";
                    iDescCol = oUtilities.CreateErrorTable(ref oDsOut, ref strMsg);
                    if (iDescCol == -1 && strMsg.Length > 0)
                    {
                        MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    if (oDsOut != null && oDsOut.Tables.Count > 0 && oDsOut.Tables[0].Rows.Count > 0)
                    {
                        oUtilities.ShowHelpWindow(oDsOut, strCaption, 0, ref iRetVal);
                    }
                    return;
                }
                else if (eRetVal == Shared.NucleusEnumerators.ReturnCode_Nucleus.ReturnFail && strMsg.Length > 0)
                {
                    // A failure with a message but no failure list is shown as information. Any
                    // other outcome, including a failure without a message, continues to the
                    // success handling below.
                    MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // bHeaderEditStatus is a local set to false above, so this block runs on every
                // revise that gets this far.
                if (bHeaderEditStatus == false)
                {
                    // For status 4, the actual start and finish dates, both manual and computed,
                    // are cleared in the first row of oDsScheduledDetails. Their grid columns are
                    // locked and nbiComplete is disabled. An empty oDsScheduledDetails table would
                    // throw here and end in the catch.
                    if (iTaskStatus == 4)
                    {
                        gvScheduleGen.Columns["ACT_START_DATE"].OptionsColumn.AllowEdit = false;
                        gvScheduleGen.Columns["ACT_FINISH_DATE"].OptionsColumn.AllowEdit = false;
                        oDsScheduledDetails.Tables[0].Rows[0][SScheduleInpurColumns.ACT_START_DATE_MANUAL] = DBNull.Value;
                        oDsScheduledDetails.Tables[0].Rows[0][SScheduleInpurColumns.ACT_FINISH_DATE_MANUAL] = DBNull.Value;
                        oDsScheduledDetails.Tables[0].Rows[0][SScheduleInpurColumns.ACT_START_DATE] = DBNull.Value;
                        oDsScheduledDetails.Tables[0].Rows[0][SScheduleInpurColumns.ACT_FINISH_DATE] = DBNull.Value;
                        gcSchedule.RefreshDataSource();
                        nbiComplete.Enabled = false;
                    }

                    // The status is reset to 0 in the task row and in iTaskStatus, and iTaskStatus
                    // is set before TaskStatusCaption is called for the caption value.
                    oDrTaskRow[TaskConstants.STATUS] = 0;
                    iTaskStatus = 0;
                    SetValue(TaskConstants.STATUS, UICustomizationDSColumns.KEY_FIELD.ToString(), iTaskStatus, ref sUICErr);
                    SetValue(TaskConstants.STATUS, UICustomizationDSColumns.VALUE.ToString(), TaskStatusCaption(), ref sUICErr);
                    // Only a non-parent task gets its revision raised here, for example from 2 to
                    // 3. The new value is written to the UI and read back into iTaskRevNo, which
                    // keeps its old value when the read-back is empty or not a number.
                    if (bIsParentTask == false)
                    {
                        oDrTaskRow[TaskConstants.TASK_REVNO] = Convert.ToInt32(oDrTaskRow[TaskConstants.TASK_REVNO]) + 1;
                        SetValue(TaskConstants.TASK_REVNO, UICustomizationDSColumns.VALUE.ToString(), oDrTaskRow[TaskConstants.TASK_REVNO].ToString(), ref sUICErr);
                        if (GetValue(TaskConstants.TASK_REVNO, UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString().Length > 0)
                            Int32.TryParse(GetValue(TaskConstants.TASK_REVNO, UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString(), out iTaskRevNo);
                    }
                    bHeaderEditStatus = true;
                }
                // Accepts pending changes in oDsTasks, so the values set above become the baseline
                // rather than pending edits.
                if (oDsTasks != null)
                    oDsTasks.AcceptChanges();


                EnableDisableButtonsOnRevise();

                // iDateModified and bRevised record that a revise happened; LoadDetails reloads
                // the form after the user dismisses the success message.
                iDateModified = 1;
                bRevised = true;
                MessageBox.Show(MsgManager.GetMessage("M_3727"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                LoadDetails();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Runs on every exit, including the early returns after the prompt and the error
                // windows.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                oWorkBreakdownStructure = null;
                oUtilities = null;
                oDsOut = null;
            }
        }

        #endregion
    }
}
