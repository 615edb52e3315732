/*
 * Routes selected work-breakdown tasks into workflow and keeps a task's resource rows in step with
 * its workflow team. Route sorts the selected rows by status, then asks the workflow layer which
 * tasks can proceed. Depending on the result it starts a document workflow, starts task workflows
 * after a cached or prompted confirmation, shows a single-item route dialog, or bulk-routes and
 * collects per-task errors into the caller's error DataSet. UPDATE_WBS_WF_TABLES runs six queries
 * in one batch, renumbers rule rows, and asks the task service to swap the task's resources when
 * the team's users change. The AddResources overloads turn resource rows into insert statements
 * for WBS_TASK_RESOURCE_DUR.
 */
namespace WorkBreakdown
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using Nucleus_GateWay;
    using Shared;
    using WMsg;
    using Workflow;
    using cWorkFlow = Workflow.cWorkFlow;
    using WSecurity;

    /// <summary>
    /// WBS tools for workbreakdown library
    /// </summary>
    public partial class WBSTools
    {
        #region Public Function

        /// <summary>
        /// Route a task folder
        /// </summary>
        /// <param name="oDtSelectedRows">Selected rows</param>
        /// <param name="oDsErrorMessage">Error details of tasks that could not be routed</param>
        /// <param name="rsErr">Error (if any)</param>
        /// <returns>1 - Success, 0 - Not routed, negative - Error or cancelled</returns>
        public int Route(DataTable oDtSelectedRows, ref DataSet oDsErrorMessage, ref string rsErr)
        {
            // Route tallies the selected rows, narrows them to task ids, and branches on what
            // GetWorkFlowDetails leaves in that list. Every failure is raised as an exception
            // whose message goes to rsErr, so the return code is whatever iCount held when the
            // exception was thrown.
            bool blnGetStepStatus = false;
            bool blnWorkflowExist = false;
            bool blnCheck = false;
            // i is reused, first for each row's parsed STATUS and later for the result of the
            // document GetWorkFlowDetails call.
            int i = -1;
            int iWWkspaceStatus = 0;
            // Stays -1 when no rows are selected, so an empty or null table returns -1 with rsErr
            // untouched.
            int iCount = -1;
            int iAut = -1;
            int iObjectCount = 0;
            int iCancelClicked = -1;
            int iTimeSheetPref = 0;
            // Despite its name, this ends up holding the numeric id of the last selected row with
            // a non-empty TASK_ID, and the document query below is built from it.
            int iCntTskHasNoWFt = 0;
            int iRouteId1 = -1;
            string sTask_id = string.Empty;
            List<string> lTask_ID = new List<string>();
            List<string> lTask_ID_Original = new List<string>();
            DataRow dRow = null;
            DataTable dtTaskDetails = new DataTable();
            DataSet dsYesNo = new DataSet();
            DataSet dsWorkSpaceDetails = new DataSet();
            DataSet dsWorkSpaceDetails_Task = new DataSet();
            cWorkFlow dWorkflow = new cWorkFlow(ref this.oTools);
            CommonSearch cSearch = new CommonSearch(ref this.oTools);
            WBSTools oWBSTools = new WBSTools(ref oTools);
            Utilities.DocumentTools oDocumentTools;
            Utilities.WBSPublicTools oRoute_Tool = new Utilities.WBSPublicTools(ref this.oTools);
            int iOnSchedule = -1;
            cWorkFlow oWorklfow = new cWorkFlow(ref this.oTools);

            Document.DocumentTools oMOM_DocTools = new Document.DocumentTools(ref oTools);
            Utilities.frmMessageBox frmMsgbox = null;
            bool bIsActivityOwner = false;
            DataSet oDocumentWorkspaceData = new DataSet();
            int iRouteid = -1;
            int iSequence = -1;

            try
            {
                // The scheduling flag decides whether status 0 rows count as already in the
                // workspace in the tally below.
                iOnSchedule = oRoute_Tool.AllowStartWFWithoutScheduling();

                if (oDtSelectedRows != null && oDtSelectedRows.Rows.Count > 0)
                {
                    // iObjectCount later picks the single-item dialog (exactly 1) or bulk routing
                    // (more than 1).
                    iObjectCount = oDtSelectedRows.Rows.Count;
                    foreach (DataRow dRowSelected in oDtSelectedRows.Rows)
                    {
                        i = -1;
                        // int.TryParse sets i to 0 when STATUS is empty or not numeric, so such a
                        // row is handled as status 0, not rejected.
                        int.TryParse(dRowSelected["STATUS"].ToString(), out i);

                        //2 - In Progress Status and 3 - Completed Status needs to be added to avoid the "Selected task is not in workspace" error.
                        if (i == 1 || i == 2 || i == 3 || i == 0)
                        {
                            // Counts rows treated as in the workspace. For example, statuses 1, 0
                            // and 2 give a count of 2 when iOnSchedule is 1, but only 1 otherwise.
                            // The count is compared with the selected-row total further down.
                            if (iOnSchedule == 1)
                            {
                                if (i == 1 || i == 0)
                                {
                                    iWWkspaceStatus = iWWkspaceStatus + 1;
                                }
                            }
                            else
                            {
                                if (i == 1)
                                {
                                    iWWkspaceStatus = iWWkspaceStatus + 1;
                                }
                            }
                            // Rows with a blank TASK_ID pass the status check but add no id, which
                            // makes the id list shorter than the selected rows.
                            if (!string.IsNullOrEmpty(dRowSelected["TASK_ID"].ToString()))
                            {
                                // This is overwritten on every row, so only the last id survives.
                                iCntTskHasNoWFt = oTools.ConvertToInt(dRowSelected["TASK_ID"].ToString());
                                lTask_ID.Add(dRowSelected["TASK_ID"].ToString());
                                lTask_ID_Original.Add(dRowSelected["TASK_ID"].ToString());
                            }
                        }
                        else
                        {
                            // The message is shown once per rejected row, and that row's id is not
                            // collected.
                            MessageBox.Show(MsgManager.GetMessage("M_3736"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }

                    if (lTask_ID.Count > 0)
                    {
                        // The id list is passed by ref, so every test on lTask_ID below sees the
                        // list as GetWorkFlowDetails left it, while lTask_ID_Original keeps every
                        // collected id.
                        iAut = dWorkflow.GetWorkFlowDetails("TSK", ref lTask_ID, ref blnWorkflowExist, ref rsErr);
                        // Keeping iAut in iCount makes the method return that Failure or NoData
                        // code through the catch block.
                        if (iAut == (int)ReturnCode.Failure || iAut == (int)ReturnCode.NoData)
                        {
                            iCount = iAut;
                            throw (new Exception(rsErr));
                        }
                        else
                        {
                            // An empty list after the call leads to the workflow-start path; a
                            // partial or full list leads to the checks in the other two branches.
                            if (lTask_ID.Count <= 0)
                            {
                                // The workflow-start path needs every selected row to have passed
                                // the workspace tally; otherwise only an information message is
                                // shown.
                                if (iWWkspaceStatus == oDtSelectedRows.Rows.Count)
                                {
                                    oDocumentTools = new Utilities.DocumentTools(ref oTools);
                                    // Reads the cached send preference under key 6: 0 means ask
                                    // the user, the ReturnCode.Success value means route without
                                    // asking, and 2 means decline without asking.
                                    oDocumentTools.GetCachedOperationOnSend(ref iTimeSheetPref, 6);

                                    if (iTimeSheetPref == 0)
                                    {
                                        DialogResult drMBResult = DialogResult.None;
                                        int iDontShow1 = -1;
                                        // Looks for document objects linked to the task
                                        // (OBJECT_TYPE 0, LINK_TYPE 0) whose DOC workflow run has
                                        // status 0.
                                        string[] sQuery = new string[] { String.Concat(
                                                                    "*, SELECT DISTINCT WF_TEAM_ID,WBSO.OBJECT_ID  FROM WBS_OBJECTS WBSO "
                                                                    , " INNER JOIN WF_RUN ON WF_RUN.OBJECT_ID=WBSO.OBJECT_ID AND  WF_RUN.OBJECT_TYPE='DOC' "
                                                                    , " WHERE WBSO.TASK_ID = ", iCntTskHasNoWFt
                                                                    , " AND WBSO.OBJECT_TYPE = 0 "
                                                                    , " AND WF_RUN.STATUS=0 AND WBSO.LINK_TYPE=0 ")
                                        };
                                        DataSet dsTasksWFTDetails = new DataSet();
                                        //WBSO.OBJECT_TYPE = 0 => DOC
                                        iAut = oTools.GetData(oTools.Native, sQuery, out dsTasksWFTDetails, ref sTask_id);
                                        if (dsTasksWFTDetails != null && dsTasksWFTDetails.Tables.Count > 0 && dsTasksWFTDetails.Tables[0].Rows.Count > 0)
                                        {
                                            // Exactly one such document routes the document's
                                            // workflow instead of starting task workflows, and
                                            // more than one fails with NoData. No rows falls
                                            // through to the confirmation prompt below.
                                            if (dsTasksWFTDetails.Tables[0].Rows.Count == 1)
                                            {
                                                int iDOCObjId = oTools.ConvertToInt(dsTasksWFTDetails.Tables[0].Rows[0]["OBJECT_ID"].ToString());

                                                // The current user must be in the document's active
                                                // stage; a negative return throws the error text,
                                                // and a non-owner gets a separate message.
                                                if (oWorklfow.CurrUsrInActStage(iDOCObjId, "DOC", out bIsActivityOwner, out sTask_id) < 0)
                                                    throw (new Exception(sTask_id));
                                                if (!bIsActivityOwner)
                                                    throw (new Exception(oTools.GetMessage(MsgManager.GetMessage("M_17244"), 708009, true)));

                                                //// Get Route ID based documnet id. 

                                                cWorkFlow.SequenceStatus iCanRoute = cWorkFlow.SequenceStatus.LastElementOfCurrentSequence;
                                                oMOM_DocTools = new Document.DocumentTools(ref oTools);
                                                //Get curr document workspace status.
                                                if (oMOM_DocTools.GetDocumentWorkspaceData(iDOCObjId, out oDocumentWorkspaceData, out sTask_id) < (int)ReturnCode.Success) throw (new Exception(sTask_id));

                                                if (oDocumentWorkspaceData != null && oDocumentWorkspaceData.Tables.Count > 0 &&
                                                    oDocumentWorkspaceData.Tables[0].Rows.Count > 0)
                                                {
                                                    int.TryParse(oDocumentWorkspaceData.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRouteid);
                                                    if (oDocumentWorkspaceData.Tables[0].Columns.Contains("SEQUENCE"))
                                                        int.TryParse(oDocumentWorkspaceData.Tables[0].Rows[0]["SEQUENCE"].ToString(), out iSequence);
                                                }
                                                else
                                                {
                                                    throw (new Exception(MsgManager.GetMessage("M_9255")));
                                                }

                                                // Routing stops if the user is the last element of
                                                // the current sequence, or if the check does not
                                                // return 1.
                                                if (oWorklfow.IsLastUserInSequence(iRouteid, oTools.LoginName, out iCanRoute, iSequence) == 1)
                                                {
                                                    if (iCanRoute == cWorkFlow.SequenceStatus.LastElementOfCurrentSequence)
                                                        throw (new Exception(MsgManager.GetMessage("M_17245")));
                                                }
                                                else
                                                {
                                                    throw (new Exception(MsgManager.GetMessage("M_17243")));
                                                }

                                                bool canUserRoute = false;
                                                List<string> iLst = new List<string>();
                                                iLst.Add(Convert.ToString(iDOCObjId));
                                                // Passes a one-item list holding the document id to
                                                // see whether the document workflow can proceed.
                                                i = oWorklfow.GetWorkFlowDetails("DOC", ref iLst, ref canUserRoute, ref sTask_id);

                                                // The dialog opens only when the result is 1. Either
                                                // way the method returns 1 here and never reaches
                                                // the confirmation prompt.
                                                if (i == 1)
                                                    ShowWorkflow(oDocumentWorkspaceData, ref iCancelClicked);
                                                else
                                                {
                                                    if (sTask_id.Length > 0)
                                                        MessageBox.Show(sTask_id, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                    return 1;
                                                }
                                                return 1;
                                            }
                                            else
                                            {
                                                // Setting NoData before throwing makes the catch
                                                // return NoData.
                                                iCount = (int)ReturnCode.NoData;
                                                throw (new Exception(MsgManager.GetMessage("M_4334")));
                                            }
                                        }
                                        // Reached when no matching document exists: the user is
                                        // asked before task workflows start, with an option to
                                        // remember the answer.
                                        frmMsgbox = new Utilities.frmMessageBox(ref oTools, 0, MsgManager.GetMessage("M_17261"), out iDontShow1);
                                        frmMsgbox.sFrom = "AssignWorkflow";
                                        frmMsgbox.ShowDialog();

                                        // Result 0 from the custom dialog counts as Yes, and any
                                        // other value counts as No.
                                        if (frmMsgbox.iMessageBoxResult == 0)
                                            drMBResult = DialogResult.Yes;
                                        else
                                            drMBResult = DialogResult.No;

                                        if (drMBResult == DialogResult.Yes)
                                        {
                                            // With "don't show" ticked, Yes is stored as the
                                            // Success value so later sends skip the prompt;
                                            // unticked stores 0 so the prompt comes back.
                                            if (frmMsgbox.iDontShow == 1)
                                                iTimeSheetPref = (int)ReturnCode.Success;
                                            else if (frmMsgbox.iDontShow == 0)
                                                iTimeSheetPref = 0;
                                            oDocumentTools.SetCachedOperationOnSend(iTimeSheetPref, 6);


                                            DataTable dtRowsToRoute = new DataTable();
                                            // A copy is needed because the caller's table may
                                            // already belong to another DataSet, and a DataTable
                                            // can be added to only one DataSet.
                                            dtRowsToRoute = oDtSelectedRows.Copy();
                                            dsYesNo.Tables.Add(dtRowsToRoute);
                                            dsYesNo.AcceptChanges();
                                            StartWF(dsYesNo, iRouteId1, ref sTask_id, ref blnCheck, ref iSequence, ref blnWorkflowExist);
                                        }

                                        else if (drMBResult == DialogResult.No)
                                        {
                                            // No with "don't show" stores 2, so later sends
                                            // decline at once through the branch that checks for
                                            // 2.
                                            if (frmMsgbox.iDontShow == 1)
                                                iTimeSheetPref = 2;
                                            else if (frmMsgbox.iDontShow == 0)
                                                iTimeSheetPref = 0;
                                            oDocumentTools.SetCachedOperationOnSend(iTimeSheetPref, 6);
                                            iCount = (int)ReturnCode.NoData;
                                            throw (new Exception(MsgManager.GetMessage("M_17251")));
                                        }
                                    }
                                    else if (iTimeSheetPref == (int)ReturnCode.Success)
                                    {
                                        // The remembered Yes routes straight away with the same
                                        // copied-table setup as the prompted path.
                                        DataTable dtRowsToRoute = new DataTable();
                                        dtRowsToRoute = oDtSelectedRows.Copy();
                                        dsYesNo.Tables.Add(dtRowsToRoute);
                                        dsYesNo.AcceptChanges();
                                        StartWF(dsYesNo, iRouteId1, ref sTask_id, ref blnCheck, ref iSequence, ref blnWorkflowExist);

                                    }
                                    else if (iTimeSheetPref == 2)
                                    {
                                        // The remembered No fails with NoData and the same message
                                        // as a prompted refusal.
                                        iCount = (int)ReturnCode.NoData;
                                        throw (new Exception(MsgManager.GetMessage("M_17251")));
                                    }
                                }
                                else
                                {
                                    // Because of the break, only the first original task id is
                                    // checked and only one message is shown, chosen by the step
                                    // status HasWorkFlow reports.
                                    for (int j = 0; j < lTask_ID_Original.Count; j++)
                                    {
                                        sTask_id = string.Empty;
                                        int.TryParse(lTask_ID_Original[j].ToString(), out iCntTskHasNoWFt);
                                        iAut = dWorkflow.HasWorkFlow(iCntTskHasNoWFt, "TSK", out blnGetStepStatus, out iSequence, out sTask_id);
                                        if (!blnGetStepStatus)
                                        {
                                            MessageBox.Show(MsgManager.GetMessage("M_4498"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                        else
                                        {
                                            MessageBox.Show(MsgManager.GetMessage("M_3709"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                        break;
                                    }
                                }
                            }
                            else if (lTask_ID.Count != oDtSelectedRows.Rows.Count)
                            {
                                // Partial list: for each original id whose workflow step and
                                // workflow both exist, the workspace details are fetched for all
                                // original ids. A row count that differs from the id count aborts
                                // with M_6863.
                                for (int j = 0; j < lTask_ID_Original.Count; j++)
                                {
                                    sTask_id = string.Empty;
                                    int.TryParse(lTask_ID_Original[j].ToString(), out iCntTskHasNoWFt);
                                    iCount = dWorkflow.HasWorkFlow(iCntTskHasNoWFt, "TSK", out blnGetStepStatus, out iSequence, out sTask_id);
                                    if (blnGetStepStatus && blnWorkflowExist)
                                    {
                                        sTask_id = string.Empty;
                                        // The error text goes into sTask_id here, not rsErr, so a
                                        // failed lookup is silently skipped.
                                        if (oWBSTools.GetWorkFolwDetails(lTask_ID_Original, out dsWorkSpaceDetails, out sTask_id) > 0)
                                        {
                                            if ((dsWorkSpaceDetails != null)
                                                && (dsWorkSpaceDetails.Tables.Count > 0)
                                                && (dsWorkSpaceDetails.Tables[0].Rows.Count != lTask_ID_Original.Count))
                                            {
                                                rsErr = MsgManager.GetMessage("M_6863");
                                                throw (new Exception(rsErr));
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Every selected row survived as an id. A failed lookup or an
                                // empty result throws, and the message reports the workspace
                                // problem.
                                if (oWBSTools.GetWorkFolwDetails(lTask_ID, out dsWorkSpaceDetails, out rsErr) > 0)
                                {
                                    if ((dsWorkSpaceDetails != null)
                                        && (dsWorkSpaceDetails.Tables.Count > 0)
                                        && (dsWorkSpaceDetails.Tables[0].Rows.Count > 0))
                                    {
                                        // One object opens the route dialog with its stored
                                        // SEQUENCE preselected, or -1 when the column is blank.
                                        if (iObjectCount == 1)
                                        {
                                            if (dsWorkSpaceDetails.Tables[0].Rows[0]["SEQUENCE"].ToString() != string.Empty)
                                            {
                                                // Convert.ToInt32 throws on a non-numeric SEQUENCE,
                                                // and the catch then returns the current iCount.
                                                cSearch.iSelectedSequence = Convert.ToInt32(dsWorkSpaceDetails.Tables[0].Rows[0]["SEQUENCE"].ToString());
                                            }
                                            else
                                            {
                                                cSearch.iSelectedSequence = -1;
                                            }

                                            iCount = cSearch.ShowWorkFlow(cWorkFlow.DefaultWorkflowTab.Sequence, dsWorkSpaceDetails,
                                                                cWorkFlow.SendUIOption.NotificationRouteUI, out iCancelClicked, out rsErr);
                                            if (iCount == (int)ReturnCode.Failure)
                                            {
                                                throw (new Exception(rsErr));
                                            }
                                        }
                                        else if (iObjectCount > 1)
                                        {
                                            // Several objects are routed together, and
                                            // dsWorkSpaceDetails_Task receives the tasks that
                                            // could not be routed.
                                            iCount = cSearch.BulkRoute(ref dsWorkSpaceDetails, "TSK", out dsWorkSpaceDetails_Task, out rsErr);
                                            switch (iCount)
                                            {
                                                // Copies each failed task's id, name and error text
                                                // into a fresh table and merges it into the caller's
                                                // error DataSet, then returns -3.
                                                case (int)Utilities.WBSPublic.cWFInitiationResultFlags.PreviousUserRoutedItems:// -3:
                                                    {
                                                        dsWorkSpaceDetails_Task.AcceptChanges();
                                                        dtTaskDetails.Columns.Add("TASK_ID", typeof(int));
                                                        dtTaskDetails.Columns.Add("TASK_NAME", typeof(string));
                                                        dtTaskDetails.Columns.Add("ERROR", typeof(string));
                                                        for (int i1 = 0; i1 < dsWorkSpaceDetails_Task.Tables[0].Rows.Count; i1++)
                                                        {
                                                            dRow = dtTaskDetails.NewRow();
                                                            dRow["TASK_ID"] = Convert.ToInt32(dsWorkSpaceDetails_Task.Tables[0].Rows[i1]["TASK_ID"].ToString());
                                                            dRow["TASK_NAME"] = dsWorkSpaceDetails_Task.Tables[0].Rows[i1]["TASK_NAME"].ToString();
                                                            dRow["ERROR"] = dsWorkSpaceDetails_Task.Tables[0].Rows[i1]["ERROR_TEXT"].ToString();
                                                            dtTaskDetails.Rows.Add(dRow);
                                                        }
                                                        // The columns are renamed only after the rows are
                                                        // filled, so the field names above still match and
                                                        // the caller sees display headers.
                                                        dtTaskDetails.Columns["TASK_NAME"].ColumnName = "Task  Description";
                                                        dtTaskDetails.Columns["ERROR"].ColumnName = "Error Description";
                                                        dtTaskDetails.AcceptChanges();
                                                        oDsErrorMessage.Merge(dtTaskDetails);
                                                        oDsErrorMessage.AcceptChanges();
                                                        return iCount;
                                                    }
                                                // Missing team (-2) and cancel (-1) return their
                                                // flag values directly, with nothing added to the
                                                // error DataSet.
                                                case (int)Utilities.WBSPublic.cWFInitiationResultFlags.RequireWorkFlowTeam:// -2:
                                                    return iCount;
                                                case (int)Utilities.WBSPublic.cWFInitiationResultFlags.Cancel:// -1:
                                                    return iCount;
                                                // Any other bulk result falls through to the Success
                                                // return below.
                                                default:
                                                    break;
                                            }


                                        }
                                    }
                                    else
                                    {
                                        throw (new Exception("Unable to send. Selected items may not be in your workspace."));
                                    }
                                }
                                else
                                {
                                    throw (new Exception("Unable to get the workflow details. ERROR: " + rsErr));
                                }
                            }
                        }
                    }
                    else if (lTask_ID.Count <= 0)
                    {
                        // No row produced a task id, for example when every status was rejected or
                        // every TASK_ID was blank.
                        throw (new Exception("Unable to send. Selected items may not be in your workspace."));
                    }
                    // Reached by every path that did not return or throw earlier, including the
                    // paths that only showed a message.
                    iCount = (int)ReturnCode.Success;
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept; iCount is left as it was, so the caller gets the code
                // set before the throw, or -1.
                rsErr = ex.Message;
            }
            return iCount;
        }
        /// <summary>
        /// this function shows workflow selection dialog
        /// </summary>
        /// <param name="oDsWorkSpaceDetails">dataset containing the document details</param>
        /// <param name="iCancelClicked">the output parameter that
        /// says whether the send button is clicked/cancel is clicked </param>
        private void ShowWorkflow(
                        DataSet oDsWorkSpaceDetails,
                        ref int iCancelClicked
                        )
        {
            // Opens the sequence route dialog for a document row, copying the dialog's sequence
            // output into iCancelClicked only on success. Errors are shown to the user and never
            // reach the caller.
            string rsErr = "";
            int i = -1;
            int iSequence = -1;

            CommonSearch cSearch = new CommonSearch(ref this.oTools);
            cWorkFlow oWorkflow = new cWorkFlow(ref this.oTools);
            try
            {
                // If the table has no SEQUENCE column, this indexer throws and the catch below
                // reports it.
                if (oDsWorkSpaceDetails.Tables[0].Rows[0]["SEQUENCE"].ToString() != string.Empty)
                {
                    cSearch.iSelectedSequence = Convert.ToInt32(oDsWorkSpaceDetails.Tables[0].Rows[0]["SEQUENCE"].ToString());
                }
                else
                {
                    cSearch.iSelectedSequence = -1;
                }

                // Sets the search object's sObj mode to "link" before the dialog opens.
                cSearch.sObj = "link";
                i = cSearch.ShowWorkFlow(cWorkFlow.DefaultWorkflowTab.Sequence, oDsWorkSpaceDetails, cWorkFlow.SendUIOption.NotificationRouteUI, out iSequence, out rsErr);

                // On a non-success result iCancelClicked keeps the caller's value.
                if (i != (int)ReturnCode.Success)
                {
                    MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    iCancelClicked = iSequence;
                }


            }
            catch (Exception ex)
            {
                // The message is shown first; logging follows in its own try so a logging failure
                // cannot escape this method.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowWorkflow", "", "Framework");
                }
                catch { }
            }
        }

        #region "ATTACH DOCUMENT TO TASK/ MOVE DOCUMENT FROM ONE TASK TO OTHER"

        /// <summary>
        /// To update workbreakdown plus tables on the basis of changes in the workflow steps assigned to task
        /// </summary>
        /// <param name="iWBS_ID"></param>
        /// <param name="iTask_ID"></param>
        /// <param name="iTask_RevNo"></param>
        /// <param name="iOldWFT"></param>
        /// <param name="iNewWFT"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        public int UPDATE_WBS_WF_TABLES(int iWBS_ID, int iTask_ID, int iTask_RevNo, int iOldWFT, int iNewWFT, ref string sErr)
        {
            // Recomputes rule numbering and resource rows for a task after its workflow team may
            // have changed. It returns the last status code, or -1 on a task-service failure or an
            // exception.
            int n = -1;
            string[] query = new string[6];
            string[] stageStatusQry = null;
            int iPlanID = 1;
            int iSlNo = 1;
            DataSet dsOut = new DataSet();
            string sRDateTime = string.Empty;
            // The defaults apply when the task has no WBS_DETAILS row: order id 0, key 0 and not a
            // document task.
            int iOrderID = 0, iGenoKey = 0, iIsDoc = 0; bool blnIsDoc = false;
            DataSet dsCurWfUser_OutSet = new DataSet();
            DataSet dsResUsers_DurNewForWf_Set = new DataSet();
            ArrayList arlUsers = new ArrayList();
            string sQry = string.Empty;
            DataTable dtUniqueUser = new DataTable();
            cUtilities oTaskUtilities = null;
            Shared.NucleusEnumerators.ReturnCode_Nucleus iRetVal = 0;
            DataSet oDSSchemaSet = null;
            DataRow dRow = null;
            DataTable resUser_OldSet = null;
            DataSet dsResrc_Warn_InputSet = null;
            try
            {
                // The server date is needed before building query 4, which stamps it as
                // LAST_EDITED_ON.
                n = oTools.GetDate(out sRDateTime, out sErr);

                if (n != (int)ReturnCode.Success)
                {
                    sErr = MsgManager.GetMessage("M_6117");
                    return n;
                }
                // Next plan id: one above the highest RULE_ID among the task revision's rules with
                // a nonzero RULE_TYPE, or 1 when there are none.
                query[0] = "*,select isnull(max(RULE_ID),0)+1  as PLAN_ID from WBS_TASK_RULES WHERE RULE_TYPE<>0"
                    + " AND TASK_ID =" + iTask_ID + " AND TASK_REV_NO=" + iTask_RevNo;

                // Next serial number, worked out the same way from SL_NO.
                query[1] = "*,select isnull(max(SL_NO),0)+1  as SL_NO from WBS_TASK_RULES WHERE RULE_TYPE<>0"
                    + " AND TASK_ID  =" + iTask_ID + " AND TASK_REV_NO=" + iTask_RevNo;

                // Rule descriptions from the WBS's order whose attribute 2 value names a stage of
                // the new team, with placeholder -1 ids that get numbered below.
                query[2] = "*,SELECT DISTINCT -1 PLAN_ID, " + iTask_ID + " TASK_ID," + iTask_RevNo
                    + " TASK_REVNO, -1 as SL_NO, WT.STAGE_NAME, OT.RULE_DESCRIPTION FROM ORDER_RULE OT "
                    + " INNER JOIN ORDER_RULE_SET_MSTR ORSM ON ORSM.RULE_SET_ID = OT.RULE_SET_ID "
                    + " INNER JOIN WBS_HEADER WH ON WH.ORDER_ID = ORSM.ORDER_ID "
                    + " INNER JOIN(SELECT ATTRIBUTE_VALUE,RULE_ID FROM ORDER_RULE_DTLS "
                    + " WHERE ATTRIBUTE_ID = 2)ORD "
                    + " ON ORD.RULE_ID = OT.RULE_ID "
                    + " INNER JOIN WF_TEAM_STAGE_DET WT ON WT.STAGE_NAME = ORD.ATTRIBUTE_VALUE"
                    + " WHERE WH.WBS_ID =  " + iWBS_ID + " AND WT.WF_TEAM_ID = " + iNewWFT + " ORDER BY SL_NO";

                // The order id defaults to -2 when the WBS header is missing, and the generation
                // key defaults to -1.
                query[3] = "*,SELECT isnull(ORDER_ID,-2) ORDER_ID,IS_DOCUMENTTASK,isnull(DOC_GENO_KEY,-1) DOC_GENO_KEY FROM WBS_DETAILS "
                    + " LEFT JOIN WBS_HEADER ON WBS_HEADER.WBS_ID=WBS_DETAILS.WBS_ID "
                    + " WHERE TASK_ID=" + iTask_ID;

                // Users on the stage resource lists of this task's workflow runs, with zero
                // duration and audit columns already filled.
                query[4] = "*,Select DISTINCT " + iTask_ID + " TASK_ID,"
                        + iTask_RevNo + " TASK_REVNO,WRSR.LOGIN_NAME, USER_NAME,0 DURATION , "
                        + " N'" + oTools.CompileSQL(oTools.LoginName) + "' LAST_EDITED_BY, N'" + oTools.CompileSQL(sRDateTime) + "' LAST_EDITED_ON,'A' ROW_STATUS , NULL A_DURATION "
                        + " FROM WF_RUN_STAGE_RES_LIST WRSR INNER JOIN USER_MSTR UM ON WRSR.LOGIN_NAME=UM.LOGIN_NAME "
                        + " INNER JOIN WF_RUN WR ON WR.RUN_ID=WRSR.RUN_ID "
                        + " WHERE WR.OBJECT_ID=" + iTask_ID + "AND WR.OBJECT_TYPE= N'TSK'";

                // Distinct logins currently holding duration rows for the task; these are the
                // resources that would be removed.
                query[5] = "*,Select DISTINCT LOGIN_NAME FROM WBS_TASK_RESOURCE_DUR WHERE TASK_ID=" + iTask_ID;

                // All six queries run in one call, and the code below reads the result tables by
                // position 0 to 5.
                n = oTools.GetData(oTools.Native, query, out dsOut, ref sErr);

                if (n != (int)ReturnCode.Success)
                {
                    return n;
                }

                // Any table count other than six skips all the work and returns the earlier
                // Success code.
                if (dsOut != null && dsOut.Tables.Count == 6)
                {
                    // Only a real team change renumbers the rule rows.
                    if (iOldWFT != iNewWFT)
                    {
                        if (dsOut.Tables[0].Rows.Count > 0)
                        {
                            int.TryParse(dsOut.Tables[0].Rows[0]["PLAN_ID"].ToString(), out iPlanID);
                        }

                        if (dsOut.Tables[1].Rows.Count > 0)
                        {
                            int.TryParse(dsOut.Tables[1].Rows[0]["SL_NO"].ToString(), out iSlNo);
                        }

                        if (dsOut.Tables[2].Rows.Count > 0)
                        {
                            // Numbers the rows one after another: with a max RULE_ID of 4 and a
                            // max SL_NO of 7, the first row gets 5 and 8, and the second gets 6
                            // and 9.
                            foreach (DataRow dr in dsOut.Tables[2].Rows)
                            {
                                dr["PLAN_ID"] = iPlanID;
                                dr["SL_NO"] = iSlNo;
                                iPlanID++; iSlNo++;
                            }
                            dsOut.Tables[2].AcceptChanges();
                        }
                    }

                    if (dsOut.Tables[3].Rows.Count > 0)
                    {
                        int.TryParse(dsOut.Tables[3].Rows[0]["ORDER_ID"].ToString(), out iOrderID);
                        int.TryParse(dsOut.Tables[3].Rows[0]["DOC_GENO_KEY"].ToString(), out iGenoKey);
                        int.TryParse(dsOut.Tables[3].Rows[0]["IS_DOCUMENTTASK"].ToString(), out iIsDoc);
                        // Only IS_DOCUMENTTASK equal to 1 marks a document task; any other value,
                        // or one that fails to parse, counts as false.
                        if (iIsDoc == 1)
                            blnIsDoc = true;
                    }

                    if (dsOut.Tables[4].Rows.Count > 0)
                    {
                        DataTable dtData = new DataTable();
                        // A copy is needed because table 4 already belongs to dsOut, and a
                        // DataTable cannot sit in two DataSets.
                        dtData = dsOut.Tables[4].Copy();
                        dsCurWfUser_OutSet.Tables.Add(dtData);

                        // Fills dsResUsers_DurNewForWf_Set with the new team's users and
                        // durations. When table 4 is empty this is skipped, that set stays without
                        // tables, and only removals happen.
                        n = Get_Task_Users_DurationNew(iOrderID, iTask_ID, ref dsCurWfUser_OutSet, ref dsResUsers_DurNewForWf_Set, iGenoKey, blnIsDoc, ref sErr);
                        if (n != (int)ReturnCode.Success)
                        {
                            sErr = MsgManager.GetMessage("M_6087");
                            return n;
                        }
                    }

                    // Defaults to true, so resources are replaced unless the comparison below
                    // proves both user sets match.
                    bool BlnChangeResource = true;
                    // In following case, users redundancy check should not be checked , as such case will never happen
                    if (iOldWFT == iNewWFT)
                    {
                        if (dsOut != null && dsOut.Tables.Count == 6 && dsOut.Tables[5].Rows.Count > 0)
                        {
                            //Retrieving User List of Old Workflow Team
                            dtUniqueUser = new DataView(dsOut.Tables[5]).ToTable(true, "LOGIN_NAME");

                            //Retrieving User List of New Workflow Team
                            DataTable dtNewUser = new DataTable();
                            // Distinct logins of the new team, or null when
                            // Get_Task_Users_DurationNew was not run.
                            dtNewUser = dsResUsers_DurNewForWf_Set.Tables.Count > 0 ? new DataView(dsResUsers_DurNewForWf_Set.Tables[0]).ToTable(true, "LOGIN_NAME") : null;
                            if (dtUniqueUser != null && dtUniqueUser.Rows.Count > 0 && dtNewUser != null && dtNewUser.Rows.Count > 0)
                            {
                                // Sets can match only when the distinct counts are equal and every
                                // old login appears among the new ones. For example, {a,b} against
                                // {b,a} skips the update, while {a,b} against {a,c} does it.
                                if (dtUniqueUser.Rows.Count == dtNewUser.Rows.Count)
                                {
                                    BlnChangeResource = false;

                                    DataRow[] filterRows = null;
                                    foreach (DataRow dr in dtUniqueUser.Rows)
                                    {
                                        filterRows = null;
                                        // The login is run through oTools.CompileSQL before it
                                        // goes into the DataTable.Select filter string.
                                        filterRows = dtNewUser.Select("LOGIN_NAME='" + oTools.CompileSQL(dr["LOGIN_NAME"].ToString()) + "'");
                                        if (filterRows.Length == 0)
                                        {
                                            //Both tables are not Equal
                                            BlnChangeResource = true;
                                            break;
                                        }
                                    }
                                    dtUniqueUser = null; dtNewUser = null;
                                }
                            }
                        }
                    }
                    // Builds one task-service request that removes every current login and adds
                    // each new login with its total duration.
                    if (BlnChangeResource)
                    {
                        // The task service object is kept in a field and created only the first
                        // time it is needed.
                        if (oNucleus_Task == null)
                            oNucleus_Task = new cWorkBreakdownStructure(ref oTools);
                        oDSSchemaSet = new DataSet();
                        // The schema supplies the input tables INPUT_MAIN,
                        // INPUT_TASK_RESOURCES_REMOVE and INPUT_TASK_RESOURCES_CREATE, which are
                        // looked up by name below.
                        iRetVal = oNucleus_Task.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.ManageTask, out oDSSchemaSet, out sErr);
                        if (iRetVal != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                        {
                            n = -1;
                            return n;
                        }
                        dRow = oDSSchemaSet.Tables["INPUT_MAIN"].NewRow();
                        dRow["PROCESS_ID"] = (int)Shared.NucleusEnumerators.Task.Operations.ManageTask;
                        dRow["TASK_ID"] = iTask_ID;
                        oDSSchemaSet.Tables["INPUT_MAIN"].Rows.Add(dRow);

                        // Login Names of Resources which are to be Removed
                        dtUniqueUser = new DataView(dsOut.Tables[5]).ToTable(true, "LOGIN_NAME");

                        // Duplicates were dropped by ToTable(true, ...), so each current login
                        // gets exactly one removal row.
                        foreach (DataRow drow in dtUniqueUser.Rows)
                        {
                            dRow = oDSSchemaSet.Tables["INPUT_TASK_RESOURCES_REMOVE"].NewRow();
                            dRow["PROCESS_ID"] = (int)Shared.NucleusEnumerators.Task.Operations.ManageTask;
                            dRow["LOGIN_NAME"] = drow["LOGIN_NAME"].ToString();
                            oDSSchemaSet.Tables["INPUT_TASK_RESOURCES_REMOVE"].Rows.Add(dRow);
                        }


                        // Login Names of Resources which are to be Added
                        dtUniqueUser = dsResUsers_DurNewForWf_Set.Tables.Count > 0 ? new DataView(dsResUsers_DurNewForWf_Set.Tables[0]).ToTable(true, "LOGIN_NAME") : new DataTable();
                        // When the new-user set has no tables this is an empty table and the loop
                        // is skipped.
                        foreach (DataRow dr in dtUniqueUser.Rows)
                        {
                            DataRow[] rows = null;
                            rows = dsResUsers_DurNewForWf_Set.Tables[0].Select("LOGIN_NAME='" + oTools.CompileSQL(dr["LOGIN_NAME"].ToString()) + "'");
                            DataSet ds = new DataSet();
                            ds.Merge(rows);
                            // The SUM expression adds DURATION across the merged table, which
                            // holds only this login's rows; durations 2 and 3.5 give 5.5 on every
                            // row.
                            ds.Tables[0].Columns.Add("_Compute_Dur_", typeof(decimal), "SUM(DURATION)");
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                dRow = oDSSchemaSet.Tables["INPUT_TASK_RESOURCES_CREATE"].NewRow();
                                dRow["PROCESS_ID"] = (int)Shared.NucleusEnumerators.Task.Operations.ManageTask;
                                dRow["LOGIN_NAME"] = dr["LOGIN_NAME"].ToString();
                                dRow["DURATION"] = ds.Tables[0].Rows[0]["_Compute_Dur_"].ToString();
                                oDSSchemaSet.Tables["INPUT_TASK_RESOURCES_CREATE"].Rows.Add(dRow);
                            }
                        }

                        // A non-success result from the task service returns -1 with whatever
                        // error text it set.
                        iRetVal = oNucleus_Task.ManageTask(Shared.NucleusEnumerators.Task.Operations.ManageTask, out oDSSchemaSet, out sErr);
                        if (iRetVal != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                        {
                            n = -1;
                            return n;
                        }
                    }
                }

                // Here n still holds the Success code from GetData, or from
                // Get_Task_Users_DurationNew when that ran.
                return n;
            }
            catch (Exception ex)
            {
                // Any exception, such as a missing column or schema table, becomes -1 with the
                // message in sErr.
                sErr = ex.Message;
                n = -1;
                return n;
            }
            finally
            {
                dsResUsers_DurNewForWf_Set = null;
                dsCurWfUser_OutSet = null;
                dsOut = null;
                query = null;
                arlUsers = null;
            }
        }

        /// <summary>
        /// Add resources to task technical database
        /// Changed the method creating insert query.
        /// </summary>
        /// <param name="riTaskId"></param>
        /// <param name="riTaskRevNo"></param>
        /// <param name="oDsResource"></param>
        public void AddResources(int riTaskId, int riTaskRevNo, DataSet oDsResource, ref string[] rsInsertResourceQuery, ref string rsErr)
        {
            // Builds insert statements for resource rows after tying every row to the given task
            // id and revision. The caller's DataSet is changed in place.
            int i = 0;
            DataRow[] dRow = null;
            int iFillCnt = 0;

            try
            {

                // Null or empty input returns at once and leaves rsInsertResourceQuery and rsErr
                // as the caller passed them.
                if (oDsResource == null
                     || oDsResource.Tables.Count == 0
                     || oDsResource.Tables[0].Rows.Count == 0)
                {
                    return;

                }
                // Allocated before the rows are processed, so if an exception occurs later the
                // caller still gets an array of the right length holding only nulls.
                rsInsertResourceQuery = new String[oDsResource.Tables[0].Rows.Count];

                int iRecordCnt = oDsResource.Tables[0].Rows.Count;

                // Selects rows from other tasks, for example with the filter "TASK_ID<>42" when
                // riTaskId is 42, and moves them to the target task.
                dRow = oDsResource.Tables[0].Select("TASK_ID<>" + riTaskId);

                foreach (DataRow dR2 in dRow)
                {
                    dR2["TASK_ID"] = riTaskId;
                }


                // Every row is marked with ROW_STATUS "A" and stamped with the given revision,
                // whatever its earlier values were.
                foreach (DataRow dR1 in oDsResource.Tables[0].Rows)
                {
                    dR1["ROW_STATUS"] = "A";
                    dR1["TASK_REVNO"] = riTaskRevNo;

                }
                // Commits the edits so the rows are no longer in the Modified state before the SQL
                // is generated.
                oDsResource.AcceptChanges();

                // adding all resources of every folder in INSERT in Temp table
                string[] DataTypeArray_3 = { "System.Int32",
                                           "System.String",
                                       "System.Int32"};
                // One entry per column in ColumnNames_3, and the same position in DataTypeArray_3
                // gives that column's type.
                string[] WhereCndArray_3 = { "", "", ""};

                // TASK_ID, LOGIN_NAME and GROUP_CODE are the three columns given to MakeSql for
                // each row.
                string[] ColumnNames_3 = { "TASK_ID", "LOGIN_NAME", "GROUP_CODE" };

                // These resource-view columns go to MakeSql as its filter-match argument.
                string[] FilterMatchCnd_3 = { 
                                           "USER_NAME","POSITION_CODE","POSITION_NAME",
                                           "HAS_LINKED_TASK","A_DURATION","ACTUAL_DURATION",
                                          "GROUP_DESC"
                                       };

                string[] StrArrQry_3 = new string[iRecordCnt];

                // MakeSql fills one statement slot per row; only a Failure result is treated as an
                // error.
                i = SqlTools.MakeSql(oDsResource.Tables[0], "WBS_TASK_RESOURCE_DUR", ref StrArrQry_3, ref iFillCnt, ColumnNames_3, DataTypeArray_3, WhereCndArray_3, FilterMatchCnd_3, out rsErr);
                if (i == (int)ReturnCode.Failure) throw (new Exception(rsErr));

                // On success the caller gets the array filled by MakeSql.
                rsInsertResourceQuery = StrArrQry_3;

            }
            catch (Exception ex)
            {
                // Errors are reported only through rsErr, so callers must check it, since the
                // method returns nothing.
                rsErr = ex.Message;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Add resources to task technical database
        /// Changed the method creating insert query.
        /// </summary>
        /// <param name="oDsResource"></param>
        public void AddResources(DataSet oDsResource, ref string[] rsInsertResourceQuery, ref string rsErr)
        {
            // Same insert-statement build as the other overload, except the rows keep their own
            // TASK_ID, TASK_REVNO and ROW_STATUS.
            int i = 0;
            DataRow[] dRow = null;
            int iFillCnt = 0;

            try
            {
                // Empty input leaves the output array and rsErr unchanged, as in the other
                // overload.
                if (oDsResource == null
                     || oDsResource.Tables.Count == 0
                     || oDsResource.Tables[0].Rows.Count == 0)
                {
                    return;

                }
                rsInsertResourceQuery = new String[oDsResource.Tables[0].Rows.Count];

                int iRecordCnt = oDsResource.Tables[0].Rows.Count;

                // Commits any pending changes in the caller's DataSet before the statements are
                // built.
                oDsResource.AcceptChanges();

                // adding all resources of every folder in INSERT in Temp table
                string[] DataTypeArray_3 = { "System.Int32",
                                           "System.String",
                                       "System.Int32"};
                string[] WhereCndArray_3 = { "", "", ""};

                string[] ColumnNames_3 = { "TASK_ID", "LOGIN_NAME", "GROUP_CODE" };

                string[] FilterMatchCnd_3 = { 
                                           "USER_NAME","POSITION_CODE","POSITION_NAME",
                                           "HAS_LINKED_TASK","A_DURATION","ACTUAL_DURATION",
                                          "GROUP_DESC"
                                       };

                string[] StrArrQry_3 = new string[iRecordCnt];

                // MakeSql uses the same table name and column arrays as the other overload.
                i = SqlTools.MakeSql(oDsResource.Tables[0], "WBS_TASK_RESOURCE_DUR", ref StrArrQry_3, ref iFillCnt, ColumnNames_3, DataTypeArray_3, WhereCndArray_3, FilterMatchCnd_3, out rsErr);
                if (i == (int)ReturnCode.Failure) throw (new Exception(rsErr));

                rsInsertResourceQuery = StrArrQry_3;

            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
            }
            finally
            {
            }
        }
        #endregion "ATTACH DOCUMENT TO TASK/ MOVE DOCUMENT FROM ONE TASK TO OTHER"
        #endregion Public Function
    }
}
