// Stand-in for DevExpress.XtraEditors.Mask, .DXErrorProvider, DevExpress.LookAndFeel and DevExpress.XtraRichEdit: only what WorkBreakdown uses.
using System.Text.RegularExpressions;

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }

    /// <summary>Input mask of a text editor; EditMask is a .NET format string for DateTime/Numeric masks.</summary>
    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; } = "";
        public bool UseMaskAsDisplayFormat { get; set; }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>Kind of an error mark (SetColumnError).</summary>
    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }

    /// <summary>Look settings of a control; kept as plain properties.</summary>
    public class UserLookAndFeel
    {
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
        public string SkinName { get; set; } = "";
        public void SetSkinStyle(string sSkinName) { SkinName = sSkinName; Style = LookAndFeelStyle.Skin; }
    }
}

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { Undefined, PlainText, Rtf, Html, OpenXml, Mht, WordML, OpenDocument, Doc }

    /// <summary>Turns stored rich text (HTML or RTF) into plain text for display.</summary>
    internal static class RichEditText
    {
        internal static string ToPlainText(string sValue)
        {
            if (string.IsNullOrEmpty(sValue)) return "";
            if (sValue.StartsWith(@"{\rtf"))
            {
                using (var rtb = new System.Windows.Forms.RichTextBox())
                {
                    try { rtb.Rtf = sValue; return rtb.Text; } catch (System.ArgumentException) { return sValue; }
                }
            }
            if (sValue.IndexOf('<') < 0) return sValue;
            string sText = Regex.Replace(sValue, @"<(br|/p|/div|/li)\s*/?>", "\n", RegexOptions.IgnoreCase);
            sText = Regex.Replace(sText, @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            sText = Regex.Replace(sText, "<[^>]+>", "");
            return System.Net.WebUtility.HtmlDecode(sText).Trim();
        }
    }
}
