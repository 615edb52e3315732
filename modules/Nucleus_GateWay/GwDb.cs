using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Shared;

namespace Nucleus_GateWay
{
    /// <summary>
    /// Data access shared by the gateway and utility classes. Every call goes through
    /// <see cref="Tools"/> (GetData / ExecuteSQL / GetNextID); failures throw, so callers can wrap a
    /// whole operation in one try block and turn the exception into the module's -1 / message pair.
    /// Values written into SQL go through <see cref="Q"/>, which quotes text with Tools.CompileSQL.
    /// </summary>
    internal sealed class GwDb
    {
        #region Fields
        private readonly Tools oTools;
        private static readonly Dictionary<string, DataTable> oDictColumns = new Dictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Counter table of the gateway's ids (one row, one column per id kind).</summary>
        internal const string COUNTERS = "WBS_COUNTERS";
        #endregion

        internal GwDb(Tools roTools)
        {
            oTools = roTools;
        }

        internal Tools Tools { get { return oTools; } }

        internal string Login { get { return oTools.LoginName; } }

        #region Reading
        /// <summary>Runs one or more SELECTs; one table per statement, in order.</summary>
        internal DataSet QueryMany(params string[] saSql)
        {
            string[] saIn = saSql.Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => "*," + s).ToArray();
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            if (saIn.Length == 0) return oDs;
            if (oTools.GetData(oTools.Native, saIn, ref oDs, ref sErr) != 1)
                throw new Exception(sErr.Length > 0 ? sErr : "Failed to read data.");
            return oDs ?? new DataSet();
        }

        /// <summary>Runs one SELECT and returns its table, named <paramref name="sName"/> if given.</summary>
        internal DataTable Query(string sSql, string sName = null)
        {
            DataSet oDs = QueryMany(sSql);
            DataTable oDt = oDs.Tables.Count > 0 ? oDs.Tables[0] : new DataTable();
            if (oDt.DataSet != null) oDt.DataSet.Tables.Remove(oDt);
            if (!string.IsNullOrEmpty(sName)) oDt.TableName = sName;
            return oDt;
        }

        /// <summary>First column of the first row, or null.</summary>
        internal object Scalar(string sSql)
        {
            DataTable oDt = Query(sSql);
            return oDt.Rows.Count > 0 && oDt.Columns.Count > 0 && oDt.Rows[0][0] != DBNull.Value ? oDt.Rows[0][0] : null;
        }

        internal int ScalarInt(string sSql, int iDefault = 0)
        {
            object o = Scalar(sSql);
            int i;
            return o != null && int.TryParse(Convert.ToString(o, CultureInfo.InvariantCulture), out i) ? i : iDefault;
        }

        /// <summary>Columns (with their types) of a database table, read once per table.</summary>
        internal DataTable Columns(string sTable)
        {
            lock (oDictColumns)
            {
                DataTable oDt;
                if (!oDictColumns.TryGetValue(sTable, out oDt))
                {
                    oDt = Query("SELECT * FROM " + sTable + " WHERE 1=0");
                    oDictColumns[sTable] = oDt;
                }
                return oDt;
            }
        }

        internal bool HasColumn(string sTable, string sColumn)
        {
            return Columns(sTable).Columns.Contains(sColumn);
        }
        #endregion

        #region Writing
        /// <summary>Runs DML statements; null or empty entries are skipped.</summary>
        internal void Exec(params string[] saSql)
        {
            string[] saIn = saSql.Where(s => !string.IsNullOrWhiteSpace(s)).ToArray();
            if (saIn.Length == 0) return;
            string[] saOut = new string[saIn.Length];
            string sErr = string.Empty;
            if (oTools.ExecuteSQL(oTools.Native, saIn, ref saOut, ref sErr) < 1)
                throw new Exception(sErr.Length > 0 ? sErr : "Failed to save data.");
        }

        internal void Exec(IEnumerable<string> oSql)
        {
            Exec(oSql.ToArray());
        }

        /// <summary>Next id from the gateway counter table.</summary>
        internal int NextId(string sCounter)
        {
            int iId = 0;
            string sErr = string.Empty;
            if (oTools.GetNextID(sCounter, COUNTERS, ref iId, ref sErr) != 1 || iId <= 0)
                throw new Exception(sErr.Length > 0 ? sErr : "Failed to get the next " + sCounter + ".");
            return iId;
        }

        /// <summary>Server date and time as the ISO text Tools returns.</summary>
        internal string Now()
        {
            string sDate = string.Empty, sErr = string.Empty;
            if (oTools.GetDate(ref sDate, ref sErr) != 1 || sDate.Length == 0)
                sDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return sDate;
        }

        /// <summary>
        /// INSERT built from the values whose names are columns of <paramref name="sTable"/>;
        /// unknown names are ignored, so callers may hand in whole input rows.
        /// </summary>
        internal string Insert(string sTable, IDictionary<string, object> oValues)
        {
            DataTable oCols = Columns(sTable);
            List<string> lNames = new List<string>(), lVals = new List<string>();
            foreach (KeyValuePair<string, object> kv in oValues)
            {
                if (!oCols.Columns.Contains(kv.Key) || lNames.Contains(kv.Key, StringComparer.OrdinalIgnoreCase)) continue;
                lNames.Add(kv.Key);
                lVals.Add(Q(kv.Value, oCols.Columns[kv.Key].DataType));
            }
            return "INSERT INTO " + sTable + " (" + string.Join(",", lNames) + ") VALUES (" + string.Join(",", lVals) + ")";
        }

        /// <summary>UPDATE of the known columns in <paramref name="oValues"/>; null if nothing to set.</summary>
        internal string Update(string sTable, IDictionary<string, object> oValues, string sWhere)
        {
            DataTable oCols = Columns(sTable);
            List<string> lSet = new List<string>();
            foreach (KeyValuePair<string, object> kv in oValues)
            {
                if (!oCols.Columns.Contains(kv.Key)) continue;
                lSet.Add(kv.Key + "=" + Q(kv.Value, oCols.Columns[kv.Key].DataType));
            }
            return lSet.Count == 0 ? null : "UPDATE " + sTable + " SET " + string.Join(",", lSet) + " WHERE " + sWhere;
        }
        #endregion

        #region Literals
        /// <summary>SQL literal of a value: NULL, a number, 'yyyy-MM-dd HH:mm:ss' or quoted text.</summary>
        internal string Q(object oValue)
        {
            if (oValue == null || oValue == DBNull.Value) return "NULL";
            if (oValue is bool) return (bool)oValue ? "1" : "0";
            if (oValue is DateTime) return "'" + ((DateTime)oValue).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            if (oValue is Enum) return Convert.ToInt32(oValue).ToString(CultureInfo.InvariantCulture);
            if (oValue is int || oValue is long || oValue is short || oValue is decimal || oValue is double || oValue is float || oValue is byte)
                return Convert.ToString(oValue, CultureInfo.InvariantCulture);
            return "'" + oTools.CompileSQL(oValue.ToString()) + "'";
        }

        /// <summary>SQL literal converted to the column type; text that does not fit becomes NULL.</summary>
        internal string Q(object oValue, Type oType)
        {
            if (oValue == null || oValue == DBNull.Value) return "NULL";
            if (oType == typeof(string)) return "'" + oTools.CompileSQL(Convert.ToString(oValue, CultureInfo.InvariantCulture)) + "'";
            if (oType == typeof(DateTime))
            {
                DateTime dt;
                if (oValue is DateTime) dt = (DateTime)oValue;
                else if (!DateTime.TryParse(oValue.ToString(), out dt) && !DateTime.TryParse(oValue.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dt)) return "NULL";
                return Q(dt);
            }
            if (IsNumeric(oType))
            {
                decimal d;
                if (oValue is bool) return (bool)oValue ? "1" : "0";
                if (oValue is Enum) return Q(oValue);
                if (oValue is IConvertible && !(oValue is string)) d = Convert.ToDecimal(oValue, CultureInfo.InvariantCulture);
                else if (!ToDecimal(oValue.ToString(), out d)) return "NULL";
                if (oType == typeof(int) || oType == typeof(long) || oType == typeof(short)) d = Math.Round(d);
                return d.ToString(CultureInfo.InvariantCulture);
            }
            return Q(oValue);
        }

        internal static bool IsNumeric(Type oType)
        {
            return oType == typeof(int) || oType == typeof(long) || oType == typeof(short) || oType == typeof(decimal)
                || oType == typeof(double) || oType == typeof(float) || oType == typeof(byte);
        }

        /// <summary>Number from text in the current culture or invariant ("1,234.500" included).</summary>
        internal static bool ToDecimal(string sText, out decimal d)
        {
            sText = (sText ?? string.Empty).Trim();
            return decimal.TryParse(sText, NumberStyles.Any, CultureInfo.CurrentCulture, out d)
                || decimal.TryParse(sText, NumberStyles.Any, CultureInfo.InvariantCulture, out d);
        }

        /// <summary>Comma list of integers for IN (...); "-1" when empty so the SQL stays valid.</summary>
        internal static string IdList(IEnumerable<int> oIds)
        {
            string s = string.Join(",", oIds.Distinct());
            return s.Length == 0 ? "-1" : s;
        }

        /// <summary>Integers in a comma separated text; other entries are skipped.</summary>
        internal static List<int> ParseIds(string sList)
        {
            List<int> l = new List<int>();
            foreach (string s in (sList ?? string.Empty).Split(','))
            {
                int i;
                if (int.TryParse(s.Trim(), out i)) l.Add(i);
            }
            return l;
        }
        #endregion

        #region DataRow helpers
        internal static int Int(object o, int iDefault = 0)
        {
            if (o == null || o == DBNull.Value) return iDefault;
            int i; decimal d;
            if (o is int) return (int)o;
            if (int.TryParse(o.ToString().Trim(), out i)) return i;
            return ToDecimal(o.ToString(), out d) ? (int)d : iDefault;
        }

        internal static int Int(DataRow oRow, string sCol, int iDefault = 0)
        {
            return oRow != null && oRow.Table.Columns.Contains(sCol) ? Int(oRow[sCol], iDefault) : iDefault;
        }

        internal static string Str(DataRow oRow, string sCol)
        {
            return oRow != null && oRow.Table.Columns.Contains(sCol) && oRow[sCol] != DBNull.Value ? oRow[sCol].ToString() : string.Empty;
        }

        internal static bool Has(DataRow oRow, string sCol)
        {
            return oRow != null && oRow.Table.Columns.Contains(sCol) && oRow[sCol] != DBNull.Value && oRow[sCol].ToString().Length > 0;
        }

        /// <summary>The non-null values of a row, by column name.</summary>
        internal static Dictionary<string, object> Values(DataRow oRow, params string[] saSkip)
        {
            Dictionary<string, object> d = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            if (oRow == null) return d;
            foreach (DataColumn c in oRow.Table.Columns)
            {
                if (oRow[c] == DBNull.Value || saSkip.Contains(c.ColumnName, StringComparer.OrdinalIgnoreCase)) continue;
                d[c.ColumnName] = oRow[c];
            }
            return d;
        }

        /// <summary>Adds a table of untyped columns (PROCESS_ID as int) to a schema DataSet.</summary>
        internal static DataTable AddTable(DataSet oDs, string sName, string sColumns)
        {
            DataTable oDt = new DataTable(sName);
            foreach (string s in sColumns.Split(new[] { ' ', ',', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (oDt.Columns.Contains(s)) continue;
                oDt.Columns.Add(s, s == "PROCESS_ID" ? typeof(int) : typeof(object));
            }
            oDs.Tables.Add(oDt);
            return oDt;
        }

        /// <summary>Rows of <paramref name="sTable"/> that belong to one PROCESS_ID.</summary>
        internal static DataRow[] Rows(DataSet oDs, string sTable, int iProcessId)
        {
            if (oDs == null || !oDs.Tables.Contains(sTable)) return new DataRow[0];
            DataTable oDt = oDs.Tables[sTable];
            return oDt.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted
                && (!oDt.Columns.Contains("PROCESS_ID") || r["PROCESS_ID"] == DBNull.Value || Int(r["PROCESS_ID"]) == iProcessId)).ToArray();
        }
        #endregion
    }
}
