// Stand-in helper for the DevExpress export to Excel (TreeList.ExportToXls/ExportToXlsx): writes a table of texts as
// an .xlsx workbook (a stored zip of SpreadsheetML parts) or as an Excel 2003 XML spreadsheet (.xls). Internal to DevExpress.dll.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;

namespace DevExpress.XtraTreeList
{
    /// <summary>Writes rows of texts (the first row is the header) to an Excel file.</summary>
    internal static class TreeListExport
    {
        #region Public

        /// <summary>Writes the rows to sPath: .xlsx when bXlsx, else the Excel 2003 XML format.</summary>
        public static void Write(string sPath, List<string[]> lstRows, bool bXlsx)
        {
            // In this stub, .xls output is Excel 2003 XML text saved as UTF-8, unlike DevExpress
            // ExportToXls, which writes the binary Excel 97-2003 workbook format.
            if (bXlsx) WriteXlsx(sPath, lstRows);
            else File.WriteAllText(sPath, Xml2003(lstRows), Encoding.UTF8);
        }

        #endregion

        #region Formats

        private static string Esc(string s) { return SecurityElement.Escape(s ?? "") ?? ""; }

        private static string Xml2003(List<string[]> lstRows)
        {
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\"?>\n<?mso-application progid=\"Excel.Sheet\"?>\n");
            sb.Append("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">");
            sb.Append("<Worksheet ss:Name=\"Sheet1\"><Table>");
            foreach (string[] arr in lstRows)
            {
                sb.Append("<Row>");
                foreach (string s in arr) sb.Append("<Cell><Data ss:Type=\"String\">").Append(Esc(s)).Append("</Data></Cell>");
                sb.Append("</Row>");
            }
            sb.Append("</Table></Worksheet></Workbook>");
            return sb.ToString();
        }

        private static string ColumnName(int i)
        {
            string s = "";
            for (i++; i > 0; i = (i - 1) / 26) s = (char)('A' + (i - 1) % 26) + s;
            return s;
        }

        private static void WriteXlsx(string sPath, List<string[]> lstRows)
        {
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>");
            sb.Append("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            for (int r = 0; r < lstRows.Count; r++)
            {
                sb.Append("<row r=\"").Append(r + 1).Append("\">");
                for (int c = 0; c < lstRows[r].Length; c++)
                {
                    // In this stub, every cell is written as an inline string with no styles, so
                    // numbers and dates reach Excel as text, unlike the DevExpress data-aware
                    // export, which keeps value types and formatting.
                    sb.Append("<c r=\"").Append(ColumnName(c)).Append(r + 1).Append("\" t=\"inlineStr\"><is><t xml:space=\"preserve\">")
                      .Append(Esc(lstRows[r][c])).Append("</t></is></c>");
                }
                sb.Append("</row>");
            }
            sb.Append("</sheetData></worksheet>");
            const string sHead = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>";
            const string sRel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            var lstParts = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("[Content_Types].xml", sHead + "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                    + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                    + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>"
                    + "<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>"),
                new KeyValuePair<string, string>("_rels/.rels", sHead + "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + "<Relationship Id=\"rId1\" Type=\"" + sRel + "/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>"),
                new KeyValuePair<string, string>("xl/workbook.xml", sHead + "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"" + sRel + "\">"
                    + "<sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>"),
                new KeyValuePair<string, string>("xl/_rels/workbook.xml.rels", sHead + "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + "<Relationship Id=\"rId1\" Type=\"" + sRel + "/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>"),
                new KeyValuePair<string, string>("xl/worksheets/sheet1.xml", sb.ToString()),
            };
            using (FileStream oStream = File.Create(sPath)) WriteStoredZip(oStream, lstParts);
        }

        #endregion

        #region Zip (stored entries)

        private static uint[] arrCrc;

        private static uint Crc32(byte[] arr)
        {
            if (arrCrc == null)
            {
                uint[] t = new uint[256];
                for (uint n = 0; n < 256; n++) { uint c = n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; t[n] = c; }
                arrCrc = t;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in arr) crc = arrCrc[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }

        /// <summary>Writes the parts as an uncompressed zip archive.</summary>
        private static void WriteStoredZip(Stream oStream, List<KeyValuePair<string, string>> lstParts)
        {
            BinaryWriter w = new BinaryWriter(oStream);
            MemoryStream oCentral = new MemoryStream();
            BinaryWriter c = new BinaryWriter(oCentral);
            foreach (var p in lstParts)
            {
                byte[] arrName = Encoding.UTF8.GetBytes(p.Key), arrData = Encoding.UTF8.GetBytes(p.Value);
                uint iCrc = Crc32(arrData), iOffset = (uint)oStream.Position;
                w.Write(0x04034b50u); w.Write((ushort)20); w.Write((ushort)0); w.Write((ushort)0); w.Write(0u);
                w.Write(iCrc); w.Write((uint)arrData.Length); w.Write((uint)arrData.Length); w.Write((ushort)arrName.Length); w.Write((ushort)0);
                w.Write(arrName); w.Write(arrData);
                c.Write(0x02014b50u); c.Write((ushort)20); c.Write((ushort)20); c.Write((ushort)0); c.Write((ushort)0); c.Write(0u);
                c.Write(iCrc); c.Write((uint)arrData.Length); c.Write((uint)arrData.Length); c.Write((ushort)arrName.Length);
                c.Write((ushort)0); c.Write((ushort)0); c.Write((ushort)0); c.Write((ushort)0); c.Write(0u); c.Write(iOffset); c.Write(arrName);
            }
            uint iCentralStart = (uint)oStream.Position;
            c.Flush();
            w.Write(oCentral.ToArray());
            w.Write(0x06054b50u); w.Write((ushort)0); w.Write((ushort)0); w.Write((ushort)lstParts.Count); w.Write((ushort)lstParts.Count);
            w.Write((uint)oCentral.Length); w.Write(iCentralStart); w.Write((ushort)0);
            w.Flush();
        }

        #endregion
    }
}
