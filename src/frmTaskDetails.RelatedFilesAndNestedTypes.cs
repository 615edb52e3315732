/*
 * Handles the related-files context menu of the task details form and declares the form's nested
 * event types, enums and column-name tables. Each menu handler reads the selected rows of
 * grdRelatedFiles and checks file security for the logged-in user through
 * oSecurityCSecurity.SM_CheckSecurity. It then copies, opens, replaces or detaches files through
 * the document tools or oNucleus_Task. The replace and detach handlers reload
 * RELATED_FILES_DETAILS into the shared oDsRelatedFiles dataset, rebind the grid, and enable
 * cmnuRelatedFiles only when rows remain. Each handler catches exceptions and shows their message
 * in a box, while GetAssociationDetails looks up one purpose text by id and returns empty on any
 * failure.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

using Shared;
using Shared.NucleusEnumerators;
using Shared.NucleusEnumerators.Check;
using WSecurity;
using Utilities;
using Nucleus_GateWay;
using WMsg;
using Document;
using FileManager;
using NucleusValidationSummary;

using System.IO;
using System.Collections.Generic;

using Task = Shared.NucleusEnumerators.Task;
using MOM;

namespace WorkBreakdown
{   
    public partial class frmTaskDetails : Form
    {
        #region " Common Private Methods "
        /// <summary>
        ///     Get Association Purpose by passing the ID
        /// </summary>
        /// <param name="iPurposeId">Purpose ID</param>
        /// <returns>Association Purpose</returns>
        private string GetAssociationDetails(int iPurposeId)
        {
            // Stays empty when the query fails, returns no row or throws, so a caller cannot tell
            // a missing purpose from an error.
            string sPurposeValue = string.Empty;
            try
            {
                int iCheck = -1;
                string[] sarrSQLQuery = new string[1];

                DataSet oDsAssociationPurpose = new DataSet();
                // The purpose id is an int, so concatenating it adds only digits to the query
                // text; GetData fills oDsAssociationPurpose and writes any error into the form's
                // sErr field.
                sarrSQLQuery[0] = "*,SELECT ASSOC_PURPOSE FROM ASSOCIATION_PURPOSE WHERE PURPOSE_ID=" + iPurposeId + "";
                iCheck = oTools.GetData(oTools.Native, sarrSQLQuery, ref oDsAssociationPurpose, ref sErr);

                // GetData signals success with 1, and the table and row checks guard the [0]
                // indexing below; if several rows match, only the first row's purpose is returned.
                if (iCheck == 1 && oDsAssociationPurpose != null && oDsAssociationPurpose.Tables.Count > 0 && oDsAssociationPurpose.Tables[0].Rows.Count > 0)
                {
                    // Convert.ToString turns a DBNull column into an empty string, so a null
                    // purpose gives the same result as no row.
                    sPurposeValue = Convert.ToString(oDsAssociationPurpose.Tables[0].Rows[0]["ASSOC_PURPOSE"]);
                }
            }
            catch (Exception oexp)
            {
            }
            return sPurposeValue;
        }
        
        #region Copy & View File
        /// <summary>
        /// Copies the selected related files to disk. With one selected row a Save As dialog offers
        /// the file's original name; with several rows the user picks a folder and each file is
        /// written there under its original name. After a successful copy the destination is passed
        /// to OpenFolder.
        /// </summary>
        private void downloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // This local sErr shadows the form's sErr field: the security checks below write
                // to this.sErr, while Copy_File errors land in this local.
                string sErr = string.Empty;
                int iResult = -1;

                string sFileName = string.Empty;
                string sFileDestination = string.Empty;
                int iFileId = -1;
                // oDocTools is used only for OpenFolder; the copying goes through oDocTool,
                // created below, and both wrap the same oTools.
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                DataSet oDs = new DataSet();
                DataRow orowSelected = null;

                // If DefaultView is not a GridView the cast yields null, the next call throws, and
                // the catch turns that into a message box.
                DevExpress.XtraGrid.Views.Grid.GridView gridViewDiscussions = grdRelatedFiles.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;

                #region Validation
                // Handles of every selected row; with none selected the handler only shows the
                // M6_3709 warning.
                int[] selectedRowHandles = gridViewDiscussions.GetSelectedRows();
                if (selectedRowHandles.Length != 0)
                {
                    // The first selected row gets the VIEW check in both the single and the
                    // multiple branch; a null data row ends the handler without any message.
                    orowSelected = gridViewDiscussions.GetDataRow(gridViewDiscussions.GetSelectedRows()[0]);
                    Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);

                    if (orowSelected != null)
                    {
                        if (!oSecurityCSecurity.SM_CheckSecurity(Nucleus_Objects.FILE_MASTER, Convert.ToInt32(orowSelected["RELATED_FILE_ID"]), oTools.LoginName, CSecurity.SecurityAccess.VIEW, ref this.sErr))
                        {
                            MessageBox.Show(this.sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (selectedRowHandles.Length == 1)
                        {
                            if (orowSelected != null)
                            {
                                // Open save as dialog
                                using (SaveFileDialog dlgSave = new SaveFileDialog())
                                {
                                    // The original file name seeds the dialog, so the user only
                                    // has to pick a location or rename.
                                    sFileName = orowSelected["ORIGINAL_F_NAME"].ToString();
                                    dlgSave.FileName = sFileName;

                                    if (dlgSave.ShowDialog() == DialogResult.OK)
                                    {
                                        sFileDestination = dlgSave.FileName;

                                        if (sFileDestination != string.Empty)
                                        {
                                            // FILE_ID, not RELATED_FILE_ID, picks the stored file
                                            // to copy; a null value becomes an empty string, which
                                            // makes Convert.ToInt32 throw into the catch.
                                            iFileId = System.Convert.ToInt32(orowSelected["FILE_ID"].ToString());
                                            // Copy_File returns 1 on success; the destination is
                                            // passed by ref, and whatever value it holds after the
                                            // call is what OpenFolder receives.
                                            iResult = oDocTool.Copy_File(iFileId, ref sFileDestination, ref sErr);

                                            if (iResult == 1)
                                            {
                                                MessageBox.Show(MsgManager.GetMessage("M6_3710"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                oDocTools.OpenFolder(sFileDestination);
                                            }
                                            else
                                            {
                                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Open folder browser dialog
                            Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
                            // With several rows selected, one folder is chosen and every file is
                            // written into it.
                            using (FolderBrowserDialog dlgSave = new FolderBrowserDialog())
                            {
                                DialogResult dlgResult = dlgSave.ShowDialog();

                                // A cancelled dialog or a blank path ends the handler without
                                // copying anything.
                                if (dlgResult == DialogResult.OK && !string.IsNullOrWhiteSpace(dlgSave.SelectedPath))
                                {
                                    for (int i = 0; i < selectedRowHandles.Length; i++)
                                    {
                                        // The path is reset to the folder on each pass so names
                                        // don't pile up: with folder D:\Out and files a.pdf and
                                        // b.pdf the targets are D:\Out\a.pdf, then D:\Out\b.pdf.
                                        sFileDestination = dlgSave.SelectedPath;
                                        DataRow row = gridViewDiscussions.GetDataRow(selectedRowHandles[i]);

                                        // Every selected file needs its own view right, not only
                                        // the first one checked above.
                                        if (!oSecurityCSecurity.SM_CheckSecurity(Nucleus_Objects.FILE_MASTER, Convert.ToInt32(row["RELATED_FILE_ID"]), oTools.LoginName, CSecurity.SecurityAccess.VIEW, ref this.sErr))
                                        {
                                            MessageBox.Show(this.sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            return;
                                        }

                                        // Selected files that share an original name map to the
                                        // same target path in the chosen folder.
                                        sFileDestination = sFileDestination + "\\" + row["ORIGINAL_F_NAME"].ToString();
                                        iFileId = Convert.ToInt32(row["FILE_ID"]);
                                        iResult = oDocTool.Copy_File(iFileId, ref sFileDestination, ref sErr);
                                        // The first failed copy ends the loop, so its error is
                                        // the one reported below.
                                        if (iResult != 1)
                                            break;
                                    }

                                    // iResult holds the outcome of the last copy attempted; since
                                    // the loop stops at the first failure, the files after the
                                    // failed one were not copied.
                                    if (iResult != 1)
                                    {
                                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                    }

                                    // OpenFolder gets the full path of the last copied file, as
                                    // the single-file branch passes the saved file's path; no
                                    // success message is shown on this path.
                                    oDocTools.OpenFolder(sFileDestination);
                                }
                            }
                        }
                    }
                }
                else
                    MessageBox.Show(MsgManager.GetMessage("M6_3709"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens one selected related file through View_File after a VIEW security check; several
        /// selected rows give the M6_3711 warning and none gives M6_3709.
        /// </summary>
        private void viewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string sErr = string.Empty;
                int iResult = -1;

                int iFileId = -1;

                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);

                DevExpress.XtraGrid.Views.Grid.GridView gridViewDiscussions = grdRelatedFiles.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                DataRow orowSelected = null;

                #region Validation
                int[] selectedRowHandles = gridViewDiscussions.GetSelectedRows();

                if (selectedRowHandles.Length != 0)
                {
                    if (selectedRowHandles.Length == 1)
                    {
                        orowSelected = gridViewDiscussions.GetDataRow(gridViewDiscussions.GetSelectedRows()[0]);

                        if (orowSelected != null)
                        {
                            //check view document permission
                            if (!oSecurityCSecurity.SM_CheckSecurity(Nucleus_Objects.FILE_MASTER, Convert.ToInt32(orowSelected["RELATED_FILE_ID"]), oTools.LoginName, CSecurity.SecurityAccess.VIEW, ref this.sErr))
                            {
                                MessageBox.Show(this.sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            // Reached only with exactly one selected handle, so this loop opens
                            // that one file.
                            for (int i = 0; i < selectedRowHandles.Length; i++)
                            {

                                DataRow row = gridViewDiscussions.GetDataRow(selectedRowHandles[i]);

                                // The file is opened by FILE_ID, while the security check above
                                // uses RELATED_FILE_ID.
                                iFileId = Convert.ToInt32(row["FILE_ID"]);
                                iResult = oDocTools.View_File(iFileId, ref sErr);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(MsgManager.GetMessage("M6_3711"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                    MessageBox.Show(MsgManager.GetMessage("M6_3709"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region Upload & Delete File

        /// <summary>
        /// Replaces the file behind one selected related-file row. After a REPLACE check it opens
        /// frmAttachFile prefilled with the row's purpose and remarks, then reloads the
        /// related-files grid.
        /// </summary>
        private void uploadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string sRemarks = string.Empty;
                int iPurposeId = -1;
                int iRelatedFileId = -1;

                string sPurposeName = string.Empty;

                DevExpress.XtraGrid.Views.Grid.GridView gridViewDiscussions = grdRelatedFiles.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                DataRow orowSelected = null;

                #region Validation
                int[] selectedRowHandles = gridViewDiscussions.GetSelectedRows();
                if (selectedRowHandles.Length != 0)
                {
                    if (selectedRowHandles.Length == 1)
                    {
                        orowSelected = gridViewDiscussions.GetDataRow(gridViewDiscussions.GetSelectedRows()[0]);
                        if (orowSelected != null)
                        {
                            // DBNull.ToString() is empty, so null remarks or purpose columns are
                            // skipped and the defaults stay: empty strings and purpose id -1.
                            if (orowSelected["REMARKS"].ToString().Length > 0)
                                sRemarks = Convert.ToString(orowSelected["REMARKS"]);

                            if (orowSelected["ASSOC_PURPOSE"].ToString().Length > 0)
                            {
                                sPurposeName = Convert.ToString(orowSelected["ASSOC_PURPOSE"].ToString());
                                // PURPOSE_ID is read only when a purpose text exists; a purpose
                                // text with a null id makes Convert.ToInt32 throw into the catch.
                                iPurposeId = Convert.ToInt32(orowSelected["PURPOSE_ID"].ToString());
                            }

                            // RELATED_FILE_ID feeds both the REPLACE check and frmAttachFile, so a
                            // null value here stops the handler before any dialog opens.
                            iRelatedFileId = Convert.ToInt32(orowSelected["RELATED_FILE_ID"].ToString());

                            //check replace document permission
                            if (!oSecurityCSecurity.SM_CheckSecurity(Nucleus_Objects.FILE_MASTER, iRelatedFileId, oTools.LoginName, CSecurity.SecurityAccess.REPLACE, ref sErr))
                            {
                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            #region Attach File
                            // The dialog receives ITask_ID, the purpose, remarks and related-file
                            // id; bfromReplace is set before ShowDialog so the flag is in place
                            // while the dialog runs.
                            frmAttachFile frmAttachFileExists = new frmAttachFile(ref oTools, ITask_ID, iPurposeId, sPurposeName, sRemarks, iRelatedFileId);
                            frmAttachFileExists.bfromReplace = true;
                            // The dialog result is not read: the grid reload below runs whether
                            // the user replaced the file or closed the dialog.
                            frmAttachFileExists.ShowDialog();
                            #endregion
                            List<Task.TaskProperties> lstTaskProperties = new List<Task.TaskProperties>();
                            // oNucleus_Task is created on demand here and then kept in the field
                            // for later calls.
                            if (oNucleus_Task == null)
                                oNucleus_Task = new cWorkBreakdownStructure(ref oTools);

                            lstTaskProperties.Add(Task.TaskProperties.RELATED_FILES_DETAILS);

                            string sTaskErr = string.Empty;
                            // Only RELATED_FILES_DETAILS is requested and written into the shared
                            // oDsRelatedFiles by ref; a code other than Passed is rethrown so the
                            // catch shows sTaskErr.
                            if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo, lstTaskProperties, ref oDsRelatedFiles, ref sTaskErr) != ReturnCode_Nucleus.Passed)
                            {
                                throw new Exception(sTaskErr);
                            }
                            // Table 0 of the reloaded set is bound; the context menu is enabled
                            // only while that table has rows.
                            grdRelatedFiles.DataSource = oDsRelatedFiles.Tables[0];

                            if (oDsRelatedFiles.Tables[0].Rows.Count > 0)
                            {
                                cmnuRelatedFiles.Enabled = true;
                            }
                            else
                            {
                                cmnuRelatedFiles.Enabled = false;
                            }
                        }
                    }
                    else
                    {
                        // Replacing works on one row at a time, so any larger selection only gets
                        // this warning.
                        MessageBox.Show(MsgManager.GetMessage("M6_3711"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                    MessageBox.Show(MsgManager.GetMessage("M6_3709"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Detaches the selected related files from the task in a single TRANS_MANAGE_TASK call. An
        /// input dataset built from the task schema gets one INPUT_MAIN row and one
        /// INPUT_TASK_RELATED_FILE_REMOVE row per selected file, and the grid is reloaded
        /// afterwards.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView gridViewDiscussions = grdRelatedFiles.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                DataRow orowSelected = null;
                #region Validation

                int[] selectedRowHandles = gridViewDiscussions.GetSelectedRows();
                if (selectedRowHandles.Length != 0)
                {
                    orowSelected = gridViewDiscussions.GetDataRow(gridViewDiscussions.GetSelectedRows()[0]);

                    if (orowSelected != null)
                    {
                        // Detaching uses the REPLACE right, the same one the replace handler
                        // checks.
                        if (!oSecurityCSecurity.SM_CheckSecurity(Nucleus_Objects.FILE_MASTER, Convert.ToInt32(orowSelected["RELATED_FILE_ID"]), oTools.LoginName, CSecurity.SecurityAccess.REPLACE, ref sErr))
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        DataSet oDsManageTask_IN = new DataSet();
                        string sManageErr = string.Empty;
                        // The schema supplies the INPUT_MAIN and INPUT_TASK_RELATED_FILE_REMOVE
                        // tables; if it cannot be fetched the handler returns without any message.
                        if (oNucleus_Task.GetSchema_Task(Task.Operations.TRANS_MANAGE_TASK, ref oDsManageTask_IN, ref sManageErr) != ReturnCode_Nucleus.Passed)
                        {                       
                            return  ;
                        }

                        DataRow oRowManageTask;
                        // One main row carries the process id and ITask_ID for the whole batch of
                        // removals.
                        oRowManageTask = oDsManageTask_IN.Tables["INPUT_MAIN"].NewRow();
                        oRowManageTask["PROCESS_ID"] = (int)Task.Operations.TRANS_MANAGE_TASK;
                        oRowManageTask["TASK_ID"] = ITask_ID;  
                        oDsManageTask_IN.Tables["INPUT_MAIN"].Rows.Add(oRowManageTask);
                        // AcceptChanges leaves the main row Unchanged, while the removal rows
                        // added after it keep the Added state.
                        oDsManageTask_IN.AcceptChanges();

                       
                        for (int i = 0; i < selectedRowHandles.Length; i++)
                        {
                            DataRow oRowRelatedFile = null;
                            DataRow row = gridViewDiscussions.GetDataRow(selectedRowHandles[i]);
                            // Every selected file needs its own REPLACE right, not only the first
                            // one checked above. Nothing is detached when one is denied.
                            if (!oSecurityCSecurity.SM_CheckSecurity(Nucleus_Objects.FILE_MASTER, Convert.ToInt32(row["RELATED_FILE_ID"]), oTools.LoginName, CSecurity.SecurityAccess.REPLACE, ref sErr))
                            {
                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            // Each removal row repeats the process id and names the file by
                            // RELATED_FILE_ID, not FILE_ID.
                            oRowRelatedFile = oDsManageTask_IN.Tables["INPUT_TASK_RELATED_FILE_REMOVE"].NewRow();
                            oRowRelatedFile["PROCESS_ID"] = (int)Task.Operations.TRANS_MANAGE_TASK;
                            oRowRelatedFile["RELATED_FILE_ID"] = Convert.ToInt32(row["RELATED_FILE_ID"]);
                            oDsManageTask_IN.Tables["INPUT_TASK_RELATED_FILE_REMOVE"].Rows.Add(oRowRelatedFile);
                        }
                        // A non-empty sManageErr is rethrown for the catch to show; otherwise the
                        // M6_3714 success message follows.
                        ReturnCode_Nucleus iReturn = oNucleus_Task.ManageTask(Task.Operations.TRANS_MANAGE_TASK, ref oDsManageTask_IN, ref sManageErr);
                        if (sManageErr.Length > 0)
                            throw new Exception(sManageErr);

                        MessageBox.Show(MsgManager.GetMessage("M6_3714"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // Reloading works as in the replace handler, so detached rows drop out of
                        // the grid and the menu is disabled once the list is empty.
                        List<Task.TaskProperties> lstTaskProperties = new List<Task.TaskProperties>();
                        if (oNucleus_Task == null)
                            oNucleus_Task = new cWorkBreakdownStructure(ref oTools);

                        lstTaskProperties.Add(Task.TaskProperties.RELATED_FILES_DETAILS);

                        string sTaskRelErr = string.Empty;
                        if (oNucleus_Task.GetTaskDetails(iTask_ID, iTaskRevNo, lstTaskProperties, ref oDsRelatedFiles, ref sTaskRelErr) != ReturnCode_Nucleus.Passed)
                        {
                            throw new Exception(sTaskRelErr);
                        }
                        grdRelatedFiles.DataSource = oDsRelatedFiles.Tables[0];

                        if (oDsRelatedFiles.Tables[0].Rows.Count > 0)
                        {
                            cmnuRelatedFiles.Enabled = true;
                        }
                        else
                        {
                            cmnuRelatedFiles.Enabled = false;
                        }
                    }
                }
                else
                    MessageBox.Show(MsgManager.GetMessage("M6_3709"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion
        #endregion


        /// <summary>
        /// Static, so the caption is fetched once during type initialization and shared by every
        /// form instance.
        /// </summary>
        public static string sSenderText = MsgManager.GetCaptions("M_8359");

        /// <summary>
        /// Update event signature; handlers receive the add-or-update text through UpdateArgs.
        /// </summary>
        public delegate void UpdateEventHandler(object sender, frmTaskDetails.UpdateArgs ue);
        public class UpdateArgs : System.EventArgs
        {
            /// <summary>
            /// Set by the constructor from its single argument.
            /// </summary>
            public string sTYPE_ADD_UPDATE = "";
            public UpdateArgs(string sADD_UPDATE)
            {
                sTYPE_ADD_UPDATE = sADD_UPDATE;
            }
        }

        /// <summary>
        /// Event data holding a document id and a task id, both set only by the constructor.
        /// </summary>
        public class DCNArgs : System.EventArgs
        {
            public int viDOC_ID;
            public int viTask_ID;
            public DCNArgs(int riDOC_ID, int riTask_ID)
            {
                viDOC_ID = riDOC_ID;
                viTask_ID = riTask_ID;
            }
        }
        /// <summary>
        /// Receives the task id as a string.
        /// </summary>
        public delegate void UpdateFromDisplayPane(string sTaskId);

        /// <summary>
        /// Only the first five names have distinct values, 0 to 4, and the rest are aliases. So
        /// mode == OperationMode.None is true for Add, a switch cannot list Add and Insert as
        /// separate cases, and ToString() on an aliased value may return any of its names, so don't
        /// rely on that text.
        /// </summary>
        public enum OperationMode
        {
            Add,
            Update,
            View,
            InsertBefore,
            InsertAfter,
            // Names the WBS window and older parts use for the same modes.
            Insert = Add,
            NODE_CREATION = Add,
            None = Add,
            Edit = Update,
            Package = Update,
            Properties = Update,
            ReadOnly = View
        };


        /// <summary>
        /// No_Permission, Partial_Permission and Full_Permission are 0, 1 and 2; View_Only and
        /// ReadOnly are 0 too, so they compare equal to No_Permission.
        /// </summary>
        private enum Details_Edit_Permission
        {
            No_Permission,
            Partial_Permission,
            Full_Permission,
            View_Only = No_Permission,
            ReadOnly = No_Permission
        };

        /// <summary>
        /// Values 0 to 2 in declared order.
        /// </summary>
        private enum OperationRequested
        {
            Ok,
            Apply,
            Save
        }

        private enum CustomProperyReadWrite
        {
            ShowInUI,
            SaveFromUI
        }

        private enum LinkButton
        {
            ShowDetails,
            RuleSet
        }

        /// <summary>
        /// Nine members valued 0 to 8 in declared order; inserting a member shifts the values of
        /// all those after it.
        /// </summary>
        private enum ClearDates
        {
            ForecastStart,
            ForecastFinish,
            PlannedStart,
            PlannedFinish,
            ActualStart,
            EarlyStart,
            EarlyFinish,
            LateStart,
            LateFinish,
        }

        /// <summary>
        /// 1, 2 and 4 are separate bits and can be OR-ed, while HAS_WF is 0 and so cannot be told
        /// apart from no value set; without a Flags attribute, ToString prints combined values as
        /// plain numbers.
        /// </summary>
        private enum BulkUpdateWFIssues
        {
            HAS_WF = 0,

            LINK_OBJ_HAS_WF = 1,

            TRANS_WF_FOR_NONDOC_TSK = 2,

            WRONG_TASK_STAT = 4,
        }

        /// <summary>
        /// Explicit values 0 to 13 with no gaps; reordering or inserting members means renumbering
        /// the ones after by hand.
        /// </summary>
        public enum UICustomizationDSColumns
        {
            VALUE = 0,
            KEY_FIELD = 1,
            FIELD_NAME = 2,
            FIELD_DESC = 3,
            ENABLED = 4,
            SL_NO = 5,
            GROUP_NAME = 6,
            DEFAULT_VALUE = 7,
            IS_MANDATORY = 8,
            FIELD_DISPLAY_NAME = 9,
            CHAR_ID = 10,
            VIEW_ID = 11,
            IS_PERSONALIZE = 12,
            DEFAULT_VALUE_INTERNAL = 13,

        };

        /// <summary>
        /// Data column names for the UI customization fields; each string has to match its column
        /// name character for character, so keep the values exactly as written.
        /// </summary>
        public static class UICustomizationFields
        {
            internal const string SerialNo = "SLNO";
            internal const string TaskGenealogy = "TASK_GENEALOGY_STRING";
            internal const string TaskRevision = "TASK_REVNO";
            internal const string TaskCode = "TASK_CODE";
            internal const string TaskStatus = "STATUS";
            internal const string PlanStatus = "PLAN_STATUS";
            internal const string TaskPriority = "PRIORITY";
            internal const string PercentageofCompletion = "PERCENT_COMPLETED";

            internal const string Budgetedduration = "BUDGETED_DURATION";
            internal const string BudgetedCost = "BUDGETED_COST";
            internal const string CustomerWeightage = "CUST_WEIGHTAGE";
            internal const string MilestoneTask = "IS_MILESTONE";
            internal const string CustomerSchedule = "IS_CUST_SCH";
            internal const string Checklist = "CHECK_LIST_DESC";

            internal const string DocumentGenealogy = "DOC_GENEALOGY_STRING";
            internal const string DocumentTask = "IS_DOCUMENTTASK";
            internal const string DocumentNo = "DOC_NO";
            internal const string SheetNo = "SHEET_NO";
            internal const string ClientDocumentNo = "CLIENT_DOC_NO";
            internal const string VendorDocumentNo = "VENDOR_DOC_NO";
            /// <summary>
            /// ApprovalRequirementCode and ApprovalRequirementDescription both hold APR_REQ_DESC,
            /// so either one reaches the same column.
            /// </summary>
            internal const string ApprovalRequirementCode = "APR_REQ_DESC";
            internal const string OriginType = "DOC_ORG_DESC";
            internal const string OriginName = "ORIGIN_NAME";
            internal const string WorkflowTeam = "WF_TEAM_NAME";

            internal const string PartGenealogy = "PART_GENEALOGY_STRING";
            internal const string SystemCode = "GROUP_CODE";
            internal const string SystemDescription = "GROUP_DESC";
            internal const string SystemIdentifier = "SI_NO";
            internal const string UOM = "UOM";
            /// <summary>
            /// TASK_UOM and TaskUOM both hold the value TASK_UOM.
            /// </summary>
            internal const string TASK_UOM = "TASK_UOM";
            internal const string Quantity = "QTY";

            internal const string SystemPartGenealogy = "SYS_PART_GENEALOGY_STRING";
            internal const string PartNumber = "PART_NO";
            internal const string PartDescription = "PART_DESCR";

            internal const string AreaCode = "AREA_CODE";
            internal const string AreaDescription = "AREA_DESCRIPTION";

            /// <summary>
            /// Internal and client approval status codes are read from separate columns.
            /// </summary>
            internal const string ApprovalStatusCode_Internal = "APP_STAT_CODE";
            internal const string ApprovalStatusCode_Client = "CLIENT_CODE";
            internal const string ApprovalStatusDescription = "DISCRIPTION";
            internal const string ClientReference = "CLIENT_REF";
            internal const string Receivedbackon = "RECIVE_BACK_ON";

            internal const string ApprovalRequirementDescription = "APR_REQ_DESC";

            internal const string ExternalAgencyTransmittalNo = "EXT_AGENCY_TRN_NO";
            internal const string ExternalAgencyTransmittalReceiptdate = "EXT_AGENCY_TRN_RCPT_DATE";
            internal const string InternalApprovalStatusCode = "INT_STATUS_CODE";
            internal const string ExpectedReceiptDate = "EXPECTED_RCPT_DATE";
            internal const string RevisionRequired_Internal = "REV_REQ_INTERNAL";
            internal const string TaskName = "TASK_NAME";
            internal const string Weightage = "WEIGHTAGE";
            internal const string AsBuiltQuantity = "AS_BUILT_QUANTITY";
            internal const string ConversionFactor = "CONVERSION_FACTOR";
            internal const string TaskQuantity = "BUDGETED_QUANTITY";
            internal const string Contributiontowards = "CONTRIBUTION_TOWARDS";
            internal const string CumulatedQuantity = "EARNED_QUANTITY";
            internal const string TaskUOM = "TASK_UOM";
            internal const string ProgressValueType = "PROGRESS_VALUE_TYPE";
            internal const string Alpha = "ALPHA_VALUE";
            internal const string Beta = "BETA_VALUE";
            internal const string BetaInterval = "BETA_INTERVAL";
            internal const string BetaDistributionType = "BETA_DISTRIBUTION_TYPE";
            internal const string ContributionToProject = "CONTRIBUTION_TO_PROJECT";
            internal const string ProgressContributionToParent = "CONTRIBUTION_TO_PARENT";
            internal const string ForecastDuration = "FORECAST_DURATION";
            internal const string ForecastCost = "FORECAST_COST";
            internal const string ForecastQuantity = "FORECAST_QUANTITY";
            internal const string ActualDuration = "ACTUAL_DURATION";
            internal const string ActualCost = "ACTUAL_COST";
            internal const string ActualQuantity = "ACTUAL_QUANTITY";
            internal const string WbsCode = "WBS_CODE";
            internal const string ParentWbsCode = "PARENT_WBS_CODE";
            internal const string IgnoreSummaryWeightage = "IGNORE_CHILD_SUMMARY_WEIGHTAGE";
            internal const string RemainingQuantity = "REMAINING_QUANTITY";
        }

        #region Mail Body "Radical Change"

        /// <summary>
        /// Column names of the mail details table; each constant's value equals its own name.
        /// </summary>
        private static class Fields_MailDetails
        {
            internal const string MailID = "MailID";
            internal const string ReceivedTime = "ReceivedTime";
            internal const string SenderEmailAddress = "SenderEmailAddress";
            internal const string SenderName = "SenderName";
            internal const string Size = "Size";
            internal const string Subject = "Subject";
            internal const string MailFilePath = "MailFilePath";
            internal const string SelectMail = "SelectMail";
            internal const string CC = "CC";
            internal const string Body = "Body";
            internal const string To = "To";
        }

        /// <summary>
        /// Names of the two tables a mail dataset carries: the mail details and the attachments.
        /// </summary>
        private static class MailTables
        {
            internal const string MailDetails = "MailDetails";
            internal const string Attachments = "Attachments";
        }

        /// <summary>
        /// Parameterless callback type with no return value.
        /// </summary>
        public delegate void DisplayHeaderInfoDelegate();

        #endregion
    }
}
