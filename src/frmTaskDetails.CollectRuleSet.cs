/*
 * Builds rule-set change rows in the caller's nucleus schema DataSet for the tasks listed in
 * oDtTaskForMU. It first reads each task's stored rule set from WBS_TASK_RULE_SET and writes it
 * back into oDtTaskForMU, then compares each task's rule set with iRulesetid. A task whose rule
 * set differs, or that has none, gets a removal row for its old set (if any) and one create row
 * per active rule in oDsRules. A task already on iRulesetid instead gets update rows for its
 * existing type-0 rules, taking values from the matching RULE_ID rows in oDsRules.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using Shared;
using EPACE_Core;
using RPC;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using System.Linq;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using EPCBL;
using DevExpress.XtraTreeList.Nodes;
using WMSg;

namespace WorkBreakdown
{
	public partial class frmTaskDetails : System.Windows.Forms.Form
	{
        /// <summary>
        /// Adds rows to the INPUT_RULE_SET_REMOVE, INPUT_RULE_CREATE and INPUT_RULE_UPDATE tables
        /// and reads INPUT_MAIN, so those tables must already exist in roDsSchema_Nucleus. Any
        /// exception ends the method with a message box, and rows added up to that point stay in
        /// the caller's DataSet.
        /// </summary>
        void CollectRuleSetforNuclues(ref DataSet roDsSchema_Nucleus)
        {
            int iPP_ID = 0, i, j, k;
            DataRow[] oDrsRuleSet = null;
            DataTable oDt = new DataTable();
            DataRow oDr = null;
            DataRow[] oDrsInputMain;
            DataRow[] oDrsRuleUpdate, oDrsRuleDelete;
            int iTaskRuleSetId;
            int iTaskId;
            int iTaskRevNo;

            try
            {
                if (oDtTaskForMU == null || oDtTaskForMU.Rows.Count == 0) return;

                string sTaskIDs = string.Empty;
                string[] sQuery = new string[1];
                DataSet oDs = new DataSet();
                #region Get Prior Ruleset of tast
                // Builds a comma-separated ID list for the IN clause and skips IDs that do not
                // parse as long; for example, task IDs 12, "x" and 7 give "12,7". The invariant
                // culture keeps digits free of group separators.
                for (int l = 0; l < oDtTaskForMU.Rows.Count; l++)
                {
                    long lTaskId;
                    if (!long.TryParse(oDtTaskForMU.Rows[l]["TASK_ID"].ToString(), out lTaskId)) continue;
                    if (sTaskIDs.Length > 0) sTaskIDs = sTaskIDs + "," + lTaskId.ToString(CultureInfo.InvariantCulture);
                    else sTaskIDs = lTaskId.ToString(CultureInfo.InvariantCulture);
                }
                // With no valid IDs the query is skipped, oDs stays empty and the copy-back block
                // below does nothing.
                if (sTaskIDs.Length > 0)
                {
                    sQuery[0] = "*, SELECT TASK_ID,RULE_SET_ID FROM WBS_TASK_RULE_SET WHERE TASK_ID IN ( " + sTaskIDs + ")";
                    oTools.GetData(oTools.Native, sQuery, ref oDs, ref sErr);
                }

                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    DataRow[] dtTask = null;
                    for (int i1 = 0; i1 < oDs.Tables[0].Rows.Count; i1++)
                    {
                        if (oDs.Tables[0].Rows[i1]["TASK_ID"].ToString().Length > 0)
                        {
                            // Only the first oDtTaskForMU row matching the returned TASK_ID
                            // receives the value; rows with an empty RULE_SET_ID leave the task
                            // row untouched.
                            dtTask = oDtTaskForMU.Select("TASK_ID =" + Convert.ToInt32(oDs.Tables[0].Rows[i1]["TASK_ID"].ToString()));
                            if (dtTask != null && dtTask.Length > 0 && oDs.Tables[0].Rows[i1]["RULE_SET_ID"].ToString().Length > 0)
                            {
                                // The value written here is what the MAX(RULE_SET_ID) lookup in
                                // the task loop reads, so this block must run before that loop.
                                dtTask[0]["RULE_SET_ID"] = oDs.Tables[0].Rows[i1]["RULE_SET_ID"];
                            }
                        }
                    }
                }
                #endregion 
                DataSet oDsT = new DataSet();
                #region Existing Rules
                // Merging into an empty DataSet makes EXISTING_RULES the first table of oDsT,
                // which the update branch reads as Tables[0].
                if (oDsGenoInfo != null && oDsGenoInfo.Tables.Count > 0 && oDsGenoInfo.Tables.Contains("EXISTING_RULES"))
                    oDsT.Merge(oDsGenoInfo.Tables["EXISTING_RULES"]);
                #endregion

                for (j = 0; j < oDtTaskForMU.Rows.Count; j++)
                {
                    int.TryParse(oDtTaskForMU.Rows[j]["TASK_ID"].ToString(), out iTaskId);
                    int.TryParse(oDtTaskForMU.Rows[j]["TASK_REVNO"].ToString(), out iTaskRevNo);

                    // Takes the largest RULE_SET_ID among rows with this task ID. When none is
                    // set, Compute returns DBNull, its text is empty, TryParse leaves 0, and the
                    // next line turns that into -1 to mean "no rule set".
                    int.TryParse(oDtTaskForMU.Compute("MAX(RULE_SET_ID)", "TASK_ID = " + iTaskId).ToString(), out iTaskRuleSetId);
                    if (iTaskRuleSetId == 0) iTaskRuleSetId = -1;
                    // iPP_ID is reset for each task. A task with no INPUT_MAIN row falls back to
                    // its task ID.
                    iPP_ID = 0;
                    // PROCESS_ID comes from the first INPUT_MAIN row of this task, if present.
                    if (roDsSchema_Nucleus != null && roDsSchema_Nucleus.Tables.Count > 0 && roDsSchema_Nucleus.Tables["INPUT_MAIN"].Rows.Count > 0)
                    {
                        oDrsInputMain = roDsSchema_Nucleus.Tables["INPUT_MAIN"].Select("TASK_ID=" + iTaskId);
                        if (oDrsInputMain != null && oDrsInputMain.Length > 0)
                            int.TryParse(oDrsInputMain[0]["PROCESS_ID"].ToString(), out iPP_ID);
                    }

                    // Chooses the branch. For example, a task on set 5 with iRulesetid 8 gets a
                    // removal of set 5 plus create rows; a task at -1 gets only create rows.
                    if (iTaskRuleSetId == -1 || iTaskRuleSetId != iRulesetid)
                    {
                        if (iTaskRuleSetId != -1 && iTaskRuleSetId != iRulesetid)
                        {
                            // Queues removal of the task's old rule set, keyed by the process ID
                            // or the task ID fallback.
                            oDr = roDsSchema_Nucleus.Tables["INPUT_RULE_SET_REMOVE"].NewRow();
                            if (iPP_ID > 0) oDr["PROCESS_ID"] = iPP_ID;
                            else oDr["PROCESS_ID"] = iTaskId;
                            oDr["RULE_SET_ID"] = iTaskRuleSetId;
                            roDsSchema_Nucleus.Tables["INPUT_RULE_SET_REMOVE"].Rows.Add(oDr);
                        }

                        if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0)
                        {
                            // Only rules with ROW_STATUS 'A' are copied, and the full active set
                            // is added again for each task in this branch, so 3 such tasks and 4
                            // active rules give 12 create rows.
                            oDrsRuleSet = oDsRules.Tables[0].Select("ROW_STATUS = 'A'");
                            if (oDrsRuleSet != null && oDrsRuleSet.Length > 0)
                            {
                                for (k = 0; k < oDrsRuleSet.Length; k++)
                                {
                                    // Values are copied as they stand, including the dates, which
                                    // stay date values here, unlike the update branch, which
                                    // formats them as text.
                                    oDr = roDsSchema_Nucleus.Tables["INPUT_RULE_CREATE"].NewRow();
                                    if (iPP_ID > 0) oDr["PROCESS_ID"] = iPP_ID;
                                    else oDr["PROCESS_ID"] = iTaskId;
                                    oDr["RULE_ID"] = oDrsRuleSet[k]["RULE_ID"];
                                    oDr["SL_NO"] = oDrsRuleSet[k]["SL_NO"];
                                    oDr["RULE_TYPE"] = oDrsRuleSet[k]["RULE_TYPE"];
                                    oDr["RULE_DESCRIPTION"] = oDrsRuleSet[k]["RULE_DESCRIPTION"].ToString();
                                    oDr["COMPLETION_PERCENTAGE"] = oDrsRuleSet[k]["COMPLETION_PERCENTAGE"];
                                    oDr["FORECAST_FINISH_DATE"] = oDrsRuleSet[k]["FORECAST_FINISH_DATE"];
                                    oDr["PLAN_FINISH_DATE"] = oDrsRuleSet[k]["PLAN_FINISH_DATE"];
                                    oDr["ACT_FINISH_DATE"] = oDrsRuleSet[k]["ACT_FINISH_DATE"];
                                    oDr["EARLY_FINISH_DATE"] = oDrsRuleSet[k]["EARLY_FINISH_DATE"];
                                    oDr["LATE_FINISH_DATE"] = oDrsRuleSet[k]["LATE_FINISH_DATE"];
                                    roDsSchema_Nucleus.Tables["INPUT_RULE_CREATE"].Rows.Add(oDr);
                                }
                            }
                        }
                    }
                    else if (iTaskRuleSetId != -1 && iTaskRuleSetId == iRulesetid)
                    {
                        // Update rows are built only when both the new rules in oDsRules and the
                        // task's existing rules in oDsT have rows.
                        if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0)
                        {
                            if (oDsT != null && oDsT.Tables.Count > 0 && oDsT.Tables[0].Rows.Count > 0)
                            {
                                // Picks this task's existing rules with RULE_TYPE 0; other rule
                                // types get no update rows.
                                oDrsRuleSet = oDsT.Tables[0].Select("TASK_ID=" + iTaskId + "AND RULE_TYPE = 0");
                                if (oDrsRuleSet != null && oDrsRuleSet.Length > 0)
                                {
                                    for (k = 0; k < oDrsRuleSet.Length; k++)
                                    {
                                        oDrsRuleUpdate = null;
                                        // Every oDsRules row with the same RULE_ID yields one
                                        // update row. An existing rule with no match in oDsRules
                                        // yields none, and the loop below does not run.
                                        oDrsRuleUpdate = oDsRules.Tables[0].Select("RULE_ID =" + Convert.ToInt32(oDrsRuleSet[k]["RULE_ID"].ToString()));
                                        for (i = 0; i < oDrsRuleUpdate.Length; i++)
                                        {
                                            oDr = roDsSchema_Nucleus.Tables["INPUT_RULE_UPDATE"].NewRow();
                                            if (iPP_ID > 0) oDr["PROCESS_ID"] = iPP_ID;
                                            else oDr["PROCESS_ID"] = iTaskId;
                                            // Each field is set only when its source text is
                                            // non-empty, so empty source values leave the update
                                            // column at its default.
                                            if (oDrsRuleUpdate[i]["RULE_ID"].ToString().Length > 0) oDr["RULE_ID"] = oDrsRuleUpdate[i]["RULE_ID"];
                                            if (oDrsRuleUpdate[i]["SL_NO"].ToString().Length > 0) oDr["SL_NO"] = oDrsRuleUpdate[i]["SL_NO"];
                                            if (oDrsRuleUpdate[i]["RULE_DESCRIPTION"].ToString().Length > 0) oDr["RULE_DESCRIPTION"] = oDrsRuleUpdate[i]["RULE_DESCRIPTION"];

                                            // A completion percentage of 0 or less is not sent at
                                            // all, so it cannot overwrite a stored value with
                                            // zero.
                                            if (oDrsRuleUpdate[i]["COMPLETION_PERCENTAGE"].ToString().Length > 0 && Convert.ToDecimal(oDrsRuleUpdate[i]["COMPLETION_PERCENTAGE"].ToString()) > 0)
                                                oDr["COMPLETION_PERCENTAGE"] = oDrsRuleUpdate[i]["COMPLETION_PERCENTAGE"];

                                            // Dates are sent as text in "yyyy/MM/dd HH:mm" form
                                            // with the en-US culture, so the output does not
                                            // depend on the machine's regional settings.
                                            if (oDrsRuleUpdate[i]["FORECAST_FINISH_DATE"].ToString().Length > 0) oDr["FORECAST_FINISH_DATE"] = Convert.ToDateTime(oDrsRuleUpdate[i]["FORECAST_FINISH_DATE"]).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));

                                            if (oDrsRuleUpdate[i]["PLAN_FINISH_DATE"].ToString().Length > 0) oDr["PLAN_FINISH_DATE"] = Convert.ToDateTime(oDrsRuleUpdate[i]["PLAN_FINISH_DATE"]).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));

                                            if (oDrsRuleUpdate[i]["ACT_FINISH_DATE"].ToString().Length > 0) oDr["ACT_FINISH_DATE"] = Convert.ToDateTime(oDrsRuleUpdate[i]["ACT_FINISH_DATE"]).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));


                                            if (oDrsRuleUpdate[i]["RULE_TEXT"].ToString().Length > 0) oDr["RULE_TEXT"] = oDrsRuleUpdate[i]["RULE_TEXT"];

                                            if (oDrsRuleUpdate[i]["WF_TEAM_ID"].ToString().Length > 0) oDr["WF_TEAM_ID"] = oDrsRuleUpdate[i]["WF_TEAM_ID"];

                                            if (oDrsRuleUpdate[i]["STAGE_NAME"].ToString().Length > 0) oDr["STAGE_NAME"] = oDrsRuleUpdate[i]["STAGE_NAME"];

                                            // LCS_CODE is preferred over STATUS_CODE as the source
                                            // of STATUS_CODE. Column existence is checked on the
                                            // source table through element 0, which is present
                                            // because the loop only runs when the array is
                                            // non-empty.
                                            if (oDrsRuleUpdate[0].Table.Columns.Contains("LCS_CODE") && oDrsRuleUpdate[i]["LCS_CODE"].ToString().Length > 0)
                                                oDr["STATUS_CODE"] = oDrsRuleUpdate[i]["LCS_CODE"];
                                            else if (oDrsRuleUpdate[0].Table.Columns.Contains("STATUS_CODE") && oDrsRuleUpdate[i]["STATUS_CODE"].ToString().Length > 0)
                                                oDr["STATUS_CODE"] = oDrsRuleUpdate[i]["STATUS_CODE"];

                                            if (oDrsRuleUpdate[i]["APP_STAT_CODE"].ToString().Length > 0) oDr["APP_STAT_CODE"] = oDrsRuleUpdate[i]["APP_STAT_CODE"];
                                            if (oDrsRuleUpdate[i]["INTR_STAT_CODE"].ToString().Length > 0) oDr["INTR_STAT_CODE"] = oDrsRuleUpdate[i]["INTR_STAT_CODE"];


                                            // USER_REV_NO_VALUE takes precedence over USER_REV_NO
                                            // when both columns exist and the first is non-empty.
                                            if (oDrsRuleUpdate[0].Table.Columns.Contains("USER_REV_NO_VALUE") && oDrsRuleUpdate[i]["USER_REV_NO_VALUE"].ToString().Length > 0)
                                                oDr["USER_REV_NO"] = oDrsRuleUpdate[i]["USER_REV_NO_VALUE"];
                                            else if (oDrsRuleUpdate[0].Table.Columns.Contains("USER_REV_NO") && oDrsRuleUpdate[i]["USER_REV_NO"].ToString().Length > 0)
                                                oDr["USER_REV_NO"] = oDrsRuleUpdate[i]["USER_REV_NO"];

                                            if (oDrsRuleUpdate[i]["RULE_TYPE"].ToString().Length > 0) oDr["RULE_TYPE"] = oDrsRuleUpdate[i]["RULE_TYPE"];
                                            if (oDrsRuleUpdate[i]["EARLY_FINISH_DATE"].ToString().Length > 0) oDr["EARLY_FINISH_DATE"] = Convert.ToDateTime(oDrsRuleUpdate[i]["EARLY_FINISH_DATE"]).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                            if (oDrsRuleUpdate[i]["LATE_FINISH_DATE"].ToString().Length > 0) oDr["LATE_FINISH_DATE"] = Convert.ToDateTime(oDrsRuleUpdate[i]["LATE_FINISH_DATE"]).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));


                                            // The row is added even when most fields were skipped,
                                            // carrying at least PROCESS_ID.
                                            roDsSchema_Nucleus.Tables["INPUT_RULE_UPDATE"].Rows.Add(oDr);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The error text is shown with the application name as caption; the exception is
                // not rethrown, so the caller cannot tell the collection stopped early.
                MessageBox.Show(e.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // Clears the local references. The rows already added to roDsSchema_Nucleus are
                // not affected.
                oDrsRuleSet = null;
                oDt = null;
                oDr = null;
                oDrsRuleUpdate = null;
                oDrsRuleDelete = null;
                oDrsInputMain = null;
            }
        }
	}
}
