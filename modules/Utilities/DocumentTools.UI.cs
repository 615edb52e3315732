/*
 * Holds the user-facing helpers of DocumentTools. Answers and layouts the user chose to remember
 * are kept as text in the user cache through CacheGet and CacheSet, and a small choice dialog
 * (AskChoice) serves both the double-click prompt and the yes/no prompt. Menu and nav bar layouts
 * are saved per form, menu, project, object and login, with rows for login WRENCH as the fallback,
 * and the access flags of a task workspace are worked out here. The public instance methods use
 * the instance's oTools and oDb, while the internal static helpers take Tools as an argument. A
 * value is written only under the same item name its reader builds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using Nucleus_GateWay;
using Shared;

namespace Utilities
{
    public partial class DocumentTools
    {
        #region Remembered answers (USER_CACHE)
        /// <summary>A value the user chose to remember (cache item <paramref name="sItem"/>), or null.</summary>
        internal static string CacheGet(Tools oTools, string sItem)
        {
            // Only the first row of the first table is read; a failed call, no table or no row all
            // give null, which the callers treat as nothing remembered.
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            if (new cUtilities(ref oTools).GetCacheDetails(ref oDs, 0, 0, sItem, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success
                || oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0) return null;
            return oDs.Tables[0].Rows[0]["CACHE_VALUE"].ToString();
        }

        /// <summary>
        /// Null from CacheGet, or any text that is not a whole number, gives 0, so 0 doubles as
        /// "not chosen".
        /// </summary>
        internal static int CacheGetInt(Tools oTools, string sItem)
        {
            int i;
            return int.TryParse(CacheGet(oTools, sItem), out i) ? i : 0;
        }

        /// <summary>Remembers a value for the user under cache item <paramref name="sItem"/>.</summary>
        internal static bool CacheSet(Tools oTools, string sItem, object oValue)
        {
            cUtilities oUtil = new cUtilities(ref oTools);
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            // The create-cache schema supplies the INPUT_MAIN table that the one new row is added
            // to.
            oUtil.GetSchemaCreateCache(ref oDs, ref sErr);
            DataRow r = oDs.Tables["INPUT_MAIN"].NewRow();
            // Every value is stored as text; an int such as 2 becomes "2" and is parsed back by
            // CacheGetInt.
            r["PROCESS_ID"] = 1; r["CACHE_TYPE"] = 0; r["CACHE_ITEM_TYPE"] = 1; r["CACHE_ITEM_ID"] = sItem; r["CACHE_VALUE"] = Convert.ToString(oValue);
            oDs.Tables["INPUT_MAIN"].Rows.Add(r);
            // True only when the cache call reports Success; sErr is not passed back to the
            // caller.
            return oUtil.CreateCache(ref oDs, ref sErr) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success;
        }

        /// <summary>The remembered answer for <paramref name="iKey"/> (a CachedKey), 0 when none.</summary>
        public void GetCachedOperationOnSend(ref int riValue, int iKey) { riValue = CacheGetInt(oTools, "OnSend_" + iKey); }

        /// <summary>
        /// Writes under the same item name the getter reads, e.g. iKey 3 gives "OnSend_3".
        /// </summary>
        public void SetCachedOperationOnSend(int iValue, int iKey) { CacheSet(oTools, "OnSend_" + iKey, iValue); }

        /// <summary>What a double click on an attachment does (1 details, 2 view, 3 open the document), 0 when not chosen.</summary>
        public void GetCachedOperation(ref int riOperation, ref string rsMessage)
        {
            rsMessage = string.Empty;
            // 0 means no remembered answer, because CacheGetInt maps a missing item to 0.
            riOperation = CacheGetInt(oTools, "AttachmentDoubleClick");
        }

        /// <summary>Asks what a double click on an attachment should do and, if asked to, remembers it.</summary>
        public void ShowMessageForDoubleClickOperation(ref int riOperation, ref string rsMessage, bool bAllowRemember)
        {
            bool bRemember;
            // The order of the choices fixes the codes: details 1, view 2, open 3, and cancel 0.
            riOperation = AskChoice(oTools, "What should a double click on an attachment do?",
                new[] { "Show the attachment details", "View the attachment", "Open the associated document" }, bAllowRemember, out bRemember);
            rsMessage = string.Empty;
            // Only a real choice is remembered; cancel gives 0 and a false bRemember, so nothing
            // is written.
            if (riOperation > 0 && bRemember) CacheSet(oTools, "AttachmentDoubleClick", riOperation);
        }

        /// <summary>
        /// Asks the user to pick one of <paramref name="saChoices"/> (returned 1-based, 0 on cancel),
        /// with an optional "remember my choice" box.
        /// </summary>
        internal static int AskChoice(Tools oTools, string sQuestion, string[] saChoices, bool bAllowRemember, out bool rbRemember)
        {
            // The height grows 26 pixels per choice: with 3 choices ClientSize is 380 by 168, the
            // radio buttons sit at y 42, 68 and 94, the buttons at y 122 and the check box at y
            // 126.
            using (Form f = new Form { Text = oTools != null ? oTools.ApplicationName : "WBS", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent,
                MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, ClientSize = new Size(380, 90 + 26 * saChoices.Length) })
            {
                f.Controls.Add(new Label { Text = sQuestion, Location = new Point(12, 10), Size = new Size(356, 30) });
                // The first choice starts checked, and radio buttons in one container uncheck each
                // other, so OK normally yields a choice of at least 1.
                List<RadioButton> l = saChoices.Select((s, i) => new RadioButton { Text = s, Location = new Point(20, 42 + 26 * i), AutoSize = true, Checked = i == 0 }).ToList();
                f.Controls.AddRange(l.ToArray());
                // The box is hidden rather than left out when remembering is not allowed; a hidden
                // box stays unchecked, so rbRemember stays false.
                CheckBox chk = new CheckBox { Text = "Remember my choice", Location = new Point(12, 48 + 26 * saChoices.Length), AutoSize = true, Visible = bAllowRemember };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(212, 44 + 26 * saChoices.Length) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(293, 44 + 26 * saChoices.Length) };
                f.Controls.AddRange(new Control[] { chk, ok, cancel });
                // Enter confirms and Escape cancels; closing the window any other way also counts
                // as cancel below, since only OK is tested.
                f.AcceptButton = ok; f.CancelButton = cancel;
                bool bOk = f.ShowDialog() == DialogResult.OK;
                rbRemember = bOk && chk.Checked;
                // FindIndex is 0-based, hence the +1; with an empty choice list it yields -1 and
                // so 0.
                return bOk ? l.FindIndex(r => r.Checked) + 1 : 0;
            }
        }

        /// <summary>
        /// Asks a yes/no question of type <paramref name="eType"/> unless the user asked to remember
        /// the answer; rbYes is the answer. Returns 1, or -1 when the dialog was cancelled.
        /// </summary>
        public int ShowRememberMessage(bool bAlwaysAsk, Shared.Enumerators.MessagesDialog.MessageType eType, ref bool rbYes)
        {
            // The item name carries the enum member's name, so each message type keeps its own
            // remembered answer.
            string sItem = "Remember_" + eType;
            // bAlwaysAsk skips only the lookup: a tick in the remember box still writes the answer
            // below.
            string sCached = bAlwaysAsk ? null : CacheGet(oTools, sItem);
            // Only the text "1" means yes; any other remembered text, such as "0", means no.
            if (!string.IsNullOrEmpty(sCached)) { rbYes = sCached == "1"; return 1; }
            string sQuestion = eType == Shared.Enumerators.MessagesDialog.MessageType.TaskThroughLinkedItemThroughAreaSystemIso
                ? "Do you want the task to take the area, system and genealogy of the linked item?"
                : eType == Shared.Enumerators.MessagesDialog.MessageType.UpdatePlannedDatesOnScheduleChanges
                    ? "Do you want to update the planned dates as well?" : "Do you want to continue?";
            bool bRemember;
            int i = AskChoice(oTools, sQuestion, new[] { "Yes", "No" }, true, out bRemember);
            // On cancel rbYes is left as the caller passed it and nothing is remembered.
            if (i == 0) return -1;
            rbYes = i == 1;
            if (bRemember) CacheSet(oTools, sItem, rbYes ? "1" : "0");
            return 1;
        }

        /// <summary>Reads or writes the layout of the task workspace preview pane (user cache).</summary>
        public void CachePrviewPage(ref string rsMainPage, ref string rsSubPage, ref string rsSplitterDistance, ref string rsNavBarStatus, ref int riWFZoom,
            Shared.Enumerators.ObjectType eObjectType, PreviewCacheOperation eOperation, ref string rsInternalSplitterDistance, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                string sItem = "PreviewPage_" + (int)eObjectType;
                if (eOperation == PreviewCacheOperation.Write)
                {
                    // The six fields are joined by '|' in a fixed order, and the read branch takes
                    // them back by position, so both branches must keep the same order.
                    CacheSet(oTools, sItem, string.Join("|", rsMainPage, rsSubPage, rsSplitterDistance, rsNavBarStatus, riWFZoom, rsInternalSplitterDistance));
                    return;
                }
                // A missing item becomes an empty string, which splits into one part and fails the
                // length check, leaving every ref value as passed in.
                string[] a = (CacheGet(oTools, sItem) ?? string.Empty).Split('|');
                if (a.Length < 6) return;
                rsMainPage = a[0]; rsSubPage = a[1]; rsSplitterDistance = a[2]; rsNavBarStatus = a[3];
                // A zoom that is not a number sets riWFZoom to 0.
                int.TryParse(a[4], out riWFZoom);
                rsInternalSplitterDistance = a[5];
            }
            catch (Exception oEx)
            {
                // The error goes back only through rsErr; it is not logged.
                rsErr = oEx.Message;
            }
        }
        #endregion

        #region Menus and nav bars
        /// <summary>
        /// Saved item settings (MENU_ITEM_NAME, VISIBLE, SL_NO, IS_DENIED) of a menu for the user,
        /// else the defaults kept for login WRENCH, in the saved order (MENU_ORDER).
        /// </summary>
        internal static DataTable MenuItems(Tools oTools, string sForm, string sMenu, string sProject, int iObject)
        {
            GwDb oDb = new GwDb(oTools);
            string sWhere = " FROM MENU_ITEM_DETAILS MID INNER JOIN FORM_MENU_MSTR FMM ON FMM.MENU_ID = MID.MENU_ID WHERE FMM.FORM_NAME = " + oDb.Q(sForm)
                + " AND FMM.MENU_NAME = " + oDb.Q(sMenu) + " AND FMM.PROJECT = " + oDb.Q(sProject ?? string.Empty) + " AND FMM.OBJECT = " + iObject + " AND FMM.LOGIN_NAME = ";
            // The user's own rows are tried first; the WHERE text ends with "LOGIN_NAME = " so
            // either the user's login or the default login can be appended.
            DataTable oDt = oDb.Query("SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO, MID.IS_DENIED" + sWhere + oDb.Q(oDb.Login) + " ORDER BY MID.MENU_ORDER");
            // Falls back to the rows kept for login WRENCH; when neither exists the empty table is
            // returned.
            return oDt.Rows.Count > 0 ? oDt : oDb.Query("SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO, MID.IS_DENIED" + sWhere + "'WRENCH' ORDER BY MID.MENU_ORDER");
        }

        /// <summary>
        /// Stores the user's item settings of a menu (FORM_MENU_MSTR / MENU_ITEM_DETAILS): MENU_ORDER is an item's place
        /// in oItems, SL_NO its index in lOriginal (the menu's items as the window keeps them), else its place.
        /// </summary>
        internal static void SaveMenuItems(Tools oTools, string sForm, string sMenu, string sProject, int iObject, IEnumerable<KeyValuePair<string, bool>> oItems,
            IList<string> lOriginal = null)
        {
            GwDb oDb = new GwDb(oTools);
            string sWhere = "FORM_NAME = " + oDb.Q(sForm) + " AND MENU_NAME = " + oDb.Q(sMenu) + " AND PROJECT = " + oDb.Q(sProject ?? string.Empty)
                + " AND OBJECT = " + iObject + " AND LOGIN_NAME = " + oDb.Q(oDb.Login);
            // Detail rows are deleted first because their DELETE finds the menu through
            // FORM_MENU_MSTR; deleting the master rows first would leave the old details behind.
            List<string> lSql = new List<string> { "DELETE FROM MENU_ITEM_DETAILS WHERE MENU_ID IN (SELECT MENU_ID FROM FORM_MENU_MSTR WHERE " + sWhere + ")",
                "DELETE FROM FORM_MENU_MSTR WHERE " + sWhere };
            int iMenu = 0;
            string sErr = string.Empty;
            // A new MENU_ID is taken on each save; a counter failure throws before any SQL runs.
            if (oTools.GetNextID("NEXT_MENU_ID", "SYS_COUNTERS", ref iMenu, ref sErr) != 1) throw new Exception(sErr);
            lSql.Add(oDb.Insert("FORM_MENU_MSTR", new Dictionary<string, object> { { "MENU_ID", iMenu }, { "FORM_NAME", sForm }, { "MENU_NAME", sMenu }, { "PROJECT", sProject ?? string.Empty },
                { "LOGIN_NAME", oDb.Login }, { "OBJECT", iObject } }));
            int iSl = 0;
            // iSl counts from 0: for items A then B without lOriginal, A gets SL_NO 0 and
            // MENU_ORDER 1, B gets SL_NO 1 and MENU_ORDER 2; an item missing from lOriginal gets
            // SL_NO -1.
            foreach (KeyValuePair<string, bool> kv in oItems)
                lSql.Add(oDb.Insert("MENU_ITEM_DETAILS", new Dictionary<string, object> { { "MENU_ID", iMenu }, { "MENU_ITEM_NAME", kv.Key }, { "VISIBLE", kv.Value ? 1 : 0 },
                    { "SL_NO", lOriginal != null ? lOriginal.IndexOf(kv.Key) : iSl }, { "MENU_ORDER", ++iSl }, { "IS_DENIED", 0 } }));
            // The deletes, the master insert and the detail inserts are handed over as one list,
            // in that order.
            oDb.Exec(lSql);
        }

        /// <summary>Orders and hides the items of a context menu as the user (or the default) configured them.</summary>
        public void CorrectMenuPosition(ref ContextMenuStrip roMenu, string sFormName, string sMenuName, string sProject, Enum eConfigure)
        {
            try
            {
                DataTable oDt = MenuItems(oTools, sFormName, sMenuName, sProject, Convert.ToInt32(eConfigure));
                // With no saved or default rows, the menu keeps its design-time order and
                // visibility.
                if (oDt.Rows.Count == 0) return;
                roMenu.SuspendLayout();
                int iPos = 0;
                foreach (DataRow r in oDt.Rows)
                {
                    ToolStripItem oItem = roMenu.Items.Cast<ToolStripItem>().FirstOrDefault(i => i.Name == r["MENU_ITEM_NAME"].ToString());
                    if (oItem == null) continue;
                    roMenu.Items.Remove(oItem);
                    // Each listed item that is found moves to the next slot, so saved items lead
                    // in MENU_ORDER and unlisted ones follow in their earlier order; iPos advances
                    // only for items found, and Math.Min keeps the index within the list.
                    roMenu.Items.Insert(Math.Min(iPos++, roMenu.Items.Count), oItem);
                    // An item shows only when VISIBLE is 1 and IS_DENIED is 0, with 1 and 0 passed
                    // to GwDb.Int as fallbacks.
                    oItem.Visible = GwDb.Int(r["VISIBLE"], 1) == 1 && GwDb.Int(r["IS_DENIED"], 0) == 0;
                }
                roMenu.ResumeLayout();
            }
            catch (Exception oEx)
            {
                // Failures are logged and swallowed so the menu still opens; a failing log call is
                // swallowed too.
                try { oTools.ErrorLog(oEx.ToString(), oEx.Message, "CorrectMenuPosition", "DocumentTools", "Utilities"); } catch { }
            }
        }

        /// <summary>Shows or hides the items of a nav bar as the user (or the default) configured them.</summary>
        public int LoadCustomisedNavBar(ref NavBarControl roNavBar, string sFormName, string sModule, int iObject, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                // The nav bar's Name serves as the menu name and sModule as the project in the
                // lookup.
                DataTable oDt = MenuItems(oTools, sFormName, roNavBar.Name, sModule, iObject);
                foreach (DataRow r in oDt.Rows)
                {
                    // Only visibility changes here; nav bar items are not reordered.
                    NavBarItem oItem = roNavBar.Items.FirstOrDefault(i => i.Name == r["MENU_ITEM_NAME"].ToString());
                    if (oItem != null) oItem.Visible = GwDb.Int(r["VISIBLE"], 1) == 1 && GwDb.Int(r["IS_DENIED"], 0) == 0;
                }
                // 1 is also returned when no rows were found.
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }
        #endregion

        #region Miscellaneous
        /// <summary>View type (1 = advanced) of a saved task workspace view file.</summary>
        public int GetWorkspaceViewType(int iViewFileId)
        {
            // 0 is passed as the fallback, and any exception also gives 0.
            try { return oDb.ScalarInt("SELECT VIEW_TYPE FROM WS_VIEWS WHERE FILE_ID = " + iViewFileId, 0); }
            catch { return 0; }
        }

        /// <summary>A date without a time of day becomes 23:59:59 of that day (true when changed).</summary>
        public bool SetTimeToEndOfDay(object oValue, ref DateTime rdtEndOfDay)
        {
            DateTime dt;
            // Null and DBNull give false and leave rdtEndOfDay unchanged.
            if (oValue == null || oValue == DBNull.Value) return false;
            if (oValue is DateTime) dt = (DateTime)oValue;
            else if (!DateTime.TryParse(oValue.ToString(), out dt)) return false;
            // A value with any time of day, even one second past midnight, is left alone.
            if (dt.TimeOfDay != TimeSpan.Zero) return false;
            // Adding one day and then taking off one second gives 23:59:59 of the same day.
            rdtEndOfDay = dt.Date.AddDays(1).AddSeconds(-1);
            return true;
        }

        /// <summary>
        /// What the user may do in a task's workspace: from the user's pending routing
        /// (Tables[0] of <paramref name="oDsUserWorkflow"/>, USR_ACCESS) or, without one, as a task
        /// resource. oDsSec gets the genealogy details with OBJECT_PERMISSION.
        /// </summary>
        public void ShowTaskWorkSpace(DataSet oDsUserWorkflow, DataSet oDsGenoDetails, int iTaskId, bool bIsDocumentTask, int iTaskStatus, int iMode,
            ref int riCanUpdateClientRef, ref bool rbShowWorkspace, ref int riOffsetType, ref int riCanUpdateClientDetails)
        {
            // Only the first row of the first table is taken as the user's routing.
            DataRow oRoute = oDsUserWorkflow != null && oDsUserWorkflow.Tables.Count > 0 && oDsUserWorkflow.Tables[0].Rows.Count > 0 ? oDsUserWorkflow.Tables[0].Rows[0] : null;
            bool bResource = false;
            try
            {
                // A failed count query leaves bResource false, so the user then counts as no
                // resource.
                bResource = oDb.ScalarInt("SELECT COUNT(*) FROM WBS_TASK_RESOURCE_DUR WHERE TASK_ID = " + iTaskId + " AND LOGIN_NAME = " + oDb.Q(oDb.Login)) > 0;
            }
            catch { }
            // With a routing, edit depends on USR_ACCESS above 0, with 1 passed as fallback;
            // without one, being a task resource grants edit.
            bool bEdit = oRoute != null ? GwDb.Int(oRoute, "USR_ACCESS", 1) > 0 : bResource;
            rbShowWorkspace = oRoute != null || bResource;
            // Edit rights count only while the status is below 3: status 2 gives 1 and status 3
            // gives 0. The client details flag always equals the reference flag, and the offset
            // type is always 0.
            riCanUpdateClientRef = bEdit && iTaskStatus < 3 ? 1 : 0;
            riCanUpdateClientDetails = riCanUpdateClientRef;
            riOffsetType = 0;
            // A copy is kept, so the caller's genealogy DataSet is not changed by the columns and
            // values added below.
            oDsSec = oDsGenoDetails != null ? oDsGenoDetails.Copy() : new DataSet();
            if (oDsSec.Tables.Count > 0)
            {
                if (!oDsSec.Tables[0].Columns.Contains("OBJECT_PERMISSION")) oDsSec.Tables[0].Columns.Add("OBJECT_PERMISSION", typeof(int));
                // Every row gets the same permission: 1 with edit rights, 0 without.
                foreach (DataRow r in oDsSec.Tables[0].Rows) r["OBJECT_PERMISSION"] = bEdit ? 1 : 0;
                // The task window lists the refused objects with their task, document and genealogy.
                foreach (string s in new[] { "TASK_ID", "TASK_NAME", "DOC_NO", "GENEALOGY_STRING", "SEC_MESSAGE" })
                    if (!oDsSec.Tables[0].Columns.Contains(s)) oDsSec.Tables[0].Columns.Add(s);
                // Rows with a TASK_ID already set are skipped. Each other row gets its own query,
                // and every column the query returns is copied into the column of the same name,
                // which leaves SEC_MESSAGE empty.
                if (oDsSec.Tables[0].Columns.Contains("OBJECT_ID"))
                    foreach (DataRow r in oDsSec.Tables[0].Rows)
                    {
                        if (r["TASK_ID"] != DBNull.Value) continue;
                        DataTable t = oDb.Query("SELECT WD.TASK_ID, WD.TASK_NAME, DI.DOC_NO, GL.GENEALOGY_STRING FROM WBS_DETAILS WD LEFT JOIN DOC_INFO DI ON DI.IDOC_ID = "
                            + GwDb.Int(r["OBJECT_ID"]) + " LEFT JOIN GENEALOGY GL ON GL.GENO_KEY = DI.GENO_KEY WHERE WD.TASK_ID = " + iTaskId);
                        if (t.Rows.Count > 0) foreach (DataColumn c in t.Columns) r[c.ColumnName] = t.Rows[0][c];
                    }
                // AcceptChanges marks the added values as unchanged, so later change tracking
                // starts from this state.
                oDsSec.AcceptChanges();
            }
        }
        #endregion
    }

    /// <summary>The <c>out</c> form of DocumentTools.ShowTaskWorkSpace (C# cannot overload on ref/out).</summary>
    public static class DocumentToolsOutCalls
    {
        public static void ShowTaskWorkSpace(this DocumentTools o, DataSet oDsUserWorkflow, DataSet oDsGenoDetails, int iTaskId, bool bIsDocumentTask, int iTaskStatus, int iMode,
            out int riCanUpdateClientRef, out bool rbShowWorkspace, out int riOffsetType, out int riCanUpdateClientDetails)
        {
            // Out parameters must be assigned before they can be passed by ref, hence the zeros.
            riCanUpdateClientRef = 0; rbShowWorkspace = false; riOffsetType = 0; riCanUpdateClientDetails = 0;
            o.ShowTaskWorkSpace(oDsUserWorkflow, oDsGenoDetails, iTaskId, bIsDocumentTask, iTaskStatus, iMode, ref riCanUpdateClientRef, ref rbShowWorkspace, ref riOffsetType, ref riCanUpdateClientDetails);
        }
    }
}
