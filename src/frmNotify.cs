/*
 * Lets a user pick who is alerted about a task or a task-genealogy key, and edit each recipient's
 * flags, hour offsets and budget threshold. The constructor fixes the mode. On Load the grid
 * editors are set up, then FillNotification merges the task's stored notifications with the order
 * or WBS resource list into oDsNotify, or FillNotificationForTaskGenealogy builds oDsGenoNotify
 * from gateway user and group tables. Each row carries ROW_STATUS and ROW_EDIT codes that grid
 * edits and the pickers change. Save turns those codes into add, update and delete rows of a
 * gateway schema dataset, submits it, and closes the form only on success.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Shared;

namespace WorkBreakdown
{
    /// <summary>
    /// Only one of the two datasets is filled per instance: oDsNotify in task mode, or
    /// oDsGenoNotify when bIsForGenealogy is set. Every grid binding goes through the DefaultView
    /// of table 0 of that dataset.
    /// </summary>
    public class frmNotify : Form
    {
        Button btnSave;
        Button btnClose;
        Label label1;
        /// <summary>
        /// Tree list used as a flat grid, with ShowRoot off. Its columns bind by FieldName to the
        /// upper-case column names that the fill, picker and save code read and write.
        /// </summary>
        DevExpress.XtraTreeList.TreeList xtlNotify;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLoginName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcUserName;
        /// <summary>
        /// ON_START, ON_COMPLETION and ON_DELAY get their check editor from SetRepository4TreeList,
        /// which replaces the designer's editor at load.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOnStart;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOnCompletion;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOnDelay;
        /// <summary>
        /// The four hour-offset columns share one spin editor at load, limited to 0 through 90.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBeforeStart;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBeforeFinish;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAfterStart;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAfterFinish;
        Button btnUsers;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Shows the row's ROW_STATUS code and does not allow edits, since that code drives what
        /// Save sends.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRow_Status;
        /// <summary>
        /// Shared tool object received by ref from the caller. It supplies database access,
        /// messages, the login name and error logging to the methods here.
        /// </summary>
        Tools oTools;
        /// <summary>
        /// Task whose notifications are edited. New rows are stamped with it, and in a multi-task
        /// save it selects the rows that are copied to the other tasks.
        /// </summary>
        int iTASK_ID;
        /// <summary>
        /// Stays -1 unless the genealogy constructor runs. In the genealogy save it is both
        /// PROCESS_ID and GENO_KEY.
        /// </summary>
        int iGeno_Key = -1;
        /// <summary>
        /// Used here only for GetDate, which returns the database date string stamped into
        /// LAST_EDITED_ON.
        /// </summary>
        WBSFunctions oWFTools;
        /// <summary>
        /// Designer check editor mapping 1 and 0. SetRepository4TreeList replaces it so the checked
        /// value matches the data type of the bound column.
        /// </summary>
        DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rice_Chech;
        /// <summary>
        /// Designer spin editor capped at 90, also replaced at load.
        /// </summary>
        DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rise_Days;
        /// <summary>
        /// Task-mode data. After FillNotification, table 0 holds the task's notification rows and
        /// table 1 holds the order or WBS resource list.
        /// </summary>
        DataSet oDsNotify = new DataSet();
        /// <summary>
        /// Genealogy-mode data built by MakeNotificationDataSet. User rows have LOGIN_NAME and no
        /// GROUP_CODE, group rows the reverse, and the pickers and save filters rely on that split.
        /// </summary>
        DataSet oDsGenoNotify = new DataSet();
        Label lblEdit;
        /// <summary>
        /// Opens the notification mail configuration dialog and is hidden in genealogy mode.
        /// </summary>
        private LinkLabel linkLabel1;
        /// <summary>
        /// Chooses the genealogy path in loading, column layout, user picking and saving.
        /// </summary>
        bool bIsForGenealogy = false;
        /// <summary>
        /// Calendar column, hidden in both modes by SetControls. Its button editor writes
        /// CALENDAR_NAME and CALENDAR_ID.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCalendarName;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribeNotificationCalendar;
        /// <summary>
        /// BUDGET_EXPEDIT column, edited with a spin editor capped at 100.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBudgetUtilizationAlert;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit ribeBudgetUtilizationAlert;
        /// <summary>
        /// Id placed in the WHERE clause of the resource query: an order id when sOrder_WBS is "O",
        /// a WBS id when it is "W".
        /// </summary>
        int iOrder_WBS_ID = 0;
        /// <summary>
        /// Only "O" and "W" have a query in FillNotification. For any other value the query slot is
        /// still null when GetData runs.
        /// </summary>
        string sOrder_WBS = "";
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcUserOrGroup;
        private ImageList imageList;
        /// <summary>
        /// Shows USER_OR_GROUP_IDENTIFIER through an image combo. The fill and picker code set it
        /// to 1 for users and 0 for groups.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcIdentifier;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiImage;
        /// <summary>
        /// Shown only in genealogy mode, where oDsGenoNotify has the table that group rows are
        /// merged into.
        /// </summary>
        Button btnUserGroups;
        /// <summary>
        /// View mode from the five-argument constructor. 0 lists all non-deleted rows, 1 lists only
        /// the current login's rows, and any other value gives a single new row for the current
        /// user; every non-zero mode disables the Users button.
        /// </summary>
        int Vmode = 0;
        /// <summary>
        /// Passed to the mail configuration dialog opened from linkLabel1.
        /// </summary>
        int iWBS_ID = 0;
        public int ipWBS_ID
        {
            get { return iWBS_ID; }
            set { iWBS_ID = value; }
        }
        /// <summary>
        /// Tasks that UpdateNotification writes to. With BMultiple the current task's rows are
        /// copied to each of them, and in any save with changes each id becomes an INPUT_MAIN row.
        /// </summary>
        int[] iSelectedTaskIds = null;
        /// <summary>
        /// When true, Save copies the current task's settings to every id in ISelectedTaskIds.
        /// </summary>
        bool bMultiple = false;
        public bool BMultiple
        {
            get { return bMultiple; }
            set { bMultiple = value; }
        }
        public int[] ISelectedTaskIds
        {
            get { return iSelectedTaskIds; }
            set { iSelectedTaskIds = value; }
        }
        /// <summary>
        /// Task-mode constructor. Vmode stays 0, so all non-deleted rows are listed.
        /// </summary>
        public frmNotify(ref Tools roTools, int viTASKID,int viOrder_WBS_ID,string vsOrder_WBS)
        {
            InitializeComponent();
            oTools = roTools;
            iTASK_ID = viTASKID;
            iOrder_WBS_ID = viOrder_WBS_ID;
            sOrder_WBS = vsOrder_WBS;
            // Built after oTools is assigned, because it receives that field by ref.
            oWFTools = new WBSFunctions(ref oTools);
        }

        /// <summary>
        /// Same as the four-argument constructor, and also stores the view mode in Vmode.
        /// </summary>
        public frmNotify(ref Tools roTools, int viTASKID, int viOrder_WBS_ID, string vsOrder_WBS,int viMode)
        {
            InitializeComponent();
            oTools = roTools;
            iTASK_ID = viTASKID;
            iOrder_WBS_ID = viOrder_WBS_ID;
            sOrder_WBS = vsOrder_WBS;
            oWFTools = new WBSFunctions(ref oTools);
            Vmode = viMode;
        }

        /// <summary>
        /// Genealogy constructor. The task, order and WBS fields keep their defaults, and all later
        /// loading and saving go through iGeno_Key.
        /// </summary>
        public frmNotify(ref Tools roTools, Int32 iGenoKey)
        {
            InitializeComponent();
            oTools = roTools;
            oWFTools = new WBSFunctions(ref oTools);
            iGeno_Key = iGenoKey;
            bIsForGenealogy = true;
        }
        /// <summary>
        /// Disposes the designer container, which owns imageList. Child controls are disposed by
        /// base.Dispose through the form's Controls collection.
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
        /// Designer layout that builds and wires the grid, editors, buttons and link; texts and
        /// positions come from the form's resources. Login, user name, user-or-group, status and
        /// identifier columns have AllowEdit off, and the calendar column is read-only. Handlers
        /// for Load, CellValueChanged, the calendar button and the buttons are attached here.
        /// </summary>
        void InitializeComponent()
        {
				this.components = new System.ComponentModel.Container();
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNotify));
				this.rice_Chech = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
				this.rise_Days = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
				this.btnClose = new System.Windows.Forms.Button();
				this.btnSave = new System.Windows.Forms.Button();
				this.label1 = new System.Windows.Forms.Label();
				this.xtlNotify = new DevExpress.XtraTreeList.TreeList();
				this.tlcLoginName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
				this.tlcUserOrGroup = new DevExpress.XtraTreeList.Columns.TreeListColumn();
				this.tlcUserName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
				this.tlcOnStart = new DevExpress.XtraTreeList.Columns.TreeListColumn();
				this.tlcOnCompletion = new DevExpress.XtraTreeList.Columns.TreeListColumn();
				this.tlcOnDelay = new DevExpress.XtraTreeList.Columns.TreeListColumn();
				this.tlcBeforeStart = new DevExpress.XtraTreeList.Columns.TreeListColumn();
				this.tlcBeforeFinish = new DevExpress.XtraTreeList.Columns.TreeListColumn();
				this.tlcAfterStart = new DevExpress.XtraTreeList.Columns.TreeListColumn();
				this.tlcAfterFinish = new DevExpress.XtraTreeList.Columns.TreeListColumn();
				this.tlcRow_Status = new DevExpress.XtraTreeList.Columns.TreeListColumn();
				this.tlcCalendarName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
				this.ribeNotificationCalendar = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
				this.tlcBudgetUtilizationAlert = new DevExpress.XtraTreeList.Columns.TreeListColumn();
				this.ribeBudgetUtilizationAlert = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
				this.tlcIdentifier = new DevExpress.XtraTreeList.Columns.TreeListColumn();
				this.rpiImage = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
				this.imageList = new System.Windows.Forms.ImageList(this.components);
				this.btnUsers = new System.Windows.Forms.Button();
				this.lblEdit = new System.Windows.Forms.Label();
				this.linkLabel1 = new System.Windows.Forms.LinkLabel();
				this.btnUserGroups = new System.Windows.Forms.Button();
				((System.ComponentModel.ISupportInitialize)(this.rice_Chech)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.rise_Days)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.xtlNotify)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.ribeNotificationCalendar)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.ribeBudgetUtilizationAlert)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.rpiImage)).BeginInit();
				this.SuspendLayout();
				// 
				// rice_Chech
				// 
				resources.ApplyResources(this.rice_Chech, "rice_Chech");
				this.rice_Chech.Name = "rice_Chech";
				this.rice_Chech.ValueChecked = 1;
				this.rice_Chech.ValueUnchecked = 0;
				// 
				// rise_Days
				// 
				resources.ApplyResources(this.rise_Days, "rise_Days");
				this.rise_Days.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
				this.rise_Days.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
				this.rise_Days.MaxValue = new decimal(new int[] {
				90,
				0,
				0,
				0});
				this.rise_Days.Name = "rise_Days";
				// 
				// btnClose
				// 
				resources.ApplyResources(this.btnClose, "btnClose");
				this.btnClose.Name = "btnClose";
				this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
				// 
				// btnSave
				// 
				resources.ApplyResources(this.btnSave, "btnSave");
				this.btnSave.Name = "btnSave";
				this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
				// 
				// label1
				// 
				resources.ApplyResources(this.label1, "label1");
				this.label1.Name = "label1";
				// 
				// xtlNotify
				// 
				this.xtlNotify.Appearance.HeaderPanel.Options.UseTextOptions = true;
				this.xtlNotify.Appearance.HeaderPanel.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
				resources.ApplyResources(this.xtlNotify, "xtlNotify");
				this.xtlNotify.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
				this.tlcLoginName,
				this.tlcUserOrGroup,
				this.tlcUserName,
				this.tlcOnStart,
				this.tlcOnCompletion,
				this.tlcOnDelay,
				this.tlcBeforeStart,
				this.tlcBeforeFinish,
				this.tlcAfterStart,
				this.tlcAfterFinish,
				this.tlcRow_Status,
				this.tlcCalendarName,
				this.tlcBudgetUtilizationAlert,
				this.tlcIdentifier});
				this.xtlNotify.Name = "xtlNotify";
				this.xtlNotify.OptionsBehavior.PopulateServiceColumns = true;
				this.xtlNotify.OptionsMenu.EnableColumnMenu = false;
				this.xtlNotify.OptionsMenu.EnableFooterMenu = false;
				this.xtlNotify.OptionsView.AutoWidth = false;
				this.xtlNotify.OptionsView.ShowRoot = false;
				this.xtlNotify.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				this.ribeNotificationCalendar,
				this.ribeBudgetUtilizationAlert,
				this.rpiImage});
				this.xtlNotify.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlNotify_CellValueChanged);
				// 
				// tlcLoginName
				// 
				resources.ApplyResources(this.tlcLoginName, "tlcLoginName");
				this.tlcLoginName.FieldName = "LOGIN_NAME";
				this.tlcLoginName.Name = "tlcLoginName";
				this.tlcLoginName.OptionsColumn.AllowEdit = false;
				this.tlcLoginName.OptionsColumn.AllowMoveToCustomizationForm = false;
				this.tlcLoginName.OptionsColumn.ReadOnly = true;
				this.tlcLoginName.OptionsColumn.ShowInCustomizationForm = false;
				// 
				// tlcUserOrGroup
				// 
				resources.ApplyResources(this.tlcUserOrGroup, "tlcUserOrGroup");
				this.tlcUserOrGroup.FieldName = "USER_OR_USERGROUP";
				this.tlcUserOrGroup.Name = "tlcUserOrGroup";
				this.tlcUserOrGroup.OptionsColumn.AllowEdit = false;
				this.tlcUserOrGroup.OptionsColumn.AllowMoveToCustomizationForm = false;
				this.tlcUserOrGroup.OptionsColumn.ReadOnly = true;
				this.tlcUserOrGroup.OptionsColumn.ShowInCustomizationForm = false;
				// 
				// tlcUserName
				// 
				resources.ApplyResources(this.tlcUserName, "tlcUserName");
				this.tlcUserName.FieldName = "USER_NAME";
				this.tlcUserName.Name = "tlcUserName";
				this.tlcUserName.OptionsColumn.AllowEdit = false;
				this.tlcUserName.OptionsColumn.AllowMoveToCustomizationForm = false;
				this.tlcUserName.OptionsColumn.ShowInCustomizationForm = false;
				// 
				// tlcOnStart
				// 
				resources.ApplyResources(this.tlcOnStart, "tlcOnStart");
				this.tlcOnStart.ColumnEdit = this.rice_Chech;
				this.tlcOnStart.FieldName = "ON_START";
				this.tlcOnStart.Name = "tlcOnStart";
				this.tlcOnStart.OptionsColumn.AllowMoveToCustomizationForm = false;
				this.tlcOnStart.OptionsColumn.ShowInCustomizationForm = false;
				// 
				// tlcOnCompletion
				// 
				resources.ApplyResources(this.tlcOnCompletion, "tlcOnCompletion");
				this.tlcOnCompletion.ColumnEdit = this.rice_Chech;
				this.tlcOnCompletion.FieldName = "ON_COMPLETION";
				this.tlcOnCompletion.Name = "tlcOnCompletion";
				this.tlcOnCompletion.OptionsColumn.AllowMoveToCustomizationForm = false;
				this.tlcOnCompletion.OptionsColumn.ShowInCustomizationForm = false;
				// 
				// tlcOnDelay
				// 
				resources.ApplyResources(this.tlcOnDelay, "tlcOnDelay");
				this.tlcOnDelay.ColumnEdit = this.rice_Chech;
				this.tlcOnDelay.FieldName = "ON_DELAY";
				this.tlcOnDelay.Name = "tlcOnDelay";
				this.tlcOnDelay.OptionsColumn.AllowMoveToCustomizationForm = false;
				this.tlcOnDelay.OptionsColumn.ShowInCustomizationForm = false;
				// 
				// tlcBeforeStart
				// 
				resources.ApplyResources(this.tlcBeforeStart, "tlcBeforeStart");
				this.tlcBeforeStart.ColumnEdit = this.rise_Days;
				this.tlcBeforeStart.FieldName = "HOURS_BEFORE_FORECASTED_START";
				this.tlcBeforeStart.Name = "tlcBeforeStart";
				this.tlcBeforeStart.OptionsColumn.AllowMoveToCustomizationForm = false;
				this.tlcBeforeStart.OptionsColumn.ShowInCustomizationForm = false;
				// 
				// tlcBeforeFinish
				// 
				resources.ApplyResources(this.tlcBeforeFinish, "tlcBeforeFinish");
				this.tlcBeforeFinish.ColumnEdit = this.rise_Days;
				this.tlcBeforeFinish.FieldName = "HOURS_BEFORE_FORECASTED_FINISH";
				this.tlcBeforeFinish.Name = "tlcBeforeFinish";
				this.tlcBeforeFinish.OptionsColumn.AllowMoveToCustomizationForm = false;
				this.tlcBeforeFinish.OptionsColumn.ShowInCustomizationForm = false;
				// 
				// tlcAfterStart
				// 
				resources.ApplyResources(this.tlcAfterStart, "tlcAfterStart");
				this.tlcAfterStart.ColumnEdit = this.rise_Days;
				this.tlcAfterStart.FieldName = "HOURS_AFTER_START";
				this.tlcAfterStart.Name = "tlcAfterStart";
				this.tlcAfterStart.OptionsColumn.AllowMoveToCustomizationForm = false;
				this.tlcAfterStart.OptionsColumn.ShowInCustomizationForm = false;
				// 
				// tlcAfterFinish
				// 
				resources.ApplyResources(this.tlcAfterFinish, "tlcAfterFinish");
				this.tlcAfterFinish.ColumnEdit = this.rise_Days;
				this.tlcAfterFinish.FieldName = "HOURS_AFTER_FINISH";
				this.tlcAfterFinish.Name = "tlcAfterFinish";
				this.tlcAfterFinish.OptionsColumn.AllowMoveToCustomizationForm = false;
				this.tlcAfterFinish.OptionsColumn.ShowInCustomizationForm = false;
				// 
				// tlcRow_Status
				// 
				resources.ApplyResources(this.tlcRow_Status, "tlcRow_Status");
				this.tlcRow_Status.FieldName = "ROW_STATUS";
				this.tlcRow_Status.Name = "tlcRow_Status";
				this.tlcRow_Status.OptionsColumn.AllowEdit = false;
				this.tlcRow_Status.OptionsColumn.AllowMoveToCustomizationForm = false;
				this.tlcRow_Status.OptionsColumn.ShowInCustomizationForm = false;
				// 
				// tlcCalendarName
				// 
				resources.ApplyResources(this.tlcCalendarName, "tlcCalendarName");
				this.tlcCalendarName.ColumnEdit = this.ribeNotificationCalendar;
				this.tlcCalendarName.FieldName = "CALENDAR_NAME";
				this.tlcCalendarName.Name = "tlcCalendarName";
				this.tlcCalendarName.OptionsColumn.ReadOnly = true;
				// 
				// ribeNotificationCalendar
				// 
				resources.ApplyResources(this.ribeNotificationCalendar, "ribeNotificationCalendar");
				this.ribeNotificationCalendar.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
				this.ribeNotificationCalendar.Name = "ribeNotificationCalendar";
				this.ribeNotificationCalendar.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribeNotificationCalendar_ButtonClick);
				// 
				// tlcBudgetUtilizationAlert
				// 
				resources.ApplyResources(this.tlcBudgetUtilizationAlert, "tlcBudgetUtilizationAlert");
				this.tlcBudgetUtilizationAlert.ColumnEdit = this.ribeBudgetUtilizationAlert;
				this.tlcBudgetUtilizationAlert.FieldName = "BUDGET_EXPEDIT";
				this.tlcBudgetUtilizationAlert.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
				this.tlcBudgetUtilizationAlert.Name = "tlcBudgetUtilizationAlert";
				this.tlcBudgetUtilizationAlert.OptionsColumn.AllowMoveToCustomizationForm = false;
				this.tlcBudgetUtilizationAlert.OptionsColumn.ShowInCustomizationForm = false;
				// 
				// ribeBudgetUtilizationAlert
				// 
				resources.ApplyResources(this.ribeBudgetUtilizationAlert, "ribeBudgetUtilizationAlert");
				this.ribeBudgetUtilizationAlert.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
				this.ribeBudgetUtilizationAlert.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
				this.ribeBudgetUtilizationAlert.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
				this.ribeBudgetUtilizationAlert.Mask.EditMask = resources.GetString("ribeBudgetUtilizationAlert.Mask.EditMask");
				this.ribeBudgetUtilizationAlert.MaxValue = new decimal(new int[] {
				100,
				0,
				0,
				0});
				this.ribeBudgetUtilizationAlert.Name = "ribeBudgetUtilizationAlert";
				// 
				// tlcIdentifier
				// 
				resources.ApplyResources(this.tlcIdentifier, "tlcIdentifier");
				this.tlcIdentifier.ColumnEdit = this.rpiImage;
				this.tlcIdentifier.FieldName = "USER_OR_GROUP_IDENTIFIER";
				this.tlcIdentifier.Name = "tlcIdentifier";
				this.tlcIdentifier.OptionsColumn.AllowEdit = false;
				this.tlcIdentifier.OptionsColumn.AllowMoveToCustomizationForm = false;
				this.tlcIdentifier.OptionsColumn.ReadOnly = true;
				this.tlcIdentifier.OptionsColumn.ShowInCustomizationForm = false;
				// 
				// rpiImage
				// 
				resources.ApplyResources(this.rpiImage, "rpiImage");
				this.rpiImage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiImage.Buttons"))))});
				this.rpiImage.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiImage.Items"), ((object)(resources.GetObject("rpiImage.Items1"))), ((int)(resources.GetObject("rpiImage.Items2")))),
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiImage.Items3"), ((object)(resources.GetObject("rpiImage.Items4"))), ((int)(resources.GetObject("rpiImage.Items5"))))});
				this.rpiImage.Name = "rpiImage";
				this.rpiImage.ReadOnly = true;
				this.rpiImage.SmallImages = this.imageList;
				// 
				// imageList
				// 
				this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
				this.imageList.TransparentColor = System.Drawing.Color.Transparent;
				this.imageList.Images.SetKeyName(0, "UserGroup.png");
				this.imageList.Images.SetKeyName(1, "User.png");
				// 
				// btnUsers
				// 
				resources.ApplyResources(this.btnUsers, "btnUsers");
				this.btnUsers.Name = "btnUsers";
				this.btnUsers.Click += new System.EventHandler(this.btnUsers_Click);
				// 
				// lblEdit
				// 
				resources.ApplyResources(this.lblEdit, "lblEdit");
				this.lblEdit.Name = "lblEdit";
				// 
				// linkLabel1
				// 
				resources.ApplyResources(this.linkLabel1, "linkLabel1");
				this.linkLabel1.Name = "linkLabel1";
				this.linkLabel1.TabStop = true;
				this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
				// 
				// btnUserGroups
				// 
				resources.ApplyResources(this.btnUserGroups, "btnUserGroups");
				this.btnUserGroups.Name = "btnUserGroups";
				this.btnUserGroups.Click += new System.EventHandler(this.btnUserGroups_Click);
				// 
				// frmNotify
				// 
				resources.ApplyResources(this, "$this");
				this.Controls.Add(this.btnUserGroups);
				this.Controls.Add(this.linkLabel1);
				this.Controls.Add(this.lblEdit);
				this.Controls.Add(this.btnUsers);
				this.Controls.Add(this.xtlNotify);
				this.Controls.Add(this.btnClose);
				this.Controls.Add(this.btnSave);
				this.Controls.Add(this.label1);
				this.DoubleBuffered = true;
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.Name = "frmNotify";
				this.ShowInTaskbar = false;
				this.Load += new System.EventHandler(this.frmNotify_Load);
				((System.ComponentModel.ISupportInitialize)(this.rice_Chech)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.rise_Days)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.xtlNotify)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.ribeNotificationCalendar)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.ribeBudgetUtilizationAlert)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.rpiImage)).EndInit();
				this.ResumeLayout(false);
				this.PerformLayout();

        }
        /// <summary>
        /// Replaces the designer's editors on the alert columns. A check box shows as checked only
        /// when the cell value equals ValueChecked, and an int never equals a decimal. The checked
        /// values therefore follow the column type: ints for SQL or genealogy mode, decimals otherwise.
        /// </summary>
        void SetRepository4TreeList()
        {
            DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit checkedit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            checkedit.AutoHeight = false;

            // Genealogy mode gets ints whatever the database type, because MakeNotificationDataSet
            // types the flag columns as Int32.
            if (oTools.DB_Type == Enumerators.ControlData.DatabaseType.SQL || bIsForGenealogy)
            {
                checkedit.ValueChecked = 1;
                checkedit.ValueUnchecked = 0;
            }
            else
            {
                // Decimal case: a cell holding 1M shows as checked only because ValueChecked is
                // also 1M.
                checkedit.ValueChecked = 1M;
                checkedit.ValueUnchecked = 0M;
            }

            // Registered in the grid's RepositoryItems before it becomes a column editor, the same
            // way the designer registers its own editors.
            xtlNotify.RepositoryItems.Add(checkedit);
            // Looked up by FieldName. All three flag columns share this one instance, so a change
            // to it affects all three.
            xtlNotify.Columns["ON_START"].ColumnEdit = checkedit;
            xtlNotify.Columns["ON_COMPLETION"].ColumnEdit = checkedit;
            xtlNotify.Columns["ON_DELAY"].ColumnEdit = checkedit;

            // One spin editor shared by the four offset columns.
            DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit spinedit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            xtlNotify.RepositoryItems.Add(spinedit);
            // Range 0 to 90; the designer's editor set only the upper bound.
            spinedit.MaxValue = 90;
            spinedit.MinValue = 0;
            xtlNotify.Columns["HOURS_BEFORE_FORECASTED_START"].ColumnEdit = spinedit;
            xtlNotify.Columns["HOURS_BEFORE_FORECASTED_FINISH"].ColumnEdit = spinedit;
            xtlNotify.Columns["HOURS_AFTER_START"].ColumnEdit = spinedit;
            xtlNotify.Columns["HOURS_AFTER_FINISH"].ColumnEdit = spinedit;
        }
        /// <summary>
        /// Builds the task-mode grid. It confirms the task through the gateway, loads the order or
        /// WBS resources, merges them into the task's notification rows and binds the grid
        /// according to Vmode. Resources that already have a row are marked "EP"; those without one
        /// get a new zero-valued "NP" row. Any failure is shown and logged, and the grid is then
        /// left unbound.
        /// </summary>
        void FillNotification()
        {

            int iReturn = -1;
            string sMessage = "";
            // Only slot 0 is filled, and the array is passed whole to GetData.
            string[] sQueryNotification = new string[2];
            DataRow[] oRows;
            DataRow oNewRow = null;
            DataRow oRowNotification = null;

            Nucleus_GateWay.cWorkBreakdownStructure oWBS = null;
            DataSet oTaskDs = new DataSet();
            DataSet oNotifyDs = new DataSet();

            try
            {
                //Check whether Task has been deleted by other user 
                List<Shared.NucleusEnumerators.Task.TaskProperties> oTableFlag = new List<Shared.NucleusEnumerators.Task.TaskProperties>();
                string sTaskDeleted = string.Empty;

                // oWBS is null at this point, so a gateway object is always created.
                if (oWBS == null)
                    oWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

                // Asks only for IS_DELETED. Table 0 of the result is also used below as the
                // notification table, so it must carry LOGIN_NAME, ROW_STATUS, TASK_ID and the
                // alert columns.
                oTableFlag.Add(Shared.NucleusEnumerators.Task.TaskProperties.IS_DELETED);
                 // A non-success result throws with the gateway's message, which the catch below
                 // shows; nothing is bound in that case.
                 if (oWBS.GetTaskDetails(iTASK_ID, 0, oTableFlag, ref oTaskDs, ref sTaskDeleted)
                     != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCEEDED)
                 {
                     throw new Exception(sTaskDeleted);
                 }

                // Order resources, limited to users that are not disabled and belong to at least
                // one group, because of the inner join on USERS_IN_GROUP. The OUTER APPLY picks
                // one calendar per user, preferring the user's own calendar (PREF 1) over a group
                // calendar (PREF 2); a user with neither gets null calendar columns. DISTINCT
                // folds the copies the group join makes, so a user in two groups yields one row.
                if (sOrder_WBS == "O")
                {
                    sQueryNotification[0] = "*, SELECT DISTINCT ORDER_RESOURCES.LOGIN_NAME , USER_MSTR.USER_NAME, " +
                        " ORDER_RESOURCES.EDIT_WBS , 'O' AS ROW_STATUS,D.CALENDAR_NAME ,D.CALENDAR_ID " +
                        " FROM ORDER_RESOURCES " +
                        " INNER JOIN USER_MSTR ON ORDER_RESOURCES.LOGIN_NAME = USER_MSTR.LOGIN_NAME " +
                        " AND USER_MSTR.USERDISABLED=0 " +
                        " INNER JOIN USERS_IN_GROUP ON USERS_IN_GROUP.LOGIN_NAME = USER_MSTR.LOGIN_NAME " +
                        " OUTER APPLY (SELECT TOP 1 LOGIN_NAME,CALENDAR_ID,calendar_name FROM ( " +
                        " SELECT LOGIN_NAME, UM.CALENDAR_ID,calendar_name,1 PREF FROM USER_MSTR UM " +
                        " INNER JOIN CALENDAR_MASTER CM ON CM.CALENDAR_ID = UM.CALENDAR_ID " +
                        " UNION SELECT LOGIN_NAME, UG.CALENDAR_ID,calendar_name, 2 PREF " +
                        " FROM USER_GROUP_MSTR UG " +
                        " INNER JOIN USERS_IN_GROUP UIG ON UIG.GROUP_CODE = UG.GROUP_CODE  " +
                        " INNER JOIN CALENDAR_MASTER CM ON CM.CALENDAR_ID = UG.CALENDAR_ID) AA " +
                        " WHERE USER_MSTR.LOGIN_NAME = AA.LOGIN_NAME " +
                        " AND USER_MSTR.USERDISABLED=0 ORDER BY PREF) AS D " +
                        " WHERE ORDER_RESOURCES.ORDER_ID= " + iOrder_WBS_ID;
                }
                else if (sOrder_WBS == "W")
                {
                    // WBS users, in the same shape as the order query. It reads WBS_PERMISSION
                    // instead of EDIT_WBS and has no USERDISABLED filter.
                    sQueryNotification[0] = "*,SELECT DISTINCT WBS_USERS.LOGIN_NAME , USER_MSTR.USER_NAME,  " +
                        " WBS_USERS.WBS_PERMISSION , 'O' AS ROW_STATUS,D.CALENDAR_NAME ,D.CALENDAR_ID  " +
                        " FROM WBS_USERS " +
                        " INNER JOIN USER_MSTR ON WBS_USERS.LOGIN_NAME = USER_MSTR.LOGIN_NAME " +
                        " INNER JOIN USERS_IN_GROUP ON USERS_IN_GROUP.LOGIN_NAME = USER_MSTR.LOGIN_NAME " +
                        " OUTER APPLY (SELECT TOP 1 LOGIN_NAME,CALENDAR_ID,calendar_name FROM ( " +
                        " SELECT LOGIN_NAME, UM.CALENDAR_ID,calendar_name,1 PREF FROM USER_MSTR UM " +
                        " INNER JOIN CALENDAR_MASTER CM ON CM.CALENDAR_ID = UM.CALENDAR_ID " +
                        " UNION SELECT LOGIN_NAME, UG.CALENDAR_ID,calendar_name, 2 PREF  " +
                        " FROM USER_GROUP_MSTR UG " +
                        " INNER JOIN USERS_IN_GROUP UIG ON UIG.GROUP_CODE = UG.GROUP_CODE " +
                        " INNER JOIN CALENDAR_MASTER CM ON CM.CALENDAR_ID = UG.CALENDAR_ID) AA " +
                        " WHERE USER_MSTR.LOGIN_NAME = AA.LOGIN_NAME ORDER BY PREF) AS D " +
                        " WHERE WBS_USERS.WBS_ID =" + iOrder_WBS_ID;
                }

                // A return of 1 means success here and in GetDate; anything else throws sMessage.
                iReturn = oTools.GetData(oTools.Native, sQueryNotification, ref oNotifyDs, ref sMessage);
                if (iReturn != 1)
                    throw new Exception(sMessage);

                // The database date, not the local clock, stamps LAST_EDITED_ON on the rows
                // created below.
                string dbDate = string.Empty;
                iReturn = oWFTools.GetDate(ref dbDate, ref sMessage);
                if (iReturn != 1)
                    throw new Exception(sMessage);

                // The tables are copied because a DataTable can belong to only one DataSet. Table
                // 0 becomes the notification rows and table 1 the resources.
                oDsNotify.Tables.Add(oTaskDs.Tables[0].Copy());
                oDsNotify.Tables.Add(oNotifyDs.Tables[0].Copy());
                // Matches each resource to notification rows by LOGIN_NAME. Notification rows
                // whose login is not among the resources keep the status they were loaded with.
                foreach (DataRow dr in oDsNotify.Tables[1].Rows)
                {
                    oRows = oDsNotify.Tables[0].Select("LOGIN_NAME='" + dr["LOGIN_NAME"].ToString() + "'");
                    if (oRows.Length > 0)
                    {
                        foreach (DataRow drow in oRows)
                        {
                            // "EP" marks a stored row whose user is still a resource.
                            // CellValueChanged turns an edit on such a row into ROW_EDIT "U".
                            drow["ROW_STATUS"] = "EP";
                        }
                        // Committing makes the status part of the row's original values. Save
                        // decisions read ROW_STATUS and ROW_EDIT, not RowState.
                        oDsNotify.Tables[0].AcceptChanges();
                    }
                    else
                    {
                        // A resource with no notification gets a row with every flag and offset
                        // set to 0.
                        oNewRow = oDsNotify.Tables[0].NewRow();
                        oNewRow["TASK_ID"] = iTASK_ID;
                        oNewRow["LOGIN_NAME"] = dr["LOGIN_NAME"].ToString();
                        oNewRow["USER_NAME"] = dr["USER_NAME"].ToString();
                        oNewRow["ON_START"] = 0;
                        oNewRow["ON_COMPLETION"] = 0;
                        oNewRow["ON_DELAY"] = 0;
                        oNewRow["HOURS_BEFORE_FORECASTED_START"] = 0;
                        oNewRow["HOURS_BEFORE_FORECASTED_FINISH"] = 0;
                        oNewRow["HOURS_AFTER_START"] = 0;
                        oNewRow["HOURS_AFTER_FINISH"] = 0;
                        oNewRow["LAST_EDITED_ON"] = dbDate;
                        oNewRow["LAST_EDITED_BY"] = oTools.LoginName;
                        // "NP" together with ROW_EDIT "A" means the save turns this row into an
                        // add, whether or not it was edited.
                        oNewRow["ROW_STATUS"] = "NP";
                        oNewRow["ROW_EDIT"] = "A";
                        oDsNotify.Tables[0].Rows.Add(oNewRow);
                        oDsNotify.AcceptChanges();
                    }

                }

             // Mode 0 lists every row except deleted ones.
             if (Vmode == 0)
             {
                 xtlNotify.RootValue = null;
                 // Deleted rows are hidden rather than removed, so Save can still send them as
                 // deletes.
                 oDsNotify.Tables[0].DefaultView.RowFilter = "ROW_STATUS <> 'D'";
                 xtlNotify.DataSource = oDsNotify.Tables[0].DefaultView;
             }
             else if (Vmode == 1)
             {
                 btnUsers.Enabled = false;
                 xtlNotify.RootValue = null;
                 oDsNotify.Tables[0].DefaultView.RowFilter = "ROW_STATUS <> 'D'and LOGIN_NAME = '" + oTools.LoginName + "'";
                 xtlNotify.DataSource = oDsNotify.Tables[0].DefaultView;
             }
             else
             {
                 btnUsers.Enabled = false;
                 oDsNotify.Clear();
                 oNewRow = oDsNotify.Tables[0].NewRow();
                 oNewRow["TASK_ID"] = iTASK_ID;
                 oNewRow["LOGIN_NAME"] = oTools.LoginName;
                 oNewRow["USER_NAME"] = oTools.UserName;
                 oNewRow["ON_START"] = 0;
                 oNewRow["ON_COMPLETION"] = 0;
                 oNewRow["ON_DELAY"] = 0;
                 oNewRow["HOURS_BEFORE_FORECASTED_START"] = 0;
                 oNewRow["HOURS_BEFORE_FORECASTED_FINISH"] = 0;
                 oNewRow["HOURS_AFTER_START"] = 0;
                 oNewRow["HOURS_AFTER_FINISH"] = 0;
                 oNewRow["LAST_EDITED_ON"] = dbDate;
                 oNewRow["LAST_EDITED_BY"] = oTools.LoginName;
                 oNewRow["ROW_STATUS"] = "C";
                 oNewRow["ROW_EDIT"] = "A";
                 oDsNotify.Tables[0].Rows.Add(oNewRow);
                 oDsNotify.AcceptChanges();
                 xtlNotify.RootValue = null;
                 oDsNotify.Tables[0].DefaultView.RowFilter = "ROW_STATUS <> 'D'";
                 xtlNotify.DataSource = oDsNotify.Tables[0].DefaultView;
             }
            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                oTools.ErrorLog(excp.ToString(), excp.Message, " ", this.Name, " WorkBreakdown");
                }
                catch { }
            }

        }
        /// <summary>
        /// Builds the empty genealogy table. Flags are Int32 to match the int check values used in
        /// genealogy mode; offsets and BUDGET_EXPEDIT are decimal. USER_OR_USERGROUP is given no
        /// type, so it defaults to string. A row fills either LOGIN_NAME or GROUP_CODE, not both.
        /// </summary>
        DataSet MakeNotificationDataSet()
        {
            DataSet dsForNotification = new DataSet();
            dsForNotification.Tables.Add();

            dsForNotification.Tables[0].Columns.Add("USER_OR_USERGROUP");
            dsForNotification.Tables[0].Columns.Add("LOGIN_NAME", typeof(string));
            dsForNotification.Tables[0].Columns.Add("USER_NAME", typeof(string));
            dsForNotification.Tables[0].Columns.Add("GROUP_CODE", typeof(Int32));
            dsForNotification.Tables[0].Columns.Add("GROUP_DESC", typeof(string));
            dsForNotification.Tables[0].Columns.Add("ON_START", typeof(Int32));
            dsForNotification.Tables[0].Columns.Add("ON_COMPLETION", typeof(Int32));
            dsForNotification.Tables[0].Columns.Add("ON_DELAY", typeof(Int32));
            dsForNotification.Tables[0].Columns.Add("HOURS_BEFORE_FORECASTED_START", typeof(decimal));
            dsForNotification.Tables[0].Columns.Add("HOURS_BEFORE_FORECASTED_FINISH", typeof(decimal));
            dsForNotification.Tables[0].Columns.Add("HOURS_AFTER_START", typeof(decimal));
            dsForNotification.Tables[0].Columns.Add("HOURS_AFTER_FINISH", typeof(decimal));
            dsForNotification.Tables[0].Columns.Add("ROW_STATUS", typeof(string));
            dsForNotification.Tables[0].Columns.Add("ROW_EDIT", typeof(string));
            dsForNotification.Tables[0].Columns.Add("BUDGET_EXPEDIT", typeof(decimal));
            // Holds 1 for a user row and 0 for a group row, as set by the fill and picker code.
            dsForNotification.Tables[0].Columns.Add("USER_OR_GROUP_IDENTIFIER", typeof(Int32));

            dsForNotification.AcceptChanges();

            return dsForNotification;

        }
        /// <summary>
        /// Loads genealogy recipients through the gateway and flattens the NOTIFICATION_USER and
        /// NOTIFICATION_GROUP tables into one grid table. User rows show the login name and get
        /// identifier 1; group rows show GROUP_DESC and get identifier 0. Errors are shown and
        /// logged, and the grid then stays unbound.
        /// </summary>
        void FillNotificationForTaskGenealogy()
        {
            string[] squeryNotification = new string[2];
            string sMessage = string.Empty;
            Nucleus_GateWay.cWorkBreakdownStructure oWbs = null;
            DataSet oTempDs = new DataSet();
            DataRow oRow = null;
            try
            {
                oWbs = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                if (oWbs.GetNotificationForTaskGenealogy(iGeno_Key, ref oTempDs, ref sMessage)
                    != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCEEDED)
                {
                    throw new Exception(sMessage);
                }

                // A fresh table replaces whatever oDsGenoNotify held.
                oDsGenoNotify = MakeNotificationDataSet();
                for (int iUser = 0; iUser < oTempDs.Tables["NOTIFICATION_USER"].Rows.Count; iUser++)
                {
                    oRow = oDsGenoNotify.Tables[0].NewRow();
                    oRow["USER_OR_USERGROUP"] = oTempDs.Tables["NOTIFICATION_USER"].Rows[iUser]["LOGIN_NAME"].ToString();
                    oRow["LOGIN_NAME"] = oTempDs.Tables["NOTIFICATION_USER"].Rows[iUser]["LOGIN_NAME"].ToString();
                    oRow["USER_NAME"] = oTempDs.Tables["NOTIFICATION_USER"].Rows[iUser]["USER_NAME"].ToString();
                    // Flags and offsets pass through ToString and Convert. A null value in the
                    // gateway table becomes an empty string, which makes Convert throw a
                    // FormatException that ends in the catch.
                    oRow["ON_START"] = Convert.ToInt32(oTempDs.Tables["NOTIFICATION_USER"].Rows[iUser]["ON_START"].ToString());
                    oRow["ON_COMPLETION"] = Convert.ToInt32(oTempDs.Tables["NOTIFICATION_USER"].Rows[iUser]["ON_COMPLETION"].ToString());
                    oRow["ON_DELAY"] = Convert.ToInt32(oTempDs.Tables["NOTIFICATION_USER"].Rows[iUser]["ON_DELAY"].ToString());
                    oRow["HOURS_BEFORE_FORECASTED_START"] = Convert.ToDecimal(oTempDs.Tables["NOTIFICATION_USER"].Rows[iUser]["HOURS_BEFORE_FORECASTED_START"].ToString());
                    oRow["HOURS_BEFORE_FORECASTED_FINISH"] = Convert.ToDecimal(oTempDs.Tables["NOTIFICATION_USER"].Rows[iUser]["HOURS_BEFORE_FORECASTED_FINISH"].ToString());
                    oRow["HOURS_AFTER_START"] = Convert.ToDecimal(oTempDs.Tables["NOTIFICATION_USER"].Rows[iUser]["HOURS_AFTER_START"].ToString());
                    oRow["HOURS_AFTER_FINISH"] = Convert.ToDecimal(oTempDs.Tables["NOTIFICATION_USER"].Rows[iUser]["HOURS_AFTER_FINISH"].ToString());
                    oRow["ROW_STATUS"] = oTempDs.Tables["NOTIFICATION_USER"].Rows[iUser]["ROW_STATUS"].ToString();
                    oRow["ROW_EDIT"] = oTempDs.Tables["NOTIFICATION_USER"].Rows[iUser]["ROW_EDIT"].ToString();
                    oRow["USER_OR_GROUP_IDENTIFIER"] = 1;
                    // BUDGET_EXPEDIT is optional: an empty value leaves the cell DBNull instead of
                    // 0.
                    if (oTempDs.Tables["NOTIFICATION_USER"].Rows[iUser]["BUDGET_EXPEDIT"].ToString().Length > 0)
                    {
                        oRow["BUDGET_EXPEDIT"] = Convert.ToDecimal(oTempDs.Tables["NOTIFICATION_USER"].Rows[iUser]["BUDGET_EXPEDIT"].ToString());
                    }
                    oDsGenoNotify.Tables[0].Rows.Add(oRow);
                }
                oDsGenoNotify.AcceptChanges();

                for (int iGroup = 0; iGroup < oTempDs.Tables["NOTIFICATION_GROUP"].Rows.Count; iGroup++)
                {
                    oRow = oDsGenoNotify.Tables[0].NewRow();
                    // Group rows leave LOGIN_NAME empty. SelectUserGroups and the save filters
                    // tell them apart from user rows by that.
                    oRow["USER_OR_USERGROUP"] = oTempDs.Tables["NOTIFICATION_GROUP"].Rows[iGroup]["GROUP_DESC"].ToString();
                    oRow["GROUP_CODE"] = oTempDs.Tables["NOTIFICATION_GROUP"].Rows[iGroup]["GROUP_CODE"].ToString();
                    oRow["GROUP_DESC"] = oTempDs.Tables["NOTIFICATION_GROUP"].Rows[iGroup]["GROUP_DESC"].ToString();
                    oRow["ON_START"] = Convert.ToInt32(oTempDs.Tables["NOTIFICATION_GROUP"].Rows[iGroup]["ON_START"].ToString());
                    oRow["ON_COMPLETION"] = Convert.ToInt32(oTempDs.Tables["NOTIFICATION_GROUP"].Rows[iGroup]["ON_COMPLETION"].ToString());
                    oRow["ON_DELAY"] = Convert.ToInt32(oTempDs.Tables["NOTIFICATION_GROUP"].Rows[iGroup]["ON_DELAY"].ToString());
                    oRow["HOURS_BEFORE_FORECASTED_START"] = Convert.ToDecimal(oTempDs.Tables["NOTIFICATION_GROUP"].Rows[iGroup]["HOURS_BEFORE_FORECASTED_START"].ToString());
                    oRow["HOURS_BEFORE_FORECASTED_FINISH"] = Convert.ToDecimal(oTempDs.Tables["NOTIFICATION_GROUP"].Rows[iGroup]["HOURS_BEFORE_FORECASTED_FINISH"].ToString());
                    oRow["HOURS_AFTER_START"] = Convert.ToDecimal(oTempDs.Tables["NOTIFICATION_GROUP"].Rows[iGroup]["HOURS_AFTER_START"].ToString());
                    oRow["HOURS_AFTER_FINISH"] = Convert.ToDecimal(oTempDs.Tables["NOTIFICATION_GROUP"].Rows[iGroup]["HOURS_AFTER_FINISH"].ToString());
                    oRow["ROW_STATUS"] = oTempDs.Tables["NOTIFICATION_GROUP"].Rows[iGroup]["ROW_STATUS"].ToString();
                    oRow["ROW_EDIT"] = oTempDs.Tables["NOTIFICATION_GROUP"].Rows[iGroup]["ROW_EDIT"].ToString();
                    oRow["USER_OR_GROUP_IDENTIFIER"] = 0;
                    if (oTempDs.Tables["NOTIFICATION_GROUP"].Rows[iGroup]["BUDGET_EXPEDIT"].ToString().Length > 0)
                    {
                        oRow["BUDGET_EXPEDIT"] = Convert.ToDecimal(oTempDs.Tables["NOTIFICATION_GROUP"].Rows[iGroup]["BUDGET_EXPEDIT"].ToString());
                    }
                    oDsGenoNotify.Tables[0].Rows.Add(oRow);
                }
                oDsGenoNotify.AcceptChanges();

                xtlNotify.RootValue = null;
                // Same filter as task mode: rows marked 'D' stay in the table for Save but are
                // hidden.
                oDsGenoNotify.Tables[0].DefaultView.RowFilter = "ROW_STATUS <> 'D'";
                xtlNotify.DataSource = oDsGenoNotify.Tables[0].DefaultView;

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " WorkBreakdown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the user picker and merges its result into the active dataset. In genealogy mode
        /// the picker gets a copy of the user rows only, and its result is merged back by login. In
        /// task mode it works on oDsNotify directly. A status message and wait cursor are shown
        /// meanwhile and reset in finally.
        /// </summary>
        void SelectUsers()
        {

            int iReturn = -1;
            string sMessage = "";
            try
            {
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16939"));
                Cursor.Current = Cursors.WaitCursor;

                Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);
                bool bIsFound = false;
                // Group rows are left out, since the picker and the merge below match on
                // LOGIN_NAME and group rows have none.
                if (bIsForGenealogy)//for task genealogy group have no login filed but USER_OR_USERGROUP filed.
                {
                    DataSet dsGroup = new DataSet();
                    DataTable dtGroup = new DataTable();
                    // Clone copies only the schema. ImportRow then copies each user row with its
                    // values and row state.
                    dtGroup = oDsGenoNotify.Tables[0].Clone();
                    dsGroup.Tables.Add(dtGroup);
                    foreach (DataRow dr in oDsGenoNotify.Tables[0].Rows)
                    {
                        if ((dr["GROUP_CODE"] == DBNull.Value || !(dr["GROUP_CODE"].ToString().Length > 0)))
                        {
                            dsGroup.Tables[0].ImportRow(dr);
                        }
                    }
                    dsGroup.AcceptChanges();

                    // A result other than 1 with a blank message is not treated as an error; the
                    // code goes on and merges whatever dsGroup holds.
                    iReturn = oSearch.Get_SelectUsers(ref dsGroup, ref sMessage, false, null);
                    if (iReturn != 1)
                    {
                        if (sMessage.Trim().Length > 0)
                            throw new Exception(sMessage);
                    }

                    // For each returned row, an existing row with that login takes the returned
                    // ROW_STATUS. A missing row is imported; if its status is "A" it first gets
                    // identifier 1, the login as display text, and zero flags and offsets.
                    if (dsGroup != null && dsGroup.Tables.Count > 0 && dsGroup.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsGroup.Tables[0].Rows)
                        {
                            bIsFound = false;
                            foreach (DataRow drow in oDsGenoNotify.Tables[0].Rows)
                            {
                                // Only rows with a login can match, so group rows are never
                                // changed here.
                                if ((drow["LOGIN_NAME"] != DBNull.Value && drow["LOGIN_NAME"].ToString().Length > 0)
                                    && (drow["LOGIN_NAME"].ToString() == dr["LOGIN_NAME"].ToString()))
                                {
                                    drow["ROW_STATUS"] = dr["ROW_STATUS"].ToString();
                                    bIsFound = true;
                                    break;
                                }
                            }
                            if (!bIsFound)
                            {
                                // Returned rows with other statuses are imported as they are.
                                if (dr["ROW_STATUS"].ToString() == "A")
                                {
                                    dr["USER_OR_USERGROUP"] = dr["LOGIN_NAME"].ToString();
                                    dr["USER_OR_GROUP_IDENTIFIER"] = 1;
                                    dr["ON_START"] = 0;
                                    dr["ON_COMPLETION"] = 0;
                                    dr["ON_DELAY"] = 0;
                                    dr["HOURS_BEFORE_FORECASTED_START"] = 0;
                                    dr["HOURS_BEFORE_FORECASTED_FINISH"] = 0;
                                    dr["HOURS_AFTER_START"] = 0;
                                    dr["HOURS_AFTER_FINISH"] = 0;
                                }

                                oDsGenoNotify.Tables[0].ImportRow(dr);
                                oDsGenoNotify.AcceptChanges();
                            }
                        }

                        oDsGenoNotify.AcceptChanges();

                        xtlNotify.RootValue = null;
                        oDsGenoNotify.Tables[0].DefaultView.RowFilter = "ROW_STATUS <> 'D'";
                        xtlNotify.DataSource = oDsGenoNotify.Tables[0].DefaultView;
                    }
                }
                else
                {
                    // Task mode passes oDsNotify itself by ref, so the picker edits, and may
                    // replace, the dataset the grid shows. The grid is rebound below.
                    iReturn = oSearch.Get_SelectUsers(ref oDsNotify, ref sMessage, false, null);
                    if (iReturn != 1)
                    {
                        if (sMessage.Trim().Length > 0)
                            throw new Exception(sMessage);
                    }

                    if (oDsNotify != null && oDsNotify.Tables.Count > 0 && oDsNotify.Tables[0].Rows.Count > 0)
                    {
                        // Drops any primary key on table 0, so no uniqueness constraint remains on
                        // it after the picker returns.
                        if (oDsNotify.Tables[0].PrimaryKey != null)
                            oDsNotify.Tables[0].PrimaryKey = null;

                        // Database date used to stamp the newly picked rows.
                        string dbDate = string.Empty;
                        iReturn = oWFTools.GetDate(ref dbDate, ref sMessage);
                        if (iReturn != 1)
                            throw new Exception(sMessage);

                        foreach (DataRow dr in oDsNotify.Tables[0].Rows)
                        {
                            // Only newly picked rows, status "A" with no TASK_ID yet, are
                            // completed. They get this task, zero flags and offsets, and the
                            // current login and date as last editor.
                            if (dr["ROW_STATUS"].ToString() == "A" && (dr["TASK_ID"].ToString() == "" || dr["TASK_ID"].ToString() == null))
                            {
                                dr["TASK_ID"] = iTASK_ID;
                                dr["ON_START"] = 0;
                                dr["ON_COMPLETION"] = 0;
                                dr["ON_DELAY"] = 0;
                                dr["HOURS_BEFORE_FORECASTED_START"] = 0;
                                dr["HOURS_BEFORE_FORECASTED_FINISH"] = 0;
                                dr["HOURS_AFTER_START"] = 0;
                                dr["HOURS_AFTER_FINISH"] = 0;
                                dr["LAST_EDITED_BY"] = oTools.LoginName;
                                dr["LAST_EDITED_ON"] = dbDate;
                                oDsNotify.AcceptChanges();
                            }
                        }

                        // Rebound because the table or its rows may have changed under the grid.
                        xtlNotify.RootValue = null;
                        oDsNotify.Tables[0].DefaultView.RowFilter = "ROW_STATUS <> 'D'";
                        xtlNotify.DataSource = oDsNotify.Tables[0].DefaultView;
                    }
                }

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Genealogy-only group picker, the counterpart of the genealogy branch of SelectUsers.
        /// Only group rows, those without LOGIN_NAME, go to the picker, and its results are merged
        /// back by GROUP_CODE. It reads oDsGenoNotify.Tables[0], which exists only after the
        /// genealogy fill, and its button is shown only in that mode.
        /// </summary>
        void SelectUserGroups()
        {

            int iReturn = -1;
            string sMessage = "";
            try
            {
                oTools.Msg(WMsg.MsgManager.GetMessage("M_16939"));
                Cursor.Current = Cursors.WaitCursor;

                Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);
                DataSet dsGroup = new DataSet();
                DataTable dtGroup = new DataTable();
                bool bIsFound = false;
                dtGroup = oDsGenoNotify.Tables[0].Clone();
                dsGroup.Tables.Add(dtGroup);
                foreach (DataRow dr in oDsGenoNotify.Tables[0].Rows)
                {
                    if ((dr["LOGIN_NAME"] == DBNull.Value || !(dr["LOGIN_NAME"].ToString().Length > 0)))
                    {
                        dsGroup.Tables[0].ImportRow(dr);
                    }
                }
                dsGroup.AcceptChanges();

                iReturn = oSearch.Get_SelectGroups(ref dsGroup, ref sMessage);
                if (iReturn != 1)
                {
                    if (sMessage.Trim().Length > 0)
                        throw new Exception(sMessage);
                }

                if (dsGroup != null && dsGroup.Tables.Count > 0 && dsGroup.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in dsGroup.Tables[0].Rows)
                    {
                        bIsFound = false;
                        foreach (DataRow drow in oDsGenoNotify.Tables[0].Rows)
                        {
                            // Codes are compared as integers, so a stored "7" matches a returned
                            // "07". A group code that is not numeric throws and ends in the catch.
                            if ((drow["GROUP_CODE"] != DBNull.Value && drow["GROUP_CODE"].ToString().Length > 0)
                                && (Convert.ToInt32(drow["GROUP_CODE"].ToString()) == Convert.ToInt32(dr["GROUP_CODE"].ToString())))
                            {
                                drow["ROW_STATUS"] = dr["ROW_STATUS"].ToString();
                                bIsFound = true;
                                break;
                            }
                        }
                        if (!bIsFound)
                        {
                            // A new group row with status "A" gets its description as display
                            // text, identifier 0, and zero flags and offsets before it is
                            // imported.
                            if (dr["ROW_STATUS"].ToString() == "A")
                            {
                                dr["USER_OR_USERGROUP"] = dr["GROUP_DESC"].ToString();
                                dr["USER_OR_GROUP_IDENTIFIER"] = 0;
                                dr["ON_START"] = 0;
                                dr["ON_COMPLETION"] = 0;
                                dr["ON_DELAY"] = 0;
                                dr["HOURS_BEFORE_FORECASTED_START"] = 0;
                                dr["HOURS_BEFORE_FORECASTED_FINISH"] = 0;
                                dr["HOURS_AFTER_START"] = 0;
                                dr["HOURS_AFTER_FINISH"] = 0;
                            }
                            oDsGenoNotify.Tables[0].ImportRow(dr);
                            oDsGenoNotify.AcceptChanges();
                        }
                    }
                    oDsGenoNotify.AcceptChanges();

                    xtlNotify.RootValue = null;
                    oDsGenoNotify.Tables[0].DefaultView.RowFilter = "ROW_STATUS <> 'D'";
                    xtlNotify.DataSource = oDsGenoNotify.Tables[0].DefaultView;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Saves genealogy recipients. It normalises the status codes on a copy of oDsGenoNotify
        /// and fills the gateway's manage-notification schema with one INPUT_MAIN row plus manage
        /// and delete rows for users and groups, then submits it. Rows that come back with
        /// _PROCESS_STATUS_ -1 are shown in a help window and the form stays open. Otherwise a
        /// success message is shown and the form closes.
        /// </summary>
        void UpdateNotificationTaskGenealogy()
        {
            Nucleus_GateWay.cWorkBreakdownStructure oWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
            Nucleus_GateWay.cUtilities oUtils = new Nucleus_GateWay.cUtilities(ref oTools); ;
            DataSet oSchemaDs = new DataSet();
            DataSet oNotificationDs = new DataSet();
            DataSet oReturnedDs = new DataSet();
            DataTable dtInvalidTask = new DataTable();
            DataRow[] drArr = null;
            DataRow dr = null;
            string sMessage = string.Empty;

            try
            {
                if (oDsGenoNotify != null && oDsGenoNotify.Tables.Count > 0 && oDsGenoNotify.Tables[0].Rows.Count > 0)
                {
                    // Works on a copy, so a failed save leaves the grid's codes untouched for
                    // another attempt.
                    oNotificationDs = oDsGenoNotify.Copy();
                    foreach (DataRow drow in oNotificationDs.Tables[0].Rows)
                    {
                        // A blank status or a blank ROW_EDIT gives "A", "D" stays "D", and
                        // anything else takes ROW_EDIT. For example, a row with status "O" edited
                        // in the grid gets ROW_EDIT "U" and is sent as an update; an untouched one
                        // whose ROW_EDIT is "O" ends as "O" and is sent nowhere.
                        if (drow["ROW_STATUS"] != DBNull.Value && drow["ROW_STATUS"].ToString().Trim() != string.Empty)
                        {
                            if (drow["ROW_EDIT"] == DBNull.Value || drow["ROW_EDIT"].ToString().Trim() == string.Empty)
                            {
                                drow["ROW_STATUS"] = "A";
                            }
                            else
                            {
                                if (drow["ROW_STATUS"].ToString().Trim() != "D")
                                {
                                    drow["ROW_STATUS"] = drow["ROW_EDIT"];
                                }
                            }
                        }
                        else
                            drow["ROW_STATUS"] = "A";
                    }
                    oNotificationDs.Tables[0].AcceptChanges();
                }

                // The gateway supplies the empty schema tables, and the table names filled below
                // must match them.
                if (oWBS.GetSchemaManageNotificationForTaskGenealogy(ref oSchemaDs, ref sMessage)
                    != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCEEDED)
                {
                    throw new Exception(sMessage);
                }

                // fill INPUT_MAIN
                dr = oSchemaDs.Tables["INPUT_MAIN"].NewRow();
                // Every detail row below uses this same PROCESS_ID, so all of them belong to this
                // one INPUT_MAIN row.
                dr["PROCESS_ID"] = iGeno_Key;
                dr["GENO_KEY"] = iGeno_Key;
                oSchemaDs.Tables["INPUT_MAIN"].Rows.Add(dr);
                oSchemaDs.AcceptChanges();


                // fill MANAGE_NOTIFICATION_USER
                drArr = oNotificationDs.Tables[0].Select("(ROW_STATUS = 'A' OR ROW_STATUS = 'U') AND LOGIN_NAME <> '' AND LOGIN_NAME IS NOT NULL");
                if (drArr != null && drArr.Length > 0)
                {
                    for (int iRow = 0; iRow < drArr.Length; iRow++)
                    {
                        dr = oSchemaDs.Tables["MANAGE_NOTIFICATION_USER"].NewRow();
                        dr["PROCESS_ID"] = iGeno_Key;
                        dr["LOGIN_NAME"] = drArr[iRow]["LOGIN_NAME"].ToString();

                        // Empty source cells are skipped, leaving the schema column at its
                        // default.
                        if (drArr[iRow]["ON_START"].ToString().Length > 0)
                            dr["ON_START"] = Convert.ToInt32(drArr[iRow]["ON_START"].ToString());

                        if (drArr[iRow]["ON_COMPLETION"].ToString().Length > 0)
                            dr["ON_COMPLETION"] = Convert.ToInt32(drArr[iRow]["ON_COMPLETION"].ToString());

                        if (drArr[iRow]["ON_DELAY"].ToString().Length > 0)
                            dr["ON_DELAY"] = Convert.ToInt32(drArr[iRow]["ON_DELAY"].ToString());

                        if (drArr[iRow]["HOURS_BEFORE_FORECASTED_START"].ToString().Length > 0)
                            dr["HOURS_BEFORE_START"] = Convert.ToDecimal(drArr[iRow]["HOURS_BEFORE_FORECASTED_START"].ToString());

                        if (drArr[iRow]["HOURS_BEFORE_FORECASTED_FINISH"].ToString().Length > 0)
                            dr["HOURS_BEFORE_FINISH"] = Convert.ToDecimal(drArr[iRow]["HOURS_BEFORE_FORECASTED_FINISH"].ToString());

                        if (drArr[iRow]["HOURS_AFTER_START"].ToString().Length > 0)
                            dr["HOURS_AFTER_START"] = Convert.ToDecimal(drArr[iRow]["HOURS_AFTER_START"].ToString());

                        if (drArr[iRow]["HOURS_AFTER_FINISH"].ToString().Length > 0)
                            dr["HOURS_AFTER_FINISH"] = Convert.ToDecimal(drArr[iRow]["HOURS_AFTER_FINISH"].ToString());

                        if (drArr[iRow]["BUDGET_EXPEDIT"].ToString().Length > 0)
                            dr["BUDGET_EXPEDIT"] = Convert.ToDecimal(drArr[iRow]["BUDGET_EXPEDIT"].ToString());
                        
                        oSchemaDs.Tables["MANAGE_NOTIFICATION_USER"].Rows.Add(dr);
                        oSchemaDs.AcceptChanges();
                    }
                }

                // fill DELETE_NOTIFICATION_USER
                drArr = oNotificationDs.Tables[0].Select("ROW_STATUS = 'D'  AND LOGIN_NAME <> '' AND LOGIN_NAME IS NOT NULL");
                if (drArr != null && drArr.Length > 0)
                {
                    for (int iRow = 0; iRow < drArr.Length; iRow++)
                    {
                        dr = oSchemaDs.Tables["DELETE_NOTIFICATION_USER"].NewRow();
                        dr["PROCESS_ID"] = iGeno_Key;
                        dr["LOGIN_NAME"] = drArr[iRow]["LOGIN_NAME"].ToString();
                        oSchemaDs.Tables["DELETE_NOTIFICATION_USER"].Rows.Add(dr);
                        oSchemaDs.AcceptChanges();
                    }
                }

                // fill MANAGE_NOTIFICATION_GROUP
                drArr = oNotificationDs.Tables[0].Select("(ROW_STATUS = 'A' OR ROW_STATUS = 'U')  AND GROUP_CODE IS NOT NULL");
                if (drArr != null && drArr.Length > 0)
                {
                    for (int iRow = 0; iRow < drArr.Length; iRow++)
                    {
                        dr = oSchemaDs.Tables["MANAGE_NOTIFICATION_GROUP"].NewRow();
                        dr["PROCESS_ID"] = iGeno_Key;
                        dr["GROUP_CODE"] = Convert.ToInt32(drArr[iRow]["GROUP_CODE"].ToString());

                        if (drArr[iRow]["ON_START"].ToString().Length > 0)
                            dr["ON_START"] = Convert.ToInt32(drArr[iRow]["ON_START"].ToString());

                        if (drArr[iRow]["ON_COMPLETION"].ToString().Length > 0)
                            dr["ON_COMPLETION"] = Convert.ToInt32(drArr[iRow]["ON_COMPLETION"].ToString());

                        if (drArr[iRow]["ON_DELAY"].ToString().Length > 0)
                            dr["ON_DELAY"] = Convert.ToInt32(drArr[iRow]["ON_DELAY"].ToString());

                        if (drArr[iRow]["HOURS_BEFORE_FORECASTED_START"].ToString().Length > 0)
                            dr["HOURS_BEFORE_START"] = Convert.ToDecimal(drArr[iRow]["HOURS_BEFORE_FORECASTED_START"].ToString());

                        if (drArr[iRow]["HOURS_BEFORE_FORECASTED_FINISH"].ToString().Length > 0)
                            dr["HOURS_BEFORE_FINISH"] = Convert.ToDecimal(drArr[iRow]["HOURS_BEFORE_FORECASTED_FINISH"].ToString());

                        if (drArr[iRow]["HOURS_AFTER_START"].ToString().Length > 0)
                            dr["HOURS_AFTER_START"] = Convert.ToDecimal(drArr[iRow]["HOURS_AFTER_START"].ToString());

                        if (drArr[iRow]["HOURS_AFTER_FINISH"].ToString().Length > 0)
                            dr["HOURS_AFTER_FINISH"] = Convert.ToDecimal(drArr[iRow]["HOURS_AFTER_FINISH"].ToString());

                        if (drArr[iRow]["BUDGET_EXPEDIT"].ToString().Length > 0)
                            dr["BUDGET_EXPEDIT"] = Convert.ToDecimal(drArr[iRow]["BUDGET_EXPEDIT"].ToString());

                        oSchemaDs.Tables["MANAGE_NOTIFICATION_GROUP"].Rows.Add(dr);
                        oSchemaDs.AcceptChanges();
                    }
                }

                // fill DELETE_NOTIFICATION_GROUP
                drArr = oNotificationDs.Tables[0].Select("ROW_STATUS = 'D'   AND GROUP_CODE IS NOT NULL");
                if (drArr != null && drArr.Length > 0)
                {
                    for (int iRow = 0; iRow < drArr.Length; iRow++)
                    {
                        dr = oSchemaDs.Tables["DELETE_NOTIFICATION_GROUP"].NewRow();
                        dr["PROCESS_ID"] = iGeno_Key;
                        dr["GROUP_CODE"] = Convert.ToInt32(drArr[iRow]["GROUP_CODE"].ToString());
                        oSchemaDs.Tables["DELETE_NOTIFICATION_GROUP"].Rows.Add(dr);
                        oSchemaDs.AcceptChanges();
                    }
                }

                 // Only FAILED throws; any other return falls through to the per-row status check.
                 if (oWBS.ManageNotificationForTaskgenealogy(ref oSchemaDs, ref sMessage) == Shared.NucleusEnumerators.ReturnCode_Nucleus.FAILED)
                {
                    throw new Exception(sMessage);
                }

                 // The gateway reports per-row results in a _PROCESS_STATUS_ column on INPUT_MAIN;
                 // rows with -1 are listed as failed.
                 if (oSchemaDs.Tables["INPUT_MAIN"].Columns.Contains("_PROCESS_STATUS_"))
                 {
                     drArr = null;
                     drArr = oSchemaDs.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ = '-1'");
                     if (drArr != null && drArr.Length > 0)
                     {
                         dtInvalidTask = oSchemaDs.Tables["INPUT_MAIN"].Clone();
                         bool bOption, bResult;
                         for (int itsk = 0; itsk < drArr.Length; itsk++)
                         {
                             dtInvalidTask.ImportRow(drArr[itsk]);
                         }
                         // Constraints are off so that merging the cloned rows cannot be rejected
                         // by constraint checks.
                         oReturnedDs.EnforceConstraints = false;
                         oReturnedDs.Merge(dtInvalidTask);
                         bOption = false;
                         bResult = false;
   
                         oUtils = new Nucleus_GateWay.cUtilities(ref oTools);
                         oUtils.ShowHelpWindow(ref oSchemaDs, oReturnedDs, "Manage notification failed. ", bOption, ref bResult, true, false);
                         // Returning here keeps the form open with the user's edits.
                         return;
                     }
                 }

                // Reached when no row failed; shows the success message and closes the form.
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4372"), 2100062, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " WorkBreakdown");
                }
                catch { }
            }
            finally
            { }
        }

        /// <summary>
        /// Saves task-mode notifications. With BMultiple the current task's rows are copied to
        /// every selected task, taking over a stored row wherever that login already has one;
        /// otherwise oDsNotify is copied as it is. Status codes are normalised, and rows are sorted
        /// into the ADD, UPDATE and DELETE tables of the task schema, with one INPUT_MAIN row per
        /// selected task. ManageTask submits them; per-task failures open a help window and keep
        /// the form open, and success closes it.
        /// </summary>
        void UpdateNotification()
        {
            int iReturn = -1;
            string sMessage = "";
            string[] strQueryNotification = new string[1];
            string dbDate = string.Empty;
            
            System.Text.StringBuilder sbTASK_ID = new System.Text.StringBuilder();
            DataSet dsFromQuery = new DataSet();
            DataSet dsNotification = new DataSet();
            DataTable dtInvalidTask = new DataTable();
            Nucleus_GateWay.cWorkBreakdownStructure oWBS = null;
            DataSet oSchemaDs = null;
            DataRow dr = null;
            DataRow dr1 = null;
            DataRow[] drArr1 = null;
            DataRow[] drarr = null;
            DataSet oTempDs = new DataSet();
            DataSet dsReturned = new DataSet();
            bool bIsFound = false;
            DataRow[] dRow = null;
            Nucleus_GateWay.cUtilities oUtils = null;

            try
            {
                if (oDsNotify != null && oDsNotify.Tables.Count > 0 && oDsNotify.Tables[0].Rows.Count > 0)
                {
                    if (BMultiple)
                    {
                        // Ids are joined for the IN list; for example, {12, 15} gives "12,15".
                        string strTaskIds = string.Join(",", iSelectedTaskIds);
                        // Reads every stored notification of the selected tasks, each tagged 'O'
                        // in both ROW_STATUS and ROW_EDIT.
                        strQueryNotification[0] = @"*, SELECT WBS_NOTIFICATION.TASK_ID, WBS_NOTIFICATION.LOGIN_NAME, WBS_NOTIFICATION.ON_START, 
                            WBS_NOTIFICATION.ON_COMPLETION, WBS_NOTIFICATION.ON_DELAY, WBS_NOTIFICATION.HOURS_BEFORE_FORECASTED_START, 
                            WBS_NOTIFICATION.HOURS_BEFORE_FORECASTED_FINISH, WBS_NOTIFICATION.HOURS_AFTER_START, 
                            WBS_NOTIFICATION.HOURS_AFTER_FINISH, WBS_NOTIFICATION.LAST_EDITED_BY, WBS_NOTIFICATION.LAST_EDITED_ON, 
                            USER_MSTR.USER_NAME, 'O' AS ROW_STATUS,'O' AS ROW_EDIT , WBS_NOTIFICATION .BUDGET_EXPEDIT 
                            FROM WBS_DETAILS INNER JOIN WBS_NOTIFICATION ON 
                            WBS_DETAILS.TASK_ID = WBS_NOTIFICATION.TASK_ID 
                            LEFT OUTER JOIN 
                            USER_MSTR ON WBS_NOTIFICATION.LOGIN_NAME = USER_MSTR.LOGIN_NAME 
                            WHERE WBS_NOTIFICATION.TASK_ID  IN (" + strTaskIds + ")";
                        iReturn = oTools.GetData(oTools.Native, strQueryNotification, ref dsFromQuery, ref sMessage);
                        // Template rows are every row of the current task, hidden deleted ones
                        // included, since the filter is on TASK_ID only.
                        DataRow[] drNotifyRow = oDsNotify.Tables[0].Select("TASK_ID=" + iTASK_ID);
                        // Clone copies only the schema; the loops below fill it.
                        oTempDs = oDsNotify.Clone();
                        sbTASK_ID = new System.Text.StringBuilder();
                        foreach (int iTask in iSelectedTaskIds)
                        {
                            sbTASK_ID.Append(iTask.ToString() + ",");
                            for (int iRow = 0; iRow < drNotifyRow.Length; iRow++)
                            {
                                bIsFound = false;
                                // For each selected task and template row: if that login already
                                // has a stored row for that task, the stored row takes the
                                // template's flags, offsets and budget, with a blank budget
                                // becoming 0, and is imported. Otherwise the template row itself
                                // is imported with its TASK_ID switched to that task.
                                if (dsFromQuery != null && dsFromQuery.Tables.Count > 0 && dsFromQuery.Tables[0].Rows.Count > 0)
                                {
                                    // Example: current task 12, selected {12, 15}, login x stored
                                    // only for task 12. For 12 the stored row is updated; for 15
                                    // the template is imported with TASK_ID 15 and its own codes,
                                    // so an NP template row is later sent as an add.
                                    dRow = dsFromQuery.Tables[0].Select("LOGIN_NAME='" + drNotifyRow[iRow]["LOGIN_NAME"].ToString() + "'" + " AND TASK_ID=" + iTask+"");
                                    if (dRow.Length > 0)
                                    {

                                        if (drNotifyRow[iRow]["BUDGET_EXPEDIT"].ToString().Length > 0)
                                            dRow[0]["BUDGET_EXPEDIT"] = drNotifyRow[iRow]["BUDGET_EXPEDIT"];
                                        else
                                            dRow[0]["BUDGET_EXPEDIT"] = 0;

                                        dRow[0]["ON_START"] = drNotifyRow[iRow]["ON_START"];
                                        dRow[0]["ON_COMPLETION"] = drNotifyRow[iRow]["ON_COMPLETION"];
                                        dRow[0]["ON_DELAY"] = drNotifyRow[iRow]["ON_DELAY"];
                                        dRow[0]["HOURS_BEFORE_FORECASTED_START"] = drNotifyRow[iRow]["HOURS_BEFORE_FORECASTED_START"];
                                        dRow[0]["HOURS_BEFORE_FORECASTED_FINISH"] = drNotifyRow[iRow]["HOURS_BEFORE_FORECASTED_FINISH"];
                                        dRow[0]["HOURS_AFTER_START"] = drNotifyRow[iRow]["HOURS_AFTER_START"];
                                        dRow[0]["HOURS_AFTER_FINISH"] = drNotifyRow[iRow]["HOURS_AFTER_FINISH"];
                                        // EP with ROW_EDIT "U" makes the normalisation below send
                                        // this stored row as an update.
                                        dRow[0]["ROW_STATUS"] = "EP";
                                        dRow[0]["ROW_EDIT"] = "U";
                                        bIsFound = true;
                                        oTempDs.Tables[0].ImportRow(dRow[0]);
                                    }
                                }
                                if (!bIsFound)
                                {
                                    // TASK_ID is changed on the live grid row before each import,
                                    // so the imported copy carries the target task.
                                    drNotifyRow[iRow]["TASK_ID"] = iTask;
                                    oTempDs.Tables[0].ImportRow(drNotifyRow[iRow]);
                                }
                            }
                        }

                        // Puts the current task id back on the template rows once the copies are
                        // made.
                        for (int iRow = 0; iRow < drNotifyRow.Length; iRow++)
                            drNotifyRow[iRow]["TASK_ID"] = iTASK_ID;

                        oTempDs.AcceptChanges();
                    }
                    else
                        oTempDs = oDsNotify.Copy();

                    // "NP" rows with ROW_EDIT "A" become adds. "EP" rows with any ROW_EDIT other
                    // than "O" take it, so an edited one becomes "U", and an untouched EP row
                    // whose ROW_EDIT is "O" is sent nowhere. Other statuses follow the genealogy
                    // rules: a blank ROW_EDIT gives "A", "D" stays, and otherwise the status takes
                    // ROW_EDIT. A blank status gives "A".
                    foreach (DataRow drow in oTempDs.Tables[0].Rows)
                    {
                        if (drow["ROW_STATUS"] != DBNull.Value && drow["ROW_STATUS"].ToString().Trim() != string.Empty)
                        {
                            if (drow["ROW_STATUS"].ToString().Trim()== "NP")
                            {
                                if (drow["ROW_EDIT"]=="O")
                                {
                                }
                                else
                                {
                                    drow["ROW_STATUS"] = "A";
                                }
                            }
                            else if (drow["ROW_STATUS"].ToString().Trim() == "EP")
                            {
                                if (drow["ROW_EDIT"]=="O")
                                {
                                }
                                else
                                {
                                    drow["ROW_STATUS"] = drow["ROW_EDIT"];
                                }
                            }
                            else if (drow["ROW_EDIT"] == DBNull.Value || drow["ROW_EDIT"].ToString().Trim() == string.Empty)
                                drow["ROW_STATUS"] = "A";
                            else
                            {

                                if (drow["ROW_STATUS"].ToString().Trim() != "D")
                                    drow["ROW_STATUS"] = drow["ROW_EDIT"];
                            }
                        }
                        else
                            drow["ROW_STATUS"] = "A";
                    }
                    oTempDs.Tables[0].AcceptChanges();
                }

                oWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                oSchemaDs = new DataSet();
                // Fetches the empty task schema for the Add operation. Its ADD_NOTIFICATION,
                // UPDATE_NOTIFICATION, DELETE_NOTIFICATION and INPUT_MAIN tables are filled below.
                if (oWBS.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.Add, ref oSchemaDs, ref sMessage) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCEEDED)
                {
                    throw new Exception(sMessage);
                }

                drarr = oTempDs.Tables[0].Select("ROW_STATUS = 'A'");
                if (drarr != null && drarr.Length > 0)
                {
                    for (int iRow = 0; iRow < drarr.Length; iRow++)
                    {
                        dr = oSchemaDs.Tables["ADD_NOTIFICATION"].NewRow();
                        // PROCESS_ID is the row's own TASK_ID, the same value the INPUT_MAIN row
                        // for that task carries.
                        dr["PROCESS_ID"] = Convert.ToInt32(drarr[iRow]["TASK_ID"].ToString());
                        dr["LOGIN_NAME"] = drarr[iRow]["LOGIN_NAME"].ToString();

                        // Blank cells are skipped, so the schema column keeps its default. The
                        // forecasted-start and forecasted-finish offsets are renamed to
                        // HOURS_BEFORE_START and HOURS_BEFORE_FINISH.
                        if (drarr[iRow]["ON_START"].ToString().Length > 0)
                            dr["ON_START"] = Convert.ToInt32(drarr[iRow]["ON_START"].ToString());

                        if (drarr[iRow]["ON_COMPLETION"].ToString().Length > 0)
                            dr["ON_COMPLETION"] = Convert.ToInt32(drarr[iRow]["ON_COMPLETION"].ToString());

                        if (drarr[iRow]["ON_DELAY"].ToString().Length > 0)
                            dr["ON_DELAY"] = Convert.ToInt32(drarr[iRow]["ON_DELAY"].ToString());

                        if (drarr[iRow]["HOURS_BEFORE_FORECASTED_START"].ToString().Length > 0)
                            dr["HOURS_BEFORE_START"] = Convert.ToDecimal(drarr[iRow]["HOURS_BEFORE_FORECASTED_START"].ToString());

                        if (drarr[iRow]["HOURS_BEFORE_FORECASTED_FINISH"].ToString().Length > 0)
                            dr["HOURS_BEFORE_FINISH"] = Convert.ToDecimal(drarr[iRow]["HOURS_BEFORE_FORECASTED_FINISH"].ToString());

                        if (drarr[iRow]["HOURS_AFTER_START"].ToString().Length > 0)
                            dr["HOURS_AFTER_START"] = Convert.ToDecimal(drarr[iRow]["HOURS_AFTER_START"].ToString());

                        if (drarr[iRow]["HOURS_AFTER_FINISH"].ToString().Length > 0)
                            dr["HOURS_AFTER_FINISH"] = Convert.ToDecimal(drarr[iRow]["HOURS_AFTER_FINISH"].ToString());

                        if (drarr[iRow]["BUDGET_EXPEDIT"].ToString().Length > 0)
                            dr["BUDGET_EXPEDIT"] = Convert.ToDecimal(drarr[iRow]["BUDGET_EXPEDIT"].ToString());
                        oSchemaDs.Tables["ADD_NOTIFICATION"].Rows.Add(dr);
                        oSchemaDs.AcceptChanges();
                    }
                }

                // Updates carry the same fields as adds.
                drarr = oTempDs.Tables[0].Select("ROW_STATUS = 'U'");
                if (drarr != null && drarr.Length > 0)
                {
                    for (int iRow = 0; iRow < drarr.Length; iRow++)
                    {
                        dr1 = oSchemaDs.Tables["UPDATE_NOTIFICATION"].NewRow();
                        dr1["PROCESS_ID"] = Convert.ToInt32(drarr[iRow]["TASK_ID"].ToString());
                        dr1["LOGIN_NAME"] = drarr[iRow]["LOGIN_NAME"].ToString();

                        if (drarr[iRow]["ON_START"].ToString().Length > 0)
                            dr1["ON_START"] = Convert.ToInt32(drarr[iRow]["ON_START"].ToString());

                        if (drarr[iRow]["ON_COMPLETION"].ToString().Length > 0)
                            dr1["ON_COMPLETION"] = Convert.ToInt32(drarr[iRow]["ON_COMPLETION"].ToString());

                        if (drarr[iRow]["ON_DELAY"].ToString().Length > 0)
                            dr1["ON_DELAY"] = Convert.ToInt32(drarr[iRow]["ON_DELAY"].ToString());

                        if (drarr[iRow]["HOURS_BEFORE_FORECASTED_START"].ToString().Length > 0)
                            dr1["HOURS_BEFORE_START"] = Convert.ToDecimal(drarr[iRow]["HOURS_BEFORE_FORECASTED_START"].ToString());

                        if (drarr[iRow]["HOURS_BEFORE_FORECASTED_FINISH"].ToString().Length > 0)
                            dr1["HOURS_BEFORE_FINISH"] = Convert.ToDecimal(drarr[iRow]["HOURS_BEFORE_FORECASTED_FINISH"].ToString());

                        if (drarr[iRow]["HOURS_AFTER_START"].ToString().Length > 0)
                            dr1["HOURS_AFTER_START"] = Convert.ToDecimal(drarr[iRow]["HOURS_AFTER_START"].ToString());

                        if (drarr[iRow]["HOURS_AFTER_FINISH"].ToString().Length > 0)
                            dr1["HOURS_AFTER_FINISH"] = Convert.ToDecimal(drarr[iRow]["HOURS_AFTER_FINISH"].ToString());

                        if (drarr[iRow]["BUDGET_EXPEDIT"].ToString().Length > 0)
                            dr1["BUDGET_EXPEDIT"] = Convert.ToDecimal(drarr[iRow]["BUDGET_EXPEDIT"].ToString());
                        oSchemaDs.Tables["UPDATE_NOTIFICATION"].Rows.Add(dr1);
                        oSchemaDs.AcceptChanges();
                    }
                }

                // Deletes carry only the task and the login.
                drarr = oTempDs.Tables[0].Select("ROW_STATUS = 'D'");
                if (drarr != null && drarr.Length > 0)
                {
                    for (int iRow = 0; iRow < drarr.Length; iRow++)
                    {
                        dr1 = oSchemaDs.Tables["DELETE_NOTIFICATION"].NewRow();
                        dr1["PROCESS_ID"] = Convert.ToInt32(drarr[iRow]["TASK_ID"].ToString());
                        dr1["LOGIN_NAME"] = drarr[iRow]["LOGIN_NAME"].ToString();
                        oSchemaDs.Tables["DELETE_NOTIFICATION"].Rows.Add(dr1);
                        oSchemaDs.AcceptChanges();
                    }
                }

                // With nothing to add, update or delete, no gateway call is made and the success
                // message still shows.
                if (oSchemaDs.Tables["ADD_NOTIFICATION"].Rows.Count > 0
                    || oSchemaDs.Tables["UPDATE_NOTIFICATION"].Rows.Count > 0
                    || oSchemaDs.Tables["DELETE_NOTIFICATION"].Rows.Count > 0)
                {
                    // INPUT_MAIN rows come only from ISelectedTaskIds, so the caller sets it for a
                    // single task too. Each id becomes both PROCESS_ID and TASK_ID.
                    foreach (int iTask in iSelectedTaskIds)
                    {
                        dr1 = oSchemaDs.Tables["INPUT_MAIN"].NewRow();
                        dr1["PROCESS_ID"] = iTask;
                        dr1["TASK_ID"] = iTask;
                        oSchemaDs.Tables["INPUT_MAIN"].Rows.Add(dr1);
                    }
                    oSchemaDs.AcceptChanges();

                    // Any result other than SUCCEEDED throws with the gateway's message.
                    if (oWBS.ManageTask(Shared.NucleusEnumerators.Task.Operations.Add, ref oSchemaDs, ref sMessage)
                        != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCEEDED)
                    {
                        throw new Exception(sMessage);
                    }

                    // Rows with _PROCESS_STATUS_ -1 are the tasks the gateway did not update. They
                    // are listed in a help window and the form stays open.
                    if (oSchemaDs.Tables["INPUT_MAIN"].Columns.Contains("_PROCESS_STATUS_"))
                    {
                        dRow = null;
                        dRow = oSchemaDs.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ = '-1'");
                        if (dRow != null && dRow.Length > 0)
                        {
                            dtInvalidTask = oSchemaDs.Tables["INPUT_MAIN"].Clone();
                            bool bOption, bResult;
                            for (int itsk = 0; itsk < dRow.Length; itsk++)
                            {
                                dtInvalidTask.ImportRow(dRow[itsk]);
                            }
                            dsReturned.EnforceConstraints = false;
                            dsReturned.Merge(dtInvalidTask);
                            bOption = false;
                            bResult = false;

                            oUtils = new Nucleus_GateWay.cUtilities(ref oTools);
                            oUtils.ShowHelpWindow(ref oSchemaDs, dsReturned, "Task update operation failed for the followings tasks.", bOption, ref bResult, true, false);
                            return;
                        }
                    }
                }
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4372"), 2100062, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            catch (Exception exp1)
            {
                // Errors are shown with an information icon and logged, and the form stays open so
                // the save can be retried.
                MessageBox.Show(exp1.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                    oTools.ErrorLog(exp1.ToString(), exp1.Message, " ", this.Name, " WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                sMessage = "";
                strQueryNotification = null;
                sbTASK_ID = null;
                dsFromQuery = null;
                dsNotification = null;
                oWBS = null;
                oSchemaDs = null;
            }
        }

        /// <summary>
        /// Shows a message box only for non-empty text; any exception while showing it is
        /// swallowed.
        /// </summary>
        void ShowMessage(string sMessage, MessageBoxIcon oMesageIcon)
        {
            try
            {
                if (sMessage != string.Empty && sMessage.Length > 0)
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, oMesageIcon);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Runs in this order: localisation, then editors and column layout, then the data fill
        /// that binds the grid, then UI customisation and CWEI initialisation. The fill methods
        /// catch their own errors; anything else is shown through ShowMessage.
        /// </summary>
        private void frmNotify_Load(object sender, EventArgs e)
        {
            try
            {
                oTools.Localize(this, Shared.Enumerators.FormID.WBSNotification);

                SetRepository4TreeList();
                SetControls();

                if (bIsForGenealogy)
                {
                    FillNotificationForTaskGenealogy();
                }
                else
                {
                      FillNotification();
                }
                   Localise();

                CWEIManager oCwei = null;
                object oMe = null;

                oCwei = new CWEIManager(ref oTools);
                oMe = this;
                string sError = string.Empty;

                // A result other than 1 is not acted on, and the form stays usable.
                if (oCwei.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name,
                    this.Name, ref oMe, ref sError) != 1)
                {
                }
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message, System.Windows.Forms.MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// Genealogy mode shows the identifier icon and the user-or-group name as the first two
        /// columns, and hides the login, user name and calendar columns and the mail link. Task
        /// mode hides the identifier, user-or-group and calendar columns and the User Groups
        /// button.
        /// </summary>
        private void SetControls()
        {
            if (bIsForGenealogy)
            {
                linkLabel1.Visible = false;
                btnUserGroups.Visible = true;
                btnUsers.Visible = true;        

                tlcIdentifier.Visible = true;
                tlcIdentifier.VisibleIndex = 0;
                
                tlcUserOrGroup.Visible = true;
                tlcUserOrGroup.VisibleIndex = 1;

                tlcLoginName.Visible = false;
                tlcLoginName.VisibleIndex = -1;

                tlcUserName.Visible = false;
                tlcUserName.VisibleIndex = -1;
                tlcCalendarName.Visible = false;
              tlcCalendarName.VisibleIndex = -1;
            }
            else
            {
                btnUsers.Visible = true;
                btnUserGroups.Visible = false;

                tlcUserOrGroup.Visible = false;
                tlcUserOrGroup.VisibleIndex = -1;

                tlcIdentifier.Visible = false;
                tlcIdentifier.VisibleIndex = -1;
                tlcCalendarName.Visible = false;
                tlcCalendarName.VisibleIndex = -1;
            }
        }

        /// <summary>
        /// Applies the assembly's UI customisation to this form. A result other than 1, or an
        /// exception, is ignored.
        /// </summary>
        private void Localise()
        {
            Shared.CGuiApi oGuiApi = new Shared.CGuiApi();
            Form oForm = null;
            string sMessage = string.Empty;

            try
            {
                oForm = this;
                if (oGuiApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref oForm, ref sMessage) != 1)
                    return;
          }
             catch { }
        }

        /// <summary>
        /// Routes to the genealogy or the task save. Both catch their own errors, so this catch
        /// covers only what escapes them.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (bIsForGenealogy)
                {
                    UpdateNotificationTaskGenealogy();
                }
                else
                {
                    UpdateNotification();
                }
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Tracks edits for Save on the first selected node. Status "O" or "EP" gets ROW_EDIT "U",
        /// "NP" gets "A", and any other status, such as "A", "C" or "D", keeps its ROW_EDIT.
        /// EndCurrentEdit then posts the pending edit; exceptions are ignored.
        /// </summary>
        private void xtlNotify_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            try
            {
                // With no selected node there is no row to mark.
                if (xtlNotify.Selection.Count == 0)
                    return;
                if (xtlNotify.Selection[0]["ROW_STATUS"].ToString() == "O")
                {
                    xtlNotify.Selection[0]["ROW_EDIT"] = "U";
                }
                else if (xtlNotify.Selection[0]["ROW_STATUS"].ToString() == "NP")
                {
                    xtlNotify.Selection[0]["ROW_EDIT"] = "A";
                }
                else if (xtlNotify.Selection[0]["ROW_STATUS"].ToString() == "EP")
                {
                    xtlNotify.Selection[0]["ROW_EDIT"] = "U";
                }
                xtlNotify.EndCurrentEdit();
            }
            catch { }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnUsers_Click(object sender, EventArgs e)
        {
            SelectUsers();
        }

        /// <summary>
        /// Opens the mail configuration dialog for iWBS_ID modally. Errors are only logged, not
        /// shown.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {

                frmNotificationMailConfig notiViewer = new frmNotificationMailConfig(ref oTools, Shared.NucleusEnumerators.Nucleus_Objects.WBS);
                notiViewer.ipWBS_ID = iWBS_ID;
                notiViewer.ShowDialog();

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the calendar picker and applies its choice to the first selected node. ROW_EDIT is
        /// first marked the same way as in CellValueChanged, and EndCurrentEdit runs before the
        /// calendar name and id are written.
        /// </summary>
        private void ribeNotificationCalendar_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {

                Utilities.frmCalendarUserList oUserCalendarList = new Utilities.frmCalendarUserList(ref oTools);
                      oUserCalendarList.StartPosition = FormStartPosition.CenterScreen;
                oUserCalendarList.ShowDialog();

                // An empty name or an id of -1 leaves the row unchanged.
                if (oUserCalendarList.Calendername !=string.Empty && oUserCalendarList.CalenderId !=-1)
                {
                                
                if (xtlNotify.Selection.Count == 0)
                  return;

                if (xtlNotify.Selection[0]["ROW_STATUS"].ToString() == "O")
                {
                    xtlNotify.Selection[0]["ROW_EDIT"] = "U";
                }
                else if (xtlNotify.Selection[0]["ROW_STATUS"].ToString() == "NP")
                {
                    xtlNotify.Selection[0]["ROW_EDIT"] = "A";
                }
                else if (xtlNotify.Selection[0]["ROW_STATUS"].ToString() == "EP")
                {
                    xtlNotify.Selection[0]["ROW_EDIT"] = "U";
                }

                xtlNotify.EndCurrentEdit();
                xtlNotify.Selection[0]["CALENDAR_NAME"] = oUserCalendarList.Calendername;
                xtlNotify.Selection[0]["CALENDAR_ID"] = oUserCalendarList.CalenderId;
                }
            }
            catch (Exception ex)
            {
                // Errors are shown through GetMessage using the exception text.
                MessageBox.Show(oTools.GetMessage(ex.Message, 2100062, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void cmbResource_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// SelectUserGroups handles its own errors; anything that escapes it is ignored here.
        /// </summary>
        private void btnUserGroups_Click(object sender, EventArgs e)
        {
            try
            {
                SelectUserGroups();
            }
            catch
            {
            }
        }
    }
}
