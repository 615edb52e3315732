/*
 * Lets the user record an intermediate completion percentage and finish date for one task. The
 * constructor takes the task's stage DataSet and ID. On load, showDefault works out an allowed
 * percentage window (iMinValue to iMaxValue) from that DataSet and puts the lower bound in the
 * numeric box. EnableDisableLabel and the update button check the entered value against that
 * window, clamping it and showing a message when it falls outside. A valid value is sent as an
 * UPDATE_TASK request holding one main row and one rule row, and the form then closes.
 */
using System;
using System.Windows.Forms;
using Nucleus_GateWay;
using Shared;
using WMsg;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

namespace WorkBreakdown
{
    public partial class frmUpdateProgress : Form
    {
        Shared.Tools oTools;
        private int iTaskID = -1;
        private int iSlno = -1; 
        /// <summary>
        /// Lower bound of the allowed percentage. showDefault sets it, and both validation paths
        /// read it.
        /// </summary>
        private double iMinValue = 00.00;
        private double iMaxValue = 100;
        System.Data.DataRow[] oDrFilter = null;
        System.Data.DataSet oDsAllStage = new DataSet();
        private object objthis = null;
        public frmUpdateProgress()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The stage DataSet is kept as the caller's reference, so showDefault and btnUpdate_Click
        /// read the caller's data directly.
        /// </summary>
        public frmUpdateProgress(ref Shared.Tools rTools, ref System.Data.DataSet oDsStages, object obj, int iTaskId)
        {
            oTools = rTools;
            InitializeComponent();
            calenderCompletionDate.DateTime = DateTime.Now;
            objthis = obj;

            oDsAllStage = oDsStages;
            this.iTaskID = iTaskId;
        }

        private void frmUpdateProgress_Load(object sender, EventArgs e)
        {
            try
            {
                // showDefault runs before the manager initialisation. The empty catch swallows any
                // exception from either, so the form still opens.
                showDefault();
                Shared.CWEIManager manager = null;
                object obj = null;
                manager = new Shared.CWEIManager(ref oTools);
                obj = this;
                string strMsg = string.Empty;
                // The return value is not acted on; the empty block does nothing when it is 1.
                if (manager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref obj, ref strMsg) == 1) { }
            }
            catch { }
        }

        private void showDefault()
        {
            try
            {
                calenderCompletionDate.DateTime = DateTime.Now;
                if (oDsAllStage != null && oDsAllStage.Tables.Count > 0 && oDsAllStage.Tables[0].Rows.Count > 0)
                {
                    // The lower bound is the highest percentage among non-deleted rows that have
                    // an actual finish date, plus 0.01 unless it is 100. With no match, Compute
                    // returns DBNull, whose text does not parse, so TryParse sets 0 and the bound
                    // becomes 0.01. For example, finished stages at 20 and 45 give 45.01.
                    double.TryParse(oDsAllStage.Tables[0].Compute("MAX(COMPLETION_PERCENTAGE)", "ACT_FINISH_DATE IS NOT NULL AND COMPLETION_PERCENTAGE IS NOT NULL AND ROW_STATUS <> 'D'").ToString(), out this.iMinValue);
                    if (this.iMinValue != 100)
                        this.iMinValue += 0.01;
                    // The upper bound is the smallest percentage among non-deleted unfinished rows
                    // at or above the lower bound. The invariant culture keeps a dot as the
                    // decimal separator in the filter text. For example, unfinished stages at 30,
                    // 60 and 80 with a lower bound of 45.01 give 60. With no match, TryParse
                    // yields 0, which the next line replaces with 100.
                    double.TryParse(oDsAllStage.Tables[0].Compute("MIN(COMPLETION_PERCENTAGE)", "ACT_FINISH_DATE IS  NULL AND COMPLETION_PERCENTAGE IS NOT NULL AND ROW_STATUS <> 'D' AND COMPLETION_PERCENTAGE>=" + this.iMinValue.ToString(CultureInfo.InvariantCulture) + "").ToString(), out this.iMaxValue);
                    if (this.iMaxValue == 00)
                        this.iMaxValue = 100;
                    // Equal bounds leave no room for a new percentage. For example, a stage
                    // finished at 100 and no unfinished stage give 100 and 100, so the user is
                    // told and the form closes.
                    if (iMinValue == iMaxValue)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1990"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Close();
                        return;
                    }
                    // This keeps the entry strictly below the next unfinished stage, so 60 becomes
                    // 59.99 and the window is 45.01 to 59.99.
                    this.iMaxValue -= 0.01;
                    // When the window is inverted, the numeric box keeps its designer value.
                    if (iMinValue > iMaxValue) return;
                    nudProgress.Value = Convert.ToDecimal(this.iMinValue);
                    return;
                }
                // Without stage rows both fields keep their initial 0 and 100, so the window
                // becomes 0.01 to 99.99.
                if (this.iMaxValue != 00)
                    this.iMaxValue -= 0.01;
                if (this.iMinValue != 100)
                    this.iMinValue += 0.01;
                if (this.iMinValue > this.iMaxValue) return;
                // NumericUpDown throws if this lies outside the control's Minimum and Maximum; the
                // catch below shows that message.
                nudProgress.Value = Convert.ToDecimal(this.iMinValue);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            cWorkBreakdownStructure oWBS = null;
            DataSet oDs = new DataSet();
            DataRow oDr = null;
            string sMessage = string.Empty;
            try
            {
                if (this.calenderCompletionDate.Text.Length > 0)
                {
                    WBSFunctions wbFunctions = new WBSFunctions(ref oTools);
                    string SerDate = string.Empty;
                    string msg = string.Empty;
                    // The server's current time is fetched so the chosen completion date can be
                    // checked against it.
                    if (wbFunctions.GetDate(ref SerDate, ref msg) != 1)
                    {
                        MessageBox.Show(msg, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // Formatting to minutes drops the seconds before the comparison, so 10:15:42
                    // becomes "… 10:15 AM".
                    string fdate2 = Convert.ToDateTime(this.calenderCompletionDate.Text).ToString("dd-MMM-yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));

                    if (Convert.ToDateTime(fdate2, System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) > Convert.ToDateTime(SerDate))
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_116"),
                           this.oTools.ApplicationName, MessageBoxButtons.OK,
                           MessageBoxIcon.Information);
                        return;
                    }
                }

                // Both bounds are checked here, as EnableDisableLabel also does when the
                // pointer enters this button.
                if (nudProgress.Value > Convert.ToDecimal(this.iMaxValue))
                {
                    // The value is clamped to the upper bound and the method returns, so a second
                    // click is needed to save.
                    lblmsg.Text = MsgManager.GetCaptions("M_8538")+this.iMaxValue;
                    nudProgress.Value = Convert.ToDecimal(this.iMaxValue);
                    return;
                }
                else if (nudProgress.Value < Convert.ToDecimal(this.iMinValue) || nudProgress.Value == decimal.Zero)
                {
                    // The value is clamped to the lower bound and nothing is saved on this click.
                    this.lblmsg.Visible = true;
                    lblmsg.Text = MsgManager.GetCaptions("M_8539") + this.iMinValue;
                    nudProgress.Value = Convert.ToDecimal(this.iMinValue);
                    return;
                }
                else
                {
                    // The next serial is the highest SL_NO among non-deleted type-1 rules plus
                    // one. With none, TryParse leaves 0, so it becomes 1, and existing serials 1
                    // and 2 give 3. If the DataSet is null or has no tables, nothing is saved and
                    // the form stays open.
                    this.iSlno = 0;
                    if (this.oDsAllStage != null && this.oDsAllStage.Tables.Count > 0)
                    {
                        if (this.oDsAllStage.Tables[0].Rows.Count > 0)
                         int.TryParse(this.oDsAllStage.Tables[0].Compute("MAX(SL_NO)", " RULE_TYPE = 1 and ROW_STATUS <> 'D'").ToString(), out this.iSlno);
                        this.iSlno += 1;
                        if( oWBS==null)oWBS = new cWorkBreakdownStructure(ref oTools);
                        // This fills oDs with the empty input tables for the update. A result of
                        // -1 is turned into an exception that the catch below reports.
                        if ((int)oWBS.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.UPDATE_TASK, ref oDs, ref sMessage) == -1)
                            throw new Exception(sMessage);

                        // Both rows added here carry PROCESS_ID 1. The main row names the task
                        // being updated.
                        oDr = oDs.Tables["INPUT_MAIN"].NewRow();
                        oDr["PROCESS_ID"] = 1;
                        oDr["TASK_ID"] = (this.iTaskID);
                        oDs.Tables["INPUT_MAIN"].Rows.Add(oDr);

                        oDr = oDs.Tables["INPUT_RULE_CREATE"].NewRow();
                        oDr["PROCESS_ID"] = 1; oDr["RULE_ID"] = 0; oDr["RULE_TYPE"] = 1;
                        oDr["SL_NO"] = (this.iSlno);
                        oDr["RULE_DESCRIPTION"] ="Intermediate Percentage "+ this.iSlno;
                        if (Convert.ToString(this.calenderCompletionDate.Text).Length> 0)
                        {
                            // The date is stored as text in a sortable 24-hour format. It is left
                            // unset when the date box is empty.
                            oDr["ACT_FINISH_DATE"] = Convert.ToDateTime(this.calenderCompletionDate.Text).ToString("yyyy/MM/dd HH:mm:ss");
                        }
                        // The decimal is turned into a double by a text round trip in the current
                        // culture.
                        oDr["COMPLETION_PERCENTAGE"] = Double.Parse(nudProgress.Value.ToString()) + 0.00;
                        oDs.Tables["INPUT_RULE_CREATE"].Rows.Add(oDr);

                        // Any code other than SUCCESS becomes a message box, so the form closes
                        // only after a successful save.
                        if (oWBS.ManageTask(Shared.NucleusEnumerators.Task.Operations.UPDATE_TASK, ref oDs, ref sMessage) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                            throw new Exception(sMessage);
                        this.Close();
                    }                    
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message.ToString(), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
        }

        private void btnUpdate_MouseEnter(object sender, EventArgs e)
        {
            EnableDisableLabel();
        }
        private void nudProgress_Click(object sender, EventArgs e)
        {
            EnableDisableLabel();
        }
        /// <summary>
        /// This differs from the button check in one way: exactly 100 also counts as above the
        /// range and is clamped to iMaxValue. Because it runs on mouse enter, the value is already
        /// clamped before the button's Click fires. The label is hidden only when the value is in
        /// range.
        /// </summary>
        private void EnableDisableLabel()
        {
            try
            {
                if (nudProgress.Value > Convert.ToDecimal(this.iMaxValue) || nudProgress.Value == 100)
                {
                    this.lblmsg.Visible = true;
                    lblmsg.Text = MsgManager.GetCaptions("M_8538") + this.iMaxValue;
                    nudProgress.Value = Convert.ToDecimal(this.iMaxValue);

                }
                else if (nudProgress.Value < Convert.ToDecimal(this.iMinValue) || nudProgress.Value == decimal.Zero)
                {
                    this.lblmsg.Visible = true;
                    lblmsg.Text = MsgManager.GetCaptions("M_8539")+ this.iMinValue;
                    nudProgress.Value = Convert.ToDecimal(this.iMinValue);
                }
                else
                {
                    this.lblmsg.Visible = false;

                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message.ToString(), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
        }
        /// <summary>
        /// Closes without saving anything.
        /// </summary>
        private void btncancel_Click_1(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
