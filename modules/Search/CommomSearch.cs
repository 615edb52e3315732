using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Shared;
using ModuleKit;

namespace Search
{
    /// <summary>
    /// The common searches: each shows the rows of its master table and hands back the user's choice as the first table of the
    /// DataSet (empty when the user cancels). 1 on success (also when nothing was chosen), -1 on failure.
    /// </summary>
    public class CommomSearch
    {
        /// <summary>Search modules whose recent search texts are remembered.</summary>
        public enum SearhModule
        {
            TASK = 0, Tasks = 1, TASK_WORKBREAKDOWN = 2, TASK_WORKSPACE = 3, TaskWorkspace = 4, LINKEDTASK = 5
        }

        /// <summary>Width of the caption part of the "search in" items: the field name follows at this position.</summary>
        public const int searchChar = 1000;

        private Tools oTools;

        public bool bFromTaskDefault { get; set; }
        public bool bShowAllGen { get; set; }
        public bool CalledFromBulkDocTempCreate { get; set; }

        /// <summary>Creates the search on the shared Tools.</summary>
        public CommomSearch(ref Tools oTools)
        {
            this.oTools = oTools;
        }

        #region Picking

        /// <summary>Shows the rows of the query and returns the choice in <paramref name="dsResult"/>.</summary>
        private int Pick(string sCaption, ref DataSet dsResult, ref string sErr, bool bMultiple, string sSql, params object[] aValues)
        {
            DataTable oDt = Db.Table(oTools, ref sErr, sSql, aValues);
            if (oDt == null) return -1;
            DataTable oPick = frmPick.Pick(sCaption, oDt, bMultiple);
            dsResult = new DataSet();
            dsResult.Tables.Add(oPick ?? oDt.Clone());
            return 1;
        }

        public int Get_ApprovalRequest(ref DataSet ds, ref string sErr) => Pick("Approval request codes", ref ds, ref sErr, false, "SELECT APR_REQ_CODE, APR_REQ_DESC FROM DOC_APR_REQ_CODES_MSTR ORDER BY APR_REQ_CODE");

        public int Get_Customer(ref DataSet ds, ref string sErr) => Pick("Customers", ref ds, ref sErr, false, "SELECT CUSTOMER_CODE, NAME FROM CUSTOMER_MSTR ORDER BY CUSTOMER_CODE");

        public int Get_Vendor(ref DataSet ds, ref string sErr) => Pick("Vendors", ref ds, ref sErr, false, "SELECT VENDOR_CODE, VENDOR_NAME FROM VENDOR_HDR_MST ORDER BY VENDOR_CODE");

        public int Get_OtherUnit(ref DataSet ds, ref string sErr) => Pick("Other units", ref ds, ref sErr, false, "SELECT OTHER_UNIT_CODE, OTHER_UNIT_NAME FROM OTHUNIT_HDR_MSTR ORDER BY OTHER_UNIT_CODE");

        public int Get_Discipline(ref DataSet ds, int iMode, ref string sErr) => Pick("Disciplines", ref ds, ref sErr, false, "SELECT DISPLN_CODE, DISPLN_NAME FROM DISCIPLINE_MSTR ORDER BY DISPLN_CODE");

        public int Get_OriginType(ref DataSet ds, ref string sErr) => Pick("Origin types", ref ds, ref sErr, false, "SELECT ID, CODE, DESCR FROM DOC_ORG_MSTR ORDER BY ID");

        public int Get_UOM(ref DataSet ds, ref string sErr) => Pick("Units of measure", ref ds, ref sErr, false, "SELECT UOM_CODE, UOM FROM UOM_MSTR ORDER BY UOM_CODE");

        public int Get_OrderType(ref DataSet ds, int iMode, ref string sErr) => Pick("Project types", ref ds, ref sErr, false, "SELECT ORDER_TYPE_ID, ORDER_TYPE_DESC FROM ORDER_TYPE_MSTR ORDER BY ORDER_TYPE_DESC");

        /// <summary>The association purposes (all rows, no choice: a lookup list).</summary>
        public int Get_AssocPurpose(ref DataSet ds, ref string sErr) => Db.Fill(oTools, ref ds, ref sErr, "SELECT * FROM ASSOCIATION_PURPOSE");

        /// <summary>Systems (structure) of a project, with their workflow team.</summary>
        public int Get_OrderStructure(ref int iOrderId, ref DataSet ds, ref string sErr, ref Tools oTools) => Pick("Project systems", ref ds, ref sErr, false,
            "SELECT OS.ORD_SYS_ID, OS.SYSTEM_ID, OS.SYSTEM_CODE, OS.DESCRIPTION, OS.WF_TEAM_ID, WT.WF_TEAM_NAME, OS.FILTER_TASK_RES_SYSTEM FROM ORDER_SYSTEM OS LEFT JOIN WF_TEAM_MST WT ON WT.WF_TEAM_ID = OS.WF_TEAM_ID WHERE OS.ORDER_ID = {0} ORDER BY OS.SYSTEM_CODE", iOrderId);

        /// <summary>Areas of a project, with their workflow team.</summary>
        public int Get_ProjectArea(int iOrderId, ref DataSet ds, ref string sErr, ref Tools oTools) => Pick("Project areas", ref ds, ref sErr, false,
            "SELECT OA.ORD_AREA_ID, OA.AREA_CODE, OA.AREA_DESCRIPTION, OA.WF_TEAM_ID, WT.WF_TEAM_NAME, OA.FILTER_TASK_RES_AREA FROM ORDER_AREA OA LEFT JOIN WF_TEAM_MST WT ON WT.WF_TEAM_ID = OA.WF_TEAM_ID WHERE OA.ORDER_ID = {0} ORDER BY OA.AREA_CODE", iOrderId);

        /// <summary>Projects (not enquiries) that have no WBS yet.</summary>
        public int Get_Order_UnAttached(ref DataSet ds, ref string sErr) => Pick("Projects", ref ds, ref sErr, false,
            "SELECT OM.ORDER_ID, OM.ORDER_NO, OM.ORDER_DESCRIPTION, OM.START_DATE, OM.END_DATE FROM ORDER_MASTER OM WHERE COALESCE(OM.PROJECT_ENQUIRY, 0) = 0 AND NOT EXISTS (SELECT 1 FROM WBS_HEADER WH WHERE WH.ORDER_ID = OM.ORDER_ID) ORDER BY OM.ORDER_NO");

        /// <summary>Enquiries that have no WBS yet.</summary>
        public int Get_Enquiry_UnAttached(ref DataSet ds, bool bAll, ref string sErr) => Pick("Enquiries", ref ds, ref sErr, false,
            "SELECT OM.ORDER_ID, OM.ORDER_NO, OM.ORDER_DESCRIPTION, OM.START_DATE, OM.END_DATE FROM ORDER_MASTER OM WHERE COALESCE(OM.PROJECT_ENQUIRY, 0) = 1 AND ({0} = 1 OR NOT EXISTS (SELECT 1 FROM WBS_HEADER WH WHERE WH.ORDER_ID = OM.ORDER_ID)) ORDER BY OM.ORDER_NO", bAll);

        /// <summary>Import templates (files of FILE_TYPE 20 in the vault) that no WBS uses.</summary>
        public int Get_NonMappedTemplates(ref DataSet ds, ref string sErr) => Pick("Templates", ref ds, ref sErr, false,
            "SELECT FILE_ID, ORIGINAL_F_NAME FROM FILE_INDEX WHERE FILE_TYPE = 20 ORDER BY ORIGINAL_F_NAME");

        /// <summary>Tasks to relate to the task (other tasks of its WBS).</summary>
        public int Get_Task(ref DataSet ds, int iRevNo, int iTaskId, ref string sErr, ref DataSet dsParams) => Pick("Tasks", ref ds, ref sErr, true,
            "SELECT WD.TASK_ID, WD.TASK_NAME, WD.WBS_CODE, WD.DOC_NO, WD.STATUS FROM WBS_DETAILS WD WHERE WD.WBS_ID = (SELECT WBS_ID FROM WBS_DETAILS WHERE TASK_ID = {0}) AND WD.TASK_ID <> {0} " +
            "AND NOT EXISTS (SELECT 1 FROM WBS_OBJECTS WO WHERE WO.TASK_ID = {0} AND WO.OBJECT_TYPE = 1 AND WO.OBJECT_ID = WD.TASK_ID) ORDER BY WD.SLNO", iTaskId);

        /// <summary>
        /// Lets the user tick WBSs (archived ones too when <paramref name="bShowArchived"/>); all WBSs come back with ICHK 1 on the ticked ones.
        /// <paramref name="sTables"/> gets the query used.
        /// </summary>
        public int Get_WBS(ref DataSet ds, bool bShowArchived, ref string sTables, ref string sErr)
        {
            sTables = Db.Sql(oTools, "SELECT WH.WBS_ID, WH.WBS_NAME, OM.ORDER_ID, OM.ORDER_NO, WH.WBS_REVNO FROM WBS_HEADER WH LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = WH.ORDER_ID " +
                "WHERE {0} = 1 OR COALESCE(WH.IS_ARCHIVED, 0) = 0 ORDER BY WH.WBS_NAME", bShowArchived);
            DataTable oDt = Db.Table(oTools, ref sErr, sTables);
            if (oDt == null) return -1;
            DataTable oPick = frmPick.Pick("WBS", oDt, true);
            oDt.Columns.Add("ICHK", typeof(int));
            HashSet<int> oChecked = new HashSet<int>(oPick == null ? new int[0] : oPick.AsEnumerable().Select(r => Db.Col(r, "WBS_ID")));
            foreach (DataRow r in oDt.Rows) r["ICHK"] = oChecked.Contains(Db.Col(r, "WBS_ID")) ? 1 : 0;
            ds = new DataSet();
            ds.Tables.Add(oDt.Copy());
            return 1;
        }

        /// <summary>Users to pick (the project's resources for a project's task, else all enabled users).</summary>
        public int Get_SelectUsers(int iTaskId, int iOrderId, Shared.Enumerators.ObjectType eType, bool bMultiple, ref DataSet ds, ref string sErr)
        {
            int iCount = Db.Int(oTools, 0, "SELECT COUNT(*) FROM ORDER_RES_GROUP WHERE ORDER_ID = {0}", iOrderId);
            if (iCount == 0) return Get_SelectUsers(ref ds, ref sErr, bMultiple, null);
            DataSet oDsPicked = null;
            if (Pick("Users", ref oDsPicked, ref sErr, true, "SELECT DISTINCT UM.LOGIN_NAME, UM.USER_NAME FROM USER_MSTR UM INNER JOIN ORDER_RES_GROUP RG ON UPPER(RG.LOGIN_NAME) = UPPER(UM.LOGIN_NAME) WHERE RG.ORDER_ID = {0} ORDER BY UM.LOGIN_NAME", iOrderId) != 1) return -1;
            AppendPicked(ref ds, oDsPicked.Tables[0]);
            return 1;
        }

        /// <summary>Users to pick from all enabled users (those already in <paramref name="ds"/>'s LOGIN_NAME are left out).</summary>
        public int Get_SelectUsers(ref DataSet ds, ref string sErr, bool bIncludeGroupUsers, object oFilter)
        {
            List<string> lstHave = Db.HasRows(ds) && ds.Tables[0].Columns.Contains("LOGIN_NAME") ? ds.Tables[0].AsEnumerable().Select(r => r["LOGIN_NAME"].ToString().ToUpperInvariant()).ToList() : new List<string>();
            DataSet oDsPicked = null;
            if (Pick("Users", ref oDsPicked, ref sErr, true, "SELECT LOGIN_NAME, USER_NAME FROM USER_MSTR WHERE COALESCE(USERDISABLED, 0) = 0 AND UPPER(LOGIN_NAME) NOT IN ({0}) ORDER BY LOGIN_NAME",
                lstHave.Count > 0 ? (object)lstHave : new[] { string.Empty }) != 1) return -1;
            AppendPicked(ref ds, oDsPicked.Tables[0]);
            return 1;
        }

        /// <summary>Adds the picked rows to the caller's list (kept with its columns; a new one when it has none) as added rows, ROW_STATUS 'A'.</summary>
        private static void AppendPicked(ref DataSet ds, DataTable oDtPicked)
        {
            if (ds == null) ds = new DataSet();
            if (ds.Tables.Count == 0) ds.Tables.Add(oDtPicked.Clone());
            DataTable oDt = ds.Tables[0];
            foreach (DataColumn oCol in oDtPicked.Columns) if (!oDt.Columns.Contains(oCol.ColumnName)) oDt.Columns.Add(oCol.ColumnName, oCol.DataType);
            if (!oDt.Columns.Contains("ROW_STATUS")) oDt.Columns.Add("ROW_STATUS", typeof(string));
            foreach (DataRow oPicked in oDtPicked.Rows)
            {
                DataRow oRow = oDt.NewRow();
                foreach (DataColumn oCol in oDtPicked.Columns) oRow[oCol.ColumnName] = oPicked[oCol];
                oRow["ROW_STATUS"] = "A";
                oDt.Rows.Add(oRow);
            }
        }

        /// <summary>User groups to pick.</summary>
        public int Get_SelectGroups(ref DataSet ds, ref string sErr) => Pick("User groups", ref ds, ref sErr, true, "SELECT GROUP_CODE, GROUP_DESC FROM USER_GROUP_MSTR ORDER BY GROUP_CODE");

        /// <summary>
        /// Lets the user pick a level (genealogy) of the object kind (any Objects enumeration; a kind without levels of its own lists all);
        /// <paramref name="iGenoKey"/>, <paramref name="sGenealogy"/> and <paramref name="dtGenealogy"/> get the choice. 1 when one was picked, 0 when not.
        /// </summary>
        public int Get_Genealogy(object eObject, bool bShowFolders, ref int iGenoKey, ref string sGenealogy, ref DataTable dtGenealogy, ref string sErr)
        {
            int iObject = Convert.ToInt32(eObject);
            DataTable oDt = Db.Table(oTools, ref sErr, "SELECT GENO_KEY, GENEALOGY_STRING, LEVEL_CODE, LEVEL_DESCRIPTION, LEVEL_NUMBER, PARENT_GENO_KEY, OBJECT FROM GENEALOGY " +
                "WHERE {1} = 1 OR OBJECT = {0} OR NOT EXISTS (SELECT 1 FROM GENEALOGY WHERE OBJECT = {0}) ORDER BY GENEALOGY_STRING", iObject, bShowAllGen);
            if (oDt == null) return -1;
            DataTable oPick = frmPick.Pick("Genealogy", oDt);
            if (oPick == null) return 0;
            iGenoKey = Db.Col(oPick.Rows[0], "GENO_KEY");
            sGenealogy = oPick.Rows[0]["GENEALOGY_STRING"].ToString();
            dtGenealogy = oPick;
            return 1;
        }

        /// <summary>As Get_Genealogy, without the genealogy string.</summary>
        public int Get_Genealogy(object eObject, ref int iGenoKey, ref DataTable dtGenealogy, ref string sErr, bool bShowFolders)
        {
            string sGenealogy = string.Empty;
            return Get_Genealogy(eObject, bShowFolders, ref iGenoKey, ref sGenealogy, ref dtGenealogy, ref sErr);
        }

        #endregion

        #region Recent searches

        /// <summary>File of the user's recent search texts of a module.</summary>
        private string CacheFile(SearhModule eModule)
        {
            string sFolder = Path.Combine(oTools.LocalUserAppDataPath, "Cache");
            Directory.CreateDirectory(sFolder);
            return Path.Combine(sFolder, "Search_" + eModule + ".txt");
        }

        /// <summary>The recent search texts of a module, newest first.</summary>
        public ArrayList Get_SearchValueFromCache(SearhModule eModule)
        {
            string sFile = CacheFile(eModule);
            return new ArrayList(File.Exists(sFile) ? File.ReadAllLines(sFile).Where(s => s.Length > 0).ToArray() : new string[0]);
        }

        /// <summary>Puts a search text on top of the module's recent list (at most 10 kept).</summary>
        public void Save_SearchValueToCache(string sValue, SearhModule eModule)
        {
            if (string.IsNullOrWhiteSpace(sValue)) return;
            List<string> lstValues = Get_SearchValueFromCache(eModule).Cast<string>().Where(s => !string.Equals(s, sValue, StringComparison.OrdinalIgnoreCase)).ToList();
            lstValues.Insert(0, sValue);
            File.WriteAllLines(CacheFile(eModule), lstValues.Take(10).ToArray());
        }

        /// <summary>Fills the search box's list with the module's recent search texts.</summary>
        public void FillSearchCombo(ToolStripComboBox cboSearch, SearhModule eModule)
        {
            cboSearch.Items.Clear();
            foreach (object o in Get_SearchValueFromCache(eModule)) cboSearch.Items.Add(o);
        }

        /// <summary>Remembers the search box's text and refills its list.</summary>
        public void SaveSearchCombo(ToolStripComboBox cboSearch, SearhModule eModule)
        {
            string sText = cboSearch.Text;
            Save_SearchValueToCache(sText, eModule);
            FillSearchCombo(cboSearch, eModule);
            cboSearch.Text = sText;
        }

        #endregion
    }

    /// <summary>Picks a task of a WBS by its WBS code; oDsWBS gets the choice (TASK_ID, WBS_CODE, TASK_NAME).</summary>
    public class frmSearchWBSCode : frmPick
    {
        /// <summary>The task picked (table 0), or null.</summary>
        public DataSet oDsWBS { get; private set; }

        public frmSearchWBSCode(ref Tools oTools, int iWbsId) : base("WBS codes", Tasks(oTools, iWbsId), false)
        {
            FormClosing += (s, e) =>
            {
                DataTable oPicked = Selected;
                if (DialogResult != DialogResult.OK || oPicked.Rows.Count == 0) return;
                oDsWBS = new DataSet();
                oDsWBS.Tables.Add(oPicked);
            };
        }

        private static DataTable Tasks(Tools oTools, int iWbsId)
        {
            string sErr = string.Empty;
            return Db.Table(oTools, ref sErr, "SELECT TASK_ID, WBS_CODE, TASK_NAME FROM WBS_DETAILS WHERE WBS_ID = {0} ORDER BY SLNO", iWbsId) ?? new DataTable();
        }
    }

    /// <summary>The search pane of the explorer.</summary>
    public class SearchExplorerUI
    {
        /// <summary>Areas of the search pane.</summary>
        public enum eArea { Criteria = 0, Results = 1 }

        /// <summary>How the pane is shown.</summary>
        public enum eDisplayMode { Docked = 0, Floating = 1 }
    }
}
