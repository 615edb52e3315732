using System.Data;

namespace Shared
{
    /// <summary>
    /// The out-parameter shapes of Tools' calls. C# cannot overload on ref against out, so these are extension
    /// methods beside the ref-shaped instance methods; each hands on to the instance method.
    /// </summary>
    public static class ToolsOutExtensions
    {
        /// <summary>GetData with out DataSet and out message.</summary>
        public static int GetData(this Tools oTools, object oDataBaseType, object oSql, out DataSet roDs, out string rsErr)
        {
            roDs = null;
            rsErr = string.Empty;
            return oTools.GetData(oDataBaseType, oSql, ref roDs, ref rsErr);
        }

        /// <summary>GetDate with out parameters.</summary>
        public static int GetDate(this Tools oTools, out string rsDate, out string rsErr)
        {
            rsDate = string.Empty;
            rsErr = string.Empty;
            return oTools.GetDate(ref rsDate, ref rsErr);
        }

        /// <summary>GetFieldValue (field, table, where) with out parameters.</summary>
        public static Enumerators.ReturnCodes GetFieldValue(this Tools oTools, string sField, string sTable, string sWhere, out int riValue, out string rsErr)
        {
            riValue = 0;
            rsErr = string.Empty;
            return oTools.GetFieldValue(sField, sTable, sWhere, ref riValue, ref rsErr);
        }

        /// <summary>WriteLog with an out message.</summary>
        public static int WriteLog(this Tools oTools, object eOperation, object eObject, int iObjectID, int iRevNo, int iGenoKey, string sMessage, out string rsErr)
        {
            rsErr = string.Empty;
            return oTools.WriteLog(eOperation, eObject, iObjectID, iRevNo, iGenoKey, sMessage, ref rsErr);
        }
    }

    /// <summary>GetData with an out DataSet and a ref message (a class of its own: see ToolsOutExtensions).</summary>
    public static class ToolsOutDataSetExtensions
    {
        /// <summary>GetData with out DataSet and ref message.</summary>
        public static int GetData(this Tools oTools, object oDataBaseType, object oSql, out DataSet roDs, ref string rsErr)
        {
            roDs = null;
            return oTools.GetData(oDataBaseType, oSql, ref roDs, ref rsErr);
        }
    }

    /// <summary>GetData with a ref DataSet and an out message (a class of its own: see ToolsOutExtensions).</summary>
    public static class ToolsOutMessageExtensions
    {
        /// <summary>GetData with ref DataSet and out message.</summary>
        public static int GetData(this Tools oTools, object oDataBaseType, object oSql, ref DataSet roDs, out string rsErr)
        {
            rsErr = string.Empty;
            return oTools.GetData(oDataBaseType, oSql, ref roDs, ref rsErr);
        }
    }
}
