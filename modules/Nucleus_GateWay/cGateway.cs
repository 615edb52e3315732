/*
 * Gateway classes that each wrap a GwDb built from the shared Tools and turn DataSet requests into
 * SQL on the WBS, workflow, document, numbering and custom-property tables. cSecurity decides
 * access to a WBS or task from its user lists, task resources and editor permission. cWorkFlow and
 * cDocument work in two steps: a GetSchema method hands out empty input tables, then the
 * processing method walks INPUT_MAIN, collects each process's related rows by PROCESS_ID, builds a
 * list of statements and runs that list once per process. Each process row gets its own outcome,
 * so one failing process does not stop the others. Most methods catch exceptions and return
 * Failure with the message in the error argument.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Shared;
using NE = Shared.NucleusEnumerators;

namespace Nucleus_GateWay.Forms { }
namespace Nucleus_GateWay.Schedule_Factory { }
namespace Nucleus_GateWay.SchedulingUser { }

namespace Nucleus_GateWay
{
    #region cSecurity
    /// <summary>
    /// Rights on WBS, tasks and documents. ADMIN may do everything. A WBS with users listed in
    /// WBS_USERS is open to those users only; a task additionally limited to access users
    /// (WBS_TASK_USERS) is open to them, its resources and the WBS's editors (WBS_PERMISSION 1).
    /// Document rights belong to the document module and are granted here.
    /// </summary>
    public class cSecurity
    {
        private Tools oTools;
        /// <summary>
        /// Shared by every check of this instance; it is built from the same Tools as oTools.
        /// </summary>
        private readonly GwDb oDb;

        public cSecurity(ref Tools roTools)
        {
            oTools = roTools;
            oDb = new GwDb(roTools);
        }

        /// <summary>
        /// Returns Success when the check could be made; <paramref name="reAccess"/> tells the result
        /// (ALL_ACCESS or No_Access) and <paramref name="rsErr"/> holds the reason of a refusal.
        /// </summary>
        public NE.ReturnCode_Nucleus CheckSecurity<T>(int iObjectId, NE.Nucleus_Objects eObject, T eRight, string sLogin, ref NE.SecurityAccess reAccess, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                // A null login falls back to the connected user for the queries, but the ADMIN
                // test below compares only the given sLogin, so a null login always goes through
                // the table checks.
                string sLoginQ = oDb.Q(sLogin ?? oDb.Login);
                // Starts as allowed, so any object other than a task or WBS, and any WBS without
                // listed users, ends with ALL_ACCESS.
                bool bAllowed = true;
                if (!string.Equals(sLogin, "ADMIN", StringComparison.OrdinalIgnoreCase))
                {
                    bool bTask = eObject == NE.Nucleus_Objects.Task, bWbs = eObject == NE.Nucleus_Objects.WBS;
                    if (bTask || bWbs)
                    {
                        // A task is judged first by the WBS it belongs to, so its WBS_ID is looked
                        // up; for a WBS the id is used as it stands.
                        int iWbs = bTask ? oDb.ScalarInt("SELECT WBS_ID FROM WBS_DETAILS WHERE TASK_ID = " + iObjectId) : iObjectId;
                        // The WBS restriction applies only when WBS_USERS has rows for it; an
                        // empty list leaves the WBS open to everyone.
                        if (oDb.ScalarInt("SELECT COUNT(*) FROM WBS_USERS WHERE WBS_ID = " + iWbs) > 0)
                            bAllowed = oDb.ScalarInt("SELECT COUNT(*) FROM WBS_USERS WHERE WBS_ID = " + iWbs + " AND LOGIN_NAME = " + sLoginQ) > 0;
                        // The task-level check runs only after the WBS check passed and only when
                        // the task has access users. Any one of the three counts grants access: a
                        // user not in WBS_TASK_USERS but listed once as a task resource gives 0 +
                        // 1 + 0 > 0, so the user is allowed.
                        if (bAllowed && bTask && oDb.ScalarInt("SELECT COUNT(*) FROM WBS_TASK_USERS WHERE TASK_ID = " + iObjectId) > 0)
                            bAllowed = oDb.ScalarInt("SELECT COUNT(*) FROM WBS_TASK_USERS WHERE TASK_ID = " + iObjectId + " AND LOGIN_NAME = " + sLoginQ)
                                + oDb.ScalarInt("SELECT COUNT(*) FROM WBS_TASK_RESOURCE_DUR WHERE TASK_ID = " + iObjectId + " AND LOGIN_NAME = " + sLoginQ)
                                + oDb.ScalarInt("SELECT COUNT(*) FROM WBS_USERS WHERE WBS_ID = " + iWbs + " AND LOGIN_NAME = " + sLoginQ + " AND WBS_PERMISSION = 1") > 0;
                    }
                }
                // The method returns Success even on a refusal, so callers must read reAccess and
                // not only the return code.
                reAccess = bAllowed ? NE.SecurityAccess.ALL_ACCESS : NE.SecurityAccess.No_Access;
                // The right is shown only in the message; the checks above are the same whatever
                // right is asked for.
                if (!bAllowed) rsErr = "You do not have the right '" + eRight + "' on this " + eObject + ".";
                return NE.ReturnCode_Nucleus.Success;
            }
            catch (Exception oEx)
            {
                // On any database error the caller gets No_Access together with Failure.
                rsErr = oEx.Message;
                reAccess = NE.SecurityAccess.No_Access;
                return NE.ReturnCode_Nucleus.Failure;
            }
        }
    }
    #endregion

    #region cWorkFlow
    /// <summary>
    /// Workflow gateway: schema and processing of workflow runs of tasks (start, bypass of the
    /// current stage, routing to further resources, detaching objects), the resources of a
    /// workflow's first stage and the routing details of objects.
    /// </summary>
    public class cWorkFlow
    {
        private Tools oTools;
        private readonly GwDb oDb;
        /// <summary>
        /// Written as SENT_BY on every routing this instance creates.
        /// </summary>
        private readonly string sLogin;

        /// <summary>
        /// Without a login the routings are sent in the name of Tools.LoginName.
        /// </summary>
        public cWorkFlow(ref Tools roTools) : this(ref roTools, null) { }

        public cWorkFlow(ref Tools roTools, string sUserLogin)
        {
            oTools = roTools;
            oDb = new GwDb(roTools);
            sLogin = string.IsNullOrEmpty(sUserLogin) ? roTools.LoginName : sUserLogin;
        }

        /// <summary>
        /// One list shared by all six input tables that GetSchema creates; WFProcess reads only
        /// some of these columns from each table.
        /// </summary>
        private const string WF_COLUMNS = "PROCESS_ID RUN_ID ROUTING_ID ROUTING_SUB_ID STAGE_ID TASK_ID OBJECT_ID OBJECT_TYPE WF_ID WF_TEAM_ID LOGIN_NAME RESOURCE_TYPE SEQUENCE"
            + " LOCK_SEQUENCE PLAN_DATE ADD_UPDATE_DELETE_REOPEN ROUTING_COMMENTS TASK_FOR_NEXT_STAGE TASK_FOR_NEXT_STAGE_CC_USER APPROVAL_OF_STAGE MAIL_SUBJECT MAIL_CONTENT ROBOS_ID";

        /// <summary>Input tables of WFProcess (the same for every operation).</summary>
        public NE.ReturnCode_Nucleus GetSchema(NE.WorkFlow.Operations eOperation, ref DataSet roDs, ref string[] rsaErr)
        {
            roDs = new DataSet();
            foreach (string s in new[] { "INPUT_MAIN", "INPUT_RESOURCES", "INPUT_STAGES", "INPUT_ROBOS", "INPUT_MAIL", "INPUT_TASK_RELATED_ITEMS_REMOVE" })
                GwDb.AddTable(roDs, s, WF_COLUMNS);
            rsaErr = new string[0];
            return NE.ReturnCode_Nucleus.Success;
        }

        /// <summary>
        /// Per INPUT_MAIN process: WORKFLOW starts the run of the object for its INPUT_RESOURCES;
        /// CurrentStage_Bypass closes the pending routings of RUN_ID; other operations route the
        /// run to the INPUT_RESOURCES. INPUT_TASK_RELATED_ITEMS_REMOVE detaches objects from the
        /// task. INPUT_MAIN gets _PROCESS_STATUS_ / _NUCLEUS_ERROR_MESSAGE_, rsaErr the messages.
        /// </summary>
        public NE.ReturnCode_Nucleus WFProcess(NE.WorkFlow.Operations eOperation, ref DataSet roDs, ref string[] rsaErr)
        {
            List<string> lErr = new List<string>();
            // Upper-casing lets the WORKFLOW comparison and the BYPASS search below match however
            // the enum name is cased.
            string sOp = eOperation.ToString().ToUpperInvariant();
            DataTable oMain = roDs.Tables["INPUT_MAIN"];
            // The result columns are added only when missing, so the same DataSet can be passed in
            // again.
            if (!oMain.Columns.Contains("_PROCESS_STATUS_")) oMain.Columns.Add("_PROCESS_STATUS_", typeof(int));
            if (!oMain.Columns.Contains("_NUCLEUS_ERROR_MESSAGE_")) oMain.Columns.Add("_NUCLEUS_ERROR_MESSAGE_", typeof(string));
            cWorkBreakdownStructure oWbs = new cWorkBreakdownStructure(ref oTools);
            // Iterates over a snapshot of the rows while their status columns are being written.
            foreach (DataRow r in oMain.Rows.Cast<DataRow>().ToList())
            {
                // A row without PROCESS_ID is treated as process 1 when its resources and detach
                // rows are looked up.
                int iPid = GwDb.Int(r, "PROCESS_ID", 1);
                try
                {
                    // A positive TASK_ID wins over OBJECT_ID: TASK_ID 0 with OBJECT_ID 57 makes
                    // the object 57.
                    int iObject = GwDb.Int(r, "TASK_ID", 0) > 0 ? GwDb.Int(r, "TASK_ID", 0) : GwDb.Int(r, "OBJECT_ID", 0);
                    int iRun = GwDb.Int(r, "RUN_ID", 0);
                    // Resource rows without a LOGIN_NAME are ignored, so a process with only such
                    // rows counts as having no resources.
                    DataRow[] aRes = GwDb.Rows(roDs, "INPUT_RESOURCES", iPid).Where(x => GwDb.Has(x, "LOGIN_NAME")).ToArray();
                    List<string> lSql = new List<string>();
                    // One timestamp per process, shared by all its routing rows.
                    string sNow = oDb.Now();
                    // Starting a run is done at once by the WBS class and is not part of lSql.
                    // WF_ID is used, falling back to WF_TEAM_ID; with no given resources, the
                    // resources of the workflow's first stage are used.
                    if (sOp == "WORKFLOW")
                        oWbs.StartRunFor(iObject, GwDb.Int(r, "WF_ID", GwDb.Int(r, "WF_TEAM_ID", 0)), aRes.Length > 0 ? aRes : oWbs.StageResources(iObject, GwDb.Int(r, "WF_ID", 0)).Rows.Cast<DataRow>().ToArray(), GwDb.Str(r, "ROUTING_COMMENTS"));
                    else
                    {
                        // A missing RUN_ID is resolved to the latest run of the task; with no run
                        // it stays 0.
                        if (iRun <= 0 && iObject > 0) iRun = oDb.ScalarInt("SELECT MAX(RUN_ID) FROM WF_RUN WHERE OBJECT_TYPE = 'TSK' AND OBJECT_ID = " + iObject, 0);
                        // Bypass closes every pending routing of the run, or only one routing when
                        // ROUTING_ID is given.
                        if (sOp.Contains("BYPASS") && iRun > 0)
                            lSql.Add("UPDATE WF_RUN_ROUTING_HISTORY SET STATUS = 1, ROUTE_STATUS = 1 WHERE RUN_ID = " + iRun + " AND STATUS = 0"
                                + (GwDb.Int(r, "ROUTING_ID", 0) > 0 ? " AND ROUTING_ID = " + GwDb.Int(r, "ROUTING_ID", 0) : string.Empty));
                        if (aRes.Length > 0)
                        {
                            // Throwing here happens before Exec, so a queued bypass statement of
                            // the same process is not run either and the row is marked failed.
                            if (iRun <= 0) throw new Exception("The object has no workflow run.");
                            // All resources of one call share a new routing id; each one gets the
                            // next sub id, so three resources get ROUTING_SUB_ID 1, 2 and 3.
                            int iRouting = oDb.NextId("NEXT_ROUTING_ID"), iSub = 0;
                            // The target stage comes from the first resource row, else from the
                            // main row.
                            int iStage = GwDb.Int(aRes[0], "STAGE_ID", GwDb.Int(r, "STAGE_ID", 0));
                            lSql.Add(oDb.Insert("WF_RUN_STAGE_STATUS", new Dictionary<string, object> { { "ROUTING_ID", iRouting }, { "RUN_ID", iRun }, { "STAGE_ID", iStage }, { "STATUS", 0 },
                                { "IS_HELD", 0 }, { "IS_EXTERNAL", 0 }, { "APPROVAL_OF_STAGE", 0 } }));
                            // RESOURCE_TYPE 1 gives ROUTE_SUB_TYPE 1 and any other value gives 2;
                            // a resource without SEQUENCE gets 1, and its PLAN_DATE becomes the
                            // DUE_DATE.
                            foreach (DataRow x in aRes)
                                lSql.Add(oDb.Insert("WF_RUN_ROUTING_HISTORY", new Dictionary<string, object> { { "RUN_ID", iRun }, { "ROUTING_ID", iRouting }, { "ROUTING_SUB_ID", ++iSub },
                                    { "SENT_BY", sLogin }, { "SENT_TO", x["LOGIN_NAME"] }, { "SENT_DATE", sNow }, { "SENT_TO_STAGE_ID", GwDb.Int(x, "STAGE_ID", iStage) },
                                    { "FROM_STAGE_ID", GwDb.Int(r, "STAGE_ID", 0) }, { "SEQUENCE", GwDb.Int(x, "SEQUENCE", 1) }, { "STATUS", 0 }, { "ROUTE_STATUS", 0 }, { "IS_READ", 0 },
                                    { "ROUTE_SUB_TYPE", GwDb.Int(x, "RESOURCE_TYPE", 0) == 1 ? 1 : 2 }, { "PROGRESS_MODE", 1 }, { "DUE_DATE", x["PLAN_DATE"] }, { "ROUTING_COMMENTS", GwDb.Str(r, "ROUTING_COMMENTS") } }));
                        }
                    }
                    // Detaching happens for every operation, but only when the process has a
                    // positive object; OBJECT_TYPE, when given, narrows the delete.
                    foreach (DataRow x in GwDb.Rows(roDs, "INPUT_TASK_RELATED_ITEMS_REMOVE", iPid))
                        if (iObject > 0 && GwDb.Has(x, "OBJECT_ID"))
                            lSql.Add("DELETE FROM WBS_OBJECTS WHERE TASK_ID = " + iObject + " AND OBJECT_ID = " + GwDb.Int(x["OBJECT_ID"])
                                + (GwDb.Has(x, "OBJECT_TYPE") ? " AND OBJECT_TYPE = " + GwDb.Int(x["OBJECT_TYPE"]) : string.Empty));
                    // All statements of one process are sent together after the whole list has
                    // been built.
                    oDb.Exec(lSql);
                    r["_PROCESS_STATUS_"] = 1;
                }
                catch (Exception oEx)
                {
                    // A failed process is marked -1 and its message is kept both on the row and in
                    // the returned list.
                    r["_PROCESS_STATUS_"] = -1;
                    r["_NUCLEUS_ERROR_MESSAGE_"] = oEx.Message;
                    lErr.Add(oEx.Message);
                }
            }
            // Accepting the changes keeps the status writes from showing as pending modifications
            // of INPUT_MAIN.
            oMain.AcceptChanges();
            rsaErr = lErr.ToArray();
            if (lErr.Count == 0) return NE.ReturnCode_Nucleus.Success;
            // With 3 processes and 1 error the result is PartialSuccess; with 3 errors it is
            // Failure. An empty INPUT_MAIN gives Success.
            return lErr.Count < oMain.Rows.Count ? NE.ReturnCode_Nucleus.PartialSuccess : NE.ReturnCode_Nucleus.Failure;
        }

        /// <summary>Automatic stage actions: none are configured, so ROBOS_IDS stays empty for every row.</summary>
        public NE.ReturnCode_Nucleus IsRobosAvailable(ref DataSet roDs, ref string[] rsaErr)
        {
            rsaErr = new string[0];
            // Only Tables[0] gets the column, and a null or empty DataSet is left as it is.
            if (roDs != null && roDs.Tables.Count > 0 && !roDs.Tables[0].Columns.Contains("ROBOS_IDS")) roDs.Tables[0].Columns.Add("ROBOS_IDS", typeof(string));
            return NE.ReturnCode_Nucleus.Success;
        }

        /// <summary>Message text without its markup tags.</summary>
        public string RemoveMessageTag(string sMessage)
        {
            // Removes everything from a '<' to the next '>': "<b>Done</b> " becomes "Done"; null
            // gives an empty string.
            return Regex.Replace(sMessage ?? string.Empty, "<[^>]*>", string.Empty).Trim();
        }

        /// <summary>Resources of the first stage of <paramref name="iWfTeamId"/> for a task (Tables[0]).</summary>
        public NE.ReturnCode_Nucleus GetWFresources(int iTaskId, int iObjectType, int iWfTeamId, ref DataSet roDs, bool bAllStages, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                roDs = new DataSet();
                // The returned table is exactly what StageResources yields for the task and team.
                roDs.Tables.Add(new cWorkBreakdownStructure(ref oTools).StageResources(iTaskId, iWfTeamId));
                return NE.ReturnCode_Nucleus.Success;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return NE.ReturnCode_Nucleus.Failure;
            }
        }

        /// <summary>Pending routings (run, routing, sender, receiver, stage) of the given objects.</summary>
        public NE.ReturnCode_Nucleus GetObjectWiseRoutingDetails(object eObject, int[] iaObjectIds, string sFilter, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                roDs = new DataSet();
                // sFilter is appended as raw SQL after the IN list, so a filter must begin with
                // its own AND. Only pending routings (STATUS 0) of task runs are returned.
                roDs.Tables.Add(oDb.Query("SELECT WR.OBJECT_ID, WR.OBJECT_TYPE, WR.WF_TEAM_ID, RH.RUN_ID, RH.ROUTING_ID, RH.ROUTING_SUB_ID, RH.SENT_BY, RH.SENT_TO, RH.SENT_DATE,"
                    + " RH.SENT_TO_STAGE_ID AS STAGE_ID, RH.SEQUENCE, RH.STATUS, RH.ROUTE_SUB_TYPE FROM WF_RUN WR INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID"
                    + " WHERE WR.OBJECT_TYPE = 'TSK' AND RH.STATUS = 0 AND WR.OBJECT_ID IN (" + GwDb.IdList(iaObjectIds ?? new int[0]) + ") " + (sFilter ?? string.Empty), "ROUTING_DETAILS"));
                return NE.ReturnCode_Nucleus.Success;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return NE.ReturnCode_Nucleus.Failure;
            }
        }

        /// <summary>A workflow: its teams (Tables[0]), stages (Tables[1]) and team stages (Tables[2]).</summary>
        public NE.ReturnCode_Nucleus GetWFProperties(int iWfId, int iRevNo, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                // The tables come back in the order of the three queries: teams, stages, team
                // stages.
                roDs = oDb.QueryMany("SELECT * FROM WF_TEAM_MST WHERE WF_ID = " + iWfId, "SELECT * FROM WF_STAGE_DET WHERE WF_ID = " + iWfId,
                    "SELECT TSD.* FROM WF_TEAM_STAGE_DET TSD INNER JOIN WF_TEAM_MST T ON T.WF_TEAM_ID = TSD.WF_TEAM_ID WHERE T.WF_ID = " + iWfId);
                return NE.ReturnCode_Nucleus.Success;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return NE.ReturnCode_Nucleus.Failure;
            }
        }
    }
    #endregion

    #region cDocument
    /// <summary>Document updates from the WBS side: DOC_INFO columns and the mail details of correspondence.</summary>
    public class cDocument
    {
        private Tools oTools;
        private readonly GwDb oDb;

        public cDocument(ref Tools roTools)
        {
            oTools = roTools;
            oDb = new GwDb(roTools);
        }

        public NE.ReturnCode_Nucleus GetSchema_Document(NE.Document.Operations eOperation, ref DataSet roDs, ref string rsErr)
        {
            // Every operation gets the same update schema.
            return GetSchemaUpdateDocument(ref roDs, ref rsErr);
        }

        /// <summary>INPUT_MAIN (IDOC_ID and DOC_INFO columns to set) and INPUT_DOC_CORRESPONDENCE (mail details).</summary>
        public NE.ReturnCode_Nucleus GetSchemaUpdateDocument(ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            GwDb.AddTable(roDs, "INPUT_MAIN", "PROCESS_ID IDOC_ID GENO_KEY APR_REQ_CODE INT_APPR_STATUS_CODE REV_REQ_INTERNAL DOC_NO DOC_DESCRIPTION CLIENT_DOC_NO VENDOR_DOC_NO SHEET_NO DOC_STATUS");
            GwDb.AddTable(roDs, "INPUT_DOC_CORRESPONDENCE", "PROCESS_ID IDOC_ID MAIL_FROM MAIL_TO MAIL_CC MAIL_RECEIPT_DATE MAIL_BODY MAIL_SUBJECT");
            rsErr = string.Empty;
            return NE.ReturnCode_Nucleus.Success;
        }

        public NE.ReturnCode_Nucleus UpdateDocument(ref DataSet roDs, ref string rsErr)
        {
            return UpdateDocument(ref roDs, ref rsErr, true);
        }

        /// <summary>
        /// Sets the given DOC_INFO columns of each INPUT_MAIN document and stores its mail details
        /// (DOC_CORRESPONDENCE, created when missing). Failures go to PROCESS_DETAILS.
        /// </summary>
        public NE.ReturnCode_Nucleus UpdateDocument(ref DataSet roDs, ref string rsErr, bool bLog)
        {
            GwResult oRes = new GwResult();
            try
            {
                rsErr = string.Empty;
                string sNow = oDb.Now();
                foreach (DataRow r in roDs.Tables["INPUT_MAIN"].Rows.Cast<DataRow>().ToList())
                {
                    // A missing IDOC_ID becomes 0, which fails the existence check below.
                    int iPid = GwDb.Int(r, "PROCESS_ID", 1), iDoc = GwDb.Int(r, "IDOC_ID", 0);
                    try
                    {
                        // A removed document fails its own process before any statement is built.
                        if (oDb.ScalarInt("SELECT COUNT(*) FROM DOC_INFO WHERE IDOC_ID = " + iDoc) == 0) throw new Exception("The document no longer exists.");
                        List<string> lSql = new List<string>();
                        // Everything on the row except the two key columns is to be written; with
                        // nothing to write, DOC_INFO is left untouched.
                        Dictionary<string, object> d = GwDb.Values(r, "PROCESS_ID", "IDOC_ID");
                        if (d.Count > 0)
                        {
                            d["LAST_EDITED_BY"] = oDb.Login; d["LAST_EDITED_ON"] = sNow;
                            lSql.Add(oDb.Update("DOC_INFO", d, "IDOC_ID = " + iDoc));
                        }
                        foreach (DataRow c in GwDb.Rows(roDs, "INPUT_DOC_CORRESPONDENCE", iPid))
                        {
                            Dictionary<string, object> m = GwDb.Values(c, "PROCESS_ID", "IDOC_ID");
                            // Existing mail details are updated in place; otherwise a new CORR_ID
                            // is taken from NEXT_CORR_ID and tied to the document.
                            if (oDb.ScalarInt("SELECT COUNT(*) FROM DOC_CORRESPONDENCE WHERE IDOC_ID = " + iDoc) == 0)
                            {
                                m["CORR_ID"] = oDb.NextId("NEXT_CORR_ID"); m["IDOC_ID"] = iDoc;
                                lSql.Add(oDb.Insert("DOC_CORRESPONDENCE", m));
                            }
                            else lSql.Add(oDb.Update("DOC_CORRESPONDENCE", m, "IDOC_ID = " + iDoc));
                        }
                        oDb.Exec(lSql);
                        oRes.Ok(iPid, iDoc);
                    }
                    catch (Exception oEx)
                    {
                        // Documents have no display name here, so null is passed.
                        oRes.Fail(iPid, iDoc, null, oEx.Message);
                    }
                }
                // Attach adds the collected outcomes to the DataSet and supplies the return code
                // and error text.
                return oRes.Attach(roDs, ref rsErr);
            }
            catch (Exception oEx)
            {
                // Reached only by errors outside the per-document loop, for example a DataSet
                // without INPUT_MAIN.
                rsErr = oEx.Message;
                return NE.ReturnCode_Nucleus.Failure;
            }
        }
    }
    #endregion

    #region cNumberGenerator
    /// <summary>
    /// Status of generated document numbers (GENERATED_NUMBERS): a number taken back from a task is
    /// marked deleted so it can be reissued; a number in use is marked used with its revision.
    /// </summary>
    public class cNumberGenerator
    {
        private Tools oTools;
        private readonly GwDb oDb;

        public cNumberGenerator(ref Tools roTools)
        {
            oTools = roTools;
            oDb = new GwDb(roTools);
        }

        public NE.ReturnCode_Nucleus MarkDeletedNumbers(string sNumber, int iObjectType, ref string rsErr)
        {
            // Marking deleted frees the number to be reissued.
            return Set(sNumber, "IS_DELETED = 1", ref rsErr);
        }

        public NE.ReturnCode_Nucleus UpdateNumberGenerationStatus(string sNumber, int iObjectType, int iRevNo, ref string rsErr)
        {
            // Clearing the flag and storing the revision marks the number as in use again.
            return Set(sNumber, "IS_DELETED = 0, REV_NO = " + iRevNo, ref rsErr);
        }

        private NE.ReturnCode_Nucleus Set(string sNumber, string sSet, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                // A blank or null number succeeds without touching the table.
                if ((sNumber ?? string.Empty).Trim().Length == 0) return NE.ReturnCode_Nucleus.Success;
                // sSet is SQL text supplied only by the two methods above; the number is trimmed
                // and quoted. Matching no row is not an error.
                oDb.Exec("UPDATE GENERATED_NUMBERS SET " + sSet + ", LAST_EDITED_BY = " + oDb.Q(oDb.Login) + ", LAST_EDITED_ON = " + oDb.Q(oDb.Now())
                    + " WHERE GENERATED_NO = " + oDb.Q(sNumber.Trim()));
                return NE.ReturnCode_Nucleus.Success;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return NE.ReturnCode_Nucleus.Failure;
            }
        }
    }
    #endregion

    #region cCustomProperties
    /// <summary>Custom property definitions of an object class.</summary>
    public class cCustomProperties
    {
        private Tools oTools;
        private readonly GwDb oDb;

        public cCustomProperties(ref Tools roTools)
        {
            oTools = roTools;
            oDb = new GwDb(roTools);
        }

        /// <summary>
        /// Properties of object type <paramref name="iObjectType"/> for class object
        /// <paramref name="iObjectTypeId"/> (e.g. a genealogy key): Tables[0] the characteristics,
        /// Tables[1] their list values.
        /// </summary>
        public NE.ReturnCode_Nucleus GetCustomProperties(int iObjectType, int iObjectTypeId, int iObjectId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                // The joins shared by both queries, from object class to characteristic.
                const string FROM = " FROM CUSTOM_OBJ_TYPE_CLASS_LINK COL INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID = COL.CLASS_ID"
                    + " INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID = CCM.CHAR_ID";
                // An iObjectTypeId of zero or less takes the properties of every class of the
                // object type.
                string sWhere = " WHERE COL.OBJ_TYPE = " + iObjectType + (iObjectTypeId > 0 ? " AND COL.OBJ_TYPE_ID = " + iObjectTypeId : string.Empty);
                // Characteristics marked obsolete in their class are left out, and the list is
                // sorted by name.
                roDs = oDb.QueryMany("SELECT DISTINCT CM.CHAR_ID, CM.CHAR_NAME, CM.FIELD_NAME, CM.TABLE_ID, CM.DATA_TYPE, CM.LOV_TYPE, CM.FIELD_SIZE, CM.DECIMAL_SIZE, CM.DEFAULT_VALUE, CCM.CLASS_ID, CCM.IS_MANDATORY"
                    + FROM + sWhere + " AND COALESCE(CCM.IS_OBSOLETE, 0) = 0 ORDER BY CM.CHAR_NAME",
                    "SELECT DISTINCT LM.LOV_ID, LM.CLASS_ID, LM.CHAR_ID, LM.LOV_VALUE, LM.LOV_DISPLAY, LM.LOV_DESCRIPTION" + FROM
                    + " INNER JOIN CUSTOM_LOV_MSTR LM ON LM.CLASS_ID = CCM.CLASS_ID AND LM.CHAR_ID = CCM.CHAR_ID" + sWhere);
                return NE.ReturnCode_Nucleus.Success;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return NE.ReturnCode_Nucleus.Failure;
            }
        }
    }
    #endregion

    #region frmTaskDetails
    /// <summary>
    /// The gateway's name for the task details window. It is the WBS module's own window; code
    /// that names its delegates through Nucleus_GateWay.frmTaskDetails gets the same delegate types.
    /// </summary>
    public abstract class frmTaskDetails : WorkBreakdown.frmTaskDetails
    {
    }
    #endregion
}
