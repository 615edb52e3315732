/*
 * Three WinForms windows over PART_MASTER: a pick list of parts filtered by genealogy key and
 * part-number text, an entry form that inserts a new part and reads it back, and a read-only list
 * of one part's columns and BOMs. frmPartSearch queries only when it is shown, so its genealogy
 * properties must be set before showing it. Search results and new-part details are filled only
 * when the window ends with OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;
using ModuleKit;

namespace PartMaster
{
    /// <summary>Searches parts (PART_MASTER) of a part genealogy (all parts without one); PropDsSearchResults gets the parts picked.</summary>
    public class frmPartSearch : frmPick
    {
        private Tools oTools;

        public string GenealogyString { get; set; } = string.Empty;
        /// <summary>
        /// Zero or below (the default -1) drops the genealogy filter and lists the parts of every
        /// genealogy.
        /// </summary>
        public int iPart_Geno_Key { get; set; } = -1;
        public bool is_task_refer { get; set; }
        /// <summary>The parts picked, or null.</summary>
        public DataSet PropDsSearchResults { get; private set; }

        public frmPartSearch(ref Tools oTools, int iMode, string sCriteria) : base("Parts", new DataTable(), true)
        {
            this.oTools = oTools;
            // Loading here rather than in the constructor lets GenealogyString and iPart_Geno_Key,
            // set after construction, take effect. Null or empty criteria list all parts;
            // otherwise PART_NO must contain the text, case-insensitively. A failed query shows an
            // empty grid.
            Shown += (s, e) =>
            {
                string sErr = string.Empty;
                Text = "Parts " + GenealogyString;
                dgvRows.DataSource = new DataView(Db.Table(this.oTools, ref sErr,
                    "SELECT PART_ID, PART_NO, PART_DESC, GENO_KEY FROM PART_MASTER WHERE ({0} <= 0 OR GENO_KEY = {0}) AND ({1} = '' OR UPPER(PART_NO) LIKE '%' || UPPER({1}) || '%') ORDER BY PART_NO",
                    iPart_Geno_Key, sCriteria ?? "") ?? new DataTable());
            };
            FormClosing += (s, e) =>
            {
                DataTable oPicked = Selected;
                // A cancel or an empty selection leaves PropDsSearchResults null.
                if (DialogResult != DialogResult.OK || oPicked.Rows.Count == 0) return;
                PropDsSearchResults = new DataSet();
                PropDsSearchResults.Tables.Add(oPicked);
            };
        }
    }

    /// <summary>Creates a part of a genealogy (number and description entered); iPartID and oDsPartDetails get it.</summary>
    public class frmPartMaster : Form
    {
        private Tools oTools;
        private readonly TextBox txtNo = new TextBox { Width = 200 };
        private readonly TextBox txtDesc = new TextBox { Width = 300 };

        public int iPartID { get; private set; } = -1;
        /// <summary>The part created (PART_ID, PART_NO, PART_DESC, GENO_KEY), or null.</summary>
        public DataSet oDsPartDetails { get; private set; }

        public frmPartMaster(ref Tools oTools, int iPartGenoKey, Shared.Enumerators.ObjectType eCalledFor, DataTable dtPartGenealogy, bool bLink)
        {
            this.oTools = oTools;
            Text = "New part";
            Size = new Size(420, 160);
            StartPosition = FormStartPosition.CenterParent;
            Button btnOK = new Button { Text = "OK" };
            btnOK.Click += (s, e) =>
            {
                string sErr = string.Empty;
                // A blank part number makes the click do nothing, and the window stays open.
                if (txtNo.Text.Trim().Length == 0) return;
                // The id is taken before the insert; a negative id or a failed insert shows sErr
                // and leaves iPartID at -1.
                int iId = Db.NextId(this.oTools, "NEXT_PART_ID", ref sErr);
                // A genealogy key of zero or below is passed as null.
                if (iId < 0 || Db.Run(this.oTools, ref sErr, "INSERT INTO PART_MASTER (PART_ID, PART_NO, PART_DESC, GENO_KEY, CREATED_BY, CREATED_ON) VALUES ({0}, {1}, {2}, {3}, {4}, {5})",
                    iId, txtNo.Text.Trim(), txtDesc.Text.Trim(), iPartGenoKey > 0 ? (object)iPartGenoKey : null, this.oTools.LoginName, Db.Now(this.oTools)) != 1)
                {
                    MessageBox.Show(sErr, this.oTools.ApplicationName);
                    return;
                }
                iPartID = iId;
                DataSet oDs = null;
                // The row is read back so the caller gets it as stored. The result of this read is
                // not checked, so oDsPartDetails can be null while iPartID is set.
                Db.Fill(this.oTools, ref oDs, ref sErr, "SELECT PART_ID, PART_NO, PART_DESC, GENO_KEY FROM PART_MASTER WHERE PART_ID = {0}", iId);
                oDsPartDetails = oDs;
                DialogResult = DialogResult.OK;
            };
            FlowLayoutPanel pnl = new FlowLayoutPanel { Dock = DockStyle.Fill };
            pnl.Controls.AddRange(new Control[] { new Label { Text = "Part no.", Width = 80 }, txtNo, new Label { Text = "Description", Width = 80 }, txtDesc, btnOK });
            Controls.Add(pnl);
        }
    }

    /// <summary>A part's properties and its bills of material.</summary>
    public class frmPartDetails : frmPick
    {
        /// <summary>
        /// The static Details builds the rows before the base constructor runs, since instance
        /// members are not yet available.
        /// </summary>
        public frmPartDetails(int iPartId, ref Tools oTools) : base("Part", Details(oTools, iPartId), false, true) { }

        private static DataTable Details(Tools oTools, int iPartId)
        {
            string sErr = string.Empty;
            DataTable oProps = new DataTable();
            oProps.Columns.Add("PROPERTY", typeof(string));
            oProps.Columns.Add("VALUE", typeof(string));
            DataTable oPart = Db.Table(oTools, ref sErr, "SELECT * FROM PART_MASTER WHERE PART_ID = {0}", iPartId);
            // Each column of the part gives one PROPERTY/VALUE row; an unknown part id gives none.
            if (oPart != null && oPart.Rows.Count > 0) foreach (DataColumn c in oPart.Columns) oProps.Rows.Add(c.ColumnName, oPart.Rows[0][c].ToString());
            DataTable oBoms = Db.Table(oTools, ref sErr, "SELECT BOM_ID FROM BOM_HDR WHERE PARENT_PART_ID = {0} ORDER BY BOM_ID", iPartId);
            // Each BOM that has this part as its parent adds a "BOM" row holding its id, in BOM_ID
            // order.
            if (oBoms != null) foreach (DataRow r in oBoms.Rows) oProps.Rows.Add("BOM", r["BOM_ID"].ToString());
            return oProps;
        }
    }
}
