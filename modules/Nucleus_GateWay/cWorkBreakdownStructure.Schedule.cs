/*
 * Schedules tasks of a work breakdown structure kept in WBS_DETAILS and starts their workflow
 * runs, checks proposed dates against parent and sub-tasks, sets, clears or resolves date
 * constraints, checks predecessor links for loops, marks tasks complete and spreads task
 * quantities over periods along a beta curve. Public methods come in pairs: a GetSchema method
 * builds an empty input DataSet, and its partner reads the INPUT_MAIN rows, with companion tables
 * matched by PROCESS_ID. The batch methods handle each input row inside its own try block and
 * record the outcome in a GwResult, so one bad row does not stop the rest, and the results are
 * then attached to the caller's DataSet. TaskScheduleAndStartWorkflow and TaskStartWorkFlow both
 * create runs through StartRunFor; StageResources supplies it with first-stage resources built
 * from the task's resource rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NE = Shared.NucleusEnumerators;

namespace Nucleus_GateWay
{
    public partial class cWorkBreakdownStructure
    {
        #region Scheduling and workflow start
        /// <summary>Task status values of WBS_DETAILS.STATUS.</summary>
        internal const int STATUS_NOT_SCHEDULED = 0, STATUS_SCHEDULED = 1, STATUS_IN_PROGRESS = 2, STATUS_ISSUED = 3, STATUS_COMPLETED = 4;

        /// <summary>Input of TaskScheduleAndStartWorkflow: INPUT_MAIN (PROCESS_ID, TASK_ID).</summary>
        public NE.ReturnCode_Nucleus GetSchemaTaskScheduleAndStartWorkflow(ref DataSet roDs, ref string rsErr)
        {
            // A new DataSet replaces whatever roDs held, so the caller gets only the input table
            // and none of its earlier contents.
            roDs = new DataSet();
            GwDb.AddTable(roDs, "INPUT_MAIN", "PROCESS_ID TASK_ID");
            rsErr = string.Empty;
            return OK;
        }

        /// <summary>
        /// Schedules the INPUT_MAIN tasks: a task needs its planned or forecast start and finish;
        /// it gets STATUS 1 (scheduled), PLAN_STATUS 1 and baseline dates when none are kept yet.
        /// With <paramref name="bStartWorkflow"/> a task with a workflow team also gets its workflow
        /// started for its resources.
        /// </summary>
        public NE.ReturnCode_Nucleus TaskScheduleAndStartWorkflow(bool bStartWorkflow, ref DataSet roDs, ref string rsErr)
        {
            // Collects one success or failure entry per input row; Attach hands them back at the
            // end.
            GwResult oRes = new GwResult();
            try
            {
                rsErr = string.Empty;
                // ToList takes a snapshot of the rows before the loop starts, and rows marked
                // Deleted are skipped.
                foreach (DataRow r in roDs.Tables["INPUT_MAIN"].Rows.Cast<DataRow>().Where(x => x.RowState != DataRowState.Deleted).ToList())
                {
                    // A missing PROCESS_ID or TASK_ID becomes 0. Unless a task with id 0 exists,
                    // such a row fails at the lookup below.
                    int iPid = GwDb.Int(r, "PROCESS_ID", 0), iTask = GwDb.Int(r, "TASK_ID", 0);
                    // Stays null until the task row is read, so a failure raised before that point
                    // is reported without a name.
                    string sName = null;
                    try
                    {
                        DataTable oT = oDb.Query("SELECT * FROM WBS_DETAILS WHERE TASK_ID = " + iTask);
                        if (oT.Rows.Count == 0) throw new Exception("The task no longer exists.");
                        DataRow t = oT.Rows[0];
                        sName = GwDb.Str(t, "TASK_NAME");
                        int iStatus = GwDb.Int(t, "STATUS", 0);
                        // Only statuses below 3 pass. A scheduled or in-progress task can be
                        // scheduled again; an issued or completed one fails this row.
                        if (iStatus >= STATUS_ISSUED) throw new Exception("The task is issued or completed.");
                        // Plan and forecast are chosen separately for start and finish. With a
                        // plan start and no plan finish, the start comes from the plan and the
                        // finish from the forecast.
                        object oStart = GwDb.Has(t, "PLAN_START_DATE") ? t["PLAN_START_DATE"] : t["FORECAST_START_DATE"];
                        object oFinish = GwDb.Has(t, "PLAN_FINISH_DATE") ? t["PLAN_FINISH_DATE"] : t["FORECAST_FINISH_DATE"];
                        // Values that are not typed as DateTime, such as DBNull, fail the row
                        // here.
                        if (!(oStart is DateTime) || !(oFinish is DateTime)) throw new Exception("The task has no start and finish dates.");
                        // A finish equal to the start passes; only a finish earlier than the start
                        // is refused.
                        if ((DateTime)oFinish < (DateTime)oStart) throw new Exception("The task finishes before it starts.");
                        // Holds the columns to update; PLAN_STATUS and the edit stamp are written
                        // on every successful row.
                        Dictionary<string, object> d = new Dictionary<string, object> { { "PLAN_STATUS", 1 }, { "LAST_EDITED_BY", oDb.Login }, { "LAST_EDITED_ON", oDb.Now() } };
                        // STATUS is only raised and never lowered, so a task already in progress
                        // (2) keeps status 2.
                        if (iStatus < STATUS_SCHEDULED) d["STATUS"] = STATUS_SCHEDULED;
                        // Only empty date columns are filled. For example, with no plan dates and
                        // forecast day 1 to day 10, plan, baseline and forecast all end up as day
                        // 1 to day 10. Baseline dates that are already set are never moved.
                        if (!GwDb.Has(t, "PLAN_START_DATE")) d["PLAN_START_DATE"] = oStart;
                        if (!GwDb.Has(t, "PLAN_FINISH_DATE")) d["PLAN_FINISH_DATE"] = oFinish;
                        if (!GwDb.Has(t, "FORECAST_START_DATE")) d["FORECAST_START_DATE"] = oStart;
                        if (!GwDb.Has(t, "FORECAST_FINISH_DATE")) d["FORECAST_FINISH_DATE"] = oFinish;
                        if (!GwDb.Has(t, "BASELINE_START_DATE")) d["BASELINE_START_DATE"] = oStart;
                        if (!GwDb.Has(t, "BASELINE_FINISH_DATE")) d["BASELINE_FINISH_DATE"] = oFinish;
                        // The schedule update is written before the workflow starts. If
                        // StartRunFor then throws, the row is reported as failed but the new dates
                        // and status remain.
                        oDb.Exec(oDb.Update("WBS_DETAILS", d, "TASK_ID = " + iTask));
                        WriteLog(iTask, "Task scheduled");
                        // Read from the row fetched before the update, which leaves WF_TEAM_ID
                        // unchanged.
                        int iTeam = GwDb.Int(t, "WF_TEAM_ID", 0);
                        if (bStartWorkflow && iTeam > 0)
                        {
                            // Builds resource rows for the team's lowest STAGE_ID from the task's
                            // own resource logins.
                            DataTable oRes2 = StageResources(iTask, iTeam);
                            // No routing comments are passed. StartRunFor refuses the task when
                            // none of these rows has a login, when the team id is not positive, or
                            // when a run is already open.
                            StartRunFor(iTask, iTeam, oRes2.Rows.Cast<DataRow>().ToArray(), null);
                        }
                        oRes.Ok(iPid, iTask, sName);
                    }
                    catch (Exception oEx)
                    {
                        oRes.Fail(iPid, iTask, sName, oEx.Message);
                    }
                }
                // Attach merges the collected results into roDs, fills rsErr and supplies the
                // return code.
                return oRes.Attach(roDs, ref rsErr);
            }
            catch (Exception oEx)
            {
                // Reached only when something outside the per-row try fails, for example a missing
                // INPUT_MAIN table.
                return Fail(oEx, ref rsErr);
            }
        }

        /// <summary>
        /// Input of TaskStartWorkFlow: INPUT_MAIN, INPUT_RESOURCES and INPUT_MAIL per process. INPUT_MAIN's
        /// WF_ID and OBJECT_ID are int, as the window's task tables have their ids (it merges its tasks into the result).
        /// </summary>
        public NE.ReturnCode_Nucleus GetSchemaStartWorkFlow(ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            DataTable oMain = GwDb.AddTable(roDs, "INPUT_MAIN", "PROCESS_ID WF_ID OBJECT_ID OBJECT_TYPE APPROVAL_OF_STAGE TASK_FOR_NEXT_STAGE TASK_FOR_NEXT_STAGE_CC_USER ROUTING_COMMENTS");
            oMain.Columns["WF_ID"].DataType = oMain.Columns["OBJECT_ID"].DataType = typeof(int);
            // TaskStartWorkFlow matches resource rows to their INPUT_MAIN row through PROCESS_ID.
            GwDb.AddTable(roDs, "INPUT_RESOURCES", "PROCESS_ID STAGE_ID LOGIN_NAME RESOURCE_TYPE SEQUENCE LOCK_SEQUENCE");
            GwDb.AddTable(roDs, "INPUT_MAIL", "PROCESS_ID MAIL_SUBJECT MAIL_CONTENT");
            rsErr = string.Empty;
            return OK;
        }

        /// <summary>Starts the workflow (WF_ID = workflow team) of each INPUT_MAIN task for its INPUT_RESOURCES.</summary>
        public NE.ReturnCode_Nucleus TaskStartWorkFlow(ref DataSet roDs, ref string rsErr)
        {
            GwResult oRes = new GwResult();
            try
            {
                rsErr = string.Empty;
                foreach (DataRow r in roDs.Tables["INPUT_MAIN"].Rows.Cast<DataRow>().Where(x => x.RowState != DataRowState.Deleted).ToList())
                {
                    // OBJECT_ID carries the task id, and WF_ID carries the workflow team id.
                    int iPid = GwDb.Int(r, "PROCESS_ID", 0), iTask = GwDb.Int(r, "OBJECT_ID", 0);
                    try
                    {
                        // The caller's INPUT_RESOURCES rows for this process are used as given,
                        // without StageResources, and ROUTING_COMMENTS goes onto every routing
                        // row.
                        StartRunFor(iTask, GwDb.Int(r, "WF_ID", 0), GwDb.Rows(roDs, "INPUT_RESOURCES", iPid), GwDb.Str(r, "ROUTING_COMMENTS"));
                        // The name is looked up only after the run starts. For that reason a
                        // failed row is reported with a null name.
                        oRes.Ok(iPid, iTask, TaskName(iTask));
                    }
                    catch (Exception oEx)
                    {
                        oRes.Fail(iPid, iTask, null, oEx.Message);
                    }
                }
                return oRes.Attach(roDs, ref rsErr);
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }

        /// <summary>
        /// Resources of the first stage of a workflow team for a task: the task's resources
        /// (STAGE_ID, LOGIN_NAME, RESOURCE_TYPE, SEQUENCE, LOCK_SEQUENCE).
        /// </summary>
        internal DataTable StageResources(int iTask, int iTeam)
        {
            // The smallest STAGE_ID of the team counts as the first stage. A team with no stage
            // rows gives the fallback 0.
            int iStage = oDb.ScalarInt("SELECT MIN(STAGE_ID) FROM WF_TEAM_STAGE_DET WHERE WF_TEAM_ID = " + iTeam, 0);
            // Each distinct non-null login of the task becomes one resource row on that stage,
            // with RESOURCE_TYPE 0, SEQUENCE 1 and LOCK_SEQUENCE 0. Only LOGIN_NAME varies between
            // rows, so DISTINCT yields one row per login.
            return oDb.Query("SELECT DISTINCT " + iStage + " AS STAGE_ID, LOGIN_NAME, 0 AS RESOURCE_TYPE, 1 AS SEQUENCE, 0 AS LOCK_SEQUENCE FROM WBS_TASK_RESOURCE_DUR"
                + " WHERE TASK_ID = " + iTask + " AND LOGIN_NAME IS NOT NULL", "WF_RESOURCES");
        }

        /// <summary>
        /// Creates the workflow run of a task (WF_RUN, WF_RUN_STAGE_STATUS and one pending routing
        /// per resource in WF_RUN_ROUTING_HISTORY and WF_RUN_STAGE_RES_LIST) and marks the task in progress.
        /// </summary>
        internal void StartRunFor(int iTask, int iTeam, DataRow[] aResources, string sComments)
        {
            if (iTask <= 0) throw new Exception("No task given.");
            if (iTeam <= 0) throw new Exception("The task has no workflow team.");
            // A task may have only one open run (STATUS 0) of OBJECT_TYPE 'TSK'; a second start is
            // refused before anything is written.
            if (oDb.ScalarInt("SELECT COUNT(*) FROM WF_RUN WHERE OBJECT_TYPE = 'TSK' AND OBJECT_ID = " + iTask + " AND STATUS = 0") > 0)
                throw new Exception("The workflow of the task is already running.");
            // Resource rows without a login are dropped before counting, so a list made only of
            // such rows is refused as empty.
            List<DataRow> lRes = aResources.Where(x => GwDb.Has(x, "LOGIN_NAME")).ToList();
            if (lRes.Count == 0) throw new Exception("The task has no resources to route to.");
            // One timestamp is shared by the run, by every routing row and by nothing else, so
            // they all carry the same start time.
            string sNow = oDb.Now();
            // The run's stage comes from the first kept resource; rows from StageResources all
            // carry the same lowest stage.
            int iRun = oDb.NextId("NEXT_RUN_ID"), iRouting = oDb.NextId("NEXT_ROUTING_ID"), iStage = GwDb.Int(lRes[0], "STAGE_ID", 0);
            // The statements are only built here; none are executed until all of them have been
            // collected below.
            List<string> lSql = new List<string>
            {
                oDb.Insert("WF_RUN", new Dictionary<string, object> { { "RUN_ID", iRun }, { "OBJECT_TYPE", "TSK" }, { "OBJECT_ID", iTask }, { "WF_TEAM_ID", iTeam },
                    { "GUIDED_UNGUIDED", 1 }, { "STATUS", 0 }, { "STARTED_BY", oDb.Login }, { "STARTED_ON", sNow } }),
                oDb.Insert("WF_RUN_STAGE_STATUS", new Dictionary<string, object> { { "ROUTING_ID", iRouting }, { "RUN_ID", iRun }, { "STAGE_ID", iStage }, { "STATUS", 0 },
                    { "IS_HELD", 0 }, { "IS_EXTERNAL", 0 }, { "APPROVAL_OF_STAGE", 0 } })
            };
            // ROUTING_SUB_ID counts 1, 2, 3 … in resource order under the single ROUTING_ID.
            int iSub = 0;
            foreach (DataRow r in lRes)
            {
                // Each routing row falls back to the run's stage and to SEQUENCE 1 when the
                // resource row lacks them; FROM_STAGE_ID 0 marks a routing that did not come from
                // an earlier stage.
                lSql.Add(oDb.Insert("WF_RUN_ROUTING_HISTORY", new Dictionary<string, object> { { "RUN_ID", iRun }, { "ROUTING_ID", iRouting }, { "ROUTING_SUB_ID", ++iSub },
                    { "SENT_BY", oDb.Login }, { "SENT_TO", r["LOGIN_NAME"] }, { "SENT_DATE", sNow }, { "SENT_TO_STAGE_ID", GwDb.Int(r, "STAGE_ID", iStage) }, { "FROM_STAGE_ID", 0 },
                    { "SEQUENCE", GwDb.Int(r, "SEQUENCE", 1) }, { "STATUS", 0 }, { "ROUTE_STATUS", 0 }, { "IS_READ", 0 }, { "ROUTE_SUB_TYPE", 2 }, { "PROGRESS_MODE", 1 }, { "GUIDED_UNGUIDED", 1 },
                    { "ROUTING_COMMENTS", sComments } }));
                // the run keeps its stage resources (the task's users on the run, read back by WBSTools.UPDATE_WBS_WF_TABLES)
                lSql.Add(oDb.Insert("WF_RUN_STAGE_RES_LIST", new Dictionary<string, object> { { "RUN_ID", iRun }, { "STAGE_ID", GwDb.Int(r, "STAGE_ID", iStage) },
                    { "LOGIN_NAME", r["LOGIN_NAME"] }, { "SEQUENCE", GwDb.Int(r, "SEQUENCE", 1) }, { "LOCK_SEQUENCE", GwDb.Int(r, "LOCK_SEQUENCE", 0) } }));
            }
            // Raises the task to in progress only from null, 0 or 1, so issued or completed tasks
            // keep their status.
            lSql.Add("UPDATE WBS_DETAILS SET STATUS = " + STATUS_IN_PROGRESS + " WHERE TASK_ID = " + iTask + " AND (STATUS IS NULL OR STATUS < " + STATUS_IN_PROGRESS + ")");
            // Every statement is handed to oDb.Exec in one call, after all checks above have
            // passed, so a refused start writes nothing.
            oDb.Exec(lSql);
            WriteLog(iTask, "Workflow started");
        }
        #endregion

        #region Date validation
        /// <summary>Input of PrevalidateScheduleDates: INPUT_MAIN with the task's proposed dates.</summary>
        public NE.ReturnCode_Nucleus GetSchemaPrevalidateScheduleDates(ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            GwDb.AddTable(roDs, "INPUT_MAIN", "PROCESS_ID TASK_ID PARENT_ID PLAN_START_DATE PLAN_FINISH_DATE FORECAST_START_DATE FORECAST_FINISH_DATE ACT_START_DATE ACT_FINISH_DATE VALIDATE_IF_CHANGED");
            rsErr = string.Empty;
            return OK;
        }

        /// <summary>
        /// Checks proposed dates; one result row per input row with *_VIOLATED flags:
        /// 0 = fine, 1 = the date does not cover the task's sub-tasks (summary start after the
        /// earliest sub-task start, or finish before the latest sub-task finish) or the finish is
        /// before the start, 2 = the date lies outside the parent task's dates.
        /// TASK_STATUS_VIOLATED is 1 when an actual finish is given without an actual start.
        /// </summary>
        public NE.ReturnCode_Nucleus PrevalidateScheduleDates(DataSet oDsInput, ref DataSet roDsViolated, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                // Each kind names a pair of columns, <kind>_START_DATE and <kind>_FINISH_DATE,
                // both in the input and in WBS_DETAILS.
                string[] aKinds = { "PLAN", "FORECAST", "ACT" };
                DataTable oOut = new DataTable("VIOLATED_DATES");
                // Output layout: the three ids, a start flag and a finish flag per kind, and
                // TASK_STATUS_VIOLATED.
                foreach (string c in new[] { "PROCESS_ID", "TASK_ID", "PARENT_ID" }) oOut.Columns.Add(c, typeof(int));
                foreach (string k in aKinds) { oOut.Columns.Add(k + "_START_VIOLATED", typeof(int)); oOut.Columns.Add(k + "_FINISH_VIOLATED", typeof(int)); }
                oOut.Columns.Add("TASK_STATUS_VIOLATED", typeof(int));
                foreach (DataRow r in oDsInput.Tables["INPUT_MAIN"].Rows)
                {
                    // A TASK_ID of 0 or less stands for a task with no stored row, so it has no
                    // stored dates and no sub-tasks.
                    int iTask = GwDb.Int(r, "TASK_ID", 0), iParent = GwDb.Int(r, "PARENT_ID", 0);
                    DataRow oStored = iTask > 0 ? oDb.Query("SELECT * FROM WBS_DETAILS WHERE TASK_ID = " + iTask).Rows.Cast<DataRow>().FirstOrDefault() : null;
                    // An input PARENT_ID wins; without one, the stored parent is used.
                    if (iParent <= 0 && oStored != null) iParent = GwDb.Int(oStored, "PARENT_ID", 0);
                    DataRow oPar = iParent > 0 ? oDb.Query("SELECT * FROM WBS_DETAILS WHERE TASK_ID = " + iParent).Rows.Cast<DataRow>().FirstOrDefault() : null;
                    // Only direct children (PARENT_ID equal to the task) are compared, not deeper
                    // descendants.
                    DataTable oKids = iTask > 0 ? oDb.Query("SELECT * FROM WBS_DETAILS WHERE PARENT_ID = " + iTask) : new DataTable();
                    // With VALIDATE_IF_CHANGED = 1, plan and forecast values are taken from the
                    // stored row and the input values are ignored; actual dates are still read
                    // from the input.
                    bool bStoredOnly = GwDb.Int(r, "VALIDATE_IF_CHANGED", 0) == 1;
                    DataRow o = oOut.NewRow();
                    // A missing PROCESS_ID is reported as 1.
                    o["PROCESS_ID"] = GwDb.Int(r, "PROCESS_ID", 1); o["TASK_ID"] = iTask; o["PARENT_ID"] = iParent;
                    // Because && binds tighter than ||, an input value is used when it is present
                    // and the row is not stored-only, or when it is an ACT column and present;
                    // otherwise the stored value is used, or DBNull when there is no stored row.
                    Func<string, object> Date = c => r.Table.Columns.Contains(c) && r[c] != DBNull.Value && !bStoredOnly || c.StartsWith("ACT") && r.Table.Columns.Contains(c) && r[c] != DBNull.Value
                        ? r[c] : (oStored != null ? oStored[c] : DBNull.Value);
                    foreach (string k in aKinds)
                    {
                        // Both dates pass through AsDate, so strings that parse as dates count and
                        // anything unparsable counts as missing.
                        DateTime? s = AsDate(Date(k + "_START_DATE")), f = AsDate(Date(k + "_FINISH_DATE"));
                        int iS = 0, iF = 0;
                        // A finish before its start sets the finish flag to 1, whichever check
                        // follows.
                        if (s.HasValue && f.HasValue && f < s) iF = 1;
                        // Actual dates are checked only for finish-before-start, never against
                        // sub-tasks or parent.
                        if (k != "ACT" && oKids.Rows.Count > 0 && oKids.Columns.Contains(k + "_START_DATE"))
                        {
                            // Earliest child start and latest child finish, ignoring empty dates;
                            // with no child dates at all, Min and Max give null and no child check
                            // applies.
                            DateTime? ks = oKids.Rows.Cast<DataRow>().Select(x => AsDate(x[k + "_START_DATE"])).Where(x => x.HasValue).Min();
                            DateTime? kf = oKids.Rows.Cast<DataRow>().Select(x => AsDate(x[k + "_FINISH_DATE"])).Where(x => x.HasValue).Max();
                            // Example: summary start day 5, earliest child start day 3 → start
                            // flag 1.
                            if (s.HasValue && ks.HasValue && s > ks) iS = 1;
                            if (f.HasValue && kf.HasValue && f < kf) iF = 1;
                        }
                        if (k != "ACT" && oPar != null)
                        {
                            DateTime? ps = AsDate(oPar[k + "_START_DATE"]), pf = AsDate(oPar[k + "_FINISH_DATE"]);
                            // Code 2 is set only when the flag is still 0, so a sub-task violation
                            // (1) takes precedence. Example: parent dates day 10 to day 20, task
                            // start day 8 → start flag 2.
                            if (iS == 0 && s.HasValue && (ps.HasValue && s < ps || pf.HasValue && s > pf)) iS = 2;
                            // A finish later than the parent finish, or earlier than the parent
                            // start, gives 2 on the same terms.
                            if (iF == 0 && f.HasValue && (pf.HasValue && f > pf || ps.HasValue && f < ps)) iF = 2;
                        }
                        o[k + "_START_VIOLATED"] = iS; o[k + "_FINISH_VIOLATED"] = iF;
                    }
                    // Uses the same source rules as the date checks: an actual finish with no
                    // actual start gives 1.
                    o["TASK_STATUS_VIOLATED"] = AsDate(Date("ACT_FINISH_DATE")).HasValue && !AsDate(Date("ACT_START_DATE")).HasValue ? 1 : 0;
                    oOut.Rows.Add(o);
                }
                // roDsViolated is replaced with a new DataSet holding only the VIOLATED_DATES
                // table.
                roDsViolated = new DataSet();
                roDsViolated.Tables.Add(oOut);
                return OK;
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }

        /// <summary>
        /// DateTime values come back unchanged; other values are parsed with DateTime.TryParse
        /// under the current culture, and null, DBNull or unparsable text give null.
        /// </summary>
        private static DateTime? AsDate(object o)
        {
            DateTime d;
            if (o is DateTime) return (DateTime)o;
            return o != null && o != DBNull.Value && DateTime.TryParse(o.ToString(), out d) ? d : (DateTime?)null;
        }
        #endregion

        #region Constraints
        /// <summary>Input of ManageConstraints: INPUT_MAIN (WBS_ID, TASK_ID -1 = whole WBS, ACTION, flags).</summary>
        public NE.ReturnCode_Nucleus GetSchemaManageConstraints(ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            GwDb.AddTable(roDs, "INPUT_MAIN", "PROCESS_ID WBS_ID TASK_ID ACTION IS_FORECAST_START_CONSTRAINT IS_FORECAST_FINISH_CONSTRAINT");
            rsErr = string.Empty;
            return OK;
        }

        /// <summary>
        /// ACTION 0 sets constraints from the forecast dates (start and/or finish as flagged),
        /// 1 removes the constraints, 2 resolves them (forecast dates take the constraint dates).
        /// Failed processes are in Tables[1] and flagged in INPUT_MAIN (_PROCESS_STATUS_ -1,
        /// _NUCLEUS_ERROR_MESSAGE_).
        /// </summary>
        public NE.ReturnCode_Nucleus ManageConstraints(ref DataSet roDs, ref string rsErr)
        {
            GwResult oRes = new GwResult();
            try
            {
                rsErr = string.Empty;
                // A single timestamp serves as LAST_EDITED_ON for every row of the call.
                string sNow = oDb.Now();
                foreach (DataRow r in roDs.Tables["INPUT_MAIN"].Rows.Cast<DataRow>().Where(x => x.RowState != DataRowState.Deleted).ToList())
                {
                    // TASK_ID defaults to -1, meaning the whole WBS; PROCESS_ID defaults to 1.
                    int iPid = GwDb.Int(r, "PROCESS_ID", 1), iTask = GwDb.Int(r, "TASK_ID", -1), iWbs = GwDb.Int(r, "WBS_ID", 0);
                    try
                    {
                        // A positive task id targets that task alone; otherwise every task of the
                        // WBS is targeted.
                        string sWhere = iTask > 0 ? "TASK_ID = " + iTask : "WBS_ID = " + iWbs;
                        if (iTask <= 0 && iWbs <= 0) throw new Exception("No task or WBS given.");
                        List<string> lSet = new List<string>();
                        // A missing ACTION counts as 0. An unknown action adds nothing, so nothing
                        // is written, yet the row is still reported as a success.
                        switch (GwDb.Int(r, "ACTION", 0))
                        {
                            case 0:
                                if (GwDb.Int(r, "IS_FORECAST_START_CONSTRAINT", 0) == 1) lSet.Add("CONSTRAINT_START = FORECAST_START_DATE");
                                if (GwDb.Int(r, "IS_FORECAST_FINISH_CONSTRAINT", 0) == 1) lSet.Add("CONSTRAINT_FINISH = FORECAST_FINISH_DATE");
                                // The creator is stamped only when at least one flag is set.
                                // ACTION 0 with neither flag therefore writes nothing.
                                if (lSet.Count > 0) lSet.Add("CONSTRAINT_CREATED_BY = " + oDb.Q(oDb.Login));
                                break;
                            case 1:
                                lSet.Add("CONSTRAINT_START = NULL"); lSet.Add("CONSTRAINT_FINISH = NULL"); lSet.Add("CONSTRAINT_CREATED_BY = NULL");
                                break;
                            case 2:
                                // COALESCE lets a forecast date take the constraint date only
                                // where one is set; the constraint columns themselves are left as
                                // they are.
                                lSet.Add("FORECAST_START_DATE = COALESCE(CONSTRAINT_START, FORECAST_START_DATE)");
                                lSet.Add("FORECAST_FINISH_DATE = COALESCE(CONSTRAINT_FINISH, FORECAST_FINISH_DATE)");
                                break;
                        }
                        // WBS-wide updates skip issued and completed tasks (STATUS 3 or more); a
                        // single-task update applies whatever the task's status.
                        if (lSet.Count > 0)
                            oDb.Exec("UPDATE WBS_DETAILS SET " + string.Join(", ", lSet) + ", LAST_EDITED_BY = " + oDb.Q(oDb.Login) + ", LAST_EDITED_ON = " + oDb.Q(sNow)
                                + " WHERE " + sWhere + (iTask > 0 ? string.Empty : " AND (STATUS IS NULL OR STATUS < " + STATUS_ISSUED + ")"));
                        // Recorded as a success even when nothing was written.
                        oRes.Ok(iPid, iTask);
                    }
                    catch (Exception oEx)
                    {
                        oRes.Fail(iPid, iTask, null, oEx.Message);
                    }
                }
                // The return code is fixed here, before the result table is trimmed below.
                NE.ReturnCode_Nucleus e = oRes.Attach(roDs, ref rsErr);
                DataTable oMain = roDs.Tables["INPUT_MAIN"];
                if (!oMain.Columns.Contains("_NUCLEUS_ERROR_MESSAGE_")) oMain.Columns.Add("_NUCLEUS_ERROR_MESSAGE_", typeof(string));
                // Copies each result's message onto every INPUT_MAIN row with the same PROCESS_ID,
                // success rows included.
                foreach (DataRow r in oRes.oDt.Rows)
                    foreach (DataRow m in oMain.Select("PROCESS_ID = " + GwDb.Int(r["PROCESS_ID"]))) m["_NUCLEUS_ERROR_MESSAGE_"] = r["NUCLEUS_ERROR_MESSAGE"];
                // Leaves the copied messages as unchanged rows, and removes any rows still in
                // Deleted state from the table.
                oMain.AcceptChanges();
                // The callers read any row of the second table as a failed task: only the failures stay in it.
                foreach (DataRow r in oRes.oDt.Select("PROCESS_STATUS = 1")) oRes.oDt.Rows.Remove(r);
                return e;
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }

        #endregion

        #region Links and related items
        /// <summary>Input of AutoTaskLinking (the task input tables).</summary>
        public NE.ReturnCode_Nucleus GetSchemaAutoTaskLinking(ref DataSet roDs, ref string rsErr)
        {
            // default(NE.Task.Operations) is the enum's zero value; the task schema's return value
            // is cast to the Nucleus return code.
            return (NE.ReturnCode_Nucleus)GetSchema_Task(default(NE.Task.Operations), ref roDs, ref rsErr);
        }

        /// <summary>Links the INPUT_TASK_RELATED_ITEMS_CREATE objects to the INPUT_MAIN tasks.</summary>
        public NE.ReturnCode_Nucleus AutoTaskLinking(ref DataSet roDs, ref string rsErr)
        {
            // Delegates to ManageTask with the zero operation value and casts its result the same
            // way.
            return (NE.ReturnCode_Nucleus)ManageTask(default(NE.Task.Operations), ref roDs, ref rsErr);
        }

        /// <summary>
        /// Checks INPUT_TASK_LINKED_WBS_CREATE before linking: a predecessor must exist, may not be
        /// the task, its ancestor or descendant, and may not already depend on the task.
        /// </summary>
        public NE.ReturnCode_Nucleus ValidateTaskLinking(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                // Every problem of every process is collected, so the caller sees all bad links at
                // once instead of only the first.
                List<string> lErr = new List<string>();
                foreach (int iPid in ProcessIds(roDs))
                {
                    // The task comes from TaskOf, given the first INPUT_MAIN row of the process or
                    // null when that process has none.
                    int iTask = TaskOf(roDs, iPid, GwDb.Rows(roDs, "INPUT_MAIN", iPid).FirstOrDefault());
                    int iWbs = oDb.ScalarInt("SELECT WBS_ID FROM WBS_DETAILS WHERE TASK_ID = " + iTask);
                    // A task without a positive stored WBS_ID skips the whole process and reports
                    // no error.
                    if (iWbs <= 0) continue;
                    // The task together with its sub-tasks, none of which may become its
                    // predecessor.
                    List<int> lTree = SubTree(iWbs, iTask);
                    DataTable oAll = oDb.Query("SELECT TASK_ID, PARENT_ID FROM WBS_DETAILS WHERE WBS_ID = " + iWbs);
                    // All relationships are loaded, not only this WBS's, so loops through other
                    // structures are also found.
                    DataTable oRel = oDb.Query("SELECT TASK_ID, PRE_TASK_ID FROM TASK_RELATIONSHIP");
                    foreach (DataRow r in GwDb.Rows(roDs, "INPUT_TASK_LINKED_WBS_CREATE", iPid))
                    {
                        int iPre = GwDb.Int(r, "PRE_TASK_ID", 0);
                        string sPre = TaskName(iPre);
                        // The checks run in order and only the first one that matches is reported
                        // for each link. The name is read before the existence check, which is why
                        // a missing predecessor is named by its id.
                        if (iPre <= 0 || oDb.ScalarInt("SELECT COUNT(*) FROM WBS_DETAILS WHERE TASK_ID = " + iPre) == 0) lErr.Add("The predecessor task " + iPre + " does not exist.");
                        else if (lTree.Contains(iPre)) lErr.Add(sPre + ": a task cannot depend on itself or on one of its sub-tasks.");
                        else if (IsAncestor(oAll, iPre, iTask)) lErr.Add(sPre + ": a task cannot depend on its parent task.");
                        else if (DependsOn(oRel, iPre, iTask)) lErr.Add(sPre + ": the link would create a loop of predecessors.");
                    }
                }
                // All messages are joined by newlines into rsErr; any message at all turns the
                // result into FAIL.
                rsErr = string.Join(Environment.NewLine, lErr);
                return lErr.Count == 0 ? OK : FAIL;
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }

        /// <summary>
        /// Walks up the PARENT_ID chain of iTask within this WBS, comparing each parent with the
        /// candidate. Example: chain 7 → 4 → 1 with candidate 1 returns true at the second step.
        /// The walk stops when a parent has no row here, or after 100 steps so that a loop in the
        /// parent chain cannot run forever.
        /// </summary>
        private static bool IsAncestor(DataTable oAll, int iCandidate, int iTask)
        {
            int iGuard = 0;
            for (DataRow[] a = oAll.Select("TASK_ID = " + iTask); a.Length > 0 && iGuard++ < 100; a = oAll.Select("TASK_ID = " + GwDb.Int(a[0]["PARENT_ID"], 0)))
                if (GwDb.Int(a[0]["PARENT_ID"], 0) == iCandidate) return true;
            return false;
        }

        /// <summary>True when <paramref name="iTask"/> reaches <paramref name="iTarget"/> through predecessor links.</summary>
        private static bool DependsOn(DataTable oRel, int iTask, int iTarget)
        {
            // Depth-first walk from iTask over PRE_TASK_ID edges. Called with the proposed
            // predecessor and the task: if the task is already upstream of that predecessor, the
            // new link would close a loop. Example: A has predecessor B and B has C; proposing A
            // as C's predecessor walks A → B → C and returns true.
            HashSet<int> oSeen = new HashSet<int>();
            Stack<int> oStack = new Stack<int>();
            oStack.Push(iTask);
            while (oStack.Count > 0)
            {
                int i = oStack.Pop();
                // The target test comes before the visited test, so reaching the target returns
                // true even on a repeat visit.
                if (i == iTarget) return true;
                // The seen set stops revisits, so existing loops in TASK_RELATIONSHIP cannot trap
                // the walk.
                if (!oSeen.Add(i)) continue;
                foreach (DataRow r in oRel.Select("TASK_ID = " + i)) oStack.Push(GwDb.Int(r["PRE_TASK_ID"]));
            }
            return false;
        }

        /// <summary>
        /// Completes a task once its related objects are all released: PERCENT_COMPLETED 100,
        /// actual dates set where missing, STATUS 4.
        /// </summary>
        public NE.ReturnCode_Nucleus UpdateRelatedTaskDetails(int iTaskId, NE.Nucleus_Objects eObject, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                string sNow = oDb.Now();
                // Sets the values without reading the task first. Existing actual dates are kept
                // through COALESCE, and missing ones become the current time, so a task completed
                // this way gets the same actual start and finish.
                oDb.Exec("UPDATE WBS_DETAILS SET PERCENT_COMPLETED = 100, STATUS = " + STATUS_COMPLETED + ", ACT_START_DATE = COALESCE(ACT_START_DATE, " + oDb.Q(sNow) + "),"
                    + " ACT_FINISH_DATE = COALESCE(ACT_FINISH_DATE, " + oDb.Q(sNow) + "), LAST_EDITED_BY = " + oDb.Q(oDb.Login) + ", LAST_EDITED_ON = " + oDb.Q(sNow) + " WHERE TASK_ID = " + iTaskId);
                WriteLog(iTaskId, "Task completed");
                return OK;
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }
        #endregion

        #region Beta distribution
        /// <summary>
        /// Both distribution schemas use this column list, so the input tables share one layout.
        /// </summary>
        private const string BETA_COLUMNS = "PROCESS_ID TASK_ID TASK_NAME ALPHA_VALUE BETA_VALUE BETA_INTERVAL BETA_DISTRIBUTION_TYPE DISTRIBUTION_DATE LOADING_TYPE MONTH_END WEEK";

        public NE.ReturnCode_Nucleus GetSchemaBetaDistributeTask(ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            GwDb.AddTable(roDs, "INPUT_MAIN", BETA_COLUMNS);
            rsErr = string.Empty;
            return OK;
        }

        public NE.ReturnCode_Nucleus GetSchemaUpdateDistributionPropertyToChild(ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            GwDb.AddTable(roDs, "INPUT_MAIN", BETA_COLUMNS);
            // INPUT_TASK_DETAILS holds per-process settings that override the stored ones in
            // UpdateDistributionPropertyToChild.
            GwDb.AddTable(roDs, "INPUT_TASK_DETAILS", BETA_COLUMNS);
            rsErr = string.Empty;
            return OK;
        }

        /// <summary>Copies the distribution settings of each INPUT_MAIN task to all its sub-tasks.</summary>
        public NE.ReturnCode_Nucleus UpdateDistributionPropertyToChild(ref DataSet roDs, ref string rsErr)
        {
            GwResult oRes = new GwResult();
            try
            {
                rsErr = string.Empty;
                // Unlike the scheduling methods, rows are not filtered by RowState here.
                foreach (DataRow r in roDs.Tables["INPUT_MAIN"].Rows.Cast<DataRow>().ToList())
                {
                    int iPid = GwDb.Int(r, "PROCESS_ID", 1), iTask = GwDb.Int(r, "TASK_ID", 0);
                    try
                    {
                        DataTable t = oDb.Query("SELECT WBS_ID, ALPHA_VALUE, BETA_VALUE, BETA_INTERVAL, BETA_DISTRIBUTION_TYPE FROM WBS_DETAILS WHERE TASK_ID = " + iTask);
                        if (t.Rows.Count == 0) throw new Exception("The task no longer exists.");
                        // The stored settings start the update set; each INPUT_TASK_DETAILS row of
                        // the same process then overwrites it key by key, so a later detail row
                        // wins over an earlier one.
                        Dictionary<string, object> d = GwDb.Values(t.Rows[0], "WBS_ID");
                        foreach (DataRow x in GwDb.Rows(roDs, "INPUT_TASK_DETAILS", iPid))
                            foreach (KeyValuePair<string, object> kv in GwDb.Values(x, "PROCESS_ID", "TASK_ID", "TASK_NAME")) d[kv.Key] = kv.Value;
                        // The stored WBS_ID bounds the subtree, and the same values are written to
                        // every task id SubTree returns in one UPDATE.
                        List<int> lIds = SubTree(GwDb.Int(t.Rows[0]["WBS_ID"]), iTask);
                        oDb.Exec(oDb.Update("WBS_DETAILS", d, "TASK_ID IN (" + GwDb.IdList(lIds) + ")"));
                        oRes.Ok(iPid, iTask, GwDb.Str(r, "TASK_NAME"));
                    }
                    catch (Exception oEx)
                    {
                        oRes.Fail(iPid, iTask, GwDb.Str(r, "TASK_NAME"), oEx.Message);
                    }
                }
                return oRes.Attach(roDs, ref rsErr);
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }

        /// <summary>
        /// Spreads the forecast (or budgeted) quantity of each INPUT_MAIN task over its forecast
        /// period in weekly or monthly steps along a beta(ALPHA_VALUE, BETA_VALUE) curve and stores
        /// the periods in WBS_TASK_DISTRIBUTION (with its sub-tasks when asked).
        /// </summary>
        public NE.ReturnCode_Nucleus BetaDistributeTask(int iDistributeOn, bool bDistributeToChild, ref DataSet roDs, ref string rsErr)
        {
            GwResult oRes = new GwResult();
            try
            {
                rsErr = string.Empty;
                // Any value other than ForecastQuantity distributes the budgeted quantity.
                bool bForecast = iDistributeOn == (int)NE.Task.DistributeOn.ForecastQuantity;
                foreach (DataRow r in roDs.Tables["INPUT_MAIN"].Rows.Cast<DataRow>().ToList())
                {
                    int iPid = GwDb.Int(r, "PROCESS_ID", 1), iTask = GwDb.Int(r, "TASK_ID", 0);
                    try
                    {
                        int iWbs = oDb.ScalarInt("SELECT WBS_ID FROM WBS_DETAILS WHERE TASK_ID = " + iTask);
                        if (iWbs <= 0) throw new Exception("The task no longer exists.");
                        // Each task is distributed on its own. If one sub-task fails, the
                        // remaining ones are skipped and the row fails, while the tasks already
                        // done keep their new periods.
                        foreach (int i in bDistributeToChild ? SubTree(iWbs, iTask) : new List<int> { iTask }) Distribute(i, bForecast);
                        oRes.Ok(iPid, iTask, TaskName(iTask));
                    }
                    catch (Exception oEx)
                    {
                        oRes.Fail(iPid, iTask, GwDb.Str(r, "TASK_NAME"), oEx.Message);
                    }
                }
                return oRes.Attach(roDs, ref rsErr);
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }

        private void Distribute(int iTask, bool bForecast)
        {
            // Rows[0] throws when the task is missing; the caller records that as a failed row.
            DataRow t = oDb.Query("SELECT * FROM WBS_DETAILS WHERE TASK_ID = " + iTask).Rows[0];
            // Forecast dates win; plan dates fill in, for start and finish separately.
            DateTime? s = AsDate(t["FORECAST_START_DATE"]) ?? AsDate(t["PLAN_START_DATE"]), f = AsDate(t["FORECAST_FINISH_DATE"]) ?? AsDate(t["PLAN_FINISH_DATE"]);
            // A zero-length period is refused as well, which keeps the day span used as a divisor
            // below positive.
            if (!s.HasValue || !f.HasValue || f <= s) throw new Exception("The task has no valid start and finish dates.");
            decimal dQty, dA, dB;
            // FORECAST_QUANTITY is used only when forecasting was asked for and the column exists;
            // otherwise BUDGETED_QUANTITY.
            GwDb.ToDecimal(GwDb.Str(t, bForecast && t.Table.Columns.Contains("FORECAST_QUANTITY") ? "FORECAST_QUANTITY" : "BUDGETED_QUANTITY"), out dQty);
            // Missing, unparsable or non-positive shape values fall back to 2, which with the beta
            // default gives a symmetric bell centred on the middle of the period.
            if (!GwDb.ToDecimal(GwDb.Str(t, "ALPHA_VALUE"), out dA) || dA <= 0) dA = 2;
            if (!GwDb.ToDecimal(GwDb.Str(t, "BETA_VALUE"), out dB) || dB <= 0) dB = 2;
            // A missing interval counts as weekly; any value other than Weekly is treated as
            // monthly.
            bool bMonthly = GwDb.Int(t, "BETA_INTERVAL", (int)NE.Task.DistributionInterval.Weekly) != (int)NE.Task.DistributionInterval.Weekly;
            List<DateTime> lEnds = new List<DateTime>();
            // Builds the period end dates. Weekly steps add 7 days, and monthly steps jump to the
            // first of the next month; the last end is clipped to the finish. Example: a 20-day
            // span in weekly steps ends at day 7, day 14 and day 20, giving three periods.
            for (DateTime d = s.Value; d < f.Value;)
            {
                d = bMonthly ? new DateTime(d.Year, d.Month, 1).AddMonths(1) : d.AddDays(7);
                lEnds.Add(d < f.Value ? d : f.Value);
            }
            double dSpan = (f.Value - s.Value).TotalDays;
            Func<double, double> Cdf = x => BetaCdf(x, (double)dA, (double)dB);
            // Earlier periods of the task are deleted in the same batch, so a rerun replaces them
            // instead of adding to them.
            List<string> lSql = new List<string> { "DELETE FROM WBS_TASK_DISTRIBUTION WHERE TASK_ID = " + iTask };
            double dPrev = 0;
            for (int i = 0; i < lEnds.Count; i++)
            {
                // Cumulative share at each period end. The last end equals the finish, so x = 1
                // and the share is 1, and the percentages add up to 100 before rounding.
                double dCum = Cdf((lEnds[i] - s.Value).TotalDays / dSpan);
                // Each period gets the increase over the previous end. Example: alpha = beta = 2
                // over 14 days weekly gives cumulative 0.5 at day 7 and 1 at day 14, so 50% and
                // 50% of the quantity. Rounding to 4 places can leave the rounded parts slightly
                // off the total.
                lSql.Add(oDb.Insert("WBS_TASK_DISTRIBUTION", new Dictionary<string, object> { { "TASK_ID", iTask }, { "PERIOD_NO", i + 1 }, { "PERIOD_DATE", lEnds[i] },
                    { "PERCENTAGE", Math.Round((decimal)((dCum - dPrev) * 100), 4) }, { "CUMULATIVE_PERCENTAGE", Math.Round((decimal)(dCum * 100), 4) },
                    { "QUANTITY", Math.Round(dQty * (decimal)(dCum - dPrev), 4) } }));
                dPrev = dCum;
            }
            oDb.Exec(lSql);
        }

        /// <summary>Regularised incomplete beta function I_x(a, b) by numeric integration.</summary>
        private static double BetaCdf(double x, double a, double b)
        {
            // Values of x outside (0, 1) are clamped to 0 or 1 without integrating.
            if (x <= 0) return 0; if (x >= 1) return 1;
            const int N = 400;
            // The unnormalised beta density; the endpoints count as 0, which avoids infinite
            // values when a or b is below 1.
            Func<double, double> Pdf = t => t <= 0 || t >= 1 ? 0 : Math.Pow(t, a - 1) * Math.Pow(1 - t, b - 1);
            Func<double, double, double> Integral = (lo, hi) =>
            {
                // Midpoint rule with N equal slices; the density is sampled only at slice centres,
                // never at the ends.
                double h = (hi - lo) / N, sum = 0;
                for (int i = 0; i < N; i++) { double m = lo + (i + 0.5) * h; sum += Pdf(m) * h; }
                return sum;
            };
            // Dividing by the integral over the whole range normalises the result, so the beta
            // function itself is never needed; a total of 0 or less falls back to a straight line,
            // and Min caps numeric overshoot at 1.
            double dTotal = Integral(0, 1);
            return dTotal <= 0 ? x : Math.Min(1, Integral(0, x) / dTotal);
        }
        #endregion
    }
}
