using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Shared;
using ModuleKit;

namespace Workflow
{
    /// <summary>Where a workflow window is opened from (CommonSearch.ICalledFrom).</summary>
    public enum CalledFrom
    {
        None = 0,
        WBS = 1
    }

    /// <summary>
    /// The workflow runs of objects (tasks "TSK", documents "DOC", parts "PRT", BOMs "BOM", MOM items).
    /// A run (WF_RUN) follows the stages of its workflow team (WF_TEAM_STAGE_DET, ordered by SL_NO). The
    /// stage a run is at is a WF_RUN_STAGE_STATUS row (ROUTING_ID); the users it waits on are the open
    /// (STATUS 0) WF_RUN_ROUTING_HISTORY rows of that routing id, one ROUTING_SUB_ID per user.
    /// </summary>
    public partial class cWorkFlow
    {
        #region Enumerations

        /// <summary>Tab or view a workflow window opens on.</summary>
        public enum DefaultWorkflowTab
        {
            ROUTE = 0, Send = 1, Inbox_c = 2, MyWorkList = 3, Current_Stage = 4, TRANSACTIONLOG = 5, Quick = 6,
            RouteOptions = 7, optRouteOption = 8, Sequence = 9, ShowWorkFlowRunPanel = 10, Tasks = 11
        }

        /// <summary>How an object is sent on. Send is the normal route and Forward the next (the task window routes with Normal and forwards with NEXT).</summary>
        public enum SendOption
        {
            Normal = 0, Send = Normal, Route = 2, NEXT = 3, Forward = NEXT, SendForward = 5, SendACopy = 6, TaskWS = 7
        }

        /// <summary>Which buttons the routing window shows.</summary>
        public enum SendUIOption
        {
            UI = 0, Run = 1, WithButton = 2, WBS = 3, DefaultRouteUI = 4, NotificationRouteUI = 5
        }

        /// <summary>Position of a user in the sequence of a stage.</summary>
        public enum SequenceStatus
        {
            NotLastUser = 0, LastUser = 1, LastUserName = 2, LastElementOfCurrentSequence = 3
        }

        /// <summary>Guided (1) or unguided (0) run (WF_RUN.GUIDED_UNGUIDED).</summary>
        public enum WorkflowType
        {
            UnGuided = 0, Guided = 1
        }

        /// <summary>Caller of the workflow preview (frmWorklfowPreview.FormCalledFrom).</summary>
        public enum WFCalledFrom
        {
            Workspace = 0, Task = 1, Custom = 2
        }

        /// <summary>Return codes of the routing calls: 1 success, 2 success after a send, -1 failure, -2 some objects failed, -3 cancelled (as NucleusEnumerators.BulkRouteRetCode).</summary>
        public enum eRetCodes
        {
            Success = 1, Failure = -1, Errors = -2, Cancel = -3
        }

        #endregion

        #region Fields and properties

        private Tools oTools;

        /// <summary>Set when the WBS window asks (GetWorkFlowDetails keeps only the tasks in the user's workspace).</summary>
        public bool CalledFromWBSMain { get; set; }

        /// <summary>Answer of the last "apply to all" question (-1 = not asked).</summary>
        public int iMessageboxResult { get; set; } = -1;

        /// <summary>Project of the objects being reassigned.</summary>
        public int iOrdr_Id { get; set; } = -1;

        /// <summary>Creates the workflow object on the shared Tools.</summary>
        public cWorkFlow(ref Tools oTools)
        {
            this.oTools = oTools;
        }

        #endregion

        #region Transactions

        /// <summary>Begins a transaction; <paramref name="bInternal"/> tells Commit/RollBack that this object began it.</summary>
        public int BeginTrans(ref bool bInternal, ref string sErr)
        {
            bInternal = oTools.DBTransaction("B", ref sErr) == 1;
            return bInternal ? 1 : -1;
        }

        /// <summary>Commits the transaction begun by BeginTrans.</summary>
        public int Commit(ref bool bInternal, ref string sErr)
        {
            if (!bInternal) return 1;
            bInternal = false;
            return oTools.DBTransaction("C", ref sErr) == 1 ? 1 : -1;
        }

        /// <summary>Rolls back the transaction begun by BeginTrans.</summary>
        public void RollBack(ref bool bInternal)
        {
            if (!bInternal) return;
            string sErr = string.Empty;
            bInternal = false;
            oTools.DBTransaction("R", ref sErr);
        }

        #endregion

        #region Reading runs

        /// <summary>The run of an object, or null.</summary>
        internal DataRow Run(string sObjectType, int iObjectId, ref string sErr)
        {
            DataTable oDt = Db.Table(oTools, ref sErr, "SELECT RUN_ID, WF_TEAM_ID, GUIDED_UNGUIDED, STATUS, ROUTING_SUB_ID, OBJECT_TYPE, OBJECT_ID FROM WF_RUN WHERE OBJECT_TYPE = {0} AND OBJECT_ID = {1} ORDER BY RUN_ID DESC", sObjectType, iObjectId);
            return oDt != null && oDt.Rows.Count > 0 ? oDt.Rows[0] : null;
        }

        /// <summary>Open routing rows of the given objects (all users, or only <paramref name="sLogin"/>).</summary>
        internal DataTable OpenRows(string sObjectType, IEnumerable<int> lstObjectIds, string sLogin, ref string sErr)
        {
            return Db.Table(oTools, ref sErr,
                "SELECT WR.OBJECT_TYPE, WR.OBJECT_ID, WR.WF_TEAM_ID, WR.GUIDED_UNGUIDED AS OBJECT_GUID_UNGUIDED, RH.RUN_ID, RH.ROUTING_ID, RH.ROUTING_SUB_ID, " +
                "RH.SENT_BY, RH.SENT_TO, RH.SENT_DATE, RH.FROM_STAGE_ID, RH.SENT_TO_STAGE_ID, RH.SEQUENCE, RH.ROUTING_COMMENTS, RH.DUE_DATE, RH.IS_READ, " +
                "WRSS.STAGE_ID, WRSS.STAGE_TYPE, WRSS.IS_HELD, SD.STAGE_NAME, SD.SL_NO, SD.PERCENTAGE " +
                "FROM WF_RUN WR INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID AND RH.STATUS = 0 " +
                "INNER JOIN WF_RUN_STAGE_STATUS WRSS ON WRSS.ROUTING_ID = RH.ROUTING_ID " +
                "LEFT JOIN WF_TEAM_STAGE_DET SD ON SD.WF_TEAM_ID = WR.WF_TEAM_ID AND SD.STAGE_ID = WRSS.STAGE_ID " +
                "WHERE WR.STATUS = 0 AND WR.OBJECT_TYPE = {0} AND WR.OBJECT_ID IN ({1})" + (sLogin == null ? "" : " AND RH.SENT_TO = {2}") +
                " ORDER BY RH.ROUTING_ID, RH.SEQUENCE, RH.ROUTING_SUB_ID",
                sObjectType, lstObjectIds, sLogin);
        }

        /// <summary>Stages of a workflow team in their order.</summary>
        internal DataTable TeamStages(int iWFTeamId, ref string sErr)
        {
            return Db.Table(oTools, ref sErr, "SELECT WF_TEAM_ID, STAGE_ID, STAGE_NAME, STAGE_TYPE, SL_NO, TIME_ALLOT, IS_COND, PERCENTAGE, IS_RECEIPT FROM WF_TEAM_STAGE_DET WHERE WF_TEAM_ID = {0} ORDER BY SL_NO, STAGE_ID", iWFTeamId);
        }

        /// <summary>
        /// Tells whether the object has a workflow run; <paramref name="iActiveFlag"/> is 1 while the run is active, 0 when it has ended.
        /// </summary>
        public int HasWorkFlow(int iObjectId, string sObjectType, ref bool bHasWorkFlow, ref int iActiveFlag, ref string sErr)
        {
            string sMsg = string.Empty;
            DataTable oDt = Db.Table(oTools, ref sMsg, "SELECT STATUS FROM WF_RUN WHERE OBJECT_TYPE = {0} AND OBJECT_ID = {1} ORDER BY RUN_ID DESC", sObjectType, iObjectId);
            if (oDt == null) { sErr = sMsg; return -1; }
            bHasWorkFlow = oDt.Rows.Count > 0;
            iActiveFlag = bHasWorkFlow && Db.ToInt(oDt.Rows[0]["STATUS"], 0) == 0 ? 1 : 0;
            return 1;
        }

        /// <summary>The runs of the objects whose ids are in column <paramref name="sIdColumn"/> of the rows (OBJECT_ID, RUN_ID, WF_TEAM_ID, STATUS, GUIDED_UNGUIDED).</summary>
        public int HasWorkFlow(DataSet dsObjects, string sIdColumn, string sObjectType, ref DataSet dsRuns, ref string sErr)
        {
            List<int> lstIds = Db.HasRows(dsObjects) && dsObjects.Tables[0].Columns.Contains(sIdColumn)
                ? dsObjects.Tables[0].AsEnumerable().Select(r => Db.Col(r, sIdColumn)).Where(i => i > 0).Distinct().ToList() : new List<int>();
            return Db.Fill(oTools, ref dsRuns, ref sErr, "SELECT OBJECT_ID, RUN_ID, WF_TEAM_ID, STATUS, GUIDED_UNGUIDED FROM WF_RUN WHERE OBJECT_TYPE = {0} AND OBJECT_ID IN ({1})", sObjectType, lstIds);
        }

        /// <summary>Whether the object has a run, whether it is guided, and the project (WBS) the task belongs to.</summary>
        public void HasWorkFlowIsGuidedWorkflow(int iObjectId, string sObjectType, ref bool bIsGuided, ref bool bIsWorkflowCreated, ref int iOrderId, ref string sErr)
        {
            DataRow oRun = Run(sObjectType, iObjectId, ref sErr);
            bIsWorkflowCreated = oRun != null;
            bIsGuided = oRun != null && Db.Col(oRun, "GUIDED_UNGUIDED", 0) == 1;
            if (sObjectType == "TSK")
            {
                iOrderId = Db.Int(oTools, iOrderId, "SELECT WH.ORDER_ID FROM WBS_DETAILS WD INNER JOIN WBS_HEADER WH ON WH.WBS_ID = WD.WBS_ID WHERE WD.TASK_ID = {0}", iObjectId);
            }
        }

        /// <summary>Run id of an object's workflow (0 when it has none).</summary>
        public int GetRunId(int iObjectId, string sObjectType, ref int iRunId, ref string sErr)
        {
            string sMsg = string.Empty;
            DataRow oRun = Run(sObjectType, iObjectId, ref sMsg);
            if (sMsg.Length > 0) { sErr = sMsg; return -1; }
            iRunId = oRun == null ? 0 : Db.Col(oRun, "RUN_ID", 0);
            return 1;
        }

        /// <summary>Whether the current user holds an open routing row of the object (an active stage).</summary>
        public int CurrUsrInActStage(int iObjectId, string sObjectType, ref bool bIsInActiveStage, ref string sErr)
        {
            string sMsg = string.Empty;
            DataTable oDt = OpenRows(sObjectType, new[] { iObjectId }, oTools.LoginName, ref sMsg);
            if (oDt == null) { sErr = sMsg; return -1; }
            bIsInActiveStage = oDt.Rows.Count > 0;
            if (!bIsInActiveStage)
            {
                DataTable oDtAll = OpenRows(sObjectType, new[] { iObjectId }, null, ref sMsg);
                if (oDtAll != null && oDtAll.Rows.Count > 0)
                {
                    sErr = string.Join(", ", oDtAll.AsEnumerable().Select(r => r["SENT_TO"].ToString()).Distinct().ToArray());
                }
            }
            return 1;
        }

        /// <summary>
        /// Keeps in <paramref name="lstObjectIds"/> the objects that wait on the current user; <paramref name="bIsCurrentStageUser"/>
        /// tells whether any does. 1 when some remain, 0 when none, -1 on failure.
        /// </summary>
        public int GetWorkFlowDetails(string sObjectType, ref List<string> lstObjectIds, ref bool bIsCurrentStageUser, ref string sErr)
        {
            if (lstObjectIds == null || lstObjectIds.Count == 0) return 0;
            List<int> lstIds = lstObjectIds.Select(s => Db.ToInt(s)).Where(i => i > 0).ToList();
            string sMsg = string.Empty;
            DataTable oDt = OpenRows(sObjectType, lstIds, oTools.LoginName, ref sMsg);
            if (oDt == null) { sErr = sMsg; return -1; }
            HashSet<string> oMine = new HashSet<string>(oDt.AsEnumerable().Select(r => r["OBJECT_ID"].ToString()));
            lstObjectIds = lstObjectIds.Where(s => oMine.Contains(s.Trim())).ToList();
            bIsCurrentStageUser = lstObjectIds.Count > 0;
            return lstObjectIds.Count > 0 ? 1 : 0;
        }

        /// <summary>The workspace rows (open routing rows of the user) of an object.</summary>
        public void GetWorkSpaceObj(ref DataSet dsWorkspace, string sObjectType, int iObjectId, ref string sErr)
        {
            string sMsg = string.Empty;
            DataTable oDt = OpenRows(sObjectType, new[] { iObjectId }, oTools.LoginName, ref sMsg);
            if (oDt == null) { sErr = sMsg; return; }
            dsWorkspace = new DataSet();
            dsWorkspace.Tables.Add(oDt);
        }

        /// <summary>1 while all the routing rows of <paramref name="dsWorkflow"/> are still open, 0 when some were routed meanwhile.</summary>
        public int CheckEntryStillThere(DataSet dsWorkflow, ref string sErr)
        {
            if (!Db.HasRows(dsWorkflow) || !dsWorkflow.Tables[0].Columns.Contains("ROUTING_ID")) return 0;
            foreach (DataRow oRow in dsWorkflow.Tables[0].Rows)
            {
                int iOpen = Db.Int(oTools, 0, "SELECT COUNT(*) FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID = {0} AND STATUS = 0", Db.Col(oRow, "ROUTING_ID"));
                if (iOpen == 0) return 0;
            }
            return 1;
        }

        /// <summary>Routing history of an object's runs (for the history diagram).</summary>
        public int GetRoutHistory(int iObjectId, string sObjectType, ref DataSet oDs, ref string sErr)
        {
            return Db.Fill(oTools, ref oDs, ref sErr,
                "SELECT RH.RUN_ID, RH.ROUTING_ID, RH.ROUTING_SUB_ID, RH.FROM_STAGE_ID, RH.SENT_TO_STAGE_ID, SF.STAGE_NAME AS FROM_STAGE_NAME, ST.STAGE_NAME AS TO_STAGE_NAME, " +
                "RH.SENT_BY, RH.SENT_TO, RH.SENT_DATE, RH.STATUS, RH.ROUTE_STATUS, RH.ROUTING_COMMENTS " +
                "FROM WF_RUN WR INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID " +
                "LEFT JOIN WF_TEAM_STAGE_DET SF ON SF.WF_TEAM_ID = WR.WF_TEAM_ID AND SF.STAGE_ID = RH.FROM_STAGE_ID " +
                "LEFT JOIN WF_TEAM_STAGE_DET ST ON ST.WF_TEAM_ID = WR.WF_TEAM_ID AND ST.STAGE_ID = RH.SENT_TO_STAGE_ID " +
                "WHERE WR.OBJECT_TYPE = {0} AND WR.OBJECT_ID = {1} ORDER BY RH.ROUTING_ID, RH.ROUTING_SUB_ID", sObjectType, iObjectId);
        }

        /// <summary>Active runs and their current stage for the action grid (ShowRunTime).</summary>
        public int ShowRunTime(int iObjectId, string sObjectType, ref DataTable odtActivities, ref string sErr)
        {
            string sMsg = string.Empty;
            DataTable oDt = OpenRows(sObjectType, new[] { iObjectId }, null, ref sMsg);
            if (oDt == null) { sErr = sMsg; return -1; }
            odtActivities = oDt.Copy();
            return 1;
        }

        /// <summary>All stages of the object's workflow team.</summary>
        public int GetStageIds(int iObjectId, string sObjectType, ref DataSet dsStage, ref string sErr)
        {
            DataRow oRun = Run(sObjectType, iObjectId, ref sErr);
            if (oRun == null) return sErr.Length > 0 ? -1 : 1;
            DataTable oDt = TeamStages(Db.Col(oRun, "WF_TEAM_ID"), ref sErr);
            if (oDt == null) return -1;
            dsStage = new DataSet();
            dsStage.Tables.Add(oDt.Copy());
            return 1;
        }

        /// <summary>The stages that follow <paramref name="iCurrentStageId"/> in the object's team (the next SL_NO).</summary>
        public int GetNextStageIds(int iObjectId, string sObjectType, int iCurrentStageId, ref DataSet dsNextStage, ref string sErr)
        {
            return GetNextStageIdsType(iObjectId, sObjectType, iCurrentStageId, -1, ref dsNextStage, ref sErr);
        }

        /// <summary>The next stages, restricted to <paramref name="iStageType"/> (-1 = any type).</summary>
        public int GetNextStageIdsType(int iObjectId, string sObjectType, int iCurrentStageId, int iStageType, ref DataSet dsNextStage, ref string sErr)
        {
            DataRow oRun = Run(sObjectType, iObjectId, ref sErr);
            if (oRun == null) return sErr.Length > 0 ? -1 : 1;
            DataTable oDt = NextStages(Db.Col(oRun, "WF_TEAM_ID"), iCurrentStageId, ref sErr);
            if (oDt == null) return -1;
            if (iStageType >= 0)
            {
                foreach (DataRow oRow in oDt.Select("STAGE_TYPE <> " + iStageType)) oDt.Rows.Remove(oRow);
            }
            dsNextStage = new DataSet();
            dsNextStage.Tables.Add(oDt);
            return 1;
        }

        /// <summary>Stages of the lowest SL_NO above the current stage's.</summary>
        internal DataTable NextStages(int iWFTeamId, int iCurrentStageId, ref string sErr)
        {
            DataTable oDt = TeamStages(iWFTeamId, ref sErr);
            if (oDt == null) return null;
            DataRow[] oCur = oDt.Select("STAGE_ID = " + iCurrentStageId);
            int iSlNo = oCur.Length > 0 ? Db.Col(oCur[0], "SL_NO", int.MinValue) : int.MinValue;
            int iNext = oDt.AsEnumerable().Select(r => Db.Col(r, "SL_NO", int.MinValue)).Where(i => i > iSlNo).DefaultIfEmpty(int.MinValue).Min();
            DataTable oNext = oDt.Clone();
            if (iNext != int.MinValue)
            {
                foreach (DataRow oRow in oDt.Rows) if (Db.Col(oRow, "SL_NO", int.MinValue) == iNext) oNext.ImportRow(oRow);
            }
            return oNext;
        }

        /// <summary>Whether a stage of the team is a receipt stage (WF_TEAM_STAGE_DET.IS_RECEIPT = 1).</summary>
        public int IsReceiptStage(int iWFTeamId, int iStageId, ref bool bIsReceiptStage, ref string sErr)
        {
            bIsReceiptStage = Db.Int(oTools, 0, "SELECT IS_RECEIPT FROM WF_TEAM_STAGE_DET WHERE WF_TEAM_ID = {0} AND STAGE_ID = {1}", iWFTeamId, iStageId) == 1;
            return 1;
        }

        /// <summary>Progress of the object's current stage (WF_TEAM_STAGE_DET.PERCENTAGE); 100 when its run has ended.</summary>
        public int GetCurStagePercentage(int iObjectId, string sObjectType, ref decimal dPercentage, ref string sErr)
        {
            DataRow oRun = Run(sObjectType, iObjectId, ref sErr);
            if (oRun == null) { dPercentage = 0; return sErr.Length > 0 ? -1 : 1; }
            if (Db.Col(oRun, "STATUS", 0) != 0) { dPercentage = 100; return 1; }
            object o = Db.Scalar(oTools, ref sErr,
                "SELECT MAX(SD.PERCENTAGE) FROM WF_RUN_STAGE_STATUS WRSS INNER JOIN WF_TEAM_STAGE_DET SD ON SD.STAGE_ID = WRSS.STAGE_ID AND SD.WF_TEAM_ID = {0} " +
                "WHERE WRSS.RUN_ID = {1} AND WRSS.STATUS = 0", Db.Col(oRun, "WF_TEAM_ID"), Db.Col(oRun, "RUN_ID"));
            dPercentage = o == null ? 0 : Convert.ToDecimal(o);
            return 1;
        }

        /// <summary>Whether the user is the last open user of the routing up to <paramref name="iSequence"/>.</summary>
        public int IsLastUserInSequence(int iRoutingId, string sLogin, ref SequenceStatus eStatus, int iSequence)
        {
            string sErr = string.Empty;
            DataTable oDt = Db.Table(oTools, ref sErr, "SELECT SENT_TO, SEQUENCE FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID = {0} AND STATUS = 0", iRoutingId);
            if (oDt == null) return -1;
            bool bOthers = oDt.AsEnumerable().Any(r => !string.Equals(r["SENT_TO"].ToString(), sLogin, StringComparison.OrdinalIgnoreCase) && Db.ToInt(r["SEQUENCE"], 0) <= iSequence);
            eStatus = bOthers ? SequenceStatus.NotLastUser : SequenceStatus.LastUser;
            return 1;
        }

        /// <summary>Whether the current user is the only one still open at the routing (stage).</summary>
        public int IsLastUserInCurrentStage(int iRoutingId, ref bool bIsLastUser, ref string sErr)
        {
            int iOthers = Db.Int(oTools, -1, "SELECT COUNT(*) FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID = {0} AND STATUS = 0 AND SENT_TO <> {1}", iRoutingId, oTools.LoginName);
            if (iOthers < 0) return -1;
            bIsLastUser = iOthers == 0;
            return 1;
        }

        #endregion

        #region Teams

        /// <summary>The team of the given name (WF_TEAM_ID, WF_TEAM_NAME, WF_ID).</summary>
        public void GetTeamInfo(string sTeamName, ref DataSet dsTeam, ref string sErr)
        {
            Db.Fill(oTools, ref dsTeam, ref sErr, "SELECT WF_TEAM_ID, WF_TEAM_NAME, WF_ID FROM WF_TEAM_MST WHERE UPPER(WF_TEAM_NAME) = UPPER({0})", sTeamName);
        }

        /// <summary>Stages of a team with their allotted time (TIME_ALLOT, days).</summary>
        public int GetLeadTime(int iWFTeamId, ref DataSet dsLeadTime, ref string sErr)
        {
            return Db.Fill(oTools, ref dsLeadTime, ref sErr, "SELECT STAGE_ID, STAGE_NAME, SL_NO, TIME_ALLOT FROM WF_TEAM_STAGE_DET WHERE WF_TEAM_ID = {0} ORDER BY SL_NO", iWFTeamId);
        }

        /// <summary>
        /// The users of a team's stages (WF_TEAM_STAGE_RES_LIST). With a system or area above 0 only the project's resources
        /// (ORDER_RES_GROUP) are kept.
        /// </summary>
        public int GetResourcePool(int iWFTeamId, int iOrderId, int iSystemId, int iAreaId, ref DataSet dsUsers, ref string sErr)
        {
            bool bProjectOnly = (iSystemId > 0 || iAreaId > 0) && iOrderId > 0;
            return Db.Fill(oTools, ref dsUsers, ref sErr,
                "SELECT DISTINCT UM.LOGIN_NAME, UM.USER_NAME FROM WF_TEAM_STAGE_RES_LIST RL INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME = RL.LOGIN_NAME " +
                "WHERE RL.WF_TEAM_ID = {0}" + (bProjectOnly ? " AND UM.LOGIN_NAME IN (SELECT LOGIN_NAME FROM ORDER_RES_GROUP WHERE ORDER_ID = {1})" : "") +
                " ORDER BY UM.LOGIN_NAME", iWFTeamId, iOrderId);
        }

        /// <summary>Whether a team is meant for tasks without documents (WF_TEAM_MST.IS_NON_DOC_TASK = 1).</summary>
        public int IsNonDocTskWF(int iWFTeamId, ref bool bIsNonDocTask, ref string sErr)
        {
            bIsNonDocTask = Db.Int(oTools, 0, "SELECT IS_NON_DOC_TASK FROM WF_TEAM_MST WHERE WF_TEAM_ID = {0}", iWFTeamId) == 1;
            return 1;
        }

        /// <summary>Mail subject, note for the next stage and content configured for starting the object's workflow.</summary>
        public void GetMessage(int iObjectId, string sObjectType, int iWFTeamId, string sObjType, ref string sSubject, ref string sNextStageNote, ref string sContent)
        {
            string sErr = string.Empty;
            DataTable oDt = Db.Table(oTools, ref sErr, "SELECT MAIL_SUBJECT, MAIL_CONTENT FROM WF_OBJECT_CONFIG_MAIL WHERE SOURCE_STAGE_ID = -1 AND RESPONSE = 0 AND OBJECT_ID = {0} AND OBJECT_TYPE = {1}", iObjectId, sObjectType);
            if (oDt != null && oDt.Rows.Count > 0)
            {
                sSubject = oDt.Rows[0]["MAIL_SUBJECT"].ToString();
                sContent = oDt.Rows[0]["MAIL_CONTENT"].ToString();
            }
            else
            {
                oDt = Db.Table(oTools, ref sErr, "SELECT SUBJECT, MESSAGE FROM WF_TEAM_MAIL_MAPPING_DTLS WHERE SOURCE_STAGE_ID = -1 AND RESPONSE = 0 AND WF_TEAM_ID = {0}", iWFTeamId);
                if (oDt != null && oDt.Rows.Count > 0)
                {
                    sSubject = oDt.Rows[0]["SUBJECT"].ToString();
                    sContent = oDt.Rows[0]["MESSAGE"].ToString();
                }
            }
            DataTable oStages = TeamStages(iWFTeamId, ref sErr);
            if (oStages != null && oStages.Rows.Count > 0) sNextStageNote = oStages.Rows[0]["STAGE_NAME"].ToString();
        }

        /// <summary>
        /// Objects (table 0: OBJECT_NAME) and their fields (tables 0 and 1: OBJECT_NAME, FIELD_NAME, FIELD_DESCR) for the
        /// mail-content editor. A task's fields are those of the task window (OBJECT_FIELD_MSTR.CUSTOMIZE_OBJECT 5).
        /// </summary>
        public int FillObjectCmbBoxForMailConfig(int iObjectType, ref DataSet dsObjects, ref DataSet dsProperties, ref string sErr)
        {
            string sObject = iObjectType == 44 ? "RULE" : "TASK";
            DataTable oFields = Db.Table(oTools, ref sErr,
                "SELECT {0} AS OBJECT_NAME, FIELD_NAME, COALESCE(FIELD_DESCRIPTION, FIELD_NAME) AS FIELD_DESCR FROM OBJECT_FIELD_MSTR WHERE CUSTOMIZE_OBJECT = {1} ORDER BY FIELD_DESCRIPTION", sObject, iObjectType == 44 ? 44 : 5);
            if (oFields == null) return -1;
            DataTable oObjects = new DataTable();
            oObjects.Columns.Add("OBJECT_NAME", typeof(string));
            oObjects.Rows.Add(sObject);
            dsObjects = new DataSet();
            dsObjects.Tables.Add(oObjects);
            dsProperties = new DataSet();
            DataTable oObjectFields = oFields.Copy();
            oObjectFields.TableName = "OBJECT_PROPERTIES";
            dsProperties.Tables.Add(oFields.Copy());
            dsProperties.Tables.Add(oObjectFields);
            return 1;
        }

        #endregion

        #region Routing

        /// <summary>
        /// Moves a run from the stage of routing <paramref name="iRoutingId"/> to <paramref name="iNextStageId"/> (-1 = the next
        /// stage of the team). The open rows of the routing are closed; the new stage gets one open row per resource of the
        /// stage in the run (WF_RUN_STAGE_RES_LIST), else of the team (WF_TEAM_STAGE_RES_LIST), else the sender. Without a
        /// next stage the run ends (STATUS 1) and a task run completes its task.
        /// </summary>
        internal int RouteRun(int iRunId, int iRoutingId, int iNextStageId, string sComments, ref string sErr)
        {
            string sMsg = string.Empty;
            DataTable oRun = Db.Table(oTools, ref sMsg, "SELECT RUN_ID, WF_TEAM_ID, GUIDED_UNGUIDED, OBJECT_TYPE, OBJECT_ID FROM WF_RUN WHERE RUN_ID = {0}", iRunId);
            if (oRun == null || oRun.Rows.Count == 0) { sErr = sMsg.Length > 0 ? sMsg : "Workflow run " + iRunId + " not found."; return -1; }
            int iTeamId = Db.Col(oRun.Rows[0], "WF_TEAM_ID");
            int iCurStage = Db.Int(oTools, -1, "SELECT STAGE_ID FROM WF_RUN_STAGE_STATUS WHERE ROUTING_ID = {0}", iRoutingId);
            DataTable oStage = null;
            if (iNextStageId > 0)
            {
                oStage = Db.Table(oTools, ref sMsg, "SELECT STAGE_ID, STAGE_TYPE, TIME_ALLOT FROM WF_TEAM_STAGE_DET WHERE WF_TEAM_ID = {0} AND STAGE_ID = {1}", iTeamId, iNextStageId);
            }
            else
            {
                oStage = NextStages(iTeamId, iCurStage, ref sMsg);
            }
            if (oStage == null) { sErr = sMsg; return -1; }
            DateTime dtNow = Db.Now(oTools);
            List<string> lstSql = new List<string>
            {
                Db.Sql(oTools, "UPDATE WF_RUN_ROUTING_HISTORY SET STATUS = 1, ROUTE_STATUS = 1, ACTION_DATE = {1}, ROUTING_COMMENTS = COALESCE({2}, ROUTING_COMMENTS) WHERE ROUTING_ID = {0} AND STATUS = 0", iRoutingId, dtNow, string.IsNullOrEmpty(sComments) ? null : sComments),
                Db.Sql(oTools, "UPDATE WF_RUN_STAGE_STATUS SET STATUS = 1 WHERE ROUTING_ID = {0}", iRoutingId)
            };
            if (oStage.Rows.Count == 0)
            {
                lstSql.AddRange(EndRunSql(oRun.Rows[0], dtNow));
                return Db.Exec(oTools, ref sErr, lstSql.ToArray());
            }
            foreach (DataRow oStageRow in oStage.Rows)
            {
                int iStageId = Db.Col(oStageRow, "STAGE_ID");
                int iNewRouting = Db.NextId(oTools, "NEXT_ROUTING_ID", ref sErr);
                if (iNewRouting < 0) return -1;
                lstSql.Add(Db.Sql(oTools, "INSERT INTO WF_RUN_STAGE_STATUS (ROUTING_ID, RUN_ID, STAGE_ID, STAGE_TYPE, STATUS, IS_HELD, IS_EXTERNAL, APPROVAL_OF_STAGE) VALUES ({0}, {1}, {2}, {3}, 0, 0, 0, 0)",
                    iNewRouting, iRunId, iStageId, Db.Col(oStageRow, "STAGE_TYPE", 0)));
                List<string> lstUsers = StageUsers(iRunId, iTeamId, iStageId);
                if (lstUsers.Count == 0) lstUsers.Add(oTools.LoginName);
                int iAllot = Db.Col(oStageRow, "TIME_ALLOT", 0);
                for (int i = 0; i < lstUsers.Count; i++)
                {
                    lstSql.Add(Db.Sql(oTools,
                        "INSERT INTO WF_RUN_ROUTING_HISTORY (ROUTING_ID, ROUTING_SUB_ID, RUN_ID, GUIDED_UNGUIDED, SENT_BY, SENT_DATE, FROM_STAGE_ID, SENT_TO_STAGE_ID, SENT_TO, ROUTING_COMMENTS, DUE_DATE, SEQUENCE, STATUS, ROUTE_STATUS, IS_READ, ROUTE_SUB_TYPE, PROGRESS_MODE) " +
                        "VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, 0, 0, 0, 2, 1)",
                        iNewRouting, i + 1, iRunId, Db.Col(oRun.Rows[0], "GUIDED_UNGUIDED", 0), oTools.LoginName, dtNow, iCurStage, iStageId, lstUsers[i], sComments,
                        iAllot > 0 ? (object)dtNow.AddDays(iAllot) : null, i + 1));
                }
            }
            return Db.Exec(oTools, ref sErr, lstSql.ToArray());
        }

        /// <summary>
        /// Starts a run of the team for an object: WF_RUN, the first stage (lowest SL_NO) and one open routing row per user of
        /// that stage (WF_TEAM_STAGE_RES_LIST, else the current user). Refused while a run of the object is active.
        /// </summary>
        internal int StartRun(string sObjectType, int iObjectId, int iWFTeamId, string sComments, ref string sErr)
        {
            if (Db.Int(oTools, 0, "SELECT COUNT(*) FROM WF_RUN WHERE OBJECT_TYPE = {0} AND OBJECT_ID = {1} AND STATUS = 0", sObjectType, iObjectId) > 0)
            {
                sErr = "The workflow is already running.";
                return -1;
            }
            DataTable oStages = TeamStages(iWFTeamId, ref sErr);
            if (oStages == null) return -1;
            if (oStages.Rows.Count == 0) { sErr = "The workflow team has no stages."; return -1; }
            int iRunId = Db.NextId(oTools, "NEXT_RUN_ID", ref sErr);
            if (iRunId < 0) return -1;
            int iRoutingId = Db.NextId(oTools, "NEXT_ROUTING_ID", ref sErr);
            if (iRoutingId < 0) return -1;
            DateTime dtNow = Db.Now(oTools);
            DataRow oFirst = oStages.Rows[0];
            int iStageId = Db.Col(oFirst, "STAGE_ID");
            List<string> lstUsers = StageUsers(iRunId, iWFTeamId, iStageId);
            if (lstUsers.Count == 0) lstUsers.Add(oTools.LoginName);
            List<string> lstSql = new List<string>
            {
                Db.Sql(oTools, "INSERT INTO WF_RUN (RUN_ID, OBJECT_TYPE, OBJECT_ID, WF_TEAM_ID, GUIDED_UNGUIDED, STATUS, STARTED_BY, STARTED_ON) VALUES ({0}, {1}, {2}, {3}, 1, 0, {4}, {5})",
                    iRunId, sObjectType, iObjectId, iWFTeamId, oTools.LoginName, dtNow),
                Db.Sql(oTools, "INSERT INTO WF_RUN_STAGE_STATUS (ROUTING_ID, RUN_ID, STAGE_ID, STAGE_TYPE, STATUS, IS_HELD, IS_EXTERNAL, APPROVAL_OF_STAGE) VALUES ({0}, {1}, {2}, {3}, 0, 0, 0, 0)",
                    iRoutingId, iRunId, iStageId, Db.Col(oFirst, "STAGE_TYPE", 0))
            };
            for (int i = 0; i < lstUsers.Count; i++)
            {
                lstSql.Add(Db.Sql(oTools,
                    "INSERT INTO WF_RUN_ROUTING_HISTORY (ROUTING_ID, ROUTING_SUB_ID, RUN_ID, GUIDED_UNGUIDED, SENT_BY, SENT_DATE, FROM_STAGE_ID, SENT_TO_STAGE_ID, SENT_TO, ROUTING_COMMENTS, SEQUENCE, STATUS, ROUTE_STATUS, IS_READ, ROUTE_SUB_TYPE, PROGRESS_MODE) " +
                    "VALUES ({0}, {1}, {2}, 1, {3}, {4}, 0, {5}, {6}, {7}, {1}, 0, 0, 0, 2, 1)",
                    iRoutingId, i + 1, iRunId, oTools.LoginName, dtNow, iStageId, lstUsers[i], sComments));
            }
            return Db.Exec(oTools, ref sErr, lstSql.ToArray());
        }

        /// <summary>Users a stage of a run goes to.</summary>
        private List<string> StageUsers(int iRunId, int iTeamId, int iStageId)
        {
            string sErr = string.Empty;
            DataTable oDt = Db.Table(oTools, ref sErr, "SELECT LOGIN_NAME FROM WF_RUN_STAGE_RES_LIST WHERE RUN_ID = {0} AND STAGE_ID = {1} ORDER BY SEQUENCE", iRunId, iStageId);
            if (oDt == null || oDt.Rows.Count == 0)
            {
                oDt = Db.Table(oTools, ref sErr, "SELECT LOGIN_NAME FROM WF_TEAM_STAGE_RES_LIST WHERE WF_TEAM_ID = {0} AND STAGE_ID = {1} ORDER BY SEQUENCE", iTeamId, iStageId);
            }
            return oDt == null ? new List<string>() : oDt.AsEnumerable().Select(r => r["LOGIN_NAME"].ToString()).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>Statements that end a run; a task run also completes its task.</summary>
        private IEnumerable<string> EndRunSql(DataRow oRun, DateTime dtNow)
        {
            yield return Db.Sql(oTools, "UPDATE WF_RUN SET STATUS = 1 WHERE RUN_ID = {0}", Db.Col(oRun, "RUN_ID"));
            if (Db.Str(oRun, "OBJECT_TYPE") == "TSK")
            {
                yield return Db.Sql(oTools, "UPDATE WBS_DETAILS SET STATUS = {0}, PERCENT_COMPLETED = 100, ACT_FINISH_DATE = COALESCE(ACT_FINISH_DATE, {1}), CLOSED_BY = {2}, CLOSED_ON = {1} WHERE TASK_ID = {3}",
                    (int)Shared.NucleusEnumerators.TaskStatus.CMPD, dtNow, oTools.LoginName, Db.Col(oRun, "OBJECT_ID"));
            }
        }

        /// <summary>Routes one workspace row (RUN_ID, ROUTING_ID) to the given or the next stage.</summary>
        public void RouteOperation(string sComments, int iFromStageId, int iNextStageId, int iApproval, DataSet dsTask, bool bCheckHold, bool bShowMessage, ref bool bIsHeld)
        {
            if (!Db.HasRows(dsTask)) return;
            DataRow oRow = dsTask.Tables[0].Rows[0];
            string sErr = string.Empty;
            bIsHeld = bCheckHold && Db.Int(oTools, 0, "SELECT IS_HELD FROM WF_RUN_STAGE_STATUS WHERE ROUTING_ID = {0}", Db.Col(oRow, "ROUTING_ID")) == 1;
            if (bIsHeld) return;
            if (RouteRun(Db.Col(oRow, "RUN_ID"), Db.Col(oRow, "ROUTING_ID"), iNextStageId, sComments, ref sErr) != 1 && bShowMessage)
            {
                System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName);
            }
        }

        /// <summary>
        /// Bypasses the current stage of the run in <paramref name="dsPreDelete"/> (its first row: RUN_ID, ROUTING_ID) and sends
        /// it to <paramref name="iNextStageId"/>; the run's activity rows go back in <paramref name="dsActivities"/>.
        /// </summary>
        public int ByPass(string sByPassComment, int iNextStageId, string sByPassRule, string sRoutingComments, string sRedlineComment,
            Shared.Enumerators.Workflow.WorkflowOperation eOperation, ref DataSet dsPreDelete, ref DataSet dsActivities, ref string sErr, ref string sTable)
        {
            if (!Db.HasRows(dsPreDelete)) { sErr = "No open routing to bypass."; return -1; }
            DataRow oRow = dsPreDelete.Tables[0].Rows[0];
            string sComment = string.Join(" ", new[] { sByPassComment, sRoutingComments, sRedlineComment }.Where(s => !string.IsNullOrEmpty(s)).ToArray());
            if (RouteRun(Db.Col(oRow, "RUN_ID"), Db.Col(oRow, "ROUTING_ID"), iNextStageId, sComment, ref sErr) != 1) return -1;
            sTable = "WF_RUN_ROUTING_HISTORY";
            return GetRoutHistory(Db.Col(oRow, "OBJECT_ID"), Db.Str(oRow, "OBJECT_TYPE"), ref dsActivities, ref sErr);
        }

        /// <summary>Closes the user's open routing rows of the given objects (OBJECT_ID, or ROUTING_ID/ROUTING_SUB_ID) without sending them on.</summary>
        public int CloseRoute(DataTable dtObjects, ref string sErr)
        {
            if (dtObjects == null || dtObjects.Rows.Count == 0) return 1;
            DateTime dtNow = Db.Now(oTools);
            List<string> lstSql = new List<string>();
            foreach (DataRow oRow in dtObjects.Rows)
            {
                int iRouting = Db.Col(oRow, "ROUTING_ID");
                if (iRouting > 0)
                {
                    int iSub = Db.Col(oRow, "ROUTING_SUB_ID");
                    lstSql.Add(Db.Sql(oTools, "UPDATE WF_RUN_ROUTING_HISTORY SET STATUS = 1, ROUTE_STATUS = 2, ACTION_DATE = {2} WHERE ROUTING_ID = {0} AND STATUS = 0 AND " +
                        (iSub > 0 ? "ROUTING_SUB_ID = {1}" : "SENT_TO = {3}"), iRouting, iSub, dtNow, oTools.LoginName));
                }
                else
                {
                    int iObject = Db.Col(oRow, "OBJECT_ID", Db.Col(oRow, "TASK_ID"));
                    string sType = Db.Str(oRow, "OBJECT_TYPE");
                    lstSql.Add(Db.Sql(oTools, "UPDATE WF_RUN_ROUTING_HISTORY SET STATUS = 1, ROUTE_STATUS = 2, ACTION_DATE = {2} WHERE STATUS = 0 AND SENT_TO = {0} AND RUN_ID IN (SELECT RUN_ID FROM WF_RUN WHERE OBJECT_ID = {1} AND OBJECT_TYPE = {3})",
                        oTools.LoginName, iObject, dtNow, sType.Length > 0 && !char.IsDigit(sType[0]) ? sType : "TSK"));
                }
            }
            return Db.Exec(oTools, ref sErr, lstSql.ToArray());
        }

        /// <summary>Acknowledges (IS_READ 1) or regrets a routing row; a regretted row goes back to its sender.</summary>
        public int AcknowledgeRegretObject(int iRoutingId, int iObjectId, bool bRegret, ref string sErr, int iRoutingSubId)
        {
            DateTime dtNow = Db.Now(oTools);
            if (!bRegret)
            {
                return Db.Run(oTools, ref sErr, "UPDATE WF_RUN_ROUTING_HISTORY SET IS_READ = 1, ROUTE_STATUS = 3, ACTION_DATE = {2} WHERE ROUTING_ID = {0} AND ROUTING_SUB_ID = {1}", iRoutingId, iRoutingSubId, dtNow);
            }
            DataTable oDt = Db.Table(oTools, ref sErr, "SELECT * FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID = {0} AND ROUTING_SUB_ID = {1}", iRoutingId, iRoutingSubId);
            if (oDt == null || oDt.Rows.Count == 0) { sErr = sErr.Length > 0 ? sErr : "Routing row not found."; return -1; }
            DataRow oRow = oDt.Rows[0];
            int iNewSub = Db.Int(oTools, 0, "SELECT MAX(ROUTING_SUB_ID) FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID = {0}", iRoutingId) + 1;
            return Db.Exec(oTools, ref sErr,
                Db.Sql(oTools, "UPDATE WF_RUN_ROUTING_HISTORY SET STATUS = 2, ROUTE_STATUS = 4, ACTION_DATE = {2} WHERE ROUTING_ID = {0} AND ROUTING_SUB_ID = {1}", iRoutingId, iRoutingSubId, dtNow),
                Db.Sql(oTools, "INSERT INTO WF_RUN_ROUTING_HISTORY (ROUTING_ID, ROUTING_SUB_ID, RUN_ID, GUIDED_UNGUIDED, SENT_BY, SENT_DATE, FROM_STAGE_ID, SENT_TO_STAGE_ID, SENT_TO, SEQUENCE, STATUS, ROUTE_STATUS, IS_READ, ROUTE_SUB_TYPE, PROGRESS_MODE) " +
                    "VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {6}, {7}, 1, 0, 0, 0, 2, 1)",
                    iRoutingId, iNewSub, Db.Col(oRow, "RUN_ID"), Db.Col(oRow, "GUIDED_UNGUIDED", 0), oTools.LoginName, dtNow, Db.Col(oRow, "SENT_TO_STAGE_ID"), Db.Str(oRow, "SENT_BY")));
        }

        /// <summary>Holds (1) or resumes (0) the stages of the selected workspace rows (ROUTING_ID).</summary>
        public int WorkFlow_HoldResume(int iHold, DataSet dsRows, ref string sErr)
        {
            if (!Db.HasRows(dsRows)) return 1;
            List<int> lstRouting = dsRows.Tables[0].AsEnumerable().Select(r => Db.Col(r, "ROUTING_ID")).Where(i => i > 0).Distinct().ToList();
            return Db.Run(oTools, ref sErr, "UPDATE WF_RUN_STAGE_STATUS SET IS_HELD = {0} WHERE ROUTING_ID IN ({1})", iHold == 1 ? 1 : 0, lstRouting);
        }

        /// <summary>Refuses when a document linked to one of the selected tasks (OBJECT_ID/TASK_ID) is still checked out.</summary>
        public int validateCheckOut(DataSet dsSelected, int iMode, ref string sErr)
        {
            if (!Db.HasRows(dsSelected)) return 1;
            List<int> lstTasks = dsSelected.Tables[0].AsEnumerable().Select(r => Db.Col(r, "TASK_ID", Db.Col(r, "OBJECT_ID"))).Where(i => i > 0).ToList();
            DataTable oDt = Db.Table(oTools, ref sErr,
                "SELECT DI.DOC_NO, FI.COUT_BY FROM WBS_OBJECTS WO INNER JOIN DOC_INFO DI ON DI.IDOC_ID = WO.OBJECT_ID INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID " +
                "WHERE WO.OBJECT_TYPE = 0 AND WO.TASK_ID IN ({0}) AND FI.COUT_BY IS NOT NULL AND FI.COUT_BY <> ''", lstTasks);
            if (oDt == null) return -1;
            if (oDt.Rows.Count == 0) return 1;
            sErr = "Checked out: " + string.Join(", ", oDt.AsEnumerable().Select(r => r["DOC_NO"] + " (" + r["COUT_BY"] + ")").ToArray());
            return 0;
        }

        /// <summary>
        /// Flushes (resets) the object's workflow: its runs and their stages, holders and history are removed, and a task in
        /// progress goes back to scheduled. With <paramref name="bAsk"/> the user confirms first.
        /// </summary>
        public int Flush(int iObjectId, string sObjectType, ref string sErr, bool bAsk)
        {
            if (bAsk && System.Windows.Forms.MessageBox.Show("Flush the workflow?", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes) return 0;
            string sRuns = Db.Sql(oTools, "SELECT RUN_ID FROM WF_RUN WHERE OBJECT_TYPE = {0} AND OBJECT_ID = {1}", sObjectType, iObjectId);
            List<string> lstSql = new List<string>();
            foreach (string sTable in new[] { "WF_RUN_ROUTING_HISTORY", "WF_RUN_STAGE_STATUS", "WF_RUN_STAGE_RES_LIST", "WF_RUN_STAGE_CC_RES_LIST" })
            {
                lstSql.Add("DELETE FROM " + sTable + " WHERE RUN_ID IN (" + sRuns + ")");
            }
            lstSql.Add(Db.Sql(oTools, "DELETE FROM WF_RUN WHERE OBJECT_TYPE = {0} AND OBJECT_ID = {1}", sObjectType, iObjectId));
            if (sObjectType == "TSK")
            {
                lstSql.Add(Db.Sql(oTools, "UPDATE WBS_DETAILS SET STATUS = {0} WHERE TASK_ID = {1} AND STATUS = {2}",
                    (int)Shared.NucleusEnumerators.TaskStatus.Pending, iObjectId, (int)Shared.NucleusEnumerators.TaskStatus.Routed));
            }
            return Db.Exec(oTools, ref sErr, lstSql.ToArray());
        }

        #endregion

        #region Reassigning

        /// <summary>Picks a user (of the project's resources when iOrdr_Id is set, else all enabled users).</summary>
        private string PickUser(string sCaption)
        {
            string sErr = string.Empty;
            DataTable oDt = iOrdr_Id > 0
                ? Db.Table(oTools, ref sErr, "SELECT DISTINCT UM.LOGIN_NAME, UM.USER_NAME FROM USER_MSTR UM INNER JOIN ORDER_RES_GROUP RG ON RG.LOGIN_NAME = UM.LOGIN_NAME WHERE RG.ORDER_ID = {0} ORDER BY UM.LOGIN_NAME", iOrdr_Id)
                : null;
            if (oDt == null || oDt.Rows.Count == 0)
            {
                oDt = Db.Table(oTools, ref sErr, "SELECT LOGIN_NAME, USER_NAME FROM USER_MSTR WHERE COALESCE(USERDISABLED, 0) = 0 ORDER BY LOGIN_NAME");
            }
            DataTable oPicked = frmPick.Pick(sCaption, oDt);
            return oPicked == null ? null : oPicked.Rows[0]["LOGIN_NAME"].ToString();
        }

        /// <summary>Hands the open routing rows of the objects to another user (all holders, or only <paramref name="sFrom"/>).</summary>
        private int Reassign(string sObjectType, IEnumerable<int> lstObjects, string sFrom, string sTo, ref string sErr)
        {
            return Db.Run(oTools, ref sErr,
                "UPDATE WF_RUN_ROUTING_HISTORY SET SENT_TO = {0}, SENT_BY = {1} WHERE STATUS = 0" + (sFrom == null ? "" : " AND SENT_TO = {4}") +
                " AND RUN_ID IN (SELECT RUN_ID FROM WF_RUN WHERE STATUS = 0 AND OBJECT_TYPE = {2} AND OBJECT_ID IN ({3}))",
                sTo, oTools.LoginName, sObjectType, lstObjects, sFrom);
        }

        /// <summary>Reassigns the current stage of a task to a user the caller picks.</summary>
        public void TaskReassign(int iInstanceId, int iTaskId)
        {
            string sErr = string.Empty;
            string sUser = PickUser("Reassign task");
            if (sUser != null && Reassign("TSK", new[] { iTaskId }, null, sUser, ref sErr) != 1)
            {
                System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName);
            }
        }

        /// <summary>Reassigns the objects of <paramref name="dtObjects"/> (TASK_ID/OBJECT_ID) to a picked user.</summary>
        public void ReassignUserFromExplorer(DataTable dtObjects, string sObjectType)
        {
            if (dtObjects == null || dtObjects.Rows.Count == 0) return;
            string sErr = string.Empty;
            string sUser = PickUser("Reassign");
            if (sUser == null) return;
            List<int> lstIds = dtObjects.AsEnumerable().Select(r => Db.Col(r, "TASK_ID", Db.Col(r, "OBJECT_ID"))).ToList();
            if (Reassign(sObjectType, lstIds, null, sUser, ref sErr) != 1) System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName);
        }

        /// <summary>Hands the user's own open rows of one task to a picked user.</summary>
        public int ShowReassignResources(string sLogin, int iTaskId, int iGenoKey, Shared.Enumerators.ObjectType eObjectType, ref string sErr)
        {
            string sUser = PickUser("Reassign resource");
            if (sUser == null) return 0;
            return Reassign("TSK", new[] { iTaskId }, sLogin, sUser, ref sErr);
        }

        /// <summary>Hands the user's own open rows of the selected objects to one picked user.</summary>
        public int BulkReassign(DataTable dtObjects, string sObjectType, ref string sErr)
        {
            if (dtObjects == null || dtObjects.Rows.Count == 0) return 0;
            string sUser = PickUser("Reassign resources");
            if (sUser == null) return 0;
            List<int> lstIds = dtObjects.AsEnumerable().Select(r => Db.Col(r, "OBJECT_ID", Db.Col(r, "TASK_ID"))).ToList();
            return Reassign(sObjectType, lstIds, oTools.LoginName, sUser, ref sErr);
        }

        #endregion

        #region Other

        /// <summary>Adds the automatic (robot) actions of a stage to the run input: one row per robot id.</summary>
        public void CollectRobosInput(int iObjectId, string sObjectType, int iStageId, int[] iRobos, ref DataTable dtInput, int iProcessId)
        {
            if (dtInput == null || iRobos == null) return;
            foreach (string sCol in new[] { "PROCESS_ID", "OBJECT_ID", "OBJECT_TYPE", "STAGE_ID", "ROBO_ID" })
            {
                if (!dtInput.Columns.Contains(sCol)) dtInput.Columns.Add(sCol, sCol == "OBJECT_TYPE" ? typeof(string) : typeof(int));
            }
            foreach (int iRobo in iRobos)
            {
                DataRow oRow = dtInput.NewRow();
                oRow["PROCESS_ID"] = iProcessId;
                oRow["OBJECT_ID"] = iObjectId;
                oRow["OBJECT_TYPE"] = sObjectType;
                oRow["STAGE_ID"] = iStageId;
                oRow["ROBO_ID"] = iRobo;
                dtInput.Rows.Add(oRow);
            }
        }

        /// <summary>Distinct rows of <paramref name="dtSource"/> over the given columns.</summary>
        public DataTable SelectDistinct(DataTable dtSource, string[] saColumns)
        {
            return dtSource == null ? new DataTable() : new DataView(dtSource).ToTable(true, saColumns);
        }

        /// <summary>Whether the object's workflow can be sent on by the current user (1) or not (0, with the reason).</summary>
        public int ValidateObjectWorkFlow(int iObjectId, string sObjectType, ref string sMessage)
        {
            bool bActive = false;
            if (CurrUsrInActStage(iObjectId, sObjectType, ref bActive, ref sMessage) != 1) return -1;
            return bActive ? 1 : 0;
        }

        /// <summary>Asks the user whether to send the object on (1 = yes).</summary>
        public int Prompt(string sObjectType, Shared.Enumerators.ObjectSendType eSendType)
        {
            return System.Windows.Forms.MessageBox.Show("Send the " + (sObjectType == "TSK" ? "task" : "object") + " to the next stage?", oTools.ApplicationName,
                System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes ? 1 : 0;
        }

        /// <summary>Queues a notice of the stamp for each open holder of the document's workflow (WF_NOTIFICATION_QUEUE, read by the mail service).</summary>
        public void SendNotification(int iStampId, int iGenoKey, int iDocId, Shared.NucleusEnumerators.Nucleus_Objects eObject)
        {
            SendNotificationMultiple(iStampId.ToString(), iGenoKey.ToString(), iDocId.ToString(), eObject);
        }

        /// <summary>As SendNotification for comma-separated stamps, genealogies and documents.</summary>
        public void SendNotificationMultiple(string sStampIds, string sGenoKeys, string sDocIds, Shared.NucleusEnumerators.Nucleus_Objects eObject)
        {
            string sErr = string.Empty;
            List<int> lstDocs = (sDocIds ?? "").Split(',').Select(s => Db.ToInt(s.Trim())).Where(i => i > 0).ToList();
            if (lstDocs.Count == 0) return;
            DataTable oDt = OpenRows("DOC", lstDocs, null, ref sErr);
            if (oDt == null) return;
            DateTime dtNow = Db.Now(oTools);
            List<string> lstSql = new List<string>();
            foreach (DataRow oRow in oDt.Rows)
            {
                lstSql.Add(Db.Sql(oTools, "INSERT INTO WF_NOTIFICATION_QUEUE (LOGIN_NAME, OBJECT_TYPE, OBJECT_ID, MESSAGE, SENT_BY, SENT_ON) VALUES ({0}, 'DOC', {1}, {2}, {3}, {4})",
                    oRow["SENT_TO"].ToString(), Db.Col(oRow, "OBJECT_ID"), "Stamp " + sStampIds, oTools.LoginName, dtNow));
            }
            if (lstSql.Count > 0) Db.Exec(oTools, ref sErr, lstSql.ToArray());
        }

        #endregion
    }
}

// Extension methods in the global namespace, so the callers find them without importing the module.
/// <summary>The variants of the cWorkFlow calls that hand their results back through out parameters.</summary>
public static class cWorkFlowOutCalls
{
    /// <summary>HasWorkFlow with out parameters.</summary>
    public static int HasWorkFlow(this Workflow.cWorkFlow oWF, int iObjectId, string sObjectType, out bool bHasWorkFlow, out int iActiveFlag, out string sErr)
    {
        bHasWorkFlow = false; iActiveFlag = 0; sErr = string.Empty;
        return oWF.HasWorkFlow(iObjectId, sObjectType, ref bHasWorkFlow, ref iActiveFlag, ref sErr);
    }

    /// <summary>CurrUsrInActStage with out parameters.</summary>
    public static int CurrUsrInActStage(this Workflow.cWorkFlow oWF, int iObjectId, string sObjectType, out bool bIsInActiveStage, out string sErr)
    {
        bIsInActiveStage = false; sErr = string.Empty;
        return oWF.CurrUsrInActStage(iObjectId, sObjectType, ref bIsInActiveStage, ref sErr);
    }

    /// <summary>IsLastUserInSequence with an out status.</summary>
    public static int IsLastUserInSequence(this Workflow.cWorkFlow oWF, int iRoutingId, string sLogin, out Workflow.cWorkFlow.SequenceStatus eStatus, int iSequence)
    {
        eStatus = Workflow.cWorkFlow.SequenceStatus.NotLastUser;
        return oWF.IsLastUserInSequence(iRoutingId, sLogin, ref eStatus, iSequence);
    }

    /// <summary>Flush with an out message.</summary>
    public static int Flush(this Workflow.cWorkFlow oWF, int iObjectId, string sObjectType, out string sErr, bool bAsk)
    {
        sErr = string.Empty;
        return oWF.Flush(iObjectId, sObjectType, ref sErr, bAsk);
    }
}
