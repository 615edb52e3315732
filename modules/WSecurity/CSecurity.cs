// The product's security module (WSecurity). Sign-in is not rebuilt: the rights of a login come from the
// user and group tables (USER_MSTR, USERS_IN_GROUP), the class rights of its groups (SECURITY_GROUP_RIGHTS),
// the object lists of the WBS module (WBS_USERS, WBS_TASK_USERS, ORDER_RES_GROUP) and the genealogy
// denials (GENO_SECURITY), read through Shared.Tools.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using NE = global::Shared.NucleusEnumerators;

namespace WSecurity
{
    /// <summary>
    /// Answers whether a login holds a right on an object, a class of objects or a genealogy node.
    /// </summary>
    public class CSecurity
    {
        #region Rights

        /// <summary>
        /// A set of rights (bit mask). The six access types and full control are the basic bits; every
        /// other right has a bit of its own, and the spellings of one right share its bit. Masks combine with +.
        /// </summary>
        public struct SecurityAccess
        {
            private readonly long lValue;
            private SecurityAccess(long lRights) { lValue = lRights; }

            public const long View = 1L, VIEW = View, ACCESS_VIEW = View, READ_ACCESS = View, ViewAccessType = View;
            public const long Modify = 1L << 1, MODIFY = Modify, Update = Modify, UPDATE_ACCESS = Modify, Edit = Modify,
                EDIT = Modify, E_Edit = Modify, sa_Edit = Modify, Write = Modify, WRITE = Modify, Change = Modify,
                ModifyAccessType = Modify, Normal = Modify;
            public const long Create = 1L << 2, A_Add = Create, InsertAccessType = Create;
            public const long DELETE = 1L << 3, D_Delete = DELETE, DeleteAccessType = DELETE;
            public const long CommentAccessType = 1L << 4;
            public const long PrintAccessType = 1L << 5;
            public const long Full = 1L << 6, FULLCONTROL = Full, ALL_ACCESS = Full;
            public const long Export = 1L << 7, Approve = 1L << 8, Reserve = 1L << 9, EditSpectorReport = 1L << 10,
                EditDocumentComments = 1L << 11, Add_Reference_Document = 1L << 12, Edit_Reference_Document = 1L << 13,
                Checkin = 1L << 14, AddNative = 1L << 15, AddRelatedfile = 1L << 16, AddPdf = 1L << 17,
                AddThumbnail = 1L << 18, AddCommentsList = 1L << 19, AddSpecterXML = 1L << 20, GENO = 1L << 21,
                EDITPROCESS = 1L << 22, REPLACE = 1L << 23, ValidateCustomer = 1L << 24,
                Change_Workspace_Customer_Status = 1L << 25, RegretTask = 1L << 26, RTM_Work_return_to_Doc_owner = 1L << 27,
                SendWorkflow = 1L << 28, eComplete = 1L << 29, WRITEONWBS = 1L << 30, ViewNonEngAccessType = 1L << 31,
                Adopt_Existing = 1L << 32, Selection = 1L << 33, ExportFullcontrol = 1L << 34;
            /// <summary>Rights that only read; object lists (WBS users, task users, project resources) do not limit them.</summary>
            public const long ReadRights = View | PrintAccessType | Selection | ViewNonEngAccessType;
            /// <summary>Every right.</summary>
            public const long AllRights = -1L;

            public static implicit operator long(SecurityAccess eAccess) { return eAccess.lValue; }
            public static implicit operator SecurityAccess(long lRights) { return new SecurityAccess(lRights); }
            public static explicit operator SecurityAccess(global::Shared.Enumerators.Security eRight) { return new SecurityAccess((long)eRight); }
            public static explicit operator SecurityAccess(SecurityRightConstants eRight) { return new SecurityAccess((long)eRight); }

            /// <summary>The name of the right (first spelling), else the number.</summary>
            public override string ToString()
            {
                long l = lValue;
                FieldInfo oField = typeof(SecurityAccess).GetFields(BindingFlags.Public | BindingFlags.Static)
                    .FirstOrDefault(f => f.IsLiteral && (long)f.GetRawConstantValue() == l);
                return oField != null ? oField.Name : l.ToString();
            }
        }

        /// <summary>Rights named by a constant of the old interface.</summary>
        public enum SecurityRightConstants : long { Task_Edit_Permission = SecurityAccess.Modify }

        /// <summary>OBJECT_PERMISSION of a row checked by the set overloads.</summary>
        public enum objClass_HasRights { NoRights = 0, HasRights = 1 }

        #endregion

        #region Declarations

        /// <summary>What is known of a login.</summary>
        internal sealed class UserRights
        {
            public string sLogin;
            public bool bExists, bDisabled, bAdmin;
            public List<int> lstGroups = new List<int>();
            public Dictionary<int, long> oClassRights = new Dictionary<int, long>();
            public Dictionary<int, long> oGenoDeny;
        }

        private readonly global::Shared.Tools oTools;
        private readonly Dictionary<string, UserRights> oUsers = new Dictionary<string, UserRights>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<int, int> oGenoParents = new Dictionary<int, int>();

        /// <summary>Creates the security object on the session's Tools.</summary>
        public CSecurity(ref global::Shared.Tools roTools)
        {
            oTools = roTools;
        }

        #endregion

        #region Checks of one object

        /// <summary>
        /// True when sLogin holds eAccess on object iObjectId of kind eObject (iObjectId &lt;= 0: on the
        /// class). Otherwise false with the reason in rsErr.
        /// </summary>
        public bool SM_CheckSecurity(NE.Nucleus_Objects eObject, int iObjectId, string sLogin, SecurityAccess eAccess, ref string rsErr)
        {
            try
            {
                UserRights oUser = GetUser(sLogin);
                string sReason = Check(oUser, eObject, iObjectId, eAccess);
                if (sReason == null) return true;
                rsErr = sReason;
                return false;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return false;
            }
        }

        /// <summary>SM_CheckSecurity with the reason as an out parameter.</summary>
        public bool SM_CheckSecurity(NE.Nucleus_Objects eObject, int iObjectId, string sLogin, SecurityAccess eAccess, out string rsErr, bool bOutErr = true)
        {
            rsErr = string.Empty;
            return SM_CheckSecurity(eObject, iObjectId, sLogin, eAccess, ref rsErr);
        }

        /// <summary>SM_CheckSecurity with the object kind as its number.</summary>
        public bool SM_CheckSecurity(int iObjectType, int iObjectId, string sLogin, SecurityAccess eAccess, ref string rsErr)
        {
            return SM_CheckSecurity((NE.Nucleus_Objects)iObjectType, iObjectId, sLogin, eAccess, ref rsErr);
        }

        /// <summary>
        /// True when sLogin holds eAccess on genealogy node iGenoKey for objects of kind eObject: the class
        /// right, and no denial for a group of the login on the node or a node above it.
        /// </summary>
        public bool SM_CheckGenealogySecurity(NE.Nucleus_Objects eObject, int iGenoKey, string sLogin, SecurityAccess eAccess, ref string rsErr)
        {
            try
            {
                UserRights oUser = GetUser(sLogin);
                string sReason = Check(oUser, eObject, -1, eAccess) ?? CheckGeno(oUser, iGenoKey, eAccess);
                if (sReason == null) return true;
                rsErr = sReason;
                return false;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return false;
            }
        }

        #endregion

        #region Checks of a set of objects

        /// <summary>
        /// Checks every row of roDs.Tables[0] (object id in OBJECT_ID). Each row gets OBJECT_PERMISSION
        /// (objClass_HasRights), SEC_MESSAGE (the reason when denied) and USER_IN_ACTIVE (1 when the login
        /// is in the active workflow stage of the task). True when every row has the right.
        /// </summary>
        public bool SM_CheckSecurity(NE.Nucleus_Objects eObject, ref DataSet roDs, string sLogin, SecurityAccess eAccess)
        {
            return CheckRows(roDs, "OBJECT_ID", sLogin, (oUser, iId) => Check(oUser, eObject, iId, eAccess), IsTask(eObject));
        }

        /// <summary>As the set SM_CheckSecurity, for genealogy nodes (GENO_KEY of each row).</summary>
        public bool SM_CheckGenealogySecurity(NE.Nucleus_Objects eObject, ref DataSet roDs, string sLogin, SecurityAccess eAccess)
        {
            return CheckRows(roDs, "GENO_KEY", sLogin, (oUser, iKey) => Check(oUser, eObject, -1, eAccess) ?? CheckGeno(oUser, iKey, eAccess), false);
        }

        private bool CheckRows(DataSet oDs, string sIdColumn, string sLogin, Func<UserRights, int, string> fCheck, bool bTasks)
        {
            if (oDs == null || oDs.Tables.Count == 0 || !oDs.Tables[0].Columns.Contains(sIdColumn)) return false;
            DataTable oDt = oDs.Tables[0];
            if (!oDt.Columns.Contains("OBJECT_PERMISSION")) oDt.Columns.Add("OBJECT_PERMISSION", typeof(int));
            if (!oDt.Columns.Contains("SEC_MESSAGE")) oDt.Columns.Add("SEC_MESSAGE", typeof(string));
            if (!oDt.Columns.Contains("USER_IN_ACTIVE")) oDt.Columns.Add("USER_IN_ACTIVE", typeof(int));
            bool bAll = true;
            UserRights oUser;
            try
            {
                oUser = GetUser(sLogin);
            }
            catch (Exception ex)
            {
                foreach (DataRow oRow in oDt.Rows)
                {
                    oRow["OBJECT_PERMISSION"] = (int)objClass_HasRights.NoRights;
                    oRow["SEC_MESSAGE"] = ex.Message;
                }
                return false;
            }
            global::Shared.Tools oSessionTools = oTools;
            Workflow.cWorkFlow oWorkFlow = bTasks ? new Workflow.cWorkFlow(ref oSessionTools) : null;
            foreach (DataRow oRow in oDt.Rows)
            {
                if (oRow.RowState == DataRowState.Deleted) continue;
                int.TryParse(Convert.ToString(oRow[sIdColumn]), out int iId);
                string sReason;
                try
                {
                    sReason = fCheck(oUser, iId);
                }
                catch (Exception ex)
                {
                    sReason = ex.Message;
                }
                oRow["OBJECT_PERMISSION"] = (int)(sReason == null ? objClass_HasRights.HasRights : objClass_HasRights.NoRights);
                oRow["SEC_MESSAGE"] = sReason ?? string.Empty;
                bool bInStage = false;
                string sErr = string.Empty;
                if (oWorkFlow != null && iId > 0 && oWorkFlow.CurrUsrInActStage(iId, "TSK", ref bInStage, ref sErr) != 1) bInStage = false;
                oRow["USER_IN_ACTIVE"] = bInStage ? 1 : 0;
                bAll &= sReason == null;
            }
            return bAll;
        }

        #endregion

        #region Rules

        /// <summary>Null when oUser holds lAccess on the object, else the reason.</summary>
        internal string Check(UserRights oUser, NE.Nucleus_Objects eObject, int iObjectId, long lAccess)
        {
            if (!oUser.bExists) return "The user is not known.";
            if (oUser.bDisabled) return "The user is disabled.";
            if (oUser.bAdmin) return null;
            // Callers pass None with document ids (associated and reference documents).
            if (eObject == NE.Nucleus_Objects.None) eObject = NE.Nucleus_Objects.Document;
            long lGranted = (oUser.oClassRights.TryGetValue((int)eObject, out long l) ? l : 0L)
                | (oUser.oClassRights.TryGetValue(-1, out long lAny) ? lAny : 0L);
            if ((lGranted & lAccess) == 0)
                return "You do not have " + (SecurityAccess)lAccess + " permission on " + NameOf(eObject) + ". Please contact your Administrator.";
            if (iObjectId <= 0 || (lAccess & ~SecurityAccess.ReadRights) == 0) return null;

            if (IsTask(eObject))
            {
                DataTable oDt = Query("SELECT LOGIN_NAME, 1 AS ALLOWED FROM WBS_TASK_USERS WHERE TASK_ID = {0}", iObjectId);
                if (!Listed(oDt, oUser.sLogin)) return "Task level permission specified. You do not have enough permission.";
                oDt = Query("SELECT WU.LOGIN_NAME, WU.WBS_PERMISSION AS ALLOWED FROM WBS_USERS WU INNER JOIN WBS_DETAILS WD ON WD.WBS_ID = WU.WBS_ID WHERE WD.TASK_ID = {0}", iObjectId);
                if (!Listed(oDt, oUser.sLogin)) return "You do not have edit permission on the WBS of this task.";
            }
            else if (eObject == NE.Nucleus_Objects.WBS)
            {
                DataTable oDt = Query("SELECT LOGIN_NAME, WBS_PERMISSION AS ALLOWED FROM WBS_USERS WHERE WBS_ID = {0}", iObjectId);
                if (!Listed(oDt, oUser.sLogin)) return "You do not have edit permission on this WBS.";
            }
            else if (eObject == NE.Nucleus_Objects.Project)
            {
                DataTable oDt = Query("SELECT LOGIN_NAME, 1 AS ALLOWED FROM ORDER_RES_GROUP WHERE ORDER_ID = {0}", iObjectId);
                if (!Listed(oDt, oUser.sLogin)) return "You are not a resource of this project.";
            }
            return null;
        }

        /// <summary>Null when no group of oUser is denied lAccess on node iGenoKey or a node above it.</summary>
        private string CheckGeno(UserRights oUser, int iGenoKey, long lAccess)
        {
            if (oUser.bAdmin || iGenoKey <= 0) return null;
            if (oUser.oGenoDeny == null)
            {
                oUser.oGenoDeny = new Dictionary<int, long>();
                if (oUser.lstGroups.Count > 0)
                    foreach (DataRow oRow in Query("SELECT GENO_KEY, DENY_RIGHTS FROM GENO_SECURITY WHERE GROUP_CODE IN ({0})", oUser.lstGroups).Rows)
                    {
                        int iKey = Convert.ToInt32(oRow[0]);
                        oUser.oGenoDeny[iKey] = (oUser.oGenoDeny.TryGetValue(iKey, out long l) ? l : 0L) | Convert.ToInt64(oRow[1]);
                    }
            }
            if (oUser.oGenoDeny.Count == 0) return null;
            var oSeen = new HashSet<int>();
            for (int iKey = iGenoKey; iKey > 0 && oSeen.Add(iKey); iKey = Parent(iKey))
                if (oUser.oGenoDeny.TryGetValue(iKey, out long lDeny) && (lDeny & lAccess) != 0)
                    return "You do not have " + (SecurityAccess)lAccess + " permission on this genealogy. Please contact your Administrator.";
            return null;
        }

        private int Parent(int iGenoKey)
        {
            if (!oGenoParents.TryGetValue(iGenoKey, out int iParent))
            {
                DataTable oDt = Query("SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE GENO_KEY = {0}", iGenoKey);
                iParent = oDt.Rows.Count > 0 && oDt.Rows[0][0] != DBNull.Value ? Convert.ToInt32(oDt.Rows[0][0]) : -1;
                oGenoParents[iGenoKey] = iParent;
            }
            return iParent;
        }

        /// <summary>A list of logins (LOGIN_NAME, ALLOWED) restricts only when it has rows; the login must then be in it with ALLOWED 1.</summary>
        private static bool Listed(DataTable oDt, string sLogin)
        {
            if (oDt.Rows.Count == 0) return true;
            return oDt.Rows.Cast<DataRow>().Any(r => string.Equals(Convert.ToString(r[0]).Trim(), sLogin.Trim(), StringComparison.OrdinalIgnoreCase)
                && r[1] != DBNull.Value && Convert.ToInt32(r[1]) == 1);
        }

        /// <summary>The first declared name of an object kind (its spellings share one number).</summary>
        private static string NameOf(NE.Nucleus_Objects eObject)
        {
            FieldInfo oField = typeof(NE.Nucleus_Objects).GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(f => (NE.Nucleus_Objects)f.GetValue(null) == eObject);
            return oField != null ? oField.Name : eObject.ToString();
        }

        internal static bool IsTask(NE.Nucleus_Objects eObject)
        {
            return eObject == NE.Nucleus_Objects.Task;
        }

        #endregion

        #region Data

        /// <summary>The login with its groups and class rights (read once per CSecurity).</summary>
        internal UserRights GetUser(string sLogin)
        {
            sLogin = (sLogin ?? string.Empty).Trim();
            if (oUsers.TryGetValue(sLogin, out UserRights oUser)) return oUser;
            string sErr = string.Empty;
            DataSet oDs = ModuleKit.Db.Set(oTools, ref sErr,
                ModuleKit.Db.Sql(oTools, "SELECT LOGIN_NAME, USERDISABLED FROM USER_MSTR WHERE UPPER(LOGIN_NAME) = UPPER({0})", sLogin),
                ModuleKit.Db.Sql(oTools, "SELECT GROUP_CODE FROM USERS_IN_GROUP WHERE UPPER(LOGIN_NAME) = UPPER({0})", sLogin),
                ModuleKit.Db.Sql(oTools, "SELECT R.OBJECT_TYPE, R.RIGHTS FROM SECURITY_GROUP_RIGHTS R INNER JOIN USERS_IN_GROUP UG"
                    + " ON UG.GROUP_CODE = R.GROUP_CODE WHERE UPPER(UG.LOGIN_NAME) = UPPER({0})", sLogin));
            if (oDs == null || oDs.Tables.Count < 3) throw new Exception(sErr);
            oUser = new UserRights { sLogin = sLogin };
            oUser.bExists = oDs.Tables[0].Rows.Count > 0;
            oUser.bDisabled = oUser.bExists && oDs.Tables[0].Rows[0][1] != DBNull.Value && Convert.ToInt32(oDs.Tables[0].Rows[0][1]) != 0;
            oUser.lstGroups = oDs.Tables[1].Rows.Cast<DataRow>().Where(r => r[0] != DBNull.Value).Select(r => Convert.ToInt32(r[0])).Distinct().ToList();
            foreach (DataRow oRow in oDs.Tables[2].Rows)
            {
                int iType = Convert.ToInt32(oRow[0]);
                oUser.oClassRights[iType] = (oUser.oClassRights.TryGetValue(iType, out long l) ? l : 0L) | Convert.ToInt64(oRow[1]);
            }
            oUser.bAdmin = oUser.bExists && !oUser.bDisabled && oUser.oClassRights.TryGetValue(-1, out long lAll)
                && (lAll & SecurityAccess.Full) != 0;
            oUsers[sLogin] = oUser;
            return oUser;
        }

        /// <summary>One SELECT with parameters ({0}, ...) through the session's Tools.</summary>
        private DataTable Query(string sFormat, params object[] aValues)
        {
            string sErr = string.Empty;
            DataTable oDt = ModuleKit.Db.Table(oTools, ref sErr, sFormat, aValues);
            if (oDt == null) throw new Exception(sErr);
            return oDt;
        }

        #endregion
    }
}

namespace WSecurity.BusinessComponent { }
namespace WSecurity.SecurityMgr { }
namespace WSecurity.Shared { }
