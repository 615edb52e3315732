/*
 * Shows a set of project tasks as an expandable tree and lets the user open or copy the external
 * file linked to a task. The caller passes a DataSet and the shared tools object. On load, the
 * first table's default view is bound to the tree, with TASK_Id as the node key and PARENT_ID as
 * the parent link, and the whole tree is expanded. The View and Copy items of the tree's context
 * menu read EXTERNAL_APPLINK_ID from the selected row and hand it to a DocumentTools instance,
 * which reports success as 1 and fills an error text otherwise. Exceptions in every handler are
 * caught and discarded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace WorkBreakdown
{
    public class frmMSProjectDetails : System.Windows.Forms.Form
    {
        #region Variables
        /// <summary>
        /// Shared tools object received from the caller; it supplies the message box caption and is
        /// passed on to the CWEIManager and DocumentTools helpers.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Task data held by reference from the caller; only its first table is shown, and the tree
        /// and menu handlers look up TASK_Id, PARENT_ID and EXTERNAL_APPLINK_ID in its rows.
        /// </summary>
        private DataSet oDsMSPTasks;
        #endregion
        #region Constructors
        /// <summary>
        /// Leaves both fields null, so Load's read of Tables[0] throws, the exception is discarded
        /// and the tree stays unbound.
        /// </summary>
        public frmMSProjectDetails()
        {
            InitializeComponent();
        }
        public frmMSProjectDetails(ref DataSet oDsTasks, ref Shared.Tools roTolls)
        {
            InitializeComponent();
            oDsMSPTasks = oDsTasks;
            oTools = roTolls;
        }
        #endregion 
        #region Methods
        private void frmMSProjectDetails_Load(object sender, EventArgs e)
        {
            try
            {
                // Clearing the binding first means the key and parent field names below are set
                // while nothing is bound; these names replace the designer's values before the
                // table view is attached.
                xtlMsProjectTask.RootValue = null;
                xtlMsProjectTask.DataSource = null;
                xtlMsProjectTask.KeyFieldName = "TASK_Id";
                xtlMsProjectTask.ParentFieldName = "PARENT_ID";
                xtlMsProjectTask.DataSource = oDsMSPTasks.Tables[0].DefaultView;
                // Runs after binding, because nodes exist only once the data source is set.
                xtlMsProjectTask.ExpandAll();
                Shared.CWEIManager objCW = null;
                object oCW = null;
                objCW = new Shared.CWEIManager(ref oTools);
                oCW = this;
                string sModuleCode = string.Empty;
                // Passes the assembly's module file name, this form's name and the form itself to
                // CWEIManager; sModuleCode is handed over empty by reference.
                objCW.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oCW, ref sModuleCode);
            }
            catch
            {
            }
        }

        private void tsmView_Click(object sender, EventArgs e)
        {
            int iExternalFileID = -1;
            int iRetVal = -1;
            string sErrMsg = string.Empty;
            try
            {
                // Viewing needs a non-empty tree and exactly one selected node; with none or
                // several selected, message M_5088 is shown and nothing is opened.
                if (xtlMsProjectTask.Nodes.Count < 1 || (xtlMsProjectTask.Selection.Count)!= 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_5088"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // The link id is read by field name from the selected row and converted through
                // its text, so a value of 42 becomes "42" and then 42; a null or non-numeric value
                // throws and ends the handler in the empty catch.
                iExternalFileID = Convert.ToInt32((xtlMsProjectTask.Selection[0]["EXTERNAL_APPLINK_ID"]).ToString());
                Utilities.DocumentTools objDocTool = new Utilities.DocumentTools(ref oTools);
                iRetVal = objDocTool.View_File(iExternalFileID, ref sErrMsg);
                // Any return other than 1 counts as failure, and the helper's error text is shown
                // as given.
                if (iRetVal != 1)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            catch
            { }
        }

        private void tsmCopy_Click(object sender, EventArgs e)
        {
            int iExternalFileID = -1;
            int iRetVal = -1;
            string sErrMsg = string.Empty;
            string sCopyFilePath = string.Empty;

            try
            {
                // No selection check runs here: with nothing selected, Selection[0] throws and the
                // handler ends silently in the catch; with several selected, the first node is
                // used.
                iExternalFileID = Convert.ToInt32((xtlMsProjectTask.Selection[0]["EXTERNAL_APPLINK_ID"]).ToString());
                Utilities.DocumentTools objDocTool = new Utilities.DocumentTools(ref oTools);

                // Copy_File fills sCopyFilePath by reference, and as with View a return of 1 means
                // success.
                iRetVal = objDocTool.Copy_File(iExternalFileID, ref sCopyFilePath, ref sErrMsg);
                if (iRetVal != 1)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

            }
            catch
            { }
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch
            { }
        }

        #endregion

        #region Controls
        private DevExpress.XtraTreeList.TreeList xtlMsProjectTask;
        private DevExpress.XtraTreeList.Columns.TreeListColumn WBS_ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn TASK_REVNO;
        private DevExpress.XtraTreeList.Columns.TreeListColumn SLNO;
        private DevExpress.XtraTreeList.Columns.TreeListColumn TASK_NAME;
        private DevExpress.XtraTreeList.Columns.TreeListColumn SCH_START_DATE;
        private DevExpress.XtraTreeList.Columns.TreeListColumn SCH_FINISH_DATE;
        private DevExpress.XtraTreeList.Columns.TreeListColumn BUDGETED_DURATION;
        private DevExpress.XtraTreeList.Columns.TreeListColumn PERCENT_COMPLETED;
        private DevExpress.XtraTreeList.Columns.TreeListColumn TASK_CODE;
        private DevExpress.XtraTreeList.Columns.TreeListColumn BUDGETED_COST;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CUST_WEIGHTAGE;
        private DevExpress.XtraTreeList.Columns.TreeListColumn LAST_EDITED_BY;
        private DevExpress.XtraTreeList.Columns.TreeListColumn LAST_EDITED_ON;
        private DevExpress.XtraTreeList.Columns.TreeListColumn PRIORITY;
        private DevExpress.XtraTreeList.Columns.TreeListColumn WORK_PERCENT;
        private DevExpress.XtraTreeList.Columns.TreeListColumn REMARKS;
        private DevExpress.XtraTreeList.Columns.TreeListColumn STATUS;
        private DevExpress.XtraTreeList.Columns.TreeListColumn STATUS_UPDATE_METHOD;
        private DevExpress.XtraTreeList.Columns.TreeListColumn IS_MILESTONE;
        private DevExpress.XtraTreeList.Columns.TreeListColumn IS_CUST_SCH;
        private DevExpress.XtraTreeList.Columns.TreeListColumn IS_EXPORTABLE;
        private DevExpress.XtraTreeList.Columns.TreeListColumn IS_DOCUMENTTASK;
        private DevExpress.XtraTreeList.Columns.TreeListColumn IS_SUMMARY;
        private DevExpress.XtraTreeList.Columns.TreeListColumn IS_DELAYED;
        private DevExpress.XtraTreeList.Columns.TreeListColumn IS_DELETED;
        private DevExpress.XtraTreeList.Columns.TreeListColumn GENO_KEY;
        private DevExpress.XtraTreeList.Columns.TreeListColumn TASK_LEVEL;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlError;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlWarning;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlExternalID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRemarks;
        private System.Windows.Forms.Button cmdClose;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        /// <summary>
        /// Context menu attached to the tree; its View and Copy items act on the selected node.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cmnuSearch;
        private System.Windows.Forms.ToolStripMenuItem tsmView;
        private System.Windows.Forms.ToolStripMenuItem tsmCopy;
        /// <summary>
        /// Bound to EXTERNAL_APPLINK_ID, the field the View and Copy handlers read from the
        /// selected row.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CUST_WTFACT;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The context menu was created inside components, so disposing it frees the menu
                // with the form.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkBreakdown.frmMSProjectDetails));
            this.xtlMsProjectTask = new DevExpress.XtraTreeList.TreeList();
            this.WBS_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.TASK_REVNO = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.SLNO = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.TASK_NAME = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.SCH_START_DATE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.SCH_FINISH_DATE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.BUDGETED_DURATION = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.PERCENT_COMPLETED = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.TASK_CODE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.BUDGETED_COST = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.CUST_WTFACT = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.LAST_EDITED_BY = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.LAST_EDITED_ON = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.PRIORITY = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.WORK_PERCENT = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.REMARKS = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.STATUS = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.STATUS_UPDATE_METHOD = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.IS_MILESTONE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.IS_CUST_SCH = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.IS_EXPORTABLE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.IS_DOCUMENTTASK = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.IS_SUMMARY = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.IS_DELAYED = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.IS_DELETED = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.GENO_KEY = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.TASK_LEVEL = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlError = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlWarning = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlExternalID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRemarks = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cmnuSearch = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.xtlMsProjectTask)).BeginInit();
            this.cmnuSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtlMsProjectTask
            // 
            this.xtlMsProjectTask.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.WBS_ID,
            this.TASK_REVNO,
            this.SLNO,
            this.TASK_NAME,
            this.SCH_START_DATE,
            this.SCH_FINISH_DATE,
            this.BUDGETED_DURATION,
            this.PERCENT_COMPLETED,
            this.TASK_CODE,
            this.BUDGETED_COST,
            this.CUST_WTFACT,
            this.LAST_EDITED_BY,
            this.LAST_EDITED_ON,
            this.PRIORITY,
            this.WORK_PERCENT,
            this.REMARKS,
            this.STATUS,
            this.STATUS_UPDATE_METHOD,
            this.IS_MILESTONE,
            this.IS_CUST_SCH,
            this.IS_EXPORTABLE,
            this.IS_DOCUMENTTASK,
            this.IS_SUMMARY,
            this.IS_DELAYED,
            this.IS_DELETED,
            this.GENO_KEY,
            this.TASK_LEVEL,
            this.tlError,
            this.tlWarning,
            this.tlExternalID,
            this.tlcRemarks,
            this.treeListColumn1,
            this.treeListColumn2});
            this.xtlMsProjectTask.ContextMenuStrip = this.cmnuSearch;
            resources.ApplyResources(this.xtlMsProjectTask, "xtlMsProjectTask");
            this.xtlMsProjectTask.KeyFieldName = "TASK_ID";
            this.xtlMsProjectTask.Name = "xtlMsProjectTask";
            this.xtlMsProjectTask.OptionsBehavior.AutoFocusNewNode = true;
            this.xtlMsProjectTask.OptionsBehavior.AutoMoveRowFocus = true;
            this.xtlMsProjectTask.OptionsMenu.EnableColumnMenu = false;
            this.xtlMsProjectTask.OptionsMenu.EnableFooterMenu = false;
            this.xtlMsProjectTask.OptionsView.AutoWidth = false;
            this.xtlMsProjectTask.OptionsView.ShowRoot = false;
            this.xtlMsProjectTask.ParentFieldName = "PARENT_ID";
            //
            // WBS_ID
            //
            resources.ApplyResources(this.WBS_ID, "WBS_ID");
            this.WBS_ID.FieldName = "WBS_ID";
            this.WBS_ID.Name = "WBS_ID";
            // 
            // TASK_REVNO
            // 
            resources.ApplyResources(this.TASK_REVNO, "TASK_REVNO");
            this.TASK_REVNO.FieldName = "TASK_REVNO";
            this.TASK_REVNO.Name = "TASK_REVNO";
            // 
            // SLNO
            // 
            resources.ApplyResources(this.SLNO, "SLNO");
            this.SLNO.FieldName = "SLNO";
            this.SLNO.Name = "SLNO";
            // 
            // TASK_NAME
            // 
            resources.ApplyResources(this.TASK_NAME, "TASK_NAME");
            this.TASK_NAME.FieldName = "TASK_NAME";
            this.TASK_NAME.Name = "TASK_NAME";
            this.TASK_NAME.OptionsColumn.AllowEdit = false;
            // 
            // SCH_START_DATE
            // 
            resources.ApplyResources(this.SCH_START_DATE, "SCH_START_DATE");
            this.SCH_START_DATE.FieldName = "FORECAST_START_DATE";
            this.SCH_START_DATE.Name = "SCH_START_DATE";
            this.SCH_START_DATE.OptionsColumn.AllowEdit = false;
            // 
            // SCH_FINISH_DATE
            // 
            resources.ApplyResources(this.SCH_FINISH_DATE, "SCH_FINISH_DATE");
            this.SCH_FINISH_DATE.FieldName = "FORECAST_FINISH_DATE";
            this.SCH_FINISH_DATE.Name = "SCH_FINISH_DATE";
            this.SCH_FINISH_DATE.OptionsColumn.AllowEdit = false;
            // 
            // BUDGETED_DURATION
            // 
            resources.ApplyResources(this.BUDGETED_DURATION, "BUDGETED_DURATION");
            this.BUDGETED_DURATION.FieldName = "BUDGETED_DURATION";
            this.BUDGETED_DURATION.Name = "BUDGETED_DURATION";
            this.BUDGETED_DURATION.OptionsColumn.AllowEdit = false;
            // 
            // PERCENT_COMPLETED
            // 
            resources.ApplyResources(this.PERCENT_COMPLETED, "PERCENT_COMPLETED");
            this.PERCENT_COMPLETED.FieldName = "PERCENT_COMPLETED";
            this.PERCENT_COMPLETED.Name = "PERCENT_COMPLETED";
            this.PERCENT_COMPLETED.OptionsColumn.AllowEdit = false;
            // 
            // TASK_CODE
            // 
            resources.ApplyResources(this.TASK_CODE, "TASK_CODE");
            this.TASK_CODE.FieldName = "TASK_CODE";
            this.TASK_CODE.Name = "TASK_CODE";
            this.TASK_CODE.OptionsColumn.AllowEdit = false;
            // 
            // BUDGETED_COST
            // 
            resources.ApplyResources(this.BUDGETED_COST, "BUDGETED_COST");
            this.BUDGETED_COST.FieldName = "BUDGETED_COST";
            this.BUDGETED_COST.Name = "BUDGETED_COST";
            // 
            // CUST_WTFACT
            // 
            resources.ApplyResources(this.CUST_WTFACT, "CUST_WTFACT");
            this.CUST_WTFACT.FieldName = "CUST_WEIGHTAGE";
            this.CUST_WTFACT.Name = "CUST_WTFACT";
            this.CUST_WTFACT.OptionsColumn.AllowEdit = false;
            // 
            // LAST_EDITED_BY
            // 
            resources.ApplyResources(this.LAST_EDITED_BY, "LAST_EDITED_BY");
            this.LAST_EDITED_BY.FieldName = "LAST_EDITED_BY";
            this.LAST_EDITED_BY.Name = "LAST_EDITED_BY";
            // 
            // LAST_EDITED_ON
            // 
            resources.ApplyResources(this.LAST_EDITED_ON, "LAST_EDITED_ON");
            this.LAST_EDITED_ON.FieldName = "LAST_EDITED_ON";
            this.LAST_EDITED_ON.Name = "LAST_EDITED_ON";
            // 
            // PRIORITY
            // 
            resources.ApplyResources(this.PRIORITY, "PRIORITY");
            this.PRIORITY.FieldName = "PRIORITY";
            this.PRIORITY.Name = "PRIORITY";
            // 
            // WORK_PERCENT
            // 
            resources.ApplyResources(this.WORK_PERCENT, "WORK_PERCENT");
            this.WORK_PERCENT.FieldName = "WORK_PERCENT";
            this.WORK_PERCENT.Name = "WORK_PERCENT";
            // 
            // REMARKS
            // 
            resources.ApplyResources(this.REMARKS, "REMARKS");
            this.REMARKS.FieldName = "REMARKS";
            this.REMARKS.Name = "REMARKS";
            this.REMARKS.OptionsColumn.AllowEdit = false;
            this.REMARKS.OptionsColumn.ReadOnly = true;
            // 
            // STATUS
            // 
            resources.ApplyResources(this.STATUS, "STATUS");
            this.STATUS.FieldName = "STATUS";
            this.STATUS.Name = "STATUS";
            // 
            // STATUS_UPDATE_METHOD
            // 
            resources.ApplyResources(this.STATUS_UPDATE_METHOD, "STATUS_UPDATE_METHOD");
            this.STATUS_UPDATE_METHOD.FieldName = "STATUS_UPDATE_METHOD";
            this.STATUS_UPDATE_METHOD.Name = "STATUS_UPDATE_METHOD";
            // 
            // IS_MILESTONE
            // 
            resources.ApplyResources(this.IS_MILESTONE, "IS_MILESTONE");
            this.IS_MILESTONE.FieldName = "IS_MILESTONE";
            this.IS_MILESTONE.Name = "IS_MILESTONE";
            // 
            // IS_CUST_SCH
            // 
            resources.ApplyResources(this.IS_CUST_SCH, "IS_CUST_SCH");
            this.IS_CUST_SCH.FieldName = "IS_CUST_SCH";
            this.IS_CUST_SCH.Name = "IS_CUST_SCH";
            // 
            // IS_EXPORTABLE
            // 
            resources.ApplyResources(this.IS_EXPORTABLE, "IS_EXPORTABLE");
            this.IS_EXPORTABLE.FieldName = "IS_EXPORTABLE";
            this.IS_EXPORTABLE.Name = "IS_EXPORTABLE";
            // 
            // IS_DOCUMENTTASK
            // 
            resources.ApplyResources(this.IS_DOCUMENTTASK, "IS_DOCUMENTTASK");
            this.IS_DOCUMENTTASK.FieldName = "IS_DOCUMENTTASK";
            this.IS_DOCUMENTTASK.Name = "IS_DOCUMENTTASK";
            // 
            // IS_SUMMARY
            // 
            resources.ApplyResources(this.IS_SUMMARY, "IS_SUMMARY");
            this.IS_SUMMARY.FieldName = "IS_SUMMARY";
            this.IS_SUMMARY.Name = "IS_SUMMARY";
            // 
            // IS_DELAYED
            // 
            resources.ApplyResources(this.IS_DELAYED, "IS_DELAYED");
            this.IS_DELAYED.FieldName = "IS_DELAYED";
            this.IS_DELAYED.Name = "IS_DELAYED";
            // 
            // IS_DELETED
            // 
            resources.ApplyResources(this.IS_DELETED, "IS_DELETED");
            this.IS_DELETED.FieldName = "IS_DELETED";
            this.IS_DELETED.Name = "IS_DELETED";
            // 
            // GENO_KEY
            // 
            resources.ApplyResources(this.GENO_KEY, "GENO_KEY");
            this.GENO_KEY.FieldName = "GENO_KEY";
            this.GENO_KEY.Name = "GENO_KEY";
            // 
            // TASK_LEVEL
            // 
            resources.ApplyResources(this.TASK_LEVEL, "TASK_LEVEL");
            this.TASK_LEVEL.FieldName = "TASK_LEVEL";
            this.TASK_LEVEL.Name = "TASK_LEVEL";
            // 
            // tlError
            // 
            resources.ApplyResources(this.tlError, "tlError");
            this.tlError.FieldName = "ERROR";
            this.tlError.Name = "tlError";
            this.tlError.OptionsColumn.AllowEdit = false;
            // 
            // tlWarning
            // 
            resources.ApplyResources(this.tlWarning, "tlWarning");
            this.tlWarning.FieldName = "WARNING";
            this.tlWarning.Name = "tlWarning";
            this.tlWarning.OptionsColumn.AllowEdit = false;
            // 
            // tlExternalID
            //
            resources.ApplyResources(this.tlExternalID, "tlExternalID");
            this.tlExternalID.FieldName = "c.\tEXTERNAL_ALLNIK_ID ";
            this.tlExternalID.Name = "tlExternalID";
            this.tlExternalID.OptionsColumn.AllowEdit = false;
            // 
            // tlcRemarks
            // 
            resources.ApplyResources(this.tlcRemarks, "tlcRemarks");
            this.tlcRemarks.FieldName = "REMARKS";
            this.tlcRemarks.Name = "tlcRemarks";
            this.tlcRemarks.OptionsColumn.AllowEdit = false;
            this.tlcRemarks.OptionsColumn.ReadOnly = true;
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.FieldName = "MPP_FILE_NAME";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowEdit = false;
            this.treeListColumn1.OptionsColumn.ReadOnly = true;
            // 
            // treeListColumn2
            // 
            resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
            this.treeListColumn2.FieldName = "EXTERNAL_APPLINK_ID";
            this.treeListColumn2.Name = "treeListColumn2";
            // 
            // cmnuSearch
            // 
            this.cmnuSearch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmView,
            this.tsmCopy});
            this.cmnuSearch.Name = "cmnuSearch";
            resources.ApplyResources(this.cmnuSearch, "cmnuSearch");
            // 
            // tsmView
            // 
            resources.ApplyResources(this.tsmView, "tsmView");
            this.tsmView.Name = "tsmView";
            this.tsmView.Click += new System.EventHandler(this.tsmView_Click);
            // 
            // tsmCopy
            // 
            resources.ApplyResources(this.tsmCopy, "tsmCopy");
            this.tsmCopy.Name = "tsmCopy";
            this.tsmCopy.Click += new System.EventHandler(this.tsmCopy_Click);
            // 
            // cmdClose
            // 
            resources.ApplyResources(this.cmdClose, "cmdClose");
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // frmMSProjectDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtlMsProjectTask);
            this.Controls.Add(this.cmdClose);
            this.Name = "frmMSProjectDetails";
            this.Load += new System.EventHandler(this.frmMSProjectDetails_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtlMsProjectTask)).EndInit();
            this.cmnuSearch.ResumeLayout(false);
            this.ResumeLayout(false);

        }


    }
}
