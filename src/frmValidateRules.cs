/*
 * Shows the results of a validation run over a work breakdown as a grid of tasks, and lets the
 * user open, re-validate, refresh or export them. The task DataSet and the WBS and order IDs come
 * in through the constructor. Load adds a readable status column and binds the first table's
 * default view to the grid. Opening details for one task shows a modal task form; once it closes,
 * validation runs again for that task and its row is merged into, or removed from, the table the
 * grid shows. Refresh runs validation again with a task argument of 0 and rebinds, and export
 * hands the full table to the import wizard.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Shared;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;

namespace WorkBreakdown
{
    public partial class frmValidateRules : Form
    {
        /// <summary>
        /// Shared helper passed in by the caller; it supplies the application name for message
        /// boxes, error logging and integer conversion. The parameterless constructor leaves it
        /// null.
        /// </summary>
        Tools oTools;
        /// <summary>
        /// Task list shown by the grid; only its first table is used. It starts as an empty
        /// DataSet, so the null and count checks below fall through when no data is passed.
        /// </summary>
        DataSet oDsTasksList = new DataSet();
        /// <summary>
        /// Work breakdown and order IDs used for validation and export; -1 means the form was built
        /// without them.
        /// </summary>
        int iWbsID = -1, iOrderID = -1;
        public frmValidateRules()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the caller's Tools reference; the task list stays empty, so Load binds nothing.
        /// </summary>
        public frmValidateRules(ref Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        /// <summary>
        /// Stores the caller's DataSet reference itself, so the status captions and merges made
        /// here change the caller's tables too.
        /// </summary>
        public frmValidateRules(ref Tools roTools, DataSet oDsTasks, int iWBSID, int iORDER_ID)
        {
            InitializeComponent();
            oTools = roTools;
            oDsTasksList = oDsTasks;
            iWbsID = iWBSID;
            iOrderID = iORDER_ID;

        }

        private void frmValidateRules_Load(object sender, EventArgs e)
        {
            try
            {
                // Only a first table with at least one row is captioned and bound; an empty result
                // leaves the grid with no data source.
                if (oDsTasksList != null && oDsTasksList.Tables.Count > 0 && oDsTasksList.Tables[0].Rows.Count > 0)
                {
                    TaskStatusCaption(oDsTasksList);
                    // Binding the DefaultView means later changes to the table, such as the rows
                    // ShowDetails merges or deletes, appear in the grid without rebinding.
                    grdcTasks.DataSource = oDsTasksList.Tables[0].DefaultView;
                }
            }
            catch (Exception ex)
            {
                // Every handler in this form follows this pattern: show the message, then log it,
                // with the log call wrapped in its own empty catch so a logging failure cannot
                // escape the handler.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message,"frmValidateRules_Load", "frmValidateRules", "WorkbreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Fills the TASK_STATUS_S text column, which the Task Status grid column shows, from the
        /// numeric STATUS column: 0 UNSCHEDULED, 1 SCHEDULED, 2 WIP, 3 ISSUED, 4 COMPLETED. Rows
        /// with any other status keep whatever caption they had, which is null in a freshly added
        /// column.
        /// </summary>
        private void TaskStatusCaption(DataSet oDs)
        {
            try
            {
                // Adding the column only when it is missing lets this method run repeatedly on the
                // same table.
                if (!oDs.Tables[0].Columns.Contains("TASK_STATUS_S")) oDs.Tables[0].Columns.Add("TASK_STATUS_S", typeof(string));
                #region Task Status Caption
                // Select needs a STATUS column; if it is missing, the filter throws and the catch
                // below reports it. For example, a row with STATUS 2 matches only the third filter
                // and gets WIP.
                DataRow[] xdr0s = oDs.Tables[0].Select("STATUS = 0");
                if (xdr0s != null && xdr0s.Length > 0)
                {
                    for (int i = 0; i < xdr0s.Length; i++)
                    {
                        xdr0s[i]["TASK_STATUS_S"] = "UNSCHEDULED";
                    }
                }
                DataRow[] xdr1s = oDs.Tables[0].Select("STATUS = 1");
                if (xdr1s != null && xdr1s.Length > 0)
                {
                    for (int i = 0; i < xdr1s.Length; i++)
                    {
                        xdr1s[i]["TASK_STATUS_S"] = "SCHEDULED";
                    }
                }
                DataRow[] xdr2s = oDs.Tables[0].Select("STATUS = 2");
                if (xdr2s != null && xdr2s.Length > 0)
                {
                    for (int i = 0; i < xdr2s.Length; i++)
                    {
                        xdr2s[i]["TASK_STATUS_S"] = "WIP";
                    }
                }
                DataRow[] xdr3s = oDs.Tables[0].Select("STATUS = 3");
                if (xdr3s != null && xdr3s.Length > 0)
                {
                    for (int i = 0; i < xdr3s.Length; i++)
                    {
                        xdr3s[i]["TASK_STATUS_S"] = "ISSUED";
                    }
                }
                DataRow[] xdr4s = oDs.Tables[0].Select("STATUS = 4");
                if (xdr4s != null && xdr4s.Length > 0)
                {
                    for (int i = 0; i < xdr4s.Length; i++)
                    {
                        xdr4s[i]["TASK_STATUS_S"] = "COMPLETED";
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "TaskStatusCaption", "frmValidateRules", "WorkbreakDown");
                }
                catch { }
            }
        }

        private void tsbShowDetails_Click(object sender, EventArgs e)
        {
            try
            {
                ShowDetails();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsbShowDetails_Click", "frmValidateRules", "WorkbreakDown");
                }
                catch { }
            }

        }

        /// <summary>
        /// Opens the task details form for the one selected task, then updates that task's row from
        /// a fresh validation run.
        /// </summary>
        private void ShowDetails()
        {
            int iTask_ID = -1, iORDER_ID = -1, iTaskRevNo = -1, i = -1;
            GridView xGridView = null;
            // This initial array is discarded, because GetSelectedRows returns a new one.
            int[] iSelectRs = new int[100];
            string sOrderNumber = string.Empty;
            int iSummaryTask = -1;
            DataTable oDtTasks = new DataTable();
            WBSTools oWbsTools = null;
            DataSet oDsValidate = null;
            try
            {
                // The cast assumes the focused view is a GridView; both views registered on the
                // grid are.
                xGridView = (GridView)grdcTasks.FocusedView;
                if (xGridView == null) return;
                iSelectRs = ((DevExpress.XtraGrid.Views.Base.ColumnView)grdcTasks.FocusedView).GetSelectedRows();
                if (iSelectRs == null || iSelectRs.Length == 0) { MessageBox.Show(WMsg.MsgManager.GetMessage("M_3299"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information); return; }
                if (iSelectRs != null && iSelectRs.Length > 0)
                {
                    // ToTable followed by Rows.Clear yields an empty table with the view's
                    // columns, and only the selected rows are then imported into it; a row that
                    // cannot be read is skipped.
                    oDtTasks = ((DataView)grdcTasks.FocusedView.DataSource).ToTable();
                    oDtTasks.Rows.Clear();
                    for (i = 0; i < iSelectRs.Length; i++)
                    {
                        try { oDtTasks.ImportRow(((DevExpress.XtraGrid.Views.Grid.GridView)grdcTasks.FocusedView).GetDataRow(iSelectRs[i])); }
                        catch { }
                    }
                }
                // Details open only when exactly one row was gathered; with several rows selected,
                // this method does nothing further.
                if (oDtTasks != null && oDtTasks.Rows.Count == 1)
                {
                    // TryParse sets the value to 0 on failure, so an empty or DBNull TASK_ID gives
                    // 0 rather than the -1 it started with.
                    int.TryParse(oDtTasks.Rows[0]["TASK_ID"].ToString(), out iTask_ID);
                    int.TryParse(oDtTasks.Rows[0]["ORDER_ID"].ToString(), out iORDER_ID);
                    int.TryParse(oDtTasks.Rows[0]["TASK_REVNO"].ToString(), out iTaskRevNo);
                    frmTaskDetails frmDetails = new frmTaskDetails(ref oTools);
                    frmDetails.iTask_ID = iTask_ID;
                    frmDetails.iTaskRevNo = oTools.ConvertToInt(oDtTasks.Rows[0]["TASK_REVNO"].ToString());
                    frmDetails.iOrder_ID = iORDER_ID;
                    frmDetails.iSummaryTask = oTools.ConvertToInt(oDtTasks.Rows[0]["IS_SUMMARY"].ToString());
                    frmDetails.MaximizeBox = true; frmDetails.MinimizeBox = true;
                    frmDetails.StartPosition = FormStartPosition.CenterScreen;
                    frmDetails.WindowState = FormWindowState.Normal;
                    frmDetails.eOperationMode = frmTaskDetails.OperationMode.Update;
                    frmDetails.BringToFront();
                    // ShowDialog blocks until the details form closes, so the validation below
                    // runs only after the user is done with it.
                    frmDetails.ShowDialog();
                    //Get the New Validate Task Status Changues into the task list grid
                    oDsValidate = new DataSet();
                    oWbsTools = new WBSTools(ref oTools);
                    // Runs validation again for just this task against the stored WBS ID, filling
                    // oDsValidate.
                    oWbsTools.ValidateRules(ref oDsValidate, iWbsID, iTask_ID);
                    //upadate Task list grid
                    if ((oDsTasksList != null && oDsTasksList.Tables.Count > 0 && oDsTasksList.Tables[0].Rows.Count > 0) && (oDsValidate != null && oDsValidate.Tables.Count > 0 && oDsValidate.Tables[0].Rows.Count > 0))
                    {
                        // Setting TASK_ID as the primary key lets Merge match incoming rows to
                        // existing ones by TASK_ID; matching rows are overwritten and new ones
                        // appended.
                        oDsTasksList.Tables[0].PrimaryKey = new DataColumn[] { oDsTasksList.Tables[0].Columns["TASK_ID"] };
                        oDsTasksList.Tables[0].Merge(oDsValidate.Tables[0]);
                    }
                    else if ((oDsTasksList != null && oDsTasksList.Tables.Count > 0 && oDsTasksList.Tables[0].Rows.Count > 0) && (oDsValidate != null && oDsValidate.Tables.Count == 0))
                    {
                        // This branch runs when validation returns no tables at all, and it
                        // removes the task's row from the list. If validation returns a table with
                        // no rows, neither branch runs and the list is left as it was.
                        oDsTasksList.Tables[0].PrimaryKey = new DataColumn[] { oDsTasksList.Tables[0].Columns["TASK_ID"] };
                        // Rows.Find uses the key just set; Delete marks the row deleted, which
                        // hides it from the bound DefaultView.
                        oDsTasksList.Tables[0].Rows.Find(iTask_ID).Delete();
                    }

                    // Runs the captions again so merged rows, which arrive with their own STATUS,
                    // get TASK_STATUS_S text.
                    if (oDsTasksList != null && oDsTasksList.Tables.Count > 0 && oDsTasksList.Tables[0].Rows.Count > 0)
                        TaskStatusCaption(oDsTasksList);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowDetails", "frmValidateRules", "WorkbreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Exports through the import wizard in export mode. A selection must exist before it goes
        /// on, but the wizard receives the whole first table, not just the selected rows.
        /// </summary>
        private void tsbExportToExcel_Click(object sender, EventArgs e)
        {
            GridView xGridView = null;
            int[] iSelectRs = new int[100];
            try
            {
                xGridView = (GridView)grdcTasks.FocusedView;
                if (xGridView == null) return;
                iSelectRs = ((DevExpress.XtraGrid.Views.Base.ColumnView)grdcTasks.FocusedView).GetSelectedRows();
                if (iSelectRs == null || iSelectRs.Length == 0) { MessageBox.Show(WMsg.MsgManager.GetMessage("M_3299"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information); return; }
                if (oDsTasksList != null && oDsTasksList.Tables.Count > 0 && oDsTasksList.Tables[0].Rows.Count > 0)
                {
                    // The table and flags are set before ShowDialog, since the modal wizard does
                    // all its work inside that call.
                    ImportWizard.frmImportWizard frmimportwizard = new ImportWizard.frmImportWizard(ref oTools, iWbsID, iOrderID);
                    frmimportwizard.bCsvFormat = false;
                    frmimportwizard.bforSubTaskExport = true;
                    frmimportwizard.oDtSubTaskInfo = oDsTasksList.Tables[0];
                    frmimportwizard.eOperation = ImportWizard.frmImportWizard.Operation.Export;
                    frmimportwizard.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsbExportToExcel_Click", "frmValidateRules", "WorkbreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Runs validation again into the form's own DataSet with 0 as the task argument, then
        /// captions and rebinds. Because the DataSet is passed by ref, ValidateRules may replace
        /// it, so the grid is rebound to whatever table results.
        /// </summary>
        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            WBSTools oWBSTools = null;
            try
            {
                oWBSTools = new WBSTools(ref oTools);
                oWBSTools.ValidateRules(ref oDsTasksList, iWbsID, 0);
                // If the refreshed set has no rows, the grid is not rebound and keeps its previous
                // data source.
                if (oDsTasksList != null && oDsTasksList.Tables.Count > 0 && oDsTasksList.Tables[0].Rows.Count > 0)
                {
                    TaskStatusCaption(oDsTasksList);
                    grdcTasks.DataSource = oDsTasksList.Tables[0].DefaultView;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsbRefresh_Click", "frmValidateRules", "WorkbreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Double-clicking the grid does the same as the Show Details button.
        /// </summary>
        private void grdcTasks_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                ShowDetails();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "grdcTasks_DoubleClick", "frmValidateRules", "WorkbreakDown");
                }
                catch { }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnClose_Click", "frmValidateRules", "WorkbreakDown");
                }
                catch { }
            }
        }

        private void panel2_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        private void panel5_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        /// <summary>
        /// Wired to the tool strip but empty; each button's own Click handler does the work.
        /// </summary>
        private void toolStrip1_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {

        }
    }
}
