/*
 * Shows a dialog for beta distribution of the tasks a caller puts in oDsTasks, then saves the
 * chosen settings and asks the work breakdown gateway to distribute quantities. On load, FillData
 * binds fixed lookup lists and, for exactly one task, fetches that task's stored distribution
 * properties into oDsTaskDetails, which Load then copies into the controls. The Task and New
 * values options switch between distributing with stored values and entering new ones, and bLoad
 * tells them whether stored details must be refetched or blanked. The Distribute click saves new
 * values if chosen, runs BetaDistributeTask on the tasks that qualify, and merges failures from
 * each gateway call into one table for the help window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace WorkBreakdown
{
    /// <summary>
    /// Holds the controls for alpha, beta, distribution type, interval, loading type and period
    /// end, plus the datasets and gateway object that carry one distribution run from load to the
    /// Distribute click.
    /// </summary>
    public class frmBetaDistribution : Form
    {
        /// <summary>
        /// Shared helper passed by reference from the caller. Only the second constructor sets it,
        /// so a form built with the parameterless constructor has it null when Load, FillData and
        /// the click handlers use it for conversion, date format, logging and message titles.
        /// </summary>
        Shared.Tools    oTools;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblInterval;
        private System.Windows.Forms.Label lblDistributionType;
        private System.Windows.Forms.NumericUpDown nmuAlpha;
        private System.Windows.Forms.NumericUpDown nmuBeta;
        private System.Windows.Forms.ComboBox cmbInterval;
        private System.Windows.Forms.ComboBox cmbDistributionType;
        private System.Windows.Forms.GroupBox gbBetaDistribution;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// This pair chooses the DistributeOn value passed to BetaDistributeTask: forecast quantity
        /// when this one is checked, otherwise estimated quantity, which starts checked.
        /// </summary>
        private System.Windows.Forms.RadioButton optForcastQuantity;
        private System.Windows.Forms.RadioButton optEstimateQuantity;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboLoadingType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.DateTimePicker dtMonth;
        /// <summary>
        /// The three period-end options decide which of WEEK, DISTRIBUTION_DATE or MONTH_END the
        /// Distribute click writes. This one starts checked, and it is forced on, with the other
        /// two disabled, whenever the interval is not Monthly.
        /// </summary>
        private System.Windows.Forms.RadioButton optEachMonthOrWeek;
        private System.Windows.Forms.RadioButton optMonthEnd;
        private System.Windows.Forms.RadioButton optEachMonth;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cboDay;
        /// <summary>
        /// When checked, summary tasks (IS_SUMMARY "1") are saved through
        /// UpdateDistributionPropertyToChild instead of ManageTask, and BetaDistributeTask is told
        /// to distribute to children. Switching values mode clears it.
        /// </summary>
        private System.Windows.Forms.CheckBox chkDistributetoChildLevel;
        /// <summary>
        /// Task values distributes every task in oDsTasks with what is already stored on it. New
        /// values first saves the settings on the form to each task and then distributes only the
        /// tasks whose save reported status 1.
        /// </summary>
        private System.Windows.Forms.RadioButton optNewValues;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton optTaskValues;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Gateway for the work breakdown calls. It is created on first use by FillData or the
        /// Distribute click and then reused.
        /// </summary>
        Nucleus_GateWay.cWorkBreakdownStructure oNucleusWBS = null;
        /// <summary>
        /// The caller fills this before the form is shown. Table 0 holds the selected tasks, read
        /// here by TASK_ID, TASK_REVNO, TASK_NAME and IS_SUMMARY. One row means stored settings are
        /// fetched and shown; more than one means the form shows neutral values.
        /// </summary>
        public System.Data.DataSet oDsTasks = new DataSet();
        /// <summary>
        /// Lookup tables for the combo boxes. FillData replaces and refills each of them on every
        /// call.
        /// </summary>
        System.Data.DataTable   oDtInterval = new DataTable();
        System.Data.DataTable oDtType = new DataTable();
        System.Data.DataTable oDtLoadingType = new DataTable();
        System.Data.DataTable oDtDay = new DataTable();
        Boolean bFirstTime = true;        

        /// <summary>
        /// Stored beta distribution properties of the single selected task, filled by
        /// GetTaskDetails in FillData. Load and the option handlers read row 0's ALPHA_VALUE,
        /// BETA_VALUE, BETA_DISTRIBUTION_TYPE, BETA_INTERVAL, LOADING_TYPE, WEEK, DISTRIBUTION_DATE
        /// and MONTH_END.
        /// </summary>
        private System.Data.DataSet oDsTaskDetails = new System.Data.DataSet();
        /// <summary>
        /// False until Load has run FillData, then true, and set back to false when exactly one
        /// stored detail row was found. The option handlers treat false as a single task's stored
        /// row being loaded, and refetch or blank the fields accordingly.
        /// </summary>
        private bool bLoad = false;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Leaves oTools null, while the methods below that log errors, convert values or title
        /// message boxes use it.
        /// </summary>
        public frmBetaDistribution()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the caller's Shared.Tools reference, which is also handed on by reference to the
        /// gateway, utility and customisation objects this form creates.
        /// </summary>
        public frmBetaDistribution(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        /// <summary>
        /// Sets the enabled state for the current values mode and builds the lists and stored
        /// details through FillData. It copies a single task's stored settings into the controls,
        /// defaults or blanks them for multi-task selections, and last offers the form to the
        /// customisation manager. Any exception is logged, not shown, and the form still opens.
        /// </summary>
        private void frmBetaDistribution_Load(object sender, EventArgs e)
        {
            try
            {
                // Task values mode, the option that starts checked, locks every setting except
                // Distribute On because the stored task values will be used. The else branch
                // unlocks them for entry.
                if (optTaskValues.Checked)
                {
                    groupBox3.Enabled = true;
                    lblDistributionType.Enabled = false;
                    lblInterval.Enabled = false;
                    label3.Enabled = false;
                    label4.Enabled = false;
                    label5.Enabled = false;
                    cboLoadingType.Enabled = false;
                    cmbDistributionType.Enabled = false;
                    cmbInterval.Enabled = false;
                    groupBox4.Enabled = false;
                    nmuAlpha.Enabled = false;
                    nmuBeta.Enabled = false;
                }
                else
                {
                    groupBox3.Enabled = true;
                    lblDistributionType.Enabled = true;
                    lblInterval.Enabled = true;
                    label3.Enabled = true;
                    label4.Enabled = true;
                    label5.Enabled = true;
                    cboLoadingType.Enabled = true;
                    cmbDistributionType.Enabled = true;
                    cmbInterval.Enabled = true;
                    groupBox4.Enabled = true;
                    nmuAlpha.Enabled = true;
                    nmuBeta.Enabled = true;

                }

                // Must run before the copy below, because it binds the combo boxes the stored
                // values are selected in and fills oDsTaskDetails for a single task.
                int iOut = this.FillData();
                
                // True from here marks that no single stored row is being copied. The block below
                // sets it back to false before its assignments, so any option handlers those
                // assignments raise take their refetch and blanking paths.
                bLoad = true;
                
                // With exactly one stored row, each stored setting is copied into its control,
                // matched by SelectedValue against the ids built in FillData. A DBNull type or
                // interval unbinds that list so it shows nothing, while a DBNull loading type
                // falls back to Linear Loading (0).
                if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0 && oDsTaskDetails.Tables[0].Rows.Count == 1)
                {
                    bLoad = false;
                    if (oDsTaskDetails.Tables[0].Rows[0]["BETA_DISTRIBUTION_TYPE"] != System.DBNull.Value) 
                        cmbDistributionType.SelectedValue = oTools.ConvertToInt(oDsTaskDetails.Tables[0].Rows[0]["BETA_DISTRIBUTION_TYPE"].ToString());
                    else 
                        cmbDistributionType.DataSource = null;
                    if (oDsTaskDetails.Tables[0].Rows[0]["BETA_INTERVAL"] != System.DBNull.Value) 
                        cmbInterval.SelectedValue = oTools.ConvertToInt(oDsTaskDetails.Tables[0].Rows[0]["BETA_INTERVAL"].ToString());
                    else 
                        cmbInterval.DataSource = null;
                    if (oDsTaskDetails.Tables[0].Rows[0]["LOADING_TYPE"] != System.DBNull.Value) 
                        cboLoadingType.SelectedValue = oTools.ConvertToInt(oDsTaskDetails.Tables[0].Rows[0]["LOADING_TYPE"].ToString());
                    else 
                        cboLoadingType.SelectedValue = 0;
                    
                    // A stored WEEK selects the day (1 Sunday to 7 Saturday) and the
                    // per-week/month option. DISTRIBUTION_DATE and MONTH_END are checked after it
                    // and take the option over when present, so if all three are stored, Month End
                    // ends up checked.
                    if (oDsTaskDetails.Tables[0].Rows[0]["WEEK"] != System.DBNull.Value)
                    {
                        cboDay.SelectedValue = oTools.ConvertToInt(oDsTaskDetails.Tables[0].Rows[0]["WEEK"].ToString());
                        optEachMonthOrWeek.Checked = true;
                    }
                    if (oDsTaskDetails.Tables[0].Rows[0]["DISTRIBUTION_DATE"] != System.DBNull.Value)
                    {
                        System.DateTime oDate = new DateTime();
                        string newDate = string.Empty;
                        // The stored date is formatted with oTools.sLocalDateFormat and parsed
                        // back, so the picker gets only what that format keeps.
                        if (DateTime.TryParse(oDsTaskDetails.Tables[0].Rows[0]["DISTRIBUTION_DATE"].ToString(), out oDate))
                        {
                            newDate = oDate.ToString(oTools.sLocalDateFormat);
                            DateTime.TryParse(newDate, out oDate);
                            dtMonth.Value = oDate;
                            optEachMonth.Checked = true;
                        }
                    }
                    // MONTH_END counts only as the text "1"; any other value leaves the option
                    // chosen above.
                    if (oDsTaskDetails.Tables[0].Rows[0]["MONTH_END"] != System.DBNull.Value && oDsTaskDetails.Tables[0].Rows[0]["MONTH_END"].ToString() == "1") optMonthEnd.Checked = true;
                    // Alpha and beta are taken only when stored, non-empty and not "0", and either
                    // one missing switches to New values. NumericUpDown throws for values outside
                    // 0 to 99 (Maximum set in InitializeComponent, default Minimum 0), which ends
                    // Load in the catch block.
                    if (oDsTaskDetails.Tables[0].Rows[0]["ALPHA_VALUE"] != System.DBNull.Value && oDsTaskDetails.Tables[0].Rows[0]["ALPHA_VALUE"].ToString() != "" && oDsTaskDetails.Tables[0].Rows[0]["ALPHA_VALUE"].ToString() != "0")
                        nmuAlpha.Value = Convert.ToDecimal(oDsTaskDetails.Tables[0].Rows[0]["ALPHA_VALUE"].ToString());
                    else optNewValues.Checked = true;
                    if (oDsTaskDetails.Tables[0].Rows[0]["BETA_VALUE"] != System.DBNull.Value && oDsTaskDetails.Tables[0].Rows[0]["BETA_VALUE"].ToString() != "" && oDsTaskDetails.Tables[0].Rows[0]["BETA_VALUE"].ToString() != "0")
                        nmuBeta.Value = Convert.ToDecimal(oDsTaskDetails.Tables[0].Rows[0]["BETA_VALUE"].ToString());

                    else optNewValues.Checked = true;

                    // Checking New values above raises optNewValues_CheckedChanged, which, with
                    // bLoad false, calls FillData again and rebinds the lists to their defaults.
                    // Alpha and beta are then held at 1. Example: stored ALPHA_VALUE 2.5 with
                    // BETA_VALUE "0" ends as alpha 1, beta 1 in New values mode.
                    if (optNewValues.Checked)
                    {
                        nmuAlpha.Value = 1;
                        nmuBeta.Value = 1;
                    }
                }
                // Several stored rows, or otherwise several selected tasks, leave no single
                // setting to show. New values starts from 1 and 1; Task values shows 0 and 0 with
                // all four lists unbound. Because of the else-if, oDsTasks is consulted only when
                // oDsTaskDetails does not hold more than one row.
                if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0 && oDsTaskDetails.Tables[0].Rows.Count > 1)
                {
                    if (optNewValues.Checked)
                    {
                        nmuAlpha.Value = 1;
                        nmuBeta.Value = 1;

                    }
                    else
                    {
                        nmuAlpha.Value = 0;
                        nmuBeta.Value = 0;
                        cmbDistributionType.DataSource = null;
                        cmbInterval.DataSource = null;
                        cboLoadingType.DataSource = null;
                        cboDay.DataSource = null;
                    }
                }
                else if (oDsTasks != null && oDsTasks.Tables.Count > 0 && oDsTasks.Tables[0].Rows.Count > 1)
                {
                    if (optNewValues.Checked)
                    {
                        nmuAlpha.Value = 1;
                        nmuBeta.Value = 1;
                    }
                    else
                    {
                        nmuAlpha.Value = 0;
                        nmuBeta.Value = 0;
                        cmbDistributionType.DataSource = null;
                        cmbInterval.DataSource = null;
                        cboLoadingType.DataSource = null;
                        cboDay.DataSource = null;
                    }
                }


                // customisation
                Shared.CWEIManager oCWEIManager = null;
                // The form is passed as an object by reference, together with the executing
                // assembly's module name and this form's name, to Shared.CWEIManager.Initialise.
                object Obj1 = null;
                string sErrorMsg = string.Empty;
                oCWEIManager = new Shared.CWEIManager(ref oTools);
                Obj1 = this;
                if (oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref Obj1, ref sErrorMsg) != 1) { }
            }
            catch (System.Exception ex) 
            {
                // Logging failures are swallowed, so Load never throws, and unlike the other
                // handlers it shows the user no message.
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "WBS");
                }
                catch { }
            }

        }

        /// <summary>
        /// Rebuilds the four lookup tables and binds them to their combo boxes with defaults. For a
        /// single selected task, it also fetches that task's beta distribution properties into
        /// oDsTaskDetails. Returns 1 on success and also after showing a fetch failure message, or
        /// -1 when an exception occurs; no caller here branches on the result.
        /// </summary>
        private int FillData()
        {
            try
            {
                DataRow oRow = null;
                string sMessage = string.Empty;
                int iTaskId = 0;
                int iTaskRevNo = 0;

                // The tables are fresh on each call, so the empty checks below pass and each call
                // rebinds every list. This replaces any DataSource = null left by the option
                // handlers.
                oDtType = new DataTable();
                oDtInterval = new DataTable();
                oDtLoadingType = new DataTable();
                oDtDay = new DataTable();

                // Interval ids are 0 Weekly and 1 Monthly. Monthly is selected, which lets
                // cmbInterval_SelectedIndexChanged enable the month-based period options. The id
                // is what BETA_INTERVAL stores and what the Distribute click compares with
                // DistributionInterval.Weekly.
                if (oDtInterval == null || oDtInterval.Rows.Count == 0)
                {
                    oDtInterval.Columns.Add("INTERVAL_ID", typeof(int));
                    oDtInterval.Columns.Add("INTERVAL");

                    oRow = oDtInterval.NewRow();
                    oRow["INTERVAL_ID"] = 0;
                    oRow["INTERVAL"] = "Weekly";
                    oDtInterval.Rows.Add(oRow);

                    oRow = oDtInterval.NewRow();
                    oRow["INTERVAL_ID"] = 1;
                    oRow["INTERVAL"] = "Monthly";
                    oDtInterval.Rows.Add(oRow);

                    // This list binds the table's DefaultView while the others bind the table
                    // itself; either way SelectedValue works on the *_ID column.
                    cmbInterval.DataSource = oDtInterval.DefaultView;
                    cmbInterval.DisplayMember = "INTERVAL";
                    cmbInterval.ValueMember = "INTERVAL_ID";
                    cmbInterval.SelectedValue = 1;
                }

                // Distribution type ids are 1 Cumulative and 0 Periodic, listed in that order with
                // Cumulative selected. The id is written to BETA_DISTRIBUTION_TYPE.
                if (oDtType == null || oDtType.Rows.Count == 0)
                {
                    oDtType.Columns.Add("TYPE_ID", typeof(int));
                    oDtType.Columns.Add("TYPE");

                    oRow = oDtType.NewRow();
                    oRow["TYPE_ID"] = 1;
                    oRow["TYPE"] = "Cumulative";
                    oDtType.Rows.Add(oRow);

                    oRow = oDtType.NewRow();
                    oRow["TYPE_ID"] = 0;
                    oRow["TYPE"] = "Periodic";
                    oDtType.Rows.Add(oRow);

                    cmbDistributionType.DataSource = oDtType;
                    cmbDistributionType.DisplayMember = "TYPE";
                    cmbDistributionType.ValueMember = "TYPE_ID";
                    cmbDistributionType.SelectedValue = 1;
                }

                // Day ids run from 1 Sunday through 7 Saturday and match the WEEK value read on
                // load and written on Distribute. No SelectedValue is set for this list here.
                if (oDtDay == null || oDtDay.Rows.Count == 0)
                {
                    oDtDay.Columns.Add("DAY_ID", typeof(int));
                    oDtDay.Columns.Add("DAY_TYPE");

                    oRow = oDtDay.NewRow();
                    oRow["DAY_ID"] = 1;
                    oRow["DAY_TYPE"] = "Sunday";
                    oDtDay.Rows.Add(oRow);

                    oRow = oDtDay.NewRow();
                    oRow["DAY_ID"] = 2;
                    oRow["DAY_TYPE"] = "Monday";
                    oDtDay.Rows.Add(oRow);

                    oRow = oDtDay.NewRow();
                    oRow["DAY_ID"] = 3;
                    oRow["DAY_TYPE"] = "Tuesday";
                    oDtDay.Rows.Add(oRow);

                    oRow = oDtDay.NewRow();
                    oRow["DAY_ID"] = 4;
                    oRow["DAY_TYPE"] = "Wednesday";
                    oDtDay.Rows.Add(oRow);

                    oRow = oDtDay.NewRow();
                    oRow["DAY_ID"] = 5;
                    oRow["DAY_TYPE"] = "Thursday";
                    oDtDay.Rows.Add(oRow);

                    oRow = oDtDay.NewRow();
                    oRow["DAY_ID"] = 6;
                    oRow["DAY_TYPE"] = "Friday";
                    oDtDay.Rows.Add(oRow);

                    oRow = oDtDay.NewRow();
                    oRow["DAY_ID"] = 7;
                    oRow["DAY_TYPE"] = "Saturday";
                    oDtDay.Rows.Add(oRow);

                    cboDay.DataSource = oDtDay;
                    cboDay.DisplayMember = "DAY_TYPE";
                    cboDay.ValueMember = "DAY_ID";
                }

                // Loading type ids are 0 Linear, 1 Front, 2 Back and 3 Bell Shape, with Linear
                // selected. Load also uses 0 when LOADING_TYPE is DBNull.
                if (oDtLoadingType == null || oDtLoadingType.Rows.Count == 0)
                {
                    oDtLoadingType.Columns.Add("TYPE_ID", typeof(int));
                    oDtLoadingType.Columns.Add("TYPE");

                    oRow = oDtLoadingType.NewRow();
                    oRow["TYPE_ID"] = 0;
                    oRow["TYPE"] = "Linear Loading";
                    oDtLoadingType.Rows.Add(oRow);

                    oRow = oDtLoadingType.NewRow();
                    oRow["TYPE_ID"] = 1;
                    oRow["TYPE"] = "Front Loading";
                    oDtLoadingType.Rows.Add(oRow);

                    oRow = oDtLoadingType.NewRow();
                    oRow["TYPE_ID"] = 2;
                    oRow["TYPE"] = "Back Loading";
                    oDtLoadingType.Rows.Add(oRow);

                    oRow = oDtLoadingType.NewRow();
                    oRow["TYPE_ID"] = 3;
                    oRow["TYPE"] = "Bell Shape";
                    oDtLoadingType.Rows.Add(oRow);

                    cboLoadingType.DataSource = oDtLoadingType;
                    cboLoadingType.DisplayMember = "TYPE";
                    cboLoadingType.ValueMember = "TYPE_ID";
                    cboLoadingType.SelectedValue = 0;
                }

                // Only the BETA_DISTRIBUTION property group is requested for the task.
                System.Collections.Generic.List<Shared.NucleusEnumerators.Task.TaskProperties> parameters = new System.Collections.Generic.List<Shared.NucleusEnumerators.Task.TaskProperties>();

                // Details are fetched only when exactly one task is selected. With none or
                // several, oDsTaskDetails keeps whatever it held, which is an empty DataSet until
                // a fetch has happened.
                if (oDsTasks != null && oDsTasks.Tables.Count > 0 && oDsTasks.Tables[0].Rows.Count == 1)
                {
                    // The TASK_ID and TASK_REVNO of the one selected task are converted from their
                    // text form with oTools.ConvertToInt.
                    iTaskId = oTools.ConvertToInt(oDsTasks.Tables[0].Rows[0]["TASK_ID"].ToString());
                    iTaskRevNo = oTools.ConvertToInt(oDsTasks.Tables[0].Rows[0]["TASK_REVNO"].ToString());

                    // The gateway is created once and shared with the Distribute click.
                    if(oNucleusWBS == null)
                        oNucleusWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                    parameters.Add(Shared.NucleusEnumerators.Task.TaskProperties.BETA_DISTRIBUTION);
                    // If the fetch fails, the gateway's message is shown and the method still
                    // returns 1, leaving the lists bound.
                    if(oNucleusWBS.GetTaskDetails(iTaskId, iTaskRevNo, parameters, ref oDsTaskDetails, ref sMessage) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return 1;
                    }
                }
               

                return 1;
            }
            catch(System.Exception)
            {
                return -1;
            }
            finally
            {
              
            }
        }

        /// <summary>
        /// Runs the distribution. In New values mode it first saves the form's settings, splitting
        /// tasks between ManageTask and UpdateDistributionPropertyToChild, and passes on only the
        /// tasks reported with _PROCESS_STATUS_ '1'; in Task values mode it passes every task.
        /// BetaDistributeTask then distributes them. Failure rows from all three calls go to the
        /// help window, or a completion message is shown. An exception shows its message and keeps
        /// the form open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            DataSet oDsMainInput = new DataSet();
            string sMessage = string.Empty;
            DataRow oDr = null;
            DataRow oDrNew = null;
            System.Data.DataSet oDsBetaDistribution = new DataSet();
            System.Data.DataSet oDsUpdateBetaDistribution = new DataSet();
            System.Data.DataSet oDsHelpErrorInput = new DataSet();
            string sErrMsg = string.Empty;
            // Used at the end to shape the error table and show it.
            Nucleus_GateWay.cUtilities oNucleusUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
            int lMenuId = 0;
            // Set true when any failure rows are merged, and handed to the utilities object before
            // the help window opens.
            bool bCalledfromBetaDist = false;
               
            try
            {
                if (oNucleusWBS == null)
                    oNucleusWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

                int iOut = 0;
                DataRow[] oDrData, oDrOur;
                int iPoriTaskId = 0;
               
                if(optNewValues.Checked)
                {
                    // GetSchema_Task supplies the empty INPUT_MAIN and INPUT_TASK_DETAILS tables
                    // that the loop fills. A -1 result aborts the click through the catch block
                    // with the gateway's message.
                    if((int)oNucleusWBS.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.UPDATE , ref oDsMainInput, ref sMessage) == -1)
                        throw new System.Exception(sMessage);

                    // Schema for summary tasks whose settings are pushed down to their children.
                    // It has its own INPUT_MAIN table.
                    if ((int)oNucleusWBS.GetSchemaUpdateDistributionPropertyToChild(ref oDsUpdateBetaDistribution, ref sMessage) == -1)
                        throw new System.Exception(sMessage);

                    // With no selected tasks, both inputs stay empty and neither save call runs.
                    if (oDsTasks != null && oDsTasks.Tables.Count > 0 && oDsTasks.Tables[0].Rows.Count > 0)
                    {
                        // TASK_NAME is added when the schema lacks it, so each row carries a name
                        // into the error report later.
                        if (!oDsMainInput.Tables["INPUT_MAIN"].Columns.Contains("TASK_NAME"))
                        {
                            oDsMainInput.Tables["INPUT_MAIN"].Columns.Add("TASK_NAME", typeof(string));
                        }
                        if (!oDsUpdateBetaDistribution.Tables["INPUT_MAIN"].Columns.Contains("TASK_NAME"))
                        {
                            oDsUpdateBetaDistribution.Tables["INPUT_MAIN"].Columns.Add("TASK_NAME", typeof(string));
                        }

                        // Each selected task goes to exactly one of the two datasets, with
                        // PROCESS_ID set to its TASK_ID so results can be matched back to it.
                        for (int jLoop = 0; jLoop < oDsTasks.Tables[0].Rows.Count; jLoop++)
                        {
                            // Summary tasks go to the child-propagation input only while the
                            // child-level box is checked; otherwise a summary task is saved like
                            // any other.
                            if (oDsTasks.Tables[0].Rows[jLoop]["IS_SUMMARY"] != System.DBNull.Value && oDsTasks.Tables[0].Rows[jLoop]["IS_SUMMARY"].ToString() == "1" && chkDistributetoChildLevel.Checked)
                            {
                                oDr = oDsUpdateBetaDistribution.Tables["INPUT_MAIN"].NewRow();
                                oDr["PROCESS_ID"] = oDsTasks.Tables[0].Rows[jLoop]["TASK_ID"].ToString();
                                oDr["TASK_ID"] = oDsTasks.Tables[0].Rows[jLoop]["TASK_ID"].ToString();
                                oDr["TASK_NAME"] = oDsTasks.Tables[0].Rows[jLoop]["TASK_NAME"].ToString();
                                // The same alpha, beta and list ids go to every selected task. The
                                // lists supply the ids from FillData, not the display text.
                                oDr["ALPHA_VALUE"] = nmuAlpha.Value;
                                oDr["BETA_VALUE"] = nmuBeta.Value;
                                oDr["BETA_DISTRIBUTION_TYPE"] = cmbDistributionType.SelectedValue;
                                oDr["BETA_INTERVAL"] = cmbInterval.SelectedValue;
                                oDr["LOADING_TYPE"] = cboLoadingType.SelectedValue;
                                // With the day option, WEEK gets the chosen day, and for a Weekly
                                // interval DISTRIBUTION_DATE and MONTH_END are set to empty
                                // strings. With the date option, the date is written in
                                // oTools.sLocalDateFormat; otherwise MONTH_END is 1 for Month End
                                // and 0 if none is checked. Example: Monthly with Month End writes
                                // MONTH_END 1 and leaves WEEK and DISTRIBUTION_DATE unset.
                                if (optEachMonthOrWeek.Checked)
                                {
                                    oDr["WEEK"] = cboDay.SelectedValue;
                                    iOut = 0;
                                    int.TryParse(cmbInterval.SelectedValue.ToString(), out iOut);
                                    if (iOut == (int)Shared.NucleusEnumerators.Task.DistributionInterval.Weekly)
                                    {
                                        oDr["DISTRIBUTION_DATE"] = string.Empty;
                                        oDr["MONTH_END"] = string.Empty;
                                    }
                                }
                                else if (optEachMonth.Checked) oDr["DISTRIBUTION_DATE"] = dtMonth.Value.ToString(oTools.sLocalDateFormat);
                                else oDr["MONTH_END"] = optMonthEnd.Checked ? 1 : 0;

                                oDsUpdateBetaDistribution.Tables["INPUT_MAIN"].Rows.Add(oDr);
                            }
                            else
                            {
                                // Input_Main
                                oDr = oDsMainInput.Tables["INPUT_MAIN"].NewRow();
                                // The INPUT_MAIN and INPUT_TASK_DETAILS rows for one task share
                                // the same PROCESS_ID, which is the task id.
                                oDr["PROCESS_ID"] = oDsTasks.Tables[0].Rows[jLoop]["TASK_ID"].ToString();
                                oDr["TASK_ID"] = oDsTasks.Tables[0].Rows[jLoop]["TASK_ID"].ToString();
                                oDr["TASK_NAME"] = oDsTasks.Tables[0].Rows[jLoop]["TASK_NAME"].ToString();
                                oDsMainInput.Tables["INPUT_MAIN"].Rows.Add(oDr);

                                // Input_Task_Details
                                oDr = oDsMainInput.Tables["INPUT_TASK_DETAILS"].NewRow();
                                oDr["PROCESS_ID"] = oDsTasks.Tables[0].Rows[jLoop]["TASK_ID"].ToString();
                                oDr["ALPHA_VALUE"] = nmuAlpha.Value;
                                oDr["BETA_VALUE"] = nmuBeta.Value;
                                oDr["BETA_DISTRIBUTION_TYPE"] = cmbDistributionType.SelectedValue;
                                oDr["BETA_INTERVAL"] = cmbInterval.SelectedValue;
                                oDr["LOADING_TYPE"] = cboLoadingType.SelectedValue;
                                // Follows the same period-end rules as the summary branch, written
                                // to the INPUT_TASK_DETAILS row.
                                if (optEachMonthOrWeek.Checked)
                                {
                                    oDr["WEEK"] = cboDay.SelectedValue;
                                    iOut = 0;
                                    int.TryParse(cmbInterval.SelectedValue.ToString(), out iOut);
                                    if (iOut == (int)Shared.NucleusEnumerators.Task.DistributionInterval.Weekly)
                                    {
                                        oDr["DISTRIBUTION_DATE"] = string.Empty;
                                        oDr["MONTH_END"] = string.Empty;
                                    }
                                }
                                else if (optEachMonth.Checked) oDr["DISTRIBUTION_DATE"] = dtMonth.Value.ToString(oTools.sLocalDateFormat);
                                else oDr["MONTH_END"] = optMonthEnd.Checked ? 1 : 0;
                                oDsMainInput.Tables["INPUT_TASK_DETAILS"].Rows.Add(oDr);
                            }
                            
                        }
                    }

                    // ManageTask runs only when at least one non-summary row was added. A
                    // non-success result aborts the click with its message before any
                    // distribution.
                    if (oDsMainInput != null && oDsMainInput.Tables.Count > 0 && oDsMainInput.Tables[0].Rows.Count > 0)
                    {
                        if (oNucleusWBS.ManageTask(Shared.NucleusEnumerators.Task.Operations.UPDATE, ref oDsMainInput, ref sMessage) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            throw new System.Exception(sMessage);
                        }
                    }
                    // Propagation failures throw only when the gateway also returned a message; a
                    // failure with an empty message carries on to the steps below.
                    if (oDsUpdateBetaDistribution != null && oDsUpdateBetaDistribution.Tables.Count > 0 && oDsUpdateBetaDistribution.Tables[0].Rows.Count > 0)
                    {
                        if (oNucleusWBS.UpdateDistributionPropertyToChild(ref oDsUpdateBetaDistribution, ref sMessage) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS && sMessage != string.Empty && sMessage.Length > 0)
                            throw new System.Exception(sMessage);
                    }

                }

                // This schema is fetched in both modes, and its INPUT_MAIN receives the tasks to
                // distribute.
                if ((int)oNucleusWBS.GetSchemaBetaDistributeTask(ref oDsBetaDistribution, ref sMessage) == -1)
                    throw new System.Exception(sMessage);

                // Alpha and Beta distribution updation
                if (optNewValues.Checked && ((oDsMainInput != null && oDsMainInput.Tables.Count > 0 && oDsMainInput.Tables.Contains("INPUT_MAIN") && oDsMainInput.Tables["INPUT_MAIN"].Columns.Contains("_PROCESS_STATUS_")) || (oDsUpdateBetaDistribution != null && oDsUpdateBetaDistribution.Tables.Count > 0 && oDsUpdateBetaDistribution.Tables["INPUT_MAIN"].Columns.Contains("_PROCESS_STATUS_"))))
                {
                    oDrData = null;
                    // For successful plain updates, PROCESS_ID and TASK_ID are copied as integers
                    // into the distribution input.
                    if (oDsMainInput.Tables["INPUT_MAIN"].Columns.Contains("_PROCESS_STATUS_"))
                        oDrData = oDsMainInput.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ = '1'");
                    if (oDrData != null && oDrData.Length != 0)
                    {
                        for (int jLoop = 0; jLoop < oDrData.Length; jLoop++)
                        {
                            oDrNew = oDsBetaDistribution.Tables["INPUT_MAIN"].NewRow();
                            //Input INPUT_MAIN
                            oDrNew["PROCESS_ID"] = oTools.ConvertToInt(oDrData[jLoop]["PROCESS_ID"].ToString());
                            oDrNew["TASK_ID"] = oTools.ConvertToInt(oDrData[jLoop]["TASK_ID"].ToString());

                            oDsBetaDistribution.Tables["INPUT_MAIN"].Rows.Add(oDrNew);
                        }
                    }

                    // Successful child-propagation rows are added the same way, so one run may
                    // distribute a mix of both kinds.
                    if (oDsUpdateBetaDistribution != null && oDsUpdateBetaDistribution.Tables.Count > 0 && oDsUpdateBetaDistribution.Tables[0].Rows.Count > 0)
                    {
                        oDrData = null;
                        if (oDsUpdateBetaDistribution.Tables["INPUT_MAIN"].Columns.Contains("_PROCESS_STATUS_"))
                            oDrData = oDsUpdateBetaDistribution.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ = '1'");
                        if (oDrData != null && oDrData.Length != 0)
                        {
                            for (int jLoop = 0; jLoop < oDrData.Length; jLoop++)
                            {
                                oDrNew = oDsBetaDistribution.Tables["INPUT_MAIN"].NewRow();
                                //Input INPUT_MAIN
                                oDrNew["PROCESS_ID"] = oTools.ConvertToInt(oDrData[jLoop]["PROCESS_ID"].ToString());
                                oDrNew["TASK_ID"] = oTools.ConvertToInt(oDrData[jLoop]["TASK_ID"].ToString());

                                oDsBetaDistribution.Tables["INPUT_MAIN"].Rows.Add(oDrNew);
                            }
                        }
                    }
                }
                else if (optTaskValues.Checked && oDsTasks != null && oDsTasks.Tables.Count > 0 && oDsTasks.Tables[0].Rows.Count > 0)
                {
                    // Every selected task is sent with PROCESS_ID equal to TASK_ID, with no save
                    // beforehand.
                    for (int jLoop = 0; jLoop < oDsTasks.Tables[0].Rows.Count; jLoop++)
                    {
                        oDrNew = oDsBetaDistribution.Tables["INPUT_MAIN"].NewRow();
                        //Input INPUT_MAIN
                        oDrNew["PROCESS_ID"] = oTools.ConvertToInt(oDsTasks.Tables[0].Rows[jLoop]["TASK_ID"].ToString());
                        oDrNew["TASK_ID"] = oTools.ConvertToInt(oDsTasks.Tables[0].Rows[jLoop]["TASK_ID"].ToString());

                        oDsBetaDistribution.Tables["INPUT_MAIN"].Rows.Add(oDrNew);
                    }
                }
                else
                {
                    return;
                }
               
                // Cleared so that a message left by earlier calls is not taken as a distribution
                // failure.
                sMessage = string.Empty;
                // Main Beta Distribution
                if (oDsBetaDistribution != null && oDsBetaDistribution.Tables.Count > 0 && oDsBetaDistribution.Tables[0].Rows.Count > 0)
                {
                    // Child distribution follows the checkbox, and the quantity basis follows the
                    // forecast option; estimated quantity is used whenever forecast is not
                    // checked.
                    bool bDistributeToChild = chkDistributetoChildLevel.Checked ? true : false;
                    int iDistributeOn = optForcastQuantity.Checked ? (int)Shared.NucleusEnumerators.Task.DistributeOn.ForecastQuantity : (int)Shared.NucleusEnumerators.Task.DistributeOn.EstimatedQuantity;
                    // As with propagation, a non-success result without a message does not throw,
                    // and per-task failures are read from PROCESS_DETAILS below.
                    if (oNucleusWBS.BetaDistributeTask(iDistributeOn, bDistributeToChild, ref oDsBetaDistribution, ref sMessage) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS && sMessage != string.Empty && sMessage.Length > 0)
                        throw new System.Exception(sMessage);
                }

                

                // One report table holds failures from all three calls, keyed on TASK_ID. Merge
                // matches rows by that key, so a task failing in more than one call keeps a single
                // row whose values come from the last merge. For example, task 42 failing both its
                // save and its distribution ends with the distribution's status and message.
                oDsHelpErrorInput = new DataSet();
                oDsHelpErrorInput.Tables.Add(new DataTable());
                oDsHelpErrorInput.Tables[0].Columns.Add("PROCESS_ID", typeof(int));
                oDsHelpErrorInput.Tables[0].Columns.Add("TASK_ID", typeof(int));
                oDsHelpErrorInput.Tables[0].Columns.Add("TASK_NAME", typeof(string));
                oDsHelpErrorInput.Tables[0].Columns.Add("_PROCESS_STATUS_", typeof(string));
                oDsHelpErrorInput.Tables[0].Columns.Add("_NUCLEUS_ERROR_MESSAGE_", typeof(string));
                oDsHelpErrorInput.Tables[0].PrimaryKey = new DataColumn[] { oDsHelpErrorInput.Tables[0].Columns["TASK_ID"] };

                oDrData = null;
                oDrOur = null;
                int iCount = 0;
                DataRow[] oDrTask = null;
                string sOutputMessage = string.Empty;


                // Failed plain updates are the rows with status '-1', and their messages are taken
                // as the gateway left them in _NUCLEUS_ERROR_MESSAGE_.
                if (oDsMainInput != null && oDsMainInput.Tables.Contains("INPUT_MAIN") && oDsMainInput.Tables["INPUT_MAIN"].Columns.Contains("_PROCESS_STATUS_"))
                {
                    oDrData = null;
                    oDrData = oDsMainInput.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ = '-1'");
                    if (oDrData != null && oDrData.Length != 0)
                    {
                        // CopyToDataTable copies the selected rows, and ToTable(true, ...) keeps
                        // only the five report columns and drops duplicate rows before the merge.
                        oDsHelpErrorInput.Tables[0].Merge(System.Data.DataTableExtensions.CopyToDataTable<System.Data.DataRow>(oDrData).DefaultView.ToTable(true, new string[] { "PROCESS_ID", "TASK_ID", "TASK_NAME", "_PROCESS_STATUS_", "_NUCLEUS_ERROR_MESSAGE_" }));
                        bCalledfromBetaDist = true;
                    }
                }

                // Child-propagation failures are any status other than '1'. They are read only
                // when the result has a PROCESS_DETAILS table with a PROCESS_STATUS column.
                if (oDsUpdateBetaDistribution != null && oDsUpdateBetaDistribution.Tables.Contains("PROCESS_DETAILS") && oDsUpdateBetaDistribution.Tables["PROCESS_DETAILS"].Columns.Contains("PROCESS_STATUS"))
                {
                    oDrData = null;
                    if(oDsUpdateBetaDistribution.Tables["INPUT_MAIN"].Columns.Contains("_PROCESS_STATUS_"))
                        oDrData = oDsUpdateBetaDistribution.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ <> '1'");
                    if (oDrData != null && oDrData.Length != 0)
                    {
                        // Renaming the warnings column lets the projection at the merge below find
                        // _NUCLEUS_ERROR_MESSAGE_ under one name for both result shapes.
                        if (oDsUpdateBetaDistribution.Tables["INPUT_MAIN"].Columns.Contains("_NUCLEUS_ERRORS_WARNINGS_"))
                            oDsUpdateBetaDistribution.Tables["INPUT_MAIN"].Columns["_NUCLEUS_ERRORS_WARNINGS_"].ColumnName = "_NUCLEUS_ERROR_MESSAGE_";
                        for (int jLoop = 0; jLoop < oDrData.Length; jLoop++)
                        {
                            oDrOur = null;
                            sOutputMessage = string.Empty;
                            iOut = 0;
                            iPoriTaskId = 0;
                            // PROCESS_ID links the failed input row to its PROCESS_DETAILS rows,
                            // and TASK_ID separates the task's own detail rows from those of other
                            // objects; unparsable text leaves either at 0.
                            int.TryParse(oDrData[jLoop]["PROCESS_ID"].ToString(), out iOut);
                            int.TryParse(oDrData[jLoop]["TASK_ID"].ToString(), out iPoriTaskId);
                            oDrOur = oDsUpdateBetaDistribution.Tables["PROCESS_DETAILS"].Select("PROCESS_ID=" + iOut);
                            if (oDrOur != null && oDrOur.Length != 0)
                            {
                                // Builds one message from all detail rows of the process. The
                                // first part is always OBJECT_DESC-message, and later parts get
                                // the OBJECT_DESC- prefix only when the object is not the task
                                // itself. When both message columns exist, the first part uses the
                                // error message, which is assigned last, and later rows append
                                // both. Example: task 30 with rows (30, P, a) then (31, C, b)
                                // gives "P-a C-b".
                                for (int x = 0; x < oDrOur.Length; x++)
                                {

                                    iCount = 0;
                                    int.TryParse(oDrOur[x]["OBJECT_ID"].ToString(), out iCount);
                                    if (sOutputMessage != string.Empty && sOutputMessage.Length > 0)
                                    {
                                        if (oDsUpdateBetaDistribution.Tables["PROCESS_DETAILS"].Columns.Contains("NUCLEUS_ERRORS_WARNINGS"))
                                        {
                                            if (iCount == iPoriTaskId)
                                                sOutputMessage += " " + oDrOur[x]["NUCLEUS_ERRORS_WARNINGS"].ToString();
                                            else
                                                sOutputMessage += " " + oDrOur[x]["OBJECT_DESC"].ToString() + "-" + oDrOur[x]["NUCLEUS_ERRORS_WARNINGS"].ToString();
                                        }
                                        if (oDsUpdateBetaDistribution.Tables["PROCESS_DETAILS"].Columns.Contains("NUCLEUS_ERROR_MESSAGE"))
                                        {
                                            if (iCount == iPoriTaskId)
                                                sOutputMessage += " " + oDrOur[x]["NUCLEUS_ERROR_MESSAGE"].ToString();
                                            else
                                                sOutputMessage += " " + oDrOur[x]["OBJECT_DESC"].ToString() + "-" + oDrOur[x]["NUCLEUS_ERROR_MESSAGE"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        if (oDsUpdateBetaDistribution.Tables["PROCESS_DETAILS"].Columns.Contains("NUCLEUS_ERRORS_WARNINGS"))
                                            sOutputMessage = oDrOur[x]["OBJECT_DESC"].ToString() + "-" + oDrOur[x]["NUCLEUS_ERRORS_WARNINGS"].ToString();
                                        if (oDsUpdateBetaDistribution.Tables["PROCESS_DETAILS"].Columns.Contains("NUCLEUS_ERROR_MESSAGE"))
                                            sOutputMessage = oDrOur[x]["OBJECT_DESC"].ToString() + "-" + oDrOur[x]["NUCLEUS_ERROR_MESSAGE"].ToString();
                                    }
                                }

                                // The combined text is written back into the input row so the
                                // projection below carries it.
                                if (oDsUpdateBetaDistribution.Tables["INPUT_MAIN"].Columns.Contains("_NUCLEUS_ERROR_MESSAGE_"))
                                    oDrData[jLoop]["_NUCLEUS_ERROR_MESSAGE_"] = sOutputMessage;
                            }
                        }
                        oDsHelpErrorInput.Tables[0].Merge(System.Data.DataTableExtensions.CopyToDataTable<System.Data.DataRow>(oDrData).DefaultView.ToTable(true, new string[] { "PROCESS_ID", "TASK_ID", "TASK_NAME", "_PROCESS_STATUS_", "_NUCLEUS_ERROR_MESSAGE_" }));
                        bCalledfromBetaDist = true;
                    }
                }
                
                // Distribution failures are found the same way as propagation failures. TASK_NAME
                // is added when missing, because the distribution input was built with ids only.
                // Each failed row takes its name from the first PROCESS_DETAILS row whose
                // OBJECT_ID is the task.
                if (oDsBetaDistribution != null && oDsBetaDistribution.Tables.Contains("PROCESS_DETAILS") && oDsBetaDistribution.Tables["PROCESS_DETAILS"].Columns.Contains("PROCESS_STATUS"))
                {
                    oDrData = null;
                    if (!oDsBetaDistribution.Tables["INPUT_MAIN"].Columns.Contains("TASK_NAME"))
                        oDsBetaDistribution.Tables["INPUT_MAIN"].Columns.Add("TASK_NAME", typeof(string));
                    oDrData = oDsBetaDistribution.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ <> '1'");
                    if (oDrData != null && oDrData.Length != 0)
                    {
                        if (oDsBetaDistribution.Tables["INPUT_MAIN"].Columns.Contains("_NUCLEUS_ERRORS_WARNINGS_"))
                            oDsBetaDistribution.Tables["INPUT_MAIN"].Columns["_NUCLEUS_ERRORS_WARNINGS_"].ColumnName = "_NUCLEUS_ERROR_MESSAGE_";
                        for (int jLoop = 0; jLoop < oDrData.Length; jLoop++)
                        {
                            oDrTask = null;
                            oDrTask = oDsBetaDistribution.Tables["PROCESS_DETAILS"].Select("OBJECT_ID = " + oDrData[jLoop]["TASK_ID"]);
                            if (oDrTask != null && oDrTask.Length != 0)
                                oDrData[jLoop]["TASK_NAME"] = oDrTask[0]["OBJECT_DESC"].ToString();

                            oDrOur = null;
                            sOutputMessage = string.Empty;
                            iOut = 0;
                            iPoriTaskId = 0;
                            int.TryParse(oDrData[jLoop]["PROCESS_ID"].ToString(), out iOut);
                            int.TryParse(oDrData[jLoop]["TASK_ID"].ToString(), out iPoriTaskId);
                            oDrOur = oDsBetaDistribution.Tables["PROCESS_DETAILS"].Select("PROCESS_ID=" + iOut);
                            if (oDrOur != null && oDrOur.Length != 0)
                            {
                                // This differs from the propagation loop in one point: even the
                                // first part omits OBJECT_DESC- when the object is the task
                                // itself. Example: task 30 with rows (30, P, a) then (31, C, b)
                                // gives "a C-b", and rows (31, C, b) then (30, P, a) give "C-b a".
                                for (int x = 0; x < oDrOur.Length; x++)
                                {

                                    iCount = 0;
                                    int.TryParse(oDrOur[x]["OBJECT_ID"].ToString(), out iCount);
                                    if (sOutputMessage != string.Empty && sOutputMessage.Length > 0)
                                    {
                                        if (oDsBetaDistribution.Tables["PROCESS_DETAILS"].Columns.Contains("NUCLEUS_ERRORS_WARNINGS"))
                                        {
                                            if (iCount == iPoriTaskId)
                                                sOutputMessage += " " + oDrOur[x]["NUCLEUS_ERRORS_WARNINGS"].ToString();
                                            else
                                                sOutputMessage += " " + oDrOur[x]["OBJECT_DESC"].ToString() + "-" + oDrOur[x]["NUCLEUS_ERRORS_WARNINGS"].ToString();
                                        }
                                        if (oDsBetaDistribution.Tables["PROCESS_DETAILS"].Columns.Contains("NUCLEUS_ERROR_MESSAGE"))
                                        {
                                            if (iCount == iPoriTaskId)
                                                sOutputMessage += " " + oDrOur[x]["NUCLEUS_ERROR_MESSAGE"].ToString();
                                            else
                                                sOutputMessage += " " + oDrOur[x]["OBJECT_DESC"].ToString() + "-" + oDrOur[x]["NUCLEUS_ERROR_MESSAGE"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        if (oDsBetaDistribution.Tables["PROCESS_DETAILS"].Columns.Contains("NUCLEUS_ERRORS_WARNINGS"))
                                        {
                                            if (iCount == iPoriTaskId)
                                                sOutputMessage = oDrOur[x]["NUCLEUS_ERRORS_WARNINGS"].ToString();
                                            else
                                                sOutputMessage = oDrOur[x]["OBJECT_DESC"].ToString() + "-" + oDrOur[x]["NUCLEUS_ERRORS_WARNINGS"].ToString();
                                        }
                                        if (oDsBetaDistribution.Tables["PROCESS_DETAILS"].Columns.Contains("NUCLEUS_ERROR_MESSAGE"))
                                        {
                                            if (iCount == iPoriTaskId)
                                                sOutputMessage = oDrOur[x]["NUCLEUS_ERROR_MESSAGE"].ToString();
                                            else
                                                sOutputMessage = oDrOur[x]["OBJECT_DESC"].ToString() + "-" + oDrOur[x]["NUCLEUS_ERROR_MESSAGE"].ToString();
                                        }
                                    }

                                }
                                if (oDsBetaDistribution.Tables["INPUT_MAIN"].Columns.Contains("_NUCLEUS_ERROR_MESSAGE_"))
                                    oDrData[jLoop]["_NUCLEUS_ERROR_MESSAGE_"] = sOutputMessage;
                            }

                        }
                        oDsHelpErrorInput.Tables[0].Merge(System.Data.DataTableExtensions.CopyToDataTable<System.Data.DataRow>(oDrData).DefaultView.ToTable(true, new string[] { "PROCESS_ID", "TASK_ID", "TASK_NAME", "_PROCESS_STATUS_", "_NUCLEUS_ERROR_MESSAGE_" }));
                        bCalledfromBetaDist = true;
                    }
                }

                // If any failures were collected, the table is shaped with CreateErrorTable and
                // shown in the help window; otherwise the completion message M_17232 is shown.
                if (oDsHelpErrorInput != null && oDsHelpErrorInput.Tables.Count > 0 && oDsHelpErrorInput.Tables[0].Rows.Count > 0)
                {
                    if (oDsHelpErrorInput.Tables[0].Columns.Contains("BUDGETED_COST"))
                        oDsHelpErrorInput.Tables[0].Columns.Remove("BUDGETED_COST");

                    // Header text for the help window, looked up by message id.
                    string sHeaderMessage = WMsg.MsgManager.GetMessage("M_17230");
                    // A -1 result with a message stops here with that message and leaves the form
                    // open. A -1 with no message goes on to show the table.
                    int iRetVal = oNucleusUtilities.CreateErrorTable(ref oDsHelpErrorInput, ref sErrMsg);
                    if (iRetVal == -1 && sErrMsg.Length > 0)
                    {
                        System.Windows.Forms.MessageBox.Show(sErrMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return;
                    }
                    if (oDsHelpErrorInput != null && oDsHelpErrorInput.Tables.Count > 0 && oDsHelpErrorInput.Tables[0].Rows.Count > 0)
                    {
                        for (int jLoop = 0; jLoop < oDsHelpErrorInput.Tables[0].Rows.Count; jLoop++)
                        {
                            // Line feed characters are removed from each message before display.
                            if (oDsHelpErrorInput.Tables[0].Rows[jLoop]["_NUCLEUS_ERROR_MESSAGE_"] != System.DBNull.Value && oDsHelpErrorInput.Tables[0].Rows[jLoop]["_NUCLEUS_ERROR_MESSAGE_"].ToString().Contains("\n"))
                                oDsHelpErrorInput.Tables[0].Rows[jLoop]["_NUCLEUS_ERROR_MESSAGE_"] = oDsHelpErrorInput.Tables[0].Rows[jLoop]["_NUCLEUS_ERROR_MESSAGE_"].ToString().Replace("\n", "");
                        }
                        // AcceptChanges marks the edited rows unchanged before the table is handed
                        // to ShowHelpWindow.
                        oDsHelpErrorInput.Tables[0].AcceptChanges();
                        // The flag, the header and the error-list mode id go with the table, and
                        // lMenuId is passed by reference to the help window call.
                        oNucleusUtilities.bCalledfromBetaDist = bCalledfromBetaDist;
                        oNucleusUtilities.ShowHelpWindow(oDsHelpErrorInput, sHeaderMessage, (int)Shared.NucleusEnumerators.Nucleus_EMaid.EMaid_GetErrorList, ref lMenuId);
                    }

                    
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_17232"), oTools.ApplicationName , System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);    
                }
  
                // Reached after the help window or the completion message; the early returns above
                // skip it and leave the form open.
                this.Close();
            }
            catch (System.Exception exc)
            {
                // Logging is tried first, with any logging error swallowed, and then a non-blank
                // message is shown. The form stays open.
                try
                {
                    this.oTools.ErrorLog(exc.ToString(), exc.Message, System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }
                if (exc.Message.ToString().Trim().Length > 0)
                    System.Windows.Forms.MessageBox.Show(exc.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            finally
            {

            }
        }

        /// <summary>
        /// Cancel closes the form without saving or distributing.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Switches to Task values: it clears the child-level box, locks all settings except
        /// Distribute On, and blanks fields that have no stored value. It tests no Checked state,
        /// so it also runs when the option is cleared by choosing New values. That switch therefore
        /// clears the child-level box too, while optNewValues_CheckedChanged re-enables the
        /// settings.
        /// </summary>
        private void optTaskValues_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                
                chkDistributetoChildLevel.Checked = false;
                groupBox3.Enabled = true;
                lblDistributionType.Enabled = false;
                lblInterval.Enabled = false;
                label3.Enabled = false;
                label4.Enabled = false;
                label5.Enabled = false;
                cboLoadingType.Enabled = false;
                cmbDistributionType.Enabled = false;
                cmbInterval.Enabled = false;
                groupBox4.Enabled = false;
                nmuAlpha.Enabled = false;
                nmuBeta.Enabled = false;

                oDtType = new DataTable();
                oDtInterval = new DataTable();

                // With bLoad false, meaning a single task's stored row was loaded, a missing,
                // empty or "0" alpha or beta zeroes that value and unbinds all four lists.
                if (!bLoad)
                {
                    if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0 && oDsTaskDetails.Tables[0].Rows.Count == 1)
                    {
                        if (!(oDsTaskDetails.Tables[0].Rows[0]["ALPHA_VALUE"] != System.DBNull.Value && oDsTaskDetails.Tables[0].Rows[0]["ALPHA_VALUE"].ToString() != "") || oDsTaskDetails.Tables[0].Rows[0]["ALPHA_VALUE"].ToString() == "0")
                        {
                            nmuAlpha.Value = 0;
                            cmbDistributionType.DataSource = null;
                            cmbInterval.DataSource = null;
                            cboLoadingType.DataSource = null;
                            cboDay.DataSource = null;
                        }
                        if (!(oDsTaskDetails.Tables[0].Rows[0]["BETA_VALUE"] != System.DBNull.Value && oDsTaskDetails.Tables[0].Rows[0]["BETA_VALUE"].ToString() != "") || oDsTaskDetails.Tables[0].Rows[0]["BETA_VALUE"].ToString() == "0")
                        {
                            nmuBeta.Value = 0;
                            cmbDistributionType.DataSource = null;
                            cmbInterval.DataSource = null;
                            cboLoadingType.DataSource = null;
                            cboDay.DataSource = null;
                        }
                    }
                }
                

                // Multi-row details, or several selected tasks, always show zeros and unbound
                // lists in Task values mode, whatever bLoad is.
                if (oDsTaskDetails != null && oDsTaskDetails.Tables.Count > 0 && oDsTaskDetails.Tables[0].Rows.Count > 1)
                {
                    nmuAlpha.Value = 0;
                    nmuBeta.Value = 0;
                    cmbDistributionType.DataSource = null;
                    cmbInterval.DataSource = null;
                    cboLoadingType.DataSource = null;
                    cboDay.DataSource = null;
                }
                else if (oDsTasks != null && oDsTasks.Tables.Count > 0 && oDsTasks.Tables[0].Rows.Count > 1)
                {
                    nmuAlpha.Value = 0;
                    nmuBeta.Value = 0;
                    cmbDistributionType.DataSource = null;
                    cmbInterval.DataSource = null;
                    cboLoadingType.DataSource = null;
                    cboDay.DataSource = null;
                }
                
            }
            catch (System.Exception exc)
            {
                try
                {
                    this.oTools.ErrorLog(exc.ToString(), exc.Message, System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }
                if (exc.Message.ToString().Trim().Length > 0)
                    System.Windows.Forms.MessageBox.Show(exc.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            finally
            {

            }
        }

        /// <summary>
        /// Switches to New values: it unlocks all settings, rebuilds the lists and sets alpha and
        /// beta to 1. The early return skips the event raised when the option is cleared.
        /// </summary>
        private void optNewValues_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!optNewValues.Checked) return; 
                groupBox3.Enabled = true;
                
                lblDistributionType.Enabled = true;
                lblInterval.Enabled = true;
                label3.Enabled = true;
                label4.Enabled = true;
                label5.Enabled = true;
                cboLoadingType.Enabled = true;
                cmbDistributionType.Enabled = true;
                cmbInterval.Enabled = true;
                groupBox4.Enabled = true;
                nmuAlpha.Enabled = true;
                nmuBeta.Enabled = true;

              
                // FillData runs when a single task's stored row is loaded, and again when no
                // detail row exists, which rebinds lists that Task values unbound. For a single
                // task it also replaces the shown type, interval and loading type with FillData's
                // defaults. Example: with three tasks selected and the lists blanked,
                // oDsTaskDetails is empty, so choosing New values rebinds them to Monthly,
                // Cumulative and Linear Loading.
                if(!bLoad)
                    this.FillData();
                if(oDsTaskDetails == null || oDsTaskDetails.Tables.Count == 0 || oDsTaskDetails.Tables[0].Rows.Count == 0)
                {
                    int iOut = this.FillData();
                }

                // New values always start at 1 and 1, replacing stored or zeroed values.
                nmuAlpha.Value = 1;
                nmuBeta.Value = 1;
            }
            catch (System.Exception exc)
            {
                try
                {
                    this.oTools.ErrorLog(exc.ToString(), exc.Message, System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }
                if (exc.Message.ToString().Trim().Length > 0)
                    System.Windows.Forms.MessageBox.Show(exc.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            finally
            {

            }
        }

        private void groupBox3_Enter(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Only the Monthly id 1 enables the date and month-end options. Any other value, including
        /// an unbound list where iVal stays 0, forces the day option and disables the other two. A
        /// Weekly run therefore writes only WEEK among the period-end fields.
        /// </summary>
        private void cmbInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
              int iVal = 0;
              if(cmbInterval.SelectedValue != null) int.TryParse(cmbInterval.SelectedValue.ToString(),out iVal);
              if (iVal == 1)
              {
                  optEachMonth.Enabled = true;
                  optMonthEnd.Enabled = true;
              }
              else
              {
                  optEachMonthOrWeek.Checked = true;
                  optEachMonth.Checked = false;
                  optMonthEnd.Checked = false;
                  optEachMonth.Enabled = false;
                  optMonthEnd.Enabled = false;
              }

            }
            catch (System.Exception exc)
            {
                try
                {
                    this.oTools.ErrorLog(exc.ToString(), exc.Message, System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }
                if (exc.Message.ToString().Trim().Length > 0)
                    System.Windows.Forms.MessageBox.Show(exc.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            finally
            {

            }
        }

        /// <summary>
        /// Releases the components container when disposing, then lets the base form release its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires their events. Several defaults set here
        /// matter to the logic above: Task values, Estimated Quantity and the day-each-month/week
        /// option start checked, and alpha and beta allow 0 to 99 with two decimals. The attached
        /// handlers include Load, Distribute, Cancel, both value-source options and the interval
        /// list.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBetaDistribution));
            this.btnOK = new System.Windows.Forms.Button();
            this.lblInterval = new System.Windows.Forms.Label();
            this.lblDistributionType = new System.Windows.Forms.Label();
            this.nmuAlpha = new System.Windows.Forms.NumericUpDown();
            this.nmuBeta = new System.Windows.Forms.NumericUpDown();
            this.cmbInterval = new System.Windows.Forms.ComboBox();
            this.cmbDistributionType = new System.Windows.Forms.ComboBox();
            this.gbBetaDistribution = new System.Windows.Forms.GroupBox();
            this.optNewValues = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.optTaskValues = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.optEstimateQuantity = new System.Windows.Forms.RadioButton();
            this.optForcastQuantity = new System.Windows.Forms.RadioButton();
            this.button1 = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.chkDistributetoChildLevel = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cboDay = new System.Windows.Forms.ComboBox();
            this.dtMonth = new System.Windows.Forms.DateTimePicker();
            this.optEachMonthOrWeek = new System.Windows.Forms.RadioButton();
            this.optMonthEnd = new System.Windows.Forms.RadioButton();
            this.optEachMonth = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.cboLoadingType = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nmuAlpha)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nmuBeta)).BeginInit();
            this.gbBetaDistribution.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Location = new System.Drawing.Point(216, 16);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "Distribute";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblInterval
            // 
            this.lblInterval.AutoSize = true;
            this.lblInterval.Location = new System.Drawing.Point(6, 159);
            this.lblInterval.Name = "lblInterval";
            this.lblInterval.Size = new System.Drawing.Size(100, 13);
            this.lblInterval.TabIndex = 3;
            this.lblInterval.Text = "Distribution Interval:";
            // 
            // lblDistributionType
            // 
            this.lblDistributionType.AutoSize = true;
            this.lblDistributionType.Location = new System.Drawing.Point(6, 56);
            this.lblDistributionType.Name = "lblDistributionType";
            this.lblDistributionType.Size = new System.Drawing.Size(89, 13);
            this.lblDistributionType.TabIndex = 4;
            this.lblDistributionType.Text = "Distribution Type:";
            // 
            // nmuAlpha
            // 
            this.nmuAlpha.DecimalPlaces = 2;
            this.nmuAlpha.Location = new System.Drawing.Point(184, 120);
            this.nmuAlpha.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.nmuAlpha.Name = "nmuAlpha";
            this.nmuAlpha.Size = new System.Drawing.Size(92, 20);
            this.nmuAlpha.TabIndex = 5;
            // 
            // nmuBeta
            // 
            this.nmuBeta.DecimalPlaces = 2;
            this.nmuBeta.Location = new System.Drawing.Point(298, 120);
            this.nmuBeta.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.nmuBeta.Name = "nmuBeta";
            this.nmuBeta.Size = new System.Drawing.Size(92, 20);
            this.nmuBeta.TabIndex = 6;
            // 
            // cmbInterval
            // 
            this.cmbInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInterval.FormattingEnabled = true;
            this.cmbInterval.Location = new System.Drawing.Point(171, 155);
            this.cmbInterval.Name = "cmbInterval";
            this.cmbInterval.Size = new System.Drawing.Size(219, 21);
            this.cmbInterval.TabIndex = 7;
            this.cmbInterval.SelectedIndexChanged += new System.EventHandler(this.cmbInterval_SelectedIndexChanged);
            // 
            // cmbDistributionType
            // 
            this.cmbDistributionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDistributionType.FormattingEnabled = true;
            this.cmbDistributionType.Location = new System.Drawing.Point(171, 53);
            this.cmbDistributionType.Name = "cmbDistributionType";
            this.cmbDistributionType.Size = new System.Drawing.Size(219, 21);
            this.cmbDistributionType.TabIndex = 8;
            // 
            // gbBetaDistribution
            // 
            this.gbBetaDistribution.Controls.Add(this.optNewValues);
            this.gbBetaDistribution.Controls.Add(this.label1);
            this.gbBetaDistribution.Controls.Add(this.optTaskValues);
            this.gbBetaDistribution.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbBetaDistribution.Location = new System.Drawing.Point(0, 0);
            this.gbBetaDistribution.Name = "gbBetaDistribution";
            this.gbBetaDistribution.Size = new System.Drawing.Size(408, 47);
            this.gbBetaDistribution.TabIndex = 9;
            this.gbBetaDistribution.TabStop = false;
            this.gbBetaDistribution.Text = "Distribution Settings";
            // 
            // optNewValues
            // 
            this.optNewValues.AutoSize = true;
            this.optNewValues.Location = new System.Drawing.Point(287, 19);
            this.optNewValues.Name = "optNewValues";
            this.optNewValues.Size = new System.Drawing.Size(84, 17);
            this.optNewValues.TabIndex = 1;
            this.optNewValues.Text = "New values ";
            this.optNewValues.UseVisualStyleBackColor = true;
            this.optNewValues.CheckedChanged += new System.EventHandler(this.optNewValues_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Values From:";
            // 
            // optTaskValues
            // 
            this.optTaskValues.AutoSize = true;
            this.optTaskValues.Checked = true;
            this.optTaskValues.Location = new System.Drawing.Point(172, 19);
            this.optTaskValues.Name = "optTaskValues";
            this.optTaskValues.Size = new System.Drawing.Size(49, 17);
            this.optTaskValues.TabIndex = 0;
            this.optTaskValues.TabStop = true;
            this.optTaskValues.Text = "Task";
            this.optTaskValues.UseVisualStyleBackColor = true;
            this.optTaskValues.CheckedChanged += new System.EventHandler(this.optTaskValues_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.optEstimateQuantity);
            this.groupBox3.Controls.Add(this.optForcastQuantity);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(408, 45);
            this.groupBox3.TabIndex = 12;
            this.groupBox3.TabStop = false;
            this.groupBox3.Enter += new System.EventHandler(this.groupBox3_Enter);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Distribute On:";
            // 
            // optEstimateQuantity
            // 
            this.optEstimateQuantity.AutoSize = true;
            this.optEstimateQuantity.Checked = true;
            this.optEstimateQuantity.Location = new System.Drawing.Point(172, 16);
            this.optEstimateQuantity.Name = "optEstimateQuantity";
            this.optEstimateQuantity.Size = new System.Drawing.Size(113, 17);
            this.optEstimateQuantity.TabIndex = 7;
            this.optEstimateQuantity.TabStop = true;
            this.optEstimateQuantity.Text = "Estimated Quantity";
            this.optEstimateQuantity.UseVisualStyleBackColor = true;
            // 
            // optForcastQuantity
            // 
            this.optForcastQuantity.AutoSize = true;
            this.optForcastQuantity.Location = new System.Drawing.Point(287, 14);
            this.optForcastQuantity.Name = "optForcastQuantity";
            this.optForcastQuantity.Size = new System.Drawing.Size(120, 17);
            this.optForcastQuantity.TabIndex = 8;
            this.optForcastQuantity.Text = "Forecasted Quantity";
            this.optForcastQuantity.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(307, 16);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(85, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "&Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.gbBetaDistribution);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 10);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(408, 422);
            this.panel2.TabIndex = 11;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnOK);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox1.Location = new System.Drawing.Point(0, 373);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(408, 49);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.groupBox3);
            this.panel3.Controls.Add(this.chkDistributetoChildLevel);
            this.panel3.Controls.Add(this.groupBox4);
            this.panel3.Controls.Add(this.cboLoadingType);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.cmbDistributionType);
            this.panel3.Controls.Add(this.lblInterval);
            this.panel3.Controls.Add(this.nmuBeta);
            this.panel3.Controls.Add(this.cmbInterval);
            this.panel3.Controls.Add(this.nmuAlpha);
            this.panel3.Controls.Add(this.lblDistributionType);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 47);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(408, 375);
            this.panel3.TabIndex = 12;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(285, 126);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(13, 13);
            this.label5.TabIndex = 24;
            this.label5.Text = "β";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(170, 127);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 13);
            this.label3.TabIndex = 23;
            this.label3.Text = "α";
            // 
            // chkDistributetoChildLevel
            // 
            this.chkDistributetoChildLevel.AutoSize = true;
            this.chkDistributetoChildLevel.Location = new System.Drawing.Point(8, 306);
            this.chkDistributetoChildLevel.Name = "chkDistributetoChildLevel";
            this.chkDistributetoChildLevel.Size = new System.Drawing.Size(132, 17);
            this.chkDistributetoChildLevel.TabIndex = 22;
            this.chkDistributetoChildLevel.Text = "Distribute to child level";
            this.chkDistributetoChildLevel.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cboDay);
            this.groupBox4.Controls.Add(this.dtMonth);
            this.groupBox4.Controls.Add(this.optEachMonthOrWeek);
            this.groupBox4.Controls.Add(this.optMonthEnd);
            this.groupBox4.Controls.Add(this.optEachMonth);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Location = new System.Drawing.Point(0, 184);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(405, 111);
            this.groupBox4.TabIndex = 21;
            this.groupBox4.TabStop = false;
            // 
            // cboDay
            // 
            this.cboDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDay.FormattingEnabled = true;
            this.cboDay.Location = new System.Drawing.Point(170, 30);
            this.cboDay.Name = "cboDay";
            this.cboDay.Size = new System.Drawing.Size(219, 21);
            this.cboDay.TabIndex = 22;
            // 
            // dtMonth
            // 
            this.dtMonth.Location = new System.Drawing.Point(170, 57);
            this.dtMonth.Name = "dtMonth";
            this.dtMonth.Size = new System.Drawing.Size(219, 20);
            this.dtMonth.TabIndex = 28;
            // 
            // optEachMonthOrWeek
            // 
            this.optEachMonthOrWeek.AutoSize = true;
            this.optEachMonthOrWeek.Checked = true;
            this.optEachMonthOrWeek.Location = new System.Drawing.Point(8, 34);
            this.optEachMonthOrWeek.Name = "optEachMonthOrWeek";
            this.optEachMonthOrWeek.Size = new System.Drawing.Size(155, 17);
            this.optEachMonthOrWeek.TabIndex = 25;
            this.optEachMonthOrWeek.TabStop = true;
            this.optEachMonthOrWeek.Text = "This day each month/week";
            this.optEachMonthOrWeek.UseVisualStyleBackColor = true;
            // 
            // optMonthEnd
            // 
            this.optMonthEnd.AutoSize = true;
            this.optMonthEnd.Location = new System.Drawing.Point(8, 85);
            this.optMonthEnd.Name = "optMonthEnd";
            this.optMonthEnd.Size = new System.Drawing.Size(77, 17);
            this.optMonthEnd.TabIndex = 27;
            this.optMonthEnd.Text = "Month End";
            this.optMonthEnd.UseVisualStyleBackColor = true;
            // 
            // optEachMonth
            // 
            this.optEachMonth.AutoSize = true;
            this.optEachMonth.Location = new System.Drawing.Point(8, 60);
            this.optEachMonth.Name = "optEachMonth";
            this.optEachMonth.Size = new System.Drawing.Size(128, 17);
            this.optEachMonth.TabIndex = 26;
            this.optEachMonth.Text = "This date each month";
            this.optEachMonth.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 14);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(81, 13);
            this.label6.TabIndex = 20;
            this.label6.Text = "Period ends on:";
            // 
            // cboLoadingType
            // 
            this.cboLoadingType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLoadingType.FormattingEnabled = true;
            this.cboLoadingType.Location = new System.Drawing.Point(171, 88);
            this.cboLoadingType.Name = "cboLoadingType";
            this.cboLoadingType.Size = new System.Drawing.Size(219, 21);
            this.cboLoadingType.TabIndex = 19;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 91);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(75, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "Loading Type:";
            // 
            // frmBetaDistribution
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 432);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBetaDistribution";
            this.Padding = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Beta Distribution";
            this.Load += new System.EventHandler(this.frmBetaDistribution_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nmuAlpha)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nmuBeta)).EndInit();
            this.gbBetaDistribution.ResumeLayout(false);
            this.gbBetaDistribution.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }


    }
}
