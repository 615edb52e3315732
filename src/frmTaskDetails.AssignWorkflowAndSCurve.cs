/*
 * Handles four jobs on the task details form: assigning or starting a workflow for the current
 * task, taking a file, folder or mail item dropped on the document label, forwarding the task
 * along its workflow, and drawing the weekly S-curve chart with a variance tooltip. AssignWorkflow
 * reads and writes shared form state: iTask_ID, iOrder_ID, txtWF.Tag/Text,
 * ScheduleAndStartCombined_CachedOperation, bAssignWf_FromApproveCancelled and oDsTasks. The
 * drag-drop path runs permission and status checks first, then SelectFileOrFolder. That method
 * sets the fields sFilePath and eAddFileType, calls cmnuAdd_Click while they hold the dropped
 * item, and then resets them. DrawScurve fills oDsSeriesPoints and hooks oChartControl_MouseMove,
 * which reads oDsTempSeries to show the variance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Shared;
using WMsg;
using WBizLogics;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        /// <summary>
        /// Runs a series of checks, then takes one of two routes: starting the workflow team
        /// already held in txtWF.Tag, or opening the assign-workflow dialog. Both routes end by
        /// marking the task WIP (status 2) and logging. Most early exits set
        /// bAssignWf_FromApproveCancelled so callers can tell the operation stopped; the exit for a
        /// zero task or order ID does not. Any exception is shown and logged, and the finally block
        /// merges task edits back into oDsTasks.
        /// </summary>
        private void AssignWorkflow()
        {
            // iReturn keeps the IS_CheckedOut result from the checks below until the dialog route
            // needs it again.
            int iReturn = -1, iTmpWFID = 0, iDocumentCheckOutCount = 0, iSystemId1 = 0, iAreaCodeId = 0;
            decimal dTmpPercentComp = 0;
            string sErrMsg = string.Empty, sStage3Name = string.Empty, sTmpWFName = string.Empty;
            string[] arrObject = new string[1],arryObject1 = new string[1];
            DataSet dsWorkFlow = new DataSet(), dsWorkflowTeam = new DataSet(), dsTask = new DataSet(), dsDetails = new DataSet(), dsTmp=new DataSet();
            DataTable dtWfTeamDtls = new DataTable();
            int iWfTeamId = 0;
            //To assgin the wf, The user requires permission to checkout the documents.

            DialogResult dlgResult = DialogResult.No;

            try
            {
                if (oSecurityCSecurity == null)
                    oSecurityCSecurity = new WSecurity.CSecurity(ref oTools);

                if (ocWorkFlow == null)
                    ocWorkFlow = new Workflow.cWorkFlow(ref oTools);

                if (oWBSTools == null)
                    oWBSTools = new WBSTools(ref oTools);

                // iWfTeamId records the team ID held in the text box before any change; it is
                // later passed as the previous team to UPDATE_WBS_WF_TABLES, while iTmpWFID
                // carries the new one.
                if (txtWF.Tag != null) int.TryParse(txtWF.Tag.ToString(), out iWfTeamId);
                // No workflow can be assigned if a document under the task already has a workflow

                if (oWBSFunctions.Task_Has_Objects(iTask_ID, Shared.NucleusEnumerators.Nucleus_Objects.Document) == 1)
                {
                    // Only reached when Task_Has_Objects reports documents (returns 1); M_7739 is
                    // then shown if any of them already carries a workflow.
                    if (oWBSFunctions.Documents_Has_WF(iTask_ID) == 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_7739"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        bAssignWf_FromApproveCancelled = true;
                        return;
                    }
                }

                // Returns silently; this check runs after the document check, so that lookup has
                // already happened with the given task ID.
                if (iTask_ID == 0 || iOrder_ID == 0)
                    return;

                // No workflow can be assigned if the task already has a workflow
                if (oWBSFunctions.HasWorkflow(iTask_ID, true) == 1)
                {
                    bAssignWf_FromApproveCancelled = true;
                    return;
                }

                if (oWBSPublicTools == null)
                    oWBSPublicTools = new Utilities.WBSPublicTools(ref oTools);

                // A return of -1 means the check itself failed and sErrMsg holds the reason;
                // otherwise iDocumentCheckOutCount is filled.
                iReturn = oWBSPublicTools.IS_CheckedOut(iTask_ID, ref iDocumentCheckOutCount, ref sErrMsg);

                if (iReturn == -1)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    bAssignWf_FromApproveCancelled = true;
                    return;
                }

                // The send is refused when the reported value equals 1.
                if (iDocumentCheckOutCount == 1)
                {
                    MessageBox.Show("Failed to send the task.\nSome Documents are checked out.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    bAssignWf_FromApproveCancelled = true;
                    return;
                }

                // When the task has a GROUP_CODE, the order's FILTER_TASK_RES_SYSTEM flag decides
                // whether the dialog filters by that system. Example: GROUP_CODE "12" with flag 1
                // gives iSystemId1 = 12. With flag 0, iSystemId1 stays 0. A non-numeric code makes
                // Convert.ToInt32 throw into the catch below.
                if (GetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).Trim().Length > 0)
                {

                    arrObject[0] = "*,SELECT FILTER_TASK_RES_SYSTEM FROM ORDER_SYSTEM WHERE ORDER_ID =" + iOrder_ID + " AND ORD_SYS_ID =" + Convert.ToInt32(GetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).Trim());
                    if (oTools.GetData(oTools.Native, arrObject, ref dsDetails, ref sErrMsg) == 1)
                    {
                        if (dsDetails != null && dsDetails.Tables.Count > 0 && dsDetails.Tables[0].Rows.Count > 0)
                        {
                            if (Convert.ToInt32(dsDetails.Tables[0].Rows[0]["FILTER_TASK_RES_SYSTEM"].ToString()) == 1)
                            {
                                int.TryParse(GetValue("GROUP_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).Trim(), out iSystemId1);
                            }
                        }
                    }

                }

                // Same pattern for the area: iAreaCodeId takes the AREA_CODE only when
                // ORDER_AREA.FILTER_TASK_RES_AREA is 1, otherwise it stays 0.
                if (GetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && (GetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr)).ToString().Length > 0)
                {
                    arrObject[0] = "*,SELECT FILTER_TASK_RES_AREA FROM ORDER_AREA WHERE ORDER_ID =" + iOrder_ID + " AND ORD_AREA_ID =" + Convert.ToInt32(GetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString());

                    if (oTools.GetData(oTools.Native, arrObject, ref dsDetails, ref sErrMsg) == 1)
                    {
                        if (dsDetails != null && dsDetails.Tables.Count > 0 && dsDetails.Tables[0].Rows.Count > 0)
                        {
                            if (Convert.ToInt32(dsDetails.Tables[0].Rows[0]["FILTER_TASK_RES_AREA"].ToString()) == 1)
                            {
                                int.TryParse(GetValue("AREA_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString(), out iAreaCodeId);
                            }
                        }
                    }
                }

                // Edits go to a copy; the finally block merges the copy back into oDsTasks, so
                // changes reach the form even when a later step returns early.
                if (oDsTasks != null && oDsTasks.Tables.Count > 0)
                    dsTask = oDsTasks.Copy();

                // -1 is passed to the dialog when the task has no DOC_GENEALOGY_STRING key.
                int iOrderGenealogyStringID = -1;
                bool bIsExternalDocExist = false;
                string sTmpTeamName = string.Empty;

                if (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr)).ToString().Length > 0)
                    int.TryParse(GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString(), out iOrderGenealogyStringID);

                if (txtWF.Tag != null && txtWF.Tag.ToString().Length > 0)
                    int.TryParse(txtWF.Tag.ToString(), out iTmpWFID);

                if (txtWF.Text.ToString().Length > 0)
                    sTmpTeamName = txtWF.Text;

                // An IS_DOCUMENTTASK value of "1" makes the dialog list workflows that include
                // external stages.
                if (GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim() == "1")
                    bIsExternalDocExist = true;

                // Picks the route. Task status 1 forces the dialog and caches choice 1. With
                // bIsStartWF, a missing team (ID below 1) also forces the dialog; otherwise the
                // user is asked (M_16753). Without bIsStartWF, a cached 2 means the direct start
                // and a cached 1 means the dialog. Any other cached value keeps the initial No.
                // Example: status 1 and bIsStartWF false cache 1, and the else branch then reads 1
                // and picks Yes.
                if (iTaskStatus == 1)
                {
                    ScheduleAndStartCombined_CachedOperation = 1;
                    dlgResult = DialogResult.Yes;
                }

                if (bIsStartWF)
                    if (iTmpWFID < 1)
                    {
                        ScheduleAndStartCombined_CachedOperation = 1;
                        dlgResult = DialogResult.Yes;
                    }
                    else
                    {
                        dlgResult = MessageBox.Show(MsgManager.GetMessage("M_16753"), this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                else
                {
                    if (ScheduleAndStartCombined_CachedOperation == 2)
                        dlgResult = DialogResult.No;
                    if (ScheduleAndStartCombined_CachedOperation == 1)
                        dlgResult = DialogResult.Yes;
                }
                

                // The direct-start route is also taken whenever the cached choice is 2, even if
                // dlgResult is Yes.
                if (dlgResult == DialogResult.No || ScheduleAndStartCombined_CachedOperation == 2)
                {
                    WBSTools oWbsTools = new WBSTools(ref oTools);
                    DataSet dsNotification = null;
                    string sNotificationErrMsg = string.Empty;
                    DataTable dtNotification = new DataTable();
                    // Builds a one-row table of (TASK_ID, WF_TEAM_ID) for AssignStartWorkflow.
                    // Example: Tag "7" gives the row (task, 7).
                    dtNotification.Columns.Add("TASK_ID", typeof(int));
                    dtNotification.Columns.Add("WF_TEAM_ID", typeof(int));
                    DataRow drw = dtNotification.NewRow();
                    drw["TASK_ID"] = iTask_ID;
                    drw["WF_TEAM_ID"] = iTmpWFID;
                    dtNotification.Rows.Add(drw);
                    dtNotification.AcceptChanges();

                    DataRow[] dr = null;
                    // The filter leaves no rows when iTmpWFID is 0 or negative, which means no
                    // team was chosen, so M_17227 is shown instead of starting.
                    dr = dtNotification.Select("WF_TEAM_ID > 0");

                    if (dr.Length == 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_17227"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        bAssignWf_FromApproveCancelled = true;
                        return;
                    }

                    iReturn = oWbsTools.AssignStartWorkflow(dtNotification, ref dsNotification, ref sNotificationErrMsg);
                    // -1 with a message becomes an exception and goes to the catch. -1 with an
                    // empty message shows nothing and still falls through to the WIP marking
                    // below, as does any result other than 1.
                    if (iReturn == -1 && !string.IsNullOrWhiteSpace(sNotificationErrMsg))
                    {
                        throw new Exception(sNotificationErrMsg);
                    }
                    if (iReturn == 1)
                    {
                        MessageBox.Show(oTools.GetMessage("Task sent successfully", 2100205, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else if ((dlgResult == DialogResult.Yes) || ScheduleAndStartCombined_CachedOperation == 1)
                {
                    Document.frmAssignWF oAssignWf = new Document.frmAssignWF(iOrder_ID, iOrderGenealogyStringID, ref oTools);
                    oAssignWf.ShowWorkflowsWithExternalStages = bIsExternalDocExist;
                    oAssignWf.iWorkFlowTeamID = iTmpWFID;
                    oAssignWf.sTeamName = sTmpTeamName;
                    oAssignWf.iAreaCodeId = iAreaCodeId;
                    oAssignWf.iSystemId = iSystemId1;
                    oAssignWf.TaskID = iTask_ID;
                    oAssignWf.sObjectType = "TSK";

                    oAssignWf.ShowDialog();

                    // Read right after ShowDialog, while the dialog object is still alive; the
                    // Cancel and -1 paths below clear it again.
                    bBypassOnStartWf = oAssignWf.BypassOnStartWorkFlow;

                    if (oAssignWf.DialogResult == DialogResult.Cancel)
                    {
                        bBypassOnStartWf = false;
                        bAssignWf_FromApproveCancelled = true;
                        MessageBox.Show(MsgManager.GetMessage("M_17005"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // On success the team picked in the dialog replaces the earlier one and is
                    // stored in txtWF.Tag for later calls. A team ID above 1 is a named team: the
                    // update method is 1 and BTaskOkApply is set. ID 1 is shown as "Unguided
                    // Workflow" with update method 0.
                    if (oAssignWf.iAssignSuccess == 1)
                    {
                        iTmpWFID = oAssignWf.iWorkFlowTeamID;
                        sTmpTeamName = oAssignWf.sTeamName;
                        string sCondition = string.Empty, sUpdateString = string.Empty;
                        sCondition = "WF_TEAM_ID =" + iTmpWFID;
                        txtWF.Tag = iTmpWFID;

                        if (iTmpWFID > 1)
                        {
                            sUpdateString = "STATUS_UPDATE_METHOD = 1";
                            txtWF.Text = sTmpTeamName;
                            BTaskOkApply = true;
                        }
                        else if (iTmpWFID == 1)
                        {
                            sUpdateString = "STATUS_UPDATE_METHOD = 0";
                            txtWF.Text = "Unguided Workflow";
                        }

                        // At this point iReturn still holds the IS_CheckedOut result from the
                        // checks above, so this route continues only when that call returned 1.
                        if (iReturn != 1) throw new Exception(sErrMsg);

                        // Passes both the team read at entry (iWfTeamId) and the newly chosen team
                        // (iTmpWFID).
                        if (oWBSTools.UPDATE_WBS_WF_TABLES(iWBS_ID, iTask_ID, ITASK_REVNO, iWfTeamId, iTmpWFID, ref sErrMsg) != 1)
                        {
                            throw new Exception(sErrMsg);
                        }

                        string date = string.Empty;
                        // The fetched date string becomes both the actual start date and the
                        // manual actual start date of the task row.
                        if (oWBSFunctions.GetDate(ref date, ref sErrMsg) != 1) throw new Exception(sErrMsg);

                        // The local task copy is updated only when it has more than one table and
                        // a non-empty TASKS table.
                        if (dsTask != null && dsTask.Tables.Count > 1 && dsTask.Tables["TASKS"].Rows.Count > 0)
                        {
                            DataRow[] dataRow = dsTask.Tables["TASKS"].Select("TASK_ID=" + iTask_ID);

                            if (dataRow.Length > 0)
                            {
                                // Re-reads PERCENT_COMPLETED from WBS_DETAILS. It stays 0 if no
                                // row comes back or the value does not parse.
                                arryObject1[0] = "*, SELECT PERCENT_COMPLETED FROM WBS_DETAILS WHERE TASK_ID=" + iTask_ID;
                                iReturn = oTools.GetData(oTools.Native, arryObject1, ref dsTmp, ref sErrMsg);

                                if (iReturn != 1) throw new Exception("Failed to update percentage progress.");

                                if (dsTmp != null && dsTmp.Tables.Count > 0 && dsTmp.Tables[0].Rows.Count > 0)
                                {
                                    decimal.TryParse(dsTmp.Tables[0].Rows[0]["PERCENT_COMPLETED"].ToString(), out dTmpPercentComp);
                                }

                                // Each column is written only if the TASKS table has it. STATUS 2
                                // matches the WIP status set on the form after this branch.
                                if (dsTask.Tables["TASKS"].Columns.Contains("PERCENT_COMPLETED"))
                                {
                                    dataRow[0]["PERCENT_COMPLETED"] = dTmpPercentComp;
                                }
                                if (dsTask.Tables["TASKS"].Columns.Contains("STATUS"))
                                {
                                    dataRow[0]["STATUS"] = 2;
                                }
                                if (dsTask.Tables["TASKS"].Columns.Contains("ACT_START_DATE"))
                                {
                                    dataRow[0]["ACT_START_DATE"] = date;

                                }
                                if (dsTask.Tables["TASKS"].Columns.Contains("ACT_START_DATE_MANUAL"))
                                {
                                    dataRow[0]["ACT_START_DATE_MANUAL"] = date;
                                }
                            }

                            // Commits the row edits in the copy before the finally block merges it
                            // into oDsTasks.
                            dsTask.AcceptChanges();
                        }
                    }
                    else if (oAssignWf.iAssignSuccess == -1)
                    {
                        bBypassOnStartWf = false;
                        bAssignWf_FromApproveCancelled = true;
                        return;
                    }

                    #region Work flow route

                    //After work flow assignment,  set the W/f flags in the task list
                    if (oWBSFunctions.HasWorkflow(iTask_ID, true) == 1)
                    {
                        List<string> listTaskId = new List<string>();
                        bool bWorkflowInWorkshare = false;
                        DataSet ds = null;
                        listTaskId.Add(Convert.ToString(iTask_ID.ToString()));

                        if (oWBSTools.GetWorkFolwDetails(listTaskId, ref ds, ref sErrMsg) > 0)
                        {
                            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                            {
                                if (!((Convert.ToInt32(ds.Tables[0].Rows[0]["STATUS"].ToString()) != 2) && (Convert.ToInt32(ds.Tables[0].Rows[0]["STATUS"].ToString()) != 3)) || Convert.ToInt32(ds.Tables[0].Rows[0]["STATUS"].ToString()) == 0)
                                {
                                    if (ocWorkFlow.GetWorkFlowDetails("TSK", ref listTaskId, ref bWorkflowInWorkshare, ref sErrMsg) > 0)
                                    {
                                        oDsWorkflow = ds.Copy();
                                        iRouteEnabled = 1;   
                                    }
                                }
                            }
                        }
                    }

                    #endregion Work flow route

                    // Disposed only after every dialog property this method needs has been read.
                    oAssignWf.Dispose();

                    // No success message when called from the approve flow or when the dialog
                    // chose to bypass the workflow start.
                    if (!bAssignFromApprove && !bBypassOnStartWf)
                        MessageBox.Show(oTools.GetMessage("Task sent successfully", 2100205, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Both routes reach here unless they returned or threw. The form's STATUS field
                // gets display value "WIP" and key 2, matching iTaskStatus.
                iTaskStatus = 2;
                SetValue("STATUS", UICustomizationDSColumns.VALUE.ToString(), "WIP", ref sUICErr);
                SetValue("STATUS", UICustomizationDSColumns.KEY_FIELD.ToString(), iTaskStatus, ref sUICErr);

                string sLOGErrorMsg = string.Empty;
                oTools.WriteLog(Enumerators.LogOperations.Others, Enumerators.Objects.Task, iTask_ID, iTaskRevNo, 0, "Workflow Started", ref sLOGErrorMsg);
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // Errors while logging are swallowed so the original failure message stays the
                // only one shown.
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "AssignWorkflow", this.Name, "WorkBreakDown");
                }
                catch { }
            }
            finally
            {
                // dsTask starts as an empty DataSet with no tables, so the merge happens only
                // after the copy of oDsTasks was taken. Because this is in finally, it also runs
                // after the early returns that follow the copy.
                if (dsTask != null && dsTask.Tables.Count > 0)
                    oDsTasks.Merge(dsTask);

                if (ocWorkFlow != null)
                {
                    // Clears the cached message-box answer and the apply-all settings so the next
                    // workflow operation does not inherit them.
                    ocWorkFlow.iMessageboxResult = -1;
                }

                if (oWFCommenSearch != null)
                {
                    oWFCommenSearch.UserInApplyAll = null;
                    oWFCommenSearch.MsgToApplyAll = string.Empty;
                    oWFCommenSearch.iMailRequired = 0;
                }

                arrObject = null;
                arryObject1 = null;
                dsWorkFlow = null;
                dsWorkflowTeam = null;
                dsTask = null;
                dsDetails = null;
                dsTmp = null;
                dtWfTeamDtls = null;
            }
        }

        /// <summary>
        /// Guards a drop on the document label: old revisions, security rights, edit permission and
        /// task status are checked before SelectFileOrFolder handles the dropped data. Errors,
        /// including those thrown by SelectFileOrFolder, are shown as warnings.
        /// </summary>
        private void lblDragDoc_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (bIsCalledForOldRevision == true)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Users who are not active on the current stage need two rights: Edit_Structure on
                // the breakdown structure and Edit_Msg_Attachments on the task.
                if (b_Active_CurrentStageUser == false)
                {
                    Nucleus_GateWay.cSecurity oSecurity = new Nucleus_GateWay.cSecurity(ref oTools);

                    Shared.NucleusEnumerators.ReturnCode_Nucleus retCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed;
                    Shared.NucleusEnumerators.SecurityAccess securityAccess = Shared.NucleusEnumerators.SecurityAccess.No_Access;

                    retCode = oSecurity.CheckSecurity<Shared.NucleusEnumerators.WorkbreakdownStructure.Security>(iWBS_ID, Shared.NucleusEnumerators.Nucleus_Objects.Workbreakdown, Shared.NucleusEnumerators.WorkbreakdownStructure.Security.Edit_Structure, oTools.LoginName, ref securityAccess, ref sErr);
                    // The drop is blocked only when access is No_Access and sErr has text.
                    // No_Access with an empty sErr lets execution continue.
                    if (securityAccess == Shared.NucleusEnumerators.SecurityAccess.No_Access)
                    {
                        if (sErr.Length > 0)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }

                    // sErr and securityAccess are reused from the first check, and CheckSecurity
                    // is expected to overwrite both.
                    retCode = oSecurity.CheckSecurity<Shared.NucleusEnumerators.Task.Security>(iTask_ID, Shared.NucleusEnumerators.Nucleus_Objects.Task, Shared.NucleusEnumerators.Task.Security.Edit_Msg_Attachments, oTools.LoginName, ref securityAccess, ref sErr);
                    if (securityAccess == Shared.NucleusEnumerators.SecurityAccess.No_Access)
                    {
                        if (sErr.Length > 0)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                }

                // Shows the message for whichever edit flag is false, task first. The drop is
                // refused even when both flags are true and nothing is shown.
                if (Det_Edit_Perm == Details_Edit_Permission.No_Permission)
                {
                    if (b_CanEditTask == false)
                        MessageBox.Show(sDenyTaskGenoMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else if (b_CanEditWbs == false)
                        MessageBox.Show(sDenyWbsEditMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Status 0 only makes sure oWBSFunctions exists before continuing. Status 4 is
                // refused. All other statuses go straight on.
                if (iTaskStatus == 0 || iTaskStatus == 4)
                {
                    if (iTaskStatus == 0)
                    {
                        if (oWBSFunctions == null)
                            oWBSFunctions = new WBSFunctions(ref oTools);
                    }
                    else
                    {
                        MessageBox.Show("This operation cannot be performed for completed or unscheduled tasks.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                SelectFileOrFolder(sender, e);
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        

        /// <summary>
        /// Handles three kinds of drop. A single path from the file system is added directly or,
        /// for a folder, zipped first. A drop of whole mail messages opens the attachments form. A
        /// single mail attachment is written to the temp folder and then passed to that form. Mail
        /// drops refresh the document list and return without using the add path.
        /// </summary>
        private void SelectFileOrFolder(object sender, DragEventArgs e)
        {
            FileInfo oFileInfo = null;
            string sTempPath = string.Empty;
            string sFileName = string.Empty;
            string sAttachedMailSubject = string.Empty;
            // Folder is the starting assumption; the directory probe below switches it to File
            // when the path is not a listable directory.
            eAddFileType = Enumerators.AddFileType.Folder;
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            string sFilesListInZip = string.Empty;
            int iReturnStatus = -1;

            // GetData returns null when the drop has no file-system paths, as with mail items,
            // which sends control to the FileGroupDescriptor check.
            string[] sPaths = (string[])e.Data.GetData(DataFormats.FileDrop);

            if (sPaths != null && sPaths.Length > 1)
                throw new Exception("Multiple files cannot be added");

            if (sPaths != null && sPaths.Length == 1)
            {
                sFilePath = sPaths[0].ToString();
            }
            else if (e.Data.GetDataPresent("FileGroupDescriptor"))
            {
                DataSet dsAttach = new DataSet();

                AppLink.WrenchOutlookLink oLink = new AppLink.WrenchOutlookLink();
                // The selected mail items come back as a DataSet; sFilesListInZip is filled by
                // reference.
                dsAttach = oLink.Get_SelectedMails(0, ref sFilesListInZip);

                // The RenPrivateMessages format marks a drop of whole messages; only then is the
                // attachments form shown with the mail list alone.
                if (e.Data.GetDataPresent("RenPrivateMessages"))
                {
                    if (dsAttach != null && dsAttach.Tables.Count > 0 && dsAttach.Tables[0].Rows.Count > 0)
                    {
                        Utilities.frmAddEmailAttachments frm = new Utilities.frmAddEmailAttachments(ref dsAttach, ref oTools, ref oDsObjects, ref oDsTasks);
                        frm.ITask_ID = iTask_ID;
                        frm.ShowDialog();
                    }
                }
                else
                {
                    Stream theStream = (Stream)e.Data.GetData("FileGroupDescriptor");
                    byte[] fileGroupDescriptor = new byte[512];
                    // Only the first 512 bytes of the descriptor block are read; the name is taken
                    // from this buffer.
                    theStream.Read(fileGroupDescriptor, 0, 512);

                    // used to build the filename from the FileGroupDescriptor block
                    StringBuilder fileName = new StringBuilder("");

                    // this trick gets the filename of the passed attached file
                    for (int i = 76; i < fileGroupDescriptor.Length && fileGroupDescriptor[i] != 0; i++)
                    {
                        fileName.Append(Convert.ToChar(fileGroupDescriptor[i]));
                    }

                    theStream.Close();

                    string path = System.IO.Path.GetTempPath();
                    // GetFileName strips any directory parts from the name taken from the
                    // descriptor, so only a bare file name is joined to the temp path.
                    sFileName = System.IO.Path.GetFileName(fileName.ToString());
                    sTempPath = System.IO.Path.Combine(path, sFileName);

                    string sTempFolder = System.IO.Path.GetFullPath(path).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
                    string sTargetFolder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(sTempPath));
                    // Rejects an empty name, "." or "..", and any name that does not resolve to a
                    // file directly inside the temp folder. The folder comparison ignores trailing
                    // separators and case.
                    if (sFileName.Length == 0 || sFileName == "." || sFileName == ".." || sTargetFolder == null
                        || !string.Equals(sTargetFolder.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar), sTempFolder, StringComparison.OrdinalIgnoreCase))
                        throw new Exception("Invalid attachment file name.");

                    // The attachment bytes come from the FileContents format. If they are missing,
                    // the method returns without refreshing the document list.
                    MemoryStream theStream1 = (MemoryStream)e.Data.GetData("FileContents", true);

                    if (theStream1 == null)
                        return;

                    byte[] fileBytes = new byte[theStream1.Length];

                    theStream1.Position = 0;
                    // The whole stream is copied into one array. The int cast limits this to
                    // streams of at most int.MaxValue bytes.
                    theStream1.Read(fileBytes, 0, (int)theStream1.Length);

                    // write the file contents into a file
                    FileStream outputStream = new FileStream(sTempPath, FileMode.Create);
                    outputStream.Write(fileBytes, 0, fileBytes.Length);
                    outputStream.Close();
                    oFileInfo = new FileInfo(sTempPath);

                    if (dsAttach != null && dsAttach.Tables.Count > 0 && dsAttach.Tables[0].Rows.Count > 0)
                    {
                        // This form overload also receives the temp path and file name, and
                        // IAttachDrag = 1 marks the call as a single-attachment drop.
                        Utilities.frmAddEmailAttachments frm = new Utilities.frmAddEmailAttachments(ref dsAttach, ref oTools, ref oDsObjects, ref oDsTasks, ref sTempPath, ref sFileName);
                        frm.ITask_ID = iTask_ID;
                        frm.IAttachDrag = 1;
                        frm.ShowDialog();
                    }
                }

                dsAttach = null;
                oLink = null;
                Display_Documents();
                return;
            }

            // From here on, sPaths holds exactly one file-system path.
            DirectoryInfo dir = new DirectoryInfo(sPaths[0]);

            try
            {
                // Used only as a probe. GetDirectories throws when the path is not an existing
                // directory, such as a plain file, and the catch then marks the drop as a file.
                DirectoryInfo[] dirs = dir.GetDirectories();
            }
            catch (Exception o)
            {
                eAddFileType = Enumerators.AddFileType.File;

                try
                {
                    oTools.ErrorLog(o.ToString(), o.Message, "SelectFileOrFolder", this.Name, "WorkBreakDown");
                }
                catch { }
            }

            if (eAddFileType == Enumerators.AddFileType.Folder)
            {
                // A folder is zipped next to itself. Example: a drop of C:\Data\Specs makes
                // sFilePath C:\Data\Specs.zip, which ZipFolder creates before it is added.
                sFilePath = sFilePath + ".zip";
                iReturnStatus = oDocTools.ZipFolder(sFilePath, ref sFilesListInZip);
            }

            // The add handler runs while sFilePath and eAddFileType still describe the dropped
            // item.
            cmnuAdd_Click(sender, e);

            //don't change the order of statements here: "sFilePath" property is used in template grid event & routeWorkflow function.
            sFilePath = string.Empty;
            eAddFileType = Enumerators.AddFileType.File;
        }

        private void lblDragDoc_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts every drag as a copy; the drop handler checks the data and permissions.
            e.Effect = DragDropEffects.Copy; ;
        }

        /// <summary>
        /// Sends the task to the next workflow stage, but only when RouteForwardValidation approves
        /// the NEXT option. Any exception is shown with the prefix "Failed to forward." and logged.
        /// </summary>
        private void nbiForward_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                if (RouteForwardValidation(Workflow.cWorkFlow.SendOption.NEXT) == true)
                    RouteWorkflow(Workflow.cWorkFlow.DefaultWorkflowTab.Send, false, Workflow.cWorkFlow.SendOption.NEXT);
            }
            catch (Exception oEx)
            {
                if (oEx.Message.Length > 0)
                {
                    // No separator is inserted, so the exception text follows the prefix directly.
                    MessageBox.Show("Failed to forward."+oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    MessageBox.Show("Failed to forward.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, "WBS");
                }
                catch { }
            }
        }
        #region Graph


        /// <summary>
        /// Bind data to S-Curve 
        /// </summary>
        private void DrawScurve()
        {
            // sTaskIDs is passed to GenSCurveData by reference and becomes the exception message
            // when that call fails.
            int iTaskCount = 0, iReturnValue = 0;
            string sTaskIDs = string.Empty;
            WBSTools oWBSTools;
            bool b_displayOnlyValues;

            try
            {                
                oWBSTools = new WBSTools(ref oTools);
                
                string iTaskids = string.Empty;
                // The Hide Label ribbon option tells DrawBarChart to draw values only, without
                // labels.
                if (ribHideLable.Checked)
                    b_displayOnlyValues = true;
                else
                    b_displayOnlyValues = false;
                // A single task uses its own ID. Otherwise every TASK_ID in oDtTaskForMU is joined
                // with commas, and the method returns early when that table is null or empty.
                if (iTask_ID > 0)
                {
                    iTaskids = iTask_ID.ToString();
                }
                else
                {
                    if (oDtTaskForMU == null || oDtTaskForMU.Rows.Count == 0)
                        return;
                    if (oDtTaskForMU != null && oDtTaskForMU.Rows.Count > 0)
                    {
                        for (iTaskCount = 0; iTaskCount < oDtTaskForMU.Rows.Count; iTaskCount++)
                        {
                            iTaskids += oDtTaskForMU.Rows[iTaskCount]["TASK_ID"].ToString() + ",";
                        }
                    }

                    // Drops the trailing comma. Example: rows 5, 8 and 13 build "5,8,13," which
                    // becomes "5,8,13".
                    iTaskids = iTaskids.Substring(0, iTaskids.Length - 1);
                }
                // A fresh DataSet each time, so points from an earlier draw are not reused.
                oDsSeriesPoints = null;
                oDsSeriesPoints = new DataSet();
                // A return of 1 means data was produced, 0 means dates are unspecified, and any
                // other value is treated as an error.
                iReturnValue = oWBSTools.GenSCurveData(iTaskids, ref oDsSeriesPoints, WBSTools.Interval.Weekly, ref sTaskIDs);
                if (iReturnValue == 1)
                {
                    if (oDsSeriesPoints.Tables.Count > 0 && oDsSeriesPoints.Tables[0].Rows.Count > 0)
                    {
                        this.ribHideLable.Enabled = true;
                        this.ribShowLabel.Enabled = true;
                        // Removes the first control in the timeline panel before DrawBarChart
                        // places the chart.
                        if (pnlXtltime.Controls.Count > 0)
                            this.pnlXtltime.Controls.Remove(this.pnlXtltime.Controls[0]);                        
                        oWBSTools.DrawBarChart(this, ref oChartControl, ref oDsTempSeries, ref oDsSeriesPoints, b_displayOnlyValues, "", false);                        
                        // The hover handler is attached after each successful draw; it reads
                        // oDsTempSeries, which DrawBarChart fills by reference.
                        this.oChartControl.MouseMove += new MouseEventHandler(this.oChartControl_MouseMove);
                        this.bScurve = true;
                    }
                }

                else if (iReturnValue == 0)
                {
                    // With no usable dates, the unspecified-dates label is brought to the front
                    // and both label toggles are hidden.
                    lblDate_unspcfd.Visible = true;
                    lblDate_unspcfd.BringToFront();
                    ribHideLable.Visible = false;
                    ribShowLabel.Visible = false;
                }
                else
                {
                    throw new Exception(sTaskIDs);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GenSCurveData", "WBS Tools", "WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Shows the schedule variance of the chart point under the mouse: the point's Tag is
        /// matched against the INTERVEL column of oDsTempSeries. Any error is logged and otherwise
        /// ignored, so moving the mouse never raises a message box.
        /// </summary>
        private void oChartControl_MouseMove(object sender, MouseEventArgs e)
        {
            DevExpress.XtraCharts.ChartHitInfo hitInfo = null;
            try
            {
                try
                {
                    hitInfo = oChartControl.CalcHitInfo(e.X, e.Y);
                    DataRow[] drSeries = null;
                    if (oDsTempSeries != null && oDsTempSeries.Tables.Count > 0 && oDsTempSeries.Tables[0].Rows.Count > 0)
                    {
                        string interval = string.Empty;
                        int variance = 0;

                        // When the pointer is over no series point, the hint is hidden. A point
                        // with no matching row or with empty values leaves the current hint as it
                        // is.
                        if (hitInfo.SeriesPoint != null)
                        {
                            interval = (hitInfo.SeriesPoint.Tag).ToString();
                            drSeries = oDsTempSeries.Tables[0].Select("INTERVEL='" + interval + "'");
                            if (drSeries != null && drSeries.Length > 0)
                            {
                                if (drSeries[0]["SCHEDULED_PERCENT_GRAPH"].ToString().Length > 0 && drSeries[0]["ACTUAL_PERCENT_GRAPH"].ToString().Length > 0)
                                {
                                    // Variance is actual minus scheduled, so a negative value
                                    // means behind schedule. Example: actual 45 and scheduled 60
                                    // show "Schedule Variance : -15". Text that is not a whole
                                    // number, such as "45.5", makes Convert.ToInt32 throw into the
                                    // logging catch below.
                                    variance = Convert.ToInt32(drSeries[0]["ACTUAL_PERCENT_GRAPH"].ToString()) - Convert.ToInt32(drSeries[0]["SCHEDULED_PERCENT_GRAPH"].ToString());
                                    tltpcntrlr.ShowHint("Schedule Variance : " + variance.ToString());
                                }
                            }
                        }
                        else
                        {
                            tltpcntrlr.HideHint();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "oChartControl_MouseMove", this.Name, "WorkBreakDown");
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
            }
        }

        #endregion
    }
}
