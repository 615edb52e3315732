using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Shared;
using ModuleKit;

namespace WorkspaceCustomer
{
    /// <summary>
    /// The customer's workspace of tasks: the approval status code given by the customer (WBS_DETAILS.APP_STATUS_CODE, codes of
    /// APPROV_STAT_MSTR), the client reference (CLIENT_REF) and the date the customer sent it back (RECIVE_BACK_ON).
    /// </summary>
    public class CWTools
    {
        private Tools oTools;

        /// <summary>True when the user cancelled the last workspace.</summary>
        public bool bIsCancelled { get; private set; }
        /// <summary>1 when the approval status may be changed.</summary>
        public int CanUpdateClientDetails { get; set; } = 1;
        /// <summary>1 when the client reference may be changed.</summary>
        public int CanUpdateClientRef { get; set; } = 1;
        /// <summary>1 when the task is at an external (customer) stage.</summary>
        public int IsExternalStage { get; set; }

        public CWTools(ref Tools oTools)
        {
            this.oTools = oTools;
        }

        /// <summary>Opens the customer workspace of a task (the workflow rows are shown with it). 1 when shown, -1 on failure.</summary>
        public int ShowTaskWorkspace(int iTaskId, DataSet dsWorkflow, bool bCanModify, ref string sErr)
        {
            return Show(new List<int> { iTaskId }, bCanModify, ref sErr);
        }

        /// <summary>Opens the customer workspace of a task. 1 when shown, -1 on failure.</summary>
        public int ShowTaskWorkspace(int iTaskId, bool bShow, bool bCanModify, ref string sErr)
        {
            return Show(new List<int> { iTaskId }, bCanModify, ref sErr);
        }

        internal int Show(List<int> lstTasks, bool bCanModify, ref string sErr)
        {
            int iRet = frmCustomerWS.Edit(oTools, lstTasks, bCanModify && CanUpdateClientDetails != 0, bCanModify && CanUpdateClientRef != 0, ref sErr);
            bIsCancelled = iRet == 0;
            return iRet < 0 ? -1 : 1;
        }
    }

    /// <summary>The customer workspace of several tasks (TaskID: comma-separated ids) at once.</summary>
    public class frmMultipleCustumerWS : frmCustomerWS
    {
        public int CalledForTask { get; set; }
        public int ICalledFrom { get; set; }
        public int OrderID { get; set; } = -1;
        /// <summary>The tasks (comma separated).</summary>
        public string TaskID { get; set; } = string.Empty;

        public frmMultipleCustumerWS(ref Tools oTools) : this(null, ref oTools) { }

        public frmMultipleCustumerWS(DataSet dsTasks, ref Tools oTools) : base(oTools, true, true)
        {
            Shown += (s, e) => LoadTasks((TaskID ?? "").Split(',').Select(x => Db.ToInt(x.Trim())).Where(i => i > 0).ToList());
        }
    }

    /// <summary>Customer workspace window: the tasks with their status, and the new status, reference and return date to set on all.</summary>
    public class frmCustomerWS : frmPick
    {
        private readonly Tools oTools;
        private readonly ComboBox cboStatus = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly TextBox txtRef = new TextBox { Width = 160 };
        private readonly DateTimePicker dtpBack = new DateTimePicker { Width = 140 };
        private readonly bool mbStatus, mbRef;
        private List<int> mlstTasks = new List<int>();

        internal frmCustomerWS(Tools oTools, bool bStatus, bool bRef) : base("Customer workspace", new DataTable(), false, !(bStatus || bRef))
        {
            this.oTools = oTools;
            mbStatus = bStatus;
            mbRef = bRef;
            string sErr = string.Empty;
            cboStatus.DataSource = Db.Table(oTools, ref sErr, "SELECT APP_STAT_CODE, DESCRIPTION FROM APPROV_STAT_MSTR ORDER BY APP_STAT_CODE") ?? new DataTable();
            cboStatus.DisplayMember = "DESCRIPTION";
            cboStatus.ValueMember = "APP_STAT_CODE";
            cboStatus.Enabled = bStatus;
            txtRef.Enabled = bRef;
            btnOK.Text = "Update";
            FlowLayoutPanel pnl = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            pnl.Controls.AddRange(new Control[] { new Label { Text = "Status", AutoSize = true }, cboStatus, new Label { Text = "Client ref.", AutoSize = true }, txtRef,
                new Label { Text = "Received back", AutoSize = true }, dtpBack });
            Controls.Add(pnl);
            pnl.BringToFront();
            dgvRows.BringToFront();
            FormClosing += (s, e) => { if (DialogResult == DialogResult.OK && Save() != 1) e.Cancel = true; };
        }

        /// <summary>Shows the tasks.</summary>
        internal void LoadTasks(List<int> lstTasks)
        {
            string sErr = string.Empty;
            mlstTasks = lstTasks;
            dgvRows.DataSource = new DataView(Db.Table(oTools, ref sErr, "SELECT WD.TASK_ID, WD.TASK_NAME, WD.DOC_NO, WD.APP_STATUS_CODE, ASM.DESCRIPTION AS APP_STATUS, WD.CLIENT_REF, WD.RECIVE_BACK_ON " +
                "FROM WBS_DETAILS WD LEFT JOIN APPROV_STAT_MSTR ASM ON ASM.APP_STAT_CODE = WD.APP_STATUS_CODE WHERE WD.TASK_ID IN ({0}) ORDER BY WD.SLNO", lstTasks) ?? new DataTable());
        }

        /// <summary>Saves the entered values on all the tasks.</summary>
        private int Save()
        {
            string sErr = string.Empty;
            if (mlstTasks.Count == 0) return 1;
            if (Db.Run(oTools, ref sErr,
                "UPDATE WBS_DETAILS SET APP_STATUS_CODE = COALESCE({1}, APP_STATUS_CODE), CLIENT_REF = COALESCE({2}, CLIENT_REF), RECIVE_BACK_ON = {3}, LAST_EDITED_BY = {4}, LAST_EDITED_ON = {5} WHERE TASK_ID IN ({0})",
                mlstTasks, mbStatus && cboStatus.SelectedValue != null ? cboStatus.SelectedValue.ToString() : null,
                mbRef && txtRef.Text.Trim().Length > 0 ? txtRef.Text.Trim() : null, dtpBack.Value.Date, oTools.LoginName, Db.Now(oTools)) == 1) return 1;
            MessageBox.Show(sErr, oTools.ApplicationName);
            return -1;
        }

        /// <summary>Shows the tasks and saves the entered values: 1 saved, 0 cancelled.</summary>
        internal static int Edit(Tools oTools, List<int> lstTasks, bool bStatus, bool bRef, ref string sErr)
        {
            using (frmCustomerWS oFrm = new frmCustomerWS(oTools, bStatus, bRef))
            {
                oFrm.LoadTasks(lstTasks);
                return oFrm.ShowDialog() == DialogResult.OK ? 1 : 0;
            }
        }
    }

    /// <summary>Check-in of workspace objects (imported under an alias).</summary>
    public class WsObjectCheckin
    {
    }
}
