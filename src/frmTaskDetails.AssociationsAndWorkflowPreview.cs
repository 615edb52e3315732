/*
 * Handles a task's document attachments and its workflow preview panel. Adding an attachment
 * checks the revision and the user's rights, then calls the associated-document service. It then
 * rebuilds the DOC_ASSO child table and its DOC_ATTACHMENTS relation, so the new row shows up
 * nested under its document in gdcDoc. CreateMarkup first checks that the document still exists.
 * When an unguided workflow is active and the user is at the active stage, it also passes run and
 * routing ids along. ShowWorkflow searches three places for workflow data: the task itself, then
 * the task as a workflow object, then the documents linked to the task. It stores the team id and
 * guided flag in form fields, and the zoom handler later reads that flag to decide which view to
 * scale.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Editors;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Selection;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;
using Document;
using Nucleus_GateWay;
using ImportWizard;
using PartMaster;
using ViewCheckList;
using WorkspaceCustomer;
using Electrical_BL;
using FileMgr;
using DevExpress.XtraNavBar;
using System.Linq;
using DevExpress.XtraTreeList.Nodes;
using System.Data.SqlClient;
using Workflow;
using Lassalle.Flow;
using Shared;
namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        /// <summary>
        /// Maps the attachment type code to the access right to check: 4 uses AddNative, 6
        /// AddRelatedfile, 0 AddPdf, 1 AddThumbnail, 11 or 16 AddCommentsList and 10 AddSpecterXML.
        /// Any other code, such as 5, leaves bSec false, so nothing is added and only the groups
        /// are re-expanded. Errors from any step end in a warning box instead of propagating to the
        /// caller.
        /// </summary>
        private void ValidateAndAddAttachment(int iAssociatedAttachmentType)
        {
            try
            {
                // Old revisions are blocked before any rights are checked; the method exits
                // without expanding groups.
                if (bIsCalledForOldRevision)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;

                }
                bool bSec = false;
                if (iAssociatedAttachmentType == 4)
                    bSec = IsAttachementValid(WSecurity.CSecurity.SecurityAccess.AddNative, OperationMode.Add);
                else if (iAssociatedAttachmentType == 6)
                    bSec = IsAttachementValid(WSecurity.CSecurity.SecurityAccess.AddRelatedfile, OperationMode.Add);
                else if (iAssociatedAttachmentType == 0)
                    bSec = IsAttachementValid(WSecurity.CSecurity.SecurityAccess.AddPdf, OperationMode.Add);
                else if (iAssociatedAttachmentType == 1)
                    bSec = IsAttachementValid(WSecurity.CSecurity.SecurityAccess.AddThumbnail, OperationMode.Add);
                else if (iAssociatedAttachmentType == 11 || iAssociatedAttachmentType == 16)
                    bSec = IsAttachementValid(WSecurity.CSecurity.SecurityAccess.AddCommentsList, OperationMode.Add);
                else if (iAssociatedAttachmentType == 10)
                    bSec = IsAttachementValid(WSecurity.CSecurity.SecurityAccess.AddSpecterXML, OperationMode.Add);

                // Attachment work starts only when the mapped right was granted. If it was not,
                // the method falls through to ExpandAllGroups without a message.
                if (bSec)
                {
                    DataRow oRow = null;
                    // The row is read from whichever view has focus in gdcDoc, which with
                    // master-detail grids can be a detail view. Only the first selected row is
                    // used.
                    GridView view = gdcDoc.FocusedView as GridView;
                    oRow = view.GetDataRow(view.GetSelectedRows()[0]);
                    int iDocId = -1;
                    // If IDOC_ID does not parse, TryParse sets iDocId to 0, not the -1 set just
                    // above.
                    int.TryParse(oRow["IDOC_ID"].ToString(), out iDocId);


                    // Markup-type attachments (code 0) also need the MarkupAttachments right on
                    // this particular document. The gateway security object is created on first
                    // use and kept in oNucSecurity for later calls.
                    if (iAssociatedAttachmentType == 0)
                    {
                        WSecurity.CSecurity oWSecurity = new WSecurity.CSecurity(ref oTools);
                        string sErrMsg = string.Empty;
                        NucleusEnumerators.SecurityAccess eSecurityAccess = 0;
                        if (oNucSecurity == null)
                            oNucSecurity = new Nucleus_GateWay.cSecurity(ref oTools);
                        eSuccess = oNucSecurity.CheckSecurity<NucleusEnumerators.Document.Security>(iDocId, 0, NucleusEnumerators.Document.Security.MarkupAttachments, oTools.LoginName, ref eSecurityAccess, ref sErrMsg);
                        // A failed or None result stops the add by throwing only when sErrMsg
                        // carries text; that text is what the catch shows to the user.
                        if (eSuccess != NucleusEnumerators.ReturnCode_Nucleus.Success || eSecurityAccess == NucleusEnumerators.SecurityAccess.None)
                        {
                            if (sErrMsg.Length > 0)
                                throw new Exception(sErrMsg);
                        }
                    }
                    DataSet dsAssociatedDoc = new DataSet();
                    string sErrorMsg = string.Empty;
                    // The schema call fills an empty dataset with the association table layout,
                    // which AddAssociatedDocument receives together with the document id and type.
                    oTools.oIShowObj.GetAssociatedSchema(ref dsAssociatedDoc, ref sErrorMsg);
                    // Any return value other than 1 counts as failure, and the service's error
                    // text becomes the warning message.
                    if (oTools.oIShowObj.AddAssociatedDocument(iDocId, iAssociatedAttachmentType, dsAssociatedDoc, ref sErrorMsg, 1) != 1) throw new Exception(sErrorMsg);
                    else
                    {
                        // AddDocAssociationCancelled is read from oTools after the add returns.
                        // When it is set, no success message is shown and the grid is not rebuilt.
                        if (!oTools.AddDocAssociationCancelled)
                        {
                            MessageBox.Show("Attachment added successfully.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // Rebuilds the DOC_ASSO table and its relation so the new attachment
                            // appears under its document row.
                            UpdateDocAssoAndRelations();
                        }
                    }
                }
                // Runs on every path that throws nothing, including a denied right, so grouped
                // rows stay expanded after the dialog closes.
                gvMainDoc.ExpandAllGroups();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Returns 1 only when the markup utility reports 1 and hands back at least one MARKUP row;
        /// every other outcome returns -1. Errors with text are shown, and all errors are logged.
        /// The status message and wait cursor are reset in finally on every path.
        /// </summary>
        private int CreateMarkup(int iSelectedDocId, int iRevisionNo, int iVersionNo)
        {
            try
            {
                bool bIsWorkFlowAvailable = false;
                bool bIsDocExists = false;
                bool bIsInActLevel = false;
                // The run and routing ids start at -1 and keep that value unless an unguided
                // workflow is active and the current user is at its active stage.
                int iMarkUp = -1;
                int iRunId = -1;
                int iRoutingId = -1;
                int iRoutingSubId = -1;
                int iWorkFlowType = 0;
                string sErrorMsg = string.Empty;
                DataSet dsReturn = null;

                oTools.Msg("Initialising");
                Cursor.Current = Cursors.WaitCursor;

                DataSet dsTaskWFDet = new DataSet();

                //Check for document existance
                //Again to make sure if the doc is still available for markup or not since no locks on markup creation
                Document.DocumentTools oDcTool = new Document.DocumentTools(ref oTools);
                if (oDcTool.IsDocumentExists(iSelectedDocId, ref bIsDocExists, ref sErrorMsg) != 1) throw new Exception(sErrorMsg);
                if (!bIsDocExists) throw new Exception("Failed to fetch document details. Selected document seems to be deleted from 'WRENCH'.");

                //Check if active workflow exists
                Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
                // HasWorkFlow counts only results of 0 or less as failure, unlike IsDocumentExists
                // above, which requires exactly 1. It also fills iWorkFlowType, and type 0 is the
                // only type handled below.
                if (oWorkFlow.HasWorkFlow(iSelectedDocId, "DOC", ref bIsWorkFlowAvailable, ref iWorkFlowType, ref sErrorMsg) <= 0) throw new Exception(sErrorMsg);


                //If work flow is active and it is unguided, get run id and routing id
                if (bIsWorkFlowAvailable )
                {
                    // Only workflow type 0 gathers routing data; every other type sends -1 ids to
                    // CreateMarkup.
                    if (iWorkFlowType == 0)
                    {
                        //To make sure that the user is currnet assignee else do not add markup
                        if (oWorkFlow.CurrUsrInActStage(iSelectedDocId, "DOC", ref bIsInActLevel, ref sErrorMsg) <= 0) throw new Exception(sErrorMsg);

                        // A user who is not at the active stage still gets a markup, but without
                        // run or routing ids.
                        if (bIsInActLevel)
                        {
                            DataSet dsTemp = new DataSet();
                            // The return value of GetWorkSpaceObj is not checked. An empty or
                            // missing result simply leaves all three ids at -1.
                            oWorkFlow.GetWorkSpaceObj(ref dsTemp, "DOC", iSelectedDocId, ref sErrorMsg);
                            if (dsTemp != null)
                            {
                                if (dsTemp.Tables.Count > 0)
                                {
                                    if (dsTemp.Tables[0].Rows.Count > 0)
                                    {
                                        // Only the first row of the first table is read. A
                                        // non-numeric or empty value makes TryParse store 0, not
                                        // -1, in the id.
                                        int.TryParse(dsTemp.Tables[0].Rows[0]["RUN_ID"].ToString(), out iRunId);
                                        int.TryParse(dsTemp.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRoutingId);
                                        int.TryParse(dsTemp.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString(), out iRoutingSubId);
                                    }
                                }
                            }
                        }
                    }
                }

                dsReturn = new DataSet();
                Utilities.DocumentTools oDcUTool = new Utilities.DocumentTools(ref oTools);
                // The document, revision and version, plus the run and routing ids collected
                // above, go to the utility. A return value other than 1 throws its error text.
                iMarkUp = oDcUTool.CreateMarkup(iSelectedDocId, iRevisionNo, iVersionNo, iRunId, iRoutingId, iRoutingSubId, ref dsReturn, ref sErrorMsg);
                if (iMarkUp != 1) throw new Exception(sErrorMsg);
                if (dsReturn != null && dsReturn.Tables.Count > 0 && dsReturn.Tables["MARKUP"].Rows.Count > 0)
                    return 1;
                else
                    return -1;

                
            }
            catch (Exception ex)
            {

                // An exception with an empty message shows no box but is still logged below.
                if (ex.Message.Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // A failure inside the logger is swallowed so that the method can still return -1.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                }
                catch { }
                return -1;
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }
      
        #region Associated Objects

        /// <summary>
        /// Refreshes the document grid after associations change. It records the selected row and
        /// its master expansion state, rebuilds DOC_ASSO through GetDocAssosciations, relinks it to
        /// Tables[0] and rebinds gdcDoc. It then restores the expansion and selection that
        /// rebinding discards.
        /// </summary>
        private void UpdateDocAssoAndRelations()
        {
            try
            {
                int iSelectedRowHandle = -1;
                bool bIsMasterRow = false;
                bool bIsMasterRowExpanded = false;
                GridView view = gdcDoc.FocusedView as GridView;
                // Only the first selected handle is saved. With nothing selected, the handle stays
                // -1 and no state is restored later.
                int[] iSelectedRowHandles = view.GetSelectedRows();
                if (iSelectedRowHandles.Length > 0)
                {
                    iSelectedRowHandle = iSelectedRowHandles[0];
                    if (view.IsMasterRow(iSelectedRowHandle))
                    {
                        bIsMasterRow = true;
                        bIsMasterRowExpanded = view.GetMasterRowExpanded(iSelectedRowHandle);
                    }
                }

                if (oDsObjects != null)
                {
                    if (oDsObjects.Tables.Count > 0)
                    {
                        if (oDsObjects.Tables[0].Rows.Count > 0)
                        {
                            // Relations are cleared first because GetDocAssosciations removes and
                            // re-adds the DOC_ASSO table, and a DataSet will not remove a table
                            // that still belongs to a relation.
                            if (oDsObjects.Relations.Count > 0)
                                oDsObjects.Relations.Clear();
                            GetDocAssosciations();
                            if (oDsObjects.Tables.Count > 1)
                            {
                                // When the rebuilt child table has no rows, no relation is added
                                // and the grid is not rebound, so it keeps its current data
                                // source.
                                if (oDsObjects.Tables[1].Rows.Count > 0)
                                {
                                    // A DataRelation requires both tables to share a Locale, so
                                    // the child table is given the parent's Locale before linking.
                                    oDsObjects.Tables[1].Locale = oDsObjects.Tables[0].Locale;
                                    DataColumn dcParentCol = oDsObjects.Tables[0].Columns["OBJECT_ID"];
                                    DataColumn dcChildCol = oDsObjects.Tables[1].Columns["LINK_OBJECT_ID"];
                                    // The final false creates no constraints, so association rows
                                    // whose LINK_OBJECT_ID matches no OBJECT_ID are accepted
                                    // instead of raising an error.
                                    DataRelation drNew = new DataRelation("DOC_ATTACHMENTS", dcParentCol, dcChildCol, false);
                                    oDsObjects.Relations.Add(drNew);

                                    // Clearing the source and reassigning Tables[0] inside
                                    // BeginUpdate/EndUpdate makes the grid pick up the new
                                    // relation with a single repaint.
                                    gdcDoc.BeginUpdate();
                                    gdcDoc.DataSource = null;
                                    gdcDoc.DataSource = oDsObjects.Tables[0];

                                    gvMainDoc.ExpandAllGroups();
                                    gdcDoc.EndUpdate();
                                    // Rebinding loses the expansion and selection, so the saved
                                    // values are applied again to the same row handle. This relies
                                    // on the handle still pointing at the same document after the
                                    // rebind.
                                    if (bIsMasterRow)
                                    {
                                        view.SetMasterRowExpanded(iSelectedRowHandle, bIsMasterRowExpanded);
                                        view.ClearSelection();
                                        view.SelectRow(iSelectedRowHandle);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Builds one SQL statement covering every document row in oDsObjects and runs it through
        /// oTools.GetData. It replaces the DOC_ASSO table with the result and adds a FILE_ICON
        /// column holding each file's extension. Errors are shown in a warning box and not
        /// rethrown, so UpdateDocAssoAndRelations continues with whatever tables exist at that
        /// point.
        /// </summary>
        private void GetDocAssosciations()
        {
            DataSet dsDoc = null;
            try
            {
                if (oDsObjects != null)
                {
                    if (oDsObjects.Tables.Count > 0)
                    {
                        if (oDsObjects.Tables[0].Rows.Count > 0)
                        {
                            // Only rows with OBJECT_TYPE 0 get associations; rows of any other
                            // type never appear as parents.
                            DataRow[] dtrDoc = oDsObjects.Tables[0].Select("OBJECT_TYPE = 0");
                            if (dtrDoc != null)
                            {
                                if (dtrDoc.Length > 0)
                                {
                                    // GetData takes an array of statements, and here the whole
                                    // query is built into its single element.
                                    string[] sSql = new string[1] { string.Empty };
                                    int iLinkObjId = -1;
                                    int iLinkObjRevNo = -1;
                                    string sSqlFrag = string.Empty;
                                    for (int i = 0; i < dtrDoc.Length; i++)
                                    {
                                        // Both values come from the parent row. A value that fails
                                        // to parse becomes 0 and is inserted into the SQL as 0.
                                        int.TryParse(dtrDoc[i]["OBJECT_ID"].ToString(), out iLinkObjId);
                                        int.TryParse(dtrDoc[i]["INT_REV_NO"].ToString(), out iLinkObjRevNo);
                                        sSqlFrag = string.Empty;

                                        // The shared select turns ASSOCIATION_TYPE into a label in
                                        // ASSO_TYPE_STRING. For type 11 it uses the associated
                                        // document's DOC_NO as the description. A NULL
                                        // LINK_OBJECT_TYPE is treated as 0, and rows are limited
                                        // to this document and internal revision.
                                        string sSqlSelect = " SELECT DIA.LINK_OBJECT_ID,DIA.DOC_ID_ASSO, DIA.ASSOCIATION_TYPE, CASE WHEN ASSOCIATION_TYPE = 11 THEN DI.DOC_NO ELSE DIA.description END "
                                            + " DESCRIPTION, FILE_INDEX.ORIGINAL_F_NAME,DIA.ASSOC_PURPOSE,DI.DOC_NO,"
                                            + "  DIA.LINK_OBJECT_INT_REV_NO,DIA.LINK_OBJECT_VER_NO,DIA.ASSO_INT_REV_NO,ISNULL(AUTO_ATTACH,0)as AUTO_ATTACH,"
                                            + "  case when ASSOCIATION_TYPE = 0 then 'Mark Up' else case when ASSOCIATION_TYPE = 1"
                                            + " then 'Comment'  else case when ASSOCIATION_TYPE = 4 then 'Specter' else case when ASSOCIATION_TYPE = 6"
                                            + " then 'Related File'  else case when ASSOCIATION_TYPE = 10 then 'Squad Check Comment' else case when ASSOCIATION_TYPE = 11"
                                            + " then 'Client Comment'  end end end end end end ASSO_TYPE_STRING"
                                            + " FROM DOC_INFO_ASSO DIA "
                                            + " INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DIA.FILE_ID "
                                            + " LEFT JOIN DOC_INFO DI ON DIA.DOC_ID_ASSO = DI .IDOC_ID "
                                            + " LEFT JOIN DOC_INFO D1 ON D1.IDOC_ID = DIA.LINK_OBJECT_ID  "
                                            + " WHERE LINK_OBJECT_ID = " + iLinkObjId + " AND  ISNULL(LINK_OBJECT_TYPE,0) = 0 AND "
                                            + " LINK_OBJECT_INT_REV_NO=" + iLinkObjRevNo;

                                        //DOC_ASSO with attachmet type = 4 always from auto-update
                                        string sSqlFilter = " AND ASSOCIATION_TYPE = 4 AND DIA.LINK_OBJECT_VER_NO = D1.VERSION_NO  "
                                            + "AND (DIA.DOC_ID_ASSO in (select top 1 DOC_ID_ASSO from DOC_INFO_ASSO WHERE LINK_OBJECT_ID = " + iLinkObjId 
                                            + " AND ISNULL(LINK_OBJECT_TYPE,0) = 0 AND LINK_OBJECT_INT_REV_NO=" + iLinkObjRevNo + " AND ASSOCIATION_TYPE = 4 and AUTO_ATTACH = 1 "
                                            + "order by LINK_OBJECT_VER_NO desc) "
                                            + " OR DIA.DOC_ID_ASSO in (select DOC_ID_ASSO from DOC_INFO_ASSO WHERE LINK_OBJECT_ID = " + iLinkObjId
                                            + " AND ISNULL(LINK_OBJECT_TYPE,0) = 0  AND LINK_OBJECT_INT_REV_NO=" + iLinkObjRevNo + " AND ASSOCIATION_TYPE = 4 and AUTO_ATTACH = 0 ))";
                                        // Type 4 rows are kept only when their version equals the
                                        // document's current VERSION_NO and they are either manual
                                        // (AUTO_ATTACH 0) or the single auto-attached row with the
                                        // highest version. Example: auto rows at versions 2 and 3
                                        // with document version 3 keep only the version 3 row. If
                                        // the current version is 4, no auto row appears.
                                        sSqlFrag = sSqlSelect + sSqlFilter;
                                        // Fragments are joined with UNION, so identical rows
                                        // produced for the same document are returned only once.
                                        if (sSql[0].Length > 0) sSql[0] += " union ";
                                        sSql[0] += sSqlFrag;

                                        // The second fragment covers types 6, 1, 0, 10 and 11 at
                                        // the document's current version, with no auto-attach
                                        // filter.
                                        sSqlFilter = " AND ASSOCIATION_TYPE IN(6,1,0,10,11)";
                                        sSqlFilter += " AND DIA.LINK_OBJECT_VER_NO = D1.VERSION_NO";

                                        //Union referenced docs
                                        string sSql1 = " UNION " +
                                            " SELECT DRD.IDOC_ID AS DOC_ID_ASSO,DRD.REF_IDOC_ID AS LINK_OBJECT_ID,-1 " +
                                            " ASSOCIATION_TYPE,DI.DOC_NO AS DOC_DESCRIPTION, FI.ORIGINAL_F_NAME,'' ASSOC_PURPOSE, DII.DOC_NO, DRD.REF_INT_REV_NO AS LINK_OBJECT_INT_REV_NO, DI.VERSION_NO LINK_OBJECT_VER_NO, DRD.DOC_INT_REV_NO ASSO_INT_REV_NO, 0 AS AUTO_ATTACH,'Referenced Document' as ASSO_TYPE_STRING FROM DOC_REF_DOC DRD" +
                                            " INNER JOIN DOC_INFO DI ON DI.IDOC_ID = DRD.IDOC_ID " +
                                            "AND DI.INT_REV_NO = DRD.DOC_INT_REV_NO " +
                                            " INNER JOIN DOC_INFO DII ON DII.IDOC_ID = DRD.REF_IDOC_ID " +
                                            " INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DRD.REF_FILE_ID" +
                                            " WHERE DRD.IDOC_ID = " + iLinkObjId;

                                        // The referenced-document select begins with its own UNION
                                        // and follows the second fragment. UNION matches columns
                                        // by position, so DRD.IDOC_ID fills the LINK_OBJECT_ID
                                        // column and REF_IDOC_ID fills DOC_ID_ASSO. Because of
                                        // that, referenced rows still link to the parent through
                                        // LINK_OBJECT_ID, with type -1 and the label 'Referenced
                                        // Document'. Two documents give six selects in total.
                                        sSqlFrag = sSqlSelect + sSqlFilter + sSql1;
                                        if (sSql[0].Length > 0) sSql[0] += " union ";
                                        sSql[0] += sSqlFrag;
                                    }
                                    if (sSql[0].Length > 0)
                                    {
                                        sSql[0] = "*, " + sSql[0];
                                        string sErr = string.Empty;
                                        int ires = oTools.GetData(oTools.Native, sSql, ref dsDoc, ref sErr);
                                        // Any result other than 1 throws; the outer catch shows
                                        // it, and DOC_ASSO is left as it was.
                                        if (ires != 1) throw new Exception(sErr);
                                    }
                                    // An empty result still produces a DOC_ASSO table, just one
                                    // with no columns or rows. UpdateDocAssoAndRelations then
                                    // skips building the relation.
                                    DataTable oDTableRefDoc = new DataTable();
                                    if (dsDoc != null)
                                    {
                                        if (dsDoc.Tables.Count > 0)
                                        {
                                            if (dsDoc.Tables[0].Rows.Count > 0)
                                            {
                                                // Clone plus Merge copies the rows into a table that
                                                // dsDoc does not own, because a DataTable can belong
                                                // to only one DataSet.
                                                oDTableRefDoc = dsDoc.Tables[0].Clone();
                                                oDTableRefDoc.Merge(dsDoc.Tables[0]);
                                            }
                                        }
                                    }
                                    oDTableRefDoc.TableName = "DOC_ASSO";

                                    // The old DOC_ASSO is dropped first because a DataSet rejects
                                    // a second table with the same name. The new table lands at
                                    // index 1 when Tables[0] is the only other table, which is the
                                    // index the following code and UpdateDocAssoAndRelations read.
                                    if (oDsObjects.Tables.Count > 1)
                                    {
                                        if (oDsObjects.Tables[1].TableName == "DOC_ASSO")
                                            oDsObjects.Tables.Remove("DOC_ASSO");
                                    }
                                    oDsObjects.Tables.Add(oDTableRefDoc);

                                    if (!oDsObjects.Tables[1].Columns.Contains("FILE_ICON"))
                                    {
                                        // FILE_ICON is added only once, so a table that already
                                        // has it is not altered.
                                        oDsObjects.Tables[1].Columns.Add("FILE_ICON", typeof(string));
                                    }
                                    DataRow drAsso = null;
                                    for (int iRow = 0; iRow < oDsObjects.Tables[1].Rows.Count; iRow++)
                                    {
                                        drAsso = oDsObjects.Tables[1].Rows[iRow];
                                        try
                                        {
                                            // Stores the upper-cased extension with its dot, for
                                            // example "plan.pdf" becomes ".PDF", and a file name
                                            // without an extension gives an empty string.
                                            drAsso["FILE_ICON"] = System.IO.Path.GetExtension(drAsso["ORIGINAL_F_NAME"].ToString()).ToUpper();
                                        }
                                        catch (Exception exIcon)
                                        {
                                            // A failed row is logged and the loop continues, so
                                            // one bad file name does not stop the other rows from
                                            // getting icons.
                                            try
                                            {
                                                oTools.ErrorLog(exIcon.ToString(), exIcon.Message, "UpdateDocAssoAndRelations", this.Name, "WorkBreakeDown");
                                            }
                                            catch { }
                                        }
                                        // Accepting each row keeps the FILE_ICON edit from leaving
                                        // rows marked as modified.
                                        drAsso.AcceptChanges();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                dsDoc = null;
            }
        }
        #endregion
        #region "JT View"
        /// <summary>
        /// Embeds the task log form inside pnLog as a child control. TopLevel must be false before
        /// a Form can be given a Parent, and docking fills the panel. Any failure is ignored, which
        /// leaves the panel empty.
        /// </summary>
        void Tasklog()
        {
            try
            {
                oFrmLog = new frmTaskLog(ref oTools, iTask_ID,iTaskRevNo);
                oFrmLog.TopLevel = false;
                oFrmLog.FormBorderStyle = FormBorderStyle.None;
                oFrmLog.Parent = pnLog;
                oFrmLog.Dock = DockStyle.Fill;
                oFrmLog.BringToFront();
                oFrmLog.Show();
            }
            catch { }
        }
        #endregion
        #region WorkFlow
        /// <summary>
        /// Looks for workflow data in three places, in order: GetWorkFolwDetails for the task, then
        /// ShowObjectkWorkflow for the task as "TSK", then the workflows of linked documents. Each
        /// source found is dispatched on WF_TEAM_ID and OBJECT_GUID_UNGUIDED: team 1 with flag 0
        /// calls ShowMannualWorkflow, and team above 1 with flag 1 calls ShowPreview(0, ...). Any
        /// other pair, such as team 1 with flag 1, shows nothing. Both values are form fields, so a
        /// missing column leaves the previous value in place.
        /// </summary>
        private void ShowWorkflow()
        {
            int iObjectId = -1;
            string sTskWFSts = string.Empty;
            string sObjType = string.Empty;
            string sObjName1 = string.Empty;
            string sObjSht = string.Empty;
            string sObjDesc = string.Empty;
            string sDocObjIds = string.Empty;
            List<string> objectId = new List<string>();
            DataRow[] dtrTskWFDet = null;
            DataSet dsDocWFDet = new DataSet();
            DataRow[] dtrDocWFDet = null;
            WBSFunctions oWBSFunc = new WBSFunctions(ref oTools);
            #region "execution"
            try
            {

                if (oWBSTools == null) oWBSTools = new WBSTools(ref oTools);
                objectId.Add(Convert.ToString(iTask_ID.ToString()));
                // A result above 0 means the lookup succeeded, but the data can still be empty, in
                // which case the fallback sources below are tried.
                if (oWBSTools.GetWorkFolwDetails(objectId, ref oDsShowWorkflow, ref sTskWFSts) > 0)
                {
                    LoadLegendColors();
                    if (oDsShowWorkflow != null && oDsShowWorkflow.Tables.Count > 0 && oDsShowWorkflow.Tables[0].Rows.Count > 0)
                    {
                        // iWorkflowTab is set to 1 only when the first lookup returns rows.
                        iWorkflowTab = 1;
                        if (oDsShowWorkflow.Tables[0].Columns.Contains("WF_TEAM_ID"))
                            int.TryParse(oDsShowWorkflow.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWorkflowTeamId);
                        if (oDsShowWorkflow.Tables[0].Columns.Contains("OBJECT_GUID_UNGUIDED"))
                            int.TryParse(oDsShowWorkflow.Tables[0].Rows[0]["OBJECT_GUID_UNGUIDED"].ToString(), out iGuidedUnguided);
                        // Only the first row decides the dispatch. Parse failures give 0 for both
                        // values, which matches neither branch.
                        if (iWorkflowTeamId == 1 && iGuidedUnguided == 0)
                        {
                            if (oDsShowWorkflow.Tables[0].Columns.Contains("TASK_NAME"))
                                sObjName1 = oDsShowWorkflow.Tables[0].Rows[0]["TASK_NAME"].ToString();
                            ShowMannualWorkflow(iTask_ID, "TSK", sObjName1, "", "", iWorkflowTeamId, 0);
                        }
                        else if (iWorkflowTeamId > 1 && iGuidedUnguided == 1)
                        {
                            ShowPreview(0, oDsShowWorkflow);
                        }
                    }
                    else
                    {
                        // A fresh dataset is created so that ShowObjectkWorkflow does not see the
                        // empty tables left by the first lookup.
                        oDsShowWorkflow = null;
                        oDsShowWorkflow = new DataSet();
                        try
                        {
                            sObjType = "TSK";
                            ShowObjectkWorkflow(ref oDsShowWorkflow, sObjType, iTask_ID.ToString());
                            if (oDsShowWorkflow != null && oDsShowWorkflow.Tables.Count > 0 && oDsShowWorkflow.Tables[0].Rows.Count > 0)
                            {
                                if (oDsShowWorkflow.Tables[0].Columns.Contains("WF_TEAM_ID"))
                                    int.TryParse(oDsShowWorkflow.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWorkflowTeamId);
                                if (oDsShowWorkflow.Tables[0].Columns.Contains("OBJECT_GUID_UNGUIDED"))
                                    int.TryParse(oDsShowWorkflow.Tables[0].Rows[0]["OBJECT_GUID_UNGUIDED"].ToString(), out iGuidedUnguided);
                                if (oDsShowWorkflow.Tables[0].Columns.Contains("OBJECT_ID"))
                                    int.TryParse(oDsShowWorkflow.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iObjectId);
                                if (iWorkflowTeamId == 1 && iGuidedUnguided == 0)
                                {
                                    if (oDsShowWorkflow.Tables[0].Columns.Contains("OBJECT_NAME"))
                                        sObjName1 = oDsShowWorkflow.Tables[0].Rows[0]["OBJECT_NAME"].ToString();
                                    ShowMannualWorkflow(iObjectId, sObjType, sObjName1, "", "", iWorkflowTeamId, 0);
                                }
                                else if (iWorkflowTeamId > 1 && iGuidedUnguided == 1)
                                {
                                    ShowPreview(0, oDsShowWorkflow);
                                }
                            }
                            else if (oWBSFunc.HasWorkflow(iTask_ID, false) != 1)
                            {
                                // With no linked-document rows at all, the parameterless
                                // ShowPreview is used.
                                ShowTaskLinkWorkflow(ref dsDocWFDet);
                                if (dsDocWFDet == null || dsDocWFDet.Tables.Count <= 0 || dsDocWFDet.Tables[0].Rows.Count <= 0)
                                {
                                    ShowPreview();
                                }
                                else if (dsDocWFDet != null && dsDocWFDet.Tables.Count > 0 && dsDocWFDet.Tables[0].Rows.Count > 0)
                                {
                                    if (dsDocWFDet.Tables[0].Columns.Contains("LINK_TYPE"))
                                        dtrDocWFDet = dsDocWFDet.Tables[0].Select("LINK_TYPE=0");

                                    // Only links with LINK_TYPE 0 supply ids. For example, ids 12,
                                    // 15 and 40 become "12,15,40" once the trailing comma is
                                    // trimmed.
                                    if (dtrDocWFDet.Length > 0)
                                    {
                                        for (int docWf = 0; docWf < dtrDocWFDet.Length; docWf++)
                                        {
                                            sDocObjIds = sDocObjIds + dtrDocWFDet[docWf]["OBJECT_ID"].ToString() + ",";
                                        }
                                        if (sDocObjIds.Length > 0 && sDocObjIds.EndsWith(","))
                                        { sDocObjIds = sDocObjIds.Substring(0, (sDocObjIds.Length - 1)); }
                                    }
                                    sObjType = "DOC";

                                    ShowObjectkWorkflow(ref oDsShowWorkflow, sObjType, sDocObjIds);

                                    // The copy is taken before the OBJECT_NAME, SHEET_NO and
                                    // DOC_DESCRIPTION columns are added below, so oDsTaskLinkDocWf
                                    // does not have them.
                                    oDsTaskLinkDocWf = oDsShowWorkflow.Copy();
                                    if (oDsShowWorkflow != null && oDsShowWorkflow.Tables.Count > 0 && oDsShowWorkflow.Tables[0].Rows.Count > 0)
                                    {
                                        sObjType = "DOC";
                                    }
                                    else
                                    {
                                        sObjType = "TSK";
                                    }
                                    // sDocWF ends up as "DOC" when any linked document has
                                    // workflow rows, otherwise "TSK".
                                    sDocWF = sObjType;
                                    // More than one document workflow is not drawn. The preview
                                    // form is released, the options are hidden, a message is shown
                                    // on the workflow tab and the flow control is emptied, while
                                    // the selection buttons stay enabled.
                                    if (oDsShowWorkflow != null && oDsShowWorkflow.Tables.Count > 0 && oDsShowWorkflow.Tables[0].Rows.Count > 1)
                                    {
                                        if (ofPreview != null)
                                        {
                                            ofPreview.Visible = false;
                                            ofPreview.SendToBack();
                                            ofPreview = null;
                                        }
                                        btnWFClear.Enabled = true;
                                        btnWFSelect.Enabled = true;
                                        pnlOptions.Visible = false;
                                        lblMsg.Text = string.Empty;
                                        lblMsg.Visible = false;
                                        txtWF.Text = string.Empty;
                                        txtWF.Tag = string.Empty;
                                        lblWorkflowTab.Visible = true;
                                        lblWorkflowTab.Text = WMsg.MsgManager.GetMessage("M_17220");
                                        afWFPreview.Items.Clear();
                                    }
                                    else if (oDsShowWorkflow == null || oDsShowWorkflow.Tables.Count <= 0 || oDsShowWorkflow.Tables[0].Rows.Count <= 0)
                                    {
                                        btnWFClear.Enabled = true;
                                        btnWFSelect.Enabled = true;
                                        // With no document workflows, the preview is drawn only
                                        // when the task uses a "TSK" workflow and a workflow is
                                        // entered in txtWF; otherwise the panel is cleared.
                                        if (sTskWF == "TSK")
                                        {
                                            if (txtWF.Text.Length > 0) ShowPreview();
                                            else
                                            {
                                                ClearWFPreviw();
                                            }
                                        }
                                        else
                                        {
                                            ClearWFPreviw();
                                        }
                                    }
                                    else if (oDsShowWorkflow != null && oDsShowWorkflow.Tables.Count > 0 && oDsShowWorkflow.Tables[0].Rows.Count > 0)
                                    {
                                        // This branch gets results with exactly one row, because
                                        // larger results were handled above. The buttons are
                                        // disabled and three columns are added to be filled from
                                        // the link details.
                                        btnWFClear.Enabled = false;
                                        btnWFSelect.Enabled = false;
                                        oDsShowWorkflow.Tables[0].Columns.Add("OBJECT_NAME", typeof(string));
                                        oDsShowWorkflow.Tables[0].Columns.Add("SHEET_NO", typeof(string));
                                        oDsShowWorkflow.Tables[0].Columns.Add("DOC_DESCRIPTION", typeof(string));
                                        dtrDocWFDet = null;
                                        for (int iWfRows = 0; iWfRows < oDsShowWorkflow.Tables[0].Rows.Count; iWfRows++)
                                        {
                                            if (oDsShowWorkflow.Tables[0].Columns.Contains("OBJECT_ID"))
                                                int.TryParse(oDsShowWorkflow.Tables[0].Rows[iWfRows]["OBJECT_ID"].ToString(), out iObjectId);
                                            // Rows are matched by OBJECT_ID against the link
                                            // table. Name, sheet and description overwrite a row
                                            // only when they are non-empty, and because they are
                                            // not reset inside the loop, a row with no match keeps
                                            // the values from the previous iteration.
                                            dtrDocWFDet = dsDocWFDet.Tables[0].Select("OBJECT_ID=" + iObjectId);

                                            if (dtrDocWFDet.Length > 0)
                                            {
                                                if (dtrDocWFDet[0].Table.Columns.Contains("DOC_NO"))
                                                    sObjName1 = dtrDocWFDet[0]["DOC_NO"].ToString();
                                                if (dtrDocWFDet[0].Table.Columns.Contains("SHEET_NO"))
                                                    sObjSht = dtrDocWFDet[0]["SHEET_NO"].ToString();
                                                if (dtrDocWFDet[0].Table.Columns.Contains("DOC_DESCRIPTION"))
                                                    sObjDesc = dtrDocWFDet[0]["DOC_DESCRIPTION"].ToString();
                                                if (sObjName1.Length > 0)
                                                    oDsShowWorkflow.Tables[0].Rows[iWfRows]["OBJECT_NAME"] = sObjName1;
                                                if (sObjSht.Length > 0)
                                                    oDsShowWorkflow.Tables[0].Rows[iWfRows]["SHEET_NO"] = sObjSht;
                                                if (sObjDesc.Length > 0)
                                                    oDsShowWorkflow.Tables[0].Rows[iWfRows]["DOC_DESCRIPTION"] = sObjDesc;
                                            }
                                        }
                                        // Accepting the changes leaves the filled rows unmarked
                                        // before they are passed on for display.
                                        oDsShowWorkflow.AcceptChanges();
                                        #region "Selecting WorkFlow Type"
                                        // Values are reset so that the dispatch below reads only
                                        // from the single remaining row and not from earlier
                                        // lookups.
                                        iWorkflowTeamId = -1;
                                        iGuidedUnguided = -1;
                                        iObjectId = -1;
                                        sObjName1 = string.Empty;
                                        sObjSht = string.Empty;
                                        sObjDesc = string.Empty;
                                        if (oDsShowWorkflow.Tables[0].Columns.Contains("WF_TEAM_ID"))
                                            int.TryParse(oDsShowWorkflow.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWorkflowTeamId);
                                        if (oDsShowWorkflow.Tables[0].Columns.Contains("OBJECT_GUID_UNGUIDED"))
                                            int.TryParse(oDsShowWorkflow.Tables[0].Rows[0]["OBJECT_GUID_UNGUIDED"].ToString(), out iGuidedUnguided);
                                        if (oDsShowWorkflow.Tables[0].Columns.Contains("OBJECT_ID"))
                                            int.TryParse(oDsShowWorkflow.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iObjectId);
                                        if (oDsShowWorkflow.Tables[0].Columns.Contains("OBJECT_NAME"))
                                            sObjName1 = oDsShowWorkflow.Tables[0].Rows[0]["OBJECT_NAME"].ToString();
                                        if (oDsShowWorkflow.Tables[0].Columns.Contains("SHEET_NO"))
                                            sObjSht = oDsShowWorkflow.Tables[0].Rows[0]["SHEET_NO"].ToString();
                                        if (oDsShowWorkflow.Tables[0].Columns.Contains("DOC_DESCRIPTION"))
                                            sObjDesc = oDsShowWorkflow.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();
                                        if (oDsShowWorkflow.Tables[0].Rows.Count == 1)
                                        {
                                            if (iWorkflowTeamId == 1 && iGuidedUnguided == 0)
                                            {
                                                ShowMannualWorkflow(iObjectId, sObjType, sObjName1, sObjSht, sObjDesc, iWorkflowTeamId, 0);
                                            }
                                            else if (iWorkflowTeamId > 1 && iGuidedUnguided == 1)
                                            {
                                                ShowPreview(0, oDsShowWorkflow);
                                            }
                                        }
                                        else
                                        {
                                            if (ofPreview == null) ofPreview = new Workflow.frmWorklfowPreview(ref oTools);
                                            if (ofPreview != null)
                                            {
                                                ofPreview.Visible = false;
                                                ofPreview.SendToBack();
                                                ofPreview = null;
                                            }
                                            pnlOptions.Visible = false;
                                            lblMsg.Text = string.Empty;
                                            lblMsg.Visible = false;
                                            afWFPreview.Items.Clear();
                                            lblWorkflowTab.Text = "";
                                        }
                                        #endregion
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "ShowWorkflow", this.Name, "WorkBreakDown");
                            }
                            catch { }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "ShowWorkflow", this.Name, "WorkbreakDown");
                }
                catch { }
            }
            finally
            {
                // Local references are cleared on every exit, including after a logged error.
                objectId = null;
                sObjSht = null;
                dsDocWFDet = null;
                dtrDocWFDet = null;
            }
            #endregion
        }
        /// <summary>
        /// Resets the workflow panel: it hides and releases the preview form, hides the options and
        /// message, empties the workflow text box and its Tag, and removes every item from the flow
        /// control. Exceptions are ignored.
        /// </summary>
        private void ClearWFPreviw()
        {
            try
            {
                if (ofPreview != null)
                {
                    ofPreview.Visible = false;
                    ofPreview.SendToBack();
                    ofPreview = null;
                }
                pnlOptions.Visible = false;
                lblMsg.Text = string.Empty;
                lblMsg.Visible = false;
                txtWF.Text = string.Empty;
                txtWF.Tag = string.Empty;
                afWFPreview.Items.Clear();
            }
            catch (Exception)
            {
            }
        }
        #endregion
        private void chkViewStageLegends_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "chkViewStageLegends_CheckStateChanged", this.Name, "frmTaskDetails");
                }
                catch
                { }
            }
            finally
            {
            }
        }
        private void chkViewStageUser_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "chkViewStageLegends_CheckStateChanged", this.Name, "frmTaskDetails");
                }
                catch
                { }
            }
            finally
            {
            }
        }
        #region "ZoomColumbalWorkflow"
        /// <summary>
        /// The guided flag set by ShowWorkflow picks which view is scaled. With 1, the preview
        /// form's ZoomAddFlow is used; with 0, the flow control itself is scaled; with any other
        /// value, such as the -1 set during a linked-document reset, both are tried. Every branch
        /// stores the level in oTools.WFZoomLevel, and errors are only logged.
        /// </summary>
        private void ztZoom_ValueChanged(object sender, EventArgs e)
        {
           
            try
            {
                object zoom = ztZoom.Value;
                if (iGuidedUnguided == 1)
                {
                   
                        ofPreview.ZoomAddFlow(zoom);
                        oTools.WFZoomLevel = Convert.ToInt32(zoom);
                   
                }
                else if (iGuidedUnguided == 0)
                {
                    if (zoom != null)
                    {
                        // Dividing as decimals keeps the fraction: a value of 75 becomes 0.75 and
                        // 150 becomes 1.5, applied equally on both axes, whereas integer division
                        // of 75 by 100 would give 0.
                        float flZoom = (float)((Convert.ToDecimal(zoom)) / (Convert.ToDecimal(100)));
                        Zoom oZoom = new Zoom(flZoom, flZoom);
                        afWFPreview.Zoom = oZoom;
                        oTools.WFZoomLevel = Convert.ToInt32(zoom);
                    }
                    afWFPreview.Refresh();
                }
                else
                {
                    if (ofPreview != null)
                        ofPreview.ZoomAddFlow(zoom);

                        // Only the ZoomAddFlow call above depends on ofPreview; this block runs
                        // whether or not a preview form exists.
                        if (afWFPreview != null)
                        {
                            if (zoom != null)
                            {
                                float flZoom = (float)((Convert.ToDecimal(zoom)) / (Convert.ToDecimal(100)));
                                Zoom oZoom = new Zoom(flZoom, flZoom);
                                afWFPreview.Zoom = oZoom;
                                oTools.WFZoomLevel = Convert.ToInt32(zoom);
                            }
                            afWFPreview.Refresh();
                        }
                   
                }
            }
            catch (System.Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ztZoom_ValueChanged", this.Name, "frmTaskDetails");
                }
                catch { }
            }
            finally
            {
            }
        }
        #endregion
    }
}   
