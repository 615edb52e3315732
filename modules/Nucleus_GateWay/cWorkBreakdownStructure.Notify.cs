/*
 * Reads and writes notification subscriptions of tasks, task rules and task genealogies, and
 * adapts some gateway calls to out-parameter forms. The GetSchema methods hand out empty input
 * tables named INPUT_MAIN and INPUT_{ADD|UPDATE|DELETE}_{kind}_NOTIFICATION, and Notify reads
 * tables of exactly those names for each process id. For every process id, Notify collects delete,
 * update and insert statements, runs them as one batch, and records success or the error message
 * per process before attaching the results to the DataSet. The extension classes at the end
 * forward to the ref-based methods after giving the out arguments their first values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Shared;
using NE = Shared.NucleusEnumerators;

namespace Nucleus_GateWay
{
    public partial class cWorkBreakdownStructure
    {
        #region Notifications
        /// <summary>
        /// Space-separated column names shared by every notification input table that the schema
        /// methods create.
        /// </summary>
        private const string NOTIFY_COLUMNS = "PROCESS_ID NOTIFICATION_ID NOTIFICATION_GENO_ID TASK_ID RULE_ID GENO_KEY LOGIN_NAME GROUP_CODE NOTIFICATION_EVENT_TYPE"
            + " ON_EVENT BEFORE_EVENT AFTER_EVENT ON_DELAY_EVENT ON_START ON_COMPLETION ON_DELAY HOURS_BEFORE_START HOURS_AFTER_START HOURS_BEFORE_FINISH"
            + " HOURS_AFTER_FINISH BUDGET_EXPEDIT";

        /// <summary>
        /// Notification subscriptions of tasks: TASK_NOTIFICATION_DETAILS (task events),
        /// TASK_RULE_NOTIFICATION_DETAILS (rule events) and RULE_DETAILS (the tasks' rules).
        /// </summary>
        public NE.ReturnCode_Nucleus GetTaskNotification(int[] iaTaskIds, ref DataSet roDs, ref string rsErr, bool bTask, bool bRule, bool bRuleDetails)
        {
            try
            {
                rsErr = string.Empty;
                roDs = new DataSet();
                // A null id array is treated as empty.
                string sIds = GwDb.IdList(iaTaskIds ?? new int[0]);
                const string SEL = "SELECT N.*, UM.USER_NAME, 'O' AS ROW_STATUS FROM WBS_NOTIFICATION N LEFT OUTER JOIN USER_MSTR UM ON UM.LOGIN_NAME = N.LOGIN_NAME";
                // Task subscriptions are the rows whose RULE_ID is null or 0 or less, and rule
                // subscriptions are those above 0, so no row lands in both tables.
                if (bTask) roDs.Tables.Add(oDb.Query(SEL + " WHERE N.TASK_ID IN (" + sIds + ") AND COALESCE(N.RULE_ID, 0) <= 0", "TASK_NOTIFICATION_DETAILS"));
                if (bRule)
                    roDs.Tables.Add(oDb.Query("SELECT N.*, UM.USER_NAME, R.RULE_DESCRIPTION, TRS.RULE_SET_ID, RSM.RULE_SET_NAME, 'O' AS ROW_STATUS FROM WBS_NOTIFICATION N"
                        + " LEFT OUTER JOIN USER_MSTR UM ON UM.LOGIN_NAME = N.LOGIN_NAME LEFT OUTER JOIN WBS_TASK_RULES R ON R.TASK_ID = N.TASK_ID AND R.RULE_ID = N.RULE_ID"
                        + " LEFT OUTER JOIN WBS_TASK_RULE_SET TRS ON TRS.TASK_ID = N.TASK_ID LEFT OUTER JOIN ORDER_RULE_SET_MSTR RSM ON RSM.RULE_SET_ID = TRS.RULE_SET_ID"
                        + " WHERE N.TASK_ID IN (" + sIds + ") AND N.RULE_ID > 0", "TASK_RULE_NOTIFICATION_DETAILS"));
                // The rules of all given tasks, grouped by task and in rule order.
                if (bRuleDetails)
                    roDs.Tables.Add(oDb.Query("SELECT R.TASK_ID, R.RULE_ID, R.RULE_DESCRIPTION, R.SL_NO, TRS.RULE_SET_ID, RSM.RULE_SET_NAME FROM WBS_TASK_RULES R"
                        + " LEFT OUTER JOIN WBS_TASK_RULE_SET TRS ON TRS.TASK_ID = R.TASK_ID LEFT OUTER JOIN ORDER_RULE_SET_MSTR RSM ON RSM.RULE_SET_ID = TRS.RULE_SET_ID"
                        + " WHERE R.TASK_ID IN (" + sIds + ") ORDER BY R.TASK_ID, R.SL_NO", "RULE_DETAILS"));
                return OK;
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }

        /// <summary>Subscriptions of a task genealogy: NOTIFICATION_USER and NOTIFICATION_GROUP.</summary>
        public NE.ReturnCode_Nucleus GetNotificationForTaskGenealogy(int iGenoKey, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                roDs = new DataSet();
                // Both queries use inner joins. A row shows as a user subscription only if its
                // LOGIN_NAME matches USER_MSTR, and as a group subscription only if its GROUP_CODE
                // matches USER_GROUP_MSTR.
                roDs.Tables.Add(oDb.Query("SELECT N.*, UM.USER_NAME, 'O' AS ROW_STATUS FROM WBS_NOTIFICATION_GENO N INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME = N.LOGIN_NAME"
                    + " WHERE N.GENO_KEY = " + iGenoKey, "NOTIFICATION_USER"));
                roDs.Tables.Add(oDb.Query("SELECT N.*, UG.GROUP_DESC, 'O' AS ROW_STATUS FROM WBS_NOTIFICATION_GENO N INNER JOIN USER_GROUP_MSTR UG ON UG.GROUP_CODE = N.GROUP_CODE"
                    + " WHERE N.GENO_KEY = " + iGenoKey, "NOTIFICATION_GROUP"));
                return OK;
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }

        public NE.ReturnCode_Nucleus GetSchemaManageNotification(ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            // INPUT_MAIN carries the task each process id works on. Notify uses it as the owner of
            // added rows.
            GwDb.AddTable(roDs, "INPUT_MAIN", "PROCESS_ID TASK_ID");
            foreach (string a in new[] { "ADD", "UPDATE", "DELETE" })
                foreach (string k in new[] { "TASK", "TASK_RULE" }) GwDb.AddTable(roDs, "INPUT_" + a + "_" + k + "_NOTIFICATION", NOTIFY_COLUMNS);
            rsErr = string.Empty;
            return OK;
        }

        public NE.ReturnCode_Nucleus GetSchemaManageNotificationForTaskGenealogy(ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            GwDb.AddTable(roDs, "INPUT_MAIN", "PROCESS_ID GENO_KEY");
            foreach (string a in new[] { "ADD", "UPDATE", "DELETE" })
                foreach (string k in new[] { "USER", "GROUP" }) GwDb.AddTable(roDs, "INPUT_" + a + "_TASK_GENO_" + k + "_NOTIFICATION", NOTIFY_COLUMNS);
            foreach (string s in new[] { "MANAGE_NOTIFICATION_USER", "MANAGE_NOTIFICATION_GROUP", "DELETE_NOTIFICATION_USER", "DELETE_NOTIFICATION_GROUP" }) GwDb.AddTable(roDs, s, NOTIFY_COLUMNS);
            rsErr = string.Empty;
            return OK;
        }

        /// <summary>Adds, changes and removes task and rule subscriptions (WBS_NOTIFICATION).</summary>
        public NE.ReturnCode_Nucleus ManageNotification(ref DataSet roDs, ref string rsErr)
        {
            // Task and rule rows share WBS_NOTIFICATION and one id counter; they differ only in
            // the input tables read.
            return Notify(roDs, ref rsErr, "WBS_NOTIFICATION", "NOTIFICATION_ID", "TASK_ID", new[] { "TASK", "TASK_RULE" }, "NEXT_NOTIFICATION_ID");
        }

        /// <summary>Adds, changes and removes genealogy subscriptions of users and groups (WBS_NOTIFICATION_GENO).</summary>
        public NE.ReturnCode_Nucleus ManageNotificationForTaskgenealogy(ref DataSet roDs, ref string rsErr)
        {
            return Notify(roDs, ref rsErr, "WBS_NOTIFICATION_GENO", "NOTIFICATION_GENO_ID", "GENO_KEY", new[] { "TASK_GENO_USER", "TASK_GENO_GROUP" }, "NEXT_NOTIFICATION_ID");
        }

        /// <summary>
        /// Applies subscription changes for each process id. sKey is the row id column, sOwner the
        /// column filled from INPUT_MAIN, saKinds the name parts of the input tables, and sCounter
        /// the counter for new ids. For each kind, deletes come before updates and updates before
        /// inserts.
        /// </summary>
        private NE.ReturnCode_Nucleus Notify(DataSet oDs, ref string rsErr, string sTable, string sKey, string sOwner, string[] saKinds, string sCounter)
        {
            GwResult oRes = new GwResult();
            try
            {
                rsErr = string.Empty;
                // One timestamp is taken for the whole call, so every edited row gets the same
                // LAST_EDITED_ON.
                string sNow = oDb.Now();
                foreach (int iPid in ProcessIds(oDs))
                {
                    DataRow oMain = GwDb.Rows(oDs, "INPUT_MAIN", iPid).FirstOrDefault();
                    // The owner comes from the process's INPUT_MAIN row, or 0 if that row or value
                    // is absent.
                    int iOwner = GwDb.Int(oMain, sOwner, 0);
                    try
                    {
                        List<string> lSql = new List<string>();
                        foreach (string k in saKinds)
                        {
                            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_DELETE_" + k + "_NOTIFICATION", iPid))
                                if (GwDb.Has(r, sKey)) lSql.Add("DELETE FROM " + sTable + " WHERE " + sKey + " = " + GwDb.Int(r[sKey]));
                            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_UPDATE_" + k + "_NOTIFICATION", iPid))
                                if (GwDb.Has(r, sKey))
                                {
                                    // The key, owner and PROCESS_ID are left out of the values, so
                                    // an update cannot move a subscription to another task or
                                    // genealogy or change its id.
                                    Dictionary<string, object> d = GwDb.Values(r, "PROCESS_ID", sKey, sOwner);
                                    d["LAST_EDITED_BY"] = oDb.Login; d["LAST_EDITED_ON"] = sNow;
                                    lSql.Add(oDb.Update(sTable, d, sKey + " = " + GwDb.Int(r[sKey])));
                                }
                            foreach (DataRow r in GwDb.Rows(oDs, "INPUT_ADD_" + k + "_NOTIFICATION", iPid))
                            {
                                // Throwing here, before Exec, means none of this process's
                                // statements run, including its deletes and updates.
                                if (iOwner <= 0) throw new Exception("No task or genealogy given.");
                                Dictionary<string, object> d = GwDb.Values(r, "PROCESS_ID");
                                // The new id comes from the counter, and the owner from INPUT_MAIN
                                // overrides any owner value in the input row.
                                d[sKey] = oDb.NextId(sCounter); d[sOwner] = iOwner;
                                d["LAST_EDITED_BY"] = oDb.Login; d["LAST_EDITED_ON"] = sNow;
                                lSql.Add(oDb.Insert(sTable, d));
                            }
                        }
                        oDb.Exec(lSql);
                        oRes.Ok(iPid, iOwner);
                    }
                    catch (Exception oEx)
                    {
                        // A failing process is recorded with its message and the loop goes on with
                        // the next process id.
                        oRes.Fail(iPid, iOwner, null, oEx.Message);
                    }
                }
                return oRes.Attach(oDs, ref rsErr);
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }
        #endregion
    }

    /// <summary>
    /// The gateway calls written with <c>out</c> arguments. C# cannot overload on ref/out alone,
    /// so these variants are extension methods over the ref versions.
    /// </summary>
    public static class cGatewayOutCalls
    {
        public static NucleusResult GetSchema_Task(this cWorkBreakdownStructure o, NE.Task.Operations e, out DataSet roDs, out string rsErr)
        {
            roDs = null; rsErr = string.Empty;
            return o.GetSchema_Task(e, ref roDs, ref rsErr);
        }

        public static NucleusResult ManageTask(this cWorkBreakdownStructure o, NE.Task.Operations e, out DataSet roDs, out string rsErr)
        {
            // An out argument cannot be read, so the schema this object handed out last (and the
            // caller filled) is processed.
            roDs = o.oLastTaskSchema;
            rsErr = string.Empty;
            if (roDs == null) { rsErr = "No task input was given."; return NE.ReturnCode_Nucleus.Failure; }
            return o.ManageTask(e, ref roDs, ref rsErr);
        }

        public static NE.ReturnCode_Nucleus GetSchemaTaskScheduleAndStartWorkflow(this cWorkBreakdownStructure o, ref DataSet roDs, out string rsErr)
        {
            rsErr = string.Empty;
            return o.GetSchemaTaskScheduleAndStartWorkflow(ref roDs, ref rsErr);
        }

        public static NE.ReturnCode_Nucleus TaskScheduleAndStartWorkflow(this cWorkBreakdownStructure o, bool bStartWorkflow, ref DataSet roDs, out string rsErr)
        {
            rsErr = string.Empty;
            return o.TaskScheduleAndStartWorkflow(bStartWorkflow, ref roDs, ref rsErr);
        }

        public static NE.ReturnCode_Nucleus GetTaskDetails(this cWorkBreakdownStructure o, int iTaskId, int iRevNo, List<NE.Task.TaskProperties> l, out DataSet roDs, out string rsErr)
        {
            roDs = null; rsErr = string.Empty;
            return o.GetTaskDetails(iTaskId, iRevNo, l, ref roDs, ref rsErr);
        }

        public static int CreateErrorTable(this cUtilities o, ref DataSet roDs, out string rsErr)
        {
            rsErr = string.Empty;
            return o.CreateErrorTable(ref roDs, ref rsErr);
        }

        public static NE.ReturnCode_Nucleus CheckSecurity<T>(this cSecurity o, int iObjectId, NE.Nucleus_Objects eObject, T eRight, string sLogin, out NE.SecurityAccess reAccess, out string rsErr)
        {
            // Both out values start at their defaults before the ref call, which may overwrite
            // them.
            reAccess = default(NE.SecurityAccess); rsErr = string.Empty;
            return o.CheckSecurity<T>(iObjectId, eObject, eRight, sLogin, ref reAccess, ref rsErr);
        }
    }

    /// <summary>The <c>ref DataSet, out string</c> variants (a separate class: they differ from the
    /// out/out ones only by ref/out).</summary>
    public static class cGatewayRefOutCalls
    {
        public static NucleusResult GetSchema_Task(this cWorkBreakdownStructure o, NE.Task.Operations e, ref DataSet roDs, out string rsErr)
        {
            rsErr = string.Empty;
            return o.GetSchema_Task(e, ref roDs, ref rsErr);
        }

        public static NucleusResult ManageTask(this cWorkBreakdownStructure o, NE.Task.Operations e, ref DataSet roDs, out string rsErr)
        {
            rsErr = string.Empty;
            return o.ManageTask(e, ref roDs, ref rsErr);
        }
    }
}
