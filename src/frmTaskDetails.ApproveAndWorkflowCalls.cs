/*
 * Part of the task details form, covering task approval, minutes viewing, workflow screens and
 * document change detection. ApproveTasks sends the current task to the Nucleus gateway to be
 * scheduled, and also starts its workflow unless iScheduleOnly is 1. It reads the per-row status
 * the gateway writes back and uses it to set the task status in three places: the task row,
 * iTaskStatus and the UI customization values. CallWorkflowFunctions and the two preview helpers
 * pick which workflow screen to open from the caller flags, the task status and the team ID held
 * in txtWF.Tag. HasDocumentPropertyChange compares the current UI document fields with the stored
 * old values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ImportWizard;
using System.Security.Cryptography;
using DevExpress.XtraEditors.Repository;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        #region Nucleus Functions

        /// <summary>
        /// Flow: commit grid edits, get the schema dataset, add one INPUT_MAIN row, call
        /// TaskScheduleAndStartWorkflow, then read each row's _PROCESS_STATUS_ to choose messages
        /// and the new status. In schedule-only mode it then reloads the task and seeds the
        /// schedule grid dates. Both modes then refresh the workflow state, disable buttons, bypass
        /// successful tasks and call LoadDetails. DontShowMsg suppresses only the schedule-only
        /// success message.
        /// </summary>
        private void ApproveTasks(bool DontShowMsg = false)
        {
            string Err = string.Empty;
            DataSet dsErrCheck = new DataSet();
            Utilities.MailTools oMailTools = new Utilities.MailTools(ref oTools);
            bool bIncludeWorkflow = false;

            try
            {
                // PostEditor commits any value still held in an open grid cell, so the schedule
                // data source holds it before anything below reads it.
                gvScheduleGen.PostEditor();
                gcSchedule.RefreshDataSource();

                // Any value of iScheduleOnly other than 1 includes the workflow. For example, both
                // 0 and 2 start the workflow along with scheduling.
                if (iScheduleOnly != 1)
                    bIncludeWorkflow = true;

                if (bIncludeWorkflow)
                {
                    // ValidateStartWF runs only when the workflow is included and the form was
                    // opened from the task sequence.
                    if (IsFromWEITaskSequence)
                        ValidateStartWF();
                }

                string strSPError = string.Empty;
                DataSet dsSchemaTaskSchedule = new DataSet();

                // The gateway object is created lazily and kept in the field, so the later
                // GetTaskDetails call reuses it.
                if (oNucleus_Task == null) oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                Nucleus_GateWay.cUtilities oNucleusUtility = new Nucleus_GateWay.cUtilities(ref oTools);

                Shared.NucleusEnumerators.ReturnCode_Nucleus nreturn = Shared.NucleusEnumerators.ReturnCode_Nucleus.FAILURE;

                // This call returns the schema dataset holding the INPUT_MAIN table that the next
                // lines fill. A FAILURE return throws message M_5988, which the catch block below
                // shows.
                if (!bIncludeWorkflow)
                    nreturn = oNucleus_Task.GetSchemaTaskScheduleAndStartWorkflow(ref dsSchemaTaskSchedule, ref strSPError);
                else
                    nreturn = oNucleus_Task.GetSchemaTaskScheduleAndStartWorkflow(ref dsSchemaTaskSchedule, ref strSPError);

                if (nreturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.FAILURE)
                {
                    throw new Exception(WMsg.MsgManager.GetMessage("M_5988"));
                }

                // Exactly one input row is added: this task with process SCHEDULE_TASK. The
                // gateway writes _PROCESS_STATUS_ back into INPUT_MAIN rows and may add a
                // PROCESS_DETAILS table, and both are read below.
                DataRow drNew = dsSchemaTaskSchedule.Tables["INPUT_MAIN"].NewRow();
                drNew["PROCESS_ID"] = (int)Nucleus_GateWay.cWorkBreakdownStructure.ProcessType.SCHEDULE_TASK;
                drNew["TASK_ID"] = iTask_ID;
                dsSchemaTaskSchedule.Tables["INPUT_MAIN"].Rows.Add(drNew);

                nreturn = Shared.NucleusEnumerators.ReturnCode_Nucleus.FAILURE;

                // bIncludeWorkflow tells the gateway whether to start the workflow after
                // scheduling. The outcome is read from the INPUT_MAIN row statuses rather than
                // from this return code.
                nreturn = oNucleus_Task.TaskScheduleAndStartWorkflow(bIncludeWorkflow, ref dsSchemaTaskSchedule, ref strSPError);

                // A row status of 1 means success, and any other value takes this path. Within it,
                // -1 ends the method early, and 2 with the workflow included is treated as
                // scheduled but not started.
                if (dsSchemaTaskSchedule.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ <> 1").Length > 0)// Task Scheduling failed
                {
                    if (bIncludeWorkflow) sErr = "Some of the task(s) could not be scheduled/ workflow initiated. "; else sErr = "Some of the task(s) could not be scheduled. ";

                    // The details prompt appears only when PROCESS_DETAILS exists and has a row
                    // whose status, with null read as 0, is not 1. Otherwise the stored procedure
                    // error text is appended to the message.
                    if (dsSchemaTaskSchedule.Tables.Contains("PROCESS_DETAILS") && dsSchemaTaskSchedule.Tables["PROCESS_DETAILS"].Rows.Count > 0 && dsSchemaTaskSchedule.Tables["PROCESS_DETAILS"].Select("ISNULL(PROCESS_STATUS,0) <> 1").Length > 0)
                    {
                        if (System.Windows.Forms.MessageBox.Show(sErr + "Do you want to see the details?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            dsErrCheck = new DataSet();
                            int iMessageId = 0;
                            // Merge copies only the failing detail rows into a fresh dataset, so
                            // the help window lists just those rows.
                            dsErrCheck.Merge(dsSchemaTaskSchedule.Tables["PROCESS_DETAILS"].Select("ISNULL(PROCESS_STATUS,0) <> 1"));
                            oNucleusUtility.ShowHelpWindow(dsErrCheck, "Status of Task Scheduling", 0, ref iMessageId);
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(sErr + strSPError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Question);
                    }

                    // Any row with status -1 returns here. This skips the status update, date
                    // seeding, workflow refresh and LoadDetails, but the finally block still runs.
                    if (dsSchemaTaskSchedule.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ = -1").Length > 0) return;

                    // Status 2 with the workflow included means the task was scheduled but its
                    // workflow did not start. The task gets status 1 with text SCHEDULED, the same
                    // result as a schedule-only success.
                    if (bIncludeWorkflow && dsSchemaTaskSchedule.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ = 2").Length > 0)
                    {
                        // The status is kept in step in the task row, the iTaskStatus field, and
                        // both the VALUE and KEY_FIELD entries of the STATUS customization item.
                        oDrTaskRow["STATUS"] = 1;
                        iTaskStatus = 1;
                        SetValue("STATUS", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), "SCHEDULED", ref sUICErr);
                        SetValue("STATUS", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), iTaskStatus, ref sUICErr);
                    }
                }
                else
                {
                    if (bIncludeWorkflow)
                    {
                        // Full success with the workflow included sets status 2, shown as WIP.
                        oDrTaskRow["STATUS"] = 2;
                        iTaskStatus = 2;
                        SetValue("STATUS", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), "WIP", ref sUICErr);
                        SetValue("STATUS", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), iTaskStatus, ref sUICErr);
                        System.Windows.Forms.MessageBox.Show("Task scheduled and sent successfully ", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        oDrTaskRow["STATUS"] = 1;
                        iTaskStatus = 1;
                        SetValue("STATUS", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), "SCHEDULED", ref sUICErr);
                        SetValue("STATUS", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), iTaskStatus, ref sUICErr);
                        if (!DontShowMsg) System.Windows.Forms.MessageBox.Show("Task scheduled successfully", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                // Only the schedule-only mode reloads the task from the gateway and seeds the
                // schedule grid dates. With the workflow included, this whole block is skipped.
                if (!bIncludeWorkflow)
                {
                    // Reload Tasks and Reschedule
                    if (iTask_ID > 0)
                    {
                        // Requesting ALL properties refills oDsTaskDetails_Nucleus, and its
                        // TASK_DETAILS table then replaces oDtNucleusTasks_OnLoad. A non-SUCCESS
                        // return throws with the gateway's message.
                        List<Shared.NucleusEnumerators.Task.TaskProperties> lstGetProps = new List<Shared.NucleusEnumerators.Task.TaskProperties>();
                        string sErrMsg = string.Empty;
                        if (oNucleus_Task == null) oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

                        lstGetProps.Add(Shared.NucleusEnumerators.Task.TaskProperties.ALL);

                        if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo, lstGetProps, ref oDsTaskDetails_Nucleus, ref sErrMsg) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            throw new Exception(sErrMsg);
                        }

                        oDtNucleusTasks_OnLoad = oDsTaskDetails_Nucleus.Tables["TASK_DETAILS"];
                    }

                    // LoadScheduledDates fills oDsScheduledDetails. The writes below go to Rows[0]
                    // of its first table, so that table must hold at least one row.
                    LoadScheduledDates(ref sErr);

                    // The four date columns of the schedule grid are made editable once the task
                    // is scheduled.
                    gvScheduleGen.Columns["FORECAST_START_DATE"].OptionsColumn.AllowEdit = true;
                    gvScheduleGen.Columns["FORECAST_FINISH_DATE"].OptionsColumn.AllowEdit = true;
                    gvScheduleGen.Columns["INTR_START_DATE"].OptionsColumn.AllowEdit = true;
                    gvScheduleGen.Columns["INTR_FINISH_DATE"].OptionsColumn.AllowEdit = true;

                    string sStartDateTime = string.Empty;

                    // GetDate supplies the current date and time string used as the default for
                    // empty intermediate dates. Any return other than 1 throws with Err.
                    if (oWBSFunctions.GetDate(ref sStartDateTime, ref Err) != 1) throw new Exception(Err);

                    // Order matters: forecast start is first copied from the task row, then
                    // overwritten by plan start when one exists. For example, forecast 5 March and
                    // plan 1 March leave both the grid and the task row at 1 March.
                    if (oDrTaskRow["FORECAST_START_DATE"].ToString() != string.Empty)
                    {
                        // AcceptChanges after each write leaves no pending changes, so the seeded
                        // values sit in the dataset as original values rather than edits.
                        oDsScheduledDetails.Tables[0].Rows[0]["FORECAST_START_DATE"] = Convert.ToDateTime(oDrTaskRow["FORECAST_START_DATE"].ToString());
                        oDsScheduledDetails.AcceptChanges();
                    }
                    if (oDrTaskRow["PLAN_START_DATE"].ToString() != string.Empty)
                    {
                        oDsScheduledDetails.Tables[0].Rows[0]["FORECAST_START_DATE"] = oDrTaskRow["PLAN_START_DATE"];
                        oDsScheduledDetails.AcceptChanges();
                        oDrTaskRow["FORECAST_START_DATE"] = oDrTaskRow["PLAN_START_DATE"];
                        oDrTaskRow.AcceptChanges();
                    }
                    // Plan finish is applied before the forecast finish step below, so forecast
                    // finish already carries the plan finish whenever the task has one.
                    if (oDrTaskRow["PLAN_FINISH_DATE"].ToString() != string.Empty)
                    {
                        oDsScheduledDetails.Tables[0].Rows[0]["FORECAST_FINISH_DATE"] = oDrTaskRow["PLAN_FINISH_DATE"];
                        oDsScheduledDetails.AcceptChanges();
                        oDrTaskRow["FORECAST_FINISH_DATE"] = oDrTaskRow["PLAN_FINISH_DATE"];
                        oDrTaskRow.AcceptChanges();
                    }

                    if (oDrTaskRow["FORECAST_FINISH_DATE"].ToString() != string.Empty)
                    {
                        oDsScheduledDetails.Tables[0].Rows[0]["FORECAST_FINISH_DATE"] = Convert.ToDateTime(oDrTaskRow["FORECAST_FINISH_DATE"].ToString());
                        oDsScheduledDetails.AcceptChanges();
                    }
                    // An empty intermediate start falls back to the GetDate value, and it is
                    // written both to the grid and to the task row. The intermediate finish below
                    // follows the same rule.
                    if (oDrTaskRow["INTR_START_DATE"].ToString() != string.Empty)
                    {
                        oDsScheduledDetails.Tables[0].Rows[0]["INTR_START_DATE"] = Convert.ToDateTime(oDrTaskRow["INTR_START_DATE"].ToString());
                        oDsScheduledDetails.AcceptChanges();
                    }
                    else
                    {
                        oDsScheduledDetails.Tables[0].Rows[0]["INTR_START_DATE"] = Convert.ToDateTime(sStartDateTime);
                        oDsScheduledDetails.AcceptChanges();

                        oDrTaskRow["INTR_START_DATE"] = Convert.ToDateTime(sStartDateTime);
                        oDrTaskRow.AcceptChanges();
                    }
                    if (oDrTaskRow["INTR_FINISH_DATE"].ToString() != string.Empty)
                    {
                        oDsScheduledDetails.Tables[0].Rows[0]["INTR_FINISH_DATE"] = Convert.ToDateTime(oDrTaskRow["INTR_FINISH_DATE"].ToString());
                        oDsScheduledDetails.AcceptChanges();
                    }
                    else
                    {
                        oDsScheduledDetails.Tables[0].Rows[0]["INTR_FINISH_DATE"] = Convert.ToDateTime(sStartDateTime);
                        oDsScheduledDetails.AcceptChanges();

                        oDrTaskRow["INTR_FINISH_DATE"] = Convert.ToDateTime(sStartDateTime);
                        oDrTaskRow.AcceptChanges();
                    }

                    oDrTaskRow.AcceptChanges();
                    gcSchedule.RefreshDataSource();
                }
                // Both modes reach this point unless a -1 status returned earlier. The revision
                // flag is set, and workflow select and clear are turned off.
                bRevised = true;
                btnWFSelect.Enabled = false;
                btnWFClear.Enabled = false;

                // HasWorkflow is called here with true, and only a return of 1 goes on. The
                // workflow details are then fetched, and when the first row's STATUS is 2 or 3 and
                // the TSK lookup succeeds, routing is enabled.
                int bFlag = oWBSFunctions.HasWorkflow(iTask_ID, true);
                if (bFlag == 1)
                {
                    List<string> ht = new List<string>();
                    bool bFunctionCall = false;
                    DataSet oDs = null;
                    ht.Add(Convert.ToString(iTask_ID));
                    Workflow.cWorkFlow ows = new Workflow.cWorkFlow(ref oTools);

                    // oWBSTools is created lazily here, and the same instance is later used by
                    // BypassTasks.
                    if (oWBSTools == null)
                    {
                        oWBSTools = new WBSTools(ref oTools);
                    }

                    if (oWBSTools.GetWorkFolwDetails(ht, ref oDs, ref sErr) > 0)
                    {
                        if(oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            if (Convert.ToInt32(oDs.Tables[0].Rows[0]["STATUS"].ToString()) == 2 || Convert.ToInt32(oDs.Tables[0].Rows[0]["STATUS"].ToString()) == 3)
                            {
                                if (ows.GetWorkFlowDetails("TSK", ref ht, ref bFunctionCall, ref sErr) > 0)
                                {
                                    // Copy gives oDsWorkflow its own dataset, separate from the
                                    // local oDs.
                                    oDsWorkflow = oDs.Copy();
                                    iRouteEnabled = 1;
                                }
                            }
                        }
                    }
                }

                DisableButtons();

                if (bIncludeWorkflow)
                {
                    // The IDs of tasks whose row status is 1 are collected as strings and passed
                    // to BypassTasks with true and 0.
                    DataRow[] dr = dsSchemaTaskSchedule.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ = 1");
                    if (dr != null && dr.Length > 0)
                    {
                        string[] sIncludedTaskId = new string[dr.Length];
                        for (int i = 0; i < dr.Length; i++)
                        {
                            sIncludedTaskId[i] = dr[i]["TASK_ID"].ToString();
                        }
                        oWBSTools.BypassTasks(sIncludedTaskId, true, 0);
                    }
                }
                // LoadDetails runs last, so the form reloads after the status and dates above have
                // been set.
                LoadDetails();
            }
            catch (System.Exception Ex)
            {
                // Any exception is shown as a warning, with text key 2100206 placed before the
                // exception message, and is not rethrown.
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage("Failed to schedule tasks.", 2100206, true) + "\n\n" + Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // This runs on every exit, including the early return for status -1. It restores
                // the cursor, calls oTools.Msg and clears the three approval flags so the next
                // approval starts with them false.
                Cursor.Current = Cursors.Default;
                oTools.Msg();
                bAssignWf_FromApproveCancelled = false;
                bBypassOnStartWf = false;
                bAssignFromApprove = false;
            }
        }

        /// <summary>
        /// Opens the MOM screen for the current task. HasMOM is checked first; an old-revision view
        /// uses the revision overload and passes iTaskRevNo, otherwise the revision passed is -1. A
        /// Show return of -1 throws Err, which the catch block displays.
        /// </summary>
        private void ViewMom()
        {
            int iReturn = -1;
            int iMoMCnt = 0;
            string Err = string.Empty;
            int iRevno = -1;

            try
            {
                // With no task ID or no task row, the method returns without any message.
                if (iTask_ID == 0 || oDrTaskRow == null) return;

                if (oMOM_MOMTools == null) oMOM_MOMTools = new MOM.MOMTools(ref oTools);

                if (bIsCalledForOldRevision) iMoMCnt = oMOM_MOMTools.HasMOM(iTask_ID, iTaskRevNo, ref Err); else iMoMCnt = oMOM_MOMTools.HasMOM(iTask_ID, ref Err);

                // The count is stored in this.iMOMCnt only when it is positive. Zero or a negative
                // value shows the information message and returns.
                if (iMoMCnt > 0)
                    this.iMOMCnt = iMoMCnt;
                else
                {
                    ShowMessage("There is no MOM related with the task.", MessageBoxIcon.Information); return;
                }

                if (bIsCalledForOldRevision) iRevno = iTaskRevNo;

                if (oManageMOM == null) oManageMOM = new MOM.ManageMOM(ref oTools);

                iReturn = oManageMOM.Show(iTask_ID, iRevno, MOM.ManageMOM.MOMObject.WBS, ref Err);
                if (iReturn == -1) throw new Exception(Err);
            }
            catch (Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage("Failed to view MOM.", 2100323, true) + "\n\n" + Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            { Err = null; }
        }

        #region Workflow

        /// <summary>
        /// Chooses which workflow screen to open. Calls from WS that are not from the personal
        /// folder and whose task status is not 4 take the first branch. All other calls are decided
        /// by the HasWorkflow count, the task status and the team ID in txtWF.Tag.
        /// </summary>
        private void CallWorkflowFunctions()
        {
            int iReturn = -1;
            Workflow.frmSearchWFT oWFT = null;

            int Count;
            DataSet dWfTeam = new DataSet();
            string[] SQuery = new string[1];
            Workflow.CommonSearch clsCommSearch = new Workflow.CommonSearch(ref oTools);
            try
            {
                if (oWBSFunctions == null) oWBSFunctions = new WBSFunctions(ref oTools);
                // This call passes false, whereas ApproveTasks passes true. Only a result of 1 is
                // treated as the task having a workflow.
                Count = oWBSFunctions.HasWorkflow(iTask_ID, false);
                if (iCalledFromWS == 1 && iTaskStatus != 4 && iCalledFromPersonalFolder != 1)
                {
                    // When iFromMail is 5, the task's workflow is shown directly if Count is 1,
                    // and warning M_16989 appears otherwise.
                    if (iFromMail == 5)
                    {
                        if (Count == 1)
                        {
                            oWBSFunctions.ShowWorkflow(iTask_ID, "TSK");
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_16989"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {

                        // All other WS callers are routed to the inbox tab.
                        this.RouteWorkflow(Workflow.cWorkFlow.DefaultWorkflowTab.Inbox_c, true);//showing only inbox
                    }
                }
                else
                {
                    if (Count != 1)
                    {
                        // Warns with M_16989 and stops when txtWF.Tag holds no value, or when it
                        // holds 1 while the task status is not 4.
                        if ((txtWF.Tag != null && txtWF.Tag.ToString() != string.Empty) == false || (txtWF.Tag != string.Empty && Convert.ToInt32(txtWF.Tag.ToString()) == 1 && iTaskStatus != 4))
                        {
                            System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_16989"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        // The Tag value is taken as the workflow team ID. It is used below only
                        // when greater than 1.
                        iReturn = oTools.ConvertToInt(txtWF.Tag.ToString());
                        // For statuses 0, 1 and 2, this looks up workflow runs attached to the
                        // task's objects with OBJECT_TYPE 0 and LINK_TYPE 0, giving one row per
                        // distinct team and object pair.
                        if (iTaskStatus == 0 || iTaskStatus == 1 || iTaskStatus == 2)
                        {
                            SQuery[0] = "*, SELECT DISTINCT WF_TEAM_ID,WBSO.OBJECT_ID  FROM WBS_OBJECTS WBSO  INNER JOIN WF_RUN ON WF_RUN.OBJECT_ID=WBSO.OBJECT_ID  WHERE WBSO.TASK_ID = " + iTask_ID + " AND WBSO.OBJECT_TYPE = 0  AND WBSO.LINK_TYPE=0 ";
                            oTools.GetData(oTools.Native, SQuery, ref dWfTeam, ref sErr);
                            if (dWfTeam != null && dWfTeam.Tables.Count > 0 && dWfTeam.Tables[0].Rows.Count > 0)
                            {
                                // Exactly one linked run opens the inbox for that object as DOC.
                                // More than one shows M_17220. None opens the team preview when
                                // the team ID is above 1 and the status is 0 or 1.
                                if (dWfTeam.Tables[0].Rows.Count == 1)
                                {

                                    clsCommSearch.sObj = "link";
                                    int Ret = clsCommSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Inbox_c, oTools.ConvertToInt(dWfTeam.Tables[0].Rows[0]["OBJECT_ID"].ToString()), "DOC", ref sErr);
                                    // When the call returns -1 with an error text, the text
                                    // matching M_7148 is replaced by message M_4093, and any other
                                    // text is shown as is. The method returns in every case.
                                    if (Ret == -1)
                                    {
                                        if (sErr != string.Empty)
                                        {
                                            string sMsg = string.Empty;
                                            sMsg = WMsg.MsgManager.GetMessage("M_7148");
                                            if (sErr == sMsg)
                                            {
                                                System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_4093"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                            }
                                            else
                                            {
                                                System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                            }
                                        }

                                    }
                                    return;
                                }
                                else if (dWfTeam.Tables[0].Rows.Count > 1)
                                {
                                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_17220"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return; 
                                }
                            }
                            else
                            {
                                if (iReturn > 1 && (iTaskStatus == 0 || iTaskStatus == 1))
                                {
                                    ShowWF_ProjectFilter(iTask_ID, iReturn);
                                }
                            }
                        }
                        else
                        {
                            // For other statuses, a Tag value other than 1 opens the team search
                            // dialog with selection blocked. A Tag of 1 shows the task's workflow
                            // instead.
                            if (txtWF.Tag != null && txtWF.Tag.ToString() != string.Empty && Convert.ToInt32(txtWF.Tag.ToString()) != 1)
                            {
                                iReturn = Convert.ToInt32(txtWF.Tag);
                                oWFT = new Workflow.frmSearchWFT(ref oTools, iReturn);
                                oWFT.mbBlockSelection = true;
                                oWFT.ShowDialog();
                            }
                            else if (txtWF.Tag != null && txtWF.Tag.ToString() != string.Empty && Convert.ToInt32(txtWF.Tag.ToString()) == 1)
                            {
                                oWBSFunctions.ShowWorkflow(iTask_ID, "TSK");
                            }
                        }
                    }
                    else
                    {
                        // Count 1 shows the workflow, then re-reads STATUS from WBS_DETAILS. The
                        // inner empty catch swallows any failure in that check.
                        oWBSFunctions.ShowWorkflow(iTask_ID, "TSK");
                        try
                        {
                            System.Data.DataSet oDsTaskStatus = new DataSet();
                            string[] sQry = new string[1];
                            int iResult = -1;
                            int iTaskRunStatus = 0;
                            sQry[0] = "*,SELECT STATUS FROM WBS_DETAILS WHERE TASK_ID =" + iTask_ID;
                            iResult = oTools.GetData(oTools.Native, sQry, ref oDsTaskStatus, ref sErr);
                            if (oDsTaskStatus != null && oDsTaskStatus.Tables.Count > 0 && oDsTaskStatus.Tables[0].Rows.Count > 0)
                            {
                                // TryParse leaves iTaskRunStatus at 0 when the value is empty or
                                // not numeric.
                                int.TryParse(oDsTaskStatus.Tables[0].Rows[0]["STATUS"].ToString(), out iTaskRunStatus);
                                if (iTaskRunStatus == 4)
                                {
                                    return;
                                }
                            }
                           
                        }
                        catch { } 
                    }
                }
            }
            catch (Exception Ex)
            {
                // Errors are shown with message M_16979, text key 2100311 and the exception
                // message.
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16979"), 2100311, true) + "\n\n" + Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens the workflow preview modally for the given task and team, with no run or routing
        /// (-1), object type TSK, project iOrderId and an empty WSDetails. Properties are set
        /// before HandleLoad, HideButtons, ShowOptions and DockControl run, and ShowDialog comes
        /// last. Errors are logged, and a failure while logging is ignored, so the caller sees
        /// nothing.
        /// </summary>
        private void ShowWF_ProjectFilter(int iTaskid, int iWfTeamID)
        {
            Workflow.frmWorklfowPreview ofrmWT = null;
            try
            {
                ofrmWT = new Workflow.frmWorklfowPreview(ref oTools);
                ofrmWT.WFTeamId = iWfTeamID;
                ofrmWT.RunID = -1;
                ofrmWT.RoutingID = -1;
                ofrmWT.ObjectId = iTaskid;
                ofrmWT.ObjectType = "TSK";
                ofrmWT.ProjectID = iOrderId;
                System.Data.DataSet ds = new DataSet();
                ofrmWT.WSDetails = ds;
                ofrmWT.FormCalledFrom = (int)Workflow.cWorkFlow.WFCalledFrom.Custom;
                ofrmWT.HandleLoad();
                ofrmWT.HideButtons();
                ofrmWT.ShowOptions();
                ofrmWT.DockControl();
                ofrmWT.Dock = DockStyle.Fill;
                ofrmWT.FormBorderStyle = FormBorderStyle.FixedSingle;
                ofrmWT.BringToFront();
                ofrmWT.ShowDialog();
            }
            catch (System.Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.Message, exc.ToString(), "DeleteTask", "frmWBSMain", "WBS");
                }
                catch (System.Exception)
                {
                }
            }
            finally
            {
                ofrmWT = null;
            }
        }

        /// <summary>
        /// Sets up the same preview as ShowWF_ProjectFilter, but takes the team from txtWF.Tag and
        /// the project from iOrder_ID. Errors reach the caller as an ApplicationException that
        /// carries only the message.
        /// </summary>
        private void ShowWorkflow_filterResource()
        {
            int iRea = -1;
            Workflow.frmWorklfowPreview ofrmWT = new Workflow.frmWorklfowPreview(ref oTools);
            try
            {

                // An empty Tag leaves the team at -1. A non-numeric Tag makes TryParse write 0.
                if (txtWF.Tag.ToString().Length > 0)
                    int.TryParse(txtWF.Tag.ToString(), out iRea);
                ofrmWT.WFTeamId = iRea;
                ofrmWT.RunID = -1;
                ofrmWT.RoutingID = -1;
                ofrmWT.ObjectId = iTask_ID;
                ofrmWT.ObjectType = "TSK";
                ofrmWT.ProjectID = iOrder_ID;
                System.Data.DataSet ds = new DataSet();
                ofrmWT.WSDetails = ds;

                ofrmWT.FormCalledFrom = (int)Workflow.cWorkFlow.WFCalledFrom.Custom;
                ofrmWT.HandleLoad();
                ofrmWT.HideButtons();
                ofrmWT.ShowOptions();
                ofrmWT.DockControl();

                ofrmWT.Dock = DockStyle.Fill;
                ofrmWT.BringToFront();
                ofrmWT.FormBorderStyle = FormBorderStyle.FixedSingle;
                ofrmWT.ShowDialog();
            }
            catch (Exception exc)
            {
                throw new ApplicationException(exc.Message);
            }
            finally
            {
                ofrmWT = null;
            }
        }

        #endregion

        /// <summary>
        /// Compares the current UI values of the document number, client and vendor numbers,
        /// approval description, sheet number and genealogy key with the stored old values. Any
        /// difference sets bHasChange to true, and nothing sets it back to false, so the caller's
        /// starting value matters. Unchanged fields receive their old values, while the sheet
        /// number and genealogy key are written only when they differ. Errors are shown in a
        /// message box.
        /// </summary>
        private void HasDocumentPropertyChange(ref bool bHasChange,ref  string sDocNo, ref string sClientDoc, ref string sVendorDoc, ref string sSheetNo, ref string sAppReqDesc, ref string sAppReqCode, ref int iGenoKey)
        {
            try
            {
                if (!GetValue("DOC_NO", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString().Equals(sOldDocNumber.ToString()))
                {
                    bHasChange = true;
                    sDocNo = GetValue("DOC_NO", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString();
                }
                else
                {
                    sDocNo = sOldDocNumber.ToString();
                }

                if (!GetValue("CLIENT_DOC_NO", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString().Equals(sOldClientDocNumber.ToString()))
                {
                    bHasChange = true;
                    sClientDoc = GetValue("CLIENT_DOC_NO", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString();
                }
                else
                {
                    sClientDoc = sOldClientDocNumber.ToString();
                }

                if (!GetValue("VENDOR_DOC_NO", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString().Equals(sOldVendorDocNumber.ToString()))
                {
                    bHasChange = true;
                    sVendorDoc = GetValue("VENDOR_DOC_NO", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString();
                }
                else
                {
                    sVendorDoc = sOldVendorDocNumber.ToString();
                }

                if (!GetValue("APR_REQ_DESC", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString().Equals(sOldAppReqDesc.ToString()))
                {
                    // The approval code is taken from the KEY_FIELD entry only when that entry is
                    // not null. When the description is unchanged, both the old code and the old
                    // description are returned.
                    bHasChange = true;
                    sAppReqDesc = GetValue("APR_REQ_DESC", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString();
                    if (GetValue("APR_REQ_DESC", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("APR_REQ_DESC", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) != "")
                    {
                        sAppReqCode = GetValue("APR_REQ_DESC", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString();
                    }
                }
                else
                {
                    sAppReqCode = sOldAppReqCode.ToString();
                    sAppReqDesc = sOldAppReqDesc.ToString();
                }

                if (GetValue("SHEET_NO", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref sUICErr) != sOldSheetNo)
                {
                    bHasChange = true;
                    sSheetNo = GetValue("SHEET_NO", frmTaskDetails.UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).ToString();
                }

                // The genealogy key is compared as an integer only when it is not empty, and
                // non-numeric text raises an error shown by the catch block. For example, key "42"
                // against an old key of 40 sets bHasChange and iGenoKey to 42.
                if (GetValue("DOC_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && GetValue("DOC_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                    if (System.Convert.ToInt32(GetValue("DOC_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString()) != iOldDocGenokey)
                    {
                        bHasChange = true;
                        if (GetValue("DOC_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Length > 0)
                            iGenoKey = System.Convert.ToInt32(GetValue("DOC_GENEALOGY_STRING", frmTaskDetails.UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString());
                    }
            }
            catch (System.Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
            }
        }

        #endregion
    }
}
