using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraNavBar;
using Shared;
using static WorkBreakdown.Comments;

namespace WorkBreakdown
{
    public partial class frmTaskWorkspace : System.Windows.Forms.Form, ITaskworkspace
    {
        #region Fields

        private Tools oTools;

        // Workspace data and its state
        private DataSet oDSTaskWorkspace;
        private DataSet oDsCustmNumeric;
        private DataSet oDsFields;
        private DataSet oDsSelectDocument;
        private DataSet oDsTaskSearch;
        private DataTable oDtDetails = new DataTable();
        private DataTable oDtHelps;
        private DataRow oRowDetails;
        private Utilities.GridViewRefreshHelper oGridFocusedRow;
        private Document.frmBulkDocumentHandling oAddMultipleDocument;
        private frmWorkspacePreview ofWFPreview;
        private object[] objCmnu;
        private List<int> iDocIDList;
        private List<GridColumn> grdlstcl;
        private GridColumn gridColumn;
        private List<GridColumn> lstNormalColumns = new List<GridColumn>();
        private GridHitInfo downHitInfo;
        private MouseEventArgs oMEA;
        private string[] files;
        private Shared.Enumerators.AddFileType eAddFileType;
        private SearchType eSearchType;
        private Shared.NucleusEnumerators.ReturnCode_Nucleus eSuccess;

        // Flags
        private bool bChkinoutstatus;
        private bool bRouteorRevise;
        private bool bForTaskFinish;
        private bool bFromView;
        private bool bIsASncCallCompleted;
        private bool bOnLoad;
        private bool bReduced;
        private bool bSendRoute;
        private bool bShift;
        private bool bTaskWSpace;
        private bool bTimerTickedWhenNotActive;

        // Counters, ids and modes
        private int iActiveView;
        private int iAdvancedView = (int)DocTypes.FileType.Normal;
        private int iAsyncCallCount;
        private int iCanShow;
        private int iConfureIndex;
        private int iCorr;
        private int iDelayedTask;
        private float iPerDelTask;
        private int iTotalTask;
        private int iDisplayWorkflowPane;
        private int iDragAttach;
        private int iLoad;
        private int iMenuID;
        private int iNoOfTimes = 1;
        private int iNoraml;
        private int iObjID;
        private int iOrderID;
        private int iOrder_ID;
        private int iOtherTask_Details;
        private int iRefreshWSAftRoute;
        private int iReloadData;
        private int iRet;
        private int iRoutingID;
        private int iSearchCurrentRow = -1;
        private int iSearchRowCount;
        private int iShowWFPane = -1;
        private int iSpltDistance;
        private int iStartWF;
        private int iTaskId;
        private int iTaskRevNo;
        private int iTask_ID;
        private int iThisTaskId;
        private int iViewFileId = (int)DocTypes.Files.Regular;
        private int iViewLinkOrRefer;
        private int iVisibleColCount = -1;
        private int iWFZoom;
        private int iWSPreview;

        /// <summary>Set to 0 by a workspace plug-in (CWEIManager) to stop the route of the selected task.</summary>
        public int iWEIRoute = 1;

        /// <summary>Set by a workspace plug-in (CWEIManager) to show the deliverables on routing.</summary>
        public int iWEIShowDeliverable;

        // Texts
        private string sAddDocFilePath = string.Empty;
        private string sCurrentDate = DateTime.Today.ToString("yyyy-MM-dd");
        private string sErrCustNum = string.Empty;
        private string sInternalSpliterDistance = string.Empty;
        private string sMainPage = string.Empty;
        private string sSubPage = string.Empty;
        private string sSpliterDis = string.Empty;
        private string sNavBarStatus = string.Empty;
        private string sMenuName = "cmnuTask";
        private string sProject_WBS = "WorkBreakDown";
        private string sPrevSearchKey = string.Empty;
        private string sPrevSearchWord = string.Empty;
        private string sProjectid = string.Empty;
        private string sTmp = string.Empty;
        private string sUICErr = string.Empty;
        private string sWSViewSelcted = string.Empty;
        private string sWhereCondition = string.Empty;

        // Navigation pane (the task actions and the workspace details)
        private NavBarControl nbcContainer;
        private NavBarControl monbCtrl;
        private NavBarGroup monbgDetail;
        private Label lbSelectedView, lbTotalTask, lbDelayedTask, lbDelPerTask, lbTaskDetails;
        private NavBarItem monbiRoute, monbiRouteAll, monbiAcknowledge, monbiRegret, monbiShowDetails, monbiSendToPFolder,
            monbiSpectorFile, monbiCommentFile, monbiUpdateAppCode, monbiCheckOut, monbiCheckIn, monbiReplace, monbiExport,
            monbiAttachDocumnet, monbiAddRelObject, monbiUpdateReceiptDetails, monbiLegends, monbiShowWF, monbiSendACopy,
            monbiHoldTask, monbiResumeTask, monbiTimesheet, monbiExplandAll, monbiCollapseAll, monbiClose, monbiPerentage,
            monbiReAssign, monbiComplete, monbiUpdIntResponse, monbiSquardCheckFile, monbiAttachmentFile, monbiViewLink,
            monbiViewRefer, monbiOpenCheckoutDoc, monbiCopySpector;

        // Menu marks
        private Image oBullet;
        private Image oBulletWSView;
        private Image oBlankImage;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the task workspace for the shared Tools: the designer's controls, the navigation pane
        /// with the task actions, and the menu marks. frmTaskWorkspace_Load reads the settings and shows
        /// the user's tasks; the host may then pass data through FillTaskWorkSpace.
        /// </summary>
        public frmTaskWorkspace(ref Tools roTools)
        {
            oTools = roTools;
            oTools.WSActiveForm = (int)WBSFunctions.WSForms.TASK;
            InitializeComponent();
            InitializeNavBar();
            oBullet = oBulletWSView = DrawMark(true);
            oBlankImage = DrawMark(false);
            foreach (GridColumn oCol in gridView1.Columns)
                if (oCol.Visible) lstNormalColumns.Add(oCol);
            lstNormalColumns.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
            gridView1.MouseDown += new MouseEventHandler(gridView1_SaveMouseDown);
            this.Activated += new EventHandler(frmTaskWorkspace_Activated);
        }

        #endregion

        #region Navigation Pane

        /// <summary>
        /// Creates the navigation pane at the left of the window with one link per task action, named
        /// as AddMenuItem expects them. AddMenuItem attaches their handlers and adds the details group.
        /// </summary>
        private void InitializeNavBar()
        {
            string[] saItems =
            {
                "nbiTaskShowDetails|Show details", "nbiTaskRoute|Route", "nbiTaskRouteAll|Route all", "nbiTaskSendACopy|Send a copy",
                "nbiTaskAcknowledge|Acknowledge", "nbiTaskRegret|Regret", "nbiComplete|Complete", "nbiClose|Close route",
                "nbiReassign|Reassign", "nbiPercentage|User percentage", "nbiHoldTask|Hold", "nbiResumeTask|Resume",
                "nbiShowWorkflowTask|Show workflow", "nbiTaskCheckOut|Check out", "nbiTaskCheckIn|Check in", "nbiTaskReplace|Replace",
                "nbiTaskOpenCheckOutFile|Open checked-out files", "nbiTaskSpecterFiles|Spectre files", "nbiTaskCommnetFiles|Comment files",
                "nbiTaskAttachmentFiles|Attachment files", "nbiTaskSquardCheckFiles|Squad check files", "nbiTaskCopySpecter|Copy spectre",
                "nbiViewLinkedDocs|Linked documents", "nbiViewReferDoc|Referred documents", "nbiAttachDocs|Attach documents from Excel",
                "nbiExportToTemplate|Export to template", "nbiAddRelatedObject|Add related object", "nbiTaskUpdateAppCode|Update approval code",
                "nbiTaskUpdateReceiptDetails|Update receipt details", "nbiUpdIntResponse|Update internal response",
                "nbiSendToPFolderTask|Send to personal folder", "nbiTimesheet|Add to timesheet", "nbiExpandall|Expand all",
                "nbiCollapse|Collapse all", "nbiLegendsTask|Legends"
            };
            nbcContainer = new NavBarControl { Name = "nbcContainer", Dock = DockStyle.Left, Width = 200 };
            NavBarGroup oGroup = new NavBarGroup("Tasks") { Name = "nbgTasks", Expanded = true };
            nbcContainer.Groups.Add(oGroup);
            foreach (string sItem in saItems)
            {
                string[] saPart = sItem.Split('|');
                NavBarItem nbi = new NavBarItem(saPart[1]) { Name = saPart[0] };
                nbcContainer.Items.Add(nbi);
                oGroup.ItemLinks.Add(nbi);
            }
            this.Controls.Add(nbcContainer);
            // Docking takes the last control of the collection first, so the pane keeps the left edge
            // and the panel fills the rest.
            nbcContainer.SendToBack();
            monbCtrl = nbcContainer;
        }

        /// <summary>Draws a 16 x 16 menu mark: a bullet, or a blank of the same size.</summary>
        private static Image DrawMark(bool bBullet)
        {
            Bitmap oBmp = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(oBmp))
            {
                g.Clear(Color.Transparent);
                if (bBullet)
                {
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    g.FillEllipse(Brushes.Black, 5, 5, 6, 6);
                }
            }
            return oBmp;
        }

        #endregion

        #region Load

        /// <summary>
        /// First steps of the load, after the settings are read: the server date for the delay
        /// columns, the navigation links and details group, the saved views and the preview pane.
        /// </summary>
        private void InitailOperation()
        {
            string sDate = string.Empty;
            string sErr = string.Empty;
            try
            {
                if (oTools.GetDate(ref sDate, ref sErr) == 1 && sDate != null && sDate.Length >= 10)
                    sCurrentDate = sDate.Substring(0, 10);
                AddMenuItem();
                getView();
                DispalyPreview();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "InitailOperation", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Marks the task workspace as the active workspace and refreshes it when a timer tick came
        /// while another workspace was active.
        /// </summary>
        private void frmTaskWorkspace_Activated(object sender, EventArgs e)
        {
            oTools.WSActiveForm = (int)WBSFunctions.WSForms.TASK;
            if (bTimerTickedWhenNotActive)
                AutoRefresh();
        }

        /// <summary>Keeps the mouse-down arguments and the data row hit, for Shift + double-click and for dragging a row.</summary>
        private void gridView1_SaveMouseDown(object sender, MouseEventArgs e)
        {
            oMEA = e;
            GridHitInfo oHit = gridView1.CalcHitInfo(new Point(e.X, e.Y));
            downHitInfo = (e.Button == MouseButtons.Left && oHit.InRow && oHit.RowHandle >= 0) ? oHit : null;
        }

        #endregion

        #region Views and Layouts

        private string CacheFile(string sName)
        {
            string sDir = System.IO.Path.Combine(oTools.LocalUserAppDataPath, "Cache");
            System.IO.Directory.CreateDirectory(sDir);
            return System.IO.Path.Combine(sDir, sName);
        }

        /// <summary>Clears every mark of the View menu.</summary>
        private void ClearViewMarks()
        {
            foreach (ToolStripItem oItem in tsmView.DropDownItems)
                if (oItem is ToolStripMenuItem) oItem.Image = oBlankImage;
        }

        /// <summary>
        /// Shows the plain grid: leaves the advanced mode, brings back the designer's columns in their
        /// order, marks Normal, makes it the view of the next start and caches its layout
        /// (NormalWorkspaceViewT.xml).
        /// </summary>
        private void NormalView()
        {
            string sErr = string.Empty;
            try
            {
                iAdvancedView = (int)DocTypes.FileType.Normal;
                HideAdvancedViewColumns();
                RemoveCustomCharFields();
                for (int i = 0; i < lstNormalColumns.Count; i++)
                    lstNormalColumns[i].VisibleIndex = i;
                iViewFileId = (int)DocTypes.Files.Regular;
                ClearViewMarks();
                tsmNormal.Image = oBullet;
                tsmAdvancedView.Image = null;
                if (lbSelectedView != null) lbSelectedView.Text = WMsg.MsgManager.GetCaptions("M_8458");
                Manager.WriteData("TSK_WS_VIEW", "FILE_ID", iViewFileId.ToString(), System.IO.Path.Combine(Application.StartupPath, "WrenchConfig.xml"), ref sErr);
                gridView1.SaveLayoutToXml(CacheFile("NormalWorkspaceViewT.xml"));
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "NormalView", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Shows the advanced grid: every column the user may choose, and a column for each custom
        /// characteristic of the user's tasks (ReadCustomChar), marked under Advanced view.
        /// </summary>
        private void AdvancedView()
        {
            string sCustomFields = string.Empty;
            string sCustomJoinQuery = string.Empty;
            try
            {
                iAdvancedView = (int)DocTypes.FileType.Advanced;
                tsmNormal.Image = oBlankImage;
                tsmAdvancedView.Image = oBullet;
                gridView1.BeginUpdate();
                foreach (GridColumn oCol in gridView1.Columns)
                    if (!oCol.Visible && oCol.OptionsColumn.ShowInCustomizationForm && !lstNormalColumns.Contains(oCol))
                        oCol.Visible = true;
                RemoveCustomCharFields();
                ReadCustomChar(ref sCustomFields, ref sCustomJoinQuery);
                if (grdlstcl != null)
                    foreach (GridColumn oCol in grdlstcl)
                        if (gridView1.Columns.ColumnByFieldName(oCol.FieldName) == null) gridView1.Columns.Add(oCol);
                gridView1.EndUpdate();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AdvancedView", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        /// <summary>Hides the columns that only the advanced view shows (all but the designer's columns).</summary>
        private void HideAdvancedViewColumns()
        {
            try
            {
                foreach (GridColumn oCol in gridView1.Columns)
                    if (oCol.Visible && !lstNormalColumns.Contains(oCol)) oCol.Visible = false;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "HideAdvancedViewColumns", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        /// <summary>Applies the layout of the chosen saved view (CurrentWorkspaceView.xml, copied by getView and Get_View).</summary>
        private void SetCurrentViewLayout()
        {
            try
            {
                string sFile = CacheFile("CurrentWorkspaceView.xml");
                if (iViewFileId > 0 && System.IO.File.Exists(sFile))
                    gridView1.RestoreLayoutFromXml(sFile);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SetCurrentViewLayout", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        /// <summary>Keeps the advanced layout (AdvancedWorkspaceView.xml) while the grid is reloaded.</summary>
        private void SaveTemporaryLayout()
        {
            try
            {
                gridView1.SaveLayoutToXml(CacheFile("AdvancedWorkspaceView.xml"));
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SaveTemporaryLayout", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        /// <summary>Brings back the layout kept by SaveTemporaryLayout (or by the bulk route).</summary>
        private void LoadTemporaryLayout()
        {
            try
            {
                string sFile = CacheFile("AdvancedWorkspaceView.xml");
                if (System.IO.File.Exists(sFile))
                    gridView1.RestoreLayoutFromXml(sFile);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "LoadTemporaryLayout", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Saves the current grid layout as a task workspace view (WS_VIEWS) through the save-view
        /// dialog, then reloads the View menu.
        /// </summary>
        private void saveView()
        {
            string sFile = CacheFile("CurrentView.xml");
            if (gridView1.VisibleColumns.Count == 0)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_9493"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            gridView1.SaveLayoutToXml(sFile);
            Utilities.frmSaveView oSave = new Utilities.frmSaveView(ref oTools, iActiveView, sFile, (int)DocTypes.Comn.Task, iAdvancedView);
            oSave.ShowDialog();
            getView();
        }

        /// <summary>Comma-separated field names of the visible grid columns; 1, or -1 on failure.</summary>
        private int GetVisibleColumnsList(ref string rsColumns)
        {
            try
            {
                List<string> lstFields = new List<string>();
                foreach (GridColumn oCol in gridView1.VisibleColumns)
                    if (!string.IsNullOrEmpty(oCol.FieldName)) lstFields.Add(oCol.FieldName);
                rsColumns = string.Join(",", lstFields);
                return 1;
            }
            catch (Exception ex)
            {
                rsColumns = string.Empty;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetVisibleColumnsList", this.Name, "WorkBreakdown");
                }
                catch { }
                return -1;
            }
        }

        #endregion
    }
}
