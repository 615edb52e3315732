/*
 * Handlers for the attachment pop-up menu on the form's document grid: remove, copy out, show
 * details, check in, check out and replace the attachment row selected in the focused detail view.
 * Each handler reads DOC_ID_ASSO, LINK_OBJECT_ID, ASSOCIATION_TYPE and revision columns from that
 * row and branches on the association type. Type -1 goes through reference-document requests built
 * from GetReferenceDocumentDetails; other types go to DocumentTools or oTools.oIShowObj. After a
 * change the handlers patch the grid row in place and call AcceptChanges. When a parent's last
 * attachment is removed, its master row gets HAS_FILES_ATTACHED set to 0 and is collapsed. Errors
 * become warning message boxes, and some are also written through oTools.ErrorLog.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Shared;
using Shared.Classes;
using Shared.NucleusEnumerators;
using WSecurity;
using Search;
using Document;
using WMsg;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraPivotGrid;
using System.IO;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Drawing.Imaging;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        #region for Remove attachment popUp menu

        /// <summary>
        /// Opens markups for iSelectedDocId, passing iAssociatedID as the single-element id array
        /// to ViewMarkups. First it confirms the document exists and works out whether it is a
        /// reference document, which decides the access it must pass. Failures are shown as a
        /// warning and logged, and are not rethrown.
        /// </summary>
        private void ViewMarkupWithDocument(int iSelectedDocId,int iAssociatedID)
        {
            DataSet oDataSet = null;
            WSecurity.CSecurity oSecurity = null;
            DocumentTools oDocumentTools = null;
            bool oIsDocumentExist = false;
            bool oIsReferenceDoc = false;
            int[] iSelectedIDocId = null;
            string oErrMsg = string.Empty;

            string[] sScriptOut = null;
            try
            {
                // The status text set here is cleared by oTools.Msg() in the finally block,
                // whether the method succeeds or fails.
                oDocumentTools = new DocumentTools(ref oTools);
                oTools.Msg("Initialising");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // IsDocumentExists reports the call outcome as its return value (1 means success)
                // and the existence answer through the ref bool. A failed lookup and a missing
                // document therefore raise different exceptions.
                if (oDocumentTools.IsDocumentExists(iSelectedDocId, ref oIsDocumentExist, ref oErrMsg) != 1) throw new Exception(oErrMsg);
                if (!oIsDocumentExist) throw new Exception("Failed to get document details. Selected document seems to be deleted from 'WRENCH'.");

                sScriptOut = new string[1];
                oDataSet = new DataSet();

                // The leading "*," is passed to oTools.GetData as part of the script string. Any
                // row returned means iSelectedDocId appears as DOC_ID_ASSO in DOC_INFO_ASSO,
                // joined to a matching IDOC_ID and internal revision in DOC_INFO_REV. That alone
                // marks the document as a reference document.
                sScriptOut[0] = "*,SELECT DR.IDOC_ID, DR.INT_REV_NO FROM DOC_INFO_REV DR INNER JOIN DOC_INFO_ASSO DA "
                           + " ON DR.IDOC_ID = DA.LINK_OBJECT_ID AND DA.LINK_OBJECT_INT_REV_NO = DR.INT_REV_NO WHERE DA.DOC_ID_ASSO = "
                           + iSelectedDocId;

                if (oTools.GetData(oTools.Native, sScriptOut, ref oDataSet, ref oErrMsg) != 1) throw new Exception(oErrMsg);

                // Zero tables and zero rows are both read as "not a reference document", so a
                // query that returns nothing falls through to the stricter access check.
                if (oDataSet != null && oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count > 0)
                {
                    // A reference document.
                    oIsReferenceDoc = true;

                }
                else
                {
                    // not a reference document.
                    oIsReferenceDoc = false;
                }

                // A non-reference document must pass a check with one combined access value: the
                // six access enum members are added and cast back to SecurityAccess. A reference
                // document needs only ViewAccessType.
                bool blnCheckSecurity = false;
                oSecurity = new CSecurity(ref oTools);
                // check to view the associated doc.

                // associated document.
                if (!oIsReferenceDoc) blnCheckSecurity = oSecurity.SM_CheckSecurity(Nucleus_Objects.NONE,
                                                                                    iSelectedDocId,
                                                                                    oTools.LoginName,
                                                                                    (CSecurity.SecurityAccess)
                                                                                    (
                                                                                        WSecurity.CSecurity.SecurityAccess
                                                                                               .ModifyAccessType +
                                                                                        WSecurity.CSecurity.SecurityAccess
                                                                                               .ViewAccessType +
                                                                                        WSecurity.CSecurity.SecurityAccess
                                                                                               .InsertAccessType +
                                                                                        WSecurity.CSecurity.SecurityAccess
                                                                                               .DeleteAccessType +
                                                                                        WSecurity.CSecurity.SecurityAccess
                                                                                               .CommentAccessType +
                                                                                        WSecurity.CSecurity.SecurityAccess
                                                                                               .PrintAccessType),
                                                                                    ref oErrMsg);

                // reference document.
                else blnCheckSecurity = oSecurity.SM_CheckSecurity(Nucleus_Objects.NONE, iSelectedDocId, oTools.LoginName,
                                                          (CSecurity.SecurityAccess)CSecurity.SecurityAccess.ViewAccessType,
                                                          ref oErrMsg);
                // SM_CheckSecurity returns false on denial and fills oErrMsg, and that text
                // becomes the shown message.
                if (!blnCheckSecurity) throw new Exception(oErrMsg);

                // ViewMarkups takes an array of associated ids, so the single iAssociatedID is
                // wrapped in a one-element array.
                iSelectedIDocId = new int[1];
                iSelectedIDocId[0] = iAssociatedID;

                if (oDocumentTools.ViewMarkups(iSelectedDocId, iSelectedIDocId, ref oErrMsg) != 1) throw new Exception(oErrMsg);		
            }
            catch (Exception ex)
            {
                // Exceptions raised from an empty oErrMsg have an empty Message, so no box appears
                // and the failure only reaches the error log.
                if (ex.Message.Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK,MessageBoxIcon.Warning);

                // Logging is wrapped on its own so that a failing logger cannot throw out of the
                // catch block.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                // Clearing the status text here means every exit path, including early throws,
                // removes the "Initialising" message.
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                oSecurity = null;
                oDataSet = null;
                oDocumentTools = null;
                iSelectedIDocId = null;
                sScriptOut = null;
            }
        }


        /// <summary>
        /// Removes the selected attachment. Type -1 is delinked through DocumentTools after a
        /// Yes/No confirmation, and every other type goes through RemoveAssoicatedDocument. On
        /// success the detail row is deleted, and the parent row's attachment flag is cleared if no
        /// link rows remain for it.
        /// </summary>
        private void dxmRemoveAttachment_Click(object sender, EventArgs e)
        {
            try
            {
                // FocusedView is the attachment detail view the menu was opened on. If it is not a
                // GridView the cast yields null and the next line throws, which the outer catch
                // reports.
                GridView oGridView = gdcDoc.FocusedView as GridView;

                // RowCount 0 stops the handler before GetSelectedRows()[0], which would otherwise
                // index an empty array.
                if (oGridView.RowCount <= 0) throw new Exception("Selected document has no attachments. Please add an attachment and retry.");

                // Only the first selected row is acted on, even when several rows are selected.
                DataRow oDataRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);

                if (oDataRow != null)
                {
                    int iReturn = -1;
                    int iSelectedDocId = -1;
                    int iAssociatedID = -1;
                    int iAssoicatedType = -1;
                    int iLinkObjectId = -1;
                    int iLinkObjectRevNo = -1;
                    int iInternalRevisionNo = -1;
                    // int.TryParse writes 0 on failure, so the -1 initial values are replaced. For
                    // example, a DBNull ASSOCIATION_TYPE gives "" and parses to 0, not -1, and so
                    // takes the RemoveAssoicatedDocument branch.
                    int.TryParse(oDataRow["ASSOCIATION_TYPE"].ToString(), out iAssoicatedType);
                    int.TryParse(oDataRow["DOC_ID_ASSO"].ToString(), out iSelectedDocId);
                    int.TryParse(oDataRow["LINK_OBJECT_ID"].ToString(), out iLinkObjectId);
                    int.TryParse(oDataRow["LINK_OBJECT_INT_REV_NO"].ToString(), out iLinkObjectRevNo);
                    int.TryParse(oDataRow["ASSO_INT_REV_NO"].ToString(), out iInternalRevisionNo);

                    // Association type -1 is removed with DelinkDocument; all other values go to
                    // RemoveAssoicatedDocument in the else branch.
                    if (iAssoicatedType == -1)
                    {
                        // MessageBoxDefaultButton.Button2 makes No the default, so pressing Enter
                        // cancels the delink. Answering No returns before anything is changed.
                        if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_9104") + MsgManager.GetMessage("M_5003"), 708064, true), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                        {
                            return;
                        }

                        DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                        // Arguments are the link object id, the attachment's DOC_ID_ASSO, its
                        // ASSO_INT_REV_NO and the link object's LINK_OBJECT_INT_REV_NO, in that
                        // order. Errors go into the form-level sErr.
                        iReturn = oDocumentTools.DelinkDocument(iLinkObjectId, iSelectedDocId, iInternalRevisionNo, iLinkObjectRevNo, ref sErr);

                        // Any return other than 1 leaves the grid as it was.
                        if (iReturn == 1)
                        {
                            oGridView.DeleteRow(oGridView.GetSelectedRows()[0]);
                            oGridView.RefreshData();

                            // The guard checks that oDsObjects has at least two tables and that
                            // table 0 has rows, then searches table 1. With one table, the flag
                            // update is skipped entirely.
                            if (oDsObjects != null && oDsObjects.Tables.Count > 1 && oDsObjects.Tables[0].Rows.Count > 0)
                            {
                                // DataTable.Select returns an empty array when nothing matches. An
                                // empty result means the parent has no link rows left, which is
                                // what triggers the flag reset below.
                                DataRow[] oDrLinkObjectId = oDsObjects.Tables[1].Select("LINK_OBJECT_ID = " + iLinkObjectId);

                                if (oDrLinkObjectId == null || oDrLinkObjectId.Length == 0)
                                {
                                    try
                                    {
                                        DevExpress.XtraGrid.Views.Base.ColumnView oGridView1 = (gdcDoc.MainView as DevExpress.XtraGrid.Views.Base.ColumnView);

                                        // LocateByValue searches the main view from row handle 0
                                        // for the row whose gcObject_Id equals the link object id.
                                        // If none is found the handle is invalid, GetDataRow
                                        // returns null and the flag update is skipped.
                                        Int32 nFocusedRow = oGridView1.LocateByValue(0, gcObject_Id, iLinkObjectId);
                                        DataRow oDrMasterRow = oGridView1.GetDataRow(nFocusedRow);
                                        // The column check keeps sources without
                                        // HAS_FILES_ATTACHED from throwing. AcceptChanges marks
                                        // the edited flag as unchanged so it is not treated as a
                                        // pending edit.
                                        if (oDrMasterRow != null && oDrMasterRow.Table.Columns.Contains("HAS_FILES_ATTACHED"))
                                        {
                                            oDrMasterRow["HAS_FILES_ATTACHED"] = 0;
                                            oDrMasterRow.AcceptChanges();
                                            this.gdcDoc.Refresh();
                                        }

                                        // The master row is collapsed so the emptied detail view
                                        // is not left open under it.
                                        if (gvMainDoc.IsMasterRow(nFocusedRow)) gvMainDoc.SetMasterRowExpanded(nFocusedRow, false);
                                    }
                                    catch (Exception Ex)
                                    {
                                        // A failure while updating the master row is only logged.
                                        // The delink has already succeeded, so no message box is
                                        // shown for it.
                                        try
                                        {
                                            oTools.ErrorLog(Ex.ToString(), Ex.Message, "dxmRemoveAttachment", this.Name, "Document");
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Removing the Associated Docs

                        if (RemoveAssoicatedDocument(iLinkObjectId, iSelectedDocId, iAssoicatedType) == 1)
                        {
                            // Same row deletion and parent-flag update as in the delink branch,
                            // run only when RemoveAssoicatedDocument returned 1. That method has
                            // already shown and logged its own failures.
                            oGridView.DeleteRow(oGridView.GetSelectedRows()[0]);
                            oGridView.RefreshData();

                            if (oDsObjects != null && oDsObjects.Tables.Count > 1 && oDsObjects.Tables[0].Rows.Count > 0)
                            {
                                DataRow[] oDrLinkObjectId = oDsObjects.Tables[1].Select("LINK_OBJECT_ID = " + iLinkObjectId);

                                if (oDrLinkObjectId == null || oDrLinkObjectId.Length == 0)
                                {
                                    try
                                    {
                                        DevExpress.XtraGrid.Views.Base.ColumnView oGridView1 = (gdcDoc.MainView as DevExpress.XtraGrid.Views.Base.ColumnView);

                                        Int32 nFocusedRow = oGridView1.LocateByValue(0, gcObject_Id, iLinkObjectId);
                                        DataRow oDrMasterRow = oGridView1.GetDataRow(nFocusedRow);
                                        if (oDrMasterRow != null && oDrMasterRow.Table.Columns.Contains("HAS_FILES_ATTACHED"))
                                        {
                                            oDrMasterRow["HAS_FILES_ATTACHED"] = 0;
                                            oDrMasterRow.AcceptChanges();
                                            this.gdcDoc.Refresh();
                                        }

                                        if (gvMainDoc.IsMasterRow(nFocusedRow)) gvMainDoc.SetMasterRowExpanded(nFocusedRow, false);
                                    }
                                    catch (Exception Ex)
                                    {
                                        try
                                        {
                                            oTools.ErrorLog(Ex.ToString(), Ex.Message, "dxmRemoveAttachment", this.Name, "Document");
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception Ex)
            {
                // Exceptions from this handler itself (empty grid, bad cast, missing column) are
                // shown but not logged.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// Removes a non-reference association through oTools.oIShowObj and returns 1 on success or
        /// -1 on failure. The remove handler passes LINK_OBJECT_ID as iSelectedDocId and
        /// DOC_ID_ASSO as iAssociatedID. Failures are shown and logged here, so callers only test
        /// the return value.
        /// </summary>
        private int RemoveAssoicatedDocument(int iSelectedDocId, int iAssociatedID, int iAssoicatedType)
        {
            try
            {
                string oErrMsg = string.Empty;

                // A result other than 1 turns oErrMsg into an exception, so the single catch
                // handles both thrown and reported failures.
                if (oTools.oIShowObj.RemoveAssoicatedDocument(iSelectedDocId, iAssociatedID, iAssoicatedType, ref oErrMsg) != 1) throw new Exception(oErrMsg);
                return 1;
            }
            catch (Exception ex)
            {
                // An empty error text gives no message box, but the failure is still logged and
                // still returns -1.
                if (ex.Message.Length > 0)
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch { }

                // The -1 tells the caller to leave the grid untouched.
                return -1;
            }
        }
        #endregion for Remove attachment popUp menu

        #region for Open attachment popUp menu

        /// <summary>
        /// Copies out or opens the selected attachment by handing its link object id, DOC_ID_ASSO,
        /// association type and ASSO_INT_REV_NO to CopyAssoicatedDocument. That method does its own
        /// checks and reports its own errors.
        /// </summary>
        private void dxmCopyOutAttachment_Click(object sender, EventArgs e)
        {
            try
            {
                GridView oGridView = gdcDoc.FocusedView as GridView;

                // An empty detail view is reported before GetSelectedRows()[0] is indexed.
                if (oGridView.RowCount <= 0) throw new Exception("Selected document has no attachments. Please add an attachment and retry.");

                DataRow oDataRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);

                if (oDataRow != null)
                {
                    int iAssociatedID = -1;

                    int iSelectedDocId = -1;
                    int iAssoicatedType = -1;
                    int iLinkObjectId = -1;
                    int iInternalRevisionNo = -1;

                    // Unparseable cells become 0 through TryParse, not -1. Only a stored -1
                    // reaches the reference-document path in CopyAssoicatedDocument.
                    int.TryParse(oDataRow["ASSOCIATION_TYPE"].ToString(), out iAssoicatedType);
                    int.TryParse(oDataRow["DOC_ID_ASSO"].ToString(), out iAssociatedID);
                    int.TryParse(oDataRow["LINK_OBJECT_ID"].ToString(), out iLinkObjectId);
                    int.TryParse(oDataRow["ASSO_INT_REV_NO"].ToString(), out iInternalRevisionNo);

                    // The link object id goes in as iSelectedDocId, the document whose existence
                    // and, for most types, access are checked.
                    CopyAssoicatedDocument(iLinkObjectId, iAssociatedID, iAssoicatedType,iInternalRevisionNo);
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Checks that the link object exists, decides whether the attachment is a reference
        /// document, and checks access by type. It then opens or copies the file. Type -1 is opened
        /// for browsing through a reference request. Types 10 and 11 are copied with
        /// DocumentTools.Copy, and all other types with Utilities.DocumentTools.Copy_Associated.
        /// </summary>
        private void CopyAssoicatedDocument(int iSelectedDocId, int iAssociatedID, int iAssoicatedType,int iInternalRevisionNo)
        {
            string oErrMsg = string.Empty;
            string[] sScriptOut = new string[1];
            DataSet oDataSet = null;

            bool oIsReferenceDoc = false;
            DataSet oDsRefrenceDoc = new DataSet();
            DataSet oDsRequestInfo = new DataSet();
            try
            {
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);

                bool blnExist = false;
                // The existence check is on iSelectedDocId (the link object), not on the
                // attachment id.
                if (oDocumentTools.IsDocumentExists(iSelectedDocId, ref blnExist, ref oErrMsg) != 1) throw new Exception(oErrMsg);
                if (!blnExist) throw new Exception("Failed to get document details. Selected document seems to be deleted from 'WRENCH'");

                // This query keys on iAssociatedID as DOC_ID_ASSO, whereas ViewMarkupWithDocument
                // uses its iSelectedDocId. Any returned row marks the attachment as a reference
                // document.
                sScriptOut[0] = "*,SELECT DR.IDOC_ID, DR.INT_REV_NO FROM DOC_INFO_REV DR INNER JOIN DOC_INFO_ASSO DA "
                          + " ON DR.IDOC_ID = DA.LINK_OBJECT_ID AND DA.LINK_OBJECT_INT_REV_NO = DR.INT_REV_NO WHERE DA.DOC_ID_ASSO = "
                          + iAssociatedID;

                if (oTools.GetData(oTools.Native, sScriptOut, ref oDataSet, ref oErrMsg) != 1) throw new Exception(oErrMsg);

                // Without a row oIsReferenceDoc keeps its false initial value, so no else branch
                // is needed.
                if (oDataSet != null && oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count > 0)
                {
                    // A reference document.
                    oIsReferenceDoc = true;
                }


                // The id and the access checked depend on the type: 10 and 11 check view access on
                // the attachment itself; 4 checks ViewNonEngAccessType on the link object; other
                // types, and reference documents, check view access on the link object.
                bool blnCheckSecurity = false;
                CSecurity oSecurity = new CSecurity(ref oTools);

                // check to  open the associated doc.
                // associated document.
                if (!oIsReferenceDoc)
                {
                    // native document.
                    if (iAssoicatedType != 10 && iAssoicatedType != 11 && iAssoicatedType != 4)
                    {
                        // For example, type 0, from an empty parsed cell, lands here and is
                        // checked for view access on iSelectedDocId.
                        blnCheckSecurity = oSecurity.SM_CheckSecurity(Nucleus_Objects.NONE, iSelectedDocId, oTools.LoginName, CSecurity.SecurityAccess.ViewAccessType, ref oErrMsg);
                    }
                    // it is a measurement sheet or a detail drawing
                    else if (iAssoicatedType == 10 || iAssoicatedType == 11) // measurement sheets & detail drawings, uses the security of the associated doc
                    {
                        // Types 10 and 11 take their permission from iAssociatedID rather than the
                        // link object.
                        blnCheckSecurity = oSecurity.SM_CheckSecurity(Nucleus_Objects.NONE, iAssociatedID, oTools.LoginName, CSecurity.SecurityAccess.ViewAccessType, ref oErrMsg);
                    }
                    else if (iAssoicatedType == 4) // non-engineering
                    {
                        // Type 4 needs the separate ViewNonEngAccessType right on the link object.
                        blnCheckSecurity = oSecurity.SM_CheckSecurity(Nucleus_Objects.NONE, iSelectedDocId, oTools.LoginName, CSecurity.SecurityAccess.ViewNonEngAccessType, ref oErrMsg);
                    }
                    // reference document.
                }
                else blnCheckSecurity = oSecurity.SM_CheckSecurity(Nucleus_Objects.NONE, iSelectedDocId, oTools.LoginName,
                                                                  (CSecurity.SecurityAccess)CSecurity.SecurityAccess.ViewAccessType,
                                                                  ref oErrMsg);
                // A denied check throws with the text SM_CheckSecurity wrote to oErrMsg.
                if (!blnCheckSecurity) throw new Exception(oErrMsg);

                // Types 10, 11 and -1 are handled inside this branch. Every other type, including
                // 0 and 4, is copied by Utilities.DocumentTools in the else branch.
                if (iAssoicatedType == 10 || iAssoicatedType == 11 || iAssoicatedType == -1)
                {
                    if (iAssoicatedType == -1)
                    {
                        // The lookup takes the link object id, the attachment id and the
                        // attachment's internal revision. If no row comes back nothing is opened
                        // and no message is shown.
                        GetReferenceDocumentDetails(iSelectedDocId, iAssociatedID, iInternalRevisionNo, ref oDsRefrenceDoc);
                        if (oDsRefrenceDoc != null && oDsRefrenceDoc.Tables.Count > 0 && oDsRefrenceDoc.Tables[0].Rows.Count > 0)
                        {
                            DocumentTools oDocumentTools1 = new DocumentTools(ref oTools);
                            oDocumentTools1.CreateReferenceDocumentDataset(ref oDsRequestInfo);


                            // The request table comes from CreateReferenceDocumentDataset. Its
                            // single row carries the referenced document's REF_IDOC_ID,
                            // REF_INT_REV_NO and REF_VERSION_NO under the request's IDOC_ID,
                            // INT_REV_NO and VERSION_NO names.
                            DataRow oDrRequestEngineeringdocuments = oDsRequestInfo.Tables[0].NewRow();
                            oDrRequestEngineeringdocuments["IDOC_ID"] = oDsRefrenceDoc.Tables[0].Rows[0]["REF_IDOC_ID"];
                            oDrRequestEngineeringdocuments["SHEET_NO"] = oDsRefrenceDoc.Tables[0].Rows[0]["SHEET_NO"];
                            oDrRequestEngineeringdocuments["DOC_NO"] = oDsRefrenceDoc.Tables[0].Rows[0]["DOC_NO"];
                            oDrRequestEngineeringdocuments["INT_REV_NO"] = oDsRefrenceDoc.Tables[0].Rows[0]["REF_INT_REV_NO"];
                            oDrRequestEngineeringdocuments["VERSION_NO"] = oDsRefrenceDoc.Tables[0].Rows[0]["REF_VERSION_NO"];
                            oDsRequestInfo.Tables[0].Rows.Add(oDrRequestEngineeringdocuments);
                            oErrMsg = string.Empty;

                            // ReferenceDocumentOperations reports failure through the text it
                            // leaves in oErrMsg, which is why the message is cleared just before
                            // the call and checked for length after it.
                            oDocumentTools1.ReferenceDocumentOperations(ref oDsRequestInfo, (int)DocumentTools.EngBasketOperation.OpenForBrowsing, ref oErrMsg, true);
                            if (oErrMsg.Length > 0) throw new Exception(oErrMsg);
                        }
                    }
                    else
                    {
                        // copy out document.
                        if (oDocumentTools.Copy(iAssociatedID, ref oErrMsg) < 0) throw new Exception(oErrMsg);
                    }
                }
                else
                {
                    // copy out document.
                    Utilities.DocumentTools oUtilitiesDocumentTools = new Utilities.DocumentTools(ref oTools);
                    // Copy_Associated gets the attachment id with 0 as its second argument. Only a
                    // negative return is treated as failure.
                    if (oUtilitiesDocumentTools.Copy_Associated(iAssociatedID, 0, ref oErrMsg) < 0) throw new Exception(oErrMsg);
                }

            }
            catch (Exception ex)
            {
                // As elsewhere, an empty message shows nothing but is still passed to the error
                // log.
                if (ex.Message.Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch { }
            }
        }
        #endregion for Open attachment popUp menu

        #region for Show attachment details popUp menu

        /// <summary>
        /// Shows details for an attachment of type 10, 11 or -1; other types do nothing here.
        /// Afterwards it checks whether the attachment still exists. If it no longer exists, the
        /// row is removed as in the remove handler; otherwise the row's DESCRIPTION is refreshed
        /// from the stored document.
        /// </summary>
        private void dxmShowAttachmentDetails_Click(object sender, EventArgs e)
        {
            try
            {
                GridView oGridView = gdcDoc.FocusedView as GridView;

                if (oGridView.RowCount <= 0) throw new Exception("Selected document has no attachments. Please add an attachment and retry.");

                DataRow oDataRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);

                if (oDataRow != null)
                {
                    int iAssociatedID = -1;

                    int iSelectedDocId = -1;
                    int iAssoicatedType = -1;
                    int iLinkObjectId = -1;
                    int iInternalRevisionNo = -1;

                    int.TryParse(oDataRow["ASSOCIATION_TYPE"].ToString(), out iAssoicatedType);
                    int.TryParse(oDataRow["DOC_ID_ASSO"].ToString(), out iAssociatedID);
                    int.TryParse(oDataRow["LINK_OBJECT_ID"].ToString(), out iLinkObjectId);
                    int.TryParse(oDataRow["ASSO_INT_REV_NO"].ToString(), out iInternalRevisionNo);

                    // selected document is a reference document
                    if (iAssoicatedType == 10 || iAssoicatedType == 11 || iAssoicatedType == -1)
                    {
                        // ShowAttachmentDetails returns 1 on success. A failure has already been
                        // shown and logged there, so nothing is re-read.
                        if (ShowAttachmentDetails(iLinkObjectId, iAssociatedID, iAssoicatedType, iInternalRevisionNo) == 1)
                        {
                            DocumentTools oDocumentTools = new DocumentTools(ref oTools);

                            // obtain the deleted document details and refresh the grid
                            bool blnDocExist = false;
                            // Only a return of -1 with a non-empty sErr aborts. A -1 with empty
                            // text continues with blnDocExist still false, so the row is then
                            // removed.
                            if (oDocumentTools.IsDocumentExists(iAssociatedID, ref blnDocExist, ref sErr) == -1)
                                if (sErr.Length > 0) throw new Exception(sErr);

                            // A document that no longer exists is dropped from the grid, and the
                            // parent's HAS_FILES_ATTACHED is cleared if it has no link rows left.
                            if (blnDocExist == false)
                            {
                                oGridView.DeleteRow(oGridView.GetSelectedRows()[0]);
                                oGridView.RefreshData();

                                // Same two-table guard and LINK_OBJECT_ID search as in the remove
                                // handler.
                                if (oDsObjects != null && oDsObjects.Tables.Count > 1 && oDsObjects.Tables[0].Rows.Count > 0)
                                {
                                    DataRow[] oDrLinkObjectId = oDsObjects.Tables[1].Select("LINK_OBJECT_ID = " + iLinkObjectId);

                                    if (oDrLinkObjectId == null || oDrLinkObjectId.Length == 0)
                                    {
                                        try
                                        {
                                            DevExpress.XtraGrid.Views.Base.ColumnView oGridView1 = (gdcDoc.MainView as DevExpress.XtraGrid.Views.Base.ColumnView);

                                            Int32 nFocusedRow = oGridView1.LocateByValue(0, gcObject_Id, iLinkObjectId);
                                            DataRow oDrMasterRow = oGridView1.GetDataRow(nFocusedRow);
                                            if (oDrMasterRow != null && oDrMasterRow.Table.Columns.Contains("HAS_FILES_ATTACHED"))
                                            {
                                                oDrMasterRow["HAS_FILES_ATTACHED"] = 0;
                                                oDrMasterRow.AcceptChanges();
                                                this.gdcDoc.Refresh();
                                            }

                                            if (gvMainDoc.IsMasterRow(nFocusedRow)) gvMainDoc.SetMasterRowExpanded(nFocusedRow, false);
                                        }
                                        catch (Exception Ex)
                                        {
                                            try
                                            {
                                                oTools.ErrorLog(Ex.ToString(), Ex.Message, "dxmRemoveAttachment", this.Name, "Document");
                                            }
                                            catch { }
                                        }
                                    }
                                }
                                // Returning here skips the detail refresh below, which would fail
                                // for a document that no longer exists.
                                return;
                            }

                            // Retrieving the updated from primary details and replacing the old details
                            DataSet oDsDocDetails = new DataSet();
                            // Get_DocumentDetails must return 1; anything else throws with the
                            // shared sErr text.
                            if (oDocumentTools.Get_DocumentDetails(iAssociatedID, ref oDsDocDetails, ref sErr) != 1)
                                throw new Exception(sErr);

                            if (oDsDocDetails != null && oDsDocDetails.Tables.Count > 0 && oDsDocDetails.Tables[0].Rows.Count > 0)
                            {
                                // Types 11 and -1 show DOC_NO as the description; type 10 shows
                                // DOC_DESCRIPTION.
                                if (iAssoicatedType == 11 || iAssoicatedType == -1)
                                {
                                    oDataRow["DESCRIPTION"] = oTools.CompileSQL(oDsDocDetails.Tables[0].Rows[0]["DOC_NO"].ToString());
                                }
                                else
                                {
                                    oDataRow["DESCRIPTION"] = oTools.CompileSQL(oDsDocDetails.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString());
                                }
                                // Here we are not updating the Internal revision Number & the image, as there is no option to replace a ref doc.
                                oDataRow.AcceptChanges();
                                // The row is refreshed through gvAttatchemnts rather than the
                                // local oGridView used for deletion above.
                                gvAttatchemnts.RefreshData();
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Returns 1 after showing details, or -1 after showing and logging a failure. Type -1
        /// sends a ShowDetails reference request built from GetReferenceDocumentDetails, and every
        /// other type calls oTools.oIShowObj.ShowAssoDetails with the attachment id.
        /// </summary>
        private int ShowAttachmentDetails(int iSelectedDocId, int iAssociatedID, int iAssoicatedType, int iInternalRevisionNo)
        {
            try
            {

                string oErrMsg = string.Empty;
                DataSet oDsRefrenceDoc = new DataSet();
                DataSet oDsRequestInfo = new DataSet();

                // If the show details doc is a refrence document get the details and perform operation
                if (iAssoicatedType == -1)
                {
                    // If the reference lookup finds no row, the method still returns 1 without
                    // showing anything, and the caller goes on to re-read the document.
                    GetReferenceDocumentDetails(iSelectedDocId, iAssociatedID, iInternalRevisionNo, ref oDsRefrenceDoc);
                    if (oDsRefrenceDoc != null && oDsRefrenceDoc.Tables.Count > 0 && oDsRefrenceDoc.Tables[0].Rows.Count > 0)
                    {
                        DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                        oDocumentTools.CreateReferenceDocumentDataset(ref oDsRequestInfo);

                        // The request row copies the REF_ columns of the first lookup row, mapping
                        // REF_IDOC_ID to IDOC_ID and so on, exactly as the copy and checkout paths
                        // do.
                        DataRow oDrRequestEngineeringdocuments = oDsRequestInfo.Tables[0].NewRow();
                        oDrRequestEngineeringdocuments["IDOC_ID"] = oDsRefrenceDoc.Tables[0].Rows[0]["REF_IDOC_ID"];
                        oDrRequestEngineeringdocuments["SHEET_NO"] = oDsRefrenceDoc.Tables[0].Rows[0]["SHEET_NO"];
                        oDrRequestEngineeringdocuments["DOC_NO"] = oDsRefrenceDoc.Tables[0].Rows[0]["DOC_NO"];
                        oDrRequestEngineeringdocuments["INT_REV_NO"] = oDsRefrenceDoc.Tables[0].Rows[0]["REF_INT_REV_NO"];
                        oDrRequestEngineeringdocuments["VERSION_NO"] = oDsRefrenceDoc.Tables[0].Rows[0]["REF_VERSION_NO"];
                        oDsRequestInfo.Tables[0].Rows.Add(oDrRequestEngineeringdocuments);
                        oErrMsg = string.Empty;

                        // Failure is detected by non-empty oErrMsg, not by a return value.
                        oDocumentTools.ReferenceDocumentOperations(ref oDsRequestInfo, (int)DocumentTools.EngBasketOperation.ShowDetails, ref oErrMsg, true);
                        if (oErrMsg.Length > 0) throw new Exception(oErrMsg);
                    }
                }
                // In all the other cases get the doc details and perform the operation
                else
                {
                    // ShowAssoDetails must return 1. Its oErrMsg text becomes the exception
                    // message.
                    if (oTools.oIShowObj.ShowAssoDetails(iAssociatedID, iAssoicatedType, ref oErrMsg) != 1) throw new Exception(oErrMsg);
                }
                // Reached on every path that did not throw, including the empty-lookup case above.
                return 1;
            }
            catch (Exception ex)
            {
                if (ex.Message.Length > 0)
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch { }

                return -1;
            }
        }
        #endregion for Show attachment details popUp menu

        #region for Checkin Attachment popUp menu

        /// <summary>
        /// Checks in the selected attachment, calls UpdateDocAssoAndRelations, and then reloads the
        /// document to refresh DESCRIPTION (from DOC_NO), ORIGINAL_F_NAME and the FILE_ICON
        /// extension in the grid row.
        /// </summary>
        private void dxmCheckinAttachment_Click(object sender, EventArgs e)
        {
            try
            {
                GridView oGridView = gdcDoc.FocusedView as GridView;

                if (oGridView.RowCount <= 0) throw new Exception("Selected document has no attachments. Please add an attachment and retry.");

                DataRow oDataRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                if (oDataRow != null)
                {
                    int sIDocPriKey = -1;

                    // A failed parse leaves 0 here, not -1, and that 0 is what gets checked in.
                    int.TryParse(oDataRow["DOC_ID_ASSO"].ToString(), out sIDocPriKey);
                    // Checkin_OutAttachmentDoc shows its own errors and does not rethrow. The
                    // steps after it run even when the checkin was refused or failed.
                    Checkin_OutAttachmentDoc(sIDocPriKey, "Checkin");
                    // Runs after the checkin call and before the document details are read back
                    // for the row.
                    UpdateDocAssoAndRelations();

                    // re-instate the attachment
                    DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                    DataSet oDsDocDetails = new DataSet();
                    string oErrMsg = string.Empty;
                    // The details are fetched again because the checkin may have changed the file
                    // name and number shown in the row.
                    if (oDocumentTools.Get_DocumentDetails(sIDocPriKey, ref oDsDocDetails, ref oErrMsg) != 1) throw new Exception(oErrMsg);

                    if (oDsDocDetails != null && oDsDocDetails.Tables.Count > 0 && oDsDocDetails.Tables[0].Rows.Count > 0)
                    {
                        oDataRow["DESCRIPTION"] = oTools.CompileSQL(oDsDocDetails.Tables[0].Rows[0]["DOC_NO"].ToString());
                        oDataRow["ORIGINAL_F_NAME"] = oTools.CompileSQL(oDsDocDetails.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString());
                        // initialising the File Extension for the icon
                        if (oDataRow.Table.Columns.Contains("FILE_ICON"))
                        {
                            // FILE_ICON holds the upper-cased extension with its dot. For example,
                            // "plan.dwg" gives ".DWG", and a name without an extension gives "".
                            oDataRow["FILE_ICON"] = Path.GetExtension(oTools.CompileSQL(oDsDocDetails.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString())).ToUpper();
                        }

                        // AcceptChanges keeps the patched cells from being treated as pending
                        // edits of the grid's data source.
                        oDataRow.AcceptChanges();
                        oGridView.RefreshData();
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion for Checkin Attachment popUp menu

        #region for Checkout Attachment popUp menu

        /// <summary>
        /// Checks out the selected attachment. For type -1 a CheckOut reference request is sent
        /// first. Then, for every type, Checkin_OutAttachmentDoc runs a checkout on the attachment
        /// id.
        /// </summary>
        private void dxmCheckoutAttachment_Click(object sender, EventArgs e)
        {
            int iAssociatedID = -1;
            int iAssoicatedType = -1;
            int iInternalRevisionNo = 0;
            int iVersionNo = 0;
            int iLinkObjectId = -1;
            int iLinkObjectRevNo = -1;

            DataSet oDsRefrenceDoc = new DataSet();
            DataSet oDsRequestInfo = new DataSet();
            try
            {
                GridView oGridView = gdcDoc.FocusedView as GridView;

                if (oGridView.RowCount <= 0) throw new Exception("Selected document has no attachments. Please add an attachment and retry.");

                DataRow oDataRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);

                if (oDataRow != null)
                {
                    // LINK_OBJECT_INT_REV_NO is read into iInternalRevisionNo and ASSO_INT_REV_NO
                    // into iLinkObjectRevNo. The reference lookup below therefore receives
                    // ASSO_INT_REV_NO, as in the copy and show-details paths.
                    int.TryParse(oDataRow["DOC_ID_ASSO"].ToString(), out iAssociatedID);
                    int.TryParse(oDataRow["ASSOCIATION_TYPE"].ToString(), out iAssoicatedType);
                    int.TryParse(oDataRow["LINK_OBJECT_ID"].ToString(), out iLinkObjectId);
                    int.TryParse(oDataRow["LINK_OBJECT_INT_REV_NO"].ToString(), out iInternalRevisionNo);
                    int.TryParse(oDataRow["LINK_OBJECT_VER_NO"].ToString(), out iVersionNo);
                    int.TryParse(oDataRow["ASSO_INT_REV_NO"].ToString(), out iLinkObjectRevNo);

                    // Trying to get the Refrence document  object and performing Copy out.
                    if (iAssoicatedType == -1)
                    {
                        // No lookup row means no reference checkout, but the plain checkout call
                        // below still runs.
                        GetReferenceDocumentDetails(iLinkObjectId, iAssociatedID, iLinkObjectRevNo, ref oDsRefrenceDoc);
                        if (oDsRefrenceDoc != null && oDsRefrenceDoc.Tables.Count > 0 && oDsRefrenceDoc.Tables[0].Rows.Count > 0)
                        {
                            DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                            oDocumentTools.CreateReferenceDocumentDataset(ref oDsRequestInfo);

                            DataRow oDrRequestEngineeringdocuments = oDsRequestInfo.Tables[0].NewRow();
                            oDrRequestEngineeringdocuments["IDOC_ID"] = oDsRefrenceDoc.Tables[0].Rows[0]["REF_IDOC_ID"];
                            oDrRequestEngineeringdocuments["SHEET_NO"] = oDsRefrenceDoc.Tables[0].Rows[0]["SHEET_NO"];
                            oDrRequestEngineeringdocuments["DOC_NO"] = oDsRefrenceDoc.Tables[0].Rows[0]["DOC_NO"];
                            oDrRequestEngineeringdocuments["INT_REV_NO"] = oDsRefrenceDoc.Tables[0].Rows[0]["REF_INT_REV_NO"];
                            oDrRequestEngineeringdocuments["VERSION_NO"] = oDsRefrenceDoc.Tables[0].Rows[0]["REF_VERSION_NO"];
                            oDsRequestInfo.Tables[0].Rows.Add(oDrRequestEngineeringdocuments);
                            // sErr is a form-level field shared by these handlers. It is cleared
                            // here so that only text written by this call can signal a failure.
                            sErr = string.Empty;

                            // A non-empty sErr after the call throws, and the throw skips the
                            // checkout call below.
                            oDocumentTools.ReferenceDocumentOperations(ref oDsRequestInfo, (int)DocumentTools.EngBasketOperation.CheckOut, ref sErr, true);
                            if (sErr.Length > 0) throw new Exception(sErr);
                        }
                    }
                    // Runs after a successful reference checkout too, and for all other types.
                    // Errors are reported inside that method.
                    Checkin_OutAttachmentDoc(iAssociatedID, "Checkout");
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        // Common function to Checkin and Checkout associated doc
        private void Checkin_OutAttachmentDoc(int iAssociatedID, string sOperation)
        {
            // Checks out or checks in iAssociatedID. First it loads the document details, and from
            // COUT_BY it refuses a checkout of an already checked-out file or a checkin of a file
            // that is not checked out. It then passes the same details DataSet to Check_In_Out.
            try
            {
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);

                // getting details of associated doc
                DataSet oDsDocumentDetails = new DataSet();
                // The details are read before any change. Their COUT_BY value decides whether the
                // requested operation is allowed.
                if (oDocumentTools.Get_DocumentDetails(iAssociatedID, ref oDsDocumentDetails, ref sErr) != 1) throw new Exception(sErr);

                if (oDsDocumentDetails != null && oDsDocumentDetails.Tables.Count > 0 && oDsDocumentDetails.Tables[0].Rows.Count > 0)
                {
                    // sOperation is compared exactly and case-sensitively. Any string other than
                    // "Checkout" or "Checkin" skips both state checks and still calls
                    // Check_In_Out.
                    if (sOperation == "Checkout")
                    {
                        // A non-blank COUT_BY (after Trim) counts as checked out, so a value of
                        // only spaces counts as not checked out.
                        if (oDsDocumentDetails.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().Length > 0) throw new Exception("The file is already checked out. Please Check in the file and retry.");

                    }
                    else if (sOperation == "Checkin")
                    {
                        // Check_In_Out receives the DataSet from Get_DocumentDetails. Only a
                        // return below 1 is a failure. If the details come back empty, nothing is
                        // done and no message is shown.
                        if (oDsDocumentDetails.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().Length <= 0) throw new Exception("The file is not checked out. Please Check out the file and retry.");
                    }
                    // performing checkin .We will make use of the DataSet returned by the oDocumentTools. Get_DcoumentDetails
                    if (oDocumentTools.Check_In_Out(iAssociatedID, ref oDsDocumentDetails, ref sErr) < 1) throw new Exception(sErr);
                }
            }
            catch (Exception Ex)
            {
                // The error is shown here and not rethrown, so callers cannot tell whether the
                // checkin or checkout happened.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }
        #endregion for Checkin Attachment popUp menu

        #region for Replace Attachment POpUp manue

        /// <summary>
        /// Replaces the selected attachment's file. On success it calls UpdateDocAssoAndRelations
        /// and patches the row from the replacement's details: DESCRIPTION from DOC_DESCRIPTION,
        /// plus ORIGINAL_F_NAME and FILE_ICON.
        /// </summary>
        private void dxmReplaceAttachment_Click(object sender, EventArgs e)
        {
            try
            {
                GridView oGridView = gdcDoc.FocusedView as GridView;

                if (oGridView.RowCount <= 0) throw new Exception("Selected document has no attachments. Please add an attachment and retry.");

                DataRow oDataRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);

                if (oDataRow != null)
                {
                    int iAssociatedID = -1;

                    int.TryParse(oDataRow["DOC_ID_ASSO"].ToString(), out iAssociatedID);

                    DataSet oDsAssoDocDetails = new DataSet();
                    // ReplaceAttachmentDoc returns -1 both on failure and when the replace was
                    // cancelled, so neither case touches the row.
                    if (ReplaceAttachmentDoc(iAssociatedID, ref oDsAssoDocDetails) == 1)
                    {

                        // Called before the row patch and only after a successful, uncancelled
                        // replace.
                        UpdateDocAssoAndRelations();

                        // The row is patched only when exactly one table with exactly one row came
                        // back. Any other shape leaves the old values showing.
                        if (oDsAssoDocDetails != null && oDsAssoDocDetails.Tables.Count == 1 && oDsAssoDocDetails.Tables[0].Rows.Count == 1)
                        {
                            oDataRow["DESCRIPTION"] = oTools.CompileSQL(oDsAssoDocDetails.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString());
                            oDataRow["ORIGINAL_F_NAME"] = oTools.CompileSQL(oDsAssoDocDetails.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString());
                            // Updating the Description and Original File Name with the new data & updating the file icon
                            if (oDataRow.Table.Columns.Contains("FILE_ICON"))
                            {
                                // Same upper-cased extension rule as checkin: "report.pdf" gives
                                // ".PDF".
                                oDataRow["FILE_ICON"] = Path.GetExtension(oTools.CompileSQL(oDsAssoDocDetails.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString())).ToUpper();
                            }
                            oDataRow.AcceptChanges();
                            gvAttatchemnts.RefreshData();
                        }
                    }

                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Calls DocumentTools.Replace_Doc, which fills oDsAssoDocDetails with the replacement's
        /// details. Returns 1 on success and -1 on failure or cancel, and only failures show a
        /// message.
        /// </summary>
        private int ReplaceAttachmentDoc(int iAssociatedID, ref DataSet oDsAssoDocDetails)
        {
            try
            {
                string oErrMsg = string.Empty;

                // getting the details of the replacefile for updating the description and orignal file name.
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);

                // A return below 1 is a failure and its oErrMsg is shown. A success return can
                // still mean the user cancelled, which is checked next.
                if (oDocumentTools.Replace_Doc(iAssociatedID, ref oDsAssoDocDetails, ref oErrMsg) < 1) throw new Exception(oErrMsg);
                // oTools.ReplaceCancelled is read after Replace_Doc returns, so a cancel returns
                // -1 quietly, with no message box.
                if (oTools.ReplaceCancelled) return -1;

                return 1;
            }
            catch (Exception ex)
            {
                if (ex.Message.Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // Unlike the other wrappers in this file, a failure here is only shown and not
                // passed to oTools.ErrorLog.
                return -1;
            }
        }

        #endregion for Replace Attachment POpUp manue

    }
}
