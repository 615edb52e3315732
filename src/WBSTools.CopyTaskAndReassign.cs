/*
 * Supports copying and pasting work-breakdown tasks. Each CopyTask overload gathers the selected
 * task rows and writes them, with their schema, to a clipboard XML file. The overload that takes
 * two file names also runs a view-rights check and writes the WBS's resource durations to a second
 * file. After a paste, WFReassignAndBypassTask takes each source and new task pair and rebuilds
 * the users of the source's workflow run on the new task's run. It does this in two workflow
 * calls: a bypass that adds ADMIN, then a GetWorkFlow routing that uses the routing the bypass
 * produced. ValidateAndShowWorkFlow opens the workflow view for one selected task, or the preview
 * dialog from ShowWF_ProjectFilter, and all of these members work through the shared oTools
 * instance.
 */
using System;
using Shared;
using WMsg;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Data;
using Nucleus_GateWay;
using Workflow;



namespace WorkBreakdown
{
    public partial class WBSTools
    {
        #region UserComplete
        /// <summary>
        /// Moves the workflow users of each pasted task's source run onto the run of its new task.
        /// Summary rows are skipped, and so is a task whose current stage is the checklist stage.
        /// Returns the last GetData result. Exceptions are swallowed, so a failure part way leaves
        /// earlier tasks already processed.
        /// </summary>
        private int WFReassignAndBypassTask(DataTable oDtInput, ref string rsErr)
        {
            // Stays success when there are no rows or no query runs. After that it holds whatever
            // the latest GetData call returned.
            int iRetVal = (int)NucleusEnumerators.ReturnCode_Nucleus.success;
            int iTaskId = -1;
            int iNewTaskId = -1;
            // Two-slot statement batch that is reused by every GetData call in the loop. The code
            // reads result table 0 for slot 0 and table 1 for slot 1.
            string[] saSQL = new string[2];
            string[] paPrimaryKey = null;
            DataSet dsRun = new DataSet();
            DataSet dsSchemaWorkflow_Routing = new DataSet();
            DataSet dsSchemaGetWorkflow = new DataSet();
            DataSet dsSchemaWorkflow = new DataSet();
            DataSet dsWorkflow_Routing = new DataSet();
            DataSet dsRunHistory = new DataSet();
            // iRunIdOld is the run of the source task (TASK_ID) and iRunIdNew is the run of the
            // pasted task (NEW_TASK_ID).
            int iRunIdOld = -1, iRunIdNew = -1;
            // Filled from the new task's WF_RUN row, not the source's. It gates the whole user
            // copy.
            int iTeamIdOld = -1;
            // iStageType holds the STAGE_ID of the source run's checklist stage, or -1 when the
            // run has none. iStageIdCur holds a STAGE_ID whose STATUS is 0.
            int iStageIdCur = -1, iStageType = -1;


            int iRoutingID = -1, iRoutingSubID = -1;
            // True when ADMIN is already listed on the source run's checklist stage. In that case
            // the bypass call that adds ADMIN is skipped.
            bool bIsAdmin = false;
            // Login handed to the second cWorkFlow instance, the one that sends the GetWorkFlow
            // routing.
            string sUserLogin = "ADMIN";
            DataRow drNewRow;


            try
            {
                if (oDtInput.Rows.Count > 0)
                {
                    // Summary rows are filtered out here, so the table must carry an IS_SUMMARY
                    // column.
                    DataRow[] drInput = oDtInput.Select("IS_SUMMARY = 0");
                    if (drInput != null && drInput.Length > 0)
                    {
                        DataRow[] drCheckListRes;
                        DataRow[] drCheckListResCC;
                        // ocWorkFlow is used only for the bypass operation. oDocWorkFlow below is
                        // built with the ADMIN login and used only for GetWorkFlow.
                        Nucleus_GateWay.cWorkFlow ocWorkFlow = new Nucleus_GateWay.cWorkFlow(ref oTools);
                        NucleusEnumerators.ReturnCode_Nucleus iRetFlow = NucleusEnumerators.ReturnCode_Nucleus.failed;

                        // Both schemas are fetched once, before the loop. Each task later works on
                        // a Copy of them, so rows added for one task never leak into the next.
                        iRetFlow = ocWorkFlow.GetSchema(NucleusEnumerators.WorkFlow.Operations.CurrentStage_Bypass, ref dsSchemaWorkflow_Routing, ref paPrimaryKey);
                        if (iRetFlow == NucleusEnumerators.ReturnCode_Nucleus.failed)
                        {
                            // The empty catch at the end absorbs this exception, so the method
                            // returns success with no task processed.
                            throw new Exception(MsgManager.GetMessage("M_5988"));
                        }

                        Nucleus_GateWay.cWorkFlow oDocWorkFlow = new Nucleus_GateWay.cWorkFlow(ref oTools, sUserLogin);
                        iRetFlow = oDocWorkFlow.GetSchema(NucleusEnumerators.WorkFlow.Operations.GetWorkFlow, ref dsSchemaWorkflow, ref paPrimaryKey);
                        if (iRetFlow == NucleusEnumerators.ReturnCode_Nucleus.failed)
                        {
                            throw new Exception(MsgManager.GetMessage("M_5988"));
                        }

                        for (int iInputLoop = 0; iInputLoop < drInput.Length; iInputLoop++)
                        {
                            // A value that does not parse leaves 0, and the query then looks for
                            // OBJECT_ID 0.
                            int.TryParse(drInput[iInputLoop]["TASK_ID"].ToString(), out iTaskId);
                            int.TryParse(drInput[iInputLoop]["NEW_TASK_ID"].ToString(), out iNewTaskId);

                            // The order matters: slot 0 must be the new task, because table 0
                            // supplies the new run and its team, and slot 1 supplies the source
                            // run.
                            saSQL[0] = "*, SELECT RUN_ID, WF_TEAM_ID FROM WF_RUN WHERE OBJECT_TYPE='TSK' AND OBJECT_ID=" + iNewTaskId;
                            saSQL[1] = "*, SELECT RUN_ID, WF_TEAM_ID FROM WF_RUN WHERE OBJECT_TYPE='TSK' AND OBJECT_ID=" + iTaskId;
                            iRetVal = oTools.GetData(oTools.Native, saSQL, ref dsRun, ref rsErr);
                            // A task is skipped unless both the new and the source task already
                            // have a WF_RUN row.
                            if (iRetVal > 0 && dsRun != null && dsRun.Tables.Count > 0 && dsRun.Tables[0].Rows.Count > 0 && dsRun.Tables[1].Rows.Count > 0)
                            {
                                int.TryParse(dsRun.Tables[0].Rows[0]["RUN_ID"].ToString(), out iRunIdNew);
                                int.TryParse(dsRun.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iTeamIdOld);
                                int.TryParse(dsRun.Tables[1].Rows[0]["RUN_ID"].ToString(), out iRunIdOld);

                                #region Workflow User Addition
                                // Only teams numbered above 1 get users copied.
                                // ValidateAndShowWorkFlow likewise treats team 1 as having no
                                // workflow to show.
                                if (iTeamIdOld > 1)
                                {
                                    // The join matches on RUN_ID alone, so each resource row of
                                    // the source run is paired with every stage-status row of that
                                    // run. DISTINCT then removes the repeats. STATUS, STAGE_ID and
                                    // STAGE_TYPE come from the stage-status side.
                                    saSQL[0] = @"*, SELECT DISTINCT WRSS.STATUS, WRSS.STAGE_ID, WRSS.STAGE_TYPE, WSRL.LOGIN_NAME,WSRL.SEQUENCE,WSRL.PLAN_DATE,WSRL.LOCK_SEQUENCE 
                                      FROM WF_RUN_STAGE_RES_LIST  WSRL INNER JOIN WF_RUN_STAGE_STATUS WRSS ON WRSS.RUN_ID = WSRL.RUN_ID WHERE WSRL.RUN_ID=" + iRunIdOld;
                                    // Second statement: the CC users of the source run, limited to
                                    // stages whose STATUS is 0. Its rows are read later as
                                    // dsRun.Tables[1].
                                    saSQL[1] = "*, SELECT STAGE_ID,LOGIN_NAME FROM WF_RUN_STAGE_CC_RES_LIST WHERE RUN_ID=" + iRunIdOld + " AND STAGE_ID IN(SELECT STAGE_ID \r\n                                      FROM WF_RUN_STAGE_STATUS WHERE RUN_ID=" + iRunIdOld + " AND STATUS =0)";
                                    iRetVal = oTools.GetData(oTools.Native, saSQL, ref dsRun, ref rsErr);
                                    if (iRetVal > 0 && dsRun != null && dsRun.Tables.Count > 0 && dsRun.Tables[0].Rows.Count > 0)
                                    {
                                        // Reset for each task so that a checklist stage found for
                                        // an earlier task cannot match this one.
                                        iStageType = -1;
                                        drCheckListRes = dsRun.Tables[0].Select("STAGE_TYPE = " + (int)NucleusEnumerators.WorkFlow.StageType.CheckList);
                                        if (drCheckListRes != null && drCheckListRes.Length > 0)
                                            int.TryParse(drCheckListRes[0]["STAGE_ID"].ToString(), out iStageType);

                                        // ADMIN only counts as present if it appears on a
                                        // checklist-type stage.
                                        drCheckListRes = dsRun.Tables[0].Select("LOGIN_NAME = 'ADMIN' AND STAGE_TYPE = " + (int)NucleusEnumerators.WorkFlow.StageType.CheckList);
                                        bIsAdmin = drCheckListRes != null && drCheckListRes.Length > 0;

                                        // drCheckListRes is reused here. From now on it holds the
                                        // STATUS 0 rows, which become the regular users to re-add
                                        // on the new run.
                                        drCheckListRes = dsRun.Tables[0].Select("STATUS = 0");
                                        if (drCheckListRes != null && drCheckListRes.Length > 0)
                                            int.TryParse(drCheckListRes[0]["STAGE_ID"].ToString(), out iStageIdCur);

                                        // The current stage is already the checklist stage, so
                                        // there is nothing to bypass for this task; the loop
                                        // moves on to the next input row.
                                        if (iStageType == iStageIdCur)
                                            continue;

                                        // Merging the STATUS 0 rows into an empty DataSet gives
                                        // them their own table. The loop below reads that table
                                        // for users per stage.
                                        DataSet dsUser = new DataSet();
                                        dsUser.Merge(drCheckListRes);


                                        // ADMIN is added as a regular resource on the checklist
                                        // stage of the new run through CurrentStage_Bypass. The
                                        // routing this creates is looked up further down.
                                        if (!bIsAdmin)
                                        {

                                            dsWorkflow_Routing = dsSchemaWorkflow_Routing.Copy();

                                            drNewRow = dsWorkflow_Routing.Tables["INPUT_MAIN"].NewRow();
                                            // Every input row built in this method uses PROCESS_ID
                                            // 1, which ties the main, stage and resource rows of
                                            // one request together.
                                            drNewRow["PROCESS_ID"] = 1;
                                            drNewRow["RUN_ID"] = iRunIdNew;
                                            drNewRow["STAGE_ID"] = iStageType;
                                            drNewRow["ROUTING_COMMENTS"] = "This user is added for Bypass to the current stage in case of 'Paste Special'.";
                                            dsWorkflow_Routing.Tables["INPUT_MAIN"].Rows.Add(drNewRow);

                                            drNewRow = dsWorkflow_Routing.Tables["INPUT_RESOURCES"].NewRow();
                                            drNewRow["PROCESS_ID"] = 1;
                                            drNewRow["LOGIN_NAME"] = "ADMIN";
                                            drNewRow["RESOURCE_TYPE"] = (int)NucleusEnumerators.WorkFlow.ResourceType.Regular;
                                            drNewRow["ADD_UPDATE_DELETE_REOPEN"] = (int)NucleusEnumerators.WorkFlow.ChangeType.Add;
                                            dsWorkflow_Routing.Tables["INPUT_RESOURCES"].Rows.Add(drNewRow);
                                            // Marks the added rows as Unchanged before they are
                                            // handed to WFProcess.
                                            dsWorkflow_Routing.AcceptChanges();

                                            iRetFlow = NucleusEnumerators.ReturnCode_Nucleus.failed;
                                            iRetFlow = ocWorkFlow.WFProcess(NucleusEnumerators.WorkFlow.Operations.CurrentStage_Bypass, ref dsWorkflow_Routing, ref paPrimaryKey);
                                            if (iRetFlow == NucleusEnumerators.ReturnCode_Nucleus.failed)
                                            {
                                                // On a failed bypass the key is cleared and the task
                                                // is dropped without its users being copied. The
                                                // return value does not reflect this.
                                                paPrimaryKey = null;
                                                continue;
                                            }
                                        }

                                        // A fresh, empty copy is taken up front so that the
                                        // GetWorkFlow call below always has a request, even when
                                        // no routing is found.
                                        dsSchemaGetWorkflow = dsSchemaWorkflow.Copy();
                                        // Apply users to next stage
                                        saSQL[0] = "*, SELECT ROUTING_ID,ROUTING_SUB_ID FROM WF_RUN_ROUTING_HISTORY WHERE RUN_ID=" + iRunIdNew + " AND SENT_TO='ADMIN' AND ROUTE_SUB_TYPE=" + (int)NucleusEnumerators.WorkFlow.RoutingAction.RoutingAction_NotifyBy_Bypass + " AND STATUS=0";
                                        iRetVal = oTools.GetData(oTools.Native, saSQL, ref dsRunHistory, ref rsErr);
                                        if (iRetVal > 0 && dsRunHistory != null && dsRunHistory.Tables.Count > 0 && dsRunHistory.Tables[0].Rows.Count > 0)
                                        {
                                            // Only the first matching routing is used. Its ids
                                            // tell GetWorkFlow which routing to continue from.
                                            int.TryParse(dsRunHistory.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRoutingID);
                                            int.TryParse(dsRunHistory.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString(), out iRoutingSubID);

                                            dsSchemaGetWorkflow = dsSchemaWorkflow.Copy();

                                            drNewRow = dsSchemaGetWorkflow.Tables["INPUT_MAIN"].NewRow();
                                            drNewRow["PROCESS_ID"] = 1;
                                            drNewRow["RUN_ID"] = iRunIdNew;
                                            drNewRow["ROUTING_ID"] = iRoutingID;
                                            drNewRow["ROUTING_SUB_ID"] = iRoutingSubID;
                                            dsSchemaGetWorkflow.Tables["INPUT_MAIN"].Rows.Add(drNewRow);

                                            // ToTable with distinct set to true gives one row per
                                            // STAGE_ID. For example, the users (5, u1), (5, u2)
                                            // and (7, u3) produce stages 5 and 7, and each stage
                                            // gets one INPUT_STAGES row.
                                            DataTable dt = new DataView(dsUser.Tables[0]).ToTable(true, new string[] { "STAGE_ID" });
                                            if (dt != null && dt.Rows.Count > 0)
                                            {
                                                foreach (DataRow drCur in dt.Rows)
                                                {
                                                    // iStageIdCur is reused as the loop stage. After the
                                                    // loop it holds the last stage handled.
                                                    int.TryParse(drCur["STAGE_ID"].ToString(), out iStageIdCur);

                                                    drNewRow = dsSchemaGetWorkflow.Tables["INPUT_STAGES"].NewRow();
                                                    drNewRow["PROCESS_ID"] = 1;
                                                    drNewRow["STAGE_ID"] = iStageIdCur;
                                                    // Fixed routing texts. They are the same for every
                                                    // stage and every task.
                                                    drNewRow["TASK_FOR_NEXT_STAGE"] = "Send for action.";
                                                    drNewRow["TASK_FOR_NEXT_STAGE_CC_USER"] = "For your information.";
                                                    drNewRow["ROUTING_COMMENTS"] = "Send for action.";
                                                    dsSchemaGetWorkflow.Tables["INPUT_STAGES"].Rows.Add(drNewRow);

                                                    if (dsUser.Tables[0] != null && dsUser.Tables[0].Rows.Count > 0)
                                                    {
                                                        // Regular users of this stage are taken from the
                                                        // STATUS 0 rows and keep their source SEQUENCE.
                                                        drCheckListResCC = dsUser.Tables[0].Select("STAGE_ID=" + iStageIdCur);
                                                        if (drCheckListResCC.Length > 0)
                                                        {
                                                            for (int i = 0; i < drCheckListResCC.Length; i++)
                                                            {
                                                                drNewRow = dsSchemaGetWorkflow.Tables["INPUT_RESOURCES"].NewRow();
                                                                drNewRow["PROCESS_ID"] = 1;
                                                                drNewRow["STAGE_ID"] = iStageIdCur;
                                                                drNewRow["LOGIN_NAME"] = drCheckListResCC[i]["LOGIN_NAME"].ToString().Trim();
                                                                drNewRow["RESOURCE_TYPE"] = (int)NucleusEnumerators.WorkFlow.ResourceType.Regular;
                                                                drNewRow["SEQUENCE"] = drCheckListResCC[i]["SEQUENCE"];
                                                                DateTime dtPlan;
                                                                // PLAN_DATE is set only when the source value parses
                                                                // as a date. An empty or DBNull value leaves the
                                                                // column unset.
                                                                if (DateTime.TryParse(drCheckListResCC[i]["PLAN_DATE"].ToString(), out dtPlan))
                                                                    drNewRow["PLAN_DATE"] = dtPlan;
                                                                dsSchemaGetWorkflow.Tables["INPUT_RESOURCES"].Rows.Add(drNewRow);
                                                            }
                                                        }
                                                    }
                                                    // CC users for the same stage come from the second
                                                    // query. They are added as CC resources, without a
                                                    // sequence or plan date.
                                                    if (dsRun.Tables[1] != null && dsRun.Tables[1].Rows.Count > 0)
                                                    {
                                                        drCheckListResCC = dsRun.Tables[1].Select("STAGE_ID=" + iStageIdCur);
                                                        if (drCheckListResCC.Length > 0)
                                                        {
                                                            for (int i = 0; i < drCheckListResCC.Length; i++)
                                                            {
                                                                drNewRow = dsSchemaGetWorkflow.Tables["INPUT_RESOURCES"].NewRow();
                                                                drNewRow["PROCESS_ID"] = 1;
                                                                drNewRow["STAGE_ID"] = iStageIdCur;
                                                                drNewRow["LOGIN_NAME"] = drCheckListResCC[i]["LOGIN_NAME"].ToString().Trim();
                                                                drNewRow["RESOURCE_TYPE"] = (int)NucleusEnumerators.WorkFlow.ResourceType.CC;
                                                                dsSchemaGetWorkflow.Tables["INPUT_RESOURCES"].Rows.Add(drNewRow);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // This runs even when no bypass routing was found. In that
                                        // case an empty copy of the workflow schema is sent.
                                        iRetFlow = NucleusEnumerators.ReturnCode_Nucleus.failed;
                                        // The outcome of this call only clears paPrimaryKey on
                                        // failure. The method's return value still comes from the
                                        // last GetData.
                                        iRetFlow = oDocWorkFlow.WFProcess(NucleusEnumerators.WorkFlow.Operations.GetWorkFlow, ref dsSchemaGetWorkflow, ref paPrimaryKey);
                                        if (iRetFlow == NucleusEnumerators.ReturnCode_Nucleus.failed)
                                        {
                                            paPrimaryKey = null;
                                        }
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
            }
            // Any exception above lands in the empty catch, so the caller gets the last GetData
            // result even when processing stopped part way.
            return iRetVal;
        }

        /// <summary>
        /// Copies tasks of one WBS to a clipboard file. It fetches their details in a single
        /// filtered GetWBSDetails call, requires every row to be on the same TASK_LEVEL, stamps a
        /// TASK_OPERATION column, and writes the table with its schema. It returns 1 on success and
        /// -1 on any failure.
        /// </summary>
        public int CopyTask(DataSet oDsCopiedRows, string sClipBoardFileName, int iWBS_ID, int iTaskOperation, ref string sErr)
        {
            Nucleus_GateWay.cWorkBreakdownStructure rcGetTask = new cWorkBreakdownStructure(ref oTools);
            try
            {
                // Both columns are required on the first table. Missing columns return -1 without
                // setting sErr, and a DataSet with no tables throws into the catch below.
                if (!oDsCopiedRows.Tables[0].Columns.Contains("TASK_ID") || !oDsCopiedRows.Tables[0].Columns.Contains("WBS_ID"))
                    return -1;

                if (rcGetTask == null)
                    rcGetTask = new cWorkBreakdownStructure(ref oTools);

                DataSet dsFilters = new DataSet();
                DataSet dsTaskDet = new DataSet();
                string sSelCols = string.Empty;
                string sSelectedIDs = string.Empty;

                #region Add filter condition to fetch selected TASKS at once
                // The filter schema supplies the INPUT_MAIN table that carries the IN condition.
                if (rcGetTask.GetSchemaWBSFilter(ref dsFilters, ref sErr) != NucleusEnumerators.ReturnCode_Nucleus.success)
                {
                    throw new Exception(sErr);
                }

                // Builds a comma list of the selected ids. For example, rows with TASK_ID 12, 15
                // and 20 give "12,15,20".
                foreach (DataRow drCur in oDsCopiedRows.Tables[0].Rows)
                {
                    if (sSelectedIDs.Length > 0)
                        sSelectedIDs += ",";
                    sSelectedIDs += drCur["TASK_ID"].ToString();
                }

                // With no copied rows the filter stays empty and no IN condition is sent.
                if (sSelectedIDs.Length > 0)
                {
                    DataRow dr = dsFilters.Tables["INPUT_MAIN"].NewRow();
                    dr["CONDITION"] = (int)NucleusEnumerators.WorkbreakdownStructure.WBSFilter_Condition.IN;
                    dr["VALUE"] = sSelectedIDs;
                    dsFilters.Tables["INPUT_MAIN"].Rows.Add(dr);
                    dsFilters.AcceptChanges();
                }
                #endregion

                // The list is split on commas only, so the last two names keep their leading
                // spaces.
                sSelCols = "TASK_ID,WBS_ID,TASK_REVNO,TASK_NAME,STATUS,TASK_LEVEL,SLNO, GENEALOGY_STRING,   DOC_GENEALOGY_STRING";
                int iRetVal = (int)rcGetTask.GetWBSDetails(iWBS_ID, sSelCols.Split(",".ToCharArray()), false, ref dsTaskDet, ref sErr, dsFilters, null);

                // Any result of zero or below counts as failure, and the message in sErr becomes
                // the exception text.
                if (iRetVal <= 0)
                    throw new Exception(sErr);

                if (dsTaskDet == null || dsTaskDet.Tables.Count == 0 || dsTaskDet.Tables[0].Rows.Count == 0)
                {
                    sErr = "Failed to retrieve task details.";
                    return -1;
                }

                // Reassigning the parameter only changes the local reference. The caller's DataSet
                // is not altered.
                oDsCopiedRows = new DataSet();
                // The result must contain a table named TASKS. It is copied because a DataTable
                // can belong to only one DataSet.
                oDsCopiedRows.Tables.Add(dsTaskDet.Tables["TASKS"].Copy());
                dsTaskDet = null;

                // Counts the rows that share the first row's level. For example, the levels 2, 2,
                // 3 give 2 matches against 3 rows, so the copy is refused.
                DataRow[] drTestLevel = oDsCopiedRows.Tables[0].Select("TASK_LEVEL=" + oDsCopiedRows.Tables[0].Rows[0]["TASK_LEVEL"].ToString());
                if (drTestLevel.Length != oDsCopiedRows.Tables[0].Rows.Count)
                {
                    throw new Exception("The selected tasks should be from the same level to be copied.");
                }

                if (oDsCopiedRows.Tables[0].Columns.Contains("TASK_OPERATION"))
                {
                    oDsCopiedRows.Tables[0].Columns.Remove("TASK_OPERATION");
                }
                // Any existing TASK_OPERATION column is dropped and replaced by an expression
                // column. Its expression is the operation number as text, so every row evaluates
                // to that number.
                oDsCopiedRows.Tables[0].Columns.Add("TASK_OPERATION", System.Type.GetType("System.Int32"), iTaskOperation.ToString());

                // The clipboard folder is created if it is absent, before writing.
                if (!Directory.Exists(Path.GetDirectoryName(sClipBoardFileName)))
                    Directory.CreateDirectory(Path.GetDirectoryName(sClipBoardFileName));

                // WriteSchema stores the column types together with the data, so a reader gets
                // typed columns back.
                oDsCopiedRows.WriteXml(sClipBoardFileName, XmlWriteMode.WriteSchema);

                return 1;
            }
            catch (Exception Ex)
            {
                try
                {
                    // Failures while logging are ignored. Unlike the other overload, sErr is not
                    // set here, so it keeps whatever a called method left in it.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message.ToString(), "CopyTask", "WBSTools", "WorkBreakdown");
                }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// Copies the selected tasks and the WBS's resource durations to two clipboard XML files.
        /// Along the way it may ask the user to confirm when some child rows cannot be viewed,
        /// loads rule sets, checks view rights, and may ask whether to continue without resources.
        /// It returns 1 when done or when there is nothing to write, and -1 on refusal, cancel or
        /// error.
        /// </summary>
        public int CopyTask(DataSet oDsCopiedRows, string sClipBoardFileName, string sClipBoardFileName_Resource, int iTaskOperation, ref string sErr)
        {
            int iCopyWbsId = -1;
            string sCopyTaskIDs = "";
            string sCopyTasksGenoID = "";
            bool bCanViewAllChild = false;
            DataTable dtViewLocation = new DataTable();
            DataSet dsTaskDetails = new DataSet();
            DataSet dsChecklistNames = new DataSet();
            DataSet dsDirectoryIndicesDTLS = new DataSet();
            DataSet dsResources = new DataSet();
            DataSet dsRules = new DataSet();

            try
            {
                // Get the selected task records
                GetTaskList(ref dsTaskDetails, oDsCopiedRows);

                // check if the selected tasks are from same level
                if (!IsSelectionFromSameLevel(dsTaskDetails.Tables[0]))
                    throw new Exception("The selected tasks should be from the same level to be copied");

                // dsTaskDetails is read again after this call. Its first table supplies the
                // WBS_ID, the task ids and the flags used below.
                GetWbsTaskList(ref dsTaskDetails, ref dsDirectoryIndicesDTLS, ref dtViewLocation, 0);

                if (dsTaskDetails != null && dsTaskDetails.Tables.Count > 0 && dsTaskDetails.Tables[0].Rows.Count > 0)
                {
                    // The WBS_ID of the first row decides which WBS the resources are read from,
                    // for the whole selection.
                    int.TryParse(dsTaskDetails.Tables[0].Rows[0]["WBS_ID"].ToString(), out iCopyWbsId);

                    // Accumulate TASK_IDs and its geno keys
                    foreach (DataRow dr in dsTaskDetails.Tables[0].Rows)
                    {
                        // Each geno key is wrapped in # marks so that IndexOf matches whole keys
                        // only. For example, the keys 4, 14, 4 give "#4#,#14#", and the marks are
                        // stripped later to give "4,14"; without them, "4" would already match
                        // inside "14".
                        if (sCopyTaskIDs == "")
                        {
                            sCopyTaskIDs += dr["TASK_ID"].ToString();
                            sCopyTasksGenoID += "#" + dr["GENO_KEY"].ToString() + "#";
                        }
                        else
                        {
                            sCopyTaskIDs += "," + dr["TASK_ID"].ToString();

                            if (sCopyTasksGenoID.IndexOf("#" + dr["GENO_KEY"].ToString() + "#") == -1)
                            {
                                if (sCopyTasksGenoID != "")
                                    sCopyTasksGenoID += ",";
                                sCopyTasksGenoID += "#" + dr["GENO_KEY"].ToString() + "#";
                            }
                        }

                        // If a task's child is a directory and user do not have access then we should create a view location for the same
                        if (dr["CANT_VIEW_ALL_CHILD"].ToString() != null && Convert.ToInt32(dr["CANT_VIEW_ALL_CHILD"].ToString()) != 0)
                        {
                            bCanViewAllChild = true;
                        }
                    }

                    // Confirm for copy
                    if (bCanViewAllChild)
                    {
                        if (System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_4913") + MsgManager.GetMessage("M_17233"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return -1;
                    }

                    // Get Rule Sets of the selected task record
                    if (GetTaskRuleSets(sCopyTaskIDs, ref sErr) != 1)
                        throw new Exception(sErr);

                    // generate string lisf geno keys
                    sCopyTasksGenoID = sCopyTasksGenoID.Replace("#", "");

                    // Cleared so that a message from an earlier step does not travel out with a
                    // later return.
                    sErr = string.Empty;

                    WSecurity.CSecurity ocSecurity = new WSecurity.CSecurity(ref oTools);
                    bool bReturn = false;

                    dsRules = new DataSet();
                    // The security check works on a copy. Renaming and dropping columns here
                    // leaves dsTaskDetails whole for the XML file.
                    dsRules.Tables.Add(dsTaskDetails.Tables[0].Copy());

                    #region Change columns for Object Rights Security

                    // After this rename, the loop below drops every column except OBJECT_ID,
                    // TASK_NAME and GENEALOGY_STRING. TASK_ID no longer exists in the copy, so
                    // Contains is false for it.
                    dsRules.Tables[0].Columns["TASK_ID"].ColumnName = "OBJECT_ID";

                    foreach (DataColumn dcCur in dsTaskDetails.Tables[0].Columns)
                    {
                        if ((dcCur.ColumnName == "TASK_ID") || (dcCur.ColumnName == "TASK_NAME") ||
                            (dcCur.ColumnName == "GENEALOGY_STRING"))
                        {
                            continue;
                        }
                        else if (dsRules.Tables[0].Columns.Contains(dcCur.ToString()))
                            dsRules.Tables[0].Columns.Remove(dcCur.ToString());
                    }
                    #endregion Change columns for Object Rights Security


                    //Validate Security - For Class and ObjectRights
                    bReturn = ocSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.WBS, ref dsRules, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ExportFullcontrol);
                    // A failed check stops the copy only when some rows come back marked NoRights.
                    // Otherwise the copy goes on.
                    if (!bReturn)
                    {
                        //Get Error Details
                        if (dsRules != null && dsRules.Tables.Count > 0 && dsRules.Tables[0].Rows.Count > 0 && dsRules.Tables[0].Columns.Contains("OBJECT_PERMISSION"))
                        {
                            // GetHashCode on the enum value gives its integer value, which is what
                            // the filter compares against.
                            DataRow[] drErrDetails = dsRules.Tables[0].Select("OBJECT_PERMISSION=" + WSecurity.CSecurity.objClass_HasRights.NoRights.GetHashCode());
                            if (drErrDetails.Length > 0)
                            {
                                dsChecklistNames = new DataSet();
                                // The denied rows are merged into their own DataSet, which is the
                                // form ShowErrorDetails takes.
                                dsChecklistNames.Merge(drErrDetails);
                                ShowErrorDetails(dsChecklistNames, "You do not have the View permission on the selected task(s). Please contact your Administrator. ");
                                return -1; 
                            }
                        }
                    }

                    #region resources
                    try
                    {
                        // GetTaskResources throws on failure. The user may choose Yes and
                        // continue, in which case the resource file is written from whatever
                        // dsResources holds.
                        GetTaskResources(iCopyWbsId, ref dsResources);
                    }
                    catch (Exception ex)
                    {
                        if (System.Windows.Forms.MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_742"), 2100243, false) + "\n\n" + ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.No)
                            return -1;
                    }

                    #endregion resources

                    // XML format for the tasks
                    if (!Directory.Exists(Path.GetDirectoryName(sClipBoardFileName)))
                        Directory.CreateDirectory(Path.GetDirectoryName(sClipBoardFileName));                  

                    // Unlike the other overload, this is a plain column with a default value. A
                    // TASK_OPERATION column that is already present keeps its own values.
                    if (!dsTaskDetails.Tables[0].Columns.Contains("TASK_OPERATION"))
                    {
                        DataColumn newColumn = new DataColumn("TASK_OPERATION", Type.GetType("System.Int32"));
                        newColumn.DefaultValue = iTaskOperation;
                        dsTaskDetails.Tables[0].Columns.Add(newColumn);
                    }

                    // Only the task file's folder is created above. The resource file goes to its
                    // own path as given.
                    dsTaskDetails.WriteXml(sClipBoardFileName, XmlWriteMode.WriteSchema);
                    dsResources.WriteXml(sClipBoardFileName_Resource, XmlWriteMode.WriteSchema);
                }
                // Also returned when no task rows came back, in which case no file is written.
                return 1;
            }
            catch (Exception Ex)
            {
                // Unlike the first overload, the exception text is passed back to the caller
                // through sErr.
                sErr = Ex.Message.ToString();
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message.ToString(), "CopyTask", "WBSTools", "WorkBreakdown");
                }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// Reads the resource-duration rows of every task in the given WBS, not only of the
        /// selected ones. Each row gets a constant ROW_STATUS of 'O' and a TASK_REVNO of '0'. Any
        /// result other than success throws, with GetData's error text appended.
        /// </summary>
        public void GetTaskResources(int iWbsId, ref DataSet oDsResources)
        {
            int iRetVal = -1;
            string rsErr = "";
            string[] saSQL = new string[1];

            saSQL[0] = "*, SELECT WBS_TASK_RESOURCE_DUR.TASK_ID, WBS_TASK_RESOURCE_DUR.LOGIN_NAME,  WBS_TASK_RESOURCE_DUR.DURATION, WBS_TASK_RESOURCE_DUR.LAST_EDITED_BY,  WBS_TASK_RESOURCE_DUR.LAST_EDITED_ON, 'O' AS ROW_STATUS,GROUP_CODE ,'0' as TASK_REVNO " +
                            " FROM WBS_DETAILS INNER JOIN WBS_TASK_RESOURCE_DUR ON  WBS_DETAILS.TASK_ID = WBS_TASK_RESOURCE_DUR.TASK_ID " +
                            " WHERE WBS_DETAILS.WBS_ID=" + iWbsId;

            iRetVal = oTools.GetData(oTools.Native, saSQL, ref oDsResources, ref rsErr);

            if (iRetVal != (int)NucleusEnumerators.ReturnCode_Nucleus.success)
                throw new Exception(oTools.GetMessage("Failed to get resource list.", 2100247, true) + "\n\n" + rsErr);
        }


        /// <summary>
        /// Opens a workflow view for exactly one non-summary task under an order. Checks run in
        /// this order: order id, selection count, single selection, non-summary, and each failure
        /// shows its own message. An existing task run is shown directly, a task without a run may
        /// get the preview dialog, and an attached document with its own run takes precedence
        /// afterwards.
        /// </summary>
        public void ValidateAndShowWorkFlow(DataSet oDsCopiedRows, int iOrderId, int iSelectionCount)
        {
            int iTeamID = -1;
            int iStatus = -1;
            int iObjectID = -1;
            int iIsSummary = -1;
            bool isWorkFlowApplicable = false;
            string sErr = string.Empty;
            string sRoutComment = string.Empty;
            DataTable dtCopyTasks = null;
            DataSet dsCopyTask = new DataSet();
            Workflow.cWorkFlow workFlow = new Workflow.cWorkFlow(ref oTools);
            WBSFunctions ocWBSFunctions = null;
            string[] saSQL = new string[1];
            int iRetVal = 0;
            DataSet dsDoc = new DataSet();
            Workflow.CommonSearch ocCommonSearch = new Workflow.CommonSearch(ref oTools);
            int iReturn = -1;

            try
            {
                if (ocWBSFunctions == null)
                    ocWBSFunctions = new WBSFunctions(ref oTools);

                GetTaskList(ref dsCopyTask, oDsCopiedRows);

                if (dsCopyTask != null && dsCopyTask.Tables.Count > 0 && dsCopyTask.Tables[0].Rows.Count > 0)
                {
                    // Only the first row is read, because the checks below allow only a single
                    // selection.
                    int.TryParse(dsCopyTask.Tables[0].Rows[0]["STATUS"].ToString(), out iStatus);
                    int.TryParse(dsCopyTask.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iTeamID);
                    int.TryParse(dsCopyTask.Tables[0].Rows[0]["IS_SUMMARY"].ToString(), out iIsSummary);
                    int.TryParse(dsCopyTask.Tables[0].Rows[0]["TASK_ID"].ToString(), out iObjectID);

                    if (iOrderId > 0)
                    {
                        if (iSelectionCount > 0)
                        {
                            if (iSelectionCount == 1)
                            {
                                if (iIsSummary == 0)
                                {
                                    try
                                    {
                                        Cursor.Current = Cursors.WaitCursor;
                                        // Any result other than 1 is treated as the task having no
                                        // workflow run yet.
                                        if (ocWBSFunctions.HasWorkflow(iObjectID, false) != 1)
                                        {
                                            // For example, team 5 with status 0 opens the preview.
                                            // Team 1 marks the workflow as not applicable. Team 5
                                            // with any other status sets nothing, so the
                                            // not-applicable message appears at the end.
                                            if (iTeamID > 1 && (iStatus == 0 || iStatus == (int)NucleusEnumerators.WorkbreakdownStructure.WorkPackageStatus.Released))
                                            {
                                                ShowWF_ProjectFilter(iObjectID, iTeamID, iOrderId);
                                                isWorkFlowApplicable = true;
                                            }
                                            else if (iTeamID == 1 && (iStatus == 0 || iStatus == (int)NucleusEnumerators.WorkbreakdownStructure.WorkPackageStatus.Released))
                                            {
                                                isWorkFlowApplicable = false;
                                            }
                                        }
                                        else
                                        {
                                            ocWBSFunctions.ShowWorkflow(iObjectID, "TSK");
                                            isWorkFlowApplicable = true;
                                        }
                                        // Finds attached document objects of this task that have
                                        // DOC workflow runs. DISTINCT covers the team and the
                                        // object together, so one document with runs in two teams
                                        // gives two rows.
                                        saSQL[0] = "*, SELECT DISTINCT WF_TEAM_ID,WBSO.OBJECT_ID " +
                                       " FROM WBS_OBJECTS WBSO " +
                                       " INNER JOIN WF_RUN ON WF_RUN.OBJECT_ID=WBSO.OBJECT_ID AND " +
                                       " WF_RUN.OBJECT_TYPE='DOC' WHERE WBSO.TASK_ID = " + iObjectID + " AND WBSO.OBJECT_TYPE = " +
                                       (int)WBSFunctions.WBSObjectType.Document + " AND WBSO.LINK_TYPE=" + (int)NucleusEnumerators.WorkbreakdownStructure.LinkType.Attachment + " ";
                                        // The return value is not checked. Only the rows in dsDoc
                                        // decide what happens next.
                                        iRetVal = oTools.GetData(oTools.Native, saSQL, ref dsDoc, ref sErr);
                                        if (dsDoc != null && dsDoc.Tables.Count > 0 && dsDoc.Tables[0].Rows.Count > 0)
                                        {
                                            if (dsDoc.Tables[0].Rows.Count == 1)
                                            {
                                                ocCommonSearch.sObj = "link";
                                                // sObj is set to "link" before the call. A single
                                                // document opens on its run panel.
                                                iReturn = ocCommonSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.ShowWorkFlowRunPanel, oTools.ConvertToInt(dsDoc.Tables[0].Rows[0]["OBJECT_ID"].ToString()), "DOC", ref sErr);
                                                // A -1 result with an empty sErr shows nothing. If
                                                // sErr equals the text of one specific message, a
                                                // different message is shown in its place.
                                                if (iReturn == -1)
                                                {
                                                    if (!sErr.Equals(string.Empty))
                                                    {
                                                        string sMsg = string.Empty;
                                                        sMsg = MsgManager.GetMessage("M_7148");
                                                        if (sErr.Equals(sMsg))
                                                        {
                                                            MessageBox.Show(MsgManager.GetMessage("M_4093"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                        }
                                                    }
                                                }
                                                // Returning here skips the not-applicable message,
                                                // even when the task's own workflow was not shown.
                                                return;
                                            }
                                            else if (dsDoc.Tables[0].Rows.Count > 1)
                                            {
                                                // With several linked documents the user is only
                                                // informed. No workflow is opened.
                                                MessageBox.Show(MsgManager.GetMessage("M_17220"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                return;
                                            }
                                        }
                                        // Reached only when no linked document was found.
                                        if (!isWorkFlowApplicable)
                                            MessageBox.Show(MsgManager.GetMessage("M_4099"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                    catch { }
                                }
                                else
                                    MessageBox.Show(MsgManager.GetMessage("M_3463"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                                MessageBox.Show(MsgManager.GetMessage("M_3328"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                            MessageBox.Show(MsgManager.GetMessage("M_3244"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                        MessageBox.Show(MsgManager.GetMessage("M_4071"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message.ToString(), "ValidateAndShowWorkFlow", "WBSTools", "WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                dtCopyTasks = null;
            }
        }
        /// <summary>
        /// Shows the workflow preview modally for a task that has no run yet. RunID and RoutingID
        /// are -1, and an empty DataSet is given as WSDetails. The properties are assigned first,
        /// then HandleLoad, HideButtons, ShowOptions and DockControl run in that order. ShowDialog
        /// blocks until the form is closed.
        /// </summary>
        private void ShowWF_ProjectFilter(int iTaskid, int iWfTeamID, int iOrderId)
        {

            frmWorklfowPreview wf = null;

            try
            {
                wf = new frmWorklfowPreview(ref oTools);
                wf.WFTeamId = iWfTeamID;
                wf.RunID = -1;
                wf.RoutingID = -1;
                wf.ObjectId = iTaskid;
                wf.ObjectType = "TSK";
                wf.ProjectID = iOrderId;
                System.Data.DataSet ods = new DataSet();
                wf.WSDetails = ods;

                wf.FormCalledFrom = 1;
                wf.HandleLoad();
                wf.HideButtons();
                wf.ShowOptions();
                wf.DockControl();
                wf.Dock = DockStyle.Fill;
                ((System.Windows.Forms.Form)wf).FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                wf.BringToFront();
                wf.ShowDialog();
            }
            catch (Exception Ex)
            {
                try
                {
                    // Errors are logged and swallowed, so the caller continues as though the
                    // dialog had closed normally.
                    oTools.ErrorLog(Ex.Message, Ex.ToString(), "DeleteTask", "frmWBSMain", "WBS");
                }
                catch (Exception) { }
            }
            finally
            {
                wf = null;
            }
        }
        #endregion
    }
}
