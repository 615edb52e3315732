/*
 * Lets each user choose which items of the task context menu cmnuTaskMenu are shown and stores
 * that choice, and attaches a file, folder or mail item dropped on the task tree or grid to the
 * selected task. ConfigureSearchMenu copies the menu items into the shared objCmnu array and
 * rebuilds the menu from stored MENU_ITEM_DETAILS rows. tsmConfigure_Click puts items back from
 * that array, makes sure a FORM_MENU_MSTR record exists, and opens frmConfigureDetails on the same
 * menu and array. Both drop handlers call SelectFileOrFolder. It turns the dropped data into one
 * local path in the form fields sAddDocFilePath and eAddFileType, then calls AddRelatedItemNew.
 * That method checks the selected leaf task, workflow stage and access rights, builds a one-row
 * task table and hands it, with the path, to WBSFunctions.AddRelatedItemsToTask.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.ButtonPanel;
using System.Data;
using System.IO;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Data;
using System.Text;
using DevExpress.Data;
using Utilities;
using System.Reflection.Emit;
using System.Linq;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using AppLink;
using System.Xml.Xsl;
using Microsoft.Win32;
using System.Collections.Concurrent;

namespace WorkBreakdown
{
    public partial class frmWBSMain : Form, Shared.IWBS
    {
        #region "---------------------- Form Events -------------------------"
        /// <summary>
        /// Looks up saved menu settings for the current login, falling back to those of a fixed
        /// shared login. If neither login has any, only an admin may go on. The menu is then
        /// refilled from objCmnu if needed, partly hidden, and the configuration dialog is opened
        /// on it. After the dialog closes, every item is made visible again, the menu is hidden,
        /// and EnableButtons runs. Exceptions from any step are caught and ignored, so a failure
        /// ends the method without a message.
        /// </summary>
        void tsmConfigure_Click(object sender, EventArgs e)
        {
            DataSet dsMenuDetails = new DataSet();
            DataTable dtMenuDetails = new DataTable();
            int iMenuInitCount = cmnuTaskMenu.Items.Count;
            string sFormName = this.Name;
            string[] sSql = new string[2];
            string[] sMessageArray = new string[2];
            string sMessage = string.Empty;
            int iRet = -1;
            try
            {
                try
                {
                    dsMenuDetails = new DataSet();

                    // Both statements go to GetData together. The first selects this login's
                    // non-denied items for this form, project, menu name and the JOB object, in
                    // MENU_ORDER. The second selects the same for the fixed shared login and is
                    // used only when the first returns no rows. Every embedded value passes
                    // through oTools.CompileSQL.
                    sSql[0] = "*, " +
                              "SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED " +
                              "  FROM MENU_ITEM_DETAILS  MID " +
                              "   INNER JOIN FORM_MENU_MSTR " +
                              "   ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                              "   WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' and " +
                              "   FORM_NAME =  N'" + oTools.CompileSQL(sFormName) + "' and " +
                              "   PROJECT =  N'" + oTools.CompileSQL(sProject) + "' and " +
                              "   MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "' and " +
                              "   OBJECT =" + (int)Shared.NucleusEnumerators.Nucleus_Objects.JOB + "  " +
                              "   AND (MID.IS_DENIED is null or MID.IS_DENIED=0) ORDER BY MENU_ORDER ASC ";
                    sSql[1] = "*, " +
                             "SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED " +
                             " FROM MENU_ITEM_DETAILS  MID " +
                             "  INNER JOIN FORM_MENU_MSTR " +
                             "  ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                             "  WHERE LOGIN_NAME = 'WRENCH' and " +
                             "  FORM_NAME =  N'" + oTools.CompileSQL(sFormName) + "' and " +
                             "  PROJECT =  N'" + oTools.CompileSQL(sProject) + "' and " +
                             "  MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "' and " +
                             "  OBJECT =" + (int)Shared.NucleusEnumerators.Nucleus_Objects.JOB + "  " +
                             "  AND (MID.IS_DENIED is null or MID.IS_DENIED=0) ORDER BY MENU_ORDER ASC ";

                    // The result tables follow the order of sSql: Tables[0] is the user's set and
                    // Tables[1] is the shared set. Any return other than RecordBoolean.TRUE ends
                    // the method without a message and without opening the dialog.
                    iRet = oTools.GetData(oTools.Native, sSql, ref dsMenuDetails, ref sMessage);

                    if (iRet != (int)Shared.Enumerators.RecordBoolean.TRUE)
                    {
                        return;
                    }
                    if (dsMenuDetails != null && dsMenuDetails.Tables.Count > 0)
                    {
                        if (dsMenuDetails.Tables[0].Rows.Count > 0)
                        {
                            // The chosen table is copied and put into a new DataSet, because a
                            // DataTable that already belongs to one DataSet cannot be added to
                            // another. After this, Tables[0] always holds the rows that were used,
                            // whichever query supplied them.
                            dtMenuDetails = dsMenuDetails.Tables[0].Copy();
                            dsMenuDetails = new DataSet();
                            dsMenuDetails.Tables.Add(dtMenuDetails);
                        }
                        else if (dsMenuDetails.Tables.Count > 1 && dsMenuDetails.Tables[1].Rows.Count > 0)
                        {
                            dtMenuDetails = dsMenuDetails.Tables[1].Copy();
                            dsMenuDetails = new DataSet();
                            dsMenuDetails.Tables.Add(dtMenuDetails);
                        }
                        else
                        {
                            //user or wrench doesn't have the configuration; check whether he is admin
                            dtMenuDetails = null;

                            //null to be added to denote that the menu ids are not added for this form meaning thereby it is configuration for first time
                            WSecurity.Tools oSecTool = new WSecurity.Tools(ref oTools);
                            // When neither login has stored rows, only a user with admin access
                            // may go on to a first-time setup. Anyone else sees message M_17171
                            // and the dialog is not shown. For an admin, dtMenuDetails stays null.
                            iRet = oSecTool.GetAdminAccess(oTools.LoginName, ref sMessage);
                            if (iRet != (int)Shared.Enumerators.RecordBoolean.TRUE)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_17171"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                    }
                    // Items from the objCmnu snapshot are appended only when the menu holds
                    // exactly one item or as many items as the snapshot. In any other case the
                    // current items are kept as they are.
                    if (cmnuTaskMenu.Items.Count == 1 || cmnuTaskMenu.Items.Count == objCmnu.Length)
                    {
                        for (int i = 0; i < objCmnu.Length; i++)
                        {
                            // The text of the item decides which cast is tried first. If that cast
                            // fails, the catch adds the item with the other ToolStripItem type.
                            string _sToolStrip = objCmnu[i].ToString();
                            if (_sToolStrip.Contains("Separator"))
                            {
                                try
                                {
                                    cmnuTaskMenu.Items.Add((ToolStripSeparator)objCmnu[i]);
                                }
                                catch (Exception ex)
                                {
                                    cmnuTaskMenu.Items.Add((ToolStripMenuItem)objCmnu[i]);
                                }
                            }
                            else
                            {
                                try
                                {
                                    cmnuTaskMenu.Items.Add((ToolStripMenuItem)objCmnu[i]);
                                }
                                catch (Exception ex)
                                {
                                    cmnuTaskMenu.Items.Add((ToolStripSeparator)objCmnu[i]);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                }
                // Items from index 6 onward are hidden, so only the first six stay visible. The
                // menu itself is hidden while the loop runs and shown again when it ends.
                cmnuTaskMenu.Visible = false;
                for (int i = 6; i < cmnuTaskMenu.Items.Count; i++)
                {
                    cmnuTaskMenu.Items[i].Visible = false;
                }
                cmnuTaskMenu.Visible = true;
                // This branch runs only when dtMenuDetails is still non-null and the first table
                // in dsMenuDetails has no rows. It hides items from index 8 onward and then
                // recreates this login's master record: delete, fetch a new id, insert.
                if (dtMenuDetails != null && (dsMenuDetails == null || (dsMenuDetails.Tables.Count < 0 || dsMenuDetails.Tables[0].Rows.Count <= 0)))
                {
                    cmnuTaskMenu.Visible = false;
                    for (int i = 8; i < cmnuTaskMenu.Items.Count; i++)
                    {
                        cmnuTaskMenu.Items[i].Visible = false;
                    }
                    cmnuTaskMenu.Visible = true;

                    // Only sSql[0] is replaced here. ExecuteSQL receives the whole array, and its
                    // second slot still holds the shared-login SELECT built above.
                    sSql[0] = "DELETE  FORM_MENU_MSTR WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' and  " +
                              "MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "' and  PROJECT =  N'" + oTools.CompileSQL(sProject) + "' and  " +
                              "FORM_NAME =  N'" + oTools.CompileSQL(sFormName) + "' and " +
                              "   OBJECT =" + (int)Shared.NucleusEnumerators.Nucleus_Objects.JOB + "  ";

                    iRet = oTools.ExecuteSQL(oTools.Native, sSql, ref sMessageArray, ref sMessage);
                    //Get the next Form_Menu_ID

                    iRet = oTools.GetNextID("NEXT_MENU_ID", "SYS_COUNTERS", ref iMenuID, ref sMessage);
                    // iMenuID is the form field that GetNextID has just filled by reference from
                    // the NEXT_MENU_ID counter in SYS_COUNTERS. The new FORM_MENU_MSTR row uses it
                    // with the current form, menu, project and login.
                    sSql[0] = "INSERT  INTO FORM_MENU_MSTR (MENU_ID, FORM_NAME, MENU_NAME, PROJECT, LOGIN_NAME, OBJECT) VALUES " +
                              "  (" + iMenuID + ",  N'" + oTools.CompileSQL(sFormName) + "' ,  N'" + oTools.CompileSQL(sMenuName) + "' ,  " +
                              "   N'" + oTools.CompileSQL(sProject) + "' ,  N'" + oTools.CompileSQL(oTools.LoginName) + "' ,  " +
                              "   N'" + (int)Shared.NucleusEnumerators.Nucleus_Objects.JOB + "')";

                    iRet = oTools.ExecuteSQL(oTools.Native, sSql, ref sMessageArray, ref sMessage);
                }
                // The menu, the objCmnu snapshot, oTools and the three name strings are all passed
                // by reference, so the dialog can replace any of them. ShowDialog blocks until the
                // user closes it.
                Utilities.frmConfigureDetails frmConfigureMenu = new Utilities.frmConfigureDetails(ref cmnuTaskMenu, ref objCmnu, ref oTools, ref sProject, ref sMenuName, ref sFormName,
                    Shared.Enumerators.ConfigureDetail.Task);
                frmConfigureMenu.ShowDialog();

                // ConfigureSearchMenu fills its newly allocated objCmnu array from the menu only
                // while iNoOfTimes equals 1. Each run of this handler raises the counter by one.
                iNoOfTimes = iNoOfTimes + 1;
                cmnuTaskMenu.Visible = false;
                for (int i = 0; i < cmnuTaskMenu.Items.Count; i++)
                {
                    cmnuTaskMenu.Items[i].Visible = true;
                }
                cmnuTaskMenu.Hide();
                //added on 30-05-2012
                EnableButtons();
            }
            catch (Exception ex)
            {

            }

        }
        /// <summary>
        /// Rebuilds cmnuTaskMenu from the stored settings. It allocates objCmnu with one slot per
        /// current item and copies the items into it only on the first pass, when iNoOfTimes is 1.
        /// If neither query returns rows, it returns and leaves the menu untouched. Otherwise it
        /// either builds a default detail table from the current items, or clears the menu and
        /// re-adds the visible stored items in order, followed by the Configure Menu item.
        /// Exceptions are swallowed.
        /// </summary>
        private void ConfigureSearchMenu()
        {
            DataSet dsMenuDetails;
            DataTable dtMenuDetails;
            int iMenuInitCount = cmnuTaskMenu.Items.Count;
            string sFormName = this.Name;
            string[] sSql = new string[2];
            string[] sMessageArray = new string[2];
            string sMessage = string.Empty;
            int iRet = -1;
            try
            {
                dsMenuDetails = new DataSet();
                objCmnu = new object[cmnuTaskMenu.Items.Count];
                if (iNoOfTimes == 1)
                {
                    for (int i = 0; i < cmnuTaskMenu.Items.Count; i++)
                    {
                        objCmnu[i] = cmnuTaskMenu.Items[i];
                    }
                }

                // These queries match those in tsmConfigure_Click except for two filters. They
                // have no PROJECT condition, and they do not exclude rows whose IS_DENIED flag is
                // set.
                sSql[0] = "*, " +
                          "SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED " +
                          "  FROM MENU_ITEM_DETAILS  MID " +
                          "   INNER JOIN FORM_MENU_MSTR " +
                          "   ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                          "   WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' and " +
                          "   FORM_NAME =  N'" + oTools.CompileSQL(sFormName) + "' and " +
                          "   MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "' and " +
                          "   OBJECT =" + (int)Shared.NucleusEnumerators.Nucleus_Objects.JOB + "  ORDER BY MENU_ORDER ASC ";
                sSql[1] = "*, " +
                         "SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED " +
                         " FROM MENU_ITEM_DETAILS  MID " +
                         "  INNER JOIN FORM_MENU_MSTR " +
                         "  ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                         "  WHERE LOGIN_NAME = 'WRENCH' and " +
                         "  FORM_NAME =  N'" + oTools.CompileSQL(sFormName) + "' and " +
                         "  MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "'  and " +
                         "   OBJECT =" + (int)Shared.NucleusEnumerators.Nucleus_Objects.JOB + "   ORDER BY MENU_ORDER ASC ";

                iRet = oTools.GetData(oTools.Native, sSql, ref dsMenuDetails, ref sMessage);

                if (iRet != (int)Shared.Enumerators.RecordBoolean.TRUE)
                {
                    return;
                }
                if (dsMenuDetails != null && dsMenuDetails.Tables.Count > 0)
                {
                    // The user's table is preferred over the shared-login table. If both are
                    // empty, the method returns before any item is removed. The chosen table is
                    // copied into a new DataSet, so that later code can always read Tables[0].
                    if (dsMenuDetails.Tables[0].Rows.Count > 0)
                        dtMenuDetails = dsMenuDetails.Tables[0].Copy();
                    else if (dsMenuDetails.Tables.Count > 1 && dsMenuDetails.Tables[1].Rows.Count > 0)
                        dtMenuDetails = dsMenuDetails.Tables[1].Copy();
                    else
                        return;
                    dsMenuDetails = new DataSet();
                    dsMenuDetails.Tables.Add(dtMenuDetails);
                }
                if (dsMenuDetails == null || (dsMenuDetails.Tables.Count < 0 || dsMenuDetails.Tables[0].Rows.Count <= 0))
                {
                    // Builds a default detail row for every item the menu had at entry, skipping
                    // the Configure Menu entry. Separators are renamed "Separator 1", "Separator
                    // 2" and so on. iSLNo still advances for the skipped entry, so SL_NO always
                    // equals the item's index in objCmnu. Example: items [&Open, separator,
                    // Configure Menu, Close] give rows (Open, 0), (Separator 1, 1), (Close, 3).
                    int iSeparatorCount = 1;
                    int iSLNo = 0;
                    cmnuTaskMenu.Visible = false;
                    for (int i = 6; i < cmnuTaskMenu.Items.Count; i++)
                    {
                        cmnuTaskMenu.Items[i].Visible = false;
                    }
                    cmnuTaskMenu.Visible = true;
                    dsMenuDetails = new DataSet();
                    // The columns are added to the form field oDtDetails. This needs a table that
                    // has no columns of these names and belongs to no DataSet; otherwise
                    // Columns.Add or Tables.Add throws, and the catch below ends the method.
                    oDtDetails.Columns.Add("MENU_ITEM_NAME", typeof(string));
                    oDtDetails.Columns.Add("VISIBLE", typeof(int));
                    oDtDetails.Columns.Add("SL_NO", typeof(int));
                    oDtDetails.AcceptChanges();

                    dsMenuDetails.Tables.Add(oDtDetails);
                    dsMenuDetails.AcceptChanges();
                    dsMenuDetails.Tables[0].TableName = "Details";
                    dsMenuDetails.AcceptChanges();
                    // The loop runs to the item count captured on entry and reads objCmnu[i]. It
                    // therefore depends on the snapshot having been filled on the first pass.
                    // VISIBLE takes the current Visible state of the menu item at the same index,
                    // stored as "1" or "0" and converted by the int column.
                    for (int i = 0; i < iMenuInitCount; i++)
                    {
                        sTmp = objCmnu[i].ToString();
                        if (sTmp != "Configure Menu")
                        {
                            sTmp = sTmp.Replace("&", "");
                            if (sTmp.Contains("Separator"))
                            {
                                string sIndex = iSeparatorCount.ToString();
                                string sSeparate = "Separator ";
                                sTmp = sSeparate + sIndex;
                                iSeparatorCount = iSeparatorCount + 1;
                            }
                            oRowDetails = dsMenuDetails.Tables["Details"].NewRow();
                            oRowDetails["MENU_ITEM_NAME"] = sTmp;
                            if (cmnuTaskMenu.Items[i].Visible)
                            {
                                oRowDetails["VISIBLE"] = "1";
                            }
                            else
                            {
                                oRowDetails["VISIBLE"] = "0";
                            }
                            oRowDetails["SL_NO"] = iSLNo;
                            dsMenuDetails.Tables["Details"].Rows.Add(oRowDetails);
                            dsMenuDetails.AcceptChanges();
                        }
                        iSLNo = iSLNo + 1;
                    }
                }
                else
                {
                    // iConfureIndex ends up as the last index whose text is exactly "Configure
                    // Menu". If no such item exists, it keeps whatever value it had before.
                    for (int j = 0; j < objCmnu.Length; j++)
                    {
                        if (objCmnu[j].ToString().Equals("Configure Menu"))
                        {
                            iConfureIndex = j;
                        }
                    }
                    if (dsMenuDetails.Tables[0].Rows.Count != 0)
                    {
                        int iToolCount = cmnuTaskMenu.Items.Count;
                        // All items are removed, last index first. Then, for each stored row in
                        // order, the object at objCmnu[SL_NO] is re-added if VISIBLE parses to 1.
                        // A row whose VISIBLE is 0 or not a number is skipped, because TryParse
                        // yields 0 on failure. Example: rows (Close, 1, 3) and (Open, 0, 0) leave
                        // only objCmnu[3] in the menu.
                        for (int i = iToolCount - 1; i >= 0; i--)
                        {
                            cmnuTaskMenu.Items.Remove(cmnuTaskMenu.Items[i]);
                        }
                        for (int rows = 0; rows < dsMenuDetails.Tables[0].Rows.Count; rows++)
                        {
                            int iVisible = -1;
                            int iSLNo = -1;
                            int.TryParse(dsMenuDetails.Tables[0].Rows[rows]["VISIBLE"].ToString(), out iVisible);
                            int.TryParse(dsMenuDetails.Tables[0].Rows[rows]["SL_NO"].ToString(), out iSLNo);
                            if (iVisible == 1)
                            {
                                if (dsMenuDetails.Tables[0].Rows[rows]["MENU_ITEM_NAME"].ToString().Contains("Separator"))
                                {
                                    try
                                    {
                                        cmnuTaskMenu.Items.Add((ToolStripSeparator)objCmnu[iSLNo]);
                                    }
                                    catch (Exception ex)
                                    {
                                        cmnuTaskMenu.Items.Add((ToolStripMenuItem)objCmnu[iSLNo]);
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        cmnuTaskMenu.Items.Add((ToolStripMenuItem)objCmnu[iSLNo]);
                                    }
                                    catch (Exception ex)
                                    {
                                        cmnuTaskMenu.Items.Add((ToolStripSeparator)objCmnu[iSLNo]);
                                    }
                                }
                            }
                        }

                        // The Configure Menu item is appended after every stored item, so it is
                        // always the last entry, whatever the stored settings say.
                        cmnuTaskMenu.Items.Add((ToolStripMenuItem)objCmnu[iConfureIndex]);
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        private void cmnuTaskMenu_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Drops on the grid go to SelectFileOrFolder with a null sender. Any exception it raises,
        /// such as M_2015 for a drop of several paths, reaches the user here as a message box when
        /// its text is not empty.
        /// </summary>
        private void grdTasks_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                SelectFileOrFolder(null, e);
            }
            catch (Exception ex)
            {
                if (ex.Message.ToString().Length > 0) MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Copy is accepted for any data format without checking it. Unsupported drops are filtered
        /// out in SelectFileOrFolder, where they simply do nothing.
        /// </summary>
        private void grdTasks_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }
        private void xtlTasks_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // Only drops on the tree set the static frmTaskDetails.sSenderText before
                // processing; drops on the grid leave it unchanged.
                frmTaskDetails.sSenderText = "Drag drop";
                SelectFileOrFolder(null, e);
            }
            catch (Exception ex)
            {
                if (ex.Message.ToString().Length > 0) MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        private void xtlTasks_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }
        /// <summary>
        /// Resolves the dropped data to one path in sAddDocFilePath before calling
        /// AddRelatedItemNew. A FileDrop of several paths throws M_2015. A FileDrop of one path is
        /// attached directly as a file, or as a zip when it is a folder. Drops carrying a
        /// FileGroupDescriptor are first saved as files and then attached. If none of these formats
        /// is present, nothing happens.
        /// </summary>
        private void SelectFileOrFolder(object sender, DragEventArgs e)
        {
            int iFileFolderCount;
            bool blFolderDetected = false;
            bool blFileDetected = false;
            string[] sFilesPaths;
            string sFileName = string.Empty;
            string sFileNameOnly = string.Empty;
            string sFile = string.Empty;
            DataSet dsMailInfo = new DataSet();
            // The shared path is cleared at the start of each drop, and eAddFileType starts as
            // Folder until the directory probe below shows otherwise.
            sAddDocFilePath = "";
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            eAddFileType = Shared.Enumerators.AddFileType.Folder;
            string sCompressFile = string.Empty;
            int iRetRes = -1;
            string[] sFileFolderPathList = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (sFileFolderPathList != null && sFileFolderPathList.Length > 1)
                throw new Exception(WMsg.MsgManager.GetMessage("M_2015"));
            else if (sFileFolderPathList != null && sFileFolderPathList.Length == 1)
            {
                sAddDocFilePath = sFileFolderPathList[0].ToString();
                // GetDirectories throws when the path is not an existing directory. That exception
                // is the only thing that switches eAddFileType to File, so a dropped file is
                // detected by the failed probe.
                DirectoryInfo objFolderInfo = new DirectoryInfo(sFileFolderPathList[0]);
                try
                {
                    System.IO.DirectoryInfo[] subFolders = objFolderInfo.GetDirectories();
                }
                catch (Exception ex)
                {
                    eAddFileType = Shared.Enumerators.AddFileType.File;
                }
                if (eAddFileType == Shared.Enumerators.AddFileType.Folder)
                {
                    // A folder is zipped next to itself, and that archive path becomes the path to
                    // attach. Example: a dropped folder at C:\Docs\Specs becomes
                    // C:\Docs\Specs.zip. ZipFolder also returns a value through sCompressFile.
                    sAddDocFilePath = sAddDocFilePath + ".zip";
                    iRetRes = oDocTools.ZipFolder(sAddDocFilePath, ref sCompressFile);
                }
                // Once AddRelatedItemNew returns, the shared path is cleared and the type is set
                // back to File, so the next call does not reuse this drop.
                AddRelatedItemNew();
                sAddDocFilePath = string.Empty;
                eAddFileType = Shared.Enumerators.AddFileType.File;
            }
            else if (e.Data.GetDataPresent("FileGroupDescriptor"))
            {
                DataSet objDs1 = new DataSet();
                WrenchOutlookLink objOutlookLink = new AppLink.WrenchOutlookLink();
                // This call to Get_SelectedMails runs for every descriptor-based drop, before the
                // format checks below decide how the drop is handled.
                objDs1 = objOutlookLink.Get_SelectedMails(0, ref sCompressFile);
                {
                    // Both "RenPrivateMessages" and "FileGroupDescriptorW" must be present for
                    // this branch to attach anything. The selected mails are saved as MSG files,
                    // and their paths come back in the MailFIlePath column of the MailDetails
                    // table. Exactly one mail is attached. More than one shows M_2014 and attaches
                    // nothing. Zero mails do nothing.
                    if (e.Data.GetDataPresent("RenPrivateMessages"))
                    {
                        if (e.Data.GetDataPresent("FileGroupDescriptorW"))
                        {
                            WrenchOutlookLink objOutlookLinks = new WrenchOutlookLink();
                            string sErrMsz = string.Empty;
                            dsMailInfo = objOutlookLinks.Get_SelectedMails(0, WrenchOutlookLink.SaveAsType.MSG, 1, ref sErrMsz);
                            int iCount = dsMailInfo.Tables["MailDetails"].Rows.Count;
                            string[] sMultipleMails = new string[iCount];
                            for (int i = 0; i < iCount; i++)
                            {
                                sMultipleMails[i] = dsMailInfo.Tables["MailDetails"].Rows[i]["MailFIlePath"].ToString();

                            }
                            sFilesPaths = sMultipleMails;
                            iFileFolderCount = sMultipleMails.Length;
                            if (iFileFolderCount == 1)
                            {
                                if (sFilesPaths != null && sFilesPaths.Length != 0)
                                {
                                    sAddDocFilePath = sFilesPaths[0];
                                }
                                AddRelatedItemNew();
                            }
                            if (iFileFolderCount > 1)
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2014"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    else
                    {
                        // Reads the first 512 bytes of the descriptor. The file name is built one
                        // byte per char, from offset 76 up to the first zero byte or the end of
                        // the buffer.
                        Stream fileStreamDescriptor = (Stream)e.Data.GetData("FileGroupDescriptor");
                        byte[] fileDescriptorBytes = new byte[512];
                        fileStreamDescriptor.Read(fileDescriptorBytes, 0, 512);
                        //get file and directory name path
                        System.Text.StringBuilder fileName = new System.Text.StringBuilder("");
                        for (int i = 76; i < fileDescriptorBytes.Length && fileDescriptorBytes[i] != 0; i++)
                        {
                            fileName.Append(Convert.ToChar(fileDescriptorBytes[i]));
                        }
                        fileStreamDescriptor.Close();
                        //get file content which is in stream and must be copied
                        string path2write = System.IO.Path.GetTempPath();
                        // GetFileName drops any directory part of the name, so the file is always
                        // written directly into the temp folder. FileMode.Create overwrites any
                        // earlier file there with the same name.
                        sFileName = System.IO.Path.GetFileName(fileName.ToString());
                        sAddDocFilePath = System.IO.Path.Combine(path2write, sFileName);
                        // The content is read as a MemoryStream from position 0. A null stream
                        // ends the method without writing a file or attaching anything.
                        MemoryStream fileStreamContent = (MemoryStream)e.Data.GetData("FileContents", true);
                        if (fileStreamContent == null)
                            return;
                        byte[] fileBytes = new byte[fileStreamContent.Length];
                        //set the position to the start of stream
                        fileStreamContent.Position = 0;
                        fileStreamContent.Read(fileBytes, 0, (int)fileStreamContent.Length);
                        //create a file and save the content of the stream with in it
                        FileStream outputStream = new System.IO.FileStream(sAddDocFilePath, FileMode.Create);
                        outputStream.Write(fileBytes, 0, fileBytes.Length);
                        outputStream.Close();
                        AddRelatedItemNew();
                    }
                }

            }

        }
        /// <summary>
        /// Attaches sAddDocFilePath to the single selected task. The selection is read from the
        /// tree when iActiveView is 0 and from the grid when it is 1. The task must be a leaf, the
        /// WBS must have a project, and the user must pass the workflow or security checks. It then
        /// builds a one-row table of task fields and calls AddRelatedItemsToTask. Every error
        /// thrown here is caught and shown as a message box, so callers never see it.
        /// </summary>
        private void AddRelatedItemNew()
        {
            WBSTools tk = null;
            string sMessage = string.Empty;
            int iNext = -1;
            int iRet = -1;
            int iStatus = -1;
            int iTaskID = -1;
            int iOption = 0;
            string sVendor_Name = string.Empty;
            string sVendor_Code = string.Empty;
            DataSet dsTasks = new DataSet();
            DataSet dsData = new DataSet();
            DataSet dsTaskDet = new DataSet();
            try
            {
                if (iActiveView == 0)
                {
                    if (xtlTasks.Nodes.Count < 1 || xtlTasks.Selection.Count < 1)
                        throw new Exception("Select a task for carrying out this operation.");
                    // Clones the schema of the tree's data, then imports the row at each selected
                    // node's Id. This relies on node.Id matching the row's position in the
                    // DataView's ToTable result.
                    dsTasks.Tables.Add(((DataView)xtlTasks.DataSource).ToTable().Clone());
                    dsTasks.AcceptChanges();
                    foreach (TreeListNode node in xtlTasks.Selection)
                    {
                        dsTasks.Tables[0].ImportRow(((DataView)node.TreeList.DataSource).ToTable().Rows[node.Id]);
                    }
                }
                else if (iActiveView == 1)
                {
                    // In grid view, the rows come from GetDataRow on the focused view's selected
                    // handles. With any other iActiveView value, dsTasks gets no table and the
                    // checks below find nothing.
                    int[] iRows = ((GridView)grdTasks.FocusedView).GetSelectedRows();
                    if (iRows == null || iRows.Length == 0)
                        throw new Exception("Select a task for carrying out this operation.");
                    dsTasks.Tables.Add(((DataView)grdTasks.DataSource).ToTable().Clone());
                    dsTasks.AcceptChanges();
                    for (int i = 0; i < iRows.Length; i++)
                        dsTasks.Tables[0].ImportRow(((GridView)grdTasks.FocusedView).GetDataRow(iRows[i]));
                }
                dsTasks.AcceptChanges();
                // IS_SUMMARY is read from the first selected row into iRet. iRet starts at -1, so
                // an empty selection passes this check, and a value of 1 rejects a summary task.
                if (dsTasks != null && dsTasks.Tables.Count > 0 && dsTasks.Tables[0].Rows.Count > 0)
                    int.TryParse(dsTasks.Tables[0].Rows[0]["IS_SUMMARY"].ToString(), out iRet);
                if (iRet == 1)
                    throw new Exception("This operation can be done only for leaf level task(s).");
                tk = new WBSTools(ref oTools);
                // GetTaskList fills dsData for the selected tasks. An empty result ends the method
                // silently, before the multiple-selection check is reached.
                tk.GetTaskList(ref dsData, dsTasks);
                if (dsData == null || dsData.Tables.Count == 0 || dsData.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                if (dsTasks != null && dsTasks.Tables.Count > 0 && dsTasks.Tables[0].Rows.Count > 0)
                {
                    if (dsTasks.Tables[0].Rows.Count > 1)
                        throw new Exception("This operation cannot be done for multiple tasks simultaneously. Select only one task and try again.");
                    int.TryParse(dsTasks.Tables[0].Rows[0]["STATUS"].ToString(), out iStatus);
                    int.TryParse(dsTasks.Tables[0].Rows[0]["TASK_ID"].ToString(), out iTaskID);
                    if (iOrderId < 0)
                        throw new Exception("There is no project associated with this WBS. Please select a project.");
                }
                int iCurrTaskID = -1;
                // The task id from dsData, not the one from the selection, is the one used for the
                // workflow and security checks.
                int.TryParse(dsData.Tables[0].Rows[0]["TASK_ID"].ToString(), out iCurrTaskID);
                //Checkout user OT check

                bool blRet = false;
                string sErr = string.Empty;
                Workflow.cWorkFlow oCheckUser = new Workflow.cWorkFlow(ref oTools);
                // When CurrUsrInActStage sets blRet to true, the user is in the active workflow
                // stage and all security checks are skipped. Otherwise the user needs Update
                // access, first on the task, then on the JOB object identified by the task's
                // WBS_ID. Each failed check shows its sMsg and returns.
                oCheckUser.CurrUsrInActStage(iCurrTaskID, "TSK", ref blRet, ref sErr);
                if (blRet == false)
                {
                    string strTemp = string.Empty;
                    int iTemp = -1;
                    int.TryParse(dsData.Tables[0].Rows[0]["WBS_ID"].ToString(), out iTemp);

                    WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                    string sMsg = string.Empty;
                    bool blObjAccRet = oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.TSK, iCurrTaskID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Update, ref sMsg);
                    bool blObjAccJRet = false;
                    if (blObjAccRet)
                    {
                        blObjAccJRet = oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.JOB, iTemp, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Update, ref sMsg);
                        if (!blObjAccJRet)
                        {
                            MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    if (!blObjAccJRet & blObjAccRet)
                    {
                        if (sErr.Length == 0)
                            sErr = WMsg.MsgManager.GetMessage("M_17041");
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    oSecurity = null;

                }
                #region Get into DataRow for AddRelated items

                // Builds the one-row table that AddRelatedItemsToTask receives. Several columns
                // are renamed from dsData: GENO_STRING comes from DOC_GENEALOGY_STRING, SDOC_NO
                // from DOC_NO, SVEND_DOC from VENDOR_DOC_NO, SCLIENT_DOC_NO from CLIENT_DOC_NO,
                // APP_REQ_CODE from APR_REQ_CODE, SSHEET_NO from SHEET_NO, SYSTEM_CODE from
                // GROUP_CODE and SUMM_TASK from IS_SUMMARY.
                DataSet dsTask = new DataSet();
                DataTable dtTask = dsTask.Tables.Add();
                dtTask.Columns.Add("ICALLED_FROM_WBS", typeof(int));
                dtTask.Columns.Add("WBS_ID", typeof(int));
                dtTask.Columns.Add("GENO_KEY", typeof(int));
                dtTask.Columns.Add("TASK_ID", typeof(int));
                dtTask.Columns.Add("ORDER_ID", typeof(int));
                dtTask.Columns.Add("DOC_GENO_KEY", typeof(int));
                dtTask.Columns.Add("GENO_STRING", typeof(string));
                dtTask.Columns.Add("SDOC_NO", typeof(string));
                dtTask.Columns.Add("SCLIENT_DOC_NO", typeof(string));
                dtTask.Columns.Add("SVEND_DOC", typeof(string));
                dtTask.Columns.Add("APP_REQ_CODE", typeof(string));
                dtTask.Columns.Add("WF_TEAM_ID", typeof(int));
                dtTask.Columns.Add("SUMM_TASK", typeof(int));
                //changed on 10-09-2014
                dtTask.Columns.Add("AREA_CODE", typeof(string));
                dtTask.Columns.Add("SYSTEM_CODE", typeof(string));
                dtTask.Columns.Add("IS_DOCUMENTTASK", typeof(int));
                dtTask.Columns.Add("SSHEET_NO", typeof(string));
                //Added on 06-08-2015
                dtTask.Columns.Add("PART_GENO_KEY", typeof(int));
                //Added on 26.04.2016
                dtTask.Columns.Add("ORDER_NO", typeof(string));
                dtTask.Columns.Add("ORDER_NAME", typeof(string));
                dtTask.Columns.Add("ORDER_NUMBER", typeof(string));
                dtTask.Columns.Add("ORGIN_NAME_CODE", typeof(string));
                dtTask.AcceptChanges();

                // The order fields come from the first row of the HEADER table in the form field
                // oDsTasks, so that table must hold at least one row. An empty ORDER_NO,
                // ORDER_DESCRIPTION or ORDER_ID leaves the matching column as DBNull.
                DataRow rTask = dtTask.NewRow();
                //Added on 26.04.2016

                if (oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString() != "")
                {
                    string sOrderNo;

                    sOrderNo = oDsTasks.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString();
                    rTask["ORDER_NO"] = sOrderNo;
                }
                if (oDsTasks.Tables["HEADER"].Rows[0]["ORDER_DESCRIPTION"].ToString() != "")
                {
                    string sOrderDesc;
                    sOrderDesc = oDsTasks.Tables["HEADER"].Rows[0]["ORDER_DESCRIPTION"].ToString();
                    rTask["ORDER_NAME"] = sOrderDesc;
                }
                if (oDsTasks.Tables["HEADER"].Rows[0]["ORDER_ID"].ToString() != "")
                {
                    rTask["ORDER_ID"] = Convert.ToInt32(oDsTasks.Tables["HEADER"].Rows[0]["ORDER_ID"].ToString());
                }
                if (dsData.Tables[0].Rows[0]["ORGIN_NAME_CODE"].ToString() != "")
                    rTask["ORGIN_NAME_CODE"] = dsData.Tables[0].Rows[0]["ORGIN_NAME_CODE"].ToString();
                else
                    rTask["ORGIN_NAME_CODE"] = "";

                //Ends on 26.04.2016

                rTask["ICALLED_FROM_WBS"] = 1;
                // Empty numeric fields get defaults: 0 for WBS_ID, GENO_KEY, TASK_ID, DOC_GENO_KEY
                // and SUMM_TASK, and -1 for WF_TEAM_ID. Text that is not a number makes
                // Convert.ToInt32 throw, and the catch shows that as a message.
                if (dsData.Tables[0].Rows[0]["WBS_ID"].ToString() != "")
                    rTask["WBS_ID"] = Convert.ToInt32(dsData.Tables[0].Rows[0]["WBS_ID"].ToString());
                else
                    rTask["WBS_ID"] = 0;
                if (dsData.Tables[0].Rows[0]["GENO_KEY"].ToString() != "")
                    rTask["GENO_KEY"] = Convert.ToInt32(dsData.Tables[0].Rows[0]["GENO_KEY"].ToString());
                else
                    rTask["GENO_KEY"] = 0;
                if (dsData.Tables[0].Rows[0]["TASK_ID"].ToString() != "")
                    rTask["TASK_ID"] = Convert.ToInt32(dsData.Tables[0].Rows[0]["TASK_ID"].ToString());
                else
                    rTask["TASK_ID"] = 0;
                if (dsData.Tables[0].Rows[0]["DOC_GENO_KEY"].ToString() != "")
                    rTask["DOC_GENO_KEY"] = Convert.ToInt32(dsData.Tables[0].Rows[0]["DOC_GENO_KEY"].ToString());
                else
                    rTask["DOC_GENO_KEY"] = 0;
                rTask["GENO_STRING"] = dsData.Tables[0].Rows[0]["DOC_GENEALOGY_STRING"].ToString();
                rTask["SDOC_NO"] = dsData.Tables[0].Rows[0]["DOC_NO"].ToString();
                rTask["SVEND_DOC"] = dsData.Tables[0].Rows[0]["VENDOR_DOC_NO"].ToString();
                rTask["SCLIENT_DOC_NO"] = dsData.Tables[0].Rows[0]["CLIENT_DOC_NO"].ToString();
                rTask["APP_REQ_CODE"] = dsData.Tables[0].Rows[0]["APR_REQ_CODE"].ToString();
                //Altered on 10-09-2014
                rTask["SSHEET_NO"] = dsData.Tables[0].Rows[0]["SHEET_NO"].ToString();

                if (dsData.Tables[0].Rows[0]["WF_TEAM_ID"].ToString() != "")
                    rTask["WF_TEAM_ID"] = Convert.ToInt32(dsData.Tables[0].Rows[0]["WF_TEAM_ID"].ToString());
                else
                    rTask["WF_TEAM_ID"] = -1;
                if (dsData.Tables[0].Rows[0]["IS_SUMMARY"].ToString() != "")
                    rTask["SUMM_TASK"] = Convert.ToInt32(dsData.Tables[0].Rows[0]["IS_SUMMARY"].ToString());
                else
                    rTask["SUMM_TASK"] = 0;

                rTask["AREA_CODE"] = dsData.Tables[0].Rows[0]["AREA_CODE"].ToString();
                rTask["SYSTEM_CODE"] = dsData.Tables[0].Rows[0]["GROUP_CODE"].ToString();
                // IS_DOCUMENTTASK is copied as the raw object, so a DBNull in dsData stays DBNull
                // here.
                rTask["IS_DOCUMENTTASK"] = dsData.Tables[0].Rows[0]["IS_DOCUMENTTASK"];
                // The row is added to the table here, but rTask still refers to that same row.
                // PART_GENO_KEY, set further down, therefore still lands in the table that is
                // passed on.
                dtTask.Rows.Add(rTask);
                dtTask.AcceptChanges();
                // The task revision number defaults to 0 when TASK_REVNO is empty. It is passed to
                // AddRelatedItemsToTask as iNewRevno.
                int iNewRevno = 0;
                //added on 25-09-2014
                if (dsData.Tables[0].Rows[0]["TASK_REVNO"].ToString() != "")
                    iNewRevno = Convert.ToInt32(dsData.Tables[0].Rows[0]["TASK_REVNO"].ToString());

                #endregion

                #region
                //Added on 06-08-2015
                if (dsData.Tables[0].Rows[0]["PART_GENO_KEY"].ToString() != "")
                    rTask["PART_GENO_KEY"] = Convert.ToInt32(dsData.Tables[0].Rows[0]["PART_GENO_KEY"].ToString());
                else
                    rTask["PART_GENO_KEY"] = 0;


                DataSet dsExistingDetails = new DataSet();
                EPCBL.WBS oWBS = new EPCBL.WBS(ref oTools);
                // Any return other than 1 from GetObjectDetails throws, with the message from the
                // business layer appended.
                iRet = oWBS.GetObjectDetails(Convert.ToInt32(dsData.Tables[0].Rows[0]["TASK_ID"].ToString()), ref dsExistingDetails, ref sMessage);
                oWBS = null;
                if (iRet != 1)
                    throw new Exception("Failed to collect object details\n" + sMessage);
                bool isDisibaleDocument = false;
                DataSet SP_CheckFile = new DataSet();
                WBSFunctions WBSDocDetails = new AppLink.WBSFunctions(ref oTools);
                // DisableLinkedDoc returns a flag that is passed on unchanged. A separate
                // WBSFunctions instance performs the add, with its iPart_Geno_key taken from the
                // row, which is 0 when the source field is empty.
                isDisibaleDocument = WBSDocDetails.DisableLinkedDoc(Convert.ToInt32(dsData.Tables[0].Rows[0]["TASK_ID"].ToString()), ref sMessage);
                WBSFunctions wbsFunctions = new AppLink.WBSFunctions(ref oTools);
                wbsFunctions.iPart_Geno_key = int.Parse(rTask["PART_GENO_KEY"].ToString());

                #endregion

                // A return of -1 becomes an exception carrying sMessage. The call also fills
                // iOption, dsTaskDet and SP_CheckFile by reference.
                if (wbsFunctions.AddRelatedItemsToTask(Shared.Enumerators.WorkBreakdown.ObjectType.WBS, dsTask, ref dsExistingDetails, ref SP_CheckFile, iNewRevno, ref dsTaskDet, ref sMessage,
                    ref iOption, isDisibaleDocument, sAddDocFilePath, eAddFileType) == -1)

                    throw new Exception(sMessage);
                if (iOption == 1)
                    return;
            }
            catch (Exception Ex)
            {
                // Every validation error thrown above ends up here and is shown only when its text
                // is not empty. Because of this, the catch blocks in the drag handlers never
                // receive these errors.
                if (Ex.Message.ToString().Length > 0) MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }


        }
        #endregion

    }
}
