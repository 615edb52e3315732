using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Shared;

namespace AppLink
{
    /// <summary>Writes tables to .xlsx files (ClosedXML), one sheet per table, in the temp folder; sFileName gets the file.</summary>
    public class ExcelInterface
    {
        /// <summary>The file written last.</summary>
        public string sFileName { get; protected set; } = string.Empty;

        public ExcelInterface() { }

        /// <summary>Creates the writer on the shared Tools.</summary>
        public ExcelInterface(ref Tools oTools) { }

        /// <summary>Writes one table. 1 on success, -1 with the message otherwise.</summary>
        public int WriteToExcel(DataTable dtData, ref string sErr)
        {
            return Write(new[] { dtData }, new string[0], ref sErr);
        }

        /// <summary>Writes one table under a title and a reference line.</summary>
        public int WriteToExcel(DataTable dtData, ref string sErr, string sTitle, string sReference)
        {
            return Write(new[] { dtData }, new[] { sTitle, sReference }, ref sErr);
        }

        /// <summary>Writes the tables of the DataSet, each under its title (the reference line on all).</summary>
        public int WriteToExcel(DataSet dsData, ref string sErr, string sTitle1, string sTitle2, string sReference)
        {
            return Write(dsData.Tables.Cast<DataTable>().ToArray(), new[] { sTitle1, sTitle2, sReference }, ref sErr);
        }

        /// <summary>Writes the tables (titles: one per table, then a common reference line).</summary>
        protected int Write(DataTable[] aTables, string[] saTitles, ref string sErr)
        {
            try
            {
                string sFile = Path.Combine(Path.GetTempPath(), "Export_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xlsx");
                using (XLWorkbook oBook = new XLWorkbook())
                {
                    for (int i = 0; i < aTables.Length; i++)
                    {
                        DataTable oDt = aTables[i];
                        string sName = string.IsNullOrEmpty(oDt.TableName) || oBook.Worksheets.Contains(oDt.TableName) ? "Sheet" + (i + 1) : oDt.TableName;
                        IXLWorksheet oSheet = oBook.Worksheets.Add(sName.Length > 31 ? sName.Substring(0, 31) : sName);
                        int iRow = 1;
                        string sTitle = saTitles.Length > i && saTitles.Length > aTables.Length ? saTitles[i] : (saTitles.Length == 2 && aTables.Length == 1 ? saTitles[0] : null);
                        string sReference = saTitles.Length > 0 ? saTitles[saTitles.Length - 1] : null;
                        if (!string.IsNullOrEmpty(sTitle)) oSheet.Cell(iRow++, 1).Value = sTitle;
                        if (!string.IsNullOrEmpty(sReference) && saTitles.Length > 1) oSheet.Cell(iRow++, 1).Value = sReference;
                        if (iRow > 1) iRow++;
                        oSheet.Cell(iRow, 1).InsertTable(oDt, false);
                        oSheet.Columns().AdjustToContents();
                    }
                    oBook.SaveAs(sFile);
                }
                sFileName = sFile;
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
        }
    }

    /// <summary>As ExcelInterface, with a result code.</summary>
    public class Excel_Interface : ExcelInterface
    {
        /// <summary>Result of a write.</summary>
        public enum enumForms { NO_ERR = 0, ERR = 1 }

        /// <summary>Writes one table; NO_ERR on success.</summary>
        public new enumForms WriteToExcel(DataTable dtData, ref string sErr)
        {
            return Write(new[] { dtData }, new string[0], ref sErr) == 1 ? enumForms.NO_ERR : enumForms.ERR;
        }
    }

    /// <summary>The link to the spreadsheet program: a new workbook is made and opened in the program the desktop has for .xlsx.</summary>
    public class WrenchExcelLink
    {
        /// <summary>How the program window is shown.</summary>
        public enum ShowMode { RESTORE = 0, MAXIMIZE = 1, MINIMIZE = 2 }

        private XLWorkbook moBook;
        private ShowMode meMode;

        /// <summary>Starts a new workbook.</summary>
        public void StartExcel(ShowMode eMode, ref string sError)
        {
            moBook = new XLWorkbook();
            meMode = eMode;
        }

        /// <summary>Adds <paramref name="iCount"/> empty sheets and opens the workbook in the spreadsheet program.</summary>
        public void AddNewWorkSheet(int iCount, ref string sError)
        {
            try
            {
                if (moBook == null) StartExcel(ShowMode.RESTORE, ref sError);
                for (int i = 0; i < Math.Max(1, iCount); i++) moBook.Worksheets.Add("Sheet" + (moBook.Worksheets.Count + 1));
                string sFile = Path.Combine(Path.GetTempPath(), "Book_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xlsx");
                moBook.SaveAs(sFile);
                Process.Start(new ProcessStartInfo(sFile) { UseShellExecute = true, WindowStyle = meMode == ShowMode.MAXIMIZE ? ProcessWindowStyle.Maximized : meMode == ShowMode.MINIMIZE ? ProcessWindowStyle.Minimized : ProcessWindowStyle.Normal });
            }
            catch (Exception ex)
            {
                sError = ex.Message;
            }
        }
    }

    /// <summary>The WBS helpers as the mail link uses them (same behaviour as the module's own WBSFunctions).</summary>
    public class WBSFunctions : WorkBreakdown.WBSFunctions
    {
        /// <summary>Creates the helpers on the shared Tools.</summary>
        public WBSFunctions(ref Tools oTools) : base(ref oTools) { }
    }
}
