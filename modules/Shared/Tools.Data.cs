using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Npgsql;
using Tok = Shared.Tools.TSql.Tok;
using Kind = Shared.Tools.TSql.Kind;

namespace Shared
{
    /// <summary>
    /// The data API of Tools over PostgreSQL (Npgsql). Every call keeps the shape the module uses:
    /// 1 = success (also with no rows), -1 = failure with the message in the ref string.
    /// All calls share one connection; inside DBTransaction("B") .. ("C"/"R") they run in its transaction.
    /// </summary>
    public partial class Tools
    {
        #region Variables
        private string sConnectionString;
        private NpgsqlConnection oConn;
        private NpgsqlTransaction oTrans;
        private int iTransDepth;
        private readonly object oDbLock = new object();
        private static readonly Regex oPrefix = new Regex(@"^\s*(\*|[A-Za-z_]\w*)\s*,", RegexOptions.Compiled);
        private static readonly Regex oIdent = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*$", RegexOptions.Compiled);
        #endregion

        #region Connection and units of work
        /// <summary>The open connection (opened on first use, reopened after a break).</summary>
        private NpgsqlConnection Connection()
        {
            if (oConn != null && oConn.State == ConnectionState.Open) return oConn;
            if (string.IsNullOrEmpty(sConnectionString))
                throw new InvalidOperationException("The setting ConnectionString is missing in the application configuration.");
            if (oConn != null) oConn.Dispose();
            oTrans = null;
            iTransDepth = 0;
            oConn = new NpgsqlConnection(sConnectionString);
            oConn.Open();
            using (NpgsqlCommand oCmd = new NpgsqlCommand("SET datestyle TO 'ISO, MDY'", oConn)) oCmd.ExecuteNonQuery();
            return oConn;
        }

        /// <summary>
        /// Runs one call as a unit: in its own transaction, or, inside DBTransaction, behind a savepoint, so that a
        /// failed statement neither leaves half of the call behind nor spoils the open transaction.
        /// </summary>
        private void Unit(Action oWork)
        {
            lock (oDbLock)
            {
                NpgsqlConnection oCon = Connection();
                if (oTrans == null)
                {
                    for (int iTry = 0; ; iTry++)
                    {
                        oTrans = oCon.BeginTransaction();
                        try
                        {
                            oWork();
                            oTrans.Commit();
                            break;
                        }
                        catch when (iTry == 0 && oCon.State != ConnectionState.Open)
                        {
                            // The server ended the connection (the database was reloaded): once more on a new one.
                        }
                        finally
                        {
                            oTrans.Dispose();
                            oTrans = null;
                        }
                        oCon = Connection();
                    }
                }
                else
                {
                    oTrans.Save("wbs_unit");
                    try
                    {
                        oWork();
                        oTrans.Release("wbs_unit");
                    }
                    catch
                    {
                        try { oTrans.Rollback("wbs_unit"); } catch { }
                        throw;
                    }
                }
            }
        }

        /// <summary>A command on the connection and transaction of the current unit.</summary>
        private NpgsqlCommand Command(string sSql, params object[] oParams)
        {
            NpgsqlCommand oCmd = new NpgsqlCommand(sSql, Connection(), oTrans) { CommandTimeout = 600 };
            for (int i = 0; i < oParams.Length; i++) oCmd.Parameters.AddWithValue("p" + i, oParams[i] ?? DBNull.Value);
            return oCmd;
        }

        /// <summary>
        /// Runs SQL and adds one DataTable per result set to roDs (when given); refcursors a function returns are
        /// fetched in turn. Returns the number of rows the statements changed.
        /// </summary>
        private int Fill(NpgsqlCommand oCmd, DataSet oDs, string sTableName)
        {
            int iAffected = 0;
            List<string> oCursors = new List<string>();
            using (oCmd)
            using (NpgsqlDataReader oReader = oCmd.ExecuteReader())
            {
                do
                {
                    if (oReader.FieldCount == 0) continue;
                    if (oReader.FieldCount == 1 && oReader.GetDataTypeName(0) == "refcursor")
                    {
                        while (oReader.Read()) if (!oReader.IsDBNull(0)) oCursors.Add(oReader.GetString(0));
                        continue;
                    }
                    DataTable oDt = ReadTable(oReader);
                    if (oDs != null) AddTable(oDs, oDt, sTableName);
                } while (oReader.NextResult());
                if (oReader.RecordsAffected > 0) iAffected = oReader.RecordsAffected;
            }
            foreach (string sCursor in oCursors)
                Fill(Command("FETCH ALL FROM \"" + sCursor.Replace("\"", "\"\"") + "\""), oDs, sTableName);
            return iAffected;
        }

        /// <summary>Reads the current result set; lower-case column names become upper case, as the code expects.</summary>
        private static DataTable ReadTable(NpgsqlDataReader oReader)
        {
            DataTable oDt = new DataTable();
            for (int i = 0; i < oReader.FieldCount; i++)
            {
                string sName = oReader.GetName(i);
                if (string.IsNullOrEmpty(sName) || sName == "?column?") sName = "Column" + (i + 1);
                else if (sName == sName.ToLowerInvariant()) sName = sName.ToUpperInvariant();
                string sUnique = sName;
                for (int k = 1; oDt.Columns.Contains(sUnique); k++) sUnique = sName + k;
                Type oType;
                try { oType = oReader.GetFieldType(i); } catch { oType = typeof(object); }
                if (oType == null || oType == typeof(DBNull)) oType = typeof(object);
                oDt.Columns.Add(sUnique, oType);
            }
            object[] oValues = new object[oReader.FieldCount];
            oDt.BeginLoadData();
            while (oReader.Read())
            {
                for (int i = 0; i < oValues.Length; i++)
                {
                    try { oValues[i] = oReader.GetValue(i); }
                    catch { oValues[i] = oReader.IsDBNull(i) ? (object)DBNull.Value : oReader.GetProviderSpecificValue(i).ToString(); }
                }
                oDt.Rows.Add(oValues);
            }
            oDt.EndLoadData();
            oDt.AcceptChanges();
            return oDt;
        }

        /// <summary>Adds a result table under the element's table name, or Table, Table1 .. as ADO.NET names them.</summary>
        private static void AddTable(DataSet oDs, DataTable oDt, string sTableName)
        {
            string sBase = string.IsNullOrEmpty(sTableName) ? "Table" : sTableName;
            string sName = sBase;
            for (int k = 1; oDs.Tables.Contains(sName); k++) sName = sBase + k;
            oDt.TableName = sName;
            oDs.Tables.Add(oDt);
        }
        #endregion

        #region Batch interpreter
        /// <summary>State of one batch (one array element): its tokens, position and T-SQL variables.</summary>
        private sealed class Batch
        {
            public List<Tok> t;
            public int p;
            public Dictionary<string, object> oVars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            public DataSet oDs;
            public string sTableName;
            public int iAffected;
            public bool bReturn;
        }

        /// <summary>
        /// Runs one element: plain statements are rewritten and sent; IF/ELSE, BEGIN..END, DECLARE, SET @v and
        /// SELECT @v = .. are carried out here, each condition and value asked of the server.
        /// </summary>
        private int RunBatch(string sText, DataSet oDs, string sTableName)
        {
            Batch b = new Batch { t = TSql.Tokenize(sText), oDs = oDs, sTableName = sTableName };
            while (b.p < b.t.Count && !b.bReturn) Statement(b, true);
            return b.iAffected;
        }

        /// <summary>Reads (and, with bRun, carries out) the statement at b.p.</summary>
        private void Statement(Batch b, bool bRun)
        {
            List<Tok> t = b.t;
            while (b.p < t.Count && t[b.p].eKind == Kind.Semi) b.p++;
            if (b.p >= t.Count) return;
            Tok o = t[b.p];
            if (o.Is("IF"))
            {
                b.p++;
                List<Tok> oCond = TSql.ReadStatement(t, ref b.p, true);
                bool bTrue = bRun && Convert.ToInt32(Scalar(b, Wrap("SELECT CASE WHEN", oCond, "THEN 1 ELSE 0 END"))) == 1;
                Statement(b, bRun && bTrue);
                while (b.p < t.Count && t[b.p].eKind == Kind.Semi) b.p++;
                if (b.p < t.Count && t[b.p].Is("ELSE"))
                {
                    b.p++;
                    Statement(b, bRun && !bTrue);
                }
            }
            else if (o.Is("BEGIN") && !(b.p + 1 < t.Count && (t[b.p + 1].Is("TRAN") || t[b.p + 1].Is("TRANSACTION"))))
            {
                b.p++;
                while (b.p < t.Count && !t[b.p].Is("END") && !b.bReturn)
                {
                    Statement(b, bRun);
                    while (b.p < t.Count && t[b.p].eKind == Kind.Semi) b.p++;
                }
                b.p++;
            }
            else if (o.Is("ELSE") || o.Is("END"))
            {
                b.p++;
                throw new InvalidOperationException("Incorrect syntax near '" + o.sText + "'.");
            }
            else
            {
                List<Tok> oStmt = TSql.ReadStatement(t, ref b.p, false);
                if (!bRun || oStmt.Count == 0) return;
                if (o.Is("DECLARE"))
                {
                    foreach (List<Tok> oDecl in TSql.SplitArgs(oStmt, 1, oStmt.Count).Where(d => d.Count > 0 && d[0].eKind == Kind.Var))
                    {
                        int iEq = oDecl.FindIndex(x => x.IsOp("="));
                        b.oVars[oDecl[0].sText] = iEq > 0 ? Scalar(b, Wrap("SELECT", oDecl.Skip(iEq + 1).ToList(), null)) : null;
                    }
                }
                else if (o.Is("SET"))
                {
                    // SET @v = expr; other SET options (NOCOUNT, ANSI_..) mean nothing here
                    if (oStmt.Count > 3 && oStmt[1].eKind == Kind.Var && oStmt[2].IsOp("="))
                        b.oVars[oStmt[1].sText] = Scalar(b, Wrap("SELECT", oStmt.Skip(3).ToList(), null));
                }
                else if (o.Is("RETURN")) b.bReturn = true;
                else if (o.Is("PRINT") || o.Is("COMMIT") || o.Is("ROLLBACK") || o.Is("BEGIN")) { }
                else if (!AssignSelect(b, oStmt)) Run(b, oStmt, b.oDs);
            }
        }

        /// <summary>sBefore + tokens + sAfter as one token list.</summary>
        private static List<Tok> Wrap(string sBefore, List<Tok> oToks, string sAfter)
        {
            List<Tok> o = TSql.Tokenize(sBefore);
            o.AddRange(oToks.Select(x => new Tok(x.eKind, x.sText, x.sWs.Length > 0 ? x.sWs : " ") { bTemp = x.bTemp }));
            if (sAfter != null) o.AddRange(TSql.Tokenize(" " + sAfter));
            return o;
        }

        /// <summary>Replaces the batch's variables by literals.</summary>
        private static List<Tok> Substitute(Batch b, List<Tok> oToks)
        {
            List<Tok> o = new List<Tok>(oToks.Count);
            foreach (Tok x in oToks)
            {
                object v;
                if (x.eKind != Kind.Var || !b.oVars.TryGetValue(x.sText, out v)) { o.Add(x); continue; }
                if (v == null || v is DBNull) o.Add(new Tok(Kind.Word, "NULL", x.sWs));
                else if (v is bool) o.Add(new Tok(Kind.Number, (bool)v ? "1" : "0", x.sWs));
                else if (v is DateTime) o.Add(new Tok(Kind.Str, TSql.Quote(((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)), x.sWs));
                else if (v is string || v is char || v is Guid) o.Add(new Tok(Kind.Str, TSql.Quote(v.ToString()), x.sWs));
                else
                {
                    string s = Convert.ToString(v, CultureInfo.InvariantCulture);
                    o.Add(s.StartsWith("-") ? new Tok(Kind.Word, "(" + s + ")", x.sWs) : new Tok(Kind.Number, s, x.sWs));
                }
            }
            return o;
        }

        /// <summary>Rewrites and sends one plain statement; result sets go to oDs.</summary>
        private void Run(Batch b, List<Tok> oStmt, DataSet oDs)
        {
            string sTempDrop;
            string sSql = TSql.Rewrite(Substitute(b, oStmt), out sTempDrop);
            if (sTempDrop != null) Fill(Command("DROP TABLE IF EXISTS " + sTempDrop), null, null);
            b.iAffected += Fill(Command(sSql), oDs, b.sTableName);
        }

        /// <summary>The first value of the first row of a statement (null if none).</summary>
        private object Scalar(Batch b, List<Tok> oStmt)
        {
            DataSet oDs = new DataSet();
            Run(b, oStmt, oDs);
            return oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0 ? oDs.Tables[0].Rows[0][0] : null;
        }

        /// <summary>
        /// SELECT @a = x, @b = y FROM ..: runs SELECT x, y FROM .. and assigns the last row's values
        /// (no row leaves the variables as they are, as in T-SQL). False when the statement assigns nothing.
        /// </summary>
        private bool AssignSelect(Batch b, List<Tok> t)
        {
            if (!t[0].Is("SELECT")) return false;
            int j = 1;
            if (j < t.Count && t[j].Is("DISTINCT")) j++;
            if (j < t.Count && t[j].Is("TOP")) j += j + 1 < t.Count && t[j + 1].eKind == Kind.LParen ? TSql.Close(t, j + 1) - j + 1 : 2;
            if (j + 1 >= t.Count || t[j].eKind != Kind.Var || !t[j + 1].IsOp("=")) return false;
            int iEnd = j, iDepth = 0;
            for (; iEnd < t.Count; iEnd++)
            {
                if (t[iEnd].eKind == Kind.LParen) iDepth++;
                else if (t[iEnd].eKind == Kind.RParen) iDepth--;
                else if (iDepth == 0 && (t[iEnd].Is("FROM") || t[iEnd].Is("WHERE") || t[iEnd].Is("ORDER") || t[iEnd].Is("GROUP"))) break;
            }
            List<string> oNames = new List<string>();
            List<Tok> oSelect = t.GetRange(0, j);
            foreach (List<Tok> oItem in TSql.SplitArgs(t, j, iEnd))
            {
                if (oItem.Count < 3 || oItem[0].eKind != Kind.Var || !oItem[1].IsOp("=")) throw new InvalidOperationException("A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
                oNames.Add(oItem[0].sText);
                if (oSelect.Count > j) oSelect.Add(new Tok(Kind.Comma, ",", ""));
                oSelect.AddRange(oItem.Skip(2));
            }
            oSelect.AddRange(t.Skip(iEnd));
            DataSet oDs = new DataSet();
            Run(b, oSelect, oDs);
            if (oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
            {
                DataRow oRow = oDs.Tables[0].Rows[oDs.Tables[0].Rows.Count - 1];
                for (int i = 0; i < oNames.Count; i++) b.oVars[oNames[i]] = oRow[i];
            }
            return true;
        }
        #endregion

        #region Data API
        /// <summary>
        /// Runs the array's queries and returns one DataTable per result set, in order. Each element starts with
        /// "prefix," ("*" = default table name, else the table's name); null and empty elements are skipped.
        /// roDs is replaced by a new DataSet. 1 = success (also with no rows), -1 = failure (message in rsErr).
        /// </summary>
        public int GetData(object oDataBaseType, object oSql, ref DataSet roDs, ref string rsErr)
        {
            DataSet oDs = new DataSet();
            roDs = oDs;
            try
            {
                string[] saSql = Elements(oSql);
                Unit(() =>
                {
                    foreach (string sElement in saSql)
                    {
                        if (string.IsNullOrWhiteSpace(sElement)) continue;
                        Match oMatch = oPrefix.Match(sElement);
                        string sTableName = oMatch.Success && oMatch.Groups[1].Value != "*" ? oMatch.Groups[1].Value : null;
                        RunBatch(oMatch.Success ? sElement.Substring(oMatch.Length) : sElement, oDs, sTableName);
                    }
                });
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Runs the array's commands (no prefix) as one unit: all or nothing. rsOut gets one entry per command
        /// (rows affected). 1 = success, -1 = failure (message in rsErr).
        /// </summary>
        public int ExecuteSQL(object oDataBaseType, object oCommands, ref string[] rsOut, ref string rsErr)
        {
            try
            {
                string[] saSql = Elements(oCommands);
                string[] saOut = new string[saSql.Length];
                Unit(() =>
                {
                    for (int i = 0; i < saSql.Length; i++)
                        if (!string.IsNullOrWhiteSpace(saSql[i])) saOut[i] = RunBatch(saSql[i], null, null).ToString(CultureInfo.InvariantCulture);
                });
                rsOut = saOut;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        private static string[] Elements(object oSql)
        {
            if (oSql == null) return new string[0];
            if (oSql is string) return new[] { (string)oSql };
            if (oSql is IEnumerable<string>) return ((IEnumerable<string>)oSql).ToArray();
            throw new ArgumentException("SQL must be given as a string array.");
        }

        /// <summary>The first column of the first row of a query (no prefix) as a string, "" if none.</summary>
        public int GetFieldValue(string sSql, ref string rsValue, ref string rsErr)
        {
            DataSet oDs = null;
            if (GetData(Native, new[] { sSql }, ref oDs, ref rsErr) != 1) return -1;
            rsValue = oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0 ? Convert.ToString(oDs.Tables[0].Rows[0][0], CultureInfo.InvariantCulture) : string.Empty;
            return 1;
        }

        /// <summary>SELECT sField FROM sTable WHERE sWhere: the value as an int (0 for NULL; unchanged without a row).</summary>
        public Enumerators.ReturnCodes GetFieldValue(string sField, string sTable, string sWhere, ref int riValue, ref string rsErr)
        {
            object oValue;
            if (!FieldValue(sField, sTable, sWhere, out oValue, ref rsErr)) return Enumerators.ReturnCodes.FAILURE;
            if (oValue != null) riValue = oValue is DBNull ? 0 : ConvertToInt(oValue);
            return Enumerators.ReturnCodes.SUCCESS;
        }

        /// <summary>SELECT sField FROM sTable WHERE sWhere: the value as a string ("" for NULL or no row).</summary>
        public Enumerators.ReturnCodes GetFieldValue(string sField, string sTable, string sWhere, ref string rsValue, ref string rsErr)
        {
            object oValue;
            if (!FieldValue(sField, sTable, sWhere, out oValue, ref rsErr)) return Enumerators.ReturnCodes.FAILURE;
            rsValue = oValue == null ? string.Empty : Convert.ToString(oValue, CultureInfo.InvariantCulture);
            return Enumerators.ReturnCodes.SUCCESS;
        }

        private bool FieldValue(string sField, string sTable, string sWhere, out object roValue, ref string rsErr)
        {
            roValue = null;
            DataSet oDs = null;
            string sSql = "*,SELECT " + sField + " FROM " + sTable + (string.IsNullOrWhiteSpace(sWhere) ? string.Empty : " WHERE " + sWhere);
            if (GetData(Native, new[] { sSql }, ref oDs, ref rsErr) != 1) return false;
            if (oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0) roValue = oDs.Tables[0].Rows[0][0];
            return true;
        }

        /// <summary>
        /// Takes the next id from a one-row counter table (SYS_COUNTERS, WBS_COUNTERS): returns the counter's value
        /// and moves it on by one, atomically.
        /// </summary>
        public int GetNextID(string sCounterColumn, string sCounterTable, ref int riNextID, ref string rsErr)
        {
            try
            {
                if (!oIdent.IsMatch(sCounterColumn ?? string.Empty) || !oIdent.IsMatch(sCounterTable ?? string.Empty))
                    throw new ArgumentException("Invalid counter name " + sCounterTable + "." + sCounterColumn + ".");
                object oId = null;
                Unit(() =>
                {
                    using (NpgsqlCommand oCmd = Command("UPDATE " + sCounterTable + " SET " + sCounterColumn + " = COALESCE(" + sCounterColumn + ", 1) + 1 RETURNING " + sCounterColumn + " - 1"))
                        oId = oCmd.ExecuteScalar();
                });
                if (oId == null) throw new InvalidOperationException("The counter table " + sCounterTable + " has no row.");
                riNextID = Convert.ToInt32(oId);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// "B" begins, "C" commits, "R" rolls back the transaction that all later calls of this Tools share
        /// (begin/commit pairs may nest; the outermost pair counts). 1 = success, -1 = failure.
        /// </summary>
        public int DBTransaction(string sMode, ref string rsErr)
        {
            try
            {
                lock (oDbLock)
                {
                    switch ((sMode ?? string.Empty).Trim().ToUpperInvariant())
                    {
                        case "B":
                            if (iTransDepth++ == 0) oTrans = Connection().BeginTransaction();
                            break;
                        case "C":
                        case "R":
                            if (oTrans == null) throw new InvalidOperationException("There is no open transaction.");
                            bool bCommit = sMode.Trim().ToUpperInvariant() == "C";
                            if (bCommit && --iTransDepth > 0) break;
                            try
                            {
                                if (bCommit) oTrans.Commit(); else oTrans.Rollback();
                            }
                            finally
                            {
                                oTrans.Dispose();
                                oTrans = null;
                                iTransDepth = 0;
                            }
                            break;
                        default:
                            throw new ArgumentException("Unknown transaction mode '" + sMode + "' (B, C or R).");
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>The server's date and time as "yyyy-MM-dd HH:mm:ss".</summary>
        public int GetDate(ref string rsDate, ref string rsErr)
        {
            try
            {
                object oDate = null;
                Unit(() =>
                {
                    using (NpgsqlCommand oCmd = Command("SELECT to_char(localtimestamp, 'YYYY-MM-DD HH24:MI:SS')")) oDate = oCmd.ExecuteScalar();
                });
                rsDate = (string)oDate;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>A value of the one-row SYS_CONFIG table (the column named like the field). Throws on failure.</summary>
        public object get_SysConfigData(SysConfig_FieldName eField)
        {
            DataTable oDt = Query("SELECT " + eField.ToString().ToUpperInvariant() + " FROM SYS_CONFIG LIMIT 1");
            if (oDt.Rows.Count == 0) throw new InvalidOperationException("SYS_CONFIG has no row.");
            return oDt.Rows[0][0];
        }

        /// <summary>
        /// The numeric custom characteristics (CUSTOM_CHAR_MSTR.DATA_TYPE 0) that are not multiple-value LOVs
        /// (LOV_TYPE 2): CHAR_ID, FIELD_NAME, CHAR_NAME. 1 = success, -1 = failure.
        /// </summary>
        public int GetCustomNumericValueWithoutMultipleLOV(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataSet oDs = new DataSet();
                oDs.Tables.Add(Query("SELECT CHAR_ID, FIELD_NAME, CHAR_NAME FROM CUSTOM_CHAR_MSTR WHERE DATA_TYPE = 0 AND COALESCE(LOV_TYPE, 0) <> 2 ORDER BY CHAR_ID").Copy());
                roDs = oDs;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>The GENO_KEY of the GENEALOGY row with the given GENEALOGY_STRING. -1 when there is none.</summary>
        public int GetGenealogyInfo_FromGenoString(string sGenoString, ref int riGenoKey, ref string rsErr)
        {
            try
            {
                DataTable oDt = Query("SELECT GENO_KEY FROM GENEALOGY WHERE GENEALOGY_STRING = @p0", sGenoString ?? string.Empty);
                if (oDt.Rows.Count == 0) throw new InvalidOperationException("No genealogy " + sGenoString + ".");
                riGenoKey = Convert.ToInt32(oDt.Rows[0][0]);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>Doubles the single quotes of a value put into a quoted SQL literal (and trims it).</summary>
        public string CompileSQL(string sValue)
        {
            return (sValue ?? string.Empty).Trim().Replace("'", "''");
        }

        /// <summary>Runs SQL of Tools' own with parameters @p0, @p1 .. as one unit; the first result set.</summary>
        private DataTable Query(string sSql, params object[] oParams)
        {
            DataSet oDs = new DataSet();
            Unit(() => Fill(Command(sSql, oParams), oDs, null));
            return oDs.Tables.Count > 0 ? oDs.Tables[0] : new DataTable();
        }
        #endregion
    }
}
