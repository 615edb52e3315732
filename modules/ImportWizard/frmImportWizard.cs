/*
 * Moves a WBS's tasks between WBS_DETAILS and files, driven by properties the caller sets before
 * showing the form. Run checks IsExport and IsUpdate to choose Export, Update or Import. Update
 * and Import both read the file through ReadFile, which turns the first row into upper-case column
 * names with underscores. Value then converts each cell to the type of its task column. Each write
 * path collects its SQL statements and runs them in one Db.Exec call. WBSTools writes spreadsheet
 * templates whose headers are the names ReadFile and Import look for.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ClosedXML.Excel;
using Shared;
using ModuleKit;

namespace ImportWizard
{
    /// <summary>
    /// Moves a WBS's tasks between the database and spreadsheet (.xlsx) or CSV files, and reads Microsoft Project XML plans. Export writes
    /// the tasks handed in (or the WBS's tasks); Update writes the file's values back to the tasks of its TASK_ID column (a plan's UID);
    /// Import adds the file's rows as tasks of the WBS (under the parent task when one is given; a LEVEL column, a plan's outline level,
    /// nests rows under the last row of the level above); tasks imported from a plan keep it, stored, in EXTERNAL_APPLINK_ID.
    /// </summary>
    public class frmImportWizard : Form
    {
        #region Codes

        /// <summary>Operations of the wizard (eOperation).</summary>
        public static class Operation
        {
            /// <summary>
            /// Only Export and ExpTask select the export path; Update selects the update path, and
            /// every other code, ImportBulk included, runs Import.
            /// </summary>
            public const int Import = 1, ImportBulk = 2, Update = 3, Export = 4, ExpTask = 5;
        }

        /// <summary>Kind of file imported.</summary>
        public enum ImportFileTypes { Excel = 0, Csv = 1, ProjectPlanning = 2 }

        /// <summary>Task columns taken from a file (file column, either the name or its caption).</summary>
        private static readonly string[] saTaskColumns = { "TASK_NAME", "TASK_CODE", "WBS_CODE", "PLAN_START_DATE", "PLAN_FINISH_DATE", "FORECAST_START_DATE", "FORECAST_FINISH_DATE",
            "PERCENT_COMPLETED", "REMARKS", "DOC_NO", "CLIENT_DOC_NO", "VENDOR_DOC_NO", "CONTRIBUTION_TO_PROJECT", "PRIORITY", "IS_MILESTONE" };

        #endregion

        #region Fields and properties

        private Tools oTools;
        private readonly TextBox txtFile = new TextBox { Width = 420 };
        private readonly Label lblOperation = new Label { AutoSize = true };
        private readonly Label lblResult = new Label { AutoSize = true, ForeColor = Color.DarkBlue };

        /// <summary>
        /// Set by Run after an import or update of at least one row, and only when a parent task
        /// was given.
        /// </summary>
        public bool bAddSubTaskSucceded { get; private set; }
        public bool bCsvFormat { get; set; }
        public bool bforSubTaskExport { get; set; }
        public bool bImportSucceeded { get; private set; }
        /// <summary>
        /// A value of 1 selects Update in the same way as eOperation = Update, unless an export
        /// flag is set.
        /// </summary>
        public int CallForUpdate { get; set; }
        public int eOperation { get; set; } = Operation.Import;
        public int ExtApplinkID { get; set; } = -1;
        public int iBulkCopy { get; set; }
        public int iOrderId { get; set; } = -1;
        public int iPackageBasedProgress { get; set; }
        /// <summary>
        /// The task that imported rows go under, and whose level they continue from; 0 or less
        /// imports them at the top of the WBS.
        /// </summary>
        public int iParentTaskIdForSubTasks { get; set; }
        public int iParentTaskLevel { get; set; }
        public int iProjectRevisionId { get; set; }
        public int iWbsID { get; set; } = -1;
        /// <summary>
        /// When set, Export writes this table in preference to oDtWBSDetails or a query.
        /// </summary>
        public DataTable oDtSubTaskInfo { get; set; }
        public DataTable oDtWBSDetails { get; set; }
        public ImportFileTypes oImportFileType { get; set; }
        public string sOrderNoForImport { get; set; } = string.Empty;

        #endregion

        #region Construction

        public frmImportWizard(ref Tools oTools, int iWbsId, int iOrderId) : this(oTools, iWbsId, iOrderId) { }

        public frmImportWizard(ref Tools oTools, int iWbsId, int iOrderId, int iMode, int iImportStatus) : this(oTools, iWbsId, iOrderId) { }

        /// <summary>
        /// With a task given, Import places the rows under it, and Run reports the sub-task import
        /// through bAddSubTaskSucceded.
        /// </summary>
        public frmImportWizard(int iWbsId, int iOrderId, int iTaskId, DataSet dsTasks, ref Tools oTools) : this(oTools, iWbsId, iOrderId)
        {
            iParentTaskIdForSubTasks = iTaskId;
        }

        /// <summary>
        /// The TASKS table, when present, becomes the rows Export writes in place of a fresh query.
        /// </summary>
        public frmImportWizard(ref DataSet dsMain, int iWbsId, int iOrderId, ref Tools oTools) : this(oTools, iWbsId, iOrderId)
        {
            if (dsMain != null && dsMain.Tables.Contains("TASKS")) oDtWBSDetails = dsMain.Tables["TASKS"];
        }

        /// <summary>
        /// Every public constructor chains here to set the WBS, the order and the controls.
        /// </summary>
        private frmImportWizard(Tools oTools, int iWbsId, int iOrderId)
        {
            this.oTools = oTools;
            iWbsID = iWbsId;
            this.iOrderId = iOrderId;
            Text = "Import / export tasks";
            Size = new Size(560, 170);
            StartPosition = FormStartPosition.CenterParent;
            Button btnBrowse = new Button { Text = "...", Width = 30 };
            btnBrowse.Click += (s, e) => Browse();
            Button btnRun = new Button { Text = "Run" };
            btnRun.Click += (s, e) => Run();
            Button btnClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel pnl = new FlowLayoutPanel { Dock = DockStyle.Fill };
            pnl.Controls.AddRange(new Control[] { lblOperation, new Label { Width = 500, Height = 1 }, new Label { Text = "File", AutoSize = true }, txtFile, btnBrowse, btnRun, btnClose, lblResult });
            Controls.Add(pnl);
            CancelButton = btnClose;
            // The label text is set on Shown rather than in the constructor, so it reflects the
            // operation properties the caller assigns after construction.
            Shown += (s, e) => lblOperation.Text = IsExport ? "Export the tasks to a file." : IsUpdate ? "Update the tasks from a file (column TASK_ID)." : "Import tasks from a file.";
        }

        /// <summary>
        /// Export takes precedence: bforSubTaskExport forces an export even when eOperation or
        /// CallForUpdate asks for an update.
        /// </summary>
        private bool IsExport { get { return eOperation == Operation.Export || eOperation == Operation.ExpTask || bforSubTaskExport; } }

        private bool IsUpdate { get { return !IsExport && (eOperation == Operation.Update || CallForUpdate == 1); } }

        #endregion

        #region Running

        private void Browse()
        {
            // The CSV filter is offered alone when bCsvFormat is set, and the Project XML filter
            // alone for a plan import; otherwise .xlsx is offered first, with .csv as the second
            // choice.
            string sFilter = bCsvFormat ? "CSV files (*.csv)|*.csv" : oImportFileType == ImportFileTypes.ProjectPlanning && !IsExport ? "Microsoft Project XML (*.xml)|*.xml"
                : "Excel files (*.xlsx)|*.xlsx|CSV files (*.csv)|*.csv";
            // Exports get a save dialog with a default name; imports and updates get an open
            // dialog.
            FileDialog oDlg = IsExport ? (FileDialog)new SaveFileDialog { Filter = sFilter, FileName = "Tasks" + (bCsvFormat ? ".csv" : ".xlsx") } : new OpenFileDialog { Filter = sFilter };
            using (oDlg) if (oDlg.ShowDialog() == DialogResult.OK) txtFile.Text = oDlg.FileName;
        }

        private void Run()
        {
            string sErr = string.Empty;
            string sFile = txtFile.Text.Trim();
            // An empty box opens the file dialog once; if the user cancels it, nothing runs.
            if (sFile.Length == 0) { Browse(); sFile = txtFile.Text.Trim(); }
            if (sFile.Length == 0) return;
            try
            {
                // A negative count means failure, and sErr then carries the message shown.
                int iCount = IsExport ? Export(sFile, ref sErr) : IsUpdate ? Update(sFile, ref sErr) : Import(sFile, ref sErr);
                if (iCount < 0) { MessageBox.Show(sErr, oTools.ApplicationName); return; }
                lblResult.Text = iCount + (IsExport ? " task(s) exported." : IsUpdate ? " task(s) updated." : " task(s) imported.");
                // Exports never set the success flags, and neither does a run that touched zero
                // rows.
                if (!IsExport && iCount > 0)
                {
                    bImportSucceeded = true;
                    bAddSubTaskSucceded = iParentTaskIdForSubTasks > 0;
                }
            }
            catch (Exception ex)
            {
                // Errors from file access, ClosedXML or XML parsing end up here as a message box,
                // with the success flags left unchanged.
                MessageBox.Show(ex.Message, oTools.ApplicationName);
            }
        }

        /// <summary>Writes the tasks to the file; the number written.</summary>
        private int Export(string sFile, ref string sErr)
        {
            // TASK_LEVEL is aliased as LEVEL and TASK_ID is kept, so an exported file can be fed
            // back to Update (by TASK_ID) or to Import (nesting by LEVEL).
            DataTable oDt = oDtSubTaskInfo ?? oDtWBSDetails ?? Db.Table(oTools, ref sErr,
                "SELECT TASK_ID, TASK_LEVEL AS LEVEL, " + string.Join(", ", saTaskColumns) + " FROM WBS_DETAILS WHERE WBS_ID = {0} ORDER BY SLNO", iWbsID);
            if (oDt == null) return -1;
            // bCsvFormat forces CSV output even when the chosen name ends in .xlsx.
            if (bCsvFormat || sFile.EndsWith(".csv", StringComparison.OrdinalIgnoreCase))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(string.Join(",", oDt.Columns.Cast<DataColumn>().Select(c => Csv(c.ColumnName)).ToArray()));
                // Dates are written as yyyy-MM-dd HH:mm:ss and numbers in invariant culture; a
                // DBNull becomes an empty field, because Convert.ToString returns an empty string
                // for it.
                foreach (DataRow r in oDt.Rows) sb.AppendLine(string.Join(",", r.ItemArray.Select(o => Csv(o is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(o, CultureInfo.InvariantCulture))).ToArray()));
                File.WriteAllText(sFile, sb.ToString(), Encoding.UTF8);
            }
            else
            {
                using (XLWorkbook oBook = new XLWorkbook())
                {
                    // The table is written with a header row, so the data starts on row 2, which
                    // is where ReadFile expects the headers.
                    oBook.Worksheets.Add("Tasks").Cell(1, 1).InsertTable(oDt.Copy(), "Tasks", true);
                    oBook.SaveAs(sFile);
                }
            }
            // This is the count of source rows, not of lines written; the header line is not
            // counted.
            return oDt.Rows.Count;
        }

        private static string Csv(string s)
        {
            // Quotes a field only when it holds a comma, quote or line break, doubling inner
            // quotes: a"b becomes "a""b", while abc stays as it is.
            return s.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
        }

        /// <summary>Writes the file's values to the tasks of its TASK_ID column; the number updated.</summary>
        private int Update(string sFile, ref string sErr)
        {
            DataTable oDt = ReadFile(sFile);
            // Without TASK_ID there is no way to tell which task a row belongs to, so the whole
            // file is refused.
            if (!oDt.Columns.Contains("TASK_ID")) { sErr = "The file has no TASK_ID column."; return -1; }
            // Only the known task columns present in the file are written; any other column in the
            // file is ignored.
            List<string> lstCols = saTaskColumns.Where(c => oDt.Columns.Contains(c)).ToList();
            List<string> lstSql = new List<string>();
            List<int> lstTasks = new List<int>();
            DateTime dtNow = Db.Now(oTools);
            foreach (DataRow r in oDt.Rows)
            {
                int iTask = Db.Col(r, "TASK_ID");
                // Rows without a positive TASK_ID are skipped; if the file has no known columns,
                // every row is skipped and the method returns 0.
                if (iTask <= 0 || lstCols.Count == 0) continue;
                lstTasks.Add(iTask);
                // Placeholders {0} to {3} are the task, the WBS, the user and the time, and file
                // columns follow from {4}. For columns TASK_NAME and REMARKS the SET list is
                // "TASK_NAME = {4}, REMARKS = {5}". An empty cell becomes null through Value.
                object[] aValues = new object[] { iTask, iWbsID, oTools.LoginName, dtNow }.Concat(lstCols.Select(c => Value(c, r[c]))).ToArray();
                // When iWbsID is 0 or less the WBS condition is true, so any task id matches;
                // otherwise only tasks of this WBS are changed.
                lstSql.Add(Db.Sql(oTools, "UPDATE WBS_DETAILS SET " + string.Join(", ", lstCols.Select((c, i) => c + " = {" + (i + 4) + "}").ToArray()) +
                    ", LAST_EDITED_BY = {2}, LAST_EDITED_ON = {3} WHERE TASK_ID = {0} AND ({1} <= 0 OR WBS_ID = {1})", aValues));
            }
            if (lstSql.Count == 0) return 0;
            // the tasks the statements reach: those of the file's ids that are tasks of this WBS
            int iUpdated = Db.Int(oTools, 0, "SELECT COUNT(*) FROM WBS_DETAILS WHERE TASK_ID IN ({0}) AND ({1} <= 0 OR WBS_ID = {1})", lstTasks, iWbsID);
            // All updates go in one Db.Exec call; only a return of 1 yields the count.
            return Db.Exec(oTools, ref sErr, lstSql.ToArray()) == 1 ? iUpdated : -1;
        }

        /// <summary>Adds the file's rows as tasks of the WBS; the number added.</summary>
        private int Import(string sFile, ref string sErr)
        {
            if (iWbsID <= 0) { sErr = "No WBS to import into."; return -1; }
            DataTable oDt = ReadFile(sFile);
            if (!oDt.Columns.Contains("TASK_NAME")) { sErr = "The file has no TASK_NAME column."; return -1; }
            // PRIORITY is left out of the generic columns because it has its own fixed slot, {9},
            // with a default.
            List<string> lstCols = saTaskColumns.Where(c => oDt.Columns.Contains(c) && c != "PRIORITY").ToList();
            // Example: under a parent at TASK_LEVEL 2 the base is 3, so a LEVEL 1 row is stored at
            // level 3; with no parent the base is 0, and LEVEL 1 is stored as 1.
            int iBaseLevel = iParentTaskIdForSubTasks > 0 ? Db.Int(oTools, 0, "SELECT TASK_LEVEL FROM WBS_DETAILS WHERE TASK_ID = {0}", iParentTaskIdForSubTasks) + 1 : 0;
            // SLNO continues from the WBS's current highest value, so imported rows sort after the
            // existing tasks in file order.
            int iSlNo = Db.Int(oTools, 0, "SELECT COALESCE(MAX(SLNO), 0) FROM WBS_DETAILS WHERE WBS_ID = {0}", iWbsID);
            // Tasks of a project plan keep the plan, stored as a file, in EXTERNAL_APPLINK_ID (the MS Project import details).
            int iPlanFile = -1;
            // For files other than plans, iPlanFile stays -1 and EXTERNAL_APPLINK_ID is written as
            // null.
            if (oImportFileType == ImportFileTypes.ProjectPlanning && new Utilities.DocumentTools(ref oTools).Add_File(ref iPlanFile, sFile, ref sErr, NucleusEnumerators.Document.DocumentType.PLANNER) != 1) return -1;
            // Maps a level to the id of the last task placed at it; level 0 is the task the import
            // goes under.
            Dictionary<int, int> oLastAtLevel = new Dictionary<int, int> { { 0, iParentTaskIdForSubTasks } };
            // As a task added in the window, an imported task takes its parent's genealogy, else the default task genealogy, and priority Low (0):
            // each parent is the task the import goes under or one imported under it, so all take that task's genealogy.
            object oGeno = Db.Scalar(oTools, ref sErr, "SELECT GENO_KEY FROM WBS_DETAILS WHERE TASK_ID = {0}", iParentTaskIdForSubTasks);
            int iDefaultGeno = -1;
            if (oGeno == null && new LevelManager.LevelTools(ref oTools).GetDefaultTaskGenealogy(ref iDefaultGeno, ref sErr) == 1) oGeno = iDefaultGeno;
            List<string> lstSql = new List<string>();
            HashSet<int> oParents = new HashSet<int>();
            DateTime dtNow = Db.Now(oTools);
            foreach (DataRow r in oDt.Rows)
            {
                // Rows with a blank name are skipped before an id or SLNO is taken, so they leave
                // no gaps.
                if (Db.Str(r, "TASK_NAME").Trim().Length == 0) continue;
                // A missing or blank LEVEL counts as 1, and values below 1 are raised to 1.
                int iLevel = Math.Max(1, Db.Col(r, "LEVEL", 1));
                // Example with levels 1, 2, 2, 1, 3 under parent P: A goes under P, then B and C
                // under A, then D under P. The level 3 row finds no level 2 entry (it was removed
                // after D), so it falls back to P.
                int iParent = oLastAtLevel.TryGetValue(iLevel - 1, out int p) ? p : iParentTaskIdForSubTasks;
                int iTask = Db.NextId(oTools, "NEXT_TASK_ID", ref sErr);
                if (iTask < 0) return -1;
                oLastAtLevel[iLevel] = iTask;
                // Deeper entries are dropped so that a later deeper row cannot attach to a task
                // from an earlier branch.
                foreach (int k in oLastAtLevel.Keys.Where(k => k > iLevel).ToList()) oLastAtLevel.Remove(k);
                // Each parent used is collected so it can be marked as a summary after the
                // inserts.
                if (iParent > 0) oParents.Add(iParent);
                // Placeholders {0} to {9} are the fixed values (parent null at the top, level,
                // SLNO, user, time, plan file, genealogy, priority, with an empty PRIORITY
                // becoming 0), and file columns follow from {10}.
                object[] aValues = new object[] { iTask, iWbsID, iParent > 0 ? (object)iParent : null, iBaseLevel + iLevel - 1, ++iSlNo, oTools.LoginName, dtNow, iPlanFile > 0 ? (object)iPlanFile : null,
                    oGeno, Value("PRIORITY", Db.Str(r, "PRIORITY")) ?? 0 }.Concat(lstCols.Select(c => Value(c, r[c]))).ToArray();
                lstSql.Add(Db.Sql(oTools, "INSERT INTO WBS_DETAILS (TASK_ID, WBS_ID, PARENT_ID, TASK_LEVEL, SLNO, TASK_REVNO, STATUS, IS_SUMMARY, LAST_EDITED_BY, LAST_EDITED_ON, EXTERNAL_APPLINK_ID, GENO_KEY, PRIORITY" +
                    string.Concat(lstCols.Select(c => ", " + c).ToArray()) + ") VALUES ({0}, {1}, {2}, {3}, {4}, 0, 0, 0, {5}, {6}, {7}, {8}, {9}" +
                    string.Concat(lstCols.Select((c, i) => ", {" + (i + 10) + "}").ToArray()) + ")", aValues));
            }
            if (lstSql.Count == 0) return 0;
            // Appended after the inserts so it runs once the rows exist; it also marks the task
            // the import went under.
            if (oParents.Count > 0) lstSql.Add(Db.Sql(oTools, "UPDATE WBS_DETAILS SET IS_SUMMARY = 1 WHERE TASK_ID IN ({0})", oParents.ToList()));
            // The number of inserts is the statement count minus the optional summary update.
            return Db.Exec(oTools, ref sErr, lstSql.ToArray()) == 1 ? lstSql.Count - (oParents.Count > 0 ? 1 : 0) : -1;
        }

        /// <summary>A file value in the type of the task column (dates, numbers, text); null when empty.</summary>
        private static object Value(string sColumn, object oValue)
        {
            // Convert.ToString gives an empty string for DBNull, so both null-like cases end up
            // returning null.
            string s = Convert.ToString(oValue, CultureInfo.InvariantCulture).Trim();
            if (oValue is DBNull || s.Length == 0) return null;
            // A DateTime cell is kept as it is; text is parsed in the current culture, and text
            // that can't be parsed becomes null rather than an error.
            if (sColumn.EndsWith("_DATE")) return oValue is DateTime d ? d : DateTime.TryParse(s, out DateTime dt) ? (object)dt : null;
            // Decimals are parsed in invariant culture, so "12.5" gives 12.5 while "12,5" does not
            // parse as 12.5.
            if (sColumn == "PERCENT_COMPLETED" || sColumn == "CONTRIBUTION_TO_PROJECT") return decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal m) ? (object)m : null;
            // Text that is not a whole number, such as "Yes", gives null; for PRIORITY, Import
            // then substitutes 0.
            if (sColumn == "PRIORITY" || sColumn == "IS_MILESTONE") return int.TryParse(s, out int i) ? (object)i : null;
            return s;
        }

        /// <summary>The first sheet (or the CSV, or a Project XML file's tasks) as a table; column names upper case with blanks as underscores.</summary>
        private static DataTable ReadFile(string sFile)
        {
            // Every column is typed as a string; type conversion is left to Value.
            DataTable oDt = new DataTable();
            List<string[]> lstRows = new List<string[]>();
            if (sFile.EndsWith(".csv", StringComparison.OrdinalIgnoreCase))
            {
                // Blank lines are dropped, and each remaining line is split on its own.
                foreach (string sLine in File.ReadAllLines(sFile, Encoding.UTF8)) if (sLine.Trim().Length > 0) lstRows.Add(SplitCsv(sLine));
            }
            else if (sFile.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
            {
                // A Microsoft Project XML file: one row per task below the project summary (OutlineLevel 0).
                string[] saMsp = { "UID", "OutlineLevel", "Name", "Start", "Finish", "PercentComplete", "Notes" };
                // A header row is added here so that the plan fields map onto task columns; UID
                // becomes TASK_ID, so Update can match tasks by the plan's UIDs.
                lstRows.Add(new[] { "TASK_ID", "LEVEL", "TASK_NAME", "PLAN_START_DATE", "PLAN_FINISH_DATE", "PERCENT_COMPLETED", "REMARKS" });
                foreach (System.Xml.Linq.XElement x in System.Xml.Linq.XDocument.Load(sFile).Descendants().Where(e => e.Name.LocalName == "Task"))
                {
                    // Elements are matched by local name, so the file's XML namespace does not
                    // matter; a missing element gives an empty string.
                    string[] saRow = saMsp.Select(n => (string)x.Elements().FirstOrDefault(e => e.Name.LocalName == n) ?? string.Empty).ToArray();
                    if (saRow[1] != "0") lstRows.Add(saRow);
                }
            }
            else
            {
                using (XLWorkbook oBook = new XLWorkbook(sFile))
                {
                    // An empty sheet has no used range and yields an empty table. Date cells use
                    // the same text format as the export, and other cells keep their displayed
                    // text.
                    IXLRange oRange = oBook.Worksheet(1).RangeUsed();
                    if (oRange != null)
                        foreach (IXLRangeRow r in oRange.Rows())
                            lstRows.Add(r.Cells().Select(c => c.DataType == XLDataType.DateTime ? c.GetDateTime().ToString("yyyy-MM-dd HH:mm:ss") : c.GetFormattedString()).ToArray());
                }
            }
            // With no rows there are no columns either, so Update and Import report the required
            // column as missing.
            if (lstRows.Count == 0) return oDt;
            foreach (string sHead in lstRows[0])
            {
                // For example, " Task name" becomes TASK_NAME. A blank or repeated header becomes
                // COLUMN plus its position; a second REMARKS in the third column becomes COLUMN2.
                string sName = sHead.Trim().ToUpperInvariant().Replace(' ', '_');
                oDt.Columns.Add(sName.Length == 0 || oDt.Columns.Contains(sName) ? "COLUMN" + oDt.Columns.Count : sName, typeof(string));
            }
            // Cells beyond the header width are dropped, and a short row leaves its remaining
            // columns null.
            foreach (string[] saRow in lstRows.Skip(1)) oDt.Rows.Add(saRow.Take(oDt.Columns.Count).Cast<object>().ToArray());
            return oDt;
        }

        /// <summary>
        /// Splits one CSV line, reversing Csv: a,"b,c","d""e" gives a, then b,c, then d"e.
        /// </summary>
        private static string[] SplitCsv(string sLine)
        {
            List<string> lst = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool bQuoted = false;
            for (int i = 0; i < sLine.Length; i++)
            {
                char c = sLine[i];
                // A doubled quote inside a quoted field is a literal quote; the index skips its
                // second half.
                if (bQuoted && c == '"' && i + 1 < sLine.Length && sLine[i + 1] == '"') { sb.Append('"'); i++; }
                else if (c == '"') bQuoted = !bQuoted;
                else if (c == ',' && !bQuoted) { lst.Add(sb.ToString()); sb.Clear(); }
                else sb.Append(c);
            }
            // The last field is always added, so "a," yields two fields, a and an empty string.
            lst.Add(sb.ToString());
            return lst.ToArray();
        }

        #endregion
    }

    /// <summary>Import templates: a spreadsheet with the columns the import reads (basic: name, code, dates; advanced: all).</summary>
    public class WBSTools
    {
        private Tools oTools;

        public bool bGenerateTemplate { get; set; }
        public int iOrderID { get; set; } = -1;
        public int iPackageBasedProgress { get; set; }
        public int iWbsID { get; set; } = -1;

        public WBSTools(ref Tools oTools)
        {
            this.oTools = oTools;
        }

        /// <summary>
        /// Writes the template to <paramref name="sPath"/> (a file the user picks when none is given) and opens it; the columns of
        /// a stored export template (<paramref name="oDtFields"/>, FIELD_NAME by SL_NO) stand in place of the basic or advanced ones.
        /// </summary>
        public void GenerateTemplate(bool bBasic, string sPath = null, DataTable oDtFields = null)
        {
            // The stored fields come first, ordered by SL_NO. The built-in lists start with LEVEL
            // and TASK_NAME, so a filled-in template nests on import, and the advanced list covers
            // every column the import reads.
            string[] saColumns = oDtFields != null ? oDtFields.Select("", "SL_NO").Select(r => r["FIELD_NAME"].ToString()).ToArray() : bBasic
                ? new[] { "LEVEL", "TASK_NAME", "TASK_CODE", "PLAN_START_DATE", "PLAN_FINISH_DATE", "REMARKS" }
                : new[] { "LEVEL", "TASK_NAME", "TASK_CODE", "WBS_CODE", "PLAN_START_DATE", "PLAN_FINISH_DATE", "FORECAST_START_DATE", "FORECAST_FINISH_DATE", "PERCENT_COMPLETED",
                    "REMARKS", "DOC_NO", "CLIENT_DOC_NO", "VENDOR_DOC_NO", "CONTRIBUTION_TO_PROJECT", "PRIORITY", "IS_MILESTONE" };
            // The dialog appears only when no path was given; cancelling it returns without
            // writing anything.
            if (string.IsNullOrEmpty(sPath))
                using (SaveFileDialog oDlg = new SaveFileDialog { Filter = "Excel files (*.xlsx)|*.xlsx", FileName = bBasic ? "BasicTemplate.xlsx" : "AdvancedTemplate.xlsx" })
                {
                    if (oDlg.ShowDialog() != DialogResult.OK) return;
                    sPath = oDlg.FileName;
                }
            using (XLWorkbook oBook = new XLWorkbook())
            {
                IXLWorksheet oSheet = oBook.Worksheets.Add("Tasks");
                // The headers are already in the upper-case form that ReadFile produces, so they
                // match the task columns exactly.
                for (int i = 0; i < saColumns.Length; i++) oSheet.Cell(1, i + 1).Value = saColumns[i];
                oSheet.Row(1).Style.Font.Bold = true;
                oSheet.Columns().AdjustToContents();
                oBook.SaveAs(sPath);
            }
            string sErr = string.Empty;
            // Opens the file just written.
            Document.DocVault.Shell(sPath, ref sErr);
        }
    }
}
