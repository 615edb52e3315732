using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WrenchEditorControl
{
    /// <summary>HTML font sizes (1 to 7).</summary>
    public enum FontSize { One = 1, Two = 2, Three = 3, Four = 4, Five = 5, Six = 6, Seven = 7 }

    /// <summary>Editor of HTML mail content: the HTML text is edited as text; URI loads it from a file.</summary>
    public class LAMBEditor : UserControl
    {
        private readonly RichTextBox rtbText = new RichTextBox { Dock = DockStyle.Fill, AcceptsTab = true, DetectUrls = false };
        private string msUri;
        private FontSize meFontSize = FontSize.Three;

        public LAMBEditor()
        {
            Controls.Add(rtbText);
            rtbText.Click += (s, e) => OnClick(e);
        }

        /// <summary>The HTML of the content.</summary>
        public string DocumentText { get { return rtbText.Text; } set { rtbText.Text = value ?? string.Empty; } }

        public Color EditorBackColor { get { return rtbText.BackColor; } set { rtbText.BackColor = value; } }

        public Color EditorForeColor { get { return rtbText.ForeColor; } set { rtbText.ForeColor = value; } }

        /// <summary>Text size (HTML size 3 = 10 pt, each step about 2 pt).</summary>
        public FontSize FontSize
        {
            get { return meFontSize; }
            set { meFontSize = value; rtbText.Font = new Font(rtbText.Font.FontFamily, 6f + 2f * (int)value - 2f); }
        }

        /// <summary>File the content is loaded from (null or missing: the text stays).</summary>
        public string URI
        {
            get { return msUri; }
            set
            {
                msUri = value;
                string sPath = value == null ? null : value.Replace('\\', Path.DirectorySeparatorChar);
                if (!string.IsNullOrEmpty(sPath) && File.Exists(sPath)) DocumentText = File.ReadAllText(sPath);
            }
        }

        /// <summary>Inserts text (a field tag) at the caret.</summary>
        public void InsertTextAtPosition(string sText)
        {
            rtbText.SelectedText = sText ?? string.Empty;
            rtbText.Focus();
        }
    }
}
