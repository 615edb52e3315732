/*
 * Reads a work breakdown structure and its tasks through one task view built in SQL, then fills
 * the columns SQL cannot produce. TaskSelect joins WBS_DETAILS to its lookups through TASK_FROM
 * and oDictTaskExpr, and sends back a list of placeholder columns still to be filled. ReadTasks
 * and ReadWorkspace run that SELECT and hand the placeholders to FillComputed. FillComputed fills
 * predecessor text, elapsed percentages, outline numbers and genealogy level columns. Each public
 * read starts a new DataSet, clears the error text and sends exceptions through Fail. Task filters
 * arrive as a DataSet whose INPUT_MAIN VALUE cells hold comma lists of task ids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Shared;
using NE = Shared.NucleusEnumerators;

namespace Nucleus_GateWay
{
    /// <summary>
    /// Gateway of the work breakdown structure: reads a WBS and its tasks and carries out every task
    /// and WBS write (create, update, delete, paste, revise, schedule, notifications, constraints).
    /// Writes use the schema pattern: GetSchema_X returns empty input tables (INPUT_MAIN plus child
    /// tables keyed by PROCESS_ID), the caller fills them, and the matching Manage call processes
    /// them, writes TASK_ID / WBS_ID of new objects back into INPUT_MAIN and adds PROCESS_DETAILS
    /// (one row per process: PROCESS_STATUS 1 = done, else the error text).
    /// Return codes: Success (1) when every process succeeded, ReturnPartialSuccess when some did,
    /// Failure (-1) otherwise, with the messages in the ref string.
    /// </summary>
    public partial class cWorkBreakdownStructure
    {
        #region Enums
        /// <summary>Kinds of process rows handed to the scheduling calls.</summary>
        public enum ProcessType
        {
            SCHEDULE_TASK = 1,
            START_WORKFLOW = 2,
            SCHEDULE_AND_START_WORKFLOW = 3
        }
        #endregion

        #region Fields
        /// <summary>
        /// The shared Tools instance; Fail logs through it and GetTaskWorkspaceAsync takes the
        /// registered workspace form from it.
        /// </summary>
        private Tools oTools;
        /// <summary>
        /// Built on the same Tools in the constructor; every query in these methods goes through
        /// it.
        /// </summary>
        private readonly GwDb oDb;

        /// <summary>Default task columns for GetTaskList.</summary>
        public string sFields = "TASK_ID,WBS_ID,TASK_REVNO,SLNO,PARENT_ID,TASK_LEVEL,TASK_NAME,TASK_CODE,WBS_CODE,STATUS,IS_SUMMARY,IS_DOCUMENTTASK,"
            + "IS_MILESTONE,PLAN_START_DATE,PLAN_FINISH_DATE,FORECAST_START_DATE,FORECAST_FINISH_DATE,ACT_START_DATE,ACT_FINISH_DATE,PERCENT_COMPLETED,"
            + "WF_TEAM_ID,WF_TEAM_NAME,GENO_KEY,GENEALOGY_STRING,DOC_GENO_KEY,DOC_GENEALOGY_STRING,DOC_NO,CLIENT_DOC_NO,VENDOR_DOC_NO,SHEET_NO,"
            + "APR_REQ_CODE,APR_REQ_DESC,SYSTEM_ID,SYSTEM_CODE,AREACODE_ID,AREA_CODE,AREA_DESCRIPTION,CONTRIBUTION_TO_PROJECT,CUST_WEIGHTAGE,"
            + "BUDGETED_COST,BUDGETED_QUANTITY,WEIGHTAGE,PROGRESS_VALUE_TYPE,REMARKS,CAN_VIEW,CAN_EDIT,ROW_STATUS";
        #endregion

        #region Constructors
        public cWorkBreakdownStructure(ref Tools roTools)
        {
            oTools = roTools;
            oDb = new GwDb(roTools);
        }
        #endregion

        #region Return codes
        internal static NE.ReturnCode_Nucleus OK { get { return NE.ReturnCode_Nucleus.Success; } }
        internal static NE.ReturnCode_Nucleus FAIL { get { return NE.ReturnCode_Nucleus.Failure; } }

        /// <summary>
        /// Puts only the exception message into rsErr and logs the full ToString text. A failure
        /// while logging is swallowed so it cannot replace the original error. Returns FAIL in
        /// every case.
        /// </summary>
        private NE.ReturnCode_Nucleus Fail(Exception oEx, ref string rsErr)
        {
            rsErr = oEx.Message;
            try { oTools.ErrorLog(oEx.ToString(), oEx.Message, "cWorkBreakdownStructure", "Nucleus_GateWay", "Nucleus_GateWay"); }
            catch { }
            return FAIL;
        }
        #endregion

        #region Task view
        /// <summary>
        /// Joins of the task view: WBS_DETAILS with its header, order and lookup descriptions.
        /// </summary>
        private const string TASK_FROM = " FROM WBS_DETAILS WD"
            + " INNER JOIN WBS_HEADER WH ON WH.WBS_ID = WD.WBS_ID"
            + " LEFT OUTER JOIN ORDER_MASTER OM ON OM.ORDER_ID = WH.ORDER_ID"
            + " LEFT OUTER JOIN WF_TEAM_MST WFT ON WFT.WF_TEAM_ID = WD.WF_TEAM_ID"
            + " LEFT OUTER JOIN GENEALOGY G ON G.GENO_KEY = WD.GENO_KEY"
            + " LEFT OUTER JOIN GENEALOGY GL1 ON GL1.GENO_KEY = WD.DOC_GENO_KEY"
            + " LEFT OUTER JOIN GENEALOGY GLP ON GLP.GENO_KEY = WD.PART_GENO_KEY"
            + " LEFT OUTER JOIN DOC_APR_REQ_CODES_MSTR APR ON APR.APR_REQ_CODE = WD.APR_REQ_CODE"
            + " LEFT OUTER JOIN DOC_ORG_MSTR DOM ON DOM.ID = WD.DOC_ORGIN_CODE"
            + " LEFT OUTER JOIN CHKL_TRN_HDR CHT ON CHT.CHKL_TRN_ID = WD.CHECKLIST_ID"
            + " LEFT OUTER JOIN ORDER_SYSTEM OS ON OS.ORD_SYS_ID = WD.SYSTEM_ID"
            + " LEFT OUTER JOIN PART_GROUP_MSTR PGM ON PGM.GROUP_CODE = OS.SYSTEM_CODE"
            + " LEFT OUTER JOIN GENEALOGY PGL ON PGL.GENO_KEY = PGM.PART_GENO_KEY"
            + " LEFT OUTER JOIN ORDER_AREA OA ON OA.ORD_AREA_ID = WD.AREACODE_ID"
            + " LEFT OUTER JOIN ORIGIN ORG ON ORG.ORIGIN_CODE = WD.ORGIN_NAME_CODE AND ORG.ORIGIN = WD.DOC_ORGIN_CODE"
            + " LEFT OUTER JOIN WBS_TASK_RULE_SET TRS ON TRS.TASK_ID = WD.TASK_ID"
            + " LEFT OUTER JOIN ORDER_RULE_SET_MSTR RSM ON RSM.RULE_SET_ID = TRS.RULE_SET_ID";

        /// <summary>Columns of the task view that are not plain WBS_DETAILS columns.</summary>
        private static readonly Dictionary<string, string> oDictTaskExpr = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "ORDER_ID", "WH.ORDER_ID" }, { "WBS_NAME", "WH.WBS_NAME" }, { "WBS_REVNO", "WH.WBS_REVNO" },
            { "ORDER_NO", "OM.ORDER_NO" }, { "ORDER_DESCRIPTION", "OM.ORDER_DESCRIPTION" }, { "PROJECT_ENQUIRY", "OM.PROJECT_ENQUIRY" },
            { "CLIENT_CODE", "OM.CUSTOMER" }, { "CUSTOMER", "OM.CUSTOMER" },
            { "WF_TEAM_NAME", "WFT.WF_TEAM_NAME" }, { "WF_ID", "WFT.WF_ID" },
            { "GENEALOGY_STRING", "G.GENEALOGY_STRING" }, { "DOC_GENEALOGY_STRING", "GL1.GENEALOGY_STRING" }, { "PART_GENEALOGY_STRING", "GLP.GENEALOGY_STRING" },
            { "APR_REQ_DESC", "APR.APR_REQ_DESC" }, { "DOC_ORG_DESC", "DOM.DESCR" }, { "CHECK_LIST_DESC", "CHT.DESCR" },
            { "SI_NO", "OS.SI_NO" }, { "SYSTEM_CODE", "OS.SYSTEM_CODE" }, { "SYSTEM_DESCRIPTION", "OS.DESCRIPTION" }, { "UOM", "OS.UOM" }, { "QTY", "OS.QTY" },
            { "PART_ID", "OS.PART_ID" }, { "PART_DESCR", "OS.DESCRIPTION" }, { "GROUP_CODE", "OS.SYSTEM_CODE" }, { "GROUP_DESC", "PGM.GROUP_DESC" },
            { "SYS_PART_GENEALOGY_STRING", "PGL.GENEALOGY_STRING" },
            { "AREA_CODE", "OA.AREA_CODE" }, { "AREA_DESCRIPTION", "OA.AREA_DESCRIPTION" },
            { "ORIGIN_NAME", "CASE WHEN ORG.ORIGIN_NAME IS NULL THEN NULL ELSE CONCAT(WD.ORGIN_NAME_CODE, '(', ORG.ORIGIN_NAME, ')') END" },
            { "RULE_SET_ID", "TRS.RULE_SET_ID" }, { "RULE_SET_NAME", "RSM.RULE_SET_NAME" }, { "RULE_SET_TYPE", "RSM.RULE_SET_TYPE" },
            { "TASK_UOM", "WD.UOM" }, { "DOC_TASK", "WD.IS_DOCUMENTTASK" }, { "ROW_STATUS", "'O'" },
            { "CAN_VIEW", "1" }, { "CAN_EDIT", "1" }, { "CANT_VIEW_ALL_CHILD", "0" },
            { "HAS_DOCUMENT", "(SELECT COUNT(*) FROM WBS_OBJECTS WO WHERE WO.TASK_ID = WD.TASK_ID AND WO.OBJECT_TYPE = 0)" },
            // The document column's icon: 5 a linked document checked out, 1 a document task with a document, 0 one without,
            // 2 another task with a document, 3 one without.
            { "DOC_PIN", "CASE WHEN EXISTS (SELECT 1 FROM WBS_OBJECTS WO INNER JOIN DOC_INFO DI ON DI.IDOC_ID = WO.OBJECT_ID INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE WO.TASK_ID = WD.TASK_ID AND WO.OBJECT_TYPE = 0 AND FI.COUT_BY IS NOT NULL) THEN 5"
                + " WHEN EXISTS (SELECT 1 FROM WBS_OBJECTS WO WHERE WO.TASK_ID = WD.TASK_ID AND WO.OBJECT_TYPE = 0) THEN CASE WHEN WD.IS_DOCUMENTTASK = 1 THEN 1 ELSE 2 END"
                + " WHEN WD.IS_DOCUMENTTASK = 1 THEN 0 ELSE 3 END" },
            { "HAS_LINKED_TASK", "CASE WHEN EXISTS (SELECT 1 FROM TASK_RELATIONSHIP TR WHERE TR.TASK_ID = WD.TASK_ID) THEN 1 ELSE 0 END" },
            { "IS_CHECKEDOUT", "CASE WHEN EXISTS (SELECT 1 FROM WBS_OBJECTS WO INNER JOIN DOC_INFO DI ON DI.IDOC_ID = WO.OBJECT_ID INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE WO.TASK_ID = WD.TASK_ID AND WO.OBJECT_TYPE = 0 AND FI.COUT_BY IS NOT NULL) THEN 1 ELSE 0 END" },
            { "GUIDED_UNGUIDED", "(SELECT MAX(WR.GUIDED_UNGUIDED) FROM WF_RUN WR WHERE WR.OBJECT_TYPE = 'TSK' AND WR.OBJECT_ID = WD.TASK_ID AND WR.STATUS = 0)" },
            { "HAS_ACTIVE_WF", "CASE WHEN EXISTS (SELECT 1 FROM WF_RUN WR WHERE WR.OBJECT_TYPE = 'TSK' AND WR.OBJECT_ID = WD.TASK_ID AND WR.STATUS = 0) THEN 1 ELSE 0 END" },
            { "SCHEDULE_VIOLATED", "CASE WHEN WD.PLAN_FINISH_DATE < WD.PLAN_START_DATE OR WD.FORECAST_FINISH_DATE < WD.FORECAST_START_DATE OR WD.ACT_FINISH_DATE < WD.ACT_START_DATE"
                + " OR (WD.ACT_FINISH_DATE IS NOT NULL AND WD.ACT_START_DATE IS NULL) OR EXISTS (SELECT 1 FROM WBS_DETAILS P WHERE P.TASK_ID = WD.PARENT_ID AND (WD.PLAN_START_DATE < P.PLAN_START_DATE"
                + " OR WD.PLAN_FINISH_DATE > P.PLAN_FINISH_DATE OR WD.FORECAST_START_DATE < P.FORECAST_START_DATE OR WD.FORECAST_FINISH_DATE > P.FORECAST_FINISH_DATE))"
                + " OR EXISTS (SELECT 1 FROM WBS_DETAILS K WHERE K.PARENT_ID = WD.TASK_ID AND (K.PLAN_START_DATE < WD.PLAN_START_DATE OR K.PLAN_FINISH_DATE > WD.PLAN_FINISH_DATE"
                + " OR K.FORECAST_START_DATE < WD.FORECAST_START_DATE OR K.FORECAST_FINISH_DATE > WD.FORECAST_FINISH_DATE)) THEN 1 ELSE 0 END" },
            { "PARENT_WBS_CODE", "(SELECT P.WBS_CODE FROM WBS_DETAILS P WHERE P.TASK_ID = WD.PARENT_ID)" },
            { "REMAINING_QUANTITY", "WD.BUDGETED_QUANTITY - COALESCE(WD.EARNED_QUANTITY, 0)" },
            { "DESCRIPTION", "WD.TASK_NAME" },
            { "PART_NO", "(SELECT PM.PART_NO FROM PART_MASTER PM WHERE PM.PART_ID = OS.PART_ID)" }, { "UOM_CODE", "(SELECT MIN(U.UOM_CODE) FROM UOM_MSTR U WHERE U.UOM = WD.UOM)" },
            { "CONTRIBUTION_TO_PARENT", "(SELECT CASE WHEN P.CONTRIBUTION_TO_PROJECT > 0 THEN ROUND(WD.CONTRIBUTION_TO_PROJECT * 100 / P.CONTRIBUTION_TO_PROJECT, 2) END FROM WBS_DETAILS P WHERE P.TASK_ID = WD.PARENT_ID)" },
            { "PLAN_TEMPLATE_DATE", "(SELECT MIN(R.PLAN_FINISH_DATE) FROM WBS_TASK_RULES R WHERE R.TASK_ID = WD.TASK_ID AND R.ACT_FINISH_DATE IS NULL)" }
        };

        /// <summary>Columns filled after the query (tree paths, predecessors, percentages, levels).</summary>
        private static readonly string[] saComputed = { "PREDECESSORS", "PRED_TASK_IDS", "PRED_DETAILS", "PLANNED_PERCENT", "FORECAST_PERCENT", "WBS_LEVEL_STRING" };

        /// <summary>
        /// SELECT of the task view. Requested names that are WBS_DETAILS columns or view columns are
        /// selected; free expressions (with an alias) are passed on; names the view does not know
        /// come back as typed NULL columns so the caller's tables keep their shape.
        /// </summary>
        private string TaskSelect(IEnumerable<string> oFields, string sWhere, out List<string> lPost)
        {
            // Only this table's column names are used, to tell real WBS_DETAILS columns from view
            // expressions and unknown names.
            DataTable oWd = oDb.Columns("WBS_DETAILS");
            List<string> lSel = new List<string>();
            // Holds plain names and expression aliases alike, case-insensitively, so a field asked
            // for twice or in different casing is selected once.
            HashSet<string> oSeen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            lPost = new List<string>();
            // A null request and blank or whitespace-only entries are all dropped, so a request of
            // only blanks counts as empty.
            List<string> lFields = (oFields ?? new string[0]).Select(f => (f ?? string.Empty).Trim()).Where(f => f.Length > 0).ToList();
            // An empty request selects everything: each WBS_DETAILS column, each view expression
            // and each computed name. Names shared by the lists are removed later through oSeen.
            if (lFields.Count == 0)
            {
                lFields.AddRange(oWd.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                lFields.AddRange(oDictTaskExpr.Keys);
                lFields.AddRange(saComputed);
            }
            // TASK_ID, PARENT_ID and SLNO always lead the select list, and FillComputed needs
            // TASK_ID on every row. A caller who also asks for them gets them once, in this
            // leading position.
            foreach (string s in new[] { "TASK_ID", "PARENT_ID", "SLNO" }.Concat(lFields))
            {
                string f = s;
                // Anything that is not a single word, such as "A + B AS X", is treated as a free
                // SQL expression and passed on as written.
                if (!Regex.IsMatch(f, @"^\w+$"))
                {
                    // An expression such as "A + '(' + B + ')' AS [X]"; bracket names become quoted names.
                    f = Regex.Replace(f, @"\[([^\]]+)\]", "\"$1\"");
                    // Finds the alias at the end of the expression, quoted or bare. For example,
                    // "X + Y AS [Z]" becomes X + Y AS "Z" with alias Z. Without AS, the whole text
                    // is the duplicate key, and expressions are never looked up in the view
                    // dictionary.
                    Match m = Regex.Match(f, @"\bAS\s+(""[^""]+""|\w+)\s*$", RegexOptions.IgnoreCase);
                    string sAlias = m.Success ? m.Groups[1].Value.Trim('"') : f;
                    if (oSeen.Add(sAlias)) lSel.Add(f);
                    continue;
                }
                // A plain name already seen is dropped, including the three leading columns asked
                // for again.
                if (!oSeen.Add(f)) continue;
                string sExpr;
                // The view dictionary is checked before WBS_DETAILS. A name found in both, such as
                // DESCRIPTION, is selected as its view expression (here WD.TASK_NAME), not as the
                // plain column.
                if (oDictTaskExpr.TryGetValue(f, out sExpr)) lSel.Add(sExpr + " AS " + f);
                else if (oWd.Columns.Contains(f)) lSel.Add("WD." + f);
                else
                {
                    // SqlType gives the NULL column a type so the column still comes back. Only
                    // the computed names and LEVEL_CODE_ / LEVEL_DESC_ names are queued for
                    // FillComputed; any other unknown name stays NULL.
                    lSel.Add("CAST(NULL AS " + SqlType(f) + ") AS " + f);
                    if (saComputed.Contains(f, StringComparer.OrdinalIgnoreCase) || f.StartsWith("LEVEL_CODE_", StringComparison.OrdinalIgnoreCase)
                        || f.StartsWith("LEVEL_DESC_", StringComparison.OrdinalIgnoreCase)) lPost.Add(f);
                }
            }
            // sWhere is appended as given; callers write it against the WD alias of WBS_DETAILS.
            return "SELECT " + string.Join(", ", lSel) + TASK_FROM + (string.IsNullOrEmpty(sWhere) ? string.Empty : " WHERE " + sWhere);
        }

        /// <summary>SQL type of an unknown column, guessed from its name.</summary>
        private static string SqlType(string sName)
        {
            // The checks run in order and the first match wins. For example, DATE_ID is TIMESTAMP
            // because the date test comes before the _ID test. In the INT line, && binds tighter
            // than ||, so the DOC exclusion applies only to _NO: DOC_NO becomes VARCHAR and
            // ORDER_NO becomes INT. PRED_TASK_IDS ends in _IDS, not _ID, so it becomes VARCHAR.
            string s = sName.ToUpperInvariant();
            if (s.EndsWith("_DATE") || s.EndsWith("_ON") || s.Contains("DATE_")) return "TIMESTAMP";
            if (s.EndsWith("_ID") || s.StartsWith("IS_") || s.StartsWith("HAS_") || s.StartsWith("CAN") || s.EndsWith("_TYPE") || s == "STATUS" || s.EndsWith("_NO") && !s.Contains("DOC")) return "INT";
            if (s.Contains("PERCENT") || s.Contains("QUANTITY") || s.Contains("COST") || s.Contains("DURATION")) return "NUMERIC";
            return "VARCHAR(4000)";
        }

        /// <summary>Reads tasks of the view and fills the computed columns.</summary>
        private DataTable ReadTasks(IEnumerable<string> oFields, string sWhere, string sName)
        {
            List<string> lPost;
            // Rows always come back in SLNO order. sName becomes the table name the caller finds
            // in its DataSet.
            DataTable oDt = oDb.Query(TaskSelect(oFields, sWhere, out lPost) + " ORDER BY WD.SLNO", sName);
            // FillComputed is skipped when there is nothing to fill or no rows, so it never builds
            // an id list from zero tasks.
            if (lPost.Count > 0 && oDt.Rows.Count > 0) FillComputed(oDt, lPost);
            return oDt;
        }

        private void FillComputed(DataTable oDt, List<string> lCols)
        {
            foreach (string c in lCols)
            {
                DataColumn oCol = oDt.Columns[c];
                // Text-valued placeholders that came back with another type are rebuilt as string
                // columns at their old position. No data is lost because the column held only
                // NULLs. Math.Min keeps SetOrdinal in range when the removed column was the last
                // one. The percent columns are not rebuilt because their decimals fit the NUMERIC
                // placeholder.
                if (oCol.DataType != typeof(string) && (c.StartsWith("LEVEL_", StringComparison.OrdinalIgnoreCase) || c.StartsWith("PRED") || c == "WBS_LEVEL_STRING"))
                {
                    // NULL columns come back untyped in some drivers; text is needed here.
                    int iOrd = oCol.Ordinal;
                    oDt.Columns.Remove(oCol);
                    oCol = oDt.Columns.Add(c, typeof(string));
                    oCol.SetOrdinal(Math.Min(iOrd, oDt.Columns.Count - 1));
                }
            }
            // The ids of the returned rows feed the IN lists of the lookup queries below.
            List<int> lIds = oDt.Rows.Cast<DataRow>().Select(r => GwDb.Int(r["TASK_ID"])).ToList();
            string sIds = GwDb.IdList(lIds);
            DataTable oPred = null, oDates = null, oGeno = null;
            // Each lookup runs at most once per call, and only when a requested column needs it;
            // rows then read from the loaded tables with DataTable.Select.
            if (lCols.Any(c => c.StartsWith("PRED")))
                oPred = oDb.Query("SELECT TR.TASK_ID, TR.PRE_TASK_ID, TR.TYPE, TR.LAG, P.SLNO, P.TASK_NAME FROM TASK_RELATIONSHIP TR LEFT OUTER JOIN WBS_DETAILS P ON P.TASK_ID = TR.PRE_TASK_ID WHERE TR.TASK_ID IN (" + sIds + ")");
            // Loads every task of each WBS the rows belong to, not just the returned rows. Outline
            // needs siblings and ancestors even when a filter left them out of the result.
            if (lCols.Any(c => c.EndsWith("_PERCENT")) || lCols.Contains("WBS_LEVEL_STRING"))
                oDates = oDb.Query("SELECT TASK_ID, PARENT_ID, SLNO, PLAN_START_DATE, PLAN_FINISH_DATE, FORECAST_START_DATE, FORECAST_FINISH_DATE FROM WBS_DETAILS WHERE WBS_ID IN (SELECT WBS_ID FROM WBS_DETAILS WHERE TASK_ID IN (" + sIds + "))");
            if (lCols.Any(c => c.StartsWith("LEVEL_", StringComparison.OrdinalIgnoreCase)))
                oGeno = oDb.Query("SELECT GENO_KEY, PARENT_GENO_KEY, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION FROM GENEALOGY");
            // One timestamp for all rows, so tasks with equal dates get equal percentages.
            DateTime dtNow = DateTime.Now;
            foreach (DataRow r in oDt.Rows)
            {
                int iTask = GwDb.Int(r["TASK_ID"]);
                if (oPred != null)
                {
                    DataRow[] aPred = oPred.Select("TASK_ID = " + iTask);
                    // TYPE 0 to 3 is written as FS, SS, FF, SF; any other value adds no type
                    // letters.
                    string[] aType = { "FS", "SS", "FF", "SF" };
                    if (oDt.Columns.Contains("PRED_TASK_IDS")) r["PRED_TASK_IDS"] = string.Join(",", aPred.Select(p => p["PRE_TASK_ID"].ToString()));
                    if (oDt.Columns.Contains("PREDECESSORS")) r["PREDECESSORS"] = string.Join(",", aPred.Select(p => p["SLNO"].ToString()));
                    if (oDt.Columns.Contains("PRED_DETAILS"))
                        r["PRED_DETAILS"] = string.Join(",", aPred.Select(p =>
                        {
                            int t = GwDb.Int(p["TYPE"]);
                            decimal dLag; GwDb.ToDecimal(p["LAG"].ToString(), out dLag);
                            // For a predecessor with SLNO 12, TYPE 1 and LAG 2.5, the entry is
                            // "12SS+2.5". LAG -1 gives "12SS-1", with the minus from ToString, and
                            // LAG 0 gives "12SS". Entries are joined by commas in the order the
                            // query returned them.
                            return p["SLNO"] + (t >= 0 && t < 4 ? aType[t] : string.Empty) + (dLag != 0 ? (dLag > 0 ? "+" : string.Empty) + dLag.ToString("0.##") : string.Empty);
                        }));
                }
                if (oDates != null)
                {
                    DataRow[] a = oDates.Select("TASK_ID = " + iTask);
                    // Dates come from oDates, not from the row, so the percentages and outline
                    // work even when the caller did not ask for the date columns.
                    if (a.Length > 0)
                    {
                        if (oDt.Columns.Contains("PLANNED_PERCENT")) r["PLANNED_PERCENT"] = Elapsed(a[0]["PLAN_START_DATE"], a[0]["PLAN_FINISH_DATE"], dtNow);
                        if (oDt.Columns.Contains("FORECAST_PERCENT")) r["FORECAST_PERCENT"] = Elapsed(a[0]["FORECAST_START_DATE"], a[0]["FORECAST_FINISH_DATE"], dtNow);
                        if (oDt.Columns.Contains("WBS_LEVEL_STRING")) r["WBS_LEVEL_STRING"] = Outline(oDates, iTask);
                    }
                }
                if (oGeno != null && oDt.Columns.Contains("GENO_KEY"))
                {
                    // Starts at the row's GENO_KEY and follows PARENT_GENO_KEY, writing
                    // LEVEL_CODE_n and LEVEL_DESC_n for each LEVEL_NUMBER n it reaches. For
                    // example, key 40 at level 3 under key 12 at level 2 under key 5 at level 1
                    // fills levels 3, 2 and 1. The walk stops at a missing key, at a non-positive
                    // parent or after 50 steps, so a cycle cannot loop forever. Without a GENO_KEY
                    // column in the result, the level columns stay NULL.
                    int iGeno = GwDb.Int(r["GENO_KEY"], -1), iGuard = 0;
                    while (iGeno > 0 && iGuard++ < 50)
                    {
                        DataRow[] g = oGeno.Select("GENO_KEY = " + iGeno);
                        if (g.Length == 0) break;
                        string sLevel = g[0]["LEVEL_NUMBER"].ToString();
                        if (oDt.Columns.Contains("LEVEL_CODE_" + sLevel)) r["LEVEL_CODE_" + sLevel] = g[0]["LEVEL_CODE"];
                        if (oDt.Columns.Contains("LEVEL_DESC_" + sLevel)) r["LEVEL_DESC_" + sLevel] = g[0]["LEVEL_DESCRIPTION"];
                        iGeno = GwDb.Int(g[0]["PARENT_GENO_KEY"], -1);
                    }
                }
            }
            // Marks the filled values as unchanged, so a caller's change tracking does not see
            // them as edits.
            oDt.AcceptChanges();
        }

        /// <summary>Share of the period start..finish that has passed, 0 to 100.</summary>
        private static object Elapsed(object oStart, object oFinish, DateTime dtNow)
        {
            // A missing start or finish date gives DBNull instead of a percentage.
            if (!(oStart is DateTime) || !(oFinish is DateTime)) return DBNull.Value;
            DateTime s = (DateTime)oStart, f = (DateTime)oFinish;
            if (dtNow <= s) return 0m;
            // When finish is not after start, the result is 0 before the start and 100 afterwards,
            // so the division below never divides by zero.
            if (dtNow >= f || f <= s) return 100m;
            // Counts in minutes. For a plan from day 0 to day 10 read on day 3, 4320 / 14400
            // minutes gives 30.00.
            return Math.Round((decimal)((dtNow - s).TotalMinutes / (f - s).TotalMinutes) * 100m, 2);
        }

        /// <summary>Outline number of a task ("2.1.3") from its position among its siblings.</summary>
        private static string Outline(DataTable oTasks, int iTask)
        {
            List<string> l = new List<string>();
            int iGuard = 0;
            // Climbs from the task to the root and puts its 1-based position among its siblings,
            // sorted by SLNO, in front at each level. For the third child of the first child of
            // the second root task, the result is "2.1.3". Roots are tasks whose PARENT_ID is null
            // or not positive. The walk stops after 100 levels or when a parent row is missing.
            while (iTask > 0 && iGuard++ < 100)
            {
                DataRow[] a = oTasks.Select("TASK_ID = " + iTask);
                if (a.Length == 0) break;
                int iParent = GwDb.Int(a[0]["PARENT_ID"], 0);
                DataRow[] aSib = oTasks.Select(iParent > 0 ? "PARENT_ID = " + iParent : "PARENT_ID IS NULL OR PARENT_ID <= 0", "SLNO");
                // IndexOf compares row references; this works because both Select calls return the
                // same DataRow objects of oTasks.
                l.Insert(0, (Array.IndexOf(aSib, a[0]) + 1).ToString());
                iTask = iParent;
            }
            return string.Join(".", l);
        }

        /// <summary>Task ids in the filter DataSet (INPUT_MAIN: CONDITION, VALUE = comma list).</summary>
        private static List<int> FilterIds(DataSet oDsFilter, out bool bFiltered)
        {
            List<int> l = new List<int>();
            bFiltered = false;
            // With no DataSet or no INPUT_MAIN table the read is unfiltered and returns every task
            // of the WBS.
            if (oDsFilter == null || !oDsFilter.Tables.Contains("INPUT_MAIN")) return l;
            foreach (DataRow r in oDsFilter.Tables["INPUT_MAIN"].Rows)
            {
                // Deleted rows are skipped. CONDITION is not read; only VALUE supplies ids.
                if (r.RowState == DataRowState.Deleted || !r.Table.Columns.Contains("VALUE")) continue;
                // Any live row marks the read as filtered, even when its VALUE yields no ids, so a
                // filter with rows is never treated as no filter.
                bFiltered = true;
                l.AddRange(GwDb.ParseIds(r["VALUE"].ToString()));
            }
            return l;
        }
        #endregion

        #region WBS reads
        /// <summary>
        /// WBS header (Tables[0], "WBS") and its tasks (Tables[1], "TASKS") with the requested task
        /// columns. A filter DataSet (from GetSchemaWBSFilter) limits the tasks to the listed ids.
        /// With WBSProperties.NotificationContents the mail events (Tables[0]) and the WBS's mail
        /// texts (Tables[1]) are returned instead.
        /// </summary>
        public int GetWBSDetails(int iWBSId, string[] saFields, bool bView, ref DataSet roDs, ref string rsErr,
            DataSet oDsFilter = null, List<NE.WorkbreakdownStructure.WBSProperties> lProperties = null)
        {
            try
            {
                rsErr = string.Empty;
                roDs = new DataSet();
                // The notification branch returns before any task read, so the field list and the
                // filter play no part in it.
                if (lProperties != null && lProperties.Contains(NE.WorkbreakdownStructure.WBSProperties.NotificationContents))
                {
                    roDs.Tables.Add(oDb.Query("SELECT OBJECT_TYPE, MAIL_EVENT, EVENT_DESCRIPTION FROM WBS_MAIL_EVENTS ORDER BY OBJECT_TYPE, MAIL_EVENT", "MAIL_EVENTS"));
                    roDs.Tables.Add(oDb.Query("SELECT WBS_ID, MAIL_EVENT, MAIL_SUBJECT, MAIL_MESSAGE FROM WBS_NOTIFICATION_CONTENTS WHERE WBS_ID = " + iWBSId, "NOTIFICATION_CONTENTS"));
                    return 1;
                }
                // The LEFT join keeps the header row even when the WBS has no order, with the
                // order columns NULL.
                roDs.Tables.Add(oDb.Query("SELECT WH.*, OM.ORDER_NO, OM.ORDER_DESCRIPTION, OM.START_DATE, OM.END_DATE FROM WBS_HEADER WH LEFT OUTER JOIN ORDER_MASTER OM ON OM.ORDER_ID = WH.ORDER_ID WHERE WH.WBS_ID = " + iWBSId, "WBS"));
                bool bFiltered;
                List<int> lIds = FilterIds(oDsFilter, out bFiltered);
                // The same WBS and task-id condition as GetTaskList, applied to the task view.
                string sWhere = "WD.WBS_ID = " + iWBSId + (bFiltered ? " AND WD.TASK_ID IN (" + GwDb.IdList(lIds) + ")" : string.Empty);
                roDs.Tables.Add(ReadTasks(saFields, sWhere, "TASKS"));
                return 1;
            }
            catch (Exception oEx)
            {
                return (int)Fail(oEx, ref rsErr);
            }
        }

        /// <summary>Filter schema for GetTaskList / GetWBSDetails: INPUT_MAIN (CONDITION, VALUE).</summary>
        public NE.ReturnCode_Nucleus GetSchemaWBSFilter(ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            // FilterIds later reads back only VALUE from the rows the caller adds here.
            GwDb.AddTable(roDs, "INPUT_MAIN", "PROCESS_ID CONDITION VALUE");
            rsErr = string.Empty;
            return OK;
        }

        /// <summary>Tasks of a WBS ("TASKS"), limited by the filter DataSet when it holds conditions.</summary>
        public int GetTaskList(int iWBSId, string[] saFields, bool bView, ref DataSet roDs, ref DataSet roDsFilter, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                roDs = new DataSet();
                bool bFiltered;
                List<int> lIds = FilterIds(roDsFilter, out bFiltered);
                // The filter DataSet is only read here; it is passed by ref but this method does
                // not change it.
                string sWhere = "WD.WBS_ID = " + iWBSId + (bFiltered ? " AND WD.TASK_ID IN (" + GwDb.IdList(lIds) + ")" : string.Empty);
                roDs.Tables.Add(ReadTasks(saFields, sWhere, "TASKS"));
                return 1;
            }
            catch (Exception oEx)
            {
                return (int)Fail(oEx, ref rsErr);
            }
        }

        /// <summary>
        /// The tasks of a WBS as they were at revision <paramref name="iRevNo"/> ("TASKS", then its header "WBS"); older
        /// revisions come from WBS_HEADER_REV / WBS_DETAILS_REV. With -1: the current tasks ("TASKS") and one row per task
        /// and revision, current one included ("REVISIONS", keyed by TASK_ID and WBS_REVNO). Tasks carry IS_DELETED.
        /// </summary>
        public NE.ReturnCode_Nucleus GetWBSRevisionDetails(int iWBSId, int iRevNo, bool bView, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                roDs = new DataSet();
                // Falls back to 0 when the WBS has no header row.
                int iCurrent = oDb.ScalarInt("SELECT WBS_REVNO FROM WBS_HEADER WHERE WBS_ID = " + iWBSId, 0);
                // Only a non-negative number that differs from the current revision reads the _REV
                // tables. For example, with current revision 3: 1 reads the revision tables, 3
                // reads the live ones, and -1 reads the live ones and also builds REVISIONS.
                bool bOld = iRevNo >= 0 && iRevNo != iCurrent;
                // The old-revision path selects WD.* from WBS_DETAILS_REV under the same joins. It
                // adds each view expression whose name the revision table lacks, so stored
                // revision columns win over the expressions. FillComputed does not run on this
                // path, so computed columns are absent there.
                DataTable oTasks = bOld
                    ? oDb.Query("SELECT WD.*" + string.Concat(oDictTaskExpr.Where(kv => !oDb.Columns("WBS_DETAILS_REV").Columns.Contains(kv.Key)).Select(kv => ", " + kv.Value + " AS " + kv.Key))
                        + TASK_FROM.Replace(" FROM WBS_DETAILS WD", " FROM WBS_DETAILS_REV WD") + " WHERE WD.WBS_ID = " + iWBSId + " AND WD.WBS_REVNO = " + iRevNo + " ORDER BY WD.SLNO", "TASKS")
                    : ReadTasks(null, "WD.WBS_ID = " + iWBSId, "TASKS");
                // DefaultValue applies only to rows added later, so the loop below fills the
                // existing rows' NULLs itself.
                if (!oTasks.Columns.Contains("IS_DELETED")) oTasks.Columns.Add("IS_DELETED", typeof(int)).DefaultValue = 0;
                // The comparison's export names its sheets by the WBS reference number each task row carries.
                if (!oTasks.Columns.Contains("WBS_REF_NO")) oTasks.Columns.Add("WBS_REF_NO", typeof(string)).DefaultValue = Convert.ToString(oDb.Scalar("SELECT WBS_REF_NO FROM WBS_HEADER WHERE WBS_ID = " + iWBSId));
                // Each row ends with IS_DELETED 0 and the header's WBS_REF_NO unless it already
                // carried its own values.
                foreach (DataRow r in oTasks.Rows) { if (r["IS_DELETED"] is DBNull) r["IS_DELETED"] = 0; if (r["WBS_REF_NO"] is DBNull) r["WBS_REF_NO"] = oTasks.Columns["WBS_REF_NO"].DefaultValue; }
                oTasks.AcceptChanges();
                roDs.Tables.Add(oTasks);
                // The header comes from WBS_HEADER_REV for an old revision and from WBS_HEADER for
                // the current one.
                if (iRevNo >= 0)
                    roDs.Tables.Add(oDb.Query(bOld ? "SELECT * FROM WBS_HEADER_REV WHERE WBS_ID = " + iWBSId + " AND WBS_REVNO = " + iRevNo : "SELECT * FROM WBS_HEADER WHERE WBS_ID = " + iWBSId, "WBS"));
                else
                {
                    // Stored revision rows, followed by the live rows stamped with the current
                    // revision number. MissingSchemaAction.Ignore drops live columns that the
                    // revision table does not have, so REVISIONS keeps the revision table's shape.
                    DataTable oRevs = oDb.Query("SELECT WDR.* FROM WBS_DETAILS_REV WDR WHERE WDR.WBS_ID = " + iWBSId, "REVISIONS");
                    oRevs.Merge(oDb.Query("SELECT WD.*, " + iCurrent + " AS WBS_REVNO FROM WBS_DETAILS WD WHERE WD.WBS_ID = " + iWBSId), false, MissingSchemaAction.Ignore);
                    roDs.Tables.Add(oRevs);
                }
                return OK;
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }

        /// <summary>Deleted tasks of a WBS (WBS_DETAILS_DELETED), as "DELETED_TASK_DETAILS".</summary>
        public NE.ReturnCode_Nucleus GetDeletedTasks(int iWBSId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                roDs = new DataSet();
                // Each deleted row gets ROW_STATUS 'O', the same constant the task view gives live
                // rows.
                roDs.Tables.Add(oDb.Query("SELECT D.*, 'O' AS ROW_STATUS FROM WBS_DETAILS_DELETED D WHERE D.WBS_ID = " + iWBSId + " ORDER BY D.SLNO", "DELETED_TASK_DETAILS"));
                return OK;
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }
        #endregion

        #region Task workspace
        /// <summary>
        /// The user's task workspace: the pending routings of tasks sent to <paramref name="sLoginName"/>
        /// (one row per RUN_ID / ROUTING_ID / ROUTING_SUB_ID) with the task columns.
        /// <paramref name="sCondition"/> is an extra "AND ..." filter on those columns;
        /// <paramref name="iCount"/> limits the rows when positive.
        /// </summary>
        public NE.ReturnCode_Nucleus GetTaskWorkspace(string sLoginName, int iCount, string sColList, string sCondition, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                roDs = new DataSet();
                // All rows and columns come from ReadWorkspace, in one table named TASK_WORKSPACE.
                roDs.Tables.Add(ReadWorkspace(sLoginName, iCount, sCondition));
                return OK;
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }

        /// <summary>
        /// Reads the workspace after the current UI message is done and hands it to the registered
        /// workspace form (Tools.oTaskWKSpace.FillTaskWorkSpace). The read runs on the form's thread
        /// because Tools keeps one database connection. The DataSet argument (the form's current
        /// data) is not changed.
        /// </summary>
        public void GetTaskWorkspaceAsync(string sLoginName, int iCount, string sColList, string sCondition, DataSet oDsCurrent, string sWfZoom)
        {
            // The target form is whatever Tools currently holds; it may be null.
            System.Windows.Forms.Form oTarget = oTools.oTaskWKSpace;
            // GetMethod with a name and parameter types finds only a public FillTaskWorkSpace that
            // takes exactly one DataSet.
            System.Reflection.MethodInfo oFill = oTarget == null ? null : oTarget.GetType().GetMethod("FillTaskWorkSpace", new[] { typeof(DataSet) });
            // Returns silently when there is no form or method, when the form's handle is not
            // created yet (BeginInvoke needs a handle) or when the form is disposed.
            if (oFill == null || !oTarget.IsHandleCreated || oTarget.IsDisposed) return;
            // BeginInvoke queues the work on the form's thread and returns at once. The read
            // itself still runs on that thread once the queued call is reached.
            oTarget.BeginInvoke(new Action(() =>
            {
                DataSet oDs = new DataSet();
                string sErr = string.Empty;
                // The form may have closed before the queued call runs, so disposal is checked
                // again. A failed read is dropped without calling the form, and its error text
                // goes nowhere.
                if (oTarget.IsDisposed || GetTaskWorkspace(sLoginName, iCount, sColList, sCondition, ref oDs, ref sErr) != OK) return;
                oFill.Invoke(oTarget, new object[] { oDs });
            }));
        }

        private DataTable ReadWorkspace(string sLoginName, int iCount, string sCondition)
        {
            List<string> lPost;
            // A null field list makes the task view select every column; it becomes the derived
            // table T joined to each routing.
            string sTask = TaskSelect(null, null, out lPost);
            // The outer wrapper WS lets sCondition use bare names such as SENT_DATE or task
            // columns. Because of the "WHERE 1 = 1", sCondition must start with AND. Only routings
            // with STATUS 0 sent to this login are read, newest first, and LIMIT is added only for
            // a positive count. PLAN_DATE_WFRH is the earliest plan date for that user at the
            // routing's stage.
            string sSql = "SELECT * FROM (SELECT WFRH.RUN_ID, WFRH.ROUTING_ID, WFRH.ROUTING_SUB_ID, WR.OBJECT_ID, WR.GUIDED_UNGUIDED AS OBJECT_GUID_UNGUIDED,"
                + " WFRH.GUIDED_UNGUIDED, WFRH.SENT_BY, UM.USER_NAME AS SENT_BY_NAME, WFRH.SENT_DATE, WFRH.SENT_TO, WFRH.FROM_STAGE_ID, WFRH.ROUTING_COMMENTS,"
                + " WFRH.DUE_DATE, WFRH.IS_READ, WFRH.ROUTE_SUB_TYPE, WFRH.ROUTE_SUB_TYPE AS SENT_TO_WS, WFRH.ROUTE_STATUS, WFRH.PROGRESS_MODE, WFRH.SEQUENCE,"
                + " WRSS.STAGE_ID, WRSS.IS_HELD, WRSS.STAGE_TYPE, WRSS.APPROVAL_OF_STAGE, WRSS.IS_EXTERNAL, WR.OBJECT_TYPE,"
                + " (SELECT SD.IS_COND FROM WF_TEAM_STAGE_DET SD WHERE SD.WF_TEAM_ID = WR.WF_TEAM_ID AND SD.STAGE_ID = WRSS.STAGE_ID) AS IS_COND,"
                + " (SELECT MIN(RL.PLAN_DATE) FROM WF_RUN_STAGE_RES_LIST RL WHERE RL.RUN_ID = WFRH.RUN_ID AND RL.STAGE_ID = WRSS.STAGE_ID AND RL.LOGIN_NAME = WFRH.SENT_TO) AS PLAN_DATE_WFRH, T.*"
                + " FROM WF_RUN_ROUTING_HISTORY WFRH"
                + " INNER JOIN WF_RUN WR ON WR.RUN_ID = WFRH.RUN_ID AND WR.OBJECT_TYPE = 'TSK'"
                + " LEFT OUTER JOIN WF_RUN_STAGE_STATUS WRSS ON WRSS.ROUTING_ID = WFRH.ROUTING_ID"
                + " LEFT OUTER JOIN USER_MSTR UM ON UM.LOGIN_NAME = WFRH.SENT_BY"
                + " INNER JOIN (" + sTask + ") T ON T.TASK_ID = WR.OBJECT_ID"
                + " WHERE WFRH.SENT_TO = " + oDb.Q(sLoginName) + " AND WFRH.STATUS = 0) WS WHERE 1 = 1 "
                + (sCondition ?? string.Empty) + " ORDER BY SENT_DATE DESC"
                + (iCount > 0 ? " LIMIT " + iCount : string.Empty);
            DataTable oDt = oDb.Query(sSql, "TASK_WORKSPACE");
            // The placeholders of the inner task view are filled exactly as in ReadTasks;
            // FillComputed needs the TASK_ID that T.* brings in.
            if (lPost.Count > 0 && oDt.Rows.Count > 0) FillComputed(oDt, lPost);
            return oDt;
        }
        #endregion
    }
}
