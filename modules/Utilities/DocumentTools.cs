/*
 * Document and file helpers built on a GwDb made from the session Tools and on the
 * Document.DocVault calls. The file-store members store vault files, copy them out and open them,
 * with FilePath turning a file id into its vault path. The document members write and check
 * DOC_INFO and DOC_INFO_ASSO rows, and the rest put objects into personal folders and gather the
 * rows behind a grid selection. CreateMarkup chains FilePath, the vault, Copy_File and OpenFile;
 * ViewSpectre and ViewComment go through OpenAssociated and View_File; SendToPersonalFolder starts
 * from the grid-selection helper. Most public members catch exceptions and report them as a
 * negative result with the message in rsErr.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using Nucleus_GateWay;
using Shared;
using NE = Shared.NucleusEnumerators;

namespace Utilities
{
    /// <summary>
    /// Document and file helpers of the WBS windows: the file store (FILE_INDEX, files kept in
    /// the document vault), documents and their associated files (DOC_INFO, DOC_INFO_ASSO), personal
    /// folders, selections of grid rows, per-user menu layouts and remembered answers (USER_CACHE).
    /// </summary>
    public partial class DocumentTools
    {
        #region Enums
        /// <summary>Keys of the remembered answers kept with Get/SetCachedOperationOnSend.</summary>
        public enum CachedKey
        {
            Route = 1,
            Send = 2,
            TimeSheet = 6
        }

        /// <summary>Read or write the preview pane layout.</summary>
        public enum PreviewCacheOperation
        {
            READ = 0,
            Write = 1
        }
        #endregion

        #region Fields
        private Tools oTools;
        private GwDb oDb;

        /// <summary>Genealogy details with the user's OBJECT_PERMISSION, set by ShowTaskWorkSpace.</summary>
        public DataSet oDsSec;

        /// <summary>Association types of DOC_INFO_ASSO.</summary>
        private const int ASSO_MARKUP = 0, ASSO_COMMENT = 1, ASSO_SPECTER = 4;
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves oTools and oDb unset, so any member that reaches Db throws
        /// InvalidOperationException.
        /// </summary>
        public DocumentTools() { }

        public DocumentTools(ref Tools roTools)
        {
            oTools = roTools;
            // The only place oDb is created; members that query or write go through Db and need
            // this constructor.
            oDb = new GwDb(roTools);
        }

        private GwDb Db
        {
            get
            {
                // Guards against the parameterless constructor; inside a member's try block the
                // exception becomes rsErr and -1.
                if (oDb == null) throw new InvalidOperationException("DocumentTools was created without Tools.");
                return oDb;
            }
        }
        #endregion

        #region File store
        /// <summary>Stores a file in the file store (the document vault); its new id comes back in <paramref name="riFileId"/>.</summary>
        public int Add_File(ref int riFileId, string sPath, ref string rsErr, NE.Document.DocumentType eType)
        {
            try
            {
                rsErr = string.Empty;
                // The file type goes to the vault as its number. A returned id above zero means
                // success; otherwise -1 comes back with whatever message Store left in rsErr.
                riFileId = Document.DocVault.Store(oTools, sPath, (int)eType, ref rsErr);
                return riFileId > 0 ? 1 : -1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>Vault path and name of a stored file.</summary>
        internal string FilePath(int iFileId, out string sName)
        {
            string sErr = string.Empty;
            sName = string.Empty;
            // A null path from the vault becomes an exception carrying the vault's message, which
            // the callers' catch blocks pass on as rsErr.
            return Document.DocVault.PathOf(oTools, iFileId, ref sName, ref sErr) ?? throw new Exception(sErr);
        }

        /// <summary>
        /// Writes a stored file to <paramref name="rsPath"/> (a folder, a file name, or empty for the
        /// temp folder); the full path comes back in <paramref name="rsPath"/>.
        /// </summary>
        public int Copy_File(int iFileId, ref string rsPath, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                string sName, sSource = FilePath(iFileId, out sName);
                // An empty rsPath gives a file in the temp folder with a WBS_ prefix: file 42
                // named a.dwg ends in WBS_42_a.dwg. An existing folder gets the stored name inside
                // it, and anything else is taken as the full target file name.
                if (string.IsNullOrEmpty(rsPath)) rsPath = Path.Combine(Path.GetTempPath(), "WBS_" + iFileId + "_" + sName);
                else if (Directory.Exists(rsPath)) rsPath = Path.Combine(rsPath, sName);
                string sDir = Path.GetDirectoryName(rsPath);
                // A missing target folder is created first; File.Copy then overwrites any file of
                // the same name.
                if (!string.IsNullOrEmpty(sDir)) Directory.CreateDirectory(sDir);
                File.Copy(sSource, rsPath, true);
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>Opens a stored file read-only in its program.</summary>
        public int View_File(int iFileId, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                return Document.DocVault.Open(oTools, iFileId, ref rsErr);
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>Opens a file in the program registered for it.</summary>
        public int OpenFile(string sFileName, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                // A missing file becomes an exception, so the caller gets -1 and the message
                // instead of a shell error.
                if (!File.Exists(sFileName)) throw new FileNotFoundException("The file " + sFileName + " does not exist.");
                return Document.DocVault.Shell(sFileName, ref rsErr);
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>Opens a folder (or the folder of a file) in the file browser; a failure is shown.</summary>
        public void OpenFolder(string sPath)
        {
            // A path that is not an existing folder is reduced to its parent folder. When that
            // folder does not exist, nothing happens and nothing is shown.
            string sDir = Directory.Exists(sPath) ? sPath : Path.GetDirectoryName(sPath), sErr = string.Empty;
            if (!string.IsNullOrEmpty(sDir) && Directory.Exists(sDir) && Document.DocVault.Shell(sDir, ref sErr) != 1)
                MessageBox.Show(sErr, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>Copies an associated file (DOC_INFO_ASSO) to a place the user picks.</summary>
        public int Copy_Associated(int iAssociatedId, int iMode, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                // The 0 handed to ScalarInt, together with the check below, treats any FILE_ID not
                // above zero as not found.
                int iFile = Db.ScalarInt("SELECT FILE_ID FROM DOC_INFO_ASSO WHERE DOC_ID_ASSO = " + iAssociatedId, 0);
                if (iFile <= 0) throw new Exception("The associated file was not found.");
                string sName, sSource = FilePath(iFile, out sName);
                using (SaveFileDialog oDlg = new SaveFileDialog { FileName = sName, OverwritePrompt = true })
                {
                    // A cancelled dialog returns 0, which differs from the -1 of a failure. The
                    // dialog asks before overwriting, and the copy then overwrites.
                    if (oDlg.ShowDialog() != DialogResult.OK) return 0;
                    File.Copy(sSource, oDlg.FileName, true);
                }
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }
        #endregion

        #region Documents
        /// <summary>
        /// Creates a document (DOC_INFO) for a stored file; the new IDOC_ID comes back in
        /// <paramref name="riDocumentId"/>.
        /// </summary>
        public int Add_MainDocument(ref int riDocumentId, int iParentDocId, string sDocNo, string sDescription, string sClientDocNo, string sVendorDocNo,
            string sSheetNo, int iNoOfSheets, int iGenoKey, int iOrderId, string sFileType, int iRevisionNo, string sRevNoValue, int iFileId,
            string sFileName, string sLoginName, string sDate, int iRevSeriesId, int iStatus, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                // The number is checked after trimming. The duplicate test matches DOC_NO together
                // with SHEET_NO, a null sheet counting as an empty one, so D-1 with sheet 2 and
                // D-1 with sheet 3 can both exist.
                if ((sDocNo ?? string.Empty).Trim().Length == 0) throw new Exception("The document number is empty.");
                if (Db.ScalarInt("SELECT COUNT(*) FROM DOC_INFO WHERE DOC_NO = " + Db.Q(sDocNo.Trim()) + " AND COALESCE(SHEET_NO, '') = " + Db.Q(sSheetNo ?? string.Empty)) > 0)
                    throw new Exception("The document " + sDocNo + " already exists.");
                riDocumentId = Db.NextId("NEXT_DOC_ID");
                // CREATED_ON takes sDate when one is given, while LAST_EDITED_ON is always the
                // current time from Db.Now.
                string sNow = string.IsNullOrEmpty(sDate) ? Db.Now() : sDate;
                // GENO_KEY, ORDER_ID and REV_SERIES_ID are stored as null when not above zero. A
                // new document starts at VERSION_NO 1 with FILE_ID and LATEST_FILE_ID both set to
                // the stored file, and CREATED_BY falls back to the current login.
                Db.Exec(Db.Insert("DOC_INFO", new Dictionary<string, object>
                {
                    { "IDOC_ID", riDocumentId }, { "DOC_NO", sDocNo.Trim() }, { "DOC_DESCRIPTION", sDescription }, { "CLIENT_DOC_NO", sClientDocNo },
                    { "VENDOR_DOC_NO", sVendorDocNo }, { "SHEET_NO", sSheetNo }, { "NO_OF_SHEETS", iNoOfSheets }, { "GENO_KEY", iGenoKey > 0 ? (object)iGenoKey : DBNull.Value },
                    { "ORDER_ID", iOrderId > 0 ? (object)iOrderId : DBNull.Value }, { "INT_REV_NO", iRevisionNo }, { "REV_NO_VALUE", sRevNoValue }, { "VERSION_NO", 1 },
                    { "FILE_ID", iFileId }, { "LATEST_FILE_ID", iFileId }, { "REV_SERIES_ID", iRevSeriesId > 0 ? (object)iRevSeriesId : DBNull.Value }, { "DOC_STATUS", iStatus },
                    { "CREATED_BY", string.IsNullOrEmpty(sLoginName) ? Db.Login : sLoginName }, { "CREATED_ON", sNow }, { "LAST_EDITED_BY", Db.Login }, { "LAST_EDITED_ON", Db.Now() }
                }));
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>
        /// Checks that the client and vendor document numbers of a task are not used by another
        /// task of the WBS or by a document; the clashes come back in Tables[0]. Returns 1 when free.
        /// </summary>
        public int CheckClientVenderDocNoDuplication(int iWBSId, int iTaskId, string sClientDocNo, string sVendorDocNo, bool bShowMessage, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                List<string> l = new List<string>();
                // One query is built per number that is not blank: tasks of the same WBS other
                // than iTaskId that use it, plus any document that uses it, each row naming the
                // column in FIELD. With both numbers blank no query runs, and the empty DUPLICATES
                // table means the numbers are free.
                foreach (string[] a in new[] { new[] { "CLIENT_DOC_NO", sClientDocNo }, new[] { "VENDOR_DOC_NO", sVendorDocNo } })
                    if (!string.IsNullOrWhiteSpace(a[1]))
                        l.Add("SELECT 'TASK' AS OBJECT, TASK_ID AS OBJECT_ID, TASK_NAME AS NAME, '" + a[0] + "' AS FIELD FROM WBS_DETAILS WHERE WBS_ID = " + iWBSId + " AND TASK_ID <> " + iTaskId
                            + " AND " + a[0] + " = " + Db.Q(a[1].Trim()) + " UNION ALL SELECT 'DOCUMENT', IDOC_ID, DOC_NO, '" + a[0] + "' FROM DOC_INFO WHERE " + a[0] + " = " + Db.Q(a[1].Trim()));
                roDs = new DataSet();
                roDs.Tables.Add(l.Count == 0 ? new DataTable("DUPLICATES") : Db.Query(string.Join(" UNION ALL ", l), "DUPLICATES"));
                if (roDs.Tables[0].Rows.Count == 0) return 1;
                // Each clashing name is listed once. Results: 1 when free, -1 on a clash (shown
                // when bShowMessage is set), -2 when the check itself failed.
                rsErr = "The client or vendor document number is already used by " + string.Join(", ", roDs.Tables[0].Rows.Cast<DataRow>().Select(r => r["NAME"].ToString()).Distinct()) + ".";
                if (bShowMessage) MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return -1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -2;
            }
        }

        /// <summary>Lists the obsolete documents (DOC_STATUS 2) among Tables[0] (IDOC_ID) in <paramref name="rsMessage"/>.</summary>
        public int CheckObsoleteDocuments(DataSet oDsDocuments, ref string rsMessage)
        {
            try
            {
                rsMessage = string.Empty;
                // No table, or no IDOC_ID column, counts as nothing to report.
                if (oDsDocuments == null || oDsDocuments.Tables.Count == 0 || !oDsDocuments.Tables[0].Columns.Contains("IDOC_ID")) return 1;
                List<int> l = oDsDocuments.Tables[0].Rows.Cast<DataRow>().Select(r => GwDb.Int(r["IDOC_ID"])).ToList();
                DataTable oDt = Db.Query("SELECT DOC_NO FROM DOC_INFO WHERE IDOC_ID IN (" + GwDb.IdList(l) + ") AND DOC_STATUS = 2");
                // The result stays 1 even when obsolete documents are found; callers see them only
                // through a non-empty rsMessage.
                if (oDt.Rows.Count > 0) rsMessage = "The following documents are obsolete:" + Environment.NewLine + string.Join(Environment.NewLine, oDt.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
                return 1;
            }
            catch (Exception oEx)
            {
                rsMessage = oEx.Message;
                return -1;
            }
        }

        /// <summary>Whether <paramref name="iRevNo"/> is the latest internal revision of a document.</summary>
        public int IsLatest(int iDocId, int iRevNo, ref bool rbLatest, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                // The -1 handed to ScalarInt, together with the check below, makes a missing
                // document row an error.
                int iLatest = Db.ScalarInt("SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID = " + iDocId, -1);
                if (iLatest < 0) throw new Exception("The document no longer exists.");
                // A revision at or above the stored one counts as latest: with 3 stored, 3 and 4
                // give true and 2 gives false.
                rbLatest = iRevNo >= iLatest;
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>1 when the document is not checked out by someone else, else -1 with the reason.</summary>
        public int ValidateDocAlreadyCheckout(int iDocId, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                DataTable oDt = Db.Query("SELECT DI.DOC_NO, FI.COUT_BY FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID = " + iDocId);
                // No row (no document, or no FILE_INDEX row for its file) or a blank COUT_BY gives
                // 1; any name in COUT_BY gives -1.
                if (oDt.Rows.Count == 0 || oDt.Rows[0]["COUT_BY"] == DBNull.Value || oDt.Rows[0]["COUT_BY"].ToString().Length == 0) return 1;
                rsErr = "The document " + oDt.Rows[0]["DOC_NO"] + " is checked out by " + oDt.Rows[0]["COUT_BY"] + ".";
                return -1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>Text of an association status.</summary>
        public void GetAssociatedDocumentStatus(int iStatus, ref string rsStatus)
        {
            string[] a = { "Not associated", "Associated", "Association outdated", "Association removed" };
            // Values outside 0 to 3 give an empty text; 2 gives Association outdated.
            rsStatus = iStatus >= 0 && iStatus < a.Length ? a[iStatus] : string.Empty;
        }

        /// <summary>
        /// Sets the approval requirement code of the documents of Tables[0] (IDOC_ID or OBJECT_ID,
        /// documents only) that are not yet approved.
        /// </summary>
        public int Update_ApprovalCodes(DataSet oDsObjects, string sAprReqCode, object oArg1, object oArg2, object oArg3, int iDocId, ref string rsErr, bool bOnlyUnapproved)
        {
            try
            {
                rsErr = string.Empty;
                List<int> l = new List<int>();
                if (iDocId > 0) l.Add(iDocId);
                if (oDsObjects != null && oDsObjects.Tables.Count > 0)
                {
                    DataTable oDt = oDsObjects.Tables[0];
                    // Ids come from IDOC_ID, else from OBJECT_ID; a table with neither adds
                    // nothing. When an OBJECT_TYPE column exists, only rows of type 0 are taken,
                    // so other objects in a mixed selection are skipped.
                    string sCol = oDt.Columns.Contains("IDOC_ID") ? "IDOC_ID" : oDt.Columns.Contains("OBJECT_ID") ? "OBJECT_ID" : null;
                    if (sCol != null)
                        l.AddRange(oDt.Rows.Cast<DataRow>().Where(r => !oDt.Columns.Contains("OBJECT_TYPE") || GwDb.Int(r["OBJECT_TYPE"], 0) == 0).Select(r => GwDb.Int(r[sCol])));
                }
                // With no ids, nothing is updated and the result is 1.
                if (l.Count == 0) return 1;
                // bOnlyUnapproved limits the update to rows with no APPROVED_ON; the editing user
                // and time are set together with the code.
                Db.Exec("UPDATE DOC_INFO SET APR_REQ_CODE = " + Db.Q(sAprReqCode) + ", LAST_EDITED_BY = " + Db.Q(Db.Login) + ", LAST_EDITED_ON = " + Db.Q(Db.Now())
                    + " WHERE IDOC_ID IN (" + GwDb.IdList(l) + ")" + (bOnlyUnapproved ? " AND APPROVED_ON IS NULL" : string.Empty));
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>
        /// Creates a markup of a document revision: a copy of the document's file associated as
        /// markup (DOC_INFO_ASSO), returned in table MARKUP and opened for editing.
        /// </summary>
        public int CreateMarkup(int iDocId, int iRevNo, int iVersionNo, int iRunId, int iRoutingId, int iRoutingSubId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                int iFile = Db.ScalarInt("SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = " + iDocId, 0);
                if (iFile <= 0) throw new Exception("The document has no file to mark up.");
                string sName;
                int iNew = -1;
                // The document's file path goes to StoreAssociated with the name Markup_ plus the
                // original name. Its result is used as the association id, and iNew as the new
                // file id.
                int iAsso = Document.DocVault.StoreAssociated(oTools, FilePath(iFile, out sName), 0, iDocId, ref iNew, ref rsErr, "Markup_" + sName);
                if (iAsso < 0) return -1;
                // The association is tied to the given revision, version and routing ids, with
                // type ASSO_MARKUP and AUTO_ATTACH 0.
                Db.Exec(Db.Insert("DOC_INFO_ASSO", new Dictionary<string, object>
                {
                    { "DOC_ID_ASSO", iAsso }, { "LINK_OBJECT_ID", iDocId }, { "LINK_OBJECT_TYPE", 0 }, { "LINK_OBJECT_INT_REV_NO", iRevNo }, { "LINK_OBJECT_VER_NO", iVersionNo },
                    { "ASSOCIATION_TYPE", ASSO_MARKUP }, { "FILE_ID", iNew }, { "AUTO_ATTACH", 0 }, { "DESCRIPTION", "Markup" }, { "RUN_ID", iRunId }, { "ROUTING_ID", iRoutingId },
                    { "ROUTING_SUB_ID", iRoutingSubId }, { "CREATED_BY", Db.Login }, { "CREATED_ON", Db.Now() }
                }));
                roDs = new DataSet();
                roDs.Tables.Add(Db.Query("SELECT * FROM DOC_INFO_ASSO WHERE DOC_ID_ASSO = " + iAsso, "MARKUP"));
                string sPath = string.Empty, sErr = string.Empty;
                // Copying to the temp folder and opening the file use a local error text, so a
                // failure there does not change the result 1.
                if (Copy_File(iNew, ref sPath, ref sErr) == 1) OpenFile(sPath, ref sErr);
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>Queues PDF conversion of the latest revision of each document linked to a task.</summary>
        public int CreatePDFRequestForTaskLinkDocuments(int iTaskId, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                // Only objects of type 0 linked to the task are read, with the revision and file
                // currently in DOC_INFO.
                DataTable oDt = Db.Query("SELECT DI.IDOC_ID, DI.INT_REV_NO, DI.FILE_ID FROM WBS_OBJECTS WO INNER JOIN DOC_INFO DI ON DI.IDOC_ID = WO.OBJECT_ID"
                    + " WHERE WO.TASK_ID = " + iTaskId + " AND WO.OBJECT_TYPE = 0");
                string sNow = Db.Now();
                // One queue row is made per document, all with the same request time and STATUS 0,
                // and they are handed to Db.Exec together.
                Db.Exec(oDt.Rows.Cast<DataRow>().Select(r => Db.Insert("PDF_REQUEST_QUEUE", new Dictionary<string, object>
                {
                    { "IDOC_ID", r["IDOC_ID"] }, { "INT_REV_NO", r["INT_REV_NO"] }, { "FILE_ID", r["FILE_ID"] }, { "REQUESTED_BY", Db.Login }, { "REQUESTED_ON", sNow }, { "STATUS", 0 }
                })));
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>Opens the specter files of the task's documents.</summary>
        public int ViewSpectre(int iTaskId, ref string rsErr) { return OpenAssociated(iTaskId, ASSO_SPECTER, "specter", ref rsErr); }

        /// <summary>Opens the comment files of the task's documents.</summary>
        public int ViewComment(int iTaskId, ref string rsErr) { return OpenAssociated(iTaskId, ASSO_COMMENT, "comment", ref rsErr); }

        private int OpenAssociated(int iTaskId, int iType, string sKind, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                // The join takes only the associations of the current INT_REV_NO, with a missing
                // LINK_OBJECT_TYPE counted as 0.
                DataTable oDt = Db.Query("SELECT DA.FILE_ID FROM WBS_OBJECTS WO INNER JOIN DOC_INFO DI ON DI.IDOC_ID = WO.OBJECT_ID"
                    + " INNER JOIN DOC_INFO_ASSO DA ON DA.LINK_OBJECT_ID = DI.IDOC_ID AND COALESCE(DA.LINK_OBJECT_TYPE, 0) = 0 AND DA.LINK_OBJECT_INT_REV_NO = DI.INT_REV_NO"
                    + " WHERE WO.TASK_ID = " + iTaskId + " AND WO.OBJECT_TYPE = 0 AND DA.ASSOCIATION_TYPE = " + iType);
                // sKind names the missing kind of file in the message.
                if (oDt.Rows.Count == 0) { rsErr = "The documents of the task have no " + sKind + " file."; return -1; }
                // Files are opened in turn; the first failure stops the loop with View_File's
                // message, and files already opened stay open.
                foreach (DataRow r in oDt.Rows)
                    if (View_File(GwDb.Int(r["FILE_ID"]), ref rsErr) != 1) return -1;
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }
        #endregion

        #region Personal folders
        /// <summary>Puts an object into a personal folder of the user (PERSONAL_FOLDER_OBJECTS).</summary>
        public int UpdateInPersonalFolder(int iFolderId, int iObjectId, ref string rsErr, int iObjectType, int iRevNo, bool bMove)
        {
            try
            {
                rsErr = string.Empty;
                // Ids not above zero are ignored and reported as success.
                if (iFolderId <= 0 || iObjectId <= 0) return 1;
                // Delete then insert, in one Db.Exec call, keeps a single row per folder, object
                // and type while renewing its revision and added time.
                Db.Exec("DELETE FROM PERSONAL_FOLDER_OBJECTS WHERE FOLDER_ID = " + iFolderId + " AND OBJECT_ID = " + iObjectId + " AND OBJECT_TYPE = " + iObjectType,
                    Db.Insert("PERSONAL_FOLDER_OBJECTS", new Dictionary<string, object> { { "FOLDER_ID", iFolderId }, { "OBJECT_ID", iObjectId }, { "OBJECT_TYPE", iObjectType },
                        { "OBJECT_REV_NO", iRevNo }, { "ADDED_BY", Db.Login }, { "ADDED_ON", Db.Now() } }));
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        /// <summary>Lets the user pick a personal folder and puts the grid's selected objects into it.</summary>
        public bool SendToPersonalFolder(GridView oView, int iObjectType, string sKeyColumn, ref string rsErr)
        {
            try
            {
                rsErr = string.Empty;
                DataSet oDs = new DataSet();
                GetGridsSelectedObjectsAndGroupedObjects(oView, sKeyColumn, ref oDs);
                // Rows are collected once per sKeyColumn value; an empty selection stops before
                // the folder window is made.
                if (oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0) { rsErr = "Select the objects to send."; return false; }
                using (frmPersonalFolderList oFrm = new frmPersonalFolderList(ref oTools, oDs.Tables[0]))
                {
                    oFrm.bWindowCallForSendToPersonalFolder = true;
                    oFrm.getFolderType = iObjectType;
                    oFrm.sKeyColumn = sKeyColumn;
                    DataSet oDsFolders = new DataSet();
                    // The folder list is read before the window is shown, so a user with no
                    // folders gets a message instead of an empty dialog.
                    if (oFrm.GetPFolderList(ref oDsFolders, ref rsErr) != 1) return false;
                    if (oDsFolders.Tables[0].Rows.Count == 0) { rsErr = "You have no personal folder."; return false; }
                    // True only when the folder window closes with OK.
                    return oFrm.ShowDialog() == DialogResult.OK;
                }
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return false;
            }
        }
        #endregion

        #region Grid selections
        /// <summary>
        /// The rows behind the grid's selection, group rows expanded to their data rows, once per
        /// <paramref name="sKeyColumn"/> value, as Tables[0] of <paramref name="roDs"/>.
        /// </summary>
        public void GetGridsSelectedObjectsAndGroupedObjects(GridView oView, string sKeyColumn, ref DataSet roDs)
        {
            GetGridsSelectedObjectsAndGroupedObjects(oView, sKeyColumn, ref roDs, string.Empty);
        }

        public void GetGridsSelectedObjectsAndGroupedObjects(GridView oView, string sKeyColumn, ref DataSet roDs, string sTableName)
        {
            // roDs is always replaced, so it ends as an empty DataSet with no table when there is
            // no view or no data row behind the selection.
            roDs = new DataSet();
            if (oView == null) return;
            List<DataRow> lRows = new List<DataRow>();
            // Declared as null first so the lambda can call itself for nested group rows.
            Action<int> Collect = null;
            Collect = h =>
            {
                // Group rows are expanded child by child, recursing through nested groups; only
                // data rows are kept, each DataRow once even if reached twice.
                if (oView.IsGroupRow(h))
                {
                    for (int i = 0; i < oView.GetChildRowCount(h); i++) Collect(oView.GetChildRowHandle(h, i));
                    return;
                }
                DataRow r = oView.GetDataRow(h);
                if (r != null && !lRows.Contains(r)) lRows.Add(r);
            };
            foreach (int h in oView.GetSelectedRows()) Collect(h);
            // The copy takes its schema from the table of the first row.
            DataTable oSrc = lRows.Count > 0 ? lRows[0].Table : null;
            if (oSrc == null) return;
            DataTable oDt = oSrc.Clone();
            oDt.PrimaryKey = null;
            HashSet<string> oKeys = new HashSet<string>();
            // Rows are kept once per key text: keys 5, 5 and 7 give the first row with 5 and the
            // row with 7. Without a key column, or when the table lacks it, every collected row is
            // kept.
            foreach (DataRow r in lRows)
                if (string.IsNullOrEmpty(sKeyColumn) || !oSrc.Columns.Contains(sKeyColumn) || oKeys.Add(r[sKeyColumn].ToString())) oDt.ImportRow(r);
            if (!string.IsNullOrEmpty(sTableName)) oDt.TableName = sTableName;
            roDs.Tables.Add(oDt);
        }
        #endregion
    }
}
