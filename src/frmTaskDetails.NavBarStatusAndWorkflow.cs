/*
 * Handles the task-details form's context-menu and navigation-bar commands for workflows, approval
 * status codes, checklists, revision and related views. Each command checks the form's current
 * state before it hands off to a worker method elsewhere in the class. The document-grid handlers
 * read the single selected row of gdcDoc's focused view and pick an object id and type from its
 * OBJECT_TYPE and LINK_TYPE columns. They then ask the lazily created ocWorkFlow whether that
 * object has a workflow. The navigation-bar handlers share guards on iTask_ID, oDrTaskRow, the
 * operation mode and bIsCalledForOldRevision, then branch on iTaskStatus. Fields carry state
 * between handlers: ValidateUpdateStatus caches oDsWorkflow and sets bNeedToUpdateCW, and flushing
 * a task workflow refreshes the current-stage flag that the checklist handler later reads.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using System.Xml.XPath;
using Services;
using System.Linq;

using DevExpress.XtraNavBar;
using DevExpress.Utils;


namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        /// <summary>
        /// Works out whose workflow to open for the selected document-grid row and passes its id
        /// and a numeric type code to ShowObjectWorkflow. The code pairs code 0 with a "DOC"
        /// lookup, 1 with "TSK" and 8 with "BOM". A task row with no workflow whose WBS status is
        /// unscheduled or scheduled instead gets a workflow preview dialog, and the method returns
        /// without calling ShowObjectWorkflow.
        /// </summary>
        private void cmnuShowWorkflow_Click(object sender, EventArgs e)
        {
            string[] sSql = null;
            string[] sItems = null;
            DataSet oDsGettingWfUward = null;
            DataSet oDsGettingWFTeam = null;
            // iStatus and iWfTeamId keep -1 when the WBS query below gives no usable row, and a
            // team id of -1 then fails the greater-than-zero test, so no preview opens.
            int iStatus = -1;
            int iWfTeamId = -1;
            int iDocID = 0;
            int iObjType = 0;
            int iPrjId = 0;

            try
            {

                int iRecordStatus = 0;
                int iIndicator = -1;
                string sDocRandomNo = "";
                bool bHasWorkFlow = false;
                DataRow txtTaskTree_CurrentRow = null;
                DevExpress.XtraGrid.Views.Grid.GridView view = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                // An empty focus stops here with a warning, so the block below only has to tell a
                // multi-row selection from a single-row one.
                if (view.FocusedValue == null)
                {
                    MessageBox.Show("Please select an item.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (view.FocusedValue != null)
                {
                    if (view.SelectedRowsCount > 1)
                    {
                        MessageBox.Show("Please select a single item.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if (view.SelectedRowsCount == 1)
                    {
                        // Index 0 is the only selected handle here, because a selection of more
                        // than one row has already returned.
                        txtTaskTree_CurrentRow = view.GetDataRow(view.GetSelectedRows()[0]);
                        // ocWorkFlow is created on first use and then kept in the field for the
                        // other handlers, which make the same null test.
                        if (ocWorkFlow == null) ocWorkFlow = new Workflow.cWorkFlow(ref oTools);
                        int iObjectType = 0;
                        // TryParse leaves iObjectType at 0 for a blank or non-numeric OBJECT_TYPE
                        // instead of throwing.
                        int.TryParse(txtTaskTree_CurrentRow["OBJECT_TYPE"].ToString(), out iObjectType);
                        // Any accepted type other than Document and BOM falls to the final else
                        // branch, which looks the row's object_id up as a task.
                        if (iObjectType == (int)WBSDocumentObject.WBSDocumentObjectType.Document ||
                            iObjectType == (int)WBSDocumentObject.WBSDocumentObjectType.BOM || iObjectType == 4)
                        {
                            if (iObjectType == (int)WBSDocumentObject.WBSDocumentObjectType.Document)
                            {
                                // For an input document, the document's own workflow comes first,
                                // and only when it has none does the lookup fall back to this
                                // form's task, iTask_ID. Both lookups reuse the same ref outputs.
                                // Example: a row with IDOC_ID 10 that has no DOC workflow, on a
                                // task that does have one, ends with iDocID = iTask_ID and
                                // iObjType 1.
                                if (Convert.ToInt32(txtTaskTree_CurrentRow["LINK_TYPE"].ToString()) == (int)WorkBreakdown.WBSDocumentControl.WBSDocumentLinkType.InputDocument)
                                {
                                    iIndicator = ocWorkFlow.HasWorkFlow(Convert.ToInt32(txtTaskTree_CurrentRow["IDOC_ID"].ToString()), "DOC", ref bHasWorkFlow, ref iRecordStatus, ref sDocRandomNo);
                                    if (bHasWorkFlow == false)
                                    {
                                        iIndicator = ocWorkFlow.HasWorkFlow(iTask_ID, "TSK", ref bHasWorkFlow, ref iRecordStatus, ref sDocRandomNo);
                                        if (bHasWorkFlow == true)
                                        {
                                            iDocID = iTask_ID;
                                            iObjType = 1;
                                        }
                                    }
                                    else
                                    {
                                        iDocID = Convert.ToInt32(txtTaskTree_CurrentRow["IDOC_ID"].ToString());
                                        iObjType = 0;
                                    }
                                }
                                else if (Convert.ToInt32(txtTaskTree_CurrentRow["LINK_TYPE"].ToString()) == (int)WorkBreakdown.WBSDocumentControl.WBSDocumentLinkType.OutputDocument)
                                {
                                    // Output documents use only their own DOC workflow, with no
                                    // task fallback. iDocID is set even when no workflow exists,
                                    // and the bHasWorkFlow check further down stops that case.
                                    iIndicator = ocWorkFlow.HasWorkFlow(Convert.ToInt32(txtTaskTree_CurrentRow["IDOC_ID"].ToString()), "DOC", ref bHasWorkFlow, ref iRecordStatus, ref sDocRandomNo);
                                    iDocID = Convert.ToInt32(txtTaskTree_CurrentRow["IDOC_ID"].ToString());
                                    iObjType = 0;
                                }
                            }
                            else if (iObjectType == (int)WBSDocumentObject.WBSDocumentObjectType.BOM)
                            {
                                // BOM rows are identified by the object_id column rather than
                                // IDOC_ID and map to type code 8.
                                iIndicator = ocWorkFlow.HasWorkFlow(Convert.ToInt32(txtTaskTree_CurrentRow["object_id"].ToString()), "BOM", ref bHasWorkFlow, ref iRecordStatus, ref sDocRandomNo);
                                iDocID = Convert.ToInt32(txtTaskTree_CurrentRow["object_id"].ToString());
                                iObjType = 8;
                            }
                            else
                            {
                                // iDocID and iObjType are set only when the TSK lookup finds a
                                // workflow. Otherwise they stay 0, and the WBS query below decides
                                // whether a preview is shown.
                                iIndicator = ocWorkFlow.HasWorkFlow(Convert.ToInt32(txtTaskTree_CurrentRow["object_id"].ToString()), "TSK", ref bHasWorkFlow, ref iRecordStatus, ref sDocRandomNo);
                                if (bHasWorkFlow == true)
                                {
                                    iDocID = Convert.ToInt32(txtTaskTree_CurrentRow["object_id"].ToString());
                                    iObjType = 1;
                                }

                                if (bHasWorkFlow == false && txtTaskTree_CurrentRow["object_id"].ToString().Length > 0)
                                {
                                    // The fallback reads the task's WBS status, its workflow team
                                    // and the header's ORDER_ID with one joined query.
                                    // sDocRandomNo is passed as GetData's ref argument, so
                                    // whatever it holds afterwards is what the failure message
                                    // further down displays.
                                    sSql = new string[1];
                                    sItems = new string[1];
                                    oDsGettingWfUward = new DataSet();
                                    sSql[0] = "*,SELECT WD.STATUS,WF_TEAM_ID,WH.ORDER_ID FROM WBS_DETAILS WD " +
                                              " INNER JOIN WBS_HEADER WH ON WH.WBS_ID = WD.WBS_ID " +
                                              " WHERE WD.TASK_ID  =" + Convert.ToInt32(txtTaskTree_CurrentRow["object_id"].ToString()) + "";
                                    iIndicator = oTools.GetData(oTools.Native, sSql, ref oDsGettingWfUward, ref sDocRandomNo);
                                    // STATUS is parsed only when GetData returned 1 and the first
                                    // row has a non-blank STATUS. Only the first row counts, even
                                    // if the task appears in more than one WBS row.
                                    if (iIndicator == 1 && oDsGettingWfUward != null && oDsGettingWfUward.Tables.Count > 0 && oDsGettingWfUward.Tables[0].Rows.Count > 0 && oDsGettingWfUward.Tables[0].Rows[0]["STATUS"].ToString().Length > 0)
                                    {
                                        int.TryParse(oDsGettingWfUward.Tables[0].Rows[0]["STATUS"].ToString(), out iStatus);
                                    }
                                    // Only unscheduled or scheduled tasks get the preview.
                                    // Example: a task with unscheduled STATUS, WF_TEAM_ID 7 and
                                    // ORDER_ID 3 opens the preview with team 7 and project 3.
                                    if (iStatus == (int)WBSTasks.TaskStatus.UnScheduled || iStatus == (int)WBSTasks.TaskStatus.Scheduled)
                                    {
                                        // A blank ORDER_ID leaves iPrjId at 0, and the preview
                                        // still opens as long as the team id is positive.
                                        if (oDsGettingWfUward != null && oDsGettingWfUward.Tables.Count > 0 && oDsGettingWfUward.Tables[0].Rows.Count > 0 && oDsGettingWfUward.Tables[0].Rows[0]["WF_TEAM_ID"].ToString().Length > 0)
                                        {
                                            int.TryParse(oDsGettingWfUward.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWfTeamId);
                                            int.TryParse(oDsGettingWfUward.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iPrjId);
                                            if (iWfTeamId > 0)
                                            {
                                                // The preview gets the team and project from the
                                                // query, the row's object id as a TSK object, -1 for
                                                // RunID and RoutingID, a new empty DataSet as
                                                // WSDetails and FormCalledFrom 1. It is then shown
                                                // modally.
                                                Workflow.frmWorklfowPreview oWfPreview = null;
                                                oWfPreview = new Workflow.frmWorklfowPreview(ref oTools);
                                                oWfPreview.WFTeamId = iWfTeamId;
                                                oWfPreview.RunID = -1;
                                                oWfPreview.RoutingID = -1;
                                                oWfPreview.ObjectId = Convert.ToInt32(txtTaskTree_CurrentRow["object_id"].ToString());
                                                oWfPreview.ObjectType = "TSK";
                                                oWfPreview.ProjectID = iPrjId;
                                                oDsGettingWFTeam = new DataSet();
                                                oWfPreview.WSDetails = oDsGettingWFTeam;
                                                oWfPreview.FormCalledFrom = 1;
                                                oWfPreview.HandleLoad();
                                                oWfPreview.HideButtons();
                                                oWfPreview.ShowOptions();
                                                oWfPreview.DockControl();
                                                oWfPreview.Dock = DockStyle.Fill;
                                                oWfPreview.BringToFront();
                                                oWfPreview.FormBorderStyle = FormBorderStyle.FixedSingle;
                                                // Returning after the modal dialog closes keeps
                                                // ShowObjectWorkflow from also running with iDocID
                                                // still at 0.
                                                oWfPreview.ShowDialog();
                                                return;
                                            }
                                        }
                                    }
                                }
                            }

                            // A lookup that did not return 1 shows sDocRandomNo as its message.
                            // This also covers a document whose LINK_TYPE is neither input nor
                            // output, since no lookup runs for it and iIndicator keeps -1.
                            if (iIndicator != 1)
                            {
                                MessageBox.Show(sDocRandomNo, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                            // A successful lookup that found no workflow on the document, task or
                            // BOM ends here with M_17248 rather than reaching ShowObjectWorkflow.
                            if (bHasWorkFlow == false)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_17248"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_17249"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }

                ShowObjectWorkflow(iDocID, iObjType);
            }
            catch (Exception ex)
            {
                // Errors are shown to the user rather than logged. They include a non-numeric
                // LINK_TYPE, IDOC_ID or object_id rejected by Convert.ToInt32.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                sSql = null;
                sItems = null;
                oDsGettingWfUward = null;
                oDsGettingWFTeam = null;
            }

        }

        /// <summary>
        /// Flushes the workflow of the selected document row once it is confirmed to be a document
        /// that has a DOC workflow. Unlike the show handler, it refuses old revisions first and has
        /// no task or BOM fallback.
        /// </summary>
        private void cmnuFlushWorkflow_Click(object sender, EventArgs e)
        {
            try
            {
                if (bIsCalledForOldRevision == true)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                int iRecordStatus = 0;
                int iIndicator = -1;
                string sDocRandomNo = "";
                bool bHasWorkFlow = false;
                DataRow txtTaskTree_CurrentRow = null;
                DevExpress.XtraGrid.Views.Grid.GridView view = gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (view.FocusedValue == null)
                {
                    MessageBox.Show("Please select an item.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (view.FocusedValue != null)
                {
                    if (view.SelectedRowsCount > 1)
                    {
                        MessageBox.Show("Please select only one item.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if (view.SelectedRowsCount == 1)
                    {
                        txtTaskTree_CurrentRow = view.GetDataRow(view.GetSelectedRows()[0]);
                        // OBJECT_TYPE goes through Convert.ToInt32 here, so a blank or non-numeric
                        // value throws into the catch. The user then sees the exception text
                        // instead of the not-a-document notice.
                        if (Convert.ToInt32(txtTaskTree_CurrentRow["OBJECT_TYPE"].ToString()) != (int)WBSDocumentObject.WBSDocumentObjectType.Document)
                        {
                            MessageBox.Show("Selected item is not a document.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        if (ocWorkFlow == null) ocWorkFlow = new Workflow.cWorkFlow(ref oTools);
                        // Follows the same indicator rule as the show handler: any result other
                        // than 1 displays sDocRandomNo. After that, a missing workflow is reported
                        // before FlushDocWorkflow can run.
                        iIndicator = ocWorkFlow.HasWorkFlow(System.Convert.ToInt32(txtTaskTree_CurrentRow["IDOC_ID"].ToString()), "DOC",
                                                            ref bHasWorkFlow, ref iRecordStatus, ref sDocRandomNo);
                        if (iIndicator != 1)
                        {
                            MessageBox.Show(sDocRandomNo, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        if (bHasWorkFlow == false)
                        {
                            MessageBox.Show("\u00A0This document does not have a workflow.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                }
                FlushDocWorkflow();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            { }
        }

        /// <summary>
        /// Decides whether the weightage column can be edited for the newly focused row. It is
        /// locked when the form's task (oDrTaskRow) is unscheduled, when the row is an output
        /// document, or when its progress equals the complete value. Example: an input document at
        /// partial progress on a task in any other status stays editable.
        /// </summary>
        private void gvMainDoc_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            DataRow txtTaskTree_CurrentRow = null;
            try
            {
                // With an empty grid or no selection, AllowEdit keeps whatever the previous row
                // set.
                if (gvMainDoc.RowCount == 0 || gvMainDoc.SelectedRowsCount == 0) return;

                // The focused handle is converted through a string to int. Any exception from
                // reading the row or its columns is swallowed by the empty catch, which again
                // leaves AllowEdit unchanged.
                txtTaskTree_CurrentRow = gvMainDoc.GetDataRow(Convert.ToInt32(gvMainDoc.FocusedRowHandle.ToString()));

                if ((System.Convert.ToInt32(oDrTaskRow["STATUS"].ToString()) == (int)WBSTasks.TaskStatus.UnScheduled || System.Convert.ToInt32(txtTaskTree_CurrentRow["LINK_TYPE"].ToString()) == (int)WBSDocumentControl.WBSDocumentLinkType.OutputDocument) ||
                    System.Convert.ToInt32(txtTaskTree_CurrentRow["PERCENTAGE_PROGRESS"].ToString()) == (int)WBSDocumentProgress.DocumentProgress.Complete)
                {
                    gcWeightage.OptionsColumn.AllowEdit = false;
                }
                else
                {
                    gcWeightage.OptionsColumn.AllowEdit = true;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Opens the customer workspace only when ValidateUpdateStatus returns true. That method
        /// shows its own refusal messages, so this handler only logs unexpected errors.
        /// </summary>
        private void nbiUpdateStatus_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                bool bNeedToShowCustVals = false;

                bNeedToShowCustVals = ValidateUpdateStatus();

                if (bNeedToShowCustVals)
                {
                    ShowCustomerWorkspace();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiUpdateStatus_LinkClicked", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Decides whether the approval-status workspace may open for the current task. It also
        /// sets bNeedToUpdateCW, which is reset to false on each call and set true only on the
        /// in-progress path. Released tasks return true at once. For in-progress tasks the answer
        /// depends on workflow routing to the login user, and for other statuses on a task status
        /// code plus edit permission.
        /// </summary>
        private bool ValidateUpdateStatus()
        {
            bool bNeedToShowCustVals = false;
            bNeedToUpdateCW = false;
            try
            {
                if (iTask_ID == 0 || oDrTaskRow == null || this.eOperationMode == OperationMode.Add)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17257"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                if (bIsCalledForOldRevision == true)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                // For an in-progress task both flags start true. bNeedToUpdateCW stays true even
                // if the routing filter below clears bNeedToShowCustVals.
                if (iTaskStatus == (int)WBSTasks.TaskStatus.InProgress)
                {
                    bNeedToShowCustVals = true;
                    bNeedToUpdateCW = true;

                    // oDsWorkflow acts as a cache. It is reloaded for this task only when it is
                    // null, has no tables or has an empty first table, and a successful load
                    // replaces it with a copy of the fetched DataSet.
                    if (oDsWorkflow == null ||
                       (oDsWorkflow != null && oDsWorkflow.Tables.Count == 0) ||
                       (oDsWorkflow != null && oDsWorkflow.Tables.Count > 0 && oDsWorkflow.Tables[0].Rows.Count == 0))
                    {
                        WBSTools oWBSTools = new WBSTools(ref oTools);
                        List<string> TaskIdList = new List<string>();
                        DataSet oDs = new DataSet();
                        string sErr = string.Empty;
                        int iChk = -1;
                        TaskIdList.Add(iTask_ID.ToString());
                        iChk = oWBSTools.GetWorkFolwDetails(TaskIdList, ref oDs, ref sErr);
                        // A positive result keeps the data. A non-positive result with error text
                        // throws, and the catch logs it and returns false. A non-positive result
                        // with no text leaves oDsWorkflow unloaded, so the routing filter is
                        // skipped and true is returned.
                        if (iChk > 0)
                        {
                            oDsWorkflow = oDs.Copy();
                        }
                        else if (sErr.Trim().Length > 0)
                            throw new Exception(sErr);
                    }

                    if (oDsWorkflow != null && oDsWorkflow.Tables.Count > 0 && oDsWorkflow.Tables[0].Rows.Count > 0)
                    {
                        {
                            // Only a route sent to the current login with ROUTE_SUB_TYPE 2 and
                            // IS_EXTERNAL 1 allows the update. The login name passes through
                            // oTools.CompileSQL before it is placed inside the quoted filter.
                            DataRow[] drr = oDsWorkflow.Tables[0].Select("SENT_TO='" + oTools.CompileSQL(oTools.LoginName) + "' AND ROUTE_SUB_TYPE = 2 AND IS_EXTERNAL = 1");
                             if (drr != null && drr.Length != 0)
                                bNeedToShowCustVals = true;
                            else
                                bNeedToShowCustVals = false;
                        }
                    }
                }
                else if (iTaskStatus != (int)WBSTasks.TaskStatus.Released)
                {
                    // For statuses other than in-progress and released, the flag becomes true only
                    // when this task's row in the TASKS table has a non-blank APP_STATUS_CODE. A
                    // missing TASKS table leaves the flag false.
                    if (oDsTasks != null && oDsTasks.Tables.Count > 0 && oDsTasks.Tables.Contains("TASKS"))
                    {
                        DataRow[] dr = null;
                        dr = oDsTasks.Tables["TASKS"].Select("TASK_ID = " + iTask_ID);
                        if (dr != null && dr.Length > 0 && dr[0]["APP_STATUS_CODE"].ToString().Trim().Length > 0)
                            bNeedToShowCustVals = true;
                    }

                    // A task that passed is still refused when detail editing has no permission.
                    // The message names task edit rights first, then WBS edit rights. If both
                    // flags allow editing, no message appears, but false is still returned.
                    if (bNeedToShowCustVals == true && this.Det_Edit_Perm == Details_Edit_Permission.No_Permission)
                    {
                        if (!b_CanEditTask)
                            MessageBox.Show(sDenyTaskGenoMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        else if (!b_CanEditWbs)
                            MessageBox.Show(sDenyWbsEditMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
                else
                {
                    // Released tasks skip both the routing check and the permission check.
                    return true;
                }

                // This is reached with false from either the in-progress routing filter or the
                // status-code check. The message separates users who hold a route of another
                // sub-type from every other case, and false is returned either way.
                if (bNeedToShowCustVals == false)
                {
                    if (oDsWorkflow != null && oDsWorkflow.Tables.Count > 0 && oDsWorkflow.Tables[0].Rows.Count > 0)
                    {
                        DataRow[] drr = oDsWorkflow.Tables[0].Select("SENT_TO='" + oTools.CompileSQL(oTools.LoginName) + "' AND ROUTE_SUB_TYPE <> 2");
                        if (drr != null && drr.Length > 0)
                        {
                            MessageBox.Show("Approval Status Codes cannot be updated for objects received for information.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return bNeedToShowCustVals;
                        }
                        else
                        {
                            MessageBox.Show("\u00A0Approval status code can be updated only for transmittal released task.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return bNeedToShowCustVals;
                        }
                    }
                    else
                    {
                        MessageBox.Show("\u00A0Approval status code can be updated only for transmittal released task.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return bNeedToShowCustVals;
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Any failure, including the thrown workflow-load error, forces a false result
                    // so the workspace stays closed, and the failure is only logged.
                    bNeedToShowCustVals = false;
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ValidateUpdateStatus", this.Name, "WorkBreakDown");
                }
                catch { }
            }

            return bNeedToShowCustVals;
        }

        /// <summary>
        /// For updation of task checklists.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nbiUpdateChecklist_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // The checks run in a fixed order: a loaded task outside Add mode, not an old
            // revision, edit permission, an assigned checklist, Issued or In Progress status, and
            // the current user active in the workflow stage. Only then does UpdateChecklist run.
            try
            {
                if (iTask_ID == 0 || oDrTaskRow == null || this.eOperationMode == OperationMode.Add)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17257"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (bIsCalledForOldRevision == true)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (this.Det_Edit_Perm == Details_Edit_Permission.No_Permission)
                {
                    if (!b_CanEditTask)
                        MessageBox.Show(sDenyTaskGenoMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else if (!b_CanEditWbs)
                        MessageBox.Show(sDenyWbsEditMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // GetValue may be called up to three times for the same key. A CHECK_LIST_DESC
                // value that is null, empty or "0" counts as no checklist assigned.
                if (GetValue("CHECK_LIST_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr) == null || GetValue("CHECK_LIST_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() == "" || GetValue("CHECK_LIST_DESC", UICustomizationDSColumns.KEY_FIELD.ToString(), ref sUICErr).ToString() == "0")
                {
                    MessageBox.Show("Task has no checklists assigned to it.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (iTaskStatus != (int)WBSTasks.TaskStatus.Issued && iTaskStatus != (int)WBSTasks.TaskStatus.InProgress)
                {
                    MessageBox.Show("\u00A0Checklist can be updated only for tasks in ‘Issued’ or 'Work in Progress' status.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // b_Active_CurrentStageUser and sDenyCurrentStageMsg are read here as fields. The
                // workflow flush handler recomputes both after a flush.
                if (!b_Active_CurrentStageUser)
                {
                    MessageBox.Show(sDenyCurrentStageMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                UpdateChecklist();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiUpdateChecklist_LinkClicked", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Flushes the task's workflow after validation. The inner try makes a validation error log
        /// and return, so FlushWorkflow does not run. Errors from the flush itself and from the
        /// stage refresh are swallowed silently by the outer empty catch.
        /// </summary>
        private void nbiFlushWF_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                try
                {
                    if (iTask_ID == 0 || oDrTaskRow == null || this.eOperationMode == OperationMode.Add)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_17257"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (bIsCalledForOldRevision == true)
                    {
                        MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // A task with iSummaryTask equal to 1 is refused, so only leaf tasks reach the
                    // status checks.
                    if (this.iSummaryTask == 1)
                    {
                        MessageBox.Show("This operation is valid only for leaf level task", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    int iHasWorkflow = 0;
                    iHasWorkflow = oWBSFunctions.HasWorkflow(iTask_ID, false);

                    // Unscheduled tasks pass only if they have been revised at least once and have
                    // an active workflow. Work-in-progress tasks pass regardless of workflow state, and
                    // every other status is refused.
                    if (iTaskStatus == (int)WBSTasks.TaskStatus.UnScheduled)
                    {
                        // Example: with ITASK_REVNO 2 and no active workflow, the first message
                        // shows. With ITASK_REVNO 0, the second message shows whatever the
                        // workflow state. With ITASK_REVNO 2 and an active workflow, control falls
                        // through to the flush.
                        if (iHasWorkflow != (int)WorkBreakdown.WBSTasks.WorkFlowStatus.withActiveWorkFlow && this.ITASK_REVNO > 0)
                        {
                            MessageBox.Show("There is no active workflow.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        else if (!(this.ITASK_REVNO > 0))
                        {
                            MessageBox.Show("This operation can be carried out for unscheduled tasks only if the task has been revised at least once.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    else if (iTaskStatus != (int)WBSTasks.TaskStatus.InProgress)
                    {
                        MessageBox.Show("Workflow can be flushed only for tasks with 'Work in Progress' status.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "nbiFlushWF_LinkClicked", this.Name, "WorkBreakDown");
                    }
                    catch { }
                    return;
                }
                finally { }
                // Runs only when every check above completed without returning or throwing.
                FlushWorkflow();

                if (ocWorkFlow == null)
                    ocWorkFlow = new Workflow.cWorkFlow(ref oTools);
                // After the flush, the current-stage flag and its denial message are recomputed
                // for this task. Later checklist updates then test the post-flush workflow state.
                ocWorkFlow.CurrUsrInActStage(iTask_ID, "TSK", ref b_Active_CurrentStageUser, ref sDenyCurrentStageMsg);
            }
            catch
            { }
        }

        /// <summary>
        /// Revises the task. When ReviseTask reports success through bRevised, it clears the four
        /// actual start and finish date columns on the first TASK_DETAILS row and refreshes the
        /// schedule grid.
        /// </summary>
        private void nbiRevise_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                if (iTask_ID == 0 || oDrTaskRow == null || this.eOperationMode == OperationMode.Add)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17257"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (bIsCalledForOldRevision == true)
                {
                    MessageBox.Show(sDenyOldRevisionMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                ReviseTask();
                if (bRevised)
                {
                    // Tables.Count > 0 does not by itself mean a TASK_DETAILS table exists. If
                    // that table is absent, the name lookup gives null, and the resulting
                    // exception is logged by the catch.
                    if (oDsTaskDetails_Nucleus != null && oDsTaskDetails_Nucleus.Tables.Count > 0 && oDsTaskDetails_Nucleus.Tables["TASK_DETAILS"].Rows.Count > 0)
                    {
                        oDsTaskDetails_Nucleus.Tables["TASK_DETAILS"].Rows[0]["ACT_START_DATE_MANUAL"] = System.DBNull.Value;
                        oDsTaskDetails_Nucleus.Tables["TASK_DETAILS"].Rows[0]["ACT_FINISH_DATE_MANUAL"] = System.DBNull.Value;
                        oDsTaskDetails_Nucleus.Tables["TASK_DETAILS"].Rows[0]["ACT_START_DATE"] = System.DBNull.Value;
                        oDsTaskDetails_Nucleus.Tables["TASK_DETAILS"].Rows[0]["ACT_FINISH_DATE"] = System.DBNull.Value;
                        // AcceptChanges accepts every pending change in oDsTaskDetails_Nucleus,
                        // not only the cleared dates, before gcSchedule is refreshed.
                        oDsTaskDetails_Nucleus.AcceptChanges();
                        gcSchedule.RefreshDataSource();
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiRevise_LinkClicked", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Uses the same task guard as the other links but shows its warning with an information
        /// icon. It has no try block, so an exception from ViewMom leaves this handler unhandled.
        /// </summary>
        private void nbiViewMom_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            if (iTask_ID == 0 || oDrTaskRow == null || this.eOperationMode == OperationMode.Add)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_17257"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
                ViewMom();
        }

        /// <summary>
        /// Shows the task workflow first. For an unscheduled or scheduled task with no workflow
        /// name in txtWF, it then explains why: M_17220 when oDsTaskLinkDocWf's first table has
        /// more than one row, M_17250 otherwise. In both cases it returns before
        /// CallWorkflowFunctions. In every other case, including a logged exception,
        /// CallWorkflowFunctions runs because it sits after the try block.
        /// </summary>
        private void nbiShowWF_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                ShowWorkflow();
                if (iTaskStatus == (int)WBSTasks.TaskStatus.UnScheduled || iTaskStatus == (int)WBSTasks.TaskStatus.Scheduled)
                {
                    // A null or an empty txtWF text both count as no workflow assigned.
                    if (txtWF.Text == null || txtWF.Text.ToString() == string.Empty)
                    {
                        if (oDsTaskLinkDocWf != null && oDsTaskLinkDocWf.Tables.Count > 0 && oDsTaskLinkDocWf.Tables[0].Rows.Count > 1)
                        {
                             MessageBox.Show(WMsg.MsgManager.GetMessage("M_17220"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                             return;
                        }
                        else
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_17250"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiShowWF_LinkClicked", this.Name, "WorkBreakDown");
                }
                catch { }
            }
            CallWorkflowFunctions();
        }
    }
}
