using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Shared;
using ModuleKit;

namespace Workflow
{
    #region Routing window

    /// <summary>
    /// The routing window: the items to send with their current stage, the stage to send to (for one item) and the
    /// routing comments; Send, Close (finish the user's step without sending) or Cancel.
    /// </summary>
    internal class frmRoute : frmPick
    {
        private readonly TextBox txtComments = new TextBox { Dock = DockStyle.Bottom, Multiline = true, Height = 60 };
        private readonly ComboBox cboNextStage = new ComboBox { Dock = DockStyle.Bottom, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Button btnClose = new Button { Text = "Close route" };

        private frmRoute(cWorkFlow oWorkFlow, DataTable dtRows, bool bCanClose)
            : base("Route", new DataView(dtRows).ToTable(false, dtRows.Columns.Cast<DataColumn>().Select(c => c.ColumnName)
                .Where(c => c == "OBJECT_ID" || c == "TASK_NAME" || c == "STAGE_NAME" || c == "SENT_BY" || c == "ROUTING_COMMENTS").ToArray()), false)
        {
            btnOK.Text = "Send";
            DataTable oStages = new DataTable();
            oStages.Columns.Add("STAGE_ID", typeof(int));
            oStages.Columns.Add("STAGE_NAME", typeof(string));
            oStages.Rows.Add(-1, "(next stage)");
            if (dtRows.Rows.Count == 1)
            {
                string sErr = string.Empty;
                DataTable oNext = oWorkFlow.TeamStages(Db.Col(dtRows.Rows[0], "WF_TEAM_ID"), ref sErr);
                int iCur = Db.Col(dtRows.Rows[0], "STAGE_ID");
                if (oNext != null) foreach (DataRow r in oNext.Rows) if (Db.Col(r, "STAGE_ID") != iCur) oStages.Rows.Add(Db.Col(r, "STAGE_ID"), r["STAGE_NAME"].ToString());
            }
            cboNextStage.DataSource = oStages;
            cboNextStage.DisplayMember = "STAGE_NAME";
            cboNextStage.ValueMember = "STAGE_ID";
            cboNextStage.Visible = dtRows.Rows.Count == 1;
            btnClose.Click += (s, e) => { Tag = -2; DialogResult = DialogResult.OK; };
            btnClose.Visible = bCanClose;
            pnlButtons.Controls.Add(btnClose);
            Controls.Add(cboNextStage);
            Controls.Add(txtComments);
            txtComments.BringToFront();
            cboNextStage.BringToFront();
            dgvRows.BringToFront();
        }

        /// <summary>Shows the window; false on Cancel. <paramref name="iNextStageId"/>: -1 next stage, -2 close route, else the stage picked.</summary>
        internal static bool Ask(cWorkFlow oWorkFlow, DataTable dtRows, bool bCanClose, ref string sComments, ref int iNextStageId)
        {
            using (frmRoute oFrm = new frmRoute(oWorkFlow, dtRows, bCanClose))
            {
                if (oFrm.ShowDialog() != DialogResult.OK) return false;
                sComments = oFrm.txtComments.Text.Trim();
                iNextStageId = oFrm.Tag is int i ? i : Db.ToInt(oFrm.cboNextStage.SelectedValue, -1);
                return true;
            }
        }
    }

    #endregion

    #region frmWorklfowPreview

    /// <summary>Preview of an object's workflow: the stages of its team with their state, and the routing history of its run.</summary>
    public class frmWorklfowPreview : Form
    {
        private Tools oTools;
        private readonly DataGridView dgvStages = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells };
        private readonly DataGridView dgvHistory = new DataGridView { Dock = DockStyle.Bottom, Height = 150, ReadOnly = true, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells };
        private readonly Label lblHeader = new Label { Dock = DockStyle.Top, Height = 22 };
        private readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
        private readonly Panel pnlOptions = new Panel { Dock = DockStyle.Top, Height = 0 };
        private readonly float fBaseFont;

        #region Properties

        public int WFTeamId { get; set; } = -1;
        public int RunID { get; set; } = -1;
        public int RoutingID { get; set; } = -1;
        public int ObjectId { get; set; } = -1;
        public string ObjectType { get; set; } = "TSK";
        public string ObjectName { get; set; } = string.Empty;
        public string SheetNumber { get; set; } = string.Empty;
        public string DocDescription { get; set; } = string.Empty;
        public int ProjectID { get; set; } = -1;
        public DataSet WSDetails { get; set; }
        /// <summary>Caller (cWorkFlow.WFCalledFrom).</summary>
        public int FormCalledFrom { get; set; }
        /// <summary>Tab shown; -1 after HandleLoad when the workflow could not be loaded (reason in WorkflowErr).</summary>
        public int WorkflowTab { get; set; }
        /// <summary>Why the workflow could not be loaded.</summary>
        public string WorkflowErr { get; private set; } = string.Empty;

        #endregion

        /// <summary>Creates the preview on the shared Tools.</summary>
        public frmWorklfowPreview(ref Tools oTools)
        {
            this.oTools = oTools;
            Text = "Workflow";
            Size = new Size(760, 520);
            Button btnClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            pnlButtons.Controls.Add(btnClose);
            CancelButton = btnClose;
            Controls.Add(dgvStages);
            Controls.Add(dgvHistory);
            Controls.Add(pnlOptions);
            Controls.Add(lblHeader);
            Controls.Add(pnlButtons);
            fBaseFont = Font.Size;
        }

        /// <summary>Loads the stages of the team (of the run when there is one) and the run's history.</summary>
        public void HandleLoad()
        {
            string sErr = string.Empty;
            try
            {
                cWorkFlow oWF = new cWorkFlow(ref oTools);
                DataRow oRun = RunID > 0 ? null : oWF.Run(ObjectType, ObjectId, ref sErr);
                int iRun = RunID > 0 ? RunID : Db.Col(oRun, "RUN_ID");
                int iTeam = WFTeamId > 0 ? WFTeamId : Db.Col(oRun, "WF_TEAM_ID");
                if (iTeam <= 0 && iRun > 0) iTeam = Db.Int(oTools, -1, "SELECT WF_TEAM_ID FROM WF_RUN WHERE RUN_ID = {0}", iRun);
                DataTable oStages = Db.Table(oTools, ref sErr,
                    "SELECT SD.SL_NO, SD.STAGE_NAME, SD.TIME_ALLOT, CASE WHEN EXISTS (SELECT 1 FROM WF_RUN_STAGE_STATUS S WHERE S.RUN_ID = {1} AND S.STAGE_ID = SD.STAGE_ID AND S.STATUS = 0) THEN 'Current' " +
                    "WHEN EXISTS (SELECT 1 FROM WF_RUN_STAGE_STATUS S WHERE S.RUN_ID = {1} AND S.STAGE_ID = SD.STAGE_ID) THEN 'Done' ELSE '' END AS STAGE_STATUS, " +
                    "(SELECT STRING_AGG(RL.LOGIN_NAME, ', ') FROM WF_TEAM_STAGE_RES_LIST RL WHERE RL.WF_TEAM_ID = SD.WF_TEAM_ID AND RL.STAGE_ID = SD.STAGE_ID) AS USERS " +
                    "FROM WF_TEAM_STAGE_DET SD WHERE SD.WF_TEAM_ID = {0} ORDER BY SD.SL_NO", iTeam, iRun);
                if (oStages == null || oStages.Rows.Count == 0)
                {
                    WorkflowTab = -1;
                    WorkflowErr = "Cannot Load WorkFlow" + (sErr.Length > 0 ? ": " + sErr : ".");
                    return;
                }
                dgvStages.DataSource = oStages;
                DataSet oHistory = null;
                if (iRun > 0 && oWF.GetRoutHistory(ObjectId, ObjectType, ref oHistory, ref sErr) == 1) dgvHistory.DataSource = oHistory.Tables[0];
                dgvHistory.Visible = iRun > 0;
                string sTeam = Convert.ToString(Db.Scalar(oTools, ref sErr, "SELECT WF_TEAM_NAME FROM WF_TEAM_MST WHERE WF_TEAM_ID = {0}", iTeam));
                lblHeader.Text = sTeam + "   " + ObjectName + (SheetNumber.Length > 0 ? " / " + SheetNumber : "") + (DocDescription.Length > 0 ? "   " + DocDescription : "");
            }
            catch (Exception ex)
            {
                WorkflowTab = -1;
                WorkflowErr = "Cannot Load WorkFlow: " + ex.Message;
            }
        }

        /// <summary>Hides the close button (the preview is embedded in a panel).</summary>
        public void HideButtons() { pnlButtons.Visible = FormCalledFrom != 0 && TopLevel; }

        /// <summary>Shows the options strip above the stages.</summary>
        public void ShowOptions() { pnlOptions.Height = 4; }

        /// <summary>Lets the grids fill the window.</summary>
        public void DockControl() { dgvStages.Dock = DockStyle.Fill; }

        /// <summary>Sets the zoom (percent) of the preview.</summary>
        public void SetZoomTrackBar(int iZoom) { ZoomAddFlow(iZoom); }

        /// <summary>Scales the text of the preview to the zoom (percent).</summary>
        public void ZoomAddFlow(object oZoom)
        {
            int iZoom = Db.ToInt(oZoom, 100);
            if (iZoom <= 0) iZoom = 100;
            Font = new Font(Font.FontFamily, Math.Max(6f, fBaseFont * iZoom / 100f));
        }
    }

    #endregion

    #region Sending copies

    /// <summary>Sends a copy of one workspace item (or the task) to the users picked, with a comment.</summary>
    public class frmSendObject : frmSendBase
    {
        /// <summary>How the item is sent.</summary>
        public cWorkFlow.SendOption SendOption { get; set; } = cWorkFlow.SendOption.SendACopy;
        /// <summary>The workspace row(s) sent.</summary>
        public DataSet WSDetails { get { return moDs; } set { moDs = value; } }

        /// <summary>Creates the window on the shared Tools.</summary>
        public frmSendObject(ref Tools oTools) : base(oTools, "Send a copy") { }
    }

    /// <summary>Sends copies of several workspace items to the users picked.</summary>
    public class frmSendTo : frmSendBase
    {
        /// <summary>Creates the window for the items of <paramref name="dsItems"/>.</summary>
        public frmSendTo(ref Tools oTools, ref DataSet dsItems, string sObjectType, bool bReadOnly, Shared.NucleusEnumerators.Nucleus_Objects eObject)
            : base(oTools, "Send to")
        {
            moDs = dsItems;
        }
    }

    /// <summary>The users to send to (multi-select) and a comment.</summary>
    public class frmSendBase : frmPick
    {
        protected Tools oTools;
        protected DataSet moDs;
        private readonly TextBox txtComments = new TextBox { Dock = DockStyle.Bottom, Multiline = true, Height = 50 };

        internal frmSendBase(Tools oTools, string sCaption) : base(sCaption, Users(oTools), true)
        {
            this.oTools = oTools;
            btnOK.Text = "Send";
            Controls.Add(txtComments);
            txtComments.BringToFront();
            dgvRows.BringToFront();
            FormClosing += (s, e) =>
            {
                if (DialogResult != DialogResult.OK) return;
                List<string> lstUsers = Selected.AsEnumerable().Select(r => r["LOGIN_NAME"].ToString()).ToList();
                string sErr = string.Empty;
                if (lstUsers.Count == 0 || !Db.HasRows(moDs)) return;
                if (cSendObjects.SendCopies(this.oTools, moDs.Tables[0], lstUsers, txtComments.Text.Trim(), ref sErr) != 1)
                {
                    MessageBox.Show(sErr, this.oTools.ApplicationName);
                    e.Cancel = true;
                }
            };
        }

        private static DataTable Users(Tools oTools)
        {
            string sErr = string.Empty;
            return Db.Table(oTools, ref sErr, "SELECT LOGIN_NAME, USER_NAME FROM USER_MSTR WHERE COALESCE(USERDISABLED, 0) = 0 ORDER BY LOGIN_NAME") ?? new DataTable();
        }
    }

    #endregion

    #region Other windows

    /// <summary>The user's own completion percentage of a workflow step (WF_RUN_ROUTING_HISTORY.USER_PERCENTAGE).</summary>
    public class frmUserPercentage : Form
    {
        private readonly NumericUpDown nudPercent = new NumericUpDown { Minimum = 0, Maximum = 100, Dock = DockStyle.Top };

        /// <summary>The percentage saved, -1 when the user cancelled.</summary>
        public int iEndPercent { get; private set; } = -1;

        /// <summary>Creates the window for the routing row (run, routing, sub-routing) of the object.</summary>
        public frmUserPercentage(int iRunId, int iRoutingId, int iRoutingSubId, int iObjectId, string sObjectType, ref Tools oTools)
        {
            Tools oT = oTools;
            Text = "Percentage completed";
            Size = new Size(300, 130);
            StartPosition = FormStartPosition.CenterParent;
            nudPercent.Value = Math.Max(0, Math.Min(100, Db.Int(oT, 0, "SELECT USER_PERCENTAGE FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID = {0} AND ROUTING_SUB_ID = {1}", iRoutingId, iRoutingSubId)));
            Button btnOK = new Button { Text = "OK", Dock = DockStyle.Bottom };
            btnOK.Click += (s, e) =>
            {
                string sErr = string.Empty;
                if (Db.Run(oT, ref sErr, "UPDATE WF_RUN_ROUTING_HISTORY SET USER_PERCENTAGE = {0} WHERE ROUTING_ID = {1} AND ROUTING_SUB_ID = {2}", (int)nudPercent.Value, iRoutingId, iRoutingSubId) != 1)
                {
                    MessageBox.Show(sErr, oT.ApplicationName);
                    return;
                }
                iEndPercent = (int)nudPercent.Value;
                DialogResult = DialogResult.OK;
            };
            Controls.Add(nudPercent);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
        }
    }

    /// <summary>The stages of a workflow team (read only when mbBlockSelection).</summary>
    public class frmSearchWFT : frmPick
    {
        /// <summary>True when the team may only be viewed.</summary>
        public bool mbBlockSelection { get { return !btnOK.Visible; } set { btnOK.Visible = !value; } }

        /// <summary>Creates the window for the team <paramref name="iWFTeamId"/>.</summary>
        public frmSearchWFT(ref Tools oTools, int iWFTeamId) : base("Workflow team", Stages(oTools, iWFTeamId), false) { }

        private static DataTable Stages(Tools oTools, int iWFTeamId)
        {
            string sErr = string.Empty;
            return Db.Table(oTools, ref sErr,
                "SELECT WT.WF_TEAM_NAME, SD.SL_NO, SD.STAGE_NAME, SD.TIME_ALLOT, (SELECT STRING_AGG(RL.LOGIN_NAME, ', ') FROM WF_TEAM_STAGE_RES_LIST RL WHERE RL.WF_TEAM_ID = SD.WF_TEAM_ID AND RL.STAGE_ID = SD.STAGE_ID) AS USERS " +
                "FROM WF_TEAM_MST WT INNER JOIN WF_TEAM_STAGE_DET SD ON SD.WF_TEAM_ID = WT.WF_TEAM_ID WHERE WT.WF_TEAM_ID = {0} ORDER BY SD.SL_NO", iWFTeamId) ?? new DataTable();
        }
    }

    #endregion
}
