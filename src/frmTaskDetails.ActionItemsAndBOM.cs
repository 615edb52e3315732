/*
 * Context-menu and event handlers for the task details form's action item grid, document/BOM/part
 * grid and predecessor list, plus helpers that reshare resource durations and copy custom property
 * values. DetachOrDeleteActinItem copies the selected action item rows into a working table. It
 * confirms with the user and checks Change rights on the task. It then fills a Nucleus
 * Associate_Objects remove table and a workflow Detach_Object table, calls ManageTask, reloads the
 * action items, runs its DELETE statements and finally calls WFProcess. The BOM, BOM properties
 * and part handlers apply the same selection checks to the focused document grid view before
 * handing off to ViewBOM, ViewBOMDetails or DisplayPartDetails. Form state such as oTools,
 * iTask_ID, iTaskStatus, oDsResGrpDetails and oDsCharacters is shared by these handlers, and some
 * of them replace it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Shared;
using Search;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraEditors.Controls;
using Nucleus_GateWay;
using DevExpress.XtraNavBar;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Wizard;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using WBSEnumerators = Shared.Enumerators.WorkBreakdown;


namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        /// <summary>
        /// Detaches the selected action items from the task (Remove_From_Task) or deletes them
        /// (AI_Delete), as chosen by eAIOperation. Exceptions thrown from the Nucleus steps reach
        /// the outer catch, which shows them with an operation-specific failure prefix. The finally
        /// block resets the status text and cursor, and it clears several objects, including the
        /// form field oNucleus_Task.
        /// </summary>
        private void DetachOrDeleteActinItem(Shared.Enumerators.MOM.ActonItemOperation eAIOperation)
        {
            int iResult = -1;
            int iItem_ID = 0;
            int iMOM_ID = -1;
            string sMessage = "";
            string sLoginName = string.Empty;
            DataRow oTaskRow = null;
            string[] saRecordSet = null;
            string[] sRecordSet = null;
            bool bApplyRecord = false;
            DataTable oDt = new DataTable();
            WBSTools oWBSTool = new WBSTools(ref oTools);
            WBSFunctions oWBSFunction = new WBSFunctions(ref oTools);
            string sNucleus_Err = string.Empty;
            string[] saNucleus_Err = null;
            DataSet oDsAssociateSchema = new DataSet();
            DataSet oDsDetachWfSchema = new DataSet();
            string sTaskIDs = "";
            int iProcessID_Task = 0;
            int iProcessID_WF = 0;
            int iRunID = 0;
            Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
            // oNucleus_Task is a form field that the finally block below sets to null, so in
            // practice it is created again on each call.
            if (oNucleus_Task == null)
                oNucleus_Task = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
            Nucleus_GateWay.cWorkFlow oNucleusWorkFlow = new Nucleus_GateWay.cWorkFlow(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eReturnCode = 
                Shared.NucleusEnumerators.ReturnCode_Nucleus.Nucleus_Unknown;
            StringBuilder sbTaskUpdate = new StringBuilder();
            try
            {
                

                // A completed task blocks both operations, each with its own message. The method
                // returns before the selection is read or the wait cursor is set.
                if (iTaskStatus == (int)Shared.Enumerators.Task.Status.Completed)
                {
                    if (eAIOperation == Shared.Enumerators.MOM.ActonItemOperation.Remove_From_Task)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9037"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    if (eAIOperation == Shared.Enumerators.MOM.ActonItemOperation.AI_Delete)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9038"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    return;
                }
                try
                {
                    // Selected row handles are captured first; the loop below imports the rows
                    // they point to from the focused view.
                    int[] iSelectedRow_Handle = gvActionItem.GetSelectedRows();
                    oTools.Msg(WMsg.MsgManager.GetMessage("M_17024"));
                    Cursor.Current = Cursors.WaitCursor;
                    DevExpress.XtraGrid.Views.Grid.GridView oGridView = grdActionItem.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    if (oGridView.RowCount == 0 || oGridView.SelectedRowsCount == 0)
                        return;
                    // ToTable followed by Rows.Clear gives an empty table that has the grid's
                    // column layout, so the selected rows can be imported into it without touching
                    // the grid's own data.
                    oDt = (oGridView.DataSource as DataView).ToTable();
                    oDt.Rows.Clear();
                    for (int i = 0; i < iSelectedRow_Handle.Length; i++)
                    {
                        try {
                            // Negative row handles have no data row behind them, so they are
                            // skipped rather than imported.
                            if (iSelectedRow_Handle[i] < 0)
                            {
                                continue;
                            }
                            // If importing one row fails, the empty catch drops only that row and
                            // the loop goes on with the rest.
                            oDt.ImportRow(oGridView.GetDataRow(iSelectedRow_Handle[i]));
                        }
                        catch { }
                    }
                    oDt.AcceptChanges();
                }
                catch (Exception oEx)
                {
                    // An error while collecting the selection is only logged. oDt may then be
                    // empty, and the row count check below ends the method quietly.
                    try
                    {
                        oTools.ErrorLog(oEx.ToString(), oEx.Message, "DetachOrDeleteActinItem", this.Name, "WorkBreakDown");
                    }
                    catch
                    { }
                }
                // For example, if only rows with negative handles were selected, nothing was
                // imported and the method returns without any prompt.
                if (oDt.Rows.Count == 0)
                    return;
                if (oDt.Rows.Count >= 1)
                {
                    if (eAIOperation == Shared.Enumerators.MOM.ActonItemOperation.Remove_From_Task)
                    {
                        // For detach, the confirmation text depends on the MOM_ID values. One
                        // selected row with a negative MOM_ID is enough to pick M_17025 over
                        // M_16956.
                        DataRow[] drMOM = oDt.Select("MOM_ID<0");
                        if (drMOM.Length != 0)
                        {
                            sMessage = WMsg.MsgManager.GetMessage("M_17025");
                        }
                        else
                            sMessage = WMsg.MsgManager.GetMessage("M_16956");
                    }
                    else
                        sMessage = WMsg.MsgManager.GetMessage("M_17026");
                    // Button2 makes No the default answer, so pressing Enter cancels the
                    // operation.
                    if (MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        return;
                    if (eAIOperation == Shared.Enumerators.MOM.ActonItemOperation.AI_Delete)
                    {
                        // Delete is refused for the whole selection as soon as one selected row
                        // has a positive MOM_ID. Detach has no such check.
                        DataRow[] drMOM = oDt.Select("MOM_ID>0");
                        if (drMOM.Length != 0)
                        {
                            MessageBox.Show("This action item belongs to a released Minutes of Meeting  and cannot be deleted.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    // sMessage is cleared so that SM_CheckSecurity fills an empty string with its
                    // denial text.
                    sMessage = string.Empty;
                }

                if (oSecurityCSecurity == null)
                    oSecurityCSecurity = new WSecurity.CSecurity(ref oTools);
                // Both operations require Change access on the current task. The security object
                // is kept on the form and reused across calls.
                if (!oSecurityCSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Task,
                        iTask_ID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Change, ref sMessage))
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                //// Get prepared for Task
                oDsActionDtl.Tables[0].PrimaryKey = null;
                // The form's action detail table gets ITEM_ID as its primary key before the
                // Nucleus calls. It is cleared first on the line above.
                oDsActionDtl.Tables[0].PrimaryKey = new DataColumn[] { oDsActionDtl.Tables[0].Columns["ITEM_ID"] };

                // Loads the input schema for Associate_Objects. Its
                // INPUT_TASK_RELATED_ITEMS_REMOVE and INPUT_MAIN tables are filled below. Any
                // result other than Nucleus_Success aborts with the Nucleus error text.
                if (oNucleus_Task.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.Associate_Objects, ref oDsAssociateSchema, ref sNucleus_Err) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Nucleus_Success)
                {
                    throw new Exception(sNucleus_Err);
                }

                // Get prepare for Workflow
                eReturnCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Nucleus_Unknown;
                // The workflow Detach_Object schema is loaded the same way, but only Nucleus_False
                // stops the method; other non-success codes let it go on.
                eReturnCode = oNucleusWorkFlow.GetSchema(Shared.NucleusEnumerators.WorkFlow.Operations.Detach_Object, ref oDsDetachWfSchema, ref saNucleus_Err);
                if (eReturnCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Nucleus_False)
                {
                    throw new Exception(WMsg.MsgManager.GetMessage("M_5988"));
                }

                // The loop adds one remove entry per selected row. A row with a negative MOM_ID
                // may also add one workflow detach entry, and it always adds two DELETE
                // statements.
                DataRow oRow = null;
                //// Here we put all Action items in input table for sub task from 
                for (int iCounter = 0; iCounter < oDt.Rows.Count; iCounter++)
                {
                    try
                    {
                        oTaskRow = oDt.Rows[iCounter];
                        int.TryParse(oTaskRow["ITEM_ID"].ToString(), out iItem_ID);
                        // An ITEM_ID that is missing, not numeric or not positive ends the whole
                        // method with a selection prompt, even if earlier rows were already
                        // queued. No Nucleus update has been sent at that point, so nothing is
                        // changed.
                        if (iItem_ID <= 0)
                        {
                            if (eAIOperation == Shared.Enumerators.MOM.ActonItemOperation.AI_Delete)
                                sMessage = "Select an object to delete.";
                            else if (eAIOperation == Shared.Enumerators.MOM.ActonItemOperation.Remove_From_Task)
                                sMessage = "Select an object to detach.";

                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        saRecordSet = new string[1];
                        sRecordSet = new string[1];
                        // PROCESS_ID counts up from 1 per queued item; for example, three selected
                        // items get 1, 2 and 3 in the remove table.
                        iProcessID_Task++;
                        oRow = oDsAssociateSchema.Tables["INPUT_TASK_RELATED_ITEMS_REMOVE"].NewRow();
                        oRow["PROCESS_ID"] = iProcessID_Task;
                        oRow["OBJECT_ID"] = iItem_ID;
                        oRow["OBJECT_TYPE"] = (int)Shared.NucleusEnumerators.Object.Action_Item;
                        oDsAssociateSchema.Tables["INPUT_TASK_RELATED_ITEMS_REMOVE"].Rows.Add(oRow);
                        // AcceptChanges marks the new row as unchanged. The row stays in the table
                        // and is read by ManageTask later.
                        oDsAssociateSchema.AcceptChanges();

                        // If MOM_ID does not parse, TryParse sets iMOM_ID to 0, so that row skips
                        // the workflow and SQL branch below. Only negative values enter it.
                        int.TryParse(oTaskRow["MOM_ID"].ToString(), out iMOM_ID);
                        //If action item does not belong to a released MOM, check for release WF.
                        if (iMOM_ID < 0)
                        {
                            iRunID = 0;
                            // GetRunId looks up a run for the item under the "MOM" key. Only a
                            // positive iRunID adds a workflow input row. That row gets its
                            // PROCESS_ID from iProcessID_WF, which counts separately from the task
                            // counter.
                            iResult = oWF.GetRunId(iItem_ID, "MOM", ref iRunID, ref sNucleus_Err);
                            if (iRunID > 0)
                            {
                                iProcessID_WF = iProcessID_WF + 1;
                                oRow = oDsDetachWfSchema.Tables["INPUT_MAIN"].NewRow();
                                oRow["PROCESS_ID"] = iProcessID_WF;
                                oRow["RUN_ID"] = iRunID;
                                oDsDetachWfSchema.Tables["INPUT_MAIN"].Rows.Add(oRow);
                                oDsDetachWfSchema.AcceptChanges();
                            }
                            // Each statement ends with a semicolon so the builder can later be
                            // split into an array. The statements run only after ManageTask
                            // succeeds.
                            sbTaskUpdate.Append("DELETE FROM MOM_DETAILS WHERE MOM_ID=-2 AND ITEM_ID=" + iItem_ID + ";");
                            sbTaskUpdate.Append("DELETE FROM MOM_AI_ACTIONEE WHERE MOM_ID=-2 AND ITEM_ID=" + iItem_ID + ";");
                        }
                    }
                    catch (Exception exp)
                    {
                        // Rethrowing with only the message sends any per-row error to the outer
                        // catch, which shows it with the failure prefix.
                        throw new Exception(exp.Message);
                    }
                }

                //// Here we call nucleus ManageTask which removes action items and configuration item from main task as well as sub tasks.


                if (!(oDsAssociateSchema == null ||
                    (oDsAssociateSchema.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].Rows.Count <= (int)Shared.Constants.DataTable_Row_Count.EmptyRowCount &&
                    oDsAssociateSchema.Tables["INPUT_TASK_RELATED_ITEMS_REMOVE"].Rows.Count <= (int)Shared.Constants.DataTable_Row_Count.EmptyRowCount &&
                    oDsAssociateSchema.Tables["INPUT_TASK_RELATED_ITEMS_UPDATE"].Rows.Count <= (int)Shared.Constants.DataTable_Row_Count.EmptyRowCount)))
                {
                    //Prepare to execute nucleus api:ManageTask
                    if (oDsAssociateSchema.Tables["INPUT_MAIN"].Rows.Count == (int)Shared.Constants.DataTable_Row_Count.EmptyRowCount)
                    {
                        // This block runs only when the create, remove or update input tables hold
                        // more rows than EmptyRowCount; in this method only the remove table is
                        // ever filled. ManageTask also needs an INPUT_MAIN row naming the task,
                        // which is added here when the schema came back without one.
                        oRow = oDsAssociateSchema.Tables["INPUT_MAIN"].NewRow();
                        oRow["PROCESS_ID"] = (int)Shared.Constants.Process_ID.First_Process_ID;
                        oRow["TASK_ID"] = iTask_ID;
                        oDsAssociateSchema.Tables["INPUT_MAIN"].Rows.Add(oRow);
                        oDsAssociateSchema.AcceptChanges();
                    }

                    // ManageTask removes the queued items from the task. A non-success return
                    // throws, so the genealogy update, reload, DELETE statements and workflow
                    // detach below are all skipped.
                    if (oNucleus_Task.ManageTask(Shared.NucleusEnumerators.Task.Operations.Associate_Objects, ref oDsAssociateSchema, ref sNucleus_Err) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Nucleus_Success)
                    {
                        throw new Exception(sNucleus_Err);
                    }
                    WBSFunctions oWBSFuctions = new WBSFunctions(ref oTools);
                    // The genealogy result is not checked. GetActionDetails then reloads the
                    // action item data before the DELETE statements run.
                    int iResultTmp = oWBSFuctions.AssignDocumentGenealogyintoTask(iTask_ID, ref sMessage);
                    GetActionDetails();
                    if (sbTaskUpdate.Length > 0)
                    {
                        // Example: two items give four statements, and Split also yields an empty
                        // string after the last semicolon. The whole array is passed to ExecuteSQL
                        // in one call.
                        string[] sTaskUpdate = sbTaskUpdate.ToString().Split(';');
                        iResult = oTools.ExecuteSQL(oTools.Native, sTaskUpdate, ref sRecordSet, ref sMessage);
                    }
                }

                // The workflow detach runs after the task update, and only when the loop queued at
                // least one run id.
                if (oDsDetachWfSchema != null && oDsDetachWfSchema.Tables.Count > 0 && oDsDetachWfSchema.Tables["INPUT_MAIN"].Rows.Count > 0)
                {
                    
                    eReturnCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Nucleus_Unknown;
                    eReturnCode = oNucleusWorkFlow.WFProcess(Shared.NucleusEnumerators.WorkFlow.Operations.Detach_Object, ref oDsDetachWfSchema, ref saNucleus_Err);
                    if (eReturnCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Nucleus_False)
                    {
                        // On Nucleus_False, the last element of saNucleus_Err supplies the error
                        // text after RemoveMessageTag processes it. By this point the task
                        // association has already been changed.
                        sNucleus_Err = oNucleusWorkFlow.RemoveMessageTag(saNucleus_Err[saNucleus_Err.Length - (int)Shared.Constants.Array_Length.One_Element].ToString());
                        throw new Exception(sNucleus_Err);
                    }

                }

                // The success text is chosen by operation; any other operation value shows
                // whatever sMessage last held.
                if (eAIOperation == Shared.Enumerators.MOM.ActonItemOperation.AI_Delete)
                    sMessage = "Action item deleted successfully.";
                else if (eAIOperation == Shared.Enumerators.MOM.ActonItemOperation.Remove_From_Task)
                    sMessage = "Action item detached successfully.";
                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception exp)
            {
                // Any failure from the steps above lands here. The prefix depends on the
                // operation, and the Nucleus or SQL text follows on a new line.
                sMessage = exp.Message;
                if (eAIOperation == Shared.Enumerators.MOM.ActonItemOperation.AI_Delete)
                    sMessage = "Failed to delete action item(s).\n" + sMessage;
                else if (eAIOperation == Shared.Enumerators.MOM.ActonItemOperation.Remove_From_Task)
                    sMessage = "Failed to detached  action item(s).\n" + sMessage;
                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // The status message and cursor are reset on every exit. This includes the early
                // returns made after the wait cursor was set.
                oWF = null;
                oNucleus_Task = null;
                oNucleusWorkFlow = null;
                oDsAssociateSchema = null;
                oDsDetachWfSchema = null;
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// To establish flow of control as per some condition before 'cmnuActionItem' opens up
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmnuActionItem_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Every item in the menu is enabled only when the task is not completed, the form
                // is not in View mode and the task has a positive id.
                bool actionItemEnabled = (iTaskStatus != (int)Shared.Enumerators.Task.Status.Completed && eOperationMode != frmTaskDetails.OperationMode.View && iTask_ID > 0);
                foreach (ToolStripItem oMntmAI in cmnuActionItem.Items)
                {
                    oMntmAI.Enabled = actionItemEnabled;
                }
                // cmnuViewAI is then enabled whenever the grid has rows. This overrides the rule
                // above, so viewing stays possible on a completed or read-only task.
                if (gvActionItem.RowCount > 0)
                    cmnuViewAI.Enabled = true;
            }
            catch (Exception oExp)
            {
                try
                {
                    oTools.ErrorLog(oExp.ToString(), oExp.Message, "cmnuActionItem_Opening", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the resource details dialog modally; it can save only when btnResources is
        /// enabled. The dialog gets the resource group set and a copy of it. After the dialog
        /// closes, its oDsResourceDetails replaces the form's set regardless of how it was closed,
        /// and the budgeted duration is recalculated.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                bool bEnableSave = false;
                if (btnResources.Enabled)
                {
                    bEnableSave = true;
                }
                frmTaskResourceDetails oResourceDetails = new frmTaskResourceDetails(ref oTools, bEnableSave);
                oResourceDetails.StartPosition = FormStartPosition.CenterParent;
                oResourceDetails.oDsPublicResources = oDsResources;
                oResourceDetails.oDsResourceDetails = oDsResGrpDetails;
                oResourceDetails.oDsCopyResourceDetails = oDsResGrpDetails.Copy();
                oResourceDetails.ShowDialog();
                oDsResGrpDetails = oResourceDetails.oDsResourceDetails;

                //recalculates Budgetted Duration 
                CalculateBudgettedDuration();


            }
            catch (Exception oExp)
            {
                try
                {
                    oTools.ErrorLog(oExp.ToString(), oExp.ToString(), "", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Spreads the DURATION of the first changed row evenly over every resource group row with
        /// the same LOGIN_NAME, rounded to two decimals. For example, DURATION 10 and three
        /// matching rows give 3.33 each. Rows with ROW_STATUS O are marked U, and the data set is
        /// then accepted.
        /// </summary>
        private void RecalculateUserGrpDuration(DataRow[] oChangedRow)
        {
            float fTotDuration = 0;
            string sLoginName = string.Empty;
            float fNewDuration = 0;

            try
            {
                // Only the first changed row is read. An unparsable DURATION gives 0, which sets
                // the matching rows to 0.
                float.TryParse(oChangedRow[0]["DURATION"].ToString(), out fTotDuration);
                if (oDsResGrpDetails != null && oDsResGrpDetails.Tables.Count > 0 && oDsResGrpDetails.Tables[0].Rows.Count > 0)
                {
                    sLoginName = oChangedRow[0]["LOGIN_NAME"].ToString();


                    // Single quotes in the login are doubled so the name stays a valid string
                    // literal in the Select filter.
                    DataRow[] oRows = new DataRow[oDsResGrpDetails.Tables[0].Rows.Count];
                    oRows = oDsResGrpDetails.Tables[0].Select("LOGIN_NAME ='" + sLoginName.Replace("'", "''") + "'");
                    // When no row matches, the new duration is 0, but the loop below then finds no
                    // row to change either.
                    if (oRows.Length != 0)
                        fNewDuration = fTotDuration / oRows.Length;
                    else
                        fNewDuration = 0;

                    double dDuration = 0;

                    dDuration = Math.Round(fNewDuration, 2);
                    foreach (DataRow dr in oDsResGrpDetails.Tables[0].Rows)
                    {
                        if (dr["LOGIN_NAME"].ToString() == sLoginName)
                        {
                            dr["DURATION"] = dDuration;
                            if (dr["ROW_STATUS"].ToString() == "O")
                                dr["ROW_STATUS"] = "U";
                        }
                    }
                    // AcceptChanges clears the DataRow states, so the ROW_STATUS column is what
                    // still marks the rows as updated.
                    oDsResGrpDetails.AcceptChanges();
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, " WBS");
                }
                catch { }
            }
        }

        /// <summary>
        /// This event is used for, if we double click on the tasks of the predecessor section, 
        /// then the task of which we double clicked will be opened in view mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xtlPredecessors_DoubleClick(object sender, EventArgs e)
        {
            // Opens the first selected predecessor in a new task details form. Nothing happens
            // when the list is missing, has no nodes or has no selection.
            try
            {
                if (xtlPredecessors == null)
                    return;
                if (xtlPredecessors.Nodes.Count <= 0)
                    return;
                if (xtlPredecessors.Selection.Count <= 0)
                    return;
                frmTaskDetails objTskDetls = new frmTaskDetails(ref oTools);
                objTskDetls.BIsCalledForOldRevision = true;
                objTskDetls.iCalledFromWS = 1;
                objTskDetls.eOperationMode = OperationMode.View;
                // The new form loads the PRE_TASK_ID of the first selected node, with revision -1
                // and View mode set above. It is shown modally, so this form waits until it
                // closes.
                objTskDetls.iTask_ID = Convert.ToInt32(xtlPredecessors.Selection[0]["PRE_TASK_ID"].ToString());
                objTskDetls.iTaskRevNo = -1;
                objTskDetls.ShowDialog();
            }
            catch (Exception oExp)
            {
                try
                {
                    oTools.ErrorLog(oExp.ToString(), oExp.ToString(), "xtlPredecessors_DoubleClick", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// On leave of the tab page notes,set Acceptbutton to ok
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tpNotes_Leave(object sender, EventArgs e)
        {
            AcceptButton = btnOk;
        }

        /// <summary>
        /// This method is to set wbs custom property values
        /// </summary>
        /// <param name="oDrow"></param>
        /// <returns></returns>
        private void setWbsChararValue(ref DataRow oDrow)
        {
            // For every column of the row whose name matches a FIELD_NAME in oDsCharacters,
            // contains CHAR and is not TASK_CHAR_GROUP_ID, this copies CHAR_VALUE from the first
            // match into the row. Each copy is accepted at once, so the row keeps no pending edit.
            // Nothing happens when oDsCharacters is null or empty.
            try
            {
                DataRow[] drList = null;
                if (oDsCharacters != null && oDsCharacters.Tables.Count > 0 && oDsCharacters.Tables[0].Rows.Count > 0)
                {
                    foreach (DataColumn dc in oDrow.Table.Columns)
                    {
                        // Each column runs its own Select on the property table. Columns with no
                        // match fall through to the continue branch.
                        drList = oDsCharacters.Tables[0].Select("FIELD_NAME='" + dc.ColumnName + "'");
                        if (drList.Length != 0)
                        {
                            if ((dc.ColumnName.Contains("CHAR")) && (dc.ColumnName != "TASK_CHAR_GROUP_ID"))
                            {
                                if (drList[0]["FIELD_NAME"].ToString() == dc.ColumnName.ToString())
                                {
                                    oDrow[dc.ColumnName] = drList[0]["CHAR_VALUE"];
                                    oDrow.AcceptChanges();
                                }
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
            }
            catch (Exception Exp)
            {
                // Errors here are shown to the user instead of being logged, unlike the other
                // handlers in this class.
                MessageBox.Show(Exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens one selected document through the open-with action after checking the user's right
        /// to do so. Every selected data row must be a document, and only one may be selected. Any
        /// other object type or a second document ends the handler with a message before anything
        /// is opened.
        /// </summary>
        private void tsmOpenWith_Click(object sender, EventArgs e)
        {
            DataRow oDocRow = null;
            Document.DocumentTools oDocTools = null;
            int iIDoc_ID = -1;
            int iIntRevNo = -1;
            string sMessage = string.Empty;
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView oGridView = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (oGridView.RowCount == 0 || oGridView.SelectedRowsCount == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2110"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                int iObjectType = -1;
                int iSelectedRow_Handle = 0;
                int iFileCount = 0;
                // The loop skips negative handles. A selection made only of such handles leaves
                // iFileCount at 0 and ends with M_2110 after the loop.
                for (int i = 0; i < oGridView.SelectedRowsCount; i++)
                {
                    iSelectedRow_Handle = oGridView.GetSelectedRows()[i];
                    if (iSelectedRow_Handle < 0)
                    {
                        continue;
                    }
                    oDocRow = oGridView.GetDataRow(iSelectedRow_Handle);
                    int.TryParse(oDocRow["OBJECT_TYPE"].ToString(), out iObjectType);
                    if (iObjectType == (int)WBSEnumerators.AssociatedItemObjectType.Document)
                    {
                        iFileCount++;
                        if (iFileCount > 1)
                        {
                            MessageBox.Show("Please select only one document.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        int.TryParse(oDocRow["IDOC_ID"].ToString(), out iIDoc_ID);
                        int.TryParse(oDocRow["INT_REV_NO"].ToString(), out iIntRevNo);
                        if (oDocTools == null)
                            oDocTools = new Document.DocumentTools(ref oTools);
                        // The right check runs for the document as soon as it is found. A failure
                        // shows the returned message and stops before opening.
                        if (oDocTools.CheckRightForOpenWith(iIDoc_ID, iIntRevNo, -1, ref sMessage) != (int)Constants.FunctionReturn.SUCCESS)
                        {
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Selected item is not a document.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                }//for
                if (!(iFileCount > 0))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2110"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // iFileCount above 0 means the loop already created oDocTools and read the single
                // document's IDOC_ID and INT_REV_NO, which are used here.
                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);
                oDocTools.DocumentOpenWith(iIDoc_ID, iIntRevNo, -1, ref sMessage);

            }
            catch (Exception oExp)
            {
                try
                {
                    oTools.ErrorLog(oExp.ToString(), oExp.Message, "tsmOpenWith_Click", this.Name, "Documents");
                }
                catch { }
            }
            finally
            {
                oDocTools = null;
                oDocRow = null;
            }
        }

        /// <summary>
        /// Checks that one row is selected in the document grid, that it is a BOM and that BOM
        /// integration is in use, then calls ViewBOM. Every failed check shows a message and
        /// returns.
        /// </summary>
        private void tsmViewBom_Click(object sender, EventArgs e)
        {
            try
            {
                DataRow oBOMRow = null;
                DevExpress.XtraGrid.Views.Grid.GridView oGridView = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (oGridView.RowCount < 0)
                {
                    MessageBox.Show("BOM does not exist for this task.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (oGridView.GetSelectedRows().Length != 0)
                {
                    // The row is read before its handle is checked. A negative first handle then
                    // fails the test below and shows the selection prompt.
                    oBOMRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                    // A null FocusedValue counts as no selection, even when rows are selected.
                    if (!(oGridView.FocusedValue != null && oGridView.SelectedRowsCount >= 1) || oGridView.GetSelectedRows()[0] < 0)
                    {
                        MessageBox.Show("Please select a BOM.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (oGridView.FocusedValue != null)
                    {
                        // With exactly one row selected, an OBJECT_TYPE other than BOM and BOM
                        // integration not being in use both give the same 'not a BOM' message.
                        if (oGridView.SelectedRowsCount > 1)
                        {
                            MessageBox.Show("Please select only one BOM.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        else
                            if (Convert.ToInt32(oBOMRow["OBJECT_TYPE"].ToString()) != (int)Shared.NucleusEnumerators.Object.BOM ||
                                oTools.IntegrateBOM != (int)Constants.Integration.IN_USE)
                            {
                                MessageBox.Show("Selected object is not a BOM.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                    }
                }
                else
                {
                    MessageBox.Show("Please select a BOM.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // ViewBOM applies its own single-row and integration checks again before opening
                // the viewer.
                ViewBOM();
            }
            catch (Exception oExp)
            {
                try
                {
                    oTools.ErrorLog(oExp.ToString(), oExp.Message, "tsmViewBom_Click", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Applies the same selection and type checks as tsmViewBom_Click, but ends in
        /// ViewBOMDetails instead of ViewBOM.
        /// </summary>
        private void tsmBomProperties_Click(object sender, EventArgs e)
        {

            try
            {
                DataRow oBOMRow = null;
                DevExpress.XtraGrid.Views.Grid.GridView oGridView = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (oGridView.RowCount < 0)
                {
                    MessageBox.Show("BOM does not exist for this task.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (oGridView.GetSelectedRows().Length != 0)
                {
                    oBOMRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                    if (!(oGridView.FocusedValue != null && oGridView.SelectedRowsCount >= 1) || oGridView.GetSelectedRows()[0] < 0)
                    {
                        MessageBox.Show("Please select a BOM.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (oGridView.FocusedValue != null)
                    {
                        if (oGridView.SelectedRowsCount > 1)
                        {
                            MessageBox.Show("Please select only one BOM.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        else
                            if (Convert.ToInt32(oBOMRow["OBJECT_TYPE"].ToString()) != (int)Shared.NucleusEnumerators.Object.BOM ||
                                oTools.IntegrateBOM != (int)Constants.Integration.IN_USE)
                            {
                                MessageBox.Show("Selected object is not a BOM.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                    }
                }
                else
                {
                    MessageBox.Show("Please select BOM.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Reached only with one focused row that is a BOM, and with BOM integration in
                // use.
                ViewBOMDetails();
            }
            catch (Exception oExp)
            {
                try
                {
                    oTools.ErrorLog(oExp.ToString(), oExp.Message, "tsmBomProperties_Click", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Uses the same selection checks as the BOM handlers, but a different type rule. A row is
        /// rejected only when it is neither BOM nor Part and part integration is in use. When part
        /// integration is not in use, any object type goes on to DisplayPartDetails.
        /// </summary>
        private void tsmPartProperties_Click(object sender, EventArgs e)
        {

            try
            {
                DataRow oPartRow = null;
                DevExpress.XtraGrid.Views.Grid.GridView oGridView = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (oGridView.RowCount < 0)
                {
                    MessageBox.Show("Part does not exist for this task.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (oGridView.GetSelectedRows().Length != 0)
                {
                    oPartRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                    if (!(oGridView.FocusedValue != null && oGridView.SelectedRowsCount >= 1) || oGridView.GetSelectedRows()[0] < 0)
                    {
                        MessageBox.Show("Please select a Part.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (oGridView.FocusedValue != null)
                    {
                        if (oGridView.SelectedRowsCount > 1)
                        {
                            MessageBox.Show("Please select only one Part.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        // Example: a Document row with IntegratePart in use shows 'not a part',
                        // while the same row with part integration off is passed through.
                        if (Convert.ToInt32(oPartRow["OBJECT_TYPE"].ToString()) != (int)Shared.NucleusEnumerators.Object.BOM &&
                            Convert.ToInt32(oPartRow["OBJECT_TYPE"].ToString()) != (int)Shared.NucleusEnumerators.Object.Part &&
                            oTools.IntegratePart == (int)Constants.Integration.IN_USE)
                        {
                            MessageBox.Show("Selected object is not a part.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Please select a Part.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // DisplayPartDetails is also called for BOM rows, since the rule above accepts
                // both types.
                DisplayPartDetails();
            }
            catch (Exception oExp)
            {
                try
                {
                    oTools.ErrorLog(oExp.ToString(), oExp.Message, "tsmPartProperties_Click", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// To view selected BOM object of the task
        /// </summary>
        private void ViewBOM()
        {
            DataRow oSelectedBomRow = null;
            int iBOM_ID = -1;
            try
            {
                // Nothing happens unless the focused view is a grid view, BOM integration is in
                // use and the selected count equals Grid_Length.SingleRow.
                DevExpress.XtraGrid.Views.Grid.GridView oGridView = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (oGridView != null && oTools.IntegrateBOM == (int)Constants.Integration.IN_USE)
                {
                    if (oGridView.SelectedRowsCount == (int)Constants.Grid_Length.SingleRow)
                    {
                        oSelectedBomRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                        // An empty OBJECT_ID leaves iBOM_ID at -1, so neither the viewer nor
                        // Display_Documents is called.
                        if (oSelectedBomRow != null && oSelectedBomRow["OBJECT_ID"].ToString().Length > 0)
                            iBOM_ID = Convert.ToInt32(oSelectedBomRow["OBJECT_ID"].ToString());
                        if (iBOM_ID > 0)
                        {
                            // Display_Documents is called right after the viewer call, and only
                            // when a positive BOM id was found.
                            oTools.oIShowObj.ViewBOM(iBOM_ID);
                            Display_Documents();
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
            catch (Exception oExp)
            {
                // Errors here are both shown to the user and logged.
                MessageBox.Show(oExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(oExp.ToString(), oExp.Message, "ViewBOM", this.Name, "WorkBreakDown");
                }
                catch { }
            }
            finally
            {
                oSelectedBomRow = null;
            }


        }


    }
}
