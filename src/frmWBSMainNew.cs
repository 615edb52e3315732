/*
 * Declares the shared state of a partial Windows Forms window that also implements IWBS. It holds
 * a background Thread, data sets and a data table, SharePoint connection strings with the relative
 * path of the SharePoint Lists web service, nullable dates, and a large set of WinForms,
 * DevExpress ribbon, tree-list and grid controls. Because the class is partial, every other part
 * of it reads and writes these same fields on one instance. Reference fields start null and the
 * nullable dates start with no value until assigned. Controls created on the UI thread must only
 * be updated there, so work done on the background thread has to marshal back (for example with
 * Invoke) before touching any control declared here.
 */
namespace WorkBreakdown
{
    #region USING DIRECTIVES
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Runtime;
    using System.Threading;
    using System.Web.Services;
    using System.Windows.Forms;

    using DevExpress.Data;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using Shared;
    #endregion

    public partial class frmWBSMain : Form, IWBS
    {
        #region   Member Variables
        #region ThreadVariable
        /// <summary>
        /// Thread to call the StartupThread Function to Load the Project and WBS Level details.
        /// </summary>
        private Thread WBSStartupThread;

        /// <summary>
        /// List of Users in the WBS.
        /// </summary>
        private DataSet oDsWBSUsers;
        #endregion

        #region Class Member variables
        /// <summary>
        /// Set of Member Variables to call the Visible Columns of the tlTasks and GridControl respectively.
        /// </summary>
        public DevExpress.XtraTreeList.ViewInfo.VisibleColumnsList oVisibleColumns;

        /// <summary>
        /// A read-only collection blocks adding or removing columns through it, but the field
        /// itself is public, so any code that can see the form can reassign it or leave it null.
        /// </summary>
        public GridColumnReadOnlyCollection oGridColumns;
        #endregion

        #region Const Defined to fetch values from the Config

        // SharePoint Site Details
        private string sSharepointURL;
        /// <summary>
        /// Credential string for the SharePoint site; like the other site details it stays null
        /// until loaded, so anything that builds a request from it has to run after those values
        /// are set.
        /// </summary>
        private string sSharepointPsssword;
        private string sSharepointUserName;
        private string sDomainName;
        /// <summary>
        /// If passed to the Lists web service at sServiceString, this value must match a list title
        /// or GUID on the site at sSharepointURL, or the service answers with a SOAP fault instead
        /// of list data.
        /// </summary>
        private string sTasksList;

        // Service to use to access the list 
        private const string sServiceString = "/_vti_bin/lists.asmx";
        #endregion

        #region Controls and Working Variables
        /// <summary>
        /// Designer-style control fields: each is null until created and added to the form, and
        /// once a control is in the form's Controls collection it is disposed together with the
        /// form.
        /// </summary>
        private GroupBox grpProject;
        private Label label1;
        private TextBox txtWBSCode;
        private Label label10;
        private TextBox txtIssueLevel;
        private Label label13;
        private TextBox txtWBSName;
        private TextBox txtIssueStatus;
        private Label label14;
        private Label label2;
        private TextBox txtOrderNo;
        private Label label3;
        private TextBox txtOrderName;
        /// <summary>
        /// Disposing this container disposes each component added to it, which is how components
        /// that are not in a Controls collection get released with the form.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// A context menu strip appears on right-click when assigned to a control's
        /// ContextMenuStrip property, or when shown explicitly; its items are disposed together
        /// with the strip.
        /// </summary>
        private ContextMenuStrip cmnuGridTasks;
        private ToolStripMenuItem cmiGridTask;
        private TextBox txtProjectDuration;
        private Label label18;
        private ContextMenuStrip cmnuTaskMenu;
        private ToolStripMenuItem tsmExpand;
        private ToolStripMenuItem tsmCollapse;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripSeparator tssSep1;
        private ToolStripMenuItem tsmTaskProperties;
        private TextBox txtProjectEnd;
        private Label label20;
        /// <summary>
        /// SplitterDistance has to stay between Panel1MinSize and the container size minus
        /// Panel2MinSize; setting it outside that range throws, so layout code must size the
        /// container before moving the splitter.
        /// </summary>
        private SplitContainer splitContainer1;
        private ToolStrip tsFindTask;
        private ToolStripLabel toolStripLabel1;
        private ToolStripButton tsmFind;
        private ToolStripMenuItem tsmCopy;
        private ToolStripMenuItem tsmDelete;
        private GroupBox grpWBS;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripButton tsmFindPrevious;
        private Panel panel1;
        private ToolStripButton tsmFindClear;
        private TextBox txtWBSCode2;
        private Label label4;
        private ToolStripLabel tsmFindIn;
        /// <summary>
        /// A ToolStripComboBox in DropDown style lets the user type text that is not in Items, so
        /// Text can differ from SelectedItem, which stays null until an item is picked.
        /// </summary>
        private ToolStripComboBox tsmFindCriteria;
        private ToolStripComboBox tsmFindText;
        private Panel pnlFindTask;
        private Panel panel2;
        /// <summary>
        /// GridControl only hosts views; columns such as those below belong to a GridView, and
        /// rows, focus and column settings are read through the view rather than the control.
        /// </summary>
        private GridControl grdTasks;
        private GridView gvTasks;
        /// <summary>
        /// A grid column reads its data through FieldName; setting Visible to false hides the
        /// column from the user while its value stays in the row and can still be read by code.
        /// </summary>
        private GridColumn gcStatus;
        private GridColumn gcDelayed;
        private GridColumn gcDocTask;
        private GridColumn gcHasDoc;
        private GridColumn gcTaskName;
        private GridColumn gcRevNo;
        private GridColumn gcSchStartDate;
        private GridColumn gcSchFinishDate;
        private GridColumn gcContributionToProject;
        private GridColumn gcActStartDate;
        private GridColumn gcActFinishDate;
        private GridColumn gcPerProgress;
        private GridColumn gcPartGrpCode;
        private GridColumn gcSystemGroupDesc;
        private GridColumn gcPartNo;
        private GridColumn gcPartDescr;
        private GridColumn gcSlNo;
        private GridColumn gcPartUom;
        private GridColumn gcDocOriginType;
        private GridColumn gcOriginName;
        private GridColumn gcApprReqCode;
        private GridColumn gcApprStatCode;
        private GridColumn gcCustRecDate;
        private GridColumn gcIntStartDate;
        private GridColumn gcIntFinishDate;
        private GridColumn gcForecast;
        private GridColumn gcMeetingDate;
        private GridColumn gcPriority;
        private GridColumn gcMilestone;
        private GridColumn gcCustomerSch;
        private GridColumn gcCustWeight;
        private GridColumn gcRemarks;
        private GridColumn gcWorkflowTeam;
        private GridColumn gcBudgettedCost;
        private GridColumn gcBaselineStart;
        private GridColumn gcBaselineFinish;
        private GridColumn gcDocNo;
        private GridColumn gcDocGen;
        private GridColumn gcApprovedBy;
        private GridColumn gcPlanStatus;
        private GridColumn gcWorkPercent;
        private Shared.Tools oTools;
        private WBSFunctions oWFTools;
        private Utilities.WBSPublicTools oUtilWbsTools;
        /// <summary>
        /// Holds one earlier string value and is null until first assigned, so a comparison against
        /// it should use string.Equals or ==, which allow null on either side, rather than calling
        /// a method on the field.
        /// </summary>
        private string prevValue;
        /// <summary>
        /// A DataTable can belong to only one DataSet at a time; adding a table that is already in
        /// another set throws ArgumentException, so a table moved between these fields has to be
        /// copied or removed from its first set.
        /// </summary>
        private DataSet oDSExelTask;
        private DataTable oDtTasks;
        /// <summary>
        /// Reference to another form; a form shown with Show is disposed when it closes, so
        /// IsDisposed has to be checked and a new instance created before showing it again.
        /// </summary>
        private Utilities.frmSaveView oSaveView;
        /// <summary>
        /// Arrays are fixed-length and this one is null until assigned; valid indexes run from 0 to
        /// Length - 1, so for an array of 5 entries index 5 throws.
        /// </summary>
        private string[] sCustumFields;
        /// <summary>
        /// Image holds GDI+ resources and is IDisposable; keeping one instance in a field lets
        /// repeated drawing reuse it, and it has to be disposed once it is no longer needed.
        /// </summary>
        private Image oBullet;
        /// <summary>
        /// MouseEventArgs fixes the button, click count, position and wheel delta when it is
        /// created, so a stored instance describes that earlier event and not where the mouse is
        /// now.
        /// </summary>
        private MouseEventArgs oMEA;
        /// <summary>
        /// Ten nullable dates, named in five start/finish pairs; their default is null, meaning no
        /// date, and reading .Value while null throws InvalidOperationException, so check HasValue
        /// or use GetValueOrDefault first.
        /// </summary>
        private DateTime? dtActualStartDate;
        private DateTime? dtActualFinishDate;
        private DateTime? dtPlannedStartDate;
        private DateTime? dtPlannedFinishDate;
        private DateTime? dtForecastStartDate;
        private DateTime? dtForecastFinishDate;
        private DateTime? dtLateStartDate;
        private DateTime? dtLateFinishDate;
        private DateTime? dtEarlyStartDate;
        private DateTime? dtEarlyFinishDate;
        private GridColumn gcGenoString;
        private GridColumn gcVendorDocNo;
        private GridColumn gcClientDocNo;
        private ToolStripComboBox tsmPriority;
        private GridColumn gcTaskid;
        /// <summary>
        /// One DevExpress tooltip controller can serve several controls; each control picks it up
        /// through its ToolTipController property, and the controller's delays and appearance then
        /// apply to all of them.
        /// </summary>
        private DevExpress.Utils.ToolTipController toolTipController;
        private GridColumn gcDelayReason;
        private GridColumn gcConstraintDelayed;
        private GridColumn gcApprovedBy1;
        private GridColumn gcIsAllChildTaskDisplayed;
        private ToolStripMenuItem tsmAddRelatedItem;
        private ToolStripMenuItem tsmReviseTask;
        private ToolStripComboBox tsmCBStatus;
        /// <summary>
        /// Value is a decimal kept between Minimum and Maximum (0 and 100 unless changed); setting
        /// Value outside that range throws ArgumentOutOfRangeException, so a value read from data
        /// should be clamped first, e.g. 120 down to 100.
        /// </summary>
        private NumericUpDown nUpPercentageCompletion;
        private Label lblPercentageCompletion;
        private Panel pnlPercentageCompletion;
        private GridColumn gcSheetNo;
        private ToolStripMenuItem tsmiRoute;
        private GridColumn gcDocCreatedOn;
        private GridColumn gcQty;
        /// <summary>
        /// Repository items are editor templates: a grid or tree column uses one through its
        /// ColumnEdit property, and one item can serve several columns, so changing an item's
        /// properties changes the editor in each column that uses it.
        /// </summary>
        private RepositoryItemButtonEdit ribLoVcombo;
        private RepositoryItemButtonEdit ribWrenchLoVcombo;
        /// <summary>
        /// Spin editor limited by MinValue and MaxValue; when both are 0 no range limit is applied,
        /// so setting only one of them also turns on the limit set by the other.
        /// </summary>
        private RepositoryItemSpinEdit riNumericText;
        private RepositoryItemDateEdit riCustomDate;
        private GridColumn gcGenoKey;
        /// <summary>
        /// Dropdown items are plain objects, and unless TextEditStyle is DisableTextEditor the user
        /// can type a value that is not in the list, so code reading the value cannot assume it is
        /// one of the items.
        /// </summary>
        private RepositoryItemComboBox riCbDocTask;
        /// <summary>
        /// A memo-ex editor opens multi-line text in a popup, so a cell can hold long text while
        /// its row keeps a single-line height.
        /// </summary>
        private RepositoryItemMemoExEdit rimxGridResources;
        private TextBox txtWbsrevisedon;
        private Label lblWbsrevisedon;
        private GridColumn gcPartGeno;
        private GridColumn gcPartGenoKey;
        private GridColumn gcActualStartDateManual;
        private GridColumn gcActualFinishDateManual;
        private ToolStripMenuItem tsmCut;
        private GridColumn gcTaskCode;
        private GridColumn gcScheduPercentage;
        private ToolStripMenuItem tsmUpdateAppStatus;
        private GridColumn gcForecastPercentage;
        /// <summary>
        /// The ribbon owns the bar items below through its Items collection; a BarButtonItem shows
        /// on a page only through a link in a RibbonPageGroup, and one item can be linked in
        /// several groups and popup menus, sharing one ItemClick event and one enabled state.
        /// </summary>
        private RibbonControl rcWBS;
        private BarButtonItem bbiNew;
        private BarButtonItem bbiOpen;
        private BarButtonItem bbiClose;
        private BarButtonItem bbiRemove;
        private BarButtonItem bbiRefresh;
        private BarButtonItem bbiClear;
        private BarButtonItem bbiInfo;
        /// <summary>
        /// A ribbon page holds page groups; hiding a page or group hides its links, while the
        /// linked items stay usable from any other link.
        /// </summary>
        private RibbonPage rpHome;
        private RibbonPageGroup rpgWBS;
        private RibbonPageGroup rpgEdit;
        private RibbonPageGroup rpgShowFields;
        private RibbonPageGroup rpgFind;
        private RibbonPage rpTask;
        private BarButtonItem bbiFind;
        private BarButtonItem bbiHelp;
        private RibbonPageGroup rpgHelp;
        private BarButtonItem bbiAdd;
        private BarButtonItem bbiInsert;
        private RibbonPageGroup rpgTask;
        private BarButtonItem bbiIndent;
        private BarButtonItem bbiOutdent;
        private BarButtonItem bbiMoveup;
        private BarButtonItem bbiMovedown;
        private BarButtonItem bbiCut;
        private BarButtonItem bbiCopy;
        private BarButtonItem bbiPasteOpt;
        private BarButtonItem bbiTaskRevise;
        private BarButtonItem bbiDelete;
        private BarButtonItem bbiSend;
        private BarButtonItem bbiShowWrkFlw;
        private BarButtonItem bbiFlushWrkFlw;
        private BarButtonItem bbiSchedule;
        private BarButtonItem bbiStartWrkFlw;
        private BarButtonItem bbiSchStrtWrkFlw;
        private BarButtonItem bbiGenNumber;
        private BarButtonItem bbiAddRelatedItem;
        private BarButtonItem bbiUpdtAppStatus;
        private BarButtonItem bbiExpandAll;
        private BarButtonItem bbiCollapseAll;
        private BarButtonItem bbiShowEnqProj;
        private BarButtonItem bbiWBSusers;
        private BarButtonItem bbiSchBaseline;
        private BarButtonItem bbiComplete;
        private BarButtonItem bbiReopen;
        private BarButtonItem bbiWBSRevise;
        private BarButtonItem bbiUpdtPercnt;
        private BarButtonItem bbiAutoInitOpts;
        private BarButtonItem bbiConstraints;
        private BarButtonItem bbiCmpOldSch;
        private BarButtonItem bbiViewOldSch;
        private BarButtonItem bbiFiltrCustSch;
        private BarButtonItem bbiViewDelTasks;
        private BarButtonItem bbiNotifyMailConfig;
        private BarButtonItem bbiAutoInitOptions;
        private BarButtonItem bbiSubsNotify;
        private BarButtonItem bbiConstraintOpts;
        private BarButtonItem bbiCustTabs;
        private BarButtonItem bbiLegends;
        private BarButtonItem bbiImpExcel;
        private BarButtonItem bbiImpMSProj;
        private BarButtonItem bbiImpSubWBSMaster;
        private BarButtonItem bbiMSProjImpDet;
        private RibbonPageGroup rpgEditTask;
        private RibbonPageGroup rpgWrkFlwOpt;
        private RibbonPageGroup ribbonPageGroup1;
        private RibbonPageGroup rpgTaskOptions;
        private RibbonPage rpWBS;
        private RibbonPageGroup rpgArrange;
        private RibbonPageGroup rpgWBSOptions;
        private RibbonPageGroup rpgWBSView;
        private RibbonPageGroup rpgNotification;
        private RibbonPage rpImpExp;
        private RibbonPageGroup rpgImpSubTask;
        private BarButtonItem bbiExpMSproj;
        private BarButtonItem bbiUpdtSubExcel;
        private BarButtonItem bbiUpdtSubMSproj;
        private BarButtonItem bbiImpWBSExcel;
        private BarButtonItem bbiImpWBSMSproj;
        private BarButtonItem bbiImpWBSExist;
        private BarButtonItem bbiImpWBSMaster;
        private RibbonPageGroup rpgExpSubTask;
        private RibbonPageGroup rpgUpdtSubTask;
        private RibbonPageGroup rpgImpWBS;
        private BarButtonItem bbiImpExcelTemp;
        private BarButtonItem bbiExpWBSMaster;
        private BarButtonItem bbiExpWBSMSProj;
        private BarButtonItem bbiUpdtWBSExcel;
        private BarButtonItem bbiUpdtWBSMSproj;
        private BarButtonItem bbiGenTemp;
        private BarButtonItem bbiChangeView;
        /// <summary>
        /// A gallery drop-down shows its gallery items in a popup attached to a button instead of
        /// directly on the ribbon.
        /// </summary>
        private GalleryDropDown gddView;
        private BarButtonItem bbiChooseCols;
        private RibbonPageGroup rpgExpWBS;
        private RibbonPageGroup rpgUpdtWBS;
        private RibbonPageGroup rpgGenTemp;
        private RibbonPage rpView;
        private RibbonPageGroup rpgCurrentView;
        private BarButtonItem bbiSaveCurrView;
        private BarButtonItem bbiApplyCurrView;
        private BarButtonItem bbiDispTaskRel;
        private RibbonPageGroup rpgDisplay;
        private RibbonPageGroup rpgView;
        private BarButtonItem bbiQANew;
        private BarButtonItem bbiQAOpen;
        private BarButtonItem bbiQAInfo;
        private BarButtonItem bbiQAClose;
        /// <summary>
        /// ImageList images are found by index or key; an index past the end gives no image, so
        /// reordering the list changes the image of every control that refers to it by index.
        /// </summary>
        private ImageList imglLarge;
        /// <summary>
        /// Popup menus hold links to the bar items declared here; set as a button's DropDownControl
        /// with a drop-down button style, a popup menu turns that button into a menu opener.
        /// </summary>
        private PopupMenu pmOpen;
        private PopupMenu pmAddTask;
        private BarButtonItem bbiAddMainTask;
        private BarButtonItem bbiAddSubTask;
        private PopupMenu pmPaste;
        private BarButtonItem bbiPaste;
        private BarButtonItem bbiPasteSpecial;
        private PopupMenu pmInsert;
        private BarButtonItem bbiInsertBefore;
        private BarButtonItem bbiInsertAfter;
        private PopupMenu pmConstraints;
        private BarButtonItem bbiCreateConstr;
        private BarButtonItem bbiRemConstr;
        private BarButtonItem bbiResConstr;
        private PopupMenu pmTaskConstraints;
        private BarButtonItem bbiTaskCreateConst;
        private BarButtonItem bbiTaskRemConst;
        private BarButtonItem bbiTaskResConst;
        private BarButtonItem bbiMinimize;
        private BarButtonItem bbiRestore;
        private BarButtonItem bbiCloseWindow;
        private RibbonPageGroup rpgProjDet;
        private ToolStripMenuItem tsmAdd;
        private ToolStripMenuItem tsmInsert;
        private ToolStripMenuItem tsmInsertTask;
        private ToolStripMenuItem tsmInsertAfter;
        private ToolStripMenuItem tsmPasteOptions;
        private ToolStripMenuItem tsmPaste;
        private ToolStripMenuItem tsmPasteSpecial;
        private ToolStripMenuItem tsmWorkflowOptions;
        private ToolStripMenuItem tsmWorkflow;
        private ToolStripMenuItem tsmFlushWorkflow;
        private ToolStripMenuItem tsmScheduleOptions;
        private ToolStripMenuItem tsmScheduleOnly;
        private ToolStripMenuItem tsmStartWF;
        private ToolStripMenuItem tsmApproveSel;
        private BarButtonItem bbiPivotView;
        private SplitContainer splitContainer2;
        /// <summary>
        /// With ThreeState off, a CheckBox is only checked or unchecked, and Checked follows
        /// CheckState.
        /// </summary>
        private CheckBox chkTaskInfo;
        private PopupMenu pmSaveView;
        private BarButtonItem bbiNewView;
        private BarButtonItem bbiReplaceView;
        private BarButtonItem oItemModifyView;
        private ImageList imgsmall;
        /// <summary>
        /// A bar sub item shows its own item links in a nested menu; clicking the sub item itself
        /// only opens that menu.
        /// </summary>
        private BarSubItem bsiExcelOptions;
        private BarButtonItem bbiExpExcel;
        private BarButtonItem barButtonItem2;
        private BarSubItem bsiWBSExcelOptions;
        private BarButtonItem bbiExpWBSExcel;
        private BarButtonItem bbiUnformatExp;
        private BarButtonItem bbiRefreshNew;
        private ToolStripMenuItem tsmCopyCell;
        private ToolStripMenuItem tsmPasteCell;
        /// <summary>
        /// The tree list builds its hierarchy from a key field and a parent field in the bound
        /// data, set through KeyFieldName and ParentFieldName; a column is needed for a field only
        /// to show or edit it, not for the hierarchy.
        /// </summary>
        private TreeList xtlTasks;
        /// <summary>
        /// Each tree column reads its data through FieldName; a VisibleIndex of -1 hides the column
        /// while its values stay on the node and can still be read by code.
        /// </summary>
        private TreeListColumn tlcLevel;
        private TreeListColumn tcTaskSlNo;
        private TreeListColumn tlcSlNo;
        private TreeListColumn tlcTaskID;
        private TreeListColumn tlcParentID;
        private TreeListColumn tlcWBS_ID;
        private TreeListColumn tlcIsDelayed;
        private TreeListColumn tlcConstraintDelay;
        private TreeListColumn tlcDocumentTask;
        private TreeListColumn tlcHasDocument;
        private TreeListColumn tlcTaskName;
        private TreeListColumn tlcTaskCode;
        private TreeListColumn tlcSchStartDate;
        private TreeListColumn tlcWorkPercent;
        private TreeListColumn tlcPercentage;
        private TreeListColumn tlcScheduPercentage;
        private TreeListColumn tlcSchFinishDate;
        private TreeListColumn tcPrdecessors;
        private TreeListColumn tlcActStartDate;
        private TreeListColumn tlcActFinishDate;
        private TreeListColumn tlcTaskRevNo;
        private TreeListColumn tlcContributionToProject;
        private TreeListColumn tlcPartGroup;
        private TreeListColumn tlcSystemGroupDesc;
        private TreeListColumn tlcPartNo;
        private TreeListColumn tlcPartDescr;
        private TreeListColumn tlcSINo;
        private TreeListColumn tlcPartUOM;
        private TreeListColumn tlcPartQty;
        private TreeListColumn tlcDocOrginDesc;
        private TreeListColumn tlcDocOrginCode;
        private TreeListColumn tlcOrginNameCode;
        private TreeListColumn tlcARCDesc;
        private TreeListColumn tlcApprReqCode;
        private TreeListColumn tlcApprStatCode;
        private TreeListColumn tlcCustRecDate;
        private TreeListColumn tlcIntStartDate;
        private TreeListColumn tlcIntFinishDate;
        private TreeListColumn tlcForecast;
        private TreeListColumn tlcMeetingDate;
        private TreeListColumn tlcPriority;
        private TreeListColumn tlcMilestone;
        private TreeListColumn tlcPlanStart;
        private TreeListColumn tlcCustomerSch;
        private TreeListColumn tlcCustWeight;
        private TreeListColumn tlcRemarks;
        private TreeListColumn tlcWorkflowTeamId;
        private TreeListColumn tlcWorkflowTeam;
        private TreeListColumn tlcBudgettedCost;
        private TreeListColumn tlcBaselineStart;
        private TreeListColumn tlcBaselineFinish;
        private TreeListColumn tlcDocNo;
        private TreeListColumn tlcDocGenea;
        private TreeListColumn tlcSheetNo;
        private TreeListColumn tlcDocGenoKey;
        private TreeListColumn tlcApprovedBy;
        private TreeListColumn tlcApprovedBy1;
        private TreeListColumn tlcStatusUpdate;
        private TreeListColumn tlcExportable;
        private TreeListColumn tlcSummary;
        private TreeListColumn tlcKeyTaskID;
        private TreeListColumn tlcBaselineDur;
        private TreeListColumn tlcCheckList;
        private TreeListColumn tlcRowStatus;
        private TreeListColumn tlcGenString;
        private TreeListColumn tlcVendorDocNo;
        private TreeListColumn tlcClientDOcNo;
        private TreeListColumn tlcDelay_Reason;
        private TreeListColumn tlcHAS_LINKED_TASK;
        private TreeListColumn tlcIsAllChildTaskDisplayed;
        private TreeListColumn tlcGENOKEY;
        /// <summary>
        /// Declared as a TreeListColumn, so it is set up and read like the other tree columns here.
        /// </summary>
        private TreeListColumn dtpDocCreatedOn;
        private TreeListColumn tlcPartGeno;
        private TreeListColumn tlcPartGenoKey;
        private TreeListColumn tlcActualStartManual;
        private TreeListColumn tlcActualFinishDateManual;
        private TreeListColumn tlcForecastPercentage;
        private RepositoryItemSpinEdit repositoryse;
        private RepositoryItemMemoExEdit rimxTreeResources;
        /// <summary>
        /// LinkClicked fires only for clicks on the link area of the label, not on the whole
        /// control.
        /// </summary>
        private LinkLabel llEditDetails;
        private LinkLabel llEditDetailsWBS;
        private RibbonPage rpImpExpTask;
        private RibbonPageGroup rpgGenTempTask;
        private BarButtonItem bbiExpToPDF;
        private BarButtonItem bbiExpHTML;
        private BarButtonItem bbiExpPercentageToMSP;
        private BarStaticItem bsiPercentage;
        private RibbonPageGroup rbgPercentage;
        private BarSubItem bsiImportFrom;
        private BarSubItem bsiImpExcel;
        private BarSubItem bsiImpMSP;
        private BarSubItem bsiImpWBSMst;
        private BarSubItem bsiExportTo;
        private BarSubItem bsiExpFormattedExcel;
        private BarSubItem bsiExpUnFormattedExcel;
        private BarSubItem bsiExpMSP;
        private BarSubItem bsiUpdateFrom;
        private RibbonPage rbpImportExport;
        private RibbonPageGroup rbgImportNewTasks;
        private RibbonPageGroup rbgExportTasks;
        private RibbonPageGroup rbgUpdateExtTasks;
        private RibbonPageGroup rbgTemplates;
        private RibbonPageGroup rbgAdvanced;
        private BarButtonItem bbiInternalRevision;
        private ToolStripLabel lblColumnFilter;
        private ToolStripComboBox tscmbColumnFilter;
        private TextBox txtName;
        private Label lblWBSName;
        private ToolStripMenuItem tsmViewSpectre;
        private BarButtonItem bbiTaskMove;
        private PopupMenu pmMoveTask;
        private BarButtonItem bbimoveTask;
        private ToolStripMenuItem tsmViewDocment;
        private ToolStripMenuItem tsmLink;
        private ToolStripMenuItem tsmRefer;
        private RepositoryItemTextEdit rpitxtSheetNo;
        private ToolStripMenuItem tsmViewCorrespondence;
        private ToolStripSeparator toolStripSeparator1;
        private BarButtonItem bbiBulkAttachDocuments;
        private ToolStripMenuItem tsmiComplete;
        private GridColumn gcPlanStartDate;
        private GridColumn gcPlanFinishDate;
        private ToolStripMenuItem tmsUpdateOptions;
        private ToolStripMenuItem tsmUpdatePlanDate;
        private ToolStripMenuItem tsmUpdateForcasteDate;
        private ToolStripMenuItem tsmUpdateActualDate;
        private GridColumn gcBaseLineDuration;
        private TreeListColumn tlcBaseLineDuration;
        private BarButtonItem btnPublish;
        private BarButtonItem bbSendToPersonalFolder;
        private ToolStripMenuItem tsmSendToPFolder;
        private BarButtonItem bbiReviseHistory;
        private ToolStripMenuItem tsmConfigure;
        private TextBox txtReviseReason;
        private Label lblReviseReason;
        private TextBox txtRevisedBy;
        private Label lblRevisedby;
        private GridColumn gcCurrentStageUser;
        private BarSubItem bbiExportImport;
        private BarButtonItem bbiExport;
        private BarButtonItem bbiImport;
        private ToolStripMenuItem tsmReAssign;
        private GridColumn gcAreaCode;
        private ToolStripMenuItem tsmTimesheet;
        private TreeListColumn tlcAreaCode;
        private BarSubItem bbiMicroscheduling;
        private BarButtonItem bbiAllTasks;
        private BarButtonItem bbiSelectedTasks;
        private TreeListColumn tlcPlanStatus;
        /// <summary>
        /// Image combo boxes map each cell value to an item with a description and an image index;
        /// a value that matches no item gets no image, so the items have to cover every value the
        /// column can hold.
        /// </summary>
        private RepositoryItemImageComboBox rpicboPlanStart;
        private RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private RepositoryItemImageComboBox rpicboxtlPlanStart;
        private ToolStripMenuItem tsmBudgetUtilizationAlert;
        private GridColumn gcContributionTowards;
        private RepositoryItemImageComboBox riicContributionTowards;
        private BarButtonItem bbiBetaDistribution;
        private ToolStripMenuItem tsmBetaDistribution;
        private GridColumn gcAphha;
        private GridColumn gcBeta;
        private GridColumn gcBetaInterval;
        private GridColumn gcBetaDistributionType;
        private TreeListColumn tlcAlpha;
        private TreeListColumn tlcBeta;
        private TreeListColumn tlcBetaInterval;
        private TreeListColumn tlcBetaDistributionType;
        private RepositoryItemImageComboBox rpicmbInterval;
        private RepositoryItemImageComboBox rpicmbDistributionType;
        private RepositoryItemImageComboBox rpiInterval;
        private RepositoryItemImageComboBox rpiDistributionType;
        private TreeListColumn tlcComments;
        private BarButtonItem bbiEVMSdetails;
        private PopupMenu pmNotifications;
        private BarButtonItem bbiInheritNotification;
        private BarButtonItem bbiCreateNotification;
        private BarButtonItem bbiCreateNotifications;
        private GridColumn gcWeightage;
        private TreeListColumn tlcWeightage;
        private BarButtonItem bbiValidateRules;
        private GridColumn gcBudgetedDuration;
        private GridColumn gcForcastDuration;
        private GridColumn gcForecastCost;
        private GridColumn gcForcastQuantity;
        private GridColumn gcActualDuration;
        private GridColumn gcActualCost;
        private GridColumn gcActualQuantity;
        /// <summary>
        /// A bar edit item hosts a repository editor on the ribbon and exposes the chosen value
        /// through EditValue; with a radio group editor, EditValue is the Value of the selected
        /// item, or null when none is selected.
        /// </summary>
        private BarEditItem beiWBSHomeViews;
        private RepositoryItemRadioGroup rpiWBSHomeViews;
        private RibbonPageGroup rpgWBSHomeViews;
        /// <summary>
        /// A check editor maps its value to ValueChecked or ValueUnchecked; a value matching
        /// neither shows as the grayed state when AllowGrayed is on.
        /// </summary>
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private GridColumn gcProgressContributingTask;
        private GridColumn gcProgressTowards;
        private TreeListColumn tlcPlannedStartDate;
        private TreeListColumn tlcPlannedFinishDate;
        private GridColumn gcPlanningMode;
        private BarButtonItem bbiCreateTask;
        private GridColumn gcWBSLevelCode;
        private TreeListColumn tlcWBSLevelCode;
        private TreeListColumn tlcActualQuantity;
        private TreeListColumn tlcForecastQuantity;
        private TreeListColumn tlcForecastDuration;
        private TreeListColumn tlcActualDuration;
        private TreeListColumn tlcBudgetedDuration;
        private TreeListColumn tlcForecastCost;
        private TreeListColumn tlcActualCost;
        private BarButtonItem bbiEVMSOptions;
        private GridColumn gcSummary;
        private RepositoryItemImageComboBox rpiSummary;
        private ImageList imgWBSLevel;
        private TreeListColumn tlcIsSummary;
        private RepositoryItemImageComboBox rpiIsSummary;
        private TreeListColumn tlcStatus;
        private RepositoryItemMemoExEdit rpiComments;
        private ToolStripMenuItem tsmCreateTask;
        /// <summary>
        /// Thirteen task-level grid columns in all: 0 to 9 here and 10 to 12 declared further down;
        /// gcWBSLevel0 to gcWBSLevel9 below add ten more.
        /// </summary>
        private GridColumn gcTaskLevel0;
        private GridColumn gcTaskLevel1;
        private GridColumn gcTaskLevel2;
        private GridColumn gcTaskLevel3;
        private GridColumn gcTaskLevel4;
        private GridColumn gcTaskLevel5;
        private GridColumn gcTaskLevel6;
        private GridColumn gcTaskLevel7;
        private GridColumn gcTaskLevel8;
        private GridColumn gcTaskLevel9;
        private GridColumn gcWBSLevel0;
        private GridColumn gcWBSLevel1;
        private GridColumn gcWBSLevel2;
        private GridColumn gcWBSLevel3;
        private GridColumn gcWBSLevel4;
        private GridColumn gcWBSLevel5;
        private GridColumn gcWBSLevel6;
        private GridColumn gcWBSLevel7;
        private GridColumn gcWBSLevel8;
        private GridColumn gcWBSLevel9;
        private BarButtonItem bbiCreateWBSLevel;
        private RepositoryItemMemoExEdit rpiErrorMessage;
        private GridColumn gcRemainingQuantity;
        private TreeListColumn tlcRemainingQuantity;
        private GridColumn gcScheduleViolates;
        private TreeListColumn tlcScheduleViolated;
        private ImageList imageListSchedule;
        private RepositoryItemImageComboBox rpiScheduleViolated;
        private RepositoryItemImageComboBox rpiTScheduleViolated;
        private GridColumn gcContributionToParent;
        private TreeListColumn tlcProgressContributionToParent;
        private GridColumn gcEarlyStartDate;
        private GridColumn gcEarlyFinishDate;
        private GridColumn gcLateStartDate;
        private GridColumn gcLateFinishDate;
        private GridColumn gcEarlyPercentage;
        private GridColumn gcLatePercentage;
        private TextBox txtPlannedProgress;
        private Label lblPlannedProgres;
        private GridColumn gcTaskHierarchy;
        private TreeListColumn tlcTaskHierarchy;
        /// <summary>
        /// These three take the task-level columns past 9; their order in the grid follows
        /// VisibleIndex, not the order of declaration.
        /// </summary>
        private GridColumn gcTaskLevel10;
        private GridColumn gcTaskLevel11;
        private GridColumn gcTaskLevel12;
        /// <summary>
        /// Form reference kept across calls; the close-and-dispose rule given for oSaveView applies
        /// here too.
        /// </summary>
        private ImportWizard.frmImportWizard oExcelTasEdit;
        private string sTmp;
        #endregion
        #endregion
    }
}
