/*
 * Loads, prepares and shows the rule rows of a task in the xtlRuleSet tree, and adds manual rules
 * to it. All methods share the oDsRules DataSet, whose first table holds the rule rows.
 * GetRuleSetFromProject refills it from one project rule set. GetRuleSet shapes it, copies the
 * detail and criteria tables in, adds two root rows (RULE_ID -1 and -2) and binds the tree through
 * RULE_ID and PARENT_RULE_ID. ManualTemplateAddition, reached from the add-rule link after its
 * permission checks, creates a manual rule under root -2: on the server for a saved task, or
 * locally for an unsaved one. Rows marked 'D' in ROW_STATUS stay in the table and are only
 * filtered out of the view.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Nucleus_GateWay;
using Shared;
using Shared.NucleusEnumerators;
using Shared.NucleusEnumerators.Task;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using AppNucleusView = Shared.AppNucleusView;
using Strings = Shared.cStrings;
using NucleusMSV;
using DevExpress.XtraEditors.DXErrorProvider;
using Nucleus.Service;
using System.Linq;



namespace WorkBreakdown
{
    /// <summary>
    /// Summary description for frmTaskDetails.
    /// </summary>
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Replaces the rule rows in oDsRules with one project rule set of order IORDER_ID, plus
        /// rule details for WBS iWBS_ID, and rebinds xtlRuleSet. Returns 1 for a zero or negative
        /// id, GetData's result when that is zero or less, and -1 after a warning on any exception.
        /// </summary>
        private int GetRuleSetFromProject(int iRuleSet_Id)
        {
            try
            {
                // Starts at 1 so that the clear-only path for a non-positive id reports success;
                // the query path overwrites it with GetData's result.
                int iretValue = 1;
                try
                {
                    //For project rules
                    if (iRuleSet_Id <= 0)
                    {
                        // DataSet.Clear removes rows but keeps tables and columns, so the binding
                        // block below sees no rows and is skipped.
                        if (oDsRules != null)
                            oDsRules.Clear();
                    }
                    else if (iRuleSet_Id > 0)
                    {
                        string[] sSqlArray1 = new string[2];
                        // The first result set holds the chosen set's rules, shaped like task rule
                        // rows. ROW_STATUS 'A' marks them as added, and PARENT_RULE_ID -1 matches
                        // the RULE_ID of the Project Rules root that GetRuleSet adds, so they nest
                        // under it.
                        sSqlArray1[0] =
                            @"*, SELECT 0 as TASK_ID,ORDER_RULE.SL_NO,ORDER_RULE.RULE_SET_ID,''STAGE_NAME, ''STATUS_CODE,
                             ''APP_STAT_CODE,ORDER_RULE.RULE_DESCRIPTION ,ORDER_RULE.FORECAST_FINISH_DATE  AS FORECAST_FINISH_DATE 
                            ,ORDER_RULE.COMPLETION_PERCENTAGE_RULE as COMPLETION_PERCENTAGE, ORDER_RULE.PLAN_FINISH_DATE AS PLAN_FINISH_DATE,
                            0 as TASK_REV_NO,ORDER_RULE.RULE_ID,'A' AS ROW_STATUS,-1 as PARENT_RULE_ID, 
                            '' WF_TEAM_ID,''USER_REV_NO, '' INTR_STAT_CODE,
                             0 as RULE_TYPE, '' WF_TEAM_NAME, 'Project Rules' as MANUAL_PLAN_STAGE_STR,ORDER_RULE.RULE_TEXT,ORDER_RULE.RULE_TEXT_INTERNAL,ORSM.RULE_SET_TYPE,ORSM.PROGRESS_VALUE_TYPE
                            FROM ORDER_RULE INNER JOIN ORDER_RULE_SET_MSTR ORSM ON ORSM.RULE_SET_ID = ORDER_RULE.RULE_SET_ID   
                            WHERE ORDER_RULE.RULE_SET_ID=" + iRuleSet_Id + "AND ORSM.ORDER_ID =" + IORDER_ID;

                        // The second result set holds the attribute id and value of each rule
                        // detail for every rule set of the order that owns WBS iWBS_ID; it is not
                        // narrowed to iRuleSet_Id.
                        sSqlArray1[1] = "*,"
                            + @"SELECT ORSM.RULE_SET_ID ,ORD.ATTRIBUTE_VALUE,ORD.ATTRIBUTE_ID,ORDER_RULE.RULE_ID 
                         FROM ORDER_RULE_DTLS ORD 
                         INNER JOIN ORDER_RULE ON ORDER_RULE.RULE_ID = ORD.RULE_ID
                         INNER JOIN ORDER_RULE_SET_MSTR ORSM ON ORSM.RULE_SET_ID = ORDER_RULE.RULE_SET_ID
                         INNER JOIN WBS_HEADER WH  ON WH.ORDER_ID=ORSM.ORDER_ID where WH.WBS_ID=" + iWBS_ID;



                        iretValue = oTools.GetData(oTools.Native, sSqlArray1, ref oDsRules, ref sErr);

                        if (iretValue <= 0)
                            return iretValue;

                        // This query does not select ACT_FINISH_DATE, so the column is added empty
                        // to match the rule tables that GetRuleSet and ManualTemplateAddition
                        // load, whose queries do select it.
                        if (!(oDsRules.Tables[0].Columns.Contains("ACT_FINISH_DATE")))
                        {
                            oDsRules.Tables[0].Columns.Add("ACT_FINISH_DATE", typeof(DateTime));
                        }
                    }
                    //Rule set paralllel or sequential
                    if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0)
                    {
                        //For Parallel rule set multiselect need not be allowed
                        int.TryParse(oDsRules.Tables[0].Rows[0]["RULE_SET_TYPE"].ToString(), out iParallel);

                        //Quantity
                        int.TryParse(oDsRules.Tables[0].Rows[0]["PROGRESS_VALUE_TYPE"].ToString(), out iQuantity);

                        // Rows with a positive RULE_SET_ID sort ahead of those with 0, each group
                        // in SL_NO order. iParallel and iQuantity above are read from the first
                        // row only, and TryParse leaves them 0 for empty or non-numeric text;
                        // EnableColumns checks iParallel against 1.
                        oDsRules.Tables[0].DefaultView.Sort = "RULE_SET_ID DESC,SL_NO ASC";

                        xtlRuleSet.DataSource = oDsRules.Tables[0].DefaultView;

                        // This test always holds here, because the enclosing test already required
                        // rows. The filter hides removed rules without deleting them from the
                        // table.
                        if (oDsRules.Tables[0].Rows.Count > 0)
                        {
                            oDsRules.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
                        }

                        xtlRuleSet.RefreshDataSource();
                        xtlRuleSet.Refresh();
                    }

                }
                finally
                {
                }
                return iretValue;
            }
            catch (Exception ex)
            {
                // Failures are shown to the user here instead of being written to sErr as
                // GetRuleSet does.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
        }

        /// <summary>
        /// Rule Set functionality included here
        /// </summary>
        private int GetRuleSet(bool bCollectOldData = true)
        {
            // Builds and binds the rule tree. For a new task with nothing loaded, it queries the
            // rule columns; it then copies the detail and criteria tables from
            // oDsTaskDetails_Nucleus, adds the two root rows and binds xtlRuleSet as a tree.
            // Returns GetData's result if the query ran and 0 otherwise, 1 when there is no table
            // to bind, or -1 with the message in sErr.
            string[] sSQL = new string[2];

            int iRetVal = 0;
            try
            {
                // Only a task not yet saved (id 0), edited alone rather than through multiple
                // update, and with no rules or RULE_SET_DETAILS loaded, needs the rule table
                // fetched here.
                if (iTask_ID == 0 && (!bMultipleUpdate))
                {

                    if (oDsRules == null || oDsRules.Tables.Count == 0)
                    {
                        if (oDsTaskDetails_Nucleus == null || oDsTaskDetails_Nucleus.Tables.Count == 0 || !oDsTaskDetails_Nucleus.Tables.Contains("RULE_SET_DETAILS"))
                        {


                            // Uses the same column list as GetRuleSetFromProject's query, except
                            // that ACT_FINISH_DATE is selected directly and PARENT_RULE_ID is
                            // NULL; it filters on RULE_SET_ID -1 and order iOrder_ID.
                            sSQL[0] =
                               @"*, SELECT 0 as TASK_ID,ORDER_RULE.SL_NO,ORDER_RULE.RULE_SET_ID,''STAGE_NAME, ''STATUS_CODE,NULL as ACT_FINISH_DATE,
                             ''APP_STAT_CODE,ORDER_RULE.RULE_DESCRIPTION ,ORDER_RULE.FORECAST_FINISH_DATE  AS FORECAST_FINISH_DATE 
                            ,ORDER_RULE.COMPLETION_PERCENTAGE_RULE as COMPLETION_PERCENTAGE, ORDER_RULE.PLAN_FINISH_DATE AS PLAN_FINISH_DATE,
                            0 as TASK_REV_NO,ORDER_RULE.RULE_ID,'A' AS ROW_STATUS, 
                            '' WF_TEAM_ID,''USER_REV_NO, '' INTR_STAT_CODE,NULL as PARENT_RULE_ID,
                             0 as RULE_TYPE, '' WF_TEAM_NAME, 'Project Rules' as MANUAL_PLAN_STAGE_STR,ORDER_RULE.RULE_TEXT,ORDER_RULE.RULE_TEXT_INTERNAL,ORSM.RULE_SET_TYPE,ORSM.PROGRESS_VALUE_TYPE
                            FROM ORDER_RULE INNER JOIN ORDER_RULE_SET_MSTR ORSM ON ORSM.RULE_SET_ID = ORDER_RULE.RULE_SET_ID   
                            WHERE ORDER_RULE.RULE_SET_ID=" + "-1" + "AND ORSM.ORDER_ID =" + iOrder_ID;

                            iRetVal = oTools.GetData(oTools.Native, sSQL, ref oDsRules, ref sErr);
                        }
                    }
                }


                // If nothing was loaded, an empty DataSet lets the copy step below run. If nothing
                // is copied into it either, the method unbinds the tree and returns 1.
                if (oDsRules == null)
                {
                    oDsRules = new DataSet();
                }
                else if (oDsRules != null && oDsRules.Tables.Count > 0)
                {
                    // Adds the early and late finish columns empty when the loaded data lacks
                    // them, so later reads by column name find them.
                    if (!(oDsRules.Tables[0].Columns.Contains("EARLY_FINISH_DATE")))
                    {
                        oDsRules.Tables[0].Columns.Add("EARLY_FINISH_DATE", typeof(DateTime));
                    }
                    if (!(oDsRules.Tables[0].Columns.Contains("LATE_FINISH_DATE")))
                    {
                        oDsRules.Tables[0].Columns.Add("LATE_FINISH_DATE", typeof(DateTime));
                    }
                }


                if (oDsTaskDetails_Nucleus != null && oDsTaskDetails_Nucleus.Tables.Count > 0)
                {
                    // Copies are added rather than the tables themselves, because a DataTable can
                    // belong to only one DataSet. A table of the same name already in oDsRules is
                    // kept as it is.
                    if (!oDsRules.Tables.Contains("RULE_SET_DETAILS") && oDsTaskDetails_Nucleus.Tables.Contains("RULE_SET_DETAILS"))
                    {
                        oDsRules.Tables.Add(oDsTaskDetails_Nucleus.Tables["RULE_SET_DETAILS"].Copy());
                    }
                    if (!oDsRules.Tables.Contains("RULE_SET_CRITERIA") && oDsTaskDetails_Nucleus.Tables.Contains("RULE_SET_CRITERIA"))
                    {
                        oDsRules.Tables.Add(oDsTaskDetails_Nucleus.Tables["RULE_SET_CRITERIA"].Copy());
                    }
                }
                // Marks the loaded, copied and added data as unchanged, so only edits made after
                // this point count as changes.
                oDsRules.AcceptChanges();

                if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables.Contains("RULE_SET_DETAILS") && oDsRules.Tables["RULE_SET_DETAILS"].Rows.Count > 0 && oDsRules.Tables["RULE_SET_DETAILS"].Columns.Contains("ASSOCIATION_TYPE"))
                {
                    // Relabels rows with ASSOCIATION_TYPE 'Others' as 'Referenced Documents'. The
                    // AcceptChanges after the loop keeps the relabel from counting as an edit.
                    var others = oDsRules.Tables["RULE_SET_DETAILS"].Select("ASSOCIATION_TYPE = 'Others'");
                    if (others != null && others.Length > 0)
                    {
                        for (int i = 0; i < others.Length; i++)
                        {
                            others[i]["ASSOCIATION_TYPE"] = "Referenced Documents";
                        }
                    }
                    oDsRules.AcceptChanges();
                }

                if (oDsRules == null || oDsRules.Tables.Count == 0)
                {
                    xtlRuleSet.DataSource = null;
                    return 1;
                }


                DataRow drNew;
                //Always add project rules, and manual rules rows
                for (int i = 1; i <= 2; i++)
                {
                    // Each root row is added only if no row with its RULE_ID exists yet, so
                    // repeated calls never duplicate it.
                    if (oDsRules.Tables[0].Select("RULE_ID= " + (i * -1)).Length != 0)
                    {
                        continue;
                    }
                    drNew = oDsRules.Tables[0].NewRow();
                    drNew["RULE_ID"] = i * -1;
                    // i = 1 gives RULE_ID -1 'Project Rules' with SL_NO -2, and i = 2 gives
                    // RULE_ID -2 'Manual Rules' with SL_NO -1. Under the SL_NO ASC sort below,
                    // both come before any rule with a non-negative SL_NO.
                    if (i == 1)
                    {
                        drNew["RULE_DESCRIPTION"] = "Project Rules";
                        drNew["SL_NO"] = -2;
                    }
                    else if (i == 2)
                    {
                        drNew["RULE_DESCRIPTION"] = "Manual Rules";
                        drNew["SL_NO"] = -1;
                    }
                    // PARENT_RULE_ID 0 makes these rows roots. Rows whose parent is -1 or -2 hang
                    // under them, and ManualTemplateAddition gives new manual rules parent -2.
                    // ROW_STATUS 'O' keeps the roots visible through the 'D' filter.
                    drNew["PARENT_RULE_ID"] = 0;
                    drNew["ROW_STATUS"] = "O";
                    oDsRules.Tables[0].Rows.Add(drNew);
                }
                oDsRules.Tables[0].DefaultView.Sort = "RULE_SET_ID DESC,SL_NO ASC";
                oDsRules.Tables[0].AcceptChanges();
                xtlRuleSet.BeginUpdate();
                // Unbinding before rebinding, inside BeginUpdate and EndUpdate, makes the tree
                // reload with the new filter, sort and key fields in one redraw.
                xtlRuleSet.DataSource = null;

                //In case user removes/undo added rules and readds
                oDsRules.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
                // This SL_NO-only sort replaces the one set a few lines up, so the bound view
                // orders every row by serial number, roots first.
                oDsRules.Tables[0].DefaultView.Sort = "SL_NO ASC";
                xtlRuleSet.DataSource = oDsRules.Tables[0].DefaultView;
                // These two field names turn the flat view into a hierarchy by matching each row's
                // PARENT_RULE_ID to another row's RULE_ID.
                xtlRuleSet.KeyFieldName = "RULE_ID";
                xtlRuleSet.ParentFieldName = "PARENT_RULE_ID";
                xtlRuleSet.OptionsView.ShowRoot = true;
                xtlRuleSet.EndUpdate();
                xtlRuleSet.RefreshDataSource();
                xtlRuleSet.Refresh();


                if (bCollectOldData)
                {
                    if (oDsRuleLocal == null)
                        oDsRuleLocal = new DataSet();
                    // Replaces oDsRuleLocal with a full copy of the rules as they are now. Passing
                    // false keeps the previous snapshot.
                    oDsRuleLocal = oDsRules.Copy();
                }

                // Nodes counts top-level nodes. The up and down buttons are enabled only when
                // there is more than one and iTaskStatus is 0; they are not disabled here in any
                // other case.
                if (xtlRuleSet.Nodes.Count > 1 && iTaskStatus == 0)
                {
                    btnUp.Enabled = true;
                    btnDown.Enabled = true;
                }


                xtlRuleSet.ExpandAll();
                return iRetVal;
            }
            catch (Exception ex)
            {
                // The failure is not shown, so callers must check for -1 and read sErr.
                sErr = ex.Message;
                return iRetVal = -1;
            }
            finally
            {
                sSQL = null;
            }
        }


        /// <summary>
        /// Moves rows whose PLAN_FINISH_DATE is null below the dated rows in oDsRules.Tables[0],
        /// and turns off user sorting on the plan finish column. When no date is null, it only
        /// sorts the default view by PLAN_FINISH_DATE. Returns 1, or -1 after a warning.
        /// </summary>
        private int ArrangePlanDates(ref DataSet oDsRules)
        {
            DataTable oTableTemp = new DataTable();
            DataTable oTableTempTwo = new DataTable();
            DataRow[] drResult = null;
            //Sort by plan date & bring the null one to the bottom
            //Make sure the plan date is properly sorted when added new rule/saved rule
            try
            {
                //Otherwise the auto sorting will happen
                tlcPlanFinishDate.SortIndex = -1;
                tlcPlanFinishDate.SortOrder = System.Windows.Forms.SortOrder.None;
                tlcPlanFinishDate.OptionsColumn.AllowSort = false;
                if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0 && oDsRules.Tables[0].Columns.Contains("PLAN_FINISH_DATE"))
                {
                    oDsRules.Tables[0].DefaultView.Sort = "PLAN_FINISH_DATE";

                    oTableTemp = oDsRules.Tables[0].Copy();

                    oDsRules.Tables[0].DefaultView.Sort = null;
                    // For example, rows A (no date), B (dated) and C (no date) end up as B, A, C.
                    // The null rows are removed from the copy and then imported again after the
                    // rest.
                    drResult = oTableTemp.Select("PLAN_FINISH_DATE IS NULL");
                    if (drResult.Length > 0)
                    {
                        // drResult holds rows of oTableTemp, so they can be removed from it
                        // directly. oTableTempTwo holds copies made first, which are imported
                        // back.
                        oTableTempTwo = drResult.CopyToDataTable();

                        for (int i = drResult.Length - 1; i >= 0; i--)
                        {
                            oTableTemp.Rows.Remove(drResult[i]);
                        }
                        oTableTemp.AcceptChanges();

                        for (int iCnt = 0; iCnt < oTableTempTwo.Rows.Count; iCnt++)
                        {
                            oTableTemp.ImportRow(oTableTempTwo.Rows[iCnt]);
                        }

                        // The table is cleared and refilled only when rows remain. The same
                        // DataTable object is kept, so its DefaultView and any bindings to it are
                        // not replaced.
                        if (oTableTemp.Rows.Count > 0)
                        {
                            oDsRules.Tables[0].Clear();
                            oDsRules.Tables[0].Merge(oTableTemp);
                        }
                    }
                    else
                    {
                        // With no null dates, the rows stay where they are and only the view
                        // orders them.
                        oDsRules.Tables[0].DefaultView.Sort = "PLAN_FINISH_DATE";
                    }
                    return 1;
                }
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
        }

        /// <summary>
        /// The link text doubles as the toggle state: 'Show Advanced Details' turns the advanced
        /// columns on, 'Hide Advanced Details' turns them off, and any other text does nothing.
        /// Errors are only logged.
        /// </summary>
        private void lnkShwDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (lnkShwDetails.Text.Equals("Show Advanced Details"))
                {
                    lnkShwDetails.Text = "Hide Advanced Details";
                    EnableColumns(LinkButton.ShowDetails, true);
                }
                else if (lnkShwDetails.Text.Equals("Hide Advanced Details"))
                {
                    lnkShwDetails.Text = "Show Advanced Details";
                    EnableColumns(LinkButton.ShowDetails, false);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "TaskDetails");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Shows or hides tree columns for one of two links. For ShowDetails, the six plan,
        /// forecast and actual date columns are made visible at positions 1 to 6 either way, and
        /// only the eight advanced columns follow bStatus. For RuleSet, it sets the override
        /// columns, keeps the schedule code column at 16 and restores the rule-set layout unless
        /// sShowRuleCriteria is "Y".
        /// </summary>
        private void EnableColumns(LinkButton oLink, bool bStatus)
        {
            // Appends a start-time entry to TaskLoadTime.txt in the startup folder; any file error
            // is swallowed, so it never stops the method.
            try { File.AppendAllText(System.Windows.Forms.Application.StartupPath + "\\\\TaskLoadTime.txt", "\r\nFORM NAME : frmTaskDetails \r\nEVENT : EnableColumns \r\nOBJECT NAME : " + this.Text + "  \r\nStart Time : " + DateTime.Now + "\r\n"); } catch { }
            if (oLink == LinkButton.ShowDetails)
            {
                if (bStatus)
                {
                    lnkShwDetails.Text = "Hide Advanced Details";
                    gcPlanStrDate.Visible = true;
                    gcPlanFinDate.Visible = true;
                    gcForcastDate.Visible = true;
                    gcForecastFinish.Visible = true;
                    gcActStrDate.Visible = true;
                    gcActFinDate.Visible = true;

                    if (gcPlanStrDate.Visible) gcPlanStrDate.VisibleIndex = 1;
                    if (gcPlanFinDate.Visible) gcPlanFinDate.VisibleIndex = 2;
                    if (gcForcastDate.Visible) gcForcastDate.VisibleIndex = 3;
                    if (gcForecastFinish.Visible) gcForecastFinish.VisibleIndex = 4;
                    if (gcActStrDate.Visible) gcActStrDate.VisibleIndex = 5;
                    if (gcActFinDate.Visible) gcActFinDate.VisibleIndex = 6;
                }
                else
                {
                    lnkShwDetails.Text = "Show Advanced Details";

                    gcPlanStrDate.Visible = true;
                    gcPlanFinDate.Visible = true;
                    gcForcastDate.Visible = true;
                    gcForecastFinish.Visible = true;
                    gcActStrDate.Visible = true;
                    gcActFinDate.Visible = true;

                    if (gcPlanStrDate.Visible) gcPlanStrDate.VisibleIndex = 1;
                    if (gcPlanFinDate.Visible) gcPlanFinDate.VisibleIndex = 2;
                    if (gcForcastDate.Visible) gcForcastDate.VisibleIndex = 3;
                    if (gcForecastFinish.Visible) gcForecastFinish.VisibleIndex = 4;
                    if (gcActStrDate.Visible) gcActStrDate.VisibleIndex = 5;
                    if (gcActFinDate.Visible) gcActFinDate.VisibleIndex = 6;
                }

                gcIntStartDate.Visible = bStatus;
                gcInstFinDate.Visible = bStatus;
                gcDocCreated.Visible = bStatus;
                gcConstraintStart.Visible = bStatus;
                gcConstraintFinish.Visible = bStatus;
                gcManualStart.Visible = bStatus;
                gcManualFinish.Visible = bStatus;
                gcConstraintCreatedBy.Visible = bStatus;

                // Each position is assigned only to a column that is visible after the assignments
                // above.
                if (gcIntStartDate.Visible) gcIntStartDate.VisibleIndex = 6;
                if (gcInstFinDate.Visible) gcInstFinDate.VisibleIndex = 7;
                if (gcDocCreated.Visible) gcDocCreated.VisibleIndex = 8;
                if (gcConstraintStart.Visible) gcConstraintStart.VisibleIndex = 9;
                if (gcConstraintFinish.Visible) gcConstraintFinish.VisibleIndex = 10;
                if (gcConstraintCreatedBy.Visible) gcConstraintCreatedBy.VisibleIndex = 11;
                if (gcManualStart.Visible) gcManualStart.VisibleIndex = 12;
                if (gcManualFinish.Visible) gcManualFinish.VisibleIndex = 13;
            }
            if (oLink == LinkButton.RuleSet)
            {
                //Strict validation to restrict user from enabling schedule code for parallel rule set

                if (iParallel == 1 & bStatus)
                {
                    // For a parallel rule set (iParallel 1), a request to show returns at once and
                    // leaves the columns as they are. This path also skips the end-time log entry
                    // below.
                    return;
                }
                tlcOverriddenby.Visible = bStatus;
                tlcOverriddenon.Visible = bStatus;
                // The schedule code column is moved only when it is visible and not already at 16.
                if (tlcScheduleCode.Visible && tlcScheduleCode.VisibleIndex != 16)
                    tlcScheduleCode.VisibleIndex = 16;
                if (sShowRuleCriteria != "Y")
                    RestoreRulesetLayOut();
            }
            // Closes the timing entry opened at the start; failures are again ignored.
            try { File.AppendAllText(System.Windows.Forms.Application.StartupPath + "\\\\TaskLoadTime.txt", "End Time : " + DateTime.Now + "\r\n"); } catch { }

        }

        private void lnkRuleCriteria_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the add-rule link. An old revision is refused with an information message.
        /// Without full edit permission, a warning names the first missing right (task edit is
        /// checked before WBS edit) and nothing is added. Exceptions are logged, not shown.
        /// </summary>
        private void nbiAddRule_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                if (bIsCalledForOldRevision)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (Det_Edit_Perm != Details_Edit_Permission.Full_Permission)
                {
                    // If both b_CanEditTask and b_CanEditWbs are true while permission is still
                    // not full, no message appears and the method just returns.
                    if (!b_CanEditTask)
                        MessageBox.Show(sDenyTaskGenoMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else if (!b_CanEditWbs)
                        MessageBox.Show(sDenyWbsEditMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                ManualTemplateAddition();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "TaskDetails");
                }
                catch
                {
                }
            }
        }



        /// <summary>
        /// Adds one manual rule to the current task. It makes sure oDsRules has a rule table and
        /// settles the progress type for project rule sets. It then works out the next serial
        /// number and a new negative RULE_ID. A saved task gets the rule through
        /// cWorkBreakdownStructure and reloads its rules; an unsaved task gets the row appended
        /// locally. Finally the tree is rebound.
        /// </summary>
        private void ManualTemplateAddition()
        {
            int iSlNo = 0;
            string[] sSQL = new string[1];

            string sName = string.Empty;
            int iretValue = 0;
            int iProgressTypeTemp = 0;
            DataSet oTemp = new DataSet();
            int iSelected = 0;
            string sOmitCriteria = string.Empty;
            string sH_V = string.Empty;
            DataRow drResult = null;
            try
            {

                // Repeats the caller's permission check without a message, so any other caller is
                // held to the same rule.
                if (Det_Edit_Perm != Details_Edit_Permission.Full_Permission)
                    return;

                if (oDsRules == null || oDsRules.Tables.Count == 0)
                {
                    oDsRules = new DataSet();

                    // This query gives a fresh oDsRules its rule table, with the task rule columns
                    // that the calculations below filter on, such as RULE_TYPE and ROW_STATUS.
                    sSQL[0] = @"*,SELECT  TASK_ID,WTR.SL_NO, ORDER_RULE.RULE_SET_ID, WTR.STAGE_NAME,  WTR.LCS_CODE,WTR.ACT_FINISH_DATE, WTR.APP_STAT_CODE,WTR.RULE_DESCRIPTION ,  WTR.FORECAST_FINISH_DATE,  WTR.EARLY_FINISH_DATE,  WTR.LATE_FINISH_DATE  ,WTR.COMPLETION_PERCENTAGE , WTR.PLAN_FINISH_DATE,NULL as PARENT_RULE_ID,  WTR.TASK_REV_NO,WTR.RULE_ID,'O' AS ROW_STATUS,  WTR.WF_TEAM_ID,  WTR.USER_REV_NO_VALUE,WTR.INTR_STAT_CODE  ,WTR.RULE_TYPE,WFT.WF_TEAM_NAME ,CASE WHEN RULE_TYPE  =0 THEN 'Project Rules' else 'Manual Rules' end as MANUAL_PLAN_STAGE_STR  FROM WBS_TASK_RULES WTR  LEFT JOIN WF_TEAM_MST WFT ON WFT.WF_TEAM_ID=WTR.WF_TEAM_ID  INNER JOIN ORDER_RULE ORDER_RULE ON ORDER_RULE.RULE_ID = WTR.RULE_ID WHERE WTR.TASK_ID=-111";

                    iretValue = oTools.GetData(oTools.Native, sSQL, ref oDsRules, ref sErr);


                    if (iretValue <= 0)
                        return;
                }


                // SelectedIndex is -1 with no selection and 0 for the first entry; both take the
                // project rule set branch.
                int.TryParse(cmbRuleSet.SelectedIndex.ToString(), out iSelected);
                //Project rule sets
                if (iSelected <= 0)
                {
                    // For a saved task, the stored PROGRESS_VALUE_TYPE is used when it parses;
                    // otherwise iProgressType keeps its earlier value.
                    if (iTask_ID > 0)
                    {
                        sSQL = new string[1];
                        sSQL[0] = "*,SELECT PROGRESS_VALUE_TYPE FROM WBS_DETAILS WHERE TASK_ID =" + iTask_ID;

                        iretValue = oTools.GetData(oTools.Native, sSQL, ref oTemp, ref sErr);

                        if (oTemp != null && oTemp.Tables.Count > 0 && oTemp.Tables[0].Rows.Count > 0 && int.TryParse(oTemp.Tables[0].Rows[0]["PROGRESS_VALUE_TYPE"].ToString(), out iProgressTypeTemp))
                        {
                            iProgressType = iProgressTypeTemp;
                        }
                    }
                    else
                    {
                        // For a new task, the text maps as Date 0, Percentage 1, Quantity 2 and
                        // Hybrid 3; any other text leaves iProgressType unchanged.
                        string sTemp = GetValue("PROGRESS_VALUE_TYPE", UICustomizationDSColumns.VALUE.ToString(), ref sName);

                        if (sTemp == "Date")
                            iProgressType = 0;
                        else if (sTemp == "Percentage")
                            iProgressType = 1;
                        else if (sTemp == "Quantity")
                            iProgressType = 2;
                        else if (sTemp == "Hybrid")
                            iProgressType = 3;
                    }
                    // -1 means no progress type is known yet, so the user must pick one, and
                    // closing the dialog without success cancels the whole addition. The choice is
                    // stored back as text, using the reverse of the mapping above.
                    if (iProgressType == -1)
                    {
                        frmProgressCaptured oFrm = new frmProgressCaptured(ref oTools);
                        oFrm.iTaskID = iTask_ID;
                        oFrm.ShowDialog();
                        if (!oFrm.bFormReturnSuccess)
                            return;
                        iProgressType = oFrm.iProgressType;
                        if (iProgressType == 0)
                            sH_V = "Date";
                        else if (iProgressType == 1)
                            sH_V = "Percentage";
                        else if (iProgressType == 2)
                            sH_V = "Quantity";
                        else if (iProgressType == 3)
                            sH_V = "Hybrid";

                        SetValue("PROGRESS_VALUE_TYPE", UICustomizationDSColumns.VALUE.ToString(), sH_V, ref sName);
                    }

                    EnableDisableColumns();
                }

                // Re-reads the task status, and status 4 turns the add and remove links on. Any
                // failure in this block is ignored, so it cannot stop the rule from being added.
                try
                {
                    DataSet oTempDS1 = new DataSet();
                    sSQL = new string[1];
                    int iSTATUS = 0;
                    sSQL[0] = "*,SELECT STATUS FROM WBS_DETAILS WHERE TASK_ID =" + iTask_ID;
                    iretValue = oTools.GetData(oTools.Native, sSQL, ref oTempDS1, ref sErr);

                    if (oTempDS1 != null && oTempDS1.Tables.Count > 0 && oTempDS1.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(oTempDS1.Tables[0].Rows[0]["STATUS"].ToString(), out iSTATUS);
                        if (iSTATUS == 4)
                        {
                            nbiAddRule.Enabled = true;
                            nbiRemoveRule.Enabled = true;
                        }
                    }
                }
                catch
                {
                }


                //Increment sl no
                if (oDsRules.Tables[0].Rows.Count > 0)
                {
                    // Only manual rules (RULE_TYPE not 0) that are not deleted count. Manual SL_NO
                    // values 1, 2 and 3 plus a deleted 4 give MAX 3, so the new rule gets 4. With
                    // no match, Compute returns DBNull, TryParse fails and leaves 0, and the new
                    // rule gets 1.
                    int.TryParse(oDsRules.Tables[0].Compute("MAX(SL_NO)", " RULE_TYPE <> 0 and ROW_STATUS <> 'D'").ToString(), out iSlNo);
                }

                //Make sure manual rules are below project rules
                //Actually above project rules is invisible manual
                int iRuleID = 0;

                if (oDsRules.Tables[0].Rows.Count > 0)
                {
                    // Takes the smallest RULE_ID over all rows, deleted ones included, caps it at
                    // -2 and lowers it by one. Ids 15, -1, -2, -4 give -5, and ids 15, -1, -2 give
                    // -3. A new id is therefore below every existing id and never reuses the root
                    // ids.
                    int.TryParse(oDsRules.Tables[0].Compute("MIN(RULE_ID)", "").ToString(), out iRuleID);
                }

                if (iRuleID > -2)
                    iRuleID = -2;

                iRuleID--;
                iSlNo++;//from 2017

                // EDIT_STATUS is added when missing because the local row below sets it.
                if (!(oDsRules.Tables[0].Columns.Contains("EDIT_STATUS")))
                    oDsRules.Tables[0].Columns.Add("EDIT_STATUS", typeof(int));

                oDsRules.AcceptChanges();
                DataRow dr = null;
                DataRow drRuleRow = null;
                DataSet dsTemp = null;
                cWorkBreakdownStructure oTempObject = null;
                string sMessage = string.Empty;
                List<TaskProperties> oListTaskProperties = new List<TaskProperties>();

                if (oTempObject == null)
                    oTempObject = new cWorkBreakdownStructure(ref oTools);
                // dsTemp must come back with the INPUT_MAIN, INPUT_RULE_CREATE and
                // INPUT_TASK_DETAILS tables that are filled below; a Failed result is raised as an
                // exception.
                if (oTempObject.GetSchema_Task(Operations.ManageTask_Rule_Manual, ref dsTemp, ref sMessage) == ReturnCode_Nucleus.Failed) throw new Exception(sMessage);


                drResult = dsTemp.Tables["INPUT_MAIN"].NewRow();

                drResult["PROCESS_ID"] = 1;
                drResult["TASK_ID"] = iTask_ID;

                dsTemp.Tables["INPUT_MAIN"].Rows.Add(drResult);

                // The rule request uses the same RULE_ID and SL_NO as the local row, RULE_TYPE 1,
                // and parent -2, which puts it under the Manual Rules root.
                dr = dsTemp.Tables["INPUT_RULE_CREATE"].NewRow();
                dr["PROCESS_ID"] = 1;
                dr["RULE_ID"] = iRuleID;
                dr["SL_NO"] = iSlNo;
                dr["RULE_TYPE"] = 1;
                dr["PARENT_RULE_ID"] = -2;

                // The local row exists only for a task not yet saved (id below 1). The matching
                // guards on the next two blocks keep drRuleRow, which is otherwise null, from
                // being written to.
                if (iTask_ID < 1)
                {
                    drRuleRow = oDsRules.Tables[0].NewRow();
                    drRuleRow["SL_NO"] = iSlNo;
                    drRuleRow["TASK_ID"] = iTask_ID;
                    drRuleRow["EDIT_STATUS"] = 1;

                    drRuleRow["RULE_ID"] = iRuleID;
                    drRuleRow["PARENT_RULE_ID"] = -2;
                    sName = "Rule" + iSlNo;
                }

                if (iTask_ID < 1)
                    drRuleRow["RULE_DESCRIPTION"] = "Rule" + iSlNo;

                if (iTask_ID < 1)
                {
                    drRuleRow["TASK_REV_NO"] = iTaskRevNo;
                    drRuleRow["ROW_STATUS"] = "A";
                    // RULE_SET_ID 0 places this row after rows with a positive rule set id under
                    // the RULE_SET_ID DESC sort applied below.
                    drRuleRow["RULE_SET_ID"] = 0;
                    drRuleRow["WF_TEAM_ID"] = 0;
                    drRuleRow["RULE_TYPE"] = 1;
                    drRuleRow["MANUAL_PLAN_STAGE_STR"] = "Manual Rules";
                }

                dsTemp.Tables["INPUT_RULE_CREATE"].Rows.Add(dr);

                //Sometimes manual rulesets are added when task is yet to be added
                //ie. when task is being created.In that case <0 rule sets are to be stored in local.


                if (iTask_ID > 0)
                {
                    // For a saved task, the request also carries the planning and actual-date
                    // flags. Each is set to 1 only when its checkbox is ticked and is otherwise
                    // left unset.
                    dr = dsTemp.Tables["INPUT_TASK_DETAILS"].NewRow();
                    dr["PROCESS_ID"] = 1;
                    if (chkEditSchedulesDates.Checked)
                    {
                        dr["PLANNING_MODE"] = 1;
                    }
                    if (chkEditActualDates.Checked)
                    {
                        dr["EDIT_ACTUAL"] = 1;
                    }
                    dsTemp.Tables["INPUT_TASK_DETAILS"].Rows.Add(dr);

                    // Any result other than Passed aborts with the returned message, and nothing
                    // is added locally.
                    if (oTempObject.ManageTask(Operations.ManageTask_Rule_Manual, ref dsTemp, ref sMessage) != ReturnCode_Nucleus.Passed)
                    {
                        throw new Exception(sMessage);
                    }

                    oListTaskProperties.Add(TaskProperties.DATE_ENHANCEMENT_STANDARD);

                    string sMsg = string.Empty;
                    // Reloads the task's rules into oDsRules through the ref argument, so the tree
                    // shows the data as stored after the creation.
                    if (oTempObject.GetTaskDetails(iTask_ID, iTaskRevNo, oListTaskProperties, ref oDsRules, ref sMsg) != ReturnCode_Nucleus.Passed)
                    {
                        throw new Exception(sMsg);
                    }


                }
                GetRuleDetails();
                // The unsaved task's row is appended only after GetRuleDetails, then accepted at
                // once; its 'A' status, not its row state, marks it as new.
                if (iTask_ID < 1)
                {
                    oDsRules.Tables[0].Rows.Add(drRuleRow);
                    oDsRules.Tables[0].AcceptChanges();
                }
                oDsRules.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";


                // After the plan-date arrangement, the view sort by rule set, then serial number,
                // decides the order the tree shows.
                ArrangePlanDates(ref oDsRules);
                oDsRules.Tables[0].DefaultView.Sort = "RULE_SET_ID DESC,SL_NO ASC";

                xtlRuleSet.DataSource = oDsRules.Tables[0].DefaultView;
                xtlRuleSet.ExpandAll();
                xtlRuleSet.BestFitColumns();
            }
            catch (Exception ex)
            {
                // Unlike the add-rule handler, this method shows the failure to the user before
                // logging it.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiAddRule_LinkClicked", "frmTaskDetails", "WorkBreakDown");
                }
                catch
                {
                }
            }
            finally
            {
                sSQL = null;
            }
        }




    }
}
