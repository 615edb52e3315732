/*
 * Handles the task form's correspondence reply, custom-property, mail-fetch and workflow actions.
 * The reply handlers check the selection with ValidateReply and read keys from the selected
 * correspondence grid row. They then pass those keys to the new-correspondence dialog or to
 * DocumentTools, and reload the grid with Display_Correspondence. Schedule-and-start first saves
 * an unscheduled task through ProcessOkApply, then approves it, or approves it and calls
 * StartWorkflowOnSend, depending on a cached or prompted choice. Both workflow paths check task
 * state, security and related-item workflows, call ValidateRelatedTask, and hand off to
 * AssignWorkflow through form fields such as iStartWF, iScheduleOnly, bBypassOnStartWf and
 * bAssignWf_FromApproveCancelled, which are reset around each run.
 */
namespace WorkBreakdown
{
    #region " Using directives "

    using System;
    using System.Data;
    using System.Windows.Forms;

    // for wrench editor
    using WrenchEditorControl;
    using EPCBL;

    using Shared;
    using Document;

    using wp = Workspace.Properties.Resources;
    using us = WMsg.MsgManager;
    using WSecurity;
    using Interfaces;
    using Transmittal;
    using Envelop;
    using WBizLogics;


    #endregion

    /// <summary>
    /// The class for Task Details form.
    /// </summary>
    public partial class frmTaskDetails : Form
    {
        #region "NewStandardClickEvents"
        /// <summary>
        /// Opens the new-correspondence dialog as a reply to the single correspondence selected in
        /// the grid. The genealogy key passed to the dialog can be redirected to a stored reply
        /// target. The grid is reloaded afterwards even when validation fails.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            #region "Variable Declarations"
            // Single-element array holding the query text passed to oTools.GetData.
            String[] sFieldNamesArray = new String[1];
            DataSet oDsTarget = new DataSet();
            String sErr = String.Empty;
            Int32 iCount = 0;
            Int32 iGenoKey = 0;
            Int32 oDocID = 0;
            // These stay -1 when the row's GROUP_CORR_ID or CORR_ID cell is empty, and are passed
            // to the dialog as they are.
            Int32 iGroupCorrespondenceID = -1;
            Int32 iCorrespondenceID = -1;
            #endregion
            try
            {
                // DefaultView is the top-level grid view whose selected rows are read once
                // ValidateReply passes.
                DevExpress.XtraGrid.Views.Grid.GridView oGridView = gdcCorrespondence.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                // Rejects a multi-row selection in xtlCorrespondance before ValidateReply checks
                // the grid's own selection count.
                if (xtlCorrespondance.Selection.Count > 1)
                {
                    MessageBox.Show("Please select only one correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (ValidateReply())
                {
                    // ValidateReply has confirmed a focused value, so index 0 of the selected rows
                    // is read; only the first selected row is used.
                    DataRow oDataRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                    // TryParse leaves iGenoKey at 0 when GENO_KEY is empty or not numeric.
                    Int32.TryParse(oDataRow["GENO_KEY"].ToString(), out iGenoKey);
                    // Looks up the reply target stored in DP_LEVEL_DOC for this document's
                    // genealogy key.
                    sFieldNamesArray[0] = "*,SELECT CORRES_REPLY_GENO FROM DP_LEVEL_DOC where GENO_KEY= " + iGenoKey;
                    iCount = oTools.GetData(oTools.Native, sFieldNamesArray, ref oDsTarget, ref sErr);
                    // Success needs GetData to return 1 and a first table with at least one row;
                    // otherwise the row's own key is used unchanged.
                    if (iCount == 1 && oDsTarget != null && oDsTarget.Tables.Count > 0 && oDsTarget.Tables[0].Rows.Count > 0)
                    {
                        // Only a positive CORRES_REPLY_GENO replaces the key. With GENO_KEY 120
                        // and CORRES_REPLY_GENO 455 the dialog gets 455, while a 0, null or
                        // unparsable value keeps 120.
                        Int32.TryParse(oDsTarget.Tables[0].Rows[0]["CORRES_REPLY_GENO"].ToString(), out oDocID);
                        if (oDocID > 0)
                            iGenoKey = oDocID;
                    }

                    Int32 iMailDirection = -1;
                    // An unparsable MAIL_DIRECTION yields 0 from TryParse, not the -1 initialiser.
                    Int32.TryParse(oDataRow["MAIL_DIRECTION"].ToString(), out iMailDirection);
                    if (oDataRow["GROUP_CORR_ID"].ToString().Length > 0)
                        iGroupCorrespondenceID = Convert.ToInt32(oDataRow["GROUP_CORR_ID"].ToString());
                    if (oDataRow["CORR_ID"].ToString().Length > 0)
                        iCorrespondenceID = Convert.ToInt32(oDataRow["CORR_ID"].ToString());
                    // Convert.ToInt32 throws on an empty or non-numeric IDOC_ID, and the catch
                    // then shows that message instead of opening the dialog.
                    ShowAddNewCorrenspondence(iGroupCorrespondenceID, iCorrespondenceID, oDataRow["GROUP_CAPTION"].ToString(),
                        true, iMailDirection, iGenoKey, Convert.ToInt32(oDataRow["IDOC_ID"].ToString()), oDataRow["DOC_NO"].ToString());
                }
                // Outside the validation block, so the grid is reloaded on every pass that gets
                // this far, whether or not a dialog was shown.
                Display_Correspondence();
            }
            catch (Exception o)
            {
                // Any failure, including a conversion error on the row cells, is shown to the user
                // but not logged.
                MessageBox.Show(o.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Attaches an existing document as a reply to the selected correspondence through
        /// DocumentTools, then reloads the grid and expands every group.
        /// </summary>
        private void exisitingFromWrenchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            #region "Variable Declarations"
            Int32 iRetVal = -1;
            String sErr = "";
            DataSet oDsChild = new DataSet();
            DataSet dsProperties = new DataSet();
            oTools.Msg("Initilise...");
            Cursor.Current = Cursors.WaitCursor;
            string[] sFieldNamesArray = new string[4];
            String[] sFieldNameArray = new String[1];
            String[] sFieldNamesArray1 = new String[1];
            #endregion

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView oGridView = gdcCorrespondence.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (xtlCorrespondance.Selection.Count > 1)
                {
                    MessageBox.Show("Please select only one correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (ValidateReply())
                {
                    DataRow oDataRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                    Document.DocumentTools objDocTools = new Document.DocumentTools(ref oTools);

                    DataSet oDsGroup = null;
                    
                    // Passes the selected row's IDOC_ID as text and a null group DataSet. A return
                    // of 1 means success; any other value ends the handler without reloading.
                    iRetVal = objDocTools.AddExisitingCorrespondenceReply(oDataRow["IDOC_ID"].ToString(), ref sErr, oDsGroup);

                    if (iRetVal != 1)
                    {
                        // A failure with an empty error text returns without a message.
                        if (sErr != string.Empty)
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    Display_Correspondence();

                    gvCorrespondence.ExpandAllGroups();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

        }

        /// <summary>
        /// Returns true only when replying is allowed in this form state and exactly one
        /// correspondence is focused and selected. The checks run in order: old revision, edit
        /// permission, at least one grid row, a focused value in both the main view and the focused
        /// view, and no more than one selected row in the focused view. Each failure shows its own
        /// message.
        /// </summary>
        private bool ValidateReply()
        {
            bool success = true;
            if (bIsCalledForOldRevision)
            {
                MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            else if (Det_Edit_Perm == Details_Edit_Permission.No_Permission)
            {
                // Under No_Permission the message names the first missing right, WBS edit before
                // task edit. If both flags are true, no message is shown but false is still
                // returned.
                if (!b_CanEditWbs)
                    MessageBox.Show(sDenyWbsEditMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                else if (!b_CanEditTask)
                    MessageBox.Show(sDenyTaskGenoMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else
            {
                if (!(gvCorrespondence.RowCount > 0))
                {
                    MessageBox.Show("Correspondence does not exist for this task", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    success = false;
                }
                else
                {
                    // FocusedView can be a detail view rather than gvCorrespondence, so the
                    // focused values of both views are tested below.
                    DevExpress.XtraGrid.Views.Grid.GridView oGridView1 = gdcCorrespondence.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    Int32 count = oGridView1.SelectedRowsCount;

                    if (gvCorrespondence.FocusedValue == null || oGridView1.FocusedValue == null)
                    {
                        MessageBox.Show("Please select at least one correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        success = false;
                    }
                    else
                    {
                        // More than one selected row in the focused view fails even though a row
                        // is focused.
                        if (oGridView1.FocusedValue != null && oGridView1.SelectedRowsCount > 1)
                        {
                            MessageBox.Show("Please select only one correspondence.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            success = false;
                        }
                    }

                }

                return success;
            }
        }

        #endregion 
        

        #region "Standardized ClickEvents"

        /// <summary>
        /// Shows the custom property values of the revision picked in xtlOldTasks.
        /// Custom.ShowCustomCharValues is called with OpenShowDialogue false so that it only fills
        /// oDsOutput, which then becomes the data source of a separate frmCUstomCharValues dialog.
        /// </summary>
        private void riicCustomProperties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            #region "Variable Declarations"
            Int32 iTask_GENO_KEY = 0;
            Int32 iRetVal = 0;
            DataSet oDsOutput = new DataSet();
            string sErr = String.Empty;
            int iTmpRevNo = 0;
            DataSet oDsToBeLoaded = null;// Task ID, Task Revision No, Revision No to be loaded
            Int32 iTaskCount = -1;
            DataRow[] DataRow = null;

            #endregion

            try
            {
                // Creates the form-level oDsCharacters set if it has not been created yet.
                if (oDsCharacters == null)
                    oDsCharacters = new DataSet();
                // Nothing happens without a selection; only the first selected row is read.
                if (xtlOldTasks.Selection.Count == 0)
                    return;
                 // Convert.ToInt32 throws on an empty GENO_KEY, which ends in the catch and is
                 // only logged. An unparsable TASK_REVNO leaves the revision at 0.
                 iTask_GENO_KEY = Convert.ToInt32(xtlOldTasks.Selection[0]["GENO_KEY"].ToString());
                 Int32.TryParse(xtlOldTasks.Selection[0]["TASK_REVNO"].ToString(), out iTmpRevNo );
                 CustomProperties.Custom oEditCustom = new CustomProperties.Custom(ref oTools);
                 oEditCustom.OpenShowDialogue = false;                
                 // Loads values for the selected row's genealogy key and revision against this
                 // form's iTask_ID with object type 1; the result code decides which notice is
                 // shown.
                 iRetVal = oEditCustom.ShowCustomCharValues(iTask_GENO_KEY, iTask_ID, 1, iTmpRevNo,
                            ref oDsOutput, 0, 0, false, ref sErr,false,false);
                // Negative and zero results only inform the user; the dialog below still opens
                // with whatever oDsOutput holds.
                if (iRetVal < 0)
                    MessageBox.Show("Error in retrieving custom properties values.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                if (iRetVal == 0)
                    MessageBox.Show("Custom Properties are not assigned.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);


                CustomProperties.frmCUstomCharValues oCustomProp = new CustomProperties.frmCUstomCharValues(ref oTools);

                // The dialog's revision comes from the form-level iRevNo, and only when that is
                // zero or more; otherwise the dialog keeps its own default.
                if (iRevNo >= 0)
                    oCustomProp.RevisionNumber = iRevNo;
                oCustomProp.ObjectId = iTask_ID;
                oCustomProp.ObjectType = 1;
                oCustomProp.IsUpdatable = 1;
                oCustomProp.Datasourse = oDsOutput;
                oCustomProp.IsFromDocDetails = 1;
                oCustomProp.StartPosition = FormStartPosition.CenterScreen;
                oCustomProp.ShowDialog();
            }
            catch (Exception ex)
            {
                try
                {
                    // Errors are logged without a message box, and a failure while logging is
                    // swallowed so the click never raises.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "riicCustomProperties_ButtonClick", this.Name, "WorkBreakDown");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Opens the fetch-mail dialog for the order linked to this task's WBS, after checking
        /// write access on the order's mail genealogy node, and reloads correspondence when the
        /// dialog closes.
        /// </summary>
        private void btnFetchMail_Click(object sender, EventArgs e)
        {
            #region "Variable Declarations"
            Int32 _iRetVal = -1;
            String _structFields = String.Empty;
            DataSet _dsData = new DataSet();
            DataSet _dsData2 = new DataSet();
            string[] sStructFlds = new String[1];
            int iGenoKey = 0;
            #endregion

            try
            {
                // ISNULL maps a missing order to -2 and a missing mail node to 0, and the left
                // joins keep the WBS row even without an order or genealogy entry. Example: a WBS
                // with no order returns ORDER_ID -2 and MAIL_GENO_KEY 0, which skips the security
                // check.
                sStructFlds[0] = "*,SELECT ISNULL(WBS_HEADER.ORDER_ID,-2) AS ORDER_ID, " +
                                "ISNULL(MAIL_GENO_KEY,0) AS MAIL_GENO_KEY, " +
                                " ORDER_MASTER.ORDER_NO, " +
                                "GENEALOGY.GENEALOGY_STRING  " +
                                 "FROM WBS_HEADER LEFT OUTER JOIN ORDER_MASTER ON " +
                                 "WBS_HEADER.ORDER_ID = ORDER_MASTER.ORDER_ID  " +
                                 " LEFT OUTER JOIN GENEALOGY ON " +
                                 "GENEALOGY.GENO_KEY = ORDER_MASTER.MAIL_GENO_KEY  " +
                                 "WHERE WBS_ID =" + iWBS_ID;
                _iRetVal = oTools.GetData(oTools.Native, sStructFlds, ref _dsData, ref _structFields);

                // On failure GetData writes its error text into _structFields, which becomes the
                // exception message shown by the catch.
                if (_iRetVal != 1)
                    throw new Exception(_structFields);
                Int32.TryParse(_dsData.Tables[0].Rows[0]["MAIL_GENO_KEY"].ToString(), out iGenoKey);
                // A zero mail key means there is no mail node, so no genealogy security check is
                // made.
                if (iGenoKey != 0)
                {
                    string _sErrorMessage = string.Empty;
                    bool _iSucccessfull = false;
                    CSecurity objSec = new CSecurity(ref oTools);
                    // The logged-in user needs write access on the document genealogy node; false
                    // stops the handler with the returned message.
                    _iSucccessfull = objSec.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, iGenoKey,
                                                             oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Write,
                                                             ref _sErrorMessage);
                    if (!_iSucccessfull)
                    {
                        MessageBox.Show(_sErrorMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }

                if (_dsData != null && _dsData.Tables.Count > 0 && _dsData.Tables[0].Rows.Count > 0)
                {
                    // MapFields fills the second DataSet, which the dialog receives as its field
                    // mapping through oDsMapField before ShowDialog.
                    MapFields(ref _dsData2);

                    // Order id and mail key are re-read from the query row, and iTask_ID is passed
                    // with FetchMailFrom.TASK as the source.
                    Document.frmFetchMail frm = new Document.frmFetchMail(ref oTools, Convert.ToInt32(_dsData.Tables[0].Rows[0]["ORDER_ID"].ToString()), Convert.ToInt32(_dsData.Tables[0].Rows[0]["MAIL_GENO_KEY"].ToString()), iTask_ID, WBizLogics.CEnum.FetchMailFrom.TASK);
                    frm.oDsMapField = _dsData2;

                    frm.ShowDialog();

                    // Runs after the modal dialog closes, whatever its result.
                    Display_Correspondence();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
     
        /// <summary>
        /// Schedules an unscheduled task, or starts the workflow of a scheduled one, from the
        /// navigation bar. Status 0 saves the task, then either approves it alone or approves it
        /// and starts the workflow, depending on a cached or prompted choice. Status 1 checks for
        /// existing workflows and execute rights, calls AssignWorkflow, and marks the task WIP
        /// unless the assignment was cancelled or bypassed. A task that ends at status 2 has its
        /// current-stage user state refreshed. The finally block clears the form flags set during
        /// the run.
        /// </summary>
        private void nbiSchedulenstartWF_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {               
                #region "Declaration Section"
                Nucleus_GateWay.cSecurity oNLSec1 = new Nucleus_GateWay.cSecurity(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus ObjectRetVal = Shared.NucleusEnumerators.ReturnCode_Nucleus.Not_In_UsersDomain;
                string sErrorMessage = String.Empty;
                Shared.NucleusEnumerators.SecurityAccess enmSecurityControl = Shared.NucleusEnumerators.SecurityAccess.FullControl;

                #endregion


                #region "Validations"
                // The task must be saved: a zero id, a missing row or Add mode stops the action.
                if (iTask_ID == 0 || oDrTaskRow == null || eOperationMode == OperationMode.Add)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17257"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (bIsCalledForOldRevision)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Only status 0 (unscheduled) and 1 (scheduled) go on, following the status codes
                // noted below.
                if (iTaskStatus != 1 && iTaskStatus != 0)
                {
                    MessageBox.Show("This operation can be carried out only on tasks in ‘Unscheduled’ or ‘Scheduled’ status.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // iStartWF is set here and tested again before any work is done; ValidateStartWF
                // runs between the two only for a WEI task sequence.
                iStartWF = 1;
                
                if (IsFromWEITaskSequence)
                    ValidateStartWF();

                 // The task is checked as a single (id, type 1) pair for the Start transition; a
                 // result of 0 stops with the same message key that ValidateRelatedTask stores.
                 if (ValidateRelatedTask(new int[1, 2] { { iTask_ID, 1 } }, Shared.NucleusEnumerators.Task.Start_Complete.Start, ref sErrorMessage) == 0)
                {                    
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17005"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                #endregion                

                if (iStartWF == 1)
                {
                    #region "Task Status - Unscheduled / Schedule "

                    if (iTaskStatus == 0)//0 -UnScheduled 1-Scheduled,2-WIP,3-Completed,4-Cancelled
                    {
                        // Both flags are cleared before ProcessOkApply, so iUpdateSucceeded is 1
                        // afterwards only if this apply set it. The save must succeed before any
                        // scheduling happens.
                        iScheduleOnly = 0;
                        iUpdateSucceeded = 0;
                        ProcessOkApply(OperationRequested.Apply);
                        if (iUpdateSucceeded == 1)
                        {
                            #region "Applying Workflow/Scheduling"

                            #region "Start Submit Step"
                            
                            // Summary tasks skip the prompt and are only ever scheduled.
                            if (iSummaryTask == 1)
                                ScheduleAndStartCombined_CachedOperation = Convert.ToInt32(WConstants.ScheduleAndStartCombined_CachedOperation.OnlySchedulingRequired);
                            else
                            {
                                if(oWBSPublicTools == null)
                                    oWBSPublicTools = new Utilities.WBSPublicTools(ref oTools);

                                // Reads the persisted choice into the form field; 0 means nothing
                                // was stored, which brings up the prompt.
                                oWBSPublicTools.GetCachedOperationForTaskScheduleStartCombined(ref ScheduleAndStartCombined_CachedOperation);
                                if (ScheduleAndStartCombined_CachedOperation == 0)
                                {
                                    Int32 iDontShow = -1;
                                    Utilities.frmMessageBox oSuccessMessage = new Utilities.frmMessageBox(ref oTools, 0, "Do you want to assign resources now?", ref iDontShow);
                                    oSuccessMessage.sFrom = "ScheduleAndStart";
                                    oSuccessMessage.bIsFromNucleus = true;
                                    oSuccessMessage.ShowDialog();
                                    // Result 1 selects schedule and start, and 2 selects schedule
                                    // only. Any other result leaves the field at 0, so neither
                                    // branch below runs.
                                    if (oSuccessMessage.iMessageBoxResult == 1)
                                        ScheduleAndStartCombined_CachedOperation = Convert.ToInt32(WConstants.ScheduleAndStartCombined_CachedOperation.ScheduleAndStartRequired);
                                    else if (oSuccessMessage.iMessageBoxResult == 2)
                                        ScheduleAndStartCombined_CachedOperation = Convert.ToInt32(WConstants.ScheduleAndStartCombined_CachedOperation.OnlySchedulingRequired);

                                    // The choice is persisted only when the don't-show box was
                                    // ticked and a valid option was picked, so closing the prompt
                                    // is never cached.
                                    if (oSuccessMessage.iDontShow == 1 && (ScheduleAndStartCombined_CachedOperation == (Int32)WConstants.ScheduleAndStartCombined_CachedOperation.ScheduleAndStartRequired || ScheduleAndStartCombined_CachedOperation == (Int32)WConstants.ScheduleAndStartCombined_CachedOperation.OnlySchedulingRequired))
                                    {
                                        oWBSPublicTools.SetCachedOperationForTaskScheduleStartCombined(ScheduleAndStartCombined_CachedOperation);
                                    }

                                }
                            }
                         
                            if (ScheduleAndStartCombined_CachedOperation == (Int32)WConstants.ScheduleAndStartCombined_CachedOperation.OnlySchedulingRequired)
                            {
                              
                                // Schedule only: ApproveTasks(false) runs and no workflow is
                                // started.
                                ApproveTasks(false);
                            }
                            else if (ScheduleAndStartCombined_CachedOperation == (Int32)WConstants.ScheduleAndStartCombined_CachedOperation.ScheduleAndStartRequired)
                            {
                                // iScheduleOnly is set to 1 before ApproveTasks(true).
                                // StartWorkflowOnSend then runs its own validations and may move
                                // iTaskStatus to 2, which the status 2 check below picks up.
                                iScheduleOnly = 1;
                                ApproveTasks(true);

                                StartWorkflowOnSend();
                            }
                            #endregion

                            #endregion
                        }
                        // Reset whether or not the save succeeded, so a later apply starts from 0.
                        iUpdateSucceeded = 0;

                    }
                    else if (iTaskStatus == 1)//0 -UnScheduled 1-Scheduled,2-WIP,3-Completed,4-Cancelled
                    {
                        #region "Start WF"

                        #region "Validations"

                        #region "Old Validate Code"
                        
                        // AssociatedDocumentsHasWF is false at the check below, so that check runs
                        // for every task with a positive id.
                        Boolean AssociatedDocumentsHasWF = false;
                        int iDocTaskWithWF = -1;
                        
                        if (!AssociatedDocumentsHasWF && (iTask_ID > 0))
                        {
                            if (oWBSFunctions == null)
                                oWBSFunctions = new WBSFunctions(ref oTools);

                            
                            // A task whose HasWorkflow result is 1 already has a workflow and is
                            // not started again.
                            if (oWBSFunctions.HasWorkflow(iTask_ID, true) == 1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_17253"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }


                        WBSFunctions objWBSFunctions = new WBSFunctions(ref oTools);

                        // Only tasks with attached documents are checked for a related task that
                        // already has a workflow.
                        if (objWBSFunctions.Task_Has_Objects(ITask_ID, Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT) == 1)
                        {
                            Utilities.WBSPublicTools objWBSPublicTools = new Utilities.WBSPublicTools(ref oTools);
                            iDocTaskWithWF = objWBSPublicTools.DocumentRelatedTaskHaveWF(Shared.NucleusEnumerators.Nucleus_Objects.WBS_TASK, ITask_ID, ref AssociatedDocumentsHasWF, ref sErrorMessage);
                            // DocumentRelatedTaskHaveWF returns a task id. Blocking needs an id
                            // above 1, the flag set, and an id different from ITask_ID, so a
                            // workflow on this task itself does not block.
                            if ((iDocTaskWithWF > 1) & AssociatedDocumentsHasWF && iDocTaskWithWF != ITask_ID)
                            {
                                MessageBox.Show("\u00A0Unable to perform the operation. Some of the related items of the task are already in a workflow.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }

                        #endregion


                        // The three flags are reset before AssignWorkflow, so the bypass and
                        // cancel checks after it reflect only this call; bAssignFromApprove stays
                        // true until the finally block.
                        bAssignWf_FromApproveCancelled = false;

                        bBypassOnStartWf = false;

                        bAssignFromApprove = true;


                        //*************Security Check on Login User***************
                        ObjectRetVal = oNLSec1.CheckSecurity(Convert.ToInt32(iTask_ID), Shared.NucleusEnumerators.Nucleus_Objects.WBS_TASK,
                                                        Shared.NucleusEnumerators.Task.Security.Execute, oTools.LoginName,
                                                        ref enmSecurityControl, ref sErrorMessage);
                        // NoPermission blocks only when an error text came back; NoPermission with
                        // an empty message lets the flow continue.
                        if (ObjectRetVal == Shared.NucleusEnumerators.ReturnCode_Nucleus.NoPermission)
                        {
                            if (sErrorMessage.Length > 0)
                            {
                                MessageBox.Show(sErrorMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }

                        #endregion

                        // After AssignWorkflow, bypass takes precedence; otherwise an assignment
                        // that was not cancelled marks the task WIP locally.
                        AssignWorkflow();
                        if (bBypassOnStartWf)
                        {
                            #region "Simple Bypass"

                            if (oWBSTools == null)
                                oWBSTools = new WBSTools(ref oTools);

                            // Moves this single task straight to WorkInProgress through
                            // BypassTasks instead of running a workflow.
                            oWBSTools.BypassTasks(new string[] { ITask_ID.ToString() }, false, (Int32)Shared.NucleusEnumerators.Task.TaskStatus.WorkInProgress);

                            #endregion
                        }
                        else if (!bAssignWf_FromApproveCancelled)
                        {
                            #region "Re-Assigning"

                            // Status 2 is written to the data row, the field and both UI
                            // customization cells (display text "WIP" and key 2), so all of them
                            // agree before LoadDetails reloads.
                            oDrTaskRow["STATUS"] = 2;

                            iTaskStatus = 2;
                            SetValue("STATUS", UICustomizationDSColumns.VALUE.ToString(), "WIP", ref sUICErr);
                            SetValue("STATUS", UICustomizationDSColumns.KEY_FIELD.ToString(), iTaskStatus, ref sUICErr);
                            MessageBox.Show("Task sent successfully", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            #endregion
                        }
                      
                        // Reloads the task after any outcome of the status 1 path, including
                        // bypass and cancel.
                        if (iTask_ID > 0)
                        {
                            LoadDetails();                           
                        }
                        #endregion
                    }
                    // A separate if, not an else, so it also runs when the status 0 path moved the
                    // task to 2 through StartWorkflowOnSend. It refreshes whether the current user
                    // is active in the workflow stage for "TSK".
                    if (iTaskStatus == 2)
                    {
                        if (ocWorkFlow == null)
                            ocWorkFlow = new Workflow.cWorkFlow(ref oTools);

                        ocWorkFlow.CurrUsrInActStage(iTask_ID, "TSK", ref b_Active_CurrentStageUser, ref sDenyCurrentStageMsg);
                       
                    }

                    #endregion
                }



            }
            catch (Exception objEx)
            {
                // iScheduleOnly is cleared here as well as in the finally block. The user sees a
                // generic scheduling error while the details go to the error log.
                iScheduleOnly = 0;
                MessageBox.Show("Error while scheduling the task.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(objEx.ToString(), objEx.Message, "", this.Name, "WorkBreakDown");
                }
                catch 
                {
                }
            }
            finally
            {                
                // Always clears the run's flags, including bAssignFromApprove, so they do not
                // carry over into the next action.
                iScheduleOnly = 0;
                bAssignWf_FromApproveCancelled = false;
                bBypassOnStartWf = false;

                bAssignFromApprove = false;
            }
        }

        /// <summary>
        /// Starts the workflow directly. bIsStartWF is true only while StartWorkflowOnSend runs and
        /// is cleared in finally; any exception is swallowed.
        /// </summary>
        private void nbistartWF_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                bIsStartWF = true;
                StartWorkflowOnSend();   

            }
            catch
            {
            }
            finally         
            {
                bIsStartWF = false;
            }
        }

        /// <summary>
        /// Starts the workflow of a saved leaf task and marks it WIP; it is called from the start
        /// link and from the schedule-and-start path after approval. It rejects summary tasks,
        /// tasks not in status 1 unless AllowStartWFWithoutScheduling returns 1, missing execute
        /// rights, an existing workflow on the task or its documents, and failed related-task
        /// checks. Only then does it call AssignWorkflow and reload the details and rule sets.
        /// </summary>
        private void StartWorkflowOnSend()
        {
            try
            {

                #region "Declaration Section"
                Nucleus_GateWay.cSecurity oNLSec1 = new Nucleus_GateWay.cSecurity(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus ObjectRetVal = Shared.NucleusEnumerators.ReturnCode_Nucleus.Not_In_UsersDomain;
                Utilities.WBSPublicTools objWBSPublicTools = new Utilities.WBSPublicTools(ref oTools);

                DataSet objDS = new DataSet();
                string sErrorMessage = String.Empty;
                Shared.NucleusEnumerators.SecurityAccess enmSecurityControl = Shared.NucleusEnumerators.SecurityAccess.FullControl;

                #endregion
            
                #region "Validations"
                // Repeats the saved-task checks of the schedule-and-start handler, because this
                // method is also called on its own.
                if (iTask_ID == 0 || oDrTaskRow == null || eOperationMode == OperationMode.Add)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17257"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (bIsCalledForOldRevision)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Tasks with iSummaryTask 1 are rejected; only leaf tasks continue.
                if (iSummaryTask == 1)
                {
                    MessageBox.Show("This operation is valid only for leaf level task", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                {
                    if (iTaskStatus != 1)
                    {
                        int iAllowStartWFWithoutScheduling = -1;
                        // A status other than 1 passes only if this setting returns 1.
                        iAllowStartWFWithoutScheduling = objWBSPublicTools.AllowStartWFWithoutScheduling();
                        if (iAllowStartWFWithoutScheduling != 1)
                        {
                            MessageBox.Show("This operation is valid only for scheduled task.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    //*************Security Check on Login User***************
                    ObjectRetVal = oNLSec1.CheckSecurity(Convert.ToInt32(iTask_ID), Shared.NucleusEnumerators.Nucleus_Objects.WBS_TASK,
                                                        Shared.NucleusEnumerators.Task.Security.Execute, oTools.LoginName,
                                                        ref enmSecurityControl, ref sErrorMessage);
                    if (ObjectRetVal == Shared.NucleusEnumerators.ReturnCode_Nucleus.NoPermission)
                    {
                        if (sErrorMessage.Length > 0)
                        {
                            MessageBox.Show(sErrorMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }

                    //Old Validate Code
                    Int32 iHasWF = 0;
                    // A HasWorkflow result of 1 blocks. The message differs for a scheduled task
                    // (M_17253) and for any other status (two keys joined by a space).
                    iHasWF = oWBSFunctions.HasWorkflow(iTask_ID, true);
                    if (iHasWF == 1 && iTaskStatus == 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_17253"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    else if (iHasWF == 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_8046") + " " + WMsg.MsgManager.GetMessage("M_7077"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                
                    Boolean IsAssociatedDocsHasWF = false;
                    Int32 iDocTaskWithWF = -1;
                    WBSFunctions objWBSFunctions = new WBSFunctions(ref oTools);

                    if (objWBSFunctions.Task_Has_Objects(ITask_ID, Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT) == 1)
                    {
                        Utilities.WBSPublicTools objPublicTools = new Utilities.WBSPublicTools(ref oTools);
                        // Documents that carry their own workflow block the start before the
                        // related-task check runs.
                        if (objWBSFunctions.Documents_Has_WF(ITask_ID) == 1)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_17254"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }

                        iDocTaskWithWF = objPublicTools.DocumentRelatedTaskHaveWF(Shared.NucleusEnumerators.Nucleus_Objects.WBS_TASK, ITask_ID, ref IsAssociatedDocsHasWF, ref sErrorMessage);
                        // Same rule as the schedule path: an id above 1, the flag set, and an id
                        // other than ITask_ID.
                        if ((iDocTaskWithWF > 1) & IsAssociatedDocsHasWF && iDocTaskWithWF != ITask_ID)
                        {
                            MessageBox.Show("Unable to start workflow. The document attached to the task is attached to another task with a workflow.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }

                    if (IsFromWEITaskSequence)
                        ValidateStartWF();



                    if (ValidateRelatedTask(new int[1,2]{{iTask_ID,1}}, Shared.NucleusEnumerators.Task.Start_Complete.Start, ref sErrorMessage) == 0)
                    {                        
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_17005"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                #endregion                

                // iStartWF is a form field. The schedule-and-start handler sets it to 1 before
                // calling here; otherwise its current value decides whether anything happens.
                if (iStartWF == 1)
                {
                    #region "Start WF"


                    // Reset so that the checks after AssignWorkflow reflect only this call.
                    bAssignWf_FromApproveCancelled = false;
                    bBypassOnStartWf = false;


                    AssignWorkflow();

                    // A cancelled assignment skips both the bypass and the status change; the task
                    // is still reloaded below.
                    if (!bAssignWf_FromApproveCancelled)
                    {
                        if (bBypassOnStartWf)
                        {
                            #region "Simple Bypass"

                            if (oWBSTools == null)
                                oWBSTools = new WBSTools(ref oTools);

                            oWBSTools.BypassTasks(new string[] { ITask_ID.ToString() }, false, (Int32)Shared.NucleusEnumerators.Task.TaskStatus.WorkInProgress);

                            #endregion
                        }
                        
                        // Runs after a bypass too, so either way the field and the UI cells show
                        // WIP with key 2. The data row is not written here, and LoadDetails
                        // reloads it.
                        iTaskStatus = 2;
                        
                        SetValue("STATUS", UICustomizationDSColumns.VALUE.ToString(), "WIP", ref sUICErr);
                        
                        SetValue("STATUS", UICustomizationDSColumns.KEY_FIELD.ToString(), iTaskStatus, ref sUICErr);
                        
                        if (ocWorkFlow == null)
                            ocWorkFlow = new Workflow.cWorkFlow(ref oTools);

                        // Refreshes b_Active_CurrentStageUser and sDenyCurrentStageMsg for the
                        // task under "TSK".
                        ocWorkFlow.CurrUsrInActStage(iTask_ID, "TSK", ref b_Active_CurrentStageUser, ref sDenyCurrentStageMsg);
                        
                    }
                   
                    if (iTask_ID > 0)
                    {
                        LoadDetails();
                        // Rules are rebuilt from copies of the reloaded RULE_SET_DETAILS and
                        // RULE_SET_CRITERIA tables. Copy is needed because a DataTable that
                        // already belongs to oDsTaskDetails_Nucleus cannot be added to a second
                        // DataSet.
                        oDsRules = null;
                        oDsRules = new DataSet();
                        oDsRules.Tables.Add(oDsTaskDetails_Nucleus.Tables["RULE_SET_DETAILS"].Copy());
                        oDsRules.Tables.Add(oDsTaskDetails_Nucleus.Tables["RULE_SET_CRITERIA"].Copy());
                        GetRuleDetails();
                      
                    }

                    #endregion
                }


            }
            catch (Exception objEx)
            {
                // Same error handling as the schedule handler, with a send-specific message.
                iScheduleOnly = 0;
                MessageBox.Show("Error while sending the task.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(objEx.ToString(), objEx.Message, "", this.Name, "WorkBreakDown");
                }
                catch 
                {
                }
            }
            finally
            {
                iScheduleOnly = 0;
            }
           
        }		
		
        /// <summary>
        /// Checks whether the given objects may pass the Start or Complete transition according to
        /// their task relations. Each row of the n×2 array is (object id, object type); the call
        /// {{iTask_ID, 1}} builds one row with OBJECT_ID = iTask_ID and OBJECT_TYPE = 1. The result
        /// stays -1 when ValidateTaskRelation returns the true flag and when an exception occurs.
        /// Any other return sets the false flag and replaces sErr with the text for M_17005.
        /// </summary>
        private Int32 ValidateRelatedTask(Int32[,] iAryObjIdObjType, Shared.NucleusEnumerators.Task.Start_Complete eStart_complete, ref string sErr)
        {
            Int32 iRetVal = -1;
            DataRow objDataRow;
            DataSet objDS = new DataSet();
            try
            {
                if (oUtilWBSPublicTools == null)
                    oUtilWBSPublicTools = new Utilities.WBSPublicTools(ref oTools);

                objDS.Tables.Add();
                objDS.Tables[0].Columns.Add("OBJECT_ID", typeof(Int32));
                objDS.Tables[0].Columns.Add("OBJECT_TYPE", typeof(Int32));
                // GetUpperBound(0) is the last row index, so the loop bound is inclusive: a 1×2
                // array gives one pass with i = 0.
                for (int i = 0; i <= iAryObjIdObjType.GetUpperBound(0); i++)
                {
                    objDataRow = objDS.Tables[0].NewRow();
                    objDataRow["OBJECT_TYPE"] = iAryObjIdObjType[i, 1];
                    objDataRow["OBJECT_ID"] = iAryObjIdObjType[i, 0];
                    objDS.Tables[0].Rows.Add(objDataRow);
                }
                // AcceptChanges marks the built rows Unchanged before the set is passed to
                // ValidateTaskRelation.
                objDS.Tables[0].AcceptChanges();
                if (oUtilWBSPublicTools.ValidateTaskRelation(objDS, eStart_complete, ref sErr) != (Int32)Shared.Constants.BOOLEAN_FLAG_TRUE)
                {
                    iRetVal = (Int32)Shared.Constants.BOOLEAN_FLAG_FALSE;
                    sErr = WMsg.MsgManager.GetMessage("M_17005");
                }
            }
            catch (Exception objEx)
            {
                iRetVal = -1;
            }
            return iRetVal;
        }



        
        #endregion


    }
}
