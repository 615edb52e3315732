/*
 * Checks documents and correspondence items in and out, replaces a document's file, and opens
 * single or bulk detail editing for the task form's related-item and correspondence grids. Each
 * action reads the selected rows from a DevExpress grid view. It then calls Document.DocumentTools
 * for one item, or a modal multi-document dialog for several. Afterwards it writes the returned
 * checked-out-by user, icon or IN_OUT flag back into the bound rows. Document rows live in
 * oDsObjects, and AcceptChanges follows each edit so the grid shows the new values without leaving
 * pending row changes. Check-out, check-in and detail editing set a status message and wait cursor
 * on entry and reset both in their finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Shared;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Layout;
using WMsg;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        #region Document CheckOut - Checkin - Replace

        /// <summary>
        /// Checks out the selected document or correspondence item. With one selected row, it calls
        /// DocumentTools.Checkout and then re-reads the row's COUT_BY from the database. With
        /// several document rows, it sends all of them except PDF and Link items to the
        /// frmMultipleCheckOut dialog. Every exit, including the early returns, passes through the
        /// finally block, so the status message and cursor are reset each time. Any thrown error is
        /// shown in a message box and not propagated.
        /// </summary>
        private void DocumentCheckOut(Enumerators.WorkBreakdown.ObjectType eDocumentsType)
        {
            int iRes = -1;
            int iIDocID = 1;
            string sMsg = "";
            // Set to 1 only on the correspondence path. Later steps use it to choose the
            // single-item rule, the columns to update (IN_OUT versus FILE_ICONS) and which grid to
            // refresh.
            int iIsCorr = -1;
            System.Data.DataSet oCheckOut = new System.Data.DataSet();
            System.Data.DataRow oRow = null;
            Document.DocumentTools oDocTools;
            int iRowCnt = -1;
            // Collects the IDOC_ID values passed to the multi-checkout dialog. A row is added only
            // when it is neither PDF nor Link and its IDOC_ID is positive.
            System.Collections.Generic.List<int> oIDocList = new System.Collections.Generic.List<int>();
            // Becomes true when any selected row is a PDF or Link, which this method refuses to
            // check out.
            bool bShowMsg = false;
            int iType = -1;
            try
            {
                // Shows the M_16800 status message for the whole call; the oTools.Msg() call in
                // finally pairs with it on every exit.
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16800"));
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
                oDocTools = new Document.DocumentTools(ref oTools);
                // Only these two object types read a selection from a grid. For any other type
                // iRowCnt stays -1, which sends control to the single-item branch below.
                if (eDocumentsType == Enumerators.WorkBreakdown.ObjectType.Correspondence || eDocumentsType == Enumerators.WorkBreakdown.ObjectType.DoorDocument)
                {
                    if (eDocumentsType == Enumerators.WorkBreakdown.ObjectType.Correspondence)
                    {
                        iIsCorr = 1;
                        oGridView = gdcCorrespondence.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                        // Correspondence also needs a focused data row; a negative focused handle
                        // ends the call without a message.
                        int iRowHandle = gvCorrespondence.FocusedRowHandle;
                        if (iRowHandle < 0)
                        {
                            return;
                        }
                    }
                    if (eDocumentsType == Enumerators.WorkBreakdown.ObjectType.DoorDocument)
                    {
                        oGridView = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    }
                    // Nothing to act on when the view is empty or has no selection; returning here
                    // still resets status and cursor through finally.
                    if (oGridView.RowCount == 0 || oGridView.SelectedRowsCount == 0)
                    {
                        return;
                    }
                    // The first selected row drives both the single-item path and the
                    // correspondence checks. GetSelectedRows returns row handles, which GetDataRow
                    // maps to the bound DataRow.
                    oRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                    if (iIsCorr == 1)
                    {
                        // A correspondence item already marked OUT is refused. If COUT_BY names a
                        // user, the message says who holds it; otherwise it asks for a check-in
                        // first.
                        if (oRow["IN_OUT"].ToString() == "OUT")
                        {
                            if (oRow["COUT_BY"].ToString() != "")
                            {
                                System.Windows.Forms.MessageBox.Show("Selected document is currently Checked by " + oRow["COUT_BY"].ToString() + ". ", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                return;
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("Selected document is currently Checked out. Please Check in the file and try again.", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                    }
                    // Empty selections returned above, so iRowCnt is at least 1 here. A value of 1
                    // takes the single-item path, and anything larger takes the bulk path.
                    iRowCnt = oGridView.GetSelectedRows().Length;
                }


                if (iRowCnt > 1)
                {
                    // Correspondence is handled one item at a time, so a multi-selection is
                    // refused before any dialog opens.
                    if (iIsCorr == 1)
                    {
                        System.Windows.Forms.MessageBox.Show("Please select a single document and try again", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return;
                    }
                    System.Data.DataRow[] oSelRow = new System.Data.DataRow[iRowCnt];
                    int iRow_handle = -1;
                    for (int iCnt = 0; iCnt < iRowCnt; iCnt++)
                    {
                        iType = -1;
                        oSelRow[iCnt] = oGridView.GetDataRow(iCnt);
                        // Each selected row's handle is passed through a string into iRow_handle.
                        // Only non-negative handles, which address data rows, are examined, so
                        // non-data rows in the selection are ignored.
                        int.TryParse(oGridView.GetRowHandle(oGridView.GetSelectedRows()[iCnt]).ToString(), out iRow_handle);
                        if (iRow_handle >= 0)
                        {
                            // OBJECT_TYPE goes through TryParse, so blank or non-numeric text
                            // gives 0 and the row is not treated as PDF or Link. Such a row is
                            // added when its IDOC_ID is positive.
                            int.TryParse(oGridView.GetDataRow(oGridView.GetSelectedRows()[iCnt])["OBJECT_TYPE"].ToString(), out iType);
                            if (iType > 0 && (iType == (int)Shared.Enumerators.Objects.PDF || iType == (int)Shared.Enumerators.Objects.Link))
                            {
                                bShowMsg = true;
                            }
                            else if (Convert.ToInt32(oGridView.GetDataRow(oGridView.GetSelectedRows()[iCnt])["IDOC_ID"].ToString()) > 0)
                                oIDocList.Add(Convert.ToInt32(oGridView.GetDataRow(oGridView.GetSelectedRows()[iCnt])["IDOC_ID"].ToString()));
                        }
                    }
                    // Decides what happens when some rows were excluded. If checkable IDs remain,
                    // the user may continue with just those, and No aborts; if none remain, the
                    // call stops with a notice. Example: selecting one PDF plus files with IDOC_ID
                    // 12 and 15 gives oIDocList {12, 15} and a Yes/No prompt.
                    if (bShowMsg)
                    {
                        if (oIDocList.Count > 0)
                        {
                            if (System.Windows.Forms.MessageBox.Show("Some of the selected item(s) cannot be checked out. Do you want to proceed?", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.No)
                            {
                                bShowMsg = false;
                                return;
                            }
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Selected item(s) cannot be checked out.", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            return;
                        }
                        bShowMsg = false;
                    }
                    // The dialog performs the check-outs. The first table of the DataSet it
                    // returns is then read for IDOC_ID and COUT_BY.
                    MultipleCheckOut(ref oIDocList, ref oCheckOut);
                    if (oCheckOut != null && oCheckOut.Tables.Count > 0 && oCheckOut.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow oRw in oCheckOut.Tables[0].Rows)
                        {
                            // Only rows that came back with a checked-out-by user are reflected
                            // locally. Each one is found in oDsObjects by IDOC_ID and given the
                            // checkout icon; the lookup uses the first match and expects one to
                            // exist.
                            if (!oRw["COUT_BY"].ToString().Equals(string.Empty))
                            {
                                System.Data.DataRow[] oResRow = this.oDsObjects.Tables[0].Select("IDOC_ID=" + Convert.ToInt32(oRw["IDOC_ID"]));
                                oResRow[0]["COUT_BY"] = oRw["COUT_BY"].ToString();
                                oResRow[0]["FILE_ICONS"] = ".CHECKOUTICON";
                                this.oDsObjects.AcceptChanges();
                            }
                        }
                        // BeginUpdate/EndUpdate makes the grid repaint once after the edits.
                        // Display_Documents then rebuilds the document view from the updated data.
                        gdcDoc.BeginUpdate();
                        this.oDsObjects.AcceptChanges();
                        gdcDoc.EndUpdate();
                        Display_Documents();
                    }
                }
                else
                {
                    // For a single non-correspondence item, PDF and Link types are refused before
                    // any server call.
                    if (iIsCorr != 1)
                    {
                        iType = -1;
                        int.TryParse(oRow["OBJECT_TYPE"].ToString(), out iType);
                        if (iType > 0 && (iType == (int)Shared.Enumerators.Objects.PDF || iType == (int)Shared.Enumerators.Objects.Link))
                        {
                            System.Windows.Forms.MessageBox.Show("Selected item cannot be checked out.", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    // IDOC_ID is converted from text, so a blank value throws FormatException and
                    // ends up in the catch block. An IDOC_ID of 0 is rejected with the M_16950
                    // message.
                    iIDocID = Convert.ToInt32(oRow["IDOC_ID"].ToString());
                    if (iIDocID == 0)
                        throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16950"), 2100283, true));
                    // Checkout reports failure through its return code and sMsg. A non-success
                    // code is turned into an exception carrying sMsg, so the user sees the tool's
                    // own error text.
                    iRes = oDocTools.Checkout(iIDocID, ref oCheckOut, ref sMsg);

                    if (iRes != (int)Shared.Enumerators.ResultCode.Success)
                        throw new Exception(sMsg);

                    else
                    {
                        int iDocId = -1;
                        string[] sSql = new string[1];
                        System.Data.DataSet oDsErrorLog = new System.Data.DataSet();
                        // After a successful check-out, COUT_BY is re-read from DOC_INFO joined to
                        // FILE_INDEX rather than taken from oCheckOut. iIDocID is an int, so it is
                        // concatenated into the query as digits.
                        sSql[0] = "*,SELECT COUT_BY FROM DOC_INFO INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID  WHERE IDOC_ID=" + iIDocID;
                        iRes = oTools.GetData(oTools.Native, sSql, ref oDsErrorLog, ref sMsg);
                        // The grid row is updated only when the query returns a row. Otherwise the
                        // server-side check-out stands, but the grid keeps its old values until
                        // the next reload.
                        if (oDsErrorLog != null && oDsErrorLog.Tables.Count > 0 && oDsErrorLog.Tables[0].Rows.Count > 0)
                        {
                            if (iIsCorr != 1)
                            {
                                // The document grid gets the checked-out user and the
                                // .CHECKOUTICON marker. AcceptChanges on the row and on oDsObjects
                                // records the edits as original values, so they are not left as
                                // pending changes.
                                gdcDoc.BeginUpdate();
                                oRow["COUT_BY"] = oDsErrorLog.Tables[0].Rows[0]["COUT_BY"].ToString();
                                oRow["FILE_ICONS"] = ".CHECKOUTICON";
                                oRow.AcceptChanges();
                                this.oDsObjects.AcceptChanges();
                                gdcDoc.EndUpdate();
                                System.Threading.Thread.Sleep(300);
                                Display_Documents();
                            }
                            else
                            {
                                gdcCorrespondence.BeginUpdate();
                                oRow["COUT_BY"] = oDsErrorLog.Tables[0].Rows[0]["COUT_BY"].ToString();
                                // IN_OUT becomes OUT only when the returned COUT_BY is non-blank.
                                // A blank user leaves the flag as it was.
                                if (oDsErrorLog.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().Length > 0)
                                {
                                    oRow["IN_OUT"] = "OUT";
                                }
                                oRow.AcceptChanges();
                                if (this.oDsObjects != null)
                                    this.oDsObjects.AcceptChanges();
                                gdcCorrespondence.EndUpdate();
                                Display_Correspondence();
                            }
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                // Any exception ends here as a warning box and nothing is rethrown. This includes
                // errors from DocumentTools and from converting row values.
                System.Windows.Forms.MessageBox.Show(oEx.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            finally
            {
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Opens editing for the selected documents. A single row goes to ObjectDetails for the
        /// active tab. Several rows open the modal frmBulkDocumentUpdate with their IDs, and the
        /// active tab is refreshed afterwards. On the related-item tab, that refresh also reloads
        /// this task's WBS_DETAILS row and pushes document numbers, approval code, percent complete
        /// and genealogy back into the form, so the form shows current database values after the
        /// bulk edit.
        /// </summary>
        private void UpdateDocumentDetails(Enumerators.WorkBreakdown.ObjectType eDocumentsType, System.Data.DataTable oDtSelectedDocs)
        {
            int iRes = -1;
            int iIDocID = 1;
            string sMsg = "";
            System.Data.DataSet oUpdate = new System.Data.DataSet();
            System.Data.DataRow oRow = null;
            Document.DocumentTools oDocTools;
            int iRowCnt = -1;
            System.Collections.Generic.List<int> oIDocList = new System.Collections.Generic.List<int>();
            DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
            try
            {
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16800"));
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                int iObjID = 0;
                // An empty selection ends the call before anything is shown; finally still resets
                // status and cursor.
                if (oDtSelectedDocs.Rows.Count == 0)
                {
                    return;
                }
                if (oDtSelectedDocs.Rows.Count > 1)
                {
                    for (int iCnt = 0; iCnt < oDtSelectedDocs.Rows.Count; iCnt++)
                    {
                        // Each ID comes from OBJECT_ID when that column exists, otherwise from
                        // IDOC_ID. A table with neither column ends the call without opening the
                        // dialog.
                        if (oDtSelectedDocs.Columns.Contains("OBJECT_ID"))
                            iObjID = oTools.ConvertToInt(oDtSelectedDocs.Rows[iCnt]["OBJECT_ID"].ToString());
                        else if (oDtSelectedDocs.Columns.Contains("IDOC_ID"))
                            iObjID = oTools.ConvertToInt(oDtSelectedDocs.Rows[iCnt]["IDOC_ID"].ToString());
                        else
                            return;
                        oIDocList.Add(iObjID);
                    }
                    // The loop either adds one ID per row or returns, so the list has at least two
                    // entries here.
                    if (oIDocList.Count > 0)
                    {
                        string sMessage = string.Empty;
                        bool bFlag = false;

                        Document.frmBulkDocumentUpdate frmBulk = new Document.frmBulkDocumentUpdate(ref oTools);
                        if (frmBulk == null)
                        {
                            frmBulk = new Document.frmBulkDocumentUpdate(ref oTools);
                        }
                        else if (frmBulk.IsDisposed)
                        {
                            frmBulk = new Document.frmBulkDocumentUpdate(ref oTools);
                        }
                        // The form receives the ID list, is shown modally and is disposed as soon
                        // as ShowDialog returns. The refresh below reads fresh data from the
                        // database, not anything from the form.
                        frmBulk.DocIDList = oIDocList;
                        frmBulk.WindowState = FormWindowState.Normal;
                        frmBulk.StartPosition = FormStartPosition.CenterScreen;
                        frmBulk.MaximizeBox = false;
                        frmBulk.MinimizeBox = false;
                        frmBulk.ShowDialog();
                        frmBulk.Dispose();
                        frmBulk = null;

                        // Only the selected tab is refreshed. With any other tab active, the bulk
                        // edit shows up only when that view next loads.
                        if (xtcTaskProperties.SelectedTabPage == xtpCorrespondence)
                        {
                            Display_Correspondence();
                        }
                        else if (xtcTaskProperties.SelectedTabPage == xtpRelatedItem)
                        {
                            Display_Documents();
                            try
                            {
                                // Reloads the task's own document fields from WBS_DETAILS,
                                // selected by iTask_ID. The result is applied only when the query
                                // succeeds and returns at least one row, and only the first row is
                                // used.
                                string[] sSql = new string[1];
                                int iGenKey = 0;
                                System.Data.DataSet oResultSet = new System.Data.DataSet();
                                System.Data.DataSet oAprReqDs = new System.Data.DataSet();
                                sSql[0] = "*,SELECT CLIENT_DOC_NO,VENDOR_DOC_NO,DOC_NO,SHEET_NO,STATUS,PERCENT_COMPLETED,DOC_GENO_KEY, APR_REQ_CODE FROM WBS_DETAILS WHERE TASK_ID=" + iTask_ID;
                                iRes = oTools.GetData(oTools.Native, sSql, ref oResultSet, ref sMsg);
                                if (iRes == (int)Shared.Enumerators.ResultCode.Success)
                                {
                                    if (oResultSet != null && oResultSet.Tables.Count > 0 && oResultSet.Tables[0].Rows.Count > 0)
                                    {
                                        // Client, main and vendor document numbers are written
                                        // into the UI customization fields. Each is also copied
                                        // into sOldClientDocNumber, sOldDocNumber or
                                        // sOldVendorDocNumber.
                                        SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), oResultSet.Tables[0].Rows[0]["CLIENT_DOC_NO"].ToString(), ref sUICErr);
                                        sOldClientDocNumber = oResultSet.Tables[0].Rows[0]["CLIENT_DOC_NO"].ToString();
                                        SetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), oResultSet.Tables[0].Rows[0]["DOC_NO"].ToString(), ref sUICErr);
                                        sOldDocNumber = oResultSet.Tables[0].Rows[0]["DOC_NO"].ToString();
                                        // SHEET_NO is written only when it is neither DBNull nor
                                        // blank, so an empty database value leaves the form's
                                        // current sheet number in place.
                                        if (oResultSet.Tables[0].Rows[0]["SHEET_NO"] != System.DBNull.Value && oResultSet.Tables[0].Rows[0]["SHEET_NO"].ToString().Trim().Length > 0)
                                        {
                                            SetValue("SHEET_NO", UICustomizationDSColumns.VALUE.ToString(), oResultSet.Tables[0].Rows[0]["SHEET_NO"].ToString(), ref sUICErr);
                                        }
                                        SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), oResultSet.Tables[0].Rows[0]["VENDOR_DOC_NO"].ToString(), ref sUICErr);
                                        sOldVendorDocNumber = oResultSet.Tables[0].Rows[0]["VENDOR_DOC_NO"].ToString();


                                        // The approval code is compared with the form's key. If
                                        // they differ, the description is looked up and both key
                                        // and description go to the form and to oDrTaskRow. If
                                        // they match, only the key and sOldAppReqCode are set.
                                        if (!GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Trim().Equals(oResultSet.Tables[0].Rows[0]["APR_REQ_CODE"].ToString()))
                                        {
                                            // The code is embedded as an N'' literal with single
                                            // quotes doubled; for example AB'C becomes N'AB''C'.
                                            sSql[0] = "*,SELECT APR_REQ_DESC FROM DOC_APR_REQ_CODES_MSTR WHERE APR_REQ_CODE =  N'" + oResultSet.Tables[0].Rows[0]["APR_REQ_CODE"].ToString().Replace("'", "''") + "'";
                                            iRes = oTools.GetData(oTools.Native, sSql, ref oAprReqDs, ref sMsg);
                                            if (iRes == (int)Shared.Enumerators.ResultCode.Success)
                                            {
                                                SetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), oResultSet.Tables[0].Rows[0]["APR_REQ_CODE"].ToString(), ref sUICErr);
                                                sOldAppReqCode = oResultSet.Tables[0].Rows[0]["APR_REQ_CODE"].ToString();
                                                SetValue("APR_REQ_DESC", UICustomizationDSColumns.VALUE.ToString(), oAprReqDs.Tables[0].Rows[0]["APR_REQ_DESC"].ToString(), ref sUICErr);
                                                // A null or empty key is stored in the task row as
                                                // DBNull rather than as an empty string.
                                                // AcceptChanges on the row and on oDsTasks then
                                                // records the values as unchanged.
                                                oDrTaskRow["APR_REQ_CODE"] = GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) == null || GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() == "" ? (object)System.DBNull.Value : GetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr);
                                                oDrTaskRow["APR_REQ_DESC"] = GetValue("APR_REQ_DESC", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr);
                                                oDrTaskRow.AcceptChanges();
                                                oDsTasks.AcceptChanges();
                                            }
                                        }
                                        else
                                        {
                                            SetValue("APR_REQ_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), oResultSet.Tables[0].Rows[0]["APR_REQ_CODE"].ToString(), ref sUICErr);
                                            sOldAppReqCode = oResultSet.Tables[0].Rows[0]["APR_REQ_CODE"].ToString();
                                        }
                                        // PERCENT_COMPLETED is applied only when it is non-empty.
                                        // decimal.Parse throws on non-numeric text, and the
                                        // surrounding catch logs that.
                                        if (oResultSet.Tables[0].Rows[0]["PERCENT_COMPLETED"].ToString() != "")
                                            SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), decimal.Parse(oResultSet.Tables[0].Rows[0]["PERCENT_COMPLETED"].ToString()), ref sUICErr);
                                        // Genealogy is refreshed only when DOC_GENO_KEY parses to
                                        // a positive number, the form has a genealogy key, and
                                        // that key differs from the parsed number. Example: form
                                        // key 7 and database key 9 reload genealogy for 9, while
                                        // equal keys skip it.
                                        int.TryParse(oResultSet.Tables[0].Rows[0]["DOC_GENO_KEY"].ToString(), out iGenKey);
                                        if (iGenKey > 0 && GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) != null && !GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString().Trim().Equals(iGenKey.ToString().Trim()))
                                        {
                                            DataTable oDt = new DataTable();
                                            // The DataTable only serves as the ref target for
                                            // ShowGenealogyDetails and is dropped afterwards.
                                            ShowGenealogyDetails(ref oDt, iGenKey, 0, ref sMsg);
                                            oDt = null;
                                        }
                                        // When the form's percent reads 100 and iTaskPercent is
                                        // not 100, the task is marked completed in iTaskCompleted
                                        // and iTaskStatus. The task row and status field are
                                        // updated only if oDrTaskRow exists. DisableButtons runs
                                        // in either case.
                                        if (GetValue("PERCENT_COMPLETED", UICustomizationDSColumns.VALUE.ToString(), ref sMsg) == "100" && this.iTaskPercent != 100)
                                        {
                                            iTaskCompleted = 1;
                                            iTaskStatus = (int)(Enumerators.StatusType.Completed);
                                            if (oDrTaskRow != null)
                                            {
                                                oDrTaskRow["STATUS"] = (int)Enumerators.StatusType.Completed;
                                                oDrTaskRow["PERCENT_COMPLETED"] = 100;
                                                oDrTaskRow.AcceptChanges();
                                                SetValue("STATUS", UICustomizationDSColumns.KEY_FIELD.ToString(), iTaskStatus, ref sUICErr);
                                                SetValue("STATUS", UICustomizationDSColumns.VALUE.ToString(), TaskStatusCaption(), ref sUICErr);
                                            }
                                            DisableButtons();
                                        }
                                    }
                                }
                                oResultSet = null;
                                sSql = null;
                            }
                            catch (Exception ex)
                            {
                                // Refresh failures are only written through ErrorLog and never
                                // shown. A failure while logging is swallowed too, so the method
                                // still finishes without a message box.
                                try
                                {
                                    oTools.ErrorLog(ex.ToString(), ex.Message, "TaskDetails", this.Name, "WorkBreakeDown");
                                }
                                catch { }
                            }
                        }
                    }
                }
                else
                {
                    // With exactly one row, ObjectDetails opens that row for the object type
                    // matching the active tab; any other tab does nothing.
                    oRow = oDtSelectedDocs.Rows[0];
                    if (xtcTaskProperties.SelectedTabPage == xtpRelatedItem)
                    {
                        ObjectDetails(Shared.Enumerators.WorkBreakdown.ObjectType.DoorDocument, oRow);
                    }
                    else if (xtcTaskProperties.SelectedTabPage == xtpCorrespondence)
                    {
                        ObjectDetails(Shared.Enumerators.WorkBreakdown.ObjectType.Correspondence, oRow);
                    }


                }
            }
            catch (Exception oEx)
            {
                System.Windows.Forms.MessageBox.Show(oEx.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            finally
            {
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        private void RefreshDisaplyObjectsDataSet(DataSet oDsMainObject)
        {
        }
        /// <summary>
        /// Checks in the selected document or correspondence item along the same path as
        /// DocumentCheckOut. One row goes through DocumentTools.Checkin, and several document rows
        /// go through the frmMultipleCheckIn dialog. After a confirmed check-in, a document row
        /// gets COUT_BY cleared and its icon set back to its FILE_TYPE; a correspondence row gets
        /// IN_OUT set to IN. Errors are shown in a message box, and status and cursor are reset in
        /// finally.
        /// </summary>
        private void DocumentCheckIn(Enumerators.WorkBreakdown.ObjectType eDocumentsType)
        {
            int iRes = -1;
            int iIDocID = 1;
            int iFlag = -1;

            string sMsg = "";
            string sOldDocNumber = string.Empty;
            System.Data.DataSet oCheckIn = new System.Data.DataSet();
            System.Data.DataRow oRow = null;
            int iRowCnt = -1;
            System.Collections.Generic.List<int> oIDocList = new System.Collections.Generic.List<int>();
            try
            {
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16800"));
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
                if (eDocumentsType == Enumerators.WorkBreakdown.ObjectType.DoorDocument || eDocumentsType == Enumerators.WorkBreakdown.ObjectType.Correspondence)
                {
                    if (eDocumentsType == Enumerators.WorkBreakdown.ObjectType.Correspondence)
                    {
                        oGridView = gdcCorrespondence.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                        int iRowHandle = gvCorrespondence.FocusedRowHandle;
                        if (iRowHandle < 0)
                        {
                            return;
                        }
                        // iFlag marks the correspondence path for the rest of the method. It
                        // decides the single-item rule and which grid is refreshed.
                        iFlag = 1;

                    }
                    if (eDocumentsType == Enumerators.WorkBreakdown.ObjectType.DoorDocument)
                    {
                        oGridView = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    }
                    if (oGridView.RowCount == 0 || oGridView.SelectedRowsCount == 0)
                    {
                        return;
                    }
                    oRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                    // This refusal depends on the form field iCorr being 1. When it is, an item
                    // whose IN_OUT is IN is refused and the user is asked to check it out first.
                    if (iCorr == 1)
                    {
                        if (oRow["IN_OUT"].ToString() == "IN")
                        {
                            System.Windows.Forms.MessageBox.Show("\u00A0Selected document is not currently Checked out. Please Check out the document and try again.", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    iRowCnt = oGridView.GetSelectedRows().Length;
                }

                if (iRowCnt > 1)
                {
                    if (iFlag == 1)
                    {
                        System.Windows.Forms.MessageBox.Show("Please select a single document and try again", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return;
                    }
                    System.Data.DataRow[] oSelRow = new System.Data.DataRow[iRowCnt];
                    for (int iCnt = 0; iCnt < iRowCnt; iCnt++)
                    {
                        oSelRow[iCnt] = oGridView.GetDataRow(iCnt);
                        // Rows whose handle prints as -999999 are skipped, and every other
                        // selected row with a positive IDOC_ID is added. Unlike check-out, PDF and
                        // Link rows are not filtered here.
                        if (oGridView.GetRowHandle(oGridView.GetSelectedRows()[iCnt]).ToString() != "-999999")
                        {
                            if (Convert.ToInt32(oGridView.GetDataRow(oGridView.GetSelectedRows()[iCnt])["IDOC_ID"].ToString()) > 0)
                                oIDocList.Add(Convert.ToInt32(oGridView.GetDataRow(oGridView.GetSelectedRows()[iCnt])["IDOC_ID"].ToString()));
                        }
                    }
                    // The dialog gets the task ID as its access list. The first table of the
                    // DataSet it returns is read for IDOC_ID, COUT_BY and FILE_TYPE.
                    MultipleCheckIn(ref oIDocList, ref oCheckIn);
                    if (oCheckIn != null && oCheckIn.Tables.Count > 0 && oCheckIn.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow oRw in oCheckIn.Tables[0].Rows)
                        {
                            // A blank COUT_BY marks a document the dialog checked in. Its row in
                            // oDsObjects has the user cleared and the icon set to the upper-cased
                            // file type, replacing .CHECKOUTICON. Rows that still show a user are
                            // left unchanged.
                            if (oRw["COUT_BY"].ToString().Equals(string.Empty))
                            {
                                System.Data.DataRow[] oResRow = this.oDsObjects.Tables[0].Select("IDOC_ID=" + Convert.ToInt32(oRw["IDOC_ID"]));
                                oResRow[0]["COUT_BY"] = oRw["COUT_BY"].ToString();
                                oResRow[0]["FILE_ICONS"] = oRw["FILE_TYPE"].ToString().ToUpper();
                                this.oDsObjects.AcceptChanges();
                            }
                        }
                        gdcDoc.BeginUpdate();
                        this.oDsObjects.AcceptChanges();
                        gdcDoc.EndUpdate();
                        Display_Documents();
                    }
                }

                else
                {
                    // A blank IDOC_ID throws from Convert.ToInt32, and an IDOC_ID of 0 is rejected
                    // with the M_16951 message; both reach the catch block.
                    iIDocID = Convert.ToInt32(oRow["IDOC_ID"].ToString());
                    if (iIDocID == 0)
                        throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_16951"), 2100285, true));

                    Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
                    iRes = oDocTools.Checkin(iIDocID,  ref oCheckIn, ref sMsg);
                    // An error is raised only when the result is not success and sMsg has text. A
                    // failure with an empty message continues into the update branch.
                    if (iRes != (int)Shared.Enumerators.ResultCode.Success && sMsg != "")
                        throw new Exception(sMsg);

                    else
                    {
                        // The grid is changed only when the first returned row shows no
                        // checked-out user, so local state follows the server's answer.
                        if (oCheckIn.Tables[0].Rows[0]["COUT_BY"].ToString() == "")
                        {
                            if (iFlag != 1)
                            {
                                gdcDoc.BeginUpdate();
                                oRow["COUT_BY"] = oCheckIn.Tables[0].Rows[0]["COUT_BY"].ToString();
                                // FILE_ICONS takes the upper-cased FILE_TYPE, so docx becomes
                                // DOCX. This replaces the .CHECKOUTICON marker that
                                // DocumentCheckOut set.
                                oRow["FILE_ICONS"] = oCheckIn.Tables[0].Rows[0]["FILE_TYPE"].ToString().ToUpper();
                                oRow.AcceptChanges();
                                this.oDsObjects.AcceptChanges();
                                gdcDoc.EndUpdate();
                                Display_Documents();
                            }
                            else
                            {
                                gdcCorrespondence.BeginUpdate();
                                oRow["COUT_BY"] = oCheckIn.Tables[0].Rows[0]["COUT_BY"].ToString();
                                // IN_OUT is switched back to IN only when the returned user is
                                // blank after trimming.
                                if (oCheckIn.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().Length == 0)
                                {
                                    oRow["IN_OUT"] = "IN";
                                }
                                oRow.AcceptChanges();
                                gdcCorrespondence.EndUpdate();
                                Display_Correspondence();
                            }
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                System.Windows.Forms.MessageBox.Show(oEx.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            finally
            {
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Runs the multi-document check-in dialog modally for IDocList and returns its result
        /// through oDs. The current task ID is the only entry in the access list passed to the
        /// dialog. After the dialog closes, the DataSet it exposes as oDS replaces whatever oDs
        /// held. Exceptions with a blank message are swallowed; any other message is shown.
        /// </summary>
        private void MultipleCheckIn(ref System.Collections.Generic.List<int> IDocList, ref System.Data.DataSet oDs)
        {
            try
            {
                System.Collections.Generic.List<int> iUserAccessDocsList = new System.Collections.Generic.List<int>();
                iUserAccessDocsList.Add(iTask_ID);
                string sMessage = string.Empty;
                System.Data.DataSet oDsresult = new System.Data.DataSet();
                Document.frmMultipleCheckIn frmMultiCheckIn = new Document.frmMultipleCheckIn(ref oTools, ref IDocList, ref iUserAccessDocsList, ref oDs);
                frmMultiCheckIn.StartPosition = FormStartPosition.CenterScreen;
                frmMultiCheckIn.ShowDialog();

                oDs = frmMultiCheckIn.oDS;

            }
            catch (Exception oEx)
            {
                if (!oEx.Message.Trim().Equals(string.Empty))
                    System.Windows.Forms.MessageBox.Show(oEx.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Runs the multi-document check-out dialog modally for IDocList. The dialog starts from a
        /// new empty DataSet, not the caller's, and its oDS after closing becomes the caller's oDs.
        /// DocumentCheckOut then scans that for IDOC_ID and COUT_BY. Exceptions are shown only when
        /// their message is non-blank.
        /// </summary>
        private void MultipleCheckOut(ref System.Collections.Generic.List<int> IDocList, ref System.Data.DataSet oDs)
        {
            try
            {
                string sMessage = string.Empty;
                System.Data.DataSet oDsresult = new System.Data.DataSet();
                bool bRet = true;
                Document.frmMultipleCheckOut frmMultiCheckOut = new Document.frmMultipleCheckOut(ref oTools, ref IDocList, ref oDsresult);
                frmMultiCheckOut.StartPosition = FormStartPosition.CenterScreen;
                frmMultiCheckOut.ShowDialog();

                oDsresult = frmMultiCheckOut.oDS;
                oDs = oDsresult;
            }
            catch (Exception oEx)
            {
                if (!oEx.Message.Trim().Equals(string.Empty))
                    System.Windows.Forms.MessageBox.Show(oEx.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Replaces the file of the selected document through DocumentTools.Replace_Doc, then
        /// re-reads the document's details to refresh its checked-out user, icon and file type in
        /// the grid. Only DoorDocument is acted on; other types do nothing. Unlike check-in and
        /// check-out, this method sets no status message or wait cursor.
        /// </summary>
        private void DocumentReplace(Enumerators.WorkBreakdown.ObjectType eDocumentsType)
        {
            int iRes = -1;
            int iIDocID = 1;
            string sMsg = "";
            System.Data.DataSet oCheckOut = new System.Data.DataSet();
            System.Data.DataRow oRow = null;
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            try
            {
                // The view always comes from the document grid gdcDoc, whatever type was passed.
                DevExpress.XtraGrid.Views.Grid.GridView oGridView = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (eDocumentsType == Enumerators.WorkBreakdown.ObjectType.DoorDocument)
                {
                    if (oGridView.RowCount == 0 || oGridView.SelectedRowsCount == 0)
                    {
                        return;
                    }
                    oRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                    iIDocID = Convert.ToInt32(oRow["IDOC_ID"].ToString());
                    // An IDOC_ID of 0 is refused with a fixed text passed through
                    // oTools.GetMessage, and the catch block shows it.
                    if (iIDocID == 0)
                        throw new Exception(oTools.GetMessage("Select a document to Replace.", 2100285, true));
                    iRes = oDocTools.Replace_Doc(iIDocID, ref oCheckOut, ref sMsg);
                    // As with check-in, only a failure that carries a message raises an error. A
                    // failure with an empty sMsg still goes on to refresh the row.
                    if (iRes != (int)Shared.Enumerators.ResultCode.Success && sMsg != "")
                        throw new Exception(sMsg);
                    else
                    {
                        // Any error while refreshing the row is swallowed by the empty catch. A
                        // replacement that went through is therefore never reported as failed just
                        // because the grid could not be updated.
                        try
                        {
                            Document.DocumentTools oDocsTools = new Document.DocumentTools(ref oTools);
                            // Details are reloaded into the same oCheckOut DataSet, and its first
                            // table supplies COUT_BY and FILE_TYPE. FILE_TYPE is upper-cased into
                            // both FILE_ICONS and FILE_TYPE, so the row shows the replaced file's
                            // type.
                            iRes = oDocsTools.Get_DocumentDetails(iIDocID, ref oCheckOut, ref sMsg);
                            if (iRes == (int)Shared.Enumerators.ResultCode.Success)
                            {
                                gdcDoc.BeginUpdate();
                                oRow["COUT_BY"] = oCheckOut.Tables[0].Rows[0]["COUT_BY"].ToString();
                                oRow["FILE_ICONS"] = oCheckOut.Tables[0].Rows[0]["FILE_TYPE"].ToString().ToUpper();
                                oRow["FILE_TYPE"] = oCheckOut.Tables[0].Rows[0]["FILE_TYPE"].ToString().ToUpper();
                                oRow.AcceptChanges();
                                this.oDsObjects.AcceptChanges();
                                gdcDoc.EndUpdate();
                            }
                        }
                        catch { }
                    }
                }
            }
            catch (Exception oEx)
            {
                System.Windows.Forms.MessageBox.Show(oEx.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            finally
            {
            }
        }

        #endregion
    }
}
