using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace WorkBreakdown
{
    /// <summary>
    /// Workflow preview of one workspace task, docked into the task workspace's workflow pane: the
    /// task's stages, its routing history and the details and comments of the selected routing, with
    /// buttons that hand the route, send, complete and close-route actions back to the workspace
    /// (evtShowWorkflow 1 to 4).
    /// </summary>
    public class frmWorkspacePreview : Form
    {
        #region Events

        /// <summary>Action asked for in the preview: 1 route, 2 send, 3 complete, 4 close the route.</summary>
        public delegate void ShowWorkflow(int iOperation);

        /// <summary>Raised by the action buttons.</summary>
        public event ShowWorkflow evtShowWorkflow;

        #endregion

        #region Fields set by the workspace

        /// <summary>The selected workspace row (table 0).</summary>
        public DataSet oDsWFRouting;
        /// <summary>Object (task) id.</summary>
        public int iObjId;
        /// <summary>Reference text shown as the title (the task name).</summary>
        public string sRefNo = string.Empty;
        /// <summary>Object type of the workflow ("TSK").</summary>
        public string sObjType = "TSK";
        /// <summary>1 for a guided workflow.</summary>
        public int isGuided;
        /// <summary>Enables the send button.</summary>
        public bool bEnableSendButton;
        /// <summary>Enables the complete button.</summary>
        public bool bEnableCompleteButton;
        /// <summary>Enables the close-route button.</summary>
        public bool bEnableCloseButton;
        /// <summary>True when hosted by the task workspace.</summary>
        public bool bCalledFromTaskWorkspace;

        #endregion

        #region Controls

        private Shared.Tools oTools;
        private Label lblRefNo;
        private ToolStrip tsActions;
        private ToolStripButton tsbRoute, tsbSend, tsbComplete, tsbClose;
        private SplitContainer spltPreview;
        private TabControl tabMain, tabSub;
        private TabPage tpWorkflow, tpDetails, tpStages, tpHistory;
        private DataGridView dgvStages, dgvHistory, dgvDetails;
        private TextBox txtComments;
        private TrackBar trkZoom;
        private float fBaseFontSize;

        #endregion

        #region Constructor

        /// <summary>Builds the preview on the session's Tools.</summary>
        public frmWorkspacePreview(ref Shared.Tools roTools)
        {
            oTools = roTools;
            Name = "frmWorkspacePreview";
            fBaseFontSize = Font.Size;

            tsbRoute = NewButton("tsbRoute", "Route", 1);
            tsbSend = NewButton("tsbSend", "Send", 2);
            tsbComplete = NewButton("tsbComplete", "Complete", 3);
            tsbClose = NewButton("tsbClose", "Close route", 4);
            tsActions = new ToolStrip { Name = "tsActions", GripStyle = ToolStripGripStyle.Hidden };
            tsActions.Items.AddRange(new ToolStripItem[] { tsbRoute, tsbSend, tsbComplete, tsbClose });
            lblRefNo = new Label { Name = "lblRefNo", Dock = DockStyle.Top, Height = 20, Font = new Font(Font, FontStyle.Bold) };

            dgvStages = NewGrid("dgvStages");
            dgvHistory = NewGrid("dgvHistory");
            dgvDetails = NewGrid("dgvDetails");
            tpStages = NewPage("tpStages", "Stages", dgvStages);
            tpHistory = NewPage("tpHistory", "History", dgvHistory);
            tabSub = new TabControl { Name = "tabSub", Dock = DockStyle.Fill };
            tabSub.TabPages.AddRange(new[] { tpStages, tpHistory });
            tpWorkflow = NewPage("tpWorkflow", "Workflow", tabSub);
            tpDetails = NewPage("tpDetails", "Details", dgvDetails);
            tabMain = new TabControl { Name = "tabMain", Dock = DockStyle.Fill };
            tabMain.TabPages.AddRange(new[] { tpWorkflow, tpDetails });

            txtComments = new TextBox { Name = "txtComments", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            spltPreview = new SplitContainer { Name = "spltPreview", Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            spltPreview.Panel1.Controls.Add(tabMain);
            spltPreview.Panel2.Controls.Add(txtComments);

            trkZoom = new TrackBar { Name = "trkZoom", Dock = DockStyle.Bottom, Minimum = 50, Maximum = 200, TickFrequency = 25, Value = 100, Height = 30 };
            trkZoom.ValueChanged += (s, e) => ApplyZoom();

            Controls.Add(spltPreview);
            Controls.Add(trkZoom);
            Controls.Add(lblRefNo);
            Controls.Add(tsActions);
        }

        #endregion

        #region Properties

        /// <summary>Name of the selected main page (Workflow or Details); an unknown name keeps the page.</summary>
        public string SelectedPreviewPageMain
        {
            get { return tabMain.SelectedTab == null ? string.Empty : tabMain.SelectedTab.Name; }
            set { if (!string.IsNullOrEmpty(value) && tabMain.TabPages.ContainsKey(value)) tabMain.SelectedTab = tabMain.TabPages[value]; }
        }

        /// <summary>Name of the selected workflow page (Stages or History); an unknown name keeps the page.</summary>
        public string SelectedPreviewPageSub
        {
            get { return tabSub.SelectedTab == null ? string.Empty : tabSub.SelectedTab.Name; }
            set { if (!string.IsNullOrEmpty(value) && tabSub.TabPages.ContainsKey(value)) tabSub.SelectedTab = tabSub.TabPages[value]; }
        }

        /// <summary>Zoom of the preview in percent (50 to 200).</summary>
        public int WFZoom
        {
            get { return trkZoom.Value; }
            set { SetZoomTrackBar(value); }
        }

        /// <summary>Splitter distance between the pages and the comments, as text; a non-numeric text keeps it.</summary>
        public string SplitterDistance
        {
            get { return spltPreview.SplitterDistance.ToString(); }
            set
            {
                int iDistance;
                if (int.TryParse(value, out iDistance) && iDistance > spltPreview.Panel1MinSize && iDistance < spltPreview.Height - spltPreview.Panel2MinSize)
                    spltPreview.SplitterDistance = iDistance;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>Sets the zoom track bar; values out of range are brought into it, 0 or less keeps 100.</summary>
        public void SetZoomTrackBar(int iZoom)
        {
            if (iZoom <= 0) iZoom = 100;
            trkZoom.Value = Math.Max(trkZoom.Minimum, Math.Min(trkZoom.Maximum, iZoom));
        }

        /// <summary>
        /// Fills the preview for iObjId: the stages of its workflow team, its routing history, and the
        /// fields and comments of the routing row in oDsWFRouting. Errors are logged.
        /// </summary>
        public void LoadWF()
        {
            DataSet oDsStages = new DataSet();
            DataSet oDsHistory = new DataSet();
            string sErr = string.Empty;
            try
            {
                lblRefNo.Text = sRefNo;
                tsbSend.Enabled = bEnableSendButton;
                tsbComplete.Enabled = bEnableCompleteButton;
                tsbClose.Enabled = bEnableCloseButton;

                Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
                if (oWF.GetStageIds(iObjId, sObjType, ref oDsStages, ref sErr) == 1 && oDsStages != null && oDsStages.Tables.Count > 0)
                    dgvStages.DataSource = oDsStages.Tables[0];
                if (oWF.GetRoutHistory(iObjId, sObjType, ref oDsHistory, ref sErr) == 1 && oDsHistory != null && oDsHistory.Tables.Count > 0)
                    dgvHistory.DataSource = oDsHistory.Tables[0];

                DataTable oDtDetails = new DataTable("Details");
                oDtDetails.Columns.Add("FIELD", typeof(string));
                oDtDetails.Columns.Add("VALUE", typeof(string));
                txtComments.Text = string.Empty;
                if (oDsWFRouting != null && oDsWFRouting.Tables.Count > 0 && oDsWFRouting.Tables[0].Rows.Count > 0)
                {
                    DataRow oRow = oDsWFRouting.Tables[0].Rows[0];
                    foreach (DataColumn oCol in oRow.Table.Columns)
                        oDtDetails.Rows.Add(oCol.ColumnName, oRow[oCol].ToString());
                    if (oRow.Table.Columns.Contains("ROUTING_COMMENTS"))
                        txtComments.Text = oRow["ROUTING_COMMENTS"].ToString();
                }
                dgvDetails.DataSource = oDtDetails;
                if (sErr.Length > 0)
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "LoadWF", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        #endregion

        #region Private Methods

        private ToolStripButton NewButton(string sName, string sText, int iOperation)
        {
            ToolStripButton tsb = new ToolStripButton(sText) { Name = sName };
            tsb.Click += (s, e) => { if (evtShowWorkflow != null) evtShowWorkflow(iOperation); };
            return tsb;
        }

        private static DataGridView NewGrid(string sName)
        {
            return new DataGridView
            {
                Name = sName, Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };
        }

        private static TabPage NewPage(string sName, string sText, Control oContent)
        {
            TabPage tp = new TabPage(sText) { Name = sName };
            tp.Controls.Add(oContent);
            return tp;
        }

        /// <summary>Scales the font of the grids and comments with the zoom.</summary>
        private void ApplyZoom()
        {
            Font oFont = new Font(Font.FontFamily, fBaseFontSize * trkZoom.Value / 100f);
            foreach (Control oCtl in new Control[] { dgvStages, dgvHistory, dgvDetails, txtComments })
                oCtl.Font = oFont;
        }

        #endregion
    }
}
