using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace WorkBreakdown
{
    /// <summary>
    /// Keeps master tables (task categories, task types, originators, workflow teams ...) read once per
    /// run, so the editors of every task tree share one copy.
    /// </summary>
    public class CacheManager
    {
        #region Member Variables
        private static readonly Dictionary<string, DataTable> dicCache = new Dictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);
        private Shared.Tools oTools;
        #endregion

        public CacheManager(ref Shared.Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Fills roDs with a copy of the rows of the master table sTable, reading it only the first time.
        /// Returns 1 on success, -1 with the message in rsErr.
        /// </summary>
        public int GetFromCache(string sTable, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                if (sTable == null || !Regex.IsMatch(sTable, "^[A-Za-z_][A-Za-z0-9_]*$"))
                    throw new ArgumentException("Invalid master table name.");
                DataTable oDt;
                lock (dicCache)
                {
                    if (!dicCache.TryGetValue(sTable, out oDt))
                    {
                        DataSet oDsRead = new DataSet();
                        string[] saSQL = new string[] { "*,SELECT * FROM " + sTable };
                        if (oTools.GetData(oTools.Native, saSQL, ref oDsRead, ref rsErr) != 1) throw new Exception(rsErr);
                        oDt = oDsRead.Tables[0];
                        oDt.TableName = sTable;
                        dicCache[sTable] = oDt;
                    }
                }
                roDs = new DataSet();
                roDs.Tables.Add(oDt.Copy());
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
