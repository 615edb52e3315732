/*
 * A pick window that turns a set of documents into one transmittal. The caller hands in the
 * documents through ODsWSDocDetails and the order and type through the FrmWS properties. All rows
 * start selected, and the user picks a type and writes remarks. An OK close runs Create, which
 * numbers the transmittal and writes the master row and one detail row per document in Selected
 * through a single Db.Exec call. If Create fails, the close is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Shared;
using ModuleKit;

namespace Transmittal
{
    /// <summary>
    /// Creates a transmittal of documents: a TRANSMITTAL_MST row (number ORDER_NO-TRANS_CODE-nnn) with one TRANS_DOC_DET row per document
    /// (IDOC_ID, INT_REV_NO) of the documents handed in, of the type picked (TRANSMITTAL_TYPE_MSTR).
    /// </summary>
    public class frmTransmittal : frmPick
    {
        private Tools oTools;
        private readonly ComboBox cboType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly TextBox txtRemarks = new TextBox { Width = 300 };
        private readonly DataTable moDtDocs = new DataTable();

        public bool BIsFrmWS { get; set; }
        public int ITransCategoryFrmWS { get; set; }
        public string SOrderIdFrmWs { get; set; } = string.Empty;
        public string SOrderNoFrmWS { get; set; } = string.Empty;
        public string STransTypeFrmWS { get; set; } = string.Empty;
        public string STransTypeIdFrmWS { get; set; } = string.Empty;
        public Shared.Enumerators.Transmittal.UICalledFrom ThisCallFrom { get; set; }

        /// <summary>The documents to transmit (IDOC_ID or OBJECT_ID, DOC_NO, INT_REV_NO ...).</summary>
        public DataSet ODsWSDocDetails
        {
            // The getter hands out a copy, so changes made to the returned table do not reach the
            // grid.
            get { DataSet o = new DataSet(); o.Tables.Add(moDtDocs.Copy()); return o; }
            set
            {
                // Both rows and columns are cleared, so the table takes on the schema of the table
                // merged in; without rows it stays empty with no columns.
                moDtDocs.Clear();
                moDtDocs.Columns.Clear();
                if (Db.HasRows(value)) moDtDocs.Merge(value.Tables[0]);
            }
        }

        public frmTransmittal(ref Tools oTools) : base("Transmittal", null, true)
        {
            this.oTools = oTools;
            dgvRows.DataSource = new DataView(moDtDocs);
            btnOK.Text = "Create";
            string sErr = string.Empty;
            cboType.DataSource = Db.Table(oTools, ref sErr, "SELECT TRANS_TYPE_ID, TRANS_CODE, DESCRIPTION FROM TRANSMITTAL_TYPE_MSTR ORDER BY TRANS_CODE") ?? new DataTable();
            cboType.DisplayMember = "DESCRIPTION";
            cboType.ValueMember = "TRANS_TYPE_ID";
            FlowLayoutPanel pnl = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            pnl.Controls.AddRange(new Control[] { new Label { Text = "Type", AutoSize = true }, cboType, new Label { Text = "Remarks", AutoSize = true }, txtRemarks });
            Controls.Add(pnl);
            pnl.BringToFront();
            dgvRows.BringToFront();
            Shown += (s, e) =>
            {
                // Every row starts selected, and a type id handed in by the caller is preset in
                // the list.
                dgvRows.SelectAll();
                if (STransTypeIdFrmWS.Length > 0) cboType.SelectedValue = Db.ToInt(STransTypeIdFrmWS);
            };
            // Create runs only for an OK close; when it does not return 1 the close is cancelled
            // and the entries stay.
            FormClosing += (s, e) => { if (DialogResult == DialogResult.OK && Create() != 1) e.Cancel = true; };
        }

        /// <summary>Creates the transmittal of the ticked documents; 1 on success.</summary>
        private int Create()
        {
            string sErr = string.Empty;
            DataTable oDocs = Selected;
            if (oDocs.Rows.Count == 0 || cboType.SelectedValue == null) { MessageBox.Show("Select a type and documents.", oTools.ApplicationName); return -1; }
            int iOrder = Db.ToInt(SOrderIdFrmWs);
            int iType = Db.ToInt(cboType.SelectedValue);
            string sCode = ((DataRowView)cboType.SelectedItem)["TRANS_CODE"].ToString();
            int iTransId = Db.NextId(oTools, "NEXT_TRANS_ID", ref sErr);
            if (iTransId < 0) { MessageBox.Show(sErr, oTools.ApplicationName); return -1; }
            // The sequence counts the existing transmittals of the same order and type and adds
            // one, so the first one gets 1.
            int iSeq = Db.Int(oTools, 0, "SELECT COUNT(*) FROM TRANSMITTAL_MST WHERE ORDER_ID = {0} AND TRANS_TYPE_ID = {1}", iOrder, iType) + 1;
            // Example: order number P-10, code DC and four earlier transmittals give P-10-DC-005;
            // without an order number it is DC-005. The format pads to three digits, and 1000
            // stays 1000.
            string sNo = (SOrderNoFrmWS.Length > 0 ? SOrderNoFrmWS + "-" : "") + sCode + "-" + iSeq.ToString("000");
            DateTime dtNow = Db.Now(oTools);
            // ORDER_ID is stored as null when no order id above zero was handed in; STATUS starts
            // at 0.
            List<string> lstSql = new List<string>
            {
                Db.Sql(oTools, "INSERT INTO TRANSMITTAL_MST (TRANS_ID, TRANS_NO, ORDER_ID, TRANS_TYPE_ID, TRANS_CATEGORY, REMARKS, STATUS, CREATED_BY, CREATED_ON) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, 0, {6}, {7})",
                    iTransId, sNo, iOrder > 0 ? (object)iOrder : null, iType, ITransCategoryFrmWS, txtRemarks.Text.Trim(), oTools.LoginName, dtNow)
            };
            foreach (DataRow r in oDocs.Rows)
            {
                // Rows may carry IDOC_ID or OBJECT_ID, so both are handed to Db.Col for the
                // document id.
                lstSql.Add(Db.Sql(oTools, "INSERT INTO TRANS_DOC_DET (TRANS_ID, IDOC_ID, INT_REV_NO, DOC_NO) VALUES ({0}, {1}, {2}, {3})",
                    iTransId, Db.Col(r, "IDOC_ID", Db.Col(r, "OBJECT_ID")), Db.Col(r, "INT_REV_NO", 0), Db.Str(r, "DOC_NO")));
            }
            // The master and detail inserts go to one Db.Exec call; on failure the message is
            // shown and -1 keeps the window open.
            if (Db.Exec(oTools, ref sErr, lstSql.ToArray()) != 1) { MessageBox.Show(sErr, oTools.ApplicationName); return -1; }
            MessageBox.Show("Transmittal " + sNo + " created.", oTools.ApplicationName);
            return 1;
        }
    }
}
