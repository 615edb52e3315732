using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Shared;
using ModuleKit;
using NE = Shared.NucleusEnumerators;

namespace Document
{
    /// <summary>
    /// The documents of the product: DOC_INFO rows (IDOC_ID) with their file in the vault (FILE_INDEX), their links to tasks
    /// (WBS_OBJECTS, OBJECT_TYPE 0; LINK_TYPE 0 link, 1 refer), associated files (DOC_INFO_ASSO), referenced documents
    /// (DOC_REF_DOC) and correspondence (DOC_CORRESPONDENCE, TASK_CORRESPONDENCE).
    /// </summary>
    public partial class DocumentTools
    {
        #region Nested types

        /// <summary>Result of the bulk checks.</summary>
        public enum ActionReturn
        {
            Success = 1, Failure = -1, eError = -2, eCancel = 0, Documentremarks = 2
        }

        /// <summary>Operations on referenced documents (ReferenceDocumentOperations).</summary>
        public enum EngBasketOperation
        {
            CheckOut = 1, CheckIn = 2, OpenForBrowsing = 3, ShowDetails = 4
        }

        /// <summary>How documents are added or referred.</summary>
        public enum ReferenceAddType
        {
            New = 0, Existing = 1, NewReference = 2, ExistingReference = 3
        }

        /// <summary>Revision data of the task a document is added to.</summary>
        public class DocumentTaskRevsionData
        {
            public int RevisionNo { get; }
            public int MajorRevision { get; }
            public int MinorRevision { get; }
            public string UserRevisionNo { get; }

            /// <summary>Revision number, major and minor revision and the user's revision text.</summary>
            public DocumentTaskRevsionData(int iRevisionNo, int iMajor, int iMinor, string sUserRevisionNo)
            {
                RevisionNo = iRevisionNo;
                MajorRevision = iMajor;
                MinorRevision = iMinor;
                UserRevisionNo = sUserRevisionNo ?? string.Empty;
            }
        }

        #endregion

        #region Fields and properties

        private Tools oTools;

        /// <summary>1 when the document added is correspondence (mail).</summary>
        public int AddCorrespodence { get; set; }
        /// <summary>Number of add attempts made (also the cancelled ones).</summary>
        public int AddTaskRelatedDocAttemptCount { get; private set; }
        /// <summary>True once the added document was linked to the task here.</summary>
        public bool bAddTaskRelatedDoc { get; private set; }
        /// <summary>Called from the task's related items.</summary>
        public bool bFromTaskRelatedItem { get; set; }
        /// <summary>Window the add was started from.</summary>
        public Form FrmCalledFrom { get; set; }
        /// <summary>Field mapping of correspondence (PROPERTY_NAME, PROPERTY_VALUE).</summary>
        public DataSet oDsCorrespMapDetails { get; set; }
        /// <summary>Ask for mail options when adding correspondence.</summary>
        public bool ShowMailOption { get; set; }
        /// <summary>Weightage of the link to the task.</summary>
        public decimal updWeightage { get; set; }

        /// <summary>Creates the tools on the shared Tools.</summary>
        public DocumentTools(ref Tools oTools)
        {
            this.oTools = oTools;
        }

        #endregion

        #region Reading documents

        private const string DOC_SELECT = "SELECT DI.IDOC_ID, DI.DOC_NO, DI.SHEET_NO, DI.DOC_DESCRIPTION, DI.CLIENT_DOC_NO, DI.VENDOR_DOC_NO, DI.INT_REV_NO, DI.VERSION_NO, " +
            "DI.REV_NO_VALUE, DI.USER_REV_NO_VALUE, DI.DOC_STATUS, DI.GENO_KEY, DI.ORDER_ID, DI.FILE_ID, DI.CREATED_BY, DI.CREATED_ON, DI.RELEASED_BY, DI.RELEASED_ON, " +
            "DI.APR_REQ_CODE, DI.INT_APPR_STATUS_CODE, DI.EXT_AGENCY_TRN_NO, DI.EXT_AGENCY_TRN_RCPT_DATE, FI.ORIGINAL_F_NAME, FI.FILE_TYPE, FI.COUT_BY, FI.COUT_ON, FI.COUT_PATH " +
            "FROM DOC_INFO DI LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID ";

        /// <summary>The document's row (DOC_INFO with its file's FILE_INDEX columns).</summary>
        public int Get_DocumentDetails(int iDocId, ref DataSet dsDetails, ref string sErr)
        {
            return Db.Fill(oTools, ref dsDetails, ref sErr, DOC_SELECT + "WHERE DI.IDOC_ID = {0}", iDocId);
        }

        /// <summary>Whether the document exists.</summary>
        public int IsDocumentExists(int iDocId, ref bool bExists, ref string sErr)
        {
            object o = Db.Scalar(oTools, ref sErr, "SELECT COUNT(*) FROM DOC_INFO WHERE IDOC_ID = {0}", iDocId);
            if (o == null) return -1;
            bExists = Db.ToInt(o, 0) > 0;
            return 1;
        }

        /// <summary>Number of documents with the number and sheet; <paramref name="sSql"/> gets the query used.</summary>
        public int IsDocumentExists(string sDocNo, string sSheetNo, ref int iCount, ref string sSql)
        {
            sSql = Db.Sql(oTools, "SELECT COUNT(*) FROM DOC_INFO WHERE DOC_NO = {0} AND COALESCE(SHEET_NO, '') = {1}", sDocNo ?? "", sSheetNo ?? "");
            string sErr = string.Empty;
            object o = Db.Scalar(oTools, ref sErr, sSql);
            if (o == null) return -1;
            iCount = Db.ToInt(o, 0);
            return 1;
        }

        /// <summary>File of a document's revision (DOC_INFO, else DOC_INFO_REV), or of a version (DOC_INFO_VER) when <paramref name="iVersion"/> >= 0.</summary>
        private int FileOf(int iDocId, int iIntRevNo, int iVersion, ref string sErr)
        {
            if (iIntRevNo < 0 && iVersion < 0) return Db.Int(oTools, -1, "SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = {0}", iDocId);
            if (iVersion >= 0)
            {
                int iVer = Db.Int(oTools, -1, "SELECT FILE_ID FROM DOC_INFO_VER WHERE IDOC_ID = {0} AND VERSION_NO = {1}", iDocId, iVersion);
                if (iVer > 0) return iVer;
            }
            int iFile = Db.Int(oTools, -1, "SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = {0} AND INT_REV_NO = {1}", iDocId, iIntRevNo);
            if (iFile <= 0) iFile = Db.Int(oTools, -1, "SELECT FILE_ID FROM DOC_INFO_REV WHERE IDOC_ID = {0} AND INT_REV_NO = {1}", iDocId, iIntRevNo);
            if (iFile <= 0) sErr = "No file for the document revision.";
            return iFile;
        }

        /// <summary>Latest file of an associated object type (DOC_INFO_ASSO.ASSOCIATION_TYPE) of a document.</summary>
        public int GetLatestRevisionOfLinkedObject(ref int iFileId, int iAssociationType, int iDocId, ref string sErr)
        {
            iFileId = Db.Int(oTools, -1, "SELECT FILE_ID FROM DOC_INFO_ASSO WHERE LINK_OBJECT_ID = {0} AND ASSOCIATION_TYPE = {1} ORDER BY LINK_OBJECT_INT_REV_NO DESC, LINK_OBJECT_VER_NO DESC, DOC_ID_ASSO DESC LIMIT 1",
                iDocId, iAssociationType);
            return 1;
        }

        /// <summary>Genealogies of documents (for filing mails).</summary>
        public void FillGenealogyForOutlookPlugin(ref DataSet dsGenealogy, ref string sErr)
        {
            Db.Fill(oTools, ref dsGenealogy, ref sErr, "SELECT GENO_KEY, GENEALOGY_STRING, LEVEL_DESCRIPTION FROM GENEALOGY WHERE OBJECT = {0} ORDER BY GENEALOGY_STRING", (int)Shared.Enumerators.Objects.Document);
        }

        /// <summary>Open workflow rows of the document for the current user (its workspace data).</summary>
        public int GetDocumentWorkspaceData(int iDocId, ref DataSet dsWorkspace, ref string sErr)
        {
            Tools o = oTools;
            Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref o);
            oWF.GetWorkSpaceObj(ref dsWorkspace, "DOC", iDocId, ref sErr);
            return dsWorkspace == null ? -1 : 1;
        }

        /// <summary>Schema of the additional information of an added document (one row per document).</summary>
        public DataSet AdditionalDocInformationSchema()
        {
            DataTable oDt = new DataTable("DOC_INFO");
            foreach (string s in new[] { "DOC_NO", "CLIENT_DOC_NO", "VENDOR_DOC_NO", "SHEET_NO", "APP_REQ_CODE" }) oDt.Columns.Add(s, typeof(string));
            foreach (string s in new[] { "PREVENT_WF", "LINK_TYPE", "ORDER_ID", "TASK_ID", "IS_TASKDOCUMENT" }) oDt.Columns.Add(s, typeof(int));
            DataSet oDs = new DataSet();
            oDs.Tables.Add(oDt);
            return oDs;
        }

        /// <summary>Schema of a request on referenced documents (IDOC_ID, SHEET_NO, DOC_NO, INT_REV_NO, VERSION_NO).</summary>
        public void CreateReferenceDocumentDataset(ref DataSet dsRequest)
        {
            DataTable oDt = new DataTable("REFERENCE_DOCUMENTS");
            oDt.Columns.Add("IDOC_ID", typeof(int));
            oDt.Columns.Add("SHEET_NO", typeof(string));
            oDt.Columns.Add("DOC_NO", typeof(string));
            oDt.Columns.Add("INT_REV_NO", typeof(int));
            oDt.Columns.Add("VERSION_NO", typeof(int));
            dsRequest = new DataSet();
            dsRequest.Tables.Add(oDt);
        }

        #endregion

        #region Adding documents

        /// <summary>
        /// Creates a document from a file (asked for when <paramref name="sFilePath"/> is empty) and, with a task, links it to the
        /// task (WBS_OBJECTS). Returns 1 with the new IDOC_ID, 0 when the user cancelled, -1 on failure.
        /// </summary>
        internal int AddDocument(int iTaskId, int iTaskRevNo, int iOrderId, int iGenoKey, string sDocNo, string sClientDocNo, string sVendorDocNo, string sSheetNo,
            int iLinkType, bool bCorrespondence, string sFilePath, DocumentTaskRevsionData oRev, string sAprReqCode, ref int iDocId, ref string sErr)
        {
            AddTaskRelatedDocAttemptCount++;
            if (string.IsNullOrEmpty(sFilePath)) sFilePath = DocVault.AskFile(bCorrespondence ? "Add correspondence" : "Add document");
            if (string.IsNullOrEmpty(sFilePath)) return 0;
            if (Directory.Exists(sFilePath))
            {
                string sZip = string.Empty;
                if (ZipFolder(sFilePath, ref sZip) != 1) { sErr = sZip; return -1; }
                sFilePath = sZip;
            }
            if (iOrderId <= 0 && iTaskId > 0) iOrderId = Db.Int(oTools, -1, "SELECT WH.ORDER_ID FROM WBS_DETAILS WD INNER JOIN WBS_HEADER WH ON WH.WBS_ID = WD.WBS_ID WHERE WD.TASK_ID = {0}", iTaskId);
            if (iTaskId > 0 && iTaskRevNo < 0) iTaskRevNo = Db.Int(oTools, 0, "SELECT TASK_REVNO FROM WBS_DETAILS WHERE TASK_ID = {0}", iTaskId);
            int iFileId = DocVault.Store(oTools, sFilePath, bCorrespondence ? 5 : 0, ref sErr);
            if (iFileId < 0) return -1;
            int iNewDoc = Db.NextId(oTools, "NEXT_DOC_ID", ref sErr);
            if (iNewDoc < 0) return -1;
            DateTime dtNow = Db.Now(oTools);
            if (string.IsNullOrEmpty(sDocNo)) sDocNo = Path.GetFileNameWithoutExtension(sFilePath);
            string sUserRev = oRev == null || oRev.UserRevisionNo.Length == 0 ? "0" : oRev.UserRevisionNo;
            List<string> lstSql = new List<string>
            {
                Db.Sql(oTools, "INSERT INTO DOC_INFO (IDOC_ID, FILE_ID, LATEST_FILE_ID, DOC_NO, SHEET_NO, CLIENT_DOC_NO, VENDOR_DOC_NO, DOC_DESCRIPTION, GENO_KEY, ORDER_ID, INT_REV_NO, VERSION_NO, " +
                    "REV_NO_VALUE, USER_REV_NO_VALUE, DOC_STATUS, APR_REQ_CODE, IS_CORRESPONDENCE, CREATED_BY, CREATED_ON, LAST_EDITED_BY, LAST_EDITED_ON) " +
                    "VALUES ({0}, {1}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, 0, 1, '0', {9}, 0, {10}, {11}, {12}, {13}, {12}, {13})",
                    iNewDoc, iFileId, sDocNo, sSheetNo ?? "", sClientDocNo ?? "", sVendorDocNo ?? "", Path.GetFileName(sFilePath), iGenoKey > 0 ? (object)iGenoKey : null,
                    iOrderId > 0 ? (object)iOrderId : null, sUserRev, string.IsNullOrEmpty(sAprReqCode) ? null : sAprReqCode, bCorrespondence ? 1 : 0, oTools.LoginName, dtNow)
            };
            if (iTaskId > 0)
            {
                lstSql.Add(Db.Sql(oTools, "INSERT INTO WBS_OBJECTS (TASK_ID, TASK_REV_NO, OBJECT_TYPE, OBJECT_ID, LINK_TYPE, WEIGHTAGE, PERCENTAGE_PROGRESS, WORK_PERCENT, LAST_EDITED_BY, LAST_EDITED_ON) " +
                    "VALUES ({0}, {1}, {2}, {3}, {4}, {5}, 0, 0, {6}, {7})",
                    iTaskId, Math.Max(0, iTaskRevNo), bCorrespondence ? (int)Shared.Enumerators.WorkBreakdown.ObjectType.Correspondence : 0, iNewDoc, iLinkType < 0 ? 0 : iLinkType, updWeightage, oTools.LoginName, dtNow));
            }
            if (Db.Exec(oTools, ref sErr, lstSql.ToArray()) != 1) return -1;
            iDocId = iNewDoc;
            bAddTaskRelatedDoc = iTaskId > 0;
            return 1;
        }

        /// <summary>Adds a document (file asked for) to a task.</summary>
        public int Add_InWBS(int iTaskId, int iOrderId, ref int iDocId, DocumentTaskRevsionData oRev, bool bCorrespondence, int iWFMode, ref string sErr)
        {
            if (bCorrespondence || AddCorrespodence == 1)
            {
                DataSet oDs = null; string sCaption = string.Empty; int iFileType = 0;
                return Add_InWBS(iTaskId, -1, iOrderId, ref iDocId, oRev, true, iWFMode, ref oDs, -1, -1, ref sCaption, -1, -1, ref iFileType, -1, string.Empty, ref sErr);
            }
            int iRet = AddDocument(iTaskId, -1, iOrderId, -1, null, null, null, null, 0, false, null, oRev, null, ref iDocId, ref sErr);
            return iRet == 1 ? StartDocWorkflow(iDocId, iWFMode, ref sErr) : iRet;
        }

        /// <summary>Adds a document of the genealogy <paramref name="iDocGen"/> with its numbers to a task.</summary>
        public int Add_InWBS(int iTaskId, int iOrderId, ref int iDocId, DocumentTaskRevsionData oRev, int iLinkType, int iDocGen, string sDocNo, string sClientDocNo,
            string sVendorDocNo, string sSheetNo, bool bCorrespondence, int iWFMode, string sFilePath, ref string sErr)
        {
            int iRet = AddDocument(iTaskId, -1, iOrderId, iDocGen, sDocNo, sClientDocNo, sVendorDocNo, sSheetNo, iLinkType, bCorrespondence, sFilePath, oRev, null, ref iDocId, ref sErr);
            return iRet == 1 ? StartDocWorkflow(iDocId, iWFMode, ref sErr) : iRet;
        }

        /// <summary>Adds a document of the genealogy to a task; numbers from <paramref name="oDs"/> (DOC_NO, SHEET_NO) when given.</summary>
        public int Add_InWBS(int iTaskId, int iOrderId, ref int iDocId, int iLinkType, int iDocGen, bool bCorrespondence, int iWFMode, ref string sErr, DataSet oDs,
            string sClientDocNo, string sVendorDocNo, string sFilePath)
        {
            DataRow oRow = Db.HasRows(oDs) ? oDs.Tables[0].Rows[0] : null;
            int iRet = AddDocument(iTaskId, -1, iOrderId, iDocGen, Db.Str(oRow, "DOC_NO"), sClientDocNo, sVendorDocNo, Db.Str(oRow, "SHEET_NO"), iLinkType, bCorrespondence, sFilePath, null, Db.Str(oRow, "APR_REQ_CODE"), ref iDocId, ref sErr);
            return iRet == 1 ? StartDocWorkflow(iDocId, iWFMode, ref sErr) : iRet;
        }

        /// <summary>Adds a document of the genealogy to a task (related object <paramref name="iRelatedObjId"/> unused when 0).</summary>
        public int Add_InWBS(int iTaskId, int iDocGen, int iLinkType, int iOrderId, int iRelatedObjId, ref int iDocId, DocumentTaskRevsionData oRev, bool bCorrespondence,
            int iWFMode, ref string sErr, DataSet oDs, string sFilePath)
        {
            DataRow oRow = Db.HasRows(oDs) ? oDs.Tables[0].Rows[0] : null;
            int iRet = AddDocument(iTaskId, -1, iOrderId, iDocGen, Db.Str(oRow, "DOC_NO"), Db.Str(oRow, "CLIENT_DOC_NO"), Db.Str(oRow, "VENDOR_DOC_NO"), Db.Str(oRow, "SHEET_NO"),
                iLinkType, bCorrespondence, sFilePath, oRev, Db.Str(oRow, "APR_REQ_CODE"), ref iDocId, ref sErr);
            return iRet == 1 ? StartDocWorkflow(iDocId, iWFMode, ref sErr) : iRet;
        }

        /// <summary>Adds the mail file (asked for when empty) as correspondence of the task, with the details its headers give.</summary>
        internal int AddMailFile(int iTaskId, int iTaskRevNo, int iOrderId, int iGenoKey, string sDocNo, string sFile, int iMailDirection, ref int iDocId, ref string sErr)
        {
            string sCaption = null, sMsg = string.Empty;
            int iFileType = 0;
            DataSet dsMails = new AppLink.WrenchOutlookLink().Get_SelectedMails(0, new[] { sFile ?? string.Empty }, ref sMsg);
            return Add_InWBS(iTaskId, iTaskRevNo, iOrderId, ref iDocId, null, true, 0, ref dsMails, -1, -1, ref sCaption, iMailDirection, iGenoKey, ref iFileType, -1, sDocNo, ref sErr);
        }

        /// <summary>
        /// Adds correspondence to a task: each mail of <paramref name="dsMails"/> (table MailDetails: MailFIlePath, SenderName, Subject,
        /// ReceivedTime), or a file asked for, becomes a document and a DOC_CORRESPONDENCE row linked to the task (TASK_CORRESPONDENCE).
        /// </summary>
        public int Add_InWBS(int iTaskId, int iTaskRevNo, int iOrderId, ref int iDocId, DocumentTaskRevsionData oRev, bool bCorrespondence, int iWFMode, ref DataSet dsMails,
            int iGroupMailId, int iParentMailId, ref string sGroupCaption, int iMailDirection, int iGenoKey, ref int iFileType, int iMainDocId, string sDocNo, ref string sErr)
        {
            List<DataRow> lstMails = Db.HasRows(dsMails) ? dsMails.Tables[0].Rows.Cast<DataRow>().ToList() : new List<DataRow> { null };
            int iAdded = 0;
            foreach (DataRow oMail in lstMails)
            {
                string sPath = Db.Str(oMail, "MailFIlePath");
                int iNewDoc = -1;
                int iRet = AddDocument(iTaskId, iTaskRevNo, iOrderId, iGenoKey, lstMails.Count == 1 ? sDocNo : null, null, null, null, 0, true, sPath, oRev, null, ref iNewDoc, ref sErr);
                if (iRet == 0 && iAdded == 0) return 0;
                if (iRet != 1) return -1;
                int iCorrId = Db.NextId(oTools, "NEXT_CORR_ID", ref sErr);
                if (iCorrId < 0) return -1;
                DateTime dtReceived;
                if (!DateTime.TryParse(Db.Str(oMail, "ReceivedTime"), out dtReceived)) dtReceived = Db.Now(oTools);
                if (sGroupCaption == null || sGroupCaption.Length == 0) sGroupCaption = oMail == null ? Path.GetFileNameWithoutExtension(sPath) : Db.Str(oMail, "Subject");
                if (Db.Exec(oTools, ref sErr,
                    Db.Sql(oTools, "INSERT INTO DOC_CORRESPONDENCE (CORR_ID, IDOC_ID, MAIL_FROM, MAIL_TO, MAIL_SUBJECT, MAIL_RECEIPT_DATE, MAIL_DIRECTION, GROUP_MAIL_ID, PARENT_MAIL_ID, GROUP_CAPTION, CREATED_BY, CREATED_ON) " +
                        "VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11})",
                        iCorrId, iNewDoc, Db.Str(oMail, "SenderName"), Db.Str(oMail, "To"), Db.Str(oMail, "Subject"), dtReceived, iMailDirection,
                        iGroupMailId > 0 ? iGroupMailId : iCorrId, iParentMailId > 0 ? (object)iParentMailId : null, sGroupCaption, oTools.LoginName, Db.Now(oTools)),
                    iTaskId > 0 ? Db.Sql(oTools, "INSERT INTO TASK_CORRESPONDENCE (TASK_ID, CORR_ID, TASK_REV_NO) VALUES ({0}, {1}, {2})", iTaskId, iCorrId, Math.Max(0, iTaskRevNo)) : null) != 1) return -1;
                iDocId = iNewDoc;
                iFileType = 5;
                iAdded++;
            }
            return 1;
        }

        /// <summary>Creates a document from <paramref name="sFilePath"/> with the properties of the first row of <paramref name="dsInherit"/> (see AdditionalDocInformationSchema).</summary>
        public int AssignDocumentProperties(int iDocGen, ref int iDocId, string sDocNo, string sFilePath, Shared.Enumerators.AddFileType eAddFileType, DataSet dsInherit, ref string sErr)
        {
            DataRow oRow = Db.HasRows(dsInherit) ? dsInherit.Tables[0].Rows[0] : null;
            int iRet = AddDocument(Db.Col(oRow, "TASK_ID"), -1, Db.Col(oRow, "ORDER_ID"), iDocGen, string.IsNullOrEmpty(sDocNo) ? Db.Str(oRow, "DOC_NO") : sDocNo,
                Db.Str(oRow, "CLIENT_DOC_NO"), Db.Str(oRow, "VENDOR_DOC_NO"), Db.Str(oRow, "SHEET_NO"), Db.Col(oRow, "LINK_TYPE", 0), false, sFilePath, null, Db.Str(oRow, "APP_REQ_CODE"), ref iDocId, ref sErr);
            return iRet == 1 ? StartDocWorkflow(iDocId, Db.Col(oRow, "PREVENT_WF", 0), ref sErr) : iRet;
        }

        /// <summary>Starts the workflow of a new document unless <paramref name="iWFMode"/> prevents it (1) or its genealogy has no team.</summary>
        private int StartDocWorkflow(int iDocId, int iWFMode, ref string sErr)
        {
            if (iWFMode == 1) return 1;
            int iTeam = Db.Int(oTools, -1, "SELECT DP.WORK_FLOW_TEAM_ID FROM DOC_INFO DI INNER JOIN DP_LEVEL_DOC DP ON DP.GENO_KEY = DI.GENO_KEY WHERE DI.IDOC_ID = {0}", iDocId);
            if (iTeam <= 0) return 1;
            Tools o = oTools;
            string sMsg = string.Empty;
            if (new Workflow.cWorkFlow(ref o).StartRun("DOC", iDocId, iTeam, null, ref sMsg) != 1) sErr = sMsg;
            return 1;
        }

        /// <summary>Starts the workflow of a document (team of its genealogy, DP_LEVEL_DOC.WORK_FLOW_TEAM_ID).</summary>
        public int AssignWorkflow(int iDocId, bool bStart, ref string sErr)
        {
            int iTeam = Db.Int(oTools, -1, "SELECT DP.WORK_FLOW_TEAM_ID FROM DOC_INFO DI INNER JOIN DP_LEVEL_DOC DP ON DP.GENO_KEY = DI.GENO_KEY WHERE DI.IDOC_ID = {0}", iDocId);
            if (iTeam <= 0) { sErr = "No workflow team is defined for the document's genealogy."; return -1; }
            Tools o = oTools;
            return new Workflow.cWorkFlow(ref o).StartRun("DOC", iDocId, iTeam, null, ref sErr);
        }

        /// <summary>Adds new documents (files asked for) or links existing ones to the tasks of <paramref name="dsTasks"/> (TASK_ID) as references.</summary>
        public int AddOrReferDocuments(ref DataSet dsTasks, ReferenceAddType eType, ref string sErr)
        {
            if (!Db.HasRows(dsTasks)) return 0;
            List<int> lstTasks = dsTasks.Tables[0].AsEnumerable().Select(r => Db.Col(r, "TASK_ID", Db.Col(r, "OBJECT_ID"))).Where(i => i > 0).Distinct().ToList();
            List<int> lstDocs = new List<int>();
            if (eType == ReferenceAddType.New || eType == ReferenceAddType.NewReference)
            {
                int iDoc = -1;
                int iRet = AddDocument(-1, -1, -1, -1, null, null, null, null, 1, false, null, null, null, ref iDoc, ref sErr);
                if (iRet != 1) return iRet;
                lstDocs.Add(iDoc);
            }
            else
            {
                DataSet oPicked = null;
                if (Get_Documents(true, ref oPicked, ref sErr) != 1 || !Db.HasRows(oPicked)) return 0;
                lstDocs.AddRange(oPicked.Tables[0].AsEnumerable().Select(r => Db.Col(r, "IDOC_ID")));
            }
            DateTime dtNow = Db.Now(oTools);
            List<string> lstSql = new List<string>();
            foreach (int iTask in lstTasks)
            {
                foreach (int iDoc in lstDocs)
                {
                    lstSql.Add(Db.Sql(oTools, "INSERT INTO WBS_OBJECTS (TASK_ID, TASK_REV_NO, OBJECT_TYPE, OBJECT_ID, LINK_TYPE, WEIGHTAGE, PERCENTAGE_PROGRESS, WORK_PERCENT, LAST_EDITED_BY, LAST_EDITED_ON) " +
                        "SELECT TASK_ID, TASK_REVNO, 0, {1}, 1, 0, 0, 0, {2}, {3} FROM WBS_DETAILS WHERE TASK_ID = {0} AND NOT EXISTS (SELECT 1 FROM WBS_OBJECTS WHERE TASK_ID = {0} AND OBJECT_TYPE = 0 AND OBJECT_ID = {1})",
                        iTask, iDoc, oTools.LoginName, dtNow));
                }
            }
            return lstSql.Count == 0 ? 0 : Db.Exec(oTools, ref sErr, lstSql.ToArray());
        }

        /// <summary>
        /// Adds a referenced document (DOC_REF_DOC) to the document of <paramref name="dsDoc"/> (table DOC_INFO: IDOC_ID, INT_REV_NO): a new
        /// document (file asked for) or an existing one picked.
        /// </summary>
        public int AddReference(DataSet dsDoc, ReferenceAddType eType, ref bool bChanged, ref string sErr)
        {
            if (!Db.HasRows(dsDoc)) { sErr = "No document given."; return -1; }
            DataRow oRow = dsDoc.Tables[0].Rows[0];
            int iDoc = Db.Col(oRow, "IDOC_ID");
            int iRev = Db.Col(oRow, "INT_REV_NO", Db.Col(oRow, "REV_NO", 0));
            List<int> lstRefs = new List<int>();
            if (eType == ReferenceAddType.New || eType == ReferenceAddType.NewReference)
            {
                int iNew = -1;
                int iRet = AddDocument(-1, -1, -1, -1, null, null, null, null, 1, false, Db.Str(oRow, "FILE_PATH"), null, null, ref iNew, ref sErr);
                if (iRet != 1) return iRet == 0 ? 1 : -1;
                lstRefs.Add(iNew);
            }
            else
            {
                DataSet oPicked = null;
                if (Get_Documents(true, ref oPicked, ref sErr) != 1) return -1;
                if (!Db.HasRows(oPicked)) return 1;
                lstRefs.AddRange(oPicked.Tables[0].AsEnumerable().Select(r => Db.Col(r, "IDOC_ID")).Where(i => i != iDoc));
            }
            List<string> lstSql = lstRefs.Select(iRef => Db.Sql(oTools,
                "INSERT INTO DOC_REF_DOC (IDOC_ID, DOC_INT_REV_NO, REF_IDOC_ID, REF_INT_REV_NO, REF_VERSION_NO, REF_FILE_ID) SELECT {0}, {1}, IDOC_ID, INT_REV_NO, VERSION_NO, FILE_ID FROM DOC_INFO WHERE IDOC_ID = {2}",
                iDoc, iRev, iRef)).ToList();
            if (lstSql.Count == 0) return 1;
            if (Db.Exec(oTools, ref sErr, lstSql.ToArray()) != 1) return -1;
            bChanged = true;
            return 1;
        }

        /// <summary>Files an existing document as a reply in the correspondence group of the current mail (DOC_CORRESPONDENCE).</summary>
        public int AddExisitingCorrespondenceReply(string sParentDocId, ref string sErr, DataSet dsGroup)
        {
            DataSet oPicked = null;
            if (Get_Documents(true, ref oPicked, ref sErr) != 1) return -1;
            if (!Db.HasRows(oPicked)) return 0;
            DataTable oParent = Db.Table(oTools, ref sErr, "SELECT CORR_ID, GROUP_MAIL_ID, GROUP_CAPTION FROM DOC_CORRESPONDENCE WHERE IDOC_ID = {0}", Db.ToInt(sParentDocId));
            if (oParent == null || oParent.Rows.Count == 0) { sErr = sErr.Length > 0 ? sErr : "The document is not correspondence."; return -1; }
            DataRow oP = oParent.Rows[0];
            List<string> lstSql = new List<string>();
            foreach (DataRow oRow in oPicked.Tables[0].Rows)
            {
                int iCorrId = Db.NextId(oTools, "NEXT_CORR_ID", ref sErr);
                if (iCorrId < 0) return -1;
                lstSql.Add(Db.Sql(oTools, "INSERT INTO DOC_CORRESPONDENCE (CORR_ID, IDOC_ID, MAIL_SUBJECT, MAIL_RECEIPT_DATE, MAIL_DIRECTION, GROUP_MAIL_ID, PARENT_MAIL_ID, GROUP_CAPTION, CREATED_BY, CREATED_ON) " +
                    "VALUES ({0}, {1}, {2}, {3}, 1, {4}, {5}, {6}, {7}, {3})", iCorrId, Db.Col(oRow, "IDOC_ID"), Db.Str(oRow, "DOC_DESCRIPTION"), Db.Now(oTools),
                    Db.Col(oP, "GROUP_MAIL_ID"), Db.Col(oP, "CORR_ID"), Db.Str(oP, "GROUP_CAPTION"), oTools.LoginName));
                // the reply goes with the tasks of the mail it answers
                lstSql.Add(Db.Sql(oTools, "INSERT INTO TASK_CORRESPONDENCE (TASK_ID, CORR_ID, TASK_REV_NO) SELECT TASK_ID, {0}, TASK_REV_NO FROM TASK_CORRESPONDENCE WHERE CORR_ID = {1}", iCorrId, Db.Col(oP, "CORR_ID")));
            }
            return Db.Exec(oTools, ref sErr, lstSql.ToArray());
        }

        #endregion

        #region Searching documents

        /// <summary>Lets the user pick existing documents (all documents; correspondence with its CORR_ID).</summary>
        public int Get_Documents(bool bMultiple, ref DataSet dsPicked, ref string sErr)
        {
            DataTable oDt = Db.Table(oTools, ref sErr, DOC_SELECT.Replace(" FROM DOC_INFO DI ", ", DC.CORR_ID FROM DOC_INFO DI ") + "LEFT JOIN DOC_CORRESPONDENCE DC ON DC.IDOC_ID = DI.IDOC_ID ORDER BY DI.DOC_NO, DI.SHEET_NO");
            if (oDt == null) return -1;
            DataTable oPick = frmPick.Pick("Documents", oDt, bMultiple);
            dsPicked = new DataSet();
            if (oPick != null) dsPicked.Tables.Add(oPick);
            return 1;
        }

        /// <summary>Lets the user pick documents of a genealogy (string or key) that are not correspondence.</summary>
        public int Get_Documents(Shared.Enumerators.Document.CorrespondenceDisplayMode eKind, string sDocGenealogyString, int iDocGen, int iLinkType, ref DataSet dsPicked, bool bMultiple, ref string sErr)
        {
            return Get_Documents(eKind, null, null, null, iDocGen, sDocGenealogyString, iLinkType, ref dsPicked, bMultiple, ref sErr);
        }

        /// <summary>Lets the user pick documents, filtered by number, sheet and genealogy; the documents of the affected tasks are left out.</summary>
        public int Get_Documents(Shared.Enumerators.Document.CorrespondenceDisplayMode eKind, DataSet dsAffectedTasks, string sDocNo, string sSheetNo, int iDocGen, string sDocGenealogyString,
            int iLinkType, ref DataSet dsPicked, bool bMultiple, ref string sErr)
        {
            List<int> lstTasks = Db.HasRows(dsAffectedTasks) ? dsAffectedTasks.Tables[0].AsEnumerable().Select(r => Db.Col(r, "TASK_ID")).Where(i => i > 0).ToList() : new List<int>();
            DataTable oDt = Db.Table(oTools, ref sErr, DOC_SELECT +
                "WHERE COALESCE(DI.IS_CORRESPONDENCE, 0) = {0} AND ({1} = '' OR DI.DOC_NO LIKE {1} || '%') AND ({2} = '' OR DI.SHEET_NO = {2}) " +
                "AND ({3} <= 0 OR DI.GENO_KEY = {3} OR DI.GENO_KEY IN (SELECT GENO_KEY FROM GENEALOGY WHERE {4} <> '' AND GENEALOGY_STRING LIKE {4} || '%')) " +
                "AND DI.IDOC_ID NOT IN (SELECT OBJECT_ID FROM WBS_OBJECTS WHERE OBJECT_TYPE = 0 AND TASK_ID IN ({5})) ORDER BY DI.DOC_NO, DI.SHEET_NO",
                Convert.ToInt32(eKind) == 1 ? 1 : 0, sDocNo ?? "", sSheetNo ?? "", iDocGen, sDocGenealogyString ?? "", lstTasks);
            if (oDt == null) return -1;
            DataTable oPick = frmPick.Pick("Documents", oDt, bMultiple);
            dsPicked = new DataSet();
            if (oPick != null) dsPicked.Tables.Add(oPick);
            return 1;
        }

        /// <summary>
        /// Checks that no other task of the WBS uses the client or vendor document number. 1 when unique; else 0 with the
        /// clashing tasks in <paramref name="dsClashes"/> (shown when <paramref name="bShowMessage"/>).
        /// </summary>
        public int CheckClientVenderDocNoDuplication(int iWbsId, int iTaskId, string sClientDocNo, string sVendorDocNo, bool bShowMessage, ref DataSet dsClashes, ref string sErr)
        {
            DataTable oDt = Db.Table(oTools, ref sErr,
                "SELECT TASK_ID, TASK_NAME, CLIENT_DOC_NO, VENDOR_DOC_NO FROM WBS_DETAILS WHERE WBS_ID = {0} AND TASK_ID <> {1} AND " +
                "(({2} <> '' AND CLIENT_DOC_NO = {2}) OR ({3} <> '' AND VENDOR_DOC_NO = {3}))", iWbsId, iTaskId, sClientDocNo ?? "", sVendorDocNo ?? "");
            if (oDt == null) return -1;
            dsClashes = new DataSet();
            dsClashes.Tables.Add(oDt);
            if (oDt.Rows.Count == 0) return 1;
            sErr = "The client or vendor document number is used by: " + string.Join(", ", oDt.AsEnumerable().Select(r => r["TASK_NAME"].ToString()).ToArray());
            if (bShowMessage) MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return 0;
        }

        /// <summary>1 when the document is in a transmittal (TRANS_DOC_DET), 0 when not, -1 when the check failed.</summary>
        public int CheckDocumetInTransmittal(int iDocId, ref string sErr)
        {
            object o = Db.Scalar(oTools, ref sErr, "SELECT COUNT(*) FROM TRANS_DOC_DET WHERE IDOC_ID = {0}", iDocId);
            return o == null ? -1 : (Db.ToInt(o, 0) > 0 ? 1 : 0);
        }

        #endregion

        #region Rights

        /// <summary>The user may work on a document of a project when the project lists him (ORDER_RES_GROUP), he created it, or he is ADMIN.</summary>
        private bool CanAccess(int iDocId)
        {
            if (string.Equals(oTools.LoginName, "ADMIN", StringComparison.OrdinalIgnoreCase)) return true;
            return Db.Int(oTools, 0, "SELECT COUNT(*) FROM DOC_INFO DI WHERE DI.IDOC_ID = {0} AND (DI.ORDER_ID IS NULL OR UPPER(DI.CREATED_BY) = UPPER({1}) " +
                "OR EXISTS (SELECT 1 FROM ORDER_RES_GROUP RG WHERE RG.ORDER_ID = DI.ORDER_ID AND UPPER(RG.LOGIN_NAME) = UPPER({1})))", iDocId, oTools.LoginName) > 0;
        }

        /// <summary>Access of the user to all documents of <paramref name="dsDocs"/> (OBJECT_ID/IDOC_ID): full control, else none.</summary>
        public NE.ReturnCode_Nucleus CheckDocBulkSecurity(DataSet dsDocs, ref NE.SecurityAccess eAccess, NE.Document.Security eRight, ref string sMessage)
        {
            if (!Db.HasRows(dsDocs)) { eAccess = NE.SecurityAccess.NoAccess; return NE.ReturnCode_Nucleus.Success; }
            bool bAll = dsDocs.Tables[0].AsEnumerable().All(r => CanAccess(Db.Col(r, "OBJECT_ID", Db.Col(r, "IDOC_ID"))));
            eAccess = bAll ? NE.SecurityAccess.FullControl : NE.SecurityAccess.NoAccess;
            if (!bAll) sMessage = "You have no access to some of the documents.";
            return NE.ReturnCode_Nucleus.Success;
        }

        /// <summary>1 when the user may open the document's file.</summary>
        public int CheckRightForOpenWith(int iDocId, int iIntRevNo, int iVersion, ref string sMessage)
        {
            if (CanAccess(iDocId)) return 1;
            sMessage = "You have no access to the document.";
            return 0;
        }

        /// <summary>
        /// The view right per selected document (rights: IDOC_ID, DOC_NO, CAN_VIEW). 1 when all may be viewed; else the refused ones
        /// are named in <paramref name="sErr"/> and <paramref name="bAllFailed"/> tells whether none may.
        /// </summary>
        public int ViewPermission(DataSet dsDocs, ref DataSet dsRights, ref bool bAllFailed, ref string sErr)
        {
            DataTable oDt = new DataTable();
            oDt.Columns.Add("IDOC_ID", typeof(int));
            oDt.Columns.Add("DOC_NO", typeof(string));
            oDt.Columns.Add("CAN_VIEW", typeof(int));
            if (Db.HasRows(dsDocs))
            {
                foreach (DataRow oRow in dsDocs.Tables[0].Rows)
                {
                    int iDoc = Db.Col(oRow, "IDOC_ID", Db.Col(oRow, "OBJECT_ID"));
                    oDt.Rows.Add(iDoc, Db.Str(oRow, "DOC_NO"), CanAccess(iDoc) ? 1 : 0);
                }
            }
            dsRights = new DataSet();
            dsRights.Tables.Add(oDt);
            DataRow[] oRefused = oDt.Select("CAN_VIEW = 0");
            bAllFailed = oDt.Rows.Count > 0 && oRefused.Length == oDt.Rows.Count;
            if (oRefused.Length == 0) return 1;
            sErr = "No view right: " + string.Join(", ", oRefused.Select(r => r["DOC_NO"].ToString()).ToArray());
            return 0;
        }

        #endregion

        #region Viewing

        /// <summary>Opens the document's current file.</summary>
        public int View(int iDocId, ref string sErr, int iIntRevNo, int iVersion)
        {
            int iFile = FileOf(iDocId, iIntRevNo, iVersion, ref sErr);
            return iFile > 0 ? DocVault.Open(oTools, iFile, ref sErr) : -1;
        }

        /// <summary>Opens the file of a revision of the document.</summary>
        public int View(int iDocId, int iIntRevNo, ref string sErr)
        {
            return View(iDocId, ref sErr, iIntRevNo, -1);
        }

        /// <summary>Opens the file of a revision and version of the document.</summary>
        public int View(int iDocId, int iIntRevNo, int iVersion, ref string sErr)
        {
            return View(iDocId, ref sErr, iIntRevNo, iVersion);
        }

        /// <summary>Opens the document's file with the program the user picks (the registered program where no chooser exists).</summary>
        public void DocumentOpenWith(int iDocId, int iIntRevNo, int iVersion, ref string sMessage)
        {
            View(iDocId, ref sMessage, iIntRevNo, iVersion);
        }

        /// <summary>Opens the latest spectre file (association type 4) of the document.</summary>
        public int ViewSpecter(int iDocId, int iIntRevNo, ref string sMessage)
        {
            int iFile = -1;
            GetLatestRevisionOfLinkedObject(ref iFile, 4, iDocId, ref sMessage);
            if (iFile <= 0) { sMessage = "The document has no spectre file."; return 0; }
            return DocVault.Open(oTools, iFile, ref sMessage);
        }

        /// <summary>Opens the markup files (DOC_INFO_ASSO ids) of the document.</summary>
        public int ViewMarkups(int iDocId, int[] iAssoIds, ref string sErr)
        {
            if (iAssoIds == null || iAssoIds.Length == 0) return 0;
            DataTable oDt = Db.Table(oTools, ref sErr, "SELECT FILE_ID FROM DOC_INFO_ASSO WHERE LINK_OBJECT_ID = {0} AND DOC_ID_ASSO IN ({1})", iDocId, iAssoIds);
            if (oDt == null) return -1;
            foreach (DataRow oRow in oDt.Rows) if (DocVault.Open(oTools, Db.Col(oRow, "FILE_ID"), ref sErr) != 1) return -1;
            return 1;
        }

        /// <summary>Shows the document's details window.</summary>
        public int Show(int iDocId, ref string sErr)
        {
            return frmDocumentDetails.ShowDocument(oTools, iDocId, null, -1, ref sErr);
        }

        /// <summary>Shows the document's details window with its workflow rows (routing from the window).</summary>
        public int Show(int iDocId, DataSet dsWorkflow, bool bShowRoute, ref string sErr)
        {
            return frmDocumentDetails.ShowDocument(oTools, iDocId, bShowRoute ? dsWorkflow : null, -1, ref sErr);
        }

        /// <summary>Shows the document's details on the page of an associated file (<paramref name="iFileId"/> opens with it).</summary>
        public int Show(int iDocId, int iDetailsType, DataSet dsWorkflow, int iFileId, ref string sErr)
        {
            return frmDocumentDetails.ShowDocument(oTools, iDocId, dsWorkflow, iFileId, ref sErr);
        }

        #endregion

        #region Check out, check in, copy

        /// <summary>Checks the document out to the user: its file is copied to the check-out folder and opened; FILE_INDEX records who has it.</summary>
        public int Checkout(int iDocId, ref DataSet dsResult, ref string sMessage)
        {
            if (!CanAccess(iDocId)) { sMessage = "You have no access to the document."; return -1; }
            DataSet oDs = null;
            if (Get_DocumentDetails(iDocId, ref oDs, ref sMessage) != 1 || !Db.HasRows(oDs)) { sMessage = sMessage.Length > 0 ? sMessage : "Document not found."; return -1; }
            DataRow oRow = oDs.Tables[0].Rows[0];
            string sOwner = Db.Str(oRow, "COUT_BY");
            if (sOwner.Length > 0 && !string.Equals(sOwner, oTools.LoginName, StringComparison.OrdinalIgnoreCase)) { sMessage = "Checked out by " + sOwner + "."; return -1; }
            string sName = string.Empty;
            string sVault = DocVault.PathOf(oTools, Db.Col(oRow, "FILE_ID"), ref sName, ref sMessage);
            if (sVault == null) return -1;
            string sLocal = Path.Combine(DocVault.WorkFolder(oTools, "CheckOut"), iDocId + "_" + sName);
            File.Copy(sVault, sLocal, true);
            File.SetAttributes(sLocal, FileAttributes.Normal);
            if (Db.Run(oTools, ref sMessage, "UPDATE FILE_INDEX SET COUT_BY = {0}, COUT_ON = {1}, COUT_PATH = {2}, COUT_MCID = {3} WHERE FILE_ID = {4}",
                oTools.LoginName, Db.Now(oTools), sLocal, Environment.MachineName, Db.Col(oRow, "FILE_ID")) != 1) return -1;
            Get_DocumentDetails(iDocId, ref dsResult, ref sMessage);
            DocVault.Shell(sLocal, ref sMessage);
            return 1;
        }

        /// <summary>Checks the user's checked-out file back in as the document's next version (the old file is kept in DOC_INFO_VER).</summary>
        public int Checkin(int iDocId, ref DataSet dsResult, ref string sMessage)
        {
            DataSet oDs = null;
            if (Get_DocumentDetails(iDocId, ref oDs, ref sMessage) != 1 || !Db.HasRows(oDs)) { sMessage = sMessage.Length > 0 ? sMessage : "Document not found."; return -1; }
            DataRow oRow = oDs.Tables[0].Rows[0];
            if (!string.Equals(Db.Str(oRow, "COUT_BY"), oTools.LoginName, StringComparison.OrdinalIgnoreCase)) { sMessage = "The document is not checked out to you."; return -1; }
            string sLocal = Db.Str(oRow, "COUT_PATH");
            if (!File.Exists(sLocal)) sLocal = DocVault.AskFile("Check in " + Db.Str(oRow, "DOC_NO"));
            if (string.IsNullOrEmpty(sLocal)) return 0;
            if (ReplaceFile(oRow, sLocal, "Checked in", ref sMessage) != 1) return -1;
            Get_DocumentDetails(iDocId, ref dsResult, ref sMessage);
            return 1;
        }

        /// <summary>Checks out when the document is free, checks in when the user has it.</summary>
        public int Check_In_Out(int iDocId, ref DataSet dsResult, ref string sErr)
        {
            string sOwner = Convert.ToString(Db.Scalar(oTools, ref sErr, "SELECT FI.COUT_BY FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID = {0}", iDocId));
            return string.Equals(sOwner, oTools.LoginName, StringComparison.OrdinalIgnoreCase) ? Checkin(iDocId, ref dsResult, ref sErr) : Checkout(iDocId, ref dsResult, ref sErr);
        }

        /// <summary>Replaces the document's file with one the user picks (next version).</summary>
        public int Replace_Doc(int iDocId, ref DataSet dsResult, ref string sMessage)
        {
            if (!CanAccess(iDocId)) { sMessage = "You have no access to the document."; return -1; }
            DataSet oDs = null;
            if (Get_DocumentDetails(iDocId, ref oDs, ref sMessage) != 1 || !Db.HasRows(oDs)) return -1;
            DataRow oRow = oDs.Tables[0].Rows[0];
            string sOwner = Db.Str(oRow, "COUT_BY");
            if (sOwner.Length > 0 && !string.Equals(sOwner, oTools.LoginName, StringComparison.OrdinalIgnoreCase)) { sMessage = "Checked out by " + sOwner + "."; return -1; }
            string sPath = DocVault.AskFile("Replace " + Db.Str(oRow, "DOC_NO"));
            if (sPath == null) return 0;
            if (ReplaceFile(oRow, sPath, "Replaced", ref sMessage) != 1) return -1;
            Get_DocumentDetails(iDocId, ref dsResult, ref sMessage);
            return 1;
        }

        /// <summary>Stores <paramref name="sPath"/> as the next version of the document of <paramref name="oDoc"/> and frees its check-out.</summary>
        private int ReplaceFile(DataRow oDoc, string sPath, string sComment, ref string sErr)
        {
            string sName = string.Equals(sPath, Db.Str(oDoc, "COUT_PATH"), StringComparison.OrdinalIgnoreCase) ? Db.Str(oDoc, "ORIGINAL_F_NAME") : null;
            int iNewFile = DocVault.Store(oTools, sPath, Db.Col(oDoc, "FILE_TYPE", 0), ref sErr, sName);
            if (iNewFile < 0) return -1;
            int iDoc = Db.Col(oDoc, "IDOC_ID");
            DateTime dtNow = Db.Now(oTools);
            return Db.Exec(oTools, ref sErr,
                Db.Sql(oTools, "INSERT INTO DOC_INFO_VER (IDOC_ID, INT_REV_NO, VERSION_NO, FILE_ID, CREATED_BY, CREATED_ON) VALUES ({0}, {1}, {2}, {3}, {4}, {5})",
                    iDoc, Db.Col(oDoc, "INT_REV_NO", 0), Db.Col(oDoc, "VERSION_NO", 1), Db.Col(oDoc, "FILE_ID"), oTools.LoginName, dtNow),
                Db.Sql(oTools, "UPDATE FILE_INDEX SET COUT_BY = NULL, COUT_ON = NULL, COUT_PATH = NULL, COUT_MCID = NULL, CIN_COMMENT = {1} WHERE FILE_ID = {0}", Db.Col(oDoc, "FILE_ID"), sComment),
                Db.Sql(oTools, "UPDATE DOC_INFO SET FILE_ID = {1}, LATEST_FILE_ID = {1}, VERSION_NO = COALESCE(VERSION_NO, 1) + 1, LAST_EDITED_BY = {2}, LAST_EDITED_ON = {3} WHERE IDOC_ID = {0}",
                    iDoc, iNewFile, oTools.LoginName, dtNow),
                Db.Sql(oTools, "UPDATE DOC_INFO_ASSO SET FILE_ID = {1} WHERE DOC_ID_ASSO = {0}", iDoc, iNewFile));   // an attachment: its rows show its new file
        }

        /// <summary>Copies the document's file to a place the user picks.</summary>
        public int Copy(int iDocId, ref string sErr)
        {
            int iFile = FileOf(iDocId, -1, -1, ref sErr);
            string sName = string.Empty;
            string sVault = iFile > 0 ? DocVault.PathOf(oTools, iFile, ref sName, ref sErr) : null;
            if (sVault == null) return -1;
            using (SaveFileDialog oDlg = new SaveFileDialog { FileName = sName })
            {
                if (oDlg.ShowDialog() != DialogResult.OK) return 0;
                File.Copy(sVault, oDlg.FileName, true);
            }
            return 1;
        }

        /// <summary>Copies the files of the documents of <paramref name="dsDocs"/> (IDOC_ID/OBJECT_ID) into a folder the user picks.</summary>
        public int CopyOut(DataSet dsDocs, ref string sErr)
        {
            if (!Db.HasRows(dsDocs)) { sErr = "No document selected."; return -1; }
            string sFolder = DocVault.AskFolder("Copy out to");
            if (sFolder == null) return 0;
            foreach (DataRow oRow in dsDocs.Tables[0].Rows)
            {
                int iDoc = Db.Col(oRow, "IDOC_ID", Db.Col(oRow, "OBJECT_ID"));
                int iFile = Db.Col(oRow, "FILE_ID");
                if (iFile <= 0) iFile = FileOf(iDoc, -1, -1, ref sErr);
                string sName = string.Empty;
                string sVault = DocVault.PathOf(oTools, iFile, ref sName, ref sErr);
                if (sVault == null) return -1;
                File.Copy(sVault, Path.Combine(sFolder, sName), true);
            }
            return 1;
        }

        /// <summary>
        /// Copies the files of the documents (ids) into a folder the user picks (<paramref name="sFolder"/> gets it);
        /// <paramref name="dsMap"/> lists IDOC_ID, DOC_NO, FILE_NAME, STATUS.
        /// </summary>
        public int Copy_Bulk(ArrayList aDocIds, ref string sFolder, ref DataSet dsMap, ref string sErr)
        {
            if (string.IsNullOrEmpty(sFolder) || !Directory.Exists(sFolder)) sFolder = DocVault.AskFolder("Copy documents to");
            if (sFolder == null) return 0;
            DataTable oMap = new DataTable();
            oMap.Columns.Add("IDOC_ID", typeof(int));
            oMap.Columns.Add("DOC_NO", typeof(string));
            oMap.Columns.Add("FILE_NAME", typeof(string));
            oMap.Columns.Add("STATUS", typeof(string));
            foreach (object oId in aDocIds)
            {
                int iDoc = Db.ToInt(oId);
                string sMsg = string.Empty, sName = string.Empty;
                string sDocNo = Convert.ToString(Db.Scalar(oTools, ref sMsg, "SELECT DOC_NO FROM DOC_INFO WHERE IDOC_ID = {0}", iDoc));
                int iFile = FileOf(iDoc, -1, -1, ref sMsg);
                string sVault = iFile > 0 ? DocVault.PathOf(oTools, iFile, ref sName, ref sMsg) : null;
                if (sVault != null) File.Copy(sVault, Path.Combine(sFolder, sName), true);
                oMap.Rows.Add(iDoc, sDocNo, sName, sVault != null ? "Copied" : sMsg);
            }
            dsMap = new DataSet();
            dsMap.Tables.Add(oMap);
            return 1;
        }

        /// <summary>
        /// Zips a folder: given as "&lt;folder&gt;.zip" (the drop handlers) the zip is written there, next to the folder; given as the
        /// folder itself, into the temp folder. <paramref name="sZipFile"/> gets the zip's path (the message on failure).
        /// </summary>
        public int ZipFolder(string sFolder, ref string sZipFile)
        {
            try
            {
                if (!Directory.Exists(sFolder) && sFolder.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
                {
                    sZipFile = sFolder;
                    sFolder = sFolder.Substring(0, sFolder.Length - 4);
                }
                else
                    sZipFile = Path.Combine(Path.GetTempPath(), new DirectoryInfo(sFolder).Name + ".zip");
                if (File.Exists(sZipFile)) File.Delete(sZipFile);
                System.IO.Compression.ZipFile.CreateFromDirectory(sFolder, sZipFile);
                return 1;
            }
            catch (Exception ex)
            {
                sZipFile = ex.Message;
                return -1;
            }
        }

        /// <summary>Operations on the referenced documents of <paramref name="dsRequest"/> (EngBasketOperation: check out, check in, open, details).</summary>
        public void ReferenceDocumentOperations(ref DataSet dsRequest, int iOperation, ref string sMessage, bool bShowMessage)
        {
            if (!Db.HasRows(dsRequest)) return;
            foreach (DataRow oRow in dsRequest.Tables[0].Rows)
            {
                int iDoc = Db.Col(oRow, "IDOC_ID");
                DataSet oDs = null;
                int iRet;
                switch ((EngBasketOperation)iOperation)
                {
                    case EngBasketOperation.CheckOut: iRet = Checkout(iDoc, ref oDs, ref sMessage); break;
                    case EngBasketOperation.CheckIn: iRet = Checkin(iDoc, ref oDs, ref sMessage); break;
                    case EngBasketOperation.ShowDetails: iRet = Show(iDoc, ref sMessage); break;
                    default: iRet = View(iDoc, ref sMessage, Db.Col(oRow, "INT_REV_NO"), Db.Col(oRow, "VERSION_NO")); break;
                }
                if (iRet < 0) return;
            }
            sMessage = string.Empty;
        }

        #endregion

        #region Associated files (spectre, markups)

        /// <summary>
        /// Keeps in <paramref name="dsDocs"/> the documents (IDOC_ID/OBJECT_ID) that have a spectre file. Failure when the check failed,
        /// eError when none has one.
        /// </summary>
        public ActionReturn GetDocumenHavingSpectreCount(ref DataSet dsDocs, ref string sErr)
        {
            if (!Db.HasRows(dsDocs)) return ActionReturn.eCancel;
            List<int> lstDocs = dsDocs.Tables[0].AsEnumerable().Select(r => Db.Col(r, "IDOC_ID", Db.Col(r, "OBJECT_ID"))).ToList();
            DataTable oHas = Db.Table(oTools, ref sErr, "SELECT DISTINCT LINK_OBJECT_ID FROM DOC_INFO_ASSO WHERE ASSOCIATION_TYPE = 4 AND LINK_OBJECT_ID IN ({0})", lstDocs);
            if (oHas == null) return ActionReturn.Failure;
            HashSet<int> oSet = new HashSet<int>(oHas.AsEnumerable().Select(r => Db.Col(r, "LINK_OBJECT_ID")));
            foreach (DataRow oRow in dsDocs.Tables[0].Select())
            {
                if (!oSet.Contains(Db.Col(oRow, "IDOC_ID", Db.Col(oRow, "OBJECT_ID")))) oRow.Delete();
            }
            dsDocs.AcceptChanges();
            if (dsDocs.Tables[0].Rows.Count == 0) { sErr = "None of the selected documents has a spectre file."; return ActionReturn.eError; }
            return ActionReturn.Success;
        }

        /// <summary>The latest spectre file of each document (IDOC_ID, DOC_NO, FILE_ID, ORIGINAL_F_NAME).</summary>
        public int GetSpectreId(DataSet dsDocs, ref DataSet dsSpectre)
        {
            if (!Db.HasRows(dsDocs)) return -1;
            string sErr = string.Empty;
            DataTable oDt = new DataTable();
            oDt.Columns.Add("IDOC_ID", typeof(int));
            oDt.Columns.Add("DOC_NO", typeof(string));
            oDt.Columns.Add("FILE_ID", typeof(int));
            foreach (DataRow oRow in dsDocs.Tables[0].Rows)
            {
                int iDoc = Db.Col(oRow, "IDOC_ID", Db.Col(oRow, "OBJECT_ID"));
                int iFile = -1;
                GetLatestRevisionOfLinkedObject(ref iFile, 4, iDoc, ref sErr);
                if (iFile > 0) oDt.Rows.Add(iDoc, Db.Str(oRow, "DOC_NO"), iFile);
            }
            dsSpectre = new DataSet();
            dsSpectre.Tables.Add(oDt);
            return oDt.Rows.Count;
        }

        /// <summary>
        /// Copies the spectre files (from GetSpectreId) into a folder the user picks; <paramref name="dsCopied"/> lists each document
        /// (LINK_OBJECT_ID, DOC_NO, DOC_DESCRIPTION, GENEALOGY_STRING, FILE_ID, DOC_ID_ASSO, ORIGINAL_F_NAME, TARGET_PATH) with IS_COPIED 1 or
        /// 0 and, for a file missing, NO_SPECTER.
        /// </summary>
        public int Copy_Bulk_Specter(DataSet dsSpectre, ref string sMessage, ref DataSet dsCopied, ref string sErr)
        {
            if (!Db.HasRows(dsSpectre)) { sErr = "No spectre files to copy."; return -1; }
            string sFolder = DocVault.AskFolder("Copy spectre files to");
            if (sFolder == null) return 0;
            DataTable oDt = new DataTable();
            foreach (string s in new[] { "DOC_NO", "DOC_DESCRIPTION", "GENEALOGY_STRING", "ORIGINAL_F_NAME", "TARGET_PATH", "NO_SPECTER" }) oDt.Columns.Add(s, typeof(string));
            foreach (string s in new[] { "LINK_OBJECT_ID", "FILE_ID", "DOC_ID_ASSO", "IS_COPIED" }) oDt.Columns.Add(s, typeof(int));
            foreach (DataRow oRow in dsSpectre.Tables[0].Rows)
            {
                string sName = string.Empty, sMsg = string.Empty;
                int iDoc = Db.Col(oRow, "IDOC_ID");
                string sVault = DocVault.PathOf(oTools, Db.Col(oRow, "FILE_ID"), ref sName, ref sMsg);
                string sTarget = Path.Combine(sFolder, Db.Str(oRow, "DOC_NO") + "_" + sName);
                if (sVault != null) File.Copy(sVault, sTarget, true);
                DataRow oDoc = Db.Table(oTools, ref sMsg, "SELECT DI.DOC_DESCRIPTION, G.GENEALOGY_STRING, DA.DOC_ID_ASSO FROM DOC_INFO DI LEFT JOIN GENEALOGY G ON G.GENO_KEY = DI.GENO_KEY " +
                    "LEFT JOIN DOC_INFO_ASSO DA ON DA.LINK_OBJECT_ID = DI.IDOC_ID AND DA.FILE_ID = {1} WHERE DI.IDOC_ID = {0}", iDoc, Db.Col(oRow, "FILE_ID"))?.Rows.Cast<DataRow>().FirstOrDefault();
                oDt.Rows.Add(Db.Str(oRow, "DOC_NO"), Db.Str(oDoc, "DOC_DESCRIPTION"), Db.Str(oDoc, "GENEALOGY_STRING"), sName, sTarget, sVault != null ? null : sMsg,
                    iDoc, Db.Col(oRow, "FILE_ID"), Db.Col(oDoc, "DOC_ID_ASSO"), sVault != null ? 1 : 0);
            }
            dsCopied = new DataSet();
            dsCopied.Tables.Add(oDt);
            sMessage = sFolder;
            return 1;
        }

        /// <summary>Removes an associated file (DOC_INFO_ASSO) or a reference (DOC_REF_DOC) from a document's revision.</summary>
        public int DelinkDocument(int iLinkObjectId, int iAssoDocId, int iIntRevNo, int iLinkObjectRevNo, ref string sErr)
        {
            return Db.Exec(oTools, ref sErr,
                Db.Sql(oTools, "DELETE FROM DOC_INFO_ASSO WHERE LINK_OBJECT_ID = {0} AND DOC_ID_ASSO = {1} AND LINK_OBJECT_INT_REV_NO = {2}", iLinkObjectId, iAssoDocId, iLinkObjectRevNo),
                Db.Sql(oTools, "DELETE FROM DOC_REF_DOC WHERE IDOC_ID = {1} AND REF_IDOC_ID = {0} AND REF_INT_REV_NO = {2}", iLinkObjectId, iAssoDocId, iLinkObjectRevNo));
        }

        #endregion

        #region Task links, release, mail

        /// <summary>
        /// Removes the document (or correspondence) from the current task of the window it was added from: the WBS_OBJECTS row (and
        /// TASK_CORRESPONDENCE row) goes; <paramref name="dProgress"/> gets the progress the link carried.
        /// </summary>
        public int Remove(int iDocId, bool bAsk, bool bCorrespondence, ref decimal dProgress, ref string sErr, string sOperation)
        {
            DataTable oDt = Db.Table(oTools, ref sErr, "SELECT TASK_ID, PERCENTAGE_PROGRESS FROM WBS_OBJECTS WHERE OBJECT_ID = {0} AND OBJECT_TYPE = {1}",
                iDocId, bCorrespondence ? (int)Shared.Enumerators.WorkBreakdown.ObjectType.Correspondence : 0);
            if (oDt == null) return -1;
            if (oDt.Rows.Count == 0) return 1;
            if (bAsk && MessageBox.Show("Do you want to " + sOperation + " the selected item?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return 0;
            dProgress = oDt.AsEnumerable().Sum(r => r["PERCENTAGE_PROGRESS"] is DBNull ? 0m : Convert.ToDecimal(r["PERCENTAGE_PROGRESS"]));
            return Db.Exec(oTools, ref sErr,
                Db.Sql(oTools, "DELETE FROM WBS_OBJECTS WHERE OBJECT_ID = {0} AND OBJECT_TYPE = {1}", iDocId, bCorrespondence ? (int)Shared.Enumerators.WorkBreakdown.ObjectType.Correspondence : 0),
                bCorrespondence ? Db.Sql(oTools, "DELETE FROM TASK_CORRESPONDENCE WHERE CORR_ID IN (SELECT CORR_ID FROM DOC_CORRESPONDENCE WHERE IDOC_ID = {0})", iDocId) : null);
        }

        /// <summary>Releases the documents (comma-separated ids): DOC_STATUS 1 with RELEASED_BY/ON; checked-out documents are refused.</summary>
        public int ReleaseDocuments(string sDocIds, ref string sErr, bool bAsk)
        {
            List<int> lstDocs = (sDocIds ?? "").Split(',').Select(s => Db.ToInt(s.Trim())).Where(i => i > 0).ToList();
            if (lstDocs.Count == 0) { sErr = "No document selected."; return 0; }
            DataTable oOut = Db.Table(oTools, ref sErr, "SELECT DI.DOC_NO FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID IN ({0}) AND COALESCE(FI.COUT_BY, '') <> ''", lstDocs);
            if (oOut == null) return -1;
            if (oOut.Rows.Count > 0) { sErr = "Checked out: " + string.Join(", ", oOut.AsEnumerable().Select(r => r["DOC_NO"].ToString()).ToArray()); return 0; }
            if (bAsk && MessageBox.Show("Release the selected documents?", oTools.ApplicationName, MessageBoxButtons.YesNo) != DialogResult.Yes) return 0;
            if (Db.Run(oTools, ref sErr, "UPDATE DOC_INFO SET DOC_STATUS = 1, RELEASED_BY = {1}, RELEASED_ON = {2} WHERE IDOC_ID IN ({0})", lstDocs, oTools.LoginName, Db.Now(oTools)) != 1) return -1;
            sErr = lstDocs.Count + " document(s) released.";
            return 1;
        }

        /// <summary>Writes a mail with the selected documents' files attached (an .eml file) and opens it in the mail program.</summary>
        public int SendDocMail(DataTable dtItems, ref string sErr)
        {
            if (dtItems == null || dtItems.Rows.Count == 0) { sErr = "No document selected."; return 0; }
            var oMail = new System.Net.Mail.MailMessage { From = new System.Net.Mail.MailAddress(oTools.LoginName + "@localhost"), Subject = "Documents" };
            oMail.Headers.Add("X-Unsent", "1");
            List<string> lstNames = new List<string>();
            foreach (DataRow oRow in dtItems.Rows)
            {
                int iDoc = Db.Col(oRow, "IDOC_ID", Db.Col(oRow, "OBJECT_ID"));
                string sName = string.Empty;
                string sVault = DocVault.PathOf(oTools, FileOf(iDoc, -1, -1, ref sErr), ref sName, ref sErr);
                if (sVault == null) return -1;
                oMail.Attachments.Add(new System.Net.Mail.Attachment(sVault) { Name = sName });
                lstNames.Add(Db.Str(oRow, "DOC_NO").Length > 0 ? Db.Str(oRow, "DOC_NO") : sName);
            }
            oMail.Body = string.Join(Environment.NewLine, lstNames.ToArray());
            string sFolder = DocVault.WorkFolder(oTools, "Mail");
            using (var oClient = new System.Net.Mail.SmtpClient { DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = sFolder })
            {
                oClient.Send(oMail);
            }
            oMail.Dispose();
            string sEml = new DirectoryInfo(sFolder).GetFiles("*.eml").OrderByDescending(f => f.LastWriteTime).First().FullName;
            return DocVault.Shell(sEml, ref sErr);
        }

        /// <summary>
        /// Bulk update of the receipt details (internal approval status, agency transmittal number and receipt date) of the documents
        /// linked to the tasks ("TSK"/"TKI").
        /// </summary>
        public int ShowBulkUpdateReceiptDetails(string sObjectType, int[] iTaskIds, int[] iGuided, ref string sErr)
        {
            List<int> lstTasks = (iTaskIds ?? new int[0]).Where(i => i > 0).ToList();
            if (lstTasks.Count == 0) { sErr = "No task selected."; return 0; }
            DataTable oDocs = Db.Table(oTools, ref sErr, DOC_SELECT + "WHERE DI.IDOC_ID IN (SELECT OBJECT_ID FROM WBS_OBJECTS WHERE OBJECT_TYPE = 0 AND LINK_TYPE = 0 AND TASK_ID IN ({0}))", lstTasks);
            if (oDocs == null) return -1;
            if (oDocs.Rows.Count == 0) { sErr = "The selected tasks have no linked documents."; return 0; }
            return frmReceiptDetails.Edit(oTools, oDocs, ref sErr);
        }

        /// <summary>Saves the view chosen for a task (OBJECT_VIEWS_CACHE of the user, object <paramref name="iObject"/>, genealogy <paramref name="iGenoKey"/>).</summary>
        public int SaveViewsforAddandUpdate(int iGenoKey, int iObject, int iTaskExists, int iViewId, string sLogin, ref string sErr)
        {
            return Db.Exec(oTools, ref sErr,
                Db.Sql(oTools, "DELETE FROM OBJECT_VIEWS_CACHE WHERE LOGIN_NAME = {0} AND CUSTOMIZE_OBJECT = {1} AND GENO_KEY = {2}", sLogin, iObject, iGenoKey),
                Db.Sql(oTools, "INSERT INTO OBJECT_VIEWS_CACHE (LOGIN_NAME, CUSTOMIZE_OBJECT, GENO_KEY, VIEW_ID) VALUES ({0}, {1}, {2}, {3})", sLogin, iObject, iGenoKey, iViewId));
        }

        /// <summary>Local working copy of the document for a file operation: its checked-out file, else a fresh copy (<paramref name="sPath"/>).</summary>
        public int HandlePrevFileTransportStatus(int iDocId, DataSet dsDetails, Shared.Enumerators.FileOperationType eOperation, ref string sPath)
        {
            string sErr = string.Empty;
            DataRow oRow = Db.HasRows(dsDetails) ? dsDetails.Tables[0].Rows[0] : null;
            string sLocal = Db.Str(oRow, "COUT_PATH");
            if (sLocal.Length > 0 && File.Exists(sLocal)) { sPath = sLocal; return 1; }
            if (eOperation == Shared.Enumerators.FileOperationType.CheckIn) { sPath = string.Empty; return 0; }
            string sName = string.Empty;
            string sVault = DocVault.PathOf(oTools, FileOf(iDocId, -1, -1, ref sErr), ref sName, ref sErr);
            if (sVault == null) { sPath = sErr; return -1; }
            sPath = Path.Combine(DocVault.WorkFolder(oTools, "CheckOut"), iDocId + "_" + sName);
            File.Copy(sVault, sPath, true);
            return 1;
        }

        #endregion
    }
}

// Extension methods in the global namespace, so the callers find them without importing the module.
/// <summary>The variants of the DocumentTools calls that hand their results back through out parameters.</summary>
public static class DocumentToolsOutCalls
{
    /// <summary>GetDocumentWorkspaceData with out parameters.</summary>
    public static int GetDocumentWorkspaceData(this Document.DocumentTools oTools, int iDocId, out DataSet dsWorkspace, out string sErr)
    {
        dsWorkspace = null; sErr = string.Empty;
        return oTools.GetDocumentWorkspaceData(iDocId, ref dsWorkspace, ref sErr);
    }

    /// <summary>CheckDocumetInTransmittal with an out message.</summary>
    public static int CheckDocumetInTransmittal(this Document.DocumentTools oTools, int iDocId, out string sErr)
    {
        sErr = string.Empty;
        return oTools.CheckDocumetInTransmittal(iDocId, ref sErr);
    }

    /// <summary>Add_InWBS (correspondence) with out id and message.</summary>
    public static int Add_InWBS(this Document.DocumentTools oTools, int iTaskId, int iTaskRevNo, int iOrderId, out int iDocId, Document.DocumentTools.DocumentTaskRevsionData oRev, bool bCorrespondence,
        int iWFMode, ref DataSet dsMails, int iGroupMailId, int iParentMailId, ref string sGroupCaption, int iMailDirection, int iGenoKey, ref int iFileType, int iMainDocId, string sDocNo, out string sErr)
    {
        iDocId = -1; sErr = string.Empty;
        return oTools.Add_InWBS(iTaskId, iTaskRevNo, iOrderId, ref iDocId, oRev, bCorrespondence, iWFMode, ref dsMails, iGroupMailId, iParentMailId, ref sGroupCaption, iMailDirection, iGenoKey, ref iFileType, iMainDocId, sDocNo, ref sErr);
    }
}
