/*
 * Dialog that shows and saves one auto-schedule choice: the scheduled start date, a number of days
 * before it, or none. It works either on one WBS header (BIsFrmTaskOption false and IWbsId above
 * zero) or on the tasks listed in ODsTasks (BIsFrmTaskOption true). Callers must use the Tools
 * constructor and set these properties before showing the form, because Load reads them at once.
 * On Load, FillAutoScheduleDetails queries through oTools.GetData and checks one radio button. OK
 * builds rows in a schema dataset from cWorkBreakdownStructure, calls ManageWBS or ManageTask,
 * then closes. Failures are written to oTools.ErrorLog rather than shown to the user.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

using Shared;
using Shared.NucleusEnumerators;
using Task = Shared.NucleusEnumerators.Task;
using DataDefinition;
using WMsg;
using Utilities;
using Nucleus_GateWay;

namespace WorkBreakdown
{
    public class frmAutoScheduleOptions : System.Windows.Forms.Form
    {
        #region VARIABLE DECLARATIONS

        /// <summary>
        /// Shared tools object stored by the Tools constructor; data queries, error logging, the
        /// login name and the application name all come from it, and it stays null if only the
        /// parameterless constructor runs.
        /// </summary>
        Shared.Tools oTools;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rdPriorToScheduleDate;
        private System.Windows.Forms.RadioButton rdSchedlStartDate;
        private System.Windows.Forms.NumericUpDown nDdNoOfDays;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdBtnNone;
        private System.Windows.Forms.Label lblWriteups;

        //PRIVATE VARIABLES
        private bool bIsFrmTaskOption = false;
        /// <summary>
        /// In header mode it must be above zero for anything to load or save; in task mode it is
        /// read only by the fallback query against WBS_HEADER.
        /// </summary>
        private int iWbsId = 0;
        /// <summary>
        /// Only Tables[0] is read: TASK_ID must parse as an integer to be queried, and TASK_ID and
        /// WBS_ID must both be non-empty for a task to be saved.
        /// </summary>
        private DataSet oDsTasks = null;
        private System.ComponentModel.IContainer components = null;

        //PUBLIC VARIABLES
        /// <summary>
        /// Set if coming from task option
        /// </summary>
        public bool BIsFrmTaskOption
        {
            get { return bIsFrmTaskOption; }
            set { bIsFrmTaskOption = value; }
        }
        /// <summary>
        /// Set the Wbs Id
        /// If the form is comming from task option, then dataset has to be set and this property is not needed
        /// </summary>
        public int IWbsId
        {
            get { return iWbsId; }
            set { iWbsId = value; }
        }
        /// <summary>
        /// Property should be set when opened from Task option
        /// Dataset should contain task_id and wbs_id columns
        /// </summary>
        public DataSet ODsTasks
        {
            get { return oDsTasks; }
            set { oDsTasks = value; }
        }

        #endregion

        #region FORM METHODS

        /// <summary>
        /// Builds the controls only, so oTools is null until the other constructor assigns it.
        /// </summary>
        public frmAutoScheduleOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to this() so the controls exist before the tools reference is kept.
        /// </summary>
        public frmAutoScheduleOptions(ref Tools roTools): this()
        {
            oTools = roTools;
        }

        private void frmAutoScheduleOptions_Load(object sender, EventArgs e)
        {
            try
            {
                // Values are loaded before the CWEIManager setup and Localise, so a failure in the
                // setup does not stop the radio buttons from being filled.
                FillAutoScheduleDetails();
                CWEIManager oCWEIManagernt = new CWEIManager(ref oTools);
                object z_Object = (object)this;
                string sErrorMsg = string.Empty;
                // The return code is not acted on either way, so an unsuccessful Initialise still
                // leaves the form usable.
                if (oCWEIManagernt.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref z_Object, ref sErrorMsg) == (int)Returncode.Successful)
                {
                    //success
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmAutoScheduleOptions_Load", this.Name, "WorkBreakDown");
                }
                catch { }
            }

            // Runs outside the try block, so the UI is customised even when loading throws and the
            // exception is logged.
            Localise();
        }

        private void FillAutoScheduleDetails()
        {
            string[] sSql = new string[1];
            DataSet oDs = new DataSet();
            int iRetVal = -1;
            string sMessage = string.Empty;
            string sWbsIds = string.Empty;

            try
            {
                // Header mode. If BIsFrmTaskOption is false and IWbsId is 0, neither branch runs:
                // no radio button is checked and the label keeps its designer text.
                if (!bIsFrmTaskOption && IWbsId > 0)
                {
                    sSql[0] = "*,SELECT AUTO_SCH_OPTION,NO_OF_DAYS FROM WBS_HEADER WHERE WBS_ID = " + IWbsId;
                    iRetVal = oTools.GetData(oTools.Native, sSql, ref oDs, ref sMessage);

                    if (iRetVal == (int)ReturnCode.Successful)
                    {
                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            // An empty AUTO_SCH_OPTION, such as a NULL column, falls through to
                            // None. A non-numeric value makes Convert.ToInt32 throw, and the outer
                            // catch logs it.
                            if (oDs.Tables[0].Rows[0]["AUTO_SCH_OPTION"].ToString() != string.Empty && Convert.ToInt32(oDs.Tables[0].Rows[0]["AUTO_SCH_OPTION"].ToString()) == (int)WorkbreakdownStructure.AWDaysOption.SchduledStartDate)
                                rdSchedlStartDate.Checked = true;
                            else if (oDs.Tables[0].Rows[0]["AUTO_SCH_OPTION"].ToString() != string.Empty && Convert.ToInt32(oDs.Tables[0].Rows[0]["AUTO_SCH_OPTION"].ToString()) == (int)WorkbreakdownStructure.AWDaysOption.PriorToScduledStartDate)
                            {
                                int iTemp = 0;
                                rdPriorToScheduleDate.Checked = true;
                                // TryParse leaves iTemp at 0 when NO_OF_DAYS is empty or not
                                // numeric. A value outside the control's Minimum and Maximum makes
                                // the Value setter throw, which the outer catch logs.
                                Int32.TryParse(oDs.Tables[0].Rows[0]["NO_OF_DAYS"].ToString(), out iTemp);
                                nDdNoOfDays.Value = (decimal)iTemp;
                            }
                            else
                                rdBtnNone.Checked = true;
                        }
                    }
                    lblWriteups.Text = MsgManager.GetCaptions("M_8296");
                }
                else if (BIsFrmTaskOption)
                {
                    if (ODsTasks != null && ODsTasks.Tables.Count > 0 && ODsTasks.Tables[0].Rows.Count > 0)
                    {
                        // Joins the parsable task ids into a comma list: rows with TASK_ID 12,
                        // empty and 15 give "12,15", and the unparsable row is skipped.
                        foreach (DataRow oRow in ODsTasks.Tables[0].Rows)
                        {
                            int iTaskId;
                            if (Int32.TryParse(oRow["TASK_ID"].ToString(), out iTaskId))
                            {
                                if (sWbsIds.Length > 0)
                                {
                                    sWbsIds += ",";
                                }

                                sWbsIds += iTaskId.ToString();
                            }
                        }

                        //get Task Details
                        if (sWbsIds.Length > 0)
                            sSql[0] = "*,IF EXISTS(SELECT AUTO_SCH_OPTION,NO_OF_DAYS FROM WBS_DETAILS WHERE TASK_ID IN (" + sWbsIds + ")) SELECT 0 AS IS_FRM_WBS_HEADER ,AUTO_SCH_OPTION, ISNULL(NO_OF_DAYS,0) AS NO_OF_DAYS FROM WBS_DETAILS WHERE TASK_ID IN (" + sWbsIds + ") ELSE SELECT 1 AS IS_FRM_WBS_HEADER, AUTO_SCH_OPTION, ISNULL(NO_OF_DAYS,0) AS NO_OF_DAYS FROM WBS_HEADER WHERE WBS_ID = " + IWbsId;

                        // If any WBS_DETAILS row matches the ids, the query returns one row per
                        // matching task flagged IS_FRM_WBS_HEADER 0. Otherwise it returns the
                        // single WBS_HEADER row for IWbsId flagged 1. NO_OF_DAYS is turned into 0
                        // when NULL in both cases.
                        iRetVal = oTools.GetData(oTools.Native, sSql, ref oDs, ref sMessage);

                        if (iRetVal == (int)ReturnCode.Successful)
                        {
                            // Task values are shown only when the number of returned rows equals
                            // the number of input rows. For example, 3 selected tasks with only 2
                            // rows in WBS_DETAILS leaves every radio button unchecked.
                            if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0 && oDs.Tables[0].Rows.Count == ODsTasks.Tables[0].Rows.Count && oDs.Tables[0].Rows[0]["IS_FRM_WBS_HEADER"].ToString() == "0")
                            {
                                // A first row with an empty option skips the check below entirely,
                                // so nothing is preselected.
                                if (oDs.Tables[0].Rows[0]["AUTO_SCH_OPTION"].ToString().Length > 0)
                                {
                                    // Finds the rows whose option or days differ from the first
                                    // row. For example, rows (option A, 5) and (option A, 3) give
                                    // one row back. A radio button is checked only when all tasks
                                    // share identical values, so mixed settings show no
                                    // preselection.
                                    DataRow[] oRows = oDs.Tables[0].Select("(AUTO_SCH_OPTION <> " + oDs.Tables[0].Rows[0]["AUTO_SCH_OPTION"].ToString() + ") OR (NO_OF_DAYS <> " + oDs.Tables[0].Rows[0]["NO_OF_DAYS"].ToString() + ")");
                                    if (oRows != null && oRows.Length == 0)
                                    {
                                        if (oDs.Tables[0].Rows[0]["AUTO_SCH_OPTION"].ToString() != string.Empty && Convert.ToInt32(oDs.Tables[0].Rows[0]["AUTO_SCH_OPTION"].ToString()) == (int)WorkbreakdownStructure.AWDaysOption.SchduledStartDate)
                                            rdSchedlStartDate.Checked = true;
                                        else if (oDs.Tables[0].Rows[0]["AUTO_SCH_OPTION"].ToString() != string.Empty && Convert.ToInt32(oDs.Tables[0].Rows[0]["AUTO_SCH_OPTION"].ToString()) == (int)WorkbreakdownStructure.AWDaysOption.PriorToScduledStartDate)
                                        {
                                            int iTemp = 0;
                                            rdPriorToScheduleDate.Checked = true;
                                            Int32.TryParse(oDs.Tables[0].Rows[0]["NO_OF_DAYS"].ToString(), out iTemp);
                                            nDdNoOfDays.Value = (decimal)iTemp;
                                        }
                                        else
                                            rdBtnNone.Checked = true;
                                    }
                                }
                            }
                            else if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0 && oDs.Tables[0].Rows[0]["IS_FRM_WBS_HEADER"].ToString() == "1")
                            {
                                // Fallback when none of the tasks has its own row: the header's
                                // option is shown with the same decoding used in header mode.
                                if (oDs.Tables[0].Rows[0]["AUTO_SCH_OPTION"].ToString() != string.Empty && Convert.ToInt32(oDs.Tables[0].Rows[0]["AUTO_SCH_OPTION"].ToString()) == (int)WorkbreakdownStructure.AWDaysOption.SchduledStartDate)
                                    rdSchedlStartDate.Checked = true;
                                else if (oDs.Tables[0].Rows[0]["AUTO_SCH_OPTION"].ToString() != string.Empty && Convert.ToInt32(oDs.Tables[0].Rows[0]["AUTO_SCH_OPTION"].ToString()) == (int)WorkbreakdownStructure.AWDaysOption.PriorToScduledStartDate)
                                {
                                    int iTemp = 0;
                                    rdPriorToScheduleDate.Checked = true;
                                    Int32.TryParse(oDs.Tables[0].Rows[0]["NO_OF_DAYS"].ToString(), out iTemp);
                                    nDdNoOfDays.Value = (decimal)iTemp;
                                }
                                else
                                    rdBtnNone.Checked = true;
                            }

                        }
                    }
                    lblWriteups.Text = MsgManager.GetCaptions("M_8297");
                }
                // Runs after every branch, including the one where nothing was checked, so the day
                // count is editable only while the prior-days option is selected.
                nDdNoOfDays.Enabled = rdPriorToScheduleDate.Checked ? true : false;
            } 
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FillAutoScheduleDetails", this.Name, "WorkBreakDown");
                }
                catch { }
            }
            finally
            {
                sSql = null;
                oDs = null;
            }
        }

        #endregion

        #region SUB ROUTINES

        #region localisation

        private void Localise()
        {

            // Passes the assembly name and this form by reference to the gateway. Both the result
            // and any exception are ignored, so a localisation failure never blocks the dialog.
            CGuiApi oGuiGateway = new CGuiApi();
            Form oThisForm = null;
            string sErrorMessage = string.Empty;

            try
            {
                oThisForm = this;
                if (oGuiGateway.CustomiseUI(Assembly.GetExecutingAssembly().GetName().Name, ref oThisForm, ref sErrorMessage)
                        == (int)Returncode.Successful)
                {

                }
            }
            catch
            {
            }
        }

        #endregion

        #region Ok

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // UpdateAutoScheduleDetails logs its own errors and calls Close only after a
                // successful save, so on failure the dialog stays open with nothing shown to the
                // user.
                UpdateAutoScheduleDetails();
            }
            catch (Exception)
            {
            }
        }

        private void UpdateAutoScheduleDetails()
        {
            string[] sColumns = new string[1];
            string[] sValues = new string[1];
            StringBuilder sbMessage = new StringBuilder();
            string sErrMsg = string.Empty;
            int iTemp = -1;
            int iCounter = 0;

            cWorkBreakdownStructure obj = new cWorkBreakdownStructure(ref oTools);
            DataSet oDsChild = new DataSet();
         
            try
            {
                // With no option chosen it shows a message and returns without saving or closing.
                if (!rdSchedlStartDate.Checked && !rdPriorToScheduleDate.Checked && !rdBtnNone.Checked)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2773"), oTools.ApplicationName,
                       MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (!BIsFrmTaskOption && IWbsId > 0)
                {
                    // Fills oDsChild with the empty input tables for a WBS update, INPUT_MAIN
                    // among them. A non-successful return is turned into an exception so the catch
                    // below logs sErrMsg.
                    if (obj.GetSchema_WBS(WorkbreakdownStructure.Operations.Update, ref oDsChild, ref sErrMsg) != ReturnCode_Nucleus.Successful)
                    {
                        throw new Exception(sErrMsg);
                    }

                    DataRow oRow = oDsChild.Tables["INPUT_MAIN"].NewRow();
                    // In header mode PROCESS_ID holds the WbsId mapping value; in task mode it
                    // holds the task id itself.
                    oRow["PROCESS_ID"] = (int)WorkbreakdownStructure.PrimaryKeyMapping.WbsId;
                    oRow["WBS_ID"] = IWbsId;

                    if (rdSchedlStartDate.Checked)
                    {
                        oRow["AUTO_SCH_OPTION"] = (int)WorkbreakdownStructure.AWDaysOption.SchduledStartDate;
                        // The day count is stored only with the prior-days option, as the
                        // control's decimal text such as "5"; the other two options store an empty
                        // string.
                        oRow["NO_OF_DAYS"] = string.Empty;
                    }
                    else if (rdPriorToScheduleDate.Checked)
                    {
                        oRow["AUTO_SCH_OPTION"] = (int)WorkbreakdownStructure.AWDaysOption.PriorToScduledStartDate; 
                        oRow["NO_OF_DAYS"] = nDdNoOfDays.Value.ToString();
                    }
                    else
                    {
                        oRow["AUTO_SCH_OPTION"] = (int)WorkbreakdownStructure.AWDaysOption.None;
                        oRow["NO_OF_DAYS"] = string.Empty;
                    }

                    // Records who applied the setting, taken from the tools login name.
                    oRow["AUTO_SCHEDULED_BY"] = oTools.LoginName;

                    oDsChild.Tables["INPUT_MAIN"].Rows.Add(oRow);

                    // A single-row update of the header; any failure is rethrown and logged, and
                    // Close is skipped.
                    if (obj.ManageWBS(WorkbreakdownStructure.Operations.Update, ref oDsChild, ref sErrMsg) != ReturnCode_Nucleus.Successful)
                    {
                        throw new Exception(sErrMsg);
                    }
                }
                else if (BIsFrmTaskOption)
                {
                    if (ODsTasks != null && ODsTasks.Tables.Count > 0 && ODsTasks.Tables[0].Rows.Count > 0)
                    {
                        sColumns = new string[ODsTasks.Tables[0].Rows.Count];
                        iCounter = 0;

                        if (obj.GetSchema_Task(Task.Operations.Update, ref oDsChild, ref sErrMsg) != ReturnCode_Nucleus.Successful)
                        {
                            throw new Exception(sErrMsg);
                        }

                        foreach (DataRow oRowTask in ODsTasks.Tables[0].Rows)
                        {
                            // Rows with an empty TASK_ID or WBS_ID are skipped. A non-numeric
                            // TASK_ID makes Convert.ToInt32 throw, which abandons the whole save
                            // before ManageTask runs.
                            if (oRowTask["TASK_ID"].ToString() != string.Empty && oRowTask["WBS_ID"].ToString() != string.Empty)
                            {
                                // Each task gets one INPUT_MAIN row and one INPUT_TASK_DETAILS
                                // row, and both carry the task id as PROCESS_ID, which links them.
                                DataRow oRow = oDsChild.Tables["INPUT_MAIN"].NewRow();
                                oRow["PROCESS_ID"] = Convert.ToInt32(oRowTask["TASK_ID"].ToString());
                                oRow["TASK_ID"] = Convert.ToInt32(oRowTask["TASK_ID"].ToString());

                                oDsChild.Tables["INPUT_MAIN"].Rows.Add(oRow);

                                oRow = oDsChild.Tables["INPUT_TASK_DETAILS"].NewRow();
                                oRow["PROCESS_ID"] = Convert.ToInt32(oRowTask["TASK_ID"].ToString());

                                if (rdSchedlStartDate.Checked)
                                {
                                    oRow["AUTO_SCH_OPTION"] = (int)WorkbreakdownStructure.AWDaysOption.SchduledStartDate;
                                    oRow["NO_OF_DAYS"] = string.Empty;
                                }
                                else if (rdPriorToScheduleDate.Checked)
                                {
                                    oRow["AUTO_SCH_OPTION"] = (int)WorkbreakdownStructure.AWDaysOption.PriorToScduledStartDate; 
                                    oRow["NO_OF_DAYS"] = nDdNoOfDays.Value.ToString();
                                }
                                else
                                {
                                    oRow["AUTO_SCH_OPTION"] = (int)WorkbreakdownStructure.AWDaysOption.None;
                                    oRow["NO_OF_DAYS"] = string.Empty;
                                }

                                oRow["AUTO_SCHEDULED_BY"] = oTools.LoginName;

                                oDsChild.Tables["INPUT_TASK_DETAILS"].Rows.Add(oRow);
                            }
                        }
                        // One ManageTask call submits every task row together; it is made even
                        // when every input row was skipped.
                        if (obj.ManageTask(Task.Operations.Update, ref oDsChild, ref sErrMsg) != ReturnCode_Nucleus.Successful)
                        {
                            throw new Exception(sErrMsg);
                        }
                    }
                }
                // Also reached when task mode has no rows or when neither mode applies, so the
                // form closes without saving in those cases.
                Close();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "UpdateAutoScheduleDetails", this.Name, "WorkBreakDown");
                }
                catch { }
            }
            finally
            {
                sColumns = null;
                sValues = null;
                sbMessage = null;
            }
        }

        #endregion

        #region CheckChanged

        /// <summary>
        /// Fires on both check and uncheck. Leaving the prior-days option disables the count and
        /// resets it to 0, so choosing that option again starts from zero rather than a stale
        /// value.
        /// </summary>
        private void rdPriorToScheduleDate_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                nDdNoOfDays.Enabled = rdPriorToScheduleDate.Checked ? true : false;
                if (!nDdNoOfDays.Enabled)
                    nDdNoOfDays.Value = 0;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "rdPriorToScheduleDate_CheckedChanged", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        #endregion

        #endregion

        #region dispose
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit Dispose call, not from a finalizer; the
			// base class then releases the form's own resources.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion

        #region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAutoScheduleOptions));
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblWriteups = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdBtnNone = new System.Windows.Forms.RadioButton();
            this.rdSchedlStartDate = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.nDdNoOfDays = new System.Windows.Forms.NumericUpDown();
            this.rdPriorToScheduleDate = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nDdNoOfDays)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblWriteups);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOk);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // lblWriteups
            // 
            resources.ApplyResources(this.lblWriteups, "lblWriteups");
            this.lblWriteups.Name = "lblWriteups";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdBtnNone);
            this.groupBox1.Controls.Add(this.rdSchedlStartDate);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.nDdNoOfDays);
            this.groupBox1.Controls.Add(this.rdPriorToScheduleDate);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // rdBtnNone
            // 
            resources.ApplyResources(this.rdBtnNone, "rdBtnNone");
            this.rdBtnNone.Name = "rdBtnNone";
            this.rdBtnNone.TabStop = true;
            this.rdBtnNone.UseVisualStyleBackColor = true;
            // 
            // rdSchedlStartDate
            // 
            resources.ApplyResources(this.rdSchedlStartDate, "rdSchedlStartDate");
            this.rdSchedlStartDate.Name = "rdSchedlStartDate";
            this.rdSchedlStartDate.TabStop = true;
            this.rdSchedlStartDate.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // nDdNoOfDays
            // 
            resources.ApplyResources(this.nDdNoOfDays, "nDdNoOfDays");
            this.nDdNoOfDays.Name = "nDdNoOfDays";
            this.nDdNoOfDays.ReadOnly = true;
            // 
            // rdPriorToScheduleDate
            // 
            resources.ApplyResources(this.rdPriorToScheduleDate, "rdPriorToScheduleDate");
            this.rdPriorToScheduleDate.Name = "rdPriorToScheduleDate";
            this.rdPriorToScheduleDate.TabStop = true;
            this.rdPriorToScheduleDate.UseVisualStyleBackColor = true;
            this.rdPriorToScheduleDate.CheckedChanged += new System.EventHandler(this.rdPriorToScheduleDate_CheckedChanged);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // frmAutoScheduleOptions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAutoScheduleOptions";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmAutoScheduleOptions_Load);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nDdNoOfDays)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
