using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ModuleKit
{
    /// <summary>
    /// The list window of the modules: shows the rows it is handed in a grid with a filter box, and hands back
    /// the rows the user picks (OK) or nothing (Cancel). With <c>bReadOnly</c> it only shows the rows.
    /// </summary>
    public class frmPick : Form
    {
        #region Fields

        protected readonly DataGridView dgvRows = new DataGridView();
        protected readonly TextBox txtFilter = new TextBox();
        protected readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel();
        protected readonly Button btnOK = new Button();
        protected readonly Button btnCancel = new Button();
        private readonly DataTable moDtRows;
        private readonly bool mbMultiple;

        #endregion

        #region Construction

        /// <summary>Builds the window for the rows of <paramref name="oDtRows"/>.</summary>
        internal frmPick(string sCaption, DataTable oDtRows, bool bMultiple, bool bReadOnly = false)
        {
            moDtRows = oDtRows ?? new DataTable();
            mbMultiple = bMultiple;
            Text = sCaption;
            Size = new Size(720, 460);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;

            txtFilter.Dock = DockStyle.Top;
            txtFilter.TextChanged += (s, e) => ApplyFilter();

            dgvRows.Dock = DockStyle.Fill;
            dgvRows.ReadOnly = true;
            dgvRows.AllowUserToAddRows = false;
            dgvRows.AllowUserToDeleteRows = false;
            dgvRows.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvRows.MultiSelect = bMultiple;
            dgvRows.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            dgvRows.DataSource = new DataView(moDtRows);
            dgvRows.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0 && !bReadOnly && dgvRows.ReadOnly) { DialogResult = DialogResult.OK; } };

            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Height = 36;
            btnCancel.Text = bReadOnly ? "Close" : "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            pnlButtons.Controls.Add(btnCancel);
            if (!bReadOnly) pnlButtons.Controls.Add(btnOK);
            AcceptButton = bReadOnly ? null : btnOK;
            CancelButton = btnCancel;

            Controls.Add(dgvRows);
            Controls.Add(txtFilter);
            Controls.Add(pnlButtons);
        }

        #endregion

        #region Members

        /// <summary>The table the grid shows.</summary>
        protected DataTable Rows { get { return (dgvRows.DataSource as DataView)?.Table ?? moDtRows; } }

        /// <summary>The rows picked (a copy of the handed table's schema); empty until OK.</summary>
        internal DataTable Selected
        {
            get
            {
                DataTable oDt = Rows.Clone();
                if (DialogResult != DialogResult.OK) return oDt;
                foreach (DataGridViewRow oRow in dgvRows.Rows)
                {
                    if ((oRow.Selected || (!mbMultiple && oRow.Index == dgvRows.CurrentCell?.RowIndex)) && oRow.DataBoundItem is DataRowView oDrv)
                    {
                        oDt.ImportRow(oDrv.Row);
                        if (!mbMultiple) break;
                    }
                }
                return oDt;
            }
        }

        /// <summary>Shows the rows and returns the picked ones, or null on Cancel or when nothing is picked.</summary>
        internal static DataTable Pick(string sCaption, DataTable oDtRows, bool bMultiple = false)
        {
            using (frmPick oFrm = new frmPick(sCaption, oDtRows, bMultiple))
            {
                if (oFrm.ShowDialog() != DialogResult.OK) return null;
                DataTable oDt = oFrm.Selected;
                return oDt.Rows.Count > 0 ? oDt : null;
            }
        }

        /// <summary>Only shows the rows.</summary>
        internal static void ShowRows(string sCaption, DataTable oDtRows)
        {
            using (frmPick oFrm = new frmPick(sCaption, oDtRows, false, true)) oFrm.ShowDialog();
        }

        /// <summary>Lets the user edit the given columns of the rows (changes stay in the handed table).</summary>
        internal void AllowEdit(params string[] saColumns)
        {
            dgvRows.ReadOnly = false;
            dgvRows.SelectionMode = DataGridViewSelectionMode.CellSelect;
            // an emptied date cell is the column's null (DBNull), as .NET's grid parses it; Mono's grid parses it as DateTime.MinValue
            Rows.ColumnChanging += (s, e) => { if (DateTime.MinValue.Equals(e.ProposedValue)) e.ProposedValue = DBNull.Value; };
            dgvRows.DataBindingComplete += (s, e) =>
            {
                foreach (DataGridViewColumn oCol in dgvRows.Columns) oCol.ReadOnly = Array.IndexOf(saColumns, oCol.DataPropertyName) < 0;
            };
        }

        /// <summary>Keeps the rows whose text columns contain the filter text.</summary>
        private void ApplyFilter()
        {
            DataView oDv = (DataView)dgvRows.DataSource;
            string sText = txtFilter.Text.Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
            string sFilter = string.Empty;
            if (sText.Length > 0)
            {
                foreach (DataColumn oCol in Rows.Columns)
                {
                    sFilter += (sFilter.Length > 0 ? " OR " : "") + "CONVERT([" + oCol.ColumnName + "], 'System.String') LIKE '%" + sText + "%'";
                }
            }
            oDv.RowFilter = sFilter;
        }

        #endregion
    }
}
