// Stand-in for the Outlook host program: Outlook is not here, so "the mails selected in Outlook" are the mail files
// (.msg/.eml, saved from any mail program) the user picks. Used by AppLink.WrenchOutlookLink.
using System.Windows.Forms;

namespace OutlookHost
{
    /// <summary>Stand-in for Outlook's explorer selection.</summary>
    public static class Explorer
    {
        /// <summary>The mails "selected in Outlook": saved mail files the user picks (none when cancelled).</summary>
        public static string[] SelectedMailFiles()
        {
            using (OpenFileDialog oDlg = new OpenFileDialog { Title = "Select mails", Multiselect = true, Filter = "Mail files (*.msg;*.eml)|*.msg;*.eml|All files (*.*)|*.*" })
            {
                return oDlg.ShowDialog() == DialogResult.OK ? oDlg.FileNames : new string[0];
            }
        }
    }
}
