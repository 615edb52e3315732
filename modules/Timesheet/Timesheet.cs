/*
 * Two windows for booking time on tasks. frmTaskFromWBS, once shown, fills its pick grid with the
 * tasks in the WBS of one order, leaving out the ids in TaskIdsNotIn, and on an OK close keeps the
 * picked rows in oDsSelectedTask. frmWorkspaceDetails copies a task table into its own editable
 * table and lets the user enter a date and hours and remarks per task. On Save it inserts one
 * TSHT_TIME_LOGS row per task with hours above zero, all through one Db.Exec call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Shared;
using ModuleKit;

namespace Timesheet
{
    /// <summary>Picks tasks of a project's WBS (those of TaskIdsNotIn left out); oDsSelectedTask gets them (TASK_ID, TASK_CODE, TASK_NAME, WBS_CODE ...).</summary>
    public class frmTaskFromWBS : frmPick
    {
        private Tools oTools;

        /// <summary>Task ids (comma separated) not offered.</summary>
        public string TaskIdsNotIn { get; set; } = string.Empty;
        /// <summary>The tasks picked, or null.</summary>
        public DataSet oDsSelectedTask { get; private set; }

        public frmTaskFromWBS(ref Tools oTools, int iOrderId, string sOrderName, ref DataSet dsSelected) : base("Tasks of " + sOrderName, new DataTable(), true)
        {
            this.oTools = oTools;
            // The query runs in Shown, not in the constructor, so a TaskIdsNotIn set by the caller
            // after construction is already in place.
            Shown += (s, e) =>
            {
                string sErr = string.Empty;
                List<int> lstNot = (TaskIdsNotIn ?? "").Split(',').Select(x => Db.ToInt(x.Trim())).Where(i => i > 0).ToList();
                // With nothing to leave out, -1 is added so the NOT IN list is never empty; no id
                // above zero equals it, so every task is offered.
                if (lstNot.Count == 0) lstNot.Add(-1);
                dgvRows.DataSource = new DataView(Db.Table(this.oTools, ref sErr,
                    "SELECT WD.TASK_ID, WD.WBS_CODE, WD.TASK_CODE, WD.TASK_NAME, WD.PLAN_START_DATE, WD.PLAN_FINISH_DATE FROM WBS_DETAILS WD INNER JOIN WBS_HEADER WH ON WH.WBS_ID = WD.WBS_ID " +
                    "WHERE WH.ORDER_ID = {0} AND WD.TASK_ID NOT IN ({1}) ORDER BY WD.SLNO", iOrderId, lstNot) ?? new DataTable());
            };
            FormClosing += (s, e) =>
            {
                DataTable oPicked = Selected;
                // oDsSelectedTask stays null unless the window closes with OK and at least one row
                // was picked.
                if (DialogResult != DialogResult.OK || oPicked.Rows.Count == 0) return;
                oDsSelectedTask = new DataSet();
                oDsSelectedTask.Tables.Add(oPicked);
            };
        }
    }

    /// <summary>
    /// Books the user's hours on tasks (table TASKS: TASK_ID, TASK_NAME, ORDER_ID ...): one TSHT_TIME_LOGS row (LOGIN_NAME, TASK_ID, LOG_DATE,
    /// DURATION, REMARKS, ORDER_ID) per task with hours entered.
    /// </summary>
    public class frmWorkspaceDetails : Form
    {
        private Tools oTools;
        private readonly DataGridView dgvTasks = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly DateTimePicker dtpDate = new DateTimePicker { Dock = DockStyle.Top };
        private readonly DataTable moDt = new DataTable();

        public frmWorkspaceDetails(bool bAdd, DataSet dsTasks, ref Tools oTools)
        {
            this.oTools = oTools;
            Text = "Timesheet";
            Size = new Size(620, 380);
            moDt.Columns.Add("TASK_ID", typeof(int));
            moDt.Columns.Add("TASK_NAME", typeof(string));
            moDt.Columns.Add("ORDER_ID", typeof(int));
            moDt.Columns.Add("HOURS", typeof(decimal));
            moDt.Columns.Add("REMARKS", typeof(string));
            // The TASKS table is used when dsTasks has one, otherwise its first table; a null or
            // empty DataSet leaves the grid with no rows.
            DataTable oIn = dsTasks == null ? null : dsTasks.Tables.Contains("TASKS") ? dsTasks.Tables["TASKS"] : dsTasks.Tables.Count > 0 ? dsTasks.Tables[0] : null;
            // HOURS starts as DBNull and REMARKS empty, so a task is booked only once hours are
            // typed for it.
            if (oIn != null) foreach (DataRow r in oIn.Rows) moDt.Rows.Add(Db.Col(r, "TASK_ID", Db.Col(r, "OBJECT_ID")), Db.Str(r, "TASK_NAME"), Db.Col(r, "ORDER_ID"), DBNull.Value, string.Empty);
            dgvTasks.DataSource = moDt;
            // The grid's columns exist only after binding, so read-only is set in
            // DataBindingComplete: every column other than HOURS and REMARKS is locked.
            dgvTasks.DataBindingComplete += (s, e) => { foreach (DataGridViewColumn c in dgvTasks.Columns) c.ReadOnly = c.DataPropertyName != "HOURS" && c.DataPropertyName != "REMARKS"; };
            Button btnSave = new Button { Text = "Save", Dock = DockStyle.Bottom };
            btnSave.Click += (s, e) => Save();
            Controls.Add(dgvTasks);
            Controls.Add(dtpDate);
            Controls.Add(btnSave);
        }

        private void Save()
        {
            // Commits the cell still being edited, so the last value typed is in moDt before it is
            // read.
            dgvTasks.EndEdit();
            string sErr = string.Empty;
            DateTime dtNow = Db.Now(oTools);
            // Rows with blank or zero hours are skipped. ORDER_ID goes in as null when it is not
            // above zero, LOG_DATE is the picked day without its time, and every row gets the same
            // Db.Now value as CREATED_ON.
            string[] saSql = moDt.AsEnumerable().Where(r => !(r["HOURS"] is DBNull) && Convert.ToDecimal(r["HOURS"]) > 0).Select(r => Db.Sql(oTools,
                "INSERT INTO TSHT_TIME_LOGS (LOGIN_NAME, TASK_ID, ORDER_ID, LOG_DATE, DURATION, REMARKS, CREATED_ON) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6})",
                oTools.LoginName, Db.Col(r, "TASK_ID"), Db.Col(r, "ORDER_ID") > 0 ? (object)Db.Col(r, "ORDER_ID") : null, dtpDate.Value.Date, Convert.ToDecimal(r["HOURS"]), Db.Str(r, "REMARKS"), dtNow)).ToArray();
            // With no hours entered, nothing is written and the window closes without DialogResult
            // OK.
            if (saSql.Length == 0) { Close(); return; }
            // On a result other than 1 the error is shown and the window stays open with the
            // entries kept.
            if (Db.Exec(oTools, ref sErr, saSql) != 1) { MessageBox.Show(sErr, oTools.ApplicationName); return; }
            DialogResult = DialogResult.OK;
        }
    }
}
