/*
 * Links an action item to a task at a chosen progress-and-closure value. On Select, the item comes
 * from one of two paths. The new-item path uses the MOM tools add dialog, which writes the created
 * id back by reference. The existing-item path works in steps: a MOM search dialog raises
 * FireEvent, which ExtinguishFire turns into SMomRefNo; that MOM's items are queried; and a second
 * dialog picks one, which must belong to a closed MOM. Either way the id lands in
 * iAttachedActionItemId, is written into a task schema dataset and saved through ManageTask. Only
 * the three-argument constructor supplies oTools, which every handler relies on.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Nucleus;
using Nucleus_GateWay;
using MOM;
using Search;
using WBizLogics;

using WMsg;
namespace WorkBreakdown
{
    public partial class frmRelateActionItem : Form
    {
        #region "Event structure declarations"

        #region "Declarations"
        /// <summary>
        /// Shared tools received by reference from the caller and used for status messages, data
        /// access and error logging; null if the parameterless constructor is used.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Task id and revision of the task that receives the link; both go to the add dialog, and
        /// the id also fills INPUT_MAIN.
        /// </summary>
        private int iTaskId = 0;
        private int iTask_Rev = 0;
        /// <summary>
        /// Filled by ExtinguishFire while the MOM search dialog is open; still empty after that
        /// dialog means no MOM was chosen.
        /// </summary>
        private string sMomRefNo = string.Empty;

        /// <summary>
        /// Stays -1 until a branch of btnSelect_Click supplies an item id; its value becomes
        /// OBJECT_ID of the saved link row.
        /// </summary>
        private int iAttachedActionItemId = -1;
        #endregion Declarations

        #region "Properties"
        public string SMomRefNo
        {
            get { return sMomRefNo; }
            set { sMomRefNo = value; }
        } 
        #endregion Properties

        #endregion Event structure declarations

        public frmRelateActionItem()
        {
            InitializeComponent();
        }
        //Constructor
        public frmRelateActionItem(ref Shared.Tools roTools, int viTaskId, int viTask_Rev)
        {
            InitializeComponent();
            oTools = roTools; iTaskId = viTaskId; iTask_Rev = viTask_Rev;
        }

        /// <summary>
        /// Set from the progress combo's index when Select is pressed and stored in
        /// PROGRESS_AND_CLOSURE.
        /// </summary>
        private Shared.NucleusEnumerators.Task.ProgressClosureValues eProgressClosureValue = default(Shared.NucleusEnumerators.Task.ProgressClosureValues);

        private void frmRelateActionItem_Load(object sender, EventArgs e)
        {
            try
            {
                // Starts on the first progress entry and in new-item mode, so Select can be
                // pressed straight away.
                cboPrgTask.SelectedIndex = 0;
                rdbNew.Checked = true; rdbExisting.Checked = false;

                Localise();

                // Hands the module name, form name and form object to the shared manager; the
                // result is ignored and failures are swallowed with the rest of Load.
                Shared.CWEIManager mywei = null;
                object myobj = null; string myerror = string.Empty;
                mywei = new Shared.CWEIManager(ref oTools);
                myobj = this;
                if (mywei.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref myobj, ref myerror) == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {

                }
            }
            catch
            {
                //do nothing

            }
        }

        #region "Function: Localise()"
        private void Localise()
        {
            Shared.CGuiApi cgac = new Shared.CGuiApi();
            Form frm = null;
            string sMsg = string.Empty;

            try
            {
                frm = this;
                if (cgac.CustomiseUI(Assembly.GetExecutingAssembly().GetName().Name, ref frm, ref sMsg) == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {

                }
            }
            catch
            {
                //do nothing
            }
        } 
        #endregion Function: Localise()

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // A failure while closing is only logged, under module "WBS".
                Close();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WBS");
                }
                catch { }
            }
        }

        #region "Function: btnSelect_Click()"
        /// <summary>
        /// Resolves an action item id by the chosen mode, then saves the task-to-item link and
        /// closes the form. Any exception is shown and logged and leaves the form open for another
        /// try.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            int iReturn = -1;
            int iActionItemFound = -1;
            int iSelectedProgTaskIndex = -1;
            string sAddMsg = string.Empty;
            string[] sDM = null;
            string sMetaTime = string.Empty;
            System.Data.DataSet dsSearchResult = null;
            System.Data.DataSet dsAction = null;
            MOM.MOMTools myMOM = null;

            try
            {
                oTools.Msg(MsgManager.GetMessage("M_16803"));
                Cursor.Current = Cursors.WaitCursor;
                myMOM = new MOM.MOMTools(ref oTools);

                // A missing progress choice stops here with a prompt before any dialog opens.
                if (cboPrgTask.SelectedIndex == -1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2781"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                iSelectedProgTaskIndex = cboPrgTask.SelectedIndex;
                // Enum.TryParse on the index's numeric text yields the member with that underlying
                // value, e.g. index 2 gives value 2.
                Enum.TryParse(cboPrgTask.SelectedIndex.ToString(), out eProgressClosureValue);

                if (rdbNew.Checked)
                {
                    // The task id, revision and progress index go to the add dialog, which returns
                    // the created id by reference. Any Status other than 1 leaves without saving a
                    // link.
                    myMOM.ShowActionItemsDetailsAdd(-2, -1, "",
                    System.DateTime.Now.ToString(), 1, iTaskId, iTask_Rev, iSelectedProgTaskIndex, ref iAttachedActionItemId);
                    if (myMOM.Status != 1)
                    {
                        return;
                    }
                }
                else if (rdbExisting.Checked)
                {
                    // Cleared first so that the event handler alone can make it non-empty while
                    // the modal search runs.
                    SMomRefNo = string.Empty;
                    dsSearchResult = new DataSet();
                    frmSearchMOM sAM = new frmSearchMOM(ref oTools);
                    // Subscribed before ShowDialog because the event is raised while that dialog
                    // is modal.
                    sAM.FireEvent += new frmSearchMOM.FireEventHandler(this.ExtinguishFire);
                    sAM.ShowDialog(); sAM.Dispose();
                    if (SMomRefNo == string.Empty)
                    {
                        return;
                    }

                    dsAction = new DataSet();
                    sDM = new string[1];
                    // Fetches every item of the chosen MOM with a constant 0 ICHK column; the
                    // reference number goes through CompileSQL before being placed in the N''
                    // literal.
                    sDM[0] = "*,SELECT  0 AS ICHK, MOM_DETAILS.ITEM_DESCRIPTION, MOM_DETAILS.ACT_REQ  ,MOM_DETAILS.ACTION_TAKEN, MOM_MASTER.MOM_REF_NO  ,MOM_DETAILS.MOM_ID, MOM_DETAILS.COMP_DATE,MOM_DETAILS.ITEM_ID FROM MOM_DETAILS LEFT OUTER JOIN MOM_MASTER ON MOM_DETAILS.MOM_ID = MOM_MASTER.MOM_ID WHERE (MOM_MASTER.MOM_REF_NO =  N'" + oTools.CompileSQL(sMomRefNo) + "') ";
                    iReturn = oTools.GetData(oTools.Native, sDM, ref dsAction, ref sAddMsg);
                    if (iReturn == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        //Search for Action Items
                        if (dsAction == null || !(dsAction.Tables[0].Rows.Count > 0) || dsAction.Tables.Count == 0)
                        {   //Action Item missing
                            // An empty result surfaces as an exception handled by the catch below.
                            throw new Exception(oTools.GetMessage(MsgManager.GetMessage("M_16804"), Shared.NucleusActivityLog.A2002_27, blnShowMsg: true));
                        }
                        else
                        {
                            //Show form
                            frmMOMSearching sP = new frmMOMSearching(sMomRefNo, dsAction,
                                ref dsSearchResult, ref oTools);
                            sP.ShowDialog();

                            // A value of 1 means a row was picked into dsSearchResult; otherwise
                            // the method returns without linking.
                            if (sP.iSelectionSuccessful == 1)
                            {
                                // Only the first result row is checked: its MOM_STATUS must equal
                                // the Closed value or the link is refused.
                                if (((System.Convert.ToInt32(dsSearchResult.Tables[0].Rows[0]["MOM_STATUS"].ToString()) == (int)Shared.NucleusEnumerators.MOM.MOMStatus.Closed)) == false)
                                {
                                    throw new Exception(MsgManager.GetMessage("M_16805"));
                                }

                                oTools.GetDate(ref sMetaTime, ref sAddMsg);
                                //Find ActionItem's ID
                                iActionItemFound = System.Convert.ToInt32(dsSearchResult.Tables[0].Rows[0]["ITEM_ID"].ToString());
                                // The first result row's ITEM_ID becomes the item to link.
                                iAttachedActionItemId = iActionItemFound;
                            } 
                            else
                            {
                                return;
                            }
                        }
                    }
                    else
                    {
                        // The data layer's message is appended to the failure text.
                        throw new Exception(MsgManager.GetMessage("M_16806") + sAddMsg);
                    }
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2923"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                //Add new entries into Action-Item link table
                string sErr = string.Empty;
                DataSet dsIn_SP = new DataSet();

                cWorkBreakdownStructure cWBS = new cWorkBreakdownStructure(ref oTools);
                // Obtains the input tables for the task update operation; the link and main rows
                // below are added to them.
                if (cWBS.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.TaskAndTemplate_Update, ref dsIn_SP, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw new Exception(sErr);
                }

                // One create row marks a newly added link to an action-item object at the chosen
                // progress value.
                DataRow myRow = dsIn_SP.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].NewRow();
                myRow["PROCESS_ID"] = (int)Shared.NucleusEnumerators.Task.TaskLineProcessStatus.NewEntryAdded;
                myRow["LINK_TYPE"] = 1;
                myRow["OBJECT_ID"] = iAttachedActionItemId;
                myRow["OBJECT_TYPE"] = (int)Shared.NucleusEnumerators.Task.LinkedObjectTypes.ActionItems;
                myRow["PROGRESS_AND_CLOSURE"] = eProgressClosureValue;
                dsIn_SP.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].Rows.Add(myRow);
                // AcceptChanges keeps the rows, so the count check below still sees them.
                dsIn_SP.AcceptChanges();

                // The create table has just received a row, so this block is entered whenever the
                // steps above succeed.
                if ((dsIn_SP.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].Rows.Count > 0
                    || (dsIn_SP.Tables["INPUT_TASK_RELATED_ITEMS_REMOVE"].Rows.Count > 0))
                    || dsIn_SP.Tables["INPUT_TASK_RELATED_ITEMS_UPDATE"].Rows.Count > 0)
                {
                    // A single main row carrying the task id is added only when the schema
                    // returned none.
                    if (dsIn_SP.Tables["INPUT_MAIN"].Rows.Count == 0)
                    {
                        myRow = dsIn_SP.Tables["INPUT_MAIN"].NewRow();
                        myRow["PROCESS_ID"] = (int)Shared.NucleusEnumerators.Task.TaskLineProcessStatus.NewEntryAdded;
                        myRow["TASK_ID"] = iTaskId;
                        dsIn_SP.Tables["INPUT_MAIN"].Rows.Add(myRow);
                        dsIn_SP.AcceptChanges();
                    }

                    WBSFunctions cFun = new WBSFunctions(ref oTools);
                    // A failed save raises the returned error text, so the form stays open.
                    if (cWBS.ManageTask(Shared.NucleusEnumerators.Task.Operations.TaskAndTemplate_Update, ref dsIn_SP, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        throw new Exception(sErr);
                    }

                    //Associate Genealogy of Related Document
                    iReturn = cFun.AssignDocumentGenealogyintoTask(iTaskId, ref sAddMsg);
                    Close();
                    return;
                }
            }
            catch (Exception exp)
            {
                // Every failure is shown and logged under module "WBS", and a failure of the log
                // itself is ignored.
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "WBS");
                }
                catch { }
            }
            finally
            {
                // Clears the status text set at the start, including after the early returns.
                oTools.Msg("");
            }
        }
        #endregion Function: btnSelect_Click()


        #region "External Action item reference"
        //External action item reference procedure
        public void ExtinguishFire(object sender, frmSearchMOM.FireEventArgs e)
        {
            // Copies the search form's reference number into SMomRefNo; any exception leaves it
            // empty, which makes btnSelect_Click return without linking.
            try
            {
                int iReturn = -1; string sMetaTime = "";
                SMomRefNo = e.sVMomRefNo.ToString();
            }
            catch { }
        } 
        #endregion
    }
}
