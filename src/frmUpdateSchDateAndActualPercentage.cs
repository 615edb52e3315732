/*
 * Applies one set of planned dates, forecast dates and an actual completion percentage to every
 * task row passed in, in one batch. The constructor only stores the shared tools object, a
 * schedule-type number and the task table, and the Load handler uses the number to pick the
 * starting tab. On OK, the handler reads the highest existing type-1 rule serial per task and
 * turns each checked date picker into a fixed-format string. It then fills the INPUT_MAIN,
 * INPUT_TASK_DETAILS and INPUT_RULE_CREATE tables of a task schema, one set of rows per task, and
 * sends them in a single ManageTask Update call. The outcome sets IsUpdateSuccess and shows a
 * message or a results window before the form closes.
 */
using Shared;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using WMsg;
namespace WorkBreakdown
{
    public partial class frmUpdateSchDateAndActualPercentage : Form
    {
        #region "Variables"
        /// <summary>
        /// Shared helper used for the rule query, for CompileSQL on each date and for the message
        /// box caption.
        /// </summary>
        private Tools oTools = null;
        /// <summary>
        /// Only 1, 2 and 3 change the starting tab; any other value leaves the designer's default,
        /// the Planned tab at index 0.
        /// </summary>
        private int iScheduleType = -1;
        /// <summary>
        /// Must provide TASK_ID and TASK_NAME columns, since the OK handler reads both.
        /// </summary>
        private DataTable oDtTaskDet = new DataTable();
        /// <summary>
        /// Read by the caller after the form closes. It is true after a full success, or in the
        /// multi-task case when at least one INPUT_MAIN row reports Success.
        /// </summary>
        public bool IsUpdateSuccess = false;

        #endregion

        #region "Constructor"
        /// <summary>
        /// Nothing is queried here; all database work waits until OK is pressed.
        /// </summary>
        public frmUpdateSchDateAndActualPercentage(ref Tools rTools, int riScheduleType, DataTable roDtTaskDet)
        {
            InitializeComponent();
            oTools = rTools;
            this.iScheduleType = riScheduleType;
            this.oDtTaskDet = roDtTaskDet;
        }
        #endregion

        #region "Events"

        private void btnOK_Click(object sender, EventArgs e)
        {
            #region "variable declare"
            string sPlanStartDate = string.Empty;
            string sPlanFinishDate = string.Empty;
            string sForeCastStartDate = string.Empty;
            string sForeCastFinishDate = string.Empty;
            string sActualFinishDate = string.Empty;
            DataSet oDsTaskRules = new DataSet();
            string[] GetDataParams = new string[1];
            string[] ArrValues = null;

            string sErrMsg = string.Empty;
            #endregion
            try
            {
                #region "Validate Data and Get Existing Data"
               
                    #region "if any update then Get Existing Task Rules Based on In Params"

                    if (this.oDtTaskDet != null && this.oDtTaskDet.Rows.Count > 0)
                    {
                        // Sized from the row count, but replaced below by the split list whenever
                        // at least one TASK_ID parses.
                        ArrValues = new string[this.oDtTaskDet.Rows.Count + 2];
                        string sTaskIDs = string.Empty;
                        foreach (DataRow dr in this.oDtTaskDet.Rows)
                        {
                            long lTaskID;
                            // Rows whose TASK_ID is not a valid long are skipped and get no
                            // update. For example, IDs 10, "x" and 12 build "10,12,", which is
                            // trimmed to "10,12" and split into two entries.
                            if (long.TryParse(dr["TASK_ID"].ToString(), out lTaskID))
                                sTaskIDs += lTaskID.ToString() + ",";
                        }

                        if (sTaskIDs.Length > 0)
                        {
                            sTaskIDs = sTaskIDs.Substring(0, sTaskIDs.Length - 1);
                            ArrValues = sTaskIDs.Split(',');

                        }
                        // Returns one row per task holding its highest SL_NO among rule-type-1
                        // rules. The per-task loop uses it to number the new percentage rule.
                        GetDataParams[0] = "*,SELECT MAX(SL_NO) as SL_NO,TASK_ID FROM WBS_TASK_RULES WHERE TASK_ID " +
                                             " IN(" + sTaskIDs + ") AND RULE_TYPE = 1 GROUP BY TASK_ID";

                        if (this.oTools.GetData(this.oTools.Native, GetDataParams, ref oDsTaskRules, ref sErrMsg) != 1)
                        {
                        }
                    }

                    #endregion

                
                #endregion
                #region "QUERY TO UPDATE TASK ITEM DET DATES"

                // INTIALIZE CLASS
                Nucleus_GateWay.cWorkBreakdownStructure ocWBGeneric = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                // Used only to show the per-task results window after a partial failure.
                Nucleus_GateWay.cUtilities ocUtilities = new Nucleus_GateWay.cUtilities(ref oTools);

                //Schema
                DataSet oDsSchema_Task = new DataSet();
                DataSet oDsResults = new DataSet();
                DataRow drNew;
                DataRow drResults;

                string sResults = string.Empty;
                string sRuleDescri = string.Empty;

                string sTitle = WMsg.MsgManager.GetMessage("M_17139");
                string sOperation = "Update Task";

                int iPer = -1;
                int iSLNo = -1;
                int iStatus = -1;
                DataRow[] StatusDr = null;
                // Result table shown to the user. PROCESS_ID ties each row to the INPUT_MAIN row
                // for the same task, and OBJECT_TYPE 1 is set on every row.
                oDsResults.Tables.Add();
                oDsResults.Tables[0].Columns.Add("PROCESS_ID", typeof(int));
                oDsResults.Tables[0].Columns.Add("PROCESS_DESC", typeof(string));
                oDsResults.Tables[0].Columns.Add("OBJECT_DESC", typeof(string));
                oDsResults.Tables[0].Columns.Add("_PROCESS_STATUS_DESC_", typeof(string));
                oDsResults.Tables[0].Columns.Add("_NUCLEUS_ERROR_MESSAGE_", typeof(string));
                oDsResults.Tables[0].Columns.Add("OBJECT_TYPE", typeof(int));
                // The empty input tables come from this schema, so it must be fetched before any
                // rows are added. A failure aborts through the catch block.
                if (ocWBGeneric.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.Update, ref oDsSchema_Task, ref sErrMsg) !=Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                throw new Exception(sErrMsg);
                // DATE FORMAT CONVERTION 
                    if (dtpPlannedStart.Checked)
                    {
                        // Each checked picker's value is turned into a string, passed through
                        // CompileSQL, parsed back and written as "dd-MMM-yyyy hh:mm:ss tt" in
                        // en-US. An unchecked picker leaves its string empty, and the matching
                        // column is never set.
                        sPlanStartDate = Convert.ToDateTime
                                    (oTools.CompileSQL(dtpPlannedStart.Value.ToString())).ToString
                                    ("dd-MMM-yyyy hh:mm:ss tt", CultureInfo.CreateSpecificCulture("en-US"));


                    }

                    if (dtpPlannedFinish.Checked)
                    {
                        sPlanFinishDate = Convert.ToDateTime
                                   (oTools.CompileSQL(dtpPlannedFinish.Value.ToString())).ToString
                                   ("dd-MMM-yyyy hh:mm:ss tt", CultureInfo.CreateSpecificCulture("en-US"));
                    }

                    if (dtpForecastStart.Checked)
                    {
                        sForeCastStartDate = Convert.ToDateTime
                                   (oTools.CompileSQL(dtpForecastStart.Value.ToString())).ToString
                                   ("dd-MMM-yyyy hh:mm:ss tt", CultureInfo.CreateSpecificCulture("en-US"));

                    }

                    if (dtpForecastFinish.Checked)
                    {
                        sForeCastFinishDate = Convert.ToDateTime
                                   (oTools.CompileSQL(dtpForecastFinish.Value.ToString())).ToString
                                   ("dd-MMM-yyyy hh:mm:ss tt", CultureInfo.CreateSpecificCulture("en-US"));

                    }
                    // The actual date and percentage are used only together and only for a
                    // percentage above zero. The value is rounded with decimal.Round's default
                    // banker's rounding and written back to the control, so 37.6 becomes 38 and
                    // 36.5 becomes 36. iPer then holds that whole number.
                    if (dtpActual.Checked && numUpDownAct.Value > 0)
                    {
                        numUpDownAct.Value = decimal.Round(numUpDownAct.Value, 0);
                        iPer = int.Parse(numUpDownAct.Value.ToString());
                        sActualFinishDate = Convert.ToDateTime
                                  (oTools.CompileSQL(dtpActual.Value.ToString())).ToString
                                  ("dd-MMM-yyyy hh:mm:ss tt", CultureInfo.CreateSpecificCulture("en-US"));
                    }

                    // CREATE ERROR DATASET
                    
                    drResults = oDsResults.Tables[0].NewRow();
                    // FORMAT I/P DOCUMENTS
                    for (int i = 0; i < ArrValues.Length; i++)
                    {
                        // ADD INPUT MAIN
                        drNew = oDsSchema_Task.Tables["INPUT_MAIN"].NewRow();
                        // The same PROCESS_ID, i + 1, links this task's rows in all three input
                        // tables and in the results table.
                        drNew["PROCESS_ID"] = i + 1;
                        drNew["TASK_ID"] = ArrValues[i];
                        oDsSchema_Task.Tables["INPUT_MAIN"].Rows.Add(drNew);
                        oDsSchema_Task.AcceptChanges();

                        // CREATE ERROR DATASET
                        drResults = oDsResults.Tables[0].NewRow();
                        drResults["PROCESS_ID"] = i + 1;
                        // The ID came from this table, so the lookup finds the row and takes the
                        // first match's name for display.
                        drResults["OBJECT_DESC"] = this.oDtTaskDet.Select("TASK_ID = " + ArrValues[i])[0]["TASK_NAME"];
                        drResults["OBJECT_TYPE"] = 1;
                        drResults["PROCESS_DESC"] = sOperation;
                        oDsResults.Tables[0].Rows.Add(drResults);
                        // ADD INPUT ATTRIBUTES
                        if (dtpPlannedStart.Checked || dtpPlannedFinish.Checked ||
                            dtpForecastStart.Checked || dtpForecastFinish.Checked || (dtpActual.Checked && iPer > 0))
                        {
                            //if update input task details
                            drNew = oDsSchema_Task.Tables["INPUT_TASK_DETAILS"].NewRow();
                            // A details row is added only when some field is chosen. Unchecked
                            // fields stay unset in it, so those values are not sent.
                            drNew["PROCESS_ID"] = i + 1;
                            if (dtpPlannedStart.Checked)
                            {
                                drNew["PLAN_START_DATE"] = sPlanStartDate;
                            }
                            if (dtpPlannedFinish.Checked)
                            {
                                drNew["PLAN_FINISH_DATE"] = sPlanFinishDate;
                            }
                            if (dtpForecastStart.Checked)
                            {
                                drNew["FORECAST_START_DATE"] = sForeCastStartDate;
                            }
                            if (dtpForecastFinish.Checked)
                            {
                                drNew["FORECAST_FINISH_DATE"] = sForeCastFinishDate;
                            }
                            if (dtpActual.Checked && iPer > 0)
                            {
                                drNew["PERCENT_COMPLETED"] = iPer;
                            }
                            oDsSchema_Task.Tables["INPUT_TASK_DETAILS"].Rows.Add(drNew);
                            oDsSchema_Task.AcceptChanges();
                        }
                        if (dtpActual.Checked && iPer > 0)
                        {
                            // The next serial is the stored maximum plus one, or 1 when the task
                            // has no rule yet. For example, a maximum of 3 gives SL_NO 4 and the
                            // description "Intermediate Percentage 4".
                            StatusDr = oDsTaskRules.Tables[0].Select("TASK_ID=" + Convert.ToInt32(ArrValues[i])); ;
                            if (StatusDr != null && StatusDr.Length > 0)
                            {
                                //If already Task Rule Exists then increment SL_NO and Rule Descri
                                int.TryParse(StatusDr[0]["SL_NO"].ToString(), out iSLNo);
                                iSLNo++;
                            }
                            else
                            {
                                iSLNo = 1;
                            }
                            sRuleDescri = "Intermediate Percentage " + iSLNo;
                            drNew = oDsSchema_Task.Tables["INPUT_RULE_CREATE"].NewRow();
                            drNew["PROCESS_ID"] = i + 1;
                            drNew["SL_NO"] = iSLNo;
                            // Rule type 1 matches the filter of the earlier query, so the next run
                            // numbers its rule after this one.
                            drNew["RULE_TYPE"] = 1;
                            drNew["RULE_DESCRIPTION"] = sRuleDescri;
                            drNew["COMPLETION_PERCENTAGE"] = iPer;
                            drNew["ACT_FINISH_DATE"] = sActualFinishDate;
                            oDsSchema_Task.Tables["INPUT_RULE_CREATE"].Rows.Add(drNew);
                            oDsSchema_Task.AcceptChanges();

                        }
                    }
                    // EXECUTE
                    if (oDsSchema_Task.Tables["INPUT_MAIN"].Rows.Count > 0 && (oDsSchema_Task.Tables["INPUT_TASK_DETAILS"].Rows.Count > 0 || oDsSchema_Task.Tables["INPUT_RULE_CREATE"].Rows.Count > 0))
                        {
                            // FIRE UPDATE WORK
                            NucleusEnumerators.ReturnCode_Nucleus RetCode = ocWBGeneric.ManageTask(Shared.NucleusEnumerators.Task.Operations.Update, ref oDsSchema_Task, ref sErrMsg);

                            // Full success needs both the Success code and an empty error message.
                            // If no picker is checked, nothing is sent and the form stays open.
                            if (RetCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success && sErrMsg == "")
                            {
                                IsUpdateSuccess = true;
                                MessageBox.Show(MsgManager.GetMessage("M_3203"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                this.Close();
                            }
                            else if (Equals(oDsSchema_Task.Tables["INPUT_MAIN"].Rows.Count, 1))
                            {
                                // With a single task there is no per-task table to show, so the
                                // error goes to the catch block's message box.
                                throw new Exception(sErrMsg);
                            }
                            else
                            {
                                // ManageTask writes a _PROCESS_STATUS_ value into each INPUT_MAIN
                                // row. Any Success row means some tasks changed, so the caller is
                                // told to refresh.
                                StatusDr = oDsSchema_Task.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ = " + Convert.ToInt32(Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)); ;
                                if (StatusDr != null && StatusDr.Length > 0)
                                    IsUpdateSuccess = true;
                                // Brings the per-task status and error columns from INPUT_MAIN
                                // into the results table before the columns are renamed for
                                // display.
                                oDsResults.Tables[0].Merge(oDsSchema_Task.Tables["INPUT_MAIN"]);

                                // CHANGE TABLE NAME
                                oDsResults.Tables[0].TableName = "PROCESS_DETAILS";

                                // RENAME PROCESS STATUS COLUMN
                                if (oDsResults.Tables[0].Columns.Contains("_PROCESS_STATUS_"))
                                {
                                    oDsResults.Tables[0].Columns["_PROCESS_STATUS_"].ColumnName = "PROCESS_STATUS";
                                    // Rows with status 2 are shown with status -1 in the results
                                    // window.
                                    StatusDr = oDsResults.Tables[0].Select("PROCESS_STATUS = 2");
                                    if (StatusDr != null && StatusDr.Length > 0)
                                    {
                                        for (int i = 0; i < StatusDr.Length; i++)
                                        {
                                            StatusDr[i]["PROCESS_STATUS"] = -1;
                                        }
                                    }
                                }

                                // RENAME ERROR DESCRIPTION COLUMN
                                if (oDsResults.Tables[0].Columns.Contains("_NUCLEUS_ERROR_MESSAGE_"))
                                    oDsResults.Tables[0].Columns["_NUCLEUS_ERROR_MESSAGE_"].ColumnName = "NUCLEUS_ERRORS_WARNINGS";


                                ocUtilities.ShowHelpWindow(oDsResults, sTitle, -1, ref iStatus);

                                this.Close();
                            }

                        }
                #endregion
            }
            catch (Exception ex)
            {
                // Schema errors, single-task failures and any other exception end here: a message,
                // then the form closes. IsUpdateSuccess keeps whatever value it already had.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.Close();
            }
            finally
            {
                GetDataParams = null;
                ArrValues = null;
            }
        }

        /// <summary>
        /// Closes without any update, so IsUpdateSuccess stays false.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }



        /// <summary>
        /// An error while choosing the tab is ignored, so the form still opens on its default tab.
        /// </summary>
        private void frmUpdateSchDateAndActualPercentage_Load(object sender, EventArgs e)
        {
            try
            {
                VisiblePanel();
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region "Private functions"
        /// <summary>
        /// Only selects a tab. The other tabs stay usable, and their checked pickers are still
        /// applied on OK.
        /// </summary>
        private void VisiblePanel()
        {
            if (1 == iScheduleType)
            {
                tcUpdate.SelectedTab = tpPlanned;
            }

            if (2 == iScheduleType)
            {
                tcUpdate.SelectedTab = tpForecast;
            }

            if (3 == iScheduleType)
            {
                tcUpdate.SelectedTab = tpActual;
            }
        }
        #endregion
    }
}
