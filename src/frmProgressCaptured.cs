/*
 * Lets the user pick one of three progress types from a drop-down list and, when a task ID is
 * given, saves that choice to the task. btnSave_Click maps the selected item's text to 0, 1 or 2
 * in iProgressType. If iTaskID is positive, it fills an input DataSet from the task schema and
 * passes it to cWorkBreakdownStructure.ManageTask. It then sets bFormReturnSuccess and closes. The
 * caller sets iTaskID before showing the form and reads the public fields after it closes.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Nucleus_GateWay;


namespace WorkBreakdown
{
    /// <summary>
    /// OBJECTIVE   : FORM USED FOR CAPTURING THE PROGRESS TYPE.
    /// DATE        : 15-FEB-2011.
    /// </summary>
    public partial class frmProgressCaptured : Form
    {
        /// <summary>
        /// Set only by the ref constructor. Used to build cWorkBreakdownStructure, to log errors
        /// and as the message box title.
        /// </summary>
        Shared.Tools oTools;
        /// <summary>
        /// BOOLEAN VARIABLE USED FOR PASSING DATA TO THE FORM CALLING THIS FORM
        /// </summary>
        public bool bFormReturnSuccess = false;

        /// <summary>
        /// INTEGER VARIABLE USED FOR PASSING DATA TO THE FORM CALLING THIS FORM
        /// </summary>
        public int iProgressType = 0;

        /// <summary>
        /// INTEGER VARIABLE USED FOR PASSING DATA TO THE FORM CALLING THIS FORM
        /// </summary>
        public int iTaskID = 0;



        /// <summary>
        /// Constructor
        /// </summary>
        public frmProgressCaptured()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="roTools"></param>
        public frmProgressCaptured(ref Shared.Tools roTools)
        {
            InitializeComponent();

            // Keeps the caller's Tools reference so the save and error paths share it.
            oTools = roTools;


        }




        /***************************************************************************************
        * OBJECTIVE     : TO CLOSE THIS FORM WITHOUT DOING ANYTHING
        * DATE          : 15-FEB-2011.
        * ARGUMENTS     :  
        * RETURN        : NIL.
        **************************************************************************************/
        private void btnClose_Click(object sender, EventArgs e)
        {

            // A failure while closing is logged, not shown to the user.
            try
            {
                Close();
            }
            catch (Exception exp)
            {
                try
                {
                    // The empty catch below swallows logging failures, so the handler itself never
                    // throws.
                    oTools.ErrorLog(exp.ToString(), exp.Message, "btnClose_Click", this.Name, "WorkBreakdown");
                }
                catch { }
            }
            finally
            {

            }

        }//end btnClose_Click

        /***************************************************************************************
        * OBJECTIVE     : TO SAVE CHANGES INTO THE DATABASE
        * DATE          : 15-FEB-2011.
        * ARGUMENTS     :  
        * RETURN        : NIL.
        **************************************************************************************/
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Created only when a task ID is present, so a form without a task never builds it.
            cWorkBreakdownStructure oWbs = null;
                        
            string sMessage = string.Empty;
            DataSet oDS = new DataSet();
            DataRow oDR = null;
            
            try
            {

                // Matched by substring of the item text: text containing "Date" gives 0,
                // "Percentage" gives 1 and "Quantity" gives 2. If none matches, iProgressType
                // keeps its earlier value.
                if (this.cmbProgressType.SelectedItem.ToString().Contains("Date"))
                    iProgressType = 0;
                else if (this.cmbProgressType.SelectedItem.ToString().Contains("Percentage"))
                    iProgressType = 1;
                else if (this.cmbProgressType.SelectedItem.ToString().Contains("Quantity"))
                    iProgressType = 2;

                // With iTaskID zero or negative nothing is written; the chosen type is only handed
                // back through iProgressType.
                if (this.iTaskID > 0)
                {
                    if (oWbs == null)
                        oWbs = new cWorkBreakdownStructure(ref oTools);


                    // Fills oDS with the empty input tables for the MANAGE operation. A return of
                    // -1 means failure, with the reason in sMessage.
                    if (oWbs.GetSchema_Task((Shared.NucleusEnumerators.Task.Operations)Shared.NucleusEnumerators.Task.Operations.MANAGE, ref oDS, ref sMessage) == -1)
                        throw new Exception(sMessage);

                    // The main row names the task. Both input rows carry PROCESS_ID 1.
                    oDR = oDS.Tables["INPUT_MAIN"].NewRow();
                    oDR["PROCESS_ID"] = 1;
                    oDR["TASK_ID"] = iTaskID;
                    oDS.Tables["INPUT_MAIN"].Rows.Add(oDR);

                    // Only PROGRESS_VALUE_TYPE is set on the details row; its other columns keep
                    // their defaults.
                    oDR = oDS.Tables["INPUT_TASK_DETAILS"].NewRow();
                    oDR["PROCESS_ID"] = 1;
                    oDR["PROGRESS_VALUE_TYPE"] = this.iProgressType;
                    oDS.Tables["INPUT_TASK_DETAILS"].Rows.Add(oDR);



                    // Any result other than SUCCESS is rethrown so the catch shows sMessage to the
                    // user.
                    if (oWbs.ManageTask((Shared.NucleusEnumerators.Task.Operations)Shared.NucleusEnumerators.Task.Operations.MANAGE, ref oDS, ref sMessage) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        throw new Exception(sMessage);

                    }

                    // The success flag is raised only after ManageTask succeeds.
                    bFormReturnSuccess = true;
                    Close();
                }
                else
                {
                    bFormReturnSuccess = true;
                    Close();
                }


            }
            catch (Exception exp)
            {

                // The form stays open after the message, so the user can try again or close.
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "btnClose_Click", this.Name, "WorkBreakdown");
                }
                catch { }
            }
            finally
            {

            }


        }//end btnSave_Click

        private void frmProgressCaptured_Load(object sender, EventArgs e)
        {
            try
            {
                // Preselects the first item so btnSave_Click has a SelectedItem to read.
                cmbProgressType.SelectedIndex = 0;
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "frmProgressCaptured_Load", this.Name, "WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                
            }
        }

    }
}
