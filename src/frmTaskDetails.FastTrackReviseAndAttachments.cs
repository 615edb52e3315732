/*
 * Handles the task form's related-item and attachment actions: fast-track revision of selected
 * related items, sending the task to a personal folder, and a context menu plus double-click
 * handling for the attachment grid. Handlers for the grid and its menu items read the selected
 * DataRow of whichever view has focus in gdcDoc. They then pass its ids and association type to
 * oTools, the Utilities and Document tool classes, or other form methods. PrepareAttachmentMenu
 * must run before the attachment menu is shown, because gvAttatchemnts_ShowGridMenu only sets
 * visibility on the items it creates and falls back to disallowing the menu while gvmAttachments
 * is null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Shared;
using WorkBreakdown.Properties;
using LevelManager;
using WSecurity;
using Utilities;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using NucleusGateWay;
using CustomProperties;
using ResolutionCenter;
using WrenchEditorControl.Edit_Forms.Com;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        #region Methods

        #region ValidateAndFastTrackRevise

        /// <summary>
        /// Checks the rows selected on the related-item tab and starts a fast-track Revise through
        /// oTools for one part, one BOM, or a batch of documents. Returns true only when one of
        /// those calls was made. Every rejection shows a message and returns false, and so does any
        /// exception, whose text is shown.
        /// </summary>
        private bool ValidateAndFastTrackRevise()
        {
            try
            {
                #region DENYING OLD REVISION COMMON CODE

                // Old revisions are refused before any selection is read.
                if (bIsCalledForOldRevision)
                {
                    MessageBox.Show(this.sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                #endregion

                bool bGetReply = false;
                // On any other tab nothing is checked and false is returned without a message.
                if (xtcTaskProperties.SelectedTabPage == xtpRelatedItem)
                {
                    GridView gvItem = (GridView)this.gdcDoc.FocusedView;
                    // A single selected row with a negative handle (a DevExpress group row) counts
                    // as no selection.
                    if (gvItem.FocusedValue == null || gvItem.SelectedRowsCount < 1 || (gvItem.SelectedRowsCount == 1 && gvItem.GetSelectedRows()[0] < 0))
                    {
                        MessageBox.Show("Please select at least one item.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        bGetReply = false;
                    }
                    else
                    {
                        if (gvItem.SelectedRowsCount > 0)
                        {
                            // iMasterObj_type holds the type of the first row with a positive id,
                            // and every later row must match it.
                            int iSelectedObj_type = -1,
                                iMasterObj_type = -1, iObj_ID = -1, iMasterObj_ID = -1;
                            DataRow drSelected = null;
                            DataTable dtDocuments = null;
                            // The selection count is cached, but GetSelectedRows() is called again
                            // on each pass, so the selection must not change inside the loop.
                            int iTotalRows = gvItem.SelectedRowsCount;
                            for (int iTraverse = 0; iTraverse < iTotalRows; iTraverse++)
                            {
                                // Negative row handles are group rows with no DataRow and are
                                // skipped.
                                if (gvItem.GetSelectedRows()[iTraverse] >= 0)
                                {
                                    drSelected = gvItem.GetDataRow(gvItem.GetSelectedRows()[iTraverse]);
                                    // int.TryParse writes 0 when it fails, so a blank or
                                    // non-numeric OBJECT_TYPE is treated as type 0, and a bad
                                    // OBJECT_ID becomes 0 and is skipped by the next check.
                                    int.TryParse(drSelected["OBJECT_TYPE"].ToString(), out iSelectedObj_type);
                                    int.TryParse(drSelected["OBJECT_ID"].ToString(), out iObj_ID);
                                    // Rows without a positive id do not take part in the type
                                    // checks or in the document list.
                                    if (iObj_ID > 0)
                                    {
                                        iMasterObj_ID = iObj_ID;
                                        // Example: with types 0,0 and ids 5,7, both rows pass and
                                        // dtDocuments gets 5 and 7. With types 0,2 the second row
                                        // gets the similar-type message. With types 2,2 the second
                                        // row gets the single-item message, because only type 0
                                        // allows more than one row.
                                        if (iMasterObj_type == -1) iMasterObj_type = iSelectedObj_type;
                                        else if (iMasterObj_type != iSelectedObj_type)
                                        {
                                            MessageBox.Show("\u00A0Select items of similar type.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                            return (false);
                                        }
                                        else if (iSelectedObj_type != 0)
                                        {
                                            MessageBox.Show("Please select a single item.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                            return (false);
                                        }
                                        // Runs for every valid row, including the first, so even a
                                        // single type 1 row is refused here.
                                        if (iSelectedObj_type == 1)
                                        {
                                            MessageBox.Show("This operation is not applicable to related task.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                            return (false);
                                        }
                                        else if (iSelectedObj_type == 0)
                                        {
                                            // The one-column table is created lazily, so it stays
                                            // null when no type 0 row was seen, which case 0 below
                                            // checks.
                                            if (dtDocuments == null)
                                            {
                                                dtDocuments = new DataTable();
                                                dtDocuments.Columns.Add("IDOC_ID", typeof(int));
                                            }
                                            DataRow dr = dtDocuments.NewRow();
                                            dr["IDOC_ID"] = iObj_ID;
                                            dtDocuments.Rows.Add(dr);
                                            dtDocuments.AcceptChanges();
                                        }
                                    }
                                }
                            }
                            // This switches on the type of the first valid row, and iMasterObj_ID
                            // is the id of the last valid row. That is sound only because the
                            // checks above allow a single item for types other than 0. If no row
                            // had a positive id, the type stays -1 and the default branch runs.
                            switch (iMasterObj_type)
                            {
                                case 8:
                                    // The part and BOM calls take only the id of the one selected
                                    // row. Documents go as a table so several can be revised at
                                    // once.
                                    oTools.FastTrakBOMCR_Event(iMasterObj_ID, (int)DMComments.Commands.Revise);
                                    bGetReply = true;
                                    break;
                                case 2:
                                    oTools.FastTrakPartCR_Event(iMasterObj_ID, (int)DMComments.Commands.Revise);
                                    bGetReply = true;
                                    break;
                                case 0:
                                    // If dtDocuments has no rows, bGetReply stays false and
                                    // nothing is shown.
                                    if (dtDocuments != null && dtDocuments.Rows.Count > 0)
                                    {
                                        oTools.FastTrakDocs(dtDocuments, (int)DMComments.Commands.Revise);
                                        bGetReply = true;
                                    }
                                    break;
                                default:
                                    MessageBox.Show("Please select a valid object type.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    bGetReply = false;
                                    break;
                            }
                        }
                    }
                }
                // Reaches here only when no earlier return fired; the value is false unless a
                // fast-track call was made.
                return (bGetReply);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.LoginName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
        }
        #endregion

        #region nbiSendToPFolder_LinkClicked

        /// <summary>
        /// Shows the error text of anything sendToPersonalFolderTask lets through in an information
        /// box.
        /// </summary>
        private void nbiSendToPFolder_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                sendToPersonalFolderTask();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
            }
        }
        #endregion

        #region sendToPersonalFolderTask

        /// <summary>
        /// Offers the current task to the personal-folder dialog. The dialog is shown only when
        /// GetPFolderList returns 1 and at least one folder exists. The item table handed to the
        /// dialog always holds one row, iTask_ID with the text of txtTaskName, whatever ids end up
        /// in iTaskId.
        /// </summary>
        public void sendToPersonalFolderTask()
        {
            try
            {
                // iTaskId is taken from iGetTaskIDs when set, otherwise from iTmp. If both are
                // null it becomes a one-element array holding iTask_ID.
                if (iGetTaskIDs == null)
                {
                    iTaskId = iTmp;
                }
                else
                {
                    iTaskId = iGetTaskIDs;
                }
                if (iTaskId == null)
                {
                    iTaskId = new int[1];
                    iTaskId[0] = iTask_ID;
                }
                if (iTask_ID == 0 && iTaskId == null)
                {
                    MessageBox.Show("Failed to perform operation.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                DataSet dsPFolder = new DataSet();
                int iRetStatus = -1;
                string sMessage = string.Empty;

                //Create Items_to_SendTOPFolder

                DataRow drToPFolder = null;
                // The dialog receives this table of OBJECT_ID and OBJECT_NAME as the items to
                // file.
                DataTable dt = new DataTable();

                dt.Columns.Add("OBJECT_ID", typeof(int));
                dt.Columns.Add("OBJECT_NAME", typeof(string));

                drToPFolder = dt.NewRow();

                drToPFolder["OBJECT_ID"] = iTask_ID;
                drToPFolder["OBJECT_NAME"] = this.txtTaskName.Text;

                dt.Rows.Add(drToPFolder);


                Utilities.frmPersonalFolderList frmPFList = new Utilities.frmPersonalFolderList(ref oTools, dt);
                frmPFList.bWindowCallForSendToPersonalFolder = true;

                // Marks the request as a task, so the dialog lists folders for tasks.
                frmPFList.getFolderType = (int)Tools.DMObjects.TASK;

                // Fills dsPFolder and sMessage by reference. A return of 1 means the lookup
                // worked, even when it found no folders.
                iRetStatus = frmPFList.GetPFolderList(ref dsPFolder, ref sMessage);
                if (iRetStatus == 1)
                {
                    // An empty result shows message M_4022 and leaves without opening the dialog.
                    if (dsPFolder == null || dsPFolder.Tables.Count < 1 || dsPFolder.Tables[0].Rows.Count < 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4022"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    frmPFList.ShowDialog();
                }
                else
                {
                    // This exception is caught by the handler below, which shows nothing, so a
                    // failed lookup ends silently for the caller.
                    throw (new Exception(sMessage));
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region gvMainDoc_CustomDrawCell
        /// <summary>
        /// Hides the master-detail expand button in the first visible column by clearing
        /// CellButtonRect for rows whose detail is empty. Rows that have details keep the button.
        /// </summary>
        private void gvMainDoc_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            GridView view = sender as GridView;
            if (e.Column.VisibleIndex == 0 && view.IsMasterRowEmpty(e.RowHandle))
                (e.Cell as GridCellInfo).CellButtonRect = Rectangle.Empty;
        }
        #endregion

        #region gvAttatchemnts_DoubleClick
        /// <summary>
        /// On double-click, attachments of association type 10, 11 or -1 follow the user's chosen
        /// double-click operation. Any other type always opens the attachment through the View menu
        /// item.
        /// </summary>
        private void gvAttatchemnts_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // The handler reads the focused view of gdcDoc, which may be a detail view rather
                // than gvAttatchemnts itself, and uses its first selected row.
                GridView gvDocs = (GridView)gdcDoc.FocusedView;
                if (gvDocs.RowCount <= 0)
                    throw (new Exception("Selected document has no attachments. Please add an attachment and retry."));
                DataRow drAttachment = gvDocs.GetDataRow(gvDocs.GetSelectedRows()[0]);
                if (drAttachment != null)
                {
                    int iAssociationType = -1;
                    // A failed parse gives 0, not -1, so -1 is only matched when the column really
                    // holds -1.
                    int.TryParse(drAttachment["ASSOCIATION_TYPE"].ToString(), out iAssociationType);
                    if (iAssociationType == 11 ||
                     iAssociationType == 10
                     || iAssociationType == -1)
                    {
                        int iTypeofOperation = -1;
                        string sMessage = string.Empty;
                        Utilities.DocumentTools oDocTools = new DocumentTools(ref oTools);
                        // Reads the saved double-click choice. When it is 0 no choice is stored,
                        // and ShowMessageForDoubleClickOperation asks the user and updates
                        // iTypeofOperation.
                        oDocTools.GetCachedOperation(ref iTypeofOperation, ref sMessage);
                        if (iTypeofOperation == 0)
                        {
                            oDocTools.ShowMessageForDoubleClickOperation(ref iTypeofOperation, ref sMessage, true);
                        }
                        // 2 fires the View item, 1 fires Show Details, and 3 opens the document
                        // through ViewSpecter. Any other value does nothing.
                        if (iTypeofOperation == 2)
                        {
                            dxmViewAttachment.GenerateClickEvent();
                        }
                        else if (iTypeofOperation == 1)
                        {
                            dxmShowAttachmentDetails.GenerateClickEvent();
                        }
                        else if (iTypeofOperation == 3)
                        {
                            Document.DocumentTools oTool = new Document.DocumentTools(ref oTools);
                            // ConvertToInt is used for the associated document id and its internal
                            // revision, and the revision is passed along with the id.
                            int iDocID = oTools.ConvertToInt(drAttachment["DOC_ID_ASSO"].ToString());
                            int iIntRevNo = oTools.ConvertToInt(drAttachment["ASSO_INT_REV_NO"].ToString());
                            // ViewSpecter runs only for a positive document id. A negative result
                            // is raised as an error only when it also comes with a message.
                            if (iDocID > 0)
                                if (oTool.ViewSpecter(iDocID, iIntRevNo, ref sMessage) < 0 && sMessage.Length > 0)
                                    throw new Exception(sMessage);
                        }
                    }
                    else
                        dxmViewAttachment.GenerateClickEvent();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region gvAttatchemnts_ShowGridMenu

        /// <summary>
        /// Prepares the attachment context menu for the first selected row before DevExpress shows
        /// it. Nothing is changed when the focused view has no rows.
        /// </summary>
        private void gvAttatchemnts_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                GridView gvDocs = (GridView)gdcDoc.FocusedView;
                if (gvDocs.RowCount > 0)
                {
                    DataRow drAttachment = gvDocs.GetDataRow(gvDocs.GetSelectedRows()[0]);
                    if (drAttachment != null)
                    {
                        int iAssociationType = -1;
                        int.TryParse(drAttachment["ASSOCIATION_TYPE"].ToString(), out iAssociationType);
                        // Check in, Check out, Replace and Show Details are shown only for types
                        // 10, 11 and -1. Because a failed parse yields 0, a row with an unreadable
                        // type hides them.
                        if (iAssociationType == 10 ||
                            iAssociationType == 11 || iAssociationType == -1)
                        {
                            dxmCheckinAttachment.Visible = true;
                            dxmCheckoutAttachment.Visible = true;
                            dxmReplaceAttachment.Visible = true;
                            dxmShowAttachmentDetails.Visible = true;

                        }
                        else
                        {
                            dxmCheckinAttachment.Visible = false;
                            dxmCheckoutAttachment.Visible = false;
                            dxmReplaceAttachment.Visible = false;
                            dxmShowAttachmentDetails.Visible = false;
                        }
                        // Type 0 swaps View for View with Drawing. All other types show View and
                        // hide View with Drawing.
                        if (iAssociationType == 0)
                        {
                            dxmViewMarkupwithDrawing.Visible = true;
                            dxmViewAttachment.Visible = false;
                        }
                        else
                        {
                            dxmViewMarkupwithDrawing.Visible = false;
                            dxmViewAttachment.Visible = true;
                        }
                    }
                    // When the selected row was null, the items keep the visibility from the
                    // previous call, and the menu is still attached. A null gvmAttachments means
                    // PrepareAttachmentMenu has not built it, so the menu is suppressed.
                    if (this.gvmAttachments != null)
                        e.Menu = this.gvmAttachments;
                    else e.Allow = false;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region tsmAddAttchments_Click
        /// <summary>
        /// All the add handlers below call ValidateAndAddAttachment and differ only in the
        /// association type they pass. Errors are shown as exclamation boxes.
        /// </summary>
        private void tsmAddAttchments_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateAndAddAttachment((int)Tools.DMAssociationTypes.Reference);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region tsmAddSpecter_Click
        private void tsmAddSpecter_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateAndAddAttachment((int)Tools.DMAssociationTypes.Specter);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region tsmAddCommentFiles_Click
        private void tsmAddCommentFiles_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateAndAddAttachment((int)Tools.DMAssociationTypes.CommentsFile);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region tsmAddExternalMarkup_Click
        private void tsmAddExternalMarkup_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateAndAddAttachment((int)Tools.DMAssociationTypes.Marker);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region tsmCreateMarkup_Click
        /// <summary>
        /// Creates a markup on the first selected attachment. It first runs IsAttachementValid for
        /// check-in in Add mode, then checks check-in rights on the document for the logged-in
        /// user, then calls CreateMarkup. After a return of 1 it shows a success message and calls
        /// UpdateDocAssoAndRelations.
        /// </summary>
        private void tsmCreateMarkup_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsAttachementValid(WSecurity.CSecurity.SecurityAccess.Checkin, OperationMode.Add))
                {
                    GridView atchView = (GridView)gdcDoc.FocusedView;
                    // Uses the first selected row of the focused view, the same row
                    // IsAttachementValid is given through the grid.
                    DataRow drFocusedAtch = atchView.GetDataRow(atchView.GetSelectedRows()[0]);

                    int iDocId=-1;                    
                    int intrevNo = -1;                  
                    int verno = -1;

                    // Unparsable revision, version or id values become 0 rather than staying -1,
                    // so the security check and CreateMarkup receive 0 in that case.
                    int.TryParse(drFocusedAtch["INT_REV_NO"].ToString(), out intrevNo);
                    int.TryParse(drFocusedAtch["VERSION_NO"].ToString(), out verno);
                    int.TryParse(drFocusedAtch["IDOC_ID"].ToString(), out iDocId);
                    
                    CSecurity oSecurity = new CSecurity(ref oTools);
                    string sMessage = string.Empty;
                    // A failed security check throws with the text it returns, and the catch below
                    // shows that text before any markup is made.
                    if (!oSecurity.SM_CheckSecurity((int)NucleusEnumerators.Nucleus_Objects.DOCUMENT, iDocId, oTools.LoginName,
                       WSecurity.CSecurity.SecurityAccess.Checkin, ref sMessage))
                        throw (new Exception(sMessage));
                    // Any result other than 1 ends quietly here; the form is not refreshed.
                    if (CreateMarkup(iDocId, intrevNo, verno) == 1)
                    {
                        System.Windows.Forms.MessageBox.Show("Markup added successfully.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        UpdateDocAssoAndRelations();
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region AddSquadCheckComment
        /// <summary>
        /// Adds an attachment under the SquadCHECK_COMMENT association type through the same
        /// ValidateAndAddAttachment path as the other add handlers.
        /// </summary>
        private void tsmAddSquadCheckComment_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateAndAddAttachment((int)Tools.DMAssociationTypes.SquadCHECK_COMMENT);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region PrepareAttachmentMenu

        /// <summary>
        /// Builds gvmAttachments and its items, sets each item's caption, image from the form's
        /// resources and click handler, and adds them to the menu. Items that are created but never
        /// added to the menu are never shown.
        /// </summary>
        private void PrepareAttachmentMenu()
        {
            // This is written before the try block and the end time after the catch block, so both
            // lines are logged even when the build fails. A failure to write the log is ignored.
            try
            {
                System.IO.File.AppendAllText(System.Windows.Forms.Application.StartupPath
                     + @"\\TaskLoadTime.txt", "\r\n" + "FORM NAME : " + "frmTaskDetails" + " \r\nEVENT : " + "PrepareAttachmentMenu" + " \r\n" + "OBJECT NAME : " + this.Text + "  \r\nStart Time : " + DateTime.Now + "\r\n");
            }
            catch { }
            try
            {
                // The menu is bound to gvAttatchemnts, and every item field is replaced, so
                // gvAttatchemnts_ShowGridMenu and the double-click handler always act on the items
                // created here.
                gvmAttachments = new GridViewMenu(gvAttatchemnts);
                dxmViewAttachment = new DevExpress.Utils.Menu.DXMenuItem();
                dxmShowAttachmentDetails = new DevExpress.Utils.Menu.DXMenuItem();
                dxmCheckinAttachment = new DevExpress.Utils.Menu.DXMenuItem();
                dxmCheckoutAttachment = new DevExpress.Utils.Menu.DXMenuItem();
                dxmReplaceAttachment = new DevExpress.Utils.Menu.DXMenuItem();
                dxmCopyOutAttachment = new DevExpress.Utils.Menu.DXMenuItem();
                dxmRemoveAttachment = new DevExpress.Utils.Menu.DXMenuItem();
                dxmViewMarkupwithDrawing = new DevExpress.Utils.Menu.DXMenuItem();

                // Images are loaded by key from frmTaskDetails' resources. A missing key throws,
                // and the catch below shows the error, leaving the menu part-filled.
                ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTaskDetails));


                // 
                // dxmViewAttachment
                // 
                this.dxmViewAttachment.Image = ((System.Drawing.Image)(resources.GetObject("cmnuView.Image")));
                this.dxmViewAttachment.Caption = "&View";
                this.dxmViewAttachment.Click += new System.EventHandler(this.dxmViewAttachment_Click);
                // 
                //   dxmViewMarkupwithDrawing
                // 
                dxmViewMarkupwithDrawing.Image = ((System.Drawing.Image)(resources.GetObject("cmnuView.Image")));
                dxmViewMarkupwithDrawing.Caption = "View with Drawing";
                dxmViewMarkupwithDrawing.Click += new System.EventHandler(this.dxmViewMarkupwithDrawing_Click);
                // 
                // dxmShowAttachmentDetails
                // 
                this.dxmShowAttachmentDetails.Image = ((System.Drawing.Image)(resources.GetObject("cmnuShowDetails.Image")));
                // BeginGroup draws a separator above Show Details and above Copy Out, splitting
                // view, file and removal actions into three groups.
                this.dxmShowAttachmentDetails.BeginGroup = true;
                this.dxmShowAttachmentDetails.Caption = "Show Details";
                this.dxmShowAttachmentDetails.Click += new System.EventHandler(this.dxmShowAttachmentDetails_Click);
                // 
                // dxmCheckinAttachment
                // 
                this.dxmCheckinAttachment.Image = ((System.Drawing.Image)(resources.GetObject("cmnucheckIn.Image")));
                this.dxmCheckinAttachment.Caption = "Check in";
                this.dxmCheckinAttachment.Click += new System.EventHandler(this.dxmCheckinAttachment_Click);
                // 
                // dxmCheckoutAttachment
                // 
                this.dxmCheckoutAttachment.Image = ((System.Drawing.Image)(resources.GetObject("cmnuCheckOut.Image")));
                this.dxmCheckoutAttachment.Caption = "Check out";
                this.dxmCheckoutAttachment.Click += new System.EventHandler(this.dxmCheckoutAttachment_Click);
                // 
                // dxmReplaceAttachment
                // 
                this.dxmReplaceAttachment.Image = ((System.Drawing.Image)(resources.GetObject("cmnuReplace.Image")));
                this.dxmReplaceAttachment.Caption = "Replace";
                this.dxmReplaceAttachment.Click += new System.EventHandler(this.dxmReplaceAttachment_Click);
                // 
                // dxmCopyOutAttachment
                // 
                this.dxmCopyOutAttachment.Image = ((System.Drawing.Image)(resources.GetObject("cmnuCopy.Image")));
                this.dxmCopyOutAttachment.BeginGroup = true;
                this.dxmCopyOutAttachment.Caption = "&Copy Out";
                this.dxmCopyOutAttachment.Click += new System.EventHandler(this.dxmCopyOutAttachment_Click);
                // 
                // dxmRemoveAttachment
                // 
                this.dxmRemoveAttachment.Image = ((System.Drawing.Image)(resources.GetObject("cmnuRemove.Image")));
                this.dxmRemoveAttachment.Caption = "&Remove";
                this.dxmRemoveAttachment.Click += new System.EventHandler(this.dxmRemoveAttachment_Click);
                // The order of Items.Add sets the order on screen, with Check out listed before
                // Check in.
                this.gvmAttachments.Items.Add(dxmViewAttachment);
                this.gvmAttachments.Items.Add(dxmViewMarkupwithDrawing);
                this.gvmAttachments.Items.Add(dxmShowAttachmentDetails);
                this.gvmAttachments.Items.Add(dxmCheckoutAttachment);
                this.gvmAttachments.Items.Add(dxmCheckinAttachment);
                this.gvmAttachments.Items.Add(dxmReplaceAttachment);
                this.gvmAttachments.Items.Add(dxmCopyOutAttachment);
                this.gvmAttachments.Items.Add(dxmRemoveAttachment);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            try
            {
                // Appends the end time to the same log file as the start line, with a blank-line
                // separator only before the start entry.
                System.IO.File.AppendAllText(System.Windows.Forms.Application.StartupPath + @"\\TaskLoadTime.txt", "End Time : " + DateTime.Now + "\r\n");
            }
            catch { }
        }

        #endregion

        #region dxmViewAttachment_Click

        /// <summary>
        /// Opens the selected attachment. A row of association type -1 is opened as a referenced
        /// document through ViewReferencedDocument, which reads the selection again itself. Every
        /// other type goes to ViewAssociatedDocument with the row's link object id, associated
        /// document id and type.
        /// </summary>
        private void dxmViewAttachment_Click(object sender, EventArgs e)
        {
            try
            {

                GridView gvDocs = (GridView)gdcDoc.FocusedView;
                if (gvDocs.RowCount <= 0)
                    throw (new Exception("Selected document has no attachments. Please add an attachment and retry."));
                DataRow drSelectedRow = gvDocs.GetDataRow(gvDocs.GetSelectedRows()[0]);

                //Send Attachment Details

                if (drSelectedRow != null)
                {
                    int iIDOC_ID = -1;
                    int iAssociationType = -1;
                    int iSelectedDocId = -1;
                    // An unreadable ASSOCIATION_TYPE parses to 0, which goes down the
                    // associated-document path.
                    int.TryParse(drSelectedRow["ASSOCIATION_TYPE"].ToString(), out iAssociationType);
                    int.TryParse(drSelectedRow["DOC_ID_ASSO"].ToString(), out iIDOC_ID);
                    int.TryParse(drSelectedRow["LINK_OBJECT_ID"].ToString(), out iSelectedDocId);
                    if (iAssociationType == -1)
                    {
                        ViewReferencedDocument();

                    }
                    else
                    {
                        ViewAssociatedDocument(iSelectedDocId, iIDOC_ID, iAssociationType);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Opens the selected markup together with its drawing, passing LINK_OBJECT_ID and
        /// DOC_ID_ASSO to ViewMarkupWithDocument. The association type is read but not used in the
        /// call.
        /// </summary>
        private void dxmViewMarkupwithDrawing_Click(object sender, EventArgs e)
        {
            try
            {

                GridView gvDocs = (GridView)gdcDoc.FocusedView;
                if (gvDocs.RowCount <= 0)
                    throw (new Exception("Selected document has no attachments. Please add an attachment and retry."));
                DataRow drSelectedRow = gvDocs.GetDataRow(gvDocs.GetSelectedRows()[0]);

                //Send Attachment Details

                if (drSelectedRow != null)
                {
                    int iIDOC_ID = -1;
                    int iAssociationType = -1;
                    int iSelectedDocId = -1;
                    int.TryParse(drSelectedRow["ASSOCIATION_TYPE"].ToString(), out iAssociationType);
                    int.TryParse(drSelectedRow["DOC_ID_ASSO"].ToString(), out iIDOC_ID);
                    int.TryParse(drSelectedRow["LINK_OBJECT_ID"].ToString(), out iSelectedDocId);

                    ViewMarkupWithDocument(iSelectedDocId, iIDOC_ID);                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Opens an associated document through oTools.oIShowObj. Any result other than 1 becomes
        /// an exception carrying sMessage. bCanOpen goes by value as false, so the callee's view of
        /// it never comes back here.
        /// </summary>
        private void ViewAssociatedDocument(int iSelectedDocId, int iAssociatedID, int iAssoicatedType)
        {
            bool bCanOpen = false;
            string sMessage = string.Empty;
            try
            {
                if (oTools.oIShowObj.ViewAssociatedDocument(iSelectedDocId, iAssociatedID, iAssoicatedType, bCanOpen, ref sMessage) != 1)
                    throw new Exception(sMessage);
            }
            catch (System.Exception ex)
            {
                // An empty message is not shown but is still logged. A failure inside ErrorLog is
                // ignored so the handler itself cannot throw.
                if (ex.Message.Length > 0)
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens a referenced document in two stages. The first reads the selected row's ids and
        /// checks that the linked document exists and may be opened. The second loads the reference
        /// details and runs a CheckOut operation on the referenced revision. The status text and
        /// wait cursor set at the start are cleared in the second stage's finally.
        /// </summary>
        private void ViewReferencedDocument()
        {
            bool bCanOpen = false;
            int iRetVal = -1;
            int iDocId = 0;
            int iRevNo = -1;
            int iSelectedObjType = 0;
            int iFRevNo = 0;
            int iVerNo = 0;
            int iSelectedDocId = -1;
            DataSet dsRefernceDocDetails = new DataSet();
            DataSet dsDocList = new DataSet();
            string sMessage = "";
            Document.DocumentTools oTool = new Document.DocumentTools(ref oTools);
            try
            {
                // Shows status message 9094 and the wait cursor while the document is located.
                oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    GridView gvDocs = (GridView)gdcDoc.FocusedView;
                    if (gvDocs.RowCount <= 0)
                        throw (new Exception("Selected document has no attachments. Please add an attachment and retry."));
                    DataRow drSelectedRow = gvDocs.GetDataRow(gvDocs.GetSelectedRows()[0]);
                    if (drSelectedRow != null)
                    {
                        int.TryParse(drSelectedRow["ASSOCIATION_TYPE"].ToString(), out iSelectedObjType);
                        int.TryParse(drSelectedRow["DOC_ID_ASSO"].ToString(), out iDocId);
                        int.TryParse(drSelectedRow["LINK_OBJECT_ID"].ToString(), out iSelectedDocId);
                        int.TryParse(drSelectedRow["LINK_OBJECT_INT_REV_NO"].ToString(), out iFRevNo);
                        int.TryParse(drSelectedRow["LINK_OBJECT_VER_NO"].ToString(), out iVerNo);
                        int.TryParse(drSelectedRow["ASSO_INT_REV_NO"].ToString(), out iRevNo);
                    }
                    // Existence is checked on LINK_OBJECT_ID. A result other than 1, or bCanOpen
                    // false, shows a message and returns from the whole method.
                    iRetVal = oTool.IsDocumentExists(iSelectedDocId, ref bCanOpen, ref sMessage);
                    if (iRetVal != 1)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    // When the user may not open the document, message M_1653 is shown through
                    // oTools.GetMessage with code 708027.
                    if (!bCanOpen)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1653"), 708027, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                }
                catch (Exception exc)
                {

                    MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    try
                    {
                        oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, "Document");
                    }
                    catch { }
                }
                // If the first stage throws instead of returning, its error is shown and logged
                // and this stage still runs, using the ids read so far or their starting values.
                try
                {
                    // Looks up the referenced revision from the link object id, the associated
                    // document id and ASSO_INT_REV_NO. Only the first row of the first table is
                    // used.
                    GetReferenceDocumentDetails(iSelectedDocId, iDocId, iRevNo, ref dsRefernceDocDetails);
                    if (dsRefernceDocDetails != null && dsRefernceDocDetails.Tables.Count > 0 && dsRefernceDocDetails.Tables[0].Rows.Count > 0)
                    {
                        Document.DocumentTools oTool1 = new Document.DocumentTools(ref oTools);
                        oTool1.CreateReferenceDocumentDataset(ref dsDocList);
                        // Builds a one-row list in the schema from CreateReferenceDocumentDataset,
                        // copying the reference's REF_IDOC_ID, SHEET_NO, DOC_NO, REF_INT_REV_NO
                        // and REF_VERSION_NO.
                        DataRow dr = dsDocList.Tables[0].NewRow();
                        dr["IDOC_ID"] = dsRefernceDocDetails.Tables[0].Rows[0]["REF_IDOC_ID"];
                        dr["SHEET_NO"] = dsRefernceDocDetails.Tables[0].Rows[0]["SHEET_NO"];
                        dr["DOC_NO"] = dsRefernceDocDetails.Tables[0].Rows[0]["DOC_NO"];
                        dr["INT_REV_NO"] = dsRefernceDocDetails.Tables[0].Rows[0]["REF_INT_REV_NO"];
                        dr["VERSION_NO"] = dsRefernceDocDetails.Tables[0].Rows[0]["REF_VERSION_NO"];
                        dsDocList.Tables[0].Rows.Add(dr);
                        sMessage = string.Empty;
                        // Runs the CheckOut command on that list. A non-empty sMessage after the
                        // call is treated as a failure.
                        oTool1.ReferenceDocumentOperations(ref dsDocList, (int)DMComments.Commands.CheckOut, ref sMessage, false);
                        if (sMessage.Length > 0)
                            throw new Exception(sMessage);
                    }
                }
                catch (System.Exception ex1)
                {
                    MessageBox.Show(ex1.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    try
                    {
                        oTools.ErrorLog(ex1.ToString(), ex1.Message, " ", this.Name, "Document");
                    }
                    catch { }
                }
                finally
                {
                    // Clears the status text and resets the cursor whether or not the reference
                    // stage succeeded.
                    oTools.Msg();
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (System.Exception ex)
            {

                // Errors that reach the outer handler show the fixed message M_1724 instead of the
                // exception text, which goes only to the error log.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1724"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                oTool = null;
            }
        }
        #endregion
        #endregion
    }
}
