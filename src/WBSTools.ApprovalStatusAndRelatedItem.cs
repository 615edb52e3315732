/*
 * Task-level work breakdown operations that run inside WinForms: updating the approval status code
 * of selected tasks, finding which tasks sit at an external workflow stage, checking one task
 * permission, showing permission failures in a grid, and adding related items to one task.
 * UpdateApprovalStatusCode and AddRelatedItem both first expand the caller's copied rows through
 * GetTaskList, then check status, and finally pass the remaining tasks to a dialog or to an
 * AddRelatedItem overload. Permission checks go through WSecurity.CSecurity.SM_CheckSecurity,
 * which receives a DataSet with an OBJECT_ID column. The returned set is then read for
 * OBJECT_PERMISSION=0 rows or a USER_IN_ACTIVE column. CheckTaskGeno_Permission passes its failing
 * rows to ShowErrorDetails, which trims and relabels the columns before it offers a frmHelpGrid.
 * Errors are caught inside each method and logged through oTools.ErrorLog, with any logging
 * failure ignored, and end as a FAILURE code, a message box or false.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Collections.Generic;
using Shared;
using Utilities;
using Search;
using WBSEnumerators = Shared.Enumerators.WorkBreakdown;

namespace WorkBreakdown
{
    public partial class WBSTools
    {
        #region Update Appr. Status Code for a single or a group of tasks
        /// <summary>
        ///     <para>Functions with which Update Appr. Status Code for a single or a group of tasks</para>
        /// </summary>
        /// <remarks>
        ///     <example>
        ///     oWBSMenu = new WBSTools();
        ///     string sErrMsg = string.Empty;
        ///     <list type="number">
        ///         <listheader><term>Call the function</term><description></description></listheader>
        ///         <item><term></term><description>oWBSMenu.UpdateApprovalStatusCode(oDsCopiedRows, iOrderId, ref sErr);</description></item>
        ///     </list>
        ///     </example>
        /// </remarks>
        public int UpdateApprovalStatusCode(DataSet oDsCopiedRows, int iOrderId, ref string sErr)
        {
            int iCount = 0;
            int iRet = 0;

            bool boo = false;
            string sError = string.Empty;

            string sObjDetails = string.Empty;
            string sTaskDetails = string.Empty;
            string sNonDocmtTsk = string.Empty;

            string[] sCon = new string[1];
            string[] arrGenos = null;
            DataRow dr = null;
            DataTable dtObject = null;
            DataTable dtRes = new DataTable();
            DataSet oDsRes = new DataSet();
            DataSet m_dsObjRes = null;
            DataSet oDsRes2 = new DataSet();

            WSecurity.CSecurity oSecurity = null;
            try
            {
                // oSecurity is a local that starts as null, so every call builds a new CSecurity
                // bound to oTools.
                if (oSecurity == null)
                {
                    oSecurity = new WSecurity.CSecurity(ref oTools);
                }
                // GetTaskList fills oDsRes from the copied rows. The later steps read both
                // Tables[0] and a table named TASKS from this result.
                GetTaskList(ref oDsRes, oDsCopiedRows);
                if (oDsRes != null && oDsRes.Tables.Count > 0 && oDsRes.Tables[0].Rows.Count > 0)
                {
                    int iPreviousStatus = -1;
                    int iStatus = -1;
                    DataRow dr1 = null;
                    // When the copied rows carry ORDER_ID, the first row's value replaces the
                    // iOrderId argument. If that value does not parse, TryParse sets iOrderId to
                    // 0.
                    if (oDsCopiedRows != null && oDsCopiedRows.Tables.Count > 0 && oDsCopiedRows.Tables[0].Rows.Count > 0 && oDsCopiedRows.Tables[0].Columns.Contains("ORDER_ID"))
                        Int32.TryParse(oDsCopiedRows.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);
                    // All fetched tasks must share one STATUS. Each row is compared with the row
                    // before it, so statuses 4,4,5 throw at the third row. After the loop, iStatus
                    // holds that common status, and it selects the branch further down.
                    for (int icount = 0; icount < oDsRes.Tables[0].Rows.Count; icount++)
                    {
                        dr1 = oDsRes.Tables[0].Rows[icount];
                        Int32.TryParse(oDsRes.Tables[0].Rows[icount]["STATUS"].ToString(), out iStatus);

                        if (iStatus != iPreviousStatus && icount > 0)
                        {
                            sErr = WMsg.MsgManager.GetMessage("M_3341");
                            throw new Exception(sErr);
                        }
                        else
                        {
                            iPreviousStatus = iStatus;
                        }
                    }
                    // Only document tasks (IS_DOCUMENTTASK=1) go into sTaskDetails and arrGenos.
                    // Those that are also in SendBack status are collected again in sNonDocmtTsk.
                    DataRow[] drDocuments = oDsRes.Tables["TASKS"].Select("IS_DOCUMENTTASK=1");
                    if (drDocuments != null && drDocuments.Length > 0)
                    {
                        arrGenos = new string[drDocuments.Length];
                        iCount = 0;

                        for (int i = 0; i < drDocuments.Length; i++)
                        {
                            if (sTaskDetails.Length > 0)
                            {
                                sTaskDetails += ",";
                            }
                            sTaskDetails += drDocuments[i]["TASK_ID"].ToString();
                            arrGenos[iCount] = drDocuments[i]["TASK_ID"].ToString();
                            iCount++;
                            if (drDocuments[i]["STATUS"].ToString().Equals(WBSEnumerators.WBSItemStatus.SendBack.GetHashCode().ToString()))
                            {
                                sNonDocmtTsk += sNonDocmtTsk == string.Empty ? drDocuments[i]["TASK_ID"].ToString() : "," + drDocuments[i]["TASK_ID"].ToString();
                            }
                        }
                    }
                    else if (drDocuments != null && drDocuments.Length == 0)
                    {
                        // A selection with no document task at all stops here with message M_6696
                        // and returns FAILURE through the catch block.
                        sErr = WMsg.MsgManager.GetMessage("M_6696");
                        throw new Exception(sErr);
                    }
                    // m_dsObjRes collects a failure reason for each task. Its Error Description
                    // column defaults to 'Non Document task', so rows merged without their own
                    // description carry that text.
                    m_dsObjRes = new DataSet();
                    m_dsObjRes.Tables.Add();
                    DataColumn dc = new DataColumn("Error Description", typeof(string));
                    dc.DefaultValue = "Non Document task";
                    m_dsObjRes.Tables[0].Columns.Add(dc);
                    // When some selected tasks are not document tasks, their distinct TASK_ID and
                    // TASK_NAME rows are merged in as failures. TASK_NAME is then renamed to the
                    // display header 'Task Name'.
                    if (drDocuments != null && drDocuments.Length != oDsRes.Tables["TASKS"].Rows.Count)
                    {
                        oDsRes.Tables["TASKS"].DefaultView.RowFilter = "IS_DOCUMENTTASK=0";
                        m_dsObjRes.Tables[0].Merge(oDsRes.Tables["TASKS"].DefaultView.ToTable(true, new string[] { "TASK_ID", "TASK_NAME" }));
                        m_dsObjRes.Tables[0].Columns["TASK_NAME"].ColumnName = "Task Name";
                    }
                    // WorkorBack branch: the SendBack IDs are appended to sTaskDetails, and the
                    // document task IDs go into a one-column OBJECT_ID table. The user must hold
                    // RTM_Work_return_to_Doc_owner on those tasks.
                    if (iStatus == WBSEnumerators.WBSItemStatus.WorkorBack.GetHashCode())
                    {
                        if (sTaskDetails.Length > 0 && sNonDocmtTsk.Length > 0)
                            sTaskDetails = sTaskDetails + "," + sNonDocmtTsk;
                        else if (sTaskDetails.Length <= 0 && sNonDocmtTsk.Length > 0)
                            sTaskDetails = sNonDocmtTsk;

                        oDsRes2 = new DataSet();
                        dtObject = new DataTable();
                        dtObject.Columns.Add("OBJECT_ID", typeof(Int32));
                        oDsRes2.Tables.Add(dtObject);

                        for (int i = 0; i < arrGenos.Length; i++)
                        {
                            if (arrGenos[i] != null)
                            {
                                dr = dtObject.NewRow();
                                dr["OBJECT_ID"] = arrGenos[i];
                                dtObject.Rows.Add(dr);
                            }
                        }
                        boo = oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Task, ref oDsRes2, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.RTM_Work_return_to_Doc_owner);
                        dtObject.AcceptChanges();
                        // When the security call adds a USER_IN_ACTIVE column, any row whose value
                        // is not 1 throws the 'not the current stage user' error. This test runs
                        // before the overall result in boo is examined.
                        if (oDsRes2.Tables[0].Columns.Contains("USER_IN_ACTIVE") && oDsRes2.Tables[0].Rows.Count > 0)
                        {
                            DataRow[] drInactive = oDsRes2.Tables[0].Select("USER_IN_ACTIVE <> 1");
                            if (drInactive != null && drInactive.Length > 0)
                                throw new Exception("You are not the current stage user.");
                        }
                        if (!boo)
                            throw new Exception("You do not have permission to return the selected task(s) to the document owner.");
                    }
                    else if (iStatus == WBSEnumerators.WBSItemStatus.SendBack.GetHashCode())
                    {
                    }
                    else
                    {
                        // Any other status requires every fetched task to have a non-empty
                        // APP_STATUS_CODE. For example, 3 tasks with only 2 codes set give
                        // drres.Length 2, which differs from 3, so the method throws.
                        if (sTaskDetails.Trim().Length > 0)
                        {
                            DataRow[] drres = oDsRes.Tables[0].Select("APP_STATUS_CODE IS NOT NULL AND APP_STATUS_CODE <> ''");
                            if (drres != null && drres.Length != oDsRes.Tables[0].Rows.Count)
                            {
                                throw new Exception("\u00A0Approval status code can be updated only for transmittal released task.");
                            }
                        }
                        else
                        {
                            throw new Exception("\u00A0\u00A0Approval status code can be updated only for transmittal released task.");
                        }
                    }
                    // The task documents are read only when some task IDs remain. sTaskDetails is
                    // placed as text into the IN list, and the rows come back ordered by task and
                    // then by document.
                    if (sTaskDetails != string.Empty)
                    {
                        sCon[0] = "*,SELECT WO.OBJECT_ID,WD.TASK_ID, WD.TASK_NAME,DI.DOC_NO,GL.GENEALOGY_STRING "
                               + " FROM WBS_DETAILS WD "
                               + " INNER JOIN WBS_OBJECTS WO ON WD.TASK_ID=WO.TASK_ID AND WO.LINK_TYPE=0 AND WO.OBJECT_TYPE=0 " /*taking Parent only LINK_TYPE=0*/
                               + " INNER JOIN DOC_INFO DI ON DI.IDOC_ID =WO.OBJECT_ID "
                               + " INNER JOIN GENEALOGY GL ON DI.GENO_KEY=GL.GENO_KEY "
                               + " WHERE WD.TASK_ID IN (" + sTaskDetails + ")"
                               + " ORDER BY WD.TASK_ID,WO.OBJECT_ID";

                        // The query result replaces oDsRes2. Its OBJECT_ID column, which holds
                        // document IDs, feeds the workspace-customer status check below.
                        iRet = oTools.GetData(oTools.Native, sCon, ref oDsRes2, ref sError);

                        if (iRet == (int)ReturnType.SUCCESS && oDsRes2 != null && oDsRes2.Tables.Count > 0 && oDsRes2.Tables[0].Rows.Count > 0)
                        {
                            boo = oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.WorkSpaceCustomer, ref oDsRes2, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Change_Workspace_Customer_Status);
                            if (!boo)
                            {
                                // On a failed check with any OBJECT_PERMISSION=0 row, distinct
                                // task and document rows of the result are added to m_dsObjRes.
                                // SEC_MESSAGE is renamed to dc.Caption, which equals 'Error
                                // Description', so the merge fills the existing column instead of
                                // adding a new one.
                                if (oDsRes2 != null && oDsRes2.Tables.Count > 0 && oDsRes2.Tables[0].Rows.Count > 0 && oDsRes2.Tables[0].Columns.Contains("OBJECT_PERMISSION"))
                                {
                                    DataRow[] dr2 = oDsRes2.Tables[0].Select("OBJECT_PERMISSION=0");
                                    if (dr2.Length > 0)
                                    {
                                        DataTable dt = new DataTable();
                                        dt = new System.Data.DataView(oDsRes2.Tables[0]).ToTable(true, new string[] { "TASK_ID", "TASK_NAME", "DOC_NO", "GENEALOGY_STRING", "SEC_MESSAGE" });
                                        dt.Columns["SEC_MESSAGE"].ColumnName = dc.Caption;
                                        dt.Columns["TASK_NAME"].ColumnName = "Task Name";
                                        dt.Columns["DOC_NO"].ColumnName = "Document Number";
                                        dt.Columns["GENEALOGY_STRING"].ColumnName = "Document Genealogy";
                                        m_dsObjRes.Tables[0].Merge(dt);
                                    }
                                }
                            }
                        }
                        // Error Description is moved to the end so that it follows the task and
                        // document columns added by the merges.
                        if (m_dsObjRes != null && m_dsObjRes.Tables.Count > 0 && m_dsObjRes.Tables[0].Rows.Count > 0)
                        {
                            m_dsObjRes.Tables[0].Columns["Error Description"].SetOrdinal(m_dsObjRes.Tables[0].Columns.Count - 1);
                            // When only some tasks fail, the user may carry on with the rest. When
                            // the failure count equals the task count, nothing can proceed and the
                            // method returns -1 after an optional details view. The count is by
                            // distinct task, so a task with several failing documents counts
                            // once.
                            if (m_dsObjRes.Tables[0].DefaultView.ToTable(true, "TASK_ID").Rows.Count != new DataView(oDsRes.Tables["TASKS"]).ToTable(true, "TASK_ID").Rows.Count)
                            {
                                frmMessageDetails odialog = new frmMessageDetails(System.Windows.Forms.MessageBoxIcon.Question, ref oTools);
                                odialog.UIFrom = "BULK_ASC";
                                odialog.sShowMessage = "Approval Status Code can not be updated for some of the selected tasks.\n Do you want to proceed with other tasks?";
                                odialog.sDetailedMsg = "Please see the 'Error Description' column of the following tasks for more information.";
                                odialog.oDsDetails = m_dsObjRes;
                                odialog.vsKeyColumnForHelpGrid = "TASK_ID";
                                odialog.ShowDialog();
                                // frmMessageDetails reports the user's choice as a string. Any
                                // value other than "OK" cancels the whole operation with -1.
                                if (odialog.DialogResult != "OK")
                                    return -1;
                                // Failed IDs come from every failure row, so a task with several
                                // failing documents appears more than once, which does not affect
                                // the Contains test. Example: sTaskDetails "10,11,12" with
                                // failures for 11 becomes "10,12".
                                List<string> lstFailed = new List<string>();
                                foreach (DataRow drFail in m_dsObjRes.Tables[0].Rows)
                                    lstFailed.Add(drFail["TASK_ID"].ToString());
                                List<string> lstPermitted = new List<string>();
                                foreach (string sTask in sTaskDetails.Split(','))
                                    if (!lstFailed.Contains(sTask.Trim()))
                                        lstPermitted.Add(sTask);
                                sTaskDetails = string.Join(",", lstPermitted.ToArray());
                            }
                            else
                            {
                                // Every task failed. No is the default button, and the method
                                // returns -1 whether or not the user views the details.
                                DialogResult iConfirm = MessageBox.Show("Approval Status Code cannot be updated for selected tasks.  Do you want to see the details?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                                if (iConfirm == DialogResult.Yes)
                                {
                                    string msg = "Please see the 'Error Description' column of the following tasks for more information.";
                                    frmHelpGrid odialog = new frmHelpGrid(msg, m_dsObjRes, "TASK_ID");
                                    odialog.ShowDialog();
                                }
                                return -1;
                            }
                        }
                        // The dialog receives the sTaskDetails list, from which tasks listed as
                        // failing were removed when the user chose to proceed.
                        WorkspaceCustomer.frmMultipleCustumerWS odlg = new WorkspaceCustomer.frmMultipleCustumerWS(ref oTools);
                        odlg.TaskID = sTaskDetails;
                        odlg.CalledForTask = (int)Enumerators.Objects.Task;
                        odlg.OrderID = iOrderId;
                        odlg.ICalledFrom = 0;
                        odlg.ShowDialog();
                        // After the dialog closes, one log entry is written for each row of the
                        // fetched task list. This happens whatever the dialog did and includes
                        // tasks removed above. A TASK_ID or TASK_REVNO that fails to parse is
                        // logged as 0.
                        if (sTaskDetails.Trim().Length > 0)
                        {
                            int iTaskID = -1;
                            int iRevNo = -1;
                            string sLog = string.Empty;
                            for (int icount = 0; icount < oDsRes.Tables[0].Rows.Count; icount++)
                            {
                                Int32.TryParse(oDsRes.Tables[0].Rows[icount]["TASK_ID"].ToString(), out iTaskID);
                                Int32.TryParse(oDsRes.Tables[0].Rows[icount]["TASK_REVNO"].ToString(), out iRevNo);
                                oTools.WriteLog(Enumerators.LogOperations.wbs_approval_status_code, Enumerators.Objects.Task, iTaskID, iRevNo, 0, "Approval Status Code Updated", ref sLog);
                            }
                        }
                    }
                }
                else
                    throw new Exception(WMsg.MsgManager.GetMessage("M_17125"));
                return (int)ReturnType.SUCCESS;
            }
            catch (Exception ex)
            {
                // Every thrown message reaches the caller through sErr, including the M_ messages
                // and the permission texts. A failure inside ErrorLog is swallowed, so FAILURE is
                // still returned.
                sErr = ex.Message.ToString();
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "UpdateApprovalStatusCode", "WBSTools", "WorkBreakdown");
                }
                catch
                {
                }
                return (int)ReturnType.FAILURE;
            }
        }
        #endregion

        #region GetTasksExternalStatus
        /// <summary>
        ///     <para>Functions for GetTasksExternalStatus</para>
        /// </summary>
        /// <param name="sTaskIDs">Comma-separated task IDs; on return, the tasks whose current stage is external</param>
        /// <param name="sErr">This gives the error string</param>
        /// <returns>
        ///     <para>Integer Values</para>
        ///     <para>-1-Failure</para>
        ///     <para>1-Success</para>
        /// </returns>
        /// <remarks>
        ///     <example>
        ///     This sample shows how to call the <see cref="GetTasksExternalStatus"/> method.
        ///     <code>
        ///     WorkBreakdown.WBSTools odlg = new WorkBreakdown.WBSTools();
        ///     odlg.GetTasksExternalStatus(ref sTaskIDs,ref sErr);
        ///     </code>
        ///     </example>
        /// </remarks>
        public int GetTasksExternalStatus(ref string sTaskIDs, ref string sErr)
        {
            // iRetVal starts as FAILURE and becomes SUCCESS only when the try block finishes
            // without an exception.
            int iRetVal = (int)ReturnType.FAILURE;
            DataSet dsExtended = null;
            StringBuilder sbCon = null;
            string[] sCon = null;
            string sFromTasks = string.Empty;

            try
            {
                // Only parts that parse as integers enter the SQL IN list, so "5,x,7" becomes
                // "5,7".
                StringBuilder sbIds = new StringBuilder();
                if (!string.IsNullOrEmpty(sTaskIDs))
                {
                    foreach (string sId in sTaskIDs.Split(','))
                    {
                        int iId;
                        if (Int32.TryParse(sId, out iId))
                        {
                            if (sbIds.Length > 0)
                                sbIds.Append(",");
                            sbIds.Append(iId);
                        }
                    }
                }

                sbCon = new StringBuilder();
                // For each task workflow run, the query joins the routing history row with
                // STATUS=0 to the team stage it was sent to. It takes that routing's IS_EXTERNAL
                // flag from a subquery.
                sbCon.Append("*,SELECT WR.OBJECT_ID,WTSD.STAGE_TYPE,(SELECT IS_EXTERNAL FROM WF_RUN_STAGE_STATUS WHERE ROUTING_ID=RH.ROUTING_ID) IS_EXTERNAL,WR.GUIDED_UNGUIDED FROM WF_RUN WR ");
                sbCon.Append(" INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID=WR.RUN_ID AND RH.STATUS=0 ");
                sbCon.Append(" INNER JOIN WF_TEAM_STAGE_DET WTSD ON WTSD.WF_TEAM_ID=WR.WF_TEAM_ID ");
                sbCon.Append(" AND WTSD.STAGE_ID=RH.SENT_TO_STAGE_ID ");
                sbCon.Append(" WHERE WR.OBJECT_TYPE='TSK' AND WR.OBJECT_ID IN(" + sbIds.ToString() + ")");


                sCon = new string[1];
                sCon[0] = sbCon.ToString();

                dsExtended = new DataSet();
                // The return code of GetData is not checked. An empty or failed read leaves no
                // rows, and sTaskIDs then becomes empty.
                oTools.GetData(oTools.Native, sCon, ref dsExtended, ref sErr);
                if(dsExtended != null && dsExtended.Tables.Count > 0 && dsExtended.Tables[0].Rows.Count > 0)
                {
                    // This loop uses the original, unfiltered IDs, and Convert.ToInt32 throws on
                    // any part that is not numeric. The catch then returns FAILURE with sTaskIDs
                    // unchanged, because sTaskIDs is assigned only after the loop.
                    string [] arrTaskID = sTaskIDs.Split(',');
                    if(arrTaskID.Length > 0)
                    {
                        DataRow[] drExtended = null;
                        foreach (string id in arrTaskID)
                        {
                            // A task counts as external when any of its rows has IS_EXTERNAL equal
                            // to 1 or null (ISNULL maps null to -1). Example: "5,7", with task 5
                            // at 0 and task 7 null, returns "7". IDs keep their original text and
                            // order.
                            drExtended = dsExtended.Tables[0].Select("(ISNULL(IS_EXTERNAL,-1)=1 or ISNULL(IS_EXTERNAL,-1)=-1)  AND OBJECT_ID=" + Convert.ToInt32(id) + "");
                            if (drExtended.Length != 0)
                            {
                                sFromTasks += sFromTasks == string.Empty ? id : "," + id;
                            }
                         }
                    }
                }
                sTaskIDs=sFromTasks;

                iRetVal = (int)ReturnType.SUCCESS;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetTasksExternalStatus", "WBSTools", "WorkBreakdown");
                }
                catch
                {
                }
            }
            finally
            {
                sbCon = null;
                sCon = null;
                dsExtended = null;
            }
            return iRetVal;
        }
        #endregion

        #region CheckTaskGeno_Permission
        /// <summary>
        ///This function use to check whether the security check
        /// </summary>
        /// <param name="oDsTaskDet">DataSet holding the tasks to check</param>
        /// <param name="SecurityToCheck">Security access to check</param>
        public bool CheckTaskGeno_Permission(DataSet oDsTaskDet, WSecurity.CSecurity.SecurityAccess SecurityToCheck)
        {
            DataSet dsExtended = null;
            DataSet dsFailure = null;
            DataRow[] drFailed = null;
            bool pbGotPermission = false;
            WSecurity.CSecurity oSecurity = null;
            try
            {
                // A null or empty input returns false with no security call and no prompt.
                if (oDsTaskDet != null && oDsTaskDet.Tables.Count > 0 && oDsTaskDet.Tables[0].Rows.Count > 0)
                {
                    if (oSecurity == null)
                        oSecurity = new WSecurity.CSecurity(ref oTools);

                    // The table is copied before TASK_ID is renamed to OBJECT_ID, the key
                    // SM_CheckSecurity reads, so the caller's table keeps its column names. A
                    // missing TASK_ID column throws here, and the method ends in the warning box
                    // with false.
                    dsExtended = new DataSet();
                    dsExtended.Tables.Add(oDsTaskDet.Tables[0].Copy());
                    dsExtended.Tables[0].Columns["TASK_ID"].ColumnName = "OBJECT_ID";

                    pbGotPermission = oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Task, ref dsExtended, oTools.LoginName, SecurityToCheck);

                    if (!pbGotPermission)
                    {
                        if (dsExtended != null && dsExtended.Tables.Count > 0 && dsExtended.Tables[0].Rows.Count > 0 && dsExtended.Tables[0].Columns.Contains("OBJECT_PERMISSION"))
                        {
                            // Rows with OBJECT_PERMISSION=0 are merged into a new DataSet for
                            // ShowErrorDetails. The message text includes the enum name of
                            // SecurityToCheck. The method still returns false.
                            drFailed = dsExtended.Tables[0].Select("OBJECT_PERMISSION=0");
                            if (drFailed.Length > 0)
                            {
                                dsFailure = new DataSet();
                                dsFailure.Merge(drFailed);
                                ShowErrorDetails(dsFailure, "You do not have " + SecurityToCheck + " permission on the selected task(s). Please contact your Administrator.");
                            }
                        }
                    }
                    else
                        pbGotPermission = true;
                }
                else
                    pbGotPermission = false;
            }
            catch (Exception e1)
            {
                // Exceptions are shown to the user here instead of being returned, and the result
                // is forced to false.
                MessageBox.Show(e1.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                pbGotPermission = false;
                try
                {
                    oTools.ErrorLog(e1.ToString(), e1.Message, "CheckTaskGeno_Permission", "WBSTools", "WorkBreakdown");
                }
                catch
                {
                }
            }
            finally
            {
                oDsTaskDet = null;
                dsExtended = null;
                dsFailure = null;
                drFailed = null;
                oSecurity = null;
            }

            return pbGotPermission;
        }
        #endregion

        #region ShowErrorDetails

        /// <summary>
        /// Asks the user whether to see the details. On Yes, it reduces the first table of
        /// oDsGenkeys, in place, to its TASK_ID, TASK_NAME, SEC_MESSAGE and SLNO columns and shows
        /// that table in a frmHelpGrid keyed on TASK_ID. On No, nothing else happens.
        /// </summary>
        public void ShowErrorDetails(DataSet oDsGenkeys, string sMessage)
        {
            string msg = string.Empty;
            string[] conCheckRev = new string[1];
            try
            {
                // The prompt text is sMessage followed by message M_69, passed through
                // oTools.GetMessage. No is the default button.
                DialogResult iConfirm = System.Windows.Forms.MessageBox.Show(oTools.GetMessage(sMessage + WMsg.MsgManager.GetMessage("M_69"), 2100204, false), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                if (iConfirm == DialogResult.Yes)
                {
                    if (oDsGenkeys != null && oDsGenkeys.Tables.Count > 0)
                    {
                        // OBJECT_ID is renamed back to TASK_ID, the key column that frmHelpGrid is
                        // given below.
                        if (oDsGenkeys.Tables[0].Columns.Contains("OBJECT_ID"))
                            oDsGenkeys.Tables[0].Columns["OBJECT_ID"].ColumnName = "TASK_ID";
                  
                        // Removing a column shifts the later columns down one index. icount is
                        // stepped back so that the column moved into the current slot is still
                        // examined.
                        for (int icount = 0; icount < oDsGenkeys.Tables[0].Columns.Count; icount++)
                        {
                            if (oDsGenkeys.Tables[0].Columns[icount].ColumnName == "TASK_ID" || oDsGenkeys.Tables[0].Columns[icount].ColumnName == "TASK_NAME" || oDsGenkeys.Tables[0].Columns[icount].ColumnName == "SEC_MESSAGE" || oDsGenkeys.Tables[0].Columns[icount].ColumnName == "SLNO")
                            {
                                continue;
                            }
                            else if (oDsGenkeys.Tables[0].Columns.Contains(oDsGenkeys.Tables[0].Columns[icount].ColumnName))
                            {
                                oDsGenkeys.Tables[0].Columns.Remove(oDsGenkeys.Tables[0].Columns[icount].ToString());
                                icount--;
                            }
                        }

                        // Only captions change here. The column names stay as they are, so the
                        // TASK_ID grid key still matches.
                        foreach (DataColumn dc in oDsGenkeys.Tables[0].Columns)
                        {
                            if (dc.Caption == "TASK_NAME")
                                dc.Caption = "Task Name";
                            else if (dc.Caption == "GENEALOGY_STRING")
                                dc.Caption = "Task Genealogy";
                            else if (dc.Caption == "SEC_MESSAGE")
                                dc.Caption = "Error Description";
                        }
                        sMessage = "Please see the 'Error Description' column of the following tasks for more information.";
                        frmHelpGrid odialog = new frmHelpGrid(sMessage, oDsGenkeys, "TASK_ID");
                        odialog.ShowDialog();
                    }
                    return;
                }
            }
            catch (Exception e)
            {
                // Failures are shown and logged, because this method has no return value to report
                // them through.
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "ShowErrorDetails", "WBSTools", "WorkBreakdown");
                }
                catch
                {
                }
            }
        }
        #endregion

        #region AddRelatedItem
        /// <summary>
        ///     <para>Functions with which  add  Add Material Group,Work Package,Deliverable,Biz List and Deliverable Genealogy to the tasks</para>
        /// </summary>
        /// <remarks>
        ///     <example>
        ///     oMTools = new WorkBreakdown.WBSTools();
        ///     string sErrMsg = string.Empty;
        ///     <list type="number">
        ///         <listheader><term>Call the function</term><description></description></listheader>
        ///         <item><term></term><description>oMTools.AddRelatedItem(oDsCopiedRows, iOrderId, sOrderNo, sOrderName, ref sErr);</description></item>
        ///     </list>
        ///     </example>
        /// </remarks>
        public int AddRelatedItem(DataSet oDsCopiedRows, int iOrderId, string sOrderNo, string sOrderName, ref string sErr)
        {
            WBSFunctions odlg = null;
            WBSPublicTools oWBScom = new WBSPublicTools(ref oTools);
            DataSet oDs = new DataSet();
            DataSet oDS = new DataSet();

            int iStatus = -1;
            int iParent_Status = -1;
            #region Parameter Validation
            try
            {
                // A null or empty selection skips these checks and leaves iStatus at -1.
                if (oDsCopiedRows != null && oDsCopiedRows.Tables.Count > 0 && oDsCopiedRows.Tables[0].Rows.Count > 0)
                {
                    // Exactly one task row is accepted. Two or more rows raise the single-task
                    // message.
                    if (oDsCopiedRows.Tables[0].Rows.Count > 1)
                        throw new Exception("This operation cannot be done for multiple tasks simultaneously. Select only one task and try again.");

                    Int32.TryParse(oDsCopiedRows.Tables[0].Rows[0]["STATUS"].ToString(), out iStatus);
                    // iParent_Status receives the selected row's TASK_ID, and this value is what
                    // the overload gets.
                    Int32.TryParse(oDsCopiedRows.Tables[0].Rows[0]["TASK_ID"].ToString(), out iParent_Status);
                    // A negative iOrderId is rejected only when a row was supplied.
                    if (iOrderId < 0)
                        throw new Exception("There is no project associated with this WBS. Please select a project.");
                }                
                // Both branches call GetTaskList and then the AddRelatedItem overload. The
                // non-Unscheduled branch takes a copy of the caller's rows before GetTaskList runs
                // and passes that copy. The Unscheduled branch passes oDsCopiedRows itself.
                if (iStatus != (int)WBSEnumerators.WBSItemStatus.Unscheduled)
                {
                    DataSet oDsReturnedRows = oDsCopiedRows.Copy();
                    GetTaskList(ref oDs, oDsCopiedRows);
                    AddRelatedItem(oDs, oDsReturnedRows, iParent_Status, iOrderId, sOrderNo, sOrderName);
                }
                else
                {
                    if (iStatus == (int)WBSEnumerators.WBSItemStatus.Unscheduled)
                    {
                        if (odlg == null)
                            odlg = new WBSFunctions(ref oTools);
                        GetTaskList(ref oDs, oDsCopiedRows);

                        AddRelatedItem(oDs, oDsCopiedRows, iParent_Status, iOrderId, sOrderNo, sOrderName);
                    }
                    else
                        throw new Exception("This operation cannot be performed for unscheduled tasks.");
                }
                // The overload's result is not checked here. SUCCESS only means that no exception
                // was thrown.
                return (int)ReturnType.SUCCESS;
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                // Any non-empty message is shown in a warning box and then logged before FAILURE
                // is returned, so callers of this method should not show sErr a second time.
                if (sErr.Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AddRelatedItem", "WBSTools", "WorkBreakdown");
                }
                catch
                {
                }
                return (int)ReturnType.FAILURE;
            }
            #endregion
        }
        #endregion
    }
}
