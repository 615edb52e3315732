/*
 * Adds mail items to a task as correspondence documents and shows the task's correspondence in a
 * grid and a tree list, alongside a few menu actions on the document grid. Dropping on the
 * correspondence grid or choosing the single-correspondence menu item leads to
 * ShowAddNewCorrenspondence. That method checks rights, reads the selected mails through
 * AppLink.WrenchOutlookLink, rejects mails already stored, and hands them to
 * Document.DocumentTools.Add_InWBS. It then calls Display_Correspondence, which reloads the rows
 * into the shared oDsCorrespondence field, binds the grid and calls GenerateCorrspondenceTreeList
 * to bind the tree to the same table. IsAttachementValid is the shared gate for the document menu
 * actions: it needs exactly one selected document row and, in View mode, a matching document
 * right.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.Web.Services;
using AppLink;
using Document;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using MOM;
using Nucleus_GateWay;
using Shared;
using Utilities;
using WMsg;
using WSecurity;
using Lassalle.Flow;
using Shared.Enumerators.WorkBreakdown;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        #region Correspondence

        /// <summary>
        /// Writes the header of the first MailDetails row into the correspondence record of
        /// document iDocId through the cDocument gateway. It loads the empty input schema, adds one
        /// INPUT_MAIN row and one INPUT_DOC_CORRESPONDENCE row, both tagged with the Add_Document
        /// process and the same document id, and then calls UpdateDocument. A null dataset, a
        /// dataset with no tables or an empty MailDetails table does nothing. Errors appear in a
        /// message box and are not rethrown, so callers cannot see whether the update happened.
        /// </summary>
        private void UpdateCorresDetails(int iDocId, DataSet oDsOutlookSelectedMails)
        {
            #region Variables
            string[] sTimings = new string[1];
            string[] sCorrespondenceFile = new string[1];



            string MailRecdTime = String.Empty;
            string MailSentTime = String.Empty;
            DataRow Working_Row = null;
            Nucleus_GateWay.cDocument oDocument = null;
            DataSet oDs = new DataSet();
            DataRow oNew = null;
            string s_Description = String.Empty;
            #endregion
            try
            {
                if (oDsOutlookSelectedMails != null && oDsOutlookSelectedMails.Tables.Count > 0)
                {
                    if (oDsOutlookSelectedMails.Tables.Contains("MailDetails") && oDsOutlookSelectedMails.Tables["MailDetails"].Rows.Count > 0)
                    {
                        // Only the first mail row is read; any further rows in MailDetails are
                        // ignored.
                        Working_Row = oDsOutlookSelectedMails.Tables["MailDetails"].Rows[0];

                        #region SAVE RECEIPT DATE

                        // An empty ReceivedTime is kept as an empty string, not parsed, because
                        // Convert.ToDateTime would throw on it; the empty value also stops
                        // MAIL_RECEIPT_DATE from being set below.
                        if (Working_Row["ReceivedTime"].ToString() == String.Empty)
                        {
                            MailRecdTime = String.Empty;
                        }
                        else
                        {
                            // The en-US culture keeps the month abbreviation and the AM/PM marker
                            // in English whatever the machine culture is; for example, a time of
                            // 14:05 is written as 02:05 PM after the day/month/year part.
                            MailRecdTime = Convert.ToDateTime(Working_Row["ReceivedTime"].ToString()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
                        }


                        #endregion

                        #region Save from,to,cc,subject

                        String sFrom = String.Empty;
                        String sTo = String.Empty;
                        String sCC = String.Empty;
                        String sSubject = String.Empty;
                        String sMessage = String.Empty;

                        sFrom = Working_Row["SenderName"].ToString();
                        sTo = Working_Row["To"].ToString();
                        sCC = Working_Row["CC"].ToString();
                        sSubject = Working_Row["Subject"].ToString();

                        // Each header field is cut to its first 200 characters; a 250-character To
                        // list, for example, keeps characters 0 to 199.
                        if (sFrom.Length > 200)
                        {
                            sFrom = sFrom.Substring(0, 200);
                        }
                        if (sTo.Length > 200)
                        {
                            sTo = sTo.Substring(0, 200);
                        }
                        if (sCC.Length > 200)
                        {
                            sCC = sCC.Substring(0, 200);
                        }
                        if (sSubject.Length > 200)
                        {
                            sSubject = sSubject.Substring(0, 200);

                        }

                        #endregion


                        #region Populate INPUT_DOC_CORRESPONDENCE

                        // GetSchema_Document fills oDs with the input tables for the
                        // UpdateCorrespondence operation; a result other than Success turns
                        // s_Description into the exception message that the catch shows.
                        oDocument = new Nucleus_GateWay.cDocument(ref oTools);
                        if (oDocument.GetSchema_Document(NucleusEnumerators.Document.Operations.UpdateCorrespondence, ref oDs, ref s_Description) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                            throw new Exception(s_Description);

                        // The INPUT_MAIN row names the process and the document, and the
                        // correspondence row below repeats both values.
                        oNew = oDs.Tables["INPUT_MAIN"].NewRow();
                        oNew["PROCESS_ID"] = (int)NucleusEnumerators.Wrench_Processes.Add_Document;
                        oNew["IDOC_ID"] = iDocId;
                        oDs.Tables["INPUT_MAIN"].Rows.Add(oNew);
                        oDs.AcceptChanges();


                        oNew = oDs.Tables["INPUT_DOC_CORRESPONDENCE"].NewRow();
                        oNew["PROCESS_ID"] = (int)NucleusEnumerators.Wrench_Processes.Add_Document;
                        oNew["IDOC_ID"] = iDocId;
                        oNew["MAIL_FROM"] = sFrom;
                        oNew["MAIL_TO"] = sTo;
                        oNew["MAIL_CC"] = sCC;
                        // MAIL_RECEIPT_DATE is assigned only when a receipt time was read, so a
                        // mail without one leaves that column at its default.
                        if (MailRecdTime.Length > 0) oNew["MAIL_RECEIPT_DATE"] = MailRecdTime;
                        oNew["MAIL_BODY"] = sMessage;
                        oNew["MAIL_TO"] = sTo;


                        oDs.Tables["INPUT_DOC_CORRESPONDENCE"].Rows.Add(oNew);
                        oDs.AcceptChanges();

                        // The whole filled dataset goes to UpdateDocument in one call; a failure
                        // text becomes the exception message.
                        if (oDocument.UpdateDocument(ref oDs, ref s_Description) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                            throw new Exception(s_Description);

                        #endregion

                    }
                }
            }
            catch (Exception e)
            {
                // The error is shown with an information icon and then swallowed.
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Any drop on the correspondence grid starts the add flow with blFromMenu false, so mails
        /// are read through the link class. The drag data in e is not read here;
        /// ShowAddNewCorrenspondence uses the files field or the current mail selection. The -1 and
        /// empty arguments fill the group, parent, direction, key and master-document parameters.
        /// </summary>
        private void gdcCorrespondence_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView grdvwEmail = gdcCorrespondence.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                ShowAddNewCorrenspondence(-1, -1, String.Empty, false, -1, -1, -1, string.Empty);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Delegates to HandleDragEnter, which decides the drop effect; any error from it is shown
        /// in a message box.
        /// </summary>
        private void gdcCorrespondence_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                HandleDragEnter(sender, e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Shows a status message and a wait cursor, then checks rights unless iCalledFromWS is 1.
        /// When not called from the menu, it reads the selected mails and stops if none can be read
        /// or if the first one is already stored. MapFields fills the mapping dataset, and
        /// DocumentTools.Add_InWBS adds the document under the task. If Add_InWBS returns 1 and the
        /// new id is found in DOC_INFO, the correspondence grid and tree are reloaded.
        /// </summary>
        private void ShowAddNewCorrenspondence(int iGroupMailId, int iParentMailId, string sGroupCaption, bool blFromMenu, int iMailDirection, int iGenoKey, int iMDoc_ID, string sDocNo)
        {

            int ifDocID = -1;
            int iNewDoc_Id = 0;
            int iDocumentTaskRev_Was = 0;
            int sWF_Sucess = 0;
            string sMsg = "";
            string sWFMsg = "New document is successfully saved";
            string[] sMailFilter = new string[1];
            System.Data.DataSet oValidateSet = new System.Data.DataSet();
            // The status message and wait cursor set here are cleared by the exits after the mail
            // read, the duplicate check and Add_InWBS, and by the end of the method; the two
            // security exits return without clearing them.
            oTools.Msg(WMsg.MsgManager.GetMessage("M_16800"));
            Cursor.Current = Cursors.WaitCursor;

            string[] sGetIDOC_ID = new string[1];
            DataSet oDsOutlookSelectedMails = null;
            DataSet oDsProperties = new System.Data.DataSet();
            try
            {

                // An iCalledFromWS value of 1 skips both security checks below.
                if (iCalledFromWS != 1)
                {
                    cSecurity oNuke_Sec = new cSecurity(ref oTools);
                    NucleusEnumerators.ReturnCode_Nucleus iRet = (NucleusEnumerators.ReturnCode_Nucleus)int.MinValue;
                    NucleusEnumerators.SecurityAccess SecurityAccess = new NucleusEnumerators.SecurityAccess();
                    // CheckSecurity asks for the AdoptTask right on the work breakdown structure
                    // iWBS_ID. On Success, a non-empty sMsg still stops the add and is shown as
                    // information. On any other result, the task-level SM_CheckSecurity for
                    // Adopt_Existing on iTask_ID is used instead, and a false result stops the add
                    // with its sMsg.
                    iRet = oNuke_Sec.CheckSecurity<NucleusEnumerators.WorkbreakdownStructure.Security>(iWBS_ID,NucleusEnumerators.Nucleus_Objects.Task_Management_Structure, NucleusEnumerators.WorkbreakdownStructure.Security.AdoptTask, oTools.LoginName, out SecurityAccess, out sMsg);

                    if (iRet == NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        if (sMsg.Length > 0)
                        {
                            MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    else if (!oSecurityCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Task, iTask_ID, oTools.LoginName, CSecurity.SecurityAccess.Adopt_Existing, out sMsg))
                    {
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                if (!blFromMenu)
                {
                    AppLink.WrenchOutlookLink Olook = new AppLink.WrenchOutlookLink();
                    // When the files field holds entries, the mails are read from those files;
                    // otherwise they come from the link class's current selection.
                    if (files != null && files.Length != 0)
                        oDsOutlookSelectedMails = Olook.Get_SelectedMails(0, files, out sMsg);
                    else
                        oDsOutlookSelectedMails = Olook.Get_SelectedMails(0, out sMsg);



                    // A null result, a result with no tables or an empty first table all count as
                    // unreadable, and the add stops here.
                    if (oDsOutlookSelectedMails == null || oDsOutlookSelectedMails.Tables.Count == 0 || (oDsOutlookSelectedMails.Tables[0].Rows.Count == 0))
                    {
                        MessageBox.Show("Unable to read mail details from outlook.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        oTools.Msg();
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                    else
                    {
                        if (iDragAttach != 1)
                        {
                            // The duplicate check is skipped when iDragAttach is 1. It looks in
                            // DOC_CORRESPONDENCE for the first mail's sender, subject and receipt
                            // time. Single quotes are doubled so that a name like O'Neil becomes
                            // O''Neil inside the N'' literal. The time uses yyyy-MM-dd HH:mm:ss, a
                            // 24-hour form that matches SQL Server convert style 20, so the match
                            // is to the second.
                            sMailFilter[0] = "*,SELECT CORR_ID FROM DOC_CORRESPONDENCE WHERE MAIL_FROM=N'" + oDsOutlookSelectedMails.Tables[0].Rows[0]["SenderName"].ToString().Replace("'", "''") + "' AND MAIL_SUBJECT=N'" + oDsOutlookSelectedMails.Tables[0].Rows[0]["Subject"].ToString().Replace("'", "''") + "' AND convert(varchar,MAIL_RECEIPT_DATE,20)=N'" + Convert.ToDateTime(oDsOutlookSelectedMails.Tables[0].Rows[0]["ReceivedTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "'";
                            int iRet_ExistingMailCheck = oTools.GetData(oTools.Native, sMailFilter, ref oValidateSet, ref sMsg);
                            // A GetData result of -1 skips the test, and the add goes on as if the
                            // mail were new.
                            if (iRet_ExistingMailCheck != -1)
                            {
                                if (oValidateSet != null && oValidateSet.Tables.Count > 0 &&
                                    oValidateSet.Tables[0].Rows.Count > 0)
                                {
                                    // Only a row with a non-empty CORR_ID counts as an existing
                                    // copy.
                                    if (oValidateSet.Tables[0].Rows[0]["CORR_ID"].ToString() != String.Empty)
                                    {
                                        MessageBox.Show("Selected mail is already added.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        oTools.Msg();
                                        Cursor.Current = Cursors.Default;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

                // MapFields fills oDsProperties, which is handed to DocumentTools as
                // oDsCorrespMapDetails just below.
                MapFields(ref oDsProperties);

                // The DocumentTools properties are set before Add_InWBS so that call runs with the
                // mail option shown, this form as its caller and the correspondence flag set to 1.
                Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
                oDocTools.oDsCorrespMapDetails = oDsProperties;
                oDocTools.ShowMailOption = true;
                oDocTools.FrmCalledFrom = this;
                oDocTools.AddCorrespodence = 1;
                // Add_InWBS gets the task, revision and order ids, the mail dataset (null when
                // started from the menu) and the group, parent, direction, key and master-document
                // values. It returns 1 on success and gives back the new document id in
                // iNewDoc_Id.
                ifDocID = oDocTools.Add_InWBS(iTask_ID, iTaskRevNo, iOrder_ID, out iNewDoc_Id, new Document.DocumentTools.DocumentTaskRevsionData(-1, -1, -1, ""), true, 0, ref oDsOutlookSelectedMails, iGroupMailId, iParentMailId, ref sGroupCaption, iMailDirection, iGenoKey, ref iDocumentTaskRev_Was, iMDoc_ID, sDocNo, out sMsg);
                // Any result other than 1 shows sMsg and stops without reloading the list.
                if (ifDocID != 1)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    oTools.Msg();
                    Cursor.Current = Cursors.Default;
                    return;
                }
                if (ifDocID == 1)
                {
                    // A positive new id is looked up in DOC_INFO, and the list is reloaded only if
                    // that row exists; the GetData return stored in ifDocID is not checked.
                    if (iNewDoc_Id > 0)
                    {

                        DataSet oDsNewDoc = new DataSet();
                        sGetIDOC_ID = null;
                        sGetIDOC_ID = new String[1];
                        sGetIDOC_ID[0] = "*,SELECT IDOC_ID FROM  DOC_INFO WHERE IDOC_ID =" + iNewDoc_Id;

                        ifDocID = oTools.GetData(oTools.Native, sGetIDOC_ID, ref oDsNewDoc, ref sMsg);
                        if (oDsNewDoc != null && oDsNewDoc.Tables.Count > 0 && oDsNewDoc.Tables[0].Rows.Count > 0)
                        {
                            Display_Correspondence();


                        }
                    }
                }

            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            if (iNewDoc_Id != 0)
            {
                if (sWF_Sucess == -1)
                {
                    sWFMsg += ", But failed to start workflow";
                }
            }


            // This reset is also reached after an exception, because the catch does not return.
            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Reloads the correspondence of the current task and revision into oDsCorrespondence and
        /// keeps only the first row for each IDOC_ID. It then binds the grid, focuses a row, fills
        /// the file icons and rebuilds the tree list. When iTask_ID is not positive it returns
        /// before touching the grid, and the finally block still resets the status and cursor.
        /// </summary>
        private void Display_Correspondence()
        {
            try
            {
                List<NucleusEnumerators.Task.TaskProperties> lTaskProperties = new List<NucleusEnumerators.Task.TaskProperties>();
                string s_Description = string.Empty;

                // The task gateway is created on first use and kept in the field for later calls.
                if (oNucleus_Task == null)
                    oNucleus_Task = new cWorkBreakdownStructure(ref oTools);

                if (iTask_ID > 0)
                {
                    // Each reload starts from a new dataset; the grid stays bound to the previous
                    // table until the DataSource assignment below.
                    oDsCorrespondence = new DataSet();
                    lTaskProperties.Add(NucleusEnumerators.Task.TaskProperties.Correspondence);
                    if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo, lTaskProperties, ref oDsCorrespondence, ref s_Description) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                        throw new Exception(s_Description);


                    DataSet Corrsp = new DataSet();
                    DataRow Working_Row = null;
                    Int32 DocId = -1;
                    Int32 DocIdTempTable = -1;
                    int duplicateFlag = 0;

                    // Clone copies only the schema, so Corrsp starts with the same tables and no
                    // rows.
                    Corrsp = oDsCorrespondence.Clone();


                    if (oDsCorrespondence != null && oDsCorrespondence.Tables.Count > 0 && oDsCorrespondence.Tables[0].Rows.Count > 0)
                    {
                        // Each loaded row is compared with every row kept so far and is imported
                        // only if its IDOC_ID is new; for example, rows with IDOC_ID 7, 9, 7 keep
                        // the first 7 and the 9. An IDOC_ID that fails to parse becomes 0, so all
                        // such rows collapse into one. The loop bound reads table 0 while the rows
                        // come from CORRESPONDENCE_DETAILS, so that table must be the first one.
                        for (int i = 0; i < oDsCorrespondence.Tables[0].Rows.Count; i++)
                        {
                            Working_Row = oDsCorrespondence.Tables["CORRESPONDENCE_DETAILS"].Rows[i];
                            int.TryParse(oDsCorrespondence.Tables["CORRESPONDENCE_DETAILS"].Rows[i]["IDOC_ID"].ToString(), out DocId);

                            for (int j = 0; j < Corrsp.Tables["CORRESPONDENCE_DETAILS"].Rows.Count; j++)
                            {
                                int.TryParse(Corrsp.Tables[0].Rows[j]["IDOC_ID"].ToString(), out DocIdTempTable);
                                if (DocIdTempTable == DocId)
                                {
                                    duplicateFlag = 1;
                                }
                            }
                            if (duplicateFlag == 0)
                            {
                                Corrsp.Tables["CORRESPONDENCE_DETAILS"].ImportRow(Working_Row);
                                Corrsp.AcceptChanges();
                            }
                            duplicateFlag = 0;
                        }
                    }
                    // The filtered copy replaces the loaded data only when it kept at least one
                    // row; otherwise the empty loaded set stays in place.
                    if (Corrsp != null && Corrsp.Tables.Count > 0 && Corrsp.Tables["CORRESPONDENCE_DETAILS"].Rows.Count > 0)
                    {
                        oDsCorrespondence = null;
                        oDsCorrespondence = Corrsp;
                    }

                }
                else
                    return;


                // The grid table is keyed on CORR_ID together with GROUP_CORR_ID; setting a key on
                // rows that repeat it throws, and the outer catch reports that error.
                oDsCorrespondence.Tables[0].PrimaryKey = new System.Data.DataColumn[] { oDsCorrespondence.Tables[0].Columns["CORR_ID"], oDsCorrespondence.Tables[0].Columns["GROUP_CORR_ID"] };
                oDsCorrespondence.AcceptChanges();
                // BeginUpdate and EndUpdate wrap the rebinding so the grid redraws once, after
                // both the DataSource and the MainView are set.
                gdcCorrespondence.BeginUpdate();
                gdcCorrespondence.DataSource = oDsCorrespondence.Tables[0];
                gdcCorrespondence.MainView = gvCorrespondence;
                gdcCorrespondence.EndUpdate();
                gvCorrespondence.ExpandAllGroups();
                gvCorrespondence.ClearSelection();
                if (oDsCorrespondence.Tables[0].Rows.Count > 0)
                {
                    gdcCorrespondence.Focus();
                    // The row handle RowCount - 2 is focused and selected; with a RowCount of 5,
                    // for example, handle 3 is used.
                    gvCorrespondence.FocusedRowHandle = gvCorrespondence.RowCount - 2;
                    gvCorrespondence.SelectRow(gvCorrespondence.RowCount - 2);
                    
                }

                // The icon lookup has its own empty catch, so a failure there does not stop the
                // tree-list build.
                try
                {
                    DataTable dt = oDsCorrespondence.Tables[0];
                    Shared.RegTools.GetFileIcon(ref dt, ref riicCorFileType, "FILE_ICONS", ref imgFileTypes);
                }
                catch { }

                // The tree is rebuilt from the same table after the grid has been bound.
                GenerateCorrspondenceTreeList();
            }
            catch (Exception ex1)
            {
                MessageBox.Show(ex1.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // The finally block clears the status and cursor on every path, including the
                // early return when there is no task id.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }

        }
        /// <summary>
        /// Binds the tree list to oDsCorrespondence's first table, so it must run after
        /// Display_Correspondence has filled that field. CORR_ID is the node key and PARENT_CORR_ID
        /// points to the parent, so a row appears under the row whose CORR_ID equals its parent
        /// value.
        /// </summary>
        private void GenerateCorrspondenceTreeList()
        {
            try
            {
                oDsCorrespondence.Tables[0].DefaultView.Sort = "CORR_ID DESC";
                // The composite key set by Display_Correspondence is cleared before the key is set
                // to CORR_ID alone.
                oDsCorrespondence.Tables[0].PrimaryKey = null;



                // Two rows that share a CORR_ID but differ in GROUP_CORR_ID would make this
                // assignment throw, and the catch below would report it.
                oDsCorrespondence.Tables[0].PrimaryKey = new System.Data.DataColumn[] { oDsCorrespondence.Tables[0].Columns["CORR_ID"]};
                oDsCorrespondence.AcceptChanges();
                xtlCorrespondance.OptionsSelection.MultiSelect = true;
                xtlCorrespondance.KeyFieldName = "CORR_ID";
                xtlCorrespondance.ParentFieldName = "PARENT_CORR_ID";
                // Binding the DefaultView instead of the table lets the tree follow the CORR_ID
                // DESC sort, so higher ids come first.
                xtlCorrespondance.DataSource = oDsCorrespondence.Tables[0].DefaultView;
                xtlCorrespondance.FocusedNode = xtlCorrespondance.Nodes.FirstNode;

                if (oDsCorrespondence.Tables[0].Rows.Count > 0)
                {
                    xtlCorrespondance.FocusedNode = xtlCorrespondance.Nodes.FirstNode;
                    xtlCorrespondance.Nodes.FirstNode.Selected = true;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // The error is also written to the log; a failure while logging is ignored.
                try { oTools.ErrorLog(ex.Message, ex.Message, "GenerateCorrspondenceTreeList", this.Name, "WorkBreakdown"); }
                catch { }
            }
        }


        private void cmnuAddReply_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Opens the notification dialog for one correspondence. More than one selected tree node
        /// stops it, and ValidateReply must also pass. The CORR_ID and IDOC_ID come from the first
        /// selected row of the grid's default view, not from the tree. Errors are only logged, with
        /// no message to the user.
        /// </summary>
        private void tsmSetNotification_Click(object sender, EventArgs e)
        {
            try
            {
                // This check covers only the tree selection; zero selected nodes passes it and is
                // left to ValidateReply.
                if (xtlCorrespondance.Selection.Count > 1)
                {
                    MessageBox.Show("Please select only one correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (ValidateReply())
                {

                    DevExpress.XtraGrid.Views.Grid.GridView grdvwEmail = (DevExpress.XtraGrid.Views.Grid.GridView)gdcCorrespondence.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                    // Convert.ToInt32 throws on an empty CORR_ID or IDOC_ID; the catch logs that
                    // error without showing it.
                    DataRow oDrw = (DataRow)grdvwEmail.GetDataRow(grdvwEmail.GetSelectedRows()[0]);
                    Document.frmCorrNotification oEmailNotification = new Document.frmCorrNotification(ref oTools, Convert.ToInt32(oDrw["CORR_ID"].ToString()), Convert.ToInt32(oDrw["IDOC_ID"].ToString()));
                    oEmailNotification.ShowDialog();
                
                }

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }



        /// <summary>
        /// The checks run in this order: old revision, edit permission, non-empty grid, then the
        /// focus and selection rules. After that, the group-caption dialog opens for the first
        /// selected row, and the list is reloaded whatever the dialog returned.
        /// </summary>
        private void tsmEditCorrGroupCaption_Click(object sender, System.EventArgs e)
        {
            if (bIsCalledForOldRevision)
            {
                MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Without details permission, b_CanEditTask decides; any other permission level passes
            // this check.
            if (Det_Edit_Perm == frmTaskDetails.Details_Edit_Permission.No_Permission)
            {
                if (!b_CanEditTask)
                {
                    MessageBox.Show(sDenyTaskGenoMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            if (gvCorrespondence.RowCount <= 0)
            {
                MessageBox.Show("No correspondence group exist for this task.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }


            DevExpress.XtraGrid.Views.Grid.GridView grdvwEmail = gdcCorrespondence.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
            int rowCnt = (grdvwEmail as DevExpress.XtraGrid.Views.Grid.GridView).SelectedRowsCount;
            // The code treats a non-null FocusedValue as a focused data cell and rejects it, so
            // only a focus that yields no cell value goes on; more than one selected row is then
            // rejected as well.
            if (((DevExpress.XtraGrid.Views.Grid.GridView)grdvwEmail).FocusedValue != null)
            {
                MessageBox.Show("Please select one correspondence group.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (((DevExpress.XtraGrid.Views.Grid.GridView)grdvwEmail).FocusedValue == null && ((grdvwEmail as DevExpress.XtraGrid.Views.Grid.GridView).SelectedRowsCount > 1))
            {
                MessageBox.Show("Please select only one correspondence group.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            DevExpress.XtraGrid.Views.Grid.GridView grdvwEmailCorr = gdcCorrespondence.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
            try
            {
                if (grdvwEmailCorr.RowCount >= 1)
                {
                    string sGroup_Caption = string.Empty;
                    // An empty selection returns silently; otherwise the dialog is seeded with the
                    // first selected row's GROUP_CAPTION and the task id.
                    if (grdvwEmailCorr.GetSelectedRows().Length == 0) return;
                    DataRow oRow = (DataRow)grdvwEmailCorr.GetDataRow(grdvwEmailCorr.GetSelectedRows()[0]);
                    Document.frmEditCorrGroupHeader frmEditHeader = new Document.frmEditCorrGroupHeader(ref oTools);
                    frmEditHeader.sHeaderCaption = oRow["GROUP_CAPTION"].ToString();
                    frmEditHeader.iObjectId = iTask_ID;
                    frmEditHeader.iObjectType = (int)NucleusEnumerators.Task.TaskCorrespondene.GroupCapton;
                    // The dialog is modal, so the reload below runs only after it closes, and it
                    // shows any caption saved there.
                    frmEditHeader.ShowDialog();


                    Display_Correspondence();
                    gvCorrespondence.ExpandAllGroups();

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        /// <summary>
        /// Needs one selected document and the AddSquadCheckComments right, which is what
        /// EditDocumentComments maps to in IsAttachementValid. It then opens the comments handling
        /// and refreshes the document grid.
        /// </summary>
        private void cmuSquadcheckcomments_Click(
                    object sender, System.EventArgs e)
        {
            try
            {

                if (IsAttachementValid(CSecurity.SecurityAccess.EditDocumentComments,
                                          frmTaskDetails.OperationMode.View))
                {
                    DocumentDetailsSquadCheckComments(
                                Shared.Enumerators.WorkBreakdown.ObjectType.Document);
                    Display_Documents();
                }
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, so it reaches the caller of the event
                // handler.
                throw;
            }
        }



        /// <summary>
        /// Follows the same steps as the comments action, but the EditSpectorReport access maps to
        /// the UploadSpectorCheckFile right before the file handling runs and the document grid is
        /// refreshed.
        /// </summary>
        private void tsmSpectorFile_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (IsAttachementValid(CSecurity.SecurityAccess.EditSpectorReport,
                                          frmTaskDetails.OperationMode.View))
                {
                    DocumentDetailsSpectorFile(
                                    Shared.Enumerators.WorkBreakdown.ObjectType.Document);
                    Display_Documents();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true only when exactly one row is selected in gdcDoc's focused view, that row's
        /// OBJECT_TYPE is Document and, in View mode, the mapped document right is granted and not
        /// denied. Any other mode skips the rights check. Each failure shows its own message, and
        /// an exception is logged and returns false.
        /// </summary>
        private bool IsAttachementValid(WSecurity.CSecurity.SecurityAccess oSecurityAccess,
                                         frmTaskDetails.OperationMode eAddView)
        {
            bool bVal = true;

            try
            {
                DataRow oDRow = null;
                DevExpress.XtraGrid.Views.Grid.GridView grdv = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                // A null focused value or an empty selection is reported as nothing selected.
                if ((grdv as DevExpress.XtraGrid.Views.Grid.GridView).FocusedValue == null || (grdv as DevExpress.XtraGrid.Views.Grid.GridView).SelectedRowsCount < 1)
                {
                    MessageBox.Show("Please select at least one document.", oTools.ApplicationName,
                                      MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    bVal = false;
                }
                else if ((grdv as DevExpress.XtraGrid.Views.Grid.GridView).FocusedValue != null)
                {
                    if ((grdv as DevExpress.XtraGrid.Views.Grid.GridView).SelectedRowsCount > 1)
                    {
                        MessageBox.Show("Please select only one document.", oTools.ApplicationName,
                                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        bVal = false;
                    }
                    else if ((grdv as DevExpress.XtraGrid.Views.Grid.GridView).SelectedRowsCount == 1)
                    {
                        oDRow = (DataRow)grdv.GetDataRow(grdv.GetSelectedRows()[0]);
                        // Any OBJECT_TYPE other than Document is rejected; a non-numeric value
                        // makes Convert.ToInt32 throw, which ends in the catch with false.
                        if ((Convert.ToInt32(oDRow["OBJECT_TYPE"].ToString()) != (int)Shared.Enumerators.WorkBreakdown.ObjectType.Document) || (Convert.ToInt32(oDRow["OBJECT_TYPE"].ToString()) == (int)Shared.Enumerators.WorkBreakdown.ObjectType.Task))
                        {
                            MessageBox.Show("Selected item is not a document", oTools.ApplicationName,
                                              MessageBoxButtons.OK, MessageBoxIcon.Information);
                            bVal = false;
                        }
                        else
                        {
                            if (eAddView == frmTaskDetails.OperationMode.View)
                            {
                                bool bRet = false;
                                int idObjectId = -1;
                                int.TryParse(oDRow["IDOC_ID"].ToString(), out idObjectId);

                                string s_Description = "";
                                WSecurity.CSecurity oNuke_Sec = new WSecurity.CSecurity(ref oTools);
                                NucleusEnumerators.SecurityAccess SecurityAccess = new NucleusEnumerators.SecurityAccess();

                                // The Nucleus security gateway is created on first use and kept in
                                // oNucSecurity.
                                if (oNucSecurity == null)
                                    oNucSecurity = new Nucleus_GateWay.cSecurity(ref oTools);

                                // View maps to View, Export to Download, and Approve and Reserve
                                // both to ReservationOnCheckOut. EditSpectorReport maps to
                                // UploadSpectorCheckFile, EditDocumentComments to
                                // AddSquadCheckComments, and both reference-document accesses to
                                // GroupHeader. Any other value leaves eSuccess, which is a field,
                                // at its previous result and SecurityAccess at its default.
                                switch (oSecurityAccess)
                                {
                                    case CSecurity.SecurityAccess.View:
                                        eSuccess = oNucSecurity.CheckSecurity<NucleusEnumerators.Document.Security>(idObjectId, NucleusEnumerators.Nucleus_Objects.Document,
                                                        NucleusEnumerators.Document.Security.View, oTools.LoginName, out SecurityAccess, out s_Description);
                                        break;
                                    case CSecurity.SecurityAccess.Export:
                                        eSuccess = oNucSecurity.CheckSecurity<NucleusEnumerators.Document.Security>(idObjectId, NucleusEnumerators.Nucleus_Objects.Document,
                                                            NucleusEnumerators.Document.Security.Download, oTools.LoginName, out SecurityAccess, out s_Description);
                                        break;
                                    case CSecurity.SecurityAccess.Approve:
                                        eSuccess = oNucSecurity.CheckSecurity<NucleusEnumerators.Document.Security>(idObjectId, NucleusEnumerators.Nucleus_Objects.Document,
                                                        NucleusEnumerators.Document.Security.ReservationOnCheckOut, oTools.LoginName, out SecurityAccess, out s_Description);
                                        break;
                                    case CSecurity.SecurityAccess.Reserve:
                                        eSuccess = oNucSecurity.CheckSecurity<NucleusEnumerators.Document.Security>(idObjectId, NucleusEnumerators.Nucleus_Objects.Document,
                                                        NucleusEnumerators.Document.Security.ReservationOnCheckOut, oTools.LoginName, out SecurityAccess, out s_Description);
                                        break;
                                    case CSecurity.SecurityAccess.EditSpectorReport:
                                        eSuccess = oNucSecurity.CheckSecurity<NucleusEnumerators.Document.Security>(idObjectId, NucleusEnumerators.Nucleus_Objects.Document,
                                                        NucleusEnumerators.Document.Security.UploadSpectorCheckFile, oTools.LoginName, out SecurityAccess, out s_Description);
                                        break;
                                    case CSecurity.SecurityAccess.EditDocumentComments:
                                        eSuccess = oNucSecurity.CheckSecurity<NucleusEnumerators.Document.Security>(idObjectId, NucleusEnumerators.Nucleus_Objects.Document,
                                                        NucleusEnumerators.Document.Security.AddSquadCheckComments, oTools.LoginName, out SecurityAccess, out s_Description);
                                        break;
                                    case CSecurity.SecurityAccess.Add_Reference_Document:
                                        eSuccess = oNucSecurity.CheckSecurity<NucleusEnumerators.Document.Security>(idObjectId, NucleusEnumerators.Nucleus_Objects.Document,
                                                        NucleusEnumerators.Document.Security.GroupHeader, oTools.LoginName, out SecurityAccess, out s_Description);
                                        break;
                                    case CSecurity.SecurityAccess.Edit_Reference_Document:
                                        eSuccess = oNucSecurity.CheckSecurity<NucleusEnumerators.Document.Security>(idObjectId, NucleusEnumerators.Nucleus_Objects.Document,
                                                        NucleusEnumerators.Document.Security.GroupHeader, oTools.LoginName, out SecurityAccess, out s_Description);
                                        break;
                                }


                                // Access fails when the call is not Success or the returned access
                                // is Deny, and s_Description is shown as the reason.
                                if (eSuccess != NucleusEnumerators.ReturnCode_Nucleus.Success || SecurityAccess == NucleusEnumerators.SecurityAccess.Deny)
                                {
                                    bRet = false;
                                }
                                else
                                {
                                    bRet = true;


                                }
                                if (bRet == false)
                                {
                                    MessageBox.Show(s_Description, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    bVal = false;

                                }
                            }


                        }
                    }
                }
                return bVal;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch { }
                // After logging, the method reports the attachment as not valid.
                return bVal = false;

            }
        }





        /// <summary>
        /// Disables Save while ProcessOkApply runs so a second click cannot start another save. The
        /// button is enabled again only when ProcessOkApply returns normally; after an exception it
        /// stays disabled and the error is only logged.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                btnSave.Enabled = false;
                ProcessOkApply(frmTaskDetails.OperationRequested.Save);
                btnSave.Enabled = true;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch { }
            }

        }

        /// <summary>
        /// Adds correspondence from the menu. It needs a saved task (iTask_ID greater than 0), the
        /// correspondence tab to be the selected page, a current revision and edit permission. With
        /// another tab selected it does nothing. The finally block expands the grid groups on every
        /// path.
        /// </summary>
        private void singleCorrespondenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (iTask_ID <= 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17161"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if (this.xtcTaskProperties.SelectedTabPage == this.xtpCorrespondence)
                {
                    if (bIsCalledForOldRevision)
                    {
                        MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (Det_Edit_Perm == frmTaskDetails.Details_Edit_Permission.No_Permission)
                    {
                        // The message depends on which flag fails, with the WBS flag checked
                        // first; the method returns in every no-permission case, even when both
                        // flags are true.
                        if (!b_CanEditWbs)
                            MessageBox.Show(sDenyWbsEditMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        else if (!b_CanEditTask)
                            MessageBox.Show(sDenyTaskGenoMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                        return;
                    }
                    // Passing blFromMenu true skips the mail read and the duplicate check, so
                    // Add_InWBS receives a null mail dataset.
                    ShowAddNewCorrenspondence(-1, -1, String.Empty, true, -1, -1, -1, string.Empty);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch { }
            }
            finally
            {
                // Groups are expanded here even after an early return or a logged error.
                gvCorrespondence.ExpandAllGroups();
            }
        }

    }
}
