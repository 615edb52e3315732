#region Using
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;
#endregion

namespace WorkBreakdown
{
    /// <summary>
    /// Task editor of a WBS master (frmWBSMasterMain): adds a task (at the top, below a parent, or
    /// before or after a task) or shows and edits one, in the TASKS table of the master's DataSet.
    /// New rows get ROW_STATUS 'A' and a temporary negative TASK_ID, edited rows 'U'; the master
    /// window writes them to WBS_DETAILS_MST when it is saved.
    /// </summary>
    public class frmWBSMasterTaskDetails : System.Windows.Forms.Form
    {
        #region Enumerations

        /// <summary>What the editor does with the task.</summary>
        public enum OperationMode { Add, Edit, InsertAfter, InsertBefore, View };

        #endregion

        #region Variables

        private Shared.Tools oTools;
        private DataSet oDsTasks;
        private int iWBS_ID;
        private int iTask_ID;
        private int iParent_ID;
        private int iSlNo;
        private int iGenoKey = -1;
        private int iWFTeamId = -1;

        /// <summary>Mode of the editor (set by the caller before ShowDialog).</summary>
        public OperationMode eOperationMode = OperationMode.Add;

        /// <summary>Level of the task in the tree (TASK_LEVEL).</summary>
        public int iTasklevel = 0;

        /// <summary>1 when the task has sub-tasks.</summary>
        public int iSummaryTask = 0;

        /// <summary>Position of the task in the master's tree (node id) for an insert.</summary>
        public int TaskPosition { get; set; } = -1;

        private TextBox txtTaskName, txtTaskCode, txtGenealogy, txtWFTeam, txtRemarks;
        private ComboBox cmbPriority;
        private CheckBox chkMilestone, chkCustSch, chkDocTask;
        private NumericUpDown nudDuration, nudCustWeightage;
        private Button btnGenealogy, btnGenealogyClear, btnWFTeam, btnWFTeamClear, btnOK, btnCancel;

        #endregion

        #region Constructors

        /// <summary>Adds a task at the top level of the master iWBS_ID.</summary>
        public frmWBSMasterTaskDetails(ref Shared.Tools roTools, ref DataSet roDsTasks, int viWBS_ID)
            : this(ref roTools, ref roDsTasks, viWBS_ID, 0, 1)
        {
        }

        /// <summary>viMode 0 shows or edits task viTaskId; viMode 1 adds a sub-task below it.</summary>
        public frmWBSMasterTaskDetails(ref Shared.Tools roTools, ref DataSet roDsTasks, int viWBS_ID, int viTaskId, int viMode)
        {
            oTools = roTools;
            oDsTasks = roDsTasks;
            iWBS_ID = viWBS_ID;
            iTask_ID = viMode == 0 ? viTaskId : 0;
            iParent_ID = viMode == 1 ? viTaskId : 0;
            InitializeComponent();
        }

        /// <summary>Inserts a task before or after the task with serial viSlNo, below parent viParentId (0 the top).</summary>
        public frmWBSMasterTaskDetails(int viSlNo, ref Shared.Tools roTools, ref DataSet roDsTasks, int viWBS_ID, int viParentId)
            : this(ref roTools, ref roDsTasks, viWBS_ID, viParentId, 1)
        {
            iSlNo = viSlNo;
        }

        #endregion

        #region Form

        /// <summary>Lays out the fields of the task and the buttons.</summary>
        private void InitializeComponent()
        {
            TableLayoutPanel tlp = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4, Padding = new Padding(8), AutoSize = true };
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

            txtTaskName = new TextBox { Dock = DockStyle.Fill, MaxLength = 255 };
            txtTaskCode = new TextBox { Dock = DockStyle.Fill, MaxLength = 100 };
            cmbPriority = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
            cmbPriority.Items.AddRange(new object[] { "Low", "Medium", "High" });
            txtGenealogy = new TextBox { Dock = DockStyle.Fill, ReadOnly = true };
            btnGenealogy = new Button { Text = "...", Width = 30 };
            btnGenealogyClear = new Button { Text = "X", Width = 30 };
            txtWFTeam = new TextBox { Dock = DockStyle.Fill, ReadOnly = true };
            btnWFTeam = new Button { Text = "...", Width = 30 };
            btnWFTeamClear = new Button { Text = "X", Width = 30 };
            nudDuration = new NumericUpDown { Dock = DockStyle.Fill, DecimalPlaces = 2, Maximum = 10000 };
            nudCustWeightage = new NumericUpDown { Dock = DockStyle.Fill, DecimalPlaces = 2, Maximum = 10000 };
            chkMilestone = new CheckBox { Text = "Milestone", AutoSize = true };
            chkCustSch = new CheckBox { Text = "Customer schedule", AutoSize = true };
            chkDocTask = new CheckBox { Text = "Document task", AutoSize = true };
            txtRemarks = new TextBox { Dock = DockStyle.Fill, Multiline = true, Height = 60, ScrollBars = ScrollBars.Vertical };

            AddRow(tlp, "Task name *", txtTaskName);
            AddRow(tlp, "Task code", txtTaskCode);
            AddRow(tlp, "Priority", cmbPriority);
            AddRow(tlp, "Task genealogy", txtGenealogy, btnGenealogy, btnGenealogyClear);
            AddRow(tlp, "Workflow team", txtWFTeam, btnWFTeam, btnWFTeamClear);
            AddRow(tlp, "Budgeted duration", nudDuration);
            AddRow(tlp, "Customer weightage", nudCustWeightage);
            FlowLayoutPanel pnlFlags = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            pnlFlags.Controls.AddRange(new Control[] { chkMilestone, chkCustSch, chkDocTask });
            AddRow(tlp, string.Empty, pnlFlags);
            AddRow(tlp, "Remarks", txtRemarks);

            btnOK = new Button { Text = "OK", DialogResult = DialogResult.None };
            btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(8) };
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnOK });

            btnOK.Click += new EventHandler(btnOK_Click);
            btnGenealogy.Click += new EventHandler(btnGenealogy_Click);
            btnGenealogyClear.Click += delegate { iGenoKey = -1; txtGenealogy.Text = string.Empty; };
            btnWFTeam.Click += new EventHandler(btnWFTeam_Click);
            btnWFTeamClear.Click += delegate { iWFTeamId = -1; txtWFTeam.Text = string.Empty; };
            this.Load += new EventHandler(frmWBSMasterTaskDetails_Load);

            this.Controls.Add(tlp);
            this.Controls.Add(pnlButtons);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(520, 400);
            this.Name = "frmWBSMasterTaskDetails";
        }

        /// <summary>Adds a labelled row of controls to the layout.</summary>
        private static void AddRow(TableLayoutPanel tlp, string sCaption, Control oEditor, params Control[] oButtons)
        {
            int iRow = tlp.RowCount++;
            tlp.Controls.Add(new Label { Text = sCaption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, iRow);
            tlp.Controls.Add(oEditor, 1, iRow);
            for (int i = 0; i < oButtons.Length; i++)
                tlp.Controls.Add(oButtons[i], 2 + i, iRow);
        }

        /// <summary>Shows the task (edit, view) or the defaults of a new one; view mode locks the fields.</summary>
        private void frmWBSMasterTaskDetails_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = eOperationMode == OperationMode.View ? "Task details (view)" :
                    eOperationMode == OperationMode.Edit ? "Task details" : "New task";
                cmbPriority.SelectedIndex = 0;
                DataRow oRow = TaskRow();
                if (oRow != null && (eOperationMode == OperationMode.Edit || eOperationMode == OperationMode.View))
                {
                    txtTaskName.Text = ColText(oRow, "TASK_NAME");
                    txtTaskCode.Text = ColText(oRow, "TASK_CODE");
                    cmbPriority.SelectedIndex = Math.Max(0, Math.Min(2, oTools.ConvertToInt(ColText(oRow, "PRIORITY"))));
                    iGenoKey = ColText(oRow, "GENO_KEY").Length > 0 ? oTools.ConvertToInt(ColText(oRow, "GENO_KEY")) : -1;
                    txtGenealogy.Text = ColText(oRow, "GENEALOGY_STRING");
                    iWFTeamId = ColText(oRow, "WF_TEAM_ID").Length > 0 ? oTools.ConvertToInt(ColText(oRow, "WF_TEAM_ID")) : -1;
                    txtWFTeam.Text = ColText(oRow, "WF_TEAM_NAME");
                    nudDuration.Value = Clamp(nudDuration, ColText(oRow, "CONTRIBUTION_TO_PROJECT"));
                    nudCustWeightage.Value = Clamp(nudCustWeightage, ColText(oRow, "CUST_WEIGHTAGE"));
                    chkMilestone.Checked = ColText(oRow, "IS_MILESTONE") == "1";
                    chkCustSch.Checked = ColText(oRow, "IS_CUST_SCH") == "1";
                    chkDocTask.Checked = ColText(oRow, "IS_DOCUMENTTASK") == "1";
                    txtRemarks.Text = ColText(oRow, "REMARKS");
                }
                // A task with sub-tasks is no document task.
                chkDocTask.Enabled = iSummaryTask != 1;
                if (eOperationMode == OperationMode.View)
                {
                    foreach (Control oCtl in new Control[] { txtTaskName, txtTaskCode, cmbPriority, btnGenealogy, btnGenealogyClear, btnWFTeam,
                        btnWFTeamClear, nudDuration, nudCustWeightage, chkMilestone, chkCustSch, chkDocTask, txtRemarks, btnOK })
                        oCtl.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        #endregion

        #region Pickers

        /// <summary>Picks the task genealogy of the task.</summary>
        private void btnGenealogy_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty, sGenoString = string.Empty;
            int iKey = iGenoKey;
            DataTable oDt = new DataTable();
            Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);
            if (oSearch.Get_Genealogy(Shared.Enumerators.Objects.Task, false, ref iKey, ref sGenoString, ref oDt, ref sErr) == 1 && iKey > 0)
            {
                iGenoKey = iKey;
                DataRow[] oRows = oDt != null && oDt.Columns.Contains("GENO_KEY") ? oDt.Select("GENO_KEY=" + iKey) : new DataRow[0];
                txtGenealogy.Text = oRows.Length > 0 && oDt.Columns.Contains("GENEALOGY_STRING") ? oRows[0]["GENEALOGY_STRING"].ToString() : sGenoString;
            }
            else if (sErr.Length > 0)
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>Picks the workflow team of the task (teams for tasks without documents unless it is a document task).</summary>
        private void btnWFTeam_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            DataSet oDs = new DataSet();
            bool bNonDocument = !chkDocTask.Checked;
            Workflow.CommonSearch oSearch = new Workflow.CommonSearch(ref oTools);
            if (oSearch.Get_WFTeam(ref oDs, ref bNonDocument, ref sErr, iWFTeamId) < 0)
            {
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
            {
                iWFTeamId = oTools.ConvertToInt(oDs.Tables[0].Rows[0]["WF_TEAM_ID"].ToString());
                txtWFTeam.Text = oDs.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
            }
        }

        #endregion

        #region Saving

        /// <summary>Checks the entries and writes the task into the master's TASKS table, then closes.</summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty, sNow = string.Empty;
            try
            {
                if (txtTaskName.Text.Trim().Length == 0)
                {
                    txtTaskName.Select();
                    throw new Exception(oTools.GetMessage("Please enter the task name.", 2100093, true));
                }
                DataTable oDt = oDsTasks.Tables["TASKS"];
                if (oTools.GetDate(ref sNow, ref sErr) != 1) throw new Exception(sErr);

                DataRow oRow;
                if (eOperationMode == OperationMode.Edit)
                {
                    oRow = TaskRow();
                    if (oRow == null) throw new Exception("The task is no longer in the WBS master.");
                    if (oRow["ROW_STATUS"].ToString() == "O") oRow["ROW_STATUS"] = "U";
                }
                else
                {
                    oRow = oDt.NewRow();
                    int iMinId = oDt.Rows.Count > 0 ? Convert.ToInt32(oDt.Compute("MIN(TASK_ID)", string.Empty)) : 0;
                    oRow["TASK_ID"] = Math.Min(iMinId, 0) - 1;
                    oRow["WBS_ID"] = iWBS_ID;
                    oRow["ROW_STATUS"] = "A";
                    oRow["PARENT_ID"] = iParent_ID != 0 ? (object)iParent_ID : DBNull.Value;
                    SetColumn(oRow, "TASK_LEVEL", iTasklevel);
                    SetColumn(oRow, "IS_SUMMARY", 0);
                    oRow["SLNO"] = NewSerialNo(oDt);
                }
                oRow["TASK_NAME"] = txtTaskName.Text.Trim();
                SetColumn(oRow, "TASK_CODE", txtTaskCode.Text.Trim());
                SetColumn(oRow, "PRIORITY", cmbPriority.SelectedIndex);
                SetColumn(oRow, "GENO_KEY", iGenoKey > 0 ? (object)iGenoKey : DBNull.Value);
                SetColumn(oRow, "GENEALOGY_STRING", txtGenealogy.Text);
                SetColumn(oRow, "WF_TEAM_ID", iWFTeamId > 0 ? (object)iWFTeamId : DBNull.Value);
                SetColumn(oRow, "WF_TEAM_NAME", txtWFTeam.Text);
                SetColumn(oRow, "CONTRIBUTION_TO_PROJECT", nudDuration.Value);
                SetColumn(oRow, "CUST_WEIGHTAGE", nudCustWeightage.Value);
                SetColumn(oRow, "IS_MILESTONE", chkMilestone.Checked ? 1 : 0);
                SetColumn(oRow, "IS_CUST_SCH", chkCustSch.Checked ? 1 : 0);
                SetColumn(oRow, "IS_DOCUMENTTASK", chkDocTask.Checked ? 1 : 0);
                SetColumn(oRow, "REMARKS", txtRemarks.Text);
                SetColumn(oRow, "LAST_EDITED_BY", oTools.LoginName);
                SetColumn(oRow, "LAST_EDITED_ON", sNow);
                if (oRow.RowState == DataRowState.Detached)
                    oDt.Rows.Add(oRow);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Serial number of a new task: before or after the task with serial iSlNo for an insert
        /// (the later tasks move down by one), else after the last task.
        /// </summary>
        private int NewSerialNo(DataTable oDt)
        {
            if (oDt.Rows.Count == 0) return 1;
            if (eOperationMode != OperationMode.InsertBefore && eOperationMode != OperationMode.InsertAfter)
                return Convert.ToInt32(oDt.Compute("MAX(SLNO)", string.Empty)) + 1;
            int iNew = eOperationMode == OperationMode.InsertBefore ? iSlNo : iSlNo + 1;
            // Highest first, so the unique serial numbers never collide while they move.
            foreach (DataRow oLater in oDt.Select("SLNO >= " + iNew, "SLNO DESC"))
            {
                oLater["SLNO"] = Convert.ToInt32(oLater["SLNO"]) + 1;
                if (oLater["ROW_STATUS"].ToString() == "O") oLater["ROW_STATUS"] = "U";
            }
            return iNew;
        }

        #endregion

        #region Helpers

        /// <summary>The row of the task being edited or shown, or null.</summary>
        private DataRow TaskRow()
        {
            if (iTask_ID == 0 || oDsTasks == null || !oDsTasks.Tables.Contains("TASKS")) return null;
            DataRow[] oRows = oDsTasks.Tables["TASKS"].Select("TASK_ID = " + iTask_ID);
            return oRows.Length > 0 ? oRows[0] : null;
        }

        /// <summary>Text of a column of a row, empty when the table has no such column.</summary>
        private static string ColText(DataRow oRow, string sColumn)
        {
            return oRow.Table.Columns.Contains(sColumn) ? oRow[sColumn].ToString() : string.Empty;
        }

        /// <summary>Sets a column when the table has it (the tables of a new and of a loaded master differ).</summary>
        private static void SetColumn(DataRow oRow, string sColumn, object oValue)
        {
            if (oRow.Table.Columns.Contains(sColumn))
                oRow[sColumn] = oValue ?? DBNull.Value;
        }

        /// <summary>A number for a spin editor, kept within its range.</summary>
        private static decimal Clamp(NumericUpDown oEditor, string sValue)
        {
            decimal d;
            if (!decimal.TryParse(sValue, out d)) d = 0;
            return Math.Max(oEditor.Minimum, Math.Min(oEditor.Maximum, d));
        }

        #endregion
    }
}
