using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Nucleus_GateWay;
using Shared;
using NE = Shared.NucleusEnumerators;

namespace Utilities
{
    /// <summary>
    /// WBS helpers shared by the windows: configuration look-ups, correspondence links, workflow
    /// and check-out checks of a task's documents, task revisions, id blocks and the user's
    /// remembered double-click choices.
    /// </summary>
    public class WBSPublicTools
    {
        #region Nested types
        /// <summary>What a double click on a task does.</summary>
        public enum DoubleClickCollector
        {
            OpenTaskProperties = 0,
            OpenWorkDoneTaskDetails = 1,
            ViewTaskRelatedDocuments = 2,
            OpenTaskRelatedDocumentProperties = 3,
            OpenInvalidPath = 4
        }

        /// <summary>Event arguments naming a task whose status changed.</summary>
        public class TaskArgs : EventArgs
        {
            public int iTaskId;
            public TaskArgs(int riTaskId) { iTaskId = riTaskId; }
        }
        #endregion

        #region Fields
        private Tools oTools;
        private readonly GwDb oDb;

        /// <summary>Columns of the WBS windows' task tables that are not columns of WBS_DETAILS_MST.</summary>
        public string[] sExcludedColumns = { "ROW_STATUS", "CAN_VIEW", "CAN_EDIT", "CANT_VIEW_ALL_CHILD", "HAS_DOCUMENT", "HAS_LINKED_TASK", "IS_CHECKEDOUT",
            "GENEALOGY_STRING", "DOC_GENEALOGY_STRING", "PART_GENEALOGY_STRING", "WF_TEAM_NAME", "APR_REQ_DESC", "DOC_ORG_DESC", "CHECK_LIST_DESC", "ORIGIN_NAME",
            "ORDER_TYPE_DESC", "LEVEL_CODE", "LEVEL_DESCRIPTION", "PARENT_WBS_CODE", "PREDECESSORS", "PRED_DETAILS" };
        #endregion

        public WBSPublicTools(ref Tools roTools)
        {
            oTools = roTools;
            oDb = new GwDb(roTools);
        }

        #region Configuration and cache
        /// <summary>1 when workflows may start on unscheduled tasks (CONFIG_WBS), else 0.</summary>
        public int AllowStartWFWithoutScheduling()
        {
            try { return oDb.ScalarInt("SELECT ALLOW_START_WF_WITHOUT_SCHEDULING FROM CONFIG_WBS", 0) == 1 ? 1 : 0; }
            catch { return 0; }
        }

        /// <summary>The remembered answer to "schedule and start the workflow" (1 both, 2 schedule only, 0 ask).</summary>
        public void GetCachedOperationForTaskScheduleStartCombined(ref int riValue) { riValue = DocumentTools.CacheGetInt(oTools, "ScheduleAndStartCombined"); }

        public void SetCachedOperationForTaskScheduleStartCombined(int iValue) { DocumentTools.CacheSet(oTools, "ScheduleAndStartCombined", iValue); }

        /// <summary>What a double click on a task does (a DoubleClickCollector value; 0 = ask).</summary>
        public void DoubleClickCachedOperation(ref int riOperation, ref string rsControlName)
        {
            riOperation = DocumentTools.CacheGetInt(oTools, "TaskDoubleClick");
        }

        /// <summary>Asks what a double click on a task should do (0 when cancelled) and remembers it if asked to.</summary>
        public void ShowMessageForDoubleClickOperationofTask(ref int riOperation, ref string rsMessage)
        {
            bool bRemember;
            riOperation = DocumentTools.AskChoice(oTools, "What should a double click on a task do?",
                new[] { "Open the task details", "View the task's documents", "Show the properties of the task's document" }, true, out bRemember);
            rsMessage = string.Empty;
            if (riOperation > 0 && bRemember) DocumentTools.CacheSet(oTools, "TaskDoubleClick", riOperation);
        }
        #endregion

        #region Tasks
        /// <summary>Names and keys (TASK_ID, TASK_NAME, TASK_REVNO, WBS_ID, STATUS) of the tasks in Tables[0] (TASK_ID or OBJECT_ID).</summary>
        public int Get_TASK_DETAILS(DataSet oDsTasks, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                DataTable oDt = oDsTasks.Tables[0];
                string sCol = oDt.Columns.Contains("TASK_ID") ? "TASK_ID" : "OBJECT_ID";
                roDs = oDb.QueryMany("SELECT TASK_ID, TASK_NAME, TASK_REVNO, WBS_ID, STATUS FROM WBS_DETAILS WHERE TASK_ID IN ("
                    + GwDb.IdList(oDt.Rows.Cast<DataRow>().Select(r => GwDb.Int(r[sCol]))) + ")");
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>
        /// Reserves <paramref name="iCount"/> consecutive object ids (tasks and WBS masters share the
        /// task counter); the first comes back in <paramref name="riStart"/>.
        /// </summary>
        public int Get_NextWBSObject_ID(ref int riStart, int iCount, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                riStart = oDb.NextId("NEXT_TASK_ID");
                for (int i = 1; i < iCount; i++)
                    if (oDb.NextId("NEXT_TASK_ID") != riStart + i) throw new Exception("The ids could not be reserved as one block; please try again.");
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>
        /// New revision of a task for further work: the task is revised (WBS_DETAILS_REV), gets
        /// <paramref name="iStatus"/> and loses its actual finish (and, with bIsForecast, its
        /// completion percentage is kept for forecasting).
        /// </summary>
        public int ReviseTask(int iTaskId, int iStatus, bool bWithChildren, ref string rsErr, bool bIsForecast)
        {
            try
            {
                rsErr = string.Empty;
                cWorkBreakdownStructure oWbs = new cWorkBreakdownStructure(ref oTools);
                DataSet oDs = new DataSet();
                oWbs.GetSchemaReviseTask(ref oDs, ref rsErr);
                DataRow r = oDs.Tables["INPUT_MAIN"].NewRow();
                r["PROCESS_ID"] = 1; r["TASK_ID"] = iTaskId; r["NEED_TO_REVISE_CHILD"] = bWithChildren ? 1 : 0;
                oDs.Tables["INPUT_MAIN"].Rows.Add(r);
                if (oWbs.ReviseTask(ref oDs, ref rsErr) != NE.ReturnCode_Nucleus.Success) return -1;
                oDb.Exec("UPDATE WBS_DETAILS SET STATUS = " + iStatus + ", ACT_FINISH_DATE = NULL" + (bIsForecast ? string.Empty : ", PERCENT_COMPLETED = 0")
                    + " WHERE TASK_ID = " + iTaskId);
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>Copies the key column of a task table into the OBJECT_ID table the security check reads.</summary>
        public void CreateTaskSecurityDataStructure(ref DataTable rdtSecurity, DataTable oDtTasks, string sKeyColumn, ref string rsErr)
        {
            rsErr = string.Empty;
            rdtSecurity = new DataTable("OBJECTS");
            rdtSecurity.Columns.Add("OBJECT_ID", typeof(int));
            rdtSecurity.Columns.Add("OBJECT_TYPE", typeof(int));
            if (oDtTasks == null || !oDtTasks.Columns.Contains(sKeyColumn)) { rsErr = "The task list has no " + sKeyColumn + " column."; return; }
            foreach (int i in oDtTasks.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).Select(r => GwDb.Int(r[sKeyColumn])).Distinct())
                rdtSecurity.Rows.Add(i, (int)NE.Nucleus_Objects.Task);
            rdtSecurity.AcceptChanges();
        }

        /// <summary>
        /// Checks that the tasks linked to the objects of Tables[0] (OBJECT_ID, OBJECT_TYPE) may
        /// start (their finish-to-start predecessors are finished) or complete (all predecessors
        /// are finished). Returns 1 when allowed, else 0 with the blocking tasks in rsErr.
        /// </summary>
        public int ValidateTaskRelation(DataSet oDsObjects, NE.Task.Start_Complete eCheck, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                List<string> lWhere = oDsObjects.Tables[0].Rows.Cast<DataRow>()
                    .Select(r => "(WO.OBJECT_ID = " + GwDb.Int(r["OBJECT_ID"]) + " AND WO.OBJECT_TYPE = " + GwDb.Int(r["OBJECT_TYPE"]) + ")").ToList();
                if (lWhere.Count == 0) return 1;
                DataTable oDt = oDb.Query("SELECT DISTINCT P.TASK_NAME FROM WBS_OBJECTS WO INNER JOIN TASK_RELATIONSHIP TR ON TR.TASK_ID = WO.TASK_ID"
                    + " INNER JOIN WBS_DETAILS P ON P.TASK_ID = TR.PRE_TASK_ID WHERE (" + string.Join(" OR ", lWhere) + ")"
                    + (eCheck == NE.Task.Start_Complete.Complete ? string.Empty : " AND COALESCE(TR.TYPE, 0) = 0")
                    + " AND P.ACT_FINISH_DATE IS NULL AND COALESCE(P.STATUS, 0) <> 3");
                if (oDt.Rows.Count == 0) return Constants.BOOLEAN_FLAG_TRUE;
                rsErr = "Predecessor tasks not finished: " + string.Join(", ", oDt.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
                return Constants.BOOLEAN_FLAG_FALSE;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }
        #endregion

        #region Documents of tasks
        /// <summary>1 in <paramref name="riCheckedOut"/> when a document linked to the task is checked out.</summary>
        public int IS_CheckedOut(int iTaskId, ref int riCheckedOut, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                riCheckedOut = oDb.ScalarInt("SELECT COUNT(*) FROM WBS_OBJECTS WO INNER JOIN DOC_INFO DI ON DI.IDOC_ID = WO.OBJECT_ID INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID"
                    + " WHERE WO.TASK_ID = " + iTaskId + " AND WO.OBJECT_TYPE = 0 AND FI.COUT_BY IS NOT NULL") > 0 ? 1 : 0;
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>
        /// For a task: the task (other than itself first) among those sharing its documents whose
        /// workflow is running, or 1 when there is none (ids above 1 name a task); <paramref name="rbWorkflowStarted"/> tells whether there is one.
        /// </summary>
        public int DocumentRelatedTaskHaveWF(NE.Nucleus_Objects eObject, int iObjectId, ref bool rbWorkflowStarted, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                DataTable oDt = oDb.Query("SELECT DISTINCT WO2.TASK_ID FROM WBS_OBJECTS WO INNER JOIN WBS_OBJECTS WO2 ON WO2.OBJECT_ID = WO.OBJECT_ID AND WO2.OBJECT_TYPE = WO.OBJECT_TYPE"
                    + " INNER JOIN WF_RUN WR ON WR.OBJECT_TYPE = 'TSK' AND WR.OBJECT_ID = WO2.TASK_ID AND WR.STATUS = 0 WHERE WO.TASK_ID = " + iObjectId + " AND WO.OBJECT_TYPE = 0"
                    + " UNION SELECT WR.OBJECT_ID FROM WF_RUN WR WHERE WR.OBJECT_TYPE = 'TSK' AND WR.OBJECT_ID = " + iObjectId + " AND WR.STATUS = 0");
                List<int> l = oDt.Rows.Cast<DataRow>().Select(r => GwDb.Int(r[0])).ToList();
                rbWorkflowStarted = l.Count > 0;
                return l.Where(i => i != iObjectId).DefaultIfEmpty(l.Count > 0 ? iObjectId : 1).First();
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>Tasks other than <paramref name="iTaskId"/> linked to the task's documents (or to <paramref name="iDocId"/>), with their systems.</summary>
        public int Get_LinkedDoc(int iTaskId, int iTransTableId, int iDocId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                string sDocs = iDocId > 0 ? iDocId.ToString() : "SELECT OBJECT_ID FROM WBS_OBJECTS WHERE TASK_ID = " + iTaskId + " AND OBJECT_TYPE = 0";
                roDs = oDb.QueryMany("SELECT DISTINCT WD.TASK_ID, WD.TASK_NAME, WO.OBJECT_ID AS IDOC_ID, WD.SYSTEM_ID, WD.SYSTEM_ID AS ORD_SYS_ID FROM WBS_OBJECTS WO"
                    + " INNER JOIN WBS_DETAILS WD ON WD.TASK_ID = WO.TASK_ID WHERE WO.OBJECT_TYPE = 0 AND WO.OBJECT_ID IN (" + sDocs + ") AND WO.TASK_ID <> " + iTaskId);
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>
        /// Share of a document's progress (WBS_OBJECTS.PERCENTAGE_PROGRESS, highest of its links)
        /// and the tasks it is linked to.
        /// </summary>
        public int CaptureActualPercentage(int iObjectId, int iObjectType, ref string[] rsaTaskIds, ref decimal rdPercentage, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                DataTable oDt = oDb.Query("SELECT TASK_ID, PERCENTAGE_PROGRESS FROM WBS_OBJECTS WHERE OBJECT_ID = " + iObjectId + " AND OBJECT_TYPE = 0");
                rsaTaskIds = oDt.Rows.Cast<DataRow>().Select(r => r["TASK_ID"].ToString()).Distinct().ToArray();
                decimal d;
                rdPercentage = oDt.Rows.Cast<DataRow>().Select(r => GwDb.ToDecimal(r["PERCENTAGE_PROGRESS"].ToString(), out d) ? d : 0m).DefaultIfEmpty(0m).Max();
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>The document's number in <paramref name="rsDocNo"/> when it has no external agency transmittal number.</summary>
        public int CheckDocumentWithoutExtAgencyTransNo(int iDocId, ref string rsDocNo)
        {
            try
            {
                DataTable oDt = oDb.Query("SELECT DOC_NO, EXT_AGENCY_TRN_NO FROM DOC_INFO WHERE IDOC_ID = " + iDocId);
                rsDocNo = oDt.Rows.Count > 0 && oDt.Rows[0]["EXT_AGENCY_TRN_NO"].ToString().Trim().Length == 0 ? oDt.Rows[0]["DOC_NO"].ToString() : string.Empty;
                return 1;
            }
            catch (Exception oEx)
            {
                rsDocNo = string.Empty;
                try { oTools.ErrorLog(oEx.ToString(), oEx.Message, "CheckDocumentWithoutExtAgencyTransNo", "WBSPublicTools", "Utilities"); } catch { }
                return -1;
            }
        }
        #endregion

        #region Correspondence
        /// <summary>Links correspondence (CORR_ID) to a task (TASK_CORRESPONDENCE).</summary>
        public int LinkCorrespondenceToTask(int iTaskId, int[] iaCorrIds, string sGroupCaption, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                string sNow = oDb.Now();
                List<string> lSql = new List<string>();
                foreach (int i in (iaCorrIds ?? new int[0]).Where(i => i > 0).Distinct())
                {
                    lSql.Add("DELETE FROM TASK_CORRESPONDENCE WHERE TASK_ID = " + iTaskId + " AND CORR_ID = " + i);
                    lSql.Add(oDb.Insert("TASK_CORRESPONDENCE", new Dictionary<string, object> { { "TASK_ID", iTaskId }, { "CORR_ID", i },
                        { "GROUP_CAPTION", (sGroupCaption ?? string.Empty).Trim() }, { "LAST_EDITED_BY", oDb.Login }, { "LAST_EDITED_ON", sNow } }));
                }
                oDb.Exec(lSql);
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>Removes a correspondence link from a task.</summary>
        public int DeLinkCorrespondenceFromTask(int iTaskId, int iCorrId, string sGroupCaption, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                oDb.Exec("DELETE FROM TASK_CORRESPONDENCE WHERE TASK_ID = " + iTaskId + " AND CORR_ID = " + iCorrId);
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }
        #endregion
    }
}
