using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace AppLink
{
    /// <summary>
    /// The link to the mail program: reads the selected (or dropped) mails into a MailDetails table (MailFIlePath, SenderName, To,
    /// CC, Subject, ReceivedTime). .eml headers are read; a .msg gives its file name as subject and its file time as receipt time.
    /// </summary>
    public class WrenchOutlookLink
    {
        /// <summary>Format the selected mails are saved in.</summary>
        public enum SaveAsType { MSG = 0, EML = 1 }

        /// <summary>The mails selected in the mail program.</summary>
        public DataSet Get_SelectedMails(int iOption, ref string sMessage)
        {
            return Read(OutlookHost.Explorer.SelectedMailFiles(), ref sMessage);
        }

        /// <summary>The mails of the given (dropped) files, else the selected ones.</summary>
        public DataSet Get_SelectedMails(int iOption, string[] saFiles, ref string sMessage)
        {
            return saFiles != null && saFiles.Length > 0 ? Read(saFiles, ref sMessage) : Get_SelectedMails(iOption, ref sMessage);
        }

        /// <summary>The selected mails, saved in the given format.</summary>
        public DataSet Get_SelectedMails(int iOption, SaveAsType eSaveAs, int iCount, ref string sMessage)
        {
            return Get_SelectedMails(iOption, ref sMessage);
        }

        /// <summary>Reads the mail files into the MailDetails table.</summary>
        private static DataSet Read(IEnumerable<string> saFiles, ref string sMessage)
        {
            DataTable oDt = new DataTable("MailDetails");
            foreach (string s in new[] { "MailFIlePath", "SenderName", "To", "CC", "Subject" }) oDt.Columns.Add(s, typeof(string));
            oDt.Columns.Add("ReceivedTime", typeof(DateTime));
            foreach (string sFile in saFiles.Where(File.Exists))
            {
                Dictionary<string, string> oHeaders = Path.GetExtension(sFile).Equals(".eml", StringComparison.OrdinalIgnoreCase) ? Headers(sFile) : new Dictionary<string, string>();
                DateTime dtReceived;
                if (!oHeaders.TryGetValue("date", out string sDate) || !DateTime.TryParse(sDate.Split('(')[0].Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dtReceived))
                    dtReceived = File.GetLastWriteTime(sFile);
                oDt.Rows.Add(sFile, oHeaders.TryGetValue("from", out string sFrom) ? sFrom : string.Empty, oHeaders.TryGetValue("to", out string sTo) ? sTo : string.Empty, oHeaders.TryGetValue("cc", out string sCc) ? sCc : string.Empty,
                    oHeaders.TryGetValue("subject", out string sSubject) ? sSubject : Path.GetFileNameWithoutExtension(sFile), new DateTime(dtReceived.Ticks - dtReceived.Ticks % TimeSpan.TicksPerSecond));
            }
            if (oDt.Rows.Count == 0) sMessage = "No mail selected.";
            DataSet oDs = new DataSet();
            oDs.Tables.Add(oDt);
            return oDs;
        }

        /// <summary>The header lines of an .eml file (unfolded, names in lower case).</summary>
        private static Dictionary<string, string> Headers(string sFile)
        {
            Dictionary<string, string> oHeaders = new Dictionary<string, string>();
            string sLast = null;
            foreach (string sLine in File.ReadLines(sFile, Encoding.UTF8))
            {
                if (sLine.Length == 0) break;
                if ((sLine[0] == ' ' || sLine[0] == '\t') && sLast != null) { oHeaders[sLast] += " " + sLine.Trim(); continue; }
                int i = sLine.IndexOf(':');
                if (i <= 0) continue;
                sLast = sLine.Substring(0, i).Trim().ToLowerInvariant();
                if (!oHeaders.ContainsKey(sLast)) oHeaders[sLast] = sLine.Substring(i + 1).Trim();
            }
            return oHeaders;
        }
    }
}

// Extension methods in the global namespace, so the callers find them without importing the module.
/// <summary>The variants of the mail calls that hand their message back through an out parameter.</summary>
public static class WrenchOutlookLinkOutCalls
{
    public static DataSet Get_SelectedMails(this AppLink.WrenchOutlookLink oLink, int iOption, out string sMessage)
    {
        sMessage = string.Empty;
        return oLink.Get_SelectedMails(iOption, ref sMessage);
    }

    public static DataSet Get_SelectedMails(this AppLink.WrenchOutlookLink oLink, int iOption, string[] saFiles, out string sMessage)
    {
        sMessage = string.Empty;
        return oLink.Get_SelectedMails(iOption, saFiles, ref sMessage);
    }
}
