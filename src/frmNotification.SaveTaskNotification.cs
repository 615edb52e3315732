/*
 * Checks and saves notification settings for either a genealogy record or one or more tasks,
 * depending on bIsForGenealogy. The save handler walks the edited rows in oDsGenoNotify or
 * oDsTaskDetails and flags any recipient whose on-event, on-delay, before and after settings are
 * all zero. Flagged rows are listed in a modal grid and nothing is saved. Otherwise the handler
 * calls the update helpers. Each helper fetches an empty input schema from
 * cWorkBreakdownStructure, copies added, changed and deleted rows into the matching input tables,
 * and submits them in one manage call.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Nucleus_GateWay;
using Shared;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;


namespace WorkBreakdown
{
    public partial class frmNotification : Form
    {
        /// <summary>
        /// Runs in three stages: an early exit when no recipient was entered at all, a check that
        /// builds oDsNotReturn from unconfigured rows, and then either showing those rows or
        /// saving. Any exception from any stage, including those rethrown by the update helpers,
        /// ends in the message box at the bottom, and the form stays open.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The result table's columns depend on the mode, so later code that writes "TYPE" or
            // "RULE_NAME" must only run in task mode, and "GROUP_DESC" only in genealogy mode.
            DataSet oDsNotReturn = new DataSet();
            oDsNotReturn.Tables.Add();
            // TYPE tells task rows from rule rows, so it exists only in task mode; genealogy mode
            // has a single source table.
            if(!bIsForGenealogy)
                oDsNotReturn.Tables[0].Columns.Add("TYPE", typeof(string));
            oDsNotReturn.Tables[0].Columns.Add("LOGIN_NAME", typeof(string));
            // Genealogy rows name a user group where task and rule rows name a rule, so the third
            // column is chosen by mode.
            if(bIsForGenealogy)
                oDsNotReturn.Tables[0].Columns.Add("GROUP_DESC", typeof(string));
            else
                oDsNotReturn.Tables[0].Columns.Add("RULE_NAME", typeof(string));
            oDsNotReturn.Tables[0].Columns.Add("NOTIFICATION_EVENT_TYPE", typeof(string));
            oDsNotReturn.Tables[0].Columns.Add("REASON", typeof(string));
            DataRow dr = null;
            // Each section (task, rule, genealogy) has its own flag and parsed values, declared
            // outside the loops and overwritten for every row.
            bool bIsEventNotConfg = false;
            // The -1 start values never reach a comparison, because int.TryParse assigns the out
            // value on every row before it is tested.
            int iERROR_CODE = -1;
            int iDELAY_ERROR_CODE = -1;
            decimal dBEFORE_EVENT = 0;
            decimal dAFTER_EVENT = 0;
            
            bool bIsNotEventConfgRule = false;
            int iERROR_CODE_R = -1;
            int iDELAY_ERROR_CODE_R = -1;
            decimal dBEFORE_EVENT_R = 0;
            decimal dAFTER_EVENT_R = 0;

            bool bIsNotEventConfgGeno = false;
            int iGENO_ERROR_CODE = -1;
            int iGENO_DEL_ERROR_CODE = -1;

            try
            {
                #region GenealogyNotification
                // Genealogy mode: only oDsGenoNotify is read, and its first table holds both user
                // and group recipients.
                if (bIsForGenealogy)
                {
                    if (oDsGenoNotify != null && oDsGenoNotify.Tables.Count>0 && oDsGenoNotify.Tables[0].Rows.Count > 0)
                    {
                        // When every row lacks a LOGIN_NAME and also lacks a GROUP_DESC, no
                        // recipient was entered, so the form closes without saving or showing a
                        // message.
                        DataRow[] drRows = oDsGenoNotify.Tables[0].Select("LOGIN_NAME IS NULL");
                        if (drRows != null && drRows.Length == oDsGenoNotify.Tables[0].Rows.Count)
                        {
                            DataRow[] drRowsGrp = oDsGenoNotify.Tables[0].Select("GROUP_DESC IS NULL");
                            if (drRowsGrp != null && drRowsGrp.Length == oDsGenoNotify.Tables[0].Rows.Count)
                            {
                                this.Hide();
                                return;
                            }
                        }
                    }
                    // Second pass over the same rows: checks that each active recipient has at
                    // least one event setting.
                    if (oDsGenoNotify != null && oDsGenoNotify.Tables.Count > 0 && oDsGenoNotify.Tables[0].Rows.Count > 0)
                    {
                        for (int c = 0; c < oDsGenoNotify.Tables[0].Rows.Count; c++)
                        {
                            decimal dGenoBefEvent, dGenoAftEvent;
                            // A blank cell counts as 0; a non-numeric one makes Convert.ToDecimal
                            // throw FormatException, which the outer catch shows in a message box.
                            if (oDsGenoNotify.Tables[0].Rows[c]["BEFORE_EVENT"].ToString().Length > 0)
                                dGenoBefEvent = Convert.ToDecimal(oDsGenoNotify.Tables[0].Rows[c]["BEFORE_EVENT"].ToString());
                            else
                                dGenoBefEvent = 0.00M;
                            if (oDsGenoNotify.Tables[0].Rows[c]["AFTER_EVENT"].ToString().Length > 0)
                                dGenoAftEvent = Convert.ToDecimal(oDsGenoNotify.Tables[0].Rows[c]["AFTER_EVENT"].ToString());
                            else
                                dGenoAftEvent = 0.00M;
                            // int.TryParse yields 0 when parsing fails, so a blank or non-numeric
                            // ON_EVENT or ON_DELAY_EVENT counts the same as an explicit 0 (off).
                            int.TryParse(oDsGenoNotify.Tables[0].Rows[c]["ON_EVENT"].ToString(), out iGENO_ERROR_CODE);
                            int.TryParse(oDsGenoNotify.Tables[0].Rows[c]["ON_DELAY_EVENT"].ToString(), out iGENO_DEL_ERROR_CODE);
                            // Only rows with a user or group filled in, and not marked "D" for
                            // deletion, are checked; rows being deleted never block the save.
                            if(oDsGenoNotify.Tables[0].Rows[c]["USER_OR_USERGROUP"].ToString().Length>0 && oDsGenoNotify.Tables[0].Rows[c]["ROW_STATUS"].ToString() != "D")
                            {
                                // A row is flagged only when all four settings are zero. For
                                // example, ON_EVENT "0", ON_DELAY_EVENT "", BEFORE_EVENT "" and
                                // AFTER_EVENT "0" parse to 0, 0, 0.00 and 0.00, so the row is
                                // flagged; BEFORE_EVENT "15" alone would clear it.
                                if (iGENO_ERROR_CODE == 0 && iGENO_DEL_ERROR_CODE == 0 && dGenoBefEvent == 0.00M && dGenoAftEvent == 0.00M)
                                {
                                    bIsNotEventConfgGeno = true;
                                }
                            }
                            // The flag is reset after each added row, so one flagged recipient
                            // does not carry over and flag the rows after it.
                            if (bIsNotEventConfgGeno)
                            {
                                dr = oDsNotReturn.Tables[0].NewRow();
                                dr["LOGIN_NAME"] = oDsGenoNotify.Tables[0].Rows[c]["LOGIN_NAME"].ToString();
                                dr["GROUP_DESC"] = oDsGenoNotify.Tables[0].Rows[c]["GROUP_DESC"].ToString();
                                // Stored event codes 0 to 3 map to readable names; any other code
                                // leaves the column empty in the result row.
                                if (oDsGenoNotify.Tables[0].Rows[c]["NOTIFICATION_EVENT_TYPE"].ToString() == "0")
                                    dr["NOTIFICATION_EVENT_TYPE"] = "Forecast Start";
                                else if (oDsGenoNotify.Tables[0].Rows[c]["NOTIFICATION_EVENT_TYPE"].ToString() == "1")
                                    dr["NOTIFICATION_EVENT_TYPE"] = "Actual Start";
                                else if (oDsGenoNotify.Tables[0].Rows[c]["NOTIFICATION_EVENT_TYPE"].ToString() == "2")
                                    dr["NOTIFICATION_EVENT_TYPE"] = "Forecast Finish";
                                else if (oDsGenoNotify.Tables[0].Rows[c]["NOTIFICATION_EVENT_TYPE"].ToString() == "3")
                                    dr["NOTIFICATION_EVENT_TYPE"] = "Actual Finish";
                                dr["REASON"] = "Event is not configured";
                                oDsNotReturn.Tables[0].Rows.Add(dr);
                                // AcceptChanges marks the row as Unchanged; the table is only
                                // shown to the user and never saved.
                                oDsNotReturn.AcceptChanges();
                                bIsNotEventConfgGeno = false;
                            }
                        }
                    }
                }
                #endregion GenealogyNotification
                else
                {
                    #region TaskNotification
                    // Task mode early exit: the form closes silently only when every task row
                    // lacks a LOGIN_NAME and the rule table is either empty or also has no login
                    // on any row. This check is skipped when the task table itself is empty.
                    if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0 && oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Count > 0)
                    {
                        DataRow[] drRows = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select("LOGIN_NAME IS NULL");
                        if (drRows != null && drRows.Length == oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Count)
                        {
                            // The task rows are all blank here, so the rule rows decide whether
                            // anything was entered.
                            if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0 && oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Count > 0)
                            {
                                DataRow[] drRulRows = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Select("LOGIN_NAME IS NULL");
                                if (drRulRows != null && drRulRows.Length == oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Count)
                                {
                                    this.Hide();
                                    return;
                                }
                            }
                            else
                            {
                                // No rule rows and no task logins means nothing was entered, so
                                // the form closes without saving.
                                this.Hide();
                                return;
                            }
                        }
                    }
                    // Checks task-level recipients; flagged rows get TYPE "Task" and an empty
                    // RULE_NAME.
                    if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0 && oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Count > 0)
                    {

                        for (int j = 0; j < oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Count; j++)
                        {
                            if(oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[j]["BEFORE_EVENT"].ToString().Length>0)
                                dBEFORE_EVENT = Convert.ToDecimal(oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[j]["BEFORE_EVENT"].ToString());
                            else
                                dBEFORE_EVENT = 0.00M;

                            if(oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[j]["AFTER_EVENT"].ToString().Length>0)
                                dAFTER_EVENT = Convert.ToDecimal(oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[j]["AFTER_EVENT"].ToString());
                            else
                                dAFTER_EVENT = 0.00M;

                            int.TryParse(oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[j]["ON_EVENT"].ToString(), out iERROR_CODE);
                            int.TryParse(oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[j]["ON_DELAY_EVENT"].ToString(), out iDELAY_ERROR_CODE);

                            // Only rows with a login that are not marked "D" are checked, the same
                            // rule as the genealogy pass.
                            if (oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[j]["LOGIN_NAME"].ToString().Length > 0
                                && oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[j]["ROW_STATUS"].ToString() != "D")
                            {
                                // Same all-zero test as the genealogy pass: blank numbers count as
                                // 0.00 and unparsable codes as 0.
                                if (iERROR_CODE == 0 && iDELAY_ERROR_CODE == 0 && dBEFORE_EVENT == 0.00M && dAFTER_EVENT == 0.00M)
                                {
                                    bIsEventNotConfg = true;
                                }
                            }
                            if (bIsEventNotConfg)
                            {
                                dr = oDsNotReturn.Tables[0].NewRow();
                                // Task rows belong to no rule, so RULE_NAME is set to an empty
                                // string rather than left null, which keeps the grid cell blank.
                                dr["TYPE"] = "Task";
                                dr["LOGIN_NAME"] = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[j]["LOGIN_NAME"].ToString();
                                dr["RULE_NAME"] = "";
                                if (oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "0")
                                    dr["NOTIFICATION_EVENT_TYPE"] = "Forecast Start";
                                else if (oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "1")
                                    dr["NOTIFICATION_EVENT_TYPE"] = "Actual Start";
                                else if (oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "2")
                                    dr["NOTIFICATION_EVENT_TYPE"] = "Forecast Finish";
                                else if (oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "3")
                                    dr["NOTIFICATION_EVENT_TYPE"] = "Actual Finish";
                                dr["REASON"] = "Event is not configured";
                                oDsNotReturn.Tables[0].Rows.Add(dr);
                                oDsNotReturn.AcceptChanges();
                                bIsEventNotConfg = false;
                            }
                        }
                    }
                    #endregion TaskNotification

                    #region RuleNotification
                    // Checks rule-level recipients. Only LOGIN_NAME is tested here, not
                    // ROW_STATUS.
                    if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0 && oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Count > 0)
                    {
                        for (int j = 0; j < oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Count; j++)
                        {
                            if(oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[j]["BEFORE_EVENT"].ToString().Length>0)
                                dBEFORE_EVENT_R = Convert.ToDecimal(oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[j]["BEFORE_EVENT"].ToString());
                            else
                                dBEFORE_EVENT_R = 0.00M;
                            if(oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[j]["AFTER_EVENT"].ToString().Length>0)
                                dAFTER_EVENT_R = Convert.ToDecimal(oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[j]["AFTER_EVENT"].ToString());
                            else
                                dAFTER_EVENT_R = 0.00M;
                            int.TryParse(oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[j]["ON_EVENT"].ToString(), out iERROR_CODE_R);
                            int.TryParse(oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[j]["ON_DELAY_EVENT"].ToString(), out iDELAY_ERROR_CODE_R);
                            if (oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[j]["LOGIN_NAME"].ToString().Length>0)
                            {
                                if (iERROR_CODE_R == 0 && iDELAY_ERROR_CODE_R == 0 && dBEFORE_EVENT_R == 0.00M && dAFTER_EVENT_R == 0.00M)
                                {
                                    bIsNotEventConfgRule = true;
                                }
                            }
                            if (bIsNotEventConfgRule)
                            {
                                dr = oDsNotReturn.Tables[0].NewRow();
                                dr["TYPE"] = "Rule";
                                dr["LOGIN_NAME"] = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[j]["LOGIN_NAME"].ToString();
                                // The rule column joins the set name and the rule description; for
                                // example, "Set A" and "Late start" give "Set A -->Late start".
                                dr["RULE_NAME"] = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[j]["RULE_SET_NAME"].ToString()
                                    + " -->" + oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[j]["RULE_DESCRIPTION"].ToString();
                                if (oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "0")
                                    dr["NOTIFICATION_EVENT_TYPE"] = "Forecast Start";
                                else if (oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "1")
                                    dr["NOTIFICATION_EVENT_TYPE"] = "Actual Start";
                                else if (oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "2")
                                    dr["NOTIFICATION_EVENT_TYPE"] = "Forecast Finish";
                                else if (oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "3")
                                    dr["NOTIFICATION_EVENT_TYPE"] = "Actual Finish";
                                dr["REASON"] = "Event is not configured";
                                oDsNotReturn.Tables[0].Rows.Add(dr);
                                oDsNotReturn.AcceptChanges();
                                bIsNotEventConfgRule = false;
                            }
                        }
                    }
                    #endregion RuleNotification
                }
                #region Display Events Not Configured Grid
                // Any flagged row blocks the whole save: the rows are shown and the handler
                // returns before any update helper runs.
                if (oDsNotReturn != null && oDsNotReturn.Tables.Count > 0 && oDsNotReturn.Tables[0].Rows.Count > 0)
                {
                    // The internal column names become readable grid headings. This happens only
                    // after all rows are filled, because renaming changes the keys that the
                    // row-filling code uses.
                    if (!bIsForGenealogy)
                    {
                        if (oDsNotReturn.Tables[0].Columns.Contains("TYPE"))
                            oDsNotReturn.Tables[0].Columns["TYPE"].ColumnName = "Type";
                    }
                    if (oDsNotReturn.Tables[0].Columns.Contains("LOGIN_NAME"))
                        oDsNotReturn.Tables[0].Columns["LOGIN_NAME"].ColumnName = "Login Name";

                    if (bIsForGenealogy)
                    {
                        if (oDsNotReturn.Tables[0].Columns.Contains("GROUP_DESC"))
                            oDsNotReturn.Tables[0].Columns["GROUP_DESC"].ColumnName = "Group Description";
                    }
                    else
                    {
                        if (oDsNotReturn.Tables[0].Columns.Contains("RULE"))
                            oDsNotReturn.Tables[0].Columns["RULE"].ColumnName = "Rule";
                        if (oDsNotReturn.Tables[0].Columns.Contains("RULE_NAME"))
                            oDsNotReturn.Tables[0].Columns["RULE_NAME"].ColumnName = "Rule Name";
                    }
                    if (oDsNotReturn.Tables[0].Columns.Contains("NOTIFICATION_EVENT_TYPE"))
                        oDsNotReturn.Tables[0].Columns["NOTIFICATION_EVENT_TYPE"].ColumnName = "Notification Event Type";
                    if (oDsNotReturn.Tables[0].Columns.Contains("REASON"))
                        oDsNotReturn.Tables[0].Columns["REASON"].ColumnName = "Reason";

                    // Shown modally; the return that follows leaves this form open so the user can
                    // complete the flagged settings and press Save again.
                    Utilities.frmHelpGrid oFrmNot = new Utilities.frmHelpGrid("Notification not configured for the following users.", oDsNotReturn, "");
                    oFrmNot.ShowDialog();
                    return;
                }
                else
                {
                #endregion Display Events Not Configured Grid

                    #region Call Notification Method
                    // Nothing was flagged, so the save runs. In genealogy mode a single helper
                    // submits user and group changes together.
                    if (bIsForGenealogy)
                    {
                        UpdateTaskGeneoNotification();
                    }
                    else
                    {
                        // The number of task ids chooses between single and multiple helpers; an
                        // empty iTASK_ID saves no task or rule notifications, yet the success
                        // message below still shows.
                        if (iTASK_ID.Length == 1)
                        {
                            UpdateSingleTaskNotification();
                        }
                        else if (iTASK_ID.Length > 1)
                        {
                            UpdateMultipleTaskNotification();
                        }
                        // Rule notifications are saved after task notifications; if the task
                        // helper throws, the rule helper is not called and the catch shows the
                        // error.
                        if (iTASK_ID.Length == 1)
                        {
                            UpdateSingleRuleNotification();
                        }
                        else if (iTASK_ID.Length > 1)
                        {
                            UpdateMultipleRuleNotification();
                        }
                    }
                    #endregion Call Notification Method
                }
                // Reached only when every helper returned without throwing; the form is then
                // hidden, not closed.
                MessageBox.Show("Notification configured successfully.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Hide();
            }
            catch (Exception ex)
            {
                // Errors from parsing, from the schema fetch or from a failed manage call all end
                // here, and the form stays open with the user's edits intact.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Builds the genealogy input DataSet in three steps: fetch the schema, add one INPUT_MAIN
        /// header keyed by iGeno_Key, and copy rows from oDsGenoNotify into six tables split by
        /// ROW_STATUS ("A", "O" or "D") and by USER_OR_GROUP_IDENTIFIER (1 for users, 0 for
        /// groups). It then submits everything in one ManageNotificationForTaskgenealogy call.
        /// Errors are rethrown to btnSave_Click.
        /// </summary>
        private void UpdateTaskGeneoNotification()
        {
            cWorkBreakdownStructure oWBS = new cWorkBreakdownStructure(ref oTools);
            cUtilities oUtil = new cUtilities(ref oTools);           
            DataSet oDsNotification = new DataSet();                       
            DataRow dr = null;
            string sPROC = string.Empty;
            try
            {
                /*--------------------------------begin update add notify for task rule genealogy ----------------------------------------------*/
                if (oWBS.GetSchemaManageNotificationForTaskGenealogy(ref oDsNotification, ref sPROC) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    // Any result other than Success stops the save, and sPROC carries the message
                    // shown to the user.
                    throw new Exception(sPROC);
                }
                // The header is added before the detail rows are checked, so the manage call still
                // runs with only this row when oDsGenoNotify is empty. PROCESS_ID and GENO_KEY
                // both take iGeno_Key.
                dr = oDsNotification.Tables["INPUT_MAIN"].NewRow();
                dr["PROCESS_ID"] = iGeno_Key;
                dr["GENO_KEY"] = iGeno_Key;
                oDsNotification.Tables["INPUT_MAIN"].Rows.Add(dr);
                oDsNotification.AcceptChanges();

                if (oDsGenoNotify != null && oDsGenoNotify.Tables.Count > 0 && oDsGenoNotify.Tables[0].Rows.Count > 0)
                {
                    // Users being added (identifier 1, status "A") send LOGIN_NAME and the event
                    // type, because no NOTIFICATION_GENO_ID exists for them yet.
                    DataRow[] drUserAdd = oDsGenoNotify.Tables[0].Select("ROW_STATUS ='A' AND USER_OR_GROUP_IDENTIFIER = 1");

                    if (drUserAdd != null && drUserAdd.Length > 0)
                    {
                        for (int j = 0; j < drUserAdd.Length; j++)
                        {
                            dr = oDsNotification.Tables["INPUT_ADD_TASK_GENO_USER_NOTIFICATION"].NewRow();
                            dr["PROCESS_ID"] = iGeno_Key;
                            dr["LOGIN_NAME"] = drUserAdd[j]["LOGIN_NAME"];
                            dr["NOTIFICATION_EVENT_TYPE"] = drUserAdd[j]["NOTIFICATION_EVENT_TYPE"];
                            dr["ON_EVENT"] = drUserAdd[j]["ON_EVENT"];
                            // A blank BEFORE_EVENT becomes 0 only for event types "0" and "2"; for
                            // types "1" and "3" the source value is copied unchanged, blank
                            // included.
                            if(drUserAdd[j]["BEFORE_EVENT"].ToString().Length == 0 && (drUserAdd[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || drUserAdd[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "2"))
                                dr["BEFORE_EVENT"] = 0;
                            else
                                dr["BEFORE_EVENT"] = drUserAdd[j]["BEFORE_EVENT"];
                            // For users a blank AFTER_EVENT becomes 0 whatever the event type,
                            // unlike the group tables below.
                            if(drUserAdd[j]["AFTER_EVENT"].ToString().Length == 0)
                                dr["AFTER_EVENT"] = 0;
                            else
                                dr["AFTER_EVENT"] = drUserAdd[j]["AFTER_EVENT"];
                            dr["ON_DELAY_EVENT"] = drUserAdd[j]["ON_DELAY_EVENT"];                            
                            oDsNotification.Tables["INPUT_ADD_TASK_GENO_USER_NOTIFICATION"].Rows.Add(dr);

                          
                        }
                    }

                    // Changed user rows (status "O") are matched by NOTIFICATION_GENO_ID, so only
                    // the settings are sent, not the login or event type.
                    DataRow[] drUserUpdate = oDsGenoNotify.Tables[0].Select("ROW_STATUS ='O'AND USER_OR_GROUP_IDENTIFIER = 1");

                    if (drUserUpdate != null && drUserUpdate.Length > 0)
                    {
                        for (int j = 0; j < drUserUpdate.Length; j++)
                        {
                            dr = oDsNotification.Tables["INPUT_UPDATE_TASK_GENO_USER_NOTIFICATION"].NewRow();
                            dr["PROCESS_ID"] = iGeno_Key;
                            dr["NOTIFICATION_GENO_ID"] = drUserUpdate[j]["NOTIFICATION_GENO_ID"];
                            dr["ON_EVENT"] = drUserUpdate[j]["ON_EVENT"];
                            if(drUserUpdate[j]["BEFORE_EVENT"].ToString().Length == 0 && (drUserUpdate[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || drUserUpdate[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "2"))
                                dr["BEFORE_EVENT"] = 0;
                            else
                                dr["BEFORE_EVENT"] = drUserUpdate[j]["BEFORE_EVENT"];
                            if (drUserUpdate[j]["AFTER_EVENT"].ToString().Length == 0)
                                dr["AFTER_EVENT"] = 0;
                            else
                                dr["AFTER_EVENT"] = drUserUpdate[j]["AFTER_EVENT"];
                            dr["ON_DELAY_EVENT"] = drUserUpdate[j]["ON_DELAY_EVENT"];
                            oDsNotification.Tables["INPUT_UPDATE_TASK_GENO_USER_NOTIFICATION"].Rows.Add(dr);

                        }
                    }
                    // Deletes need only the NOTIFICATION_GENO_ID.
                    DataRow[] drUserDelete = oDsGenoNotify.Tables[0].Select("ROW_STATUS ='D'AND USER_OR_GROUP_IDENTIFIER = 1");

                    if (drUserDelete != null && drUserDelete.Length > 0)
                    {
                        for (int j = 0; j < drUserDelete.Length; j++)
                        {
                            dr = oDsNotification.Tables["INPUT_DELETE_TASK_GENO_USER_NOTIFICATION"].NewRow();
                            dr["PROCESS_ID"] = iGeno_Key;
                            dr["NOTIFICATION_GENO_ID"] = drUserDelete[j]["NOTIFICATION_GENO_ID"];
                            oDsNotification.Tables["INPUT_DELETE_TASK_GENO_USER_NOTIFICATION"].Rows.Add(dr);


                        }
                    }
                    // Groups (identifier 0) follow the same add, update and delete pattern, with
                    // GROUP_CODE in place of LOGIN_NAME.
                    DataRow[] drGroupAdd = oDsGenoNotify.Tables[0].Select("ROW_STATUS ='A' AND USER_OR_GROUP_IDENTIFIER = 0");

                    if (drGroupAdd != null && drGroupAdd.Length > 0)
                    {
                        for (int j = 0; j < drGroupAdd.Length; j++)
                        {
                            dr = oDsNotification.Tables["INPUT_ADD_TASK_GENO_GROUP_NOTIFICATION"].NewRow();
                            dr["PROCESS_ID"] = iGeno_Key;
                            dr["GROUP_CODE"] = drGroupAdd[j]["GROUP_CODE"];
                            dr["NOTIFICATION_EVENT_TYPE"] = drGroupAdd[j]["NOTIFICATION_EVENT_TYPE"];
                            dr["ON_EVENT"] = drGroupAdd[j]["ON_EVENT"];
                            if(drGroupAdd[j]["BEFORE_EVENT"].ToString().Length == 0 && (drGroupAdd[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || drGroupAdd[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "2"))
                                dr["BEFORE_EVENT"] = 0;
                            else
                                dr["BEFORE_EVENT"] = drGroupAdd[j]["BEFORE_EVENT"];
                            // For groups, a blank AFTER_EVENT is defaulted to 0 only for event
                            // types "0" and "2", the same rule as BEFORE_EVENT.
                            if (drGroupAdd[j]["AFTER_EVENT"].ToString().Length == 0 && (drGroupAdd[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || drGroupAdd[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "2"))
                                dr["AFTER_EVENT"] = 0;
                            else
                                dr["AFTER_EVENT"] = drGroupAdd[j]["AFTER_EVENT"];
                            dr["ON_DELAY_EVENT"] = drGroupAdd[j]["ON_DELAY_EVENT"];
                            oDsNotification.Tables["INPUT_ADD_TASK_GENO_GROUP_NOTIFICATION"].Rows.Add(dr);

                        }
                    }
                    // Changed group rows are matched by NOTIFICATION_GENO_ID, like changed user
                    // rows.
                    DataRow[] drGroupUpdate = oDsGenoNotify.Tables[0].Select("ROW_STATUS ='O'AND USER_OR_GROUP_IDENTIFIER = 0");

                    if (drGroupUpdate != null && drGroupUpdate.Length > 0)
                    {
                        for (int j = 0; j < drGroupUpdate.Length; j++)
                        {
                            dr = oDsNotification.Tables["INPUT_UPDATE_TASK_GENO_GROUP_NOTIFICATION"].NewRow();
                            dr["PROCESS_ID"] = iGeno_Key;
                            dr["NOTIFICATION_GENO_ID"] = drGroupUpdate[j]["NOTIFICATION_GENO_ID"];
                            dr["ON_EVENT"] = drGroupUpdate[j]["ON_EVENT"];
                            if(drGroupUpdate[j]["BEFORE_EVENT"].ToString().Length == 0 && (drGroupUpdate[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || drGroupUpdate[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "2"))
                                dr["BEFORE_EVENT"] = 0;
                            else
                                dr["BEFORE_EVENT"] = drGroupUpdate[j]["BEFORE_EVENT"];
                            if (drGroupUpdate[j]["AFTER_EVENT"].ToString().Length == 0 && (drGroupUpdate[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || drGroupUpdate[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "2"))
                                dr["AFTER_EVENT"] = 0;
                            else
                                dr["AFTER_EVENT"] = drGroupUpdate[j]["AFTER_EVENT"];
                            dr["ON_DELAY_EVENT"] = drGroupUpdate[j]["ON_DELAY_EVENT"];
                            oDsNotification.Tables["INPUT_UPDATE_TASK_GENO_GROUP_NOTIFICATION"].Rows.Add(dr);

                        }
                    }
                    // Group deletes, like user deletes, send only the NOTIFICATION_GENO_ID.
                    DataRow[] drGroupDelete = oDsGenoNotify.Tables[0].Select("ROW_STATUS ='D'AND USER_OR_GROUP_IDENTIFIER = 0");

                    if (drGroupDelete != null && drGroupDelete.Length > 0)
                    {
                        for (int j = 0; j < drGroupDelete.Length; j++)
                        {
                            dr = oDsNotification.Tables["INPUT_DELETE_TASK_GENO_GROUP_NOTIFICATION"].NewRow();
                            dr["PROCESS_ID"] = iGeno_Key;
                            dr["NOTIFICATION_GENO_ID"] = drGroupDelete[j]["NOTIFICATION_GENO_ID"];
                            oDsNotification.Tables["INPUT_DELETE_TASK_GENO_GROUP_NOTIFICATION"].Rows.Add(dr);
                        }
                    }
                }
                oDsNotification.AcceptChanges();
                // Only a Failed result throws here, while the schema fetch above throws on
                // anything other than Success.
                if (oWBS.ManageNotificationForTaskgenealogy(ref oDsNotification, ref sPROC) == NucleusEnumerators.ReturnCode_Nucleus.Failed)
                {
                    throw new Exception(sPROC);
                }
                /*--------------------------------end add notify for task rule genelogy----------------------------------------------*/
            }
            catch (Exception) { throw; }
        }
        /// <summary>
        /// Saves task-level notifications for the single task in iTASK_ID[0]. It fetches the schema
        /// from GetSchemaManageNotification, fills INPUT_MAIN and the add, update and delete tables
        /// from TASK_NOTIFICATION_DETAILS, and submits them with ManageNotification. Errors are
        /// rethrown to btnSave_Click.
        /// </summary>
        private void UpdateSingleTaskNotification()
        {
            cWorkBreakdownStructure oWBS = new cWorkBreakdownStructure(ref oTools);
            cUtilities oUtil = new cUtilities(ref oTools);
            DataSet oDsNotification = new DataSet();
            DataRow dr = null;
            string sPROC = string.Empty;
            DataRow[] drData = null;
            try
            {
                /*--------------------------------begin update add notify for task----------------------------------------------*/
                if (oWBS.GetSchemaManageNotification(ref oDsNotification, ref sPROC) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    // Any result other than Success ends the save with sPROC as the message.
                    throw new Exception(sPROC);
                }
                // The header and detail rows are built only when the task table has rows;
                // otherwise ManageNotification below is still called, with every input table
                // empty.
                if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0 && oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Count > 0)
                {
                    dr = oDsNotification.Tables["INPUT_MAIN"].NewRow();
                    // PROCESS_ID 1 is used on the header and on every detail row, which ties them
                    // to this one task.
                    dr["PROCESS_ID"] = 1;
                    dr["TASK_ID"] = iTASK_ID[0];
                    oDsNotification.Tables["INPUT_MAIN"].Rows.Add(dr);

                    /***************TASK NOTIFICATION BEGIN ***************/
                    DataRow[] drAdd = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select("ROW_STATUS ='A'");

                    // New rows (status "A") send the login and event type, since they have no
                    // NOTIFICATION_ID yet.
                    if (drAdd != null && drAdd.Length > 0)
                    {
                        for (int j = 0; j < drAdd.Length; j++)
                        {

                            dr = oDsNotification.Tables["INPUT_ADD_TASK_NOTIFICATION"].NewRow();
                            dr["PROCESS_ID"] = 1;
                            dr["LOGIN_NAME"] = drAdd[j]["LOGIN_NAME"];
                            dr["NOTIFICATION_EVENT_TYPE"] = drAdd[j]["NOTIFICATION_EVENT_TYPE"];
                            dr["ON_EVENT"] = drAdd[j]["ON_EVENT"];
                            // A blank BEFORE_EVENT becomes 0 only for event types "0" and "2"; a
                            // blank AFTER_EVENT always becomes 0.
                            if(drAdd[j]["BEFORE_EVENT"].ToString().Length == 0 && (drAdd[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || drAdd[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "2"))
                                dr["BEFORE_EVENT"] = 0;
                            else
                                dr["BEFORE_EVENT"] = drAdd[j]["BEFORE_EVENT"];
                            if(drAdd[j]["AFTER_EVENT"].ToString().Length == 0)
                                dr["AFTER_EVENT"] = 0;
                            else
                                dr["AFTER_EVENT"] = drAdd[j]["AFTER_EVENT"];
                            dr["ON_DELAY_EVENT"] = drAdd[j]["ON_DELAY_EVENT"];
                            oDsNotification.Tables["INPUT_ADD_TASK_NOTIFICATION"].Rows.Add(dr);

                           
                        }
                    }

                    // Changed rows are sent only if they have a non-empty LOGIN_NAME, and they are
                    // matched by NOTIFICATION_ID.
                    DataRow[] drUpdate = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select("ROW_STATUS ='O' AND LOGIN_NAME <> '' AND LOGIN_NAME IS NOT NULL");

                    if (drUpdate != null && drUpdate.Length > 0)
                    {
                        for (int j = 0; j < drUpdate.Length; j++)
                        {
                            dr = oDsNotification.Tables["INPUT_UPDATE_TASK_NOTIFICATION"].NewRow();
                            dr["PROCESS_ID"] = 1;
                            dr["NOTIFICATION_ID"] = drUpdate[j]["NOTIFICATION_ID"];
                            dr["ON_EVENT"] = drUpdate[j]["ON_EVENT"];
                            // Same defaults as for added rows: BEFORE_EVENT falls back to 0 only
                            // for types "0" and "2", AFTER_EVENT whenever blank.
                            if(drUpdate[j]["BEFORE_EVENT"].ToString().Length == 0 && (drUpdate[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || drUpdate[j]["NOTIFICATION_EVENT_TYPE"].ToString() == "2"))
                                dr["BEFORE_EVENT"] = 0;
                            else
                                dr["BEFORE_EVENT"] = drUpdate[j]["BEFORE_EVENT"];
                            if (drUpdate[j]["AFTER_EVENT"].ToString().Length == 0)
                                dr["AFTER_EVENT"] = 0;
                            else
                                dr["AFTER_EVENT"] = drUpdate[j]["AFTER_EVENT"];
                            dr["ON_DELAY_EVENT"] = drUpdate[j]["ON_DELAY_EVENT"];
                            oDsNotification.Tables["INPUT_UPDATE_TASK_NOTIFICATION"].Rows.Add(dr);
                           
                        }
                    }

                    // Deleted rows are selected by status alone, with no login filter, and only
                    // their NOTIFICATION_ID is sent.
                    DataRow[] drDelete = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select("ROW_STATUS ='D'");

                    if (drDelete != null && drDelete.Length > 0)
                    {
                        for (int j = 0; j < drDelete.Length; j++)
                        {
                            dr = oDsNotification.Tables["INPUT_DELETE_TASK_NOTIFICATION"].NewRow();
                            dr["PROCESS_ID"] = 1;
                            dr["NOTIFICATION_ID"] = drDelete[j]["NOTIFICATION_ID"];
                            oDsNotification.Tables["INPUT_DELETE_TASK_NOTIFICATION"].Rows.Add(dr);

                         
                        }
                    }
                }
                oDsNotification.AcceptChanges();
                // Only a Failed result throws; the exception carries sPROC, and btnSave_Click
                // shows it and skips the rule save.
                if (oWBS.ManageNotification(ref oDsNotification, ref sPROC) == NucleusEnumerators.ReturnCode_Nucleus.Failed)
                {
                    throw new Exception(sPROC);
                }
            
            }
            catch (Exception) { throw; }
        }
    }
}
