using System;
using System.Collections;
using System.Data;
using System.Globalization;
using Shared;

namespace ModuleKit
{
    /// <summary>
    /// The data calls the product's modules make through <see cref="Tools"/>. SQL text takes its values as
    /// parameters ({0}, {1}, ...), which are written into the statement as typed literals by <see cref="Lit"/>.
    /// </summary>
    internal static class Db
    {
        #region Literals

        /// <summary>Writes one parameter value as a SQL literal: numbers invariant, text quoted, dates ISO, lists comma separated.</summary>
        internal static string Lit(Tools oTools, object oValue)
        {
            if (oValue == null || oValue is DBNull) return "NULL";
            if (oValue is string s) return "'" + oTools.CompileSQL(s) + "'";
            if (oValue is bool b) return b ? "1" : "0";
            if (oValue is DateTime dt) return "'" + dt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            if (oValue is Enum) return Convert.ToInt64(oValue, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            if (oValue is IFormattable f && !(oValue is IEnumerable)) return f.ToString(null, CultureInfo.InvariantCulture);
            if (oValue is IEnumerable e)
            {
                var sb = new System.Text.StringBuilder();
                foreach (object o in e) sb.Append(sb.Length > 0 ? "," : "").Append(Lit(oTools, o));
                return sb.Length > 0 ? sb.ToString() : "NULL";
            }
            return "'" + oTools.CompileSQL(oValue.ToString()) + "'";
        }

        /// <summary>Fills the parameters of <paramref name="sFormat"/> with the given values.</summary>
        internal static string Sql(Tools oTools, string sFormat, params object[] aValues)
        {
            if (aValues == null || aValues.Length == 0) return sFormat;
            object[] aLit = new object[aValues.Length];
            for (int i = 0; i < aValues.Length; i++) aLit[i] = Lit(oTools, aValues[i]);
            return string.Format(CultureInfo.InvariantCulture, sFormat, aLit);
        }

        #endregion

        #region Reading

        /// <summary>Runs one or more SELECTs; one table per statement. Returns null (and the message) on failure.</summary>
        internal static DataSet Set(Tools oTools, ref string rsErr, params string[] saSql)
        {
            string[] saGet = new string[saSql.Length];
            for (int i = 0; i < saSql.Length; i++) saGet[i] = "*," + saSql[i];
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            if (oTools.GetData(oTools.Native, saGet, ref oDs, ref sErr) != 1)
            {
                rsErr = sErr;
                return null;
            }
            return oDs ?? new DataSet();
        }

        /// <summary>Runs one SELECT with parameters and returns its table, or null on failure.</summary>
        internal static DataTable Table(Tools oTools, ref string rsErr, string sFormat, params object[] aValues)
        {
            DataSet oDs = Set(oTools, ref rsErr, Sql(oTools, sFormat, aValues));
            if (oDs == null) return null;
            return oDs.Tables.Count > 0 ? oDs.Tables[0] : new DataTable();
        }

        /// <summary>Runs one SELECT and hands its table back in a DataSet of its own (the shape most callers take).</summary>
        internal static int Fill(Tools oTools, ref DataSet roDs, ref string rsErr, string sFormat, params object[] aValues)
        {
            DataTable oDt = Table(oTools, ref rsErr, sFormat, aValues);
            if (oDt == null) return -1;
            DataSet oDs = new DataSet();
            oDs.Tables.Add(oDt.Copy());
            roDs = oDs;
            return 1;
        }

        /// <summary>First column of the first row, or null when there is no row (or on failure).</summary>
        internal static object Scalar(Tools oTools, ref string rsErr, string sFormat, params object[] aValues)
        {
            DataTable oDt = Table(oTools, ref rsErr, sFormat, aValues);
            if (oDt == null || oDt.Rows.Count == 0 || oDt.Columns.Count == 0 || oDt.Rows[0][0] is DBNull) return null;
            return oDt.Rows[0][0];
        }

        /// <summary>Integer form of <see cref="Scalar"/>; <paramref name="iDefault"/> when there is no value.</summary>
        internal static int Int(Tools oTools, int iDefault, string sFormat, params object[] aValues)
        {
            string sErr = string.Empty;
            object o = Scalar(oTools, ref sErr, sFormat, aValues);
            return o == null ? iDefault : ToInt(o, iDefault);
        }

        #endregion

        #region Writing

        /// <summary>Runs the statements (already filled with their parameters). 1 on success, -1 with the message otherwise.</summary>
        internal static int Exec(Tools oTools, ref string rsErr, params string[] saSql)
        {
            string[] saOut = new string[saSql.Length];
            string sErr = string.Empty;
            if (oTools.ExecuteSQL(oTools.Native, saSql, ref saOut, ref sErr) < 1)
            {
                rsErr = sErr;
                return -1;
            }
            return 1;
        }

        /// <summary>Runs one statement with parameters.</summary>
        internal static int Run(Tools oTools, ref string rsErr, string sFormat, params object[] aValues)
        {
            return Exec(oTools, ref rsErr, Sql(oTools, sFormat, aValues));
        }

        /// <summary>Next id from the one-row counter table WBS_COUNTERS (the counters the gateway uses too) (column <paramref name="sCounter"/>); -1 on failure.</summary>
        internal static int NextId(Tools oTools, string sCounter, ref string rsErr)
        {
            int iId = -1;
            string sErr = string.Empty;
            if (oTools.GetNextID(sCounter, "WBS_COUNTERS", ref iId, ref sErr) < 1 || iId < 0)
            {
                rsErr = sErr.Length > 0 ? sErr : "No id from WBS_COUNTERS." + sCounter;
                return -1;
            }
            return iId;
        }

        /// <summary>The server's date and time (the local clock if the server gives none).</summary>
        internal static DateTime Now(Tools oTools)
        {
            string sDate = string.Empty, sErr = string.Empty;
            DateTime dt;
            if (oTools.GetDate(ref sDate, ref sErr) == 1 && DateTime.TryParse(sDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt)) return dt;
            return DateTime.Now;
        }

        #endregion

        #region Values

        /// <summary>Integer value of a cell or object, <paramref name="iDefault"/> when empty or not a number.</summary>
        internal static int ToInt(object o, int iDefault = -1)
        {
            if (o == null || o is DBNull) return iDefault;
            decimal d;
            return decimal.TryParse(o.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? (int)d : iDefault;
        }

        /// <summary>Integer value of a column of a row, <paramref name="iDefault"/> when the column is missing or empty.</summary>
        internal static int Col(DataRow oRow, string sColumn, int iDefault = -1)
        {
            return oRow != null && oRow.Table.Columns.Contains(sColumn) ? ToInt(oRow[sColumn], iDefault) : iDefault;
        }

        /// <summary>Text value of a column of a row, empty when the column is missing.</summary>
        internal static string Str(DataRow oRow, string sColumn)
        {
            return oRow != null && oRow.Table.Columns.Contains(sColumn) ? oRow[sColumn].ToString() : string.Empty;
        }

        /// <summary>True when the DataSet has a first table with rows.</summary>
        internal static bool HasRows(DataSet oDs)
        {
            return oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0;
        }

        #endregion
    }
}
