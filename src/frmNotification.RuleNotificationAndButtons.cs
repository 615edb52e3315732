/*
 * Turns the notification edits held in oDsTaskDetails into change batches and passes them to
 * cWorkBreakdownStructure.ManageNotification, and handles this form's buttons and grid events.
 * Each update method first fills oDsUpdateSchema with the table layout returned by
 * GetSchemaManageNotification. It then adds one INPUT_MAIN row per task, plus child rows in the
 * add, update or delete tables that point back to that task through PROCESS_ID. The multiple-task
 * methods decide between add and update by looking each row up in oDsTaskDetailsTskOrginal, so
 * that dataset must still hold the notifications as loaded. The grid handlers swap the delay
 * column's editor and lock or unlock cells by event type and by whether a login name or group is
 * set.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Nucleus_GateWay;
using Shared;

namespace WorkBreakdown
{
    public partial class frmNotification : Form
    {
        /// <summary>
        /// Saves task notifications for every task in iTASK_ID at once. Every row of
        /// TASK_NOTIFICATION_DETAILS is applied to each task: as an add where the task has no
        /// matching original notification, and as an update where it has one. No delete rows are
        /// produced here. Example: iTASK_ID {101, 205} with two detail rows builds four add or
        /// update rows, two with PROCESS_ID 1 and two with PROCESS_ID 2.
        /// </summary>
        private void UpdateMultipleTaskNotification()
        {
            cWorkBreakdownStructure oCWorkBreakdownStructure = new cWorkBreakdownStructure(ref oTools);
            cUtilities oCUtilities = new cUtilities(ref oTools);
            
            DataSet oDsUpdateSchema = new DataSet();
            DataRow oNewRow = null;
            string strProcessError = String.Empty;
            int iProcessIndex = 0;

            DataRow[] odrTaskNotification = null;

            try
            {
                // A return other than 1 counts as failure, and strProcessError then carries the
                // message. The tables filled below must exist in the returned schema.
                if ((int)oCWorkBreakdownStructure.GetSchemaManageNotification(ref oDsUpdateSchema, ref strProcessError) != 1)
                    throw new Exception(strProcessError);

                for (int idx = 0; idx < iTASK_ID.Length; idx++)
                {
                    // PROCESS_ID runs 1, 2, 3… in step with idx and is the only link between a
                    // task's INPUT_MAIN row and its child add or update rows.
                    iProcessIndex++;
                    oNewRow = oDsUpdateSchema.Tables["INPUT_MAIN"].NewRow();
                    oNewRow["PROCESS_ID"] = iProcessIndex;
                    oNewRow["TASK_ID"] = iTASK_ID[idx];
                    oDsUpdateSchema.Tables["INPUT_MAIN"].Rows.Add(oNewRow);

                    // When there are no detail rows, the task still gets its INPUT_MAIN row but no
                    // child rows.
                    if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0 && oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Count > 0)
                    {
                        for (int idy = 0; idy < oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Count; idy++)
                        {
                             // Matches the original task notifications (table 0) on task, event
                             // type and login name. The login name goes through oTools.CompileSQL
                             // before it is placed inside the quotes of the filter. TASK_ID and
                             // NOTIFICATION_EVENT_TYPE are concatenated without quotes, so the
                             // filter compares them as numbers.
                             odrTaskNotification = oDsTaskDetailsTskOrginal.Tables[0].Select("TASK_ID =  " + iTASK_ID[idx] + 
                                " AND NOTIFICATION_EVENT_TYPE = " + oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["NOTIFICATION_EVENT_TYPE"] +
                                "  AND LOGIN_NAME =  '" + oTools.CompileSQL(oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["LOGIN_NAME"].ToString()) + "'");

                             // No original match, so the row is new for this task and goes to the
                             // add table together with its login name and event type.
                             if (odrTaskNotification != null && odrTaskNotification.Length == 0)
                             {
                                 oNewRow = oDsUpdateSchema.Tables["INPUT_ADD_TASK_NOTIFICATION"].NewRow();
                                 oNewRow["PROCESS_ID"] = iProcessIndex;
                                 oNewRow["LOGIN_NAME"] = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["LOGIN_NAME"];
                                 oNewRow["NOTIFICATION_EVENT_TYPE"] = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["NOTIFICATION_EVENT_TYPE"];
                                 oNewRow["ON_EVENT"] = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["ON_EVENT"];

                                 // An empty BEFORE_EVENT (DBNull and empty text both give length
                                 // 0) becomes 0 only for event types "0" and "2". For any other
                                 // type the value is copied as it is, empty included. Example:
                                 // empty with type "2" gives 0; empty with type "1" copies the
                                 // empty value.
                                 if (oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["BEFORE_EVENT"].ToString().Length == 0 && (oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["NOTIFICATION_EVENT_TYPE"].ToString() == "2"))
                                     oNewRow["BEFORE_EVENT"] = 0;
                                 else
                                    oNewRow["BEFORE_EVENT"] = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["BEFORE_EVENT"];

                                 // AFTER_EVENT defaults to 0 when empty, whatever the event type.
                                 if (oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["AFTER_EVENT"].ToString().Length == 0)
                                     oNewRow["AFTER_EVENT"] = 0;
                                 else
                                     oNewRow["AFTER_EVENT"] = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["AFTER_EVENT"];
                                 
                                 oNewRow["ON_DELAY_EVENT"] = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["ON_DELAY_EVENT"];

                                 oDsUpdateSchema.Tables["INPUT_ADD_TASK_NOTIFICATION"].Rows.Add(oNewRow);
                             }

                             // A match exists, so only the first matched NOTIFICATION_ID is
                             // updated. Login name and event type are not sent because they were
                             // the keys used to find it.
                             if (odrTaskNotification != null && odrTaskNotification.Length != 0)
                             {
                                 oNewRow = oDsUpdateSchema.Tables["INPUT_UPDATE_TASK_NOTIFICATION"].NewRow();
                                 oNewRow["PROCESS_ID"] = iProcessIndex;
                                 oNewRow["NOTIFICATION_ID"] = odrTaskNotification[0]["NOTIFICATION_ID"];
                                 oNewRow["ON_EVENT"] = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["ON_EVENT"];

                                 if (oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["BEFORE_EVENT"].ToString().Length == 0 && (oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["NOTIFICATION_EVENT_TYPE"].ToString() == "2"))
                                     oNewRow["BEFORE_EVENT"] = 0;
                                 else
                                     oNewRow["BEFORE_EVENT"] = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["BEFORE_EVENT"];

                                 if (oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["AFTER_EVENT"].ToString().Length == 0)
                                     oNewRow["AFTER_EVENT"] = 0;
                                 else
                                     oNewRow["AFTER_EVENT"] = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["AFTER_EVENT"];

                                 oNewRow["ON_DELAY_EVENT"] = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows[idy]["ON_DELAY_EVENT"];
                                 oDsUpdateSchema.Tables["INPUT_UPDATE_TASK_NOTIFICATION"].Rows.Add(oNewRow);
                             }
                        }
                    }
                }

                // Only -1 counts as failure here, unlike the schema call, which requires exactly
                // 1.
                if ((int)oCWorkBreakdownStructure.ManageNotification(ref oDsUpdateSchema, ref strProcessError) == -1)
                    throw new Exception(strProcessError);
            }
            catch (Exception oException)
            {
                // Logging is wrapped in its own try so that a logging failure cannot replace the
                // original exception. That exception is then rethrown with its stack for the
                // caller to handle.
                try { oTools.ErrorLog(oException.ToString(), oException.Message, "", this.Name, "WorkBreakDown"); }
                catch { }
                throw;
            }
        }
        /// <summary>
        /// Saves the rule notifications of the first task only, sorting rows of
        /// TASK_RULE_NOTIFICATION_DETAILS by ROW_STATUS: 'A' rows are added, 'O' rows with a login
        /// name are updated, and 'D' rows are deleted. Rows with any other status are ignored.
        /// iTASK_ID must hold at least one id whenever the detail table has rows.
        /// </summary>
        private void UpdateSingleRuleNotification()
        {
            cWorkBreakdownStructure oCWorkBreakdownStructure = new cWorkBreakdownStructure(ref oTools);
            cUtilities oCUtilities = new cUtilities(ref oTools);
    
            DataSet oDsUpdateSchema = new DataSet();
            DataRow oNewRow = null;
            string strProcessError = String.Empty;
            
            DataRow[] odrTaskNotification = null;

            try
            {
                if ((int)oCWorkBreakdownStructure.GetSchemaManageNotification(ref oDsUpdateSchema, ref strProcessError) != 1)
                    throw new Exception(strProcessError);

                // If the detail table is empty, no INPUT_MAIN row is written, yet
                // ManageNotification is still called below with the empty schema.
                if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0 && oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Count > 0)
                {
                    oNewRow = oDsUpdateSchema.Tables["INPUT_MAIN"].NewRow();
                    // Only one task is handled, so PROCESS_ID is fixed at 1 for the main row and
                    // for every child row.
                    oNewRow["PROCESS_ID"] = 1;
                    oNewRow["TASK_ID"] = iTASK_ID[0];
                    oDsUpdateSchema.Tables["INPUT_MAIN"].Rows.Add(oNewRow);
                    // New rows carry login name, rule id and event type; RULE_SET_ID is not sent.
                    odrTaskNotification = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Select("ROW_STATUS ='A'");
                    if (odrTaskNotification != null && odrTaskNotification.Length != 0)
                    {
                        for (int idy = 0; idy < odrTaskNotification.Length; idy++)
                        {
                            oNewRow = oDsUpdateSchema.Tables["INPUT_ADD_TASK_RULE_NOTIFICATION"].NewRow();
                            oNewRow["PROCESS_ID"] = 1;
                            oNewRow["LOGIN_NAME"] = odrTaskNotification[idy]["LOGIN_NAME"];
                            oNewRow["RULE_ID"] = odrTaskNotification[idy]["RULE_ID"];
                            oNewRow["NOTIFICATION_EVENT_TYPE"] = odrTaskNotification[idy]["NOTIFICATION_EVENT_TYPE"];
                            oNewRow["ON_EVENT"] = odrTaskNotification[idy]["ON_EVENT"];

                            if (odrTaskNotification[idy]["BEFORE_EVENT"].ToString().Length == 0 && (odrTaskNotification[idy]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || odrTaskNotification[idy]["NOTIFICATION_EVENT_TYPE"].ToString() == "2"))
                                oNewRow["BEFORE_EVENT"] = 0;
                            else
                                oNewRow["BEFORE_EVENT"] = odrTaskNotification[idy]["BEFORE_EVENT"];

                            if (odrTaskNotification[idy]["AFTER_EVENT"].ToString().Length == 0)
                                oNewRow["AFTER_EVENT"] = 0;
                            else
                                oNewRow["AFTER_EVENT"] = odrTaskNotification[idy]["AFTER_EVENT"];

                            oNewRow["ON_DELAY_EVENT"] = odrTaskNotification[idy]["ON_DELAY_EVENT"];
                            oDsUpdateSchema.Tables["INPUT_ADD_TASK_RULE_NOTIFICATION"].Rows.Add(oNewRow);
                        }
                    }

                    // Existing rows without a login name are left out of the update batch.
                    odrTaskNotification = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Select("ROW_STATUS ='O' AND LOGIN_NAME <> '' AND LOGIN_NAME IS NOT NULL");
                    if (odrTaskNotification != null && odrTaskNotification.Length != 0)
                    {
                        for (int idy = 0; idy < odrTaskNotification.Length; idy++)
                        {
                            oNewRow = oDsUpdateSchema.Tables["INPUT_UPDATE_TASK_RULE_NOTIFICATION"].NewRow();
                            oNewRow["PROCESS_ID"] = 1;
                            // Updates and deletes take NOTIFICATION_ID from the detail row itself,
                            // not from a lookup in oDsTaskDetailsTskOrginal as the multiple-task
                            // methods do.
                            oNewRow["NOTIFICATION_ID"] = odrTaskNotification[idy]["NOTIFICATION_ID"];
                            oNewRow["ON_EVENT"] = odrTaskNotification[idy]["ON_EVENT"];

                            if (odrTaskNotification[idy]["BEFORE_EVENT"].ToString().Length == 0 && (odrTaskNotification[idy]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || odrTaskNotification[idy]["NOTIFICATION_EVENT_TYPE"].ToString() == "2"))
                                oNewRow["BEFORE_EVENT"] = 0;
                            else
                                oNewRow["BEFORE_EVENT"] = odrTaskNotification[idy]["BEFORE_EVENT"];

                            if (odrTaskNotification[idy]["AFTER_EVENT"].ToString().Length == 0)
                                oNewRow["AFTER_EVENT"] = 0;
                            else
                                oNewRow["AFTER_EVENT"] = odrTaskNotification[idy]["AFTER_EVENT"];

                            oNewRow["ON_DELAY_EVENT"] = odrTaskNotification[idy]["ON_DELAY_EVENT"];
                            oDsUpdateSchema.Tables["INPUT_UPDATE_TASK_RULE_NOTIFICATION"].Rows.Add(oNewRow);
                        }
                    }

                    // Delete rows need nothing but the NOTIFICATION_ID.
                    odrTaskNotification = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Select("ROW_STATUS ='D'");
                    if (odrTaskNotification != null && odrTaskNotification.Length != 0)
                    {
                        for (int idy = 0; idy < odrTaskNotification.Length; idy++)
                        {
                            oNewRow = oDsUpdateSchema.Tables["INPUT_DELETE_TASK_RULE_NOTIFICATION"].NewRow();
                            oNewRow["PROCESS_ID"] = 1;
                            oNewRow["NOTIFICATION_ID"] = odrTaskNotification[idy]["NOTIFICATION_ID"];
                            oDsUpdateSchema.Tables["INPUT_DELETE_TASK_RULE_NOTIFICATION"].Rows.Add(oNewRow);
                        }
                    }
                }

                // Marks every row added above as Unchanged before the batch is passed on. The two
                // multiple-task methods skip this step, so their rows reach ManageNotification
                // with RowState Added.
                oDsUpdateSchema.AcceptChanges();

                if ((int)oCWorkBreakdownStructure.ManageNotification(ref oDsUpdateSchema, ref strProcessError) == -1)
                    throw new Exception(strProcessError);
            }
            catch (Exception oException)
            {
                try { oTools.ErrorLog(oException.ToString(), oException.Message, "", this.Name, "WorkBreakDown"); }
                catch { }
                throw;
            }
        }
        /// <summary>
        /// Applies every row of TASK_RULE_NOTIFICATION_DETAILS to each task in iTASK_ID, numbering
        /// PROCESS_ID as in UpdateMultipleTaskNotification. A rule notification is written for a
        /// task only when RULE_DETAILS has a row with the same RULE_SET_ID and that task's id, and
        /// only when a login name is set. Other rows are skipped without any message. Rows become
        /// adds or updates; none are deleted.
        /// </summary>
        private void UpdateMultipleRuleNotification()
        {
            cWorkBreakdownStructure oCWorkBreakdownStructure = new cWorkBreakdownStructure(ref oTools);
            cUtilities oCUtilities = new cUtilities(ref oTools);

            DataSet oDsUpdateSchema = new DataSet();
            DataRow oNewRow = null;
            string strProcessError = String.Empty;
            int iProcessIndex = 0;

            DataRow[] odrTaskNotification = null;
            DataRow[] odrTempNotification = null;

            try
            {
                if ((int)oCWorkBreakdownStructure.GetSchemaManageNotification(ref oDsUpdateSchema, ref strProcessError) != 1)
                    throw new Exception(strProcessError);

                for (int idx = 0; idx < iTASK_ID.Length; idx++)
                {
                    iProcessIndex++;
                    oNewRow = oDsUpdateSchema.Tables["INPUT_MAIN"].NewRow();
                    oNewRow["PROCESS_ID"] = iProcessIndex;
                    oNewRow["TASK_ID"] = iTASK_ID[idx];
                    oDsUpdateSchema.Tables["INPUT_MAIN"].Rows.Add(oNewRow);

                    if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0 && oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Count > 0)
                    {
                        for (int idy = 0; idy < oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Count; idy++)
                        {
                            // Looks in the original rule notifications (table 1) for one with the
                            // same rule, rule set, task, event type and login name. A hit leads to
                            // an update and no hit leads to an add.
                            odrTaskNotification = oDsTaskDetailsTskOrginal.Tables[1].Select("RULE_ID = " + oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["RULE_ID"] + "AND RULE_SET_ID = " + oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["RULE_SET_ID"] +
                                " AND TASK_ID =  " + iTASK_ID[idx] +
                                " AND NOTIFICATION_EVENT_TYPE = " + oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["NOTIFICATION_EVENT_TYPE"] +
                                "  AND LOGIN_NAME =  '" + oTools.CompileSQL(oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["LOGIN_NAME"].ToString()) + "'");

                            if (odrTaskNotification != null && odrTaskNotification.Length == 0)
                            {
                                // Adds the notification only when the rule set is listed for this
                                // task in RULE_DETAILS. This keeps a rule set attached to one task
                                // from being written for another task that lacks it.
                                odrTempNotification = oDsTaskDetails.Tables["RULE_DETAILS"].Select("RULE_SET_ID = " + oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["RULE_SET_ID"] + " AND TASK_ID =  " + iTASK_ID[idx]);
                                if (odrTempNotification != null && odrTempNotification.Length != 0 && oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["LOGIN_NAME"].ToString().Length > 0)
                                {
                                    oNewRow = oDsUpdateSchema.Tables["INPUT_ADD_TASK_RULE_NOTIFICATION"].NewRow();
                                    oNewRow["PROCESS_ID"] = iProcessIndex;
                                    oNewRow["LOGIN_NAME"] = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["LOGIN_NAME"];
                                    oNewRow["RULE_ID"] = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["RULE_ID"];
                                    oNewRow["NOTIFICATION_EVENT_TYPE"] = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["NOTIFICATION_EVENT_TYPE"];
                                    oNewRow["ON_EVENT"] = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["ON_EVENT"];

                                    if (oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["BEFORE_EVENT"].ToString().Length == 0 && (oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["NOTIFICATION_EVENT_TYPE"].ToString() == "2"))
                                        oNewRow["BEFORE_EVENT"] = 0;
                                    else
                                        oNewRow["BEFORE_EVENT"] = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["BEFORE_EVENT"];


                                    if (oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["AFTER_EVENT"].ToString().Length == 0)
                                        oNewRow["AFTER_EVENT"] = 0;
                                    else
                                        oNewRow["AFTER_EVENT"] = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["AFTER_EVENT"];

                                    oNewRow["ON_DELAY_EVENT"] = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["ON_DELAY_EVENT"];
                                    oDsUpdateSchema.Tables["INPUT_ADD_TASK_RULE_NOTIFICATION"].Rows.Add(oNewRow);
                                }
                            }
                            else if (odrTaskNotification != null && odrTaskNotification.Length != 0)
                            {
                                // The update path applies the same rule-set and login checks. A
                                // matched notification whose rule set is not listed for this task
                                // gets no update row.
                                odrTempNotification = oDsTaskDetails.Tables["RULE_DETAILS"].Select("RULE_SET_ID = " + oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["RULE_SET_ID"] + " AND TASK_ID =  " + iTASK_ID[idx]);
                                if (odrTempNotification != null && odrTempNotification.Length != 0 && oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["LOGIN_NAME"].ToString().Length > 0)
                                {
                                    oNewRow = oDsUpdateSchema.Tables["INPUT_UPDATE_TASK_RULE_NOTIFICATION"].NewRow();
                                    oNewRow["PROCESS_ID"] = iProcessIndex;
                                    // As in the task variant, only the first matching original
                                    // notification is updated.
                                    oNewRow["NOTIFICATION_ID"] = odrTaskNotification[0]["NOTIFICATION_ID"];
                                    oNewRow["ON_EVENT"] = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["ON_EVENT"];

                                    if (oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["BEFORE_EVENT"].ToString().Length == 0 && (oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["NOTIFICATION_EVENT_TYPE"].ToString() == "0" || oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["NOTIFICATION_EVENT_TYPE"].ToString() == "2"))
                                        oNewRow["BEFORE_EVENT"] = 0;
                                    else
                                        oNewRow["BEFORE_EVENT"] = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["BEFORE_EVENT"];

                                    if (oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["AFTER_EVENT"].ToString().Length == 0)
                                        oNewRow["AFTER_EVENT"] = 0;
                                    else
                                        oNewRow["AFTER_EVENT"] = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["AFTER_EVENT"];

                                    oNewRow["ON_DELAY_EVENT"] = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[idy]["ON_DELAY_EVENT"];
                                    oDsUpdateSchema.Tables["INPUT_UPDATE_TASK_RULE_NOTIFICATION"].Rows.Add(oNewRow);
                                }
                            }
                        }
                    }
                }
                // Only -1 is treated as failure; the batch may hold only INPUT_MAIN rows when no
                // detail row qualified.
                if ((int)oCWorkBreakdownStructure.ManageNotification(ref oDsUpdateSchema, ref strProcessError) == -1)
                    throw new Exception(strProcessError);
            }
            catch (Exception oException)
            {
                try { oTools.ErrorLog(oException.ToString(), oException.Message, "", this.Name, "WorkBreakDown"); }
                catch { }
                throw;
            }
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Opens the notification mail settings for the TASK object type as a modal dialog. Errors
        /// are logged but not rethrown, so this form stays open.
        /// </summary>
        private void lnkNotification_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                frmNotificationMailConfig frm = new frmNotificationMailConfig(ref oTools, Shared.NucleusEnumerators.Nucleus_Objects.TASK);
                frm.ShowDialog();
            }
            catch (Exception Ex)
            {
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "WorkBreakDown"); }
                catch { }
            }         
        }
        /// <summary>
        /// bIsForGenealogy selects the genealogy variant of user selection. Any exception is
        /// swallowed without logging or a message.
        /// </summary>
        private void btnTskAddUsers_Click(object sender, EventArgs e)
        {
            try
            {
                if (bIsForGenealogy)
                { SelectTskNewUsersGenealogy(); }
                else
                { SelectTskNewUsers(); }
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Uses the same genealogy switch for removing users, and exceptions are likewise
        /// swallowed.
        /// </summary>
        private void btnTskRemoveUsers_Click(object sender, EventArgs e)
        {
            try
            {
                if (bIsForGenealogy)
                {
                    DeleteTskGenoUsers();
                }
                else
                {
                    DeleteTskUsers();
                }           
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Rule users have a single path with no genealogy variant; exceptions are swallowed.
        /// </summary>
        private void btnRuleAddUsers_Click(object sender, EventArgs e)
        {
            try
            {
                SelectRuleNewUsers();
            }
            catch (Exception ex)
            { }
        }
        private void btnRuleRemoveUsers_Click(object sender, EventArgs e)
        {
            try
            {
                DeleteRuleUsers();
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// The group button calls the genealogy group selection directly, without checking
        /// bIsForGenealogy.
        /// </summary>
        private void btnTskAddUserGroups_Click(object sender, EventArgs e)
        {
            try
            {
                SelectTskNewUsersGroupGenealogy();
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Passes the newly focused task row to SelectEditorTask. The caption it returns through
        /// strCaption is not used here, and a handle without a data row is ignored.
        /// </summary>
        private void gvTask_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            string strCaption = string.Empty;
            int[] iArrRowIndex;
            DataRow[] odrs;
            
            try
            {
                if (gvTask.GetDataRow(e.FocusedRowHandle) != null)
                {
                    DataRow tmpRow = gvTask.GetDataRow(e.FocusedRowHandle);
                    if (tmpRow != null)
                        SelectEditorTask(tmpRow, ref strCaption);
                }
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// For the task grid's delay column only, rows of event type "0" or "2" get
        /// rpiOnDelayEventCheckEdit, and other rows keep the column's default editor. These are the
        /// same types for which an empty BEFORE_EVENT is saved as 0.
        /// </summary>
        private void gvTask_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            try
            {
                if (e.Column != gcWhenDelayed_T) return;
                DataRow dr = ((DevExpress.XtraGrid.Views.Grid.GridView)gcTask.MainView).GetDataRow(e.RowHandle);
                switch (dr["NOTIFICATION_EVENT_TYPE"].ToString())
                {
                    case "0":
                        e.RepositoryItem = rpiOnDelayEventCheckEdit;
                        break;
                    case "2":
                        e.RepositoryItem = rpiOnDelayEventCheckEdit;
                        break;
                    default: break;
                }
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Locks or unlocks the focused column each time focus moves to a column. The AllowEdit and
        /// ReadOnly flags belong to the whole column, so the state worked out from the focused row
        /// holds for every row until the next focus change.
        /// </summary>
        private void gvTask_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
        {
            DataTable dt = new DataTable();
            int eventType = -1;
            string strLoginName = string.Empty;
            string strgroupName = string.Empty;

            try
            {
                if (gvTask.FocusedColumn != null)
                {
                    // Makes a one-row copy of the focused row: ToTable supplies the view's
                    // columns, Clear drops all rows, and ImportRow adds back only the focused one.
                    // This relies on the focused view's data source being a DataView.
                    dt = ((DataView)gcTask.FocusedView.DataSource).ToTable();
                    dt.Rows.Clear();
                    dt.ImportRow(((DevExpress.XtraGrid.Views.Grid.GridView)gcTask.FocusedView).GetDataRow(((DevExpress.XtraGrid.Views.Grid.GridView)gcTask.FocusedView).FocusedRowHandle));

                    if (dt == null)
                        return;

                    if (gvTask.FocusedColumn.Name == "gcBeforeEvent_T" || gvTask.FocusedColumn.Name == "gcWhenDelayed_T")
                    {
                        if (dt.Rows.Count > 0)
                        {
                            // If the event type cannot be parsed, TryParse sets eventType to 0,
                            // which is then treated like types 0 and 2.
                            int.TryParse(dt.Rows[0]["NOTIFICATION_EVENT_TYPE"].ToString(), out eventType);
                            strLoginName = dt.Rows[0]["LOGIN_NAME"].ToString();

                            if (bIsForGenealogy)
                                strgroupName = dt.Rows[0]["GROUP_DESC"].ToString(); //GroupDesc'

                            // Event types 1 and 3 never allow editing of the before-event and
                            // delay columns, whatever the login. Example: type 3 with a login set
                            // locks the column; type 0 with a login set unlocks it.
                            if ((eventType == 1) || (eventType == 3))
                            {
                                gvTask.FocusedColumn.OptionsColumn.AllowEdit = false;
                                gvTask.FocusedColumn.OptionsColumn.ReadOnly = true;
                            }
                            else
                            {
                                // In genealogy mode a row is editable when either a login name or
                                // a group description is set. Outside that mode only the login
                                // name counts.
                                if (bIsForGenealogy)
                                {
                                    if (strLoginName != string.Empty || strgroupName != string.Empty)
                                    {
                                        gvTask.FocusedColumn.OptionsColumn.AllowEdit = true;
                                        gvTask.FocusedColumn.OptionsColumn.ReadOnly = false;
                                    }
                                    else if (strLoginName == string.Empty || strgroupName == string.Empty)
                                    {
                                        gvTask.FocusedColumn.OptionsColumn.AllowEdit = false;
                                        gvTask.FocusedColumn.OptionsColumn.ReadOnly = true;
                                    }
                                }
                                else
                                {
                                    if (strLoginName != string.Empty)
                                    {
                                        gvTask.FocusedColumn.OptionsColumn.AllowEdit = true;
                                        gvTask.FocusedColumn.OptionsColumn.ReadOnly = false;
                                    }
                                    else if (strLoginName == string.Empty)
                                    {
                                        gvTask.FocusedColumn.OptionsColumn.AllowEdit = false;
                                        gvTask.FocusedColumn.OptionsColumn.ReadOnly = true;
                                    }
                                }
                            }

                        }
                    }
                    else if (gvTask.FocusedColumn.Name == "gcOnEvent_T" || gvTask.FocusedColumn.Name == "gcAfterEvent_T")
                    {
                        // The on-event and after-event columns skip the event-type check and
                        // depend only on the login name, or in genealogy mode also on the group
                        // description. Columns other than these four keep whatever flags they had.
                        strLoginName = dt.Rows[0]["LOGIN_NAME"].ToString();
                        if (bIsForGenealogy)
                            strgroupName = dt.Rows[0]["GROUP_DESC"].ToString(); //GroupDesc'

                        if (bIsForGenealogy)
                        {
                            if (strLoginName != string.Empty || strgroupName != string.Empty)
                            {
                                gvTask.FocusedColumn.OptionsColumn.AllowEdit = true;
                                gvTask.FocusedColumn.OptionsColumn.ReadOnly = false;
                            }
                            else if (strLoginName == string.Empty || strgroupName == string.Empty)
                            {
                                gvTask.FocusedColumn.OptionsColumn.AllowEdit = false;
                                gvTask.FocusedColumn.OptionsColumn.ReadOnly = true;
                            }
                        }
                        else
                        {
                            if (strLoginName != string.Empty)
                            {
                                gvTask.FocusedColumn.OptionsColumn.AllowEdit = true;
                                gvTask.FocusedColumn.OptionsColumn.ReadOnly = false;
                            }
                            else if (strLoginName == string.Empty)
                            {
                                gvTask.FocusedColumn.OptionsColumn.AllowEdit = false;
                                gvTask.FocusedColumn.OptionsColumn.ReadOnly = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Counterpart of gvTask_CustomRowCellEdit for the rule grid: rows of event type "0" or "2"
        /// in gcWhenDelayed_R get rpiRuleOnDelayEventCheckEdit, and other rows keep the default
        /// editor.
        /// </summary>
        private void gvRule_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            try
            {
                if (e.Column != gcWhenDelayed_R) return;
                DataRow dr = ((DevExpress.XtraGrid.Views.Grid.GridView)gcRule.MainView).GetDataRow(e.RowHandle);
                switch (dr["NOTIFICATION_EVENT_TYPE"].ToString())
                {
                    case "0":
                        e.RepositoryItem = rpiRuleOnDelayEventCheckEdit;
                        break;
                    case "2":
                        e.RepositoryItem = rpiRuleOnDelayEventCheckEdit;
                        break;
                    default: break;
                }
            }
            catch (Exception ex)
            { }
        }
    }
}
