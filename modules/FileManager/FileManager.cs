using Shared;

namespace FileManager
{
    /// <summary>Stores files in the document vault (FILE_INDEX).</summary>
    public class FileManager
    {
        private Tools oTools;

        /// <summary>Creates the manager on the shared Tools.</summary>
        public FileManager(ref Tools oTools)
        {
            this.oTools = oTools;
        }

        /// <summary>Stores the file; <paramref name="iFileId"/> gets its FILE_ID. 1 on success, -1 with the message otherwise.</summary>
        public int Save(ref int iFileId, string sFileName, ref string sErr, bool bTemplate)
        {
            int iId = Document.DocVault.Store(oTools, sFileName, bTemplate ? 20 : 0, ref sErr);
            if (iId < 0) return -1;
            iFileId = iId;
            return 1;
        }
    }
}
