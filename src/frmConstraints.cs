/*
 * A modal dialog sets or clears the forecast start and finish constraint flags, either for a whole
 * work breakdown structure or for each selected task, and sends that choice to
 * cWorkBreakdownStructure.ManageConstraints. The caller passes the shared Tools object and the
 * task DataSet to a constructor, can also pass a selected-task table, and can set the routing ids
 * and bResourceView before showing the form. On load, the scope radio buttons are fixed by
 * bFromWbs. On Apply, the form builds INPUT_MAIN request rows and sends them. It then either
 * closes with bOkCancel true, or reports the problem in a message box or help window and stays
 * open with bOkCancel false.
 */
namespace WorkBreakdown
{
    using Nucleus_GateWay;
    using Shared;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using WMsg;
    using ReturnCode_Nucleus = Shared.NucleusEnumerators.ReturnCode_Nucleus;

    public class frmConstraints : Form
    {
        private IContainer components = null;
        private Button btnApply;
        private Button btnCancel;
        private CheckBox cbScheduledFinish;
        private CheckBox cbScheduledStart;
        /// <summary>
        /// Chooses the scope. When true, Load locks the dialog to the WBS option and Apply sends
        /// one row for the WBS taken from the first TASKS row.
        /// </summary>
        private bool bFromWbs;
        /// <summary>
        /// Read only in task scope, where each row must have WBS_ID and TASK_ID columns. If it is
        /// null or empty, Apply sends no request and closes with bOkCancel true.
        /// </summary>
        private DataTable oDtSelectedTAsk;
        /// <summary>
        /// The caller's DataSet, which must contain a TASKS table. Apply replaces that table's
        /// primary key, so the caller sees the new key too.
        /// </summary>
        private DataSet oDsTasks;
        private WBSFunctions oWFTools;
        private Tools oTools;
        /// <summary>
        /// The routing ids default to 0. Only when both are above 0 does Apply build the
        /// three-column TASK_ID, ROUTING_ID, ROUTING_SUB_ID key.
        /// </summary>
        private int iTask_ID = 0;
        private int iTaskRouting_ID = 0;
        private int iTaskRouting_SubID = 0;
        private GroupBox groupBox1;
        private RadioButton rbtWbs;
        private RadioButton rbtTask;
        /// <summary>
        /// Matters only when the routing ids are not both positive. It then adds SENT_TO and the
        /// routing columns to the TASKS key.
        /// </summary>
        public bool bResourceView = false;
        /// <summary>
        /// Result flag for the caller to read after the form closes. It is true only after a
        /// successful Apply.
        /// </summary>
        public bool bOkCancel = false;

        public int TaskRouting_ID
        {
            get
            {
                return this.iTaskRouting_ID;
            }
            set
            {
                this.iTaskRouting_ID = value;
            }
        }

        public int TaskRouting_SubID
        {
            get
            {
                return this.iTaskRouting_SubID;
            }
            set
            {
                this.iTaskRouting_SubID = value;
            }
        }

        public int Task_ID
        {
            get
            {
                return this.iTask_ID;
            }
            set
            {
                this.iTask_ID = value;
            }
        }

        /// <summary>
        /// Sets up the controls only. Apply and Load's error handler both use oTools, and Apply
        /// also uses oDsTasks, and only the other constructors set them.
        /// </summary>
        public frmConstraints()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The fields keep references to the same Tools and DataSet objects the caller passed. The
        /// ref modifier only lets the constructor reassign the caller's variables, which it never
        /// does.
        /// </summary>
        public frmConstraints(ref Tools voTools, ref DataSet voDsTasks, DataTable voDtSelectedTask, bool vbFromWbs)
        {
            this.InitializeComponent();
            this.oTools = voTools;
            this.oDsTasks = voDsTasks;
            this.oDtSelectedTAsk = voDtSelectedTask;
            this.bFromWbs = vbFromWbs;
        }

        /// <summary>
        /// Leaves oDtSelectedTAsk null, so in task scope Apply sends nothing and simply closes as
        /// successful.
        /// </summary>
        public frmConstraints(ref Tools voTools, ref DataSet voDsTasks, bool vbFromWbs)
        {
            this.InitializeComponent();
            this.oTools = voTools;
            this.oDsTasks = voDsTasks;
            this.bFromWbs = vbFromWbs;
        }

        /// <summary>
        /// Builds the request rows for the chosen scope and sends them in one ManageConstraints
        /// call. It then checks, in order, the thrown message, a second result table, and rows
        /// marked with status -1.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            DataRow[] dataRowArray;
            int iErrorTableRet;
            string sErrorMessage = string.Empty;
            this.oWFTools = new WBSFunctions(ref this.oTools);
            bool wbsBlnScheduledStart = false;
            bool wbsBlnScheduledFinish = false;
            DataTable dataTable = null;
            string[] strArrays = null;
            string[] strArrays1 = null;
            int iProcessId = 0;
            cWorkBreakdownStructure _cWorkBreakdownStructure = new cWorkBreakdownStructure(ref this.oTools);
            cUtilities _cUtility = new cUtilities(ref this.oTools);
            ReturnCode_Nucleus returnNucleus = ReturnCode_Nucleus.Nuc_UNKNOWN_ERROR;
            DataSet oDsHelp = new DataSet();
            DataRow[] dataRowArray1 = null;
            string sHelpMessage = "";
            int iHelpResult = -1;
            DataSet oDsConstraints = null;
            int iWbsId = -1;
            int iTaskId = -1;
            // Picks the TASKS key. For example, routing ids 5 and 2 give
            // TASK_ID+ROUTING_ID+ROUTING_SUB_ID. Ids 0 and 2 give TASK_ID alone, or
            // TASK_ID+SENT_TO+ROUTING_ID+ROUTING_SUB_ID in resource view.
            if (this.iTaskRouting_ID <= 0 || this.iTaskRouting_SubID <= 0)
            {
                if (!this.bResourceView)
                {
                    this.oDsTasks.Tables["TASKS"].PrimaryKey = new DataColumn[] { this.oDsTasks.Tables["TASKS"].Columns["TASK_ID"] };
                }
                else
                {
                    this.oDsTasks.Tables["TASKS"].PrimaryKey = new DataColumn[] { this.oDsTasks.Tables["TASKS"].Columns["TASK_ID"], this.oDsTasks.Tables["TASKS"].Columns["SENT_TO"], this.oDsTasks.Tables["TASKS"].Columns["ROUTING_ID"], this.oDsTasks.Tables["TASKS"].Columns["ROUTING_SUB_ID"] };
                }
            }
            else
            {
                this.oDsTasks.Tables["TASKS"].PrimaryKey = new DataColumn[] { this.oDsTasks.Tables["TASKS"].Columns["TASK_ID"], this.oDsTasks.Tables["TASKS"].Columns["ROUTING_ID"], this.oDsTasks.Tables["TASKS"].Columns["ROUTING_SUB_ID"] };
            }
            try
            {
                if (this.cbScheduledStart.Checked)
                {
                    wbsBlnScheduledStart = true;
                }
                if (this.cbScheduledFinish.Checked)
                {
                    wbsBlnScheduledFinish = true;
                }
                // Fetching the schema first gives INPUT_MAIN the columns the rows below fill in. A
                // non-success code throws the returned message into the catch.
                oDsConstraints = new DataSet();
                if (_cWorkBreakdownStructure.GetSchemaManageConstraints(ref oDsConstraints, ref sErrorMessage) != ReturnCode_Nucleus.Nuc_SUCCESS)
                {
                    throw new Exception(sErrorMessage);
                }
                // WBS scope set by the caller.
                if (this.bFromWbs)
                {
                    // Only the first TASKS row supplies WBS_ID, and an empty table throws into the
                    // catch below. If parsing fails, TryParse sets iWbsId to 0, not -1, so 0 is
                    // sent.
                    int.TryParse(this.oDsTasks.Tables["TASKS"].Rows[0]["WBS_ID"].ToString(), out iWbsId);
                    // One row with PROCESS_ID 1 and TASK_ID -1 carries the WBS id. Each checkbox
                    // becomes a 1/0 flag, so unchecking both sends 0 and 0.
                    DataRow dataRow = oDsConstraints.Tables["INPUT_MAIN"].NewRow();
                    dataRow["PROCESS_ID"] = 1;
                    dataRow["WBS_ID"] = iWbsId;
                    dataRow["TASK_ID"] = -1;
                    dataRow["ACTION"] = 0;
                    if (this.cbScheduledStart.Checked)
                    {
                        dataRow["IS_FORECAST_START_CONSTRAINT"] = 1;
                    }
                    else
                    {
                        dataRow["IS_FORECAST_START_CONSTRAINT"] = 0;
                    }
                    if (this.cbScheduledFinish.Checked)
                    {
                        dataRow["IS_FORECAST_FINISH_CONSTRAINT"] = 1;
                    }
                    else
                    {
                        dataRow["IS_FORECAST_FINISH_CONSTRAINT"] = 0;
                    }
                    oDsConstraints.Tables["INPUT_MAIN"].Rows.Add(dataRow);
                    // Marks the added row Unchanged before the DataSet is handed over.
                    oDsConstraints.AcceptChanges();
                    returnNucleus = _cWorkBreakdownStructure.ManageConstraints(ref oDsConstraints, ref sErrorMessage);
                    // Only NOT_SUCCESSFUL with a non-empty message counts as failure here. Any
                    // other return code falls through to the result checks below.
                    if (returnNucleus == ReturnCode_Nucleus.Nuc_NOT_SUCCESSFUL && sErrorMessage.Length > 0)
                    {
                        throw new Exception(sErrorMessage);
                    }

                    // A second result table, taken by position, with any rows is shown in the help
                    // window under message M_16484. The dialog then stays open with bOkCancel
                    // false and nothing more is checked.
                    if (oDsConstraints != null && oDsConstraints.Tables.Count > 1 && oDsConstraints.Tables[1].Rows.Count > 0)
                    {
                        oDsHelp = new DataSet();
                        sHelpMessage = MsgManager.GetMessage("M_16484");
                        oDsHelp.Merge(oDsConstraints.Tables[1]);
                        _cUtility.ShowHelpWindow(oDsHelp, sHelpMessage, 0, ref iHelpResult);
                        this.bOkCancel = false;
                        return;
                    }
                    if (oDsConstraints != null)
                    {
                        // ISNULL treats a missing _PROCESS_STATUS_ as 0, so only rows explicitly
                        // set to -1 count as failures. With a single request row, at most one can
                        // match, and its _NUCLEUS_ERROR_MESSAGE_ becomes the exception text.
                        dataRowArray = oDsConstraints.Tables["INPUT_MAIN"].Select("ISNULL(_PROCESS_STATUS_,0) = -1");
                        if (dataRowArray != null && dataRowArray.Length == 1)
                        {
                            throw new Exception(dataRowArray[0]["_NUCLEUS_ERROR_MESSAGE_"].ToString());
                        }
                    }
                }
                else if (!this.rbtWbs.Checked)
                {
                    if (this.oDtSelectedTAsk != null && this.oDtSelectedTAsk.Rows.Count > 0)
                    {
                        DataRow item1 = null;
                        // PROCESS_ID numbers the request rows from 1. For example, three selected
                        // tasks get 1, 2 and 3. A value that fails to parse is sent as 0.
                        iProcessId = 1;
                        for (int i = 0; i < this.oDtSelectedTAsk.Rows.Count; i++)
                        {
                            int.TryParse(this.oDtSelectedTAsk.Rows[i]["WBS_ID"].ToString(), out iWbsId);
                            int.TryParse(this.oDtSelectedTAsk.Rows[i]["TASK_ID"].ToString(), out iTaskId);
                            item1 = oDsConstraints.Tables["INPUT_MAIN"].NewRow();
                            item1["PROCESS_ID"] = iProcessId;
                            item1["WBS_ID"] = iWbsId;
                            item1["TASK_ID"] = iTaskId;
                            item1["ACTION"] = 0;
                            if (this.cbScheduledStart.Checked)
                            {
                                item1["IS_FORECAST_START_CONSTRAINT"] = 1;
                            }
                            else
                            {
                                item1["IS_FORECAST_START_CONSTRAINT"] = 0;
                            }
                            if (this.cbScheduledFinish.Checked)
                            {
                                item1["IS_FORECAST_FINISH_CONSTRAINT"] = 1;
                            }
                            else
                            {
                                item1["IS_FORECAST_FINISH_CONSTRAINT"] = 0;
                            }
                            oDsConstraints.Tables["INPUT_MAIN"].Rows.Add(item1);
                            // Runs on every pass, so each added row is marked Unchanged before the
                            // next one is added.
                            oDsConstraints.AcceptChanges();
                            iProcessId++;
                        }
                        // All selected tasks go in a single call rather than one call per task.
                        returnNucleus = _cWorkBreakdownStructure.ManageConstraints(ref oDsConstraints, ref sErrorMessage);
                        if (returnNucleus == ReturnCode_Nucleus.Nuc_NOT_SUCCESSFUL && sErrorMessage.Length > 0)
                        {
                            throw new Exception(sErrorMessage);
                        }

                        if (oDsConstraints != null && oDsConstraints.Tables.Count > 1 && oDsConstraints.Tables[1].Rows.Count > 0)
                        {
                            oDsHelp = new DataSet();
                            sHelpMessage = MsgManager.GetMessage("M_16484");
                            oDsHelp.Merge(oDsConstraints.Tables[1]);
                            _cUtility.ShowHelpWindow(oDsHelp, sHelpMessage, 0, ref iHelpResult);
                            this.bOkCancel = false;
                            return;
                        }
                        if (oDsConstraints != null)
                        {
                            // Failures are counted here. Exactly one failure raises its message as
                            // an exception. Two or more are collected and shown together in the
                            // help window, and the dialog stays open.
                            dataRowArray = oDsConstraints.Tables["INPUT_MAIN"].Select("ISNULL(_PROCESS_STATUS_,0) = -1");
                            if (dataRowArray != null && dataRowArray.Length == 1)
                            {
                                throw new Exception(dataRowArray[0]["_NUCLEUS_ERROR_MESSAGE_"].ToString());
                            }
                            // For example, three selected tasks with two failing rows lead here,
                            // and both rows are listed in one help window.
                            if (dataRowArray != null && dataRowArray.Length > 1)
                            {
                                oDsHelp = new DataSet();
                                // Merging the matched rows copies them, with their table schema,
                                // into the new help DataSet. CreateErrorTable then reshapes that
                                // DataSet, and a return of -1 with a message aborts through the
                                // catch.
                                oDsHelp.Merge(dataRowArray);
                                sHelpMessage = MsgManager.GetMessage("M_16484");
                                iErrorTableRet = _cUtility.CreateErrorTable(ref oDsHelp, ref sErrorMessage);
                                if (iErrorTableRet == -1 && sErrorMessage.Length > 0)
                                {
                                    throw new Exception(sErrorMessage);
                                }
                                // The help window opens only if the reshaped first table has rows.
                                // Even when it has none, the method still returns with bOkCancel
                                // false.
                                if (oDsHelp != null && oDsHelp.Tables.Count > 0 && oDsHelp.Tables[0].Rows.Count > 0)
                                {
                                    _cUtility.ShowHelpWindow(oDsHelp, sHelpMessage, 0, ref iHelpResult);
                                }
                                this.bOkCancel = false;
                                return;
                            }
                        }
                    }
                }
                else
                {
                    int.TryParse(this.oDsTasks.Tables["TASKS"].Rows[0]["WBS_ID"].ToString(), out iWbsId);
                    DataRow dataRow1 = oDsConstraints.Tables["INPUT_MAIN"].NewRow();
                    dataRow1["PROCESS_ID"] = 1;
                    dataRow1["WBS_ID"] = iWbsId;
                    dataRow1["TASK_ID"] = -1;
                    dataRow1["ACTION"] = 0;
                    if (this.cbScheduledStart.Checked)
                    {
                        dataRow1["IS_FORECAST_START_CONSTRAINT"] = 1;
                    }
                    else
                    {
                        dataRow1["IS_FORECAST_START_CONSTRAINT"] = 0;
                    }
                    if (this.cbScheduledFinish.Checked)
                    {
                        dataRow1["IS_FORECAST_FINISH_CONSTRAINT"] = 1;
                    }
                    else
                    {
                        dataRow1["IS_FORECAST_FINISH_CONSTRAINT"] = 0;
                    }
                    oDsConstraints.Tables["INPUT_MAIN"].Rows.Add(dataRow1);
                    oDsConstraints.AcceptChanges();
                    returnNucleus = _cWorkBreakdownStructure.ManageConstraints(ref oDsConstraints, ref sErrorMessage);
                    if (returnNucleus == ReturnCode_Nucleus.Nuc_NOT_SUCCESSFUL && sErrorMessage.Length > 0)
                    {
                        throw new Exception(sErrorMessage);
                    }

                    if (oDsConstraints != null && oDsConstraints.Tables.Count > 1 && oDsConstraints.Tables[1].Rows.Count > 0)
                    {
                        oDsHelp = new DataSet();
                        sHelpMessage = MsgManager.GetMessage("M_16484");
                        oDsHelp.Merge(oDsConstraints.Tables[1]);
                        _cUtility.ShowHelpWindow(oDsHelp, sHelpMessage, 0, ref iHelpResult);
                        this.bOkCancel = false;
                        return;
                    }
                    if (oDsConstraints != null)
                    {
                        dataRowArray = oDsConstraints.Tables["INPUT_MAIN"].Select("ISNULL(_PROCESS_STATUS_,0) = -1");
                        if (dataRowArray != null && dataRowArray.Length == 1)
                        {
                            throw new Exception(dataRowArray[0]["_NUCLEUS_ERROR_MESSAGE_"].ToString());
                        }
                    }
                }
                // Reached when no failure was found, including task scope with no selected rows.
                this.bOkCancel = true;
                base.Close();
            }
            catch (Exception exception1)
            {
                // Shows the error and tries to log it. A failure while logging is ignored so it
                // cannot replace the original message. The form stays open with bOkCancel false.
                Exception exception = exception1;
                MessageBox.Show(exception.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    this.oTools.ErrorLog(exception.ToString(), exception.Message, "", this.Name, "WorkBreakdown");
                }
                catch
                {
                }
                this.bOkCancel = false;
            }
            finally
            {
                strArrays = null;
                strArrays1 = null;
                _cWorkBreakdownStructure = null;
                _cUtility = null;
            }
        }

        /// <summary>
        /// Closes without sending anything and reports cancellation through bOkCancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.bOkCancel = false;
            base.Close();
        }

        /// <summary>
        /// Disables the radio button for the scope not chosen, so the user cannot switch scope. It
        /// then passes the module name and form name to CWEIManager.Initialise. The value
        /// Initialise returns does not change anything here.
        /// </summary>
        private void frmConstraints_Load(object sender, EventArgs e)
        {
            try
            {
                if (this.bFromWbs)
                {
                    this.rbtWbs.Checked = true;
                    this.rbtTask.Enabled = false;
                }
                else
                {
                    this.rbtTask.Checked = true;
                    this.rbtWbs.Enabled = false;
                }
                CWEIManager cWEIManager = null;
                object obj = null;
                string item = string.Empty;
                cWEIManager = new CWEIManager(ref this.oTools);
                obj = this;
                item = string.Empty;
                if (cWEIManager.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref obj, ref item) == 1)
                {
                }
            }
            catch (Exception exception1)
            {
                Exception exception = exception1;
                MessageBox.Show(exception.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    this.oTools.ErrorLog(exception.ToString(), exception.Message, "", this.Name, "WorkBreakdown");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Hands the form and the assembly name to CGuiApi.CustomiseUI, and ignores any exception
        /// it raises.
        /// </summary>
        private void Localise()
        {
            CGuiApi guiApi = new CGuiApi();
            Form form = null;
            string message = string.Empty;
            try
            {
                form = this;
                guiApi.CustomiseUI(Assembly.GetExecutingAssembly().GetName().Name, ref form, ref message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disposes the designer component container, if one was created, before the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text, sizes and positions come from the form's resources. Both checkboxes start checked,
        /// so pressing Apply without changes sends 1 for both flags. The two radio buttons share
        /// groupBox1, so checking one unchecks the other.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmConstraints));
            this.groupBox1 = new GroupBox();
            this.rbtWbs = new RadioButton();
            this.rbtTask = new RadioButton();
            this.cbScheduledFinish = new CheckBox();
            this.cbScheduledStart = new CheckBox();
            this.btnApply = new Button();
            this.btnCancel = new Button();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.groupBox1.Controls.Add(this.rbtWbs);
            this.groupBox1.Controls.Add(this.rbtTask);
            this.groupBox1.Controls.Add(this.cbScheduledFinish);
            this.groupBox1.Controls.Add(this.cbScheduledStart);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            resources.ApplyResources(this.rbtWbs, "rbtWbs");
            this.rbtWbs.Name = "rbtWbs";
            this.rbtWbs.TabStop = true;
            this.rbtWbs.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.rbtTask, "rbtTask");
            this.rbtTask.Name = "rbtTask";
            this.rbtTask.TabStop = true;
            this.rbtTask.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.cbScheduledFinish, "cbScheduledFinish");
            this.cbScheduledFinish.Checked = true;
            this.cbScheduledFinish.CheckState = CheckState.Checked;
            this.cbScheduledFinish.Name = "cbScheduledFinish";
            this.cbScheduledFinish.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.cbScheduledStart, "cbScheduledStart");
            this.cbScheduledStart.Checked = true;
            this.cbScheduledStart.CheckState = CheckState.Checked;
            this.cbScheduledStart.Name = "cbScheduledStart";
            this.cbScheduledStart.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.btnApply);
            base.Controls.Add(this.btnCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmConstraints";
            base.ShowInTaskbar = false;
            base.Load += new EventHandler(this.frmConstraints_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
