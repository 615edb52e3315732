using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;
using ModuleKit;

namespace MOM
{
    /// <summary>
    /// Minutes of meeting: MOM_MASTER (MOM_ID, MOM_REF_NO ...) with action items MOM_DETAILS (ITEM_ID, MOM_ID, ITEM_DESCRIPTION, ACT_REQ,
    /// ACTION_TAKEN, COMP_DATE, ITEM_TYPE) and their actionees MOM_AI_ACTIONEE; action items are related to tasks through WBS_OBJECTS
    /// (OBJECT_TYPE 17, OBJECT_ID = ITEM_ID). Items not in a released MOM have MOM_ID -2.
    /// </summary>
    public class MOMTools
    {
        private Tools oTools;

        /// <summary>1 when the last ShowActionItemsDetailsAdd added an item.</summary>
        public int Status { get; private set; }

        public MOMTools(ref Tools oTools)
        {
            this.oTools = oTools;
        }

        /// <summary>Number of action items related to the task (any revision).</summary>
        public int HasMOM(int iTaskId, ref string sErr)
        {
            return Db.Int(oTools, 0, "SELECT COUNT(*) FROM WBS_OBJECTS WHERE TASK_ID = {0} AND OBJECT_TYPE = {1}", iTaskId, (int)Shared.NucleusEnumerators.Object.Action_Item);
        }

        /// <summary>Number of action items related to a revision of the task.</summary>
        public int HasMOM(int iTaskId, int iRevNo, ref string sErr)
        {
            return Db.Int(oTools, 0, "SELECT COUNT(*) FROM WBS_OBJECTS WHERE TASK_ID = {0} AND OBJECT_TYPE = {1} AND COALESCE(TASK_REV_NO, 0) = {2}", iTaskId, (int)Shared.NucleusEnumerators.Object.Action_Item, iRevNo);
        }

        /// <summary>
        /// Adds an action item (description, action required and due date entered by the user) to the MOM (-2: none) and relates it to
        /// the task; <paramref name="iItemId"/> gets it and Status is 1.
        /// </summary>
        public void ShowActionItemsDetailsAdd(int iMomId, int iItemId, string sDescription, string sDate, int iItemType, int iTaskId, int iTaskRev, int iProgressIndex, ref int iNewItemId)
        {
            Status = 0;
            using (Form oFrm = new Form { Text = "Action item", Size = new Size(420, 220), StartPosition = FormStartPosition.CenterParent })
            {
                TextBox txtDesc = new TextBox { Text = sDescription, Width = 380, Multiline = true, Height = 60 };
                TextBox txtAction = new TextBox { Width = 380 };
                DateTimePicker dtpDue = new DateTimePicker { Width = 160 };
                DateTime dt;
                if (DateTime.TryParse(sDate, out dt)) dtpDue.Value = dt;
                Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
                FlowLayoutPanel pnl = new FlowLayoutPanel { Dock = DockStyle.Fill };
                pnl.Controls.AddRange(new Control[] { new Label { Text = "Description", Width = 380 }, txtDesc, new Label { Text = "Action required", Width = 380 }, txtAction, new Label { Text = "Due", AutoSize = true }, dtpDue, btnOK });
                oFrm.Controls.Add(pnl);
                oFrm.AcceptButton = btnOK;
                if (oFrm.ShowDialog() != DialogResult.OK || txtDesc.Text.Trim().Length == 0) return;
                string sErr = string.Empty;
                int iId = Db.NextId(oTools, "NEXT_MOM_ITEM_ID", ref sErr);
                if (iId < 0) { MessageBox.Show(sErr, oTools.ApplicationName); return; }
                DateTime dtNow = Db.Now(oTools);
                if (Db.Exec(oTools, ref sErr,
                    Db.Sql(oTools, "INSERT INTO MOM_DETAILS (ITEM_ID, MOM_ID, ITEM_TYPE, ITEM_DESCRIPTION, ACT_REQ, COMP_DATE, CREATED_BY, CREATED_ON) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7})",
                        iId, iMomId, iItemType, txtDesc.Text.Trim(), txtAction.Text.Trim(), dtpDue.Value.Date, oTools.LoginName, dtNow),
                    Db.Sql(oTools, "INSERT INTO MOM_AI_ACTIONEE (MOM_ID, ITEM_ID, LOGIN_NAME) VALUES ({0}, {1}, {2})", iMomId, iId, oTools.LoginName),
                    iTaskId > 0 ? Db.Sql(oTools, "INSERT INTO WBS_OBJECTS (TASK_ID, TASK_REV_NO, OBJECT_TYPE, OBJECT_ID, LINK_TYPE, WEIGHTAGE, PERCENTAGE_PROGRESS, WORK_PERCENT, LAST_EDITED_BY, LAST_EDITED_ON) VALUES ({0}, {1}, {2}, {3}, 0, 0, 0, 0, {4}, {5})",
                        iTaskId, Math.Max(0, iTaskRev), (int)Shared.NucleusEnumerators.Object.Action_Item, iId, oTools.LoginName, dtNow) : null) != 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName);
                    return;
                }
                iNewItemId = iId;
                Status = 1;
            }
        }
    }

    /// <summary>Lists the MOM action items of an object.</summary>
    public class ManageMOM
    {
        /// <summary>Objects MOM items are related to.</summary>
        public enum MOMObject { WBS = 1 }

        private Tools oTools;

        public ManageMOM(ref Tools oTools)
        {
            this.oTools = oTools;
        }

        /// <summary>Shows the action items related to the task (revision, -1 = all). 1 when shown, -1 on failure.</summary>
        public int Show(int iTaskId, int iRevNo, MOMObject eObject, ref string sErr)
        {
            DataTable oDt = Db.Table(oTools, ref sErr,
                "SELECT MM.MOM_REF_NO, MD.ITEM_ID, MD.ITEM_DESCRIPTION, MD.ACT_REQ, MD.ACTION_TAKEN, MD.COMP_DATE FROM WBS_OBJECTS WO INNER JOIN MOM_DETAILS MD ON MD.ITEM_ID = WO.OBJECT_ID " +
                "LEFT JOIN MOM_MASTER MM ON MM.MOM_ID = MD.MOM_ID WHERE WO.TASK_ID = {0} AND WO.OBJECT_TYPE = {1} AND ({2} < 0 OR COALESCE(WO.TASK_REV_NO, 0) = {2}) ORDER BY MD.ITEM_ID",
                iTaskId, (int)Shared.NucleusEnumerators.Object.Action_Item, iRevNo);
            if (oDt == null) return -1;
            frmPick.ShowRows("Minutes of meeting", oDt);
            return 1;
        }
    }

    /// <summary>A meeting's minutes: its header and action items.</summary>
    public class frmMOM : frmPick
    {
        private Tools oTools;
        private readonly Label lblHeader = new Label { Dock = DockStyle.Top, Height = 40 };

        /// <summary>1 when opened from the workspace.</summary>
        public int CalledFromWorkspace { get; set; }

        public frmMOM(ref Tools oTools, int iMomId) : base("Minutes of meeting", new DataTable(), false, true)
        {
            this.oTools = oTools;
            Controls.Add(lblHeader);
            lblHeader.BringToFront();
            dgvRows.BringToFront();
            Refresh(iMomId);
        }

        /// <summary>Loads the meeting <paramref name="iMomId"/>.</summary>
        public void Refresh(int iMomId)
        {
            string sErr = string.Empty;
            DataTable oHead = Db.Table(oTools, ref sErr, "SELECT * FROM MOM_MASTER WHERE MOM_ID = {0}", iMomId);
            lblHeader.Text = oHead != null && oHead.Rows.Count > 0 ? "MOM " + Db.Str(oHead.Rows[0], "MOM_REF_NO") : "MOM " + iMomId;
            dgvRows.DataSource = new DataView(Db.Table(oTools, ref sErr, "SELECT ITEM_ID, ITEM_DESCRIPTION, ACT_REQ, ACTION_TAKEN, COMP_DATE FROM MOM_DETAILS WHERE MOM_ID = {0} ORDER BY ITEM_ID", iMomId) ?? new DataTable());
        }
    }

    /// <summary>Picks a meeting (MOM_MASTER); the choice is announced through FireEvent (its MOM_REF_NO).</summary>
    public class frmSearchMOM : frmPick
    {
        /// <summary>Handler of FireEvent.</summary>
        public delegate void FireEventHandler(object sender, FireEventArgs e);

        /// <summary>The meeting picked.</summary>
        public class FireEventArgs : EventArgs
        {
            public string sVMomRefNo { get; }
            public FireEventArgs(string sMomRefNo) { sVMomRefNo = sMomRefNo; }
        }

        /// <summary>Raised when a meeting is picked.</summary>
        public event FireEventHandler FireEvent;

        public frmSearchMOM(ref Tools oTools) : base("Minutes of meeting", Meetings(oTools), false)
        {
            FormClosing += (s, e) =>
            {
                DataTable oPicked = Selected;
                if (DialogResult == DialogResult.OK && oPicked.Rows.Count > 0) FireEvent?.Invoke(this, new FireEventArgs(Db.Str(oPicked.Rows[0], "MOM_REF_NO")));
            };
        }

        private static DataTable Meetings(Tools oTools)
        {
            string sErr = string.Empty;
            return Db.Table(oTools, ref sErr, "SELECT MOM_ID, MOM_REF_NO, MOM_STATUS FROM MOM_MASTER ORDER BY MOM_REF_NO") ?? new DataTable();
        }
    }

    /// <summary>Picks an action item of a meeting; the row (with the meeting's MOM_STATUS) goes into the result DataSet handed in.</summary>
    public class frmMOMSearching : frmPick
    {
        /// <summary>1 when an item was picked.</summary>
        public int iSelectionSuccessful { get; private set; }

        public frmMOMSearching(string sMomRefNo, DataSet dsActions, ref DataSet dsResult, ref Tools oTools)
            : base("Action items of " + sMomRefNo, Db.HasRows(dsActions) ? dsActions.Tables[0] : new DataTable(), false)
        {
            DataSet oResult = dsResult ?? new DataSet();
            dsResult = oResult;
            Tools o = oTools;
            FormClosing += (s, e) =>
            {
                DataTable oPicked = Selected;
                if (DialogResult != DialogResult.OK || oPicked.Rows.Count == 0) return;
                string sErr = string.Empty;
                oPicked.Columns.Add("MOM_STATUS", typeof(int));
                oPicked.Rows[0]["MOM_STATUS"] = Db.Int(o, 0, "SELECT MOM_STATUS FROM MOM_MASTER WHERE MOM_REF_NO = {0}", sMomRefNo);
                oResult.Tables.Clear();
                oResult.Tables.Add(oPicked);
                iSelectionSuccessful = 1;
            };
        }
    }
}
