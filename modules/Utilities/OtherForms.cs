/*
 * Shows dialogs that read data through GwDb queries or write through the document and task
 * classes, binding results to the inherited grid or to their own control. Choices are applied in
 * button Click handlers. Most loading errors go into the message label instead of closing the
 * dialog. Inputs that callers set as public fields after construction are read in OnLoad or in a
 * method the caller runs. Forms that hide the grid set their size again after the base OnLoad has
 * shrunk it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Nucleus_GateWay;
using Shared;
using NE = Shared.NucleusEnumerators;

namespace Utilities
{
    #region frmBasicDetails
    /// <summary>A user's basic details (USER_MSTR) and groups.</summary>
    public class frmBasicDetails : frmUtilityDialog
    {
        public frmBasicDetails(ref Tools roTools, string sLoginName)
        {
            Text = roTools.ApplicationName;
            GwDb oDb = new GwDb(roTools);
            try
            {
                // Reads the user row by login; a null login is queried as an empty string.
                DataTable oDt = oDb.Query("SELECT LOGIN_NAME, USER_NAME, EMAIL FROM USER_MSTR WHERE LOGIN_NAME = " + oDb.Q(sLoginName ?? string.Empty));
                DataRow r = oDt.Rows.Count > 0 ? oDt.Rows[0] : null;
                // With no matching row, the label names the login that was asked for; otherwise it
                // shows the name, login and e-mail on one line.
                lblMessage.Text = r == null ? "The user " + sLoginName + " was not found." : r["USER_NAME"] + " (" + r["LOGIN_NAME"] + ")   " + r["EMAIL"];
                // Groups come from a join of the membership and group tables, and IS_PRIMARY
                // appears as a plain column.
                DataSet oDs = oDb.QueryMany("SELECT UG.GROUP_CODE, UG.GROUP_DESC, UIG.IS_PRIMARY FROM USERS_IN_GROUP UIG INNER JOIN USER_GROUP_MSTR UG ON UG.GROUP_CODE = UIG.GROUP_CODE"
                    + " WHERE UIG.LOGIN_NAME = " + oDb.Q(sLoginName ?? string.Empty));
                ShowTable(oDs, null);
            }
            catch (Exception oEx)
            {
                // A failing query puts the error into the label; the OK button is added outside
                // the try, so the dialog can always be closed.
                lblMessage.Text = oEx.Message;
            }
            AcceptButton = AddButton("OK", DialogResult.OK);
        }
    }
    #endregion

    #region frmCalendarUserList
    /// <summary>Picks a calendar (CALENDAR_MASTER); CalenderId -1 and an empty name when none was picked.</summary>
    public class frmCalendarUserList : frmUtilityDialog
    {
        public int CalenderId = -1;
        public string Calendername = string.Empty;

        public frmCalendarUserList(ref Tools roTools)
        {
            Text = roTools.ApplicationName;
            lblMessage.Text = "Select a calendar.";
            try
            {
                GwDb oDb = new GwDb(roTools);
                // CALENDAR_ID is bound but hidden, and Pick still reads it from the row view.
                ShowTable(oDb.QueryMany("SELECT CALENDAR_ID, CALENDAR_NAME FROM CALENDAR_MASTER ORDER BY CALENDAR_NAME"), "CALENDAR_ID");
            }
            catch (Exception oEx)
            {
                lblMessage.Text = oEx.Message;
            }
            // A double-click closes the dialog with OK only when Pick found a row.
            grdDetails.CellDoubleClick += (s, e) => { if (Pick()) DialogResult = DialogResult.OK; };
            CancelButton = AddButton("Cancel", DialogResult.Cancel);
            // The OK button closes the dialog even when Pick finds no row.
            AcceptButton = AddButton("OK", DialogResult.OK, (s, e) => Pick());
        }

        private bool Pick()
        {
            DataRowView v = grdDetails.CurrentRow != null ? grdDetails.CurrentRow.DataBoundItem as DataRowView : null;
            if (v == null) return false;
            CalenderId = GwDb.Int(v["CALENDAR_ID"], -1);
            Calendername = v["CALENDAR_NAME"].ToString();
            return true;
        }
    }
    #endregion

    #region frmRuleText
    /// <summary>Shows and edits the text of a rule of credit of a task (WBS_TASK_RULES) or of the project (ORDER_RULE, iFromOrder 1).</summary>
    public class frmRuleText : frmUtilityDialog
    {
        public int iFromOrder;
        public int iRule;
        public int iTaskId;
        public int iTaskRevNo;
        private readonly Tools oTools;
        private readonly TextBox txtRule = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };

        public frmRuleText(ref Tools roTools)
        {
            oTools = roTools;
            Text = roTools.ApplicationName;
            Controls.Add(txtRule);
            // Brought to the front so it sits above the grid, which is also docked to fill and is
            // hidden in OnLoad.
            txtRule.BringToFront();
            CancelButton = AddButton("Cancel", DialogResult.Cancel);
            AcceptButton = AddButton("Save", DialogResult.OK, (s, e) => Save());
        }

        /// <summary>
        /// Holds the table and filter shared by the SELECT and the UPDATE. Example: iFromOrder 0,
        /// iTaskId 7 and iRule 3 give WBS_TASK_RULES WHERE TASK_ID = 7 AND RULE_ID = 3, while
        /// iFromOrder 1 gives ORDER_RULE WHERE RULE_ID = 3 and leaves the task out.
        /// </summary>
        private string Where { get { return iFromOrder == 1 ? "ORDER_RULE WHERE RULE_ID = " + iRule : "WBS_TASK_RULES WHERE TASK_ID = " + iTaskId + " AND RULE_ID = " + iRule; } }

        protected override void OnLoad(EventArgs e)
        {
            // The base runs first and shrinks the height for the unbound grid, and the fixed size
            // below replaces that.
            base.OnLoad(e);
            grdDetails.Visible = false;
            ClientSize = new Size(480, 260);
            try
            {
                GwDb oDb = new GwDb(oTools);
                // Runs here because callers set iFromOrder, iRule and iTaskId after the
                // constructor; with no row, the label and the text stay empty.
                DataTable oDt = oDb.Query("SELECT RULE_DESCRIPTION, RULE_TEXT FROM " + Where);
                if (oDt.Rows.Count > 0) { lblMessage.Text = oDt.Rows[0]["RULE_DESCRIPTION"].ToString(); txtRule.Text = oDt.Rows[0]["RULE_TEXT"].ToString(); }
                // Project rules open read-only, which also makes Save return without writing.
                txtRule.ReadOnly = iFromOrder == 1;
            }
            catch (Exception oEx)
            {
                lblMessage.Text = oEx.Message;
            }
        }

        private void Save()
        {
            if (txtRule.ReadOnly) return;
            try
            {
                GwDb oDb = new GwDb(oTools);
                // Turns the shared filter into an UPDATE by inserting the SET clause before WHERE;
                // the example above becomes UPDATE WBS_TASK_RULES SET RULE_TEXT = ... WHERE
                // TASK_ID = 7 AND RULE_ID = 3.
                oDb.Exec("UPDATE " + Where.Replace(" WHERE ", " SET RULE_TEXT = " + oDb.Q(txtRule.Text) + " WHERE "));
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
    #endregion

    #region frmPersonalFolderList
    /// <summary>The user's personal folders (PERSONAL_FOLDER); the chosen one receives the given objects.</summary>
    public class frmPersonalFolderList : frmUtilityDialog
    {
        public bool bWindowCallForSendToPersonalFolder;
        public int getFolderType = -1;
        internal string sKeyColumn = "TASK_ID";
        /// <summary>
        /// Not readonly because Send passes it by ref to DocumentTools.
        /// </summary>
        private Tools oTools;
        private readonly DataTable oDtObjects;

        public frmPersonalFolderList(ref Tools roTools, DataTable oDtObjectsToSend)
        {
            oTools = roTools;
            oDtObjects = oDtObjectsToSend;
            Text = roTools.ApplicationName;
            lblMessage.Text = "Select the personal folder.";
            CancelButton = AddButton("Cancel", DialogResult.Cancel);
            AcceptButton = AddButton("OK", DialogResult.OK, (s, e) => Send());
        }

        /// <summary>The user's folders of getFolderType (FOLDER_ID, FOLDER_NAME) in Tables[0]; also shown in the list.</summary>
        public int GetPFolderList(ref DataSet roDs, ref string rsErr)
        {
            // The list stays empty until this runs, since the constructor binds nothing;
            // getFolderType must be set before the call.
            try
            {
                rsErr = string.Empty;
                GwDb oDb = new GwDb(oTools);
                // Only folders of the current login are read. A getFolderType of 0 or more keeps
                // that type plus untyped folders: 2 adds AND (FOLDER_TYPE = 2 OR FOLDER_TYPE IS
                // NULL). The default -1 lists all of them.
                roDs = oDb.QueryMany("SELECT FOLDER_ID, FOLDER_NAME FROM PERSONAL_FOLDER WHERE LOGIN_NAME = " + oDb.Q(oDb.Login)
                    + (getFolderType >= 0 ? " AND (FOLDER_TYPE = " + getFolderType + " OR FOLDER_TYPE IS NULL)" : string.Empty) + " ORDER BY FOLDER_NAME");
                ShowTable(roDs, "FOLDER_ID");
                // Returns 1 on success, or -1 with the exception message in rsErr.
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }

        private void Send()
        {
            // The target folder is the grid's current row; with no row or no objects, nothing is
            // sent, yet the dialog still closes with OK.
            DataRowView v = grdDetails.CurrentRow != null ? grdDetails.CurrentRow.DataBoundItem as DataRowView : null;
            if (v == null || oDtObjects == null) return;
            // Example: if sKeyColumn and TASK_ID are both absent, the ids come from OBJECT_ID;
            // when that is absent too, the next check stops.
            string sCol = oDtObjects.Columns.Contains(sKeyColumn) ? sKeyColumn : oDtObjects.Columns.Contains("TASK_ID") ? "TASK_ID" : "OBJECT_ID";
            if (!oDtObjects.Columns.Contains(sCol)) return;
            DocumentTools oDoc = new DocumentTools(ref oTools);
            string sErr = string.Empty;
            // Objects are added one call at a time; the first negative result shows the error and
            // stops, and earlier calls are not undone here.
            foreach (DataRow r in oDtObjects.Rows)
                if (oDoc.UpdateInPersonalFolder(GwDb.Int(v["FOLDER_ID"]), GwDb.Int(r[sCol]), ref sErr, getFolderType, -1, false) < 0)
                {
                    MessageBox.Show(sErr, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
        }
    }
    #endregion

    #region frmAddEmailAttachments
    /// <summary>
    /// Attaches files of e-mails to a task as related files: the attachments listed in the mail
    /// DataSet (rows with a path to an existing file) and the dragged file, as the user ticks them.
    /// </summary>
    public class frmAddEmailAttachments : frmUtilityDialog
    {
        public int ITask_ID;
        public int IAttachDrag;
        /// <summary>
        /// Not readonly because Attach passes it by ref.
        /// </summary>
        private Tools oTools;
        /// <summary>
        /// Item i of this list and lPaths[i] always describe the same file, since AddFile appends
        /// to both together, and Attach maps checked indices to paths through this.
        /// </summary>
        private readonly CheckedListBox lstFiles = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly List<string> lPaths = new List<string>();

        public frmAddEmailAttachments(ref DataSet roDsAttach, ref Tools roTools, ref DataSet roDsObjects, ref DataSet roDsTasks)
        {
            oTools = roTools;
            Text = roTools.ApplicationName;
            lblMessage.Text = "Select the attachments to add to the task.";
            Controls.Add(lstFiles);
            lstFiles.BringToFront();
            // Every string value in every row of every attachment table is tried as a path; a
            // value is listed only if it is shorter than 260 characters, has no invalid path
            // characters and names an existing file.
            if (roDsAttach != null)
                foreach (DataTable t in roDsAttach.Tables)
                    foreach (DataRow r in t.Rows)
                        foreach (object o in r.ItemArray)
                            if (o is string && ((string)o).Length < 260 && ((string)o).IndexOfAny(Path.GetInvalidPathChars()) < 0 && File.Exists((string)o)) AddFile((string)o);
            CancelButton = AddButton("Cancel", DialogResult.Cancel);
            AcceptButton = AddButton("Attach", DialogResult.OK, (s, e) => Attach());
        }

        public frmAddEmailAttachments(ref DataSet roDsAttach, ref Tools roTools, ref DataSet roDsObjects, ref DataSet roDsTasks, ref string rsTempPath, ref string rsFileName)
            : this(ref roDsAttach, ref roTools, ref roDsObjects, ref roDsTasks)
        {
            // The dragged file is added after the DataSet attachments, and AddFile skips it when
            // it is already listed.
            if (!string.IsNullOrEmpty(rsTempPath) && File.Exists(rsTempPath)) AddFile(rsTempPath);
        }

        private void AddFile(string sPath)
        {
            // Paths are compared ignoring case, so each file is listed once, and new items start
            // ticked.
            if (lPaths.Contains(sPath, StringComparer.OrdinalIgnoreCase)) return;
            lPaths.Add(sPath);
            lstFiles.Items.Add(Path.GetFileName(sPath), true);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The file list replaces the grid, and the fixed size is set after the base OnLoad has
            // shrunk the height.
            grdDetails.Visible = false;
            ClientSize = new Size(460, 280);
        }

        private void Attach()
        {
            try
            {
                DocumentTools oDoc = new DocumentTools(ref oTools);
                cWorkBreakdownStructure oWbs = new cWorkBreakdownStructure(ref oTools);
                DataSet oDs = new DataSet();
                string sErr = string.Empty;
                // The schema for ADD_TASK_RELATED_FILE supplies the INPUT_MAIN and
                // INPUT_TASK_RELATED_FILE_CREATE tables filled below.
                oWbs.GetSchema_Task(NE.Task.Operations.ADD_TASK_RELATED_FILE, ref oDs, ref sErr);
                DataRow m = oDs.Tables["INPUT_MAIN"].NewRow();
                m["PROCESS_ID"] = 1; m["TASK_ID"] = ITask_ID;
                oDs.Tables["INPUT_MAIN"].Rows.Add(m);
                foreach (int i in lstFiles.CheckedIndices)
                {
                    int iFile = 0;
                    // Each checked file is first stored as a document to get its FILE_ID; any
                    // result other than 1 throws and ends the loop.
                    if (oDoc.Add_File(ref iFile, lPaths[i], ref sErr, NE.Document.DocumentType.NORMAL) != 1) throw new Exception(sErr);
                    DataRow r = oDs.Tables["INPUT_TASK_RELATED_FILE_CREATE"].NewRow();
                    r["PROCESS_ID"] = 1; r["FILE_ID"] = iFile; r["REMARKS"] = Path.GetFileName(lPaths[i]); r["IS_ENCRYPTED"] = 0;
                    oDs.Tables["INPUT_TASK_RELATED_FILE_CREATE"].Rows.Add(r);
                }
                // All related-file rows go to ManageTask in one call, and any code other than
                // Success throws with its message.
                if (oWbs.ManageTask(NE.Task.Operations.ADD_TASK_RELATED_FILE, ref oDs, ref sErr) != NE.ReturnCode_Nucleus.Success) throw new Exception(sErr);
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The Attach button set OK before this handler ran; resetting the result to None
                // keeps the dialog open, so the user can retry or cancel.
                DialogResult = DialogResult.None;
            }
        }
    }
    #endregion
}
