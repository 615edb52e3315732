using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Shared;
using NE = Shared.NucleusEnumerators;

namespace Nucleus_GateWay
{
    /// <summary>
    /// Gateway utilities: the per-user cache (USER_CACHE), saved views of object windows
    /// (OBJECT_VIEWS / OBJECT_VIEW_USER_DEFAULTS), calendar look-ups and the error tables and help
    /// window that show which processes of a Manage call failed.
    /// </summary>
    public class cUtilities
    {
        #region Fields
        private Tools oTools;
        private readonly GwDb oDb;

        /// <summary>Set by the beta distribution window; its help window then shows task names.</summary>
        public bool bCalledfromBetaDist;
        #endregion

        public cUtilities(ref Tools roTools)
        {
            oTools = roTools;
            oDb = new GwDb(roTools);
        }

        private NE.ReturnCode_Nucleus Fail(Exception oEx, ref string rsErr)
        {
            rsErr = oEx.Message;
            try { oTools.ErrorLog(oEx.ToString(), oEx.Message, "cUtilities", "Nucleus_GateWay", "Nucleus_GateWay"); }
            catch { }
            return NE.ReturnCode_Nucleus.Failure;
        }

        #region Cache
        /// <summary>Input of CreateCache: INPUT_MAIN (CACHE_TYPE, CACHE_ITEM_TYPE, CACHE_ITEM_ID, CACHE_VALUE).</summary>
        public NE.ReturnCode_Nucleus GetSchemaCreateCache(ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            GwDb.AddTable(roDs, "INPUT_MAIN", "PROCESS_ID CACHE_TYPE CACHE_ITEM_TYPE CACHE_ITEM_ID CACHE_VALUE");
            rsErr = string.Empty;
            return NE.ReturnCode_Nucleus.Success;
        }

        /// <summary>Stores (replaces) the user's cache entries, one per CACHE_TYPE and CACHE_ITEM_ID; an empty value only clears its entry.</summary>
        public NE.ReturnCode_Nucleus CreateCache(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                string sNow = oDb.Now();
                List<string> lSql = new List<string>();
                foreach (DataRow r in roDs.Tables["INPUT_MAIN"].Rows)
                {
                    if (r.RowState == DataRowState.Deleted) continue;
                    string sWhere = "LOGIN_NAME = " + oDb.Q(oDb.Login) + " AND CACHE_TYPE = " + GwDb.Int(r, "CACHE_TYPE", 0) + " AND COALESCE(CACHE_ITEM_ID, '') = " + oDb.Q(GwDb.Str(r, "CACHE_ITEM_ID"));
                    lSql.Add("DELETE FROM USER_CACHE WHERE " + sWhere);
                    if (GwDb.Str(r, "CACHE_VALUE").Length > 0) lSql.Add(oDb.Insert("USER_CACHE", new Dictionary<string, object> { { "LOGIN_NAME", oDb.Login }, { "CACHE_TYPE", GwDb.Int(r, "CACHE_TYPE", 0) },
                        { "CACHE_ITEM_TYPE", GwDb.Int(r, "CACHE_ITEM_TYPE", 0) }, { "CACHE_ITEM_ID", GwDb.Str(r, "CACHE_ITEM_ID") },
                        { "CACHE_VALUE", GwDb.Str(r, "CACHE_VALUE") }, { "LAST_EDITED_ON", sNow } }));
                }
                oDb.Exec(lSql);
                return NE.ReturnCode_Nucleus.Success;
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }

        /// <summary>
        /// The user's cache entries: those of item <paramref name="sItemId"/> when one is given,
        /// else those of type <paramref name="iCacheType"/> without an item (CACHE_TYPE, CACHE_VALUE ...).
        /// </summary>
        public NE.ReturnCode_Nucleus GetCacheDetails(ref DataSet roDs, int iCacheType, int iItemType, string sItemId, ref string rsErr)
        {
            string sWhere = string.IsNullOrEmpty(sItemId) ? "CACHE_TYPE = " + iCacheType + " AND COALESCE(CACHE_ITEM_ID, '') = ''" : "CACHE_ITEM_ID = " + oDb.Q(sItemId);
            return ReadCache(ref roDs, sWhere, ref rsErr);
        }

        /// <summary>The user's cache entries of the given types (for item <paramref name="sItemId"/> when given).</summary>
        public NE.ReturnCode_Nucleus GetCacheDetails(ref DataSet roDs, int[] iaCacheTypes, int iItemType, string sItemId, ref string rsErr)
        {
            string sWhere = "CACHE_TYPE IN (" + GwDb.IdList(iaCacheTypes ?? new int[0]) + ")" + (string.IsNullOrEmpty(sItemId) ? string.Empty : " AND CACHE_ITEM_ID = " + oDb.Q(sItemId));
            return ReadCache(ref roDs, sWhere, ref rsErr);
        }

        private NE.ReturnCode_Nucleus ReadCache(ref DataSet roDs, string sWhere, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                roDs = new DataSet();
                roDs.Tables.Add(oDb.Query("SELECT CACHE_TYPE, CACHE_ITEM_TYPE, CACHE_ITEM_ID, CACHE_VALUE FROM USER_CACHE WHERE LOGIN_NAME = " + oDb.Q(oDb.Login) + " AND " + sWhere, "CACHE"));
                return NE.ReturnCode_Nucleus.Success;
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }
        #endregion

        #region Views
        /// <summary>Input of UpdateView: INPUT_MAIN (a view) and the user defaults to add or remove.</summary>
        public NE.ReturnCode_Nucleus GetSchemaUpdateView(ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            GwDb.AddTable(roDs, "INPUT_MAIN", "PROCESS_ID VIEW_ID VIEW_NAME VIEW_TYPE OBJECT_TYPE FILE_ID ACCESSIBILITY USAGE");
            GwDb.AddTable(roDs, "INPUT_VIEW_USER_DEFAULTS_ADD", "PROCESS_ID LOGIN_NAME OBJECT_ID OBJECT_TYPE VIEW_TYPE");
            GwDb.AddTable(roDs, "INPUT_VIEW_USER_DEFAULTS_REMOVE", "PROCESS_ID LOGIN_NAME OBJECT_ID OBJECT_TYPE VIEW_TYPE");
            rsErr = string.Empty;
            return NE.ReturnCode_Nucleus.Success;
        }

        /// <summary>
        /// Creates a view (no VIEW_ID; the new id is written back) or changes one, and sets or
        /// removes it as a user's default view of an object.
        /// </summary>
        public NE.ReturnCode_Nucleus UpdateView(ref DataSet roDs, ref string rsErr)
        {
            GwResult oRes = new GwResult();
            try
            {
                rsErr = string.Empty;
                string sNow = oDb.Now();
                foreach (DataRow r in roDs.Tables["INPUT_MAIN"].Rows.Cast<DataRow>().ToList())
                {
                    int iPid = GwDb.Int(r, "PROCESS_ID", 1), iView = GwDb.Int(r, "VIEW_ID", 0);
                    try
                    {
                        List<string> lSql = new List<string>();
                        Dictionary<string, object> d = GwDb.Values(r, "PROCESS_ID", "VIEW_ID");
                        d["LAST_EDITED_BY"] = oDb.Login; d["LAST_EDITED_ON"] = sNow;
                        if (iView <= 0)
                        {
                            if (GwDb.Str(r, "VIEW_NAME").Trim().Length == 0) throw new Exception("The view name is empty.");
                            iView = oDb.NextId("NEXT_VIEW_ID");
                            d["VIEW_ID"] = iView; d["CREATED_BY"] = oDb.Login; d["CREATED_ON"] = sNow;
                            lSql.Add(oDb.Insert("OBJECT_VIEWS", d));
                            r["VIEW_ID"] = iView;
                        }
                        else if (d.Keys.Any(k => k != "LAST_EDITED_BY" && k != "LAST_EDITED_ON" && k != "USAGE" && oDb.HasColumn("OBJECT_VIEWS", k)))
                            lSql.Add(oDb.Update("OBJECT_VIEWS", d, "VIEW_ID = " + iView));
                        oDb.Exec(lSql);
                        lSql.Clear();
                        DataRow oView = oDb.Query("SELECT VIEW_TYPE, OBJECT_TYPE FROM OBJECT_VIEWS WHERE VIEW_ID = " + iView).Rows.Cast<DataRow>().FirstOrDefault();
                        if (oView == null) throw new Exception("The view no longer exists.");
                        foreach (string s in new[] { "INPUT_VIEW_USER_DEFAULTS_REMOVE", "INPUT_VIEW_USER_DEFAULTS_ADD" })
                            foreach (DataRow u in GwDb.Rows(roDs, s, iPid))
                            {
                                string sLogin = GwDb.Has(u, "LOGIN_NAME") ? GwDb.Str(u, "LOGIN_NAME") : oDb.Login;
                                int iObj = GwDb.Int(u, "OBJECT_ID", 0), iType = GwDb.Int(u, "VIEW_TYPE", GwDb.Int(oView["VIEW_TYPE"], 0));
                                lSql.Add("DELETE FROM OBJECT_VIEW_USER_DEFAULTS WHERE LOGIN_NAME = " + oDb.Q(sLogin) + " AND OBJECT_ID = " + iObj + " AND VIEW_TYPE = " + iType);
                                if (s.EndsWith("_ADD"))
                                    lSql.Add(oDb.Insert("OBJECT_VIEW_USER_DEFAULTS", new Dictionary<string, object> { { "LOGIN_NAME", sLogin }, { "OBJECT_ID", iObj },
                                        { "OBJECT_TYPE", GwDb.Int(oView["OBJECT_TYPE"], 0) }, { "VIEW_TYPE", iType }, { "VIEW_ID", iView }, { "USAGE", GwDb.Int(r, "USAGE", 0) } }));
                            }
                        oDb.Exec(lSql);
                        oRes.Ok(iPid, iView);
                    }
                    catch (Exception oEx)
                    {
                        oRes.Fail(iPid, iView, GwDb.Str(r, "VIEW_NAME"), oEx.Message);
                    }
                }
                roDs.Tables["INPUT_MAIN"].AcceptChanges();
                return oRes.Attach(roDs, ref rsErr);
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }

        /// <summary>
        /// Views of an object type the user may use (own ones and shared ones, ACCESSIBILITY 1) in
        /// Tables[0], and the user's default views (DEFAULT_VIEW_ID per VIEW_TYPE) for the object
        /// <paramref name="iObjectId"/> in Tables[1].
        /// </summary>
        public NE.ReturnCode_Nucleus GetViewDetails(ref DataSet roDs, int iViewType, int iObjectType, int iVerNo, int iObjectId, int iProcId, ref string rsErr, int iViewId)
        {
            try
            {
                rsErr = string.Empty;
                roDs = new DataSet();
                roDs.Tables.Add(oDb.Query("SELECT V.*, FI.ORIGINAL_F_NAME FROM OBJECT_VIEWS V LEFT OUTER JOIN FILE_INDEX FI ON FI.FILE_ID = V.FILE_ID WHERE V.OBJECT_TYPE = " + iObjectType
                    + " AND (V.CREATED_BY = " + oDb.Q(oDb.Login) + " OR V.ACCESSIBILITY = 1)" + (iViewId > 0 ? " AND V.VIEW_ID = " + iViewId : string.Empty)
                    + " ORDER BY V.ACCESSIBILITY, V.VIEW_NAME", "VIEWS"));
                roDs.Tables.Add(oDb.Query("SELECT D.VIEW_ID AS DEFAULT_VIEW_ID, D.VIEW_TYPE, D.OBJECT_ID, D.USAGE FROM OBJECT_VIEW_USER_DEFAULTS D WHERE D.LOGIN_NAME = "
                    + oDb.Q(oDb.Login) + " AND D.OBJECT_ID = " + iObjectId, "VIEW_DEFAULTS"));
                return NE.ReturnCode_Nucleus.Success;
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }
        #endregion

        #region Calendar
        /// <summary>
        /// Working times of the user's calendar on a day, each as that day's date and time: DAY_START_TIME / DAY_END_TIME of
        /// the calendar and START_TIME / END_TIME of that date when the calendar has an entry for it.
        /// </summary>
        public NE.ReturnCode_Nucleus GetCalendarDetailsOfTheDay(DateTime dtDay, int iOrderId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                roDs = new DataSet();
                string sDay = "CAST(" + oDb.Q(dtDay.Date) + " AS date) + CAST(";
                roDs.Tables.Add(oDb.Query("SELECT CM.CALENDAR_ID, CM.CALENDAR_NAME, " + sDay + "CM.DAY_START_TIME AS time) AS DAY_START_TIME, " + sDay + "CM.DAY_END_TIME AS time) AS DAY_END_TIME, "
                    + sDay + "CD.START_TIME AS time) AS START_TIME, " + sDay + "CD.END_TIME AS time) AS END_TIME, CD.IS_HOLIDAY"
                    + " FROM USER_MSTR UM INNER JOIN CALENDAR_MASTER CM ON CM.CALENDAR_ID = UM.CALENDAR_ID"
                    + " LEFT OUTER JOIN CALENDAR_DETAILS CD ON CD.CALENDAR_ID = CM.CALENDAR_ID AND CD.CAL_DATE = " + oDb.Q(dtDay.Date)
                    + " WHERE UM.LOGIN_NAME = " + oDb.Q(oDb.Login), "CALENDAR"));
                return NE.ReturnCode_Nucleus.Success;
            }
            catch (Exception oEx)
            {
                return Fail(oEx, ref rsErr);
            }
        }
        #endregion

        #region Errors and help window
        /// <summary>
        /// Turns process results into a display table: keeps the failed rows (PROCESS_STATUS or
        /// _PROCESS_STATUS_ not 1) of Tables[0] and adds ERROR_DESCRIPTION from the error columns.
        /// Returns the index of ERROR_DESCRIPTION, -1 on failure.
        /// </summary>
        public int CreateErrorTable(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                if (roDs == null || roDs.Tables.Count == 0) return -1;
                DataTable oDt = roDs.Tables[0];
                string sStatus = oDt.Columns.Contains("PROCESS_STATUS") ? "PROCESS_STATUS" : oDt.Columns.Contains("_PROCESS_STATUS_") ? "_PROCESS_STATUS_" : null;
                if (sStatus != null)
                    foreach (DataRow r in oDt.Rows.Cast<DataRow>().ToList())
                        if (GwDb.Int(r[sStatus], 0) == 1) oDt.Rows.Remove(r);
                if (!oDt.Columns.Contains("ERROR_DESCRIPTION")) oDt.Columns.Add("ERROR_DESCRIPTION", typeof(string));
                foreach (DataRow r in oDt.Rows)
                    foreach (string c in new[] { "NUCLEUS_ERROR_MESSAGE", "NUCLEUS_ERRORS_WARNINGS", "_NUCLEUS_ERROR_MESSAGE_", "ERROR", "REASON_FOR_FAILURE" })
                        if (GwDb.Has(r, c) && !GwDb.Has(r, "ERROR_DESCRIPTION")) r["ERROR_DESCRIPTION"] = r[c];
                oDt.AcceptChanges();
                return oDt.Columns["ERROR_DESCRIPTION"].Ordinal;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>
        /// Result table for the processes of a multiple update: HELP_DATASET keyed by PROCESS_ID
        /// with the object name and the process outcome.
        /// </summary>
        public NE.ReturnCode_Nucleus CreateHelpDataSet(ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            DataTable oDt = new GwResult().oDt.Clone();
            oDt.TableName = "HELP_DATASET";
            oDt.PrimaryKey = new[] { oDt.Columns["PROCESS_ID"] };
            roDs.Tables.Add(oDt);
            rsErr = string.Empty;
            return NE.ReturnCode_Nucleus.Success;
        }

        /// <summary>Shows the rows of Tables[0] in a read-only grid with <paramref name="sMessage"/>; riResult is 1 after OK.</summary>
        public void ShowHelpWindow(DataSet oDs, string sMessage, int iMode, ref int riResult)
        {
            if (oDs == null || oDs.Tables.Count == 0) return;
            using (Utilities.frmHelpGrid oFrm = new Utilities.frmHelpGrid(sMessage, oDs, bCalledfromBetaDist ? "TASK_NAME" : "OBJECT_ID"))
                riResult = oFrm.ShowDialog() == DialogResult.OK ? 1 : 0;
        }

        /// <summary>
        /// Shows the failed processes of a Manage call (PROCESS_DETAILS of <paramref name="roDsInput"/>,
        /// with the object names of <paramref name="oDsHelp"/> by PROCESS_ID). With
        /// <paramref name="bAskToContinue"/> the user confirms (rbConfirmed).
        /// </summary>
        public void ShowHelpWindow(ref DataSet roDsInput, DataSet oDsHelp, string sMessage, bool bAskToContinue, ref bool rbConfirmed, bool bShowErrors, bool bShowWarnings)
        {
            DataSet oShow = new DataSet();
            DataTable oDt = new GwResult().oDt.Clone();
            oShow.Tables.Add(oDt);
            if (roDsInput != null && roDsInput.Tables.Contains("PROCESS_DETAILS"))
                foreach (DataRow r in roDsInput.Tables["PROCESS_DETAILS"].Rows)
                    if (GwDb.Int(r, "PROCESS_STATUS", 0) != 1) oDt.ImportRow(r);
            if (oDsHelp != null && oDsHelp.Tables.Count > 0 && oDsHelp.Tables[0].Columns.Contains("PROCESS_ID"))
                foreach (DataRow r in oDt.Rows)
                {
                    DataRow[] a = oDsHelp.Tables[0].Select("PROCESS_ID = " + GwDb.Int(r["PROCESS_ID"]));
                    if (a.Length > 0 && GwDb.Has(a[0], "OBJECT_NAME")) r["OBJECT_NAME"] = a[0]["OBJECT_NAME"];
                }
            if (oDt.Rows.Count == 0) { rbConfirmed = true; return; }
            using (Utilities.frmHelpGrid oFrm = new Utilities.frmHelpGrid(sMessage, oShow, "OBJECT_NAME"))
            {
                oFrm.bAskToContinue = bAskToContinue;
                rbConfirmed = oFrm.ShowDialog() == DialogResult.OK;
            }
        }
        #endregion
    }
}
