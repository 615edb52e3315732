using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Shared;
using ModuleKit;

namespace CheckList
{
    /// <summary>
    /// Checklists of objects: a checklist (CHKL_MSTR with its check points CHKL_MSTR_DTL) is proposed for a task as a transaction
    /// (CHKL_TRN_HDR, the task's CHECKLIST_ID) whose check points (CHKL_TRN_DTL) are ticked off.
    /// </summary>
    public class Functions
    {
        private Tools oTools;

        /// <summary>Creates the object on the shared Tools.</summary>
        public Functions(ref Tools oTools)
        {
            this.oTools = oTools;
        }

        /// <summary>
        /// Lets the user pick a checklist for the object and copies it into a new transaction: <paramref name="iTrnId"/> and
        /// <paramref name="sDescription"/> get it. 0 when cancelled, -1 on failure.
        /// </summary>
        public int SelectCheckList(int iObjectType, int iObjectId, ref int iTrnId, ref string sDescription, ref string sMsg)
        {
            DataTable oDt = Db.Table(oTools, ref sMsg, "SELECT CHKL_ID, DESCR FROM CHKL_MSTR ORDER BY DESCR");
            if (oDt == null) return -1;
            DataTable oPick = frmPick.Pick("Checklists", oDt);
            if (oPick == null) return 0;
            int iNew = Db.NextId(oTools, "NEXT_CHKL_TRN_ID", ref sMsg);
            if (iNew < 0) return -1;
            int iChecklist = Db.Col(oPick.Rows[0], "CHKL_ID");
            if (Db.Exec(oTools, ref sMsg,
                Db.Sql(oTools, "INSERT INTO CHKL_TRN_HDR (CHKL_TRN_ID, CHKL_ID, DESCR, OBJECT_TYPE, OBJECT_ID, CREATED_BY, CREATED_ON) SELECT {0}, CHKL_ID, DESCR, {1}, {2}, {3}, {4} FROM CHKL_MSTR WHERE CHKL_ID = {5}",
                    iNew, iObjectType, iObjectId, oTools.LoginName, Db.Now(oTools), iChecklist),
                Db.Sql(oTools, "INSERT INTO CHKL_TRN_DTL (CHKL_TRN_ID, SL_NO, CHECK_POINT, IS_CHECKED) SELECT {0}, SL_NO, CHECK_POINT, 0 FROM CHKL_MSTR_DTL WHERE CHKL_ID = {1}", iNew, iChecklist)) != 1) return -1;
            iTrnId = iNew;
            sDescription = oPick.Rows[0]["DESCR"].ToString();
            return 1;
        }

        /// <summary>Shows the check points of a checklist transaction (editable unless <paramref name="bReadOnly"/>).</summary>
        public int ShowCheckListTrans(string sDescription, int iTrnId, bool bReadOnly, bool bModal, ref string sMsg)
        {
            using (frmCheckPointUpdations oFrm = new frmCheckPointUpdations(oTools, iTrnId, bReadOnly))
            {
                oFrm.Text = sDescription;
                oFrm.ShowDialog();
            }
            return 1;
        }
    }

    /// <summary>The check points of a checklist transaction: tick them off with a remark and save.</summary>
    public class frmCheckPointUpdations : Form
    {
        private Tools oTools;
        private readonly DataGridView dgvPoints = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private DataTable moDtPoints;
        private int miTrnId;

        /// <summary>The checklist of a task (the task's CHECKLIST_ID), for the given object type.</summary>
        public frmCheckPointUpdations(int iObjectType, int iObjectId, ref Tools oTools, bool bReadOnly)
            : this(oTools, Db.Int(oTools, -1, "SELECT CHECKLIST_ID FROM WBS_DETAILS WHERE TASK_ID = {0}", iObjectId), bReadOnly) { }

        internal frmCheckPointUpdations(Tools oTools, int iTrnId, bool bReadOnly)
        {
            this.oTools = oTools;
            miTrnId = iTrnId;
            Text = "Checklist";
            Size = new Size(640, 400);
            string sErr = string.Empty;
            moDtPoints = Db.Table(oTools, ref sErr, "SELECT SL_NO, CHECK_POINT, IS_CHECKED, REMARKS, CHECKED_BY, CHECKED_ON FROM CHKL_TRN_DTL WHERE CHKL_TRN_ID = {0} ORDER BY SL_NO", iTrnId) ?? new DataTable();
            if (moDtPoints.Columns.Contains("IS_CHECKED"))
            {
                DataTable oDt = moDtPoints.Clone();
                oDt.Columns["IS_CHECKED"].DataType = typeof(bool);
                foreach (DataRow r in moDtPoints.Rows) oDt.Rows.Add(r["SL_NO"], r["CHECK_POINT"], Db.ToInt(r["IS_CHECKED"], 0) == 1, r["REMARKS"], r["CHECKED_BY"], r["CHECKED_ON"]);
                oDt.AcceptChanges();
                moDtPoints = oDt;
            }
            dgvPoints.DataSource = moDtPoints;
            dgvPoints.ReadOnly = bReadOnly;
            dgvPoints.DataBindingComplete += (s, e) =>
            {
                foreach (DataGridViewColumn c in dgvPoints.Columns) c.ReadOnly = bReadOnly || (c.DataPropertyName != "IS_CHECKED" && c.DataPropertyName != "REMARKS");
            };
            Controls.Add(dgvPoints);
            if (!bReadOnly)
            {
                Button btnSave = new Button { Text = "Save", Dock = DockStyle.Bottom };
                btnSave.Click += (s, e) => Save();
                Controls.Add(btnSave);
            }
        }

        /// <summary>Saves the ticked points and remarks.</summary>
        private void Save()
        {
            dgvPoints.EndEdit();
            string sErr = string.Empty;
            DateTime dtNow = Db.Now(oTools);
            string[] saSql = moDtPoints.AsEnumerable().Where(r => r.RowState == DataRowState.Modified).Select(r => Db.Sql(oTools,
                "UPDATE CHKL_TRN_DTL SET IS_CHECKED = {2}, REMARKS = {3}, CHECKED_BY = {4}, CHECKED_ON = {5} WHERE CHKL_TRN_ID = {0} AND SL_NO = {1}",
                miTrnId, Db.Col(r, "SL_NO"), r["IS_CHECKED"] is bool b && b ? 1 : 0, Db.Str(r, "REMARKS"), oTools.LoginName, dtNow)).ToArray();
            if (saSql.Length == 0) return;
            if (Db.Exec(oTools, ref sErr, saSql) != 1) { MessageBox.Show(sErr, oTools.ApplicationName); return; }
            moDtPoints.AcceptChanges();
        }
    }
}
