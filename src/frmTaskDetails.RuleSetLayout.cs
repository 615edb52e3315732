/*
 * Reconfigures the task form's rule list whenever a rule set is picked in cmbRuleSet.
 * cmbRuleSet_SelectedIndexChanged is the entry point. For a single task it reads the task's
 * completion percent, calls GetRuleSetFromProject and toggles the PERCENT_COMPLETED field, then
 * calls EnableDisableColumns. GetRuleSetFromProject fills or edits the shared oDsRules data set
 * and sets the shared mode fields iParallel and iQuantity from the rule set's type codes.
 * EnableDisableColumns reads those fields together with iProgressType to set column captions,
 * limits, visibility and button states, and ends with RestoreRulesetLayOut, which loads a saved
 * XML layout chosen by iQuantity.
 */
#region USING DIRECTIVES

using System;
using System.Windows.Forms;
using System.Data;
using Shared;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.LookAndFeel;
using System.IO;
using Microsoft.Win32;
#endregion

namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sets the rule tree's columns and the navigation items from iParallel, iQuantity,
        /// iProgressType, the selected rule set, bMultipleUpdate, iTask_ID and iSummaryTask. The
        /// blocks run in sequence, and a later block overrides what an earlier one set. For
        /// example, with iQuantity 3 the sequential block enables nbiAddRule and the mode-3 block
        /// then disables it again. Any exception goes to the empty catch, so the screen can stay
        /// half configured.
        /// </summary>
        private void EnableDisableColumns()
        {
            try
            {
                int iCurrentRuleSet = -1;
                // TryParse sets the value to 0 when the text is not a number, so a non-numeric
                // selection counts as "no rule set" just like 0. A null SelectedValue throws on
                // ToString and drops straight into the empty catch.
                int.TryParse(cmbRuleSet.SelectedValue.ToString(), out iCurrentRuleSet);

                // With no rule set, the mode comes from iProgressType: 2 gives parallel 1 and
                // quantity 2, 1 gives 1/1, 0 gives 0/0, and 3 gives 0/3. Any other value leaves
                // iParallel and iQuantity as they were last set, for example by
                // GetRuleSetFromProject.
                if (iCurrentRuleSet <= 0)
                {
                    // COMBINED METHOD
                    if (iProgressType == 2)
                    {
                        iParallel = 1;
                        iQuantity = 2;
                    }
                    else if (iProgressType == 1)
                    {
                        iParallel = 1;
                        iQuantity = 1;
                    }
                    else if (iProgressType == 0)
                    {
                        iParallel = 0;
                        iQuantity = 0;
                    }
                    else if (iProgressType == 3)
                    {
                        iParallel = 0;
                        iQuantity = 3;
                    }
                }

                // Progress type 2 loses add-rule up front. A later block may re-enable it, but
                // with no rule set the block further down disables it again for type 2.
                if (iProgressType == 2)// REPLACE PERCENTAGE
                {
                    nbiAddRule.Enabled = false;
                }
                // The percentage-progress column is hidden here in every mode, and nothing later
                // in this method shows it again.
                tlcPercentageProgress.Visible = false;
                // In parallel mode, tlcPercent becomes a 0–100 weightage. The earned-percentage
                // column is shown read-only, and the forecast, achieved and planned columns are
                // hidden.
                if (iParallel == 1)
                {
                    tlcPercent.Caption = "Weightage";
                    rpPercentage.MaxLength = 100;
                    rpPercentage.MaxValue = 100;
                    rpPercentage.MinValue = 0;
                    tlcNewQuantity.Caption = "Earned Percentage";

                    tlcNewQuantity.Caption = "Earned Percentage";
                    tlcNewQuantity.OptionsColumn.AllowEdit = false;

                    tlcNewQuantity.OptionsColumn.AllowEdit = false;
                    tlcForecastQuantity.Visible = false;
                    tlcFPercentage.Visible = false;
                    tlcNewQuantity.Visible = true;
                    tlcNewQuantity.Visible = true;
                    tlcAchievedQuantity.Visible = false;
                    tlcPlannedPerc.Visible = false;
                    EnableColumns(LinkButton.RuleSet, false);
                    // Adding rules is blocked only when a project rule set (id above 0) is
                    // selected. With no set, the block further down decides.
                    if (iCurrentRuleSet > 0)
                        nbiAddRule.Enabled = false;

                    // Non-quantity parallel modes offer only the earned-percentage update.
                    // Quantity mode 2 instead places the achieved-quantity column at index 4 and
                    // pushes the finish date to 5.
                    if (iQuantity != 2)
                    {
                        nbgUpdateEarnedPercentage.Enabled = true;
                        nbgUpdateEarnedQuantity.Enabled = false;
                        tlcRuleName.VisibleIndex = 1; ;
                        tlcPercent.VisibleIndex = 2;
                        tlcNewQuantity.VisibleIndex = 3;
                        tlcActualFinishDate.VisibleIndex = 4;
                    }
                    else
                    {
                        tlcRuleName.VisibleIndex = 1; ;
                        tlcPercent.VisibleIndex = 2;
                        tlcNewQuantity.VisibleIndex = 3;
                        tlcAchievedQuantity.VisibleIndex = 4;
                        tlcActualFinishDate.VisibleIndex = 5;
                    }
                }
                // This block runs after the parallel block, so its caption, the 0–10,000,000
                // limits and the editable New Quantity column replace the parallel values. Worked
                // example with progress type 2 and no set: the mode becomes parallel 1 and
                // quantity 2, the caption goes "Weightage" then "Estimated Quantity", and MaxValue
                // goes 100 then 10000000.
                if (iQuantity == 2)
                {
                    tlcPercent.Caption = "Estimated Quantity";
                    tlcPercent.Width = 130;
                    rpPercentage.MaxLength = 10000000;
                    rpPercentage.MaxValue = 10000000;
                    rpPercentage.MinValue = 0;
                    tlcNewQuantity.Caption = "New Quantity";
                    tlcNewQuantity.OptionsColumn.AllowEdit = true;
                    tlcPlannedPerc.OptionsColumn.AllowEdit = false;
                    EnableColumns(LinkButton.RuleSet, false); // PARALLEL
                    if (iCurrentRuleSet > 0)
                        nbiAddRule.Enabled = false;
                    nbgUpdateEarnedPercentage.Enabled = false;
                    nbgUpdateEarnedQuantity.Enabled = true;
                }

                // Sequential mode resets the range to 0–100 and hides the quantity and planned
                // columns. It enables add-rule and disables both earned updates. If a set has
                // iParallel 0 with iQuantity 2, this block also replaces the quantity limits set
                // just above.
                if (iParallel == 0)
                {
                    rpPercentage.MaxLength = 100;
                    rpPercentage.MaxValue = 100;
                    rpPercentage.MinValue = 0;
                    tlcPercent.Caption = "Percentage";
                    tlcAchievedQuantity.Visible = false;
                    tlcPlannedPerc.Visible = false;
                    tlcNewQuantity.Visible = false;
                    nbiAddRule.Enabled = true;
                    nbgUpdateEarnedPercentage.Enabled = false;
                    nbgUpdateEarnedQuantity.Enabled = false;
                    tlcForecastQuantity.Visible = false;
                    tlcFPercentage.Visible = false;
                    EnableColumns(LinkButton.RuleSet, false);// SEQUENTIAL
                    tlcPlannedPerc.Visible = false;
                }

                // With no rule set, the earned-update buttons are decided again from iQuantity
                // alone. Quantity update is offered only when bMultipleUpdate is set or the task
                // already exists (iTask_ID above 0). A new single task (id 0, not multiple) gets
                // it disabled.
                if (iCurrentRuleSet <= 0)
                {
                    if (iQuantity == 2) // QUANTITY - 2
                    {
                        nbgUpdateEarnedPercentage.Enabled = false;

                        if (!bMultipleUpdate && (iTask_ID <= 0))// Single task update
                            nbgUpdateEarnedQuantity.Enabled = false;
                        else // When Multiple Updates - Enable Update Earned Quantity
                            nbgUpdateEarnedQuantity.Enabled = true;

                    }
                    else if (iQuantity == 1)// QUANTITY - 1
                    {
                        nbgUpdateEarnedPercentage.Enabled = true;
                        nbgUpdateEarnedQuantity.Enabled = false;
                    }
                    else//QUANTITY - 0
                    {
                        nbgUpdateEarnedPercentage.Enabled = false;
                        nbgUpdateEarnedQuantity.Enabled = false;
                    }
                    // Without a rule set, add-rule ends enabled for every progress type except 2.
                    if (iProgressType == 2) // REPLACE PERCENTAGE -Manual Task
                    {
                        nbiAddRule.Enabled = false;
                    }
                    else
                    {
                        nbiAddRule.Enabled = true;
                    }
                }
                // Quantity mode 0 forces both earned updates off, whether or not a rule set is
                // chosen.
                if (iQuantity == 0)
                {
                    nbgUpdateEarnedPercentage.Enabled = false;
                    nbgUpdateEarnedQuantity.Enabled = false;

                }

                // This applies the same single-task rule as above, now also when a rule set is
                // chosen. The braceless else pairs with the inner if, so it runs only when
                // iQuantity is 2.
                if (iQuantity == 2)
                if (!bMultipleUpdate && (iTask_ID <= 0))// Single task update
                    nbgUpdateEarnedQuantity.Enabled = false;
                else // When Multiple Updates - Enable Update Earned Quantity
                    nbgUpdateEarnedQuantity.Enabled = true;
                // Mode 3 allows only the earned-quantity update, under the same new-single-task
                // condition, and always turns add-rule off, whatever the blocks above set.
                if (iQuantity == 3)
                {
                    nbgUpdateEarnedPercentage.Enabled = false;

                    if (!bMultipleUpdate && (iTask_ID <= 0))// Single task update
                        nbgUpdateEarnedQuantity.Enabled = false;
                    else // When Multiple Updates - Enable Update Earned Quantity
                        nbgUpdateEarnedQuantity.Enabled = true;
                    nbiAddRule.Enabled = false;

                }

                // Summary tasks are checked last, so they always end with the percentage and both
                // earned updates disabled, whatever the mode.
                if (iSummaryTask == 1)
                {
                    nbiUpdatePercentage.Enabled = false;
                    nbgUpdateEarnedQuantity.Enabled = false;
                    nbgUpdateEarnedPercentage.Enabled = false;
                }
                // The saved layout is restored after all the settings above, so the widths, order
                // and visibility it holds can replace what this method set.
                RestoreRulesetLayOut();
            }
            catch
            {
            }
            finally
            {

            }
        }

        /// <summary>
        /// Picks the layout file for the current iQuantity: the current-view file if it exists,
        /// otherwise the default file. If neither exists, or iQuantity is outside 0–3, the tree
        /// layout is left as it is. Read errors are swallowed.
        /// </summary>
        private void RestoreRulesetLayOut()
        {
            try
            {
                // Each of the four modes keeps its own pair of files, so a layout saved in
                // quantity mode is never applied to the sequential, parallel or hybrid modes.
                if (iQuantity == 2)// QUANTITY - 2
                {
                    if (System.IO.File.Exists(sCurrentViewRuleQuantity))
                    {
                        xtlRuleSet.RestoreLayoutFromXml(sCurrentViewRuleQuantity);
                    }
                    else if (System.IO.File.Exists(sDefaultViewRuleQuantity))
                    {
                        xtlRuleSet.RestoreLayoutFromXml(sDefaultViewRuleQuantity);
                    }
                }
                else if (iQuantity == 1)// QUANTITY - 1
                {
                    if (System.IO.File.Exists(sCurrentViewRuleParallel))
                    {
                        xtlRuleSet.RestoreLayoutFromXml(sCurrentViewRuleParallel);
                    }
                    else if (System.IO.File.Exists(sDefaultViewRuleParallel))
                    {
                        xtlRuleSet.RestoreLayoutFromXml(sDefaultViewRuleParallel);
                    }
                }
                else if (iQuantity == 0)//QUANTITY - 0
                {
                    if (System.IO.File.Exists(sCurrentViewRuleSeq))
                    {
                        xtlRuleSet.RestoreLayoutFromXml(sCurrentViewRuleSeq);
                    }
                    else if (System.IO.File.Exists(sDefaultViewRuleSeq))
                    {
                        xtlRuleSet.RestoreLayoutFromXml(sDefaultViewRuleSeq);
                    }
                }
                else if (iQuantity == 3)// QUANTITY - 3
                {
                    if (System.IO.File.Exists(sCurrentViewRuleHybrid))
                    {
                        xtlRuleSet.RestoreLayoutFromXml(sCurrentViewRuleHybrid);
                    }
                    else if (System.IO.File.Exists(sDefaultViewRuleHybrid))
                    {
                        xtlRuleSet.RestoreLayoutFromXml(sDefaultViewRuleHybrid);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reacts to a new rule-set selection. It reloads the rules, updates the mode fields and
        /// the PERCENT_COMPLETED field, then reconfigures the columns. The finally block re-sorts
        /// oDsRules and rebinds xtlRuleSet on every exit path.
        /// </summary>
        private void cmbRuleSet_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string[] sStoredProcedure = new string[1];
            DataSet oTds = new DataSet();
            string sErr = string.Empty;
            int iStatus = -1;

            try
            {

                // In view mode, or when iTaskStatus is 4, nothing is reloaded. Because the return
                // sits inside try, the finally still rebinds the tree.
                if (eOperationMode == OperationMode.View || iTaskStatus == 4)// VIEW MODE
                {
                    return;
                }
                // A multiple-task update stores the parsed id in the field iRulesetid and uses the
                // overload that takes that id. It does not read any task percentage, since there
                // is no single task.
                if (this.bMultipleUpdate)
                {
                    int.TryParse(this.cmbRuleSet.SelectedValue.ToString(), out iRulesetid);
                    GetRuleSetFromProject(iRulesetid);
                    GetRuleSet(true);
                }
                else
                {
                    // Single-element query array for oTools.GetData that reads the task's stored
                    // completion percent by iTask_ID.
                    sStoredProcedure[0] = "*, SELECT PERCENT_COMPLETED FROM WBS_DETAILS WHERE TASK_ID = " + iTask_ID;
                    iStatus = oTools.GetData(oTools.Native, sStoredProcedure, ref oTds, ref sErr);

                    // The percent is read only when the call returns status 1 with at least one
                    // row. Otherwise iTaskPercent keeps its previous value.
                    if (iStatus == 1 && oTds != null && oTds.Tables.Count > 0 && oTds.Tables[0].Rows.Count > 0)
                    {
                        // A non-numeric value leaves iTaskPercent at 0, because decimal.TryParse
                        // writes 0 on failure.
                        decimal.TryParse(oTds.Tables[0].Rows[0]["PERCENT_COMPLETED"].ToString(), out iTaskPercent);
                    }

                    string sDate = string.Empty;

                    // Finds the latest actual finish date among this task and revision's rules
                    // whose completion equals the task's percent. Invariant culture keeps the
                    // decimal point in the filter, for example "COMPLETION_PERCENTAGE = 37.5"
                    // rather than "37,5".
                    if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0)
                        sDate = oDsRules.Tables[0].Compute("MAX(ACT_FINISH_DATE)", "COMPLETION_PERCENTAGE = " + iTaskPercent.ToString(System.Globalization.CultureInfo.InvariantCulture) + " AND TASK_ID=" + iTask_ID + " AND TASK_REV_NO=" + iTaskRevNo).ToString();


                    // CODE TO FETCH RULESET AUTOMATICALLY FROM PROJECT LEVEL

                    GetRuleSetFromProject();

                    // CODE FETCH RULESET AUTOMATICALLY FROM PROJECT LEVEL

                    iRulesetid = System.Convert.ToInt32(cmbRuleSet.SelectedValue.ToString());
                    // Before this, iRulesetid is set with Convert.ToInt32, which throws on
                    // non-numeric text, unlike the TryParse calls elsewhere. The exception then
                    // surfaces in the warning box below. A false result with an empty message is
                    // silent.
                    string sMessage = string.Empty;
                    if (!SetTaskPercentage_BasedOnRulesRemaining(ref sMessage))
                    {
                        if (sMessage != string.Empty)
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // With a rule set chosen, manual editing of PERCENT_COMPLETED is disabled.
                    // Without one, it is re-enabled only when txtWF is empty and the task has no
                    // linked objects. Otherwise the field is left as it was.
                    if (iRulesetid > 0)
                    {
                        SetValue("PERCENT_COMPLETED".ToString(), UICustomizationDSColumns.ENABLED.ToString(), false, ref sErr);
                    }
                    else
                    {
                        if ((txtWF.Text == null || txtWF.Text.Length <= 0) && (!HasLinkedObjects(iTask_ID)))
                        {
                            SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), true, ref sErr);
                        }
                    }

                }
                // This runs after GetRuleSetFromProject has set iParallel and iQuantity from the
                // chosen set, so the columns reflect the new set.
                EnableDisableColumns();
            }
            catch (System.Exception oEx)
            {
                // Load or parse errors are shown as a warning instead of propagating. The finally
                // block still rebinds the tree afterwards.
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                //Rule Filter
                oDsRules.Tables[0].DefaultView.Sort = "RULE_SET_ID DESC,SL_NO ASC";
                // The sort is set on the view before binding, so rows appear with higher
                // RULE_SET_ID first and by SL_NO inside each set. The new-task path inside
                // GetRuleSetFromProject sets a ROW_STATUS filter on the same view, and this block
                // leaves that filter as it is.
                xtlRuleSet.DataSource = oDsRules.Tables[0].DefaultView;
                xtlRuleSet.RefreshDataSource();
                this.xtlRuleSet.Refresh();
            }
        }

        /// <summary>
        /// Loads the selected rule set's rules into oDsRules and sets iParallel and iQuantity from
        /// its type codes. If the set id is already in oDsRuleLocal, it edits the rows in memory
        /// and returns early. Otherwise it re-queries the task rules, the rule attributes and the
        /// rule-set list, merges the earlier manual and deleted rows back in, and rebinds the tree.
        /// It returns the GetData status (0 when no set is chosen on the in-memory path), or -1
        /// with the message in sErr on an exception.
        /// </summary>
        private int GetRuleSetFromProject()
        {
            string[] sStoredProcedure = new string[3];
            string[] _sStoredProcedure = new string[1];
            int iStatus = 0;
            int iRuleSetType = 0;
            DataSet oTds = new DataSet();
            int iRuleSetId = 0;
            DataRow drRow = null;
            DataRow[] odr = null;
            DataRow[] odrSel = null;
            DataRow[] dr = null;
            DataRow[] _drNew = null;
            DataRow[] _drSel = null;
            DataRow[] drdeleted = null;
            try
            {

                // A non-numeric selection gives 0, which then matches no project set in the
                // filters below.
                int.TryParse(this.cmbRuleSet.SelectedValue.ToString(), out iRuleSetId);

                if (this.oDsRuleLocal != null && this.oDsRuleLocal.Tables.Count > 0 && this.oDsRuleLocal.Tables[0].Rows.Count > 0)
                {
                    //CHECK RULE SET ID PARTICIPATE IN ORDER LOCAL RULE TABLE
                    if (this.oDsRuleLocal.Tables[0].Select("RULE_SET_ID =" + iRuleSetId).Length > 0)
                    {
                        //USING THIS RULE IN TASK RULE

                        if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0)
                        {
                            // Project rules (RULE_TYPE 0) of other sets are removed outright
                            // rather than marked, and AcceptChanges commits the removal so they do
                            // not stay as pending deletions.
                            dr = oDsRules.Tables[0].Select("RULE_TYPE = 0 AND RULE_SET_ID <>  " + iRuleSetId);

                            if (dr != null && dr.Length > 0)
                            {
                                for (int irrCtr = 0; irrCtr < dr.Length; irrCtr++)
                                {
                                    oDsRules.Tables[0].Rows.Remove(dr[irrCtr]);
                                }
                                oDsRules.Tables[0].AcceptChanges();
                            }
                            // This set's project rules go back to status 'O', and so do their
                            // RULE_TYPE 1 children, which are found by PARENT_RULE_ID equal to the
                            // parent's RULE_ID. A RULE_ID that does not convert throws, and the
                            // outer catch then returns -1.
                            drdeleted = oDsRules.Tables[0].Select("RULE_TYPE = 0 AND RULE_SET_ID =  " + iRuleSetId + " AND ROW_STATUS <> 'O' ");
                            if (drdeleted != null && drdeleted.Length > 0)
                            {
                                for (int irrCtr = 0; irrCtr < drdeleted.Length; irrCtr++)
                                {
                                    drdeleted[irrCtr]["ROW_STATUS"] = 'O';

                                    // The column check comes first because Select throws when the
                                    // filter names a column the table lacks.
                                    if (oDsRules.Tables[0].Columns.Contains("PARENT_RULE_ID"))
                                    {
                                        _drSel = oDsRules.Tables[0].Select("PARENT_RULE_ID = " + System.Convert.ToInt32(drdeleted[irrCtr]["RULE_ID"].ToString()) + " AND RULE_TYPE = 1");
                                        if (_drSel != null && _drSel.Length > 0)
                                        {
                                            for (int iImptCtr = 0; iImptCtr < _drSel.Length; iImptCtr++)
                                            {
                                                _drSel[iImptCtr]["ROW_STATUS"] = 'O';
                                            }
                                        }
                                    }
                                }
                                oDsRules.Tables[0].AcceptChanges();
                            }
                            // Manual rows (types 1 and 2) previously marked 'D' are restored to
                            // 'O'. No AcceptChanges follows, so these edits stay as pending
                            // changes in the table.
                            drdeleted = oDsRules.Tables[0].Select("(RULE_TYPE = 1 OR RULE_TYPE = 2) AND ROW_STATUS = 'D'");
                            if (drdeleted != null && drdeleted.Length > 0)
                            {
                                for (int irrCtr = 0; irrCtr < drdeleted.Length; irrCtr++)
                                    drdeleted[irrCtr]["ROW_STATUS"] = 'O';
                            }
                        }
                        //GET RULE PARALLEL or SEQUENTIAL TYPE
                        if(iRuleSetId>0)
                        {
                        // RULE_SET_TYPE 1 maps to iParallel 1, and any other value maps to 0.
                        // PROGRESS_VALUE_TYPE is copied straight into iQuantity.
                        _sStoredProcedure[0] = "*,SELECT RULE_SET_TYPE,PROGRESS_VALUE_TYPE FROM ORDER_RULE_SET_MSTR WHERE RULE_SET_ID = " + iRuleSetId;
                        iStatus = oTools.GetData(oTools.Native, _sStoredProcedure, ref oTds, ref sErr);
                        if (oTds != null && oTds.Tables.Count > 0 && oTds.Tables[0].Rows.Count > 0)
                            int.TryParse(oTds.Tables[0].Rows[0]["RULE_SET_TYPE"].ToString(), out iRuleSetType);

                            int.TryParse(oTds.Tables[0].Rows[0]["PROGRESS_VALUE_TYPE"].ToString(), out iQuantity);
                            if (iRuleSetType == 1)
                            {
                                iParallel = 1;
                            }
                            else
                            {
                                iParallel = 0;
                            }
                        }


                        // For a new task (id 0) the in-memory rows are bound directly, with 'D'
                        // rows filtered out. An existing task is reloaded through
                        // GetRuleSet(false).
                        if (iTask_ID == 0)
                        {

                            if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0)
                            {
                                oDsRules.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
                            }

                            if (oDsRules != null && oDsRules.Tables.Count > 0)
                            {
                                oDsRules.Tables[0].DefaultView.Sort = "RULE_SET_ID DESC,SL_NO ASC";
                                xtlRuleSet.DataSource = oDsRules.Tables[0].DefaultView;
                                xtlRuleSet.RefreshDataSource();
                                this.xtlRuleSet.Refresh();
                                xtlRuleSet.BestFitColumns();
                            }
                        }
                        else
                        {
                            GetRuleSet(false);
                        }
                        xtlRuleSet.ExpandAll();
                        // The early return skips the database reload below. iStatus is 0 here when
                        // no set was chosen, since the type query did not run.
                        return iStatus;
                    }
                }

                //Convert ruleset type
                
                if (iRuleSetId > 0)
                {
                // Same type lookup as on the in-memory path, for a set that was not found in
                // oDsRuleLocal.
                _sStoredProcedure[0] = "*,SELECT RULE_SET_TYPE,PROGRESS_VALUE_TYPE FROM ORDER_RULE_SET_MSTR WHERE RULE_SET_ID = " + iRuleSetId;
                iStatus = oTools.GetData(oTools.Native, _sStoredProcedure, ref oTds, ref sErr);
                if (oTds != null && oTds.Tables.Count > 0 && oTds.Tables[0].Rows.Count > 0)
                    int.TryParse(oTds.Tables[0].Rows[0]["RULE_SET_TYPE"].ToString(), out iRuleSetType);
                
                    int.TryParse(oTds.Tables[0].Rows[0]["PROGRESS_VALUE_TYPE"].ToString(), out iQuantity);

                    if (iRuleSetType == 1)
                    {
                        iParallel = 1;
                    }
                    else
                    {
                        iParallel = 0;
                    }
                }
                // filter Ruleset values to eliminate manual task rules

                if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0)
                {
                    // These rows are collected before oDsRules is reloaded so they can be merged
                    // back afterwards. odr holds live manual rules. dr holds child rules that are
                    // not new ('A'), plus any row already marked 'D'.
                    odr = oDsRules.Tables[0].Select(" RULE_TYPE <> 0 AND ROW_STATUS<>'D' ");

                    dr = oDsRules.Tables[0].Select("((PARENT_RULE_ID <>-2 AND PARENT_RULE_ID <>0) AND ROW_STATUS <> 'A') OR ROW_STATUS ='D'");

                }

                // First query. If the task has no stored rules from this set, it returns the
                // task's top-level manual rules, with RULE_SET_ID 0 and PARENT_RULE_ID -2 when
                // null. These are joined by union with the set's template rules as new rows:
                // PARENT_RULE_ID -1, RULE_TYPE 0, status 'A'. Otherwise it returns every stored
                // rule of the task as 'O', with PARENT_RULE_ID set to the real parent, or else -1
                // for project rules and -2 for manual ones. Both branches turn the association and
                // link codes into text.
                sStoredProcedure[0] = "*,if not exists( SELECT DISTINCT WTR.RULE_ID from  WBS_TASK_RULES WTR INNER JOIN ORDER_RULE  "
                    + "\r\n                    ON ORDER_RULE.RULE_ID = WTR.RULE_ID "
                    + "\r\n                    WHERE WTR.TASK_ID=" + iTask_ID + "and WTR.TASK_REV_NO =" + iTaskRevNo + "and ORDER_RULE.RULE_SET_ID=" + iRuleSetId + " "
                    + "\r\n                    ) SELECT  TASK_ID,WTR.SL_NO, 0 AS RULE_SET_ID,isnull(WTR.PARENT_RULE_ID,-2)PARENT_RULE_ID,"
                    + "WTR.RULE_ID, WTR.STAGE_NAME, WTR.LCS_CODE, WTR.ACT_FINISH_DATE,"
                    + "\r\n                    WTR.APP_STAT_CODE,WTR.RULE_DESCRIPTION , WTR.FORECAST_FINISH_DATE,WTR.COMPLETION_PERCENTAGE,"
                    + "WTR.CUST_PLANNED_VALUE,"
                    + "\r\n \r\n                    WTR.PLAN_FINISH_DATE,WTR.TASK_REV_NO,'O' AS ROW_STATUS, "
                    + "\r\n                    WTR.WF_TEAM_ID,WTR.USER_REV_NO_VALUE, WTR.INTR_STAT_CODE,"
                    + "WTR.ACTUAL_VALUE,WTR.EARNED_VALUE,0.00 AS CUM_PERCENTAGE_PROGRESS,0.00 AS PERCENTAGE_PROGRESS,"
                    + "\r\n                    WTR.RULE_TYPE,WFT.WF_TEAM_NAME , 'Manual Rules'  MANUAL_PLAN_STAGE_STR ,WTR.RULE_TEXT,WTR.RULE_TEXT_INTERNAL,"
                    + "\r\n                    CASE WHEN WTR.DOCUMENT_ATTACHED = 0 THEN 'No' ELSE 'Yes'END AS DOCUMENT_ATTACHED,WTR.WF_STAGE_MODE,WTR.SCHEDULE_CODE,"
                    + "\r\n\t\t\t\t\tCASE WTR.ASSOCIATION_TYPE "
                    + "\r\n                    WHEN 0 THEN 'Markups'               WHEN 1  THEN 'Comments'                    WHEN 4  THEN 'Specter'     "
                    + "\r\n                    WHEN 6 THEN 'Related Files'         WHEN 10 THEN 'Squad Check Comments'        WHEN 11 THEN 'Client Comments'"
                    + "\r\n                    WHEN 12 THEN 'Referenced Documents' "
                    + "\r\n                    END AS ASSOCIATION_TYPE,"
                    + "\r\n\t\t\t\t\tCASE WTR.LINK_TYPE "
                    + "            WHEN 0 THEN 'Link'          WHEN 1 THEN 'Refer'            WHEN 2 THEN  'Link/Refer' "
                    + "\r\n                    END AS LINK_TYPE,NULL AS FORECASTED_VALUE,REMARKS"
                    + "\r\n                    FROM WBS_TASK_RULES WTR   "
                    + "\r\n                    LEFT JOIN WF_TEAM_MST WFT ON WFT.WF_TEAM_ID=WTR.WF_TEAM_ID "
                    + "\r\n                    WHERE WTR.RULE_TYPE<> 0 and ISNULL(WTR.PARENT_RULE_ID,0) = 0"
                    + " and WTR.TASK_ID=" + iTask_ID + "\r\n                    union  "

                    + "\r\n                    SELECT 0 AS TASK_ID,ORDER_RULE.SL_NO,ORDER_RULE.RULE_SET_ID,-1 PARENT_RULE_ID,ORDER_RULE.RULE_ID,'' AS STAGE_NAME ,"
                    + "'' AS STATUS_CODE"
                    + "\r\n                    ,NULL ACT_FINISH_DATE, '' AS APP_STAT_CODE,ORDER_RULE.RULE_DESCRIPTION ,ORDER_RULE.FORECAST_FINISH_DATE "
                    + "\r\n                    AS FORECAST_FINISH_DATE,ORDER_RULE.COMPLETION_PERCENTAGE_RULE AS COMPLETION_PERCENTAGE,"
                    + "ORDER_RULE.COMPLETION_CUST_PERCENTAGE_RULE AS CUST_PLANNED_VALUE, "
                    + "\r\n                    ORDER_RULE.PLAN_FINISH_DATE AS PLAN_FINISH_DATE,0 AS TASK_REV_NO,'A' AS ROW_STATUS,'' AS "
                    + "\r\n                    WF_TEAM_ID,'' AS USER_REV_NO,'' AS INTR_STAT_CODE,0.00 as  ACTUAL_VALUE,"
                    + "0.00 as EARNED_VALUE,0.00 AS CUM_PERCENTAGE_PROGRESS,0.00 AS PERCENTAGE_PROGRESS,0 AS RULE_TYPE,'' AS WF_TEAM_NAME, 'PROJECT RULES'"
                    + " AS \r\n                    MANUAL_PLAN_STAGE_STR, ORDER_RULE.RULE_TEXT,ORDER_RULE.RULE_TEXT_INTERNAL, '' as DOCUMENT_ATTACHED, "
                    + "NULL as WF_STAGE_MODE,'' AS ASSOCIATION_TYPE ,'' AS LINK_TYPE,"
                    + "\r\n                    '' as SCHEDULE_CODE,NULL AS FORECASTED_VALUE,NULL AS REMARKS FROM ORDER_RULE ORDER_RULE "
                    + "\r\n                    WHERE ORDER_RULE.RULE_SET_ID=" + iRuleSetId

                    + "\r\n                    ELSE "

                    + "\r\n                    SELECT  WWS.TASK_ID,WWS.SL_NO, WTRS.RULE_SET_ID, "
                    + "\r\n                    CASE WHEN isnull(WWS.PARENT_RULE_ID,0)<>0  THEN WWS.PARENT_RULE_ID ELSE case WHEN RULE_TYPE=0 THEN -1 ELSE -2 END END AS PARENT_RULE_ID"
                    + "\r\n                    ,WWS.RULE_ID, WWS.STAGE_NAME, WWS.LCS_CODE,WWS.ACT_FINISH_DATE, "
                    + "\r\n                    WWS.APP_STAT_CODE,WWS.RULE_DESCRIPTION , WWS.FORECAST_FINISH_DATE,"
                    + "\r\n                    WWS.COMPLETION_PERCENTAGE ,WWS.CUST_PLANNED_VALUE, WWS.PLAN_FINISH_DATE"
                    + "\r\n                    ,WWS.TASK_REV_NO,'O' AS ROW_STATUS, WWS.WF_TEAM_ID,WWS.USER_REV_NO_VALUE,WWS.INTR_STAT_CODE,"
                    + "\r\n                    WWS.RULE_TYPE,WFT.WF_TEAM_NAME ,CASE WHEN RULE_TYPE=0"
                    + "\r\n                    THEN 'Project Rules' else 'Manual Rules' end as MANUAL_PLAN_STAGE_STR, "
                    + "CASE WHEN WWS.DOCUMENT_ATTACHED = 0 THEN 'No' ELSE 'Yes'END AS DOCUMENT_ATTACHED,"
                    + "WWS.WF_STAGE_MODE,WWS.SCHEDULE_CODE ,0.00 as  ACTUAL_VALUE,0.00 as EARNED_VALUE,"
                    + "0.00 AS CUM_PERCENTAGE_PROGRESS,0.00 AS PERCENTAGE_PROGRESS,"
                    + "\r\n                    CASE WWS.ASSOCIATION_TYPE "
                    + "\r\n                    WHEN 0 THEN 'Markups'               WHEN 1  THEN 'Comments'                    WHEN 4  THEN 'Specter'     "
                    + "\r\n                    WHEN 6 THEN 'Related Files'         WHEN 10 THEN 'Squad Check Comments'        WHEN 11 THEN 'Client Comments'"
                    + "\r\n                    WHEN 12 THEN 'Referenced Documents' "
                    + "\r\n                    END AS ASSOCIATION_TYPE,"
                    + "\r\n\t\t\t\t\tCASE WWS.LINK_TYPE "
                    + "            WHEN 0 THEN 'Link'          WHEN 1 THEN 'Refer'            WHEN 2 THEN  'Link/Refer' "
                    + "\r\n                    END AS LINK_TYPE"
                    + "\r\n                    FROM WBS_TASK_RULES WWS  "
                    + "\r\n                    LEFT JOIN WF_TEAM_MST WFT ON WFT.WF_TEAM_ID=WWS.WF_TEAM_ID "
                    + "\r\n                    INNER JOIN WBS_TASK_RULE_SET WTRS ON WTRS.TASK_ID = WWS.TASK_ID AND WTRS.TASK_REV_NO = WWS.TASK_REV_NO"
                    + "\r\n                    WHERE WWS.TASK_ID=" + iTask_ID + "";

                // Second query: the attribute details of every rule in every rule set of the order
                // linked to this WBS through WBS_HEADER.
                sStoredProcedure[1] = "*, SELECT ORSM.RULE_SET_ID,ORD.ATTRIBUTE_VALUE,ORD.ATTRIBUTE_ID,ORD.RULE_ID,"
                    + "ORSM.RULE_SET_TYPE,ORSM.PROGRESS_VALUE_TYPE FROM ORDER_RULE_DTLS ORD \r\n"
                    + "                INNER JOIN ORDER_RULE ON ORD.RULE_ID = ORDER_RULE.RULE_ID\r\n"
                    + "                INNER JOIN ORDER_RULE_SET_MSTR ORSM ON ORSM.RULE_SET_ID = ORDER_RULE.RULE_SET_ID\r\n"
                    + "                INNER JOIN WBS_HEADER WH ON WH.ORDER_ID = ORSM.ORDER_ID  WHERE WH.WBS_ID="+ iWBS_ID;

                // Third query: the order's rule sets with their type codes. The code below reads
                // it as table 2 to set iParallel and iQuantity.
                sStoredProcedure[2] = "*, SELECT ORSM.RULE_SET_ID,ORSM.RULE_SET_TYPE,ORSM.PROGRESS_VALUE_TYPE FROM ORDER_RULE_SET_MSTR ORSM                        "
                                    + "\r\n                INNER JOIN WBS_HEADER WH ON WH.ORDER_ID = ORSM.ORDER_ID  WHERE WH.WBS_ID=" + iWBS_ID;
                // All three queries go into oDsRules in one call. The code below treats table 0 as
                // the rules and table 2 as the rule-set list, matching the array order.
                iStatus = oTools.GetData(oTools.Native, sStoredProcedure, ref oDsRules, ref sErr);

                // A status of 0 or less returns before any merging or rebinding, leaving the tree
                // on its previous data source.
                if (iStatus <= 0)
                    return iStatus;

                if (oDsRules != null && oDsRules.Tables.Count > 0)
                {
                    // The column is added if missing, because the handler's MAX(ACT_FINISH_DATE)
                    // Compute and the tree both rely on it.
                    if (!oDsRules.Tables[0].Columns.Contains("ACT_FINISH_DATE"))
                    {
                        oDsRules.Tables[0].Columns.Add("ACT_FINISH_DATE", typeof(DateTime));
                    }

                    if (odr != null && odr.Length > 0)
                    {
                        for (int ictr = 0; ictr < odr.Length; ictr++)
                        {
                            drRow = null;
                            drRow = odr[ictr];
                            // A manual row is re-imported only when no reloaded row has the same
                            // description. For example, a manual "Review" rule already returned by
                            // the query is not duplicated. Import errors skip just that row.
                            odrSel = oDsRules.Tables[0].Select("RULE_DESCRIPTION='" + oTools.CompileSQL(drRow["RULE_DESCRIPTION"].ToString()) + "'");
                            if (odrSel.Length == 0)
                            {
                                try
                                {
                                    oDsRules.Tables[0].ImportRow(drRow);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    if (dr != null && dr.Length > 0)
                    {
                        int idr = 0;
                        while (idr < dr.Length)
                        {

                            // The placeholder ids -1 and -2 are skipped. Every other collected row
                            // is marked 'D', either on the reloaded row with the same RULE_ID or
                            // by importing the marked copy, so deletions survive the reload.
                            if (oTools.ConvertToInt(dr[idr]["RULE_ID"].ToString()) == -2 || oTools.ConvertToInt(dr[idr]["RULE_ID"].ToString()) == -1)
                            {
                            }
                            else
                            {
                                drRow = null;
                                drRow = dr[idr];
                                drRow["ROW_STATUS"] = "D";
                                try
                                {
                                    _drNew = oDsRules.Tables[0].Select("RULE_ID = " + drRow["RULE_ID"]);
                                    if (_drNew != null && _drNew.Length > 0)
                                    {
                                        _drNew[0]["ROW_STATUS"] = "D";
                                    }
                                    else
                                    {
                                        oDsRules.Tables[0].ImportRow(drRow);
                                    }
                                }
                                catch
                                {
                                }
                            }
                            // The index is advanced for both skipped and handled rows, so the loop
                            // visits each collected row exactly once.
                            idr++;
                        }                     

                    }
                      

                }

                // AcceptChanges makes every merged row unchanged. 'D' is then only a ROW_STATUS
                // value, not a DataRowState deletion.
                oDsRules.Tables[0].AcceptChanges();


                // GET RULE SET

                if (iTask_ID == 0)
                {
                    // A new task loads the rule set with GetRuleSet(true), then hides 'D' rows
                    // through the view filter before binding. An existing task uses
                    // GetRuleSet(false).
                    GetRuleSet(true);

                    if (oDsRules != null && oDsRules.Tables.Count > 0 && oDsRules.Tables[0].Rows.Count > 0)
                    {
                        oDsRules.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
                    }

                    if (oDsRules != null && oDsRules.Tables.Count > 0)
                    {
                        oDsRules.Tables[0].DefaultView.Sort = "RULE_SET_ID DESC,SL_NO ASC";
                        xtlRuleSet.DataSource = oDsRules.Tables[0].DefaultView;
                        xtlRuleSet.RefreshDataSource();
                        this.xtlRuleSet.Refresh();
                        xtlRuleSet.BestFitColumns();
                    }
                }
                else
                {
                    GetRuleSet(false);
                }


                // The type codes from the rule-set list replace those read above. Here
                // RULE_SET_TYPE is copied straight into iParallel, so a type 2 gives iParallel 2,
                // not the 1/0 mapping used earlier.
                if (oDsRules != null && oDsRules.Tables.Count > 1 && oDsRules.Tables[2].Rows.Count > 0)
                {
                    DataRow[] drRuleType = oDsRules.Tables[2].Select("RULE_SET_ID=" + iRuleSetId);
                    if (drRuleType.Length > 0)
                    {
                        int.TryParse(drRuleType[0]["RULE_SET_TYPE"].ToString(), out iParallel);
                        int.TryParse(drRuleType[0]["PROGRESS_VALUE_TYPE"].ToString(), out iQuantity);
                    }

                    // Parallel sets toggle the two earned-update items right away.
                    // EnableDisableColumns, which the handler calls afterwards, sets them again.
                    if (iParallel == 1 && iQuantity != 2)
                    {
                        nbgUpdateEarnedPercentage.Enabled = true;
                        nbgUpdateEarnedQuantity.Enabled = false;
                    }
                    if (iParallel == 1 && iQuantity == 2)
                    {
                        nbgUpdateEarnedPercentage.Enabled = false;
                        nbgUpdateEarnedQuantity.Enabled = true;
                    }
                }
                // Returns the positive GetData status after a full reload.
                return iStatus;
            }
            catch (Exception e)
            {
                // The message goes to the form's sErr field. The callers in this file ignore the
                // return value, so the -1 is only visible through sErr.
                sErr = e.Message;
                return iStatus = -1;
            }

            finally
            {

            }
        }
    }
}
