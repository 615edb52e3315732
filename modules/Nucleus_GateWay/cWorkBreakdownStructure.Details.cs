/*
 * Builds the detail tables of one task for the task windows. GetTaskDetails turns each requested
 * property name into one or more table names and hands each name to AddDetail, which runs the SQL
 * for that table and adds the result to the shared DataSet under that name. Extend writes the
 * start of most of those queries. AddDetail skips a table the DataSet already holds, so
 * overlapping requests add each table once. When the loop ends, the tables are reordered so
 * TASK_DETAILS, if present, is Tables[0]. Any exception goes through Fail, and roDs keeps whatever
 * tables were added before it.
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
        #region Task details
        /// <summary>
        /// Details of one task, one table per requested property, in the order asked (TASK_DETAILS first):
        /// TASK_DETAILS (the task row of the task view), RELATED_ITEM_DETAILS, TASK_RESOURCE,
        /// TASK_ACCESS_RESOURCE, TASK_RESOURCE_GROUP, RELATIONSHIP_DETAILS, OLD_REVISION_DETAILS,
        /// RULE_DETAILS, RELATED_FILE_DETAILS, CORRESPONDENCE_DETAILS, ACTION_ITEM_DETAILS,
        /// GENEALOGY_DETAILS, TASK_LOG, HEADER, TASK_CUSTOM_PROPERTY. A revision other than the
        /// current one (and not -1) is read from WBS_DETAILS_REV.
        /// </summary>
        public NE.ReturnCode_Nucleus GetTaskDetails(int iTaskId, int iTaskRevNo, List<NE.Task.TaskProperties> lProperties, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                roDs = new DataSet();
                // A null list counts as empty. Each enum value is compared by its upper-cased
                // name, so the switch below matches on text.
                List<string> lProps = (lProperties ?? new List<NE.Task.TaskProperties>()).Select(p => p.ToString().ToUpperInvariant()).ToList();
                // With no properties given, the call behaves as if ALL had been asked.
                if (lProps.Count == 0) lProps.Add("ALL");
                foreach (string p in lProps)
                {
                    switch (p)
                    {
                        // ALL gives TASK_DETAILS plus eight tables. It does not include
                        // OLD_REVISION_DETAILS, CORRESPONDENCE_DETAILS, ACTION_ITEM_DETAILS,
                        // GENEALOGY_DETAILS, TASK_LOG or HEADER, which come only from their own
                        // property names.
                        case "ALL":
                            AddDetail(roDs, "TASK_DETAILS", iTaskId, iTaskRevNo);
                            foreach (string s in new[] { "RELATED_ITEM_DETAILS", "TASK_RESOURCE", "TASK_ACCESS_RESOURCE", "TASK_RESOURCE_GROUP", "RELATIONSHIP_DETAILS", "RULE_DETAILS", "RELATED_FILE_DETAILS", "TASK_CUSTOM_PROPERTY" })
                                AddDetail(roDs, s, iTaskId, iTaskRevNo);
                            break;
                        case "RESOURCES":
                        case "TASKRESOURCE":
                            // RESOURCES and TASKRESOURCE share the three resource tables; only
                            // TASKRESOURCE also adds the task row.
                            if (p == "TASKRESOURCE") AddDetail(roDs, "TASK_DETAILS", iTaskId, iTaskRevNo);
                            AddDetail(roDs, "TASK_RESOURCE", iTaskId, iTaskRevNo);
                            AddDetail(roDs, "TASK_ACCESS_RESOURCE", iTaskId, iTaskRevNo);
                            AddDetail(roDs, "TASK_RESOURCE_GROUP", iTaskId, iTaskRevNo);
                            break;
                        case "OBJECTS": AddDetail(roDs, "RELATED_ITEM_DETAILS", iTaskId, iTaskRevNo); break;
                        case "PRECEDORS": AddDetail(roDs, "RELATIONSHIP_DETAILS", iTaskId, iTaskRevNo); break;
                        case "OLDREVISIONS": AddDetail(roDs, "OLD_REVISION_DETAILS", iTaskId, iTaskRevNo); break;
                        case "RULESETS":
                        case "RULE_DETAILS":
                        case "RULERELATEDTASK":
                        case "RULE_ID":
                        case "TASK_PROPERTIES":   // the rules the task window reloads after the beta distribution
                        case "DATE_ENHANCEMENT_STANDARD": AddDetail(roDs, "RULE_DETAILS", iTaskId, iTaskRevNo); break;
                        case "BIO_SENSITIVE_INDICATOR":   // the related files with their encryption flag (the attach button's reload)
                        case "RELATED_FILES_DETAILS": AddDetail(roDs, "RELATED_FILE_DETAILS", iTaskId, iTaskRevNo); break;
                        case "CORRESPONDENCE": AddDetail(roDs, "CORRESPONDENCE_DETAILS", iTaskId, iTaskRevNo); break;
                        case "ACTION_ITEM": AddDetail(roDs, "ACTION_ITEM_DETAILS", iTaskId, iTaskRevNo); break;
                        case "GENEALOGY": AddDetail(roDs, "GENEALOGY_DETAILS", iTaskId, iTaskRevNo); break;
                        case "TASK_LOG": AddDetail(roDs, "TASK_LOG", iTaskId, iTaskRevNo); break;
                        case "ORDER": AddDetail(roDs, "HEADER", iTaskId, iTaskRevNo); break;
                        case "COMPLETE":
                        case "TASKSCHEDULE":
                            // The task window's load: the task, its rules and the criteria of its rule set.
                            foreach (string s in new[] { "TASK_DETAILS", "RULE_SET_DETAILS", "RULE_SET_CRITERIA", "RELATED_FILE_DETAILS" })
                                AddDetail(roDs, s, iTaskId, iTaskRevNo);
                            break;
                        case "CUSTOMFIELDS":
                            AddDetail(roDs, "TASK_DETAILS", iTaskId, iTaskRevNo);
                            AddDetail(roDs, "TASK_CUSTOM_PROPERTY", iTaskId, iTaskRevNo);
                            break;
                        // Any name not listed above, including TASK_DETAILS itself, yields only
                        // the task row.
                        default: AddDetail(roDs, "TASK_DETAILS", iTaskId, iTaskRevNo); break;
                    }
                }
                // Callers read the task row as Tables[0]: TASK_DETAILS, when asked for, comes first.
                if (roDs.Tables.IndexOf("TASK_DETAILS") > 0)
                    foreach (DataTable oDt in roDs.Tables.Cast<DataTable>().Where(t => t.TableName != "TASK_DETAILS").ToArray())
                    {
                        roDs.Tables.Remove(oDt);
                        roDs.Tables.Add(oDt);
                    }
                return OK;
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }

        /// <summary>Adds one detail table unless the DataSet already holds it.</summary>
        private void AddDetail(DataSet oDs, string sName, int iTaskId, int iRevNo)
        {
            // This check lets GetTaskDetails ask for the same table many times. For example, ALL
            // followed by CUSTOMFIELDS loads TASK_DETAILS and TASK_CUSTOM_PROPERTY once each.
            if (oDs.Tables.Contains(sName)) return;
            string sTask = iTaskId.ToString();
            switch (sName)
            {
                case "TASK_DETAILS":
                    // The task's current revision number. The code below treats a value below 0 as
                    // a task without a WBS_DETAILS row.
                    int iCurrent = oDb.ScalarInt("SELECT TASK_REVNO FROM WBS_DETAILS WHERE TASK_ID = " + sTask, -1);
                    // The revision path is taken only when all of these hold: a revision of 0 or
                    // more is asked, the task exists, the revision differs from the current one,
                    // and WBS_DETAILS_REV has that row. For example, with current revision 3,
                    // asking for 1 reads the revision row if it is stored. Asking for 5 with no
                    // stored row, or for -1, returns the current row.
                    if (iRevNo >= 0 && iCurrent >= 0 && iRevNo != iCurrent
                        && oDb.ScalarInt("SELECT COUNT(*) FROM WBS_DETAILS_REV WHERE TASK_ID = " + sTask + " AND TASK_REVNO = " + iRevNo) > 0)
                    {
                        // An old revision has the columns of the current one: the task view over the revision's row, whose
                        // columns WBS_DETAILS_REV does not keep are the task's current values.
                        List<string> lPost;
                        // For each WBS_DETAILS column, the subquery takes R.column when
                        // WBS_DETAILS_REV has it and C.column otherwise. The derived table aliased
                        // WD therefore has exactly the current table's column set, and the task
                        // view can read it unchanged.
                        string sRev = " FROM (SELECT " + string.Join(", ", oDb.Columns("WBS_DETAILS").Columns.Cast<DataColumn>().Select(c => (oDb.Columns("WBS_DETAILS_REV").Columns.Contains(c.ColumnName) ? "R." : "C.") + c.ColumnName))
                            + " FROM WBS_DETAILS_REV R INNER JOIN WBS_DETAILS C ON C.TASK_ID = R.TASK_ID WHERE R.TASK_ID = " + sTask + " AND R.TASK_REVNO = " + iRevNo + ") WD INNER JOIN";
                        // The swap is a plain text Replace, so it depends on TaskSelect's SQL
                        // containing the exact fragment " FROM WBS_DETAILS WD INNER JOIN".
                        DataTable oRev = oDb.Query(TaskSelect(null, null, out lPost).Replace(" FROM WBS_DETAILS WD INNER JOIN", sRev), sName);
                        // Columns TaskSelect reports through lPost are filled in after the query
                        // by FillComputed.
                        if (lPost.Count > 0) FillComputed(oRev, lPost);
                        oDs.Tables.Add(oRev);
                    }
                    else
                        oDs.Tables.Add(ReadTasks(null, "WD.TASK_ID = " + sTask, sName));
                    break;
                case "RELATED_ITEM_DETAILS":
                    // WO.OBJECT_TYPE picks the joined source: 0 joins DOC_INFO (and its FILE_INDEX
                    // row), 1 joins WBS_DETAILS, 2 joins PART_MASTER. The other joins come back
                    // null, so the COALESCEs pick the matching name. For example, a part row gets
                    // OBJ_NO = PART_NO, and a type that matches no join falls back to the object
                    // id as text. FILE_ICONS becomes '.CHECKOUTICON' for a checked-out file and
                    // otherwise '.' plus the lower-cased DOC_TYPE.
                    oDs.Tables.Add(oDb.Query(Extend("WBS_OBJECTS", "WO", new Dictionary<string, string>
                        {
                            { "CLIENT_DOC_NO", "DI.CLIENT_DOC_NO" },
                            { "VENDOR_DOC_NO", "DI.VENDOR_DOC_NO" }, { "REV_NO_VALUE", "DI.REV_NO_VALUE" }, { "DOC_STATUS", "DI.DOC_STATUS" },
                            { "FILE_ID", "DI.FILE_ID" }, { "ROW_STATUS", "'O'" },
                            // the row shape of the related items the task window shows and the relate window adds (EPCBL.WBS);
                            // number and description are OBJ_NO and ITEM_DESCRIPTION (the window renames them DOC_NO, DOC_DESC)
                            { "IDOC_ID", "DI.IDOC_ID" }, { "INT_REV_NO", "COALESCE(DI.INT_REV_NO, 0)" }, { "VERSION_NO", "DI.VERSION_NO" },
                            { "USER_REV_NO_VALUE", "DI.USER_REV_NO_VALUE" }, { "SHEET_NO", "DI.SHEET_NO" }, { "APR_REQ_CODE", "DI.APR_REQ_CODE" },
                            { "OBJ_NO", "COALESCE(DI.DOC_NO, T.TASK_NAME, P.PART_NO, CAST(WO.OBJECT_ID AS VARCHAR))" },
                            { "ITEM_DESCRIPTION", "COALESCE(DI.DOC_DESCRIPTION, T.REMARKS, P.PART_DESC, '')" },
                            { "OBJECT_TYPE_DESC", "CASE WO.OBJECT_TYPE WHEN 0 THEN 'Document' WHEN 1 THEN 'Task' WHEN 2 THEN 'Part' WHEN 3 THEN 'BOM' WHEN 8 THEN 'BOM' ELSE 'Object' END" },
                            { "LINK_TYPE_DESC", "CASE WO.LINK_TYPE WHEN 0 THEN 'Link' ELSE 'Refer' END" },
                            { "COUT_BY", "CAST(FI.COUT_BY AS VARCHAR)" }, { "COUT_PATH", "FI.COUT_PATH" }, { "ORIGINAL_F_NAME", "FI.ORIGINAL_F_NAME" }, { "FILE_TYPE", "FI.FILE_TYPE" },
                            { "FILE_ICONS", "CASE WHEN COALESCE(FI.COUT_BY, '') <> '' THEN '.CHECKOUTICON' ELSE '.' || LOWER(COALESCE(FI.DOC_TYPE, '')) END" }
                        }) + " LEFT OUTER JOIN DOC_INFO DI ON DI.IDOC_ID = WO.OBJECT_ID AND WO.OBJECT_TYPE = 0 LEFT OUTER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID"
                        + " LEFT OUTER JOIN WBS_DETAILS T ON T.TASK_ID = WO.OBJECT_ID AND WO.OBJECT_TYPE = 1 LEFT OUTER JOIN PART_MASTER P ON P.PART_ID = WO.OBJECT_ID AND WO.OBJECT_TYPE = 2"
                        + " WHERE WO.TASK_ID = " + sTask, sName));
                    break;
                case "TASK_RESOURCE":
                case "TASK_RESOURCE_GROUP":
                    // Both resource tables come from the same query. The group table keeps only
                    // rows with a GROUP_CODE, so a grouped resource row appears in both tables.
                    oDs.Tables.Add(oDb.Query(Extend("WBS_TASK_RESOURCE_DUR", "R", new Dictionary<string, string> { { "USER_NAME", "UM.USER_NAME" }, { "ROW_STATUS", "'O'" } })
                        + " LEFT OUTER JOIN USER_MSTR UM ON UM.LOGIN_NAME = R.LOGIN_NAME WHERE R.TASK_ID = " + sTask
                        + (sName == "TASK_RESOURCE" ? string.Empty : " AND R.GROUP_CODE IS NOT NULL"), sName));
                    break;
                case "TASK_ACCESS_RESOURCE":
                    oDs.Tables.Add(oDb.Query(Extend("WBS_TASK_USERS", "TU", new Dictionary<string, string> { { "USER_NAME", "UM.USER_NAME" }, { "ROW_STATUS", "'O'" } })
                        + " LEFT OUTER JOIN USER_MSTR UM ON UM.LOGIN_NAME = TU.LOGIN_NAME WHERE TU.TASK_ID = " + sTask, sName));
                    break;
                case "RELATIONSHIP_DETAILS":
                    // P is the predecessor task (PRE_TASK_ID), so TASK_NAME, TASK_CODE and SLNO
                    // describe the predecessor, not this task.
                    DataTable oRel = oDb.Query(Extend("TASK_RELATIONSHIP", "TR", new Dictionary<string, string>
                        {
                            { "TASK_NAME", "P.TASK_NAME" }, { "TASK_CODE", "P.TASK_CODE" }, { "SLNO", "P.SLNO" }, { "STATUS", "''" },   // STATUS: the window's edit mark (A, U, D) of the link
                            { "IS_ORIGINAL", "1" }, { "ROW_STATUS", "'O'" }
                        }) + " LEFT OUTER JOIN WBS_DETAILS P ON P.TASK_ID = TR.PRE_TASK_ID WHERE TR.TASK_ID = " + sTask, sName);
                    // The window keeps the link type as its code (FS, SS, FF, SF), as it adds new links; the save maps it back.
                    if (oRel.Columns.Contains("TYPE") && oRel.Columns["TYPE"].DataType != typeof(string))
                    {
                        // A numeric TYPE is mapped by index: 0 FS, 1 SS, 2 FF, 3 SF. For example,
                        // 2 becomes "FF", and any value outside 0 to 3 becomes an empty string.
                        // The text column replaces the old one under the name TYPE and ends up as
                        // the table's last column. AcceptChanges leaves the rewritten rows
                        // Unchanged, so they are not taken as edits.
                        DataColumn oCode = oRel.Columns.Add("TYPE_CODE", typeof(string));
                        foreach (DataRow r in oRel.Rows) { int t = GwDb.Int(r["TYPE"]); r[oCode] = t >= 0 && t < 4 ? new[] { "FS", "SS", "FF", "SF" }[t] : string.Empty; }
                        oRel.Columns.Remove("TYPE");
                        oCode.ColumnName = "TYPE";
                        oRel.AcceptChanges();
                    }
                    oDs.Tables.Add(oRel);
                    break;
                case "OLD_REVISION_DETAILS":
                    // Every stored revision of the task, newest first, each with the order of its
                    // revision's WBS.
                    oDs.Tables.Add(oDb.Query("SELECT R.*, WH.ORDER_ID FROM WBS_DETAILS_REV R LEFT OUTER JOIN WBS_HEADER WH ON WH.WBS_ID = R.WBS_ID WHERE R.TASK_ID = " + sTask + " ORDER BY R.TASK_REVNO DESC", sName));
                    break;
                case "RULE_SET_CRITERIA":
                    // The criteria of every rule in the task's rule sets, reached through
                    // WBS_TASK_RULE_SET.
                    oDs.Tables.Add(oDb.Query("SELECT ORL.RULE_SET_ID, ORD.ATTRIBUTE_VALUE, ORD.ATTRIBUTE_ID, ORD.RULE_ID FROM ORDER_RULE_DTLS ORD INNER JOIN ORDER_RULE ORL ON ORL.RULE_ID = ORD.RULE_ID"
                        + " INNER JOIN WBS_TASK_RULE_SET TRS ON TRS.RULE_SET_ID = ORL.RULE_SET_ID WHERE TRS.TASK_ID = " + sTask, sName));
                    break;
                case "RULE_DETAILS":
                case "RULE_SET_DETAILS":
                    // RULE_DETAILS and RULE_SET_DETAILS run the same query under different names,
                    // so the rule list can appear twice in one DataSet. RULE_TYPE 0 is labelled
                    // 'Project Rules' and any other value 'Manual Rules'.
                    oDs.Tables.Add(oDb.Query(Extend("WBS_TASK_RULES", "R", new Dictionary<string, string>
                        {
                            { "RULE_SET_ID", "TRS.RULE_SET_ID" }, { "RULE_SET_NAME", "RSM.RULE_SET_NAME" }, { "RULE_SET_TYPE", "RSM.RULE_SET_TYPE" },
                            { "PROGRESS_VALUE_TYPE", "RSM.PROGRESS_VALUE_TYPE" }, { "EDIT_STATUS", "0" }, { "ROW_STATUS", "'O'" },
                            { "MANUAL_PLAN_STAGE_STR", "CASE WHEN R.RULE_TYPE = 0 THEN 'Project Rules' ELSE 'Manual Rules' END" }
                        }) + " LEFT OUTER JOIN WBS_TASK_RULE_SET TRS ON TRS.TASK_ID = R.TASK_ID LEFT OUTER JOIN ORDER_RULE_SET_MSTR RSM ON RSM.RULE_SET_ID = TRS.RULE_SET_ID"
                        + " WHERE R.TASK_ID = " + sTask + " ORDER BY R.SL_NO", sName));
                    break;
                case "RELATED_FILE_DETAILS":
                    oDs.Tables.Add(oDb.Query(Extend("WBS_TASK_RELATED_FILES", "RF", new Dictionary<string, string>
                        {
                            { "ORIGINAL_F_NAME", "FI.ORIGINAL_F_NAME" }, { "FILE_TYPE", "FI.FILE_TYPE" }, { "ASSOC_PURPOSE", "AP.ASSOC_PURPOSE" }, { "ROW_STATUS", "'O'" },
                            { "ATTACHED_BY_USER", "UM.USER_NAME" }, { "ATTACHED_ON", "RF.CREATED_ON" }
                        }) + " LEFT OUTER JOIN FILE_INDEX FI ON FI.FILE_ID = RF.FILE_ID LEFT OUTER JOIN ASSOCIATION_PURPOSE AP ON AP.PURPOSE_ID = RF.PURPOSE_ID"
                        + " LEFT OUTER JOIN USER_MSTR UM ON UM.LOGIN_NAME = RF.CREATED_BY"
                        + " WHERE RF.TASK_ID = " + sTask, sName));
                    break;
                case "CORRESPONDENCE_DETAILS":
                    // NULLIF turns an empty task caption into null, so GROUP_CAPTION is the task's
                    // own caption when it has one and the correspondence's caption otherwise.
                    oDs.Tables.Add(oDb.Query("SELECT TC.TASK_ID, TC.CORR_ID, DI.IDOC_ID, DI.DOC_NO, DI.SHEET_NO, DI.GENO_KEY, DI.DOC_DESCRIPTION, DI.CREATED_BY, DI.CREATED_ON, 'O' AS ROW_STATUS,"
                        + " DC.GROUP_MAIL_ID AS GROUP_CORR_ID, DC.PARENT_MAIL_ID, COALESCE(NULLIF(TC.GROUP_CAPTION, ''), DC.GROUP_CAPTION) AS GROUP_CAPTION, DC.MAIL_DIRECTION,"
                        + " DC.MAIL_FROM, DC.MAIL_TO, DC.MAIL_SUBJECT, DC.MAIL_RECEIPT_DATE, FI.ORIGINAL_F_NAME"
                        + " FROM TASK_CORRESPONDENCE TC INNER JOIN DOC_CORRESPONDENCE DC ON DC.CORR_ID = TC.CORR_ID INNER JOIN DOC_INFO DI ON DI.IDOC_ID = DC.IDOC_ID"
                        + " LEFT OUTER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE TC.TASK_ID = " + sTask, sName));
                    break;
                case "ACTION_ITEM_DETAILS":
                    // Action items are WBS_OBJECTS rows of the Action_Item object type joined to
                    // MOM_DETAILS by item id.
                    oDs.Tables.Add(oDb.Query("SELECT MD.*, WO.TASK_ID, 'O' AS ROW_STATUS FROM WBS_OBJECTS WO INNER JOIN MOM_DETAILS MD ON MD.ITEM_ID = WO.OBJECT_ID"
                        + " WHERE WO.TASK_ID = " + sTask + " AND WO.OBJECT_TYPE = " + (int)NE.Object.Action_Item, sName));
                    break;
                case "GENEALOGY_DETAILS":
                    // The whole GENEALOGY table is read. GENO_KEY and PARENT_GENO_KEY are aliased
                    // TASK_ID and PARENT_ID so the result has the id/parent shape of a tree of
                    // tasks.
                    DataTable oGeno = oDb.Query("SELECT G.GENO_KEY AS TASK_ID, G.PARENT_GENO_KEY AS PARENT_ID, G.GENO_KEY, G.LEVEL_NUMBER, G.LEVEL_CODE, G.LEVEL_DESCRIPTION, G.LEVEL_DESCRIPTION AS TASK_NAME, G.GENEALOGY_STRING FROM GENEALOGY G", sName);
                    int iGeno = oDb.ScalarInt("SELECT GENO_KEY FROM WBS_DETAILS WHERE TASK_ID = " + sTask, -1);
                    HashSet<int> oChain = new HashSet<int>();
                    // Walks up from the task's genealogy key through PARENT_ID. The walk stops at
                    // a key of 0 or less, at a key with no row, or at a key already seen, so a
                    // cycle cannot loop forever. For example, key 12 with parent 5 whose parent is
                    // 0 gives the chain {12, 5}.
                    while (iGeno > 0 && oChain.Add(iGeno))
                    {
                        DataRow[] a = oGeno.Select("TASK_ID = " + iGeno);
                        iGeno = a.Length > 0 ? GwDb.Int(a[0]["PARENT_ID"], -1) : -1;
                    }
                    // Only the task's node and its ancestors remain. ToList takes a snapshot
                    // because rows are removed while looping.
                    foreach (DataRow r in oGeno.Rows.Cast<DataRow>().ToList())
                        if (!oChain.Contains(GwDb.Int(r["TASK_ID"]))) oGeno.Rows.Remove(r);
                    oGeno.AcceptChanges();
                    oDs.Tables.Add(oGeno);
                    break;
                case "TASK_LOG":
                    // The task's log entries, newest first.
                    oDs.Tables.Add(oDb.Query("SELECT TASK_ID, TASK_REVNO, LOG_TIME, DESCRIPTION, LOGIN_NAME FROM WBS_TASK_LOG WHERE TASK_ID = " + sTask + " ORDER BY LOG_TIME DESC", sName));
                    break;
                case "HEADER":
                    // The WBS header of the task and, through left joins, its order and order
                    // type. The order columns are null when the WBS has no order.
                    oDs.Tables.Add(oDb.Query("SELECT WH.WBS_ID, WH.WBS_NAME, WH.WBS_REF_NO, WH.WBS_REVNO, WH.REMARKS, OM.ORDER_ID, OM.ORDER_NO, OM.ORDER_DESCRIPTION,"
                        + " OM.PROJECT_ENQUIRY, OTM.ORDER_TYPE_ID, OTM.ORDER_TYPE_DESC FROM WBS_DETAILS WD INNER JOIN WBS_HEADER WH ON WH.WBS_ID = WD.WBS_ID"
                        + " LEFT OUTER JOIN ORDER_MASTER OM ON OM.ORDER_ID = WH.ORDER_ID LEFT OUTER JOIN ORDER_TYPE_MSTR OTM ON OTM.ORDER_TYPE_ID = OM.ORDER_TYPE_ID"
                        + " WHERE WD.TASK_ID = " + sTask, sName));
                    break;
                case "TASK_CUSTOM_PROPERTY":
                    // Custom properties stored with OBJECT_TYPE 1 for this task id.
                    oDs.Tables.Add(oDb.Query("SELECT C.* FROM CUSTOM_TASK_CHAR_DETAILS C WHERE C.OBJECT_ID = " + sTask + " AND C.OBJECT_TYPE = 1", sName));
                    break;
            }
        }

        /// <summary>
        /// "SELECT A.*, extra columns FROM table A" where each extra is added only when the table
        /// has no column of that name (the table's own value wins).
        /// </summary>
        private string Extend(string sTable, string sAlias, Dictionary<string, string> oExtra)
        {
            // Builds "SELECT alias.*, extras FROM table alias", and the caller appends its joins
            // and WHERE. An extra is dropped when the table already has a column of that name. For
            // example, if WBS_TASK_USERS held USER_NAME, its own value would come through alias.*
            // instead of UM.USER_NAME. The aliases used inside the extras must be joined by the
            // caller.
            DataTable oCols = oDb.Columns(sTable);
            return "SELECT " + sAlias + ".*" + string.Concat(oExtra.Where(kv => !oCols.Columns.Contains(kv.Key)).Select(kv => ", " + kv.Value + " AS " + kv.Key))
                + " FROM " + sTable + " " + sAlias;
        }
        #endregion
    }
}
