using System;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Shared;
using ModuleKit;

namespace Document
{
    /// <summary>
    /// The file vault of the documents: each FILE_INDEX row's file is kept at FILE_INDEX.VAULT_PATH, under the folder of the
    /// appSettings key "VaultPath" (default: the user's application data folder, "Vault").
    /// </summary>
    internal static class DocVault
    {
        /// <summary>The vault folder (created when missing).</summary>
        internal static string Root(Tools oTools)
        {
            string sRoot = ConfigurationManager.AppSettings["VaultPath"];
            if (string.IsNullOrEmpty(sRoot)) sRoot = Path.Combine(oTools.LocalUserAppDataPath, "Vault");
            Directory.CreateDirectory(sRoot);
            return sRoot;
        }

        /// <summary>Folder for checked-out and copied-out working files.</summary>
        internal static string WorkFolder(Tools oTools, string sName)
        {
            string sPath = Path.Combine(oTools.LocalUserAppDataPath, sName);
            Directory.CreateDirectory(sPath);
            return sPath;
        }

        /// <summary>Copies a file into the vault as a new FILE_INDEX row (under <paramref name="sName"/>, else its own name); the new FILE_ID or -1.</summary>
        internal static int Store(Tools oTools, string sSourcePath, int iFileType, ref string sErr, string sName = null)
        {
            if (string.IsNullOrEmpty(sName)) sName = Path.GetFileName(sSourcePath);
            if (!File.Exists(sSourcePath)) { sErr = "File not found: " + sSourcePath; return -1; }
            int iFileId = Db.NextId(oTools, "NEXT_FILE_ID", ref sErr);
            if (iFileId < 0) return -1;
            string sTarget = Path.Combine(Root(oTools), iFileId + "_" + sName);
            File.Copy(sSourcePath, sTarget, true);
            if (Db.Run(oTools, ref sErr, "INSERT INTO FILE_INDEX (FILE_ID, ORIGINAL_F_NAME, FILE_TYPE, DOC_TYPE, VAULT_PATH, CREATED_BY, CREATED_ON) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6})",
                iFileId, sName, iFileType, Path.GetExtension(sName).TrimStart('.').ToUpperInvariant(), sTarget, oTools.LoginName, Db.Now(oTools)) != 1)
            {
                File.Delete(sTarget);
                return -1;
            }
            return iFileId;
        }

        /// <summary>
        /// Stores a file associated with the document <paramref name="iDocId"/> as a document of its own (DOC_INFO of the document's project,
        /// DOC_NO its file name) whose IDOC_ID, returned (-1 on failure), is the DOC_ID_ASSO of its DOC_INFO_ASSO row; <paramref name="iFileId"/> gets its file.
        /// </summary>
        internal static int StoreAssociated(Tools oTools, string sSourcePath, int iFileType, int iDocId, ref int iFileId, ref string sErr, string sName = null)
        {
            iFileId = Store(oTools, sSourcePath, iFileType, ref sErr, sName);
            int iAsso = iFileId > 0 ? Db.NextId(oTools, "NEXT_DOC_ID", ref sErr) : -1;
            if (iAsso < 0 || Db.Run(oTools, ref sErr, "INSERT INTO DOC_INFO (IDOC_ID, FILE_ID, LATEST_FILE_ID, DOC_NO, SHEET_NO, DOC_DESCRIPTION, ORDER_ID, INT_REV_NO, VERSION_NO, REV_NO_VALUE, " +
                "DOC_STATUS, CREATED_BY, CREATED_ON, LAST_EDITED_BY, LAST_EDITED_ON) SELECT {0}, FILE_ID, FILE_ID, ORIGINAL_F_NAME, '', ORIGINAL_F_NAME, (SELECT ORDER_ID FROM DOC_INFO WHERE IDOC_ID = {2}), " +
                "0, 1, '0', 0, {3}, {4}, {3}, {4} FROM FILE_INDEX WHERE FILE_ID = {1}", iAsso, iFileId, iDocId, oTools.LoginName, Db.Now(oTools)) != 1) return -1;
            return iAsso;
        }

        /// <summary>Vault path and original name of a file; null when the file is unknown or missing on disk.</summary>
        internal static string PathOf(Tools oTools, int iFileId, ref string sOriginalName, ref string sErr)
        {
            DataTable oDt = Db.Table(oTools, ref sErr, "SELECT VAULT_PATH, ORIGINAL_F_NAME FROM FILE_INDEX WHERE FILE_ID = {0}", iFileId);
            if (oDt == null) return null;
            if (oDt.Rows.Count == 0) { sErr = "File " + iFileId + " is not in the vault."; return null; }
            sOriginalName = oDt.Rows[0]["ORIGINAL_F_NAME"].ToString();
            string sPath = oDt.Rows[0]["VAULT_PATH"].ToString();
            if (!File.Exists(sPath)) { sErr = "The file " + sOriginalName + " is missing from the vault."; return null; }
            return sPath;
        }

        /// <summary>Copies a vault file to a working folder under its original name and opens it with the program registered for it.</summary>
        internal static int Open(Tools oTools, int iFileId, ref string sErr)
        {
            string sName = string.Empty;
            string sPath = PathOf(oTools, iFileId, ref sName, ref sErr);
            if (sPath == null) return -1;
            string sView = Path.Combine(WorkFolder(oTools, "View"), sName);
            if (File.Exists(sView)) File.SetAttributes(sView, FileAttributes.Normal);
            File.Copy(sPath, sView, true);
            File.SetAttributes(sView, FileAttributes.ReadOnly);
            return Shell(sView, ref sErr);
        }

        /// <summary>Opens a file, folder or link (mailto:) with the program the desktop registers for it.</summary>
        internal static int Shell(string sPath, ref string sErr)
        {
            try
            {
                // Mono's shell execute refuses a file that is not a program ("Access denied") and hands no mailto: link on, so on Unix xdg-open gets it directly.
                if (Environment.OSVersion.Platform == PlatformID.Unix) Process.Start(new ProcessStartInfo("xdg-open", "\"" + sPath + "\"") { UseShellExecute = false });
                else Process.Start(new ProcessStartInfo(sPath) { UseShellExecute = true });
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
        }

        /// <summary>Asks the user for a file to add; null when cancelled.</summary>
        internal static string AskFile(string sTitle)
        {
            using (OpenFileDialog oDlg = new OpenFileDialog { Title = sTitle, CheckFileExists = true })
            {
                return oDlg.ShowDialog() == DialogResult.OK ? oDlg.FileName : null;
            }
        }

        /// <summary>Asks the user for a folder; null when cancelled.</summary>
        internal static string AskFolder(string sTitle)
        {
            using (FolderBrowserDialog oDlg = new FolderBrowserDialog { Description = sTitle })
            {
                return oDlg.ShowDialog() == DialogResult.OK ? oDlg.SelectedPath : null;
            }
        }
    }
}
