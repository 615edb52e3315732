/*
 * Handles the context menu actions of the task details form for the Related Items and
 * Correspondence tabs: remove, check out, check in, copy and add. Each handler first branches on
 * xtcTaskProperties.SelectedTabPage. Related Items work on the focused view of gdcDoc, and
 * Correspondence works on gvCorrespondence together with the focused view of gdcCorrespondence or
 * the xtlCorrespondance tree. The handlers share form state such as bIsCalledForOldRevision, the
 * edit permission fields, oDsObjects and the sErr buffer. Check in and check out of related items
 * run ValidateCheckinCheckout first, and it must return true before the document operation is
 * called.
 */
#region using
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System.Linq;

using Shared;
using Document;
using WSecurity;
using Lassalle.Flow;
using DevExpress.XtraTab;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraCharts;
using DevExpress.XtraTreeList;
using DevExpress.XtraRichEdit.Options;
using DevExpress.Utils;
using NavLinkList = DevExpress.XtraNavBar.NavLinkCollection;
using MessageBox = System.Windows.Forms.MessageBox;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Model;
using System.Drawing.Printing;
using CheckList;
using Timesheet;
using Forms = System.Windows.Forms;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using T = DevExpress.XtraNavBar.NavElement;
using FileOperationType = Shared.Enumerators.FileOperationType;


#endregion
namespace WorkBreakdown 
{
    public partial class frmTaskDetails : Form
    {
		#region Context Menu

        #region "Remove"

        /// <summary>
        /// cmnuRemove_Click
        /// It is fired only from Menu items of "Related Items", "Correspondence".
        /// It calls relevant method to remove relevant "Related items" or "Correspondence".
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void cmnuRemove_Click(object sender, EventArgs e)
        {
            try
            {
                // Old revisions are read-only for every tab, so the handler stops here before it
                // looks at any selection.
                if (bIsCalledForOldRevision) // If Selected task is Old revision.
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // A No_Permission details setting blocks the removal only when b_CanEditTask is
                // also false. A user who may edit the task itself can still remove items.
                if (Det_Edit_Perm == Details_Edit_Permission.No_Permission)
                {
                    if (!b_CanEditTask)
                    {
                        MessageBox.Show(sDenyTaskGenoMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                if (xtcTaskProperties.SelectedTabPage == xtpRelatedItem)
                {
                    // The focused view of gdcDoc is used rather than a fixed view, so a selection
                    // in whichever grid level has focus is the one that gets detached.
                    var gv = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    // Requires a focused value and at least one selected row. MulDocumentDetach is
                    // then trusted to act on every selected row, not just the focused one.
                    if ((gv.FocusedValue == null) || (gv.SelectedRowsCount < 1))
                    {
                        MessageBox.Show("Please select at least one item.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    MulDocumentDetach(Enumerators.WorkBreakdown.ObjectType.Document);
                }
                else if (xtcTaskProperties.SelectedTabPage == xtpCorrespondence)
                {
                    // gvDoc is the focused view of the correspondence grid control, while
                    // gvCorrespondence is checked separately. Both must have a focused value, and
                    // gvCorrespondence must have a selected row handle that is not negative.
                    var gvDoc = gdcCorrespondence.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    if ((gvCorrespondence.FocusedValue == null) || (gvDoc.FocusedValue == null) || (gvCorrespondence.GetSelectedRows()[0] < 0))
                    {
                        MessageBox.Show("Please select a correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // The FocusedValue test is already guaranteed by the guard above, so in effect
                    // this branch and the next enforce exactly one selected row in gvDoc. Zero
                    // rows and two or more rows each get their own message.
                    if (gvDoc.FocusedValue != null && gvDoc.SelectedRowsCount < 1)
                    {
                        MessageBox.Show("Please select at least one correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if (gvDoc.FocusedValue != null && gvDoc.SelectedRowsCount > 1)
                    {
                        MessageBox.Show("Please select only one correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // A correspondence is detached singly through DocumentDetach. This differs
                    // from the multi-row MulDocumentDetach used for related items.
                    DocumentDetach(Enumerators.WorkBreakdown.ObjectType.Correspondence);
                    // Groups are expanded again after the detach so the remaining correspondence
                    // rows stay visible in the grouped grid.
                    gvCorrespondence.ExpandAllGroups();
                }

                // After any removal, this block recomputes whether the PERCENT_COMPLETED field is
                // editable. With no linked objects left, the field is enabled only when txtWF is
                // empty and the rule set is missing, unselected or not positive. For example, an
                // empty txtWF with rule set 0 gives enabled, and rule set 3 gives disabled.
                if ((oDsObjects == null || oDsObjects.Tables.Count < 1) || (oDsObjects.Tables[0].Rows.Count == 0))
                {
                    // int.Parse throws on a non-numeric SelectedValue. That exception is caught by
                    // the outer catch, which logs it, and PERCENT_COMPLETED is then left
                    // unchanged.
                    if ((txtWF.Text == null || txtWF.Text.Length < 1) && (cmbRuleSet == null || cmbRuleSet.SelectedValue == null || int.Parse(cmbRuleSet.SelectedValue.ToString()) <= 0))
                    {
                        SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), true, ref sErr);
                    }
                    else
                    {
                        SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sErr);
                    }
                }
                else if (oDsObjects != null && oDsObjects.Tables.Count > 0 && oDsObjects.Tables[0].Rows.Count > 0)
                {
                    // Rows with LINK_TYPE = 0 keep the field disabled whatever the workflow state.
                    // Without such rows, the field is only enabled when there is no workflow and
                    // no positive rule set; otherwise its current state is left as is.
                    if (oDsObjects.Tables[0].Select("LINK_TYPE = 0").Length == 0)
                    {
                        if ((txtWF.Text == null || txtWF.Text.Length <= 0) && (cmbRuleSet == null || cmbRuleSet.SelectedValue == null || int.Parse(cmbRuleSet.SelectedValue.ToString()) <= 0))
                        {
                            SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), true, ref sErr);
                        }
                    }
                    else
                    {
                        SetValue("PERCENT_COMPLETED", UICustomizationDSColumns.ENABLED.ToString(), false, ref sErr);
                    }                    
                }
            }
            catch (Exception ex)
            {
                // Logging is wrapped in its own try with an empty catch, so a failure while
                // logging cannot escape the click handler. The user sees no message in either
                // case.
                try
                {
                   string sAssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
                   string sMethodName = MethodBase.GetCurrentMethod().Name;
                   oTools.ErrorLog(ex.ToString(), ex.Message, sMethodName, this.Name,sAssemblyName);
                }
                catch { }
            }
        }

        #endregion

        #region "Check out"

        /// <summary>
        /// cmnuCheckOut_Click
        /// It is fired only from Menu items of "Related Items", "Correspondence". It calls 
        /// method for checking out the document.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void cmnuCheckOut_Click(object sender, EventArgs e)
        {
            try
            {
                // Related items must pass ValidateCheckinCheckout with the CheckOut operation
                // before DocumentCheckOut runs. A false result means a message has already been
                // shown or an error logged.
                if (xtcTaskProperties.SelectedTabPage == xtpRelatedItem)
                {
                    Boolean res = ValidateCheckinCheckout(FileOperationType.CheckOut);
                    if (res)
                        DocumentCheckOut(Enumerators.WorkBreakdown.ObjectType.Document);
                }
                else if (xtcTaskProperties.SelectedTabPage == xtpCorrespondence)
                {
                    // For correspondence, the only check here is that xtlCorrespondance does not
                    // have more than one node selected. A selection of zero still reaches
                    // DocumentCheckOut.
                    if (xtlCorrespondance.Selection.Count>1)
                    {
                        MessageBox.Show("Please select only one correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    DocumentCheckOut(Enumerators.WorkBreakdown.ObjectType.Correspondence);
                }
            }
            catch (Exception ex)
            {
                try
                {
                   string sAssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
                   string sMethodName = MethodBase.GetCurrentMethod().Name;
                   oTools.ErrorLog(ex.ToString(), ex.Message, sMethodName, this.Name,sAssemblyName);
                }
                catch { }
            }
        }
        #endregion

        #region "Check in"
        /// <summary>
        /// cmnucheckIn_Click
        /// It is fired only from Menu items of "Related Items", "Correspondence". It calls 
        /// method for checking in the document.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void cmnucheckIn_Click(object sender, EventArgs e)
        {
            try
            {
                // Mirrors the check-out handler, passing CheckIn so that ValidateCheckinCheckout
                // applies the checked-out rules instead of the checked-in ones.
                if (xtcTaskProperties.SelectedTabPage == xtpRelatedItem)
                {
                    Boolean res = ValidateCheckinCheckout(FileOperationType.CheckIn);
                    if(res)
                        DocumentCheckIn(Enumerators.WorkBreakdown.ObjectType.Document);
                }
                else if (xtcTaskProperties.SelectedTabPage == xtpCorrespondence)
                {
                    // Same single-selection rule as check out. It is based on the
                    // xtlCorrespondance tree selection and not on the correspondence grids.
                    if (xtlCorrespondance.Selection.Count>1)
                    {
                        MessageBox.Show("Please select only one correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    DocumentCheckIn(Enumerators.WorkBreakdown.ObjectType.Correspondence);
                }
            }
            catch (Exception ex)
            {
                try
                {
                   string sAssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
                   string sMethodName = MethodBase.GetCurrentMethod().Name;
                   oTools.ErrorLog(ex.ToString(), ex.Message, sMethodName, this.Name,sAssemblyName);
                }
                catch { }
            }
        }

        /// <summary>
        /// ValidateCheckinCheckout
        /// It is fired only from Menu item of "Related Items". It checks for valid
        /// selection of items to be checked in or out
        /// </summary>
        /// <param name="FileOperationType">FileOperationType</param>
        /// <returns>Boolean</returns>
        private Boolean ValidateCheckinCheckout(FileOperationType FileOperationType)
        {
            // value starts as true and is cleared at the first rejected row; the loop then usually
            // breaks so only one message is shown. The caller proceeds only on true.
            Boolean value = true;
            int I_Document_Id = 0;
            Utilities.DocumentTools obj = null;
            try
            {
				// Data validation is only for Related Item Tab.

                if (bIsCalledForOldRevision) // If Selected task is Old revision.
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                // A missing view, a missing focused value or an empty selection all fall to the
                // else branch, which asks for a selection and returns false.
                DevExpress.XtraGrid.Views.Grid.GridView gv = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (gv != null && gv.FocusedValue != null && gv.GetSelectedRows() != null && gv.GetSelectedRows().Length != 0)
                {
                    Int32 I_Check_ObjectType = 0;
                    DataRow odrcheckoutRow = null;
                    // The security object is created lazily and stored in a form field, so later
                    // validations reuse the same instance.
                    if (oSecurityCSecurity == null) oSecurityCSecurity = new CSecurity(ref oTools);
                    String strUserMsg = String.Empty;
                    bool bResult = false;
                    // Rows are validated in selection order, and the first failing row stops the
                    // loop with its own message. Example: if rows 2 and 5 are selected and row 2
                    // is not a document, row 5 is never checked.
                    for (int i = 0; i < gv.GetSelectedRows().Length; i++) // Each selected item
                    {
                        odrcheckoutRow = gv.GetDataRow(gv.GetSelectedRows()[i]);

                        // A value that does not parse leaves I_Check_ObjectType at 0. That value
                        // is then compared against the Document object type like any other value.
                        Int32.TryParse(odrcheckoutRow["OBJECT_TYPE"].ToString(), out I_Check_ObjectType);
                        if (I_Check_ObjectType != (int)Enumerators.WorkBreakdown.ObjectType.Document)
                        {
                            MessageBox.Show("This operation can be performed only on documents.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            value = false;
                            break;
                        }

                        // The document id drives the security check, the existence check, the
                        // detail lookup and the checkout query below. When it fails to parse it
                        // stays 0 and the permission call is skipped.
                        Int32.TryParse(odrcheckoutRow["IDOC_ID"].ToString(), out I_Document_Id );

                        // Check for 'write on wbs' permission on selected document before check in and check out
                        if (I_Document_Id != 0)
                            bResult = oSecurityCSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, I_Document_Id, oTools.LoginName, CSecurity.SecurityAccess.WRITEONWBS, ref strUserMsg);
                        // A row is rejected only when the security call returns false and also
                        // supplies a message. A false result with an empty strUserMsg lets the row
                        // continue.
                        if (!bResult && strUserMsg != string.Empty)
                        {
                            MessageBox.Show(strUserMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            value = false;
                            break;
                        }


                        // The existence, transport and checkout-state checks run only when the
                        // grid's table carries a COUT_PATH column.
                        if (odrcheckoutRow.Table.Columns.Contains("COUT_PATH"))
                        {
                            Document.DocumentTools objDocumentTools = new Document.DocumentTools(ref oTools);
                            bool bIsDocExists = false;
                            String strUserMessage = string.Empty;
                            // A return below 1 means the existence lookup itself failed. Its
                            // message is thrown and ends up logged by the catch, which makes the
                            // method return false.
                            if (objDocumentTools.IsDocumentExists(I_Document_Id, ref bIsDocExists, ref strUserMessage) < 1)
                                throw new Exception(strUserMessage);

                            // The lookup succeeded but the document is gone, so a message built
                            // through oTools.GetMessage is thrown and logged the same way.
                            if (!bIsDocExists)
                                throw new Exception(oTools.GetMessage(global::WMsg.MsgManager.GetMessage("M_9099"), 700059, true));

                            DataSet odsDocDetails = new DataSet();
                            // Document details are loaded here because
                            // HandlePrevFileTransportStatus takes this DataSet as input.
                            if (objDocumentTools.Get_DocumentDetails(I_Document_Id, ref odsDocDetails, ref strUserMessage) < 1)
                                throw new Exception(strUserMessage);
                            String sPath = String.Empty;

                            // A return below 1 reports a problem with an earlier file transfer. If
                            // sPath holds text it is treated as an error message and thrown.
                            // Otherwise value becomes false and the documents grid is redisplayed
                            // without breaking. The checkout-state checks below are then skipped
                            // for this row and every later row, and the method returns false.
                            if (objDocumentTools.HandlePrevFileTransportStatus(I_Document_Id, odsDocDetails, FileOperationType, ref sPath) < 1)
                            {
                                if (sPath.Length > 0)
                                    throw new Exception(sPath);
                                value = false;                                                                
                                Display_Documents();
                            }
                            if (value)                                                           
                            {
                                Int32 iDOC_ID = 0;
                                // The query is passed as the single element of the string array
                                // that oTools.GetData takes. COUT_BY and COUT_PATH come from
                                // DOC_INFO joined to FILE_INDEX on FILE_ID.
                                string[] strQuery = { string.Empty };
                                DataSet odsCheckOutUser = new DataSet();
                                String sFilePath = String.Empty;
                                String sCheckOutUser = String.Empty;
                                Int32.TryParse(odrcheckoutRow["IDOC_ID"].ToString(), out iDOC_ID);
                                // For check out, Utilities.DocumentTools must first confirm the
                                // document is not already checked out. Any result other than 1
                                // rejects the row and shows sErr only when it has text.
                                if (FileOperationType == FileOperationType.CheckOut)
                                {
                                    obj = new Utilities.DocumentTools(ref oTools);
                                    if (obj.ValidateDocAlreadyCheckout(iDOC_ID, ref sErr) != 1)
                                    {
                                        value = false;
                                        if (sErr.Length > 0)
                                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        break;
                                    }
                                }
                                strQuery[0] = "*, SELECT COUT_BY,COUT_PATH FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID " +
                                            " WHERE IDOC_ID = " + iDOC_ID;
                                // A failed query is logged but not treated as a rejection.
                                // sFilePath and sCheckOutUser stay empty, so the row falls into
                                // the empty-path branch below.
                                if (oTools.GetData(oTools.Native, strQuery, ref odsCheckOutUser, ref sErr) < 0)
                                {
                                    oTools.ErrorLog(sErr, sErr, "ValidateCheckinCheckout", "frmTaskDetails", "WorkBreakdown");
                                }
                                else if (odsCheckOutUser != null && odsCheckOutUser.Tables.Count > 0 && odsCheckOutUser.Tables[0].Rows.Count > 0 && odsCheckOutUser.Tables[0].Rows[0] != null)
                                {
                                    sFilePath = odsCheckOutUser.Tables[0].Rows[0]["COUT_PATH"].ToString().Trim();
                                    sCheckOutUser = odsCheckOutUser.Tables[0].Rows[0]["COUT_BY"].ToString().Trim();
                                    odsCheckOutUser = null;
                                }                                
                                // Decision table for the two stored values. For check in, an empty
                                // path always rejects: if COUT_BY is set, the checkout details are
                                // reported as unreadable; if not, the document is reported as not
                                // checked out. For check out, an empty path passes only when
                                // COUT_BY is also empty, and a non-empty path always rejects.
                                // Example: path empty and COUT_BY empty passes for CheckOut and
                                // fails for CheckIn.
                                if (sFilePath.Equals(string.Empty) || !(sFilePath.Length > 0))
                                {
                                    if (FileOperationType == FileOperationType.CheckIn)
                                    {
                                        if(!sCheckOutUser.Equals(string.Empty))
                                        {
                                            MessageBox.Show("\u00A0Failed to retrieve check out details for the document.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                        else
                                        {
                                            MessageBox.Show("This operation can be performed only on checked out documents.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                        value = false; 
                                        break;
                                    }
                                    else if (FileOperationType == FileOperationType.CheckOut)
                                    {
                                        if (!sCheckOutUser.Equals(string.Empty))
                                        {
                                            MessageBox.Show("This operation can be performed only on checked in documents.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            value = false; 
                                            break;
                                        }
                                    }
                                }                                
                                else
                                {
                                    // A stored checkout path means the document is currently
                                    // checked out. This blocks check out, while check in passes
                                    // through to the next row.
                                    if (FileOperationType == FileOperationType.CheckOut)
                                    {
                                        MessageBox.Show("This operation can be performed only on checked in documents.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        value = false; 
                                        break;
                                    }
                                }
                            }
                                                       
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Please select at least one document.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    value = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including the messages thrown above for missing documents or
                // failed lookups, is logged rather than shown, and the method reports false.
                value = false;
                String sAssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
                String sMethodName = MethodBase.GetCurrentMethod().Name;
                oTools.ErrorLog(ex.ToString(), ex.Message, sMethodName, this.Name, sAssemblyName);
            }
            finally
            {
            }
            return value;
        }
        #endregion

        #region "Copy"

        /// <summary>
        /// cmnuCopy_Click
        /// It is fired only from Menu items of "Related Items", "Correspondence".
        /// It calls relevant method to copy the selected "Related items" or "Correspondence".
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void cmnuCopy_Click(object sender, EventArgs e)
        {
            try
            {
                string sIDOCIDs = string.Empty;
                DataSet oDsDocs = new DataSet();
                Utilities.DocumentTools odocTools = new Utilities.DocumentTools(ref oTools);
                if (xtcTaskProperties.SelectedTabPage == xtpRelatedItem)
                {
                    // A missing grid view simply returns, with no message and no copy.
                    DevExpress.XtraGrid.Views.Grid.GridView oView = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    if (oView == null) return;

                    // Collects IDOC_ID values for the selected rows and grouped rows of the
                    // focused view into oDsDocs.
                    odocTools.GetGridsSelectedObjectsAndGroupedObjects(oView, "IDOC_ID", ref oDsDocs, "");

                    if (oDsDocs != null && oDsDocs.Tables.Count > 0 && oDsDocs.Tables[0].Rows.Count > 0)
                    {
                        // The ids are joined into a comma-separated list in row order. Example:
                        // rows with ids 5 and 9 give "5,9", which CopyOutDocument copies in one
                        // call.
                        for (int I = 0; I < oDsDocs.Tables[0].Rows.Count; I++)
                        {
                            if (sIDOCIDs == string.Empty)
                                sIDOCIDs = oDsDocs.Tables[0].Rows[I]["IDOC_ID"].ToString();
                            else
                                sIDOCIDs = sIDOCIDs + "," + oDsDocs.Tables[0].Rows[I]["IDOC_ID"].ToString();
                        }
                        CopyOutDocument(sIDOCIDs);
                    }
                    else
                    {
                        // An empty result shows the M_8077 message and copies nothing.
                        MessageBox.Show(global::WMsg.MsgManager.GetMessage("M_8077"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }
                else if (xtcTaskProperties.SelectedTabPage == xtpCorrespondence)
                {
                    // The correspondence selection rules apply only in Update or View mode. In any
                    // other mode DocumentCopy is called without these checks.
                    if (eOperationMode == OperationMode.Update || eOperationMode == OperationMode.View)
                    {
                        if (xtlCorrespondance.Selection.Count>1)
                        {
                            MessageBox.Show("Please select only one correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        // The task must have correspondence rows at all before a selection is
                        // required.
                        if (!(gvCorrespondence.RowCount>0))
                        {
                            MessageBox.Show("Correspondence does not exist for this task", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        var gvDoc = gdcCorrespondence.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                        int iRowsCount = gvDoc.SelectedRowsCount;
                        // The same rules as removal apply: gvCorrespondence needs a focused value
                        // and a selected row that is not negative, and the focused view of
                        // gdcCorrespondence needs a focused value and at least one selected row.
                        // More than one selected row is rejected next.
                        if ((gvCorrespondence.FocusedValue == null) || (gvDoc.FocusedValue == null) || (gvCorrespondence.GetSelectedRows()[0] < 0) || (iRowsCount < 1))
                        {
                            MessageBox.Show("Please select a correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        else if ((gvDoc.FocusedValue != null) && (iRowsCount > 1))
                        {
                            MessageBox.Show("Please select only one correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    DocumentCopy(Enumerators.WorkBreakdown.ObjectType.Correspondence);
                }
            }
            catch (Exception ex)
            {
                try
                {
                   string sAssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
                   string sMethodName = MethodBase.GetCurrentMethod().Name;
                   oTools.ErrorLog(ex.ToString(), ex.Message, sMethodName, this.Name,sAssemblyName);
                }
                catch { }
            }
        }
        #endregion

        #region "Add"

        /// <summary>
        /// cmnuAdd_Click
        /// It is fired only from Menu items of "Related Items", "Correspondence".
        /// It calls relevant method to Add the "Related items".
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void cmnuAdd_Click(object sender, EventArgs e)
        {
            if (xtcTaskProperties.SelectedTabPage == xtpRelatedItem)
            {
                // Adding requires a saved task. A zero task id, no task row or Add mode shows
                // M_17257 and stops.
                if ((iTask_ID == 0) || (oDrTaskRow == null) || (eOperationMode == OperationMode.Add))
                {
                    MessageBox.Show(global::WMsg.MsgManager.GetMessage("M_17257"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (bIsCalledForOldRevision) // If Selected task is Old revision.
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // A task with status 0 gets the shared WBSFunctions instance created lazily here.
                if (iTaskStatus == 0)
                {
                    if (oWBSFunctions == null) oWBSFunctions = new WBSFunctions(ref oTools);
                }
                if (Det_Edit_Perm == Details_Edit_Permission.No_Permission)
                {
                    if (!b_CanEditTask)
                    {
                        MessageBox.Show(sDenyTaskGenoMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                // The drop label and the menu item share this handler, so the sender's ToString
                // text tells them apart. sSenderText is set to "Drag drop" only when that text
                // matches the label exactly, and to "Default" for every other sender.
                if (sender.ToString().Equals("System.Windows.Forms.Label, Text: Drag drop your Documents here"))
                {
                    sSenderText = "Drag drop";
                }
                else
                {
                    sSenderText = "Default";
                }
                try
                {
                    if (xtcTaskProperties.SelectedTabPage == xtpRelatedItem)
                    {
                        ValidateAndAddRelatedItem();
                        // After adding, any linked object with LINK_TYPE = 0 disables
                        // PERCENT_COMPLETED. This is the same rule the remove handler applies.
                        if (oDsObjects != null && oDsObjects.Tables.Count > 0 && oDsObjects.Tables[0].Rows.Count > 0)
                        {
                            if (oDsObjects.Tables[0].Select("LINK_TYPE = 0").Length > 0)
                            {
                                SetValue("PERCENT_COMPLETED".ToString(), UICustomizationDSColumns.ENABLED.ToString(), false, ref sErr);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from adding are shown to the user as a warning instead of being
                    // logged.
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                }
            }
            else if (xtcTaskProperties.SelectedTabPage == xtpCorrespondence)
            {

            }
        }
        #endregion
        /// <summary>
        /// CopyOutDocument
        /// It copys out the selected documents.
        /// </summary>
        /// <param name="sDocID">String</param>
        private void CopyOutDocument(String sDocID)
        {
            try
            {
                // This local sErr shadows the form's sErr field, so CopyOut errors do not
                // overwrite the shared buffer.
                String sErr = string.Empty;
                DocumentTools objDocumentTools = new DocumentTools(ref oTools);
                Int32 iRowCount = -1;
                String sErrMsg = "";
                string[] sArr_Query = new string[1];

                DataSet odsFileDetails = null;
                // Each comma-separated token is trimmed and kept only if it parses as an int.
                // Example: "12, x,7" becomes "12,7".
                string sSafeDocIDs = string.Join(",", (sDocID ?? string.Empty).Split(',')
                    .Select(sId => { int iId; return int.TryParse(sId.Trim(), out iId) ? iId.ToString() : null; })
                    .Where(sId => sId != null));
                // Looks up FILE_ID and IDOC_ID for every requested document in one query. The
                // resulting DataSet is what CopyOut takes as input.
                sArr_Query[0] = "*,SELECT FILE_ID, IDOC_ID FROM DOC_INFO WHERE IDOC_ID IN (" + sSafeDocIDs + ")";
                iRowCount = oTools.GetData(oTools.Native, sArr_Query, ref odsFileDetails, ref sErrMsg); 
                // Any GetData result other than 1 shows sErrMsg as a warning. Execution still
                // continues to CopyOut with whatever odsFileDetails holds.
                if (iRowCount != 1)
                {
                    System.Windows.Forms.MessageBox.Show(sErrMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // A CopyOut result below 1 is turned into an exception carrying sErr. The catch
                // below shows it as a warning.
                if (objDocumentTools.CopyOut(odsFileDetails, ref sErr) < 1)
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }
            finally { }
        }
        #endregion       
    }
}
