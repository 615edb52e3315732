/*
 * Records an earned quantity against an existing task by adding a child rule row under one of the
 * task's rules. The caller builds the form with a shared tools object and a DataSet of the task's
 * rules, then sets the public fields (task id, preselected rule, remaining quantity and so on)
 * before showing it. On Load the form puts the current date in the date editor, fills the rule
 * combo from the first table of that DataSet, shows the chosen rule's figures and looks up the
 * task's unit of measure. Changing the date re-picks a rule from its forecast or plan finish
 * dates. OK sends an ADD request built from the gateway schema and closes only when it succeeds.
 */
namespace WorkBreakdown
{
    public partial class frmUpdateEarnedQuantity : System.Windows.Forms.Form
    {
        /// <summary>
        /// Passed in by reference; supplies the current date, data access, error logging and the
        /// application name used in message boxes.
        /// </summary>
        private Shared.Tools oTools;

        public decimal TaskLevelEarnedPercentage { get; set; }

        /// <summary>
        /// Shown as the cumulated quantity, unless a matching rule row then replaces it with that
        /// row's EARNED_VALUE.
        /// </summary>
        public decimal TaskLevelCumQty { get; set; }

        public decimal TaskQuantity { get; set; }

        public decimal ForecastedQuantity { get; set; }

        /// <summary>
        /// Every lookup reads Tables[0] of this set. The constructor replaces this initial empty
        /// set with the caller's rules, so a caller that passes a set with no tables gets an empty
        /// combo.
        /// </summary>
        public System.Data.DataSet oDsTaskRules = new System.Data.DataSet();

        public decimal dTaskQuantity = 0;

        /// <summary>
        /// Must be above zero for OK to save anything; it is also put into the unit-of-measure
        /// query.
        /// </summary>
        public int iTaskId = 0;

        public int iOrderId = 0;

        /// <summary>
        /// Rule to preselect: above 0 selects it by value, 0 selects the first listed rule and
        /// stores its id. On OK it is overwritten by the combo's value and becomes PARENT_RULE_ID
        /// of the new row.
        /// </summary>
        public int iRuleId = 0;

        public int iRuleSetId = 0;

        public System.DateTime dtPlannedDate;

        /// <summary>
        /// When set to 3, the forecast and estimated boxes are left as they are and only the earned
        /// value is copied from the rule row.
        /// </summary>
        public int iProgressValueType = -1;

        public decimal dRemainingQuantity = 0;

        /// <summary>
        /// Only stores its arguments; no data is read until the Load event, so the caller still has
        /// time to set the public fields after construction.
        /// </summary>
        public frmUpdateEarnedQuantity(ref Shared.Tools roTools, System.Data.DataSet oDsRules)
        {
            this.InitializeComponent();
            this.oDsTaskRules = oDsRules;
            this.oTools = roTools;
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void cbRules_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int iSelectedRule = 0;
            // LoadRuleCombo detaches this handler while it rebinds and preselects, so it runs only
            // on later selection changes, including those made by DateRuleUpdation. Text that does
            // not parse leaves 0, which is then looked up as RULE_ID 0.
            int.TryParse(this.cbRules.SelectedValue.ToString(), out iSelectedRule);

            this.FillRuleDetails(iSelectedRule);
        }

        /// <summary>
        /// Fills the task-level boxes first, then overwrites them from the first row whose RULE_ID
        /// matches. Any exception is swallowed, so a missing column leaves the boxes partly
        /// updated.
        /// </summary>
        private void FillRuleDetails(int iSelectedRule)
        {
            try
            {
                this.txtTaskQuantity.Text = this.TaskQuantity.ToString();
                this.txtCumulatedQuantity.Text = this.TaskLevelCumQty.ToString();
                this.txtRemainingQuantity.Text = this.dRemainingQuantity.ToString();

                System.Data.DataRow[] drRow = this.oDsTaskRules.Tables[0].Select("RULE_ID=" + iSelectedRule);

                if (drRow.Length != 0)
                {
                    if (this.iProgressValueType != 3)
                    {
                        this.txtForecastedQuantity.Text = drRow[0]["FORECASTED_VALUE"].ToString();
                        this.txtEstimatedQuantity.Text = drRow[0]["COMPLETION_PERCENTAGE"].ToString();
                        if (drRow[0]["PLAN_FINISH_DATE"].ToString().Length > 0)
                        {
                        }
                    }

                    // Runs whatever the progress value type, so the rule's earned value always
                    // replaces the task-level cumulated quantity when a row matches.
                    this.txtCumulatedQuantity.Text = drRow[0]["EARNED_VALUE"].ToString();
                }
            }
            catch { }
        }

        private void LoadRuleCombo()
        {
            string[] strSQL = new string[1];
            string strErrMsg = string.Empty;
            System.Data.DataSet dsRules = new System.Data.DataSet();
            int iReturnVal = 0;

            int iRuleSetId = 0;
            try
            {
                // With no rule rows at all, nothing is bound and the combo stays empty.
                if (this.oDsTaskRules != null && this.oDsTaskRules.Tables.Count > 0 && this.oDsTaskRules.Tables[0].Rows.Count > 0)
                {

                    int.TryParse(this.oDsTaskRules.Tables[0].Rows[0]["RULE_SET_ID"].ToString(), out iRuleSetId);

                    // Top-level rules are the rows whose parent id is -1 or -2.
                    System.Data.DataRow[] drRow = this.oDsTaskRules.Tables[0].Select("PARENT_RULE_ID=-2 or PARENT_RULE_ID=-1 ");




                    System.Data.DataTable dtNew = new System.Data.DataTable();

                    // The clone gives an empty table with the same columns. CopyToDataTable throws
                    // on an empty array, so it is only called when the filter found rows.
                    dtNew = this.oDsTaskRules.Tables[0].Clone();

                    if (drRow.Length != 0)
                        dtNew = System.Data.DataTableExtensions.CopyToDataTable(drRow);


                    dsRules.Tables.Add(dtNew);

                    if (dsRules != null && dsRules.Tables.Count > 0 && dsRules.Tables[0].Rows.Count > 0)
                    {

                        // Detached so that setting DataSource and the preselection do not run the
                        // handler; FillRuleDetails is called once explicitly and the handler is
                        // reattached afterwards.
                        this.cbRules.SelectedIndexChanged -= new System.EventHandler(this.cbRules_SelectedIndexChanged);

                        this.cbRules.DisplayMember = "RULE_DESCRIPTION";
                        this.cbRules.ValueMember = "RULE_ID";
                        this.cbRules.DataSource = dsRules.Tables[0].DefaultView;

                        if (this.iRuleId > 0)
                        {
                            this.cbRules.SelectedValue = this.iRuleId;
                        }

                        // A negative iRuleId matches neither branch, so nothing is preselected and
                        // FillRuleDetails is asked for that negative id.
                        if (this.iRuleId == 0)
                        {
                            this.cbRules.SelectedIndex = 0;
                            try
                            {
                                if (this.cbRules.SelectedValue != null)
                                    int.TryParse(this.cbRules.SelectedValue.ToString(), out this.iRuleId);
                            }
                            catch
                            {
                            }
                        }


                        this.FillRuleDetails(this.iRuleId);


                        this.cbRules.SelectedIndexChanged += new System.EventHandler(this.cbRules_SelectedIndexChanged);
                    }
                    else
                    {
                        System.Data.DataTable dtTempNew = new System.Data.DataTable();

                        dtTempNew = this.oDsTaskRules.Tables[0].Clone();

                        // Fallback used only when no top-level rows exist: if the first row's
                        // stage text is exactly "Manual Rules", the rows with no parent are listed
                        // instead. Otherwise the combo is left unbound.
                        if (this.oDsTaskRules.Tables[0].Rows[0]["MANUAL_PLAN_STAGE_STR"].ToString() == "Manual Rules")
                        {
                            System.Data.DataRow[] drtempRow = this.oDsTaskRules.Tables[0].Select("PARENT_RULE_ID IS NULL");

                            foreach (System.Data.DataRow dr in drtempRow)
                            {
                                // ImportRow copies each row into the cloned table, so the combo
                                // binds to copies and not to the caller's table.
                                dtTempNew.ImportRow(dr);
                            }
                            this.cbRules.SelectedIndexChanged -= new System.EventHandler(this.cbRules_SelectedIndexChanged);

                            this.cbRules.DisplayMember = "RULE_DESCRIPTION";
                            this.cbRules.ValueMember = "RULE_ID";
                            this.cbRules.DataSource = dtTempNew;

                            if (this.iRuleId > 0)
                            {
                                this.cbRules.SelectedValue = this.iRuleId;
                            }

                            if (this.iRuleId == 0)
                            {
                                this.cbRules.SelectedIndex = 0;
                                try
                                {
                                    if (this.cbRules.SelectedValue != null)
                                        int.TryParse(this.cbRules.SelectedValue.ToString(), out this.iRuleId);
                                }
                                catch
                                {
                                }
                            }

                            this.FillRuleDetails(this.iRuleId);
                            this.cbRules.SelectedIndexChanged += new System.EventHandler(this.cbRules_SelectedIndexChanged);
                        }
                    }


                }


            }
            catch (System.Exception)
            { }
        }

        private void LoadUom()
        {
            string[] strSQL = new string[1];
            string strErrMsg = string.Empty;
            System.Data.DataSet dsRules = new System.Data.DataSet();
            int iReturnVal = 0;

            try
            {
                strSQL[0] = "*,SELECT UM.UOM FROM WBS_DETAILS WD INNER JOIN  UOM_MSTR UM ON WD.UOM = " +
                            "UM.UOM_CODE  WHERE TASK_ID = " + this.iTaskId;

                // Only a positive return value is treated as success; the UOM of the first
                // returned row is shown.
                iReturnVal = oTools.GetData(oTools.Native, strSQL, ref dsRules, ref strErrMsg);
                if (iReturnVal > 0)
                {
                    if (dsRules != null && dsRules.Tables.Count > 0 && dsRules.Tables[0].Rows.Count > 0)
                    {
                        this.txtUOM.Text = dsRules.Tables[0].Rows[0]["UOM"].ToString();
                    }
                }
            }
            catch (System.Exception oException)
            {
                try
                {
                    // Failures are logged through the tools object under this form's name, and a
                    // failure of the logging itself is ignored.
                    this.oTools.ErrorLog(oException.ToString(), oException.Message, string.Empty, this.Name, "WorkBreakDown");
                }
                catch { }
            }
            finally
            {

            }
        }


        private void frmUpdateEarnedQuantity_Load(object sender, System.EventArgs e)
        {
            string sCurrentDate = string.Empty;
            string sCurrentTime = string.Empty;

            // The date comes from the tools object as text and is assigned to the editor as text.
            this.oTools.GetDate(ref sCurrentDate, ref sCurrentTime);
            this.calenderCompletionDate.Text = sCurrentDate;

            // The combo is loaded before the unit of measure; the two loads read different sources
            // and do not depend on each other.
            this.LoadRuleCombo();
            this.LoadUom();
        }

        /// <summary>
        /// Lists the base rules (RULE_TYPE 0, not marked 'D') in SL_NO order, followed by a
        /// "&lt;&lt; Select from List &gt;&gt;" entry with id -1, and then clears the selection.
        /// </summary>
        private void FillRuleCombo()
        {
            System.Data.DataSet dsRules = new System.Data.DataSet();

            try
            {
                if (this.oDsTaskRules != null && this.oDsTaskRules.Tables.Count > 0)
                {
                    this.cbRules.SelectedIndexChanged -= new System.EventHandler(this.cbRules_SelectedIndexChanged);

                    System.Data.DataRow[] drRow = this.oDsTaskRules.Tables[0].Select("RULE_TYPE=0 AND ROW_STATUS <> 'D'", "SL_NO ASC");
                    // When no rows match, Merge adds no table, so Tables[0] throws. The catch
                    // swallows it and the finally block still attaches the handler.
                    dsRules.Merge(drRow);

                    //-------------------------
                    //Adding <<Select from list>> to rules combo:0
                    //-------------------------
                    string strTemp = "<< Select from List >>";
                    System.Data.DataRow drRule = dsRules.Tables[0].NewRow();
                    drRule["RULE_ID"] = -1;
                    drRule["RULE_DESCRIPTION"] = strTemp;

                    dsRules.Tables[0].Rows.Add(drRule);
                    drRule = null;
                    //-------------------------


                    this.cbRules.DisplayMember = "RULE_DESCRIPTION";
                    this.cbRules.ValueMember = "RULE_ID";
                    this.cbRules.DataSource = dsRules.Tables[0].DefaultView;

                    // Clearing SelectedItem leaves the combo showing no rule, with the placeholder
                    // only offered at the end of the list.
                    this.cbRules.SelectedItem = null;
                }

            }
            catch
            {
            }
            finally
            {
                this.cbRules.SelectedIndexChanged += new System.EventHandler(this.cbRules_SelectedIndexChanged);
            }
        }

        private void calenderCompletionDate_EditValueChanged(object sender, System.EventArgs e)
        {
            this.DateRuleUpdation();
        }

        /// <summary>
        /// Picks the rule with the earliest forecast finish on or after the chosen day. If there is
        /// none, it looks at plan finish dates around that day. Setting SelectedValue raises the
        /// combo handler, which refreshes the figures, and any error here is swallowed.
        /// </summary>
        private void DateRuleUpdation()
        {
            try
            {
                //--------------------------------------
                //Selecting the rule against the date
                //--------------------------------------
                System.DateTime dtTemp = System.Convert.ToDateTime(this.calenderCompletionDate.DateTime);
                System.DateTime dtPreDay;
                System.DateTime dtNextDay;
                //--------------------------------------

                System.Data.DataRow[] drForeCast;
                drForeCast = this.oDsTaskRules.Tables[0].Select("FORECAST_FINISH_DATE>='" + dtTemp.Date + "'", "FORECAST_FINISH_DATE ASC");
                if (drForeCast.Length != 0)
                {
                    this.cbRules.SelectedValue = System.Convert.ToInt32(drForeCast[0]["RULE_ID"].ToString());

                }
                else
                {
                    // No forecast date qualifies. If some plan finish is earlier than the chosen
                    // date and time, the earliest plan finish on or after the chosen day is
                    // selected when the chosen day lies between the two.
                    System.Data.DataRow[] dr = this.oDsTaskRules.Tables[0].Select("PLAN_FINISH_DATE<'" + dtTemp + "'", "PLAN_FINISH_DATE DESC");

                    if (dr.Length != 0)
                    {
                        //-------------------------------------------
                        //Getting the preceeding day
                        //-------------------------------------------
                        dtPreDay = System.Convert.ToDateTime(dr[0]["PLAN_FINISH_DATE"].ToString());
                        int iNextRowValue = System.Convert.ToInt32(dr[0]["SL_NO"].ToString());
                        int j = iNextRowValue++;
                        //-------------------------------------------

                        //-------------------------------------------
                        //Getting the next day
                        //-------------------------------------------
                        System.Data.DataRow[] dr1;

                        dr1 = this.oDsTaskRules.Tables[0].Select("PLAN_FINISH_DATE>='" + dtTemp.Date + "'", "PLAN_FINISH_DATE ASC");

                        if (dr1.Length != 0)
                        {

                            dtNextDay = System.Convert.ToDateTime(dr1[0]["PLAN_FINISH_DATE"].ToString());

                            if (dtPreDay.Date <= dtNextDay.Date)
                            {
                                // Example: plan finishes on the 1st and the 10th and a chosen date
                                // of the 5th give a previous day of the 1st and a next day of the
                                // 10th; since the 1st ≤ 5th ≤ 10th, the rule finishing on the 10th
                                // is selected.
                                if (dtNextDay.Date >= dtTemp.Date && dtPreDay.Date <= dtTemp.Date)
                                {
                                    this.cbRules.SelectedValue = System.Convert.ToInt32(dr1[0]["RULE_ID"].ToString());
                                }

                            }

                            //-------------------------------------------
                        }


                    }
                    else
                    {
                        System.Data.DataRow[] dr1;

                        // No plan finish lies before the chosen date, so the earliest plan finish
                        // on or after the full chosen date and time is taken.
                        dr1 = this.oDsTaskRules.Tables[0].Select("PLAN_FINISH_DATE>='" + dtTemp + "'", "PLAN_FINISH_DATE ASC");


                        if (dr1.Length != 0)
                        {


                            this.cbRules.SelectedValue = System.Convert.ToInt32(dr1[0]["RULE_ID"].ToString());
                        }
                    }


                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// AddDetails shows its own error messages, so this outer catch only covers anything that
        /// escapes it.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            try
            {

                this.AddDetails();
            }
            catch (System.Exception)
            {
            }
            finally
            {
            }
        }

        private void AddDetails()
        {
            int iRetVal = 0;
            int iTempRuleID = 0;

            string strErrMsg = string.Empty;
            string[] strSQL = new string[1];

            System.DateTime dtPlanFinishDate = default(System.DateTime);

            System.Data.DataSet dsScheema = new System.Data.DataSet();
            System.Data.DataSet dsTemp = new System.Data.DataSet();
            Nucleus_GateWay.cWorkBreakdownStructure oWbs = null;
            System.Data.DataRow dr = null;
            string strCurrentDate = string.Empty;
            string strCurrentTime = string.Empty;

            string strEarnedValue = string.Empty;
            string strForecastedVal = string.Empty;
            int iRulecount = 0;

            try
            {
                iRetVal = this.oTools.GetDate(ref strCurrentDate, ref strCurrentTime);

                // The combo's current selection overrides any preselected iRuleId and becomes the
                // parent of the new row.
                if (this.cbRules.SelectedValue != null)
                    this.iRuleId = System.Convert.ToInt32(this.cbRules.SelectedValue);

                if (oWbs == null)
                    oWbs = new Nucleus_GateWay.cWorkBreakdownStructure(ref this.oTools);


                // If any base rule (RULE_TYPE 0) exists, the count is all rows in the table and
                // not only the base ones. Example: four rows, one of them base, give a new SL_NO
                // of 5; with no base rule the SL_NO is 1.
                System.Data.DataRow[] drRow = this.oDsTaskRules.Tables[0].Select("RULE_TYPE=0");
                if (drRow.Length != 0)
                {
                    iRulecount = this.oDsTaskRules.Tables[0].Rows.Count;
                }


                // ***************** TASK *************************************

                if (this.iTaskId <= 0)
                {
                    System.Windows.Forms.MessageBox.Show("Cannot update quantity, while creating a task.", this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }


                // The schema is fetched before the quantity and date are checked, so a schema
                // failure is reported even when the input is invalid.
                if (oWbs.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.ADD, ref dsScheema, ref strErrMsg) == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.FAILURE)
                    throw new System.Exception(strErrMsg);


                decimal dManuallyEnteredVal = 0;
                // The spinner allows at most 9999999 with four decimals; zero is rejected by the
                // check below.
                decimal.TryParse(this.nudNewQuantity.Value.ToString(), out dManuallyEnteredVal);

                if (dManuallyEnteredVal <= 0)
                {
                    System.Windows.Forms.MessageBox.Show("Please provide a valid new quantity.", this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    return;
                }

                if (this.calenderCompletionDate == null || this.calenderCompletionDate.Text == null || this.calenderCompletionDate.Text.Length == 0)
                {
                    System.Windows.Forms.MessageBox.Show("Please provide actual finish date.", this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    return;
                }


                // =================== Main ******************

                dr = dsScheema.Tables["INPUT_MAIN"].NewRow();
                // Both request rows carry PROCESS_ID 1; the main row names the task the new rule
                // is added to.
                dr["PROCESS_ID"] = 1;

                dr["TASK_ID"] = this.iTaskId;

                dsScheema.Tables["INPUT_MAIN"].Rows.Add(dr);

                // ==================== REVISION ************************

                dr = dsScheema.Tables["INPUT_RULE_CREATE"].NewRow();
                dr["PROCESS_ID"] = 1;

                // The new row has RULE_ID 0 and RULE_TYPE 1, sits under the selected rule and
                // carries the entered quantity as its earned value.
                dr["RULE_ID"] = 0;
                dr["RULE_TYPE"] = 1;

                dr["SL_NO"] = iRulecount + 1;


                // Parsing, formatting to whole seconds and parsing again drops any fractions of a
                // second. Adding the current time of day then gives a date at midnight the current
                // clock time; a date that already carries a time has both times added, which can
                // move it into the next day.
                dtPlanFinishDate = System.Convert.ToDateTime(System.Convert.ToDateTime(this.calenderCompletionDate.Text).ToString("yyyy/MM/dd HH:mm:ss"));
                dr["ACT_FINISH_DATE"] = dtPlanFinishDate.Add(System.DateTime.Now.TimeOfDay);
                dr["EARNED_VALUE"] = dManuallyEnteredVal;
                dr["PARENT_RULE_ID"] = this.iRuleId;
                // Remarks are set only when some text was entered; otherwise the column keeps the
                // schema's default.
                if(this.txtRemarks.Text.ToString() != "" && this.txtRemarks.Text.ToString().Length > 0)
                dr["REMARKS"] = this.txtRemarks.Text.ToString();


                dsScheema.Tables["INPUT_RULE_CREATE"].Rows.Add(dr);


                // Any result other than SUCCESS is thrown and shown by the catch below, and the
                // form stays open with its input intact.
                if (oWbs.ManageTask(Shared.NucleusEnumerators.Task.Operations.ADD, ref dsScheema, ref strErrMsg) !=
                     Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                {
                    throw new System.Exception(strErrMsg);
                }

                // The form closes only after a successful save. No DialogResult is set here,
                // unlike the Cancel button.
                this.Close();


            }
            catch (System.Exception oException)
            {
                System.Windows.Forms.MessageBox.Show(oException.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        private void gbPercentage_Enter(object sender, System.EventArgs e)
        {

        }

        private void nudNewQuantity_Leave(object sender, System.EventArgs e)
        {
            try
            {
                // Reads the typed text so that it is committed to Value when focus leaves the
                // spinner.
                string strValue = System.Convert.ToString(this.nudNewQuantity.Text);

                if (strValue == "")
                {
                    // Empty text is reset to zero, which OK then rejects as not a valid quantity.
                    this.nudNewQuantity.Value = System.Convert.ToDecimal(0);
                    return;
                }

                // Text that does not parse, or lies outside the spinner's range, makes the
                // conversion or the Value setter throw. The catch leaves the previous value in
                // place.
                if (this.nudNewQuantity.Value != System.Convert.ToDecimal(strValue))
                {
                    this.nudNewQuantity.Value = System.Convert.ToDecimal(strValue);
                }


            }
            catch
            {
            }
        }
    }
}
