/*
 * Turns a task view's headers and cell texts into a file in one of two formats. The HTML writer
 * encodes every title, header and cell and puts them into one bordered table. The PDF writer lays
 * the rows out as fixed-width Courier text lines and picks a font size that fits the widest line
 * on a landscape A4 page. It then splits the lines into pages and builds the PDF objects,
 * cross-reference table and trailer itself, writing all text as Windows-1252 bytes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace WorkBreakdown
{
    /// <summary>Writes the rows a task view shows (headers and cell texts) to an HTML page or a plain PDF document.</summary>
    internal static class WBSViewExport
    {
        /// <summary>An HTML page with the title and one table.</summary>
        internal static void WriteHtml(string sPath, string sTitle, List<string> lHeaders, List<string[]> lRows)
        {
            StringBuilder sb = new StringBuilder("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>")
                .Append(WebUtility.HtmlEncode(sTitle)).Append("</title></head><body><h3>").Append(WebUtility.HtmlEncode(sTitle))
                .Append("</h3>\n<table border=\"1\" cellspacing=\"0\" cellpadding=\"3\"><tr>");
            foreach (string s in lHeaders) sb.Append("<th>").Append(WebUtility.HtmlEncode(s)).Append("</th>");
            sb.Append("</tr>\n");
            foreach (string[] aRow in lRows)
            {
                sb.Append("<tr>");
                // white-space:pre keeps the spaces and line breaks of a cell's text, and a null
                // cell is written as an empty one.
                foreach (string s in aRow) sb.Append("<td style=\"white-space:pre\">").Append(WebUtility.HtmlEncode(s ?? "")).Append("</td>");
                sb.Append("</tr>\n");
            }
            File.WriteAllText(sPath, sb.Append("</table></body></html>\n").ToString(), Encoding.UTF8);
        }

        /// <summary>A landscape A4 PDF in Courier: the title, then the table as fixed-width lines, as many pages as needed.</summary>
        internal static void WritePdf(string sPath, string sTitle, List<string> lHeaders, List<string[]> lRows)
        {
            // Each column is as wide as its header or its longest cell, capped at 40 characters; a
            // row shorter than the headers counts 0 for its missing columns.
            int[] aWidth = lHeaders.Select((h, i) => Math.Min(40, Math.Max(h.Length, lRows.Select(r => i < r.Length ? (r[i] ?? "").Length : 0).DefaultIfEmpty(0).Max()))).ToArray();
            // Cells are cut or right-padded to their column width so the columns line up, and
            // missing cells become blanks.
            Func<IList<string>, string> Line = a => string.Join(" | ", aWidth.Select((w, i) => { string s = i < a.Count ? a[i] ?? "" : ""; return (s.Length > w ? s.Substring(0, w) : s).PadRight(w); }));
            List<string> lLines = new List<string> { sTitle, "", Line(lHeaders), new string('-', Line(lHeaders).Length) };
            lLines.AddRange(lRows.Select(r => Line(r)));
            int iChars = lLines.Max(l => l.Length);
            // Courier glyphs are 0.6 of the font size wide, so this fits the widest line into 780
            // points, clamped to 4..9; for example, 200 characters gives 780 / 120 = 6.5.
            double dSize = Math.Max(4, Math.Min(9, 780.0 / (Math.Max(iChars, 1) * 0.6)));
            // 520 points of page height are divided by the leading (1.2 × size), so size 9 gives
            // 48 lines per page.
            int iPerPage = (int)((560 - 40) / (dSize * 1.2));
            List<string> lObjects = new List<string>();
            List<int> lPages = new List<int>();
            for (int iFirst = 0; iFirst < lLines.Count || iFirst == 0; iFirst += iPerPage)
            {
                // Text starts near the top left of the 842×595 page, and each ' operator moves
                // down one leading before it shows its line.
                StringBuilder sbText = new StringBuilder("BT /F1 " + dSize.ToString("0.##", CultureInfo.InvariantCulture) + " Tf 20 575 Td " + (dSize * 1.2).ToString("0.##", CultureInfo.InvariantCulture) + " TL\n");
                // Backslashes are escaped before parentheses so that the added escapes are not
                // doubled and each literal string stays balanced.
                foreach (string s in lLines.Skip(iFirst).Take(iPerPage))
                    sbText.Append("(").Append(s.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") '\n");
                string sStream = sbText.Append("ET").ToString();
                // The length is counted in Windows-1252 bytes because that is how the stream is
                // written out.
                lObjects.Add("<< /Length " + Encoding.GetEncoding(1252).GetByteCount(sStream) + " >>\nstream\n" + sStream + "\nendstream");
                // Objects 1 to 3 are the catalog, page tree and font, so list index n becomes
                // object n+4. The content stream just added is object Count+3, and the page gets
                // the next number, which is kept in lPages.
                lObjects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 842 595] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (lObjects.Count + 3) + " 0 R >>");
                lPages.Add(lObjects.Count + 3);
                if (lLines.Count == 0) break;
            }
            List<string> lAll = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", lPages.Select(p => p + " 0 R")) + "] /Count " + lPages.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>" };
            lAll.AddRange(lObjects);
            Encoding oEnc = Encoding.GetEncoding(1252);
            using (MemoryStream oStream = new MemoryStream())
            {
                List<long> lOffsets = new List<long>();
                Action<string> Write = s => { byte[] a = oEnc.GetBytes(s); oStream.Write(a, 0, a.Length); };
                Write("%PDF-1.4\n");
                for (int i = 0; i < lAll.Count; i++) { lOffsets.Add(oStream.Position); Write((i + 1) + " 0 obj\n" + lAll[i] + "\nendobj\n"); }
                long lXref = oStream.Position;
                // Each xref entry is exactly 20 bytes. Entry 0 is the free-list head, and the
                // objects follow in the order their offsets were recorded.
                Write("xref\n0 " + (lAll.Count + 1) + "\n0000000000 65535 f \n" + string.Concat(lOffsets.Select(o => o.ToString("0000000000") + " 00000 n \n")));
                Write("trailer\n<< /Size " + (lAll.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + lXref + "\n%%EOF\n");
                File.WriteAllBytes(sPath, oStream.ToArray());
            }
        }
    }
}
