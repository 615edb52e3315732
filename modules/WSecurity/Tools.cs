// Security tools of the WSecurity module: the administrator right and the genealogies a login may not edit.
using System;
using System.Data;
using System.Linq;

namespace WSecurity
{
    /// <summary>Security helpers of a session (named Tools in the product; Shared.Tools is the session itself).</summary>
    public class Tools
    {
        private readonly CSecurity oSecurity;

        /// <summary>Creates the helpers on the session's Tools.</summary>
        public Tools(ref global::Shared.Tools roTools)
        {
            oSecurity = new CSecurity(ref roTools);
        }

        /// <summary>
        /// 1 when sLogin is an administrator (a group of the login holds full control on every object
        /// in SECURITY_GROUP_RIGHTS), 0 when not, -1 with the message in rsErr on failure.
        /// </summary>
        public int GetAdminAccess(string sLogin, ref string rsErr)
        {
            try
            {
                return oSecurity.GetUser(sLogin).bAdmin ? 1 : 0;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Fills roDs with one table (GENO_KEY, SEC_MESSAGE) of the genealogy keys in sGenoKeys (comma
        /// list) on which sLogin is denied eAccess. Returns 1, or -1 with the message in rsErr.
        /// </summary>
        public int GetTaskEditDenyGenealogy(string sLogin, string sGenoKeys, CSecurity.SecurityAccess eAccess, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                var oDt = new DataTable("DENY_GENEALOGY");
                oDt.Columns.Add("GENO_KEY", typeof(int));
                foreach (string sKey in (sGenoKeys ?? string.Empty).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).Distinct())
                    oDt.Rows.Add(Convert.ToInt32(sKey));
                var oDs = new DataSet();
                oDs.Tables.Add(oDt);
                oSecurity.SM_CheckGenealogySecurity(global::Shared.NucleusEnumerators.Nucleus_Objects.Task, ref oDs, sLogin, eAccess);
                DataTable oDenied = oDt.Clone();
                foreach (DataRow oRow in oDt.Select("OBJECT_PERMISSION = " + (int)CSecurity.objClass_HasRights.NoRights)) oDenied.ImportRow(oRow);
                oDenied.Columns.Remove("OBJECT_PERMISSION");
                oDenied.Columns.Remove("USER_IN_ACTIVE");
                roDs = new DataSet();
                roDs.Tables.Add(oDenied);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }
    }
}
