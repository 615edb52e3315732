/*
 * Creates, updates, deletes, moves, copies and revises work-breakdown tasks stored in WBS_DETAILS
 * and their dependent tables, driven by caller-filled DataSets. The GetSchema methods hand out
 * empty input tables. ManageTask sorts the rows of those tables into processes by PROCESS_ID and
 * either deletes one task or saves one task per process. Saving runs SaveTask, then ChildSql for
 * the child tables, then CustomProperties and ProgressFromRules. ProcessPastTask and ReviseTask
 * work row by row on INPUT_MAIN. Each entry point records a GwResult line per process, so one
 * failing process does not stop the others, and every touched WBS is renumbered by Resequence at
 * the end.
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
        #region Task schema
        /// <summary>The task schema handed out last (see cGatewayOutCalls.ManageTask).</summary>
        internal DataSet oLastTaskSchema;

        /// <summary>Columns of every task input table (callers fill the ones their operation needs).</summary>
        private const string TASK_INPUT_COLUMNS = "PROCESS_ID TASK_ID WBS_ID TASK_REVNO PARENT_ID TASK_NAME TASK_CODE WBS_CODE IS_SUMMARY GENO_KEY DOC_GENO_KEY"
            + " PART_GENO_KEY REMARKS WF_TEAM_ID CONTRIBUTION_TO_PROJECT CHECKLIST_ID SYSTEM_ID AREACODE_ID PRIORITY IS_MILESTONE IS_CUST_SCH CUST_WEIGHTAGE"
            + " BUDGETED_COST FORECAST_START_DATE FORECAST_FINISH_DATE INTR_START_DATE INTR_FINISH_DATE EARLY_START_DATE EARLY_FINISH_DATE LATE_START_DATE"
            + " LATE_FINISH_DATE PLAN_START_DATE PLAN_FINISH_DATE ACT_START_DATE ACT_FINISH_DATE CONSTRAINT_START CONSTRAINT_FINISH DOC_CREATED_ON"
            + " DOC_ORGIN_CODE ORGIN_NAME_CODE APR_REQ_CODE AFTER_BEFORE_ADJACENT_TASK ADJACENT_TASK_ID IS_DOCUMENTTASK DOC_NO CLIENT_DOC_NO VENDOR_DOC_NO"
            + " SHEET_NO CONTRIBUTION_TOWARDS WEIGHTAGE BUDGETED_QUANTITY CONVERSION_FACTOR AS_BUILT_QUANTITY EARNED_QUANTITY UOM PROGRESS_VALUE_TYPE"
            + " BUDGETED_DURATION FORECAST_DURATION FORECAST_COST FORECAST_QUANTITY ACTUAL_DURATION ACTUAL_COST ACTUAL_QUANTITY"
            + " IGNORE_CHILD_SUMMARY_WEIGHTAGE PLANNING_MODE EDIT_ACTUAL PERCENT_COMPLETED STATUS APP_STATUS_CODE INT_STATUS_CODE CLIENT_REF REV_REQ"
            + " DURATION LOGIN_NAME GROUP_CODE IDOC_ID RUN_ID OBJECT_ID OBJECT_TYPE LINK_TYPE PROGRESS_AND_CLOSURE FILE_ID IS_ENCRYPTED PURPOSE_ID"
            + " RELATED_FILE_ID PRE_TASK_ID TYPE LAG RULE_ID RULE_TYPE RULE_DESCRIPTION SL_NO PARENT_RULE_ID COMPLETION_PERCENTAGE EARNED_VALUE"
            + " ACTUAL_VALUE STAGE_NAME RULE_SET_ID CHAR_FIELD CHAR_VALUE LOV_ID AUTO_SCHEDULED_BY AUTO_SCH_OPTION NO_OF_DAYS ALPHA_VALUE BETA_VALUE"
            + " BETA_INTERVAL BETA_DISTRIBUTION_TYPE DISTRIBUTION_DATE LOADING_TYPE MONTH_END WEEK NEED_TO_REVISE_CHILD"
            + " APP_STAT_CODE CUST_PLANNED_VALUE FORECASTED_VALUE INTR_STAT_CODE RULE_TEXT SCHEDULE_CODE STATUS_CODE USER_REV_NO";

        /// <summary>
        /// ProcessIds and TaskOf only look at tables whose names start with INPUT_ or equal
        /// TASK_CUSTOM_PROPERTY. ChildSql and CustomProperties fetch rows by these exact names, so
        /// a renamed table would silently be ignored.
        /// </summary>
        private static readonly string[] saTaskTables =
        {
            "INPUT_MAIN", "INPUT_TASK_DETAILS", "INPUT_TASK_RESOURCES_CREATE", "INPUT_TASK_RESOURCES_UPDATE", "INPUT_TASK_RESOURCES_REMOVE",
            "INPUT_TASK_ACCESS_RESOURCES_CREATE", "INPUT_TASK_ACCESS_RESOURCES_REMOVE", "INPUT_TASK_RELATED_ITEMS_CREATE",
            "INPUT_TASK_RELATED_ITEMS_UPDATE", "INPUT_TASK_RELATED_ITEMS_REMOVE", "INPUT_TASK_RELATED_FILE_CREATE", "INPUT_TASK_RELATED_FILE_UPDATE",
            "INPUT_TASK_RELATED_FILE_REMOVE", "INPUT_TASK_LINKED_WBS_CREATE", "INPUT_TASK_LINKED_WBS_REMOVE", "INPUT_RULE_CREATE", "INPUT_RULE_UPDATE",
            "INPUT_RULE_REMOVE", "INPUT_RULE_SET_REMOVE", "TASK_CUSTOM_PROPERTY"
        };

        /// <summary>Input tables of the task operations (the same set for every operation).</summary>
        public NucleusResult GetSchema_Task(NE.Task.Operations eOperation, ref DataSet roDs, ref string rsErr)
        {
            // eOperation does not change the result; every operation gets the same TASK_INPUT set
            // of tables.
            roDs = new DataSet("TASK_INPUT");
            foreach (string s in saTaskTables) GwDb.AddTable(roDs, s, TASK_INPUT_COLUMNS);
            // Keeps a reference to the schema just built, not a copy, so later changes the caller
            // makes to roDs are visible through oLastTaskSchema.
            oLastTaskSchema = roDs;
            rsErr = string.Empty;
            return OK;
        }

        /// <summary>Input of ProcessPastTask: INPUT_MAIN (TASK_ID, CUT_COPY, WBS_ID, PARENT_ID, IS_MASTER 1 for a WBS master task) and INPUT_PASTE_OPTIONS.</summary>
        public NE.ReturnCode_Nucleus GetSchemaPastTask(ref DataSet roDs, ref string rsErr)
        {
            // CUT_COPY selects MoveTask or CopyTask in ProcessPastTask. PARENT_ID left empty there
            // means top level. IS_MASTER 1 makes CopyTask read WBS_DETAILS_MST.
            roDs = new DataSet();
            GwDb.AddTable(roDs, "INPUT_MAIN", "PROCESS_ID TASK_ID CUT_COPY WBS_ID PARENT_ID IS_MASTER");
            GwDb.AddTable(roDs, "INPUT_PASTE_OPTIONS", "PROCESS_ID OPTIONS");
            rsErr = string.Empty;
            return OK;
        }

        /// <summary>Input of ReviseTask: INPUT_MAIN (TASK_ID, NEED_TO_REVISE_CHILD).</summary>
        public NE.ReturnCode_Nucleus GetSchemaReviseTask(ref DataSet roDs, ref string rsErr)
        {
            // NEED_TO_REVISE_CHILD 0 revises only the named task. Any other value, or none, also
            // revises every sub-task (see ReviseTask).
            roDs = new DataSet();
            GwDb.AddTable(roDs, "INPUT_MAIN", "PROCESS_ID TASK_ID NEED_TO_REVISE_CHILD");
            rsErr = string.Empty;
            return OK;
        }
        #endregion

        #region ManageTask
        /// <summary>
        /// Carries out the task processes of the schema DataSet. Operation DELETE deletes the
        /// INPUT_MAIN tasks (with their sub-tasks). Otherwise, per PROCESS_ID: an INPUT_MAIN row
        /// without TASK_ID but with WBS_ID creates the task (its new TASK_ID is written back);
        /// the non-null task columns of INPUT_MAIN / INPUT_TASK_DETAILS update WBS_DETAILS; the child
        /// tables add, change or remove resources, access users, related items, files,
        /// predecessors, rules and custom property values.
        /// </summary>
        public NucleusResult ManageTask(NE.Task.Operations eOperation, ref DataSet roDs, ref string rsErr)
        {
            // Collects one Ok or Fail entry per PROCESS_ID. Attach later writes them into roDs and
            // sets rsErr.
            GwResult oRes = new GwResult();
            try
            {
                rsErr = string.Empty;
                // Thrown outside the per-process loop, so it reaches the outer catch and fails the
                // whole call instead of a single process.
                if (roDs == null || !roDs.Tables.Contains("INPUT_MAIN")) throw new Exception("The task input has no INPUT_MAIN table.");
                // The enum's name is compared as text, case ignored. Every operation whose name is
                // not DELETE takes the create/update path.
                bool bDelete = eOperation.ToString().Equals("DELETE", StringComparison.OrdinalIgnoreCase);
                // Ascending PROCESS_ID order, so a later process can already see the rows an
                // earlier process created or changed.
                List<int> lPids = ProcessIds(roDs);
                // Gathers each WBS touched, so every WBS is renumbered once after all processes,
                // however many of its tasks changed.
                HashSet<int> oWbs = new HashSet<int>();
                foreach (int iPid in lPids)
                {
                    // Can be null when a process appears only in child tables. TaskOf then takes
                    // the TASK_ID from a child row, and SaveTask can only update, not create.
                    DataRow oMain = GwDb.Rows(roDs, "INPUT_MAIN", iPid).FirstOrDefault();
                    int iTask = TaskOf(roDs, iPid, oMain);
                    // The input name is what the failure entry reports when the task is never read
                    // back from the database.
                    string sName = GwDb.Str(oMain, "TASK_NAME");
                    try
                    {
                        if (bDelete)
                        {
                            // A delete without a positive TASK_ID fails only this process.
                            if (iTask <= 0) throw new Exception("No task given.");
                            // Read before deletion, because the row is gone afterwards.
                            sName = TaskName(iTask);
                            // DeleteTask returns 0 for a task that does not exist. The filter at
                            // the final resequencing loop drops that 0.
                            oWbs.Add(DeleteTask(iTask));
                        }
                        else
                        {
                            // SaveTask returns the new id when the process created a task, so
                            // iTask and the reported result refer to the stored task.
                            iTask = SaveTask(roDs, iPid, oMain, iTask);
                            sName = TaskName(iTask);
                            // The WBS is read from the stored row, not the input. An update that
                            // gives no WBS_ID still renumbers the task's own WBS.
                            oWbs.Add(oDb.ScalarInt("SELECT WBS_ID FROM WBS_DETAILS WHERE TASK_ID = " + iTask));
                        }
                        // Success and failure are recorded per process. The catch below keeps the
                        // loop going for the remaining PROCESS_IDs.
                        oRes.Ok(iPid, iTask, sName);
                    }
                    catch (Exception oEx)
                    {
                        oRes.Fail(iPid, iTask, sName, oEx.Message);
                    }
                }
                // Runs after every process, with no new task and no anchor, so it only renumbers
                // SLNO and TASK_LEVEL. Positions set during creation survive because Resequence
                // keeps siblings in their stored SLNO order.
                foreach (int iWbs in oWbs.Where(w => w > 0)) Resequence(iWbs, 0, 0, false);
                return oRes.Attach(roDs, ref rsErr);
            }
            catch (Exception oEx)
            {
                // Results of processes that already ran are still written into roDs before the
                // overall failure is returned.
                if (roDs != null) oRes.Attach(roDs, ref rsErr);
                return Fail(oEx, ref rsErr);
            }
        }

        /// <summary>
        /// PROCESS_IDs of all input tables, in ascending order. A row without PROCESS_ID belongs to every process
        /// (GwDb.Rows); it makes process 1 only when no row names a process.
        /// </summary>
        private static List<int> ProcessIds(DataSet oDs)
        {
            // A SortedSet removes duplicate ids and yields them in ascending order.
            SortedSet<int> o = new SortedSet<int>();
            bool bUnnamed = false;
            foreach (DataTable t in oDs.Tables)
            {
                // && binds tighter than ||, so a table is skipped when its name is neither INPUT_*
                // nor TASK_CUSTOM_PROPERTY, or when it has no PROCESS_ID column.
                if (!t.TableName.StartsWith("INPUT_") && t.TableName != "TASK_CUSTOM_PROPERTY" || !t.Columns.Contains("PROCESS_ID")) continue;
                // Rows in Deleted state are skipped, since reading their current values would
                // throw.
                foreach (DataRow r in t.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted))
                    if (r["PROCESS_ID"] == DBNull.Value) bUnnamed = true;
                    else o.Add(GwDb.Int(r["PROCESS_ID"], 1));
            }
            // Rows naming processes 2 and 3 plus an unnamed row give [2, 3], because the unnamed
            // row joins each of them. Only unnamed rows give [1]. No rows at all give an empty
            // list, and ManageTask then does nothing.
            if (bUnnamed && o.Count == 0) o.Add(1);
            return o.ToList();
        }

        /// <summary>TASK_ID of a process: INPUT_MAIN first, then any child row.</summary>
        private static int TaskOf(DataSet oDs, int iPid, DataRow oMain)
        {
            // A positive TASK_ID in INPUT_MAIN takes precedence over every child table.
            int i = GwDb.Int(oMain, "TASK_ID", 0);
            if (i > 0) return i;
            // Otherwise the first positive TASK_ID found wins, in table order and then row order.
            // Example: INPUT_MAIN without TASK_ID, plus an INPUT_TASK_RESOURCES_CREATE row with
            // TASK_ID 57 in the same process, makes the process update task 57 instead of creating
            // one.
            foreach (DataTable t in oDs.Tables)
                if (t.Columns.Contains("TASK_ID") && (t.TableName.StartsWith("INPUT_") || t.TableName == "TASK_CUSTOM_PROPERTY"))
                    foreach (DataRow r in GwDb.Rows(oDs, t.TableName, iPid))
                        if ((i = GwDb.Int(r, "TASK_ID", 0)) > 0) return i;
            // 0 tells SaveTask to create a new task (and tells a delete to fail).
            return 0;
        }

        /// <summary>
        /// Returns an empty string when the task row is not found.
        /// </summary>
        private string TaskName(int iTask)
        {
            object o = oDb.Scalar("SELECT TASK_NAME FROM WBS_DETAILS WHERE TASK_ID = " + iTask);
            return o == null ? string.Empty : o.ToString();
        }

        /// <summary>Columns that are keys or set by the gateway and never taken from the input on update (EARNED_QUANTITY from the progress entries).</summary>
        private static readonly string[] saNoUpdate = { "TASK_ID", "WBS_ID", "PROCESS_ID", "TASK_REVNO", "SLNO", "TASK_LEVEL", "LAST_EDITED_BY", "LAST_EDITED_ON", "EARNED_QUANTITY" };

        /// <summary>Creates or updates the task of one process and applies its child tables.</summary>
        private int SaveTask(DataSet oDs, int iPid, DataRow oMain, int iTask)
        {
            // Statements for the task row, the child tables and the rule-set link are gathered
            // here and run together by one oDb.Exec.
            List<string> lSql = new List<string>();
            // One timestamp for every row this save writes, so their LAST_EDITED_ON values match.
            string sNow = oDb.Now();
            Dictionary<string, object> oVals = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            // Values from INPUT_TASK_DETAILS are taken first. With several rows in one process, a
            // later row overwrites the same key from an earlier one.
            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_TASK_DETAILS", iPid))
                foreach (KeyValuePair<string, object> kv in GwDb.Values(r)) oVals[kv.Key] = kv.Value;
            // INPUT_MAIN only adds keys that INPUT_TASK_DETAILS left out. Example: DETAILS
            // TASK_NAME "B" and MAIN TASK_NAME "A" store "B".
            if (oMain != null)
                foreach (KeyValuePair<string, object> kv in GwDb.Values(oMain)) if (!oVals.ContainsKey(kv.Key)) oVals[kv.Key] = kv.Value;
            bool bCreate = iTask <= 0;
            if (bCreate)
            {
                int iWbs = GwDb.Int(oMain, "WBS_ID", 0);
                // WBS_ID for a new task must be in INPUT_MAIN. A WBS_ID given only in
                // INPUT_TASK_DETAILS does not satisfy this check.
                if (iWbs <= 0) throw new Exception("No task or WBS given.");
                // The name is likewise checked in INPUT_MAIN alone, even if INPUT_TASK_DETAILS
                // supplies one.
                if (GwDb.Str(oMain, "TASK_NAME").Trim().Length == 0) throw new Exception("The task name is empty.");
                iTask = CreateTask(iWbs, oVals, sNow);
                // Writes the new id back into the caller's row. AcceptChanges marks the row
                // unchanged, so the caller sees it as stored.
                if (oMain != null && oMain.Table.Columns.Contains("TASK_ID")) { oMain["TASK_ID"] = iTask; oMain.AcceptChanges(); }
                WriteLog(iTask, "Task created");
            }
            else
            {
                // A copy of the gathered values with the saNoUpdate keys removed, compared
                // case-insensitively like oVals.
                Dictionary<string, object> oUpd = oVals.Where(kv => !saNoUpdate.Contains(kv.Key, StringComparer.OrdinalIgnoreCase))
                    .ToDictionary(kv => kv.Key, kv => kv.Value, StringComparer.OrdinalIgnoreCase);
                // When none of the remaining keys is a WBS_DETAILS column, no UPDATE of the task
                // row is built, and only the child tables are applied.
                if (oUpd.Count > 0 && oUpd.Keys.Any(k => oDb.HasColumn("WBS_DETAILS", k)))
                {
                    // Only a task naming itself as parent is refused here.
                    int iParent = oUpd.ContainsKey("PARENT_ID") ? GwDb.Int(oUpd["PARENT_ID"], 0) : 0;
                    if (iParent == iTask) throw new Exception("A task cannot be its own parent.");
                    oUpd["LAST_EDITED_BY"] = oDb.Login;
                    oUpd["LAST_EDITED_ON"] = sNow;
                    lSql.Add(oDb.Update("WBS_DETAILS", oUpd, "TASK_ID = " + iTask));
                    // The new parent is marked as a summary task within the same batch as the
                    // update.
                    if (iParent > 0) lSql.Add("UPDATE WBS_DETAILS SET IS_SUMMARY = 1 WHERE TASK_ID = " + iParent);
                }
                // Runs before any statement is executed. A task that is gone fails the process
                // with nothing written.
                if (oDb.ScalarInt("SELECT COUNT(*) FROM WBS_DETAILS WHERE TASK_ID = " + iTask) == 0) throw new Exception("The task no longer exists.");
            }
            // The row is there at this point: CreateTask inserted it, or the count just above
            // confirmed it.
            DataRow oTask = oDb.Query("SELECT TASK_ID, TASK_REVNO, WBS_ID FROM WBS_DETAILS WHERE TASK_ID = " + iTask).Rows[0];
            // The current revision is stamped on the child rows ChildSql and CustomProperties
            // write.
            int iRev = GwDb.Int(oTask["TASK_REVNO"]);
            // ChildSql only appends statements to lSql. It returns true when any rule statement
            // was added, which later triggers ProgressFromRules.
            bool bRules = ChildSql(oDs, iPid, iTask, iRev, sNow, lSql);
            // Example: INPUT_RULE_CREATE brings set rules 10 and 11 from set 5, so the task is
            // linked to set 5 even if RULE_SET_ID names another set.
            int iRuleSet = RuleSetOfRules(oDs, iPid);   // the set whose rules the task takes, else the one given unless the set is removed
            // Without set rules, a given RULE_SET_ID is used unless the same process also removes
            // the set. In that case ChildSql deletes the link and nothing re-creates it.
            if (iRuleSet <= 0 && oVals.ContainsKey("RULE_SET_ID") && GwDb.Rows(oDs, "INPUT_RULE_SET_REMOVE", iPid).Length == 0) iRuleSet = GwDb.Int(oVals["RULE_SET_ID"], 0);
            if (iRuleSet > 0)
            {
                // Any earlier link is deleted before the insert, so a task keeps exactly one
                // WBS_TASK_RULE_SET row.
                lSql.Add("DELETE FROM WBS_TASK_RULE_SET WHERE TASK_ID = " + iTask);
                lSql.Add(oDb.Insert("WBS_TASK_RULE_SET", new Dictionary<string, object> { { "TASK_ID", iTask }, { "TASK_REV_NO", iRev }, { "RULE_SET_ID", iRuleSet } }));
            }
            // Executes the task update, all child statements and the rule-set link in list order.
            // Deletes come before the inserts that replace them.
            oDb.Exec(lSql);
            // Runs after the batch with its own Exec. It uses the same iRev, so its rows match the
            // revision of the child rows.
            CustomProperties(oDs, iPid, iTask, iRev);
            // Recomputes progress from the rules now stored, so it sees the rules this process
            // just created, changed or removed.
            if (bRules) ProgressFromRules(iTask, sNow);
            // A newly created task was already logged as created in the branch above.
            if (!bCreate) WriteLog(iTask, "Task updated");
            return iTask;
        }

        /// <summary>The rule set whose project rules (RULE_TYPE 0, the set's own RULE_ID) the task takes in INPUT_RULE_CREATE; 0 if none.</summary>
        private int RuleSetOfRules(DataSet oDs, int iPid)
        {
            // Only project rules (RULE_TYPE 0 or empty) with a positive RULE_ID count. Manual
            // rules (RULE_TYPE 1) never name a set.
            List<int> lRules = GwDb.Rows(oDs, "INPUT_RULE_CREATE", iPid).Where(r => GwDb.Int(r, "RULE_TYPE", 0) == 0).Select(r => GwDb.Int(r, "RULE_ID", 0)).Where(i => i > 0).ToList();
            // MAX picks the highest set id when the rules come from several sets. Example: rule 10
            // in set 3 and rule 11 in set 5 give 5.
            return lRules.Count == 0 ? 0 : oDb.ScalarInt("SELECT MAX(RULE_SET_ID) FROM ORDER_RULE WHERE RULE_ID IN (" + GwDb.IdList(lRules) + ")");
        }

        /// <summary>Inserts a new WBS_DETAILS row under its parent (or beside ADJACENT_TASK_ID).</summary>
        private int CreateTask(int iWbs, Dictionary<string, object> oVals, string sNow)
        {
            int iParent = oVals.ContainsKey("PARENT_ID") ? GwDb.Int(oVals["PARENT_ID"], 0) : 0;
            int iAdjacent = oVals.ContainsKey("ADJACENT_TASK_ID") ? GwDb.Int(oVals["ADJACENT_TASK_ID"], 0) : 0;
            // AFTER_BEFORE_ADJACENT_TASK 1 places the task before the adjacent task. Any other
            // value places it after.
            bool bBefore = oVals.ContainsKey("AFTER_BEFORE_ADJACENT_TASK") && GwDb.Int(oVals["AFTER_BEFORE_ADJACENT_TASK"], 0) == 1;
            // A new task beside an adjacent task becomes its sibling. The adjacent task's parent
            // replaces any PARENT_ID given. An adjacent id that is not found is dropped, and the
            // given parent stays.
            if (iAdjacent > 0)
            {
                DataTable oAdj = oDb.Query("SELECT PARENT_ID FROM WBS_DETAILS WHERE TASK_ID = " + iAdjacent);
                if (oAdj.Rows.Count > 0) iParent = GwDb.Int(oAdj.Rows[0]["PARENT_ID"], 0);
                else iAdjacent = 0;
            }
            int iLevel = 0;
            // A top-level task has level 0, and a task under a parent sits one level deeper than
            // the parent.
            if (iParent > 0)
            {
                DataTable oPar = oDb.Query("SELECT TASK_LEVEL, WBS_ID FROM WBS_DETAILS WHERE TASK_ID = " + iParent);
                // A missing parent makes creation fail before any id is drawn or row written.
                if (oPar.Rows.Count == 0) throw new Exception("The parent task does not exist.");
                iLevel = GwDb.Int(oPar.Rows[0]["TASK_LEVEL"]) + 1;
            }
            // A fresh id is drawn from the NEXT_TASK_ID counter.
            int iTask = oDb.NextId("NEXT_TASK_ID");
            Dictionary<string, object> oIns = oVals.Where(kv => !saNoUpdate.Contains(kv.Key, StringComparer.OrdinalIgnoreCase))
                .ToDictionary(kv => kv.Key, kv => kv.Value, StringComparer.OrdinalIgnoreCase);
            oIns["TASK_ID"] = iTask;
            oIns["WBS_ID"] = iWbs;
            oIns["PARENT_ID"] = iParent > 0 ? (object)iParent : DBNull.Value;
            oIns["TASK_LEVEL"] = iLevel;
            oIns["TASK_REVNO"] = 0;
            // Provisional position after the last task of the WBS. Resequence moves the task right
            // after this insert.
            oIns["SLNO"] = oDb.ScalarInt("SELECT COALESCE(MAX(SLNO), 0) FROM WBS_DETAILS WHERE WBS_ID = " + iWbs) + 1;
            // Defaults apply only when neither input table supplied the column.
            if (!oIns.ContainsKey("STATUS")) oIns["STATUS"] = 0;
            if (!oIns.ContainsKey("PERCENT_COMPLETED")) oIns["PERCENT_COMPLETED"] = 0;
            if (!oIns.ContainsKey("IS_SUMMARY")) oIns["IS_SUMMARY"] = 0;
            if (!oIns.ContainsKey("PRIORITY")) oIns["PRIORITY"] = 0;   // Low, as the add window starts it (the task window reads it as a number)
            oIns["LAST_EDITED_BY"] = oDb.Login;
            oIns["LAST_EDITED_ON"] = sNow;
            List<string> lSql = new List<string> { oDb.Insert("WBS_DETAILS", oIns) };
            // The parent becomes a summary task in the same batch as the insert.
            if (iParent > 0) lSql.Add("UPDATE WBS_DETAILS SET IS_SUMMARY = 1 WHERE TASK_ID = " + iParent);
            oDb.Exec(lSql);
            // Puts the new task right before or after the adjacent task among its siblings, or
            // last when iAdjacent is 0, and renumbers the whole WBS.
            Resequence(iWbs, iTask, iAdjacent, bBefore);
            return iTask;
        }

        /// <summary>SQL of the child tables of one process; true when rules changed.</summary>
        private bool ChildSql(DataSet oDs, int iPid, int iTask, int iRev, string sNow, List<string> lSql)
        {
            // The task id as text, joined into the WHERE clauses below.
            string t = iTask.ToString();
            // Turns a row's column value into an SQL literal through oDb.Q, for text keys such as
            // LOGIN_NAME.
            Func<DataRow, string, string> Q = (r, c) => oDb.Q(r[c]);
            // Both removed and created logins are deleted first, so creating a login that already
            // has a row replaces that row instead of adding a second one. The same
            // delete-then-insert order is used for access users, related items and predecessors.
            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_TASK_RESOURCES_REMOVE", iPid).Concat(GwDb.Rows(oDs, "INPUT_TASK_RESOURCES_CREATE", iPid)))
                if (GwDb.Has(r, "LOGIN_NAME")) lSql.Add("DELETE FROM WBS_TASK_RESOURCE_DUR WHERE TASK_ID = " + t + " AND LOGIN_NAME = " + Q(r, "LOGIN_NAME"));
            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_TASK_RESOURCES_CREATE", iPid))
                if (GwDb.Has(r, "LOGIN_NAME"))
                    lSql.Add(oDb.Insert("WBS_TASK_RESOURCE_DUR", new Dictionary<string, object> { { "TASK_ID", iTask }, { "TASK_REVNO", iRev }, { "LOGIN_NAME", r["LOGIN_NAME"] },
                        { "GROUP_CODE", r["GROUP_CODE"] }, { "DURATION", r["DURATION"] }, { "LAST_EDITED_BY", oDb.Login }, { "LAST_EDITED_ON", sNow } }));
            // An update changes only DURATION and the edit stamp of the login's row.
            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_TASK_RESOURCES_UPDATE", iPid))
                if (GwDb.Has(r, "LOGIN_NAME"))
                    lSql.Add(oDb.Update("WBS_TASK_RESOURCE_DUR", new Dictionary<string, object> { { "DURATION", r["DURATION"] }, { "LAST_EDITED_BY", oDb.Login }, { "LAST_EDITED_ON", sNow } },
                        "TASK_ID = " + t + " AND LOGIN_NAME = " + Q(r, "LOGIN_NAME")));

            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_TASK_ACCESS_RESOURCES_REMOVE", iPid).Concat(GwDb.Rows(oDs, "INPUT_TASK_ACCESS_RESOURCES_CREATE", iPid)))
                if (GwDb.Has(r, "LOGIN_NAME")) lSql.Add("DELETE FROM WBS_TASK_USERS WHERE TASK_ID = " + t + " AND LOGIN_NAME = " + Q(r, "LOGIN_NAME"));
            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_TASK_ACCESS_RESOURCES_CREATE", iPid))
                if (GwDb.Has(r, "LOGIN_NAME"))
                    lSql.Add(oDb.Insert("WBS_TASK_USERS", new Dictionary<string, object> { { "TASK_ID", iTask }, { "LOGIN_NAME", r["LOGIN_NAME"] }, { "LAST_EDITED_BY", oDb.Login }, { "LAST_EDITED_ON", sNow } }));

            // OBJECT_TYPE narrows the match only when the row gives one. Without it, every object
            // type with that OBJECT_ID on the task matches.
            Func<DataRow, string> ObjWhere = r => "TASK_ID = " + t + " AND OBJECT_ID = " + GwDb.Int(r["OBJECT_ID"]) + (GwDb.Has(r, "OBJECT_TYPE") ? " AND OBJECT_TYPE = " + GwDb.Int(r["OBJECT_TYPE"]) : string.Empty);
            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_TASK_RELATED_ITEMS_REMOVE", iPid).Concat(GwDb.Rows(oDs, "INPUT_TASK_RELATED_ITEMS_CREATE", iPid)))
                if (GwDb.Has(r, "OBJECT_ID")) lSql.Add("DELETE FROM WBS_OBJECTS WHERE " + ObjWhere(r));
            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_TASK_RELATED_ITEMS_CREATE", iPid))
                if (GwDb.Has(r, "OBJECT_ID"))
                    lSql.Add(oDb.Insert("WBS_OBJECTS", new Dictionary<string, object> { { "TASK_ID", iTask }, { "TASK_REV_NO", iRev }, { "OBJECT_ID", r["OBJECT_ID"] },
                        { "OBJECT_TYPE", GwDb.Has(r, "OBJECT_TYPE") ? r["OBJECT_TYPE"] : 0 }, { "LINK_TYPE", GwDb.Has(r, "LINK_TYPE") ? r["LINK_TYPE"] : 0 },
                        { "WEIGHTAGE", r["WEIGHTAGE"] }, { "PROGRESS_AND_CLOSURE", r["PROGRESS_AND_CLOSURE"] }, { "LAST_EDITED_BY", oDb.Login }, { "LAST_EDITED_ON", sNow } }));
            // The key columns are left out of the SET list and used only in the WHERE clause.
            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_TASK_RELATED_ITEMS_UPDATE", iPid))
                if (GwDb.Has(r, "OBJECT_ID"))
                    lSql.Add(oDb.Update("WBS_OBJECTS", GwDb.Values(r, "PROCESS_ID", "TASK_ID", "OBJECT_ID", "OBJECT_TYPE"), ObjWhere(r)));

            // Removal needs a RELATED_FILE_ID. Rows without one are ignored.
            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_TASK_RELATED_FILE_REMOVE", iPid))
                if (GwDb.Has(r, "RELATED_FILE_ID")) lSql.Add("DELETE FROM WBS_TASK_RELATED_FILES WHERE TASK_ID = " + t + " AND RELATED_FILE_ID = " + GwDb.Int(r["RELATED_FILE_ID"]));
            // When FILE_ID is positive, PROCESS_ID is listed twice among the left-out columns, so
            // FILE_ID is written. Otherwise FILE_ID itself is left out, and the stored file stays.
            // The match is by RELATED_FILE_ID alone.
            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_TASK_RELATED_FILE_UPDATE", iPid))
                if (GwDb.Has(r, "RELATED_FILE_ID"))
                    lSql.Add(oDb.Update("WBS_TASK_RELATED_FILES", GwDb.Values(r, "PROCESS_ID", "TASK_ID", "RELATED_FILE_ID", GwDb.Has(r, "FILE_ID") && GwDb.Int(r["FILE_ID"]) > 0 ? "PROCESS_ID" : "FILE_ID"),
                        "RELATED_FILE_ID = " + GwDb.Int(r["RELATED_FILE_ID"])));   // no new file (0): the file stays
            // Each created row gets a new RELATED_FILE_ID from its counter, so sending the same
            // file twice creates two rows.
            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_TASK_RELATED_FILE_CREATE", iPid))
                if (GwDb.Has(r, "FILE_ID"))
                {
                    Dictionary<string, object> d = GwDb.Values(r, "PROCESS_ID");
                    d["RELATED_FILE_ID"] = oDb.NextId("NEXT_RELATED_FILE_ID");
                    d["TASK_ID"] = iTask; d["CREATED_BY"] = oDb.Login; d["CREATED_ON"] = sNow;
                    lSql.Add(oDb.Insert("WBS_TASK_RELATED_FILES", d));
                }

            // A created predecessor first deletes any existing link to the same PRE_TASK_ID, so
            // its TYPE and LAG replace the old link's values.
            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_TASK_LINKED_WBS_REMOVE", iPid).Concat(GwDb.Rows(oDs, "INPUT_TASK_LINKED_WBS_CREATE", iPid)))
                if (GwDb.Has(r, "PRE_TASK_ID")) lSql.Add("DELETE FROM TASK_RELATIONSHIP WHERE TASK_ID = " + t + " AND PRE_TASK_ID = " + GwDb.Int(r["PRE_TASK_ID"]));
            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_TASK_LINKED_WBS_CREATE", iPid))
            {
                // Rows without a positive PRE_TASK_ID are skipped silently.
                int iPre = GwDb.Int(r, "PRE_TASK_ID", 0);
                if (iPre <= 0) continue;
                // Thrown while statements are only being gathered, so nothing from this process is
                // executed.
                if (iPre == iTask) throw new Exception("A task cannot be its own predecessor.");
                // The link type comes as a number or as FS / SS / FF / SF.
                object oType = GwDb.Has(r, "TYPE") ? r["TYPE"] : (object)0;
                // Example: "ss" becomes index 1. A number such as 2 is not in the list and gives
                // -1, so it stays as given. A missing TYPE stays 0.
                int iType = Array.IndexOf(new[] { "FS", "SS", "FF", "SF" }, oType.ToString().Trim().ToUpperInvariant());
                // A letter code becomes its index only when the stored TYPE column is numeric. A
                // text column keeps the letters.
                if (iType >= 0 && oDb.Columns("TASK_RELATIONSHIP").Columns.Contains("TYPE") && GwDb.IsNumeric(oDb.Columns("TASK_RELATIONSHIP").Columns["TYPE"].DataType)) oType = iType;
                lSql.Add(oDb.Insert("TASK_RELATIONSHIP", new Dictionary<string, object> { { "TASK_ID", iTask }, { "PRE_TASK_ID", iPre },
                    { "TYPE", oType }, { "LAG", GwDb.Has(r, "LAG") ? r["LAG"] : 0 }, { "LAST_EDITED_BY", oDb.Login }, { "LAST_EDITED_ON", sNow } }));
            }

            // Set by every rule removal, update or creation. SaveTask reads the returned value to
            // decide whether progress is recomputed.
            bool bRules = false;
            // Removing the set removes only its rules (RULE_TYPE 0) and the entries under them with its set row; the task's
            // manual rules stay. Each row the window sends as removed (on a set change also the entries under manual rules) goes
            // with the entries under it.
            if (GwDb.Rows(oDs, "INPUT_RULE_SET_REMOVE", iPid).Length > 0)
            {
                // Deletes the set's rules and every entry whose parent is one of them, in one
                // statement, plus the set link on the next line.
                lSql.Add("DELETE FROM WBS_TASK_RULES WHERE TASK_ID = " + t
                    + " AND (RULE_TYPE = 0 OR PARENT_RULE_ID IN (SELECT RULE_ID FROM WBS_TASK_RULES WHERE TASK_ID = " + t + " AND RULE_TYPE = 0))");
                lSql.Add("DELETE FROM WBS_TASK_RULE_SET WHERE TASK_ID = " + t);
                bRules = true;
            }
            // A removed rule takes the entries stored under it (PARENT_RULE_ID equal to its id)
            // with it.
            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_RULE_REMOVE", iPid))
                if (GwDb.Has(r, "RULE_ID")) { lSql.Add("DELETE FROM WBS_TASK_RULES WHERE TASK_ID = " + t + " AND (RULE_ID = " + GwDb.Int(r["RULE_ID"]) + " OR PARENT_RULE_ID = " + GwDb.Int(r["RULE_ID"]) + ")"); bRules = true; }
            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_RULE_UPDATE", iPid))
                if (GwDb.Has(r, "RULE_ID"))
                {
                    // Updates one rule of this task, leaving the key and revision columns out of
                    // the SET list.
                    lSql.Add(oDb.Update("WBS_TASK_RULES", GwDb.Values(r, "PROCESS_ID", "TASK_ID", "RULE_ID", "TASK_REV_NO"), "TASK_ID = " + t + " AND RULE_ID = " + GwDb.Int(r["RULE_ID"])));
                    bRules = true;
                }
            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_RULE_CREATE", iPid))
            {
                Dictionary<string, object> d = GwDb.Values(r, "PROCESS_ID");
                // Manual rules (RULE_TYPE 1) are always inserted with a new id. Other rules keep
                // the RULE_ID sent.
                int iRule = GwDb.Int(r, "RULE_TYPE", 0) == 1 ? 0 : GwDb.Int(r, "RULE_ID", 0);   // a new manual rule's id is the window's own number
                // A set rule the task already holds is updated instead of inserted, so sending the
                // same set rule again does not duplicate it.
                if (iRule > 0 && oDb.ScalarInt("SELECT COUNT(*) FROM WBS_TASK_RULES WHERE TASK_ID = " + t + " AND RULE_ID = " + iRule) > 0)
                    lSql.Add(oDb.Update("WBS_TASK_RULES", GwDb.Values(r, "PROCESS_ID", "TASK_ID", "RULE_ID", "TASK_REV_NO"), "TASK_ID = " + t + " AND RULE_ID = " + iRule));
                else
                {
                    // Only manual rules, or rows without a positive RULE_ID, draw from
                    // NEXT_RULE_ID.
                    d["RULE_ID"] = iRule > 0 ? iRule : oDb.NextId("NEXT_RULE_ID");
                    d["TASK_ID"] = iTask;
                    d["TASK_REV_NO"] = iRev;
                    // A set rule without a parent gets -1. CopyTask treats PARENT_RULE_ID -1 as a
                    // rule rather than an entry.
                    if (GwDb.Int(r, "RULE_TYPE", 0) == 0 && GwDb.Int(r, "PARENT_RULE_ID", 0) == 0) d["PARENT_RULE_ID"] = -1;   // under the window's Project Rules node
                    lSql.Add(oDb.Insert("WBS_TASK_RULES", d));
                }
                bRules = true;
            }
            return bRules;
        }

        /// <summary>
        /// Stores TASK_CUSTOM_PROPERTY rows: CHAR_FIELD names a column of CUSTOM_TASK_CHAR_DETAILS,
        /// CHAR_VALUE its value (several rows of one field are joined with commas).
        /// </summary>
        private void CustomProperties(DataSet oDs, int iPid, int iTask, int iRev)
        {
            // Rows with no CHAR_FIELD are ignored.
            DataRow[] a = GwDb.Rows(oDs, "TASK_CUSTOM_PROPERTY", iPid).Where(r => GwDb.Has(r, "CHAR_FIELD")).ToArray();
            if (a.Length == 0) return;
            Dictionary<string, object> d = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            // Groups by field name, trimmed and case ignored. Example: rows COLOR "red", color "",
            // COLOR "blue" store "red,blue". Fields that are not columns of
            // CUSTOM_TASK_CHAR_DETAILS are dropped.
            foreach (IGrouping<string, DataRow> g in a.GroupBy(r => r["CHAR_FIELD"].ToString().Trim(), StringComparer.OrdinalIgnoreCase))
                if (oDb.HasColumn("CUSTOM_TASK_CHAR_DETAILS", g.Key))
                    d[g.Key] = string.Join(",", g.Select(r => GwDb.Str(r, "CHAR_VALUE")).Where(s => s.Length > 0));
            if (d.Count == 0) return;
            // OBJECT_TYPE 1 is the task object type, also used by DeleteTask and ReviseOne.
            // OBJECT_REV_NO must match the task's current revision.
            string sWhere = "OBJECT_TYPE = 1 AND OBJECT_ID = " + iTask + " AND OBJECT_REV_NO = " + iRev;
            List<string> lSql = new List<string>();
            // The key row is inserted first when missing, so the following UPDATE always finds a
            // row to write the values into.
            if (oDb.ScalarInt("SELECT COUNT(*) FROM CUSTOM_TASK_CHAR_DETAILS WHERE " + sWhere) == 0)
                lSql.Add(oDb.Insert("CUSTOM_TASK_CHAR_DETAILS", new Dictionary<string, object> { { "OBJECT_TYPE", 1 }, { "OBJECT_ID", iTask }, { "OBJECT_REV_NO", iRev } }));
            lSql.Add(oDb.Update("CUSTOM_TASK_CHAR_DETAILS", d, sWhere));
            oDb.Exec(lSql);
        }

        /// <summary>
        /// Progress by rules of credit: the task's PERCENT_COMPLETED is the highest completion
        /// percentage of its rules with an actual finish date (as the task window reckons it); the first actual sets ACT_START_DATE
        /// and reaching 100 % sets ACT_FINISH_DATE.
        /// </summary>
        private void ProgressFromRules(int iTask, string sNow)
        {
            // EARNED_QUANTITY is the sum of the non-null EARNED_VALUE of all rules and entries,
            // written even when nothing else changes.
            DataTable oRules = oDb.Query("SELECT COMPLETION_PERCENTAGE, ACT_FINISH_DATE, EARNED_VALUE FROM WBS_TASK_RULES WHERE TASK_ID = " + iTask);
            // The earned quantity of the task is what its progress entries earned together, 0 when none is left.
            Dictionary<string, object> oUpd = new Dictionary<string, object> { { "EARNED_QUANTITY",
                oRules.Rows.Cast<DataRow>().Where(r => r["EARNED_VALUE"] != DBNull.Value).Sum(r => Convert.ToDecimal(r["EARNED_VALUE"])) } };
            // With no rules left, only EARNED_QUANTITY (0) is written. Percent and dates keep
            // their stored values.
            if (oRules.Rows.Count == 0) { oDb.Exec(oDb.Update("WBS_DETAILS", oUpd, "TASK_ID = " + iTask)); return; }
            decimal dPct = 0; DateTime? dtFirst = null, dtLast = null;
            foreach (DataRow r in oRules.Rows)
            {
                // Rules without an actual finish date do not count toward progress or dates.
                if (!(r["ACT_FINISH_DATE"] is DateTime)) continue;
                decimal d; GwDb.ToDecimal(r["COMPLETION_PERCENTAGE"].ToString(), out d);
                // Example: one rule at 30 % finished on the 1st, one at 60 % finished on the 5th
                // and one at 90 % unfinished give 60 %.
                dPct = Math.Max(dPct, d);
                DateTime dt = (DateTime)r["ACT_FINISH_DATE"];
                if (dtFirst == null || dt < dtFirst) dtFirst = dt;
                if (dtLast == null || dt > dtLast) dtLast = dt;
            }
            // Caps the value at 100 even when a rule's percentage is higher.
            dPct = Math.Min(100m, dPct);
            oUpd["PERCENT_COMPLETED"] = dPct;
            DataRow oTask = oDb.Query("SELECT ACT_START_DATE FROM WBS_DETAILS WHERE TASK_ID = " + iTask).Rows[0];
            // The earliest actual finish date becomes ACT_START_DATE, but only when the task has
            // no start date yet.
            if (dtFirst.HasValue && oTask["ACT_START_DATE"] == DBNull.Value) oUpd["ACT_START_DATE"] = dtFirst.Value;
            // Below 100 % the finish date is cleared. Removing or changing a rule can therefore
            // reopen a finished task. At 100 % it is the latest rule finish date.
            oUpd["ACT_FINISH_DATE"] = dPct >= 100m && dtLast.HasValue ? (object)dtLast.Value : DBNull.Value;
            oDb.Exec(oDb.Update("WBS_DETAILS", oUpd, "TASK_ID = " + iTask));
        }

        /// <summary>Adds a line to the task log (WBS_TASK_LOG); failures to log are ignored.</summary>
        private void WriteLog(int iTask, string sText)
        {
            // Any logging error is swallowed, so a failed log line never fails the save, delete,
            // copy or revision that called it.
            try
            {
                oDb.Exec(oDb.Insert("WBS_TASK_LOG", new Dictionary<string, object> { { "TASK_ID", iTask },
                    { "TASK_REVNO", oDb.ScalarInt("SELECT TASK_REVNO FROM WBS_DETAILS WHERE TASK_ID = " + iTask) },
                    { "LOG_TIME", oDb.Now() }, { "DESCRIPTION", sText }, { "LOGIN_NAME", oDb.Login } }));
            }
            catch { }
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes a task and its sub-tasks: the rows are kept in WBS_DETAILS_DELETED, then the task
        /// rows and everything hanging on them are removed. A task with actual progress is refused.
        /// Returns the WBS id.
        /// </summary>
        private int DeleteTask(int iTask)
        {
            DataTable oTask = oDb.Query("SELECT WBS_ID, PARENT_ID, ACT_START_DATE FROM WBS_DETAILS WHERE TASK_ID = " + iTask);
            // 0 tells ManageTask there is no WBS to renumber.
            if (oTask.Rows.Count == 0) return 0;
            int iWbs = GwDb.Int(oTask.Rows[0]["WBS_ID"]);
            int iParent = GwDb.Int(oTask.Rows[0]["PARENT_ID"], 0);
            // Contains the task itself and all its descendants, so the whole branch is deleted
            // together.
            List<int> lIds = SubTree(iWbs, iTask);
            string sIds = GwDb.IdList(lIds);
            // Checked before any statement runs. One started sub-task keeps the entire branch in
            // place.
            if (oDb.ScalarInt("SELECT COUNT(*) FROM WBS_DETAILS WHERE TASK_ID IN (" + sIds + ") AND ACT_START_DATE IS NOT NULL") > 0)
                throw new Exception("The task or one of its sub-tasks has actual progress and cannot be deleted.");
            string sNow = oDb.Now();
            DataTable oDel = oDb.Columns("WBS_DETAILS_DELETED");
            // Only columns present in both tables are archived, so a column that exists in one
            // table alone is ignored.
            List<string> lCols = oDb.Columns("WBS_DETAILS").Columns.Cast<DataColumn>().Select(c => c.ColumnName).Where(c => oDel.Columns.Contains(c)).ToList();
            List<string> lSql = new List<string>();
            // DELETED_BY and DELETED_ON are added together, both keyed on the presence of
            // DELETED_BY.
            lSql.Add("INSERT INTO WBS_DETAILS_DELETED (" + string.Join(",", lCols) + (oDel.Columns.Contains("DELETED_BY") ? ",DELETED_BY,DELETED_ON" : string.Empty) + ") SELECT "
                + string.Join(",", lCols) + (oDel.Columns.Contains("DELETED_BY") ? "," + oDb.Q(oDb.Login) + "," + oDb.Q(sNow) : string.Empty) + " FROM WBS_DETAILS WHERE TASK_ID IN (" + sIds + ")");
            foreach (string s in new[] { "WBS_TASK_RESOURCE_DUR", "WBS_TASK_USERS", "WBS_OBJECTS", "WBS_TASK_RULES", "WBS_TASK_RULE_SET", "WBS_TASK_RELATED_FILES", "WBS_NOTIFICATION" })
                lSql.Add("DELETE FROM " + s + " WHERE TASK_ID IN (" + sIds + ")");
            // Links are removed in both directions, so no remaining task keeps a deleted
            // predecessor.
            lSql.Add("DELETE FROM TASK_RELATIONSHIP WHERE TASK_ID IN (" + sIds + ") OR PRE_TASK_ID IN (" + sIds + ")");
            lSql.Add("DELETE FROM CUSTOM_TASK_CHAR_DETAILS WHERE OBJECT_TYPE = 1 AND OBJECT_ID IN (" + sIds + ")");
            // Comes after the archive insert and the dependent deletes in list order, so the
            // archive copy is taken before the rows disappear.
            lSql.Add("DELETE FROM WBS_DETAILS WHERE TASK_ID IN (" + sIds + ")");
            // Runs after the delete, so the parent loses its summary flag only when no children
            // remain.
            if (iParent > 0)
                lSql.Add("UPDATE WBS_DETAILS SET IS_SUMMARY = 0 WHERE TASK_ID = " + iParent + " AND NOT EXISTS (SELECT 1 FROM WBS_DETAILS C WHERE C.PARENT_ID = " + iParent + ")");
            oDb.Exec(lSql);
            return iWbs;
        }

        /// <summary>A task and all its descendants (parents first).</summary>
        private List<int> SubTree(int iWbs, int iTask)
        {
            // One query loads the parent links of the WBS, and the tree is then walked in memory.
            DataTable oDt = oDb.Query("SELECT TASK_ID, PARENT_ID FROM WBS_DETAILS WHERE WBS_ID = " + iWbs);
            List<int> l = new List<int> { iTask };
            // The list grows while being read, giving breadth-first order. Example: task 5 with
            // children 7 and 8, and 9 under 7, gives [5, 7, 8, 9]. The Contains check stops a
            // cycle from repeating ids.
            for (int i = 0; i < l.Count; i++)
                foreach (DataRow r in oDt.Select("PARENT_ID = " + l[i]))
                {
                    int c = GwDb.Int(r["TASK_ID"]);
                    if (!l.Contains(c)) l.Add(c);
                }
            return l;
        }
        #endregion

        #region Order of tasks
        /// <summary>
        /// Renumbers SLNO (1..n, depth first, siblings in their SLNO order) and TASK_LEVEL of a WBS.
        /// <paramref name="iNewTask"/> is placed right before or after <paramref name="iAnchor"/> among
        /// its siblings, or last when there is no anchor.
        /// </summary>
        private void Resequence(int iWbs, int iNewTask, int iAnchor, bool bBefore)
        {
            DataTable oDt = oDb.Query("SELECT TASK_ID, PARENT_ID, SLNO, TASK_LEVEL FROM WBS_DETAILS WHERE WBS_ID = " + iWbs);
            Dictionary<int, List<DataRow>> oKids = new Dictionary<int, List<DataRow>>();
            // The ids of this WBS, used next to decide which rows count as roots.
            HashSet<int> oIds = new HashSet<int>(oDt.Rows.Cast<DataRow>().Select(r => GwDb.Int(r["TASK_ID"])));
            foreach (DataRow r in oDt.Rows)
            {
                int p = GwDb.Int(r["PARENT_ID"], 0);
                // A task whose parent is empty or not in this WBS is treated as a root under key
                // 0.
                if (!oIds.Contains(p)) p = 0;
                if (!oKids.ContainsKey(p)) oKids[p] = new List<DataRow>();
                oKids[p].Add(r);
            }
            List<string> lSql = new List<string>();
            int iSl = 0;
            HashSet<int> oDone = new HashSet<int>();
            Action<int, int> Walk = null;
            Walk = (p, iLevel) =>
            {
                List<DataRow> l;
                if (!oKids.TryGetValue(p, out l)) return;
                // Siblings are sorted by stored SLNO, with no SLNO last and ties broken by
                // TASK_ID. The new task is taken out so it can be placed by its anchor.
                List<DataRow> lOrd = l.Where(r => GwDb.Int(r["TASK_ID"]) != iNewTask).OrderBy(r => GwDb.Int(r["SLNO"], int.MaxValue)).ThenBy(r => GwDb.Int(r["TASK_ID"])).ToList();
                DataRow oNew = l.FirstOrDefault(r => GwDb.Int(r["TASK_ID"]) == iNewTask);
                if (oNew != null)
                {
                    int iAt = lOrd.FindIndex(r => GwDb.Int(r["TASK_ID"]) == iAnchor);
                    // Example: siblings A (SLNO 3) and B (SLNO 4) with anchor A and bBefore false
                    // give A, new, B. An anchor not among these siblings puts the new task last.
                    lOrd.Insert(iAt < 0 ? lOrd.Count : (bBefore ? iAt : iAt + 1), oNew);
                }
                foreach (DataRow r in lOrd)
                {
                    // The counter runs across the whole tree depth first: a task, then its
                    // subtree, then its next sibling.
                    iSl++;
                    int iId = GwDb.Int(r["TASK_ID"]);
                    // Only rows whose number or level actually changes get an UPDATE.
                    if (GwDb.Int(r["SLNO"], -1) != iSl || GwDb.Int(r["TASK_LEVEL"], -1) != iLevel)
                        lSql.Add("UPDATE WBS_DETAILS SET SLNO = " + iSl + ", TASK_LEVEL = " + iLevel + " WHERE TASK_ID = " + iId);
                    // oDone stops a task from being walked twice if the parent links form a loop.
                    if (oDone.Add(iId)) Walk(iId, iLevel + 1);
                }
            };
            // Starting from the roots at level 0 also numbers tasks whose parent lies outside the
            // WBS.
            Walk(0, 0);
            oDb.Exec(lSql);
        }
        #endregion

        #region Paste
        /// <summary>
        /// Pastes tasks: CUT_COPY Cut moves the task with its sub-tasks under PARENT_ID (-1 = top
        /// level) of WBS_ID; Copy copies it (from a WBS or from a WBS master) with new ids, status
        /// reset, and its resources, access users and rules. NEW_TASK_ID is added to INPUT_MAIN.
        /// </summary>
        public NE.ReturnCode_Nucleus ProcessPastTask(ref DataSet roDs, ref string rsErr)
        {
            GwResult oRes = new GwResult();
            try
            {
                rsErr = string.Empty;
                // A DataSet without INPUT_MAIN throws here and fails the whole call through the
                // outer catch.
                DataTable oMain = roDs.Tables["INPUT_MAIN"];
                // The caller's table gains NEW_TASK_ID, read back after the call.
                if (!oMain.Columns.Contains("NEW_TASK_ID")) oMain.Columns.Add("NEW_TASK_ID", typeof(int));
                HashSet<int> oWbs = new HashSet<int>();
                // ToList takes a snapshot, because each row is written to inside the loop.
                foreach (DataRow r in oMain.Rows.Cast<DataRow>().Where(x => x.RowState != DataRowState.Deleted).ToList())
                {
                    int iPid = GwDb.Int(r, "PROCESS_ID", 1), iTask = GwDb.Int(r, "TASK_ID", 0);
                    try
                    {
                        // A missing PARENT_ID defaults to -1, which MoveTask and CopyTask treat as
                        // top level (any value not above 0).
                        int iWbs = GwDb.Int(r, "WBS_ID", 0), iParent = GwDb.Int(r, "PARENT_ID", -1);
                        if (iWbs <= 0) throw new Exception("No target WBS given.");
                        // A missing CUT_COPY defaults to 1 before being compared with the Cut
                        // value of the enum.
                        bool bCut = GwDb.Int(r, "CUT_COPY", 1) == (int)NE.Task.Cut_Copy.Cut;
                        // MoveTask keeps the same id and adds the source WBS to oWbs. CopyTask
                        // returns the id of the new root.
                        int iNew = bCut ? MoveTask(iTask, iWbs, iParent, oWbs) : CopyTask(iTask, iWbs, iParent, GwDb.Int(r, "IS_MASTER", 0) == 1);
                        r["NEW_TASK_ID"] = iNew;
                        oWbs.Add(iWbs);
                        oRes.Ok(iPid, iNew, TaskName(iNew));
                    }
                    catch (Exception oEx)
                    {
                        oRes.Fail(iPid, iTask, null, oEx.Message);
                    }
                }
                // Renumbers each target WBS, and for moves also the source WBS. The pasted root
                // carries SLNO 2147483000 and so is numbered after its new siblings.
                foreach (int iWbs in oWbs) Resequence(iWbs, 0, 0, false);
                return oRes.Attach(roDs, ref rsErr);
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }

        private int MoveTask(int iTask, int iWbs, int iParent, HashSet<int> oWbs)
        {
            DataTable oSrc = oDb.Query("SELECT WBS_ID, PARENT_ID FROM WBS_DETAILS WHERE TASK_ID = " + iTask);
            if (oSrc.Rows.Count == 0) throw new Exception("The task to move no longer exists.");
            int iOldWbs = GwDb.Int(oSrc.Rows[0]["WBS_ID"]), iOldParent = GwDb.Int(oSrc.Rows[0]["PARENT_ID"], 0);
            List<int> lIds = SubTree(iOldWbs, iTask);
            // Refuses to move a task under itself or one of its own sub-tasks, which would make a
            // loop.
            if (iParent > 0 && lIds.Contains(iParent)) throw new Exception("A task cannot be moved under itself.");
            List<string> lSql = new List<string>();
            // The whole branch changes WBS, while only the root gets a new parent. Sub-tasks keep
            // theirs.
            if (iOldWbs != iWbs) lSql.Add("UPDATE WBS_DETAILS SET WBS_ID = " + iWbs + " WHERE TASK_ID IN (" + GwDb.IdList(lIds) + ")");
            // The high SLNO places the moved task after all its new siblings when Resequence sorts
            // by SLNO. Example: siblings numbered 4 and 6 put it third.
            lSql.Add("UPDATE WBS_DETAILS SET PARENT_ID = " + (iParent > 0 ? iParent.ToString() : "NULL") + ", SLNO = 2147483000 WHERE TASK_ID = " + iTask);
            if (iParent > 0) lSql.Add("UPDATE WBS_DETAILS SET IS_SUMMARY = 1 WHERE TASK_ID = " + iParent);
            if (iOldParent > 0)
                lSql.Add("UPDATE WBS_DETAILS SET IS_SUMMARY = 0 WHERE TASK_ID = " + iOldParent + " AND NOT EXISTS (SELECT 1 FROM WBS_DETAILS C WHERE C.PARENT_ID = " + iOldParent + ")");
            oDb.Exec(lSql);
            // Records the source WBS so ProcessPastTask also renumbers it after the move.
            oWbs.Add(iOldWbs);
            return iTask;
        }

        /// <summary>Copies a task tree; the source is WBS_DETAILS, or WBS_DETAILS_MST for a WBS master task (bMaster).</summary>
        private int CopyTask(int iTask, int iWbs, int iParent, bool bMaster)
        {
            string sSrc = bMaster ? "WBS_DETAILS_MST" : "WBS_DETAILS";
            DataTable oRoot = oDb.Query("SELECT WBS_ID FROM " + sSrc + " WHERE TASK_ID = " + iTask);
            if (oRoot.Rows.Count == 0) throw new Exception("The task to copy no longer exists.");
            // All rows of the source WBS are loaded once. The branch is then found in memory,
            // breadth first as in SubTree.
            DataTable oAll = oDb.Query("SELECT * FROM " + sSrc + " WHERE WBS_ID = " + GwDb.Int(oRoot.Rows[0]["WBS_ID"]));
            List<int> lIds = new List<int> { iTask };
            for (int i = 0; i < lIds.Count; i++)
                foreach (DataRow c in oAll.Select("PARENT_ID = " + lIds[i]))
                    if (!lIds.Contains(GwDb.Int(c["TASK_ID"]))) lIds.Add(GwDb.Int(c["TASK_ID"]));
            // Draws a new id for every copied task in advance. Example: 5→101 and 7→102, so a
            // child of 5 gets PARENT_ID 101.
            Dictionary<int, int> oMap = lIds.ToDictionary(i => i, i => oDb.NextId("NEXT_TASK_ID"));
            string sNow = oDb.Now();
            // These columns are dropped so the copy starts without the source's progress,
            // approvals or statuses.
            string[] saReset = { "STATUS", "PERCENT_COMPLETED", "ACT_START_DATE", "ACT_FINISH_DATE", "ACT_START_DATE_MANUAL", "ACT_FINISH_DATE_MANUAL", "APPROVED_BY",
                "APPROVED_ON", "CLOSED_BY", "CLOSED_ON", "RELEASED_BY", "RELEASED_ON", "EARNED_QUANTITY", "WORK_PERCENT", "APP_STATUS_CODE", "INT_STATUS_CODE", "PLAN_STATUS" };
            List<string> lSql = new List<string>();
            foreach (int iOld in lIds)
            {
                DataRow r = oAll.Select("TASK_ID = " + iOld)[0];
                Dictionary<string, object> d = GwDb.Values(r);
                foreach (string s in saReset) d.Remove(s);
                d["TASK_ID"] = oMap[iOld];
                d["WBS_ID"] = iWbs;
                int iOldParent = GwDb.Int(r, "PARENT_ID", 0);
                // The root goes under iParent, or to top level when iParent is not positive. Each
                // other task goes under the copy of its old parent, which oMap always holds
                // because the whole branch was mapped first.
                d["PARENT_ID"] = iOld == iTask ? (iParent > 0 ? (object)iParent : DBNull.Value) : oMap[iOldParent];
                // Gives the copied root the same high SLNO as a moved task, so Resequence numbers
                // it after its new siblings.
                if (iOld == iTask) d["SLNO"] = 2147483000;
                d["TASK_REVNO"] = 0; d["STATUS"] = 0; d["PERCENT_COMPLETED"] = 0;
                d["LAST_EDITED_BY"] = oDb.Login; d["LAST_EDITED_ON"] = sNow;
                lSql.Add(oDb.Insert("WBS_DETAILS", d));
            }
            if (iParent > 0) lSql.Add("UPDATE WBS_DETAILS SET IS_SUMMARY = 1 WHERE TASK_ID = " + iParent);
            // A copy from a WBS master takes only the task rows. Resources, users, rule sets and
            // rules are copied only from WBS_DETAILS.
            if (!bMaster)
            {
                string sIds = GwDb.IdList(lIds);
                foreach (DataRow r in oDb.Query("SELECT * FROM WBS_TASK_RESOURCE_DUR WHERE TASK_ID IN (" + sIds + ")").Rows)
                {
                    // Each dependent row keeps its values but is re-pointed at the copied task
                    // with revision 0.
                    Dictionary<string, object> d = GwDb.Values(r); d["TASK_ID"] = oMap[GwDb.Int(r["TASK_ID"])]; d["TASK_REVNO"] = 0;
                    lSql.Add(oDb.Insert("WBS_TASK_RESOURCE_DUR", d));
                }
                foreach (DataRow r in oDb.Query("SELECT * FROM WBS_TASK_USERS WHERE TASK_ID IN (" + sIds + ")").Rows)
                {
                    Dictionary<string, object> d = GwDb.Values(r); d["TASK_ID"] = oMap[GwDb.Int(r["TASK_ID"])];
                    lSql.Add(oDb.Insert("WBS_TASK_USERS", d));
                }
                foreach (DataRow r in oDb.Query("SELECT * FROM WBS_TASK_RULE_SET WHERE TASK_ID IN (" + sIds + ")").Rows)
                {
                    Dictionary<string, object> d = GwDb.Values(r); d["TASK_ID"] = oMap[GwDb.Int(r["TASK_ID"])]; d["TASK_REV_NO"] = 0;
                    lSql.Add(oDb.Insert("WBS_TASK_RULE_SET", d));
                }
                // The rules go with the copy, not the progress entries made under them (PARENT_RULE_ID a rule's id).
                foreach (DataRow r in oDb.Query("SELECT * FROM WBS_TASK_RULES WHERE TASK_ID IN (" + sIds + ") AND COALESCE(PARENT_RULE_ID, 0) <= 0").Rows)
                {
                    // Actual and earned values are dropped, so copied rules start without
                    // progress.
                    Dictionary<string, object> d = GwDb.Values(r, "ACT_FINISH_DATE", "ACTUAL_VALUE", "EARNED_VALUE");
                    // Each copied rule draws a new RULE_ID from NEXT_RULE_ID.
                    d["TASK_ID"] = oMap[GwDb.Int(r["TASK_ID"])]; d["TASK_REV_NO"] = 0; d["RULE_ID"] = oDb.NextId("NEXT_RULE_ID");
                    lSql.Add(oDb.Insert("WBS_TASK_RULES", d));
                }
            }
            oDb.Exec(lSql);
            WriteLog(oMap[iTask], "Task copied from task " + iTask);
            return oMap[iTask];
        }
        #endregion

        #region Revise
        /// <summary>
        /// New revision of each INPUT_MAIN task (and of its sub-tasks unless NEED_TO_REVISE_CHILD
        /// is 0): the current row goes to WBS_DETAILS_REV and TASK_REVNO is raised by one on the task
        /// and on the rows that carry the revision. Results in Tables[1] (PROCESS_DETAILS).
        /// </summary>
        public NE.ReturnCode_Nucleus ReviseTask(ref DataSet roDs, ref string rsErr)
        {
            GwResult oRes = new GwResult();
            try
            {
                rsErr = string.Empty;
                // A snapshot of the current rows, skipping deleted ones. A missing INPUT_MAIN
                // fails the whole call through the outer catch.
                foreach (DataRow r in roDs.Tables["INPUT_MAIN"].Rows.Cast<DataRow>().Where(x => x.RowState != DataRowState.Deleted).ToList())
                {
                    int iPid = GwDb.Int(r, "PROCESS_ID", 1), iTask = GwDb.Int(r, "TASK_ID", 0);
                    try
                    {
                        // A task that cannot be found yields no positive WBS_ID and fails only
                        // this process.
                        int iWbs = oDb.ScalarInt("SELECT WBS_ID FROM WBS_DETAILS WHERE TASK_ID = " + iTask);
                        if (iWbs <= 0) throw new Exception("The task no longer exists.");
                        // The default 1 revises the whole branch in SubTree order, parents first.
                        List<int> lIds = GwDb.Int(r, "NEED_TO_REVISE_CHILD", 1) == 0 ? new List<int> { iTask } : SubTree(iWbs, iTask);
                        // Each task is archived and raised on its own through ReviseOne.
                        foreach (int i in lIds) ReviseOne(i);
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

        /// <summary>Archives the task row and raises its revision.</summary>
        internal void ReviseOne(int iTask)
        {
            DataTable oRev = oDb.Columns("WBS_DETAILS_REV");
            // Only columns present in both WBS_DETAILS and WBS_DETAILS_REV are archived.
            List<string> lCols = oDb.Columns("WBS_DETAILS").Columns.Cast<DataColumn>().Select(c => c.ColumnName).Where(c => oRev.Columns.Contains(c)).ToList();
            // Example: a task at revision 2 is archived with 2 and then raised to 3.
            int iRev = oDb.ScalarInt("SELECT TASK_REVNO FROM WBS_DETAILS WHERE TASK_ID = " + iTask) + 1;
            // The archived row also records the WBS revision it belongs to, when the table keeps it.
            bool bWbsRev = oRev.Columns.Contains("WBS_REVNO") && !lCols.Contains("WBS_REVNO");
            // The archive insert comes before the update in the list, so the archived row keeps
            // the old revision number.
            List<string> lSql = new List<string>
            {
                "INSERT INTO WBS_DETAILS_REV (" + string.Join(",", lCols) + (bWbsRev ? ",WBS_REVNO" : string.Empty) + ") SELECT " + string.Join(",", lCols.Select(c => "WD." + c))
                    + (bWbsRev ? ",WH.WBS_REVNO" : string.Empty) + " FROM WBS_DETAILS WD INNER JOIN WBS_HEADER WH ON WH.WBS_ID = WD.WBS_ID WHERE WD.TASK_ID = " + iTask,
                "UPDATE WBS_DETAILS SET TASK_REVNO = " + iRev + ", LAST_EDITED_BY = " + oDb.Q(oDb.Login) + ", LAST_EDITED_ON = " + oDb.Q(oDb.Now()) + " WHERE TASK_ID = " + iTask
            };
            // The revision column is spelled TASK_REVNO in one table and TASK_REV_NO in the
            // others. Each table is updated only when it has that column.
            foreach (string[] a in new[] { new[] { "WBS_TASK_RESOURCE_DUR", "TASK_REVNO" }, new[] { "WBS_TASK_RULES", "TASK_REV_NO" }, new[] { "WBS_TASK_RULE_SET", "TASK_REV_NO" }, new[] { "WBS_OBJECTS", "TASK_REV_NO" } })
                if (oDb.HasColumn(a[0], a[1])) lSql.Add("UPDATE " + a[0] + " SET " + a[1] + " = " + iRev + " WHERE TASK_ID = " + iTask);
            // Keeps the custom property row on the task's revision, since CustomProperties finds
            // it by OBJECT_REV_NO.
            lSql.Add("UPDATE CUSTOM_TASK_CHAR_DETAILS SET OBJECT_REV_NO = " + iRev + " WHERE OBJECT_TYPE = 1 AND OBJECT_ID = " + iTask);
            oDb.Exec(lSql);
            WriteLog(iTask, "Task revised to revision " + iRev);
        }
        #endregion
    }
}
