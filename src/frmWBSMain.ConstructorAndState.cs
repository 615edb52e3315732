/*
 * Holds the state shared by every part of the WBS window and builds the window for the shared
 * Tools. The constructor stores oTools first, then creates the controls, then builds the helper
 * gateways from oTools by reference. Last, it places the clipboard, recent-list and task-update
 * files in a temp folder under the application folder. The fields below are read and written by
 * the loading, view and task methods: ShowHeader fills the order fields, DisplayWBSDetails fills
 * the data sets, the view methods set the view fields, and ClearWBS resets most of them to their
 * empty values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Columns;

namespace WorkBreakdown
{
    public partial class frmWBSMain : Form, Shared.IWBS
    {
        #region Constructor

        /// <summary>
        /// Builds the WBS window for the shared Tools. The host then sets iWBS_ID (and the flags of
        /// WBSTools.Display_WBS) before showing it; frmWBS_Load and the first VisibleChanged load the WBS.
        /// </summary>
        public frmWBSMain(ref Shared.Tools roTools)
        {
            // Assigned before the helpers below, because each of them is built from oTools by
            // reference.
            oTools = roTools;
            InitializeComponent();
            // Runs after InitializeComponent, because it attaches its own export button to
            // bsiExportTo.
            InitializeOwnControls();
            oWFTools = new WBSFunctions(ref oTools);
            oUtilWbsTools = new Utilities.WBSPublicTools(ref oTools);
            oNucleus_WBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

            string sTempDir = Path.Combine(Application.StartupPath, "WRENCH TEMP");
            // CreateDirectory does nothing when the folder already exists, and any failure is
            // swallowed, so the file paths below are set even when the folder can't be made.
            try { Directory.CreateDirectory(sTempDir); }
            catch { }
            // Each path is the temp folder plus a file name, so a startup folder of X gives
            // X\WRENCH TEMP\Wbs_ClipBoard.XML.
            sClipBoardFileName = Path.Combine(sTempDir, "Wbs_ClipBoard.XML");
            sClipBoardFileName_Resource = Path.Combine(sTempDir, "Wbs_ClipBoard_Resource.XML");
            sWBS_RecentList = Path.Combine(sTempDir, "WBS_RecentList.XML");
            sFilePathUpdate = Path.Combine(sTempDir, "WBSTaskUpdate.txt");
        }

        #endregion

        #region Events raised to the host

        /// <summary>Raised to revise a task's document from the WBS window.</summary>
        public event ReviseDocFromTask DocReviseFromTask;

        /// <summary>Raised to start a DCN for a task's document from the WBS window.</summary>
        public event InvokeDCNFromTask NewDCNFromTask;

        #endregion

        #region Nested Type: WBSFormName

        /// <summary>How the task details are opened from the tree: the work done (internal) or the whole task (external).</summary>
        public enum WBSFormName
        {
            /// <summary>
            /// The values are fixed explicitly, so each name keeps its number (0 or 1) when stored
            /// or compared as an int.
            /// </summary>
            Internal = 0,
            External = 1
        }

        #endregion

        #region State set by the host (WBSTools.Display_WBS)

        /// <summary>The WBS shown; 0 when none is open.</summary>
        public int iWBS_ID = 0;
        public bool bHasProjectType = false;
        public bool bFromProjTask = false;
        /// <summary>1 when opened for an order: the window keeps its start position.</summary>
        public int iDisplayWBSForOrder = 0;
        /// <summary>1 when opened from the project window.</summary>
        public int iOpenWBSFrmProject = 0;

        #endregion

        #region WBS and view state

        /// <summary>
        /// Filled from the header's ORDER_ID by ShowHeader. ClearWBS resets it to 0.
        /// </summary>
        private int iOrderId = 0;
        private string sOrderNo = string.Empty;
        /// <summary>0 tree (normal) view, 1 grid (advanced) view.</summary>
        private int iActiveView = 0;
        /// <summary>0 normal, 1 advanced normal, 2 resource grouped.</summary>
        private int iAdvancedView = 0;
        private int iAdvancedGroupedView = 0;
        /// <summary>
        /// 8 filters the task table to summary rows (IS_SUMMARY = 1) and 9 to leaf rows (IS_SUMMARY
        /// = 0). ApplyBuiltInView sets these from gallery views -7 and -8, and any other value
        /// leaves the tasks unfiltered.
        /// </summary>
        private int iViewType = 0;
        /// <summary>
        /// -1 means no layout file. A positive id is the saved view's file, copied to
        /// Cache\CurrentView.xml and restored by SetCurrentViewLayout. It drops back to -1 when
        /// that copy fails.
        /// </summary>
        private int iViewFileId = -1;
        /// <summary>
        /// 0 while a built-in view is shown. Otherwise it is the saved view id whose gallery item
        /// is drawn checked.
        /// </summary>
        private int iApplythisViewID = 0;
        private int iCurrentViewID = 0;
        private int iPackageBasedProgress = 0;
        /// <summary>
        /// Digits the header percentage is rounded to, using banker's rounding: with 2, 45.675
        /// shows as 45.68 and 45.665 as 45.66.
        /// </summary>
        private int iDecimalPercentageValue = 2;
        private int iLoadEventStatus = 0;
        private int iNewOpen = 0;
        private int iProjectRevisionSeries = 0;
        /// <summary>
        /// None when no WBS is open. Locked when the header status is 2 (Approved) or the user
        /// lacks modify rights; Edit otherwise.
        /// </summary>
        private OperationMode eOperationMode = OperationMode.None;
        /// <summary>
        /// Set by OpenWBS from the Modify security check on the WBS.
        /// </summary>
        private bool bEdit_Wbs_Permission = false;
        private string sEditWBSPermissionMsg = string.Empty;
        /// <summary>
        /// True when the requested columns include STAGE_NAME, SENT_TO or SENT_DATE. The tasks
        /// table then gets no TASK_ID primary key.
        /// </summary>
        private bool bView = false;
        private bool bFromView = false;
        private bool bRefresh = true;
        private bool bIsFormLoad = false;
        private bool bIsJustAfterFormLoad = false;
        /// <summary>
        /// Set on closing, so a percentage update still queued on the window thread returns without
        /// touching the controls.
        /// </summary>
        private bool bControlsDisposed = false;
        private bool bEnableSelectionChange = true;
        private bool bIsSavedgridstate = false;
        private bool bSortOrder = false;
        private bool isWbsHasProject = false;
        private int isaveEnable = 0;
        private bool formattingEnabled = false;
        private bool bGridItemsEnabled = false;
        /// <summary>
        /// Written with the splitter distance to the per-user form-size file on closing. -1 when
        /// never set.
        /// </summary>
        private int iSelectedtabno = -1;
        private int iSelectedtabsplitterdistance = -1;
        private int iRowSelect = -1;
        private int iSelectedTask = 0;
        private int iTaskID = 0;
        private int iTaskIDforGroup = 0;
        /// <summary>
        /// Null after ClearWBS.
        /// </summary>
        private int[] iSelTasks;
        private List<int> lstExpTaskId = new List<int>();
        /// <summary>
        /// Comma list of the fields asked of the gateway. When empty, DisplayWBSDetails rebuilds it
        /// from the view columns, and restoring a layout empties it so the new columns are read.
        /// </summary>
        private string sViewColumns = string.Empty;
        /// <summary>
        /// Appended to sViewColumns after a comma only when non-empty.
        /// </summary>
        private string sFieldName = string.Empty;
        private string sQuery = string.Empty;
        private string sTaskIdsSelected = string.Empty;
        private string sMainIds = string.Empty;
        private string sSubids = string.Empty;
        private string sWBS_RecentList = string.Empty;
        private string sFilePathUpdate = string.Empty;
        private string sProject = "WorkBreakDown";
        private string sMenuName = "cmnuTaskMenu";
        private int iMenuID = 0;
        private int iNoOfTimes = 1;
        private int iConfureIndex = 0;
        private object[] objCmnu;
        private DataRow oRowDetails;
        private DataTable oDtDetails;
        private Utilities.GridViewRefreshHelper gridViewRefreshHelper;

        #endregion

        #region Task operation state

        private int iTaskOperation = 0;
        private string sClipBoardFileName = string.Empty;
        private string sClipBoardFileName_Resource = string.Empty;
        private int iLinkOrReferd = 0;
        private int icorres = 0;
        private int iScheduleOnly = 0;
        private int iSheduleStartWorkFlow = 0;
        private int iStartWF = 0;
        private bool bForScheduldeOnly = false;
        private bool bForTaskFinish = false;
        private bool bIsStartWF = false;
        private bool bAddSubTaskSucceded = false;
        private bool bSkipParentTaskDetails = false;
        private bool bIsSchDateChanged = false;
        private bool bGV_FocusedTaskSaved = false;
        private bool bTaskFtlag = false;
        private bool IsTskDetails_OperationSucc = false;
        /// <summary>True while a task sequence of a WEI plug-in drives the window.</summary>
        private bool IsFromWEITaskSequence = false;
        private int iParentTaskIdForSubTasks = 0;
        private int iParentTaskLevel = 0;
        private int iPastedata = 0;
        private int noValidate = 0;
        private int iErr = 0;
        private string cellValue = string.Empty;
        private string prevRowStatus = string.Empty;
        private string sCommentsColFilter = string.Empty;
        private string sErrCustNum = string.Empty;
        private string sGenealogyString = string.Empty;
        private string sAddDocFilePath = string.Empty;
        private Shared.Enumerators.AddFileType eAddFileType = Shared.Enumerators.AddFileType.File;
        private StringBuilder sTaskids = new StringBuilder();
        private string sNumDocNo = string.Empty;
        private string sNumClientDocNo = string.Empty;
        private string sNumVenderDocNo = string.Empty;
        private string sOldDocNumber = string.Empty;
        private string sOldClientDocNumber = string.Empty;
        private string sOldVendorDocNumber = string.Empty;
        private string sOldAppReqCode = string.Empty;
        private string sOldAppReqDesc = string.Empty;
        private string sOldSheetNo = string.Empty;
        private string sOldOrginCode = string.Empty;
        private string sOldOrginDesc = string.Empty;
        private int iCurClassId = 0;
        private int icurCharId = 0;
        private int iMaxTaskGenLevel = -1;
        private int iMaxDocGenLevel = -1;
        private DialogResult oDgR_TaskDetails = DialogResult.None;
        private DataRow oDrSelectedRow;

        #endregion

        #region Data

        /// <summary>
        /// After a load it holds "HEADER" and "TASKS". Each load replaces it whole. ROW_STATUS "O"
        /// marks an unchanged row, and any other value counts as a pending edit when the WBS is
        /// closed.
        /// </summary>
        private DataSet oDsTasks = new DataSet();
        /// <summary>
        /// Copy taken after each load and after tracing. It is replaced by an empty set when the
        /// window is cleared.
        /// </summary>
        private DataSet oDsWBSOriginal = new DataSet();
        private DataSet oDsTaskMapFields;
        private DataSet oDsResources = new DataSet();
        private DataSet oDsResGrpDetails = new DataSet();
        private DataSet oDsCopyTaskRes;
        private DataSet oDsPackage = new DataSet();
        private DataSet oDsCustum = new DataSet();
        private DataSet oDsCustomProperties = new DataSet();
        private DataSet oDsCustPropertyList = new DataSet();
        private DataSet oDsCustmNumeric = new DataSet();
        /// <summary>
        /// Table 0 lists the saved views (VIEW_ID, VIEW_NAME, VIEW_TYPE, FILE_ID, ACCESSIBILITY).
        /// Table 1, when present, carries DEFAULT_VIEW_ID, the view opened first.
        /// </summary>
        private DataSet oDsCurrentViewDetails = new DataSet();
        private DataSet oDsBulkTaskUpdate;
        private DataSet oDsTemp = new DataSet();
        private DataSet oDsTreeListError;
        private DataSet oDsGen = new DataSet();
        private DataSet oDsAprReq = new DataSet();
        private DataSet OdsDocOrginType = new DataSet();
        private DataSet oDsOriginName = new DataSet();
        private DataSet oDsUpdateFlag = new DataSet();
        private DataSet oDsClientUpdateFlag = new DataSet();
        private DataSet oDsVenderUpdateFlag = new DataSet();
        private DataTable oDTTasksForMU;
        private DataTable oDtCustomiseTabs;
        private DataTable oDtDatatoExport;
        private DataTable oDtHelps;
        private DataTable oDtTasks_ToFlushWF_OnRevise;
        private DataTable oDtTreeColumns = new DataTable();
        /// <summary>
        /// Created in the constructor; DisplayWBSDetails builds it again if it is null.
        /// </summary>
        private Nucleus_GateWay.cWorkBreakdownStructure oNucleus_WBS;
        private WBSTools oWbsTool;
        /// <summary>
        /// Closed on form closing when still open.
        /// </summary>
        private frmTaskDetails oTaskDetailsInfo;
        private frmWBSPivotView oView;

        #endregion

        #region Columns built at run time

        private List<TreeListColumn> lstcl = new List<TreeListColumn>();
        private List<GridColumn> grdlstcl = new List<GridColumn>();
        private List<GridColumn> grdColCollectionGenealogy = new List<GridColumn>();
        private List<TreeListColumn> treeListColCollectionGenealogy = new List<TreeListColumn>();
        private TreeListColumn tlcCharColumn;
        private GridColumn gcCharColumn;
        private GridColumn gridColGenealogy;

        #endregion

        #region EVMS summary state (frmWBSMain.CustomSummary.cs)

        private ArrayList arBudDur, arBudDurAct, arBudDurPlan, arTotalBDur, arActualPer, arScheduPer, arForecastPer, arEarlyPer, arLatePer;
        private decimal dBudDur, dTotalBudDur, dTotalBudDurAct, dActualPer, dScheduPer, dForecastPer, dEarlyPer, dLatePer;
        private decimal dCumActualPer, dCumScdPer, dCumForecastPer, dCumEarlyPer, dCumLatePer, dWeightage;
        private int iCumActualPer, iCumScdPer, iCumForecastPer;
        private string sBudjeDuration = string.Empty, sActualPer = string.Empty, sScheduPer = string.Empty, sForecastPer = string.Empty;
        private string sEarlyPer = string.Empty, sLatePer = string.Empty, sContributionTowards = string.Empty;
        private int iIsSummary, iPlanningMode, iCalcProgressBasedOn, iChkBudDurAsCustWeight;
        private int iEarnedPercentage, iPlannedPercentage, iForecastPercentage, iCTP, iEarlyPercentage, iLatePercentage;
        private int iActualStartDate, iActualFinishDate, iPlannedStartDate, iPlannedFinishDate, iForecastStartDate, iForecastFinishDate;
        private int iEarlyStartDate, iEarlyFinishDate, iLateStartDate, iLateFinishDate;

        #endregion
    }
}
