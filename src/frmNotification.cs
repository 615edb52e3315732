/*
 * Loads notification settings for a set of tasks, or for a genealogy key, and shows them in two
 * DevExpress grids: one for task-level events and one for rule-level events. A constructor stores
 * the context and the load handler picks the path: SetControls arranges columns and buttons, then
 * FillNotification or FillNotificationForTaskGenealogy fills the data. FillNotification fetches
 * everything into the shared oDsTaskDetails dataset, adds placeholder rows for missing event
 * types, and binds each grid to a table's DefaultView. SelectEditorTask then locks or unlocks the
 * BEFORE_EVENT and ON_DELAY_EVENT columns based on the row it is given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace WorkBreakdown
{
    public partial class frmNotification : System.Windows.Forms.Form
    {

        #region Global Variables
        /// <summary>
        /// Shared tools object handed in by reference; supplies the application name and error log
        /// used in FillNotification, and is passed on to WBSFunctions and the gateway object.
        /// </summary>
        private Shared.Tools oTools;

        /// <summary>
        /// Task ids whose notifications are fetched; the whole array goes to GetTaskNotification in
        /// one call. It stays null when the genealogy constructor is used.
        /// </summary>
        private int[] iTASK_ID;
        /// <summary>
        /// When true, FillNotification discards the fetched rows and shows blank templates instead
        /// of one task's settings.
        /// </summary>
        private bool bMultiple = false;

        private int iOrder_WBS_ID = 0;
        private int iOrder_ID = -1;
        private string sOrder_WBS = string.Empty;

        /// <summary>
        /// Built from oTools in both data constructors.
        /// </summary>
        private WBSFunctions oWFTools;

        private int Vmode = 0;
        /// <summary>
        /// Set only by the genealogy constructor; -1 otherwise.
        /// </summary>
        private int iGeno_Key = -1;
        /// <summary>
        /// Selects the column layout in SetControls, the fill method in the load handler, and
        /// whether SelectEditorTask reads GROUP_DESC.
        /// </summary>
        private bool bIsForGenealogy = false;

        private DataTable oDtSelTasks = new DataTable();
        private DataSet oDsNotify = new DataSet();
        private DataSet oDsNotifyGroup = new DataSet();
        /// <summary>
        /// Holds every table returned by GetTaskNotification; both grids bind to views of its
        /// tables, so grid edits land here.
        /// </summary>
        private DataSet oDsTaskDetails = new DataSet();
        /// <summary>
        /// Snapshot of the fetched data taken just before the task table is cleared for the
        /// blank-template case.
        /// </summary>
        private DataSet oDsTaskDetailsTskOrginal = new DataSet();
        /// <summary>
        /// Snapshot of the fetched data taken just before the rule table is cleared and rebuilt.
        /// </summary>
        private DataSet oDsTaskDetailsRuleOrginal = new DataSet();
        private DataSet oDsGenoNotify = new DataSet();

        /// <summary>
        /// Event type of the row last passed to SelectEditorTask, stored as text such as "2".
        /// </summary>
        private string sPropertyFieldName = string.Empty;
        #endregion

        #region Controls
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Task grid, bound to the TASK_NOTIFICATION_DETAILS view.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcTask;
        private DevExpress.XtraGrid.Views.Grid.GridView gvTask;
        private DevExpress.XtraGrid.Columns.GridColumn gcOnEvent_T;
        private DevExpress.XtraGrid.Columns.GridColumn gcBeforeEvent_T;
        private DevExpress.XtraGrid.Columns.GridColumn gcAfterEvent_T;
        private DevExpress.XtraGrid.Columns.GridColumn gcWhenDelayed_T;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiOnEventCheckEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView gvTasks;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn23;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn18;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn19;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn20;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn21;
        private DevExpress.XtraGrid.Columns.GridColumn gc_T_APPROVAL_OF_STAGE;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        /// <summary>
        /// Rule grid, bound to the TASK_RULE_NOTIFICATION_DETAILS view, or hidden with its group
        /// box when no rules exist.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcRule;
        private DevExpress.XtraGrid.Views.Grid.GridView gvRule;
        private DevExpress.XtraGrid.Columns.GridColumn gcLoginName_R;
        private DevExpress.XtraGrid.Columns.GridColumn gcOnEvent_R;
        private DevExpress.XtraGrid.Columns.GridColumn gcBeforeEvent_R;
        private DevExpress.XtraGrid.Columns.GridColumn gcAfterEvent_R;
        private DevExpress.XtraGrid.Columns.GridColumn gcWhenDelayed_R;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiRuleOnEventCheckEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn14;
        private DevExpress.XtraGrid.Columns.GridColumn gcLoginName_T;
        private DevExpress.XtraGrid.Columns.GridColumn gcNotificationType_T;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiOnDelayEventCheckEdit;
        /// <summary>
        /// Spin editor that SelectEditorTask puts back on BEFORE_EVENT after event types 1 or 3
        /// have removed it.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiBeforeEventNumericUpDown;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiAfterEventNumericUpDown;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiNotificationType;
        private System.Windows.Forms.Button btnTskAddUsers;
        private System.Windows.Forms.Button btnTskRemoveUsers;
        private System.Windows.Forms.Button btnRuleRemoveUsers;
        private System.Windows.Forms.Button btnRuleAddUsers;
        private DevExpress.XtraGrid.Columns.GridColumn gcRuleset;
        private DevExpress.XtraGrid.Columns.GridColumn gcRuleDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcNotificationTypeRule;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiRuleOnDelayEventCheckEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiRuleBeforeEventNumericUpDown;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiRuleAfterEventNumericUpDown;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiRuleNotificationType;
        private System.Windows.Forms.Button btnTskAddUserGroups;
        private DevExpress.XtraGrid.Columns.GridColumn gcUserOrGroup_T;
        private DevExpress.XtraGrid.Columns.GridColumn gcIdentifier_T;
        private System.Windows.Forms.ImageList imageList;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiIdentifier;
        private System.Windows.Forms.ContextMenuStrip cmnuGridTasks;
        private System.Windows.Forms.ToolStripMenuItem tsmExpandAll;
        private System.Windows.Forms.ContextMenuStrip cmnuGridRules;
        private System.Windows.Forms.ToolStripMenuItem tsmExpandAll_R;
        private System.Windows.Forms.ToolStripMenuItem tsmCollapseAll_R;
        private System.Windows.Forms.ToolStripMenuItem tsmCollapseAll;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Function to initialize Notification/ EscaletionRule

        /// <summary>
        /// Task-mode constructor; chaining to this() builds the controls before any state is set.
        /// bIsForGenealogy stays false, so the load handler takes the FillNotification path.
        /// </summary>
        public frmNotification(bool vbMultiple, ref Shared.Tools roTools, int iOrderID, int[] viTASKID, int viOrder_WBS_ID, string vsOrder_WBS, int viMode)
            : this()
        {
            oTools = roTools;
            iTASK_ID = viTASKID;
            bMultiple = vbMultiple;

            iOrder_WBS_ID = viOrder_WBS_ID;
            sOrder_WBS = vsOrder_WBS;
            oWFTools = new WBSFunctions(ref oTools);
            Vmode = viMode;
        }

        /// <summary>
        /// Genealogy-mode constructor; sets the flag that switches the layout, the fill method and
        /// the editability rules. No task ids are stored.
        /// </summary>
        public frmNotification(ref Shared.Tools roTools, int iGenoKey)
            : this()
        {
            oTools = roTools;
            oWFTools = new WBSFunctions(ref oTools);
            iGeno_Key = iGenoKey;
            bIsForGenealogy = true;
        }
        #endregion

        #region Default Constractur
        /// <summary>
        /// Builds the designer controls only; both data constructors chain here first.
        /// </summary>
        public frmNotification()
        {
            InitializeComponent();
        }
        #endregion



        #region Function To Set Controls
        /// <summary>
        /// Both branches set column visibility and order: VisibleIndex -1 hides a column, while 0
        /// and 1 put the identifier and user-or-group columns first. Genealogy mode shows both add
        /// buttons and hides the login column. Task mode shows only Add Users and leaves the login
        /// column as the designer set it.
        /// </summary>
        void SetControls()
        {
            if (bIsForGenealogy)
            {
                btnTskAddUserGroups.Visible = true;
                btnTskAddUsers.Visible = true;

                gcIdentifier_T.Visible = true;
                gcIdentifier_T.VisibleIndex = 0;
                gcUserOrGroup_T.Visible = true;
                gcUserOrGroup_T.VisibleIndex = 1;
                gcLoginName_T.Visible = false;
                gcLoginName_T.VisibleIndex = -1;
            }
            else
            {
                btnTskAddUsers.Visible = true;
                btnTskAddUserGroups.Visible = false;

                gcUserOrGroup_T.Visible = false;
                gcUserOrGroup_T.VisibleIndex = -1;
                gcIdentifier_T.Visible = false;
                gcIdentifier_T.VisibleIndex = -1;
            }
        }
        #endregion

        #region Form Load

        /// <summary>
        /// SetControls must run first so the columns are arranged before data binds. An exception
        /// that escapes either fill method is caught here and discarded, so the form still opens.
        /// </summary>
        private void frmNotification_Load(object sender, EventArgs e)
        {
            try
            {
                SetControls();

                if (bIsForGenealogy)
                {
                    FillNotificationForTaskGenealogy();
                }
                else
                {
                    FillNotification();
                }
            }
            catch (System.Exception)
            {
            }
        }

        #endregion


        #region FillNotification
        /// <summary>
        /// Fetches notifications for iTASK_ID and makes sure the task grid has a row for each event
        /// type 0 to 3. It also makes sure the rule grid has rows for event types 2 and 3 for every
        /// rule in RULE_DETAILS. Any failure is shown to the user and written to the error log.
        /// </summary>
        private void FillNotification()
        {
            int iPERSONNEL_ID = -1;
            string sLoginName = string.Empty;
            string[] arrSplit = new string[2];

            DataRow[] oRows;
            DataRow oDRSel = null;
            DataRow oDRow = null;

            Nucleus_GateWay.cWorkBreakdownStructure oWBS = null;

            DataSet dsForAddUsers = new DataSet();

            DataRow oRow = null;

            try
            {
                List<Shared.NucleusEnumerators.Task.TaskProperties> arPropertyList = new List<Shared.NucleusEnumerators.Task.TaskProperties>();
                string sErr = string.Empty;

                // oWBS has just been declared null, so a new gateway object is created on every
                // call.
                if (oWBS == null)
                    oWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

                // The call fills oDsTaskDetails by reference. A non-success code becomes an
                // exception carrying sErr, which the catch at the end shows in a message box.
                if (oWBS.GetTaskNotification(iTASK_ID, ref oDsTaskDetails, ref sErr, true, true, true) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Succeeded)
                {
                    throw (new System.Exception(sErr));
                }

                if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0 &&
                    oDsTaskDetails.Tables.Contains("TASK_NOTIFICATION_DETAILS"))
                {
                    // One task whose fetched rows exist: keep them and only add missing event
                    // types. Multiple tasks, or no rows at all: take a snapshot, clear the table
                    // and show four blank rows.
                    if (!(bMultiple) && oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Count > 0)
                    {
                        // Added only when absent, because Columns.Add throws
                        // DuplicateNameException on a name the table already has.
                        if (!(oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Columns.Contains("ROW_STATUS_ORG")))
                        {
                            oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Columns.Add("ROW_STATUS_ORG", typeof(string));
                        }

                        // Each of the four blocks adds a placeholder only if no row with that
                        // event type exists. Types 0 and 2 get ON_DELAY_EVENT 0, while types 1 and
                        // 3 get DBNull; SelectEditorTask locks that column for types 1 and 3.
                        oRows = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select("NOTIFICATION_EVENT_TYPE = 0 ");

                        if (oRows != null && oRows.Length == 0)
                        {
                            oDRow = null;
                            oDRow = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].NewRow();
                            oDRow["NOTIFICATION_EVENT_TYPE"] = 0;
                            oDRow["ROW_STATUS"] = "O";
                            oDRow["ON_EVENT"] = 0;
                            oDRow["ON_DELAY_EVENT"] = 0;
                            oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Add(oDRow);
                            // AcceptChanges marks the placeholder Unchanged rather than Added. It
                            // also commits any pending edits in every table of the dataset.
                            oDsTaskDetails.AcceptChanges();
                        }

                        oRows = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select("NOTIFICATION_EVENT_TYPE = 1 ");

                        if (oRows != null && oRows.Length == 0)
                        {
                            oDRow = null;
                            oDRow = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].NewRow();
                            oDRow["NOTIFICATION_EVENT_TYPE"] = 1;
                            oDRow["ROW_STATUS"] = "O";
                            oDRow["ON_EVENT"] = 0;
                            oDRow["ON_DELAY_EVENT"] = DBNull.Value;
                            oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Add(oDRow);
                            oDsTaskDetails.AcceptChanges();
                        }

                        oRows = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select("NOTIFICATION_EVENT_TYPE = 2 ");

                        if (oRows != null && oRows.Length == 0)
                        {
                            oDRow = null;
                            oDRow = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].NewRow();
                            oDRow["NOTIFICATION_EVENT_TYPE"] = 2;
                            oDRow["ROW_STATUS"] = "O";
                            oDRow["ON_EVENT"] = 0;
                            oDRow["ON_DELAY_EVENT"] = 0;
                            oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Add(oDRow);
                            oDsTaskDetails.AcceptChanges();
                        }

                        oRows = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Select("NOTIFICATION_EVENT_TYPE = 3 ");

                        if (oRows != null && oRows.Length == 0)
                        {
                            oDRow = null;
                            oDRow = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].NewRow();
                            oDRow["NOTIFICATION_EVENT_TYPE"] = 3;
                            oDRow["ROW_STATUS"] = "O";
                            oDRow["ON_EVENT"] = 0;
                            oDRow["ON_DELAY_EVENT"] = DBNull.Value;
                            oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Add(oDRow);
                            oDsTaskDetails.AcceptChanges();
                        }

                        // Binding the DefaultView means grid edits write straight into
                        // oDsTaskDetails.
                        gcTask.DataSource = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].DefaultView;
                    }
                    else
                    {
                        // Copy keeps both structure and rows. For example, three tasks with four
                        // rows each leave twelve rows in the snapshot, while the grid shows only
                        // the four blanks built below.
                        oDsTaskDetailsTskOrginal = oDsTaskDetails.Copy();

                        // After the clear, the table holds exactly the four rows built next, types
                        // 0 to 3, in that order.
                        oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Clear();
                        oDRow = null;
                        oDRow = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].NewRow();
                        oDRow["NOTIFICATION_EVENT_TYPE"] = 0;
                        oDRow["ROW_STATUS"] = "O";
                        oDRow["ON_EVENT"] = 0;
                        oDRow["ON_DELAY_EVENT"] = 0;
                        oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Add(oDRow);
                        oDsTaskDetails.AcceptChanges();

                        oDRow = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].NewRow();
                        oDRow["NOTIFICATION_EVENT_TYPE"] = 1;
                        oDRow["ROW_STATUS"] = "O";
                        oDRow["ON_EVENT"] = 0;
                        oDRow["ON_DELAY_EVENT"] = DBNull.Value;
                        oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Add(oDRow);
                        oDsTaskDetails.AcceptChanges();

                        oDRow = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].NewRow();
                        oDRow["NOTIFICATION_EVENT_TYPE"] = 2;
                        oDRow["ROW_STATUS"] = "O";
                        oDRow["ON_EVENT"] = 0;
                        oDRow["ON_DELAY_EVENT"] = 0;
                        oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Add(oDRow);
                        oDsTaskDetails.AcceptChanges();

                        oDRow = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].NewRow();
                        oDRow["NOTIFICATION_EVENT_TYPE"] = 3;
                        oDRow["ROW_STATUS"] = "O";
                        oDRow["ON_EVENT"] = 0;
                        oDRow["ON_DELAY_EVENT"] = DBNull.Value;
                        oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].Rows.Add(oDRow);
                        oDsTaskDetails.AcceptChanges();

                        gcTask.DataSource = oDsTaskDetails.Tables["TASK_NOTIFICATION_DETAILS"].DefaultView;
                    }
                }

                // Rule rows only cover event types 2 and 3; no placeholders are built for types 0
                // or 1.
                if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0 &&
                   oDsTaskDetails.Tables.Contains("TASK_RULE_NOTIFICATION_DETAILS"))
                {
                    if (!(bMultiple) && oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Count > 0)
                    {
                        // Every fetched rule row is marked "O" here, the same value the
                        // placeholders receive.
                        if (!(oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Columns.Contains("ROW_STATUS")))
                        {
                            oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Columns.Add("ROW_STATUS", typeof(string));
                        }

                        for (int iii = 0; iii < oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Count; iii++)
                        {
                            oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows[iii]["ROW_STATUS"] = "O";
                        }

                        // For each rule, the filter matches on RULE_ID, RULE_SET_ID and event
                        // type, and a row is added only when none matches. For example, with rules
                        // A and B and only an A/type 2 row fetched, this adds A/type 3, B/type 2
                        // and B/type 3, giving four rows.
                        for (int iii = 0; iii < oDsTaskDetails.Tables["RULE_DETAILS"].Rows.Count; iii++)
                        {
                            // The filter text is built by concatenating the raw column values into
                            // the expression.
                            if (oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].
                                Select("RULE_ID = " + oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_ID"] +
                                " AND RULE_SET_ID = " + oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_SET_ID"] + " AND NOTIFICATION_EVENT_TYPE = 2").Length == 0)
                            {
                                oDRow = null;
                                oDRow = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].NewRow();
                                oDRow["NOTIFICATION_EVENT_TYPE"] = 2;
                                oDRow["RULE_ID"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_ID"];
                                oDRow["RULE_DESCRIPTION"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_DESCRIPTION"];
                                oDRow["RULE_SET_ID"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_SET_ID"];
                                oDRow["RULE_SET_NAME"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_SET_NAME"];
                                oDRow["ROW_STATUS"] = "O";
                                oDRow["ON_EVENT"] = 0;
                                oDRow["ON_DELAY_EVENT"] = 0;
                                oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Add(oDRow);
                                oDsTaskDetails.AcceptChanges();
                            }

                            // Same check for event type 3; the placeholder gets ON_DELAY_EVENT
                            // DBNull, matching the task-side type 3 rows.
                            if (oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].
                            Select("RULE_ID = " + oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_ID"] +
                            " AND RULE_SET_ID = " + oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_SET_ID"] + " AND NOTIFICATION_EVENT_TYPE = 3").Length == 0)
                            {
                                oDRow = null;
                                oDRow = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].NewRow();
                                oDRow["NOTIFICATION_EVENT_TYPE"] = 3;
                                oDRow["RULE_ID"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_ID"];
                                oDRow["RULE_DESCRIPTION"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_DESCRIPTION"];
                                oDRow["RULE_SET_ID"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_SET_ID"];
                                oDRow["RULE_SET_NAME"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_SET_NAME"];
                                oDRow["ROW_STATUS"] = "O";
                                oDRow["ON_EVENT"] = 0;
                                oDRow["ON_DELAY_EVENT"] = DBNull.Value;
                                oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Add(oDRow);
                                oDsTaskDetails.AcceptChanges();
                            }
                        }

                        gcRule.DataSource = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].DefaultView;
                    }
                    else
                    {
                        // Multiple tasks, or a single task with no rule rows yet; the column is
                        // added the same way as above.
                        if (!(oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Columns.Contains("ROW_STATUS")))
                        {
                            oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Columns.Add("ROW_STATUS", typeof(string));
                        }

                        // Rebuilds only when RULE_DETAILS has rows. Because the table is cleared
                        // first, every lookup below finds nothing, so each rule gets exactly two
                        // rows; three rules give six.
                        if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 2 && oDsTaskDetails.Tables["RULE_DETAILS"].Rows.Count > 0)
                        {
                            // Snapshot of the fetched rule rows, taken before they are cleared.
                            oDsTaskDetailsRuleOrginal = oDsTaskDetails.Copy();
                            oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Clear();

                            for (int iii = 0; iii < oDsTaskDetails.Tables["RULE_DETAILS"].Rows.Count; iii++)
                            {
                                if (oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].
                                    Select("RULE_ID = " + oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_ID"] +
                                    " AND RULE_SET_ID = " + oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_SET_ID"] + " AND NOTIFICATION_EVENT_TYPE = 2").Length == 0)
                                {
                                    oDRow = null;
                                    oDRow = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].NewRow();
                                    oDRow["NOTIFICATION_EVENT_TYPE"] = 2;
                                    oDRow["RULE_ID"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_ID"];
                                    oDRow["RULE_DESCRIPTION"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_DESCRIPTION"];
                                    oDRow["RULE_SET_ID"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_SET_ID"];
                                    oDRow["RULE_SET_NAME"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_SET_NAME"];
                                    oDRow["ROW_STATUS"] = "O";
                                    oDRow["ON_EVENT"] = 0;
                                    oDRow["ON_DELAY_EVENT"] = 0;
                                    oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Add(oDRow);
                                    oDsTaskDetails.AcceptChanges();
                                }

                                if (oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].
                                Select("RULE_ID = " + oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_ID"] +
                                " AND RULE_SET_ID = " + oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_SET_ID"] + " AND NOTIFICATION_EVENT_TYPE = 3").Length == 0)
                                {
                                    oDRow = null;
                                    oDRow = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].NewRow();
                                    oDRow["NOTIFICATION_EVENT_TYPE"] = 3;
                                    oDRow["RULE_ID"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_ID"];
                                    oDRow["RULE_DESCRIPTION"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_DESCRIPTION"];
                                    oDRow["RULE_SET_ID"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_SET_ID"];
                                    oDRow["RULE_SET_NAME"] = oDsTaskDetails.Tables["RULE_DETAILS"].Rows[iii]["RULE_SET_NAME"];
                                    oDRow["ROW_STATUS"] = "O";
                                    oDRow["ON_EVENT"] = 0;
                                    oDRow["ON_DELAY_EVENT"] = DBNull.Value;
                                    oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].Rows.Add(oDRow);
                                    oDsTaskDetails.AcceptChanges();
                                }
                            }

                            gcRule.DataSource = oDsTaskDetails.Tables["TASK_RULE_NOTIFICATION_DETAILS"].DefaultView;
                        }
                        else
                        {
                            // No rules to show: the rule group box is hidden and the form is
                            // shrunk to a fixed size and recentred.
                            groupBox2.Visible = false;
                            this.Size = new System.Drawing.Size(774, 415);
                            this.StartPosition = FormStartPosition.CenterScreen;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The application name is the message box caption. Logging sits in its own try so
                // a logging failure cannot throw out of this handler.
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " WorkBreakdown"); }
                catch { }
            }
        }
        #endregion

        #region SelectEditorTask
        /// <summary>
        /// Switches the editor and editability of the BEFORE_EVENT and ON_DELAY_EVENT columns based
        /// on the given row. These are column-wide settings on gvTask, so they reflect only the row
        /// last passed in. Returns 1 in every case, including when an exception is caught.
        /// </summary>
        private int SelectEditorTask(DataRow oSelectedRow, ref string sErr)
        {
            string sLoginName = string.Empty;
            string sGroupDesc = string.Empty;

            try
            {
                // A null row throws here and the empty catch absorbs it, leaving the column
                // settings as they were.
                if (oSelectedRow.ToString().Length > 0)
                {
                    sPropertyFieldName = oSelectedRow["NOTIFICATION_EVENT_TYPE"].ToString();
                    sLoginName = oSelectedRow["LOGIN_NAME"].ToString();

                    // GROUP_DESC is read only in genealogy mode; in task mode only LOGIN_NAME is
                    // checked.
                    if (bIsForGenealogy)
                        sGroupDesc = oSelectedRow["GROUP_DESC"].ToString();

                    // Event types 1 and 3 lock both columns and remove the spin editor, whatever
                    // user or group is set.
                    if (sPropertyFieldName == "1" || sPropertyFieldName == "3")
                    {
                        gvTask.Columns["BEFORE_EVENT"].ColumnEdit = null;
                        gvTask.Columns["BEFORE_EVENT"].OptionsColumn.AllowEdit = false;
                        gvTask.Columns["BEFORE_EVENT"].OptionsColumn.ReadOnly = true;

                        gvTask.Columns["ON_DELAY_EVENT"].ColumnEdit = null;
                        gvTask.Columns["ON_DELAY_EVENT"].OptionsColumn.AllowEdit = false;
                        gvTask.Columns["ON_DELAY_EVENT"].OptionsColumn.ReadOnly = true;
                    }
                    else
                    {


                        // Genealogy rows unlock the columns when either a login name or a group is
                        // present. If the first test fails, both are empty, so the else-if branch
                        // locks them.
                        if (bIsForGenealogy)
                        {
                            if (sLoginName != string.Empty || sGroupDesc != string.Empty)
                            {
                                // The spin editor is reattached here because a previous type 1 or
                                // 3 row may have set ColumnEdit to null.
                                gvTask.Columns["BEFORE_EVENT"].ColumnEdit = rpiBeforeEventNumericUpDown;
                                gvTask.Columns["BEFORE_EVENT"].OptionsColumn.AllowEdit = true;
                                gvTask.Columns["BEFORE_EVENT"].OptionsColumn.ReadOnly = false;

                                gvTask.Columns["ON_DELAY_EVENT"].OptionsColumn.AllowEdit = true;
                                gvTask.Columns["ON_DELAY_EVENT"].OptionsColumn.ReadOnly = false;
                            }
                            else if (sLoginName == string.Empty || sGroupDesc == string.Empty)
                            {
                                gvTask.Columns["BEFORE_EVENT"].OptionsColumn.AllowEdit = false;
                                gvTask.Columns["BEFORE_EVENT"].OptionsColumn.ReadOnly = true;

                                gvTask.Columns["ON_DELAY_EVENT"].OptionsColumn.AllowEdit = false;
                                gvTask.Columns["ON_DELAY_EVENT"].OptionsColumn.ReadOnly = true;
                            }
                        }
                        else
                        {
                            // Task mode: only a non-empty login name unlocks the columns; an empty
                            // one locks them.
                            if (sLoginName != string.Empty)
                            {
                                gvTask.Columns["BEFORE_EVENT"].ColumnEdit = rpiBeforeEventNumericUpDown;
                                gvTask.Columns["BEFORE_EVENT"].OptionsColumn.AllowEdit = true;
                                gvTask.Columns["BEFORE_EVENT"].OptionsColumn.ReadOnly = false;

                                gvTask.Columns["ON_DELAY_EVENT"].OptionsColumn.AllowEdit = true;
                                gvTask.Columns["ON_DELAY_EVENT"].OptionsColumn.ReadOnly = false;
                            }
                            else if (sLoginName == string.Empty)
                            {
                                gvTask.Columns["BEFORE_EVENT"].OptionsColumn.AllowEdit = false;
                                gvTask.Columns["BEFORE_EVENT"].OptionsColumn.ReadOnly = true;

                                gvTask.Columns["ON_DELAY_EVENT"].OptionsColumn.AllowEdit = false;
                                gvTask.Columns["ON_DELAY_EVENT"].OptionsColumn.ReadOnly = true;
                            }
                        }


                    }
                }
            }
            catch (System.Exception) { }
            // Reached after both success and a caught exception, so callers cannot tell them apart
            // from the result.
            return 1;
        }
        #endregion
    }
}
