/*
 * Edits one work breakdown structure: a header with reference number, name and order type, plus a
 * tree of tasks bound to the TASKS table of oDsTasks, loaded from WBS_HEADER_MST and
 * WBS_DETAILS_MST. Toolbar, keyboard and context-menu handlers pass security and mode checks, then
 * call methods that change oDsTasks, write to the server through oTools, oWFTools or SqlTools, and
 * reload through DisplayWBSDetails. eOperationRequestedGlobal is set only by ManageButtons; it
 * holds the current mode, which decides which edits are allowed and what Save does. Each task row
 * carries a ROW_STATUS code: 'O' as loaded, 'A' for rows that still need a server id and an
 * insert, and 'U' for rows changed in place. Copy and paste go through an XML file under the
 * application folder, and a per-user recent list is kept in an XML cache file.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.StyleFormatConditions;
using Shared;
using Shared.Enumerators;
using Utilities;
using WSecurity;
       
namespace WorkBreakdown
{
    /// <summary>
    /// oDsWBSMaster is public and is read in VisibleChanged each time the form becomes visible, so
    /// a caller can fill it before showing the form to open with tasks already in place; iWBS_ID is
    /// public as well.
    /// </summary>
    public class frmWBSMasterMain : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtWBSCode;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtWBSName;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolTip ttWBS;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtOrderType;
        private System.Windows.Forms.Button btnOrderType;
        private DevExpress.XtraTreeList.TreeList xtlTasks;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcMilestone;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCustomerSch;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcApprReqCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocOrginCode;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcParentID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWBS_ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRemarks;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPriority;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocumentTask;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSummary;
        private System.Windows.Forms.ImageList imlPriority1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSlNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRowStatus;
        private System.Windows.Forms.ContextMenuStrip cmnuTasks;
        private System.Windows.Forms.ToolStripMenuItem cmiExplodeAll;
        private System.Windows.Forms.ToolStripMenuItem cmiCollapseAll;
        private System.Windows.Forms.ToolStripMenuItem cmiAddSubTask;
        private System.Windows.Forms.ToolStripMenuItem cmiInsertTask;
        private System.Windows.Forms.ToolStripMenuItem cmiTaskProperties;
        private System.Windows.Forms.ToolStripSeparator addTaskToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem cmiAddTask;
        private System.Windows.Forms.ToolStripMenuItem cmiExpExcelFile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocGenString;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocGenoKey;
        /// <summary>
        /// Working copy behind the tree: after DisplayWBSDetails or Get_Dummy_DataSet it holds
        /// table HEADER and table TASKS, with TASK_ID as primary key. Each load and ClearWBS
        /// replace it, and it is passed by ref to the task details dialog, which works on it
        /// directly.
        /// </summary>
        private System.Data.DataSet oDsTasks = new DataSet();
        private System.Windows.Forms.ImageList imlTasks1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbNew;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsbSave;
        private System.Windows.Forms.ToolStripButton tsbEdit;
        private System.Windows.Forms.ToolStripButton tsbRemove;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tsbClear;
        private System.Windows.Forms.ToolStripButton tsbClose;
        /// <summary>
        /// Tree state written by SaveTreeState: slot 0 holds the selected TASK_ID (0 if none) and
        /// later slots hold the TASK_IDs of expanded nodes; LoadTreeState replays it after the tree
        /// changes.
        /// </summary>
        private int[] iSelTasks = null;
        /// <summary>
        /// Clipboard shared by CopyTask and PasteTask. Because it is a file, its contents outlive
        /// the form, and paste is offered whenever the file exists.
        /// </summary>
        private string sClipBoardFileName = Application.StartupPath + @"\WRENCH TEMP\Wbs_Mst_ClipBoard.XML";
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private ToolStripMenuItem tsmCopy;
        private ToolStripMenuItem tsmPaste;
        private ToolStripMenuItem tsmDelete;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem cmiInsertAfter;
        /// <summary>
        /// Current mode, written only in ManageButtons. New and Edit allow task changes, and
        /// tsbSave_Click picks CreateWBS or UpdateWBS from it.
        /// </summary>
        private OperationRequested eOperationRequestedGlobal = OperationRequested.Nothing;
        private ToolStripSplitButton tsbOpen;
        private Shared.Tools oTools;
        private WBSFunctions oWFTools;
        /// <summary>
        /// Id of the loaded WBS; 0 means none. Most task actions check that it is above 0 before
        /// doing anything.
        /// </summary>
        public int iWBS_ID = 0;
        /// <summary>
        /// Arguments of the last MouseDown on the tree, kept so that MouseUp can hit-test at the
        /// press point and read the click count.
        /// </summary>
        private MouseEventArgs oMEA;
        /// <summary>
        /// Input for DisplayNewMaster: it must hold exactly two tables, HEADER and TASKS, or
        /// nothing is loaded from it.
        /// </summary>
        public DataSet oDsWBSMaster = new System.Data.DataSet();
        /// <summary>
        /// Last task details dialog opened by ShowTaskDetails_Properties or ShowInsertTask.
        /// </summary>
        private frmWBSMasterTaskDetails oTaskDetails;
        ToolStripButton tsbOutdent;
        ToolStripButton tsbIndent;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton tsbDown;
        private ToolStripButton tsbUp;
        /// <summary>
        /// Built in Load, or in PasteTask if still null. It supplies fresh object ids and the
        /// excluded-column list used by every server write of task rows.
        /// </summary>
        private WBSPublicTools oWBSPubTools = null;
        private TreeListColumn tlcGenoKey;
        private TreeListColumn tlcGenoString;
        private TreeListColumn tlcOriginName;
        private TreeListColumn tlcPartGenoKey;
        private TreeListColumn tlcPartGenealogy;
        private TreeListColumn tlcContributiontoProject;
        private TreeListColumn tlcCustomerWeightage;
        private TreeListColumn tlcChecklist;
        private TreeListColumn tlcTaskCode;
        private ToolStripButton tsbHelp;
        /// <summary>
        /// Set true by CreateWBS only after both the header and its tasks are inserted; a save with
        /// no tasks leaves it false.
        /// </summary>
        public bool IsExpoertSuccess = false;    

        /// <summary>
        /// Keeps the caller's shared tools object. The helpers built on it, oWBSPubTools and
        /// oWFTools, are created later in Load and VisibleChanged, so no data work happens here.
        /// </summary>
        public frmWBSMasterMain(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;           
        }

        /// <summary>
        /// Designer layout. The task tree is read-only and multi-select, so every task edit goes
        /// through the context menu, keyboard, toolbar or details dialog. Each column's FieldName
        /// ties it to a TASKS column, and the key, parent and image field names start empty until a
        /// load sets them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWBSMasterMain));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOrderType = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtOrderType = new System.Windows.Forms.TextBox();
            this.txtWBSCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.txtWBSName = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbNew = new System.Windows.Forms.ToolStripButton();
            this.tsbOpen = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbEdit = new System.Windows.Forms.ToolStripButton();
            this.tsbRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbOutdent = new System.Windows.Forms.ToolStripButton();
            this.tsbIndent = new System.Windows.Forms.ToolStripButton();
            this.tsbUp = new System.Windows.Forms.ToolStripButton();
            this.tsbDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbClear = new System.Windows.Forms.ToolStripButton();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.ttWBS = new System.Windows.Forms.ToolTip(this.components);
            this.xtlTasks = new DevExpress.XtraTreeList.TreeList();
            this.tlcSlNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcTaskID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcParentID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWBS_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcTaskName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRemarks = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPriority = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcMilestone = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCustomerSch = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocumentTask = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSummary = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcApprReqCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocOrginCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcOriginName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRowStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocGenString = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGenoString = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPartGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPartGenealogy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcContributiontoProject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCustomerWeightage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcChecklist = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcTaskCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imlTasks1 = new System.Windows.Forms.ImageList(this.components);
            this.cmnuTasks = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmiExplodeAll = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.addTaskToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.cmiAddTask = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiAddSubTask = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiInsertTask = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiInsertAfter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cmiExpExcelFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmiTaskProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.imlPriority1 = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlTasks)).BeginInit();
            this.cmnuTasks.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnOrderType);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtOrderType);
            this.groupBox1.Controls.Add(this.txtWBSCode);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.txtWBSName);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnOrderType
            // 
            resources.ApplyResources(this.btnOrderType, "btnOrderType");
            this.btnOrderType.Name = "btnOrderType";
            this.btnOrderType.Click += new System.EventHandler(this.btnOrderType_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtOrderType
            // 
            resources.ApplyResources(this.txtOrderType, "txtOrderType");
            this.txtOrderType.Name = "txtOrderType";
            this.txtOrderType.ReadOnly = true;
            // 
            // txtWBSCode
            // 
            resources.ApplyResources(this.txtWBSCode, "txtWBSCode");
            this.txtWBSCode.Name = "txtWBSCode";
            this.txtWBSCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtWBSCode_KeyDown);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // txtWBSName
            // 
            resources.ApplyResources(this.txtWBSName, "txtWBSName");
            this.txtWBSName.Name = "txtWBSName";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.toolStrip1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbNew,
            this.tsbOpen,
            this.toolStripSeparator3,
            this.tsbSave,
            this.toolStripSeparator5,
            this.tsbEdit,
            this.tsbRemove,
            this.toolStripSeparator4,
            this.tsbOutdent,
            this.tsbIndent,
            this.tsbUp,
            this.tsbDown,
            this.toolStripSeparator6,
            this.tsbClear,
            this.tsbClose,
            this.tsbHelp});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tsbNew
            // 
            resources.ApplyResources(this.tsbNew, "tsbNew");
            this.tsbNew.Name = "tsbNew";
            this.tsbNew.Click += new System.EventHandler(this.tsbNew_Click);
            // 
            // tsbOpen
            // 
            resources.ApplyResources(this.tsbOpen, "tsbOpen");
            this.tsbOpen.Name = "tsbOpen";
            this.tsbOpen.ButtonClick += new System.EventHandler(this.tsbOpen_ButtonClick);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tsbSave
            // 
            resources.ApplyResources(this.tsbSave, "tsbSave");
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // tsbEdit
            // 
            resources.ApplyResources(this.tsbEdit, "tsbEdit");
            this.tsbEdit.Name = "tsbEdit";
            this.tsbEdit.Click += new System.EventHandler(this.tsbEdit_Click);
            // 
            // tsbRemove
            // 
            resources.ApplyResources(this.tsbRemove, "tsbRemove");
            this.tsbRemove.Name = "tsbRemove";
            this.tsbRemove.Click += new System.EventHandler(this.tsbRemove_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // tsbOutdent
            // 
            resources.ApplyResources(this.tsbOutdent, "tsbOutdent");
            this.tsbOutdent.Name = "tsbOutdent";
            this.tsbOutdent.Click += new System.EventHandler(this.tsbOutdent_Click);
            // 
            // tsbIndent
            // 
            resources.ApplyResources(this.tsbIndent, "tsbIndent");
            this.tsbIndent.Name = "tsbIndent";
            this.tsbIndent.Click += new System.EventHandler(this.tsbIndent_Click);
            // 
            // tsbUp
            // 
            resources.ApplyResources(this.tsbUp, "tsbUp");
            this.tsbUp.Name = "tsbUp";
            this.tsbUp.Click += new System.EventHandler(this.tsbUp_Click);
            // 
            // tsbDown
            // 
            resources.ApplyResources(this.tsbDown, "tsbDown");
            this.tsbDown.Name = "tsbDown";
            this.tsbDown.Click += new System.EventHandler(this.tsbDown_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // tsbClear
            // 
            this.tsbClear.Image = global::WorkBreakdown.Properties.Resources.clear;
            resources.ApplyResources(this.tsbClear, "tsbClear");
            this.tsbClear.Name = "tsbClear";
            this.tsbClear.Click += new System.EventHandler(this.tsbClear_Click);
            // 
            // tsbClose
            // 
            resources.ApplyResources(this.tsbClose, "tsbClose");
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Click += new System.EventHandler(this.tsbClose_Click);
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // xtlTasks
            // 
            this.xtlTasks.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcSlNo,
            this.tlcTaskID,
            this.tlcParentID,
            this.tlcWBS_ID,
            this.tlcTaskName,
            this.tlcRemarks,
            this.tlcPriority,
            this.tlcMilestone,
            this.tlcCustomerSch,
            this.tlcDocumentTask,
            this.tlcSummary,
            this.tlcApprReqCode,
            this.tlcDocOrginCode,
            this.tlcOriginName,
            this.tlcRowStatus,
            this.tlcDocGenString,
            this.tlcDocGenoKey,
            this.tlcGenoKey,
            this.tlcGenoString,
            this.tlcPartGenoKey,
            this.tlcPartGenealogy,
            this.tlcContributiontoProject,
            this.tlcCustomerWeightage,
            this.tlcChecklist,
            this.tlcTaskCode});
            this.xtlTasks.ColumnsImageList = this.imlTasks1;
            this.xtlTasks.ContextMenuStrip = this.cmnuTasks;
            resources.ApplyResources(this.xtlTasks, "xtlTasks");
            this.xtlTasks.ImageIndexFieldName = "";
            this.xtlTasks.KeyFieldName = "";
            this.xtlTasks.Name = "xtlTasks";
            this.xtlTasks.OptionsBehavior.AutoChangeParent = false;
            this.xtlTasks.OptionsBehavior.Editable = false;
            this.xtlTasks.OptionsMenu.EnableColumnMenu = false;
            this.xtlTasks.OptionsMenu.EnableFooterMenu = false;
            this.xtlTasks.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlTasks.OptionsSelection.MultiSelect = true;
            this.xtlTasks.OptionsView.AutoWidth = false;
            this.xtlTasks.ParentFieldName = "";
            this.xtlTasks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xtlTasks_KeyDown);
            this.xtlTasks.MouseDown += new System.Windows.Forms.MouseEventHandler(this.xtlTasks_MouseDown);
            this.xtlTasks.MouseUp += new System.Windows.Forms.MouseEventHandler(this.xtlTasks_MouseUp);
            // 
            // tlcSlNo
            // 
            resources.ApplyResources(this.tlcSlNo, "tlcSlNo");
            this.tlcSlNo.FieldName = "SLNO";
            this.tlcSlNo.Name = "tlcSlNo";
            this.tlcSlNo.OptionsColumn.AllowEdit = false;
            this.tlcSlNo.OptionsColumn.AllowFocus = false;
            this.tlcSlNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSlNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcTaskID
            // 
            resources.ApplyResources(this.tlcTaskID, "tlcTaskID");
            this.tlcTaskID.FieldName = "TASK_ID";
            this.tlcTaskID.Name = "tlcTaskID";
            this.tlcTaskID.OptionsColumn.AllowEdit = false;
            this.tlcTaskID.OptionsColumn.AllowFocus = false;
            this.tlcTaskID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTaskID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcParentID
            // 
            resources.ApplyResources(this.tlcParentID, "tlcParentID");
            this.tlcParentID.FieldName = "PARENT_ID";
            this.tlcParentID.Name = "tlcParentID";
            this.tlcParentID.OptionsColumn.AllowEdit = false;
            this.tlcParentID.OptionsColumn.AllowFocus = false;
            this.tlcParentID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcParentID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcWBS_ID
            // 
            resources.ApplyResources(this.tlcWBS_ID, "tlcWBS_ID");
            this.tlcWBS_ID.FieldName = "WBS_ID";
            this.tlcWBS_ID.Name = "tlcWBS_ID";
            this.tlcWBS_ID.OptionsColumn.AllowEdit = false;
            this.tlcWBS_ID.OptionsColumn.AllowFocus = false;
            this.tlcWBS_ID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcWBS_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcTaskName
            // 
            resources.ApplyResources(this.tlcTaskName, "tlcTaskName");
            this.tlcTaskName.FieldName = "TASK_NAME";
            this.tlcTaskName.Name = "tlcTaskName";
            this.tlcTaskName.OptionsColumn.AllowEdit = false;
            this.tlcTaskName.OptionsColumn.AllowFocus = false;
            this.tlcTaskName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTaskName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcRemarks
            // 
            resources.ApplyResources(this.tlcRemarks, "tlcRemarks");
            this.tlcRemarks.FieldName = "REMARKS";
            this.tlcRemarks.Name = "tlcRemarks";
            this.tlcRemarks.OptionsColumn.AllowEdit = false;
            this.tlcRemarks.OptionsColumn.AllowFocus = false;
            this.tlcRemarks.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcRemarks.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPriority
            // 
            resources.ApplyResources(this.tlcPriority, "tlcPriority");
            this.tlcPriority.FieldName = "PRIORITY";
            this.tlcPriority.Name = "tlcPriority";
            this.tlcPriority.OptionsColumn.AllowEdit = false;
            this.tlcPriority.OptionsColumn.AllowFocus = false;
            this.tlcPriority.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPriority.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcMilestone
            // 
            resources.ApplyResources(this.tlcMilestone, "tlcMilestone");
            this.tlcMilestone.FieldName = "IS_MILESTONE";
            this.tlcMilestone.Name = "tlcMilestone";
            this.tlcMilestone.OptionsColumn.AllowEdit = false;
            this.tlcMilestone.OptionsColumn.AllowFocus = false;
            this.tlcMilestone.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcMilestone.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCustomerSch
            // 
            resources.ApplyResources(this.tlcCustomerSch, "tlcCustomerSch");
            this.tlcCustomerSch.FieldName = "IS_CUST_SCH";
            this.tlcCustomerSch.Name = "tlcCustomerSch";
            this.tlcCustomerSch.OptionsColumn.AllowEdit = false;
            this.tlcCustomerSch.OptionsColumn.AllowFocus = false;
            this.tlcCustomerSch.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCustomerSch.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocumentTask
            // 
            resources.ApplyResources(this.tlcDocumentTask, "tlcDocumentTask");
            this.tlcDocumentTask.FieldName = "IS_DOCUMENTTASK";
            this.tlcDocumentTask.Name = "tlcDocumentTask";
            this.tlcDocumentTask.OptionsColumn.AllowEdit = false;
            this.tlcDocumentTask.OptionsColumn.AllowFocus = false;
            this.tlcDocumentTask.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocumentTask.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSummary
            // 
            resources.ApplyResources(this.tlcSummary, "tlcSummary");
            this.tlcSummary.FieldName = "IS_SUMMARY";
            this.tlcSummary.Name = "tlcSummary";
            this.tlcSummary.OptionsColumn.AllowEdit = false;
            this.tlcSummary.OptionsColumn.AllowFocus = false;
            this.tlcSummary.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSummary.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcApprReqCode
            // 
            resources.ApplyResources(this.tlcApprReqCode, "tlcApprReqCode");
            this.tlcApprReqCode.FieldName = "APR_REQ_DESC";
            this.tlcApprReqCode.Name = "tlcApprReqCode";
            this.tlcApprReqCode.OptionsColumn.AllowEdit = false;
            this.tlcApprReqCode.OptionsColumn.AllowFocus = false;
            this.tlcApprReqCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcApprReqCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocOrginCode
            // 
            resources.ApplyResources(this.tlcDocOrginCode, "tlcDocOrginCode");
            this.tlcDocOrginCode.FieldName = "DOC_ORG_DESC";
            this.tlcDocOrginCode.Name = "tlcDocOrginCode";
            this.tlcDocOrginCode.OptionsColumn.AllowEdit = false;
            this.tlcDocOrginCode.OptionsColumn.AllowFocus = false;
            this.tlcDocOrginCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocOrginCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcOriginName
            // 
            resources.ApplyResources(this.tlcOriginName, "tlcOriginName");
            this.tlcOriginName.FieldName = "ORIGIN_NAME";
            this.tlcOriginName.Name = "tlcOriginName";
            this.tlcOriginName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcOriginName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcRowStatus
            // 
            resources.ApplyResources(this.tlcRowStatus, "tlcRowStatus");
            this.tlcRowStatus.FieldName = "ROW_STATUS";
            this.tlcRowStatus.Name = "tlcRowStatus";
            this.tlcRowStatus.OptionsColumn.AllowEdit = false;
            this.tlcRowStatus.OptionsColumn.AllowFocus = false;
            this.tlcRowStatus.OptionsColumn.AllowMove = false;
            this.tlcRowStatus.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcRowStatus.OptionsColumn.AllowSize = false;
            this.tlcRowStatus.OptionsColumn.AllowSort = false;
            this.tlcRowStatus.OptionsColumn.FixedWidth = true;
            this.tlcRowStatus.OptionsColumn.ReadOnly = true;
            this.tlcRowStatus.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocGenString
            // 
            resources.ApplyResources(this.tlcDocGenString, "tlcDocGenString");
            this.tlcDocGenString.FieldName = "DOC_GENEALOGY_STRING";
            this.tlcDocGenString.Name = "tlcDocGenString";
            this.tlcDocGenString.OptionsColumn.AllowFocus = false;
            this.tlcDocGenString.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocGenString.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocGenoKey
            // 
            resources.ApplyResources(this.tlcDocGenoKey, "tlcDocGenoKey");
            this.tlcDocGenoKey.FieldName = "DOC_GENO_KEY";
            this.tlcDocGenoKey.Name = "tlcDocGenoKey";
            this.tlcDocGenoKey.OptionsColumn.AllowFocus = false;
            this.tlcDocGenoKey.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocGenoKey.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcGenoKey
            // 
            resources.ApplyResources(this.tlcGenoKey, "tlcGenoKey");
            this.tlcGenoKey.FieldName = "GENO_KEY";
            this.tlcGenoKey.Name = "tlcGenoKey";
            this.tlcGenoKey.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGenoKey.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcGenoString
            // 
            resources.ApplyResources(this.tlcGenoString, "tlcGenoString");
            this.tlcGenoString.FieldName = "GENEALOGY_STRING";
            this.tlcGenoString.Name = "tlcGenoString";
            this.tlcGenoString.OptionsColumn.AllowEdit = false;
            this.tlcGenoString.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGenoString.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPartGenoKey
            // 
            resources.ApplyResources(this.tlcPartGenoKey, "tlcPartGenoKey");
            this.tlcPartGenoKey.FieldName = "PART_GENO_KEY";
            this.tlcPartGenoKey.Name = "tlcPartGenoKey";
            this.tlcPartGenoKey.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPartGenoKey.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPartGenealogy
            // 
            resources.ApplyResources(this.tlcPartGenealogy, "tlcPartGenealogy");
            this.tlcPartGenealogy.FieldName = "PART_GENEALOGY_STRING";
            this.tlcPartGenealogy.Name = "tlcPartGenealogy";
            this.tlcPartGenealogy.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPartGenealogy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcContributiontoProject
            // 
            this.tlcContributiontoProject.FieldName = "CONTRIBUTION_TO_PROJECT";
            this.tlcContributiontoProject.Name = "tlcContributiontoProject";
            this.tlcContributiontoProject.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcContributiontoProject.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCustomerWeightage
            // 
            resources.ApplyResources(this.tlcCustomerWeightage, "tlcCustomerWeightage");
            this.tlcCustomerWeightage.FieldName = "CUST_WEIGHTAGE";
            this.tlcCustomerWeightage.Name = "tlcCustomerWeightage";
            this.tlcCustomerWeightage.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCustomerWeightage.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcChecklist
            // 
            resources.ApplyResources(this.tlcChecklist, "tlcChecklist");
            this.tlcChecklist.FieldName = "CHECK_LIST_DESC";
            this.tlcChecklist.Name = "tlcChecklist";
            this.tlcChecklist.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcChecklist.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcTaskCode
            // 
            resources.ApplyResources(this.tlcTaskCode, "tlcTaskCode");
            this.tlcTaskCode.FieldName = "TASK_CODE";
            this.tlcTaskCode.Name = "tlcTaskCode";
            this.tlcTaskCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTaskCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // imlTasks1
            // 
            this.imlTasks1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTasks1.ImageStream")));
            this.imlTasks1.TransparentColor = System.Drawing.Color.Transparent;
            this.imlTasks1.Images.SetKeyName(0, "");
            this.imlTasks1.Images.SetKeyName(1, "");
            this.imlTasks1.Images.SetKeyName(2, "");
            this.imlTasks1.Images.SetKeyName(3, "");
            this.imlTasks1.Images.SetKeyName(4, "");
            this.imlTasks1.Images.SetKeyName(5, "");
            this.imlTasks1.Images.SetKeyName(6, "warning.ico");
            this.imlTasks1.Images.SetKeyName(7, "milestone3.ico");
            this.imlTasks1.Images.SetKeyName(8, "");
            this.imlTasks1.Images.SetKeyName(9, "");
            this.imlTasks1.Images.SetKeyName(10, "");
            this.imlTasks1.Images.SetKeyName(11, "user.ico");
            this.imlTasks1.Images.SetKeyName(12, "");
            this.imlTasks1.Images.SetKeyName(13, "");
            this.imlTasks1.Images.SetKeyName(14, "user.ico");
            this.imlTasks1.Images.SetKeyName(15, "delay.ico");
            this.imlTasks1.Images.SetKeyName(16, "");
            // 
            // cmnuTasks
            // 
            this.cmnuTasks.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiExplodeAll,
            this.cmiCollapseAll,
            this.addTaskToolStripMenuItem,
            this.cmiAddTask,
            this.cmiAddSubTask,
            this.cmiInsertTask,
            this.cmiInsertAfter,
            this.tsmCopy,
            this.tsmPaste,
            this.tsmDelete,
            this.toolStripSeparator2,
            this.cmiExpExcelFile,
            this.toolStripSeparator1,
            this.cmiTaskProperties});
            this.cmnuTasks.Name = "cmnuTasks";
            resources.ApplyResources(this.cmnuTasks, "cmnuTasks");
            this.cmnuTasks.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuTasks_Opening);
            // 
            // cmiExplodeAll
            // 
            this.cmiExplodeAll.Name = "cmiExplodeAll";
            resources.ApplyResources(this.cmiExplodeAll, "cmiExplodeAll");
            this.cmiExplodeAll.Click += new System.EventHandler(this.cmiExplodeAll_Click);
            // 
            // cmiCollapseAll
            // 
            this.cmiCollapseAll.Name = "cmiCollapseAll";
            resources.ApplyResources(this.cmiCollapseAll, "cmiCollapseAll");
            this.cmiCollapseAll.Click += new System.EventHandler(this.cmiCollapseAll_Click);
            // 
            // addTaskToolStripMenuItem
            // 
            this.addTaskToolStripMenuItem.Name = "addTaskToolStripMenuItem";
            resources.ApplyResources(this.addTaskToolStripMenuItem, "addTaskToolStripMenuItem");
            // 
            // cmiAddTask
            // 
            this.cmiAddTask.Name = "cmiAddTask";
            resources.ApplyResources(this.cmiAddTask, "cmiAddTask");
            this.cmiAddTask.Click += new System.EventHandler(this.cmiAddTask_Click);
            // 
            // cmiAddSubTask
            // 
            this.cmiAddSubTask.Name = "cmiAddSubTask";
            resources.ApplyResources(this.cmiAddSubTask, "cmiAddSubTask");
            this.cmiAddSubTask.Click += new System.EventHandler(this.cmiAddSubTask_Click);
            // 
            // cmiInsertTask
            // 
            this.cmiInsertTask.Name = "cmiInsertTask";
            resources.ApplyResources(this.cmiInsertTask, "cmiInsertTask");
            this.cmiInsertTask.Click += new System.EventHandler(this.cmiInsertTask_Click);
            // 
            // cmiInsertAfter
            // 
            this.cmiInsertAfter.Name = "cmiInsertAfter";
            resources.ApplyResources(this.cmiInsertAfter, "cmiInsertAfter");
            this.cmiInsertAfter.Click += new System.EventHandler(this.cmiInsertAfter_Click);
            // 
            // tsmCopy
            // 
            this.tsmCopy.Name = "tsmCopy";
            resources.ApplyResources(this.tsmCopy, "tsmCopy");
            this.tsmCopy.Click += new System.EventHandler(this.tsmCopy_Click);
            // 
            // tsmPaste
            // 
            this.tsmPaste.Name = "tsmPaste";
            resources.ApplyResources(this.tsmPaste, "tsmPaste");
            this.tsmPaste.Click += new System.EventHandler(this.tsmPaste_Click);
            // 
            // tsmDelete
            // 
            this.tsmDelete.Name = "tsmDelete";
            resources.ApplyResources(this.tsmDelete, "tsmDelete");
            this.tsmDelete.Click += new System.EventHandler(this.tsmDelete_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // cmiExpExcelFile
            // 
            this.cmiExpExcelFile.Name = "cmiExpExcelFile";
            resources.ApplyResources(this.cmiExpExcelFile, "cmiExpExcelFile");
            this.cmiExpExcelFile.Click += new System.EventHandler(this.cmiExpExcelFile_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // cmiTaskProperties
            // 
            this.cmiTaskProperties.Name = "cmiTaskProperties";
            resources.ApplyResources(this.cmiTaskProperties, "cmiTaskProperties");
            this.cmiTaskProperties.Click += new System.EventHandler(this.cmiTaskProperties_Click);
            // 
            // imlPriority1
            // 
            this.imlPriority1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlPriority1.ImageStream")));
            this.imlPriority1.TransparentColor = System.Drawing.Color.Transparent;
            this.imlPriority1.Images.SetKeyName(0, "");
            this.imlPriority1.Images.SetKeyName(1, "");
            this.imlPriority1.Images.SetKeyName(2, "");
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.xtlTasks, 0, 1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // frmWBSMasterMain
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tableLayoutPanel3);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Name = "frmWBSMasterMain";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmWBSMasterMain_Load);
            this.VisibleChanged += new System.EventHandler(this.frmWBSMasterMain_VisibleChanged);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlTasks)).EndInit();
            this.cmnuTasks.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Passes the form to CGuiApi.CustomiseUI, keyed by this assembly's name. A result other
        /// than 1 and any exception are ignored, so a failed customisation leaves the designer
        /// layout in place.
        /// </summary>
        private void Localise()
        {
            Shared.CGuiApi oGuiApi = new Shared.CGuiApi();
            System.Windows.Forms.Form MyForm = null;
            string sErr = string.Empty;

            try
            {
                MyForm = (System.Windows.Forms.Form)this;
                if (oGuiApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref MyForm, ref sErr) != 1)
                    return;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs once when the form loads. It builds oWBSPubTools, pins the form to the top-left
        /// corner, hides the part genealogy column unless part integration is on, hides Close, and
        /// registers the form with CWEIManager. Localise sits after the try, so it still runs when
        /// the setup above throws.
        /// </summary>
        private void frmWBSMasterMain_Load(object sender, System.EventArgs e)
        {
            string sErr = "";
            int iErr = 0;
            WSecurity.Tools oSecTools = new WSecurity.Tools(ref oTools);

            try
            {
                oWBSPubTools = new WBSPublicTools(ref oTools);
                Left = 0;
                Top = 0;

                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg(WMsg.MsgManager.GetMessage("M_17147"));
                Shared.WindowsXP.XPVisualize(this);

                // A VisibleIndex of -1 hides the column; the column stays in the tree and its
                // values can still be read from code.
                if (oTools.IntegratePart == 0)
                {
                    tlcPartGenealogy.VisibleIndex = -1;
                }

                tsbClose.Visible = false;

                Shared.CWEIManager oCWEi = null;

                object oThisForm = null;
                oCWEi = new Shared.CWEIManager(ref oTools);

                oThisForm = this;
                string sErrMsg = string.Empty;
                // The result of Initialise is not acted on, and loading continues either way.
                if (oCWEi.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, Name, ref oThisForm, ref sErrMsg) != 1)
                {
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            Cursor.Current = Cursors.Default;
            oTools.Msg();
            Localise();

        }

        /// <summary>
        /// Runs every time the form is shown, not only the first time. It recreates oWFTools,
        /// refreshes the recent-list drop-down, resets to the idle mode and then loads oDsWBSMaster
        /// if one was supplied. Handlers that use oWFTools depend on this having run.
        /// </summary>
        private void frmWBSMasterMain_VisibleChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Hiding the form raises this event too; nothing is reset then.
                if (!Visible)
                    return;

                oTools.Localize(this, Shared.Enumerators.FormID.WBSMaster);

                //Get new instance of WorkFlow Tools
                oWFTools = new WBSFunctions(ref oTools);

                //Update recenlty opened list into menu strip
                SaveAndUpdate_RecentList(-1);

                //Single Screen used to show new,edit,display
                ManageButtons(OperationRequested.Nothing);
                // ManageButtons(Nothing) already turns these off. They stay off until a load or an
                // add that leaves tasks in TASKS turns them on.
                tsbIndent.Enabled = false;
                tsbOutdent.Enabled = false;
                tsbUp.Enabled = false;
                tsbDown.Enabled = false;
                // To Display new master // While enter from dashboard                
                DisplayNewMaster();
                // Runs after DisplayNewMaster, which may already have bound the tree.
                oWFTools.SetTreelistRespositoryItems(xtlTasks);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", Name, "WorkBreakDown");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Disposes the designer-owned components, such as the image lists, tooltip and context
        /// menu, when disposing explicitly.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// On Enter, looks up the typed reference number with Find_WBSId and loads that WBS. An
        /// unknown code does nothing, and the mode and buttons stay as they were.
        /// </summary>
        private void txtWBSCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            string sErr = "";
            try
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Return)
                {
                    int iFoundID = 0;
                    if (Find_WBSId(ref iFoundID, txtWBSCode.Text, ref sErr) > 0)
                    {
                        iWBS_ID = iFoundID;
                        DisplayWBSDetails();
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", Name, "WorkBreakDown");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Opens the order type search; the choice lands in txtOrderType's Text and Tag.
        /// </summary>
        private void btnOrderType_Click(object sender, System.EventArgs e)
        {
            ShowOderTypeSearch();
        }

        /// <summary>
        /// Tree operation that appends one row to ODtData for each node it visits, taking values
        /// only from visible columns. The table needs a column for each visible column's FieldName.
        /// Any failure for a node is swallowed, so that node is left out.
        /// </summary>
        public class TreeListMaxLengthOperation : TreeListOperation
        {
            public DataTable ODtData { get { return oDtData; } set { oDtData = value; } }
            private DataTable oDtData = null;

            private DevExpress.XtraTreeList.TreeList xTLTask = null;
            public TreeListMaxLengthOperation(DevExpress.XtraTreeList.TreeList xTL, DataTable oDt)
            {
                xTLTask = xTL;
                oDtData = oDt;
            }

            /// <summary>
            /// For PRIORITY the node's display text is stored rather than its raw value, so the row
            /// shows what the tree shows. AcceptChanges after each add leaves every row Unchanged.
            /// </summary>
            public override void Execute(TreeListNode oNode)
            {
                try
                {
                    if (oDtData != null && xTLTask != null)
                    {
                        DataRow oRow;
                        oRow = oDtData.NewRow();
                        foreach (DevExpress.XtraTreeList.Columns.TreeListColumn TL in xTLTask.Columns)
                        {
                            // Hidden columns, such as part genealogy when integration is off, are
                            // skipped, so the table needs no column for them.
                            if (TL.VisibleIndex < 0)
                            {
                                continue;
                            }
                            if (TL.FieldName == "PRIORITY")
                            {
                                oRow[TL.FieldName] = oNode.GetDisplayText(TL);
                            }
                            else
                            {
                                oRow[TL.FieldName] = oNode[TL];
                            }
                        }
                        oDtData.Rows.Add(oRow);
                        oDtData.AcceptChanges();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Opens task details on a double click in a cell. It hit-tests the point saved at
        /// MouseDown and reads Clicks from those saved arguments, where the second press of a
        /// double click carries 2.
        /// </summary>
        private void xtlTasks_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int iTaskID = 0;
            int iSummary = 0;
            if (oMEA == null)
                return;

            System.Drawing.Point pt = new System.Drawing.Point(oMEA.X, oMEA.Y);
            try
            {
                DevExpress.XtraTreeList.TreeListHitInfo hi = xtlTasks.CalcHitInfo(pt);
                if (hi.HitInfoType != DevExpress.XtraTreeList.HitInfoType.Cell)
                    return;

                if (xtlTasks.Selection.Count <= 0)
                    return;

                // Rows still marked 'A' are not saved yet and have no server id, so their details
                // are not opened.
                if (xtlTasks.Selection[0]["ROW_STATUS"].ToString() == "A")
                    return;

                // Only the first selected node is used, even when several are selected.
                iTaskID = int.Parse(xtlTasks.Selection[0]["TASK_ID"].ToString());

                if (xtlTasks.Selection[0].HasChildren)
                    iSummary = 1;
                // Details open read-only unless the form is in Edit mode; New mode also opens them
                // as View.
                frmWBSMasterTaskDetails.OperationMode oMode = eOperationRequestedGlobal !=
                  OperationRequested.Edit ? frmWBSMasterTaskDetails.OperationMode.View : frmWBSMasterTaskDetails.OperationMode.Edit;
                if (oMEA.Clicks == 2)
                {
                    ShowTaskDetails_Properties(0, iTaskID, iSummary, Convert.ToInt32(xtlTasks.Selection[0].Level), oMode);
                }

            }
            catch
            {
            }
        }

        private void xtlTasks_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                oMEA = e;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Order matters. Ctrl+Insert and Shift+Insert are tested before plain Insert, and
        /// Ctrl+Right before Right, so the modified keys are not taken for the plain ones. Each
        /// Handle method applies its own mode checks.
        /// </summary>
        private void xtlTasks_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if ((e.Control && e.KeyCode == Keys.C) || (e.Control && e.KeyCode == Keys.Insert))
                {
                    HandleCopyTask();
                }
                else if ((e.Control && e.KeyCode == Keys.V) || (e.Shift && e.KeyCode == Keys.Insert))
                {
                    HandlePasteTask();
                }
                else if (e.KeyCode == Keys.Insert)
                {
                    HandleInsertBefore();
                }
                else if (e.Control && e.KeyCode == System.Windows.Forms.Keys.Right)
                {
                    HandleCtlRightArrow();
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Right)
                {
                    HandleRightArrow();
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Left)
                {
                    HandleLeftArrow();
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Delete)
                {
                    HandleDeleteTask();
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the selection and all of its descendants to the clipboard file. Rows use the
        /// bound table's schema: first the selected rows, then the children from
        /// XTreeTools.GetChildNodes. The file is written with its schema so that PasteTask can read
        /// it back typed.
        /// </summary>
        private void CopyTask()
        {
            try
            {
                oTools.Msg(WMsg.MsgManager.GetMessage("M_17148"));
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                if (xtlTasks.Nodes.Count < 1 || xtlTasks.Selection.Count < 1)
                {
                    return;
                }
                // Copying is refused when the selection spans levels; EnableTaskOptions also
                // disables tsmCopy in that case.
                if (XTreeTools.IsSelectionFromSameLevel(xtlTasks.Selection) == false)
                {
                    return;
                }
                DataSet oDsClipBoardCopy = new DataSet();
                oDsClipBoardCopy.Tables.Add(((DataView)xtlTasks.DataSource).ToTable().Clone());
                oDsClipBoardCopy.AcceptChanges();
                DataSet oDsTaskSubTask;
                foreach (TreeListNode oNode in xtlTasks.Selection)
                {
                    // The node Id is used as a row index into the view's table, so this relies on
                    // node ids following the view's row order.
                    oDsClipBoardCopy.Tables[0].ImportRow(((DataView)oNode.TreeList.DataSource).ToTable().Rows[oNode.Id]);
                }
                oDsTaskSubTask = XTreeTools.GetChildNodes(xtlTasks.Selection);
                foreach (DataTable oTb in oDsTaskSubTask.Tables)
                {
                    foreach (DataRow oRow in oTb.Rows)
                    {
                        try
                        {
                            // If importing one child fails, that child is skipped and the rest of
                            // the copy is still written.
                            oDsClipBoardCopy.Tables[0].ImportRow(oRow);
                        }
                        catch
                        {
                        }
                    }
                }
                // Creates the folder under the startup path on first use, since WriteXml does not
                // create folders.
                if (Directory.Exists(Path.GetDirectoryName(sClipBoardFileName)) == false) Directory.CreateDirectory(Path.GetDirectoryName(sClipBoardFileName));
                oDsClipBoardCopy.WriteXml(sClipBoardFileName, System.Data.XmlWriteMode.WriteSchema);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Adds the clipboard rows to this WBS as new tasks and saves them at once. It reserves
        /// iCount fresh ids starting at iStart, renumbers the rows with DataSetTools.ID_Normalizer,
        /// reattaches the top-level pasted rows, stamps every row as added, merges them into TASKS
        /// and calls UpdateWBS(false).
        /// </summary>
        private void PasteTask()
        {
            int iStart = 0;
            string stemp = "";
            try
            {
                oTools.Msg(WMsg.MsgManager.GetMessage("M_17149"));
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // With no clipboard file there is nothing to paste; the finally block still clears
                // the status message.
                if (File.Exists(sClipBoardFileName) == false) return;
                DataSet oDsClipBoard = new DataSet();
                oDsClipBoard.ReadXml(sClipBoardFileName, System.Data.XmlReadMode.ReadSchema);
                if (oDsClipBoard == null || oDsClipBoard.Tables.Count == 0 || oDsClipBoard.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                int iCount = oDsClipBoard.Tables[0].Rows.Count;
                if (oWBSPubTools == null) oWBSPubTools = new WBSPublicTools(ref oTools);
                // Reserves one id per pasted row. For example, 3 rows and a returned iStart of 500
                // give ids starting at 500 for this paste.
                if (oWBSPubTools.Get_NextWBSObject_ID(ref iStart, iCount, ref stemp) < 1) throw new System.Exception(stemp);
                string sKey = "TASK_ID";
                string[] sParentRelations = { "PARENT_ID" };

                DataTable oDtClipBoard = DataSetTools.ID_Normalizer(oDsClipBoard.Tables[0], iStart, sKey, sParentRelations);
                // Paste target: the TASK_ID of the single selected node, or -1 when the tree is
                // empty, the selection is not exactly one node or the id is empty. With -1, the
                // pasted top-level rows become top-level tasks.
                int iLastselected = (xtlTasks.Nodes.Count > 0 && xtlTasks.Selection.Count == 1 &&
                                     xtlTasks.Selection[0]["TASK_ID"].ToString().Equals(string.Empty) == false) ?
                    Convert.ToInt32(xtlTasks.Selection[0]["TASK_ID"]) : -1;
                foreach (DataRow dr in oDtClipBoard.Rows)
                {
                    // Rows with a null PARENT_ID stay top-level. With iStart 500 and iCount 3, a
                    // PARENT_ID from 500 to 503 counts as inside the pasted block and is kept. Any
                    // other value, such as 42, the old parent of a copied root, is replaced by the
                    // paste target or by DBNull.
                    if (dr["PARENT_ID"] != DBNull.Value)
                    {
                        if (((Convert.ToInt32(dr["PARENT_ID"]) >= iStart) &&
                                            (Convert.ToInt32(dr["PARENT_ID"]) <= (iStart + iCount))))
                        {
                            continue;
                        }
                        else
                        {
                            dr["PARENT_ID"] = (iLastselected >= 0) ? (object)iLastselected : DBNull.Value;
                        }
                    }
                }

                oDtClipBoard.AcceptChanges();

                // SLNO continues after the current maximum. With a maximum of 12, three pasted
                // rows get 13, 14 and 15, which keeps SLNO unique for the SLNO sort; an empty
                // table starts at 1.
                int iSlno = (oDsTasks.Tables["TASKS"].Rows.Count > 0) ? Shared.DataSetTools.ExecuteExpressions(oDsTasks.Tables["TASKS"],
                                "SLNO", DataSetTools.Expression.Max, string.Empty) + 1 : 1;
                string sNow = string.Empty;
                if (oWFTools.GetDate(ref sNow, ref stemp) != 1) throw new System.Exception(stemp);
                foreach (DataRow dr in oDtClipBoard.Rows)
                {
                    // 'A' makes UpdateWBS treat these rows as new, reserve ids for them and insert
                    // them.
                    dr["ROW_STATUS"] = "A";
                    dr["WBS_ID"] = iWBS_ID;
                    dr["SLNO"] = iSlno++;
                    dr["LAST_EDITED_BY"] = oTools.LoginName;
                    dr["LAST_EDITED_ON"] = sNow;
                }
                oDtClipBoard.AcceptChanges();
                // Merge matches rows on the TASKS primary key, so a pasted row whose TASK_ID is
                // not in the table yet is added as a new row.
                oDsTasks.Tables["TASKS"].Merge(oDtClipBoard);
                UpdateWBS(false);

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Deletes only in New or Edit mode, with a WBS loaded and at least one task selected;
        /// several selected tasks are allowed here.
        /// </summary>
        private void HandleDeleteTask()
        {
            try
            {
                if ((eOperationRequestedGlobal == OperationRequested.Edit || eOperationRequestedGlobal == OperationRequested.New) && iWBS_ID > 0 && xtlTasks.Selection.Count > 0)
                    DeleteTask();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copy works in any mode, read-only Open included, because it does not change this WBS.
        /// </summary>
        private void HandleCopyTask()
        {
            try
            {
                if (iWBS_ID > 0 && xtlTasks.Selection.Count > 0)
                    CopyTask();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Paste needs New or Edit mode and a loaded WBS; a selection is optional and only picks
        /// the parent.
        /// </summary>
        private void HandlePasteTask()
        {

            try
            {
                if ((eOperationRequestedGlobal == OperationRequested.Edit || eOperationRequestedGlobal == OperationRequested.New) && iWBS_ID > 0)
                    PasteTask();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The Insert key adds a task before the selected one, and only while editing.
        /// </summary>
        private void HandleInsertBefore()
        {
            try
            {
                if (iWBS_ID > 0 && (eOperationRequestedGlobal == OperationRequested.Edit || eOperationRequestedGlobal == OperationRequested.New))
                {
                    ShowInsertTask(frmWBSMasterTaskDetails.OperationMode.InsertBefore);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Collapses only the first selected node, and only when it has children.
        /// </summary>
        private void HandleLeftArrow()
        {
            try
            {
                if (xtlTasks.Nodes.Count > 0 && xtlTasks.Selection.Count > 0 && xtlTasks.Selection[0].HasChildren)
                    xtlTasks.Selection[0].Expanded = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Expands only the first selected node, one level, and only when it has children.
        /// </summary>
        private void HandleRightArrow()
        {
            try
            {
                if (xtlTasks.Nodes.Count > 0 && xtlTasks.Selection.Count > 0 && xtlTasks.Selection[0].HasChildren)
                    xtlTasks.Selection[0].Expanded = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Ctrl+Right expands the first selected node together with every descendant.
        /// </summary>
        private void HandleCtlRightArrow()
        {
            try
            {
                if (xtlTasks.Nodes.Count > 0 && xtlTasks.Selection.Count > 0 && xtlTasks.Selection[0].HasChildren)
                    xtlTasks.Selection[0].ExpandAll();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Throws a localized error when the first selected task is a document task, because a
        /// document task cannot take children.
        /// </summary>
        private void CanAddAsChild(TreeListNode SelectedParentNode, DataTable oDataTable)
        {
            if (int.Parse(xtlTasks.Selection[0]["IS_DOCUMENTTASK"].ToString()) == 1)
                throw new System.Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_17150"), 2100087, true));
        }



        /// <summary>
        /// Loads a WBS handed in through oDsWBSMaster as a new, unsaved one. It takes the header
        /// texts, binds an empty-schema TASKS table from Get_Dummy_DataSet and copies each incoming
        /// task column by column. It then marks every row 'A' and switches to New mode, so Save
        /// goes through CreateWBS.
        /// </summary>
        private void DisplayNewMaster()
        {
            int iSlNo = 1;

            try
            {
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16485"));
                Cursor.Current = Cursors.WaitCursor;
                // The default oDsWBSMaster has no tables, so a normal show returns here and leaves
                // the form idle.
                if (oDsWBSMaster == null || oDsWBSMaster.Tables.Count != 2)
                    return;
                txtWBSCode.Text = oDsWBSMaster.Tables["HEADER"].Rows[0]["WBS_REF_NO"].ToString();
                txtWBSName.Text = oDsWBSMaster.Tables["HEADER"].Rows[0]["WBS_NAME"].ToString();

                Get_Dummy_DataSet();
                DataRow oNewRow;
                string sErr = string.Empty;
                string sNow = string.Empty;
                // One server date stamps every copied row, so all of them share the same
                // LAST_EDITED_ON.
                if (oWFTools.GetDate(ref sNow, ref sErr) != 1) throw new System.Exception(sErr);
                foreach (DataRow oRow in oDsWBSMaster.Tables["TASKS"].Rows)
                {

                    oNewRow = oDsTasks.Tables["TASKS"].NewRow();
                    foreach (DataColumn oColumn in oDsTasks.Tables["TASKS"].Columns)
                    {
                        switch (oColumn.ColumnName)
                        {
                            // Each copied task is tied to the current iWBS_ID; CreateWBS writes
                            // the real id later.
                            case "WBS_ID":
                                oNewRow[oColumn.ColumnName] = iWBS_ID;
                                break;
                            case "TASK_ID":
                            case "SLNO":
                            case "PARENT_ID":
                            case "TASK_NAME":
                            case "REMARKS":
                            case "PRIORITY":
                            case "IS_MILESTONE":
                            case "IS_CUST_SCH":
                            case "IS_DOCUMENTTASK":
                            case "IS_SUMMARY":
                            case "DOC_GENO_KEY":
                                oNewRow[oColumn.ColumnName] = oRow[oColumn.ColumnName];
                                break;
                            case "PART_GENO_KEY":
                                oNewRow[oColumn.ColumnName] = oRow[oColumn.ColumnName];
                                break;
                            case "GENO_KEY":
                                oNewRow[oColumn.ColumnName] = oRow[oColumn.ColumnName];
                                break;
                            case "GENEALOGY_STRING":
                                oNewRow[oColumn.ColumnName] = oRow[oColumn.ColumnName];
                                break;
                            case "DOC_GENEALOGY_STRING":
                                oNewRow[oColumn.ColumnName] = oRow[oColumn.ColumnName];
                                break;
                            case "PART_GENEALOGY_STRING":
                                oNewRow[oColumn.ColumnName] = oRow[oColumn.ColumnName];
                                break;
                            case "DOC_ORGIN_CODE":
                            case "APR_REQ_CODE":
                            case "TASK_CHAR_GROUP_ID":
                            case "CONTRIBUTION_TO_PROJECT":
                            case "TASK_LEVEL":
                                // These columns may be missing from the incoming table, and
                                // reading a missing column throws. The fallback stores 0 for int
                                // and decimal columns and DBNull for string and date columns; a
                                // column of any other type is left unset.
                                try
                                {
                                    oNewRow[oColumn.ColumnName] = oRow[oColumn.ColumnName];
                                }
                                catch
                                {
                                    if (oColumn.DataType == typeof(int) || oColumn.DataType == typeof(decimal))
                                    {
                                        oNewRow[oColumn.ColumnName] = 0;
                                    }
                                    else if (oColumn.DataType == typeof(string) || oColumn.DataType == typeof(DateTime))
                                    {
                                        oNewRow[oColumn.ColumnName] = DBNull.Value;
                                    }
                                }
                                break;
                            case "LAST_EDITED_BY":
                                oNewRow[oColumn.ColumnName] = oTools.LoginName;
                                break;
                            case "LAST_EDITED_ON":
                                oNewRow[oColumn.ColumnName] = sNow;
                                break;
                            // 'A' marks the row as not yet on the server, so CreateWBS inserts it
                            // with a fresh TASK_ID.
                            case "ROW_STATUS":
                                oNewRow[oColumn.ColumnName] = "A";
                                break;

                        }
                    }
                    oDsTasks.Tables["TASKS"].Rows.Add(oNewRow);
                    // AcceptChanges after each add leaves RowState Unchanged; the pending insert
                    // is tracked by ROW_STATUS, not by RowState.
                    oDsTasks.AcceptChanges();
                    iSlNo += 1;
                }


                // New mode enables Save and the tree moves for the copied tasks.
                ManageButtons(OperationRequested.New);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Exports the tree as shown to .xls or .xlsx, chosen by the extension of the name the user
        /// saves under, then opens the file through Document.DocVault.Shell. Any other extension
        /// returns without writing, and an empty tree does nothing.
        /// </summary>
        private void ExportToExcel()
        {
            int iTaskId;
            int iRowStatus;
            string rsErr = "";
            TreeListNode oNode;
            try
            {
                if (xtlTasks.Nodes.Count > 0)
                {
                    SaveFileDialog oSF = new SaveFileDialog();
                    oSF.RestoreDirectory = true;
                    oSF.OverwritePrompt = true;
                    oSF.Filter = "Excel files (*.xls) |*.xls |Excel files (*.xlsx) |*.xlsx";

                    if (oSF.ShowDialog() == DialogResult.OK)
                    {

                        if (oSF.FileName.Trim().Length > 0)
                        {
                            if (Path.GetExtension(oSF.FileName).ToUpper().Trim().Equals(".XLS"))
                            {
                                xtlTasks.ExportToXls(oSF.FileName);
                            }
                            else if (Path.GetExtension(oSF.FileName).ToUpper().Trim().Equals(".XLSX"))
                                xtlTasks.ExportToXlsx(oSF.FileName);
                            else
                                return;

                            if (File.Exists(oSF.FileName))
                            {
                                // The file is opened only if the export actually created it; a
                                // non-1 result from Shell is reported as an error.
                                if (Document.DocVault.Shell(oSF.FileName, ref rsErr) != 1) throw new Exception(rsErr);
                            }
                        }
                    }

                    return;
                }
                else
                    return;

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Swaps the SLNO of the single selected task with its previous sibling (UP) or next
        /// sibling (DOWN), writes both rows to WBS_DETAILS_MST, merges the change back and sorts
        /// again by SLNO. The work is done on a copy of oDsTasks, so a failed server write leaves
        /// the bound data unchanged. LoadTreeState in finally restores expansion and selection in
        /// every case.
        /// </summary>
        private void MoveTaskUpDown(string sOperMode)
        {
            int iSrcSlno, iTrgtSlno;
            string sErr = "";
            TreeListNode oSrcNode = null;
            TreeListNode oTarNode = null;
            DataRow oSrcRow = null;
            DataRow oTrgRow = null;
            DataSet oDs = null;
            try
            {
                SaveTreeState();
                oDs = oDsTasks.Copy();
                // Only one task can be moved at a time; a multiple selection does nothing.
                if (xtlTasks.Selection.Count > 1)
                    return;
                oSrcNode = xtlTasks.Selection[0];
                if (oSrcNode == null)
                    return;
                if (sOperMode == "UP")
                {
                    oTarNode = xtlTasks.Selection[0].PrevNode;
                }
                else
                {
                    oTarNode = xtlTasks.Selection[0].NextNode;
                }
                // The first task has no previous sibling and the last has no next one, so a move
                // past either end does nothing.
                if (oTarNode == null)
                    return;
                // Both tasks need an SLNO; without one there is nothing to swap.
                if (oSrcNode["SLNO"].ToString() == "" || oTarNode["SLNO"].ToString() == "")
                    return;


                oSrcRow = oDs.Tables["TASKS"].Rows.Find(oSrcNode["TASK_ID"]);
                oTrgRow = oDs.Tables["TASKS"].Rows.Find(oTarNode["TASK_ID"]);


                if (oSrcRow == null || oTrgRow == null)
                    return;

                iSrcSlno = Convert.ToInt32(oSrcNode["SLNO"].ToString());
                iTrgtSlno = Convert.ToInt32(oTarNode["SLNO"].ToString());

                // DisplayWBSDetails makes SLNO unique, so both values are cleared first: assigning
                // the target's number straight to the source would briefly duplicate it. For
                // example, source 4 and target 3: the source becomes null and the target -1, then
                // the source 3 and the target 4.
                oSrcRow["SLNO"] = System.DBNull.Value;
                oTrgRow["SLNO"] = -1;

                oSrcRow["SLNO"] = iTrgtSlno;
                oTrgRow["SLNO"] = iSrcSlno;
                oSrcRow["ROW_STATUS"] = "U";
                oTrgRow["ROW_STATUS"] = "U";

                DataTable oDtTask = oDsTasks.Tables["TASKS"].Clone();
                oDtTask.ImportRow(oSrcRow);
                oDtTask.ImportRow(oTrgRow);
                oDtTask.AcceptChanges();
                // Only the two changed rows are sent, keyed by TASK_ID, and the columns in
                // sExcludedColumns are left out.
                if (oWFTools.UpdateDataToServer(oDtTask, "WBS_DETAILS_MST",
                     new string[] { "TASK_ID" }, new string[] { "" }, new string[] { 
                     "System.Int32"}, oWBSPubTools.sExcludedColumns,ref sErr) != 1)
                {
                    throw new System.Exception(sErr);
                }
                // After a successful write the rows go back to 'O', so a later UpdateWBS does not
                // send them again.
                foreach (DataRow oDR in oDtTask.Rows)
                {
                    oSrcRow = oDs.Tables["TASKS"].Rows.Find(oDR["TASK_ID"]);
                    if (oSrcRow != null)
                    {
                        oSrcRow["ROW_STATUS"] = "O";
                        oSrcRow.AcceptChanges();
                    }
                }
                // Merge copies the swapped SLNOs into the bound table by TASK_ID, and the new sort
                // then moves the nodes.
                oDsTasks.Merge(oDs);
                oDsTasks.AcceptChanges();
                xtlTasks.ClearSorting();
                xtlTasks.Columns["SLNO"].SortOrder = SortOrder.Ascending;

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);

            }
            finally
            {
                LoadTreeState();
            }

        }

        /// <summary>
        /// Makes the selected tasks children of the sibling just above the first of them. The
        /// selected nodes are sorted by SLNO and checked to be on one level and adjacent. Then, on
        /// a copy of oDsTasks, the new parent is flagged as a summary, each moved task gets the new
        /// PARENT_ID and TASK_LEVEL + 1, and its sub-task rows get one level more. The changed rows
        /// go out in one UpdateDataToServer call and are merged back only on success.
        /// </summary>
        private void IndentTask()
        {
            int i = 0, j = 0;
            int[] iSlNo = null;
            string sErr = "";
            string sSysdate = string.Empty;
            TreeListNode oSrcNode = null;
            TreeListNode oNextSrcNode = null;
            TreeListNode oCandidateNode = null;
            TreeListNode oPrevNode;
            TreeListNode[] oTreeNodes = null;
            DataRow oSrcRow = null, oTrgRow, oCandidateRow;
            DataSet oDs = null;
            DataTable oDSubDetails = null;
            try
            {
                // The server date is fetched first, so a failure here stops the indent before
                // anything is changed.
                if (oWFTools.GetDate(ref sSysdate, ref sErr) != 1) throw new System.Exception(sErr);
                if (xtlTasks.Selection.Count == 0)
                    return;
                iSlNo = new int[xtlTasks.Selection.Count];
                oTreeNodes = new TreeListNode[xtlTasks.Selection.Count];
                oDs = oDsTasks.Copy();


                foreach (TreeListNode oNode in xtlTasks.Selection)
                {
                    iSlNo[i] = Convert.ToInt32(oNode["SLNO"]);
                    oTreeNodes[i] = oNode;
                    i++;
                }


                // Sorting the SLNO array sorts the nodes along with it, so oTreeNodes follows the
                // on-screen order whatever order the user selected in.
                System.Array.Sort(iSlNo, oTreeNodes);
                // For example, with siblings at SLNO 3, 4 and 5 and a selection of 4 and 5, the
                // candidate is task 3 and both become its children. When the first selected node
                // is the first sibling, there is no previous node and nothing happens.
                oCandidateNode = oTreeNodes[0].PrevNode;
                if (oCandidateNode == null)
                    return;
                // A document task cannot become a parent, the same rule that ShowAddSubTask
                // enforces.
                if (oCandidateNode["IS_DOCUMENTTASK"].ToString() != "" &&
                    Convert.ToInt32(oCandidateNode["IS_DOCUMENTTASK"]) == 1)
                    throw new System.Exception(oTools.GetMessage("Proposed parent task is a document task, process terminated", 2100088,
                        true));
                for (i = 0; i < iSlNo.Length; i++)
                {
                    oNextSrcNode = null;
                    oPrevNode = null;
                    oSrcNode = oTreeNodes[i];
                    oPrevNode = oSrcNode.NextNode;
                    if (i + 1 < iSlNo.Length)
                        oNextSrcNode = oTreeNodes[i + 1];
                    // Tasks on different levels cannot be indented together; the whole action
                    // stops with a message.
                    if (oNextSrcNode != null && oSrcNode.Level != oNextSrcNode.Level)
                        throw new System.Exception(oTools.GetMessage("Select tasks of the same level only!, process terminated", 2100091, true));

                    // Adjacency check: when a later selected node exists, this node's NextNode
                    // must be selected and must be that node. Selecting 4 and 6 without 5 is
                    // rejected.
                    if (oPrevNode != null && oNextSrcNode != null)
                    {
                        if (xtlTasks.Selection.Contains(oPrevNode))
                        {
                            if (Convert.ToInt32(oNextSrcNode["TASK_ID"])
                                     != Convert.ToInt32(oPrevNode["TASK_ID"]))
                                throw new System.Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_17151"), 2100092, true));
                        }
                        else
                        {
                            throw new System.Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_17151"), 2100092, true));
                        }
                    }
                    // GetAllSubTasks adds to oDSubDetails on each pass; those rows are used below
                    // to adjust sub-task levels.
                    oWFTools.GetAllSubTasks(oSrcNode, ref oDSubDetails);


                }

                DataTable oDtTask = oDsTasks.Tables["TASKS"].Clone();
                oCandidateRow = oDs.Tables["TASKS"].Rows.Find(oCandidateNode["TASK_ID"]);
                if (oCandidateRow != null)
                {
                    // The new parent now has children, so it is marked as a summary and sent along
                    // with the moved rows.
                    oCandidateRow["IS_SUMMARY"] = 1;
                    oCandidateRow["ROW_STATUS"] = "U";
                    oCandidateRow.AcceptChanges();
                    oDtTask.ImportRow(oCandidateRow);

                }
                for (i = 0; i < iSlNo.Length; i++)
                {
                    oSrcRow = oDs.Tables["TASKS"].Rows.Find(oTreeNodes[i]["TASK_ID"]);
                    if (oSrcRow != null)
                    {
                        oSrcRow["PARENT_ID"] = Convert.ToInt32(oCandidateNode["TASK_ID"]);
                        // TASK_LEVEL is stored per row and does not follow from PARENT_ID, so it
                        // is raised here explicitly; a level-1 task becomes level 2.
                        oSrcRow["TASK_LEVEL"] = Convert.ToInt32(oSrcRow["TASK_LEVEL"]) + 1;

                        oSrcRow["LAST_EDITED_BY"] = oTools.LoginName;
                        oSrcRow["LAST_EDITED_ON"] = sSysdate;

                        oSrcRow["ROW_STATUS"] = "U";
                        oSrcRow.AcceptChanges();

                        oDtTask.ImportRow(oSrcRow);

                        // Rows of oDSubDetails matching the moved task's id are found in the copy
                        // by TASK_ID and raised one level as well; a lookup that fails skips only
                        // that row.
                        foreach (DataRow oSubNode in oDSubDetails.Select("TASK_ID=" + oSrcRow["TASK_ID"].ToString()))
                        {
                            try
                            {
                                oTrgRow = oDs.Tables["TASKS"].Rows.Find(oSubNode["TASK_ID"]);
                                if (oTrgRow != null)
                                {
                                    oTrgRow["TASK_LEVEL"] = Convert.ToInt32(oTrgRow["TASK_LEVEL"]) +
                                                                             1;
                                    oTrgRow["ROW_STATUS"] = "U";
                                    oTrgRow.AcceptChanges();
                                    oDtTask.ImportRow(oTrgRow);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                oDs.AcceptChanges();
                oDtTask.AcceptChanges();
                if (oWFTools.UpdateDataToServer(oDtTask, "WBS_DETAILS_MST", new string[] { "TASK_ID" },
                                                new string[] { "" },
                                                new string[] { "System.Int32" }, oWBSPubTools.sExcludedColumns, ref sErr) != 1)
                {
                    throw new System.Exception(sErr);
                }

                // Rows go back to 'O' only after the write succeeded, so a failed indent leaves no
                // pending status behind.
                foreach (DataRow oDR in oDtTask.Rows)
                {
                    oSrcRow = oDs.Tables["TASKS"].Rows.Find(oDR["TASK_ID"]);
                    if (oSrcRow != null)
                    {
                        oSrcRow["ROW_STATUS"] = "O";
                        oSrcRow.AcceptChanges();
                    }
                }
                // The copy is merged in only here, so an exception above leaves oDsTasks as it
                // was.
                oDsTasks.Merge(oDs);
                oDsTasks.AcceptChanges();



            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);

            }



        }

        /// <summary>
        /// Moves the selected tasks, which must be on one level and adjacent, up one level so they
        /// become siblings of their current parent. The new PARENT_ID is the parent's own PARENT_ID
        /// and the new TASK_LEVEL is the parent's level. Sub-task levels drop by one, never below
        /// 0, and the old parent loses its summary flag when it has no children left. The work is
        /// done on a copy of oDsTasks and merged back after the server write.
        /// </summary>
        private void OutdentTask()
        {
            int i = 0, j = 0, iTrgParent = 0, iParentLevel;
            int[] iSlNo = null;
            string sErr = "";
            string sSysdate = string.Empty;
            TreeListNode oSrcNode = null;
            TreeListNode oPrevNode;
            TreeListNode[] oTreeNodes = null;
            TreeListNode oNextSrcNode = null;
            TreeListNode oCandidateNode = null;
            DataRow oSrcRow = null, oTrgRow = null, oCandidateRow;
            DataRow[] dr = null;
            DataSet oDs = null;
            DataTable oDSubDetails = null;
            try
            {
                if (oWFTools.GetDate(ref sSysdate, ref sErr) != 1) throw new System.Exception(sErr);
                if (xtlTasks.Selection.Count == 0)
                    return;
                iSlNo = new int[xtlTasks.Selection.Count];
                oTreeNodes = new TreeListNode[xtlTasks.Selection.Count];
                oDs = oDsTasks.Copy();


                foreach (TreeListNode oNode in xtlTasks.Selection)
                {
                    iSlNo[i] = Convert.ToInt32(oNode["SLNO"]);
                    oTreeNodes[i] = oNode;
                    i += 1;
                }

                System.Array.Sort(iSlNo, oTreeNodes);
                // oSrcNode holds the parent of the first selected task here; the loop below reuses
                // it for the current node.
                oSrcNode = oTreeNodes[0].ParentNode;

                // For example, task 20 under 10 under 5, with 10 at level 1: the target parent is
                // 5 and the new level is 1. If the parent is itself top-level (PARENT_ID empty),
                // or there is no parent, both values are 0 and the tasks become top-level with a
                // null PARENT_ID.
                iTrgParent = oSrcNode != null && oSrcNode["PARENT_ID"].ToString() != ""
                                 ? Convert.ToInt32(oSrcNode["PARENT_ID"])
                                 : 0;
                iParentLevel = oSrcNode != null && oSrcNode["PARENT_ID"].ToString() != ""
                                   ? Convert.ToInt32(oSrcNode["TASK_LEVEL"])
                                   : 0;

                for (i = 0; i < iSlNo.Length; i++)
                {
                    oNextSrcNode = null;
                    oPrevNode = null;
                    oSrcNode = oTreeNodes[i];
                    oPrevNode = oSrcNode.NextNode;
                    if (i + 1 < iSlNo.Length)
                        oNextSrcNode = oTreeNodes[i + 1];
                    // The same level and adjacency rules as in IndentTask apply here.
                    if (oNextSrcNode != null && oSrcNode.Level != oNextSrcNode.Level)
                        throw new System.Exception(oTools.GetMessage("Select tasks of the same level only!, process terminated", 2100091, true));

                    if (oPrevNode != null && oNextSrcNode != null)
                    {
                        if (xtlTasks.Selection.Contains(oPrevNode))
                        {
                            if (Convert.ToInt32(oNextSrcNode["TASK_ID"])
                                     != Convert.ToInt32(oPrevNode["TASK_ID"]))
                                throw new System.Exception(oTools.GetMessage("Select adjacent tasks only!, process terminated", 2100092, true));
                        }
                        else
                        {
                            throw new System.Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_17151"), 2100092, true));
                        }
                    }
                    oWFTools.GetAllSubTasks(oSrcNode, ref oDSubDetails);
                }

                int iLastValidParent = 0;
                DataTable oDtTask = oDs.Tables["TASKS"].Clone();
                for (i = 0; i < iSlNo.Length; i++)
                {
                    oSrcRow = oDs.Tables["TASKS"].Rows.Find(oTreeNodes[i]["TASK_ID"]);
                    if (oSrcRow != null)
                    {
                        // Keeps the old parent before it is overwritten. After the loop it holds
                        // the old parent of the last task processed, and that parent is the one
                        // checked for remaining children.
                        iLastValidParent = (oSrcRow["PARENT_ID"].ToString() != "" && Convert.ToInt32(oSrcRow["PARENT_ID"]) > 0) ? Convert.ToInt32(oSrcRow["PARENT_ID"]) : 0;
                        oSrcRow["PARENT_ID"] = (iTrgParent > 0) ? (object)iTrgParent : System.DBNull.Value;
                        // A task moved to the top gets level 0; otherwise it takes the parent's
                        // level, as in the example above.
                        oSrcRow["TASK_LEVEL"] = (iTrgParent > 0) ? iParentLevel : 0;

                        oSrcRow["LAST_EDITED_BY"] = oTools.LoginName;
                        oSrcRow["LAST_EDITED_ON"] = sSysdate;

                        oSrcRow["ROW_STATUS"] = "U";
                        oSrcRow.AcceptChanges();
                        oDtTask.ImportRow(oSrcRow);

                        foreach (DataRow oDr in oDSubDetails.Select("TASK_ID=" + oSrcRow["TASK_ID"].ToString()))
                        {
                            try
                            {
                                oTrgRow = oDs.Tables["TASKS"].Rows.Find(oDr["TASK_ID"]);
                                if (oTrgRow != null)
                                {
                                    // Sub-task levels drop by one and never go below 0.
                                    oTrgRow["TASK_LEVEL"] = (Convert.ToInt32(oTrgRow["TASK_LEVEL"]) > 0)
                                                                           ? Convert.ToInt32(oTrgRow["TASK_LEVEL"]) - 1 : 0;
                                    oTrgRow["ROW_STATUS"] = "U";
                                    oTrgRow.AcceptChanges();
                                    oDtTask.ImportRow(oTrgRow);
                                }
                            }
                            catch
                            {
                            }
                        }



                    }
                }
                oDs.AcceptChanges();
                oDtTask.AcceptChanges();
                // Checked after all moves, so a parent that still has other children keeps
                // IS_SUMMARY. A parent left with no children gets 0 and is written as well.
                if (iLastValidParent > 0)
                {
                    oCandidateRow = oDs.Tables["TASKS"].Rows.Find(iLastValidParent);
                    // The Select runs on the copy after the moves, so tasks moved away no longer
                    // count as children.
                    dr = oDs.Tables["TASKS"].Select("PARENT_ID=" + iLastValidParent);
                    if (oCandidateRow != null && dr.Length == 0)
                    {
                        oCandidateRow["IS_SUMMARY"] = 0;
                        oCandidateRow["ROW_STATUS"] = "U";
                        oCandidateRow.AcceptChanges();
                        oDtTask.ImportRow(oCandidateRow);
                    }
                }
                oDs.AcceptChanges();
                oDtTask.AcceptChanges();
                if (oWFTools.UpdateDataToServer(oDtTask, "WBS_DETAILS_MST", new string[] { "TASK_ID" },
                                                new string[] { "" }, new string[] {
                                                "System.Int32"}, oWBSPubTools.sExcludedColumns, ref sErr) != 1)
                {
                    throw new System.Exception(sErr);
                }
                foreach (DataRow oDR in oDtTask.Rows)
                {
                    oSrcRow = oDs.Tables["TASKS"].Rows.Find(oDR["TASK_ID"]);
                    if (oSrcRow != null)
                    {
                        oSrcRow["ROW_STATUS"] = "O";
                        oSrcRow.AcceptChanges();
                    }
                }
                oDsTasks.Merge(oDs);
                oDsTasks.AcceptChanges();


            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);

            }



        }

        /// <summary>
        /// Opens the details dialog in Add mode for a top-level task; the dialog works on oDsTasks
        /// directly. Tree state is saved before and restored in finally, so expansion and selection
        /// survive whatever the dialog changes. The movement buttons are turned on once any task
        /// exists.
        /// </summary>
        private void ShowTaskDetails_ADD()
        {
            try
            {
                SaveTreeState();
                frmWBSMasterTaskDetails oTManPhaseAdd;
                oTManPhaseAdd = new frmWBSMasterTaskDetails(ref oTools, ref oDsTasks, iWBS_ID);
                oTManPhaseAdd.eOperationMode = frmWBSMasterTaskDetails.OperationMode.Add;
                oTManPhaseAdd.iTasklevel = 0;
                oTManPhaseAdd.ShowDialog();
                if (oDsTasks.Tables["TASKS"].Rows.Count > 0)
                {
                    tsbIndent.Enabled = true;
                    tsbOutdent.Enabled = true;
                    tsbUp.Enabled = true;
                    tsbDown.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            finally
            {
                LoadTreeState();
            }
        }

        /// <summary>
        /// Returns 1 when the name and order type are filled. Otherwise it shows a message, puts
        /// focus on the first empty box and returns -1. The name is checked before the order type,
        /// so only one message appears at a time.
        /// </summary>
        private int CheckMandatoryFields()
        {

            try
            {
                if (txtWBSName.Text.Trim() == "")
                {
                    txtWBSName.Select();
                    throw new System.Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_17152"), 2100093, true));
                }
                if (txtOrderType.Text.Trim() == "")
                {
                    txtOrderType.Select();
                    throw new System.Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_942"), 2100094, true));
                }
                return 1;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return -1;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Saves a new WBS. It reserves one id for the header and inserts WBS_HEADER_MST with that
        /// id, which also becomes the reference number. If tasks exist, those the server lacks are
        /// marked 'A', given fresh ids with their children rewired, and inserted through
        /// SqlTools.MakeSql. Both paths end by reloading with DisplayWBSDetails, switching to Save
        /// mode and recording the id in the recent list.
        /// </summary>
        private void CreateWBS()
        {
            
            int iRet = -1;
            int iObjIdStart = 0, iRowsAffected = 0;
            int iPotObjCount = 1; // Is always 1 'cos just creating the headrt details.
            string sErr = "";
            string[] sKeys = null;
            string[] sKeyFields = null;
            string[] sKeyDefaults = null;
            string[] sDatatype = null;
            string[] sExclude = null;
            string[] sPk = null;
            DataRow[] dr = null;
            string sTaskIds = string.Empty;
            DataSet oDsCheck = new DataSet();
            DataRow[] drCheck = null;

            try
            {
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16939"));
                Cursor.Current = Cursors.WaitCursor;
                if (CheckMandatoryFields() != 1) return;

                // iWBS_ID receives the reserved header id here, before anything is inserted.
                iRet = oWBSPubTools.Get_NextWBSObject_ID(ref iWBS_ID, iPotObjCount, ref sErr);

                if (iRet != 1) throw new System.Exception(sErr);

                // The reference number shown and stored is the new numeric id.
                txtWBSCode.Text = iWBS_ID.ToString();

                sKeys = new string[1];
                sPk = new string[1];
                string sSysDate = string.Empty;
                if (oWFTools.GetDate(ref sSysDate, ref sErr) != 1) throw new System.Exception(sErr);

                // Text values pass through oTools.CompileSQL and are written as N'' literals.
                // ORDER_TYPE_ID comes from txtOrderType.Tag, which the order type search sets.
                sKeys[0] = "INSERT INTO WBS_HEADER_MST( WBS_ID,ORDER_TYPE_ID,WBS_REF_NO,WBS_NAME,SRV_ID,LAST_EDITED_BY,LAST_EDITED_ON) values(" +
                           iWBS_ID + "," + Convert.ToInt32(txtOrderType.Tag) + ", N'" + oTools.CompileSQL(txtWBSCode.Text) + "', N'" + oTools.CompileSQL(txtWBSName.Text) + "'," + oTools.ServerID + ", N'" +
                           oTools.CompileSQL(oTools.LoginName) + "', N'" + sSysDate + "')";
                
                iRet = oTools.ExecuteSQL(oTools.Native, sKeys, ref sPk, ref sErr);
                if (iRet != 1)
                {
                    throw new System.Exception(sErr);
                }
                // With no tasks, the header insert is the whole save.
                if (oDsTasks == null || oDsTasks.Tables.Count == 0 || oDsTasks.Tables["TASKS"].Rows.Count == 0)
                {
                    DisplayWBSDetails();
                    ManageButtons(OperationRequested.Save);
                    SaveAndUpdate_RecentList(iWBS_ID);
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4458"), 2100096, false), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }

                iPotObjCount = 0;
                // The tree is unbound while TASK_IDs are rewritten below; DisplayWBSDetails binds
                // it again.
                xtlTasks.DataSource = null;
                if (oDsTasks != null && oDsTasks.Tables.Count > 0 && oDsTasks.Tables["TASKS"].Rows.Count > 0)
                {
                    sKeys = new string[1];
                    // Builds a comma list of every TASK_ID, for example 7,8,9, to ask the server
                    // which of them already exist.
                    for (int iRow = 0; iRow < oDsTasks.Tables["TASKS"].Rows.Count; iRow++)
                    {
                        if (sTaskIds.Length == 0)
                            sTaskIds = oDsTasks.Tables["TASKS"].Rows[iRow]["TASK_ID"].ToString();
                        else
                            sTaskIds = sTaskIds + "," + oDsTasks.Tables["TASKS"].Rows[iRow]["TASK_ID"].ToString();
                    }

                    if (sTaskIds.Length > 0)
                    {
                        sKeys[0] = "*, SELECT TASK_ID FROM WBS_DETAILS_MST WHERE TASK_ID IN (" + sTaskIds + ")";
                        iRet = oTools.GetData(oTools.Native, sKeys, ref oDsCheck, ref sErr);
                        if (iRet <= 0 && sErr.Length > 0) throw new System.Exception(sErr);
                        if (oDsCheck != null && oDsCheck.Tables.Count > 0)
                        {
                            for (int iRow = 0; iRow < oDsTasks.Tables["TASKS"].Rows.Count; iRow++)
                            {
                                // Any row whose TASK_ID the server does not have is marked 'A' for
                                // insert, whatever its status was before.
                                if (oDsCheck.Tables[0].Select("TASK_ID =" + Convert.ToInt32(oDsTasks.Tables["TASKS"].Rows[iRow]["TASK_ID"].ToString())).Length == 0)
                                    oDsTasks.Tables["TASKS"].Rows[iRow]["ROW_STATUS"] = "A";
                            }
                        }
                    }
                }

                // 'A' rows include both those just marked and those DisplayNewMaster or PasteTask
                // marked earlier.
                dr = oDsTasks.Tables["TASKS"].Select("ROW_STATUS='A'");

                iPotObjCount += dr.Length;
                // With nothing to insert, the method returns without reloading; the header stays
                // saved and the mode is unchanged.
                if (iPotObjCount == 0)
                    return;
                sKeys = new string[iPotObjCount];
                sPk = new string[iPotObjCount];

                // Reserves a block of ids, one per row to insert, starting at iObjIdStart.
                iRet = oWBSPubTools.Get_NextWBSObject_ID(ref iObjIdStart, iPotObjCount, ref sErr);

                if (iRet != 1)
                {
                    throw new System.Exception(sErr);
                }

                // Children are re-pointed before the parent's id changes, because the Select needs
                // the old id. For example, with iObjIdStart 100, row 7 and its child 8: the
                // child's PARENT_ID becomes 100 and row 7 becomes 100; if row 8 is also 'A', it
                // becomes 101 and its own children follow it.
                foreach (DataRow oRow in dr)
                {
                    drCheck = oDsTasks.Tables["TASKS"].Select("PARENT_ID=" + oRow["TASK_ID"].ToString());
                    foreach (DataRow oNewRow in drCheck)
                    {
                        oNewRow["PARENT_ID"] = iObjIdStart;
                        oNewRow.AcceptChanges();
                    }

                    oRow["TASK_ID"] = iObjIdStart;
                    oRow["WBS_ID"] = iWBS_ID;
                    iObjIdStart += 1;
                }

                sKeyFields = new string[] { "TASK_ID" };
                sKeyDefaults = new string[] { "" };
                sDatatype = new string[] { "System.Int32" };
                // Genealogy strings come from joins and are not WBS_DETAILS_MST columns, so they
                // are left out of the generated statements.
                sExclude = new string[] { "GENEALOGY_STRING", "DOC_GENEALOGY_STRING", 
                                          "PART_GENEALOGY_STRING" };
                iRet = SqlTools.MakeSql(oDsTasks.Tables["TASKS"], "WBS_DETAILS_MST", ref sKeys, ref iRowsAffected, sKeyFields, sDatatype, sKeyDefaults, sExclude, ref sErr);
                if (iRet != 1)
                {
                    throw new System.Exception(sErr);
                }
                
                // All generated statements run in one ExecuteSQL call; a non-1 result ends the
                // save with the server message.
                iRet = oTools.ExecuteSQL(oTools.Native, sKeys, ref sPk, ref sErr);
                if (iRet != 1)
                {
                    throw new System.Exception(sErr);
                }

                DisplayWBSDetails();
                ManageButtons(OperationRequested.Save);
                SaveAndUpdate_RecentList(iWBS_ID);
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4460"), 2100096, false), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                IsExpoertSuccess = true;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

            }
            finally
            {
                oDsCheck = null ;
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Saves changes to an existing WBS in one ExecuteSQL batch: the header UPDATE first, then
        /// the statements SqlTools.MakeSql builds from TASKS once 'A' rows have fresh ids. Save
        /// calls it with true, which also switches to Save mode and confirms. PasteTask calls it
        /// with false, so the paste is stored without a mode change.
        /// </summary>
        private void UpdateWBS(bool IsCalledbySaveButton)
        {

            int i = 0, iLast = 0, iNewTasks = 0, iNextID = 0;
            string[] sKeys = null;
            string[] sKeyFields = null;
            string[] sPk = null;
            string[] sDatatype = null;
            string[] sResult = null;
            string sErr = "";
            DataRow[] dr = null;
            DataRow[] dr1 = null;
            try
            {
                // Nothing can be saved before the header exists.
                if (iWBS_ID == 0)
                    return;
                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg(WMsg.MsgManager.GetMessage("M_17142"));

                if (CheckMandatoryFields() != 1)
                    return;

                string sSysDate = string.Empty;
                if (oWFTools.GetDate(ref sSysDate, ref sErr) != 1) throw new System.Exception(sErr);

                i = 1;
                xtlTasks.DataSource = null;

                // Rows changed since the last save
                dr = oDsTasks.Tables["TASKS"].Select("ROW_STATUS <> 'O'");
                i += dr.Length;
                // The array holds the header statement plus one slot per changed row; 3 changed
                // rows give 4 slots.
                sKeys = new string[i];
                sKeys[iLast] = "UPDATE WBS_HEADER_MST SET ORDER_TYPE_ID=" + Convert.ToInt32(txtOrderType.Tag) + ", WBS_NAME = N'" + oTools.CompileSQL(txtWBSName.Text) + "'" +
                               ", LAST_EDITED_BY = N'" + oTools.CompileSQL(oTools.LoginName) +
                               "', LAST_EDITED_ON = N'" + sSysDate + "' WHERE  WBS_ID=" + iWBS_ID;

                // iLast, now 1, is passed by reference to MakeSql, with slot 0 already taken by
                // the header statement.
                iLast += 1;

                // Newly added rows get new ids, their children follow them
                dr = oDsTasks.Tables["TASKS"].Select("ROW_STATUS='A'");
                iNewTasks = dr.Length;
                // Called even when there are no new rows, with a count of 0; a result of 0 or less
                // stops the save.
                if (oWBSPubTools.Get_NextWBSObject_ID(ref iNextID, iNewTasks, ref sErr) <= 0)
                {
                    throw new System.Exception(sErr);
                }

                // Same re-keying as in CreateWBS: children are re-pointed before the parent's
                // TASK_ID changes, so the PARENT_ID lookup still finds them.
                foreach (DataRow oRow in dr)
                {
                    dr1 = oDsTasks.Tables["TASKS"].Select("PARENT_ID=" + oRow["TASK_ID"].ToString());
                    foreach (DataRow oNewRow in dr1)
                    {
                        oNewRow["PARENT_ID"] = iNextID;
                        oNewRow.AcceptChanges();
                    }

                    oRow["TASK_ID"] = iNextID;
                    iNextID++;
                }
                sKeyFields = new string[] { "TASK_ID" };
                sPk = new string[] { "" };
                sDatatype = new string[] { "System.Int32" };

                if (SqlTools.MakeSql(oDsTasks.Tables["TASKS"], "WBS_DETAILS_MST", ref sKeys, ref iLast, sKeyFields, 
                    sDatatype, sPk, oWBSPubTools.sExcludedColumns, ref sErr) == -1)
                {
                    throw new System.Exception(sErr);
                }

                // On failure the tree is bound again before throwing, since it was unbound above
                // and would otherwise stay empty.
                if (oTools.ExecuteSQL(oTools.Native, sKeys, ref sResult, ref sErr) == -1)
                {
                    xtlTasks.KeyFieldName = "TASK_Id";
                    xtlTasks.ParentFieldName = "PARENT_Id";
                    xtlTasks.DataSource = oDsTasks.Tables["TASKS"].DefaultView;
                    throw new System.Exception(sErr);
                }

                // Success reloads from the server, which also resets every ROW_STATUS to 'O'.
                DisplayWBSDetails();
                if (IsCalledbySaveButton)
                {
                    ManageButtons(OperationRequested.Save);
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4469"), 2100099, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Loads the WBS with id iWBS_ID into oDsTasks and binds the tree. Two queries run
        /// together: the header joined to its order type, and the tasks joined to lookup and
        /// genealogy tables, with ROW_STATUS fixed to 'O'. The tables are renamed HEADER and TASKS,
        /// TASK_ID becomes the primary key so Rows.Find works, and the tree sorts by SLNO.
        /// </summary>
        private void DisplayWBSDetails()
        {
            string rsErr = "";
            int iRet = -1;
            string[] sKeys = new string[2];
            try
            {
                if (iWBS_ID <= 0)
                    return;
                sKeys[0] = "*, SELECT WBS_HEADER_MST.WBS_ID, WBS_HEADER_MST.WBS_REF_NO, WBS_HEADER_MST.ORDER_TYPE_ID, WBS_HEADER_MST.WBS_NAME, WBS_HEADER_MST.SRV_ID, WBS_HEADER_MST.LAST_EDITED_BY, WBS_HEADER_MST.LAST_EDITED_ON, ORDER_TYPE_MSTR.ORDER_TYPE_DESC " +
                            " FROM WBS_HEADER_MST LEFT OUTER JOIN ORDER_TYPE_MSTR ON " +
                            " WBS_HEADER_MST.ORDER_TYPE_ID = ORDER_TYPE_MSTR.ORDER_TYPE_ID " +
                            " WHERE WBS_ID = " + iWBS_ID + "";
                // ORIGIN_NAME is the bracketed name from the table that DOC_ORGIN_CODE selects: 0
                // customer, 1 vendor, 2 other unit, 3 discipline, and an empty string for anything
                // else.
                sKeys[1] = "*, SELECT WD.TASK_ID, WD.WBS_ID, WD.SLNO, WD.PARENT_ID, WD.TASK_NAME,WD.WF_TEAM_ID,WTM.WF_TEAM_NAME,WD.PRIORITY, WD.IS_MILESTONE, WD.IS_CUST_SCH, WD.IS_DOCUMENTTASK, WD.IS_SUMMARY," +
                           "WD.DOC_ORGIN_CODE, WD.APR_REQ_CODE, WD.TASK_CODE, WD.PART_GENO_KEY, WD.TASK_CHAR_GROUP_ID, WD.REMARKS," +
                           "WD.DOC_GENO_KEY, WD.TASK_LEVEL,WD.CHECKLIST_ID,CHM.DESCR AS CHECK_LIST_DESC,WD.CUST_WEIGHTAGE, WD.CONTRIBUTION_TO_PROJECT," +
                           "WD.LAST_EDITED_BY, WD.LAST_EDITED_ON,APR_REQ_DESC, DOC_ORG_MSTR.DESCR AS DOC_ORG_DESC," +
                           "WD.GENO_KEY, GL.GENEALOGY_STRING, GL1.GENEALOGY_STRING AS DOC_GENEALOGY_STRING, " +
                            "GL2.GENEALOGY_STRING AS PART_GENEALOGY_STRING, 'O' AS ROW_STATUS,WD.ORGIN_NAME_CODE " +
                           ", " +
                               " CASE DOC_ORGIN_CODE WHEN 0 THEN '('   + C.NAME   +  ')' " +
                               " WHEN 3 THEN   '(' +   D.DISPLN_NAME  +  ')'" +
                               " WHEN 2 THEN '('  + O.OTHER_UNIT_NAME  +  ')' " +
                               " WHEN 1 THEN '('   + V.VENDOR_NAME  +  ')'   " +
                               " ELSE '' END ORIGIN_NAME  FROM WBS_DETAILS_MST WD LEFT OUTER JOIN   DOC_APR_REQ_CODES_MSTR  " +
                            " ON DOC_APR_REQ_CODES_MSTR.APR_REQ_CODE = WD.APR_REQ_CODE " +
                            " LEFT OUTER JOIN  DOC_ORG_MSTR ON   DOC_ORG_MSTR.ID = WD.DOC_ORGIN_CODE " +
                            " LEFT OUTER JOIN WF_TEAM_MST WTM ON WD.WF_TEAM_ID= WTM.WF_TEAM_ID " +
                            " LEFT OUTER JOIN GENEALOGY GL ON   " +
                            " WD.GENO_KEY = GL.GENO_KEY LEFT OUTER JOIN GENEALOGY GL1 ON   " +
                            " WD.DOC_GENO_KEY = GL1.GENO_KEY    LEFT OUTER JOIN GENEALOGY GL2 ON  " +
                            " WD.PART_GENO_KEY = GL2.GENO_KEY   " +
                            " LEFT OUTER JOIN  DOC_ORG_MSTR DO ON DO.ID = WD.DOC_ORGIN_CODE " +
                            " LEFT JOIN CUSTOMER_MSTR C ON C.CUSTOMER_CODE = WD.ORGIN_NAME_CODE " +
                            " LEFT JOIN DISCIPLINE_MSTR D ON D.DISPLN_CODE = WD.ORGIN_NAME_CODE " +
                            " LEFT JOIN VENDOR_HDR_MST V ON V.VENDOR_CODE = WD.ORGIN_NAME_CODE " +
                            " LEFT JOIN OTHUNIT_HDR_MSTR O ON O.OTHER_UNIT_CODE = WD.ORGIN_NAME_CODE " +
                            "LEFT OUTER JOIN  CHKL_TRN_HDR CHM ON WD.CHECKLIST_ID=CHM.CHKL_TRN_ID " +
                           " WHERE WBS_ID = " + iWBS_ID + "";

                // Rows arrive in SLNO order, which is also the tree's sort.
                sKeys[1] += " ORDER BY SLNO";
                iRet = oTools.GetData(oTools.Native, sKeys, ref oDsTasks, ref rsErr);
                if (iRet <= 0) throw new System.Exception(rsErr);
                oDsTasks.Tables[0].TableName = "HEADER";
                oDsTasks.Tables[1].TableName = "TASKS";
                oDsTasks.Tables["TASKS"].PrimaryKey = new DataColumn[] { oDsTasks.Tables["TASKS"].Columns["TASK_ID"] };
                // Setting Unique throws if loaded SLNOs already repeat. That is swallowed, and the
                // column then stays non-unique.
                try
                {
                    oDsTasks.Tables["TASKS"].Columns["SLNO"].Unique = true;
                }
                catch
                {
                }
                if (oDsTasks.Tables["TASKS"].Rows.Count > 0)
                {
                    tsbIndent.Enabled = true;
                    tsbOutdent.Enabled = true;
                    tsbUp.Enabled = true;
                    tsbDown.Enabled = true;
                }
                // Header row 0 is read without a check. The Tag keeps the order type id that the
                // saves use.
                txtWBSCode.Text = oDsTasks.Tables["HEADER"].Rows[0]["WBS_REF_NO"].ToString();
                txtWBSName.Text = oDsTasks.Tables["HEADER"].Rows[0]["WBS_NAME"].ToString();
                txtOrderType.Tag = oDsTasks.Tables["HEADER"].Rows[0]["ORDER_TYPE_ID"].ToString();
                txtOrderType.Text = oDsTasks.Tables["HEADER"].Rows[0]["ORDER_TYPE_DESC"].ToString();

                // The tree builds parent and child links from these key and parent fields, then
                // sorts siblings by SLNO.
                xtlTasks.KeyFieldName = "TASK_Id";
                xtlTasks.ParentFieldName = "PARENT_Id";
                xtlTasks.DataSource = oDsTasks.Tables["TASKS"].DefaultView;
                xtlTasks.ClearSorting();
                xtlTasks.Columns["SLNO"].SortOrder = SortOrder.Ascending;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            finally
            {
            }

        }

        /// <summary>
        /// Prepares oDsTasks with the HEADER and TASKS schema for a WBS that is not saved yet. The
        /// header query's WHERE 1=2 returns columns but no rows; the task query filters by the
        /// current iWBS_ID. Rows marked 'D' are hidden from the bound view.
        /// </summary>
        private void Get_Dummy_DataSet()
        {
            string rsErr = "";
            int iRet = -1;
            string[] sKeys = new string[2];
            try
            {
                sKeys[0] = "*, SELECT WBS_HEADER_MST.WBS_ID, WBS_HEADER_MST.WBS_REF_NO, WBS_HEADER_MST.ORDER_TYPE_ID, WBS_HEADER_MST.WBS_NAME, WBS_HEADER_MST.SRV_ID, WBS_HEADER_MST.LAST_EDITED_BY, WBS_HEADER_MST.LAST_EDITED_ON, ORDER_TYPE_MSTR.ORDER_TYPE_DESC " +
                            " FROM WBS_HEADER_MST LEFT OUTER JOIN ORDER_TYPE_MSTR ON " +
                            " WBS_HEADER_MST.ORDER_TYPE_ID = ORDER_TYPE_MSTR.ORDER_TYPE_ID " +
                            " WHERE 1=2";
                sKeys[1] = "*, SELECT  TASK_ID, WBS_ID, SLNO, PARENT_ID, TASK_NAME,  PRIORITY, IS_MILESTONE, IS_CUST_SCH, IS_DOCUMENTTASK," +
                " IS_SUMMARY, DOC_ORGIN_CODE, APR_REQ_CODE, TASK_CHAR_GROUP_ID, REMARKS, " +
                "WBS_DETAILS_MST.DOC_GENO_KEY,WBS_DETAILS_MST.GENO_KEY,TASK_LEVEL,GENEALOGY.GENEALOGY_STRING,GL1.GENEALOGY_STRING " +
               "AS DOC_GENEALOGY_STRING, LAST_EDITED_BY, LAST_EDITED_ON, 'O' AS ROW_STATUS,PART_GENO_KEY, " +
                " GL2.GENEALOGY_STRING AS PART_GENEALOGY_STRING,WBS_DETAILS_MST.CONTRIBUTION_TO_PROJECT " +
                "FROM WBS_DETAILS_MST  LEFT OUTER JOIN GENEALOGY ON GENEALOGY.GENO_KEY=WBS_DETAILS_MST.GENO_KEY " +
                " LEFT OUTER JOIN GENEALOGY GL1 ON GL1.GENO_KEY=WBS_DETAILS_MST.DOC_GENO_KEY " +
                " LEFT OUTER JOIN GENEALOGY GL2 ON " +
                "GL2.GENO_KEY=WBS_DETAILS_MST.PART_GENO_KEY  WHERE WBS_ID =" + iWBS_ID;

                sKeys[1] += " ORDER BY SLNO ";

                iRet = oTools.GetData(oTools.Native, sKeys, ref oDsTasks, ref rsErr);
                if (iRet <= 0) throw new System.Exception(rsErr);
                oDsTasks.Tables[0].TableName = "HEADER";
                oDsTasks.Tables[1].TableName = "TASKS";
                oDsTasks.Tables["TASKS"].PrimaryKey = new DataColumn[] { oDsTasks.Tables["TASKS"].Columns["TASK_ID"] };
                // The filter applies to the view the tree is bound to, so 'D' rows stay in the
                // table but are not shown.
                oDsTasks.Tables["TASKS"].DefaultView.RowFilter = "ROW_STATUS <> 'D'";

                xtlTasks.KeyFieldName = "TASK_Id";
                xtlTasks.ParentFieldName = "PARENT_Id";
                // Node images are picked from imlTasks1 by the value of a STATUS field.
                xtlTasks.ImageIndexFieldName = "STATUS";
                xtlTasks.SelectImageList = imlTasks1;
                xtlTasks.DataSource = oDsTasks.Tables["TASKS"].DefaultView;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Runs the WBS search, takes the first returned row, loads it with DisplayWBSDetails and
        /// enters Open mode, then moves it to the top of the recent list. An empty result leaves
        /// the form unchanged.
        /// </summary>
        private void ShowSearchWBS()
        {
            try
            {
                int iRet = -1;
                string sErr = "";
                System.Data.DataSet oDSet = new System.Data.DataSet();
                iRet = oWFTools.Get_WBSMasterSearch(ref oDSet, ref sErr);
                if (iRet != 1)
                    throw new System.Exception(sErr);

                if (oDSet == null || oDSet.Tables.Count == 0 || oDSet.Tables[0].Rows.Count == 0)
                    return;

                // The id from the search row drives the reload; the two texts are overwritten by
                // DisplayWBSDetails anyway.
                iWBS_ID = Convert.ToInt32(oDSet.Tables[0].Rows[0]["WBS_ID"].ToString());
                txtWBSCode.Text = oDSet.Tables[0].Rows[0]["WBS_REF_NO"].ToString();
                txtWBSName.Text = oDSet.Tables[0].Rows[0]["WBS_NAME"].ToString();
                DisplayWBSDetails();
                ManageButtons(OperationRequested.Open);
                SaveAndUpdate_RecentList(iWBS_ID);


            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);

            }
            finally
            {
            }
        }

        /// <summary>
        /// Deletes the loaded WBS after a Yes/No prompt that defaults to No. The header and all its
        /// detail rows go in one ExecuteSQL batch, then the form is cleared.
        /// </summary>
        private void DeleteWBS()
        {
            try
            {
                int iRet = -1;
                string[] sKeys = null;
                string sErr = "";
                DataSet oDs = new System.Data.DataSet();
                string[] sPk1 = new string[1];

                if (iWBS_ID <= 0)
                    return;

                // The prompt shows the WBS name, so the user sees which structure is about to go.
                if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_293"), 2100101, false) + "\n\n WBS Name : " + txtWBSName.Text, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16939"));
                Cursor.Current = Cursors.WaitCursor;

                sKeys = new string[2];
                sPk1 = new string[2];
                sKeys[0] = string.Format("Delete from WBS_HEADER_MST where WBS_ID = {0}", iWBS_ID);
                sKeys[1] = string.Format("Delete from WBS_DETAILS_MST where WBS_ID = {0}", iWBS_ID);

                iRet = oTools.ExecuteSQL(oTools.Native, sKeys, ref sPk1, ref sErr);
                // Only -1 counts as failure here; the form is cleared after any other result.
                if (iRet == -1) throw new System.Exception(sErr);
                ClearWBS();
                ManageButtons(OperationRequested.Remove);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

            }
            finally
            {
                Cursor.Current = Cursors.Default;
                oTools.Msg();
            }

        }

        /// <summary>
        /// Returns the form to the empty idle state: iWBS_ID 0, a new empty oDsTasks, header boxes
        /// and their Tags cleared, the tree emptied, the buttons reset and the recent-list
        /// drop-down refreshed. Exceptions are swallowed.
        /// </summary>
        private void ClearWBS()
        {

            try
            {
                iWBS_ID = 0;
                // The loop covers text boxes placed directly on the form; the header boxes sit
                // inside groupBox1, so they are cleared by name below.
                foreach (System.Windows.Forms.Control ctl in Controls)
                {
                    if (ctl.GetType().Name.ToString().Equals("TextBox"))
                    {

                        ctl.Text = "";
                        ctl.Tag = "";
                    }

                }
                // The new DataSet has no tables, so anything that reads Tables["TASKS"] needs a
                // load first.
                oDsTasks = new System.Data.DataSet();
                txtWBSName.Text = "";
                txtWBSCode.Text = "";
                txtWBSCode.Tag = "";
                txtOrderType.Text = "";
                txtOrderType.Tag = "";
                xtlTasks.Nodes.Clear();
                ManageButtons(OperationRequested.Clear);
                tsbIndent.Enabled = false;
                tsbOutdent.Enabled = false;
                tsbUp.Enabled = false;
                tsbDown.Enabled = false;
                SaveAndUpdate_RecentList(-1);

            }
            catch
            {
            }

        }

        /// <summary>
        /// Expands every node, with a status message and wait cursor shown during the call.
        /// </summary>
        private void ExpandAllTask()
        {
            oTools.Msg(WMsg.MsgManager.GetMessage("M_16939"));
            Cursor.Current = Cursors.WaitCursor;

            xtlTasks.ExpandAll();

            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Collapses every node, with the same status message and wait cursor.
        /// </summary>
        private void CollapseAllTask()
        {
            oTools.Msg(WMsg.MsgManager.GetMessage("M_16939"));
            Cursor.Current = Cursors.WaitCursor;

            xtlTasks.CollapseAll();

            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Takes the first row from the order type search. Tag gets ORDER_TYPE_ID, which CreateWBS
        /// and UpdateWBS convert to int, and Text gets the description shown to the user.
        /// </summary>
        private void ShowOderTypeSearch()
        {
            try
            {
                int iRet = -1;
                string sErr = "";
                DataSet oDSet = new System.Data.DataSet();
                Search.CommomSearch oSch = new Search.CommomSearch(ref oTools);
                iRet = oSch.Get_OrderType(ref oDSet, 1, ref sErr);
                if (iRet != 1)
                    throw new System.Exception(sErr);
                if (oDSet == null || oDSet.Tables.Count == 0 || oDSet.Tables[0].Rows.Count == 0)
                    return;
                txtOrderType.Tag = oDSet.Tables[0].Rows[0]["ORDER_TYPE_ID"].ToString();
                txtOrderType.Text = oDSet.Tables[0].Rows[0]["ORDER_TYPE_DESC"].ToString();

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);

            }
            finally
            {
            }
        }

        /// <summary>
        /// Shared by Properties, double-click and Add Sub Task. It passes iMode, the task id,
        /// whether the task has children, its level and the dialog mode, with oDsTasks by ref. Tree
        /// state is saved before the modal dialog and restored after it, even when the dialog
        /// throws.
        /// </summary>
        private void ShowTaskDetails_Properties(int iMode, int iTaskid, int iSummary, int iLevel, frmWBSMasterTaskDetails.OperationMode eOperationMode)
        {
            try
            {
                SaveTreeState();
                oTaskDetails = new frmWBSMasterTaskDetails(ref oTools, ref oDsTasks, iWBS_ID, iTaskid, iMode);
                oTaskDetails.iSummaryTask = iSummary;
                oTaskDetails.iTasklevel = iLevel;
                oTaskDetails.eOperationMode = eOperationMode;

                oTaskDetails.ShowDialog();
                if (oDsTasks.Tables["TASKS"].Rows.Count > 0)
                {
                    tsbIndent.Enabled = true;
                    tsbOutdent.Enabled = true;
                    tsbUp.Enabled = true;
                    tsbDown.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            finally
            {
                LoadTreeState();
            }
        }

        /// <summary>
        /// Opens the details dialog to add a task next to the first selected one, passing that
        /// task's SLNO and its parent's TASK_ID, or 0 for a top-level task.
        /// </summary>
        private void ShowInsertTask(frmWBSMasterTaskDetails.OperationMode eOperMode)
        {
            try
            {
                if (xtlTasks.Selection.Count <= 0)
                    return;
                SaveTreeState();

                if (xtlTasks.Selection[0].Level > 0)
                {
                    oTaskDetails = new frmWBSMasterTaskDetails(int.Parse(xtlTasks.Selection[0]["SLNO"].ToString()), ref oTools, ref oDsTasks, iWBS_ID, int.Parse(xtlTasks.Selection[0].ParentNode["TASK_ID"].ToString()));
                }
                else
                {
                    oTaskDetails = new frmWBSMasterTaskDetails(int.Parse(xtlTasks.Selection[0]["SLNO"].ToString()), ref oTools, ref oDsTasks, iWBS_ID, 0);
                }

                // TaskPosition is the node Id for InsertBefore and Id + 1 for InsertAfter, so Id 4
                // gives 4 or 5. For the node with Id 0 it is not set at all.
                if (xtlTasks.Selection[0].Id > 0)
                {
                    oTaskDetails.TaskPosition = eOperMode == frmWBSMasterTaskDetails.OperationMode.InsertBefore ? xtlTasks.Selection[0].Id : xtlTasks.Selection[0].Id + 1;
                }
                oTaskDetails.eOperationMode = eOperMode;
                // The new task takes the selected task's level, since it becomes its sibling.
                oTaskDetails.iTasklevel = Convert.ToInt32(xtlTasks.Selection[0].Level);
                oTaskDetails.ShowDialog();
                if (oDsTasks.Tables["TASKS"].Rows.Count > 0)
                {
                    tsbIndent.Enabled = true;
                    tsbOutdent.Enabled = true;
                    tsbUp.Enabled = true;
                    tsbDown.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            finally
            {
                LoadTreeState();
            }
        }

        /// <summary>
        /// Opens the details dialog to add a child one level below the selected task. Document
        /// tasks and tasks with a WF_TEAM_ID cannot take children, and the attempt ends with a
        /// message.
        /// </summary>
        private void ShowAddSubTask()
        {
            int iTaskID = 0;
            int iSummary = 0;
            int iLevel;
            try
            {
                iTaskID = int.Parse(xtlTasks.Selection[0]["TASK_ID"].ToString());
                if (xtlTasks.Selection[0].HasChildren)
                    iSummary = 1;
                if (int.Parse(xtlTasks.Selection[0]["IS_DOCUMENTTASK"].ToString()) == 1)
                    throw new System.Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_17155"), 2100102, true));
                if (xtlTasks.Selection[0]["WF_TEAM_ID"].ToString() != string.Empty)
                    throw new System.Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_17153"), 2100102, true));
                // For example, a selected task at level 1 gives the new child level 2.
                iLevel = Convert.ToInt32(xtlTasks.Selection[0].Level) + 1;
                ShowTaskDetails_Properties(1, iTaskID, iSummary, iLevel, frmWBSMasterTaskDetails.OperationMode.Add);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Opens the first selected task's details, editable only in Edit mode, and otherwise
        /// read-only.
        /// </summary>
        private void ShowTaskProperties()
        {
            try
            {
                int iTaskID = 0;
                int iSummary = 0;
                iTaskID = int.Parse(xtlTasks.Selection[0]["TASK_ID"].ToString());
                if (xtlTasks.Selection[0].HasChildren)
                    iSummary = 1;
                frmWBSMasterTaskDetails.OperationMode oMode = eOperationRequestedGlobal !=
                    OperationRequested.Edit ? frmWBSMasterTaskDetails.OperationMode.View : frmWBSMasterTaskDetails.OperationMode.Edit;
                ShowTaskDetails_Properties(0, iTaskID, iSummary, Convert.ToInt32(xtlTasks.Selection[0].Level), oMode);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Returns 1 and sets riWBSID when a header with that reference number exists, taking the
        /// first row if several match. Otherwise it returns -1 with riWBSID 0. An exception also
        /// gives -1, with its message in rsErr.
        /// </summary>
        public int Find_WBSId(ref int riWBSID, string sWBSCode, ref string rsErr)
        {
            int iRet = -1;
            string[] sKeys = new string[1];
            DataSet oDset = null;

            riWBSID = 0;
            sKeys[0] = "*,SELECT  WBS_ID FROM WBS_HEADER_MST WHERE WBS_REF_NO = N'" + oTools.CompileSQL(sWBSCode) + "'";
            try
            {
                iRet = oTools.GetData(oTools.Native, sKeys, ref oDset, ref rsErr);
                if (iRet != 1 || oDset.Tables[0].Rows.Count < 1)
                {
                    iRet = -1;
                }
                if (iRet == 1)
                {
                    riWBSID = Convert.ToInt32(oDset.Tables[0].Rows[0]["WBS_ID"].ToString());
                }
                return iRet;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
            finally
            {
            }
        }

        /// <summary>
        /// The single place that sets the mode. Each case fixes which toolbar buttons are enabled,
        /// whether the header boxes can be edited, and the value of eOperationRequestedGlobal. New
        /// and Edit enable Save and the tree moves; Open and Save enable Edit and Remove; Nothing,
        /// Remove and Clear enable New and Open and turn off the rest they touch.
        /// </summary>
        private void ManageButtons(OperationRequested eOperationRequested)
        {
            string sErr = "";
            try
            {
                switch (eOperationRequested)
                {
                    case OperationRequested.Nothing:
                        // Manage Buttons
                        tsbNew.Enabled = true;
                        tsbOpen.Enabled = true;
                        tsbClear.Enabled = true;
                        tsbEdit.Enabled = false;
                        tsbSave.Enabled = false;
                        tsbOutdent.Enabled = false;
                        tsbIndent.Enabled = false;
                        tsbUp.Enabled = false;
                        tsbDown.Enabled = false;
                        tsbRemove.Enabled = false;

                        //Manage Others

                        ChangeGUIState(GUIState.Disable);

                        // The idle state: nothing is loaded, so editing the header stays off.
                        eOperationRequestedGlobal = OperationRequested.Nothing;

                        break;

                    case OperationRequested.New:
                        // Manage Buttons
                        tsbNew.Enabled = false;
                        tsbOpen.Enabled = false;
                        tsbEdit.Enabled = false;
                        tsbSave.Enabled = true;
                        tsbOutdent.Enabled = true;
                        tsbIndent.Enabled = true;
                        tsbUp.Enabled = true;
                        tsbDown.Enabled = true;
                        tsbRemove.Enabled = false;

                        // Manage Others
                        eOperationRequestedGlobal = OperationRequested.New;

                        ChangeGUIState(GUIState.Enable);

                        break;

                    case OperationRequested.Open:
                        // Manage Buttons
                        tsbNew.Enabled = false;
                        tsbOpen.Enabled = false;
                        tsbEdit.Enabled = true;
                        tsbSave.Enabled = false;
                        tsbOutdent.Enabled = false;
                        tsbIndent.Enabled = false;
                        tsbUp.Enabled = false;
                        tsbDown.Enabled = false;
                        tsbRemove.Enabled = true;

                        //Manage Others
                        eOperationRequestedGlobal = OperationRequested.Open;

                        ChangeGUIState(GUIState.Disable);

                        break;

                    case OperationRequested.Edit:
                        // Manage Buttons
                        tsbNew.Enabled = false;
                        tsbOpen.Enabled = false;
                        tsbEdit.Enabled = false;
                        tsbSave.Enabled = true;
                        tsbOutdent.Enabled = true;
                        tsbIndent.Enabled = true;
                        tsbUp.Enabled = true;
                        tsbDown.Enabled = true;
                        tsbRemove.Enabled = false;

                        //Manage Others
                        eOperationRequestedGlobal = OperationRequested.Edit;
                        ChangeGUIState(GUIState.Enable);
                        break;

                    case OperationRequested.Save:
                        // Manage Buttons
                        tsbNew.Enabled = false;
                        tsbOpen.Enabled = false;
                        tsbEdit.Enabled = true;
                        tsbSave.Enabled = false;
                        tsbOutdent.Enabled = false;
                        tsbIndent.Enabled = false;
                        tsbUp.Enabled = false;
                        tsbDown.Enabled = false;
                        tsbRemove.Enabled = true;

                        //Manage Others
                        eOperationRequestedGlobal = OperationRequested.Save;

                        ChangeGUIState(GUIState.Disable);

                        break;

                    case OperationRequested.Remove:
                        // Manage Buttons
                        tsbNew.Enabled = true;
                        tsbOpen.Enabled = true;
                        tsbEdit.Enabled = false;
                        tsbSave.Enabled = false;
                        tsbOutdent.Enabled = false;
                        tsbIndent.Enabled = false;
                        tsbUp.Enabled = false;
                        tsbDown.Enabled = false;
                        tsbRemove.Enabled = false;

                        //Manage Others
                        eOperationRequestedGlobal = OperationRequested.Remove;

                        ChangeGUIState(GUIState.Disable);

                        break;

                    case OperationRequested.Clear:
                        // Manage Buttons
                        tsbNew.Enabled = true;
                        tsbOpen.Enabled = true;
                        tsbEdit.Enabled = false;
                        tsbSave.Enabled = false;
                        tsbOutdent.Enabled = false;
                        tsbIndent.Enabled = false;
                        tsbUp.Enabled = false;
                        tsbDown.Enabled = false;
                        tsbRemove.Enabled = false;

                        //Manage Others
                        ChangeGUIState(GUIState.Disable);
                        // Clear stores Nothing rather than Clear, so every mode check sees the
                        // form as idle.
                        eOperationRequestedGlobal = OperationRequested.Nothing;

                        break;

                }

            }
            catch
            {
            }
        }

        #region Change GUI State

        /// <summary>
        /// The two header states used by ManageButtons: editable in New and Edit, read-only
        /// otherwise.
        /// </summary>
        private enum GUIState
        {
            Enable = 0,
            Disable = 1,
        }

        /// <summary>
        /// Enable makes the code and name editable and the order type button usable; Disable
        /// reverses all three. txtOrderType is always read-only and changes only through its search
        /// button.
        /// </summary>
        private void ChangeGUIState(GUIState eGUIState)
        {
            try
            {
                switch (eGUIState)
                {
                    case GUIState.Enable:
                        txtWBSCode.ReadOnly = false;
                        txtWBSName.ReadOnly = false;
                        btnOrderType.Enabled = true;
                        break;
                    case GUIState.Disable:
                        txtWBSCode.ReadOnly = true;
                        txtWBSName.ReadOnly = true;
                        btnOrderType.Enabled = false;
                        break;

                }
            }
            catch
            {
            }
        }

        #endregion

        #region Operation Requested

        /// <summary>
        /// Modes held in eOperationRequestedGlobal. Only New and Edit permit task changes, and Save
        /// is the state after a successful save.
        /// </summary>
        private enum OperationRequested
        {
            New = 0,
            Open = 1,
            Save = 2,
            Edit = 3,
            Remove = 4,
            Clear = 5,
            Nothing = 6,
        }

        #endregion

        /// <summary>
        /// Clears the form and enters New mode with focus on the name. iWBS_ID stays 0 until
        /// CreateWBS reserves one, so task actions that need iWBS_ID above 0 stay off until the
        /// first save.
        /// </summary>
        private void CreateNew()
        {
            string sErr = "";
            try
            {
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16800"));
                Cursor.Current = Cursors.WaitCursor;

                ClearWBS();
                ManageButtons(OperationRequested.New);
                txtWBSName.Select();

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Only switches the mode; the data stays as loaded.
        /// </summary>
        private void EditWBS()
        {
            string sErr = "";
            try
            {
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16800"));
                Cursor.Current = Cursors.WaitCursor;
                ManageButtons(OperationRequested.Edit);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Removes the selected tasks and all their descendants, first from WBS_DETAILS_MST and
        /// then from oDsTasks. A delete-permission check and a Yes/No prompt that defaults to No
        /// come first.
        /// </summary>
        private void DeleteTask()
        {
            int iRet = -1;
            string[] sKeys = new string[1];
            string[] sPk = new string[1];
            DataTable oDtTasks = null;
            string sErr = string.Empty;
            CSecurity oSecure = null;
            bool bres = false;

            try
            {

                oTools.Msg(WMsg.MsgManager.GetMessage("M_17154"));
                Cursor.Current = Cursors.Default;

                oSecure = new CSecurity(ref oTools);
                // A refusal that carries a message is shown and ends the action.
                bres = oSecure.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.WBS, 73, oTools.LoginName, CSecurity.SecurityAccess.D_Delete, ref sErr);
                if (!bres)
                {
                    if (sErr != string.Empty)
                    {
                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                }

                // The selected tasks come back together with their descendants; a null result ends
                // the action quietly.
                oDtTasks = oWFTools.GetAllSelectedTasks_Childs(xtlTasks.Selection, true);
                if (oDtTasks == null) return;

                StringBuilder oSQL = new StringBuilder();
                // The -999 seed gives the OR chain a first term, so the clause is well formed
                // before any row is appended. For example, tasks 7 and 8 give (TASK_ID=-999 OR
                // TASK_ID=7 OR TASK_ID=8).
                oSQL.Append("(TASK_ID=-999");
                foreach (DataRow dr in oDtTasks.Rows)
                    oSQL.Append(" OR TASK_ID=" + dr["TASK_ID"].ToString());
                oSQL.Append(")");

                // The prompt comes after the task list is built but before anything is sent to the
                // server.
                if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_225"), 2100138, false),
                    oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;

                sKeys[0] = "DELETE FROM WBS_DETAILS_MST WHERE " + oSQL.ToString();
                iRet = oTools.ExecuteSQL(oTools.Native, sKeys, ref sPk, ref sErr);
                if (iRet == -1)
                    throw new System.Exception(sErr);

                // Local rows are removed only after the server delete succeeded; AcceptChanges
                // then drops them from the table.
                foreach (DataRow dr in oDtTasks.Rows)
                {
                    DataRow oDr = oDsTasks.Tables["TASKS"].Rows.Find(dr["TASK_ID"].ToString());
                    if (oDr != null)
                        oDr.Delete();
                }
                oDsTasks.AcceptChanges();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs as the context menu opens. Everything is disabled first, then items are enabled
        /// from the mode, iWBS_ID and the selection count. Add, sub-task, insert and delete need
        /// New or Edit mode, and the menu's delete needs exactly one selected task, while the
        /// Delete key accepts several. Properties, export and copy need only a loaded WBS.
        /// </summary>
        private void EnableTaskOptions()
        {
            try
            {
                // Starting from all-off means an item is enabled only if a rule below turns it on.
                foreach (ToolStripItem oMenu in cmnuTasks.Items) oMenu.Enabled = false;
                if (iWBS_ID > 0)
                {
                    cmiExplodeAll.Enabled = true;
                    cmiCollapseAll.Enabled = true;
                    if (eOperationRequestedGlobal == OperationRequested.Edit || eOperationRequestedGlobal == OperationRequested.New)
                    {
                        cmiAddTask.Enabled = true;
                        if (xtlTasks.Selection.Count == 1)
                        {
                            cmiAddSubTask.Enabled = true;
                            cmiInsertTask.Enabled = true;
                            cmiInsertAfter.Enabled = true;
                            tsmDelete.Enabled = true;
                        }
                    }
                }
                if (iWBS_ID > 0 && xtlTasks.Selection.Count == 1)
                    cmiTaskProperties.Enabled = true;

                if ((eOperationRequestedGlobal == OperationRequested.Edit || eOperationRequestedGlobal == OperationRequested.New) && iWBS_ID > 0)
                {
                    // Paste is offered only while the clipboard file exists.
                    tsmPaste.Enabled = System.IO.File.Exists(sClipBoardFileName);
                }
                if (iWBS_ID > 0 && xtlTasks.Selection.Count > 0)
                {
                    cmiExpExcelFile.Enabled = true;
                    // Copy is offered only when all selected nodes share one level, the same rule
                    // CopyTask applies.
                    tsmCopy.Enabled = XTreeTools.IsSelectionFromSameLevel(xtlTasks.Selection);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Records the selected TASK_ID, then walks node ids 0 to the TASKS row count minus 1 with
        /// FindNodeByID, adding the TASK_ID of each expanded node. For example, task 12 selected
        /// with 5 and 9 expanded gives {12, 5, 9}. Errors are swallowed, and whatever was gathered
        /// is kept.
        /// </summary>
        private void SaveTreeState()
        {
            try
            {
                iSelTasks = new int[1];
                iSelTasks[0] = xtlTasks.Selection[0] != null ? (int)xtlTasks.Selection[0]["TASK_ID"] : 0;
                for (int i = 0; i < oDsTasks.Tables["TASKS"].Rows.Count; i++)
                {
                    TreeListNode oNode = xtlTasks.FindNodeByID(i);
                    if (oNode.Expanded)
                    {
                        // The array grows by one slot for each expanded node found.
                        iSelTasks = (int[])oTools.ResizeArray(iSelTasks, iSelTasks.Length + 1);
                        iSelTasks[iSelTasks.Length - 1] = (int)oNode["TASK_ID"];
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Replays iSelTasks by TASK_ID through FindNodeByKeyID, so it still works after a rebind
        /// changes node ids. Every listed task is expanded, the selected one included; then the
        /// selected one is selected again and scrolled into view if its id is above 0. With no
        /// saved state, it selects the first node.
        /// </summary>
        private void LoadTreeState()
        {
            TreeListNode oNode = null;
            try
            {
                if (iSelTasks == null)
                {
                    if (xtlTasks.Nodes.FirstNode == null)
                        return;
                    oNode = xtlTasks.Nodes.FirstNode;
                    xtlTasks.Selection.Clear();
                    xtlTasks.MakeNodeVisible(oNode);
                    oNode.Selected = true;
                    return;
                }
                // Ids whose nodes no longer exist, such as deleted tasks, are skipped.
                foreach (int iTaskid in iSelTasks)
                {
                    oNode = xtlTasks.FindNodeByKeyID(iTaskid);
                    if (oNode != null)
                        oNode.Expanded = true;
                }

                if (iSelTasks[0] > 0)
                {
                    oNode = xtlTasks.FindNodeByKeyID(iSelTasks[0]);
                    if (oNode == null)
                        return;
                    xtlTasks.Selection.Clear();
                    xtlTasks.MakeNodeVisible(oNode);
                    oNode.Selected = true;
                }
            }
            catch
            {
            }

        }


        /// <summary>
        /// Expands the whole tree; errors are logged instead of shown.
        /// </summary>
        private void cmiExplodeAll_Click(object sender, EventArgs e)
        {
            try
            {
                ExpandAllTask();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", Name, "WorkBreakDown");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Collapses the whole tree; errors are logged instead of shown.
        /// </summary>
        private void cmiCollapseAll_Click(object sender, EventArgs e)
        {
            try
            {
                CollapseAllTask();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", Name, "WorkBreakDown");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Menu entry for a new top-level task; EnableTaskOptions allows it only in New or Edit
        /// mode.
        /// </summary>
        private void cmiAddTask_Click(object sender, EventArgs e)
        {
            ShowTaskDetails_ADD();
        }

        private void cmiAddSubTask_Click(object sender, EventArgs e)
        {
            ShowAddSubTask();
        }

        /// <summary>
        /// Adds the new task before the selected one.
        /// </summary>
        private void cmiInsertTask_Click(object sender, EventArgs e)
        {
            ShowInsertTask(frmWBSMasterTaskDetails.OperationMode.InsertBefore);
        }

        /// <summary>
        /// Adds the new task after the selected one.
        /// </summary>
        private void cmiInsertAfter_Click(object sender, EventArgs e)
        {
            ShowInsertTask(frmWBSMasterTaskDetails.OperationMode.InsertAfter);
        }

        private void cmiTaskProperties_Click(object sender, EventArgs e)
        {
            ShowTaskProperties();
        }

        private void cmiExpExcelFile_Click(object sender, EventArgs e)
        {
            ExportToExcel();
        }

        /// <summary>
        /// Menu items are enabled just before each display, so they follow the current mode and
        /// selection.
        /// </summary>
        private void cmnuTasks_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            EnableTaskOptions();
        }

        /// <summary>
        /// The menu goes straight to CopyTask, without the HandleCopyTask checks; the item's
        /// enabled state stands in for them.
        /// </summary>
        private void tsmCopy_Click(object sender, EventArgs e)
        {
            CopyTask();
        }

        private void tsmPaste_Click(object sender, EventArgs e)
        {
            PasteTask();
        }

        private void tsmDelete_Click(object sender, EventArgs e)
        {
            DeleteTask();
        }

        /// <summary>
        /// Creating a WBS needs add permission; a refusal that carries a message is shown and stops
        /// here.
        /// </summary>
        private void tsbNew_Click(object sender, EventArgs e)
        {
            CSecurity oSecure = new CSecurity(ref oTools);
            string sErr = string.Empty;
            bool bres = false;
            try
            {
                bres = oSecure.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.WBS, 73, oTools.LoginName, CSecurity.SecurityAccess.A_Add, ref sErr);
                if (!bres)
                {
                    if (sErr != string.Empty)
                    {
                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                CreateNew();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }

        private void tsbOpen_ButtonClick(object sender, EventArgs e)
        {
            ShowSearchWBS();
        }

        /// <summary>
        /// Only New and Edit have a save action; in any other mode the click does nothing.
        /// </summary>
        private void tsbSave_Click(object sender, EventArgs e)
        {
            try
            {
                switch (eOperationRequestedGlobal)
                {
                    case OperationRequested.New:
                        CreateWBS();
                        break;
                    case OperationRequested.Edit:
                        UpdateWBS(true);
                        break;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", Name, "WorkBreakDown");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Entering Edit mode needs edit permission.
        /// </summary>
        private void tsbEdit_Click(object sender, EventArgs e)
        {
            CSecurity oSecure = new CSecurity(ref oTools);
            string sErr = string.Empty;
            bool bres = false;
            try
            {
                bres = oSecure.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.WBS, 73, oTools.LoginName, CSecurity.SecurityAccess.E_Edit, ref sErr);
                if (!bres)
                {
                    if (sErr != string.Empty)
                    {
                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                EditWBS();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Removing the whole WBS needs delete permission; DeleteWBS then asks for confirmation.
        /// </summary>
        private void tsbRemove_Click(object sender, EventArgs e)
        {
            CSecurity oSecure = new CSecurity(ref oTools);
            string sErr = string.Empty;
            bool bres = false;
            try
            {
                bres = oSecure.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.WBS, 73, oTools.LoginName, CSecurity.SecurityAccess.D_Delete, ref sErr);
                if (!bres)
                {
                    if (sErr != string.Empty)
                    {
                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                }

                DeleteWBS();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Clears without asking, so unsaved changes are dropped.
        /// </summary>
        private void tsbClear_Click(object sender, EventArgs e)
        {
            ClearWBS();
        }

        private void tsbClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Outdent, indent and the up and down moves each check edit permission again, because they
        /// write to the server at once.
        /// </summary>
        private void tsbOutdent_Click(object sender, EventArgs e)
        {
            CSecurity oSecure = new CSecurity(ref oTools);
            string sErr = string.Empty;
            bool bres = false;
            try
            {
                bres = oSecure.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.WBS, 73, oTools.LoginName, CSecurity.SecurityAccess.E_Edit, ref sErr);
                if (!bres)
                {
                    if (sErr != string.Empty)
                    {
                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                OutdentTask();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }

        private void tsbIndent_Click(object sender, EventArgs e)
        {
            CSecurity oSecure = new CSecurity(ref oTools);
            string sErr = string.Empty;
            bool bres = false;
            try
            {
                bres = oSecure.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.WBS, 73, oTools.LoginName, CSecurity.SecurityAccess.E_Edit, ref sErr);
                if (!bres)
                {
                    if (sErr != string.Empty)
                    {
                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                IndentTask();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }

        private void tsbUp_Click(object sender, EventArgs e)
        {
            CSecurity oSecure = new CSecurity(ref oTools);
            string sErr = string.Empty;
            bool bres = false;
            try
            {
                bres = oSecure.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.WBS, 73, oTools.LoginName, CSecurity.SecurityAccess.E_Edit, ref sErr);
                if (!bres)
                {
                    if (sErr != string.Empty)
                    {
                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                MoveTaskUpDown("UP");
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }

        private void tsbDown_Click(object sender, EventArgs e)
        {
            CSecurity oSecure = new CSecurity(ref oTools);
            string sErr = string.Empty;
            bool bres = false;
            try
            {
                bres = oSecure.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.WBS, 73, oTools.LoginName, CSecurity.SecurityAccess.E_Edit, ref sErr);
                if (!bres)
                {
                    if (sErr != string.Empty)
                    {
                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                MoveTaskUpDown("DOWN");
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Keeps a per-user list of opened WBS ids in an XML file under the local app-data Cache
        /// folder and rebuilds tsbOpen's drop-down from it. A viWBSID of -1 only rebuilds the menu;
        /// any other id first becomes the newest entry for the current login.
        /// </summary>
        private void SaveAndUpdate_RecentList(int viWBSID)
        {
            int iCounter = 0, iMaxLimit = 5;
            string sErr = "";
            string[] sKeys = new string[1];
            System.Data.DataRow oDr;
            System.Data.DataSet oDsRecentList = null;
            System.Data.DataSet oDsWBS = new System.Data.DataSet();
            try
            {
                string sFilePath = oTools.LocalUserAppDataPath + "\\Cache\\WBS_MST_RecentList.xml";
                if (Directory.Exists(oTools.LocalUserAppDataPath + "\\Cache") == false) Directory.CreateDirectory(oTools.LocalUserAppDataPath + "\\Cache");

                try
                {
                    // The menu size comes from system configuration; a missing or non-numeric
                    // value falls back to 5.
                    iMaxLimit = Convert.ToInt32(oTools.get_SysConfigData(Shared.Tools.SysConfig_FieldName.Recentlist_Size));
                }
                catch
                {
                    iMaxLimit = 5;
                }

                // On first use an empty list with its schema is written, so ReadXml always finds
                // typed columns later.
                if (File.Exists(sFilePath) == false)
                {
                    oDsRecentList = new System.Data.DataSet();
                    oDsRecentList.Tables.Add("RecentList");
                    oDsRecentList.AcceptChanges();

                    oDsRecentList.Tables[0].Columns.Add("WBS_ID", typeof(int));
                    oDsRecentList.Tables[0].Columns.Add("LOGIN_NAME", typeof(string));
                    oDsRecentList.Tables[0].Columns.Add("OPENED_ON", typeof(DateTime));

                    oDsRecentList.AcceptChanges();
                    // WBS_ID plus LOGIN_NAME is the key, so each user has at most one entry per
                    // WBS, and Find below can locate it.
                    oDsRecentList.Tables[0].PrimaryKey = new DataColumn[] { oDsRecentList.Tables[0].Columns["WBS_ID"], oDsRecentList.Tables[0].Columns["LOGIN_NAME"] };
                    oDsRecentList.WriteXml(sFilePath, XmlWriteMode.WriteSchema);
                }
                else
                {
                    oDsRecentList = new DataSet();
                    oDsRecentList.ReadXml(sFilePath, XmlReadMode.ReadSchema);
                }

                if (viWBSID != -1)
                {
                    //Remove the Id from Xml ,if Already exists
                    try
                    {
                        // Removing the old entry before adding one with the current time moves a
                        // reopened WBS to the top instead of adding a duplicate key.
                        DataRow oRec = oDsRecentList.Tables[0].Rows.Find(new object[] { viWBSID, oTools.LoginName });
                        if (oRec != null) oRec.Delete();
                    }
                    catch
                    {
                    }
                    //Insert the id , To place the Id at 1st in the recent open list 
                    oDr = oDsRecentList.Tables[0].NewRow();
                    oDr["WBS_ID"] = viWBSID;
                    oDr["LOGIN_NAME"] = oTools.CompileSQL(oTools.LoginName);
                    oDr["OPENED_ON"] = System.DateTime.Now;
                    oDsRecentList.Tables[0].Rows.Add(oDr);
                    oDsRecentList.WriteXml(sFilePath, XmlWriteMode.WriteSchema);
                }


                //Next to Remove Extra Id's from the list that exceeds the specified Limit
                tsbOpen.DropDownItems.Clear();
                // Seeded with WBS_ID = -999 so each user entry can be appended as OR WBS_ID = n.
                // For example, entries 14 and 9 give WHERE WBS_ID = -999 OR WBS_ID = 14 OR WBS_ID
                // = 9. A WBS whose header no longer exists is not returned and so gets no menu
                // item.
                sKeys[0] = "*, SELECT WBS_ID, WBS_NAME FROM WBS_HEADER_MST WHERE WBS_ID = -999 ";
                ArrayList oList = new ArrayList(0);
                // Only the current login's entries are used, newest first.
                foreach (DataRow oDR in oDsRecentList.Tables[0].Select("LOGIN_NAME = '" + oTools.CompileSQL(oTools.LoginName) + "'",
                    "OPENED_ON DESC"))
                {
                    sKeys[0] = sKeys[0] + " OR WBS_ID = " + Convert.ToInt32(oDR["WBS_ID"].ToString());
                }
                if (oTools.GetData(oTools.Native, sKeys, ref oDsWBS, ref sErr) == 1)
                {
                    if (oDsWBS != null && oDsWBS.Tables.Count > 0 && oDsWBS.Tables[0].Rows.Count > 0)
                    {
                        DataSet oDsRes = null;
                        oWFTools.SortRecentList(oDsRecentList.Tables[0], "WBS_ID", oDsWBS.Tables[0], ref oDsRes);
                        // Only the menu is capped at iMaxLimit. With a limit of 5 and 7 entries,
                        // the first 5 rows of the sorted result become items, and the file keeps
                        // all 7.
                        foreach (DataRow oDRow in oDsRes.Tables[0].Rows)
                        {
                            if (iCounter >= iMaxLimit)
                            {
                                break;
                            }
                            ToolStripMenuItem tsmi;
                            tsmi = new ToolStripMenuItem();
                            // The Tag keeps the id as a string; oRecentOpened_Click converts it
                            // back.
                            tsmi.Tag = oDRow["WBS_ID"].ToString();
                            tsmi.Text = oDRow["WBS_NAME"].ToString();
                            tsmi.Click += new EventHandler(oRecentOpened_Click);
                            tsbOpen.DropDownItems.Add(tsmi);
                            iCounter++;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the WBS whose id is in the clicked item's Tag, moves it to the top of the recent
        /// list and enters Open mode. Errors are swallowed.
        /// </summary>
        private void oRecentOpened_Click(object sender, System.EventArgs e)
        {
            try
            {
                iWBS_ID = Convert.ToInt32(((ToolStripMenuItem)sender).Tag.ToString());
                DisplayWBSDetails();
                SaveAndUpdate_RecentList(iWBS_ID);
                ManageButtons(OperationRequested.Open);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Help is handled entirely by the shared tools object.
        /// </summary>
        private void tsbHelp_Click(object sender, EventArgs e)
        {
            oTools.ShowHelp_Event();
        }
    }
}
