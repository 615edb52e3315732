/*
 * Partial-class members that manage WBS headers and derive task weightage, progress rollups and
 * codes from WBS_DETAILS. GetSchema_WBS builds the empty input DataSet that ManageWBS reads.
 * ManageWBS handles each PROCESS_ID on its own: it validates, collects SQL statements, runs them,
 * and records success or failure in a GwResult that is attached back to the DataSet.
 * CalculateCustomerWeightage and UpdateWBSPercentage both load a WBS's tasks, map parents to
 * children through Children and recurse with memoization. UpdateWBSPercentage reads the
 * CUST_WEIGHTAGE values that CalculateCustomerWeightage writes, so the weighted rollup depends on
 * weightage being computed first.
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
        #region WBS header
        /// <summary>Input of ManageWBS: INPUT_MAIN, INPUT_TASK_DETAILS, WBS users and mail texts.</summary>
        public NE.ReturnCode_Nucleus GetSchema_WBS(NE.WorkbreakdownStructure.Operations eOperation, ref DataSet roDs, ref string rsErr)
        {
            // INPUT_TASK_DETAILS shares the header column list so that ManageWBS can merge its
            // rows into the same value set as INPUT_MAIN.
            const string MAIN = "PROCESS_ID WBS_ID WBS_NAME WBS_REF_NO ORDER_ID REMARKS AUTO_SCH_OPTION NO_OF_DAYS AUTO_SCHEDULED_BY TASK_ID";
            roDs = new DataSet();
            GwDb.AddTable(roDs, "INPUT_MAIN", MAIN);
            GwDb.AddTable(roDs, "INPUT_TASK_DETAILS", MAIN);
            foreach (string s in new[] { "INPUT_RESOURCE_CREATE", "INPUT_RESOURCE_REMOVE" }) GwDb.AddTable(roDs, s, "PROCESS_ID WBS_ID LOGIN_NAME WBS_PERMISSION");
            foreach (string s in new[] { "CREATE", "UPDATE", "DELETE" }) GwDb.AddTable(roDs, "INPUT_NOTIFICATION_CONTENTS_" + s, "PROCESS_ID WBS_ID MAIL_EVENT MAIL_SUBJECT MAIL_MESSAGE");
            rsErr = string.Empty;
            return OK;
        }

        /// <summary>
        /// Creates (new WBS_ID written back to INPUT_MAIN, creator added as WBS user), updates or
        /// deletes WBS headers, and maintains their users and notification mail texts.
        /// </summary>
        public NE.ReturnCode_Nucleus ManageWBS(NE.WorkbreakdownStructure.Operations eOperation, ref DataSet roDs, ref string rsErr)
        {
            GwResult oRes = new GwResult();
            try
            {
                rsErr = string.Empty;
                // Only "CREATE" and "DELETE" are tested by name; every other operation takes the
                // update branch.
                string sOp = eOperation.ToString().ToUpperInvariant();
                // One timestamp for the whole call, so every row stamped during this call gets the
                // same LAST_EDITED_ON.
                string sNow = oDb.Now();
                // A failure inside one process is caught per process and recorded, so the
                // remaining processes still run.
                foreach (int iPid in ProcessIds(roDs))
                {
                    // FirstOrDefault yields null when a process has no INPUT_MAIN row; the
                    // write-back on create checks for that.
                    DataRow oMain = GwDb.Rows(roDs, "INPUT_MAIN", iPid).FirstOrDefault();
                    int iWbs = GwDb.Int(oMain, "WBS_ID", 0);
                    try
                    {
                        List<string> lSql = new List<string>();
                        // Task detail rows overwrite same-named values, so when several detail
                        // rows exist the last one wins.
                        Dictionary<string, object> oVals = GwDb.Values(oMain, "PROCESS_ID", "WBS_ID", "TASK_ID");
                        foreach (DataRow r in GwDb.Rows(roDs, "INPUT_TASK_DETAILS", iPid))
                            foreach (KeyValuePair<string, object> kv in GwDb.Values(r, "PROCESS_ID", "WBS_ID", "TASK_ID")) oVals[kv.Key] = kv.Value;
                        // With no positive header WBS_ID, the first positive WBS_ID among
                        // resource-create and then notification-create rows is used. For example,
                        // header 0 and resource rows 0 and 12 give 12. With none, the result is 0.
                        if (iWbs <= 0) iWbs = GwDb.Rows(roDs, "INPUT_RESOURCE_CREATE", iPid).Concat(GwDb.Rows(roDs, "INPUT_NOTIFICATION_CONTENTS_CREATE", iPid)).Select(r => GwDb.Int(r, "WBS_ID", 0)).FirstOrDefault(i => i > 0);
                        if (sOp == "CREATE")
                        {
                            string sName = GwDb.Str(oMain, "WBS_NAME").Trim();
                            if (sName.Length == 0) throw new Exception("The WBS name is empty.");
                            string sRef = GwDb.Str(oMain, "WBS_REF_NO").Trim();
                            // Uniqueness of the reference number is checked only when it is
                            // non-empty, so blank references may repeat.
                            if (sRef.Length > 0 && oDb.ScalarInt("SELECT COUNT(*) FROM WBS_HEADER WHERE WBS_REF_NO = " + oDb.Q(sRef)) > 0)
                                throw new Exception("A WBS with the code " + sRef + " already exists.");
                            // On create, a fresh id from the NEXT_WBS_ID counter replaces any
                            // WBS_ID found earlier.
                            iWbs = oDb.NextId("NEXT_WBS_ID");
                            oVals["WBS_ID"] = iWbs; oVals["WBS_REVNO"] = 0;
                            oVals["CREATED_BY"] = oDb.Login; oVals["CREATED_ON"] = sNow;
                            oVals["LAST_EDITED_BY"] = oDb.Login; oVals["LAST_EDITED_ON"] = sNow;
                            lSql.Add(oDb.Insert("WBS_HEADER", oVals));
                            // The creator is registered as a user of the new WBS with permission
                            // 1.
                            lSql.Add(oDb.Insert("WBS_USERS", new Dictionary<string, object> { { "WBS_ID", iWbs }, { "LOGIN_NAME", oDb.Login }, { "WBS_PERMISSION", 1 },
                                { "LAST_EDITED_BY", oDb.Login }, { "LAST_EDITED_ON", sNow } }));
                            // The new id is written back into the caller's row. AcceptChanges
                            // leaves that row in the unchanged state.
                            if (oMain != null) { oMain["WBS_ID"] = iWbs; oMain.AcceptChanges(); }
                        }
                        else if (iWbs <= 0) throw new Exception("No WBS given.");
                        else if (oDb.ScalarInt("SELECT COUNT(*) FROM WBS_HEADER WHERE WBS_ID = " + iWbs) == 0) throw new Exception("The WBS no longer exists.");
                        else if (sOp == "DELETE")
                        {
                            // Any task with an actual start date blocks deletion of the whole WBS.
                            if (oDb.ScalarInt("SELECT COUNT(*) FROM WBS_DETAILS WHERE WBS_ID = " + iWbs + " AND ACT_START_DATE IS NOT NULL") > 0)
                                throw new Exception("The WBS has tasks with actual progress and cannot be deleted.");
                            // Selects root tasks only: those with no parent, or whose parent is
                            // not in this WBS. DeleteTask runs for each root immediately, before
                            // the statements collected in lSql are executed.
                            foreach (DataRow t in oDb.Query("SELECT TASK_ID FROM WBS_DETAILS WHERE WBS_ID = " + iWbs + " AND (PARENT_ID IS NULL OR PARENT_ID NOT IN (SELECT TASK_ID FROM WBS_DETAILS WHERE WBS_ID = " + iWbs + "))").Rows)
                                DeleteTask(GwDb.Int(t["TASK_ID"]));
                            // Users and mail texts are deleted before the header row.
                            foreach (string s in new[] { "WBS_USERS", "WBS_NOTIFICATION_CONTENTS", "WBS_HEADER" }) lSql.Add("DELETE FROM " + s + " WHERE WBS_ID = " + iWbs);
                        }
                        else
                        {
                            // Creation fields are dropped so that an update never overwrites who
                            // created the header or when.
                            oVals.Remove("CREATED_BY"); oVals.Remove("CREATED_ON");
                            // The header is updated only when some value names a WBS_HEADER
                            // column. Input that carries only users or mail texts leaves the
                            // header and its edit stamp untouched.
                            if (oVals.Keys.Any(k => oDb.HasColumn("WBS_HEADER", k)))
                            {
                                oVals["LAST_EDITED_BY"] = oDb.Login; oVals["LAST_EDITED_ON"] = sNow;
                                lSql.Add(oDb.Update("WBS_HEADER", oVals, "WBS_ID = " + iWbs));
                            }
                        }
                        if (sOp != "DELETE")
                        {
                            // Both remove and create rows first delete the login's entry, so a
                            // create for an existing user replaces its permission rather than
                            // adding a second row.
                            foreach (DataRow r in GwDb.Rows(roDs, "INPUT_RESOURCE_REMOVE", iPid).Concat(GwDb.Rows(roDs, "INPUT_RESOURCE_CREATE", iPid)))
                                if (GwDb.Has(r, "LOGIN_NAME")) lSql.Add("DELETE FROM WBS_USERS WHERE WBS_ID = " + iWbs + " AND LOGIN_NAME = " + oDb.Q(r["LOGIN_NAME"]));
                            foreach (DataRow r in GwDb.Rows(roDs, "INPUT_RESOURCE_CREATE", iPid))
                                if (GwDb.Has(r, "LOGIN_NAME"))
                                    lSql.Add(oDb.Insert("WBS_USERS", new Dictionary<string, object> { { "WBS_ID", iWbs }, { "LOGIN_NAME", r["LOGIN_NAME"] },
                                        { "WBS_PERMISSION", GwDb.Has(r, "WBS_PERMISSION") ? r["WBS_PERMISSION"] : 1 }, { "LAST_EDITED_BY", oDb.Login }, { "LAST_EDITED_ON", sNow } }));
                            // Mail texts are keyed by MAIL_EVENT. Delete rows only delete, while
                            // create and update rows delete and then reinsert.
                            foreach (DataRow r in GwDb.Rows(roDs, "INPUT_NOTIFICATION_CONTENTS_DELETE", iPid).Concat(GwDb.Rows(roDs, "INPUT_NOTIFICATION_CONTENTS_CREATE", iPid))
                                .Concat(GwDb.Rows(roDs, "INPUT_NOTIFICATION_CONTENTS_UPDATE", iPid)))
                                if (GwDb.Has(r, "MAIL_EVENT")) lSql.Add("DELETE FROM WBS_NOTIFICATION_CONTENTS WHERE WBS_ID = " + iWbs + " AND MAIL_EVENT = " + GwDb.Int(r["MAIL_EVENT"]));
                            foreach (DataRow r in GwDb.Rows(roDs, "INPUT_NOTIFICATION_CONTENTS_CREATE", iPid).Concat(GwDb.Rows(roDs, "INPUT_NOTIFICATION_CONTENTS_UPDATE", iPid)))
                                if (GwDb.Has(r, "MAIL_EVENT"))
                                    lSql.Add(oDb.Insert("WBS_NOTIFICATION_CONTENTS", new Dictionary<string, object> { { "WBS_ID", iWbs }, { "MAIL_EVENT", r["MAIL_EVENT"] },
                                        { "MAIL_SUBJECT", r["MAIL_SUBJECT"] }, { "MAIL_MESSAGE", r["MAIL_MESSAGE"] }, { "LAST_EDITED_BY", oDb.Login }, { "LAST_EDITED_ON", sNow } }));
                        }
                        // All statements collected for this process are executed together, after
                        // the validations above have passed.
                        oDb.Exec(lSql);
                        oRes.Ok(iPid, iWbs);
                    }
                    catch (Exception oEx)
                    {
                        // The WBS name is recorded with the failure so the caller can tell which
                        // header failed.
                        oRes.Fail(iPid, iWbs, GwDb.Str(oMain, "WBS_NAME"), oEx.Message);
                    }
                }
                return oRes.Attach(roDs, ref rsErr);
            }
            catch (Exception oEx)
            {
                // Catches errors raised outside the per-process handling, such as building the
                // result.
                return Fail(oEx, ref rsErr);
            }
        }
        #endregion

        #region Weightage and progress
        /// <summary>
        /// Customer weightage: a leaf task gets its share (in %) of the WBS's total contribution
        /// (CONTRIBUTION_TO_PROJECT); a summary task the sum of its children's weightage.
        /// </summary>
        public NE.ReturnCode_Nucleus CalculateCustomerWeightage(int iWBSId, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                DataTable oDt = oDb.Query("SELECT TASK_ID, PARENT_ID, IS_SUMMARY, CONTRIBUTION_TO_PROJECT, CUST_WEIGHTAGE FROM WBS_DETAILS WHERE WBS_ID = " + iWBSId);
                Dictionary<int, List<DataRow>> oKids = Children(oDt);
                // Null or unparsable contributions count as 0.
                Func<DataRow, decimal> Contribution = r => { decimal d; return GwDb.ToDecimal(r["CONTRIBUTION_TO_PROJECT"].ToString(), out d) ? d : 0m; };
                // The total covers leaf tasks only, meaning tasks that are not a parent key in
                // oKids.
                decimal dTotal = oDt.Rows.Cast<DataRow>().Where(r => !oKids.ContainsKey(GwDb.Int(r["TASK_ID"]))).Sum(Contribution);
                Dictionary<int, decimal> oW = new Dictionary<int, decimal>();
                Func<int, decimal> Weight = null;
                // Memoized recursion. Storing 0 before descending means a task reached again
                // through a parent cycle contributes 0 instead of recursing forever.
                Weight = id =>
                {
                    decimal d;
                    if (oW.TryGetValue(id, out d)) return d;
                    oW[id] = 0m;
                    List<DataRow> l;
                    if (oKids.TryGetValue(id, out l)) d = l.Sum(c => Weight(GwDb.Int(c["TASK_ID"])));
                    else d = dTotal == 0 ? 0m : Math.Round(Contribution(oDt.Select("TASK_ID = " + id)[0]) * 100m / dTotal, 3);
                    return oW[id] = d;
                };
                List<string> lSql = new List<string>();
                foreach (DataRow r in oDt.Rows)
                    lSql.Add("UPDATE WBS_DETAILS SET CUST_WEIGHTAGE = " + oDb.Q(Weight(GwDb.Int(r["TASK_ID"]))) + " WHERE TASK_ID = " + GwDb.Int(r["TASK_ID"]));
                oDb.Exec(lSql);
                return OK;
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }

        /// <summary>
        /// Rolls progress up the tree: a summary task's PERCENT_COMPLETED is the average of its
        /// children weighted by CUST_WEIGHTAGE (equal weights when they are all zero).
        /// </summary>
        public NE.ReturnCode_Nucleus UpdateWBSPercentage(int iWBSId, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                DataTable oDt = oDb.Query("SELECT TASK_ID, PARENT_ID, PERCENT_COMPLETED, CUST_WEIGHTAGE FROM WBS_DETAILS WHERE WBS_ID = " + iWBSId);
                Dictionary<int, List<DataRow>> oKids = Children(oDt);
                Dictionary<int, decimal> oPct = new Dictionary<int, decimal>();
                // Null or unparsable values count as 0.
                Func<DataRow, string, decimal> Dec = (r, c) => { decimal d; return GwDb.ToDecimal(r[c].ToString(), out d) ? d : 0m; };
                Func<int, decimal> Pct = null;
                Pct = id =>
                {
                    decimal d;
                    if (oPct.TryGetValue(id, out d)) return d;
                    oPct[id] = 0m;
                    List<DataRow> l;
                    // A leaf keeps its stored PERCENT_COMPLETED.
                    if (!oKids.TryGetValue(id, out l)) d = Dec(oDt.Select("TASK_ID = " + id)[0], "PERCENT_COMPLETED");
                    else
                    {
                        decimal dW = l.Sum(c => Dec(c, "CUST_WEIGHTAGE"));
                        // Children at 50% with weight 30 and 100% with weight 10 give (1500 +
                        // 1000) / 40 = 62.5. When the weights sum to 0 or less, the plain average
                        // is used instead.
                        d = dW > 0 ? l.Sum(c => Pct(GwDb.Int(c["TASK_ID"])) * Dec(c, "CUST_WEIGHTAGE")) / dW : l.Average(c => Pct(GwDb.Int(c["TASK_ID"])));
                        d = Math.Round(d, 2);
                    }
                    return oPct[id] = d;
                };
                List<string> lSql = new List<string>();
                // Only parents are written. Key 0 is the top-level bucket, not a task, so it is
                // skipped here.
                foreach (int id in oKids.Keys.Where(k => k > 0))
                    lSql.Add("UPDATE WBS_DETAILS SET PERCENT_COMPLETED = " + oDb.Q(Pct(id)) + " WHERE TASK_ID = " + id);
                // The header rollup applies the same weighted formula to the top-level tasks, but
                // only when the column exists and there are top-level tasks.
                if (oDb.HasColumn("WBS_HEADER", "PERCENT_COMPLETED") && oKids.ContainsKey(0))
                {
                    List<DataRow> lTop = oKids[0];
                    decimal dW = lTop.Sum(c => Dec(c, "CUST_WEIGHTAGE"));
                    decimal d = dW > 0 ? lTop.Sum(c => Pct(GwDb.Int(c["TASK_ID"])) * Dec(c, "CUST_WEIGHTAGE")) / dW : lTop.Average(c => Pct(GwDb.Int(c["TASK_ID"])));
                    lSql.Add("UPDATE WBS_HEADER SET PERCENT_COMPLETED = " + oDb.Q(Math.Round(d, 2)) + " WHERE WBS_ID = " + iWBSId);
                }
                oDb.Exec(lSql);
                return OK;
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }

        /// <summary>Children per parent id (0 = top level) of a task table.</summary>
        private static Dictionary<int, List<DataRow>> Children(DataTable oDt)
        {
            // The set of ids lets parents outside this table be detected.
            HashSet<int> oIds = new HashSet<int>(oDt.Rows.Cast<DataRow>().Select(r => GwDb.Int(r["TASK_ID"])));
            Dictionary<int, List<DataRow>> d = new Dictionary<int, List<DataRow>>();
            foreach (DataRow r in oDt.Rows)
            {
                // A null parent defaults to 0, the top level.
                int p = GwDb.Int(r["PARENT_ID"], 0);
                // A parent that is not in the table, for example in another WBS, also places the
                // task at the top level.
                if (!oIds.Contains(p)) p = 0;
                if (!d.ContainsKey(p)) d[p] = new List<DataRow>();
                d[p].Add(r);
            }
            return d;
        }

        /// <summary>True when the task (or one of its ancestors) has IGNORE_CHILD_SUMMARY_WEIGHTAGE set.</summary>
        public NE.ReturnCode_Nucleus CheckIgnoreChildSummaryWeightage(int iParentId, ref bool rbIgnore, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                rbIgnore = false;
                int iGuard = 0;
                // The guard caps the walk at 100 levels, so a parent cycle cannot loop forever.
                // The walk stops at the top level or at a missing task.
                while (iParentId > 0 && iGuard++ < 100)
                {
                    DataTable oDt = oDb.Query("SELECT PARENT_ID, IGNORE_CHILD_SUMMARY_WEIGHTAGE FROM WBS_DETAILS WHERE TASK_ID = " + iParentId);
                    if (oDt.Rows.Count == 0) break;
                    // Only the value 1 counts as set. The first ancestor found with it ends the
                    // walk.
                    if (GwDb.Int(oDt.Rows[0]["IGNORE_CHILD_SUMMARY_WEIGHTAGE"], 0) == 1) { rbIgnore = true; break; }
                    iParentId = GwDb.Int(oDt.Rows[0]["PARENT_ID"], 0);
                }
                return OK;
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }

        /// <summary>
        /// Next WBS codes for new children of <paramref name="iParentId"/> (top level when not
        /// positive): parent code + "." + number, one row per code in Tables[0] (WBS_CODE).
        /// </summary>
        public NE.ReturnCode_Nucleus GenerateWBSCode(int iWBSId, int iParentId, int iCount, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                // Children of a parent inherit its code as a prefix. Top-level codes have no
                // prefix.
                string sPrefix = iParentId > 0 ? Convert.ToString(oDb.Scalar("SELECT WBS_CODE FROM WBS_DETAILS WHERE TASK_ID = " + iParentId)) ?? string.Empty : string.Empty;
                // Top-level siblings are tasks whose parent is null or not positive.
                DataTable oSib = oDb.Query("SELECT WBS_CODE FROM WBS_DETAILS WHERE WBS_ID = " + iWBSId + (iParentId > 0 ? " AND PARENT_ID = " + iParentId : " AND (PARENT_ID IS NULL OR PARENT_ID <= 0)"));
                // Starting at the sibling count keeps new numbers above the count even when
                // sibling codes do not parse.
                int iMax = oSib.Rows.Count;
                foreach (DataRow r in oSib.Rows)
                {
                    string s = r["WBS_CODE"].ToString();
                    int i;
                    // Only the segment after the last dot is parsed. Siblings "3.1" and "3.4" give
                    // count 2 and maximum 4, so the next code is "3.5".
                    if (int.TryParse(s.Substring(s.LastIndexOf('.') + 1), out i)) iMax = Math.Max(iMax, i);
                }
                DataTable oDt = new DataTable("WBS_CODE");
                oDt.Columns.Add("WBS_CODE", typeof(string));
                // At least one code is produced even when iCount is 0 or negative. With iCount 2
                // the codes above would be "3.5" and "3.6".
                for (int i = 1; i <= Math.Max(1, iCount); i++) oDt.Rows.Add((sPrefix.Length > 0 ? sPrefix + "." : string.Empty) + (iMax + i));
                roDs = new DataSet();
                roDs.Tables.Add(oDt);
                return OK;
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }
        #endregion
    }
}
