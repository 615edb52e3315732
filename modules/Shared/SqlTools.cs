// Data helpers of the Shared module: SQL statements from a DataTable's ROW_STATUS (SqlTools), DataTable
// helpers (DataSetTools), file-type icons (RegTools) and the system look of a window (WindowsXP).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Shared
{
    /// <summary>Builds the INSERT/UPDATE/DELETE statements that save the rows of a DataTable.</summary>
    public static class SqlTools
    {
        #region MakeSql

        /// <summary>
        /// Writes one statement per row of oTable into rsCommands from index riCount on, after the row's
        /// ROW_STATUS: 'A' insert, 'U' update, 'D' delete; other rows ('O') are skipped. Key columns
        /// (sKeyCols, of the .NET types in sKeyTypes) form the WHERE of updates and deletes; a non-empty
        /// sKeyValues entry is the SQL value used for that key instead of the row's. ROW_STATUS, computed
        /// columns and sExcludeCols are left out. rsCommands grows when it is too short; riCount ends past
        /// the last statement written. Returns 1, or -1 with the message in rsErr.
        /// </summary>
        public static int MakeSql(DataTable oTable, string sTableName, ref string[] rsCommands, ref int riCount,
            string[] sKeyCols, string[] sKeyTypes, string[] sKeyValues, string[] sExcludeCols, ref string rsErr)
        {
            try
            {
                if (oTable == null || string.IsNullOrWhiteSpace(sTableName)) throw new ArgumentException("MakeSql: no table.");
                sKeyCols = sKeyCols ?? new string[0];
                if (!oTable.Columns.Contains("ROW_STATUS")) throw new ArgumentException("MakeSql: ROW_STATUS column missing in " + oTable.TableName + ".");
                foreach (string sKey in sKeyCols)
                    if (!oTable.Columns.Contains(sKey)) throw new ArgumentException("MakeSql: key column " + sKey + " missing.");

                var oExclude = new HashSet<string>((sExcludeCols ?? new string[0]).Where(s => s != null), StringComparer.OrdinalIgnoreCase) { "ROW_STATUS" };
                var oKeys = new HashSet<string>(sKeyCols, StringComparer.OrdinalIgnoreCase);
                List<DataColumn> lstCols = oTable.Columns.Cast<DataColumn>()
                    .Where(c => !oExclude.Contains(c.ColumnName) && string.IsNullOrEmpty(c.Expression)).ToList();
                var lstSql = new List<string>();

                foreach (DataRow oRow in oTable.Rows)
                {
                    if (oRow.RowState == DataRowState.Deleted || oRow.RowState == DataRowState.Detached) continue;
                    string sStatus = Convert.ToString(oRow["ROW_STATUS"]).Trim().ToUpperInvariant();
                    if (sStatus == "A")
                    {
                        lstSql.Add("INSERT INTO " + sTableName + " (" + string.Join(",", lstCols.Select(c => c.ColumnName)) + ") VALUES ("
                            + string.Join(",", lstCols.Select(c => oKeys.Contains(c.ColumnName)
                                ? KeyValue(oRow, c.ColumnName, sKeyCols, sKeyTypes, sKeyValues) : SqlValue(oRow[c], c.DataType))) + ")");
                    }
                    else if (sStatus == "U")
                    {
                        List<DataColumn> lstSet = lstCols.Where(c => !oKeys.Contains(c.ColumnName)).ToList();
                        if (lstSet.Count == 0) continue;
                        lstSql.Add("UPDATE " + sTableName + " SET " + string.Join(",", lstSet.Select(c => c.ColumnName + "=" + SqlValue(oRow[c], c.DataType)))
                            + Where(oRow, sKeyCols, sKeyTypes, sKeyValues));
                    }
                    else if (sStatus == "D")
                    {
                        lstSql.Add("DELETE FROM " + sTableName + Where(oRow, sKeyCols, sKeyTypes, sKeyValues));
                    }
                }

                if (riCount < 0) riCount = 0;
                if (rsCommands == null) rsCommands = new string[0];
                if (rsCommands.Length < riCount + lstSql.Count) Array.Resize(ref rsCommands, riCount + lstSql.Count);
                foreach (string sSql in lstSql) rsCommands[riCount++] = sSql;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>MakeSql with the error message as an out parameter.</summary>
        public static int MakeSql(DataTable oTable, string sTableName, ref string[] rsCommands, ref int riCount,
            string[] sKeyCols, string[] sKeyTypes, string[] sKeyValues, string[] sExcludeCols, out string rsErr, bool bOutErr = true)
        {
            rsErr = string.Empty;
            return MakeSql(oTable, sTableName, ref rsCommands, ref riCount, sKeyCols, sKeyTypes, sKeyValues, sExcludeCols, ref rsErr);
        }

        private static string Where(DataRow oRow, string[] sKeyCols, string[] sKeyTypes, string[] sKeyValues)
        {
            if (sKeyCols.Length == 0) throw new ArgumentException("MakeSql: no key columns for an update or delete.");
            return " WHERE " + string.Join(" AND ", sKeyCols.Select(k => k + "=" + KeyValue(oRow, k, sKeyCols, sKeyTypes, sKeyValues)));
        }

        private static string KeyValue(DataRow oRow, string sKey, string[] sKeyCols, string[] sKeyTypes, string[] sKeyValues)
        {
            int i = Array.FindIndex(sKeyCols, k => string.Equals(k, sKey, StringComparison.OrdinalIgnoreCase));
            if (sKeyValues != null && i < sKeyValues.Length && !string.IsNullOrEmpty(sKeyValues[i])) return sKeyValues[i];
            Type oType = sKeyTypes != null && i < sKeyTypes.Length && !string.IsNullOrEmpty(sKeyTypes[i])
                ? (Type.GetType(sKeyTypes[i], false) ?? typeof(string)) : oRow.Table.Columns[sKey].DataType;
            return SqlValue(oRow[sKey], oType);
        }

        /// <summary>A value as an SQL literal of the given .NET type (NULL for DBNull).</summary>
        private static string SqlValue(object oValue, Type oType)
        {
            if (oValue == null || oValue == DBNull.Value) return "NULL";
            if (oType == typeof(bool) || oValue is bool) return Convert.ToBoolean(oValue) ? "1" : "0";
            if (IsNumeric(oType))
            {
                string s = Convert.ToString(oValue, CultureInfo.InvariantCulture).Trim();
                if (s.Length == 0) return "NULL";
                return decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal d)
                    ? d.ToString(CultureInfo.InvariantCulture) : "'" + s.Replace("'", "''") + "'";
            }
            if (oValue is DateTime dt) return "'" + dt.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
            return "'" + Convert.ToString(oValue, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
        }

        private static bool IsNumeric(Type t)
        {
            return t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte) || t == typeof(decimal)
                || t == typeof(double) || t == typeof(float) || t == typeof(uint) || t == typeof(ulong) || t == typeof(ushort) || t == typeof(sbyte);
        }

        #endregion
    }

    /// <summary>DataTable helpers.</summary>
    public static class DataSetTools
    {
        /// <summary>Aggregates of ExecuteExpressions.</summary>
        public enum Expression { Sum, Max, Min, Count, Avg }

        /// <summary>Computes the aggregate of column sColumn over the rows matching sFilter; 0 when there is none.</summary>
        public static int ExecuteExpressions(DataTable oTable, string sColumn, Expression eExpression, string sFilter)
        {
            if (oTable == null || oTable.Rows.Count == 0) return 0;
            object oResult = oTable.Compute(eExpression + "(" + sColumn + ")", sFilter ?? string.Empty);
            return oResult == null || oResult == DBNull.Value ? 0 : Convert.ToInt32(oResult, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns a copy of oTable whose key column sKey is renumbered from iStart in row order; columns
        /// in sParentRelations that point at a renumbered key follow it, other values stay.
        /// </summary>
        public static DataTable ID_Normalizer(DataTable oTable, int iStart, string sKey, string[] sParentRelations)
        {
            DataTable oCopy = oTable.Copy();
            var oMap = new Dictionary<string, int>();
            foreach (DataRow oRow in oCopy.Rows)
            {
                string sOld = Convert.ToString(oRow[sKey], CultureInfo.InvariantCulture);
                oMap[sOld] = iStart;
                oRow[sKey] = iStart++;
            }
            foreach (DataRow oRow in oCopy.Rows)
                foreach (string sRel in sParentRelations ?? new string[0])
                {
                    if (oRow[sRel] == DBNull.Value) continue;
                    if (oMap.TryGetValue(Convert.ToString(oRow[sRel], CultureInfo.InvariantCulture), out int iNew)) oRow[sRel] = iNew;
                }
            return oCopy;
        }
    }

    /// <summary>File-type icons from the system's file associations.</summary>
    public static class RegTools
    {
        /// <summary>
        /// Fills oImages with the icon of every file type in column sColumn of oTable and gives
        /// oCombo one item per type (value = the cell text, image = its icon). With bIsExtension the
        /// cells hold the extension itself, else a file name.
        /// </summary>
        public static void GetFileIcon(ref DataTable oTable, ref DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox oCombo,
            string sColumn, ref ImageList oImages, bool bIsExtension = false)
        {
            if (oTable == null || oCombo == null || !oTable.Columns.Contains(sColumn)) return;
            if (oImages == null) oImages = new ImageList();
            oCombo.SmallImages = oImages;
            var oDone = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow oRow in oTable.Rows)
            {
                string sValue = Convert.ToString(oRow[sColumn]);
                if (!oDone.Add(sValue)) continue;
                string sExt = bIsExtension ? sValue : Path.GetExtension(sValue);
                if (!string.IsNullOrEmpty(sExt) && !sExt.StartsWith(".")) sExt = "." + sExt;
                string sImageKey = sExt.ToLowerInvariant();
                if (!oImages.Images.ContainsKey(sImageKey)) oImages.Images.Add(sImageKey, IconOf(sExt));
                oCombo.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(sExt.TrimStart('.').ToUpperInvariant(), sValue, oImages.Images.IndexOfKey(sImageKey)));
            }
        }

        /// <summary>The icon registered for a file extension (HKCR\.ext → ProgID → DefaultIcon), else the generic one.</summary>
        private static Image IconOf(string sExt)
        {
            try
            {
                using (var oExt = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(sExt))
                {
                    string sProgId = oExt?.GetValue(null) as string;
                    using (var oIcon = sProgId == null ? null : Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(sProgId + "\\DefaultIcon"))
                    {
                        string sPath = (oIcon?.GetValue(null) as string)?.Split(',')[0].Trim('"');
                        if (!string.IsNullOrEmpty(sPath) && File.Exists(sPath)) return Icon.ExtractAssociatedIcon(sPath).ToBitmap();
                    }
                }
            }
            catch { }
            return SystemIcons.WinLogo.ToBitmap();
        }
    }

    /// <summary>Gives a window the system (visual style) look.</summary>
    public static class WindowsXP
    {
        /// <summary>Switches the buttons, check boxes and group boxes of oControl and its children to the system style.</summary>
        public static void XPVisualize(Control oControl)
        {
            if (oControl == null) return;
            if (oControl is ButtonBase oButton) oButton.FlatStyle = FlatStyle.System;
            else if (oControl is GroupBox oGroup) oGroup.FlatStyle = FlatStyle.System;
            foreach (Control oChild in oControl.Controls) XPVisualize(oChild);
        }
    }
}
