using System;
using System.IO;
using System.Xml;

namespace WorkBreakdown
{
    /// <summary>
    /// Reads and writes the local settings file (WrenchConfig.xml in the program folder): one element per
    /// section under the root, one child element per key holding the value as text.
    /// </summary>
    public static class Manager
    {
        private const string ROOT = "WrenchConfig";

        /// <summary>
        /// Reads the value of sKey in section sSection. A missing file, section or key gives an empty value
        /// and 1; -1 on failure with the message in rsErr.
        /// </summary>
        public static int ReadData(string sSection, string sKey, ref string rsValue, string sFilePath, ref string rsErr)
        {
            try
            {
                rsValue = string.Empty;
                if (!File.Exists(sFilePath))
                    return 1;
                XmlDocument oDoc = new XmlDocument();
                oDoc.Load(sFilePath);
                XmlNode oNode = oDoc.DocumentElement == null ? null : oDoc.DocumentElement.SelectSingleNode(sSection + "/" + sKey);
                if (oNode != null)
                    rsValue = oNode.InnerText;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Stores sValue as key sKey of section sSection, creating the file, section or key when missing.
        /// Returns 1, or -1 with the message in rsErr.
        /// </summary>
        public static int WriteData(string sSection, string sKey, string sValue, string sFilePath, ref string rsErr)
        {
            try
            {
                XmlDocument oDoc = new XmlDocument();
                if (File.Exists(sFilePath))
                    oDoc.Load(sFilePath);
                if (oDoc.DocumentElement == null)
                    oDoc.AppendChild(oDoc.CreateElement(ROOT));
                XmlElement oSection = oDoc.DocumentElement[sSection] ?? (XmlElement)oDoc.DocumentElement.AppendChild(oDoc.CreateElement(sSection));
                XmlElement oKey = oSection[sKey] ?? (XmlElement)oSection.AppendChild(oDoc.CreateElement(sKey));
                oKey.InnerText = sValue ?? string.Empty;
                oDoc.Save(sFilePath);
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
