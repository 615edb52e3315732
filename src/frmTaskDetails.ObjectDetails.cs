/*
 * Opens the objects linked to a work task from the form's grids. It covers spector files attached
 * to documents and the detail windows of documents, parts, BOMs, sub-tasks, knowledge items and
 * correspondence. Each path takes a selected grid row, or a row passed in, checks its security or
 * revision, and hands its ID to the document tools or another viewer. Afterwards it refreshes the
 * form's shared state: the UI customization values through SetValue/GetValue, the task row
 * oDrTaskRow with oDsTasks, and the grids through Display_Documents or Display_Correspondence.
 * Both main methods show a status message and a wait cursor while they run, and report failures in
 * a message box. Their finally blocks restore the status bar and cursor on every exit, including
 * early returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPivotGrid.Data;
using Shared;
using WMsg;
using NucleusEnum = Shared.NucleusEnumerators;
using Shared.Exceptions;
using DevExpress.XtraEditors;
using Document;
using DeclareDefinitions;
using DevExpress.XtraCharts;
using WorkflowItem = DeclareDefinitions.wWorkFlow;
using Workflow;
using cWorkFlow = Workflow.cWorkFlow;
using Utilities;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Forms;
using DevExpress.XtraRichEdit.Import.Doc.CompoundFile;
using DevExpress.XtraRichEdit.Model;
using DevExpress.XtraRichEdit.Internal;
using System.Runtime.Remoting;
using Lassalle.Flow;
using CustomProperties;
using DevExpress.XtraGrid.Views.Grid;
using Nucleus_GateWay;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {

        #region Customized Doc Actions


        //Document details in normal section.
        private void DocumentDetailsSpectorFile(Shared.Enumerators.WorkBreakdown.ObjectType eDocumentsType)
        {
            // Opens spector files for the documents selected in gdcDoc. When several rows are
            // selected, they go to a bulk dialog. For a single row, the linked spector file opens
            // after a view-security check. When exactly one matching association exists in
            // oDsObjects, the associated document is opened instead.
            int iReturn = -1;
            int iDocID = 0;
            string sError = "";
            DataRow drRow = null;

            // This initial array is replaced by the grid's selected handles before it is ever
            // read.
            int[] iRow = new int[100];
            // A single-element array holds the handle filled by reference in
            // GetLatestRevisionOfLinkedObject; -1 is the sentinel meaning no linked spector file
            // was found.
            int[] intHandle = new int[1];
            intHandle[0] = -1;

            DataTable dtDocs = null;
            // The selection is captured before the try block, so a failure while reading the grid
            // here is not reported by the message box below.
            int[] iSelRowHandles = ((DevExpress.XtraGrid.Views.Base.ColumnView)((DevExpress.XtraGrid.GridControl)gdcDoc).FocusedView).GetSelectedRows();
            try
            {
                this.oTools.Msg(WMsg.MsgManager.GetMessage("M_9094"));
                Cursor.Current = Cursors.WaitCursor;
                Document.DocumentTools oDocumentTools = null;

                DevExpress.XtraGrid.Views.Grid.GridView gvDocuments = ((DevExpress.XtraGrid.Views.Grid.GridView)(gdcDoc).FocusedView);

                // In the document listing, a selected row is required, and rows whose OBJECT_TYPE
                // is TASK are silently ignored.
                if (eDocumentsType == Shared.Enumerators.WorkBreakdown.ObjectType.DOCUMENT)
                {
                    if (gvDocuments.RowCount == 0 || gvDocuments.SelectedRowsCount == 0)
                        return;
                    drRow = gvDocuments.GetDataRow(gvDocuments.GetSelectedRows()[0]);
                    if (Convert.ToInt32(drRow["OBJECT_TYPE"].ToString()) == (int)Shared.Enumerators.WorkBreakdown.ObjectType.TASK)
                        return;
                }


                iRow = ((DevExpress.XtraGrid.Views.Grid.GridView)((DevExpress.XtraGrid.GridControl)gdcDoc).FocusedView).GetSelectedRows();
                // More than one selected row takes the bulk path and returns without running the
                // single-document steps below.
                if (iRow.Length > 1)
                {
                    // ToTable copies the focused view's schema and rows; clearing the rows keeps
                    // the columns, so the imported selections have the same shape. Negative
                    // handles, which DevExpress uses for group rows, are skipped, and a failure on
                    // one row is swallowed so the remaining rows are still imported.
                    dtDocs = ((DataView)gdcDoc.FocusedView.DataSource).ToTable();
                    dtDocs.Rows.Clear();
                    for (int i = 0; i < iSelRowHandles.Length; i++)
                    {
                        try
                        {
                            if (iSelRowHandles[i] < 0)
                                continue;

                            dtDocs.ImportRow(gvDocuments.GetDataRow(iSelRowHandles[i]));
                        }
                        catch { }
                    }
                    // The bulk dialog receives the number and description under DOC_NO and
                    // DOC_DESC; if OBJ_NO or ITEM_DESCRIPTION is missing, the rename throws and
                    // ends in the catch below.
                    dtDocs.Columns["OBJ_NO"].ColumnName = "DOC_NO";
                    dtDocs.Columns["ITEM_DESCRIPTION"].ColumnName = "DOC_DESC";
                    dtDocs.AcceptChanges();

                    Document.frmBulkAttachSpector frmSelectSpector = new Document.frmBulkAttachSpector(false, ref oTools, 1, 1, dtDocs);
                    frmSelectSpector.ShowDialog();
                    return;
                }
                // drRow here is the single row read in the DOCUMENT branch above; an IDOC_ID of 0
                // ends the call without any message.
                oDocumentTools = new Document.DocumentTools(ref oTools);
                iDocID = Convert.ToInt32(drRow["IDOC_ID"].ToString());
                if (iDocID == 0)
                    return;

                WSecurity.CSecurity securityInfo = new WSecurity.CSecurity(ref this.oTools);
                // A denied check that carries a message is thrown and shown as an error; a denied
                // check with an empty sError lets the method continue.
                if (!(securityInfo.SM_CheckSecurity(NucleusEnum.Nucleus_Objects.DOCUMENT, iDocID, this.oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ACCESS_VIEW, ref sError)))
                {
                    if (sError.Length > 0)
                    {
                        throw new System.ApplicationException(sError);
                    }
                }


                // The handle of the latest revision's linked spector object is written into
                // intHandle[0]; if it is still -1 afterwards, the user is told there is nothing
                // attached and the method returns.
                iReturn = oDocumentTools.GetLatestRevisionOfLinkedObject(ref intHandle[0], (int)ENUM.ASSOCIATION_TYPE.SPECTOR, iDocID, ref sError);
                if (intHandle[0] == -1)
                {
                    MessageBox.Show("There are no specter files attached to this document.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Table 1 of oDsObjects is searched for rows linking this document with
                // association type 4. Exactly one match opens the associated document through
                // ViewAssociatedDocument and returns. If DOC_ID_ASSO does not parse, TryParse sets
                // iLinkId to 0, not -1.
                if (oDsObjects != null && oDsObjects.Tables.Count > 1 && oDsObjects.Tables[1].Rows.Count > 0)
                {
                    DataRow[] dr = oDsObjects.Tables[1].Select(" LINK_OBJECT_ID = " + iDocID + " AND  ASSOCIATION_TYPE = " + 4);
                    if (dr != null && dr.Length == 1)
                    {
                        int iLinkId = -1;
                        int.TryParse(dr[0]["DOC_ID_ASSO"].ToString(), out iLinkId);
                        ViewAssociatedDocument(iDocID, iLinkId, (int)ENUM.ASSOCIATION_TYPE.SPECTOR);

                        return;
                    }
                    // With no match, the user must confirm before falling through to the
                    // previous-revision view. With two or more matches, the code falls through
                    // without asking.
                    if (dr == null || dr.Length == 0)
                    {
                        DialogResult iResult2;
                        iResult2 = MessageBox.Show("\u00A0\u00A0The current revision of the document does not appear to have any specter files. Do you want to view the previous revision?", this.oTools.ApplicationName,
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (iResult2 != System.Windows.Forms.DialogResult.Yes)
                            return;
                    }
                }
                else
                {
                    DialogResult iResult6;
                    iResult6 = MessageBox.Show("\u00A0\u00A0The current revision of the document does not appear to have any specter files. Do you want to view the previous revision?", this.oTools.ApplicationName,
                               MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (iResult6 != System.Windows.Forms.DialogResult.Yes)
                        return;
                }
                // The document is shown using the spector handle found above; any return other
                // than 1 is thrown with sError.
                iReturn = oDocumentTools.Show(iDocID, 1, oDsWorkflow, intHandle[0], ref sError);
                if (iReturn != 1)
                    throw new Exception(sError);
            }
            catch (Exception exp)
            {
                // Every failure in this method ends here as an exclamation box; nothing is
                // rethrown to the caller.
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                this.oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }
        //Methods to display object related data
        private void ObjectDetails(Shared.Enumerators.WorkBreakdown.ObjectType eDocumentsType, System.Data.DataRow oSelRow = null)
        {
            // Opens details for the chosen row. The method dispatches first on which grid is
            // involved (DOCUMENT, KNOWLEDGE, CORRESPONDENCE) and then on the row's OBJECT_TYPE. A
            // non-null oSelRow replaces the grid selection. Paths that reach the end re-read the
            // shown percentage into iTaskPercent and call UpdateDatesAfterRevise; this includes
            // rows whose type matches no branch. bStatus starts true and is cleared only when the
            // task service reports a status other than COMPLETED.
            int iReturn = -1;
            int iDocID = 0;
            int docRevisionNumber = 0;
            string sError = "";
            bool isLatest = false;
            bool bStatus = true;
            int iNucleusTaskStatus = -1;
            DataRow drRow = null;
            try
            {
                this.oTools.Msg(WMsg.MsgManager.GetMessage("M_16800"));
                Cursor.Current = Cursors.WaitCursor;
                DevExpress.XtraGrid.Views.Grid.GridView gvDocuments = ((DevExpress.XtraGrid.Views.Grid.GridView)(gdcDoc).FocusedView);
                if (eDocumentsType == Shared.Enumerators.WorkBreakdown.ObjectType.DOCUMENT)
                {

                    if (oSelRow == null)
                    {
                        if (gvDocuments.RowCount == 0 || gvDocuments.SelectedRowsCount == 0)
                            return;
                        drRow = gvDocuments.GetDataRow(gvDocuments.GetSelectedRows()[0]);
                    }
                    else
                        drRow = oSelRow;

                    // Document rows follow this sequence: revision check, opening the document,
                    // refreshing the task fields from WBS_DETAILS, then refreshing the row's
                    // checked-out user.
                    if (Convert.ToInt32(drRow["OBJECT_TYPE"].ToString()) == (int)Enumerators.WorkBreakdown.ObjectType.DOCUMENT)
                    {
                        iDocID = Convert.ToInt32(drRow["IDOC_ID"].ToString());
                        docRevisionNumber = Convert.ToInt32(drRow["INT_REV_NO"].ToString());
                        if (iDocID == 0)
                            return;

                        Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
                        Utilities.DocumentTools objDocumentTools = new Utilities.DocumentTools(ref oTools);
                        //To check whether it is the latest revision of the document.
                        iReturn = objDocumentTools.IsLatest(iDocID, docRevisionNumber, ref isLatest, ref sError);
                        if (iReturn != 1)
                            throw new Exception(sError);

                        // The prompt defaults to No (Button2), and No ends the call; Yes continues
                        // with the same IDOC_ID.
                        if (!isLatest)
                        {
                            string sMessage = "The selected Document is an old revision, do you want to see the details of the latest? You can do the basic document operations like copy, view for the old revisions by going to the last section of the document details window.";
                            DialogResult iResult;
                            iResult = MessageBox.Show(sMessage, this.oTools.ApplicationName,
                                                       MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                            if (iResult == System.Windows.Forms.DialogResult.No)
                                return;
                        }

                        //To get type of external link
                        int iLinkType = 0;
                        // An empty LINK_TYPE leaves 0; a non-numeric value makes Convert.ToInt16
                        // throw into the catch.
                        if (drRow["LINK_TYPE"].ToString().Length > 0)
                            iLinkType = Convert.ToInt16(drRow["LINK_TYPE"].ToString());


                        //If the workflow is associated with work tasks, associated documents will open the route popup.
                        if (Convert.ToInt32(GetValue("STATUS", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr)) != (int)NucleusEnum.Tasks.COMPLETED &&
                            oDsWorkflow != null && oDsWorkflow.Tables.Count > 0 && iLinkType == 0)
                            iReturn = oDocumentTools.Show(iDocID, oDsWorkflow, true, ref sError);
                        else
                            iReturn = oDocumentTools.Show(iDocID, ref sError);

                        // CheckAndUpdateTaskName runs before the result check, so it is called
                        // even when Show failed.
                        CheckAndUpdateTaskName(iDocID);
                        if (iReturn != 1)
                            throw new Exception(sError);

                        //For getting the latest client doc no of doc after revising
                        try
                        {
                            // Errors in this refresh block are logged and swallowed, so the
                            // checked-out user refresh below still runs.
                            DataSet docDs = new DataSet();
                            string[] sQuery = new string[1];
                            int iGenealogyId = 0;
                            // The query reads this form's task (iTask_ID), not the selected
                            // document, and only the first returned row is used.
                            sQuery[0] = "*,SELECT CLIENT_DOC_NO,VENDOR_DOC_NO,DOC_NO,SHEET_NO,STATUS,PERCENT_COMPLETED,PLAN_STATUS,DOC_GENO_KEY, APR_REQ_CODE,INT_STATUS_CODE,REV_REQ_INTERNAL FROM WBS_DETAILS WHERE TASK_ID="
                                        + this.iTask_ID;
                            iReturn = oTools.GetData(oTools.Native, sQuery, ref docDs, ref sError);
                            if (iReturn == 1)
                            {
                                if (docDs != null && docDs.Tables.Count > 0 && docDs.Tables[0].Rows.Count > 0)
                                {
                                    // For refreshing the correct doc no, for the current doc
                                    SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), docDs.Tables[0].Rows[0]["CLIENT_DOC_NO"].ToString(), ref this.sUICErr);
                                    // Each sOld* field keeps a copy of the value just written to
                                    // the screen.
                                    sOldClientDocNumber = docDs.Tables[0].Rows[0]["CLIENT_DOC_NO"].ToString();

                                    SetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), docDs.Tables[0].Rows[0]["DOC_NO"].ToString(), ref this.sUICErr);
                                    sOldDocNumber = docDs.Tables[0].Rows[0]["DOC_NO"].ToString();

                                    // SHEET_NO is only overwritten when the stored value is
                                    // non-null and non-blank, so a blank database value keeps what
                                    // is currently shown.
                                    if (docDs.Tables[0].Rows[0]["SHEET_NO"] != System.DBNull.Value && docDs.Tables[0].Rows[0]["SHEET_NO"].ToString().Trim().Length > 0)
                                    {
                                        SetValue("SHEET_NO", UICustomizationDSColumns.VALUE.ToString(), docDs.Tables[0].Rows[0]["SHEET_NO"].ToString().Trim(), ref this.sUICErr);
                                    }
                                    SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), docDs.Tables[0].Rows[0]["VENDOR_DOC_NO"].ToString(), ref this.sUICErr);
                                    sOldVendorDocNumber = docDs.Tables[0].Rows[0]["VENDOR_DOC_NO"].ToString();
                                    // When the stored approval code differs from the shown key,
                                    // its description is looked up with single quotes doubled.
                                    // Both key and description are then set and copied into
                                    // oDrTaskRow. When the code is the same, only the key is
                                    // rewritten.
                                    if (!GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString().Trim().Equals(docDs.Tables[0].Rows[0]["APR_REQ_CODE"].ToString()))
                                    {
                                        DataSet ds = new DataSet();
                                        sQuery[0] = "*,SELECT APR_REQ_DESC FROM DOC_APR_REQ_CODES_MSTR WHERE APR_REQ_CODE = '" + docDs.Tables[0].Rows[0]["APR_REQ_CODE"].ToString().Replace("'", "''") + "'";
                                        iReturn = oTools.GetData(oTools.Native, sQuery, ref ds, ref sError);
                                        if (iReturn == 1)
                                        {
                                            SetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), docDs.Tables[0].Rows[0]["APR_REQ_CODE"].ToString(), ref this.sUICErr);
                                            sOldAppReqCode = docDs.Tables[0].Rows[0]["APR_REQ_CODE"].ToString(); ;

                                            SetValue("APR_REQ_DESC", UICustomizationDSColumns.VALUE.ToString(), ds.Tables[0].Rows[0]["APR_REQ_DESC"].ToString(), ref this.sUICErr);
                                            // A null or empty key is stored as DBNull: a key of ""
                                            // becomes DBNull.Value, while "A1" is stored as "A1".
                                            oDrTaskRow["APR_REQ_CODE"] = GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr) == null || GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString() == "" ? System.DBNull.Value : (object)GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr);
                                            oDrTaskRow["APR_REQ_DESC"] = GetValue("APR_REQ_DESC", UICustomizationDSColumns.VALUE.ToString(), ref this.sUICErr);
                                            // Accepting changes on the row and then on the dataset
                                            // keeps these refreshed values from being treated as
                                            // pending edits.
                                            oDrTaskRow.AcceptChanges(); oDsTasks.AcceptChanges();
                                        }
                                    }
                                    else
                                    {
                                        SetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), docDs.Tables[0].Rows[0]["APR_REQ_CODE"].ToString(), ref this.sUICErr);
                                        sOldAppReqCode = docDs.Tables[0].Rows[0]["APR_REQ_CODE"].ToString(); ;
                                    }
                                    // An unparsable STATUS sets iTaskStatus to 0. The field is
                                    // updated before TaskStatusCaption is called for the caption.
                                    int.TryParse(docDs.Tables[0].Rows[0]["STATUS"].ToString(), out iTaskStatus);
                                    SetValue("STATUS", UICustomizationDSColumns.KEY_FIELD.ToString(), iTaskStatus, ref this.sUICErr);
                                    SetValue("STATUS", UICustomizationDSColumns.VALUE.ToString(), TaskStatusCaption(), ref this.sUICErr);

                                    SetValue("PLAN_STATUS", UICustomizationDSColumns.KEY_FIELD.ToString(), docDs.Tables[0].Rows[0]["PLAN_STATUS"].ToString(), ref this.sUICErr);

                                    // The comparison is between strings. decimal.Parse keeps the
                                    // scale, so a stored "50.00" prints as "50.00" and counts as
                                    // different from a shown "50", which triggers the task-service
                                    // check.
                                    if (docDs.Tables[0].Rows[0]["PERCENT_COMPLETED"].ToString() != "")
                                    {
                                        if (GetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), ref sError) != decimal.Parse(docDs.Tables[0].Rows[0]["PERCENT_COMPLETED"].ToString()).ToString())
                                        {
                                            List<NucleusEnum.Task.TaskProperties> requestedProperties = new List<NucleusEnum.Task.TaskProperties>();
                                            string error = string.Empty;

                                            // The task service is queried only for a saved task
                                            // (iTask_ID > 0); its TASK_DETAILS STATUS decides
                                            // bStatus, and a failed query throws into the block's
                                            // logging catch.
                                            if (iTask_ID > 0)
                                            {
                                                if (this.oNucleus_Task == null)
                                                    oNucleus_Task = new cWorkBreakdownStructure(ref this.oTools);
                                                requestedProperties.Add(NucleusEnum.Task.TaskProperties.TaskStatus);
                                                requestedProperties.Add(NucleusEnum.Task.TaskProperties.strSchStart);

                                                if (this.oNucleus_Task.GetTaskDetails(this.iTask_ID, iTaskRevNo, requestedProperties, ref oDsTaskDetails_Nucleus, ref error) != NucleusEnum.ReturnCode_Nucleus.SUCCESS)
                                                {
                                                    throw new System.Exception(error);
                                                }

                                                Int32.TryParse(oDsTaskDetails_Nucleus.Tables["TASK_DETAILS"].Rows[0]["STATUS"].ToString(), out iNucleusTaskStatus);

                                                if (iNucleusTaskStatus != (int)NucleusEnum.Tasks.COMPLETED)
                                                {
                                                    bStatus = false;
                                                }
                                                // oDsRules is cleared first, so GetRuleSet(true)
                                                // rebuilds the rules instead of reusing the loaded
                                                // ones.
                                                this.oDsRules = null;
                                                GetRuleSet(true);
                                            }
                                        }

                                        // The parsed value is written even when it matched, which
                                        // normalizes the shown text to the stored scale.
                                        SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(),
                                    decimal.Parse(docDs.Tables[0].Rows[0]["PERCENT_COMPLETED"].ToString()), ref this.sUICErr);
                                    }

                                    // An unparsable DOC_GENO_KEY gives 0 and skips this step. A
                                    // positive key that differs from the shown genealogy key loads
                                    // the genealogy details, and the table they fill is discarded.
                                    int.TryParse(docDs.Tables[0].Rows[0]["DOC_GENO_KEY"].ToString(), out iGenealogyId);
                                    if (iGenealogyId > 0 && GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr) != null &&
                                        !GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString().Trim().Equals(iGenealogyId.ToString().Trim()))
                                    {
                                        System.Data.DataTable dtGenealogy = new DataTable();
                                        ShowGenealogyDetails(ref dtGenealogy, iGenealogyId, Enumerators.Objects.DOCUMENT, ref sError);
                                        dtGenealogy = null;
                                    }

                                    //Automatic updation of percentage completed
                                    if ((GetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), ref sError) == "100") &&
                                        (iTaskPercent != 100) && bStatus)
                                    {
                                        this.iTaskCompleted = 1;
                                        this.iTaskStatus = (int)NucleusEnum.Tasks.COMPLETED;
                                        if (oDrTaskRow != null)
                                        {
                                            oDrTaskRow["STATUS"] = (int)NucleusEnum.Tasks.COMPLETED;
                                            oDrTaskRow["PERCENT_COMPLETED"] = 100;
                                            oDrTaskRow.AcceptChanges();
                                            SetValue("STATUS", UICustomizationDSColumns.KEY_FIELD.ToString(), this.iTaskStatus, ref this.sUICErr);
                                            SetValue("STATUS", UICustomizationDSColumns.VALUE.ToString(), TaskStatusCaption(), ref this.sUICErr);
                                        }
                                        // DisableButtons runs even when oDrTaskRow is null and the
                                        // row update above is skipped.
                                        DisableButtons();
                                    }

                                    //get rev_req_internal and int_status_code
                                    if (docDs.Tables[0].Rows[0]["INT_STATUS_CODE"].ToString().Length > 0)
                                    {
                                        SetValue("INT_STATUS_CODE", UICustomizationDSColumns.KEY_FIELD.ToString(), docDs.Tables[0].Rows[0]["INT_STATUS_CODE"].ToString(), ref sUICErr);
                                        SetValue("INT_STATUS_CODE", UICustomizationDSColumns.VALUE.ToString(), docDs.Tables[0].Rows[0]["INT_STATUS_CODE"].ToString(), ref sUICErr);
                                        if (docDs.Tables[0].Rows[0]["REV_REQ_INTERNAL"].ToString().Length > 0)
                                        {
                                            SetValue("REV_REQ_INTERNAL", UICustomizationDSColumns.KEY_FIELD.ToString(), docDs.Tables[0].Rows[0]["REV_REQ_INTERNAL"].ToString(), ref sUICErr);
                                            if (docDs.Tables[0].Rows[0]["REV_REQ_INTERNAL"].ToString().Equals("0"))
                                                SetValue("REV_REQ_INTERNAL", UICustomizationDSColumns.VALUE.ToString(), "No", ref sUICErr);
                                            else
                                                SetValue("REV_REQ_INTERNAL", UICustomizationDSColumns.VALUE.ToString(), "Yes", ref sUICErr);
                                        }
                                        oDrTaskRow["INT_STATUS_CODE"] = GetValue("INT_STATUS_CODE", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                                        oDrTaskRow["REV_REQ_INTERNAL"] = GetValue("REV_REQ_INTERNAL", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr);

                                        oDrTaskRow.AcceptChanges(); oDsTasks.AcceptChanges();
                                    }

                                }
                            }
                            docDs = null;
                            sQuery = null;
                        }
                        catch (Exception e)
                        {
                            try
                            {
                                // The logging call has its own try, so a logging failure cannot
                                // escape the refresh block.
                                oTools.ErrorLog(e.ToString(), e.Message, "TaskDetails", this.Name, "WorkBreakeDown");
                            }
                            catch { }
                        }

                        //To get the checked-out user of the current document
                        DataSet dsdocDetails = new DataSet();
                        // If the details cannot be read, the document grid is redrawn and the
                        // method returns early, skipping the percentage and date update at the
                        // end.
                        iReturn = oDocumentTools.Get_DocumentDetails(iDocID, ref dsdocDetails, ref sError);
                        if (iReturn != 1)
                        {
                            Display_Documents();
                            return;
                        }

                        // The checked-out user is copied into the grid row and accepted, so the
                        // redraw shows it without marking the row as edited.
                        if (drRow != null && dsdocDetails.Tables[0].Rows.Count > 0)
                            drRow["COUT_BY"] = dsdocDetails.Tables[0].Rows[0]["COUT_BY"];
                        drRow.AcceptChanges();
                        Display_Documents();
                    }
                    else if (Convert.ToInt32(drRow["OBJECT_TYPE"].ToString()) == (int)Shared.Enumerators.WorkBreakdown.ObjectType.PART)
                    {
                        // Part details open only when all three hold: the ID is positive, OBJ_NO
                        // is non-empty, and oTools.IntegratePart is 1. Otherwise nothing is shown.
                        int piPartId = Convert.ToInt32(drRow["OBJECT_ID"].ToString());
                        string sPartNo = drRow["OBJ_NO"].ToString();
                        if (piPartId > 0 && sPartNo.Length > 0 && oTools.IntegratePart == 1)
                        {
                            OpenPartDetails(piPartId, sPartNo);
                            this.Display_Documents();
                        }

                    }
                    else if (Convert.ToInt32(drRow["OBJECT_TYPE"].ToString()) == (int)NucleusEnum.Objects.BOM)
                    {
                        int piBOMID = Convert.ToInt32(drRow["OBJECT_ID"].ToString());
                        string sBOMNo = drRow["OBJ_NO"].ToString();
                        // BOM details follow the same rule, gated by oTools.IntegrateBOM.
                        if (piBOMID > 0 && sBOMNo.Length > 0 && oTools.IntegrateBOM == 1)
                        {
                            oTools.oIShowObj.ViewBOMDetails(piBOMID, sBOMNo);
                            this.Display_Documents();
                        }
                    }
                    else if (Convert.ToInt32(drRow["OBJECT_TYPE"].ToString()) == (int)Shared.Enumerators.WorkBreakdown.ObjectType.TASK)
                    {
                        int iTaskId = Convert.ToInt32(drRow["OBJECT_ID"].ToString());
                        int iTaskRevNo = -1;
                        // TryParse overwrites the -1 initializer, so an unparsable INT_REV_NO
                        // yields revision 0.
                        Int32.TryParse(drRow["INT_REV_NO"].ToString(), out iTaskRevNo);
                        string sObjectName = drRow["ORDER_NO"].ToString();
                        string sObjectDesc = string.Empty;
                        // ORDER_DESC is optional in the row's table, but ORDER_ID must be present
                        // and numeric, or Convert.ToInt32 throws into the catch.
                        if (drRow.Table.Columns.Contains("ORDER_DESC"))
                            sObjectDesc = drRow["ORDER_DESC"].ToString();
                        int iObject_Id = Convert.ToInt32(drRow["ORDER_ID"].ToString());

                        ShowTaskDetails(iTaskId, iTaskRevNo, sObjectName, sObjectDesc, iObject_Id);
                    }
                }
                else if (eDocumentsType == Shared.Enumerators.WorkBreakdown.ObjectType.KNOWLEDGE)
                {
                    // Knowledge rows come from gvOldView and carry their revision in REVISION_NO
                    // rather than INT_REV_NO; only DOCUMENT-type rows are handled.
                    if (oSelRow == null)
                    {
                        if (gvOldView.RowCount == 0 || gvOldView.SelectedRowsCount == 0)
                            return;

                        drRow = gvOldView.GetDataRow(gvOldView.GetSelectedRows()[0]);
                    }
                    else
                        drRow = oSelRow;

                    if (Convert.ToInt32(drRow["OBJECT_TYPE"].ToString()) == (int)Enumerators.WorkBreakdown.ObjectType.DOCUMENT)
                    {
                        iDocID = Convert.ToInt32(drRow["IDOC_ID"].ToString());
                        docRevisionNumber = Convert.ToInt32(drRow["REVISION_NO"].ToString());
                        if (iDocID == 0)
                            return;

                        Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
                        Utilities.DocumentTools objDocumentTools = new Utilities.DocumentTools(ref oTools);
                        //To check whether it is the latest revision of the document.
                        iReturn = objDocumentTools.IsLatest(iDocID, docRevisionNumber, ref isLatest, ref sError);
                        if (iReturn != 1)
                            throw new Exception(sError);

                        if (!isLatest)
                        {
                            string sMessage = WMsg.MsgManager.GetMessage("M_16949");
                            DialogResult iResult;
                            iResult = MessageBox.Show(sMessage, this.oTools.ApplicationName,
                                                       MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                            if (iResult == System.Windows.Forms.DialogResult.No)
                                return;
                        }

                        //If it is Workflow-enabled, workflow popup will be shown
                        if (iRouteEnabled == 1)
                            iReturn = oDocumentTools.Show(iDocID, oDsWorkflow, true, ref sError);
                        else
                            iReturn = oDocumentTools.Show(iDocID, ref sError);

                        if (iReturn != 1)
                            throw new Exception(sError);

                        DataSet dsdocDetails = new DataSet();
                        iReturn = oDocumentTools.Get_DocumentDetails(iDocID, ref dsdocDetails, ref sError);
                        if (iReturn != 1)
                            throw new Exception(sError);
                        if (drRow != null && dsdocDetails.Tables[0].Rows.Count > 0)
                            drRow["COUT_BY"] = dsdocDetails.Tables[0].Rows[0]["COUT_BY"];
                        drRow.AcceptChanges();

                    }
                }
                else if (eDocumentsType == Shared.Enumerators.WorkBreakdown.ObjectType.CORRESPONDENCE)
                {
                    if (oSelRow == null)
                    {
                        if (gvCorrespondence.RowCount == 0 || gvCorrespondence.SelectedRowsCount == 0)
                            return;
                        drRow = gvCorrespondence.GetDataRow(gvCorrespondence.GetSelectedRows()[0]);
                    }
                    else
                        drRow = oSelRow;

                    // Correspondence rows are opened as documents with no OBJECT_TYPE check.
                    iDocID = Convert.ToInt32(drRow["IDOC_ID"].ToString());
                    docRevisionNumber = Convert.ToInt32(drRow["INT_REV_NO"].ToString());
                    if (iDocID == 0)
                        return;


                    Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
                    Utilities.DocumentTools objDocumentTools = new Utilities.DocumentTools(ref oTools);
                    //To check whether it is the latest revision of the document.
                    iReturn = objDocumentTools.IsLatest(iDocID, docRevisionNumber, ref isLatest, ref sError);
                    if (iReturn != 1)
                        throw new Exception(sError);

                    if (!isLatest)
                    {
                        string sMessage = WMsg.MsgManager.GetMessage("M_16949");
                        DialogResult iResult;
                        iResult = MessageBox.Show(sMessage, this.oTools.ApplicationName,
                                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        if (iResult == System.Windows.Forms.DialogResult.No)
                            return;
                    }

                    // With routing enabled, workspace data is fetched only when GetWorkFlowDetails
                    // reports a workflow for this document ID, passed as a string list. A fetch
                    // result below 1 throws. Workspace data with at least one row selects the
                    // workflow Show; otherwise the plain Show is used.
                    if (iRouteEnabled == 1)
                    {
                        Workflow.cWorkFlow oWorkflow = new cWorkFlow(ref oTools);
                        bool bIsWorkspaceExists = false;
                        List<string> Documents_Docno = new List<string>();
                        Documents_Docno.Add(Convert.ToString(iDocID));
                        DataSet dsDocumentWorkspaceDetails = new DataSet();
                        if (oWorkflow.GetWorkFlowDetails("DOC", ref Documents_Docno, ref bIsWorkspaceExists, ref sError) > 0) //it has workflow
                        {
                            //Getting workflow data like 'WorkSpaceOwner, WorkspaceRules, WorkspaceRoles'
                            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
                            if (oDocTools.GetDocumentWorkspaceData(iDocID, ref dsDocumentWorkspaceDetails, ref sError) < 1)
                            {
                                throw new Exception(sError);
                            }
                        }
                        if (dsDocumentWorkspaceDetails != null && dsDocumentWorkspaceDetails.Tables.Count > 0 && dsDocumentWorkspaceDetails.Tables[0].Rows.Count > 0)
                            iReturn = oDocumentTools.Show(iDocID, dsDocumentWorkspaceDetails, true, ref sError);
                        else
                            iReturn = oDocumentTools.Show(iDocID, ref sError);
                    }
                    else
                    {
                        iReturn = oDocumentTools.Show(iDocID, ref sError);
                    }

                    if (iReturn != 1)
                        throw new Exception(sError);

                    DataSet dsdocDetails = new DataSet();
                    iReturn = oDocumentTools.Get_DocumentDetails(iDocID, ref dsdocDetails, ref sError);
                    if (iReturn != 1)
                        throw new Exception(sError);
                    if (dsdocDetails != null && dsdocDetails.Tables.Count > 0 && dsdocDetails.Tables[0].Rows.Count > 0)
                    {
                        if (drRow != null)
                            drRow["COUT_BY"] = dsdocDetails.Tables[0].Rows[0]["COUT_BY"];
                        drRow.AcceptChanges();
                    }
                    else
                    {
                        // This will remove the records which refer to the docments which are not exists in the database
                        if (oDsCorrespondence != null && oDsCorrespondence.Tables.Count > 0 && oDsCorrespondence.Tables[0].Rows.Count > 0)
                        {
                            // The removed row is the same DataRow instance taken from the grid, so
                            // Rows.Remove drops it from oDsCorrespondence before the redraw below.
                            oDsCorrespondence.Tables[0].Rows.Remove(drRow);
                            oDsCorrespondence.Tables[0].AcceptChanges();
                        }
                    }
                    // The correspondence grid is redrawn whether the row was updated or removed.
                    this.Display_Correspondence();
                }

                // iTaskPercent keeps the shown percentage for the next call's auto-completion
                // check; an unparsable value sets it to 0.
                decimal.TryParse(GetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), ref sError), out iTaskPercent);
                UpdateDatesAfterRevise();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                this.oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        private void ShowPartDetails(int iPartId)
        {
            // The part details window is modal, so the call returns only after the user closes it.
            PartMaster.frmPartDetails dPartDetails = new PartMaster.frmPartDetails(iPartId, ref this.oTools);
            dPartDetails.ShowDialog();
        }

        private void ShowTaskDetails(int viTaskId, int viTaskRevNo, string sObjectName, string sObjectDesc, int iObject_Id)
        {
            try
            {
                // A child task window opens only when this form's own iTask_ID is positive.
                if (iTask_ID > 0)
                {
                    string sError = string.Empty;
                    frmTaskDetails frmTaskViewer = new frmTaskDetails(ref oTools);
                    frmTaskViewer.iTask_ID = viTaskId;
                    frmTaskViewer.iTaskRevNo = viTaskRevNo;
                    frmTaskViewer.sOrderDescs = sOrderDesc;
                    frmTaskViewer.sOrderName = sObjectDesc;
                    frmTaskViewer.iObjectId = iObject_Id;
                    frmTaskViewer.bCalledFromTask = true;


                    // A failed load with a message is thrown; a failed load with an empty sError
                    // still shows the window.
                    if (frmTaskViewer.Get_TaskDetails(ref sError) != 1 && sError.Length > 0)
                        throw new Exception(sError);
                    // This form's TASK_DETAILS table is handed to the child as its on-load data,
                    // but only if that table exists and has rows.
                    if (oDsTaskDetails_Nucleus.Tables != null && oDsTaskDetails_Nucleus.Tables.Contains("TASK_DETAILS")
                            && oDsTaskDetails_Nucleus.Tables["TASK_DETAILS"].Rows.Count > 0)
                    {
                        frmTaskViewer.ODtNucleusTasks_OnLoad = oDsTaskDetails_Nucleus.Tables["TASK_DETAILS"];
                        frmTaskViewer.ODtNucleusTasks_OnLoad.AcceptChanges();
                    }

                    frmTaskViewer.eOperationMode = frmTaskDetails.OperationMode.View;
                    frmTaskViewer.StartPosition = FormStartPosition.CenterScreen;
                    frmTaskViewer.WindowState = FormWindowState.Normal;

                    // Forms shown with ShowDialog are not disposed when closed, so the child is
                    // disposed explicitly after the dialog returns.
                    frmTaskViewer.ShowDialog();
                    frmTaskViewer.Dispose();

                }

            }
            catch (Exception Exp)
            {
                // Failures here are only written to the error log; the user sees no message.
                try
                {
                    oTools.ErrorLog(Exp.ToString(), Exp.Message, "ShowTaskDetails", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        #endregion
    }

}
