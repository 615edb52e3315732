/*
 * Records a new earned percentage against one of a task's top-level rules. The caller passes the
 * rules DataSet to the constructor and sets iTaskId, iRuleId and iRuleSetId before showing the
 * dialog. On load, the rule list is filled from the first table, keeping only rows whose
 * PARENT_RULE_ID is -1 or -2. Each selection shows that rule's COMPLETION_PERCENTAGE. OK checks
 * the input, fetches the ADD schema from the work breakdown gateway, fills one INPUT_MAIN row and
 * one INPUT_RULE_CREATE row, and submits them through ManageTask.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace WorkBreakdown
{
    /// <summary>
    /// Earned percentage of a task whose rules run in parallel: the user picks a rule, enters the
    /// cumulative percentage reached and its actual finish date, and the form stores it as a new
    /// progress entry (RULE_TYPE 1) below that rule. Sibling of frmUpdateEarnedQuantity.
    /// </summary>
    public class frmUpdateEarnedPercParallel : System.Windows.Forms.Form
    {
        #region Variables

        /// <summary>
        /// Supplies the server date, the error log and the application name, and is passed by ref
        /// to the gateway.
        /// </summary>
        private Shared.Tools oTools;

        /// <summary>The rules of the task (first table); every rule lookup reads it.</summary>
        public System.Data.DataSet oDsTaskRules = new System.Data.DataSet();

        /// <summary>
        /// Must be positive before OK will save; 0 makes btnOk_Click refuse with a message.
        /// </summary>
        public int iTaskId = 0;

        public int iOrderId = 0;

        /// <summary>The rule the entry is for; 0 takes the first rule.</summary>
        public int iRuleId = 0;

        /// <summary>
        /// Written to RULE_SET_ID only when positive; otherwise the schema's value for that column
        /// is left as it is.
        /// </summary>
        public int iRuleSetId = 0;

        private ComboBox cbRules;
        private TextBox txtCumPercentage, txtRemarks;
        private NumericUpDown nudNewPercentage;
        private DateTimePicker dtpFinishDate;
        private Button btnOk, btnCancel;

        #endregion

        #region Form

        /// <summary>The rules set passed in is the one the entry is made against.</summary>
        public frmUpdateEarnedPercParallel(ref Shared.Tools roTools, System.Data.DataSet oDsRules)
        {
            this.InitializeComponent();
            // Replaces the empty DataSet from the field initializer; if null is passed, Load
            // returns before binding any rules.
            this.oDsTaskRules = oDsRules;
            this.oTools = roTools;
        }

        /// <summary>Lays out the rule, the current and new percentage, the date and the remarks.</summary>
        private void InitializeComponent()
        {
            TableLayoutPanel tlp = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            cbRules = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
            txtCumPercentage = new TextBox { Dock = DockStyle.Fill, ReadOnly = true };
            nudNewPercentage = new NumericUpDown { Dock = DockStyle.Fill, DecimalPlaces = 2, Maximum = 100 };
            dtpFinishDate = new DateTimePicker { Dock = DockStyle.Fill };
            txtRemarks = new TextBox { Dock = DockStyle.Fill, Multiline = true, Height = 50 };
            string[] saCaptions = { "Rule", "Earned percentage", "New earned percentage", "Actual finish date", "Remarks" };
            Control[] oEditors = { cbRules, txtCumPercentage, nudNewPercentage, dtpFinishDate, txtRemarks };
            for (int i = 0; i < oEditors.Length; i++)
            {
                tlp.Controls.Add(new Label { Text = saCaptions[i], AutoSize = true, Anchor = AnchorStyles.Left }, 0, i);
                tlp.Controls.Add(oEditors[i], 1, i);
            }
            btnOk = new Button { Text = "OK" };
            btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(8) };
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnOk });
            btnOk.Click += new EventHandler(btnOk_Click);
            this.Load += new EventHandler(frmUpdateEarnedPercParallel_Load);

            this.Controls.Add(tlp);
            this.Controls.Add(pnlButtons);
            this.AcceptButton = btnOk;
            this.CancelButton = btnCancel;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(420, 240);
            this.Text = "Update earned percentage";
            this.Name = "frmUpdateEarnedPercParallel";
        }

        /// <summary>
        /// Binds the top rules (PARENT_RULE_ID -1 or -2) of the task, selects iRuleId (the first
        /// rule when 0) and proposes today as the finish date.
        /// </summary>
        private void frmUpdateEarnedPercParallel_Load(object sender, EventArgs e)
        {
            string sDate = string.Empty, sErr = string.Empty;
            try
            {
                // If the server date fails or does not parse, the picker keeps its own default
                // value.
                if (this.oTools.GetDate(ref sDate, ref sErr) == 1)
                {
                    DateTime dtToday;
                    if (DateTime.TryParse(sDate, out dtToday)) this.dtpFinishDate.Value = dtToday;
                }
                if (this.oDsTaskRules == null || this.oDsTaskRules.Tables.Count == 0) return;
                // Clone copies only the columns, so the combo shows a filtered copy while
                // ShowRuleDetails still searches the full table.
                DataTable oDtRules = this.oDsTaskRules.Tables[0].Clone();
                foreach (DataRow oRow in this.oDsTaskRules.Tables[0].Select("PARENT_RULE_ID = -1 OR PARENT_RULE_ID = -2"))
                    oDtRules.ImportRow(oRow);
                this.cbRules.DisplayMember = "RULE_DESCRIPTION";
                this.cbRules.ValueMember = "RULE_ID";
                this.cbRules.DataSource = oDtRules;
                if (this.iRuleId > 0)
                    this.cbRules.SelectedValue = this.iRuleId;
                // Subscribing after the binding and the preset selection keeps those steps from
                // firing the handler, so ShowRuleDetails is called once directly.
                this.cbRules.SelectedIndexChanged += delegate { ShowRuleDetails(); };
                ShowRuleDetails();
            }
            catch (Exception oEx)
            {
                try
                {
                    this.oTools.ErrorLog(oEx.ToString(), oEx.Message, string.Empty, this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>Shows the earned percentage the selected rule has reached (COMPLETION_PERCENTAGE).</summary>
        private void ShowRuleDetails()
        {
            this.txtCumPercentage.Text = string.Empty;
            if (this.cbRules.SelectedValue == null) return;
            // The filter is built from the selected value, so a RULE_ID of 12 gives "RULE_ID =
            // 12".
            DataRow[] oRows = this.oDsTaskRules.Tables[0].Select("RULE_ID = " + this.cbRules.SelectedValue);
            if (oRows.Length > 0 && oRows[0].Table.Columns.Contains("COMPLETION_PERCENTAGE"))
                this.txtCumPercentage.Text = oRows[0]["COMPLETION_PERCENTAGE"].ToString();
        }

        #endregion

        #region Saving

        /// <summary>
        /// Saves one progress entry: INPUT_MAIN (the task) and INPUT_RULE_CREATE (RULE_TYPE 1 below
        /// the rule, the cumulative percentage and the actual finish date), through ManageTask ADD.
        /// The form closes only when that succeeds.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            DataSet dsSchema = new DataSet();
            try
            {
                // Each failed check throws into the catch below, which shows the text and leaves
                // the dialog open.
                if (this.iTaskId <= 0)
                    throw new Exception("Cannot update percentage, while creating a task.");
                if (this.cbRules.SelectedValue == null)
                    throw new Exception("Please select a rule.");
                // The spinner runs from 0 to 100, so an accepted value lies above 0 and at most
                // 100.
                if (this.nudNewPercentage.Value <= 0)
                    throw new Exception("Please provide a valid new percentage.");
                this.iRuleId = Convert.ToInt32(this.cbRules.SelectedValue);

                Nucleus_GateWay.cWorkBreakdownStructure oWbs = new Nucleus_GateWay.cWorkBreakdownStructure(ref this.oTools);
                if (oWbs.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.ADD, ref dsSchema, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    throw new Exception(sErr);

                DataRow dr = dsSchema.Tables["INPUT_MAIN"].NewRow();
                dr["PROCESS_ID"] = 1;
                dr["TASK_ID"] = this.iTaskId;
                dsSchema.Tables["INPUT_MAIN"].Rows.Add(dr);

                dr = dsSchema.Tables["INPUT_RULE_CREATE"].NewRow();
                dr["PROCESS_ID"] = 1;
                // The entry has RULE_ID 0 and is tied to the chosen rule through PARENT_RULE_ID.
                dr["RULE_ID"] = 0;
                dr["RULE_TYPE"] = 1;
                // Counts every row of the first table, not only this rule's entries: with 5 rows,
                // SL_NO is 6.
                dr["SL_NO"] = this.oDsTaskRules.Tables[0].Rows.Count + 1;
                dr["PARENT_RULE_ID"] = this.iRuleId;
                dr["COMPLETION_PERCENTAGE"] = this.nudNewPercentage.Value;
                // Combines the picked date with the current clock time; picking 10 March while the
                // clock reads 14:35 stores 10 March 14:35.
                dr["ACT_FINISH_DATE"] = this.dtpFinishDate.Value.Date.Add(DateTime.Now.TimeOfDay);
                if (this.iRuleSetId > 0)
                    dr["RULE_SET_ID"] = this.iRuleSetId;
                // Remarks are written only when they are not blank and the schema has a REMARKS
                // column.
                if (this.txtRemarks.Text.Trim().Length > 0 && dr.Table.Columns.Contains("REMARKS"))
                    dr["REMARKS"] = this.txtRemarks.Text.Trim();
                dsSchema.Tables["INPUT_RULE_CREATE"].Rows.Add(dr);

                if (oWbs.ManageTask(Shared.NucleusEnumerators.Task.Operations.ADD, ref dsSchema, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    throw new Exception(sErr);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception oEx)
            {
                // Both validation errors and gateway errors end here; the input stays in place so
                // the user can correct it and press OK again.
                MessageBox.Show(oEx.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion
    }
}
