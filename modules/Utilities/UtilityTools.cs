/*
 * Holds small helpers that the utility module shares. There are message and menu enums, and a
 * case-insensitive store of start-up name=value arguments. A grid helper records the focused and
 * selected rows by a key column before a reload and selects them again after it. An XML
 * Spreadsheet 2003 writer and reader exchange tables with Excel, a mailto link builder addresses
 * users, and database lookups cover projects and custom characteristics. Every public method of
 * the Excel, mail, order and characteristic classes catches any exception, puts its message in
 * rsErr and returns -1, so callers test the return value rather than catch. GridViewRefreshHelper
 * needs SaveViewInfo called before the grid reloads and LoadViewInfo after it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using DevExpress.XtraGrid.Views.Grid;
using Nucleus_GateWay;
using Shared;

/// <summary>Constant classes of the utilities; the WBS window imports the namespace.</summary>
namespace Utilities.CONSTGCLASSES { }

namespace Utilities
{
    #region Enums
    /// <summary>Message ids of utility messages (the second argument of Tools.GetMessage).</summary>
    public enum Message
    {
        ERROR_PATH_IN_SAVE_XML = 2100301,
        AssignWf = 2100302
    }

    /// <summary>Where a task is inserted relative to the selected one (the operation of frmWBSMain.ValidateAndInsertTask).</summary>
    public enum TaskMenuOperation
    {
        InsertBefore = 0,
        InsertAfter = 1
    }

    /// <summary>Results of starting workflows for several objects.</summary>
    public static class WBSPublic
    {
        public enum cWFInitiationResultFlags
        {
            Success = 1,
            Cancel = -1,
            RequireWorkFlowTeam = -2,
            PreviousUserRoutedItems = -3
        }
    }

    /// <summary>Enumerations of the utilities.</summary>
    public static class Enumerators
    {
        /// <summary>Whether an object's workflow is active.</summary>
        public enum ActiveFlag
        {
            Inactive = 0,
            Active = 1
        }
    }

    /// <summary>Parameters the host hands to the module at start-up (command line "name=value" pairs).</summary>
    public class AppParameter
    {
        /// <summary>
        /// One dictionary serves the whole process and is filled by Load. Keys compare ignoring
        /// case, so Get("User") finds a value loaded as "user=x". A later argument with the same
        /// name overwrites the earlier value.
        /// </summary>
        private static readonly Dictionary<string, string> oDictValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Reads "name=value" arguments.</summary>
        public static void Load(IEnumerable<string> oArgs)
        {
            // A null argument list loads nothing and leaves earlier values in place.
            foreach (string s in oArgs ?? new string[0])
            {
                // Only the text before the first '=' is the name. For example, "-db=a=b" gives the
                // name "db", after trimming and stripping leading dashes or slashes, and the value
                // "a=b". An argument with no '=', or one that starts with '=', fails i > 0 and is
                // skipped.
                int i = s.IndexOf('=');
                if (i > 0) oDictValues[s.Substring(0, i).Trim().TrimStart('-', '/')] = s.Substring(i + 1).Trim();
            }
        }

        /// <summary>The value of a parameter, or an empty string.</summary>
        public static string Get(string sName)
        {
            string s;
            // Never returns null, so a missing parameter and one given as "name=" look the same to
            // callers.
            return oDictValues.TryGetValue(sName, out s) ? s : string.Empty;
        }
    }
    #endregion

    #region GridViewRefreshHelper
    /// <summary>
    /// Keeps a grid's focused row and selection across a reload: SaveViewInfo remembers
    /// them by key column value, LoadViewInfo finds those rows again.
    /// </summary>
    public class GridViewRefreshHelper
    {
        private readonly GridView oView;
        private readonly string sKeyColumn;
        /// <summary>
        /// Key of the row that had focus at the last SaveViewInfo, or null when a non-data row such
        /// as a group row had focus.
        /// </summary>
        private object oFocusedKey;
        /// <summary>
        /// Keys of the selected data rows. Rows whose key cell is null are left out, so they are
        /// not selected again.
        /// </summary>
        private List<object> lSelectedKeys = new List<object>();

        public GridViewRefreshHelper(GridView roView, Tools oTools, string sKeyFieldName)
        {
            oView = roView;
            sKeyColumn = sKeyFieldName;
        }

        public void SaveViewInfo()
        {
            if (oView == null) return;
            // Non-data handles are filtered out because only data rows carry a key cell value.
            oFocusedKey = oView.IsDataRow(oView.FocusedRowHandle) ? oView.GetRowCellValue(oView.FocusedRowHandle, sKeyColumn) : null;
            lSelectedKeys = oView.GetSelectedRows().Where(h => oView.IsDataRow(h)).Select(h => oView.GetRowCellValue(h, sKeyColumn)).Where(o => o != null).ToList();
        }

        public void LoadViewInfo()
        {
            if (oView == null) return;
            // BeginUpdate and EndUpdate batch all focus and selection changes into one repaint.
            // The finally block makes EndUpdate run even if reading a cell throws.
            oView.BeginUpdate();
            try
            {
                oView.ClearSelection();
                // Walks data row handles 0 to DataRowCount-1 and compares keys with Equals, so a
                // boxed int key never equals a boxed long with the same number. If several rows
                // share the focused key, the last one keeps the focus.
                for (int h = 0; h < oView.DataRowCount; h++)
                {
                    object o = oView.GetRowCellValue(h, sKeyColumn);
                    if (o == null) continue;
                    if (oFocusedKey != null && o.Equals(oFocusedKey)) oView.FocusedRowHandle = h;
                    // Any scans the saved keys for every row, so the work grows with rows times
                    // saved keys.
                    if (lSelectedKeys.Any(k => k.Equals(o))) oView.SelectRow(h);
                }
            }
            finally
            {
                oView.EndUpdate();
            }
        }
    }
    #endregion

    #region Excel_Interface
    /// <summary>
    /// Exchanges tables with Excel as XML Spreadsheet 2003 files (which Excel opens and saves);
    /// ReadExcel also reads comma or tab separated text.
    /// </summary>
    public class Excel_Interface
    {
        /// <summary>Path of the last file written.</summary>
        public string sFileName = string.Empty;

        /// <summary>
        /// The XML Spreadsheet namespace. Every workbook element and the ss: attributes are written
        /// in it, and ReadExcel looks up rows, cells and Index under it.
        /// </summary>
        private const string SS = "urn:schemas-microsoft-com:office:spreadsheet";

        /// <summary>Writes the table to a new workbook in the temp folder and opens it.</summary>
        public int WriteToExcel(DataTable oDt, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                // Strips the characters that are not allowed in file names from the table name, or
                // uses "Export" for an empty name, then appends a timestamp to the second. For
                // example, a table "Tasks/2" gives Tasks2_yyyyMMddHHmmss.xls in the temp folder.
                string sName = string.Concat((oDt.TableName.Length > 0 ? oDt.TableName : "Export").Split(Path.GetInvalidFileNameChars()));
                sFileName = Path.Combine(Path.GetTempPath(), sName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls");
                using (XmlWriter w = XmlWriter.Create(sFileName, new XmlWriterSettings { Indent = true }))
                {
                    w.WriteStartDocument();
                    w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                    w.WriteStartElement("Workbook", SS);
                    // Declaring the ss prefix on the root makes the Name and Type attributes below
                    // come out as ss:Name and ss:Type.
                    w.WriteAttributeString("xmlns", "ss", null, SS);
                    w.WriteStartElement("Worksheet", SS);
                    // Excel limits sheet names to 31 characters, so longer names are cut to their
                    // first 31.
                    w.WriteAttributeString("Name", SS, sName.Length > 31 ? sName.Substring(0, 31) : sName);
                    w.WriteStartElement("Table", SS);
                    // The first row holds the column names as String cells; ReadExcel takes this
                    // header row as its column names.
                    WriteRow(w, oDt.Columns.Cast<DataColumn>().Select(c => (object)c.ColumnName));
                    // Deleted rows are skipped because reading the ItemArray of a deleted row
                    // throws.
                    foreach (DataRow r in oDt.Rows) if (r.RowState != DataRowState.Deleted) WriteRow(w, r.ItemArray);
                    // Closes Table, Worksheet and Workbook, innermost first.
                    w.WriteEndElement(); w.WriteEndElement(); w.WriteEndElement();
                    w.WriteEndDocument();
                }
                // The using block has closed and flushed the file before its path goes to
                // Document.DocVault.Shell, whose return value becomes this method's result.
                return Document.DocVault.Shell(sFileName, ref rsErr);
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        private static void WriteRow(XmlWriter w, IEnumerable<object> oValues)
        {
            w.WriteStartElement("Row", SS);
            foreach (object o in oValues)
            {
                w.WriteStartElement("Cell", SS);
                w.WriteStartElement("Data", SS);
                // Only these six CLR types get Type Number. Every other value, including DateTime,
                // bool and byte, is typed String.
                bool bNumber = o is int || o is long || o is decimal || o is double || o is short || o is float;
                w.WriteAttributeString("Type", SS, bNumber ? "Number" : "String");
                // Null and DBNull give an empty cell. Dates use the fixed yyyy-MM-dd HH:mm
                // pattern, which drops seconds. Numbers use the invariant culture, so 1234.5 is
                // written with a dot in any locale.
                w.WriteString(o == null || o == DBNull.Value ? string.Empty
                    : o is DateTime ? ((DateTime)o).ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) : Convert.ToString(o, CultureInfo.InvariantCulture));
                w.WriteEndElement(); w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        /// <summary>Reads the first sheet of a workbook (first row = column names) into Tables[0]; returns the row count.</summary>
        public int ReadExcel(ref DataSet roDs, string sFile, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                List<List<string>> lRows = new List<List<string>>();
                // Reads the whole file as text, so only the XML spreadsheet format and delimited
                // text are handled.
                string sText = File.ReadAllText(sFile);
                // Content whose first character after any whitespace is '<' is parsed as XML;
                // anything else is parsed as delimited text.
                if (sText.TrimStart().StartsWith("<"))
                {
                    XmlDocument oDoc = new XmlDocument();
                    oDoc.LoadXml(sText);
                    XmlNamespaceManager ns = new XmlNamespaceManager(oDoc.NameTable);
                    ns.AddNamespace("ss", SS);
                    // Only the rows of the first Worksheet are read.
                    foreach (XmlNode oRow in oDoc.SelectNodes("//ss:Worksheet[1]/ss:Table/ss:Row", ns))
                    {
                        List<string> l = new List<string>();
                        foreach (XmlNode oCell in oRow.SelectNodes("ss:Cell", ns))
                        {
                            // ss:Index gives the 1-based column of a cell that follows skipped
                            // cells. Padding with empty strings up to Index-1 keeps later values
                            // in their columns: a cell "A" followed by a cell with Index 4 gives
                            // ["A", "", "", value].
                            XmlAttribute a = oCell.Attributes["Index", SS];
                            int iIndex;
                            if (a != null && int.TryParse(a.Value, out iIndex)) while (l.Count < iIndex - 1) l.Add(string.Empty);
                            XmlNode d = oCell.SelectSingleNode("ss:Data", ns);
                            l.Add(d == null ? string.Empty : d.InnerText);
                        }
                        lRows.Add(l);
                    }
                }
                else
                {
                    // The separator is a tab if the text contains a tab anywhere, otherwise a
                    // comma. Every separator character splits, and only quotes at the ends of a
                    // field are trimmed.
                    char c = sText.Contains('\t') ? '\t' : ',';
                    // RemoveEmptyEntries drops blank lines, and splitting on both "\r\n" and "\n"
                    // handles either line ending.
                    foreach (string s in sText.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries)) lRows.Add(s.Split(c).Select(x => x.Trim('"')).ToList());
                }
                DataTable oDt = new DataTable("Sheet1");
                if (lRows.Count > 0)
                {
                    // Header cells become column names, and an empty or repeated name becomes
                    // "Column" plus its position. For example, the headers Name, blank, Name give
                    // Name, Column2, Column3.
                    foreach (string s in lRows[0]) oDt.Columns.Add(oDt.Columns.Contains(s) || s.Length == 0 ? "Column" + (oDt.Columns.Count + 1) : s.Trim());
                    // Rows whose cells are all empty are skipped. Cells beyond the header count
                    // are dropped, and a short row leaves its remaining columns DBNull.
                    foreach (List<string> l in lRows.Skip(1).Where(x => x.Any(v => v.Length > 0)))
                        oDt.Rows.Add(l.Take(oDt.Columns.Count).Select(v => (object)v).ToArray());
                }
                roDs = new DataSet();
                roDs.Tables.Add(oDt);
                // The count excludes the header row, and an empty file gives 0 with a table that
                // has no columns.
                return oDt.Rows.Count;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }
    }
    #endregion

    #region MailTools
    /// <summary>Mail to users: opens a new mail in the user's mail program, addressed from USER_MSTR.</summary>
    public class MailTools
    {
        private Tools oTools;

        public MailTools(ref Tools roTools) { oTools = roTools; }

        /// <summary>
        /// Addresses the users of Tables["TO"] (LOGIN_NAME, or EMAIL) and, when present, Tables["CC"],
        /// and opens the mail with <paramref name="sSubject"/> and <paramref name="sBody"/>.
        /// </summary>
        public int SendMailToOutlook(string sFrom, DataSet oDsMailContent, string sSubject, string sBody, int iMailFormat, ref string rsErr, bool bShow)
        {
            try
            {
                rsErr = string.Empty;
                GwDb oDb = new GwDb(oTools);
                // For table t, takes each row's EMAIL when it is non-empty, otherwise
                // USER_MSTR.EMAIL looked up by LOGIN_NAME. Rows that yield no address are skipped,
                // and duplicates are removed before the addresses are joined with ';'. A missing
                // table or a null DataSet gives an empty string.
                Func<string, string> Addresses = t =>
                {
                    if (oDsMailContent == null || !oDsMailContent.Tables.Contains(t)) return string.Empty;
                    DataTable oDt = oDsMailContent.Tables[t];
                    List<string> l = new List<string>();
                    foreach (DataRow r in oDt.Rows)
                    {
                        string s = oDt.Columns.Contains("EMAIL") ? r["EMAIL"].ToString() : string.Empty;
                        if (s.Length == 0 && oDt.Columns.Contains("LOGIN_NAME"))
                            s = Convert.ToString(oDb.Scalar("SELECT EMAIL FROM USER_MSTR WHERE LOGIN_NAME = " + oDb.Q(r["LOGIN_NAME"]))) ?? string.Empty;
                        if (s.Length > 0) l.Add(s);
                    }
                    return string.Join(";", l.Distinct());
                };
                string sTo = Addresses("TO"), sCc = Addresses("CC");
                // Only an empty TO list is an error; CC is optional and is left out of the link
                // when empty.
                if (sTo.Length == 0) throw new Exception("The recipients have no mail address.");
                // Each part is percent-encoded, so the ';' separators become %3B and line breaks
                // and '&' in the subject or body cannot break the query string.
                string sMail = "mailto:" + Uri.EscapeDataString(sTo) + "?subject=" + Uri.EscapeDataString(sSubject ?? string.Empty)
                    + (sCc.Length > 0 ? "&cc=" + Uri.EscapeDataString(sCc) : string.Empty) + "&body=" + Uri.EscapeDataString(sBody ?? string.Empty);
                return Document.DocVault.Shell(sMail, ref rsErr);
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }
    }
    #endregion

    #region OrderTools
    /// <summary>Project (order) facts: dates, man-hour rate and project type.</summary>
    public class OrderTools
    {
        private Tools oTools;
        private readonly GwDb oDb;

        public OrderTools(ref Tools roTools) { oTools = roTools; oDb = new GwDb(roTools); }

        /// <summary>Man-hour rate of the project (ORDER_MASTER.MAN_HOUR_RATE, 0 when it has none); -1 when the project is not found.</summary>
        public int Get_ManHourRate(int iOrderId, ref decimal rdRate, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                // COALESCE turns a NULL rate into 0, so a null scalar here means no ORDER_MASTER
                // row matched.
                object o = oDb.Scalar("SELECT COALESCE(MAN_HOUR_RATE, 0) FROM ORDER_MASTER WHERE ORDER_ID = " + iOrderId);
                decimal d;
                // The value is passed through invariant text to GwDb.ToDecimal. A value that fails
                // to parse also returns -1, leaving rdRate unchanged and rsErr empty.
                if (o == null || !GwDb.ToDecimal(Convert.ToString(o, CultureInfo.InvariantCulture), out d)) return -1;
                rdRate = d;
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>Project end and start dates as text; -1 when the project is not found.</summary>
        public int Get_Order_Dates(int iOrderId, ref string rsEndDate, ref string rsStartDate, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                // Both dates come back as the values' ToString text, so a NULL date becomes an
                // empty string.
                DataTable oDt = oDb.Query("SELECT START_DATE, END_DATE FROM ORDER_MASTER WHERE ORDER_ID = " + iOrderId);
                // Unlike Get_ManHourRate, an unknown project here also sets rsErr.
                if (oDt.Rows.Count == 0) { rsErr = "The project was not found."; return -1; }
                rsStartDate = oDt.Rows[0]["START_DATE"].ToString();
                rsEndDate = oDt.Rows[0]["END_DATE"].ToString();
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>Project type of the project: Tables[0] (ORDER_TYPE_ID, ORDER_TYPE_DESC).</summary>
        public int Get_OrderType_Details(int iOrderId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                // Returns 1 whenever the query does not throw, so callers look at the rows to tell
                // whether the project exists.
                roDs = oDb.QueryMany("SELECT OTM.ORDER_TYPE_ID, OTM.ORDER_TYPE_DESC FROM ORDER_MASTER OM INNER JOIN ORDER_TYPE_MSTR OTM ON OTM.ORDER_TYPE_ID = OM.ORDER_TYPE_ID WHERE OM.ORDER_ID = " + iOrderId);
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }
    }
    #endregion

    #region CustomPropertyTools
    /// <summary>Lists of the custom characteristics defined for tasks and for documents.</summary>
    public class CustomPropertyTools
    {
        private Tools oTools;
        private readonly GwDb oDb;

        public CustomPropertyTools(ref Tools roTools) { oTools = roTools; oDb = new GwDb(roTools); }

        /// <summary>Characteristics of tasks (object type 1): CHAR_ID, CHAR_NAME, FIELD_NAME, TABLE_ID, DATA_TYPE, LOV_TYPE.</summary>
        public int GetTaskCharacterList(ref DataSet roDs, ref string rsErr) { return List(1, ref roDs, ref rsErr); }

        /// <summary>Characteristics of documents (object type 0).</summary>
        public int GetDocumentCharecterList(ref DataSet roDs, ref string rsErr) { return List(0, ref roDs, ref rsErr); }

        /// <summary>
        /// Both public lists go through this method; iObjectType picks the link rows, 1 for tasks
        /// and 0 for documents. DISTINCT collapses identical rows from repeated links, and the rows
        /// are sorted by CHAR_NAME.
        /// </summary>
        private int List(int iObjectType, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                roDs = oDb.QueryMany("SELECT DISTINCT CM.CHAR_ID, CM.CHAR_NAME, COT.FIELD_NAME, CM.TABLE_ID, CM.DATA_TYPE, CM.LOV_TYPE FROM CUSTOM_CHAR_MSTR CM"
                    + " INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON COT.CHAR_ID = CM.CHAR_ID AND COT.OBJECT_TYPE = " + iObjectType + " ORDER BY CM.CHAR_NAME");
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }
    }
    #endregion
}
