using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using Shared;
using ModuleKit;

namespace NumberGenerator
{
    /// <summary>
    /// Numbers from numbering templates (NUM_TEMPLATE: TMPL_ID, TMPL_DESC, ORDER_ID, PATTERN, NEXT_NO, NO_LENGTH). A pattern holds
    /// {FIELD} tokens filled from the map fields (FIELD_NAME, VALUE) and {SEQ}, the template's counter padded to NO_LENGTH.
    /// Generating reserves the number (NUM_GENERATED, ASSIGNED 0); the caller then commits it (ASSIGNED 1) or releases it.
    /// </summary>
    public class NumberGen
    {
        /// <summary>Object a number is for.</summary>
        public enum ObjectType { WBS = 0, Task = 1, VendorDoc = 2 }

        private Tools oTools;

        /// <summary>Creates the generator on the shared Tools.</summary>
        public NumberGen(ref Tools oTools)
        {
            this.oTools = oTools;
        }

        /// <summary>
        /// Generates <paramref name="iCount"/> numbers of the template and reserves them. <paramref name="dsResult"/>: table 0 the statements
        /// that commit a number (ID, SLNO, QUERY), table 1 the numbers (ID, PROJECT_ID, TEMPLATE_ID, GENERATED_NO, ASSIGNED), table 2 the
        /// statements that release it. 1 on success.
        /// </summary>
        public int Generate(int iTemplateId, string sSource, int iProjectId, int iCount, DataSet dsMapFields, object oReserved, ref DataSet dsResult, ref string sErr, ref int iUsedTemplateId, bool bPreview)
        {
            DataTable oTmpl = Db.Table(oTools, ref sErr, "SELECT TMPL_ID, PATTERN, NEXT_NO, NO_LENGTH FROM NUM_TEMPLATE WHERE TMPL_ID = {0}", iTemplateId);
            if (oTmpl == null) return -1;
            if (oTmpl.Rows.Count == 0) { sErr = "Numbering template " + iTemplateId + " not found."; return -1; }
            DataRow oT = oTmpl.Rows[0];
            DataTable oCommit = Queries("COMMIT"), oRelease = Queries("RELEASE");
            DataTable oNumbers = new DataTable("NUMBERS");
            oNumbers.Columns.Add("ID", typeof(int));
            oNumbers.Columns.Add("PROJECT_ID", typeof(int));
            oNumbers.Columns.Add("TEMPLATE_ID", typeof(int));
            oNumbers.Columns.Add("GENERATED_NO", typeof(string));
            oNumbers.Columns.Add("ASSIGNED", typeof(int));
            Dictionary<string, string> oFields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (Db.HasRows(dsMapFields) && dsMapFields.Tables[0].Columns.Contains("FIELD_NAME"))
            {
                foreach (DataRow r in dsMapFields.Tables[0].Rows) oFields[r["FIELD_NAME"].ToString()] = Db.Str(r, "VALUE");
            }
            string sPattern = Db.Str(oT, "PATTERN");
            if (sPattern.Length == 0) sPattern = "{SEQ}";
            for (int i = 0; i < Math.Max(1, iCount); i++)
            {
                int iSeq = Db.Int(oTools, 1, "UPDATE NUM_TEMPLATE SET NEXT_NO = COALESCE(NEXT_NO, 1) + 1 WHERE TMPL_ID = {0} RETURNING NEXT_NO - 1", iTemplateId);
                string sNo = Regex.Replace(sPattern, @"\{(\w+)\}", m => m.Groups[1].Value.Equals("SEQ", StringComparison.OrdinalIgnoreCase)
                    ? iSeq.ToString(CultureInfo.InvariantCulture).PadLeft(Math.Max(1, Db.Col(oT, "NO_LENGTH", 1)), '0')
                    : (oFields.TryGetValue(m.Groups[1].Value, out string v) ? v : string.Empty));
                if (Db.Run(oTools, ref sErr, "INSERT INTO NUM_GENERATED (TEMPLATE_ID, PROJECT_ID, GENERATED_NO, ASSIGNED, CREATED_BY, CREATED_ON) VALUES ({0}, {1}, {2}, 0, {3}, {4})",
                    iTemplateId, iProjectId, sNo, oTools.LoginName, Db.Now(oTools)) != 1) return -1;
                int iId = i + 1;
                oNumbers.Rows.Add(iId, iProjectId, iTemplateId, sNo, 0);
                oCommit.Rows.Add(iId, 1, Db.Sql(oTools, "UPDATE NUM_GENERATED SET ASSIGNED = 1 WHERE TEMPLATE_ID = {0} AND GENERATED_NO = {1}", iTemplateId, sNo));
                oRelease.Rows.Add(iId, 1, Db.Sql(oTools, "UPDATE NUM_GENERATED SET ASSIGNED = -1 WHERE TEMPLATE_ID = {0} AND GENERATED_NO = {1} AND ASSIGNED = 0", iTemplateId, sNo));
            }
            dsResult = new DataSet();
            dsResult.Tables.Add(oCommit);
            dsResult.Tables.Add(oNumbers);
            dsResult.Tables.Add(oRelease);
            iUsedTemplateId = iTemplateId;
            return 1;
        }

        private static DataTable Queries(string sName)
        {
            DataTable oDt = new DataTable(sName);
            oDt.Columns.Add("ID", typeof(int));
            oDt.Columns.Add("SLNO", typeof(int));
            oDt.Columns.Add("QUERY", typeof(string));
            return oDt;
        }

        /// <summary>Runs the commit or release statements (QUERY column) of the tables of <paramref name="dsQueries"/>.</summary>
        public int Update_Status(DataSet dsQueries)
        {
            List<string> lstSql = new List<string>();
            if (dsQueries != null)
            {
                foreach (DataTable oDt in dsQueries.Tables)
                {
                    if (!oDt.Columns.Contains("QUERY")) continue;
                    foreach (DataRow r in oDt.Select("", oDt.Columns.Contains("SLNO") ? "SLNO" : "")) if (Db.Str(r, "QUERY").Length > 0) lstSql.Add(Db.Str(r, "QUERY"));
                }
            }
            if (lstSql.Count == 0) return 1;
            string sErr = string.Empty;
            return Db.Exec(oTools, ref sErr, lstSql.ToArray());
        }

        /// <summary>Records the object a generated number was given to.</summary>
        public int Update_ObjectInfo(int iTemplateId, string sNumber, int iObjectId, Shared.NucleusEnumerators.Nucleus_Objects eObject)
        {
            string sErr = string.Empty;
            return Db.Run(oTools, ref sErr, "UPDATE NUM_GENERATED SET OBJECT_TYPE = {2}, OBJECT_ID = {3}, ASSIGNED = 1 WHERE TEMPLATE_ID = {0} AND GENERATED_NO = {1}",
                iTemplateId, sNumber, (int)eObject, iObjectId) == 1 ? (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS : -1;
        }

        /// <summary>Marks a number the object no longer uses as deleted (ASSIGNED 2).</summary>
        public int UpdateDeletedStatusOfGeneratedNumber(ObjectType eObject, string sNumber, int iTemplateId, int iObjectId, ref string sErr)
        {
            return Db.Run(oTools, ref sErr, "UPDATE NUM_GENERATED SET ASSIGNED = 2 WHERE GENERATED_NO = {0} AND (OBJECT_ID = {1} OR OBJECT_ID IS NULL) AND ({2} <= 0 OR TEMPLATE_ID = {2})",
                sNumber, iObjectId, iTemplateId) == 1 ? (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS : -1;
        }
    }
}
