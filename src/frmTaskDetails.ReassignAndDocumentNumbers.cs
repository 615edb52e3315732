/*
 * Handles the task details form's actions for reassigning the task's resource, picking documents
 * whose details are updated, clearing the document genealogy, keeping sheet numbers valid, locking
 * the client and vendor document number boxes, opening older task revisions and generating
 * document numbers. Most handlers read and write controls through GetValue and SetValue, which
 * take a field name and a UICustomizationDSColumns column and pass sUICErr by ref. The handlers
 * share form state such as iTask_ID, iTaskStatus, bIsCalledForOldRevision and several apply flags;
 * the text and date change handlers reset those flags to false. Most handlers catch their own
 * exceptions, and where they log through oTools.ErrorLog the call sits in its own try so a logging
 * failure cannot hide the first error.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using Shared.CacheProvider;
using Shared.Enumerators.WorkBreakdown;
using DevExpress.XtraTreeList;
using DevExpress.XtraTab;
using Protocol;
using Protocol.DocGen;
using WorkBreakdown_Nucleus.BusinessLogic;
using Workflow;
using Utilities;
using CustomProperties;
using WMsg;
using System.Linq;

namespace WorkBreakdown
{
    /// <summary>
    /// This windows form displays the details of the selected task.
    /// </summary>
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {
        #region Navigation Panel Controls Events
        /// <summary>
        /// Reassigns user to the task.
        /// </summary>
        /// <param name="sender">Reassign User link.</param>
        /// <param name="e">Nothing is passed</param>
        private void nbiReassignResource_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // HasWorkFlowIsGuidedWorkflow picks one of three routes. An unguided workflow calls
            // TaskReassign with iInstanceID. A guided workflow that is not yet created goes
            // through ReassignUserFromExplorer with a one-row table for the task. A created guided
            // workflow calls TaskReassign with a revision id parsed from the genealogy key.
            try
            {
                #region Check the task details


                // A task with no id, no loaded row, or a form still in Add mode has nothing saved
                // to reassign, so the handler stops here.
                if (iTask_ID == 0 || oDrTaskRow == null || eOperationMode == OperationMode.Add)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17257"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                if (bIsCalledForOldRevision)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // This relies on TaskWorkFlowStates being ordered as integers: any state numbered
                // above InProgress counts as a finished workflow.
                if (iTaskStatus > (int)TaskWorkFlowStates.InProgress)
                {
                    MessageBox.Show("Workflow for the task is completed.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                #endregion
                #region Declare variables
                string sErrDesc = string.Empty;
                // Nothing in this method assigns iInstanceID, so the unguided route passes -1 to
                // TaskReassign.
                int iInstanceID = -1;
                // Only the created-guided route sets iRevisionID. An empty genealogy key gives -1,
                // while a key that is not a number gives 0, because int.TryParse writes 0 when it
                // fails.
                int iRevisionID = -1;
                int iTaskOrdrID = -1;
                bool bIsGuidedWF = false;
                bool bIsworkflowCreated = false;
                #endregion

                // ocWorkFlow is a form field, created on first use and then reused across clicks,
                // while ocWFTask is built fresh for each click.
                if (ocWorkFlow == null) ocWorkFlow = new Workflow.cWorkFlow(ref oTools);
                Workflow.cWorkFlow ocWFTask = new Workflow.cWorkFlow(ref oTools);
                #region Check whether the WF is guided and get the instance id
                // All the flags start false, so if this call leaves them unchanged the unguided
                // route runs. sErrDesc is filled here but is not read afterwards.
                ocWorkFlow.HasWorkFlowIsGuidedWorkflow(iTask_ID, "TSK", ref bIsGuidedWF, ref bIsworkflowCreated, ref iTaskOrdrID, ref sErrDesc);
                #endregion
                if (!bIsGuidedWF)
                {
                    #region UnGuided WF. Reassign by directly creating the transaction records for "In Progress" Activity
                    ocWFTask.TaskReassign(iInstanceID, iTask_ID);
                    #endregion
                }
                else
                {
                    if (!bIsworkflowCreated)
                    {
                        #region Workflow not created. Reassign by filling in the Xprovider, Xreviewer and Xapprover
                        // ReassignUserFromExplorer receives the task as a table row with TASK_ID
                        // and ITEM_NO columns. ITEM_NO holds the task name.
                        DataTable oDt = new DataTable();
                        DataRow oDr = oDt.NewRow();
                        oDt.Columns.Add("TASK_ID", typeof(int));
                        oDt.Columns.Add("ITEM_NO", typeof(string));
                        oDr["TASK_ID"] = iTask_ID;
                        oDr["ITEM_NO"] = sTaskName;
                        oDt.Rows.Add(oDr);
                        // AcceptChanges marks the single row as Unchanged before the table is
                        // handed to the workflow object.
                        oDt.AcceptChanges();

                        Workflow.cWorkFlow ocWorkFlowE = new Workflow.cWorkFlow(ref oTools);

                        int iOrderId = -1;
                        // ORDER_ID comes from the first row of the first table of the loaded task
                        // details. If the value cannot be parsed, TryParse leaves iOrderId at 0,
                        // not -1.
                        int.TryParse(oDsTaskDetails_Nucleus.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);
                        ocWorkFlowE.iOrdr_Id = iOrderId;
                        ocWorkFlowE.ReassignUserFromExplorer(oDt, "TSK");

                        #endregion
                    }
                    else
                    {
                        #region Reassign after workflow is created

                        // Document tasks take the revision id from the DOC_GENEALOGY_STRING key
                        // field and all other tasks from TASK_GENEALOGY_STRING. Each branch reads
                        // the same key up to three times: a null check, an empty check, then the
                        // parse.
                        if (this.GetValue("IS_DOCUMENTTASK", UICustomizationDSColumns.VALUE.ToString(), ref this.sUICErr).Trim() == "1")
                        {
                            if (this.GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr) != null &&
                                this.GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString().Trim() != "")
                            {
                                int.TryParse(this.GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString().Trim(), out iRevisionID);
                            }
                            else
                            {
                                iRevisionID = -1;
                            }

                        }
                        else
                        {
                            if (this.GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr) != null &&
                                this.GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString().Trim() != "")
                            {
                                int.TryParse(this.GetValue("TASK_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), ref this.sUICErr).ToString().Trim(), out iRevisionID);

                            }
                            else
                            {
                                iRevisionID = -1;
                            }

                        }



                        ocWFTask.TaskReassign(iRevisionID, iTask_ID);
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // The error is logged under the module name "PartMaster". The inner catch
                    // drops any logging failure so the message box below still shows.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiReassignResource_LinkClicked", this.Name, "PartMaster");
                }
                catch { }
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion
        /// <summary>
        /// Resets the sheet no to 1 when it is cleared.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSheetNo_ValueChanged(object sender, System.EventArgs e)
        {
            // Only an exactly empty value is replaced with "1". A value made only of spaces is not
            // trimmed here.
            if (this.GetValue("SHEET_NO", UICustomizationDSColumns.VALUE.ToString(), ref this.sUICErr) == string.Empty)
            {
                this.SetValue("SHEET_NO", UICustomizationDSColumns.VALUE.ToString(), "1", ref this.sUICErr);
            }
        }

        private void ShowMessage(string sMessage, System.Windows.Forms.MessageBoxIcon oMesageIcon)
        {
            try
            {

                // A null message makes the Length check throw, and the empty catch swallows that,
                // so nothing is shown for null or empty text.
                if ((sMessage != string.Empty) && (sMessage.Length > 0))
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, oMesageIcon);
            }
            catch (Exception)
            {
            }
        }


        #region Document details selector



        private void cmuUpdateDocDetails_Click(object sender, System.EventArgs e)
        {

            string sGenString = string.Empty;
            System.Data.DataSet oDsDetails = new DataSet();
            Utilities.DocumentTools oUtl = new Utilities.DocumentTools(ref oTools);
            DevExpress.XtraGrid.Views.Grid.GridView oView = null;
            Shared.Enumerators.WorkBreakdown.ObjectType oType = new ObjectType();
            DataRow[] oDrGroup = null;
            DataTable oDtDetails = new DataTable();
            try
            {
                if (bIsCalledForOldRevision)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Two tabs are supported: Related Item reads the grid selection and Correspondence
                // reads the tree list selection. On any other tab oType keeps its default value
                // and oDtDetails stays empty, yet UpdateDocumentDetails is still called.
                if (xtcTaskProperties.SelectedTabPage == xtpRelatedItem)
                {
                    #region Get Selected objects
                    oView = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    // Fills oDsDetails with the selected and grouped grid rows, keyed by
                    // OBJECT_ID. The first table is then checked for rows.
                    oUtl.GetGridsSelectedObjectsAndGroupedObjects(oView, "OBJECT_ID", ref oDsDetails, "");
                    #endregion

                    #region Validate

                    if (oDsDetails == null || oDsDetails.Tables.Count == 0 || oDsDetails.Tables[0].Rows.Count == 0)
                    {
                        MessageBox.Show("Please select at least one object.", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // OBJECT_TYPE 0 marks a document. A single row of any other type rejects the
                    // whole selection, so two documents picked together with one other object only
                    // show this message.
                    if (oDsDetails.Tables[0].Select("OBJECT_TYPE<>0").Length > 0)
                    {
                        MessageBox.Show("Selected object(s) is not a document.", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    #endregion
                    // This count check guards CopyToDataTable, which throws on an empty row array.
                    oDrGroup = oDsDetails.Tables[0].Select("OBJECT_TYPE=0");
                    if (oDrGroup.Length == 0)
                    {
                        MessageBox.Show("Please select at least one object.", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;

                    }
                    oDtDetails = oDrGroup.CopyToDataTable();
                    oType = Shared.Enumerators.WorkBreakdown.ObjectType.AttachedDocument;


                }
                else if (xtcTaskProperties.SelectedTabPage == xtpCorrespondence)
                {
                    #region Get Selected objects
                    #region Validate

                    // An empty selection is raised as an exception, so the catch below both shows
                    // and logs the message.
                    if (xtlCorrespondance.Selection.Count == 0)
                    {
                        throw new Exception(MsgManager.GetMessage("M_17310"));
                    }
                    // With no correspondence data loaded, the handler returns without any message.
                    if (oDsCorrespondence == null || oDsCorrespondence.Tables.Count == 0 || oDsCorrespondence.Tables[0].Rows.Count == 0)
                    {
                        return;
                    }

                    #endregion

                    // Clone copies only the schema, so ImportRow below can add the selected rows
                    // with matching columns.
                    oDtDetails = oDsCorrespondence.Tables[0].Clone();
                    DataRow[] oDr = null;
                    for (int i = 0; i < xtlCorrespondance.Selection.Count; i++)
                    {
                        // Select returns an array, not null. If an IDOC_ID matches no row,
                        // indexing the empty array throws, and that exception goes to the catch
                        // below.
                        oDr = oDsCorrespondence.Tables[0].Select("IDOC_ID =" + oTools.ConvertToInt(xtlCorrespondance.Selection[i]["IDOC_ID"].ToString()));
                        if (oDr != null)
                            oDtDetails.ImportRow(oDr[0]);
                    }
                    #endregion
                }
                // On the Correspondence tab oType is never assigned and keeps its default enum
                // value. Only the Related Item tab sets AttachedDocument.
                UpdateDocumentDetails((Enumerators.WorkBreakdown.ObjectType)oType, oDtDetails);

            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "cmuUpdateDocDetails_Click", this.Name, "Document Details");
                }
                catch { }
            }
            finally
            {
            }

        }
        #endregion

        #region Document Details Generation Code Clear

        private void btnDocGenClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Only the Completed status blocks the clear here, unlike reassignment, which
                // blocks every status above InProgress.
                if (iTaskStatus == (int)TaskWorkFlowStates.Completed)
                {
                    MessageBox.Show("Task is in completed status. You cannot perform this operation.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Clearing the genealogy empties both the key field and the cached
                // sGenealogyString. It also resets DURATION to "0.00" on every resource row and
                // every resource group row.
                this.SetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.KEY_FIELD.ToString(), string.Empty, ref this.sUICErr);
                sGenealogyString = string.Empty;
                if (oDsResources != null && oDsResources.Tables.Count > 0 && oDsResources.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in oDsResources.Tables[0].Rows)
                    {
                        dr["DURATION"] = "0.00";
                    }
                    // AcceptChanges commits the reset durations, so they are no longer pending row
                    // edits.
                    oDsResources.Tables[0].AcceptChanges();
                }

                if (oDsResGrpDetails != null && oDsResGrpDetails.Tables.Count > 0 && oDsResGrpDetails.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in oDsResGrpDetails.Tables[0].Rows)
                    {
                        dr["DURATION"] = "0.00";
                    }
                    oDsResGrpDetails.Tables[0].AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // The error is logged under the name "btnClear_Click", not this handler's own
                    // name.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnClear_Click", this.Name, "frmTaskDetails");
                }
                catch { }
            }
        }
        #endregion

        #region Sheet Number modify
        private void txtShtNo_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                string sShtNo = "1";
                // A blank sheet number is left alone. Otherwise the trimmed text is written back
                // only when trimming changed it. For example, " 0 " trims to "0", which differs
                // from the raw text, becomes "1" and is set. A bare "0" equals its trimmed form
                // and stays as it is.
                if (this.GetValue("SHEET_NO", UICustomizationDSColumns.VALUE.ToString(), ref this.sUICErr).Trim() != string.Empty)
                {
                    sShtNo = this.GetValue("SHEET_NO", UICustomizationDSColumns.VALUE.ToString(), ref this.sUICErr).Trim();
                    if (sShtNo != this.GetValue("SHEET_NO", UICustomizationDSColumns.VALUE.ToString(), ref this.sUICErr))
                    {
                        if (sShtNo == "0")
                            sShtNo = "1";
                        this.SetValue("SHEET_NO", UICustomizationDSColumns.VALUE.ToString(), sShtNo, ref this.sUICErr);
                    }
                }

            }
            catch
            { }
        }
        #endregion



        #region Document Details Buttons Event Handling
        #region Client Document Number Generation
        private void txtClientDOcNo_TextChanged(object sender, System.EventArgs e)
        {
            // Any edit to the client document number clears bIsVendorDocApply, the same flag the
            // vendor box clears.
            bIsVendorDocApply = false;
            try
            {
                // A box that holds text is disabled, and an empty box is enabled again. Setting a
                // value in code therefore locks the box against manual edits.
                if (this.GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref this.sUICErr).Trim().Length > 0)
                    this.SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref this.sUICErr);
                else
                    this.SetValue("CLIENT_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref this.sUICErr);

            }
            catch
            {

            }
        }

        #endregion

        #region Vendor Document Numner Generation

        private void txtVendorDocNo_TextChanged(object sender, System.EventArgs e)
        {

            bIsVendorDocApply = false;
            try
            {
                if (this.GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref this.sUICErr).Trim().Length > 0)
                    this.SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), false, ref this.sUICErr);
                else
                    this.SetValue("VENDOR_DOC_NO", UICustomizationDSColumns.ENABLED.ToString(), true, ref this.sUICErr);

            }
            catch
            {

            }

        }

        #endregion
        #endregion

        #region Start Date and finish date handlers

        private void dtpIntStart_ValueChanged(object sender, EventArgs e)
        {
            // A change to either date resets all four start and finish apply flags. This handler
            // and the finish handler do the same thing.
            bIsFinishDateApply = false;
            bIsFinishDateFinishApply = false;
            bIsSatartDateApply = false;
            bIsSatartDateFinishApply = false;
        }

        private void dtpIntFinish_ValueChanged(object sender, EventArgs e)
        {
            bIsFinishDateApply = false;
            bIsFinishDateFinishApply = false;
            bIsSatartDateApply = false;
            bIsSatartDateFinishApply = false;
        }

        #endregion

        #region Document Tree events

        /// <summary>
        /// Opens the selected old revision in a new modal copy of this form, in View mode with
        /// BIsCalledForOldRevision set, so its edit handlers show the old-revision denial. After
        /// the dialog closes, this form caches its last opened tab and reapplies its customised tab
        /// layout.
        /// </summary>
        private void xtlOldTasks_DoubleClick(object sender, EventArgs e)
        {
            frmTaskDetails ofrmTasks = null;
            int iWBSID = -1;
            int iORder_ID = -1;
            try
            {
                if (xtlOldTasks == null)
                    return;
                if (xtlOldTasks.Nodes.Count <= 0)
                    return;
                if (xtlOldTasks.Selection.Count <= 0)
                    return;
                // WBS_ID and ORDER_ID go through TryParse, which gives 0 on bad text. TASK_ID and
                // TASK_REVNO go through Convert.ToInt32, which throws on bad text, and that
                // exception is logged without any message to the user.
                int.TryParse(xtlOldTasks.Selection[0]["WBS_ID"].ToString(), out iWBSID);
                int.TryParse(xtlOldTasks.Selection[0]["ORDER_ID"].ToString(), out iORder_ID);
                ofrmTasks = new frmTaskDetails(ref oTools);
                ofrmTasks.BIsCalledForOldRevision = true;
                ofrmTasks.eOperationMode = OperationMode.View;
                ofrmTasks.iTask_ID = Convert.ToInt32(xtlOldTasks.Selection[0]["TASK_ID"].ToString());
                ofrmTasks.IORDER_ID = iORder_ID;
                ofrmTasks.IWBS_ID = iWBSID;
                ofrmTasks.iTaskRevNo = Convert.ToInt32(xtlOldTasks.Selection[0]["TASK_REVNO"].ToString());
                ofrmTasks.ShowDialog();

                this.CacheLastOpenedTab(true);
                TaskDetailTabControlBasedonCustomiseTab();
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.ToString(), "", this.Name, "WorkBreakDown");
                }
                catch { }
            }
            finally
            {
                ofrmTasks = null;
            }
        }
        #endregion

        #region Document Number Generation
        private void btnTaskDocNo_Click(object sender, EventArgs e)
        {

            int iResCd = -1;
            string sErr = string.Empty;
            try
            {
                // NumberGenerate returns 1 on success. Any other code turns sErr into an
                // exception, so the failure is shown and logged in one place. This button skips
                // the status and genealogy checks used by the client and vendor buttons.
                iResCd = NumberGenerate((int)TextBoxType.DocumentNumber, ref sErr);

                if (iResCd != 1)
                {
                    throw new Exception(sErr);
                }
            }
            catch (Exception exp)
            {
                // Only this handler adds the exception text to the user message. The client and
                // vendor handlers show the generic text alone.
                MessageBox.Show("Number generation failed. " + exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.ToString(), "", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }
        #endregion
        #region Client document Number generation

        private void btnClientDocNo_Click(object sender, EventArgs e)
        {
            int iResCd = -1;
            string sErr = string.Empty;
            try
            {
              
                if (iTaskStatus == (int)TaskWorkFlowStates.Completed)
                {
                    MessageBox.Show("Task is in completed status. You cannot perform this operation.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The genealogy is checked through the VALUE column here, while the clear button
                // and reassignment use the KEY_FIELD column of the same field.
                if (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length < 1)
                {
                    MessageBox.Show("Please select document genealogy.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The TextBoxType value tells NumberGenerate which number to produce. The failure
                // path works the same way as the task document button.
                iResCd = NumberGenerate((int)TextBoxType.ClientDocNo, ref sErr);
                if (iResCd != 1)
                {
                    throw new Exception(sErr);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show("Number generation failed.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.ToString(), "", this.Name, "WorkBreakDown");
                }
                catch { }
            }

        }
        #endregion
        #region Vendor Document Number Generation

        private void btnVendorDocNo_Click(object sender, EventArgs e)
        {
            int iResCd = -1;
            string sErr = string.Empty;
            try
            {
              
                if (iTaskStatus == (int)TaskWorkFlowStates.Completed)
                {
                    MessageBox.Show("Task is in completed status. You cannot perform this operation.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // This check matches the client button. Both need a completed task to be blocked
                // and a genealogy to be selected before any number is generated.
                if (GetValue("DOC_GENEALOGY_STRING", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length < 1)
                {
                    MessageBox.Show("Please select document genealogy.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                iResCd = NumberGenerate((int)TextBoxType.VendorDocNo, ref sErr);
                if (iResCd != 1)
                {
                    throw new Exception(sErr);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show("Number generation failed.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.ToString(), "", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }
        #endregion


    }
}
